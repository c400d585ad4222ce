/*
 * Part of a Windows service class that moves state between memory and a MySQL database and mails
 * alarm events. Each Read_* method opens its own DatabaseOperationClass connection and loads email
 * or alert settings into the shared fields gEmailSql, gAlterEnable or gGeneralEnable; when
 * gMSMForMultiClientFlag is "1", the "admin" multi-user row can override them.
 * UpdateNLStatusToMySQL walks the 1024-slot gNLStatus table. For each slot it turns the device's
 * text fields into a status code and a FlashState bitmask of newly raised conditions, writes them
 * to the NL4 table, and frees the slots of offline devices it could not update.
 * Send_EventEmail_For_UserName reads gNLStatus, gEventTitle and gEventBody, and it expects
 * gEmailSql and gAlterEnable to be loaded already. Failures are not thrown; they are appended to
 * the warning string as timestamped lines, each with its own code.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using System.Management;
using System.ServiceProcess;
using System.Linq;
using MSMCommon.Model;
namespace CalriTro
{
    public partial class CalriTro : ServiceBase
    {
		
		/// <summary>
		/// Rebuilds gEmailSql from the database. It reads the email setting table first. Then, in
		/// multi-client mode, it reads the admin row of the multi-user configuration, and that row
		/// replaces all ten fields when the query returns more than zero rows.
		/// </summary>
		private void Read_EmailData_FromSql()
		{
			try
			{
				// Cleared first so that a missing table or a failed query leaves blank settings,
				// with port "25", instead of values from an earlier call.
				// Send_EventEmail_For_UserName skips sending while SenderEmail stays empty.
				this.gEmailSql.Authentication = "";
				this.gEmailSql.ReceiveEmailAddress1 = "";
				this.gEmailSql.ReceiveEmailAddress2 = "";
				this.gEmailSql.ReceiveEmailAddress3 = "";
				this.gEmailSql.ReceiveEmailAddress4 = "";
				this.gEmailSql.SenderEmail = "";
				this.gEmailSql.SenderEmailPassword = "";
				this.gEmailSql.SenderSMTP_Server = "";
				this.gEmailSql.SMTP_Port = "25";
				this.gEmailSql.TLS ="";
				
				DatabaseOperationClass mysql = new DatabaseOperationClass();
				

				if(mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword)==true)
				{
					try{
						// These is...Table checks take 0 as the table being present;
						// UpdateNLStatusToMySQL creates the NL4 table on a nonzero result. Query
						// errors are swallowed here so the multi-client step below still runs.
						if(mysql.isEmailSettingTable()==0)
						{
							mysql.queryEmailSettingData(ref this.gEmailSql);
						}
					} catch(Exception){}

					// Only the exact string "1" turns on multi-client mode. The admin row then
					// wins over the settings read just above.
					if(gMSMForMultiClientFlag=="1")
					{
						try{
							if(mysql.isMultiUserConfigureTable()==0)
							{
								MultiUserConfigureClass MultiUserConfigureData = new MultiUserConfigureClass();
								MultiUserConfigureData.UserName = "admin";
								if(mysql.queryMultiUserConfigure(MultiUserConfigureData.UserName,ref MultiUserConfigureData)>0)
								{
									this.gEmailSql.Authentication = MultiUserConfigureData.Authentication;
									this.gEmailSql.ReceiveEmailAddress1 = MultiUserConfigureData.ReceiveEmailAddress1;
									this.gEmailSql.ReceiveEmailAddress2 = MultiUserConfigureData.ReceiveEmailAddress2;
									this.gEmailSql.ReceiveEmailAddress3 = MultiUserConfigureData.ReceiveEmailAddress3;
									this.gEmailSql.ReceiveEmailAddress4 = MultiUserConfigureData.ReceiveEmailAddress4;
									this.gEmailSql.SenderEmail = MultiUserConfigureData.SendEmail;
									this.gEmailSql.SenderEmailPassword = MultiUserConfigureData.SendEmailPassword;
									this.gEmailSql.SenderSMTP_Server = MultiUserConfigureData.SendSMTP_Server;
									this.gEmailSql.SMTP_Port = MultiUserConfigureData.SMTP_Port;
									this.gEmailSql.TLS = MultiUserConfigureData.TLS;
								}
							}
						} catch(Exception){}		
					}
					
				}
				else
				{
					// Warning lines have the form [MM/dd/yyyy HH:mm:ss]::{ text; } followed by
					// CRLF. Each call site uses its own code, so the source of a line can be found
					// in the log.
					warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ Connect to DB Failure(Code=0x0010); }\r\n";
				}
				// Runs after both branches, so it is also called when the connection failed.
				mysql.closeDatabase();
				
			}
			catch (Exception ex)
			{
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex12; }\r\n";
			}
		}
		
		/// <summary>
		/// Sets gAlterEnable.AlertSbit from the multi-user home row of the given user. The row
		/// count returned by queryMultiUserHome is not checked, so the value comes from
		/// MultiUserHomeData as that query leaves it.
		/// </summary>
		private void Read_AlertEnableData_FromSql_By_UserName(string pUserName)
		{
			try
			{
				// Zeroed first so that a missing table or a failed connection turns off every
				// alert bit, including bit 8, which gates mail sending.
				this.gAlterEnable.AlertSbit = 0;
				DatabaseOperationClass mysql = new DatabaseOperationClass();
				
				
				if(mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword)==true)
				{
					try{
						if(mysql.isMultiUserHomeTable()==0)
						{
							MultiUserHomeClass MultiUserHomeData = new MultiUserHomeClass();
							mysql.queryMultiUserHome(pUserName,ref MultiUserHomeData);
							this.gAlterEnable.AlertSbit = MultiUserHomeData.Altert;
						}
					} catch(Exception ex){
						warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex021120112; }\r\n";
					}
				}
				else
				{
					warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ Connect to DB Failure(Code=0x0011); }\r\n";
				}
				mysql.closeDatabase();
			}
			catch (Exception ex)
			{
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex000000000211; }\r\n";
			}
		}
		
		/// <summary>
		/// Loads gAlterEnable from the alert-enable table. In multi-client mode it then replaces
		/// only AlertSbit with the admin row's Altert when that row exists; all other fields keep
		/// the table values.
		/// </summary>
		private void Read_AlertEnableData_FromSql()
		{
			try
			{
				DatabaseOperationClass mysql = new DatabaseOperationClass();
				
				

				// createDatabase runs before connecting and its result is not checked; the connect
				// below decides whether anything is read.
				mysql.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);				
				if(mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword)==true)
				{
					
					try{
						if(mysql.isAlertEnableTable()==0)
						{
							mysql.queryAlertEnable(ref this.gAlterEnable);
						}
					} catch(Exception){}
					
					if(gMSMForMultiClientFlag=="1")
					{
						try{
							if(mysql.isMultiUserHomeTable()==0)
							{
								MultiUserHomeClass MultiUserHomeData = new MultiUserHomeClass();
								MultiUserHomeData.UserName = "admin";
								if(mysql.queryMultiUserHome(MultiUserHomeData.UserName,ref MultiUserHomeData)>0)
								{
									this.gAlterEnable.AlertSbit = MultiUserHomeData.Altert;
								}
							}
						} catch(Exception){}
					}
				}
				else
				{
					warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ Connect to DB Failure(Code=0x0012); }\r\n";
				}
				mysql.closeDatabase();
				
			}
			catch (Exception ex)
			{
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex11; }\r\n";
			}
		}
		
		/// <summary>
		/// Follows the same steps as Read_AlertEnableData_FromSql and reads the same alert-enable
		/// table and admin row, but stores them into gGeneralEnable and logs under its own codes.
		/// </summary>
		private void Read_GeneralSettingsData_FromSql()
		{
			try
			{
				
				DatabaseOperationClass mysql = new DatabaseOperationClass();
				

				mysql.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);				
				if(mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword)==true)
				{
					
					try{
						if(mysql.isAlertEnableTable()==0)
						{
							mysql.queryAlertEnable(ref this.gGeneralEnable);
						}
					} catch(Exception){}
					
					if(gMSMForMultiClientFlag=="1")
					{
						try{
							if(mysql.isMultiUserHomeTable()==0)
							{
								MultiUserHomeClass MultiUserHomeData = new MultiUserHomeClass();
								MultiUserHomeData.UserName = "admin";
								if(mysql.queryMultiUserHome(MultiUserHomeData.UserName,ref MultiUserHomeData)>0)
								{
									this.gGeneralEnable.AlertSbit = MultiUserHomeData.Altert;
								}
							}
						} catch(Exception){}
					}
				}
				else
				{
					warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ Connect to DB Failure(Code=0x0912); }\r\n";
				}
				mysql.closeDatabase();
				
			}
			catch (Exception ex)
			{
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex911; }\r\n";
			}
		}
		
		/// <summary>
		/// Writes every in-use gNLStatus slot (Flag == 1) to the NL4 table. For each slot it reads
		/// the stored row and converts the device's text fields to numbers. From these it derives a
		/// status code from 0 to 8 and a bitmask, then sets FlashState to the bits that are newly
		/// set compared with the last known state.
		/// </summary>
		private void UpdateNLStatusToMySQL()
		{
			try{
				
				DatabaseOperationClass mysql = new DatabaseOperationClass();
				

				mysql.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
				if(mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword)==true)
				{
					try{
						// A nonzero result means the NL4 table has to be created before any row is
						// read or written.
						if(mysql.isNL4DataTable()!=0)
						{
							mysql.createNL4DataTable();
						}
						// Both structs are reused for every slot: structReadNL4 receives the
						// stored row and structNL4 carries the row to write.
						NL4StructClass structNL4=new NL4StructClass(),structReadNL4=new NL4StructClass();
						int ivalue=0,iFAI=0,iserviceDue=0;
						
						
						
						byte b_tmp = 0;
						int ihTTPFlag=0,iPort=0,iSPort=0;
						int ileft=0;
						int ExecutionStatus=0;
						
						bool b_updateLastStatues = false;
						bool b_updateLastServiceDue = false;
						int tmpLastStatues=0;
						byte tmpNewStatues=0;
						byte tmpLastServiceDue=0;
						bool proceed=false;
						for(int i = 0; i < 1024; i++)
						{
							if(gNLStatus[i].Flag==1)
							{
								// Every per-slot value is reset, so a field that is empty or fails
								// to parse counts as 0 instead of keeping the previous slot's
								// value.
								ivalue = 0;
								iFAI = 0;
								iserviceDue=0;
								b_tmp = 0;
								ihTTPFlag=0;
								iPort=0;
								iSPort=0;
								ileft=0;
								ExecutionStatus=0;
								b_updateLastStatues = false;
								b_updateLastServiceDue = false;
								tmpLastStatues=0;
								tmpNewStatues=0;
								tmpLastServiceDue=0;
								proceed=false;
								try{
									
									structReadNL4.FlashState=0;
									ileft = mysql.queryNL4Data( gNLStatus[i].MAC,ref structReadNL4);
									if(ileft>0)
									{
										// The stored status becomes the new baseline only when the
										// stored row has FlashState 0; otherwise LastRealStatues
										// keeps its in-memory value. The switch maps stored codes
										// to the same bitmask built below: 8 for status 1, 4 for
										// FAI 1, 2 for service due, 1 for status -1. For example,
										// stored code 6 gives 8|2 = 10.
										if(structReadNL4.FlashState==0)
										{
											tmpLastStatues=0;
											switch(structReadNL4.Status)
											{
												case 0:
													tmpLastStatues = 0;
													break;
												case 1:
													tmpLastStatues |= 1;
													break;
												case 2:
													tmpLastStatues |= 2;
													break;
												case 3:
													tmpLastStatues |= 4;
													break;
												case 4:
													tmpLastStatues |= 4;
													tmpLastStatues |= 2;
													break;
												case 5:
													tmpLastStatues |= 8;
													break;
												case 6:
													tmpLastStatues |= 8;
													tmpLastStatues |= 2;
													break;
												case 7:
													tmpLastStatues |= 8;
													tmpLastStatues |= 4;
													break;
												case 8:
													tmpLastStatues |= 8;
													tmpLastStatues |= 4;
													tmpLastStatues |= 2;
													break;
												default:
													break;
											}
											
											gNLStatus[i].LastRealStatues = tmpLastStatues;
											gNLStatus[i].LastRealServiceDue = structReadNL4.DeviceExpirationState;
										}
									}
									
									// Each text field is parsed only when it is non-empty. A parse
									// failure logs the MAC, the field and its value under Ex43,
									// and the number stays 0.
									if(gNLStatus[i].Status.Length>0)
									{
										try{
											ivalue = Convert.ToInt32(gNLStatus[i].Status);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" Status="+gNLStatus[i].Status+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].FAI.Length>0)
									{
										try{
											iFAI = Convert.ToInt32(gNLStatus[i].FAI);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" FAI="+gNLStatus[i].FAI+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].ServiceStu.Length>0)
									{
										try{
											iserviceDue = Convert.ToInt32(gNLStatus[i].ServiceStu);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" ServiceStu="+gNLStatus[i].ServiceStu+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].DeviceType.Length>0)
									{
										try{
											b_tmp = Convert.ToByte(gNLStatus[i].DeviceType);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" DeviceType="+gNLStatus[i].DeviceType+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									
									if(gNLStatus[i].DisableHTTP.Length>0)
									{
										try{
											ihTTPFlag = Convert.ToInt32(gNLStatus[i].DisableHTTP);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" DisableHTTP="+gNLStatus[i].DisableHTTP+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].HttpPort.Length>0)
									{
										try{
											iPort = Convert.ToInt32(gNLStatus[i].HttpPort);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" HttpPort="+gNLStatus[i].HttpPort+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].HTTPSPort.Length>0)
									{
										try{
											iSPort = Convert.ToInt32(gNLStatus[i].HTTPSPort);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" HTTPSPort="+gNLStatus[i].HTTPSPort+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									if(gNLStatus[i].ExecutionStatus.Length>0)
									{
										try{
											ExecutionStatus = Convert.ToInt32(gNLStatus[i].ExecutionStatus);
										} catch(Exception ex1){
											warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+gNLStatus[i].MAC+" ExecutionStatus="+gNLStatus[i].ExecutionStatus+" "+ex1.Message+" Ex43; }\r\n";
										}
									}
									
									
									
									
									// Status 1 adds bit 8, FAI 1 adds bit 4 and a nonzero service
									// due adds bit 2, giving codes 5 to 8 for status 1 and codes 2
									// to 4 for status 0. Status -1 gives code 1 and bit 1. Any
									// other combination, such as status 0 with FAI 0 and no
									// service due, gives code 0 and mask 0.
									tmpLastStatues=0;
									if( (ivalue==1) && (iFAI==1) && (iserviceDue!=0) )
									{
										ivalue = 8;
										tmpLastStatues |= 8;
										tmpLastStatues |= 4;
										tmpLastStatues |= 2;
									}
									else if( (ivalue==1) && (iFAI==1) && (iserviceDue==0) )
									{
										ivalue = 7;
										tmpLastStatues |= 8;
										tmpLastStatues |= 4;
									}
									else if( (ivalue==1) && (iFAI==0) && (iserviceDue!=0) )
									{
										ivalue = 6;
										tmpLastStatues |= 8;
										tmpLastStatues |= 2;
									}
									else if( (ivalue==1) && (iFAI==0) && (iserviceDue==0) )
									{
										ivalue = 5;
										tmpLastStatues |= 8;
									}
									else if( (ivalue==0) && (iFAI==1) && (iserviceDue!=0) )
									{
										ivalue = 4;
										tmpLastStatues |= 4;
										tmpLastStatues |= 2;
									}
									else if( (ivalue==0) && (iFAI==1) && (iserviceDue==0) )
									{
										ivalue = 3;
										tmpLastStatues |= 4;
									}
									else if( (ivalue==0) && (iFAI==0) && (iserviceDue!=0) )
									{
										ivalue = 2;
										tmpLastStatues |= 2;
									}
									else if(ivalue==-1)
									{
										ivalue = 1;
										tmpLastStatues |= 1;
									}
									else
									{
										ivalue = 0;
										tmpLastStatues = 0;
									}
									
									
									// (new ^ old) & new keeps only the bits set now that were
									// clear in the last known state, so a condition that cleared
									// never raises a flag. Example: last mask 8 (code 5); now
									// status 1 and FAI 1 with no service due gives mask 12, and
									// (12 ^ 8) & 12 = 4, so only the FAI bit is new.
									if( ((tmpLastStatues ^ gNLStatus[i].LastRealStatues) & tmpLastStatues) > 0)
									{
										b_updateLastStatues = true;
										tmpNewStatues = (byte)((tmpLastStatues ^ gNLStatus[i].LastRealStatues) & tmpLastStatues);
									}
									else
									{
										b_updateLastStatues = false;										
									}
									
									
									// Applies the same rising-edge test to the raw service-due
									// number. Any newly set bit becomes FlashState bit 2.
									if( ((iserviceDue ^ gNLStatus[i].LastRealServiceDue) & iserviceDue) > 0)
									{
										b_updateLastServiceDue = true;
										tmpLastServiceDue=2;
									}
									else
									{
										b_updateLastServiceDue = false;										
									}
									
									
									// FlashState combines the service-due bit 2 with bits 8, 4 and
									// 1 of the new status bits. Bit 2 of the status mask reaches
									// FlashState only through the service-due test. In the example
									// above, FlashState becomes 4.
									if(b_updateLastServiceDue || b_updateLastStatues)
									{
										gNLStatus[i].FlashState = tmpLastServiceDue;
										gNLStatus[i].FlashState |= (byte)(tmpNewStatues & 8);
										gNLStatus[i].FlashState |= (byte)(tmpNewStatues & 4);
										gNLStatus[i].FlashState |= (byte)(tmpNewStatues & 1);
										proceed = true;
									}
									else
									{
										gNLStatus[i].FlashState=0;
										proceed = true;
									}
									// A slot whose mask is 0 never keeps a flash flag, whatever
									// the edge tests found.
									if(tmpLastStatues==0)
									{
										gNLStatus[i].FlashState=0;
										proceed = true;
									}
									structNL4.IPv4 = gNLStatus[i].IP;
									structNL4.MAC_Address = gNLStatus[i].MAC;
									structNL4.SiteId = gNLStatus[i].SiteID;
									structNL4.Status = ivalue;
									structNL4.FAI= iFAI;
									structNL4.DeviceExpirationState = iserviceDue;
									structNL4.ClientId = gNLStatus[i].ClinetID;
									structNL4.HttpStatus = ihTTPFlag;
									structNL4.Port = iPort;
									structNL4.NL4Verision = gNLStatus[i].Version;
									structNL4.VPN_Address = gNLStatus[i].VpnIP;
									structNL4.WAN_Address = gNLStatus[i].RemoteIP;
									structNL4.NL4ConnectStatus = gNLStatus[i].OnOff;
									structNL4.HashKey = gNLStatus[i].HashKey;
									structNL4.S_Port = iSPort;
									structNL4.NL4ExecutionStatus = ExecutionStatus;
									structNL4.DeviceType = b_tmp;
									structNL4.GroupName = gNLStatus[i].GroupName;
									structNL4.ConnectTime = gNLStatus[i].ConnectDateTime;
									structNL4.OfflineTime = gNLStatus[i].OfflineDateTime;
									structNL4.FlashState = gNLStatus[i].FlashState;
									
									structNL4.Iframe = gNLStatus[i].iframe;
									
									
									// For an offline device the stored row is updated. If that
									// update reports no rows, the slot is emptied below (Flag = 0
									// and every field reset), so later passes of this loop skip
									// it.
									if(gNLStatus[i].OnOff.Contains("Off"))
									{
										if(proceed==true)
										{
											ileft = mysql.modifyNL4Data(structNL4.MAC_Address,structNL4);
										}
										else
										{
											ileft = mysql.modifyNL4Data(structNL4,structNL4.MAC_Address);
										}
										
										if(!(ileft>0))
										{
											gNLStatus[i].Flag = 0;
											gNLStatus[i].IP = "";
											gNLStatus[i].MAC = "";
											gNLStatus[i].SiteID = "";
											gNLStatus[i].Status = "";
											gNLStatus[i].FAI = "";
											gNLStatus[i].ClinetID = "";
											gNLStatus[i].DisableHTTP = "";
											gNLStatus[i].HttpPort = "";
											gNLStatus[i].Version = "";
											gNLStatus[i].VpnIP = "";
											gNLStatus[i].RemoteIP = "";
											gNLStatus[i].ReciveTime = 0;
											gNLStatus[i].ViewEnable = 0;
											gNLStatus[i].OnOff = "";
											gNLStatus[i].OffTime = "";
											gNLStatus[i].OffDateTime = DateTime.Now;
											gNLStatus[i].EmailFlag = false;
											gNLStatus[i].OnTime = "";
											gNLStatus[i].OnDateTime = DateTime.Now;
											gNLStatus[i].HashKey = "";
											gNLStatus[i].HTTPSPort = "";
											gNLStatus[i].ExecutionStatus = "";
											gNLStatus[i].ServiceStu = "";
											gNLStatus[i].ConnectDateTime = DateTime.Now;
											gNLStatus[i].OfflineDateTime = DateTime.Now;
											gNLStatus[i].FlashState = 0;
											gNLStatus[i].DeviceType = "";
											gNLStatus[i].GroupName = "";
											gNLStatus[i].GroupDescription = "";
											gNLStatus[i].LastRealStatues = 0;
											gNLStatus[i].LastRealServiceDue = 0;
											gNLStatus[i].EventState1 = "";
											gNLStatus[i].EventState2 = "";
											gNLStatus[i].EventState3 = "";
											gNLStatus[i].iframe=0;
											gNLStatus[i].UpdateFilePath="";
											gNLStatus[i].EnableUpdateFlag=0;
											gNLStatus[i].CheckUpdateFlag=0;
											gNLStatus[i].UpdateFlag=0;
											gNLStatus[i].RebootFlag=0;
											gNLStatus[i].UpdateStatus=0;
											gNLStatus[i].UpdateCnt=0;
											
											gNLStatus[i].CurrentOperationStatus=0;
											gNLStatus[i].OperationType=0;
											gNLStatus[i].UpgradeDeviceType=0;
											gNLStatus[i].UpgradeVersion="";
											gNLStatus[i].StartTime=0;
											
											
										}
									}
									else
									{
										// An online device is added to the table. When addNL4Data
										// reports more than zero rows, the same data is also
										// written through modifyNL4Data.
										ileft = mysql.addNL4Data(structNL4);
										if(ileft > 0)
										{
											if(proceed==false)
											{
												mysql.modifyNL4Data(structNL4,structNL4.MAC_Address);
											}
											else
											{
												mysql.modifyNL4Data(structNL4.MAC_Address,structNL4);
											}
										}
									}
									
									
								} catch(Exception ex1){
									// A failure in one slot is logged under Ex43 and the loop
									// moves on to the next slot. A failure outside the per-slot
									// try is swallowed with no warning.
									warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex1.Message+" Ex43; }\r\n";
								}
							}
						}
						
					} catch(Exception){
						
					}
				}
				else
				{
					warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ Connect to DB Failure(Code=0x0020); }\r\n";
				}
				mysql.closeDatabase();
				
			}
			catch (Exception ex)
			{
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex44; }\r\n";
			}
		}
		
		/// <summary>
		/// Builds one plain-text mail that lists the pending events of online devices selected by
		/// the given client. It sends the mail only when a sender address is set and bit 8 of
		/// gAlterEnable.AlertSbit is on.
		/// </summary>
		private void Send_EventEmail_For_UserName(MultiClientClass pmulticlientuser)
		{
			try{
				string MailMassage = "";

				if(gEmailSql.SenderEmail.Length>0)
				{
					int SelectType = pmulticlientuser.SelectType;
					int ileft=0;
					string [] tmpMACString = new string[1024];
					string MACAddressString = "";
					
					
					// Mac_Group1 and Mac_Group2 are joined with a comma and split into
					// tmpMACString; each entry may match either a device MAC or its GroupName.
					// When both are empty, ileft stays 0 and only SelectType 9999 can match.
					if(pmulticlientuser.Mac_Group1.Length>0)
					{
						MACAddressString = pmulticlientuser.Mac_Group1;
						if(pmulticlientuser.Mac_Group2.Length>0)
						{
							MACAddressString = MACAddressString+","+pmulticlientuser.Mac_Group2;
						}
					}
					else if(pmulticlientuser.Mac_Group2.Length>0)
					{
						MACAddressString += pmulticlientuser.Mac_Group2;
					}
					if(MACAddressString.Length>0)
					{
						tmpMACString = MACAddressString.Split(new char[] {','});
						ileft = tmpMACString.Length;
					}
					bool bl_hasIPData = false, bl_Proceed_O = false;
					int i = 0, ix = 0;
					// Each pass scans all 1024 slots and leaves ix at the last match, so event
					// lines are appended from the highest slot index down. Setting EmailFlag
					// removes that slot from later passes, and the loop ends when a pass finds no
					// match.
					while(true)
					{
						bl_Proceed_O = false;
						ix = 0;
						for (i=0; i < 1024; i++)
						{
							if( (gNLStatus[i].Flag==1) && (gNLStatus[i].OnOff.Contains("On")) && (gEventTitle[i].Length>0) && (!gNLStatus[i].EmailFlag) )
							{
								// SelectType 9999 selects every device without checking the MAC
								// and group list.
								if(SelectType==9999)
								{
									bl_Proceed_O = true;
									ix = i;
								}
								else
								{
									for(int j=0; j<ileft; j++)
									{
										if( (gNLStatus[i].MAC == tmpMACString[j]))
										{
											bl_Proceed_O = true;
											ix = i;
											break;
										}
										else if( (gNLStatus[i].GroupName == tmpMACString[j]))
										{
											bl_Proceed_O = true;
											ix = i;
											break;
										}
									}
								}
							}
						}
						
						if(!bl_Proceed_O)
						{
							break;
						}
						// The header with the server time and UTC offset is added once, before the
						// first event line.
						if(!bl_hasIPData)
						{
							bl_hasIPData = true;
							MailMassage += "MSM Server ";
							MailMassage += DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss ");
							// TimeSpan.ToString() prints a minus sign for negative offsets but no
							// plus sign for positive ones, so the last branch adds it. An offset
							// of 8 hours gives (UTC+08:00:00), and minus 5 hours gives
							// (UTC-05:00:00).
							if(TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('-'))
							{
								MailMassage += "(UTC"+TimeZoneInfo.Local.BaseUtcOffset.ToString()+")\n\n";
							}
							else if(TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('+'))
							{
								MailMassage += "(UTC"+TimeZoneInfo.Local.BaseUtcOffset.ToString()+")\n\n";
							}
							else
							{
								MailMassage += "(UTC+"+TimeZoneInfo.Local.BaseUtcOffset.ToString()+")\n\n";
							}
						}
						// The label before SiteID is chosen from the DeviceType string; any code
						// not listed falls back to "Device".
						if( (gNLStatus[ix].DeviceType == "1") || (gNLStatus[ix].DeviceType == "3") || (gNLStatus[ix].DeviceType == "6")  || (gNLStatus[ix].DeviceType == "7")  || (gNLStatus[ix].DeviceType == "8"))
						{
							MailMassage += "NPR : "+gNLStatus[ix].SiteID + " : " + gEventBody[ix];
						}
						else if( (gNLStatus[ix].DeviceType == "0") || (gNLStatus[ix].DeviceType == "2"))
						{
							MailMassage += "NL4 : "+gNLStatus[ix].SiteID + " : " + gEventBody[ix];
						}
						
						else if( (gNLStatus[ix].DeviceType == "4") || (gNLStatus[ix].DeviceType == "5"))
						{
							MailMassage += "NLX : "+gNLStatus[ix].SiteID + " : " + gEventBody[ix];
						}
						else if( (gNLStatus[ix].DeviceType == "9") )
						{
							MailMassage += "PDU : "+gNLStatus[ix].SiteID + " : " + gEventBody[ix];
						}
						else
						{
							MailMassage += "Device : "+gNLStatus[ix].SiteID + " : " + gEventBody[ix];
						}
						gNLStatus[ix].EmailFlag = true;
					}
					// EmailFlag marks only the lines already added during this call. Clearing
					// every flag here means it carries no state between calls.
					for (i=0; i < 1024; i++)
					{
						gNLStatus[i].EmailFlag = false;
					}

					// Mail is considered only when at least one event line was added, so a mail
					// with just the header is never sent.
					if(MailMassage.Length>0)
					{
						if( (gAlterEnable.AlertSbit & 8) == 8) //"SMTP_Enable" = "ON"
						{
							
							System.Net.Mail.MailMessage myMessage=new System.Net.Mail.MailMessage();
							//From
							System.Net.Mail.MailAddress FromAddress = new System.Net.Mail.MailAddress(this.gEmailSql.SenderEmail);
							myMessage.From = FromAddress;
							
							// Each of the four recipient fields is added only when it is
							// non-empty. A malformed address throws, so the mail is not sent and
							// the error is logged under Ex0000002123.
							if(this.gEmailSql.ReceiveEmailAddress1.Length>0)
							{
								System.Net.Mail.MailAddress ToEmail1 = new System.Net.Mail.MailAddress(this.gEmailSql.ReceiveEmailAddress1);
								myMessage.To.Add(ToEmail1);
							}
							
							
							if(this.gEmailSql.ReceiveEmailAddress2.Length>0)
							{
								System.Net.Mail.MailAddress ToEmail2 = new System.Net.Mail.MailAddress(this.gEmailSql.ReceiveEmailAddress2);
								myMessage.To.Add(ToEmail2);
							}
							
							if(this.gEmailSql.ReceiveEmailAddress3.Length>0)
							{
								System.Net.Mail.MailAddress ToEmail3 = new System.Net.Mail.MailAddress(this.gEmailSql.ReceiveEmailAddress3);
								myMessage.To.Add(ToEmail3);
							}
							
							if(this.gEmailSql.ReceiveEmailAddress4.Length>0)
							{
								System.Net.Mail.MailAddress ToEmail4 = new System.Net.Mail.MailAddress(this.gEmailSql.ReceiveEmailAddress4);
								myMessage.To.Add(ToEmail4);
							}

							if(gCenterSql.ControlCenterID.Length>0)
							{
								myMessage.Subject = "Control Center ID ["+gCenterSql.ControlCenterID+"] TORRINOR New Alarm Event List";
							}
							else
							{
								myMessage.Subject = "Control Center ID [  ] TORRINOR New Alarm Event List";
							}
							myMessage.Body = MailMassage;
							
							// SMTP_Port is parsed here; a non-numeric port throws into the outer
							// catch.
							System.Net.Mail.SmtpClient SmtpClient = new System.Net.Mail.SmtpClient(this.gEmailSql.SenderSMTP_Server,Convert.ToInt32(this.gEmailSql.SMTP_Port));
							myMessage.IsBodyHtml = false;
							// The stored password is decrypted with the master key from gLicense.
							// When no key exists yet, one is created first.
							string masterKey = gLicense.Get_SQL_TORRINORKey();
							if(masterKey.Length <= 0)
							{
								masterKey = gLicense.Create_SQL_TORRINORKey();
							}
							SmtpClient.Credentials = new System.Net.NetworkCredential(this.gEmailSql.SenderEmail, gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword,masterKey));
							
							// TLS turns on when the setting contains "on" or "true". Contains is
							// case-sensitive, so "ON" or "True" leave it off.
							if( (this.gEmailSql.TLS.Contains("on")) || (this.gEmailSql.TLS.Contains("true")) )
							{
								SmtpClient.EnableSsl = true;
							}
							else
							{
								SmtpClient.EnableSsl = false;
							}
							SmtpClient.Send(myMessage);
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				// Any failure while building or sending, such as a bad address or an SMTP error,
				// ends up here, and no mail goes out for this call.
				warning = warning+"["+DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")+"]::{ "+ex.Message+" Ex0000002123; }\r\n";
			}
		}
	}
}

/*
 * Handles the status and upgrade messages a connected device sends, and keeps each device's entry
 * in the shared CalriTro.gNLStatus table current. AddIxvelia parses a comma-separated status line
 * from strNLstatus and uses the socket's remote address to choose the device's IP and its HTTP or
 * HTTPS mode. It then refreshes the slot whose MAC matches. A slot must already exist for that
 * MAC, and CheckIxveliaMac is what creates one. CheckUpdateMac, SetUpgradeTableHeaderMac and
 * CheckIxveliaCommandMac run the firmware update and reboot handshake through the UpdateFlag,
 * UpdateStatus and RebootFlag fields. ReadLine splits raw socket bytes into lines, and
 * AddHistoryDataToList queues history records in a fixed pool of slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using MySql.Data.MySqlClient;
using System.Data;
using System.IO;
using System.Security.Cryptography;

namespace CalriTro
{
    internal partial class ClientThread 
    {
        /// <summary>
        /// Stores the status line held in strNLstatus into the device's slot. Fields 0 to 9 are
        /// required, and a line with fewer than ten comma-separated fields is ignored. Later fields
        /// are read only when the line is long enough: 10 is the hash key, 12 the HTTPS port, 14
        /// the service status, 15 the device type, 16 the update status, 17 and 18 the group, and
        /// 20 the iframe value. Indexes 11 and 13 are never read. For example, a 13-field line
        /// fills the hash key and HTTPS port and leaves every later value empty.
        /// </summary>
        private void AddIxvelia()
        {
            string strIP = "";//M-Server
            string strMAC = "";//M-Server
            string strSide = "";
            string strStatus = "";
            string strClientID = "";//M-Server
            string strSiteID = "";
            string strDisableHTTP = "";
            string strHTTPPort = "";
            string strVersion = "";
            string strVpnIP = ""; //_260
            string strHashKey = "";  //_261
            string strHTTPSPort = ""; //_262
            string strExecutionStatus = ""; //_264   
            string strServiceStu = ""; //_264
            string strDeviceType="";
            string strUpdateStatus = "";
            string strGroupName = "";
            string strGroupDescription = "";
            string strIframe = "";

            // strNLstatus must not be null here. Split is the only check on its shape, so an
            // embedded comma in a group name or description shifts every later field.
            string[] strSplit = strNLstatus.Split(',');

            if (strSplit.Length >= 10)
            {
                // Trim already removes surrounding whitespace, a trailing LF included. The first
                // nine fields then also drop a trailing LF, and the later ones a trailing NUL
                // padding character.
                strSiteID = strSplit[0].Trim();
                strSiteID = strSiteID.TrimEnd((Char)0x0a);
                strIP = strSplit[1].Trim();
                strIP = strIP.TrimEnd((Char)0x0a);
                strMAC = strSplit[2].Trim();
                strMAC = strMAC.TrimEnd((Char)0x0a);
                // The MAC is upper-cased so that the string comparison against gNLStatus[].MAC
                // below matches entries that are stored in upper case.
                strMAC = strMAC.ToUpper();
                strSide = strSplit[3].Trim();
                strSide = strSide.TrimEnd((Char)0x0a);
                strStatus = strSplit[4].Trim();
                strStatus = strStatus.TrimEnd((Char)0x0a);
                strClientID = strSplit[5].Trim();
                strClientID = strClientID.TrimEnd((Char)0x0a);
                strDisableHTTP = strSplit[6].Trim();
                strDisableHTTP = strDisableHTTP.TrimEnd((Char)0x0a);
                strHTTPPort = strSplit[7].Trim();
                strHTTPPort = strHTTPPort.TrimEnd((Char)0x0a);
                strVersion = strSplit[8].Trim();
                strVersion = strVersion.TrimEnd((Char)0x0a);
                strVpnIP = strSplit[9].Trim();
                strVpnIP = strVpnIP.TrimEnd((Char)0x0);
                if (strSplit.Length >= 11)
                {
                    strHashKey = strSplit[10].Trim();
                    strHashKey = strHashKey.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 13)
                {
                    strHTTPSPort = strSplit[12].Trim();
                    strHTTPSPort = strHTTPSPort.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 15)
                {
                    strServiceStu = strSplit[14].Trim();
                    strServiceStu = strServiceStu.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 16)
                {
                    strDeviceType = strSplit[15].Trim();
                    strDeviceType = strDeviceType.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 17)
                {
                    strUpdateStatus = strSplit[16].Trim();
                    strUpdateStatus = strUpdateStatus.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 18)
                {
                    strGroupName = strSplit[17].Trim();
                    strGroupName = strGroupName.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 19)
                {
                    strGroupDescription = strSplit[18].Trim();
                    strGroupDescription = strGroupDescription.TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 20)
                {
                    string strTmep = strSplit[19].Trim().TrimEnd((Char)0x0);
                }
                if (strSplit.Length >= 21)
                {
                    strIframe = strSplit[20].Trim();
                    strIframe = strIframe.TrimEnd((Char)0x0);
                }
            }
            else
            {
                return;
            }
            
            
            // A MAC that fails IsMACHexadecimal is logged to CalriTro.warning and dropped before
            // any slot is touched.
            if (IsMACHexadecimal(strMAC) == false)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ add ixvelia ip = " + strIP + " with uncompletely mac , mac addr = " + strMAC + " }\r\n";
                return;
            }

            String aa = client.Client.RemoteEndPoint.ToString();
            String IPString = aa.Substring(0, aa.LastIndexOf(":"));//M-Client
            string strURL = "";
            // Probing is throttled by gIPCheckTimeCnt. The web check runs only when the counter is
            // 0; the counter then climbs on each call and resets once it passes 10. That gives one
            // probe every 11 calls, and in between the cached gIPold, gRemoteIPold and
            // gDisableHTTPold values are reused.
            if(gIPCheckTimeCnt == 0)
            {
                bool b = false;
                string strTemp = "";
                // The first pass (i = 0) tries HTTPS and the second tries plain HTTP. The first
                // URL that IsWebHttpConnect accepts sets strDisableHTTP to "1" or "0".
                // Convert.ToInt32 throws on an empty or non-numeric port, and that exception
                // leaves AddIxvelia uncaught.
                for (int i = 0; i < 2; i++)
                {
                    if (i == 1)
                    {
                        strTemp = "0";//Only HTTP
                        strURL = "http://" + IPString + ":" + Convert.ToInt32(strHTTPPort).ToString() + "/getxml.cgi";
                    }
                    if (i == 0)
                    {
                        strTemp = "1";//Only HTTPS
                        if (strHTTPSPort.Length > 0)
                        {
                            strURL = "https://" + IPString + ":" + Convert.ToInt32(strHTTPSPort).ToString() + "/getxml.cgi";
                        }
                        else
                        {
                            // With no HTTPS port reported, the URL carries no port, so the
                            // scheme's default port applies.
                            strURL = "https://" + IPString + "/getxml.cgi";
                        }
                    }
                    if (IsWebHttpConnect(strURL) == true)
                    {
                        strDisableHTTP = strTemp;
                        b = true;
                        break;
                    }
                }
                // If neither URL answered, the two addresses are swapped. RemoteIP takes the IP
                // the device reported and IP takes the socket's address, while strDisableHTTP
                // keeps the value the device sent.
                if (b == false)
                {
                    IPString = strIP;
                    strIP = aa.Substring(0, aa.LastIndexOf(":"));
                }
                gIPold = strIP;
                gRemoteIPold = IPString;
                gDisableHTTPold = strDisableHTTP;
            }
            gIPCheckTimeCnt++;
            if(gIPCheckTimeCnt > 10)
            {
                gIPCheckTimeCnt = 0;
            }
            // The cached values overwrite the parsed ones on every call, so the slot always
            // receives the result of the most recent probe.
            strIP = gIPold;
            IPString = gRemoteIPold;
            strDisableHTTP = gDisableHTTPold;


            // The scan is bounded by both gLimitDeviceSum and the array length. Only a slot whose
            // MAC already matches is updated; if no slot matches, the message is discarded.
            for (int i1 = 0; i1 < CalriTro.gLimitDeviceSum && i1 < CalriTro.gNLStatus.Length; i1++)
            {
                //// ALL
                if ((CalriTro.gNLStatus[i1].MAC == strMAC))
                {
                    // A slot counts as newly online when OnOff is empty or contains "Off".
                    // ViewEnable is set in that case, and the online notice is built only if Flag
                    // is already 1.
                    if ((CalriTro.gNLStatus[i1].OnOff.Length <= 0) || (CalriTro.gNLStatus[i1].OnOff.Contains("Off")))
                    {
                        CalriTro.gNLStatus[i1].ViewEnable = 1;
                        if (CalriTro.gNLStatus[i1].Flag == 1)
                        {
                            System.DateTime dt = System.DateTime.Now;
                            // These set an online email as pending and restart its wait counter;
                            // the sending itself is driven by CalriTro.
                            CalriTro.gOnLineEmailWaitToSendFlag = true;
                            CalriTro.gOnLineEmailWaitToSendTimeCnt = 0;
                            CalriTro.gNLStatus[i1].OnDateTime = dt;
                            byte deviceType = 0;
                            string gOnTime = "";
                            if (strDeviceType.Length > 0)
                            {
                                // An empty device type counts as 0. A value that is not numeric or
                                // is above 255 makes Convert.ToByte throw.
                                deviceType = Convert.ToByte(strDeviceType);
                            }
                            // Each group of device type codes picks a label for the notice, and an
                            // unlisted code falls to the generic "Device" label. For example, type
                            // 4 with site "12" gives "NLX SiteID :12 Online at ...".
                            switch (deviceType)
                            {
                                case 1:
                                case 3:
                                case 6:
                                case 7:
                                case 8:
                                    gOnTime = "NPR SiteID :" + strSiteID + " Online at " + dt.ToString("MM/dd/yyyy HH:mm:ss ");
                                    break;
                                case 0:
                                case 2:
                                    gOnTime = "NL4 SiteID :" + strSiteID + " Online at " + dt.ToString("MM/dd/yyyy HH:mm:ss ");
                                    break;
                                case 4:
                                case 5:
                                    gOnTime = "NLX SiteID :" + strSiteID + " Online at " + dt.ToString("MM/dd/yyyy HH:mm:ss ");
                                    break;
                                default:
                                    gOnTime = "Device SiteID :" + strSiteID + " Online at " + dt.ToString("MM/dd/yyyy HH:mm:ss ");
                                    break;
                            }
                            CalriTro.gNLStatus[i1].ConnectDateTime = dt;
                            // TimeSpan text carries a leading '-' for negative offsets and no sign
                            // otherwise. An offset of eight hours therefore reaches the last
                            // branch, which adds the plus sign: "(UTC+08:00:00);".
                            if (System.TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('-'))
                            {
                                gOnTime += "(UTC" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }
                            else if (System.TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('+'))
                            {
                                gOnTime += "(UTC" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }
                            else
                            {
                                gOnTime += "(UTC+" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }
                            CalriTro.gNLStatus[i1].OnTime = gOnTime;
                        }
                    }
                    // These fields are written every time the MAC matches, whether or not the
                    // device had been offline. ReciveTime takes the current tick count and OffTime
                    // is cleared, marking the device as freshly heard from.
                    CalriTro.gNLStatus[i1].Flag = 1;
                    CalriTro.gNLStatus[i1].IP = strIP;
                    CalriTro.gNLStatus[i1].MAC = strMAC;
                    CalriTro.gNLStatus[i1].SiteID = strSiteID;
                    CalriTro.gNLStatus[i1].Status = strStatus;
                    CalriTro.gNLStatus[i1].FAI = strSide;
                    CalriTro.gNLStatus[i1].ClinetID = strClientID;
                    CalriTro.gNLStatus[i1].DisableHTTP = strDisableHTTP;
                    CalriTro.gNLStatus[i1].HttpPort = strHTTPPort;
                    CalriTro.gNLStatus[i1].Version = strVersion;
                    CalriTro.gNLStatus[i1].VpnIP = strVpnIP; //_260
                    CalriTro.gNLStatus[i1].RemoteIP = IPString; //_260
                    CalriTro.gNLStatus[i1].ReciveTime = System.Environment.TickCount;
                    CalriTro.gNLStatus[i1].OnOff = "On";
                    CalriTro.gNLStatus[i1].OffTime = "";
                    CalriTro.gNLStatus[i1].OffDateTime = System.DateTime.Now;
                    CalriTro.gNLStatus[i1].EmailFlag = false;
                    CalriTro.gNLStatus[i1].HashKey = strHashKey;  //_261
                    CalriTro.gNLStatus[i1].HTTPSPort = strHTTPSPort; //_262
                    CalriTro.gNLStatus[i1].ExecutionStatus = strExecutionStatus; //_264
                    CalriTro.gNLStatus[i1].ServiceStu = strServiceStu; //_264
                    CalriTro.gNLStatus[i1].DeviceType = strDeviceType;
                    CalriTro.gNLStatus[i1].GroupName = strGroupName;
                    CalriTro.gNLStatus[i1].GroupDescription = strGroupDescription;
                    // Sets the shared gReceiveFlag to 1, for code elsewhere in CalriTro to read.
                    CalriTro.gReceiveFlag = 1;
                    byte iframe=0;
                    if (strIframe.Length > 0)
                    {
                        // As with the device type, an empty iframe field gives 0, and a non-byte
                        // value throws.
                        iframe = Convert.ToByte(strIframe);
                    }
                    CalriTro.gNLStatus[i1].iframe = iframe;
                    // An update status of exactly "Clear", compared case-sensitively, wipes this
                    // MAC's stored history after the slot has been refreshed.
                    if (strUpdateStatus.Equals("Clear"))
                    {
                        //clear History data from MySQL
                        ClearHistoryData_Mac(strMAC);
                    }
                    // Returns after the first match, so if a MAC is present twice only the earlier
                    // slot is refreshed.
                    return;
                }
            } 
        }

        /// <summary>
        /// Deletes every stored row for one MAC, using the global MySQL server name and
        /// credentials. Each delete sits in its own empty catch, so a failing table does not stop
        /// the tables after it. A failed connection only logs a warning.
        /// </summary>
        private void ClearHistoryData_Mac(string lMAC)
        {
            try
            {
                DatabaseOperationClass dbOperation = new DatabaseOperationClass();

                if (dbOperation.connectionDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword) == true)
                {
                    // The indexed tables are numbered 1 to 24. For each index both the FP and M8
                    // variants are cleared.
                    for (int i = 1; i <= 24; i++)
                    {
                        try
                        {
                            dbOperation.deleteFPxData(i, lMAC);
                        }
                        catch (Exception ex)
                        {
                        }
                        try
                        {
                            dbOperation.deleteM8TablexData(i, lMAC);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    try
                    {
                        dbOperation.deleteMicroControlUnitData(lMAC);
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        dbOperation.deleteMicroControlUnitNameData(lMAC);
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        //_260 next
                        dbOperation.deletePOE_TablexData(lMAC);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                {
                    CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                        + "]::{ Connect to DB Failure(Code=0x0000); }\r\n";
                }
                // closeDatabase runs on both the connected and the failed path. It is skipped only
                // when an exception escapes to the outer catch, which logs the message with its
                // code.
                dbOperation.closeDatabase();
            }
            catch (System.Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ " + ex.Message + " EX020124477; }\r\n";
            }
        }

        /// <summary>
        /// Returns the firmware file path to send to this MAC, or an empty string when there is no
        /// pending update. That covers a MAC with fewer than six colon-separated parts, an unknown
        /// MAC, or UpdateFlag not equal to 1.
        /// </summary>
        private string CheckUpdateMac(string lMAC)
        {
            string strFilePath = "";
            try
            {
                string[] subs = lMAC.Split(':');
                if (subs.Length < 6)
                {
                    return strFilePath;
                }

                for (int i = 0; i < CalriTro.gLimitDeviceSum && i < CalriTro.gNLStatus.Length; i++)
                {
                    //// ALL
                    if (CalriTro.gNLStatus[i].MAC == lMAC)
                    {
                        if (CalriTro.gNLStatus[i].UpdateFlag == 1)
                        {
                            // A missing file ends the update at once. The flag, start time and
                            // counter are reset and UpdateStatus is set to 3.
                            if (System.IO.File.Exists(CalriTro.gNLStatus[i].UpdateFilePath) == false)
                            {
                                CalriTro.gNLStatus[i].UpdateFlag = 0;
                                CalriTro.gNLStatus[i].UpdateStatus = 3;
                                CalriTro.gNLStatus[i].StartTime = 0;
                                CalriTro.gNLStatus[i].UpdateCnt = 0;
                                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                                    + "]::{ MAC = " + lMAC + " UpdateStatus = 3 [No File]; }\r\n";
                                return strFilePath;
                            }
                            else
                            {
                                // Each call counts as one attempt. Calls 1 to 3 return the path;
                                // on call 4 UpdateCnt reaches 4, which exceeds 3, so the update is
                                // abandoned with UpdateStatus 3 and an empty result.
                                CalriTro.gNLStatus[i].UpdateCnt++;
                                if (CalriTro.gNLStatus[i].UpdateCnt > 3)
                                {
                                    CalriTro.gNLStatus[i].UpdateFlag = 0;
                                    CalriTro.gNLStatus[i].UpdateStatus = 3;
                                    CalriTro.gNLStatus[i].StartTime = 0;
                                    CalriTro.gNLStatus[i].UpdateCnt = 0;
                                    CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                                        + "]::{ MAC = " + lMAC + " UpdateStatus = 3 [already try 3 time to update,but still fail]; }\r\n";
                                    return strFilePath;
                                }
                                strFilePath = CalriTro.gNLStatus[i].UpdateFilePath;
                            }
                        }
                        return strFilePath;
                    }
                }
            }
            catch (System.Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ " + lMAC + " " + ex.Message + " EX36; }\r\n";
            }
            return strFilePath;
        }
        /// <summary>
        /// Copies an upgrade header from the device into its slot and moves the update and reboot
        /// state forward. The loop stops at the first MAC match, and a malformed or unknown MAC
        /// changes nothing.
        /// </summary>
        private  void SetUpgradeTableHeaderMac(string lMAC, NLHeaderStatus pheader)
        {
            try
            {
                string[] subs = lMAC.Split(':');
                if (subs.Length < 6)
                {
                    return;
                }
                for (int i = 0; i < CalriTro.gLimitDeviceSum && i < CalriTro.gNLStatus.Length; i++)
                {
                    //// ALL
                    if (CalriTro.gNLStatus[i].MAC == lMAC)
                    {
                        CalriTro.gNLStatus[i].UpgradeDeviceType = pheader.DeviceType;
                        CalriTro.gNLStatus[i].GroupName = pheader.GroupName;
                        CalriTro.gNLStatus[i].CurrentOperationStatus = pheader.CurrentOperationStatus;
                        // The two header booleans map onto separate bits of the byte
                        // EnableUpdateFlag. Setting or clearing one of them leaves the other bits
                        // as they were.
                        if (pheader.EnableUpdateFlag == true)
                        {
                            CalriTro.gNLStatus[i].EnableUpdateFlag |= CalriTro.gNLUpdateEnableBit_UPGRADE;
                        }
                        else
                        {
                            CalriTro.gNLStatus[i].EnableUpdateFlag &= (byte)(~CalriTro.gNLUpdateEnableBit_UPGRADE);
                        }
                        if (pheader.EnableRebootFlag == true)
                        {
                            CalriTro.gNLStatus[i].EnableUpdateFlag |= CalriTro.gNLUpdateEnableBit_REBOOT;
                        }
                        else
                        {
                            CalriTro.gNLStatus[i].EnableUpdateFlag &= (byte)(~CalriTro.gNLUpdateEnableBit_REBOOT);
                        }
                        // When bit 0x8000 of OperationStatusCode is set, the code is logged. A
                        // status of 0 or 1 leaves the update pending, so CheckUpdateMac keeps
                        // offering the file. Any higher status ends the update and is recorded as
                        // the slot's UpdateStatus.
                        if ((pheader.OperationStatusCode & 0x8000) == 0x8000)
                        {
                            CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                                + "]::{ " + lMAC + " Update code:" + pheader.CurrentOperationStatus.ToString() + " }\r\n";
                            if (pheader.CurrentOperationStatus <= 1)
                            {
                                break;
                            }
                            else
                            {
                                CalriTro.gNLStatus[i].UpdateFlag = 0;
                                CalriTro.gNLStatus[i].UpdateStatus = pheader.CurrentOperationStatus;
                                CalriTro.gNLStatus[i].StartTime = 0;
                                CalriTro.gNLStatus[i].UpdateCnt = 0;
                                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                                    + "]::{ " + lMAC + " code:" + pheader.CurrentOperationStatus.ToString() + " UpdateFile OK }\r\n";
                                break;
                            }
                        }
                        else
                        {
                            // With a reboot pending, RebootStatus 1 marks the status as 4 and
                            // clears RebootFlag. A header with rebooting disabled also clears
                            // RebootFlag, which stops CheckIxveliaCommandMac from sending
                            // "reboot".
                            if (CalriTro.gNLStatus[i].RebootFlag == 1)
                            {
                                if (pheader.RebootStatus == 1)
                                {
                                    CalriTro.gNLStatus[i].UpdateStatus = 4;    //Clear
                                    CalriTro.gNLStatus[i].RebootFlag = 0;
                                }
                                if (pheader.EnableRebootFlag == false)
                                {
                                    CalriTro.gNLStatus[i].RebootFlag = 0;
                                }
                                break;
                            }
                            // If no reboot is pending and the status is still 4, it is replaced
                            // with the header's current status. Any other status stays as it is.
                            if (CalriTro.gNLStatus[i].UpdateStatus == 4)
                            {
                                CalriTro.gNLStatus[i].UpdateStatus = pheader.CurrentOperationStatus;
                            }
                            break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ " + lMAC + " " + ex.Message + " EX79846; }\r\n";
            }

        }

        /// <summary>
        /// Registers a MAC in the table and returns true, or returns false if the MAC is malformed
        /// or the table has no free slot. The existing-MAC search runs before the free-slot search
        /// so that a known device does not take a second slot.
        /// </summary>
        private bool CheckIxveliaMac(string lMAC, byte lDeviceType)
        {
            bool b = false;
            try
            {
                string[] subs = lMAC.Split(':');
                if (subs.Length < 6)
                {
                    return false;
                }
                for (int i = 0; i < CalriTro.gLimitDeviceSum && i < CalriTro.gNLStatus.Length; i++)
                {
                    //// ALL
                    if (CalriTro.gNLStatus[i].MAC == lMAC)
                    {
                        CalriTro.gNLStatus[i].UpgradeDeviceType = lDeviceType;
                        CalriTro.gNLStatus[i].Flag = 1;
                        CalriTro.gNLStatus[i].DeviceType = lDeviceType.ToString();
                        b = true;
                        return b;
                    }
                }
                for (int i = 0; i < CalriTro.gLimitDeviceSum && i < CalriTro.gNLStatus.Length; i++)
                {
                    // A slot with Flag 0 counts as free. Claiming it sets only the MAC, the device
                    // type and Flag, and AddIxvelia fills in the rest on the next status line.
                    if (CalriTro.gNLStatus[i].Flag == 0)
                    {
                        CalriTro.gNLStatus[i].MAC = lMAC;
                        CalriTro.gNLStatus[i].UpgradeDeviceType = lDeviceType;
                        CalriTro.gNLStatus[i].Flag = 1;
                        CalriTro.gNLStatus[i].DeviceType = lDeviceType.ToString();
                        b = true;
                        return b;
                    }
                }
            }
            catch (System.Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ " + lMAC + " " + ex.Message + " EX32; }\r\n";
            }
            return b;
        }

        /// <summary>
        /// Returns "reboot" for a known MAC whose RebootFlag is 1, and an empty string otherwise.
        /// The flag stays set until SetUpgradeTableHeaderMac clears it.
        /// </summary>
        private string CheckIxveliaCommandMac(string lMAC)
        {
            string strCommand="";
            try
            {
                string[] subs = lMAC.Split(':');
                if (subs.Length < 6)
                {
                    return strCommand;
                }
                for (int i = 0; i < CalriTro.gLimitDeviceSum && i < CalriTro.gNLStatus.Length; i++)
                {
                    //// ALL
                    if ((CalriTro.gNLStatus[i].MAC == lMAC) && (CalriTro.gNLStatus[i].RebootFlag == 1))
                    {
                        strCommand = "reboot";
                        return strCommand;
                    }
                }
            }
            catch (System.Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                    + "]::{ " + lMAC + " " + ex.Message + " EX3287777; }\r\n";
            }
            return strCommand;
        }

        /// <summary>
        /// Removes the first line from data and returns it, leaving the rest in data. CR, LF or
        /// CRLF ends a line and is consumed with it. For example, "AB\r\nCD" returns "AB" and
        /// leaves "CD". With no terminator the whole buffer is returned and data becomes empty.
        /// </summary>
        public string ReadLine(ref byte[] data)
        {
            int iCount = 0, iCountRCR = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 13) // its a CR character
                {
                    // look-ahead: is LF following the CR?
                    if ((i + 1) < data.Length && data[i + 1] == 10) // LF
                        iCountRCR++;
                    iCountRCR++;
                    break;
                }
                else if (data[i] == 10) // its a LF character
                {
                    iCountRCR++;
                    break;
                }
                else
                {
                    iCount++;
                    iCountRCR++;
                }
            }
            // An empty buffer returns null. A buffer that starts with a terminator returns "", so
            // callers can tell "no data" from "blank line".
            if (data.Length == 0)
                return null;
            string inputString = "";
            if (iCount > 0)
            {
                byte[] buff = new byte[iCount];
                for (int i = 0; i < iCount; i++)
                {
                    buff[i] = data[i];
                }
                // Encoding.Default is used to decode the bytes, so how non-ASCII bytes turn into
                // text depends on the runtime and platform.
                inputString = System.Text.Encoding.Default.GetString(buff);
            }
            // iCountRCR counts the text bytes plus the one or two terminator bytes. What follows
            // them is copied into a new array that replaces the caller's buffer.
            int iRemian = data.Length - iCountRCR;
            byte[] remian = new byte[iRemian];
            for (int i = 0; i < iRemian; i++)
            {
                remian[i] = data[i + iCountRCR];
            }
            data = remian;
            return inputString;
        }

        /// <summary>
        /// Stores a history record in the first free slot of a fixed pool, searching from
        /// gHistoryDataIndex and wrapping around. For example, with 4 slots, an index of 3 and
        /// slots 3 and 0 taken, it checks 3, 0, 1, claims 1 and moves the index to 4. The next call
        /// resets that index to 0.
        /// </summary>
        public void AddHistoryDataToList(ref HistoryStructType phistorystruct,int ptype)
        {
            try
            {
                if (CalriTro.gHistoryDataIndex >= CalriTro.gHistoryDataUseFlag.Length)
                {
                    CalriTro.gHistoryDataIndex = 0;
                }
                for (int n = 0; n < CalriTro.gHistoryDataUseFlag.Length; n++)
                {
                    int i = (CalriTro.gHistoryDataIndex + n) % CalriTro.gHistoryDataUseFlag.Length;
                    if (CalriTro.gHistoryDataUseFlag[i] == false)
                    {
                        // The start index advances by one whatever slot was claimed. If every slot
                        // is in use the loop ends and the record is dropped without notice.
                        CalriTro.gHistoryDataIndex = CalriTro.gHistoryDataIndex + 1;
                        CalriTro.gHistoryDataUseFlag[i] = true;
                    
                        CalriTro.gHistoryDataType[i] = ptype;
                        // Only historyData and strNLstatus are copied from the record.
                        // gHistoryDataType keeps ptype in the matching slot.
                        CalriTro.gHistoryDataList[i].historyData = phistorystruct.historyData;
                        CalriTro.gHistoryDataList[i].strNLstatus = phistorystruct.strNLstatus;
                        CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                            + "]::{ Add to History List Index " + i.ToString() + "; }\r\n";
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                
            }
        }
    }
}

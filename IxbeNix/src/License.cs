/*
 * Manages a per-machine license. It reads and writes a DES-encrypted license file and a MAC/port
 * file through base-class helpers, and talks to a license server to register or deregister. For a
 * server call, a semicolon-joined payload is RSA-encrypted and POSTed, and the outcome is learned
 * by matching the reply against MD5 digests built from MAC, nonce, license and each candidate
 * result code. Check_LocalLicense parses the file in one of three layouts, matches its MAC against
 * the machine's adapters and returns a limit while setting NetStatus. Set_Mac and Set_License must
 * run before a server call, because the payload and digests read those fields.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

using IxbeNix;
using TORRINOR_Encryption;

public class License : TORRINOREncryptionClass
{
	/// <summary>
	/// Filled by Post_Request with the last reply object.
	/// </summary>
	HttpWebResponse response = null;


	/// <summary>
	/// Raw body of the last server reply; Post_Request only overwrites it after a reply is fully
	/// read.
	/// </summary>
	string  strRespone = "";
    string  strLicense = "00000000-0000-0000-0000-000000000000";
	string  strMacAddress = "";
	string  strdefaultServerAddress = "license.vendor.example";
    string  strServerAddress = "license.vendor.example";
	/// <summary>
	/// Fresh 32-hex-digit nonce per instance; the same value goes into the payload and every digest
	/// check, so both sides hash the same nonce.
	/// </summary>
	string  strNonce = System.Guid.NewGuid().ToString("N");
	string  strMethodVerify = "Verify";
	string  strMethodRegister = "Register";
	string  strMethodDeRegister = "Deregister";
	string  strVersion = "1.0";
	string  strReserve1 = "Null";
	string  strReserve2 = "Null";

	string strContent ="";
	string strHa="";
	string strHa1="";
	string strHa2="";
	string NetStatus=" ";
	string DoStatus=" ";
	bool    DoItFlag=false;
	string CPUID="";
	string Version="";

	/// <summary>
	/// The limit that Save_LicenseFile writes and Get_LimitNumber returns; Check_LocalLicense
	/// returns its own local value and never updates this field.
	/// </summary>
	int LimitNumber=4;
	/// <summary>
	/// -1 until a file or server result sets it; only 0 and 1 are given meaning below.
	/// </summary>
	int iAuth=-1; 
	string strEncrypt="";

	/// <summary>
	/// Default limit used for trial results and whenever a stored limit cannot be read.
	/// </summary>
	int trisum=4;

	public License() 
	{
		try
		{
		}
		catch(Exception ex)
		{
		}
	}


    /// <summary>
    /// Field order here is the payload layout the server parses:
    /// license;mac;nonce;method;version;reserve1;reserve2. Both reserve fields are always sent as
    /// "Null".
    /// </summary>
    void GenerateEncrypt(string strMethod)
	{
		try
		{
			strContent = strLicense + ";" + 
				strMacAddress + ";" +
				strNonce + ";" +
				strMethod + ";" +
				strVersion + ";" +
				strReserve1 + ";" +
				strReserve2;

			// The result is left in strEncrypt, which Post_Request sends as the request body.
			strEncrypt = gRSAHelper.Encrypt(strContent);

		}
		catch(Exception ex)
		{
		}
    }

    /// <summary>
    /// Uses the strServerAddress field as it stands, so it is the default address unless
    /// Get_LicenseServerAddr or Set_LicenseServerAddr ran first.
    /// </summary>
    void Post_Request()
	{
		try
		{
			string uri = "http://" + strServerAddress;

			string xmlStr = strEncrypt;
			
			string strUsername = "LICENSE_SERVER_USER";

			string strPassword = "LICENSE_SERVER_PASSWORD";

			string _f=strUsername;
			string _t=strPassword;

			string _p=xmlStr;

			HttpWebRequest req=(HttpWebRequest)WebRequest.Create(uri);

			req.Method="POST";
			req.Credentials = new NetworkCredential(_f, _t);
			// The character count equals the byte count only because the body is encoded as ASCII
			// below, one byte per character.
			req.ContentLength = _p.Length;

			req.ContentType="text/xml";
			req.Accept="text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";


			try
			{
				byte[] data=System.Text.Encoding.ASCII.GetBytes(_p.ToString());
				using(Stream stream=req.GetRequestStream())
				{
					stream.Write(data,0,data.Length);
				}
				int statu=0;
				// A non-success status raises WebException, which is caught, so strRespone keeps
				// its previous value.
				response=(HttpWebResponse)req.GetResponse();
				statu=(int)response.StatusCode;
				// The body is decoded with the system default encoding.
				StreamReader sr=new StreamReader(response.GetResponseStream(),System.Text.Encoding.Default);
				string result=sr.ReadToEnd();
				sr.Close();
				
				strRespone = result;
			}
			catch(WebException ex)
			{
			}
		}
		catch(Exception ex)
		{
		}
    }


	/// <summary>
	/// Returns the lowercase hex MD5 of "mac:method", always 32 characters, or "" if hashing
	/// throws. Each byte formats with "x" and is padded, so 0x0a gives "a" and then "0a". Callers
	/// pass the nonce as the method argument.
	/// </summary>
	string update_ha1(string mac1, string method)
	{
		string strHa1 = "";
		try
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			string strInput1 = mac1+":"+method;
			byte[] bInput1 = Encoding.Default.GetBytes(strInput1);
			byte[] bOutPut1 = md5.ComputeHash(bInput1);
			
			md5.Clear();

			for (int i = 0; i < bOutPut1.Length; i++)
			{
				strHa1 += bOutPut1[i].ToString("x").PadLeft(2,'0');
			}
		}
		catch(Exception ex)
		{
		}
		return strHa1;
	}


	/// <summary>
	/// Same digest over "license:auth", where auth is the candidate result code or limit under
	/// test.
	/// </summary>
	string update_ha2(string license, string auth)
	{
		string strHa2 = "";
		try
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			string strInput2 = license+":"+auth;
			byte[] bInput2 = Encoding.Default.GetBytes(strInput2);
			byte[] bOutPut2 = md5.ComputeHash(bInput2);
			
			md5.Clear();

			for (int i = 0; i < bOutPut2.Length; i++)
			{
				strHa2 += bOutPut2[i].ToString("x").PadLeft(2,'0');
			}
		}
		catch(Exception ex)
		{
		}
		return strHa2;
	}

	/// <summary>
	/// Combines the two partial digests with the nonce, as "ha1:nonce:ha2". The result is the value
	/// compared against the server reply.
	/// </summary>
	string update_response(string ha1, string nonce, string ha2)
	{
		string strHa = "";
		try
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			string strInput = ha1+":"+nonce+":"+ha2;
			byte[] bInput = Encoding.Default.GetBytes(strInput);
			byte[] bOutPut = md5.ComputeHash(bInput);
			
			md5.Clear();

			for (int i = 0; i < bOutPut.Length; i++)
			{
				strHa += bOutPut[i].ToString("x").PadLeft(2,'0');
			}
		}
		catch(Exception ex)
		{
		}
		return strHa;
	}


	/// <summary>
	/// The trailing comma makes both layouts split into exactly five parts, which Check_MACPORT
	/// requires, for example "aa:bb:cc:dd:ee:ff,8080,,," or "mac,port,6,addr,".
	/// </summary>
	public void Write_MACPORT(string amac, string aport, bool av6, string av6ip)
	{
		try
		{
			string strIn="";
			if(av6)
			{
				strIn = amac + "," + aport + ",6," + av6ip + ",";
			}
			else
			{
				strIn = amac + "," + aport + ",,,";
			}

			if(gDes.DO_DES_ToFile(strIn, Get_MacportFilePath()))
			{
			}
		}
		catch(Exception ex)
		{
		}
	}

	/// <summary>
	/// Leaves every ref argument unchanged unless the file decrypts to five comma fields whose
	/// first field has six colon-separated parts. ripv6 then receives "6" or "".
	/// </summary>
	public void Check_MACPORT(ref string rmac, ref string rport, ref string ripv6, ref string ripv6address)
	{
		try
		{
			string strOut="";
			strOut = gDes.GET_DES_FromFile(Get_MacportFilePath());
			if(strOut.Length>0)
			{
				string[] arrMacPort = strOut.Split(',');
				if(arrMacPort.Length==5)
				{
					string strList = arrMacPort[0].Trim();
					string[] op = strList.Split(':');
					if(op.Length==6)
					{
						rmac = strList;
						rport = arrMacPort[1].Trim();
						ripv6 = arrMacPort[2].Trim();
						ripv6address = arrMacPort[3].Trim();
					}
				}
			}
		}
		catch(Exception ex)
		{
		}
	}


	/// <summary>
	/// Returns trisum unless a stored record matches one of this machine's MAC addresses. iAuth and
	/// strLicense are updated on a match.
	/// </summary>
	public int Check_LocalLicense()
	{
		int iLimitNumber=trisum;

		try
		{
			NetStatus = "    Trial";

			string strOut="";

			strOut = gDes.GET_DES_FromFile(Get_LicenseFilePath());

			if(strOut.Length>0)
			{
				string[] arrLicense = strOut.Split(',');

				// Four-field layout: license, MAC, an unused field, auth code. An activated record
				// gets a fixed limit of 100.
				if(arrLicense.Length==4)
				{
					string strList = arrLicense[1].Trim();
					string[] op = strList.Split(':');
					// Only a MAC written as six colon-separated parts is accepted.
					if(op.Length==6)
					{
						try
						{
							// Buffer of 48 entries; GetMacAddressList returns how many it filled,
							// and only those are scanned.
							string[] arrMAC = new string[48];
							int iNIC = gHardwareInfo.GetMacAddressList(ref arrMAC);
							string strMac="";

							for(int i=0; i<iNIC; i++)
							{
								strMac = arrMAC[i];
								// Exact string match, so the case and separators must equal what
								// GetMacAddressList produces.
								if(strMac == strList)
								{
									// A non-numeric auth field throws into the inner catch, so the
									// result stays trial with no state changed.
									int iTemp = Convert.ToInt32(arrLicense[3].Trim());
									iAuth = iTemp;
									
									// A code other than 0 or 1 still sets iAuth but leaves the
									// limit at trisum and NetStatus as trial.
									if(iAuth == 0)
									{
										strLicense = arrLicense[0].Trim();
										iLimitNumber = trisum;
										NetStatus = "    Trial";
									}
									else if(iAuth == 1)
									{
										strLicense = arrLicense[0].Trim();
										iLimitNumber = 100;
										NetStatus = "    Activated";
									}
									break;
								}
							}
						}
						catch(Exception ex)
						{
						}
					}
				}
				else if(arrLicense.Length==5)
				{
					string strList = arrLicense[1].Trim();
					string[] op = strList.Split(':');
					if(op.Length==6)
					{
						try
						{
							string[] arrMAC = new string[48];
							int iNIC = gHardwareInfo.GetMacAddressList(ref arrMAC);
							string strMac="";

							for(int i=0; i<iNIC; i++)
							{
								strMac = arrMAC[i];
								if(strMac == strList)
								{
									int iTemp = Convert.ToInt32(arrLicense[3].Trim());
									iAuth = iTemp;
									
									if(iAuth == 0)
									{
										strLicense = arrLicense[0].Trim();
										iLimitNumber = trisum;
										NetStatus = "    Trial";
									}
									else if(iAuth == 1)
									{
										strLicense = arrLicense[0].Trim();


										iLimitNumber = trisum;
										try
										{
											iLimitNumber = Convert.ToInt32(arrLicense[4].Trim());
										}
										catch(Exception ex)
										{
										}

										NetStatus = "    Activated";
									}
									break;
								}
							}
						}
						catch(Exception ex)
						{
						}
					}
				}
				else if(arrLicense.Length==8)
				{
					string strCheck="";
					string strMd5="";

					strCheck="";
					strMd5="";

					// Mirrors Save_LicenseFile: field 5 must be MD5 of license+"0", field 4 MD5 of
					// CPUID+"3", and field 6 MD5 of fields 0–5 plus "5".
					strCheck = arrLicense[0] + "0";
					strMd5 = gMD5.MDString(strCheck);
					if(strMd5 == arrLicense[5])
					{
						strCheck="";
						strMd5="";

						strCheck = arrLicense[3] + "3";
						strMd5 = gMD5.MDString(strCheck);
						if(strMd5 == arrLicense[4])
						{
							strCheck="";
							strMd5="";
							strCheck = arrLicense[0] + arrLicense[1] + arrLicense[2] + arrLicense[3] + arrLicense[4] + arrLicense[5] + "5";
							strMd5 = gMD5.MDString(strCheck);
							if(strMd5 == arrLicense[6])
							{
								// Rebuilds the decryption key exactly as Save_LicenseFile builds
								// it. A license shorter than 8 characters or a CPUID shorter than
								// 4 throws here into the outer catch, and the method returns
								// trisum.
								string strMI="";
								strMI += arrLicense[0].Substring(0,8);
								strMI += arrLicense[1];
								strMI += arrLicense[2];
								strMI += arrLicense[3].Substring(0,4);
								strMI += arrLicense[4].Substring(3,4);
								strMI += arrLicense[5].Substring(4,4);
								strMI += arrLicense[6];

								if(strMI.Length>32)
								{
									strMI = strMI.Substring(0,32);
								}

								strOut = arrLicense[7];
								strOut = Get_Data_TORRINOR_AESDecryot(strOut, strMI);

								if(strOut.Length>0)
								{
									arrLicense = strOut.Split(',');
									// The decrypted inner record must have nine fields: license,
									// MAC, timestamp, auth, limit, CPUID and three checksums.
									if(arrLicense.Length==9)
									{
										string strList = arrLicense[1].Trim();
										string[] op = strList.Split(':');
										if(op.Length==6)
										{
											try
											{
												string[] arrMAC = new string[48];
												int iNIC = gHardwareInfo.GetMacAddressList(ref arrMAC);
												string strMac="";

												for(int i=0; i<iNIC; i++)
												{
													strMac = arrMAC[i];
													if(strMac == strList)
													{
														int iTemp = Convert.ToInt32(arrLicense[3].Trim());
														iAuth = iTemp;
									
														// An auth code of 0 is accepted without checking the
														// inner checksums.
														if(iAuth == 0)
														{
															strLicense = arrLicense[0].Trim();
															iLimitNumber = trisum;
															NetStatus = "    Trial";
														}
														else if(iAuth == 1)
														{
															// For code 1, all three chained checksums (suffixes
															// "3", "5", "7") must match. Otherwise iAuth is
															// already 1, but NetStatus stays trial and the limit
															// stays trisum.
															strCheck = arrLicense[0] + arrLicense[1] + arrLicense[2] + arrLicense[3] + "3";
															strMd5 = gMD5.MDString(strCheck);
															if(strMd5 == arrLicense[6])
															{
																strCheck = arrLicense[0] + arrLicense[1] + arrLicense[2] + arrLicense[4] + arrLicense[5] + "5";
																strMd5 = gMD5.MDString(strCheck);
																if(strMd5 == arrLicense[7])
																{
																	strCheck = arrLicense[0] + arrLicense[1] + arrLicense[2] + arrLicense[3] + arrLicense[4] + arrLicense[5] + arrLicense[6] + arrLicense[7] + "7";
																	strMd5 = gMD5.MDString(strCheck);
																	if(strMd5 == arrLicense[8])
																	{
																		strLicense = arrLicense[0].Trim();

																		iLimitNumber = trisum;
																		try
																		{
																			iLimitNumber = Convert.ToInt32(arrLicense[4].Trim());
																		}
																		catch(Exception ex)
																		{
																		}

																		NetStatus = "    Activated";
																	}
																}
															}

														}
														break;
													}
												}
											}
											catch(Exception ex)
											{
											}
										}
									}
									else
									{
									}
								}
								else
								{
								}
							}
						}
					}
				}

			}
			else
			{
			}
		}
		catch(Exception ex)
		{
		}

        return iLimitNumber;
	}


	/// <summary>
	/// Rewrites a four- or five-field file into the eight-field layout by setting the fields
	/// Save_LicenseFile reads. Version is not set here, so Set_Version must be called first or an
	/// empty version is stored.
	/// </summary>
	public void Transfer_LocalLicense()
	{
		try
		{
			string strOut="";
			strOut = gDes.GET_DES_FromFile(Get_LicenseFilePath());

			if(strOut.Length>0)
			{
				string[] arrLicense = strOut.Split(',');

				if(arrLicense.Length==4)
				{
					string strList = arrLicense[1].Trim();
					string[] op = strList.Split(':');
					if(op.Length==6)
					{
						try
						{
							string[] arrMAC = new string[48];
							int iNIC = gHardwareInfo.GetMacAddressList(ref arrMAC);
							string strMac="";

							for(int i=0; i<iNIC; i++)
							{
								strMac = arrMAC[i];
								if(strMac == strList)
								{
									int iTemp = Convert.ToInt32(arrLicense[3].Trim());
									iAuth = iTemp;
									
									if(iAuth == 0)
									{
										strLicense = arrLicense[0].Trim();
										LimitNumber = trisum;
										// CPUID and MAC are stored before saving because
										// Save_LicenseFile reads them through the getters.
										Set_CPUID(gHardwareInfo.GetCpuID());
										Set_Mac(strList);
										Save_LicenseFile();
									}
									else if(iAuth == 1)
									{
										strLicense = arrLicense[0].Trim();
										// Same fixed limit of 100 for four-field activated records
										// as in Check_LocalLicense.
										LimitNumber = 100;
										Set_CPUID(gHardwareInfo.GetCpuID());
										Set_Mac(strList);
										Save_LicenseFile();
									}
									else
									{
									}
									break;
								}
							}
						}
						catch(Exception ex)
						{
						}
					}
				}
				else if(arrLicense.Length==5)
				{
					string strList = arrLicense[1].Trim();
					string[] op = strList.Split(':');
					if(op.Length==6)
					{
						try
						{
							string[] arrMAC = new string[48];
							int iNIC = gHardwareInfo.GetMacAddressList(ref arrMAC);
							string strMac="";

							for(int i=0; i<iNIC; i++)
							{
								strMac = arrMAC[i];
								if(strMac == strList)
								{
									int iTemp = Convert.ToInt32(arrLicense[3].Trim());
									iAuth = iTemp;
									
									if(iAuth == 0)
									{
										strLicense = arrLicense[0].Trim();
										LimitNumber = trisum;
										
										Set_CPUID(gHardwareInfo.GetCpuID());
										Set_Mac(strList);
										Save_LicenseFile();
									}
									else if(iAuth == 1)
									{
										strLicense = arrLicense[0].Trim();


										// Falls back to trisum when the limit field is not a
										// number.
										LimitNumber = trisum;
										try
										{
											LimitNumber = Convert.ToInt32(arrLicense[4].Trim());
										}
										catch(Exception ex)
										{
										}


										Set_CPUID(gHardwareInfo.GetCpuID());
										Set_Mac(strList);
										
										Save_LicenseFile();
									}
									else
									{
									}
									break;
								}
							}
						}
						catch(Exception ex)
						{
						}
					}
				}
			}
			else
			{
			}
		}
		catch(Exception ex)
		{
		}


	}









	/// <summary>
	/// Builds the nine-field inner record with chained checksums, encrypts it with a key derived
	/// from the outer header, and writes the eight-field outer record through DES. If any step
	/// throws, nothing is written.
	/// </summary>
	void Save_LicenseFile()
	{
		try
		{
			string strOut="";
			string strOut1="";
			string strCheck="";
			string strMd5="";
			string[] strTemp = new string[9];

			strTemp[0] = Get_License();
			strTemp[1] = Get_MAC();
			// The MMddmmss format gives 8 digits, for example month 03, day 05, minute 07, second
			// 09 gives "03050709". The inner and outer records each read the clock separately.
			strTemp[2] = DateTime.Now.ToString("MMddmmss");
			strTemp[3] = Get_Auth().ToString();
			strTemp[4] = Get_LimitNumber().ToString();
			strTemp[5] = Get_CPUID();
			strTemp[6] = "";
			strTemp[7] = "";
			strTemp[8] = "";

			strCheck = strTemp[0] + strTemp[1] + strTemp[2] + strTemp[3] + "3";
			strMd5 = gMD5.MDString(strCheck);
			strTemp[6] = strMd5;
			strCheck = strTemp[0] + strTemp[1] + strTemp[2] + strTemp[4] + strTemp[5] + "5";
			strMd5 = gMD5.MDString(strCheck);
			strTemp[7] = strMd5;
			// This checksum covers both earlier checksums, so a change to any field alters it.
			strCheck = strTemp[0] + strTemp[1] + strTemp[2] + strTemp[3] + strTemp[4] + strTemp[5] + strTemp[6] + strTemp[7] + "7";
			strMd5 = gMD5.MDString(strCheck);
			strTemp[8] = strMd5;


			strOut1 = strTemp[0] + "," + strTemp[1] + "," + strTemp[2] + "," + 
					  strTemp[3] + "," + strTemp[4] + "," + strTemp[5] + "," + 
					  strTemp[6] + "," + strTemp[7] + "," + strTemp[8];


			strTemp[0] = Get_License();
			strTemp[1] = Get_Version();
			strTemp[2] = DateTime.Now.ToString("MMddmmss");
			strTemp[3] = Get_CPUID();
			strTemp[4] = "";
			strTemp[5] = "";
			strTemp[6] = "";
			strTemp[7] = "";
			strTemp[8] = "";
			strCheck = "";
			strMd5 = "";
			// The outer checksums use suffixes "3" and "0". Check_LocalLicense verifies them
			// before it decrypts anything.
			strCheck = strTemp[3] + "3";
			strMd5 = gMD5.MDString(strCheck);
			strTemp[4] = strMd5;

			
			strCheck = "";
			strMd5 = "";
			strCheck = strTemp[0] + "0";
			strMd5 = gMD5.MDString(strCheck);
			strTemp[5] = strMd5;

			strCheck = "";
			strMd5 = "";
			strCheck = strTemp[0] + strTemp[1] + strTemp[2] + strTemp[3] + strTemp[4] + strTemp[5] + "5";
			strMd5 = gMD5.MDString(strCheck);

			strTemp[6] = strMd5;

			// Key pieces: first 8 of license, version, timestamp, first 4 of CPUID, characters 3–6
			// of field 4, characters 4–7 of field 5, then field 6. With a 3-character version the
			// pieces before field 6 already total 8+3+8+4+4+4 = 31, so the 32-character key ends
			// with the first character of field 6.
			string strMI="";
			// This needs a license of at least 8 characters and a CPUID of at least 4; a shorter
			// value throws and no file is written.
			strMI += strTemp[0].Substring(0,8);
			strMI += strTemp[1];
			strMI += strTemp[2];
			strMI += strTemp[3].Substring(0,4);
			strMI += strTemp[4].Substring(3,4);
			strMI += strTemp[5].Substring(4,4);
			strMI += strTemp[6];


			if(strMI.Length>32)
			{
				strMI = strMI.Substring(0,32);
			}

			strOut1 = Get_Data_TORRINOR_AESEncryot(strOut1, strMI);


			strTemp[7] = strOut1;

			strOut = strTemp[0] + "," + strTemp[1] + "," + strTemp[2] + "," + 
					 strTemp[3] + "," + strTemp[4] + "," + strTemp[5] + "," + 
					 strTemp[6] + "," + strTemp[7];

			if(gDes.DO_DES_ToFile(strOut, Get_LicenseFilePath()))
			{
			}
		}
		catch(Exception ex)
		{
		}
	}


	/// <summary>
	/// The caller must set the license, the MAC and, if needed, the server address first. The
	/// reply's first 32 characters are read as the result digest, and the characters from 32 onward
	/// as the limit digest.
	/// </summary>
	public void Register_License()
    {
		try
		{
			DoStatus = "Register: Connecting License Server...";
			GenerateEncrypt(strMethodRegister);
			Post_Request();
			string backup=strRespone;
			
			if(strRespone.Length>=32)
			{
				// Removes characters 32–63, so the result digest sits at the start for the
				// comparison below.
				strRespone = strRespone.Remove(32, 32);
			}

			bool bConnect=false;
			// Tries result codes -20 through 19; the code whose digest equals the reply is taken
			// as the server's answer.
			for(int negative_i=-20; negative_i<20; negative_i++)
			{
				strHa1 = update_ha1(strMacAddress, strNonce);
				strHa2 = update_ha2(strLicense, negative_i.ToString());
				strHa = update_response(strHa1, strNonce, strHa2);

				if(strHa.CompareTo(strRespone) == 0)
				{
					if(negative_i==0)
					{
						// A trial answer does not downgrade a machine that is already activated;
						// in that case state, file and DoStatus are left as they were.
						if(iAuth!=1)
						{
							iAuth = negative_i;
							LimitNumber = trisum;
							DoStatus = "Register: Success";

							Save_LicenseFile();
						}
					}
					else if(negative_i==1)
					{
						iAuth = negative_i;
						if(backup.Length>=32)
						{
							// Keeps the part from character 32 onward, the digest that encodes the
							// limit.
							backup = backup.Remove(0, 32);
						}

						// Searches limits 0 to 65534 for the one whose digest matches. If none
						// matches, LimitNumber keeps its previous value but the save still
						// happens.
						for(int Li=0; Li<(65535); Li++)
						{
							strHa1 = update_ha1(strMacAddress, strNonce);
							strHa2 = update_ha2(strLicense, Li.ToString());
							strHa = update_response(strHa1, strNonce, strHa2);
							if(strHa.CompareTo(backup) == 0)
							{
								LimitNumber = Li;
								break;
							}
						}
						DoStatus = "Register: Success";
						Save_LicenseFile();
					}
					else
					{
						// Any other matched code is reported by its number and nothing is saved.
						DoStatus = "Register: Fail! Result is " + negative_i.ToString() + ".";
					}
					bConnect=true;
					break;
				}
			}
			// No code matched, which also covers an empty or failed reply.
			if(!bConnect)
			{
				DoStatus = "Register: Connect License Server Fail!";
			}
		}
		catch(Exception ex)
		{
		}
	}

    /// <summary>
    /// Uses the same reply matching as Register_License, but only code 0 counts as success. Success
    /// resets iAuth and deletes the license file; strLicense and the MAC are kept.
    /// </summary>
    public void DeRegister_License()
    {
		try
		{
			DoStatus = "Deregistration: Connecting License Server...";
			GenerateEncrypt(strMethodDeRegister);
			Post_Request();
			
			if(strRespone.Length>=32)
			{
				strRespone = strRespone.Remove(32, 32);
			}

			bool bConnect=false;
			for(int negative_i=-20; negative_i<20; negative_i++)
			{
				strHa1 = update_ha1(strMacAddress, strNonce);
				strHa2 = update_ha2(strLicense, negative_i.ToString());
				strHa = update_response(strHa1, strNonce, strHa2);
	
				if(strHa.CompareTo(strRespone) == 0)
				{
					if(negative_i==0)
					{
						iAuth = -1;
						LimitNumber = trisum;
						try
						{
							File.Delete(Get_LicenseFilePath());
						}
						catch(Exception ex)
						{
						}

						DoStatus = "Deregistration: Success";
					}
					else
					{
						DoStatus = "Deregistration: Fail! Result is " + negative_i.ToString() + ".";
					}
					bConnect=true;
					break;
				}
			}
			if(!bConnect)
			{
				DoStatus = "Deregistration: Connect License Server Fail!";
			}
		}
		catch(Exception ex)
		{
		}
		
	}

    public int Get_Auth()
    {
        return iAuth;
    }

    public string Get_License()
    {
        return strLicense;
    }

    public string Get_CPUID()
    {
        return CPUID;
    }

    public void Set_CPUID(string pcpuid)
    {
        CPUID = pcpuid;
    }

    public string Get_Version()
    {
        return Version;
    }

    public void Set_Version(string pVer)
    {
        Version = pVer;
    }


    public string Get_MAC()
    {
        return strMacAddress;
    }

    public int Get_LimitNumber()
    {
        return LimitNumber;
    }

    public string Get_DefaultLicenseServerAddr()
    {
        return strdefaultServerAddress;
    }


    /// <summary>
    /// A non-empty ServerAddress in the ini Setting section replaces the current address; an empty
    /// value keeps it.
    /// </summary>
    public string Get_LicenseServerAddr()
    {
		try
		{
			string strConf="";
			strConf = gIni.ReadValue("Setting", "ServerAddress");
			if(strConf.Length>0)
			{
				strServerAddress = strConf;
			}
		}
		catch(Exception ex)
		{
		}

        return strServerAddress;
    }


	public string Get_NetStatus()
	{
        return NetStatus;
    }

	public string Get_DoStatus()
	{
        return DoStatus;
    }

    /// <summary>
    /// Updates the field even if writing the ini value throws.
    /// </summary>
    public string Set_LicenseServerAddr(string newServerAddr)
    {
		try
		{
			strServerAddress = newServerAddr;
			gIni.Writue("Setting", "ServerAddress", strServerAddress);
		}
		catch(Exception ex)
		{
		}

        return strServerAddress;
    }

    public string Set_License(string newLicense)
    {
        strLicense = newLicense;
        return strLicense;
    }

    public string Set_Mac(string newMac)
    {
        strMacAddress = newMac;
        return strMacAddress;
    }

	/// <summary>
	/// Only stored here and returned by Get_DoItFlag.
	/// </summary>
	public void Set_DoItFlag(bool pdoit)
	{
		DoItFlag = pdoit;
	}

	public bool Get_DoItFlag()
	{
        return DoItFlag;
    }
}

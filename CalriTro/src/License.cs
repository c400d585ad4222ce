/*
 * Manages this program's license on the local machine and with a license server.
 * Check_LocalLicense and Transfer_LocalLicense read the encrypted license file and accept it only
 * if its recorded MAC matches one of this machine's adapters. Register_License and
 * DeRegister_License post an RSA-encrypted request and match the reply against MD5 digests of
 * candidate result codes. Save_LicenseFile writes the nested, digest-checked format that
 * Check_LocalLicense reads back. The methods share state through the fields, so Set_License,
 * Set_Mac, Set_CPUID and Set_Version should be called before registering or saving.
 */
using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using TORRINOR_Encryption;

public class License : TORRINOREncryptionClass
{
    /// <summary>
    /// Holds the last HTTP response, set only by Post_Request.
    /// </summary>
    private HttpWebResponse response;
    private bool DoItFlag;
    /// <summary>
    /// Raw reply body from the last successful post; a failed post leaves the previous value here.
    /// </summary>
    private string strRespone = "";
    private string strLicense = "00000000-0000-0000-0000-000000000000";
    private string strMacAddress = "";

    private string strdefaultServerAddress = "license.vendor.example";
    /// <summary>
    /// Starts as the default address; only Get_LicenseServerAddr (ini override) and
    /// Set_LicenseServerAddr change it, and Post_Request targets whatever value it holds at that
    /// moment.
    /// </summary>
    private string strServerAddress = "license.vendor.example";

    /// <summary>
    /// Created once per instance as 32 hex digits; it goes into the request and into every digest,
    /// so a reply is only matched by the same instance that sent the request.
    /// </summary>
    private string strNonce = Guid.NewGuid().ToString("N");
    private string strMethodVerify = "Verify";
    private string strMethodRegister = "Register";
    private string strMethodDeRegister = "Deregister";
    /// <summary>
    /// Protocol version sent in the request; unlike the Version field, it is not written into the
    /// license file.
    /// </summary>
    private string strVersion = "1.0";
    private string strReserve1 = "Null";
    private string strReserve2 = "Null";
    private string strContent = "";
    private string strHa = "";
    private string strHa1 = "";
    private string strHa2 = "";
    private string NetStatus = " ";
    private string DoStatus = " ";
    private string CPUID = "";
    private string Version = "";
    /// <summary>
    /// Allowed limit that is saved to the file; it starts at the trial value in trisum and becomes
    /// 100 or a server- or file-supplied count once activated.
    /// </summary>
    private int LimitNumber = 4;
    /// <summary>
    /// Authorization state: -1 none, 0 trial, 1 activated, as set by the check, register and
    /// deregister paths.
    /// </summary>
    private int iAuth = -1;
    private string strEncrypt = "";
    /// <summary>
    /// Trial limit used whenever no activated limit can be established.
    /// </summary>
    private int trisum = 4;

    #region encrypt

    /// <summary>
    /// Builds the request as seven semicolon-separated fields (license, MAC, nonce, method,
    /// version, two reserve fields) and RSA-encrypts it into strEncrypt; an exception leaves
    /// strEncrypt at its previous value.
    /// </summary>
    private void GenerateEncrypt(string strMethod)
    {
        try
        {
            strContent = strLicense + ";" + strMacAddress + ";" + strNonce + ";"
                + strMethod + ";" + strVersion + ";" + strReserve1 + ";" + strReserve2;
            strEncrypt = gRSAHelper.Encrypt(strContent);
        }
        catch (Exception)
        {
        }
    }

    #endregion encrypt

    #region webrequest

    private void Post_Request()
    {
        try
        {
            var url = "http://" + strServerAddress;

            string postData = strEncrypt;
            string username = "LICENSE_SERVER_USER";
            string password = "LICENSE_SERVER_PASSWORD";
            string DataPath = username;
            string PostData = password;
            // ASCII encoding yields one byte per character, so the ContentLength taken from the
            // string length matches the bytes written.
            byte[] postDatabyte = Encoding.ASCII.GetBytes(postData.ToString());

            //创建一个请求实例
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";//设置请求为post请求
            //设置ICredentials（验证继承接口），DataPath是用户名，PostData是密码
            request.Credentials = new NetworkCredential(DataPath, PostData);
            //设置提交的相关参数
            request.ContentLength = postData.Length;
            request.ContentType = "text/xml";
            request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

            //提交请求数据
            try
            {
                // The request body must be fully written and the stream closed before GetResponse
                // is called.
                using (System.IO.Stream stream = request.GetRequestStream())//获取用于写入请求数据的Stream对象
                {
                    stream.Write(postDatabyte, 0, postDatabyte.Length);//流对象从目标请求中把一块数据写入Internet资源
                }
                //以上是发送操作

                // 下文是接收操作
                response = (HttpWebResponse)request.GetResponse();
                HttpStatusCode statusCode = response.StatusCode;
                // The body is decoded with the system default code page rather than the header
                // charset.
                System.IO.StreamReader streamReader = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);  //设置读取流的实例化对象可以使用字体集
                string html = streamReader.ReadToEnd();
                streamReader.Close();
                // Register_License and DeRegister_License treat this text as one or two
                // 32-character digest blocks.
                strRespone = html;
            }
            catch (WebException)
            {
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion webrequest

    #region ha1

    /// <summary>
    /// Returns MD5 of "mac1:method" as lowercase hex; callers pass the nonce as the second
    /// argument, so this is MD5("MAC:nonce").
    /// </summary>
    private string update_ha1(string mac1, string method)
    {
        string result = "";
        try
        {
            MD5CryptoServiceProvider instMd5 = new MD5CryptoServiceProvider();
            string originaltxt = mac1 + ":" + method;
            byte[] Original = Encoding.Default.GetBytes(originaltxt);
            byte[] Result = instMd5.ComputeHash(Original);   //Result 为加密后的字节数组
            instMd5.Clear();
            for (int i = 0; i < Result.Length; i++)
            {
                // Each byte is padded to two hex digits (0x0A gives "0a"), so a 16-byte hash
                // always gives 32 characters that compare directly with a server block.
                result = result + Result[i].ToString("x").PadLeft(2, '0');   //加密后返回由加密结果字节数组组成的数字
            }
        }
        catch (Exception)
        {
        }
        // Returns "" if hashing throws, which can never equal a 32-character reply block.
        return result;
    }

    #endregion ha1

    #region ha2

    /// <summary>
    /// Returns MD5 of "license:auth" as 32 lowercase hex characters; auth is the candidate result
    /// code or count being tested.
    /// </summary>
    private string update_ha2(string license, string auth)
    {
        string result = "";
        try
        {
            MD5CryptoServiceProvider instMd5 = new MD5CryptoServiceProvider();
            string originaltxt = license + ":" + auth;
            byte[] Original = Encoding.Default.GetBytes(originaltxt);
            byte[] Result = instMd5.ComputeHash(Original);   //Result 为加密后的字节数组
            instMd5.Clear();
            for (int i = 0; i < Result.Length; i++)
            {
                result = result + Result[i].ToString("x").PadLeft(2, '0');   //加密后返回由加密结果字节数组组成的数字
            }
        }
        catch (Exception)
        {
        }

        return result;
    }

    #endregion ha2

    #region response

    /// <summary>
    /// Combines the two inner digests as MD5("ha1:nonce:ha2"); this is the value compared against
    /// each 32-character block of the server reply.
    /// </summary>
    private string update_response(string ha1, string nonce, string ha2)
    {
        string result = "";
        try
        {
            MD5 instMd5 = new MD5CryptoServiceProvider();
            string originaltxt = ha1 + ":" + nonce + ":" + ha2;
            byte[] Original = Encoding.Default.GetBytes(originaltxt);
            byte[] Result = instMd5.ComputeHash(Original);   //Result 为加密后的字节数组
            instMd5.Clear();
            for (int i = 0; i < Result.Length; i++)
            {
                result = result + Result[i].ToString("x").PadLeft(2, '0');   //加密后返回由加密结果字节数组组成的数字
            }
        }
        catch (Exception)
        {
        }

        return result;
    }

    #endregion response

    #region private_function2

    /// <summary>
    /// Saves MAC, port, an IPv6 flag and address to the DES-encrypted macport file. Both branches
    /// end with a comma so the text always splits into exactly five fields, which Check_MACPORT
    /// requires.
    /// </summary>
    public void Write_MACPORT(string amac, string aport, bool av6, string av6ip)
    {
        try
        {
            string strLicenseTemp = "";
            if (av6 == true)
            {
                // For example "aa:bb:cc:dd:ee:ff,80,6,fe80::1," splits into MAC, port, "6",
                // address and an empty fifth field.
                strLicenseTemp = amac + "," + aport + ",6," + av6ip + ",";
            }
            else
            {
                // With IPv6 off, "aa:bb:cc:dd:ee:ff,80,,," still splits into five fields, with the
                // flag and address empty.
                strLicenseTemp = amac + "," + aport + ",,,";
            }
            gDes.DO_DES_ToFile(strLicenseTemp, Get_MacportFilePath());
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reads the macport file and fills the ref arguments only when it has five fields and a
    /// six-group MAC; in every other case, including a missing or empty file, the caller's values
    /// are left untouched.
    /// </summary>
    public void Check_MACPORT(ref string rmac, ref string rport, ref string ripv6, ref string ripv6address)
    {
        try
        {
            string strLicenseTemp = "";
            strLicenseTemp = gDes.GET_DES_FromFile(Get_MacportFilePath());
            if (strLicenseTemp.Length > 0)
            {
                string[] words = strLicenseTemp.Split(',');
                if (words.Length == 5)
                {
                    string smac = words[0].Trim();
                    string[] wordsM = smac.Split(':');
                    // Requires six colon-separated groups so that a corrupt or differently
                    // formatted entry is ignored rather than returned.
                    if (wordsM.Length == 6)
                    {
                        rmac = smac;
                        rport = words[1].Trim();
                        ripv6 = words[2].Trim();
                        ripv6address = words[3].Trim();
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the usable limit from the license file and sets NetStatus, iAuth and strLicense as a
    /// side effect. It accepts plain 4- or 5-field records or the 8-field wrapped record from
    /// Save_LicenseFile, and any parse failure or MAC mismatch falls back to the trial limit.
    /// </summary>
    public int Check_LocalLicense()
    {
        // Default result: the trial limit, returned whenever the file is absent, malformed or does
        // not match this machine.
        int retlimit = trisum;

        try
        {
            NetStatus = "    Trial";
            string strLicenseTemp = "";
            strLicenseTemp = gDes.GET_DES_FromFile(Get_LicenseFilePath());
            if (strLicenseTemp.Length > 0)
            {
                string[] words = strLicenseTemp.Split(',');
                // Plain 4-field record: license, MAC, an unused field, auth; an activated record
                // here gets the fixed limit 100.
                if (words.Length == 4)
                {
                    string smac = words[1].Trim();
                    string[] wordsM = smac.Split(':');
                    if (wordsM.Length == 6)
                    {
                        try
                        {
                            // The buffer holds up to 48 adapter MACs; only the first count entries
                            // returned are compared.
                            string[] mactemp1 = new string[48];
                            int mcountx = gHardwareInfo.GetMacAddressList(ref mactemp1);
                            for (int i = 0; i < mcountx; i++)
                            {
                                if (mactemp1[i] == smac)
                                {
                                    // A non-numeric auth throws and is swallowed by the
                                    // surrounding catch, leaving the trial result in place.
                                    int iAuthTemp = Convert.ToInt32(words[3].Trim());
                                    iAuth = iAuthTemp;
                                    if (iAuth == 0)
                                    {
                                        strLicense = words[0].Trim();
                                        retlimit = trisum;
                                        NetStatus = "    Trial";
                                    }
                                    else if (iAuth == 1)
                                    {
                                        strLicense = words[0].Trim();
                                        retlimit = 100;
                                        NetStatus = "    Activated";
                                    }
                                    // Stops after the first matching adapter; an auth other than 0
                                    // or 1 leaves the trial limit but still stores that value in
                                    // iAuth.
                                    break;
                                }                        
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (words.Length == 5)
                {
                    // Plain 5-field record: like the 4-field form, but the fifth field carries the
                    // activated limit, and the trial value is kept if that field is not a number.
                    string smac = words[1].Trim();
                    string[] wordsM = smac.Split(':');
                    if (wordsM.Length == 6)
                    {
                        try
                        {
                            string[] mactemp1 = new string[48];
                            int mcountx = gHardwareInfo.GetMacAddressList(ref mactemp1);
                            for (int i = 0; i < mcountx; i++)
                            {
                                if (mactemp1[i] == smac)
                                {
                                    int iAuthTemp = Convert.ToInt32(words[3].Trim());
                                    iAuth = iAuthTemp;
                                    if (iAuth == 0)
                                    {
                                        strLicense = words[0].Trim();
                                        retlimit = trisum;
                                        NetStatus = "    Trial";
                                    }
                                    else if (iAuth == 1)
                                    {
                                        strLicense = words[0].Trim();
                                        retlimit = trisum;
                                        try
                                        {
                                            retlimit = Convert.ToInt32(words[4].Trim());
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        NetStatus = "    Activated";
                                    }
                                    break;
                                }                            
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (words.Length == 8)
                {
                    string strTemp = "";
                    strTemp = "";
                    // Wrapped 8-field record: license, version, timestamp, CPU ID, MD5(CPUID+"3"),
                    // MD5(license+"0"), MD5(first six fields+"5"), encrypted inner record. The
                    // three digests are checked in turn before any decryption.
                    strTemp = words[0] + "0";
                    strTemp = gMD5.MDString(strTemp);
                    if (strTemp == words[5])
                    {
                        strTemp = "";
                        strTemp = words[3] + "3";
                        strTemp = gMD5.MDString(strTemp);
                        if (strTemp == words[4])
                        {
                            strTemp = "";
                            strTemp = words[0] + words[1] + words[2] + words[3] + words[4] + words[5] + "5";
                            strTemp = gMD5.MDString(strTemp);
                            if (strTemp == words[6])
                            {
                                // Rebuilds the AES key exactly as Save_LicenseFile does: 8 license
                                // characters, the version, the 8-character timestamp, 4 CPU ID
                                // characters, 4 characters from each of two digests, then the
                                // outer digest.
                                string strKey = "";
                                strKey += words[0].Substring(0, 8);
                                strKey += words[1];
                                strKey += words[2];
                                strKey += words[3].Substring(0, 4);
                                strKey += words[4].Substring(3, 4);
                                strKey += words[5].Substring(4, 4);
                                strKey += words[6];
                                // With a 3-character version the prefix is 8+3+8+4+4+4 = 31
                                // characters, so truncating to 32 keeps just the first character
                                // of the outer digest.
                                if (strKey.Length > 32)
                                {
                                    strKey = strKey.Substring(0, 32);
                                }

                                // The eighth field is the inner record; a wrong key or corrupt
                                // data gives an empty string, which is rejected below.
                                strLicenseTemp = words[7];
                                strLicenseTemp = Get_Data_TORRINOR_AESDecryot(strLicenseTemp, strKey);
                                if (strLicenseTemp.Length > 0)
                                {
                                    words = strLicenseTemp.Split(',');
                                    // Inner record written by Save_LicenseFile: license, MAC,
                                    // timestamp, auth, limit, CPU ID and three chained digests.
                                    if (words.Length == 9)
                                    {
                                        string smac = words[1].Trim();
                                        string[] wordsM = smac.Split(':');
                                        if (wordsM.Length == 6)
                                        {
                                            try
                                            {
                                                string[] mactemp1 = new string[48];
                                                int mcountx = gHardwareInfo.GetMacAddressList(ref mactemp1);
                                                for (int i = 0; i < mcountx; i++)
                                                {
                                                    if (mactemp1[i] == smac)
                                                    {
                                                        int iAuthTemp = Convert.ToInt32(words[3].Trim());
                                                        iAuth = iAuthTemp;
                                                        if (iAuth == 0)
                                                        {
                                                            strLicense = words[0].Trim();
                                                            retlimit = trisum;
                                                            NetStatus = "    Trial";
                                                        }
                                                        else if (iAuth == 1)
                                                        {
                                                            // Each inner digest is checked in the order it was
                                                            // produced; a mismatch breaks out of the adapter
                                                            // loop, keeping the trial limit and Trial status
                                                            // although iAuth already holds 1.
                                                            strTemp = words[0] + words[1] + words[2] + words[3] + "3";
                                                            strTemp = gMD5.MDString(strTemp);
                                                            if (strTemp != words[6])
                                                            {
                                                                break;
                                                            }
                                                            strTemp = words[0] + words[1] + words[2] + words[4] + words[5] + "5";
                                                            strTemp = gMD5.MDString(strTemp);
                                                            if (strTemp != words[7])
                                                            {
                                                                break;
                                                            }
                                                            // The last digest covers all eight preceding fields
                                                            // plus "7", so changing any field, including the
                                                            // limit, breaks the match.
                                                            strTemp = words[0] + words[1] + words[2] + words[3] + words[4] + words[5] + words[6] + words[7] + "7";
                                                            strTemp = gMD5.MDString(strTemp);
                                                            if (strTemp != words[8])
                                                            {
                                                                break;
                                                            }
                                                            strLicense = words[0].Trim();
                                                            retlimit = trisum;
                                                            try
                                                            {
                                                                // The activated limit comes from the inner limit
                                                                // field; if it is not a number the trial limit
                                                                // remains.
                                                                retlimit = Convert.ToInt32(words[4].Trim());
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            NetStatus = "    Activated";
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        // Exceptions anywhere above are swallowed, so this always returns at least the trial
        // limit.
        return retlimit;
    }

    /// <summary>
    /// Converts an old 4- or 5-field license file into the wrapped format by loading its values,
    /// recording this machine's CPU ID and the matched MAC, and calling Save_LicenseFile. Files
    /// already in the 8-field form, or with no matching MAC, are left unchanged.
    /// </summary>
    public void Transfer_LocalLicense()
    {
        try
        {
            string strLicenseTemp = "";
            strLicenseTemp = gDes.GET_DES_FromFile(Get_LicenseFilePath());
            if (strLicenseTemp.Length > 0)
            {
                string[] words = strLicenseTemp.Split(',');
                if (words.Length == 4)
                {
                    string smac = words[1].Trim();
                    string[] wordsM = smac.Split(':');
                    if (wordsM.Length == 6)
                    {
                        try
                        {
                            string[] mactemp1 = new string[48];
                            int mcountx = gHardwareInfo.GetMacAddressList(ref mactemp1);
                            for (int i = 0; i < mcountx; i++)
                            {
                                if (mactemp1[i] == smac)
                                {
                                    int iAuthTemp = Convert.ToInt32(words[3].Trim());
                                    iAuth = iAuthTemp;
                                    if (iAuth == 0)
                                    {
                                        strLicense = words[0].Trim();
                                        // The trial limit for an old auth-0 record; LimitNumber is
                                        // the value Save_LicenseFile writes.
                                        LimitNumber = trisum;
                                        // CPU ID and MAC must be set before saving, since
                                        // Save_LicenseFile reads them through the getters and uses
                                        // the CPU ID in the key.
                                        Set_CPUID(gHardwareInfo.GetCpuID());
                                        Set_Mac(smac);
                                        Save_LicenseFile();
                                    }
                                    else if (iAuth == 1)
                                    {
                                        strLicense = words[0].Trim();
                                        LimitNumber = 100;
                                        Set_CPUID(gHardwareInfo.GetCpuID());
                                        Set_Mac(smac);
                                        Save_LicenseFile();
                                    }
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (words.Length == 5)
                {
                    string smac = words[1].Trim();
                    string[] wordsM = smac.Split(':');
                    if (wordsM.Length == 6)
                    {
                        try
                        {
                            string[] mactemp1 = new string[48];
                            int mcountx = gHardwareInfo.GetMacAddressList(ref mactemp1);
                            for (int i = 0; i < mcountx; i++)
                            {
                                if (mactemp1[i] == smac)
                                {
                                    int iAuthTemp = Convert.ToInt32(words[3].Trim());
                                    iAuth = iAuthTemp;
                                    if (iAuth == 0)
                                    {
                                        strLicense = words[0].Trim();
                                        LimitNumber = trisum;
                                        Set_CPUID(gHardwareInfo.GetCpuID());
                                        Set_Mac(smac);
                                        Save_LicenseFile();
                                    }
                                    else if (iAuth == 1)
                                    {
                                        strLicense = words[0].Trim();
                                        LimitNumber = trisum;
                                        try
                                        {
                                            // Uses the record's own limit when it is numeric,
                                            // otherwise keeps the trial value.
                                            LimitNumber = Convert.ToInt32(words[4].Trim());
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        Set_CPUID(gHardwareInfo.GetCpuID());
                                        Set_Mac(smac);
                                        Save_LicenseFile();
                                    }
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Writes the license as an inner 9-field record, AES-encrypts it inside an outer 8-field
    /// record, and DES-encrypts the whole line to the license file. It reads only the current field
    /// values, so callers must set license, MAC, auth, limit, CPU ID and version first.
    /// </summary>
    private void Save_LicenseFile()
    {
        try
        {
            string strLicenseTemp1 = "";
            string strLicenseTemp2 = "";
            // The same nine-slot array is reused for the outer record, so every slot is reassigned
            // below before it is used again.
            string[] words = new string[9];
            words[0] = Get_License();
            words[1] = Get_MAC();
            // Timestamp as month, day, minute and second; it goes into the digests and the key, so
            // each save produces different contents.
            words[2] = DateTime.Now.ToString("MMddmmss");
            words[3] = Get_Auth().ToString();
            words[4] = Get_LimitNumber().ToString();
            words[5] = Get_CPUID();
            words[6] = "";
            words[7] = "";
            words[8] = "";
            //MD5
            string strTemp = words[0] + words[1] + words[2] + words[3] + "3";
            // Three chained digests, with suffixes "3", "5" and "7", protect the inner record;
            // Check_LocalLicense recomputes them in the same order.
            string strResult = gMD5.MDString(strTemp);
            words[6] = strResult;
            strTemp = words[0] + words[1] + words[2] + words[4] + words[5] + "5";
            strResult = gMD5.MDString(strTemp);
            words[7] = strResult;
            strTemp = words[0] + words[1] + words[2] + words[3] + words[4] + words[5] + words[6] + words[7] + "7";
            strResult = gMD5.MDString(strTemp);
            words[8] = strResult;

            // Nine comma-separated fields; no field may contain a comma or the reader's count of 9
            // fails.
            strLicenseTemp1 = words[0] + "," + words[1] + "," + words[2] + "," + words[3] + "," + words[4] + "," + words[5] + "," + words[6] + "," + words[7] + "," + words[8];

            // Outer record fields are the license, version, a fresh timestamp and the CPU ID,
            // followed by digest slots filled below.
            words[0] = Get_License();
            words[1] = Get_Version();
            words[2] = DateTime.Now.ToString("MMddmmss");
            words[3] = Get_CPUID();
            words[4] = "";
            words[5] = "";
            words[6] = "";
            words[7] = "";
            words[8] = "";
            strResult = "";
            strTemp = "";
            // Outer slot 4 is MD5(CPUID+"3") and slot 5 is MD5(license+"0"), the first two checks
            // done by the reader.
            strTemp = words[3] + "3";
            strResult = gMD5.MDString(strTemp);
            words[4] = strResult;
            strResult = "";
            strTemp = "";
            strTemp = words[0] + "0";
            strResult = gMD5.MDString(strTemp);
            words[5] = strResult;
            strResult = "";
            strTemp = "";
            strTemp = words[0] + words[1] + words[2] + words[3] + words[4] + words[5] + "5";
            strResult = gMD5.MDString(strTemp);
            words[6] = strResult;
            // A license shorter than 8 characters or a CPU ID shorter than 4 makes Substring
            // throw, and the catch below then skips writing the file.
            string strKey = "";
            strKey += words[0].Substring(0, 8);
            strKey += words[1];
            strKey += words[2];
            strKey += words[3].Substring(0, 4);
            strKey += words[4].Substring(3, 4);
            strKey += words[5].Substring(4, 4);
            strKey += words[6];
            // The key is cut to 32 characters; the reader derives it from the same outer fields,
            // so none of those fields may change after encryption.
            if (strKey.Length > 32)
            {
                strKey = strKey.Substring(0, 32);
            }
            strLicenseTemp2 = strLicenseTemp1;
            // The whole inner line becomes the eighth outer field, encrypted with the key derived
            // from the outer fields.
            strLicenseTemp2 = Get_Data_TORRINOR_AESEncryot(strLicenseTemp2, strKey);
            words[7] = strLicenseTemp2;
            strLicenseTemp1 = words[0] + "," + words[1] + "," + words[2] + "," + words[3] + "," + words[4] + "," + words[5] + "," + words[6] + "," + words[7];
            // This overwrites any existing license file.
            gDes.DO_DES_ToFile(strLicenseTemp1, Get_LicenseFilePath());
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a Register request and decodes the result from the reply. The first 32-character block
    /// must equal the response digest for some code from -20 to 19; 0 means trial, 1 means
    /// activated, and any other code is reported as a failure.
    /// </summary>
    public void Register_License()
    {
        try
        {
            DoStatus = "Register: Connecting License Server...";
            GenerateEncrypt(strMethodRegister);
            Post_Request();
            // Keeps the full reply, since the activated branch needs its second block after
            // strRespone has been cut.
            string strLicenseTemp1 = strRespone;
            if (strRespone.Length >= 32)
            {
                // Removes characters 32 to 63, so a 64-character reply A+B leaves only block A to
                // compare.
                strRespone = strRespone.Remove(32, 32);
            }
            bool isset = false;
            // Tries each code: for j = 1 the digest is MD5(MD5(MAC:nonce):nonce:MD5(license:1)),
            // and a match identifies the result.
            for (int j = -20; j < 20; j++)
            {
                strHa1 = update_ha1(strMacAddress, strNonce);
                strHa2 = update_ha2(strLicense, j.ToString());
                strHa = update_response(strHa1, strNonce, strHa2);
                if (strHa.CompareTo(strRespone) == 0)
                {
                    if (j == 0) //triad
                    {
                        // A trial result never downgrades a license this instance already holds as
                        // activated; the status and file then stay as they were.
                        if (iAuth != 1)
                        {
                            iAuth = j;
                            LimitNumber = trisum;
                            DoStatus = "Register: Success";
                            Save_LicenseFile();
                        }
                    }
                    else if (j == 1) //num
                    {
                        iAuth = j;
                        // Drops block A so that block B is matched against candidate counts.
                        if (strLicenseTemp1.Length >= 32)
                        {
                            strLicenseTemp1 = strLicenseTemp1.Remove(0, 32);
                        }
                        // Searches counts 0 to 65534 for the one whose digest equals block B; if
                        // none matches, LimitNumber keeps its previous value but the license is
                        // still saved as activated.
                        for (int i = 0; i < 65535; i++)
                        {
                            strHa1 = update_ha1(strMacAddress, strNonce);
                            strHa2 = update_ha2(strLicense, i.ToString());
                            strHa = update_response(strHa1, strNonce, strHa2);
                            if (strHa.CompareTo(strLicenseTemp1) == 0)
                            {
                                LimitNumber = i;
                                break;
                            }
                        }
                        // Success is reported, and the file saved, whether or not a count was
                        // found.
                        DoStatus = "Register: Success";
                        Save_LicenseFile();
                    }
                    else
                    {
                        // The server answered with a recognised digest for a code other than 0 or
                        // 1; the file and state are left unchanged.
                        DoStatus = "Register: Fail! Result is " + j.ToString() + ".";
                    }
                    isset = true;
                    break;
                }
            }
            // No code matched, which also covers a failed post that left strRespone empty or
            // stale.
            if (isset == false)
            {
                DoStatus = "Register: Connect License Server Fail!";
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a Deregister request and matches the first 32-character reply block against codes -20
    /// to 19 in the same way as registration; only code 0 clears the license.
    /// </summary>
    public void DeRegister_License()
    {
        try
        {
            DoStatus = "Deregistration: Connecting License Server...";
            GenerateEncrypt(strMethodDeRegister);
            Post_Request();
            if (strRespone.Length >= 32)
            {
                strRespone = strRespone.Remove(32, 32);
            }
            bool isset = false;
            for (int j = -20; j < 20; j++)
            {
                strHa1 = update_ha1(strMacAddress, strNonce);
                strHa2 = update_ha2(strLicense, j.ToString());
                strHa = update_response(strHa1, strNonce, strHa2);
                if (strHa.CompareTo(strRespone) == 0)
                {
                    if (j == 0) //triad
                    {
                        // On success the state returns to unregistered with the trial limit, and
                        // the license file is deleted; a failed delete is ignored.
                        iAuth = -1;
                        LimitNumber = trisum;
                        try
                        {
                            File.Delete(Get_LicenseFilePath());
                        }
                        catch (Exception)
                        {
                        }
                        DoStatus = "Deregistration: Success";
                    }
                    else
                    {
                        // A recognised non-zero code leaves the license file and state in place.
                        DoStatus = "Deregistration: Fail! Result is " + j.ToString() + ".";
                    }
                    isset = true;
                    break;
                }
            }
            if (isset == false)
            {
                DoStatus = "Deregistration: Connect License Server Fail!";
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion private_function2

    /// <summary>
    /// Returns -1, 0 or 1 as last set by the check, register or deregister paths.
    /// </summary>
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

    /// <summary>
    /// Returns the limit that Save_LicenseFile writes, which can differ from the value last
    /// returned by Check_LocalLicense.
    /// </summary>
    public int Get_LimitNumber()
    {
        return LimitNumber;
    }

    public string Get_DefaultLicenseServerAddr()
    {
        return strdefaultServerAddress;
    }

    /// <summary>
    /// Reloads the server address from the Setting/ServerAddress ini entry; an empty or unreadable
    /// entry keeps the current address, so Post_Request uses the default until an override exists.
    /// </summary>
    public string Get_LicenseServerAddr()
    {
        try
        {

            string strServerAdressTemp = gIni.ReadValue("Setting", "ServerAddress");
            if (strServerAdressTemp.Length > 0)
            {
                strServerAddress = strServerAdressTemp;
            }
        }
        catch (Exception)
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
    /// Changes the address for later posts and persists it to the ini; a write failure is
    /// swallowed, but the in-memory address is already changed.
    /// </summary>
    public string Set_LicenseServerAddr(string newServerAddr)
    {
        try
        {
      
            strServerAddress = newServerAddr;
            gIni.Writue("Setting", "ServerAddress", strServerAddress);
        }
        catch (Exception)
        {
        }
        return strServerAddress;
    }

    /// <summary>
    /// The license value sent in requests, used in the digests and written to the file; set it
    /// before registering.
    /// </summary>
    public string Set_License(string newLicense)
    {
        strLicense = newLicense;
        return strLicense;
    }

    /// <summary>
    /// The MAC sent in requests and used in the response digest; registration only matches if the
    /// server computes with the same value.
    /// </summary>
    public string Set_Mac(string newMac)
    {
        strMacAddress = newMac;
        return strMacAddress;
    }

    public void Set_DoItFlag(bool pdoit)
    {
        DoItFlag = pdoit;
    }

    public bool Get_DoItFlag()
    {
        return DoItFlag;
    }
}

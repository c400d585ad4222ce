/*
 * Handles licensing against a remote server and stores the outcome in local encrypted files.
 * GenerateEncrypt builds a semicolon-joined request from the license key, the MAC for the given
 * IP, a per-instance nonce and the method name, then encrypts it; Post_Request sends it and keeps
 * the reply body in strRespone. Register_License and DeRegister_License work out which result code
 * the server sent by hashing each candidate code with the MAC and nonce until one matches the
 * reply. The result is saved through gDes, and Check_LocalLicense reads it back later, keyed to a
 * MAC present on this machine. All of these share instance fields, so GenerateEncrypt must run
 * before Post_Request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
public class License : TORRINOREncryptionClass
{
    /// <summary>
    /// Last HTTP response received; only assigned when a request completes without a WebException.
    /// </summary>
    private HttpWebResponse response = null;
    /// <summary>
    /// Raw reply text from the last successful post; Register_License and DeRegister_License cut it
    /// to its first 32 characters in place.
    /// </summary>
    private string strRespone = "";

    private string strLicense = "<LICENSE_KEY>";
    private string strMacAddress = "";
    private string strdefaultServerAddress = "license.example";
    private string strServerAddress = "license.example";
    /// <summary>
    /// Fixed for the life of the instance: 32 hex digits with no hyphens ("N" format). It is sent
    /// in the request and reused in every digest, so both sides can derive the same hashes.
    /// </summary>
    private string strNonce = Guid.NewGuid().ToString("N");
    private string strMethodVerify = "Verify";
    private string strMethodRegister = "Register";
    private string strMethodDeRegister = "Deregister";
    private string strVersion = "1.0";
    private string strReserve1 = "Null";
    private string strReserve2 = "Null";
    private string strContent = "";
    private string strHa = "";
    private string strHa1 = "";
    private string strHa2 = "";
    private string NetStatus = " ";
    /// <summary>
    /// -1 means no license is known, 0 means trial and 1 means activated; other values from the
    /// file are reported as incorrect.
    /// </summary>
    private int iAuth = -1;
    private string strEncrypt = "";
    /// <summary>
    /// Count returned by Check_LocalLicense for trial or unlicensed state.
    /// </summary>
    private int trisum = 4;

    public License()
    {

    }

    /// <summary>
    /// Sets strMacAddress and strEncrypt for the next Post_Request. If anything throws, both keep
    /// their earlier values and no error is reported.
    /// </summary>
    private void GenerateEncrypt(string strMethod, string from_ip)
    {
        try
        {
            strMacAddress = gHardwareInfo.GetMacAddress(from_ip);

            // Seven fields in a fixed order, for example
            // "KEY;00:11:22:33:44:55;<nonce>;Register;1.0;Null;Null".
            strContent = strLicense + ";" + strMacAddress + ";" + strNonce + ";" + strMethod + ";" + strVersion + ";" + strReserve1 + ";" + strReserve2;
            strEncrypt = gRSAHelper.Encrypt(strContent);
        }
        catch (Exception)
        {
        }
    }

    private void  Post_Request(string serveraddr)
    {
        try
        {
            // The address is used exactly as given, so it may include a port or path.
            string url = "http://"+ serveraddr ;
            string postdata =strEncrypt ;
            string username="admin";
            string password="<PASSWORD>";
	    
            NetStatus = " ";

            string UserName=username;
            string Password = password;
            string RequestContent = postdata ;

            HttpWebRequest HttpRequest = (HttpWebRequest)WebRequest.Create(url);
            HttpRequest.Method = "POST";
            HttpRequest.Credentials = new NetworkCredential(UserName, Password);
            // Matches the byte count written below because ASCII encoding yields one byte per
            // character.
            HttpRequest.ContentLength = RequestContent.Length;
            HttpRequest.ContentType = "text/xml";
            HttpRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            try
            {
                byte[] postBytes =Encoding.ASCII.GetBytes(RequestContent.ToString()); 
			
                using (Stream requestStream = HttpRequest.GetRequestStream())
                {
                    requestStream.Write(postBytes, 0, postBytes.Length);
                }
                // A non-success status raises WebException, which leaves strRespone at its
                // previous value.
                response = (HttpWebResponse)HttpRequest.GetResponse();

                HttpStatusCode StatusCode = response.StatusCode;
                StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.Default);
                string strResponseText = readStream.ReadToEnd();
                readStream.Close();

                strRespone = strResponseText;
            }
            catch (WebException)
            {
                // Only NetStatus records the failure; callers still go on to compare against
                // whatever strRespone holds.
                NetStatus = "    Connect License Server Fail " ;
            }

        }
        catch (Exception)
        {
        }

    }

    /// <summary>
    /// Returns the lowercase hex MD5 of "mac1:method", always 32 characters, or an empty string if
    /// hashing throws. Callers pass the nonce as the second value.
    /// </summary>
    private string update_ha1(string mac1, string method)
    {
        string ha1;
        ha1 = "";
        try
        {
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            string txt1 = mac1 + ":" + method;
            byte[] source1 = System.Text.Encoding.Default.GetBytes(txt1);
            byte[] bytHash;
            bytHash = md5Hasher.ComputeHash(source1);
            md5Hasher.Clear();

            for (int i = 0; i < bytHash.Length; i++)
            {
                // Lowercase hex per byte, padded to two digits: byte 0x0A becomes "a" and then
                // "0a".
                ha1 += bytHash[i].ToString("x").PadLeft(2, '0');
            }

        }
        catch (Exception)
        {

        }
        return ha1;
    }

    /// <summary>
    /// Same scheme as update_ha1 over "license:auth"; auth is the candidate result code being
    /// tested.
    /// </summary>
    private string update_ha2(string license, string auth)
    {
        string ha2;
        ha2 = "";
        try
        {
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            string txt1 = license + ":" + auth;
            byte[] source1 = System.Text.Encoding.Default.GetBytes(txt1);
            byte[] bytHash;
            bytHash = md5Hasher.ComputeHash(source1);
            md5Hasher.Clear();

            for (int i = 0; i < bytHash.Length; i++)
            {
                ha2 += bytHash[i].ToString("x").PadLeft(2, '0');
            }

        }
        catch (Exception)
        {

        }
        return ha2;
    }

    /// <summary>
    /// Combines the two digests as MD5 of "ha1:nonce:ha2"; this 32-character value is what server
    /// replies are compared against.
    /// </summary>
    private string update_response(string ha1, string nonce, string ha2)
    {
        string response;
        response = "";
        try
        {
            MD5 md5Hasher = new MD5CryptoServiceProvider();
            string txt1 = ha1 + ":" + nonce + ":" + ha2;
            byte[] source1 = System.Text.Encoding.Default.GetBytes(txt1);
            byte[] bytHash;
            bytHash = md5Hasher.ComputeHash(source1);
            md5Hasher.Clear();

            for (int i = 0; i < bytHash.Length; i++)
            {
                response += bytHash[i].ToString("x").PadLeft(2, '0');
            }


        }
        catch (Exception)
        {

        }
        return response;
    }

    /// <summary>
    /// Stores "mac,port,6,ipv6," when IPv6 is on and "mac,port,,," otherwise. The trailing comma
    /// always gives five fields on split, which Check_MACPORT requires.
    /// </summary>
    public void Write_MACPORT(string amac, string aport, bool av6, string av6ip)
    {
        try
        {
            string macport = "";
            if (av6)
                macport = amac + "," + aport + ",6," + av6ip + ",";
            else
                macport = amac + "," + aport + ",,,";

            gDes.DO_DES_ToFile(macport, Get_MacportFilePath());
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Fills the ref outputs only when the decrypted file splits into exactly five fields and the
    /// MAC has six colon-separated parts. Otherwise, including on a missing file or error, the
    /// caller's values stay untouched.
    /// </summary>
    public void Check_MACPORT(ref string rmac, ref string rport, ref string ripv6, ref string ripv6address)
    {
        try
        {
            string after_decrypt = "";
            after_decrypt = gDes.GET_DES_FromFile(Get_MacportFilePath());
            if(after_decrypt.Length>0)
            {
                string[] spl = after_decrypt.Split(',');

                if (spl.Length == 5)
                {
                    string smac = spl[0].Trim();
                    string[] smacspl = smac.Split(':');
                    if (smacspl.Length == 6)
                    {
                        rmac = smac;
                        rport = spl[1].Trim();
                        ripv6 = spl[2].Trim();
                        ripv6address = spl[3].Trim();
                    }
                }
            }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Reads the saved license record and accepts it only if its MAC matches one of the local
    /// adapters. Returns trisum for trial or no valid record, 100 for activated, or the stored
    /// count from a five-field record; it also updates iAuth, strLicense and NetStatus.
    /// </summary>
    public int Check_LocalLicense()
    {
        int iTrial = trisum;

        try
        {
            string after_decrypt = "";
            after_decrypt = gDes.GET_DES_FromFile(Get_LicenseFilePath());
            // Four fields come from records without a count and five from records that have one;
            // any other count is ignored.
            string[] spl=new string[6];
            if (after_decrypt.Length > 0)
            {
                spl = after_decrypt.Split(',');
                if (spl.Length == 4)
                {
                    string smac = spl[1].Trim();
                   string[] smacspl = smac.Split(':');
                   if (smacspl.Length == 6)
                   {
                       //check the mac is match or not...
                       try
                       {
                           string[] maclist = new string[48];
                           // Only the first inetcardnum entries of the 48-slot list are compared.
                           int inetcardnum = gHardwareInfo.GetMacAddressList(ref maclist);
                           string curmac = "";
                           for (int ii = 0; ii < inetcardnum; ii++)
                           {
                               curmac = maclist[ii];
                               if (curmac == smac)
                               {
                                   // A non-numeric code throws into the inner catch, leaving
                                   // iTrial at trisum and NetStatus unchanged.
                                   int icode = Convert.ToInt32(spl[3].Trim());
                                   iAuth = icode;
                                   if (iAuth == 0)
                                   {
                                       strLicense = spl[0].Trim();
                                       iTrial = trisum;
                                       NetStatus = "    Trial";
                                   }
                                   else if (iAuth == 1)
                                   {
                                       strLicense = spl[0].Trim();

                                       // Activated records in this four-field form carry no count,
                                       // so 100 is used.
                                       iTrial = 100;

                                       NetStatus = "    Activated";
                                   }
                                   else
                                       NetStatus = "    Incorrect lincese";
                                   // Stops at the first adapter that matches; the MAC is checked
                                   // only for equality, with no normalisation.
                                   break;
                               }
                           }
                           
                                                   
                       }
                       catch (Exception)
                       {

                       }
                   }
                }
                 
                else if (spl.Length == 5)
                {
                    string smac = spl[1].Trim();
                    string[] smacspl = smac.Split(':');
                    if (smacspl.Length == 6)
                    {
                        //check the mac is match or not...
                        try
                        {
                            string[] maclist = new string[48];
                            int inetcardnum = gHardwareInfo.GetMacAddressList(ref maclist);
                            string curmac = "";
                            for (int ii = 0; ii < inetcardnum; ii++)
                            {
                                curmac = maclist[ii];
                                if (curmac == smac)
                                {
                                    int icode = Convert.ToInt32(spl[3].Trim());
                                    iAuth = icode;
                                    if (iAuth == 0)
                                    {
                                        strLicense = spl[0].Trim();
                                        iTrial = trisum;
                                        NetStatus = "    Trial";
                                    }
                                    else if (iAuth == 1)
                                    {
                                        strLicense = spl[0].Trim();

                                        iTrial = 100;
                                        try
                                        {
                                            // If the fifth field is not numeric, the default of
                                            // 100 from above is kept.
                                            iTrial = Convert.ToInt32(spl[4].Trim());
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        NetStatus = "    Activated";
                                    }
                                    else
                                        NetStatus = "    Incorrect lincese";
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
        return iTrial;
    }

    /// <summary>
    /// Registers the MAC for form_ip with the server at to_ip. The first 32 reply characters choose
    /// a code from -20 to 19; code 0 saves a trial record, code 1 also decodes a count from the
    /// rest of the reply, and any other matching code only sets NetStatus. With no match, nothing
    /// changes.
    /// </summary>
    public void Register_License(string form_ip, string to_ip)
    {
        try
        {
            int icamnum=0;
            GenerateEncrypt(strMethodRegister, form_ip);
            Post_Request(to_ip);
		
            string response;
            response=strRespone;
            // Keeps only the first digest; the untrimmed copy in response is needed for the count.
            if(strRespone.Length>=32 )
                strRespone=strRespone.Remove(32);
	

            // HA1 does not depend on i, but it is recomputed on each pass; the match is exact and
            // case-sensitive.
            for (int i = -20; i < 20; ++i)
            {
                strHa1 = update_ha1(strMacAddress, strNonce);
                strHa2 = update_ha2(strLicense, i.ToString());
                strHa = update_response(strHa1, strNonce, strHa2);
                if (strHa.CompareTo(strRespone) == 0)
                {
                    if (i == 0)
                    {
                        // An already activated state is not downgraded to trial; the break also
                        // ends the search.
                        if (iAuth == 1)
                        {
                            break;
                        }
                        iAuth = i;
                        string before_process = "";
                        // Record layout is "license,mac,MM-dd-yyyy ,auth"; the date carries a
                        // trailing space, which Check_LocalLicense trims away.
                        before_process = before_process + Get_License() + "," + Get_MAC() + "," + System.DateTime.Now.ToString("MM-dd-yyyy ") + "," + Get_Auth().ToString();
                        gDes.DO_DES_ToFile(before_process, Get_LicenseFilePath());
                        NetStatus = "    Trial";
                    }
                    else if (i == 1)
                    {
                        iAuth = i;
                        icamnum = 100;
                        // The reply after its first 32 characters should hold a second digest that
                        // encodes the count.
                        if(response.Length>=32)
                            response=response.Remove(0,32);
		    
                        int j=0;
                        // Tries every count from 0 to 65534; if none matches, icamnum stays at
                        // 100.
                        for (j = 0; j < 65535; ++j)
                        {
		   
                            strHa1 = update_ha1(strMacAddress, strNonce);
                            strHa2 = update_ha2(strLicense, j.ToString());
                            strHa = update_response(strHa1, strNonce, strHa2);		    		
                            if (strHa.CompareTo(response) == 0)
                            {
                                icamnum=j;
                                break;
                            }
                        }

                        string before_process = "";
                        // Five-field form with the count last, which Check_LocalLicense reads as
                        // its return value.
                        before_process = before_process + Get_License() + "," + Get_MAC() + "," + System.DateTime.Now.ToString("MM-dd-yyyy ") + "," + Get_Auth().ToString()+","+icamnum.ToString();
                        gDes.DO_DES_ToFile(before_process, Get_LicenseFilePath());
                        NetStatus = "    Activated";
                    }
                    else
                    {
                        // A digest matched a code other than 0 or 1; nothing is saved.
                        NetStatus = "    Fail! Result is " + i.ToString() + ".";
                    }
                    break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a deregistration request; only result code 0 clears iAuth and deletes the local
    /// license file. Other matching codes just report the code, and no match changes nothing.
    /// </summary>
    public void DeRegister_License(string form_ip, string to_ip)
    {
        try
        {
            GenerateEncrypt(strMethodDeRegister, form_ip);
            Post_Request(to_ip);
		
            if(strRespone.Length>=32)
                strRespone=strRespone.Remove(32);

            for (int i = -20; i < 20; ++i)
            {
                strHa1 = update_ha1(strMacAddress, strNonce);
                strHa2 = update_ha2(strLicense, i.ToString());
                strHa = update_response(strHa1, strNonce, strHa2);
                if (strHa.CompareTo(strRespone) == 0)
                {
                    if (i == 0)
                    {
                        iAuth = -1;
                        try
                        {
                            // A failed delete is ignored, so the file may remain while iAuth is
                            // already -1.
                            File.Delete(Get_LicenseFilePath());
                        }
                        catch (Exception)
                        {

                        }

                        NetStatus = "    Deregistration";
                    }
                    else
                    {
                        NetStatus = "    Fail! Result is " + i.ToString() + ".";
                    }
                    break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    //=========================== Get...()  ===========================
    public int Get_Auth() { return iAuth; }
    public string Get_License() { return strLicense; }

    public string Get_MAC() { return strMacAddress; }

    public string Get_DefaultLicenseServerAddr() { return strdefaultServerAddress; }
    /// <summary>
    /// Reads ServerAddress from the Setting section; an empty or unreadable value leaves the
    /// current address in place.
    /// </summary>
    public string Get_LicenseServerAddr()
    {
        try
        {
            string get_s = gIni.ReadValue("Setting", "ServerAddress");
            if (get_s.Length > 0)
                strServerAddress = get_s;
        }
        catch (Exception)
        {
        }
        return strServerAddress;
    }

    public string Get_NetStatus() { return NetStatus; }

    //=========================== Set...()  ===========================

    public string Set_LicenseServerAddr(string newServerAddr)
    {
        try
        {
            strServerAddress = newServerAddr;
            // Persists the address so that later Get_LicenseServerAddr calls return it.
            gIni.Writue("Setting", "ServerAddress", strServerAddress);
        }
        catch (Exception)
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
}

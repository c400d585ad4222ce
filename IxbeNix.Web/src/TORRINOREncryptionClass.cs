/*
 * Derives machine-bound keys from the MAC addresses behind the host's IP addresses and uses them,
 * through gAes, to create and check marker files and to wrap and unwrap stored values. There are
 * two parallel schemes: the SQL key (prefix "L", marker file AESSQLfilepath, payload tag
 * "SLPAdmin") and the Data key (prefix "S", marker file AESDatafilepath, payload tag "PSLroot"). A
 * Create_ method writes an encrypted timestamp marker using the key of the first qualifying
 * address. The matching Get_ method later rebuilds a candidate key for each address and returns
 * the first one that decrypts the marker into the expected shape. That key goes to the AESEncryot
 * and AESDecryot pair of the same scheme, and every method returns "" on failure instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Web.Configuration;
using TORRINOR_Core;

public class TORRINOREncryptionClass
{
    public DESEnCret gDes = new DESEnCret();    // DES加解密class
    /// <summary>
    /// Every encrypt and decrypt call in this class goes through gAes.AES256_Encrypt and
    /// AES256_Decrypt.
    /// </summary>
    private AESEnCret gAes = new AESEnCret();    // AES加解密class
    public INIClass gIni = new INIClass();      // INI檔案 class
    public RSAHelper gRSAHelper = new RSAHelper();  // RSA加解密class
    /// <summary>
    /// Supplies the colon-separated MAC address for a local IP; every key in this class is built
    /// from its six parts.
    /// </summary>
    public HardwareInfo gHardwareInfo = new HardwareInfo(); // 讀取MAC ADDRESS class

    /// <summary>
    /// Fixed absolute paths. Within this class only AESSQLfilepath and AESDatafilepath are read or
    /// written; the rest are only returned by the getters below.
    /// </summary>
    private string   Licensefilepath = @"C:\TORRINOR MSM License\MSMLicense";
    private string   Macportfilepath = @"C:\TORRINOR MSM License\MSMLicense2";
    private string   Pfxfilepath = @"C:\TORRINOR MSM License\MSMLicense3";
    private string   AESSQLfilepath = @"C:\TORRINOR MSM License\MSMLicense4";
    private string   AESDatafilepath = @"C:\TORRINOR MSM License\MSMLicense5";
    private string   NewLicensefilepath = @"C:\TORRINOR MSM License\MSMLicense6";

    #region 傳回value值
    // 傳回NewLicensefilepath
    public string Get_NewLicenseFilePath()
    {
        return NewLicensefilepath;
    }
    // 傳回Licensefilepath
    public string Get_LicenseFilePath()
    {
        return Licensefilepath;
    }
    // 傳回Macport fils 名稱
    public string Get_MacportFilePath()
    {
        return Macportfilepath;
    }
    // 傳回Pfx fils 名稱
    public string Get_PfxFilePath()
    {
        return Pfxfilepath;
    }
    // 傳回AES SQL fils 名稱
    public string Get_AessqlFilePath()
    {
        return AESSQLfilepath;
    }
    // 傳回AES Data fils 名稱
    public string Get_AesdataFilePath()
    {
        return AESDatafilepath;
    }

    // default password
    public string Get_DefaultPassword()
    {
        // Builds the value by multiplying by ten and adding each of the digits 1 to 5 in turn,
        // then returns its decimal text; "" would come back only through the catch.
        string pdefault = "";
        try
        {
            int i;
            int pdata;
            pdata = 0;
            for (i = 1; i <= 5; i++)
            {
                pdata *= 10;
                pdata += i;
            }
            pdefault=pdata.ToString();
        }
        catch (Exception e)
        {
        }
        return pdefault;
    }

    // get sql torrinor key    
    public string Get_SQL_TORRINORKey()
    {
        string plspkey = "";
        try
        {
            // Returns the SQL key only if the marker file exists and decrypts correctly under a
            // key derived from one of the host's addresses; otherwise it returns "".
            string  hostName = Dns.GetHostName(); //获取本机名
            IPHostEntry localhost = Dns.GetHostEntry(hostName); //取得本機IP地址列表
            string  pfilename;
            string  pdata;
            pfilename=Get_AessqlFilePath();
            pdata="";
            if (File.Exists(pfilename)==true)
            {
                FileStream fs = new FileStream(pfilename,FileMode.Open);
                long flen=fs.Length;
                byte[] pd = new byte[flen];
                int r = fs.Read(pd, 0, pd.Length);
                fs.Close();
                // Read as Encoding.Default text, the same encoding Create_SQL_TORRINORKey uses to
                // write the file.
                pdata = Encoding.Default.GetString(pd);
                // Addresses are tried in the order DNS returns them, and the first key that
                // validates wins.
                for (int i = 0; i < localhost.AddressList.Length; i++)  //从IP地址列表中筛选出IPv4/IPv6类型的IP地址
                {
                    if (localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ||
                        localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        // An empty MAC result skips the address; anything that does not split into
                        // exactly six parts is skipped as well.
                        string pmacaddress=gHardwareInfo.GetMacAddress(localhost.AddressList[i].ToString());
                        if(pmacaddress.Length>0)
                        {
                            string[] pe=pmacaddress.Split(':');
                            if(pe.Length==6)
                            {
                                string pkey="";
                                long ppkey;
                                // 開頭
                                pkey+="L";
                                // SQL key layout: "L", then 8 digits taken from ppkey = 1 + 2 ×
                                // (part0 + part2 + part4) read as hex, then parts 1, 3 and 5 as
                                // returned, then "P". Example: parts 0x00, 0x22 and 0x44 give 1 +
                                // 2 × 102 = 205, so the key starts "L20520520".
                                ppkey=1;
                                //0, 2, 4  bytes加總
                                for (int i1=0;i1<pe.Length;i1+=2)
                                {
                                    int pb = Convert.ToInt32(pe[i1],16);
                                    ppkey += 2*pb;
                                }
                                // Repeating the number 10 times guarantees at least 10 digits, so
                                // Substring(0, 9) ("L" plus 8 digits) never runs short, even when
                                // ppkey is a single digit.
                                for (int i1=0;i1<10;i1++)
                                    pkey+=ppkey.ToString();
                                pkey=pkey.Substring(0,9);
                                // 1, 3, 5 bytes串結果
                                for (int i1=1;i1<pe.Length;i1+=2)
                                    pkey+=pe[i1];
                                // 結尾
                                pkey+="P";
                                // 開始測試
                                if(pkey.Length>=16)
                                {
                                    // Keys shorter than 16 characters are skipped, because
                                    // two-character MAC parts are needed to reach that length; an
                                    // empty file is also skipped.
                                    if(pdata.Length>0)
                                    {
                                        string ptt="";
                                        string ppt="";
                                        ptt=gAes.AES256_Decrypt(pdata,pkey);
                                        ppt=ptt;

                                        // A valid marker is "P", 10 digits, then "S"; removing
                                        // both letters should leave only the digits.
                                        ppt=ppt.Replace("S","");
                                        ppt=ppt.Replace("P","");
                                        if(ppt.Length>5)
                                        {  
                                            // A non-numeric remainder throws, which ends the whole
                                            // method with "" instead of trying the next address.
                                            Int64 pv=Convert.ToInt64(ppt);
                                            if(pv>2021)
                                            {
                                                // Removing the digit run from the decrypted text
                                                // must leave exactly the two letters "S" and "P".
                                                ppt = ptt.Replace(ppt, "");
                                                if(ppt.Length==2 && ppt.Contains("S") && ppt.Contains("P"))
                                                {
                                                    plspkey=pkey;
                                                    break;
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
        }
        catch (Exception e)
        {
        }
        return plspkey;
    }

    // create sql torrinor key    
    public string Create_SQL_TORRINORKey()
    {
        // Writes a new SQL marker file with the key of the first qualifying address and returns
        // that key, or "" if no address qualified or anything threw.
        string plspkey = "";
        try
        {
            string  hostName = Dns.GetHostName(); //获取本机名
            IPHostEntry localhost = Dns.GetHostEntry(hostName); //取得本機IP地址列表
            string  pfilename;
            pfilename=Get_AessqlFilePath();
            for (int i = 0; i < localhost.AddressList.Length; i++)  //从IP地址列表中筛选出IPv4/IPv6类型的IP地址
            {
                if (localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ||
                    localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    string pmacaddress=gHardwareInfo.GetMacAddress(localhost.AddressList[i].ToString());
                    if(pmacaddress.Length>0)
                    {
                        string[] pe=pmacaddress.Split(':');
                        if(pe.Length==6)
                        {
                            string pkey="";
                            long ppkey;
                            // 開頭
                            pkey+="L";
                            ppkey=1;
                            //0, 2, 4  bytes加總
                            for (int i1=0;i1<pe.Length;i1+=2)
                            {
                                int pb = Convert.ToInt32(pe[i1],16);
                                ppkey += 2*pb;
                            }
                            for (int i1=0;i1<10;i1++)
                                pkey+=ppkey.ToString();
                            pkey=pkey.Substring(0,9);
                            // 1, 3, 5 bytes串結果
                            for (int i1=1;i1<pe.Length;i1+=2)
                                pkey+=pe[i1];
                            // 結尾
                            pkey+="P";
                            // 開始測試
                            if(pkey.Length>=16)
                            {
                                // Marker "P" + HHmmssyyyy + "S": its 10 digits satisfy
                                // Get_SQL_TORRINORKey's length > 5 and value > 2021 checks.
                                string ptt="";
                                ptt+="P";
                                ptt+=System.DateTime.Now.ToString("HHmmssyyyy");
                                ptt+="S";

                                string  psource=gAes.AES256_Encrypt(ptt,pkey);
                                if(psource.Length>0)
                                {                             
                                    byte[] sendresult = Encoding.Default.GetBytes(psource);
                                    // FileMode.Create replaces any existing marker, which
                                    // invalidates the key of any previous run on a machine with a
                                    // different address.
                                    FileStream fs1 = new FileStream(pfilename,FileMode.Create);
                                    BinaryWriter m_streamWriter1 = new BinaryWriter(fs1);
                                    m_streamWriter1.Write(sendresult, 0, sendresult.Length);
                                    m_streamWriter1.Flush();
                                    m_streamWriter1.Close();
                                    fs1.Close();
                                    // Stops after the first address whose encryption returned
                                    // text.
                                    plspkey=pkey;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
        return plspkey;
    }


    // get data torrinor key    
    public string Get_Data_TORRINORKey()
    {
        // Mirror of Get_SQL_TORRINORKey for the Data key and AESDatafilepath; it returns "" on a
        // missing file, no match, or any exception.
        string plspkey = "";
        try
        {
            string hostName = Dns.GetHostName(); //获取本机名
            IPHostEntry localhost = Dns.GetHostEntry(hostName); //取得本機IP地址列表
            string  pfilename;
            string  pdata;
            pfilename=Get_AesdataFilePath();
            pdata="";
            if (File.Exists(pfilename)==true)
            {
                FileStream fs = new FileStream(pfilename,FileMode.Open);
                long flen=fs.Length;
                byte[] pd = new byte[flen];
                int r = fs.Read(pd, 0, pd.Length);
                fs.Close();
                pdata = Encoding.Default.GetString(pd);
                for (int i = 0; i < localhost.AddressList.Length; i++)  //从IP地址列表中筛选出IPv4/IPv6类型的IP地址
                {
                    if (localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ||
                        localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        string pmacaddress=gHardwareInfo.GetMacAddress(localhost.AddressList[i].ToString());
                        if(pmacaddress.Length>0)
                        {
                            string[] pe=pmacaddress.Split(':');
                            if(pe.Length==6)
                            {
                                string pkey="";
                                long ppkey;
                                // 開頭
                                pkey+="S";
                                // Data key layout: "S", then 8 digits from ppkey = 1 + part1 +
                                // part3 + part5 (no doubling), then parts 0, 2 and 4, then "P".
                                // Example: parts 0x11, 0x33 and 0x55 give 1 + 153 = 154, so the
                                // key starts "S15415415".
                                ppkey=1;
                                //1, 3, 5  bytes加總
                                for (int i1=1;i1<pe.Length;i1+=2)
                                {
                                    int pb = Convert.ToInt32(pe[i1],16);
                                    ppkey += pb;
                                }
                                for (int i1=0;i1<10;i1++)
                                    pkey+=ppkey.ToString();
                                pkey=pkey.Substring(0,9);
                                // 0, 2, 4 bytes串結果
                                for (int i1=0;i1<pe.Length;i1+=2)
                                    pkey+=pe[i1];
                                // 結尾
                                pkey+="P";
                                // 開始測試
                                if(pkey.Length>=16)
                                {
                                    if(pdata.Length>0)
                                    {
                                        string ptt="";
                                        string ppt="";
                                        ptt=gAes.AES256_Decrypt(pdata,pkey);
                                        ppt=ptt;

                                        // A valid Data marker is "P", 10 digits, then "L", so L
                                        // and P are stripped here.
                                        ppt=ppt.Replace("L","");
                                        ppt=ppt.Replace("P","");

                                        if(ppt.Length>5)
                                        {  
                                            Int64 pv=Convert.ToInt64(ppt);
                                            if(pv>2021)
                                            {
                                                ppt = ptt.Replace(ppt, "");
                                                // The leftover letters must be exactly "L" and "P".
                                                if(ppt.Length==2 && ppt.Contains("L") && ppt.Contains("P"))
                                                {
                                                    plspkey=pkey;
                                                    break;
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
        }
        catch (Exception e)
        {
        }
        return plspkey;
    }

    // create data torrinor key    
    public string Create_Data_TORRINORKey()
    {
        // Same as Create_SQL_TORRINORKey but with the Data key and the AESDatafilepath marker
        // file.
        string plspkey = "";
        try
        {
            string  hostName = Dns.GetHostName(); //获取本机名
            IPHostEntry localhost = Dns.GetHostEntry(hostName); //取得本機IP地址列表
            string  pfilename;
            pfilename=Get_AesdataFilePath();
            for (int i = 0; i < localhost.AddressList.Length; i++)  //从IP地址列表中筛选出IPv4/IPv6类型的IP地址
            {
                if (localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ||
                    localhost.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    string pmacaddress=gHardwareInfo.GetMacAddress(localhost.AddressList[i].ToString());
                    if(pmacaddress.Length>0)
                    {
                        string[] pe=pmacaddress.Split(':');
                        if(pe.Length==6)
                        {
                            string pkey="";
                            long ppkey;
                            // 開頭
                            pkey+="S";
                            ppkey=1;
                            //1, 3, 5  bytes加總
                            for (int i1=1;i1<pe.Length;i1+=2)
                            {
                                int pb = Convert.ToInt32(pe[i1],16);
                                ppkey += pb;
                            }
                            for (int i1=0;i1<10;i1++)
                                pkey+=ppkey.ToString();
                            pkey=pkey.Substring(0,9);
                            // 0, 2, 4 bytes串結果
                            for (int i1=0;i1<pe.Length;i1+=2)
                                pkey+=pe[i1];
                            // 結尾
                            pkey+="P";
                            // 開始測試
                            if(pkey.Length>=16)
                            {
                                string ptt="";
                                ptt+="P";
                                // Marker "P" + ssmmHHyyyy + "L"; the field order differs from the
                                // SQL marker, but Get_Data_TORRINORKey only checks the digit
                                // count, the value and the letters.
                                ptt+=System.DateTime.Now.ToString("ssmmHHyyyy");
                                ptt+="L";

                                string  psource=gAes.AES256_Encrypt(ptt,pkey);
                                if(psource.Length>0)
                                {                             
                                    byte[] sendresult = Encoding.Default.GetBytes(psource);
                                    FileStream fs1 = new FileStream(pfilename,FileMode.Create);
                                    BinaryWriter m_streamWriter1 = new BinaryWriter(fs1);
                                    m_streamWriter1.Write(sendresult, 0, sendresult.Length);
                                    m_streamWriter1.Flush();
                                    m_streamWriter1.Close();
                                    fs1.Close();
                                    plspkey=pkey;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
        return plspkey;
    }

    // sql torrinor aes 加密
    public string Get_SQL_TORRINOR_AESEncryot(string pdata,string pkey)
    {
        // Output layout: "Torrinor", two hex chars of the first cipher byte written twice, then
        // hex of every cipher byte. Returns "" if encryption yields nothing or throws.
        string presult = "";
        try
        {
            string pvalue = "";
            string pv="";
            // Prefix "SLPAdmin" + mmss is always 12 characters, then ":", which is exactly what
            // Get_SQL_TORRINOR_AESDecryot checks and skips.
            pvalue += "S";
            pvalue += "L";
            pvalue += "P";
            pvalue += "Admin";
            pvalue+=System.DateTime.Now.ToString("mmss");
            pvalue += ":";
            pvalue +=pdata;
            pv=gAes.AES256_Encrypt(pvalue,pkey);
            if (pv.Length > 0)
            {
                // 加入Lsp開頭
                string ptempstr = "Torrinor";
                // 將得到的pv AES256 byte[]轉換成String byte[]轉換成string      
                byte[] pe = Encoding.Default.GetBytes(pv);
                // The 8 characters of "Torrinor" plus the 4 characters of the doubled first byte
                // make a 12-character header, which the decrypt side removes blindly. pe is never
                // empty here because pv has at least one character.
                string[] pd = new string[pe.Length];
                int i = 0;

                // 第1個byte
                ptempstr+=pe[i*2].ToString("X2");
                // 再加一次第1個byte
                ptempstr+=pe[i*2].ToString("X2");
                // 中間資料bytes
                for(int k=0;k<pe.Length;k++)
                {
                    // Every cipher-text byte is appended as two uppercase hex characters, so the
                    // body length is always even.
                    pd[k]=pe[k].ToString("X2");
                    ptempstr+=pd[k];
                }
                presult = ptempstr.Trim();
            }
        }
        catch (Exception e)
        {
        }
        return presult;
    }

    // sql torrinor aes解密
    public string Get_SQL_TORRINOR_AESDecryot(string pdata, string pkey)
    {
        // Reverses Get_SQL_TORRINOR_AESEncryot. Input shorter than 12 characters, an odd-length or
        // non-hex body, or any other exception returns "".
        string presult = "";
        try
        {
            string pvalue = "";
            string pv = "";

            pvalue = pdata;
            // 開始轉碼
            string pvalue2 = pvalue.Remove(0, 12);
            byte[] pbytes2 = new byte[pvalue2.Length / 2];
            for (int i = 0; i < pvalue2.Length; i += 2)
                pbytes2[i / 2] = Convert.ToByte(pvalue2.Substring(i, 2), 16);
            // Decodes the bytes back with Encoding.Default, the same encoding the encrypt side
            // used to produce them.
            pvalue = Encoding.Default.GetString(pbytes2);

            pv=gAes.AES256_Decrypt(pvalue,pkey);
            if(pv.Length>0)
            {                
                string[] pd;
                // Only the first ":" matters for the check; later colons stay inside the payload
                // because the result is cut by position.
                pd=pv.Split(':');
                if(pd.Length>=2)
                {
                    // 加入密碼檢查
                    if(pd[0].Length==12)
                    {
                        string pox;
                        pox="S";
                        if(pd[0].Contains(pox))
                        {
                            pox="L";
                            if(pd[0].Contains(pox))
                            {
                                pox="P";
                                if(pd[0].Contains(pox))
                                {
                                    pox="Admin";
                                    if(pd[0].Contains(pox))
                                    {
                                        // Drops the 12-character prefix and its ":". For example,
                                        // an empty payload decrypts to "SLPAdmin" + mmss + ":" (13
                                        // characters) and yields "".
                                        presult=pv.Substring(13,pv.Length-13);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
        return presult;
    }

    // data torrinor aes 加密
    public string Get_Data_TORRINOR_AESEncryot(string pdata, string pkey)
    {
        // Data variant: prefix "PSLroot" + mmss is 11 characters followed by ",", and the same
        // 12-character hex header is added as in the SQL variant.
        string presult = "";
        try
        {
            string pvalue = "";
            string pv = "";
            pvalue += "P";
            pvalue += "S";
            pvalue += "L";
            pvalue += "root";
            pvalue += System.DateTime.Now.ToString("mmss");
            pvalue += ",";
            pvalue += pdata;
            pv = gAes.AES256_Encrypt(pvalue, pkey);
            if (pv.Length > 0)
            {
                // 加入Lsp開頭
                string ptempstr = "Torrinor";
                // 將得到的pv AES256 byte[]轉換成String byte[]轉換成string      
                byte[] pe = Encoding.Default.GetBytes(pv);
                string[] pd = new string[pe.Length];
                // Hex-encodes the cipher text exactly as Get_SQL_TORRINOR_AESEncryot does.
                int i = 0;

                // 第1個byte
                ptempstr += pe[i * 2].ToString("X2");
                // 再加一次第1個byte
                ptempstr += pe[i * 2].ToString("X2");
                // 中間資料bytes
                for (int k = 0; k < pe.Length; k++)
                {
                    pd[k] = pe[k].ToString("X2");
                    ptempstr += pd[k];
                }
                presult = ptempstr.Trim();
            }
        }
        catch (Exception e)
        {
        }
        return presult;
    }

    // data torrinor aes解密
    public string Get_Data_TORRINOR_AESDecryot(string pdata, string pkey)
    {
        // Reverses Get_Data_TORRINOR_AESEncryot; the first ","-separated part must be 11
        // characters and contain S, L, P and "root".
        string presult = "";
        try
        {
            string pvalue = "";
            string pv = "";

            pvalue = pdata;
            // 開始轉碼
            string pvalue2 = pvalue.Remove(0, 12);
            byte[] pbytes2 = new byte[pvalue2.Length / 2];
            for (int i = 0; i < pvalue2.Length; i += 2)
                pbytes2[i / 2] = Convert.ToByte(pvalue2.Substring(i, 2), 16);
            pvalue = Encoding.Default.GetString(pbytes2);

            pv = gAes.AES256_Decrypt(pvalue, pkey);
            if (pv.Length > 0)
            {
                string[] pd;
                pd = pv.Split(',');
                if (pd.Length >= 2)
                {
                    // 加入密碼檢查
                    if (pd[0].Length == 11)
                    {
                        string pox;
                        pox = "S";
                        if (pd[0].Contains(pox))
                        {
                            pox = "L";
                            if (pd[0].Contains(pox))
                            {
                                pox = "P";
                                if (pd[0].Contains(pox))
                                {
                                    pox = "root";
                                    if (pd[0].Contains(pox))
                                    {
                                        // Skips the 11-character prefix and its ",", keeping any
                                        // commas inside the payload.
                                        presult = pv.Substring(12, pv.Length - 12);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
        }
        return presult;
    }

    #endregion

}

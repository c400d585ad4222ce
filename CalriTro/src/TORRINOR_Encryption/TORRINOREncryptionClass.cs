/*
 * Derives machine-bound AES keys from the host's network adapter MAC addresses, keeps an encrypted
 * timestamp marker for each key in its own file, and uses the keys to wrap and unwrap text
 * payloads. Create_SQL_TORRINORKey and Create_Data_TORRINORKey build a key from the first usable
 * adapter, write the marker file and return the key. The matching Get_ methods rebuild candidate
 * keys from every adapter and return the first one that decrypts the file into a well-formed
 * marker, so a Create call on the same hardware must come first. The returned key is then passed
 * to the AESEncryot and AESDecryot pairs, which add a tag prefix, run AES through gAes and
 * hex-encode the result behind a fixed header. Every method catches all exceptions and returns an
 * empty string on failure.
 */
using TORRINOR_Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using CalriTro.DBOperation;

namespace TORRINOR_Encryption
{
    /// <summary>
    /// Holds shared helper instances and fixed file locations; no method here throws, so callers
    /// must treat an empty returned string as failure.
    /// </summary>
    public class TORRINOREncryptionClass
    {
        public MD5Count gMD5 = new MD5Count();
        public DESEnCret gDes = new DESEnCret();
        /// <summary>
        /// The single AES helper used by every key and payload method below; encrypt and decrypt
        /// must use the same key string for the round trips to match.
        /// </summary>
        private AESEnCret gAes = new AESEnCret();
        public INIClass gIni = new INIClass();
        public RSAHelper gRSAHelper = new RSAHelper();
        /// <summary>
        /// Maps an IP address string to a colon-separated MAC string; the key builders split it on
        /// ':' and need exactly six parts.
        /// </summary>
        public HardwareInfo  gHardwareInfo = new HardwareInfo();
        // License 檔案路徑
        private string Licensefilepath = @"C:\TORRINOR MSM License\MSMLicense";
        private string Macportfilepath = @"C:\TORRINOR MSM License\MSMLicense2";
        private string Pfxfilepath = @"C:\TORRINOR MSM License\MSMLicense3";
        /// <summary>
        /// Read by Get_SQL_TORRINORKey and overwritten by Create_SQL_TORRINORKey; no setter exists,
        /// so this location stays fixed for the life of the object.
        /// </summary>
        private string AESSQLfilepath = @"C:\TORRINOR MSM License\MSMLicense4";
        /// <summary>
        /// Read by Get_Data_TORRINORKey and overwritten by Create_Data_TORRINORKey, with the same
        /// fixed-location rule as the SQL marker file.
        /// </summary>
        private string AESDatafilepath = @"C:\TORRINOR MSM License\MSMLicense5";

        public string Get_LicenseFilePath()
        {
            return Licensefilepath;
        }
        public string Get_MacportFilePath()
        {
            return Macportfilepath;
        }
        public string Get_PfxFilePath()
        {
            return Pfxfilepath;
        }

        public string Get_AessqlFilePath()
        {
            return AESSQLfilepath;
        }
        public string Get_AesdataFilePath()
        {
            return AESDatafilepath;
        }

        /// <summary>
        /// Only Licensefilepath can be changed at run time; the method returns the value now
        /// stored, which is the argument itself.
        /// </summary>
        public string Set_LicenseFilePath(string newFiePath)
        {
            try
            {
                Licensefilepath = newFiePath;
            }
            catch (Exception ex)
            {
            }
            return Licensefilepath;
        }

        /**************************************************************/
        // 取得產生預設密碼 PASSWD (n)
        public string Get_DefaultPassword()
        {
            string passwd = "";
            try
            {
                // Each pass shifts n one decimal place left and appends the loop counter, so the
                // result is always the same five-digit string and depends on nothing outside the
                // loop.
                var n = 0;
                for (int i = 1; i <= 5; i++)    // passwd 為 五位數
                {
                    n *= 10;
                    n += i;
                }
                passwd = n.ToString();
            }
            catch(Exception ex)
            {
            }
            return passwd;
        }

        /**************************************************************/
        // 取得產生 SQL_TORRINORKey
        public string Get_SQL_TORRINORKey()
        {
            string SQL_TORRINORKey = "";
            try
            {
                // Addresses are tried in the order DNS returns them, so on a multi-adapter host
                // the first adapter whose derived key opens the file decides the result.
                IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                string SQLFilePath = Get_AessqlFilePath();
                var filecontext = "";
                if (File.Exists(SQLFilePath))  // 檔案存在
                {
                    // Reads the whole marker file at once; it is decoded with Encoding.Default,
                    // the same encoding Create_SQL_TORRINORKey used to write it, so the ciphertext
                    // string round-trips unchanged.
                    FileStream fs = new FileStream(SQLFilePath, FileMode.Open); //打開指定路徑的檔案。
                    Byte[] bytes = new Byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    filecontext = System.Text.Encoding.Default.GetString(bytes);

                    for (int i = 0; i < IpEntry.AddressList.Length; i++)
                    {
                        // Only IPv4 and IPv6 entries are passed to GetMacAddress; other address
                        // families are skipped.
                        if ((IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) || (IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                        {
                            var data = gHardwareInfo.GetMacAddress(IpEntry.AddressList[i].ToString());      // 取得 網卡序號
                            if (data.Length > 0)
                            {
                                var mac_sn = data.Split(':');
                                // A MAC that does not split into exactly six octets yields no
                                // candidate key for this address, and the loop moves on.
                                if (mac_sn.Length == 6)
                                {
                                    // Example: MAC 00:11:22:33:44:55 gives n = 1 +
                                    // 2*(0x00+0x22+0x44) = 205, so the prefix is "L20520520", then
                                    // "113355" and "P", giving the 16-character key
                                    // "L20520520113355P".
                                    var sn2 = "";
                                    sn2 += "L";             // assume "L" +  01
                                    var n = 1;
                                    for (int j = 0; j < mac_sn.Length; j += 2)
                                    {
                                        var n1 = Convert.ToInt32(mac_sn[j], 16);
                                        n += n1 * 2;
                                    }
                                    // Repeating n ten times guarantees at least nine characters
                                    // even when n has one digit, so the Substring call below
                                    // cannot run past the end.
                                    for (int j = 0; j < 10; j++)
                                    {
                                        sn2 += n.ToString();
                                    }
                                    sn2 = sn2.Substring(0, 9);
                                    // Appends the odd-index octets (second, fourth, sixth) as they
                                    // appear in the MAC text, while the even-index octets fed only
                                    // the checksum n.
                                    for (int j = 1; j < mac_sn.Length; j += 2)
                                    {
                                        sn2 += mac_sn[j];
                                    }
                                    sn2 += "P";                 // End "P"

                                    // Two-character octets give exactly 9 + 6 + 1 = 16 characters;
                                    // shorter octet text fails this test, and an empty file is
                                    // never decrypted.
                                    if ((sn2.Length >= 16)&&(filecontext.Length > 0))
                                    {
                                        var key = "";
                                        var data1 = "";
                                        // Decrypting with the candidate key should give the marker
                                        // written by Create_SQL_TORRINORKey, "P" plus ten digits
                                        // plus "S". Any exception here or in Convert.ToInt64 jumps
                                        // to the outer catch, which ends the whole search and
                                        // returns empty without trying the remaining addresses.
                                        key = gAes.AES256_Decrypt(filecontext, sn2);
                                        data1 = key;
                                        // Stripping the marker letters should leave only the ten
                                        // timestamp digits; more than five digits that parse above
                                        // 2021 are accepted as a timestamp.
                                        data1 = data1.Replace("S", "");                //S
                                        data1 = data1.Replace("P", "");                //P
                                        if ((data1.Length > 5) && (Convert.ToInt64(data1) > 2021))
                                        {
                                            // Removing those digits from the decrypted text must
                                            // leave exactly "P" and "S", which rejects plaintext
                                            // that has extra characters around the digits.
                                            data1 = key.Replace(data1,"");
                                            if ((data1.Length == 2)&&(data1.Contains("S")) && (data1.Contains("P")))
                                            {
                                                // Returns the key that matched, not the file
                                                // content; callers use it as the pkey for the SQL
                                                // payload methods.
                                                SQL_TORRINORKey = sn2;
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
            catch (Exception ex)
            {
            }
            return SQL_TORRINORKey;
        }

        public string Create_SQL_TORRINORKey()
        {
            string SQL_TORRINORKey = "";
            try
            {
                // Walks the adapters in the same order and builds the key in the same way as
                // Get_SQL_TORRINORKey, so a later Get on unchanged hardware rebuilds this same key
                // first.
                IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                string SQLFilePath = Get_AessqlFilePath();

                for (int i = 0; i < IpEntry.AddressList.Length; i++)
                {
                    if ((IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) || (IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                    {
                        var data = gHardwareInfo.GetMacAddress(IpEntry.AddressList[i].ToString());      // 取得 網卡序號
                        if (data.Length > 0)
                        {
                            var mac_sn = data.Split(':');
                            if (mac_sn.Length == 6)
                            {
                                var sn2 = "";
                                sn2 += "L";             // assume "L" +  01
                                var n = 1;
                                for (int j = 0; j < mac_sn.Length; j += 2)
                                {
                                    var n1 = Convert.ToInt32(mac_sn[j], 16);
                                    n += n1 * 2;
                                }
                                for (int j = 0; j < 10; j++)
                                {
                                    sn2 += n.ToString();
                                }
                                sn2 = sn2.Substring(0, 9);
                                for (int j = 1; j < mac_sn.Length; j += 2)
                                {
                                    sn2 += mac_sn[j];
                                }
                                sn2 += "P";                 // End "P"

                                // With no file to check, the first six-octet adapter that yields a
                                // 16-character key is used, and the loop stops after writing.
                                if (sn2.Length >= 16)
                                {
                                    var key = "";
                                    key += "P";
                                    // The marker is "P", ten digits (hour, minute, second,
                                    // four-digit year) and "S". This is the exact shape
                                    // Get_SQL_TORRINORKey tests for, so a change here has to be
                                    // matched there.
                                    key += System.DateTime.Now.ToString("HHmmssyyyy");
                                    key += "S";

                                    var data2 = gAes.AES256_Encrypt(key, sn2);
                                    if (data2.Length > 0)
                                    {
                                        var date3 = gAes.AES256_Decrypt(data2, sn2);
                                        Byte[] bytes = System.Text.Encoding.Default.GetBytes(data2);
                                        FileStream fs;
                                        // FileMode.Create replaces any existing marker, so keys
                                        // derived from earlier hardware stop validating once this
                                        // runs.
                                        fs = new FileStream(SQLFilePath, FileMode.Create);
                                        BinaryWriter writer;
                                        writer = new BinaryWriter(fs);
                                        writer.Write(bytes, 0, bytes.Length);
                                        writer.Flush();
                                        writer.Close();
                                        fs.Close();

                                        SQL_TORRINORKey = sn2;
                                        break;
                                    }
                                }

                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return SQL_TORRINORKey;
        }

        /**************************************************************/
        // 取得產生 Data_TORRINORKey
        public string Get_Data_TORRINORKey()
        {
            string Data_TORRINORKey = "";
            try
            {
                // Follows the same steps as Get_SQL_TORRINORKey, but builds the key and checks the
                // marker by different rules, so a SQL key never matches the data file.
                IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                string DataFilePath = Get_AesdataFilePath();
                var filecontext = "";
                if (File.Exists(DataFilePath))  // 檔案存在
                {
                    FileStream fs = new FileStream(DataFilePath, FileMode.Open); //打開指定路徑的檔案。
                    Byte[] bytes = new Byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    filecontext = System.Text.Encoding.Default.GetString(bytes);

                    for (int i = 0; i < IpEntry.AddressList.Length; i++)
                    {
                        if ((IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) || (IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                        {
                            var data = gHardwareInfo.GetMacAddress(IpEntry.AddressList[i].ToString());      // 取得 網卡序號
                            if (data.Length > 0)
                            {
                                var mac_sn = data.Split(':');
                                if (mac_sn.Length == 6)
                                {
                                    var sn2 = "";
                                    // Example: MAC 00:11:22:33:44:55 gives n = 1 +
                                    // (0x11+0x33+0x55) = 154 (odd-index octets, not doubled), so
                                    // the prefix is "S15415415", then the even-index octets
                                    // "002244" and "P", giving "S15415415002244P".
                                    sn2 += "S";             // assume "S" +  01
                                    var n = 1;
                                    for (int j = 1; j < mac_sn.Length; j += 2)
                                    {
                                        var n1 = Convert.ToInt32(mac_sn[j], 16);
                                        n += n1;
                                    }
                                    for (int j = 0; j < 10; j++)
                                    {
                                        sn2 += n.ToString();
                                    }
                                    sn2 = sn2.Substring(0, 9);
                                    for (int j = 0; j < mac_sn.Length; j += 2)
                                    {
                                        sn2 += mac_sn[j];
                                    }
                                    sn2 += "P";                 // End "P"

                                    if ((sn2.Length >= 16) && (filecontext.Length > 0))
                                    {
                                        var key = "";
                                        var data1 = "";
                                        // Should give "P" plus ten digits plus "L", as written by
                                        // Create_Data_TORRINORKey, and here "L" and "P" are the
                                        // letters stripped and checked.
                                        key = gAes.AES256_Decrypt(filecontext, sn2);
                                        data1 = key;
                                        data1 = data1.Replace("L", "");                //L
                                        data1 = data1.Replace("P", "");                //P
                                        if ((data1.Length > 5) && (Convert.ToInt64(data1) > 2021))
                                        {
                                            data1 = key.Replace(data1, "");
                                            // Exactly the two marker letters must remain once the
                                            // digits are removed, as in the SQL check but with "L"
                                            // in place of "S".
                                            if ((data1.Length == 2) && (data1.Contains("L")) && (data1.Contains("P")))
                                            {
                                                Data_TORRINORKey = sn2;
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
            catch (Exception ex)
            {
            }
            return Data_TORRINORKey;
        }

        public string Create_Data_TORRINORKey()
        {
            string Data_TORRINORKey = "";
            try
            {
                // Derives the key with the same rules as Get_Data_TORRINORKey, so the two must
                // change together.
                IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                string DataFilePath = Get_AesdataFilePath();

                for (int i = 0; i < IpEntry.AddressList.Length; i++)
                {
                    if ((IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) || (IpEntry.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6))
                    {
                        var data = gHardwareInfo.GetMacAddress(IpEntry.AddressList[i].ToString());      // 取得 網卡序號
                        if (data.Length > 0)
                        {
                            var mac_sn = data.Split(':');
                            if (mac_sn.Length == 6)
                            {
                                var sn2 = "";
                                sn2 += "S";             // assume "S" +  01
                                var n = 1;
                                for (int j = 1; j < mac_sn.Length; j += 2)
                                {
                                    var n1 = Convert.ToInt32(mac_sn[j], 16);
                                    n += n1;
                                }
                                for (int j = 0; j < 10; j++)
                                {
                                    sn2 += n.ToString();
                                }
                                sn2 = sn2.Substring(0, 9);
                                for (int j = 0; j < mac_sn.Length; j += 2)
                                {
                                    sn2 += mac_sn[j];
                                }
                                sn2 += "P";                 // End "P"

                                if (sn2.Length >= 16)
                                {
                                    var key = "";
                                    key += "P";
                                    // The digit order here is seconds, minutes, hour, year, unlike
                                    // the SQL marker; Get_Data_TORRINORKey only needs ten digits,
                                    // so either order passes its check.
                                    key += System.DateTime.Now.ToString("ssmmHHyyyy");
                                    key += "L";

                                    var data2 = gAes.AES256_Encrypt(key, sn2);
                                    if (data2.Length >= 0)
                                    {
                                        Byte[] bytes = System.Text.Encoding.Default.GetBytes(data2);
                                        FileStream fs;
                                        // Overwrites the data marker file in the same way as the
                                        // SQL writer, replacing any earlier key's marker.
                                        fs = new FileStream(DataFilePath, FileMode.Create);
                                        BinaryWriter writer;
                                        writer = new BinaryWriter(fs);
                                        writer.Write(bytes, 0, bytes.Length);
                                        writer.Flush();
                                        writer.Close();
                                        fs.Close();

                                        Data_TORRINORKey = sn2;
                                        break;
                                    }
                                }

                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return Data_TORRINORKey;
        }

        /***************************************************************
         *  Get_SQL_TORRINOR_AESEncryot
         */
        public string Get_SQL_TORRINOR_AESEncryot(string pdata, string pkey)
        {
            string res = "";
            try
            {
                var data1 = "";
                var data2 = "";

                // Builds the fixed tag "SLPAdmin" plus minutes and seconds, 12 characters in all,
                // then ':' and the payload. Get_SQL_TORRINOR_AESDecryot relies on this
                // 12-character length.
                data1 += "S";
                data1 += "L";
                data1 += "P";
                data1 += "Admin";
                data1 += System.DateTime.Now.ToString("mmss");
                data1 += ":";
                data1 += pdata;

                // pkey is meant to be the value from Get_SQL_TORRINORKey or
                // Create_SQL_TORRINORKey; if encryption returns empty, the method returns empty.
                data2 = gAes.AES256_Encrypt(data1, pkey);
                if (data2.Length > 0)
                {
                    // The header is "Torrinor" (8 characters) plus the first ciphertext byte in
                    // hex written twice (4 characters), so 12 characters that the decrypt side
                    // skips without reading.
                    var data3 = "Torrinor";

                    Byte[] bytes = System.Text.Encoding.Default.GetBytes(data2);
                    string[] bytes2 = new string[bytes.Length];

                    var n = 0;

                    data3 += bytes[n * 2].ToString("X2");
                    data3 += bytes[n * 2].ToString("X2");

                    // Each byte becomes two uppercase hex digits, so the output length is 12 + 2 *
                    // byte count; for example, 44 bytes give 100 characters.
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        bytes2[i] = bytes[i].ToString("X2");
                        data3 += bytes2[i];
                    }
                    res = data3.Trim();
                }

            }
            catch (Exception ex)
            {
            }
            return res;
        }

        /***************************************************************
         *  Get_SQL_TORRINOR_AESDecryot
         */
        public string Get_SQL_TORRINOR_AESDecryot(string pdata, string pkey)
        {
            string res = "";    // "S" "L" "P"
            try
            {
                var data1 = "";
                var data2 = "";
                data1 = pdata;
                // Drops the 12-character header added by Get_SQL_TORRINOR_AESEncryot; input
                // shorter than 12 characters throws, and the catch returns empty.
                var data3 = data1.Remove(0, 12);
                byte[] bytes = new byte[data3.Length / 2];
                // Parses hex pairs back to bytes; an odd number of characters or a non-hex pair
                // throws, and the method returns empty.
                for (int i = 0; i < data3.Length; i += 2)
                {
                    bytes[i / 2] = Convert.ToByte(data3.Substring(i, 2), 16);
                }
                // Encoding.Default must match the encoder's, or the rebuilt ciphertext string will
                // differ from the one that was hex-encoded.
                data1 = Encoding.Default.GetString(bytes);      //  convert data -> AES256_Encrypt ->  amndata  -> byte -> ASC2 
                data2 = gAes.AES256_Decrypt(data1, pkey);
                if (data2.Length > 0)
                {
                    var data4 = data2.Split(':');
                    // Only the text before the first ':' must be 12 characters; later colons in
                    // the payload are kept because the result is cut from data2 and not taken from
                    // data4[1].
                    if ((data4.Length >= 2)&&(data4[0].Length == 12))
                    {
                        // The chain only checks that each tag part appears somewhere in the
                        // prefix, not where it appears; all four must be present for a non-empty
                        // result.
                        var data5 = "S";
                        if (data4[0].Contains(data5))
                        {
                            data5 = "L";
                            if (data4[0].Contains(data5))
                            {
                                data5 = "P";
                                if (data4[0].Contains(data5))
                                {
                                    data5 = "Admin";
                                    if (data4[0].Contains(data5))
                                    {
                                        // Skips the 12-character tag and its ':' separator, so for
                                        // "SLPAdmin0930:abc" the result is "abc".
                                        res = data2.Substring(13, data2.Length - 13);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
            return res;
        }

        /***************************************************************
         *  Get_Data_TORRINOR_AESEncryot
         */
        public string Get_Data_TORRINOR_AESEncryot(string pdata, string pkey)
        {
            string res = "";
            try
            {
                var data1 = "";
                var data2 = "";

                // Tag "PSLroot" plus minutes and seconds is 11 characters, followed by ',' and the
                // payload; Get_Data_TORRINOR_AESDecryot checks for this length.
                data1 += "P";
                data1 += "S";
                data1 += "L";
                data1 += "root";
                data1 += System.DateTime.Now.ToString("mmss");
                data1 += ",";
                data1 += pdata;

                // pkey is meant to come from Get_Data_TORRINORKey or Create_Data_TORRINORKey; an
                // empty ciphertext makes the method return empty.
                data2 = gAes.AES256_Encrypt(data1, pkey);
                if (data2.Length > 0)
                {
                    // Uses the same 12-character header and hex layout as the SQL encryptor, so
                    // both decryptors strip the header in the same way.
                    var data3 = "Torrinor";

                    Byte[] bytes = System.Text.Encoding.Default.GetBytes(data2);
                    string[] bytes2 = new string[bytes.Length];

                    var n = 0;

                    data3 += bytes[n * 2].ToString("X2");
                    data3 += bytes[n * 2].ToString("X2");

                    for (int i = 0; i < bytes.Length; i++)
                    {
                        bytes2[i] = bytes[i].ToString("X2");
                        data3 += bytes2[i];
                    }
                    res = data3.Trim();
                }
            }
            catch (Exception ex)
            {
            }
            return res;
        }

        /***************************************************************
         *  Get_Data_TORRINOR_AESDecryot
         */
        public string Get_Data_TORRINOR_AESDecryot(string pdata, string pkey)
        {
            string res = "";    // "P" "S" "L"
            try
            {
                var data1 = "";
                var data2 = "";
                data1 = pdata;
                // Header removal and hex parsing match Get_SQL_TORRINOR_AESDecryot, with the same
                // empty result on short or malformed input.
                var data3 = data1.Remove(0, 12);
                byte[] bytes = new byte[data3.Length / 2];
                for (int i = 0; i < data3.Length; i += 2)
                {
                    bytes[i / 2] = Convert.ToByte(data3.Substring(i, 2), 16);
                }
                data1 = Encoding.Default.GetString(bytes);      //  convert data -> AES256_Encrypt ->  amndata  -> byte -> ASC2 
                data2 = gAes.AES256_Decrypt(data1, pkey);
                if (data2.Length > 0)
                {
                    // The separator is ',' here, not ':', and the prefix must be 11 characters,
                    // matching "PSLroot" plus four time digits.
                    var data4 = data2.Split(',');
                    if ((data4.Length >= 2) && (data4[0].Length == 11))
                    {
                        var data5 = "S";
                        if (data4[0].Contains(data5))
                        {
                            data5 = "L";
                            if (data4[0].Contains(data5))
                            {
                                data5 = "P";
                                if (data4[0].Contains(data5))
                                {
                                    data5 = "root";
                                    if (data4[0].Contains(data5))
                                    {
                                        // Skips the 11-character tag and its ',' so everything
                                        // after the first comma, including later commas, is
                                        // returned.
                                        res = data2.Substring(12, data2.Length - 12);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return res;
        }
    }
}

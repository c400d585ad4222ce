/*
 * Encrypts strings with Triple DES under a key and IV built once in the constructor, and reverses
 * the result, either as a tagged hex string (DO_DES and GET_DES) or as raw bytes in a file
 * (DO_DES_ToFile and GET_DES_FromFile). Every public method passes gKey and gIV to EncryptText or
 * DecryptText, which wrap a CryptoStream around a MemoryStream. Text becomes bytes through
 * Encoding.Default on both sides, so a value round-trips only where that encoding is the same. The
 * public methods catch every exception and report failure through their return value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

/// <summary>
/// 2012/9/9 [V1.3.8.168] 密码字符串加密，用于存入文件
/// </summary>
public class DESEnCret
{
    #region 构造与属性
    /// <summary>
    /// Holds 24 bytes once the constructor has run, the length Triple DES takes for a three-part
    /// key; EncryptText and DecryptText receive it on every call.
    /// </summary>
    private byte[] gKey = null;
    /// <summary>
    /// Holds 8 bytes, one Triple DES block, which is the IV length the CBC chaining needs.
    /// </summary>
    private byte[] gIV = null;

    public DESEnCret()
    {
        try
        {
            int i = 0;
            byte[] keyPart1 = { 0x01, 0x02, 0x03 };
            byte[] keyPart2 = { 0x04, 0x05, 0x06, 0x07 };
            byte[] keyPart3 = { 0x08, 0x09, 0x0A };
            byte[] keyPart4 = { 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };
            byte[] keyPart5 = { 0x10, 0x11, 0x12, 0x13, 0x14 };
            byte[] keyPart6 = { 0x15, 0x16, 0x17, 0x18, 0x19 };
            byte[] keyPart7 = { 0x1A, 0x1B, 0x1C, 0x1D, 0x1E, 0x1F };
            byte[] keyPart8 = { 0x20, 0x21, 0x22, 0x23, 0x24 };
            byte[] keyPart9 = { 0x25, 0x26, 0x27, 0x28, 0x29, 0x2A };
            byte[] IV0 = { 0x31, 0x32, 0x33, 0x34 };
            byte[] IV1 = { 0x35, 0x36, 0x37, 0x38 };
            byte[] IV2 = { 0x39, 0x3A, 0x3B, 0x3C };
            byte[] IV3 = { 0x3D, 0x3E, 0x3F, 0x40 };

            // The parts are copied in the order written, and several start at an index an earlier
            // part already filled: keyPart4 starts at 7 and replaces keyPart3's bytes at 7 to 9.
            // Each position keeps the last byte written to it, and keyPart9 ends at 23, so all 24
            // positions get filled. Reordering or resizing any part changes the key.
            this.gKey = new byte[24];
            this.gIV = new byte[8];
            i = 0;
            for (int j = 0; j < keyPart1.Length; j++, i++)
            {
                gKey[i] = keyPart1[j];
            }
            i = 3;
            for (int j = 0; j < keyPart2.Length; j++, i++)
            {
                gKey[i] = keyPart2[j];
            }
            i = 7;
            for (int j = 0; j < keyPart3.Length; j++, i++)
            {
                gKey[i] = keyPart3[j];
            }

            i = 7;
            for (int j = 0; j < keyPart4.Length; j++, i++)
            {
                gKey[i] = keyPart4[j];
            }

            i = 12;
            for (int j = 0; j < keyPart5.Length; j++, i++)
            {
                gKey[i] = keyPart5[j];
            }
            i = 15;
            for (int j = 0; j < keyPart6.Length; j++, i++)
            {
                gKey[i] = keyPart6[j];
            }

            i = 12;
            for (int j = 0; j < keyPart7.Length; j++, i++)
            {
                gKey[i] = keyPart7[j];
            }
            i = 18;
            for (int j = 0; j < keyPart8.Length; j++, i++)
            {
                gKey[i] = keyPart8[j];
            }

            i = 18;
            for (int j = 0; j < keyPart9.Length; j++, i++)
            {
                gKey[i] = keyPart9[j];
            }


            // The IV follows the same overwrite rule: IV1 replaces IV0 at 0 to 3, and IV3 replaces
            // IV2 at 4 to 7, so all eight bytes are filled.
            i = 0;
            for (int j = 0; j < IV0.Length; j++, i++)
            {
                gIV[i] = IV0[j];
            }
            i = 0;
            for (int j = 0; j < IV1.Length; j++, i++)
            {
                gIV[i] = IV1[j];
            }
            i = 4;
            for (int j = 0; j < IV2.Length; j++, i++)
            {
                gIV[i] = IV2[j];
            }
            i = 4;
            for (int j = 0; j < IV3.Length; j++, i++)
            {
                gIV[i] = IV3[j];
            }
        }
        catch (Exception ex)
        {
        }
    }
    #endregion

    #region 加密与解密
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="text">待加密密文</param>
    /// <returns>加密完成后密文</returns>
    public string DO_DES(string text)
    {
        string retStr = text;
        try
        {
            // The provider defaults to CBC with PKCS7 padding, so the output is a whole number of
            // 8-byte blocks. For example, 5 bytes of text give 8 cipher bytes, which become 16 hex
            // digits, or 24 characters once the tag is added.
            byte[] encryptbyte = EncryptText(retStr, gKey, gIV);
            // This 8-character tag is what GET_DES checks to choose hex decoding over the raw
            // form.
            string result = "Torrinor";
            string[] tempstring = new string[encryptbyte.Length];
            for (int i = 0; i < encryptbyte.Length; i++)
            {
                // X2 writes two uppercase, zero-padded digits per byte: 0x0A becomes 0A. The hex
                // part is therefore exactly twice the cipher length, and GET_DES depends on that
                // when it halves it.
                tempstring[i] = encryptbyte[i].ToString("X2");
                result += tempstring[i];
            }
            retStr = result.Trim();
        }
        catch (Exception ex)
        {
        }
        return retStr;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="text">待解密密文</param>
    /// <returns>解密完成后密文</returns>
    public string GET_DES(string text)
    {
        string retStr = "";
        try
        {
            // A string shorter than the tag cannot carry it, so the method returns the empty
            // string. A null text throws on Length, the catch takes it, and the result is also
            // empty.
            if (text.Length < 8)
            {
                return retStr;
            }
            string tag = text.Substring(0, 8);
            if (!tag.Equals("Torrinor"))
            {
                // Untagged input is treated as the cipher bytes themselves, held as text, and is
                // turned back into bytes with Encoding.Default.
                byte[] by = System.Text.Encoding.Default.GetBytes(text);
                retStr = DecryptText(by, gKey, gIV);
                // DecryptText fills a buffer as long as the ciphertext. After the padding is
                // removed, the unused tail stays zero and decodes to '\0' characters, which this
                // line strips.
                retStr = retStr.TrimEnd(new char[] { '\0' });
            }
            else
            {
                string _hexStr = text.Remove(0, 8);
                byte[] by = new byte[_hexStr.Length / 2];
                // Digits are read in pairs. An odd count makes the last Substring run past the
                // end, and a non-hex pair fails in Convert.ToByte. Both are caught and leave the
                // empty string.
                for (int i = 0; i < _hexStr.Length; i += 2)
                {
                    by[i / 2] = Convert.ToByte(_hexStr.Substring(i, 2), 16);
                }
                retStr = DecryptText(by, gKey, gIV);
                retStr = retStr.TrimEnd(new char[] { '\0' });
            }
        }
        catch (Exception ex)
        {
        }
        return retStr;
    }
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="text">待加密密文</param>
    /// <param name="filepath">固定文件地址</param>
    /// <returns>加密完成后密文</returns>
    public bool DO_DES_ToFile(string text, string filepath)
    {
        bool retValue = false;
        string encryptbyte = text;
        try
        {
            byte[] encryptbyte_ = EncryptText(encryptbyte, gKey, gIV);
            encryptbyte = System.Text.Encoding.Default.GetString(encryptbyte_);

            // FileMode.Create replaces any existing content, so the file holds only the latest
            // ciphertext.
            FileStream fstr = new FileStream(filepath, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fstr);
            // Writes the raw cipher bytes with no tag and no hex; GET_DES_FromFile reads this
            // form.
            w.Write(encryptbyte_, 0, encryptbyte_.Length);
            w.Flush();
            w.Close();
            fstr.Close();
            // Becomes true only after the write and both closes have completed without an
            // exception.
            retValue = true;
        }
        catch (Exception ex)
        {
        }
        return retValue;
    }
    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="filepath">加密文件在固定文件系统地址</param>
    /// <returns>解密完成后密文</returns>
    public string GET_DES_FromFile(string filepath)
    {
        string decryptStr = "";
        try
        {
            // FileMode.Open throws when the file does not exist; the catch takes it and the method
            // returns the empty string.
            FileStream fstr = new FileStream(filepath, FileMode.Open);
            long filelength = fstr.Length;
            byte[] _by = new byte[filelength];
            fstr.Read(_by, 0, _by.Length);
            fstr.Close();
            decryptStr = DecryptText(_by, gKey, gIV);
        }
        catch (Exception ex)
        {
        }
        // Trim removes '\0' at both ends, not only the zero tail left by the padding, and it also
        // runs on the empty string after a failure.
        decryptStr = decryptStr.Trim(new char[] { '\0' });
        return decryptStr;
    }

    /********************************/
    //DES加密函数
    /********************************/
    private byte[] EncryptText(string str, byte[] Key, byte[] IV)
    {
        // Encoding.Default fixes the byte form of the text, so DecryptText must decode with the
        // same encoding to get the same characters back.
        byte[] b = System.Text.Encoding.Default.GetBytes(str);
        try
        {
            MemoryStream ms = new MemoryStream();
            // Passing Key and IV to CreateEncryptor means the random key a new provider generates
            // is never used.
            CryptoStream cs = new CryptoStream(ms, (new TripleDESCryptoServiceProvider()).CreateEncryptor(Key, IV), CryptoStreamMode.Write);
            try
            {
                cs.Write(b, 0, b.Length);
                // FlushFinalBlock pads and writes the last block; without it, ms would hold no
                // final block.
                cs.FlushFinalBlock();
                b = ms.ToArray();
            }
            catch (CryptographicException e)
            {

            }
            try
            {
                cs.Close();
                ms.Close();
            }
            catch(Exception e)
            {
                
            }
        }
        catch (Exception ex)
        {
        }
        return b;
    }

    /********************************/
    //DES解密函数
    /********************************/
    private string DecryptText(byte[] dataBytes, byte[] Key, byte[] IV)
    {
        string str = "";
        try
        {
            MemoryStream ms = new MemoryStream(dataBytes);
            CryptoStream cs = new CryptoStream(ms, (new TripleDESCryptoServiceProvider()).CreateDecryptor(Key, IV), CryptoStreamMode.Read);
            // The plaintext is never longer than the ciphertext, so a buffer of the cipher length
            // always fits it.
            byte[] b = new byte[dataBytes.Length];
            try
            {
                // A wrong key or damaged data usually shows up as a padding
                // CryptographicException, which leaves str empty.
                cs.Read(b, 0, b.Length);
                str = System.Text.Encoding.Default.GetString(b);
            }
            catch (CryptographicException e)
            {

            }
            try
            {
                cs.Close();
                ms.Close();
            }
            catch(Exception e)
            {
                
            }
        }
        catch (Exception ex)
        {
        }
        return str;
    }
    #endregion
}

/*
 * Encrypts strings with Triple DES under a fixed 24-byte key and 8-byte IV, which the constructor
 * builds once, and reverses the process. DO_DES turns the ciphertext into a hex string with the
 * prefix "Torrinor", and GET_DES parses that form back; GET_DES also accepts raw ciphertext text
 * without the prefix. DO_DES_ToFile and GET_DES_FromFile store and read raw ciphertext bytes in a
 * file instead. Every public method goes through EncryptText and DecryptText, which share gKey and
 * gIV and convert text with Encoding.Default in both directions. The public methods catch every
 * exception and return a fallback value rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CalriTro.DBOperation
{
    public class DESEnCret
    {
         /// <summary>
         /// Triple DES key of 24 bytes, filled in the constructor and used by every encrypt and
         /// decrypt call on this instance.
         /// </summary>
         private byte[] gKey;
         /// <summary>
         /// Initialization vector of 8 bytes, the Triple DES block size, set once in the
         /// constructor alongside gKey.
         /// </summary>
         private byte[] gIV;

        public DESEnCret()
        {
            try
            {
                // The key and IV are put together by copying each block into the target array from
                // a start offset. A block that starts at an offset already written overwrites the
                // earlier bytes, so the last block copied to a position decides its value.
                byte[] B1 = new byte[3] { 0x01, 0x02, 0x03 };
                byte[] B2 = new byte[4] { 0x04, 0x05, 0x06, 0x07 }; 
                byte[] B3 = new byte[3] { 0x08, 0x09, 0x0A };                 
                byte[] B4 = new byte[5] { 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };
                byte[] B5 = new byte[5] { 0x10, 0x11, 0x12, 0x13, 0x14 }; 
                byte[] B6 = new byte[5] { 0x15, 0x16, 0x17, 0x18, 0x19 };
                byte[] B7 = new byte[6] { 0x1A, 0x1B, 0x1C, 0x1D, 0x1E, 0x1F };
                byte[] B8 = new byte[5] { 0x20, 0x21, 0x22, 0x23, 0x24 }; 
                byte[] B9 = new byte[6] { 0x25, 0x26, 0x27, 0x28, 0x29, 0x2A };
                byte[] B10 = new byte[4] { 0x31, 0x32, 0x33, 0x34 }; 
                byte[] B11 = new byte[4] { 0x35, 0x36, 0x37, 0x38 }; 
                byte[] B12 = new byte[4] { 0x39, 0x3A, 0x3B, 0x3C }; 
                byte[] B13 = new byte[4] { 0x3D, 0x3E, 0x3F, 0x40 };
                // 24 bytes selects three-key Triple DES, and 8 bytes matches the cipher's block
                // size, which CreateEncryptor and CreateDecryptor require of the IV.
                gKey = new byte[24];
                gIV = new byte[8];

                int k = 0;
                k = 0;
                for (int i = 0; i < B1.Length; i++)
                {
                    gKey[k] = B1[i];
                    k = k + 1;                   
                }
                // k is set explicitly before each block, so a block's start offset does not depend
                // on where the previous loop stopped.
                k = 3;
                for (int i =0; i < B2.Length; i++)
                {
                    gKey[k] = B2[i];
                    k = k + 1;
                }                
                k = 7;
                for (int i = 0; i < B3.Length; i++)
                {
                    gKey[k] = B3[i];
                    k = k + 1;
                }
                // B4 also starts at 7, so it replaces all three bytes of B3 and runs on to index
                // 11.
                k = 7;
                for (int i = 0; i < B4.Length; i++)
                {
                    gKey[k] = B4[i];
                    k = k + 1;
                }
                k = 12;
                for (int i = 0; i < B5.Length; i++)
                {
                    gKey[k] = B5[i];
                    k = k + 1;
                }
                k = 15;
                for (int i = 0; i < B6.Length; i++)
                {
                    gKey[k] = B6[i];
                    k = k + 1;
                }
                // B7 starts at 12 and covers 12 through 17, so it replaces B5 and the first three
                // bytes of B6. Later, B8 and then B9 cover 18 onward.
                k = 12;
                for (int i = 0; i < B7.Length; i++)
                {
                    gKey[k] = B7[i];
                    k = k + 1;
                }
                k = 18;
                for (int i = 0; i < B8.Length; i++)
                {
                    gKey[k] = B8[i];
                    k = k + 1;
                }
                // B9 fills 18 through 23, the last index of gKey, so the final key layout is B1 at
                // 0-2, B2 at 3-6, B4 at 7-11, B7 at 12-17 and B9 at 18-23. A block that ran past
                // index 23 would throw, and the empty catch would then leave the key partly filled
                // without any error.
                k = 18;
                for (int i = 0; i < B9.Length; i++)
                {
                    gKey[k] = B9[i];
                    k = k + 1;
                }
                // The IV follows the same last-write rule: B11 overwrites B10 at 0-3, and B13
                // overwrites B12 at 4-7.
                k = 0;
                for (int i = 0; i < B10.Length; i++)
                {
                    gIV[k] = B10[i];
                    k = k + 1;
                }

                k = 0;
                for (int i = 0; i < B11.Length; i++)
                {
                    gIV[k] = B11[i];
                    k = k + 1;
                }

                k = 4;
                for (int i = 0; i < B12.Length; i++)
                {
                    gIV[k] = B12[i];
                    k = k + 1;
                }
                k = 4;
                for (int i = 0; i < B13.Length; i++)
                {
                    gIV[k] = B13[i];
                    k = k + 1;
                }
            }
            catch(Exception)
            {
            }
        }

        #region Encrypt DESFunction
        /// <summary>
        /// Encrypt string
        /// </summary>
        /// <param name="text">Words to encrypt</param>
        /// <returns></returns>
        public string DO_DES(string text)
        {           
            // A null input makes EncryptText throw before its try block. That exception is caught
            // here, so null is returned for null.
            string text2 = text;
            try
            {
                byte[] B = EncryptText(text2, gKey, gIV);
                string titls = "Torrinor";
                String[] sd = new String[B.Length];
                for (int i = 0; i < B.Length; i++)
                {
                    // X2 gives exactly two uppercase hex digits per byte, so bytes 0x0A, 0xFF
                    // append "0AFF". The output length is 8 plus twice the ciphertext length, and
                    // GET_DES depends on this fixed pairing.
                    sd[i] = B[i].ToString("X2");
                    titls = titls + sd[i];
                }
                text2 = titls.Trim();
            }
            catch(Exception)
            {
            }         
            return text2;
        }
        #endregion

        #region Decrypt DESFunction
        /// <summary>
        /// Decrypt string
        /// </summary>
        /// <param name="text">Words to decrypt</param>
        /// <returns></returns>
        public string GET_DES(string text)
        {
            string str = "";
            try
            {
                // Text shorter than the 8-character prefix returns "", which also keeps the
                // Substring below from throwing. A null text throws here, is caught, and also
                // gives "".
                if (text.Length < 8)
                {
                    return str;
                }
                if (!text.Substring(0, 8).Equals("Torrinor"))
                {
                    // Without the prefix, the characters themselves are taken as the ciphertext
                    // and mapped back to bytes with Encoding.Default.
                    byte[] B = Encoding.Default.GetBytes(text);
                    str = DecryptText(B, gKey, gIV);
                    // The decrypt buffer is sized to the ciphertext, so any bytes past the
                    // plaintext come back as '\0' characters and are removed here.
                    str = str.TrimEnd('\0');
                }
                else
                {
                    string text2 = text.Remove(0, 8);
                    // Each pair of hex digits becomes one byte. With an odd count such as 5
                    // digits, the array has 2 slots, the step at i = 4 asks for Substring(4, 2)
                    // and throws, and "" is returned. A non-hex character makes Convert.ToByte
                    // throw, with the same result.
                    byte[] byt = new byte[text2.Length / 2];
                    for (int i = 0; i < text2.Length; i += 2)
                    {
                        byt[i / 2] = Convert.ToByte(text2.Substring(i, 2), 16);
                    }
                    str = DecryptText(byt, gKey, gIV);
                    str = str.TrimEnd('\0');
                }
            }
            catch(Exception)
            {
            }           
            return str;
        }
        #endregion

        #region Encrypt DESfunctionByFile

        #region EncryptFile
        /// <summary>
        /// Write Encrypted String to file
        /// </summary>
        /// <param name="text">Words to encrypt</param>
        /// <param name="filepath">File path</param>
        /// <returns></returns>
        public bool DO_DES_ToFile(string text, string filepath)
        {
            // b becomes true only after the write and both closes have completed without an
            // exception.
            bool b = false;
            string text2 = text;
            try
            {
                byte[] B = EncryptText(text2, gKey, gIV);
                text2 = Encoding.Default.GetString(B);
                // FileMode.Create creates the file or truncates an existing one, so earlier
                // content is replaced.
                FileStream myFileStream = new FileStream(filepath, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(myFileStream);
                // The raw ciphertext is written with no prefix and no hex, so GET_DES_FromFile
                // reads this file format and GET_DES does not.
                writer.Write(B, 0, B.Length);
                writer.Flush();
                writer.Close();
                myFileStream.Close();
                b = true;
            }
            catch (Exception)
            {
            }       
            return b;
        }
        #endregion

        #region DecryptFile
        /// <summary>
        /// Get Decrypted String from file
        /// </summary>
        /// <param name="filepath">File path</param>
        /// <returns></returns>
        public string GET_DES_FromFile(string filepath)
        {
            string str = "";
            try
            {
                // FileMode.Open throws when the file is missing. The exception is caught, and ""
                // is returned.
                FileStream myFileStream = new FileStream(filepath, FileMode.Open);
                byte[] donew = new byte[myFileStream.Length];
                // The whole file is read into a buffer of the file's length with one Read call.
                myFileStream.Read(donew, 0, donew.Length);
                myFileStream.Close();
                str = DecryptText(donew, gKey, gIV);
            }
            catch (Exception)
            {
            }
            // Leading and trailing '\0' characters are removed. After a failure, str is still ""
            // and stays unchanged.
            str = str.Trim('\0');
            return str;
        }
        #endregion

        #endregion

        #region comm function
        private byte[] EncryptText(string str, byte[] Key, byte[] IV)
        {
            // Encoding.Default is used here and in DecryptText, so encrypting and decrypting must
            // run under the same default encoding to get the same text back.
            byte[] byteArray = Encoding.Default.GetBytes(str);

            try
            {
                MemoryStream r = new MemoryStream();
                // TripleDESCryptoServiceProvider defaults to CBC mode with PKCS7 padding, so the
                // output is the input length rounded up to the next multiple of 8: 10 bytes become
                // 16, and 16 bytes become 24.
                CryptoStream w = new CryptoStream(r, new TripleDESCryptoServiceProvider().CreateEncryptor(Key, IV), CryptoStreamMode.Write);
                try
                {
                    w.Write(byteArray, 0, byteArray.Length);
                    // FlushFinalBlock writes the padded last block, so it must run before ToArray,
                    // or the final block would be missing.
                    w.FlushFinalBlock();
                    byteArray = r.ToArray();
                }
                catch (CryptographicException)
                {
                }
                try
                {
                    w.Close();
                    r.Close();
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            return byteArray;
        }

        private string DecryptText(byte[] dataBytes, byte[] Key, byte[] IV)
        {
            string result = "";

            try
            {
                MemoryStream stream = new MemoryStream(dataBytes);
                CryptoStream stream2 = new CryptoStream(stream, new TripleDESCryptoServiceProvider().CreateDecryptor(Key, IV), CryptoStreamMode.Read);
                // Padding makes the plaintext shorter than the ciphertext, so a buffer of the
                // ciphertext length always fits it. Its unused tail stays zero, which produces the
                // '\0' characters the callers trim.
                byte[] buffer = new byte[dataBytes.Length];

                try
                {
                    // The whole buffer, zero tail included, is decoded after a single Read call.
                    stream2.Read(buffer, 0, buffer.Length);
                    result = Encoding.Default.GetString(buffer);
                }
                catch (CryptographicException)
                {
                }
                try
                {
                    stream2.Close();
                    stream.Close();
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            // "" is returned when decryption or stream setup fails.
            return result;
        }
        #endregion
    }
}

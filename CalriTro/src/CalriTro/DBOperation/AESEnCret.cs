/*
 * Encrypts a string to Base64 ciphertext and decrypts it back, using Rijndael in ECB mode with
 * PKCS7 padding. The UTF-8 bytes of the given key are used directly as the cipher key. Both
 * methods swallow every exception and return an empty string instead, so callers cannot tell a
 * failure from empty output.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CalriTro.DBOperation
{
    public class AESEnCret
    {
        #region Encrypt AESFunction
        public string AES256_Encrypt(string encryptStr, string key)
        {
            string strEncrypt = "";
            try
            {
                byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
                byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(encryptStr);

                RijndaelManaged rDel = new RijndaelManaged();
                // The key is not hashed, so its UTF-8 length must be a valid Rijndael key size.
                // For example, a 32-character ASCII key gives a 256-bit key, while a 10-character
                // key throws here and yields an empty result.
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = rDel.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                strEncrypt = Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception)
            {
            }
            return strEncrypt;
        }
        #endregion

        #region Decrypt AESFunction
        public string AES256_Decrypt(string decryptStr, string key)
        {
            string strDecrypt = "";
            try
            {
                byte[] keyArray = Encoding.UTF8.GetBytes(key);
                // Input that is not valid Base64 throws at this point and ends in an empty string.
                byte[] toDecryptArray = Convert.FromBase64String(decryptStr);

                RijndaelManaged rDel = new RijndaelManaged();
                rDel.Key = keyArray;
                rDel.Mode = CipherMode.ECB;
                rDel.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = rDel.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

                strDecrypt = Encoding.UTF8.GetString(resultArray);

            }
            catch (Exception)
            {
            }

            return strDecrypt;
        }
        #endregion
    }
}

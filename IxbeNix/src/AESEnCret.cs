/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, turning UTF-8 text into
 * Base64 ciphertext and back, with the key taken as the UTF-8 bytes of a string. Any failure in
 * either direction yields an empty string rather than an exception.
 */
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 2019/1/28 [3.3.7.168] 密码修改加密方式为AES增强密文安全性
/// </summary>
public class AESEnCret
{
    #region 加密与解密
    /// <summary>
    /// 加密-AES256加密(256位密钥，32个长度)
    /// </summary>
    /// <param name="encryptStr">待加密密文</param>
    /// <param name="key">密钥</param>
    /// <returns>加密后密文</returns>
    public string AES256_Encrypt(string encryptStr, string key)
    {
        string encryptResult = "";

        try
        {
            // The key must come to 16, 24 or 32 UTF-8 bytes; any other length makes the Key
            // assignment throw, so the method returns an empty string.
            byte[] Key = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(encryptStr);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = Key;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // PKCS7 pads up to the next 16-byte block, so 5 input bytes give 16 output bytes and
            // 24 Base64 characters, while 16 input bytes give 32 output bytes.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            encryptResult = Convert.ToBase64String(resultArray, 0, resultArray.Length);

        }
        catch (Exception ex)
        {
        }

        return encryptResult;
    }

    /// <summary>
    /// 解密-AES256解密(256位密钥，32个长度)
    /// </summary>
    /// <param name="decryptStr">待解密密文</param>
    /// <param name="key">密钥</param>
    /// <returns>解密后密文</returns>
    public string AES256_Decrypt(string decryptStr, string key)
    {
        string decryptResult = "";
        try
        {
            byte[] Key = Encoding.UTF8.GetBytes(key);
            byte[] toDecryptArray = Convert.FromBase64String(decryptStr);


            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = Key;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            decryptResult = Encoding.UTF8.GetString(resultArray);

        }
        catch (Exception ex)
        {
        }
        return decryptResult;
    }
    #endregion
}

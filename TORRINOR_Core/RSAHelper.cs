/*
 * Encodes text as UTF-8, RSA-encrypts it block by block with PKCS#1 v1.5 padding, and returns the
 * joined cipher blocks as Base64.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace TORRINOR_Core
{
    /// <summary>RSA encryption of a request's content, in blocks that fit the key, as Base64 text.</summary>
    public class RSAHelper
    {
        private readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048);

        public string Encrypt(string content)
        {
            byte[] data = Encoding.UTF8.GetBytes(content);
            // 2048 / 8 - 11 = 245 bytes, the v1.5 padding limit; each block encrypts to 256 bytes,
            // so 500 input bytes give three blocks.
            int block = rsa.KeySize / 8 - 11;
            List<byte> result = new List<byte>();
            for (int offset = 0; offset < data.Length; offset += block)
            {
                byte[] part = new byte[Math.Min(block, data.Length - offset)];
                Array.Copy(data, offset, part, 0, part.Length);
                result.AddRange(rsa.Encrypt(part, false));
            }
            return Convert.ToBase64String(result.ToArray());
        }
    }
}

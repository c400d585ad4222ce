using System.Security.Cryptography;
using System.Text;

namespace TORRINOR_Core
{
    /// <summary>MD5 digests as lower-case hex text.</summary>
    public class MD5Count
    {
        /// <summary>The MD5 of the string's characters taken as single bytes.</summary>
        public string MDString(string message)
        {
            byte[] bytes = new byte[message.Length];
            for (int i = 0; i < message.Length; i++)
            {
                bytes[i] = (byte)message[i];
            }
            StringBuilder result = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte value in md5.ComputeHash(bytes))
                {
                    result.Append(value.ToString("x2"));
                }
            }
            return result.ToString();
        }
    }
}

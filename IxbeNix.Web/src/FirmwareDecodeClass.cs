/*
 * Unpacks a combined firmware file into separate image files and checks them with MD5-based
 * digests. DecodeFirmware reads the source file and parses a comma-separated header between "[["
 * and "]]" into name and length fields. It writes each payload slice to ldest_path as "<name>.bin"
 * and records names and lengths in the public arrays and in Sum. For local and network targets it
 * recomputes a keyed digest of each S3C or NXP image through TORRINOR_MD5_Count, which chains the
 * static MD5 routines below, and deletes every written file if a digest does not match. The MD5
 * routines keep their state in static registers, so MD5Array must run init, padding and block
 * transform in that order for each message.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class FirmwareDecodeClass//使用的类
{
    /// <summary>
    /// FirmwareType, FirmwareName and FirmwareLen are parallel arrays filled only by
    /// DecodeFirmware: slot i describes the i-th image, every slot is reset to "" at the start of a
    /// successful parse, and only the first Sum slots carry values afterwards. FirmwareLen keeps
    /// the raw header text, not a number.
    /// </summary>
    public string[] FirmwareType = new string[12];
    public string[] FirmwareName = new string[12];
    public string[] FirmwareLen = new string[12];

    #region 定义常量
    /// <summary> 
    /// 定义常量 
    /// S11-44 用于定义变换函数F、G、H、I的左移位数 
    /// 
    /// </summary> 
    private const int S11 = 7;
    private const int S12 = 12;
    private const int S13 = 17;
    private const int S14 = 22;
    private const int S21 = 5;
    private const int S22 = 9;
    private const int S23 = 14;
    private const int S24 = 20;
    private const int S31 = 4;
    private const int S32 = 11;
    private const int S33 = 16;
    private const int S34 = 23;
    private const int S41 = 6;
    private const int S42 = 10;
    private const int S43 = 15;
    private const int S44 = 21;
    #endregion

    /// <summary>
    /// Set by DecodeFirmware to 1 for a file without a usable header, otherwise to the number of
    /// payload slices cut out of the header.
    /// </summary>
    public int Sum = 0;//固件个数

    /// <summary> 
    /// F、G、H、I 为四个基本的位运算函数 
    /// </summary> 
    private static uint F(uint x, uint y, uint z)
    {
        // Bitwise choose: each result bit comes from y where x has a 1 and from z where x has a 0.
        return (x & y) | ((~x) & z);
    }
    private static uint G(uint x, uint y, uint z)
    {
        // Bitwise choose keyed on z: bits of x where z is 1, bits of y where z is 0.
        return (x & z) | (y & (~z));
    }
    private static uint H(uint x, uint y, uint z)
    {
        // Bitwise parity of the three words.
        return x ^ y ^ z;
    }

    private static uint I(uint x, uint y, uint z)
    {
        // Each result bit is y XOR (x OR NOT z).
        return y ^ (x | (~z));
    }
    /// <summary> 
    /// FF GG HH II 分别调用F,G,H,I 所得到的结果进行位运算 
    /// (FF/GG/HH/II)是一个变形的转换算法 
    /// </summary> 
    private static void FF(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
    {
        // uint addition wraps modulo 2^32 in the default unchecked context, which the digest
        // relies on; the shift counts passed in are all between 4 and 23, so 32 - s never becomes
        // 0 or 32.
        a = a + F(b, c, d) + mj + ti;
        // Rotate left by s bits, then add b; GG, HH and II repeat the same three steps with their
        // own round function.
        a = a << s | (a >> (32 - s));
        a = a + b;
    }
    private static void GG(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
    {
        a = a + G(b, c, d) + mj + ti;
        a = a << s | (a >> (32 - s));
        a = a + b;
    }
    private static void HH(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
    {
        a = a + H(b, c, d) + mj + ti;
        a = a << s | (a >> (32 - s));
        a = a + b;
    }
    private static void II(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
    {
        a = a + I(b, c, d) + mj + ti;
        a = a << s | (a >> (32 - s));
        a = a + b;
    }

    /// <summary>
    /// 定义了四个32位的链接变量
    /// 相当于128位的缓冲区
    /// A称为寄存器A
    /// B称为寄存器B
    /// C称为寄存器C
    /// D称为寄存器D
    /// </summary>
    private static uint A, B, C, D;

    /// <summary>
    /// 初始化寄存器函数
    /// 用于计算之前显示的四个32位的链接变量
    /// 相当于初始化寄存器A，B，C，D
    /// </summary>
    private static void MD5_Init()
    {
        // These are the MD5 starting values. A, B, C and D are static and MD5_Trasform adds each
        // block's result onto them, so they must be reset here before every message; MD5Array does
        // this first.
        A = 0x67452301;
        B = 0xefcdab89;
        C = 0x98badcfe;
        D = 0x10325476;
    }
    /// <summary> 
    /// 调用MD5_Append 函数 对任意输入字节数组进行填充 
    /// 前半部分通过控制最后一个分包（512bits）中的位数来达到校正的功能 
    /// 即原始数据本身的字节数模64不等于56 
    /// 后半部分追加原始数据的位长度
    /// </summary> 
    private static uint[] MD5_Append(byte[] input)
    {
        // ones is 1 on every path, so the 0x80 byte is always appended; only the zero count and
        // the final size depend on the remainder.
        int zeros = 0, ones = 1;
        int size = (input.Length + zeros + ones);//定义分包大小
        /* pad to 64*k+56 bits */
        //求余
        int remainder = input.Length % 64;
        // Worked example: a 3-byte input has remainder 3, so zeros = 52 and size = 64, and 3 + 1 +
        // 52 + 8 = 64. A 60-byte input takes the last branch: zeros = 59 and size = 128, and 60 +
        // 1 + 59 + 8 = 128.
        if (remainder < 56)
        {//原始数据字节数对64取模小于56的场合
            zeros   = 55 - remainder;
            size    = input.Length - remainder + 64;
        }
        else if (remainder == 56)
        {//原始数据字节数对64取模等于56的场合
            // With remainder 56 the 0x80 byte starts the pad and 63 zeros carry the data to 56 mod
            // 64 in the next block: 56 + 1 + 63 + 8 = 128 bytes past the block start, which is
            // input.Length + 72.
            zeros   = 63;
            ones    = 1;
            size    = input.Length + 72;
        }
        else
        {//原始数据字节数对64取模大于56的场合
            zeros   = 63 - remainder + 56;
            size    = input.Length + 64 - remainder + 64;
        }
        // Working copy: the input array itself is never changed.
        ArrayList byteList = new ArrayList(input);

        /*
        0x80 = 1000 0000
        0xc0 = 1100 0000
        0xe0 = 1110 0000
        0xf0 = 1111 0000
        0xf8 = 1111 1000
        0xfc = 1111 1100
        0xfe = 1111 1110
        0xff = 1111 1111
        */
        if(ones == 1) 
            byteList.Add((byte)0x80); /* 10000000 */
        for(int i = 0; i < zeros; i++)
            byteList.Add((byte)0x00);

        // The bit length is computed in ulong and appended low byte first as the last 8 bytes, so
        // every padded message ends on a 64-byte boundary.
        ulong bitLength = (ulong)input.Length * 8;

        /* Append length (before padding) */
        byte l1 = (byte)(bitLength         & 0xff);
        byte l2 = (byte)(bitLength >> 8  & 0xff);
        byte l3 = (byte)(bitLength >> 16 & 0xff);
        byte l4 = (byte)(bitLength >> 24 & 0xff);
        byte l5 = (byte)(bitLength >> 32 & 0xff);
        byte l6 = (byte)(bitLength >> 40 & 0xff);
        byte l7 = (byte)(bitLength >> 48 & 0xff);
        byte l8 = (byte)(bitLength >> 56);
        byteList.Add(l1);
        byteList.Add(l2);
        byteList.Add(l3);
        byteList.Add(l4);
        byteList.Add(l5);
        byteList.Add(l6);
        byteList.Add(l7);
        byteList.Add(l8);

        /* make data to byte[]; */
        byte[] message  = (byte[])byteList.ToArray(typeof(byte));
        // size is always a multiple of 64, so X holds a whole number of 16-word blocks, which is
        // what MD5_Trasform steps through.
        uint[] X        = new uint[size / 4];

        for (long i=0, j=0; i < size; i += 4, j++)
        {
            // Packs four bytes into one word with the first byte lowest (little-endian).
            X[j] = message[i] | (uint)message[i + 1] << 8 | (uint)message[i + 2] << 16 | (uint)message[i + 3] << 24;
        }

        return X;
    }
    /// <summary> 
    /// MD5变形 
    /// 先定义四个32的链接变量 
    /// </summary> 
    private static uint[] MD5_Trasform(uint[] x)
    {
        // One pass per 16-word block. The working copies a to d start from the registers, and the
        // block's result is added back at the end so that blocks chain.
        for (int i = 0; i < x.Length; i += 16)
        {
            /* Initialize hash value for this chunk */
            //将链接变量的值赋值给a,b,c,d
            uint a = A;
            uint b = B;
            uint c = C;
            uint d = D;
            //调用转换变换函数
            // Round 1 
            FF(ref a, b, c, d, x[i + 0], S11, 0xd76aa478);
            // Each step updates one variable, and the argument order rotates (a,b,c,d → d,a,b,c →
            // c,d,a,b → b,c,d,a), so every variable is updated four times per round.
            FF(ref d, a, b, c, x[i + 1], S12, 0xe8c7b756);
            FF(ref c, d, a, b, x[i + 2], S13, 0x242070db);
            FF(ref b, c, d, a, x[i + 3], S14, 0xc1bdceee);
            FF(ref a, b, c, d, x[i + 4], S11, 0xf57c0faf);
            FF(ref d, a, b, c, x[i + 5], S12, 0x4787c62a);
            FF(ref c, d, a, b, x[i + 6], S13, 0xa8304613);
            FF(ref b, c, d, a, x[i + 7], S14, 0xfd469501);
            FF(ref a, b, c, d, x[i + 8], S11, 0x698098d8);
            FF(ref d, a, b, c, x[i + 9], S12, 0x8b44f7af);
            FF(ref c, d, a, b, x[i + 10], S13, 0xffff5bb1);
            FF(ref b, c, d, a, x[i + 11], S14, 0x895cd7be);
            FF(ref a, b, c, d, x[i + 12], S11, 0x6b901122);
            FF(ref d, a, b, c, x[i + 13], S12, 0xfd987193);
            FF(ref c, d, a, b, x[i + 14], S13, 0xa679438e);
            FF(ref b, c, d, a, x[i + 15], S14, 0x49b40821); //16 

            // Round 2 
            GG(ref a, b, c, d, x[i + 1], S21, 0xf61e2562); // 17
            GG(ref d, a, b, c, x[i + 6], S22, 0xc040b340);
            GG(ref c, d, a, b, x[i + 11], S23, 0x265e5a51);
            GG(ref b, c, d, a, x[i + 0], S24, 0xe9b6c7aa);
            GG(ref a, b, c, d, x[i + 5], S21, 0xd62f105d);
            GG(ref d, a, b, c, x[i + 10], S22, 0x02441453);
            GG(ref c, d, a, b, x[i + 15], S23, 0xd8a1e681);
            GG(ref b, c, d, a, x[i + 4], S24, 0xe7d3fbc8);
            GG(ref a, b, c, d, x[i + 9], S21, 0x21e1cde6);
            GG(ref d, a, b, c, x[i + 14], S22, 0xc33707d6);
            GG(ref c, d, a, b, x[i + 3], S23, 0xf4d50d87);
            GG(ref b, c, d, a, x[i + 8], S24, 0x455a14ed);
            GG(ref a, b, c, d, x[i + 13], S21, 0xa9e3e905);
            GG(ref d, a, b, c, x[i + 2], S22, 0xfcefa3f8);
            GG(ref c, d, a, b, x[i + 7], S23, 0x676f02d9);
            GG(ref b, c, d, a, x[i + 12], S24, 0x8d2a4c8a); //32 

            // Round 3 
            HH(ref a, b, c, d, x[i + 5], S31, 0xfffa3942); // 33
            HH(ref d, a, b, c, x[i + 8], S32, 0x8771f681);
            HH(ref c, d, a, b, x[i + 11], S33, 0x6d9d6122);
            HH(ref b, c, d, a, x[i + 14], S34, 0xfde5380c);
            HH(ref a, b, c, d, x[i + 1], S31, 0xa4beea44);
            HH(ref d, a, b, c, x[i + 4], S32, 0x4bdecfa9);
            HH(ref c, d, a, b, x[i + 7], S33, 0xf6bb4b60);
            HH(ref b, c, d, a, x[i + 10], S34, 0xbebfbc70);
            HH(ref a, b, c, d, x[i + 13], S31, 0x289b7ec6);
            HH(ref d, a, b, c, x[i + 0], S32, 0xeaa127fa);
            HH(ref c, d, a, b, x[i + 3], S33, 0xd4ef3085);
            HH(ref b, c, d, a, x[i + 6], S34, 0x04881d05);
            HH(ref a, b, c, d, x[i + 9], S31, 0xd9d4d039);
            HH(ref d, a, b, c, x[i + 12], S32, 0xe6db99e5);
            HH(ref c, d, a, b, x[i + 15], S33, 0x1fa27cf8);
            HH(ref b, c, d, a, x[i + 2], S34, 0xc4ac5665); //48 

            // Round 4 
            II(ref a, b, c, d, x[i + 0], S41, 0xf4292244); // 49
            II(ref d, a, b, c, x[i + 7], S42, 0x432aff97);
            II(ref c, d, a, b, x[i + 14], S43, 0xab9423a7);
            II(ref b, c, d, a, x[i + 5], S44, 0xfc93a039);
            II(ref a, b, c, d, x[i + 12], S41, 0x655b59c3);
            II(ref d, a, b, c, x[i + 3], S42, 0x8f0ccc92);
            II(ref c, d, a, b, x[i + 10], S43, 0xffeff47d);
            II(ref b, c, d, a, x[i + 1], S44, 0x85845dd1);
            II(ref a, b, c, d, x[i + 8], S41, 0x6fa87e4f);
            II(ref d, a, b, c, x[i + 15], S42, 0xfe2ce6e0);
            II(ref c, d, a, b, x[i + 6], S43, 0xa3014314);
            II(ref b, c, d, a, x[i + 13], S44, 0x4e0811a1);
            II(ref a, b, c, d, x[i + 4], S41, 0xf7537e82);
            II(ref d, a, b, c, x[i + 11], S42, 0xbd3af235);
            II(ref c, d, a, b, x[i + 2], S43, 0x2ad7d2bb);
            II(ref b, c, d, a, x[i + 9], S44, 0xeb86d391); //64 

            // Chaining step: the block result is added onto the static registers, and the next
            // block starts from these sums.
            A += a;
            B += b;
            C += c;
            D += d;

        }
        // Returns the registers after the last block, which form the 128-bit digest.
        return (new uint[4] { A, B, C, D });
    }
    /// <summary> 
    /// MD5字符串转MD5数组 
    /// </summary> 
    public static byte[] MD5Array(byte[] input)
    {
        // The order is required: Init resets the shared registers, Append pads to whole blocks,
        // and Trasform consumes them.
        MD5_Init();
        uint[] x = MD5_Append(input);
        uint[] abcd = MD5_Trasform(x);
        // Each of the four words is written low byte first, which gives the 16-byte digest in
        // standard MD5 byte order.
        byte[] result = new byte[abcd.Length * 4];
        for (int i = 0, k = 0; i < abcd.Length; i++, k += 4)
        {
            result[k] = (byte)((abcd[i]) & 0xff);
            result[k + 1] = (byte)((abcd[i] >> 8) & 0xff);
            result[k + 2] = (byte)((abcd[i] >> 16) & 0xff);
            result[k + 3] = (byte)((abcd[i] >> 24) & 0xff);
        }
        return result;
    }
    /// <summary> 
    /// 字节（byte）转16进制 
    /// </summary> 
    public static string ArrayToHexString(byte[] array, bool uppercase)
    {
        // Builds lowercase hex by default (for example 0xAB becomes "ab"), or uppercase when
        // asked, with two characters per byte.
        string result = "";
        string format = "x2";
        if (uppercase)
        {
            format = "X2";
        }
        foreach (byte value in array)
        {
            result = result + value.ToString(format);
        }
        return result;
    }
    /// <summary> 
    /// MD5摘要处理 
    /// </summary> 
    public static string MDString(string message)
    {
        // Each char is cut to its low 8 bits, so characters above U+00FF lose their high byte, and
        // the digest matches a byte hash only for Latin-1 text.
        char[] chars = message.ToCharArray();
        byte[] bytes = new byte[chars.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            bytes[i] = (byte)chars[i];
        }
        //计算text的MD5
        byte[] result = MD5Array(bytes);
        return ArrayToHexString(result, false);
    }
    public static string MDBytes(byte[] message)
    {
        // Same lowercase two-digit hex as ArrayToHexString(result, false).
        StringBuilder ret = new StringBuilder();
        byte[] result = MD5Array(message);
        for (int i = 0; i < result.Length; i++)
            ret.Append(result[i].ToString("x2"));
        return ret.ToString();
    }
    public static string MDFile(string fileName)
    {
        // Reads the whole file into memory and closes it after hashing. An open failure propagates
        // to the caller; TORRINOR_MD5_Count catches it and returns "".
        FileStream streamObj = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read);

        byte[] message = new byte[streamObj.Length];
        streamObj.Read(message, 0, (int)streamObj.Length);
        byte[] result = MD5Array(message);
        streamObj.Close();

        StringBuilder ret = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
            ret.Append(result[i].ToString("x2"));
        return ret.ToString();
    }
    private byte[] HashData(Stream stream, string algName)
    {
        // Accepts only "sha1" or "md5", compared without regard to case; null raises
        // ArgumentNullException and any other name raises Exception.
        if (algName == null)
        {
            throw new ArgumentNullException("algName 不能为 null");
        }

        HashAlgorithm algorithm;
        if (string.Compare(algName, "sha1", true) == 0)
        {

            algorithm = SHA1.Create();
        }
        else
        {
            if (string.Compare(algName, "md5", true) != 0)
            {
                throw new Exception("algName 只能使用 sha1 或 md5");
            }
            algorithm = MD5.Create();
        }
        // Hashes from the stream's current position to its end; the caller still owns and closes
        // the stream.
        return algorithm.ComputeHash(stream);
    }
    private string HashFile(string fileName)
    {
        // The algorithm is fixed to SHA-1; a missing file gives string.Empty instead of an
        // exception.
        string algName = "sha1";
        if (!File.Exists(fileName))
            return string.Empty;

        FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

        byte[] hashBytes = HashData(stream, algName);
        stream.Close();

        StringBuilder ret = new StringBuilder();
        for (int i = 0; i < hashBytes.Length; i++)
            ret.Append(hashBytes[i].ToString("x2"));
        return ret.ToString();
    }
    /// <summary>
    /// 通过专有算法，进行MD5校验数字计算
    /// </summary>
    /// <param name="pfilepath">传入的文件必须存在</param>
    /// <returns>为类型的string，内容为校验值，返回为“”时，表示失败（通常情况为文件不存在）</returns>
    private string MD5_Count(string pfilepath)
    {
        // Two-stage digest: the library MD5 of the file as 32 lowercase hex chars, interleaved
        // with key bytes and hashed again. Any exception leaves return_retval as "".
        int i_count = 0;
        int i1 = 0;
        int i2 = 0;
        byte[] torrinor = null;
        string source = "";
        string return_retval = "";

        try
        {
            using (FileStream fscrr = new FileStream(pfilepath, FileMode.Open))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                torrinor = md5.ComputeHash(fscrr);
                fscrr.Close();

                StringBuilder ret_s = new StringBuilder();
                for (i_count = 0; i_count < torrinor.Length; i_count++)
                {
                    ret_s.Append(torrinor[i_count].ToString("x2"));
                }
                source = ret_s.ToString();
            }
            
            // Builds 48 bytes in 16 triples: one byte of the key string followed by two hex chars
            // of the file digest. For example, the first triple is key byte 0 and digest chars 0
            // and 1, and 16 × 2 uses all 32 hex chars exactly.
            string lspkeytemp = "KEY_PLACEHOLDER_";
            byte[] lspkeybyte = System.Text.Encoding.Default.GetBytes(lspkeytemp);
            byte[] lspsourcebyte = System.Text.Encoding.Default.GetBytes(source);
            byte[] lsptargetstr = new byte[48];
            i_count = 0;
            i1 = 0;
            i2 = 0;
            for (; i_count < 16; i_count++)
            {
                lsptargetstr[i1++] = lspkeybyte[i_count];
                lsptargetstr[i1++] = lspsourcebyte[i2++];
                lsptargetstr[i1++] = lspsourcebyte[i2++];
            }
            // The second MD5 runs over the 48 interleaved bytes, and its lowercase hex becomes the
            // result.
            MD5 snaltargetMD5 = new MD5CryptoServiceProvider();
            torrinor = snaltargetMD5.ComputeHash(lsptargetstr);
            StringBuilder ret_t = new StringBuilder();
            for (i_count = 0; i_count < torrinor.Length; i_count++)
            {
                ret_t.Append(torrinor[i_count].ToString("x2"));
            }
            source = ret_t.ToString();
            return_retval = source;
        }
        catch (Exception)
        {
        }

        // An empty string signals failure, such as a missing file or an exception while
        // interleaving.
        return return_retval;
    }
    /// <summary>
    /// 通过专有算法，进行MD5校验数字计算
    /// </summary>
    /// <param name="pfilepath">传入的文件必须存在</param>
    /// <returns>为类型的string，内容为校验值，返回为“”时，表示失败（通常情况为文件不存在）</returns>
    private string TORRINOR_MD5_Count(string pfilepath)
    {
        int i_count = 0;
        int i1 = 0;
        int i2 = 0;
        string source = "";
        string return_retval = "";

        try
        {
            // Same interleave-and-rehash scheme as MD5_Count, but both digests come from this
            // class's own MD5Array through MDFile and MDBytes. DecodeFirmware compares this value
            // with the digest carried in the header.
            source= MDFile(pfilepath);

            string lspkeytemp = "KEY_PLACEHOLDER_";
            byte[] lspkeybyte = System.Text.Encoding.Default.GetBytes(lspkeytemp);
            byte[] lspsourcebyte = System.Text.Encoding.Default.GetBytes(source);
            byte[] lsptargetstr = new byte[48];
            i_count = 0;
            i1 = 0;
            i2 = 0;
            for (; i_count < 16; i_count++)
            {
                lsptargetstr[i1++] = lspkeybyte[i_count];
                lsptargetstr[i1++] = lspsourcebyte[i2++];
                lsptargetstr[i1++] = lspsourcebyte[i2++];
            }
            source=MDBytes(lsptargetstr);
            return_retval = source;
        }
        catch (Exception)
        {
        }

        return return_retval;
    }
    /// <summary>
    /// 从打包bin中分离解压出固件
    /// </summary>
    /// <param name="lsource_path_and_name"></param>
    /// <param name="ldest_path"></param>
    /// <param name="ldest_type">0为本地，1为网络,2为接口板</param>
    /// <returns></returns>
    public bool DecodeFirmware(string lsource_path_and_name, string ldest_path, int ldest_type)
    {
        // Any exception, including an empty or one-byte file hitting the "[[" check, lands in the
        // outer catch and returns false. True means the images were written and, for targets 0 and
        // 1, verified.
        try
        {

            int lstart = 0;
            int lend = 0;
            // Indexed by header field number; only odd-numbered (length) fields get a start and
            // end offset in btemp.
            int[] lstarts = new int[12];
            int[] lends = new int[12];
            int[] llens = new int[12];
            int lsum = 0;
            int lstartcnt = 0;

            int lstrs = 0;
            // One row per header field, up to 50 bytes each; a longer field aborts the parse with
            // false.
            byte[,] lbytes = new byte[12, 50];//只传输最大50个字节

            int fileLen = 0;
            int filepacketlen = 0;

            byte[] btemp = new byte[4096];

            FileStream fs1 = null;
            for (int m = 0; m < 12; m++)
            {
                lstarts[m] = 0;
                lends[m] = 0;
                llens[m] = 0;
                for (int i = 0; i < 50; i++)
                    lbytes[m, i] = 0;

            }
            // A missing source file returns false before anything is written.
            if (File.Exists(lsource_path_and_name))
                fs1 = File.OpenRead(lsource_path_and_name);
            if (fs1 == null)
                return false;

            fileLen = (int)fs1.Length;
            btemp = new byte[fileLen];
            fs1.Read(btemp, 0, fileLen);//读取到btemp中
            fs1.Close();
            // The closing "]]" is searched for only within the first 4096 bytes.
            if (fileLen > 4096)//用于查找 ]] 标记
                filepacketlen = 4096;
            else
                filepacketlen = fileLen;

            // The header must start with "[[" (byte 91 twice); otherwise lstart stays 0 and the
            // file is treated as an old single image.
            if ((btemp[0] == 91) && (btemp[1] == 91))
            {//[[
                for (lstart = 0; lstart < filepacketlen; lstart++)
                {
                    if ((btemp[lstart] == 93) && (btemp[lstart + 1] == 93))
                        break;//寻找 ]] 
                }
            }
            // lstart == 0 means there is no header, and lstart == filepacketlen means no "]]" was
            // found; both skip parsing and leave lsum at 0.
            if ((lstart != 0) && (lstart != filepacketlen))
            {
                //处理并正确分类

                for (int i = 2; i < lstart; i++)
                {
                    // Bytes 44 (",") split the header into fields. Field text is stored raw, and
                    // the first field starts right after "[[".
                    if ((btemp[i] != 44))//,
                    {
                        if (lstrs < 50)
                            lbytes[lstartcnt, lstrs++] = btemp[i];
                        else
                            return false;//防止固件长度值过大超过50byte
                    }
                    else
                    {
                        lstartcnt++;
                        lstrs = 0;
                        // At most 10 fields (indices 0 to 9) are allowed; a tenth comma returns
                        // false.
                        if (lstartcnt >= 10)//最大10个
                            return false;

                    }
                }
                // Skips the "]]" so that lstart points at the first payload byte.
                lstart += 2;
                // Worked example: the header "[[S3C,1000,NXP,2000]]" has "]]" at index 19, so the
                // payload starts at 21. Field 1 gives bytes 21–1020 and field 3 gives bytes
                // 1021–3020, so lsum = 2.
                for (int i = 1; i < (lstartcnt + 1); i += 2)
                {
                    byte[] ltemp1012 = new byte[50];
                    for (int ii = 0; ii < 50; ii++)
                        ltemp1012[ii] = lbytes[i, ii];
                    // The length field is parsed as decimal after trailing NULs are trimmed;
                    // non-numeric text throws and the method returns false.
                    llens[i] = Convert.ToInt32(System.Text.Encoding.Default.GetString(ltemp1012).Trim('\0'));

                    lend = lstart + llens[i];
                    // A zero length ends the slice list, so later fields are ignored.
                    if (lend == lstart)//固件长度为0
                    {
                        break;
                    }

                    lstarts[i] = lstart;
                    lends[i] = lend;
                    lsum++;
                    // Slices are consecutive: each one starts where the previous one ended.
                    lstart = (lstart + llens[i]);
                }
            }

            // No slices were found, either because there is no header or the first length is 0, so
            // the whole file is treated as one image.
            if (lsum == 0)//低版本固件
            {
                Sum = 1;
                for (int i = 0; i < 12; i++)
                {
                    this.FirmwareType[i] = "";
                    this.FirmwareName[i] = "";
                    this.FirmwareLen[i] = "";
                }

                // Local and network targets only record the name and return false without copying
                // anything.
                if (ldest_type == 0 || ldest_type == 1)
                {
                    this.FirmwareType[0] = "S3C";
                    this.FirmwareName[0] = "S3C.bin";
                    return false;//20161130 网络下载时，直接无需更新，解决错误STM32固件会更新到零售机版本
                }
                else if (ldest_type == 2)//当为接口板时，更新为NXP，防止NXP零售机刻录错误文件
                {   
                    this.FirmwareType[0] = "NUV";
                    this.FirmwareName[0] = "NUV.bin";
                }

                // For target 2 the whole source file is copied as NUV.bin. Any other target leaves
                // the name empty, so the copy targets ldest_path itself and ends in the outer
                // catch.
                string filename1 = Path.Combine(ldest_path, this.FirmwareName[0]);
                if (File.Exists(filename1))
                    File.Delete(filename1);
                File.Copy(lsource_path_and_name, filename1, true);
            }
            else//高版本固件
            {

                Sum = lsum;
                for (int i = 0; i < 12; i++)
                {
                    this.FirmwareType[i] = "";
                    this.FirmwareName[i] = "";
                    this.FirmwareLen[i] = "";
                }

                for (int i = 0; i < lsum; i++)
                {
                    byte[] ltemp1012 = new byte[50];
                    byte[] ltemp0913 = new byte[50];
                    for (int i2 = 0; i2 < 50; i2++)
                    {
                        // Slice i pairs field 2i (type) with field 2i+1 (length text); dots are
                        // removed from both before use.
                        ltemp1012[i2] = lbytes[i * 2, i2];
                        ltemp0913[i2] = lbytes[i * 2 + 1, i2];
                    }
                    this.FirmwareType[i] = System.Text.Encoding.Default.GetString(ltemp1012).Trim('\0').Replace(".", "");
                    this.FirmwareLen[i] = System.Text.Encoding.Default.GetString(ltemp0913).Trim('\0').Replace(".", "");
                    this.FirmwareName[i] = this.FirmwareType[i] + ".bin";

                    string filename1 = Path.Combine(ldest_path, this.FirmwareName[i]);
                    if (File.Exists(filename1))
                        File.Delete(filename1);
                    FileStream fs1q = File.Create(filename1);
                    if (fs1q != null)
                    {
                        // Writes exactly the bytes the length field selected; an existing file
                        // with that name is deleted first.
                        fs1q.Write(btemp, lstarts[i * 2 + 1], (lends[i * 2 + 1] - lstarts[i * 2 + 1]));
                        fs1q.Close();
                    }
                }
                // Digest check for local and network targets. An entry whose length text is "1"
                // carries in its type field the expected digest of the S3C image, and "2" does the
                // same for the NXP image.
                String[] DeviceinBinList = { "S3C", "NXP" };
                bool falg = false;
                if (ldest_type == 0 || ldest_type == 1)//本地  0和1是为兼容之前版本的验证方式
                {
                    //比较MD5值
                    falg = true;
                    // falg starts true, so the loop stops at once unless the first entry is an S3C
                    // or NXP image whose digest matches. After that, any S3C or NXP entry that
                    // fails its check, or that has no marker entry, stops it with falg still true.
                    for (int i = 0; i < lsum; i++)
                    {
                        String filetype = this.FirmwareType[i];
                        if (filetype == DeviceinBinList[0])
                        {
                            for (int j = 0; j < lsum; j++)
                            {
                                // Only the first entry with marker "1" is compared; both branches
                                // break right away.
                                if (this.FirmwareLen[j] == "1")
                                {
                                    string filename1 = Path.Combine(ldest_path, FirmwareName[i]);
                                    string L1 = "";
                                    L1 = TORRINOR_MD5_Count(filename1);

                                    // An empty digest, meaning TORRINOR_MD5_Count failed, always
                                    // counts as a mismatch.
                                    if ((L1.Length > 0) && (L1 == this.FirmwareType[j]))
                                    {
                                        falg = false;
                                        break;
                                    }
                                    else
                                    {
                                        falg = true;
                                        break;
                                    }
                                }

                            }

                        }
                        else if (filetype == DeviceinBinList[1])
                        {

                            for (int j = 0; j < lsum; j++)
                            {
                                // Same check for NXP images, using the first entry marked "2".
                                if (this.FirmwareLen[j] == "2")
                                {

                                    string filename1 = Path.Combine(ldest_path, FirmwareName[i]);
                                    string L1 = "";
                                    L1 = TORRINOR_MD5_Count(filename1);

                                    if ((L1.Length > 0) && (L1 == this.FirmwareType[j]))
                                    {
                                        falg = false;
                                        break;
                                    }
                                    else
                                    {
                                        falg = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Stops at the first image left unverified.
                        if (falg)
                            break;

                    }
                }
                else if (ldest_type == 2)//接口板
                {
                    // Target 2 (interface board) accepts the images without any digest check.
                    falg = false;
                }

                // Verification failed: every written image is removed, with delete errors ignored,
                // and the call reports false.
                if (falg)
                {
                    for (int i = 0; i < lsum; i++)
                    {
                        string filename1 = Path.Combine(ldest_path, FirmwareName[i]);
                        try
                        {
                            if (File.Exists(filename1))
                                File.Delete(filename1);
                        }
                        catch (Exception) { }
                    }
                    return false;

                }


            }

        }
        catch (Exception)
        {
            // Any exception reports false; files already written before the exception are left in
            // place.
            return false;
        }
        // Reached after a successful copy or write, and after verification where it applies.
        return true;
    }

}

/*
 * Splits a firmware package file into one .bin file per MCU in a destination folder, and records
 * what it found in Sum, FirmwareType and FirmwareName. A package that starts with two 0x5B bytes
 * carries a header, closed by two 0x5D bytes within the first 4096 bytes. The header holds
 * 0x2C-separated items that alternate a type name and a decimal byte length, and the payloads
 * follow it back to back. Without a usable header, the whole file is copied as a single image
 * named from ldest_type.
 */
using System;
using System.Text;
using System.IO;		//File


public class FirmwareDecodeClass
{       //固件解析类
    /// <summary>
    /// Sum is the number of images the last call found (1 when the file is copied whole). It is set
    /// before any file is written.
    /// </summary>
    public int Sum = 0;
    /// <summary>
    /// The arrays have twelve slots, but the header limit allows at most five images. Slots are
    /// reset to empty strings on each call that gets past header parsing.
    /// </summary>
    public string[] FirmwareType = new string[12];		//最大支持12个mcu一起升级
    public string[] FirmwareName = new string[12];
    
    /// <summary>
    /// ldest_path must be an existing folder. Each output goes to ldest_path plus a backslash plus
    /// the name, replacing any file of that name.
    /// </summary>
    public bool DecodeFirmware(string lsource_path_and_name, string ldest_path, int ldest_type)
    {      //解析固件
	    int n = 0;  //下一个开始搜索位置
        int j = 0;
        int[] StartPoint = new int[12];
	    int[] Endpoint = new int[12];
	    int[] Len = new int[12];
	    int Find=0,i=0;
        int m=0;
	    byte [,] TempBuf = new byte[12,50];

        for (j=0;j<12;j++)
	    {
            StartPoint[j] = 0;
            Endpoint[j] = 0;
            Len[j] = 0;
		    for (i=0 ; i<50 ; i++)	TempBuf[j,i]=0;
	    }

        System.IO.FileStream fs = null;
            //定义文件流对象：fs
            if (System.IO.File.Exists(lsource_path_and_name))
            {   //检测是否存在该文件
                fs = System.IO.File.OpenRead(lsource_path_and_name); //打开文件
            }

            if (fs == null)
		{
			return false;
		}


        int LenBin = (int)fs.Length; //获取当前文件的字节长度
        byte[] mcu_firmware_total_buf = new byte[LenBin];
        fs.Read(mcu_firmware_total_buf, 0, LenBin);    //获取文件里的数据
        fs.Close();   //关闭文件流对象



        int TempIndex = 0;

	if (LenBin>4096)
		TempIndex=4096;
	else
		TempIndex=LenBin;

       //取出头文件头部固件分类信息，处理固件分类信息
        if (mcu_firmware_total_buf[0]==0x5B && mcu_firmware_total_buf[1]==0x5B)
	    {   //判断头部是否是固件分类标记
		    for (n=0 ; n<TempIndex ; n++)
		    {   //next step search begin seek
			    if (mcu_firmware_total_buf[n]==0x5D && mcu_firmware_total_buf[n+1]==0x5D)
			    {	//search end seek...
				    break;
			    }
		    }
	    }

	    // This block runs only when a header was opened and its closing pair was found; n then
	    // points at the first 0x5D byte.
	    if (n!=0 && n!=TempIndex)   //检测ND是否为0或者其他
	    {   //补全搜索起止位置
		    i=0;
		    for (j=2 ; j<n ; j++)
		    {
			    if (mcu_firmware_total_buf[j]!=0x2C)
			    {	//not equal ,
				    if (i<50)
					    TempBuf[m,i++] = mcu_firmware_total_buf[j];
				    else
					    return false;
			    }
			    else
			    {	//0x2C means ','
				    m++;	//0x2C => next byte array
				    i=0;	//0x2C => search begin seek
				    // Row 10 is refused, so at most ten items, which is five type/length pairs,
				    // fit.
				    if (m>=10)	//char *TempBuf[9] max items
					    return false;
			    }
		    }

		    n = n+2;
		    // Odd rows hold lengths. For example, header items A,3,B,2 closed at index 9 give m=3
		    // and n=11, so A spans bytes 11-13, B spans bytes 14-15, and Find=2. A zero length
		    // stops the loop, and a trailing type with no length after it is ignored.
		    for (i=1 ; i<m+1 ; i+=2)
		    {
			    byte[] buff = new byte[50];
			    for (int u=0;u<50;u++) buff[u] = TempBuf[i,u];
			    string strOut = System.Text.Encoding.Default.GetString(buff).Trim('\0');
			    // A length item that is not a decimal number makes Convert.ToInt32 throw, and this
			    // method does not catch it.
			    Len[i] = Convert.ToInt32(strOut);

			    j = n + Len[i];
			    if (j==n)
				    break;

			    StartPoint[i] = n;
			    Endpoint[i] = j;
			    Find++;

			    n = n + Len[i];
		    }
	    }

	// Find is 0 when there is no header, no closing pair within the limit, or a first length of 0.
	if (Find==0)
	{
		Sum = 1;

		for (j=0 ; j<12 ; j++)
		{
			FirmwareType[j] = "";
			FirmwareName[j] = "";
		}

		// ldest_type 0 or 1 gives S3C.bin and 2 gives NUV.bin; any other value leaves both names
		// empty.
		if (ldest_type==0 || ldest_type==1)
		{
			FirmwareType[0] = "S3C";
			FirmwareName[0] = "S3C.bin";
		}
		else if (ldest_type==2)
		{
			FirmwareType[0] = "NUV";//NuvotonM0516";
			FirmwareName[0] = "NUV.bin";
		}

		string fileName = ldest_path+"\\"+FirmwareName[0];

        if (System.IO.File.Exists(fileName))
                System.IO.File.Delete(fileName);
        System.IO.File.Copy(lsource_path_and_name, fileName, true);
	}
	else
	{
		Sum = Find;	//for return

		for (i=0 ; i<12 ; i++)
		{
			FirmwareType[i] = "";
			FirmwareName[i] = "";
		}

		for (i=0; i<Find; i++)
		{
			byte[] buff = new byte[50];
			// The i-th image uses row 2i for its type and row 2i+1 for its byte range, matching
			// how the loop above stored them.
			for (j=0;j<50;j++) buff[j] = TempBuf[i*2,j];
			FirmwareType[i] = System.Text.Encoding.Default.GetString(buff).Trim('\0');
			FirmwareName[i] = FirmwareType[i]+".bin";

			// A type name with a character not allowed in file names returns false; files already
			// written for earlier items stay on disk.
			if (!IsPlainFileName(FirmwareName[i]))
				return false;
		
			string fileName = ldest_path+"\\"+FirmwareName[i];

            if (System.IO.File.Exists(fileName))
                System.IO.File.Delete(fileName);
            FileStream f = System.IO.File.Create(fileName);
			
                if (f != null)
                {                    
                    f.Write(mcu_firmware_total_buf, StartPoint[i*2+1], (Endpoint[i*2+1]-StartPoint[i*2+1]));       
                    f.Close();
                }

		}
	}

        return true;
    }

    /// <summary>
    /// Returns true when name contains none of the characters that Path.GetInvalidFileNameChars
    /// reports, and on Windows these include both path separators.
    /// </summary>
    private static bool IsPlainFileName(string name)
    {   //文件名不得包含路径分隔符或非法字符
        return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }
}

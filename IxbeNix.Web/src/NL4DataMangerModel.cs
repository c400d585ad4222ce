/*
 * Supplies shared helpers and data holders. DESEnCret turns strings into Triple DES ciphertext and
 * back, either as a prefixed hexadecimal string or as a raw file. FileAndFolderProcess wraps the
 * Windows Forms file and folder dialogs and does recursive folder copy and delete. The remaining
 * classes are plain field containers for device readings, upgrade jobs, sessions and per-user home
 * settings. Every helper swallows exceptions and reports failure only through its return value
 * (empty string, false or the unchanged input), so callers must check results instead of catching
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using System.Data;

/// <summary>
/// One device's upgrade job: status and type bytes, the target MAC, the firmware file path and
/// version. String fields start empty, not null.
/// </summary>
public class EquipmentUpgradeClass
{
    public byte SupportUpgradeSign;
    public byte UpgradeSign; 
    public byte UpgradeStatus;
    public byte CurrentOperationStatus;
    public byte OperationType;
    public byte DeviceType;
    public string MAC = "";
    public string FilePath = "";
    public string Version = "";
    public string GroupName = "";   //When everything update must need it.

}

/// <summary>
/// Encrypts and decrypts strings with Triple DES using a fixed key and IV. DO_DES pairs with
/// GET_DES, and DO_DES_ToFile pairs with GET_DES_FromFile; output from one pair is not readable by
/// the other pair's reader.
/// </summary>
public class DESEnCret
{
    // The key and IV of the manager's and the service's DESEnCret, which write MSM_IIS.ini and the licence files that the site reads.
    byte[] gKey = { 0x48, 0x4F, 0x6C, 0x55, 0x25, 0x2F, 0x60, 0x76, 0x41, 0x12, 0x6F, 0x3B, 0x0A, 0x73, 0x62, 0x3C, 0x0D, 0x78, 0x63, 0x4B, 0x07, 0x43, 0x41, 0x6A };
    /// <summary>
    /// Eight bytes, the Triple DES block size, while the key above is 24 bytes, the three-key size.
    /// Changing either makes all earlier output undecodable.
    /// </summary>
    byte[] gIV = { 0x35, 0x36, 0x37, 0x38, 0x3D, 0x3E, 0x3F, 0x40 };

    /// <summary>
    /// Returns an eight-character marker prefix followed by two uppercase hex digits per ciphertext
    /// byte; for example, bytes 0x0A, 0xFF give the prefix plus "0AFF". If anything throws, the
    /// original text is returned unencrypted.
    /// </summary>
    public  string DO_DES(string text)
    {
        string str = text;
        try
        {
            byte[] results = EncryptText(str, gKey, gIV);

            string returnS = "Torrinor";
            string[] returnByte = new string[results.Length];

            for (int i = 0; i < results.Length; i++)
            {
                // X2 pads every byte to two digits, so 0x0A becomes "0A", not "A". GET_DES depends
                // on these fixed two-character pairs.
                returnByte[i] = results[i].ToString("X2");
                returnS += returnByte[i];
            }
            str = returnS.Trim();
        }
        catch (System.Exception)
        {
        }
        return str;
    }

    /// <summary>
    /// Reverses DO_DES. Text that starts with the marker has its first eight characters removed and
    /// the rest hex-decoded. Any other text is turned into bytes with the system default encoding
    /// and decrypted as raw ciphertext. Returns an empty string on any failure, including texts of
    /// 3 to 7 characters, which throw at Substring and land in the catch, and an odd number of hex
    /// digits.
    /// </summary>
    public string GET_DES(string text)
    {
        string str = "";
        try
        {
            if(text.Length <3) return str;
            string st = text.Substring(0, 8);
            if (!st.Equals("Torrinor"))
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(text);
                str = DecryptText(buffer, gKey, gIV);
                // DecryptText's buffer is as long as the ciphertext, so bytes past the plaintext
                // stay zero. For example, 16 cipher bytes for 10 characters leave 6 trailing NUL
                // characters, which are removed here.
                str = str.TrimEnd(new char[] { '\0' });
            }
            else
            {
                string newText = text.Remove(0, 8);
                byte[] buffer = new byte[newText.Length / 2];
                // Each pass turns two hex digits into one byte at index i / 2, so "0AFF" gives
                // {0x0A, 0xFF}.
                for (int i = 0; i < newText.Length; i += 2)
                    buffer[i / 2] = System.Convert.ToByte(newText.Substring(i, 2), 16);

                str = DecryptText(buffer, gKey, gIV);

                str = str.TrimEnd(new char[] { '\0' });
            }
           

        }
        catch (System.Exception)
        {
        }
        return str;
    }

    /// <summary>
    /// Writes the raw ciphertext bytes, with no prefix and no hex, to filepath, creating or
    /// overwriting the file. Returns true only when the write finishes without an exception.
    /// </summary>
    public bool DO_DES_ToFile(string text, string filepath)
    {
        bool b = false;
        string str = text;
        try
        {
            byte[] results = EncryptText(str, gKey, gIV);
            str = System.Text.Encoding.Default.GetString(results);

            FileStream fs = new FileStream(filepath, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(results, 0, results.Length);
            writer.Flush();
            writer.Close();
            fs.Close();
            b = true;

        }
        catch (System.Exception )
        {
        }
        return b;
    }

    /// <summary>
    /// Reads the whole file written by DO_DES_ToFile and decrypts it, returning an empty string if
    /// the file cannot be opened or decrypted. Unlike GET_DES, this result is not trimmed, so
    /// trailing NUL characters from DecryptText's full-length buffer remain.
    /// </summary>
    public string GET_DES_FromFile(string filepath)
    {
        string str = "";
        try
        {
            FileStream fs = new FileStream(filepath, FileMode.Open);
     
            long len = fs.Length;
            byte[] bytes = new byte[len];

            fs.Read(bytes, 0, bytes.Length);
            fs.Close(); 

            str = DecryptText(bytes, gKey, gIV);
         
        
        }
        catch (System.Exception)
        {
        }
        return str;
    }


    //des
    private byte[] EncryptText(string str, byte[] Key, byte[] IV)
    {
        // Plaintext bytes use the system default code page, matching the decoding in DecryptText.
        // If encryption throws, this array still holds the plaintext and is what the method
        // returns.
        byte[] dataByteArray = System.Text.Encoding.Default.GetBytes(str);
        try
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms,
                new TripleDESCryptoServiceProvider().CreateEncryptor(Key, IV), CryptoStreamMode.Write);
            try
            {
                cs.Write(dataByteArray, 0, dataByteArray.Length);
                // Writes the padded final block; without this call the MemoryStream would be
                // missing the last ciphertext bytes.
                cs.FlushFinalBlock();
                dataByteArray = ms.ToArray();
            }
            catch (CryptographicException)
            {
            }

            try
            {
                cs.Close();
                ms.Close();
            }
            catch (Exception)
            {
            }
        }
        catch (Exception)
        {
        }

        return dataByteArray;
    }
    private string DecryptText(byte[] dataBytes, byte[] Key, byte[] IV)
    {
        string _decryptedStr = "";
        try
        {
            MemoryStream ms = new MemoryStream(dataBytes);
            CryptoStream cs = new CryptoStream(ms,
                new TripleDESCryptoServiceProvider().CreateDecryptor(Key, IV), CryptoStreamMode.Read);

            // Plaintext is never longer than the ciphertext, so this length is enough. The unused
            // tail stays zero and shows up as NUL characters in the decoded string.
            byte[] _original = new byte[dataBytes.Length];
            try
            {
                cs.Read(_original, 0, _original.Length);
                _decryptedStr = System.Text.Encoding.Default.GetString(_original);

            }
            catch (CryptographicException)
            { }

            try
            {
                cs.Close();
                ms.Close();
            }
            catch (Exception)
            { }
        }
        catch (Exception)
        {
        }
        // Empty when decryption throws, for example on a wrong length or bad padding.
        return _decryptedStr;
    }



}
/// <summary>
/// Windows Forms dialog and folder helpers. Each dialog method returns the chosen path, or an empty
/// string on cancel or error.
/// </summary>
class FileAndFolderProcess
{
    public string Get_FilePath()
    {
        string str = "";
        try
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Please Choose File";
            openFileDialog.Filter = "All Files(*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                str = openFileDialog.FileName;
        }
        catch (System.Exception)
        {
        }
        return str;
    }

    /// <summary>
    /// pFileType is an extension without the dot: "bin" builds the filter "All Files(*.bin)|*.bin",
    /// where the text before the bar is shown to the user and the pattern after it filters the
    /// listed files.
    /// </summary>
    public string Get_FilePath(string pFileType)
    {
        string str = "";
        try
        {

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Please Choose File";
            openFileDialog.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                str = openFileDialog.FileName;
        }
        catch (System.Exception)
        {
        }
        return str;
    }

    public string Get_FolderPath()
    {
        string str = "";
        try
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            folderDialog.SelectedPath = Environment.CurrentDirectory;
            folderDialog.Description = "Please Choose Folder";
            folderDialog.ShowNewFolderButton = true;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                // Shows an error but still returns the empty path, so the caller gets the same
                // result as a cancel.
                if (string.IsNullOrEmpty(folderDialog.SelectedPath))
                    MessageBox.Show("Folder Path Is Empty", "Error");
                str = folderDialog.SelectedPath;
            }
        }
        catch (System.Exception)
        {
        }
        return str;
    }

    public string Get_SaveFilePath()
    {
        string str = "";
        try
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
            saveFileDialog.Title = "Please Choose Path To Save ";
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.Filter = "All Files(*.*)|*.*";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                str = saveFileDialog.FileName;
        }
        catch (System.Exception)
        {
        }
        return str;
    }
    public string Get_SaveFilePath(string pFileType)
    {
        string str = "";
        try
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
            saveFileDialog.Title = "Please Choose Path To Save ";
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                str = saveFileDialog.FileName;
        }
        catch (System.Exception)
        {
        }
        return str;
    }

    /// <summary>
    /// Accepts only zip files, listing three letter-case forms of the extension in the filter
    /// pattern.
    /// </summary>
    public string Get_ZipFilePath()
    {
        string str = "";
        try
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Please Choose IIS Zip Pack";
            openFileDialog.Filter = "Zip Files(*.ZIP;*.zip;*.Zip)|*.ZIP;*.zip;*.Zip";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                str = openFileDialog.FileName;
            }
            
        }
        catch (System.Exception)
        {
        }
        return str;
    }
    public bool Get_FileExist(string filepath)
    {
        return  System.IO.File.Exists(filepath);
    }

    public bool Get_FolderExist(string folderpath)
    {
        return System.IO.Directory.Exists(folderpath);  
    }

    /// <summary>
    /// Deletes a folder's files, then recurses into its subfolders, skipping any subfolder whose
    /// string form contains "$" or "Boot". Returns false when the folder does not exist or any
    /// deletion throws. A skipped subfolder leaves the folder non-empty, so the final delete throws
    /// and the result is false after the other contents are already gone.
    /// </summary>
    public bool DeleteDirectory(string folderpath)
    {
        try
        {
            if (!System.IO.Directory.Exists(folderpath))
                return false;
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(folderpath);
            System.IO.FileInfo[] fileinfo = dir.GetFiles();
            foreach (System.IO.FileInfo fi in fileinfo)
            {
                System.IO.File.Delete(fi.FullName); 
            }

            if (!(dir.GetDirectories().Length == 0))
            {
                foreach (System.IO.DirectoryInfo innerdir in dir.GetDirectories())
                    if (!innerdir.ToString().Contains("$") && !innerdir.ToString().Contains("Boot"))
                        DeleteDirectory(dir.ToString() + "\\" + innerdir.ToString());
            }
            // Non-recursive delete, which succeeds only once every file and every visited
            // subfolder is gone.
            System.IO.Directory.Delete(folderpath);
            return true; 
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Copies the contents of srcPath into destPath, recursing into subfolders and overwriting
    /// files that have the same name. Does nothing unless both folders already exist. An exception
    /// stops the copy partway through with no report.
    /// </summary>
    public void CopyDirectory(string srcPath, string destPath)
    {
        try
        {
            if (!System.IO.Directory.Exists(srcPath) || !System.IO.Directory.Exists(destPath))
                return;
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(srcPath);
            System.IO.FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
            foreach (System.IO.FileSystemInfo fi in fileinfo)
            {
                if (fi is System.IO.DirectoryInfo)
                {
                    // The subfolder must be created before the recursive call, because that call
                    // returns at once when its destination is missing.
                    if (!System.IO.Directory.Exists(destPath + "\\" + fi.Name))
                        System.IO.Directory.CreateDirectory(destPath + "\\" + fi.Name);
                    CopyDirectory(fi.FullName, destPath + "\\" +fi.Name); 
                }
                else
                    System.IO.File.Copy(fi.FullName, destPath + "\\" + fi.Name, true); 
            }
        }
        catch (System.Exception)
        {
        }
    }
}

public class NL_StateClass
{
    /// <summary>
    /// IxveLiaHistoryState : Save : Ixvelia or MCU Message
    /// </summary>
    public string MAC_Address = "";
    /// <summary>
    /// Starts at DateTime.MinValue until it is set.
    /// </summary>
    public DateTime DateTime = new DateTime();
    public string Version = "";
    /// <summary>
    /// Fixed at three entries, each null until assigned.
    /// </summary>
    public string[] State = new string[3];
}

/// <summary>
/// FP16-X : Save : FP16-X Message
/// </summary>
public class SD16TablexClass
{
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string Version = "";
    public string State = "";
    public string Temperature = "";
    public string Humidity = "";
    /// <summary>
    /// Every per-zone array below has 16 entries, and index i in each array refers to the same
    /// zone. Event has two entries. All elements start null, not empty.
    /// </summary>
    public string[] Event = new string[2];
    public string[] ZoneDescription = new string[16];
    public string[] Voltage = new string[16];
    public string[] Current = new string[16];
    public string[] Power = new string[16];
    public string[] FAI_State = new string[16];
    public string[] ZoneStatus = new string[16];
}

/// <summary>
/// MCU : Save : MCU Message
/// </summary>
public class MicroControlUnitClass
{
    /// <summary>
    /// Readings are kept as text, so no units or ranges are checked here; only DateTime is typed.
    /// </summary>
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string Status = "";
    public string Version = "";
    public string EnclosureTemperature = "";
    public string ExternalTemperature = "";
    public string CurrentSense1 = "";
    public string CurrentSense2 = "";
    public string ADC1Reading = "";
    public string ADC2Reading = "";
    public string ExternalEvent = "";
    public string Control1 = "";
    public string Control2 = "";
    public string SystemVersion = "";
    public string CurrentSense3 = "";
    public string CurrentSense4 = "";
    public string GroupName = "";   //When everything update must need it.

}

/// <summary>
/// FP1 : Save : FP1 Message
/// </summary>
public class FP1Class
{
    /// <summary>
    /// Every reading is stored as a string; only DateTime has a typed value.
    /// </summary>
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string ModelNumber = "";
    public string Version = "";
    public string SystemFaultStatus = "";
    public string SystemFaultDetail = "";
    public string ACFaultStatus = "";
    public string FAIStatus = "";
    public string OutputLatchingOnFAI = "";
    public string OutputVoltage = "";
    public string OutputCurrent = "";
    public string InputAC_Voltage = "";
    public string BatteryVoltage = "";
    public string BatteryChargeCurrent = "";
    public string TotalPowerUpTime = "";
    public string AC_FaultTotal = "";
    public string SystemFaultTotal = "";
    public string BatteryElectricQuantity = "";
    public string BatteryRuntimeTestTotal = "";
    public string BatteryRuntimeTestFailedTotal = "";
    public string RequiredBatteryRuntime = "";
    public string RequiredActualStandby = "";
    public string BatteryInstallTime = "";
}

/// <summary>
/// One logged-in session's identity and access data; every field starts as an empty string.
/// </summary>
public class SessionManagerment
{ 
    public string SessionID = "";
    public string UserName = "";
    public string UserRight = "";   // 1 - admin ; 2 -user
    public string Token = "";
    public string GroupName = "";
    public string AccName = "";
}

/// <summary>
/// Several string fields here hold single-digit codes, not numbers, so they are compared as text.
/// </summary>
public class MultiUserHomeClass
{
    public string UserName = "";
    public string CenterID = "";
    public string CenterName = "";
    public int Altert = 0;
    public string AudioPath = "";
    public int HomeColum = 0; //Devices per line
    public byte EnableSound = 0;
    public string SortStatus = ""; //0- MAC ; 1-IP; 2-Firmware 
    public string SortFlag = ""; //0- ascending order; 1 - descending order
    public string BatchUpgradeStatus = ""; //0 - no operation; 1- begin; 2 - finish
    public Int32 UpFirmwareIndex = 0; //0 - nl4; 1 - mcu; 2 - fp1
    public string UpFirmwareVersion = "";
    public string UpFirmwareType = ""; //3 - center; 6 - site 
}

public class SD4TablexClass
{
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string Version = "";
    public string State = "";
    public string Temperature = "";
    public string Humidity = "";
    public string[] Event = new string[2];
    /// <summary>
    /// Same layout as SD16TablexClass, but every per-zone array has four entries.
    /// </summary>
    public string[] ZoneDescription = new string[4];
    public string[] Voltage = new string[4];
    public string[] Current = new string[4];
    public string[] Power = new string[4];
    public string[] FAI_State = new string[4];
    public string[] ZoneStatus = new string[4];
}

/// <summary>
/// Start and end times kept as text, plus an integer sound flag; no format or ordering between the
/// two times is enforced here.
/// </summary>
public class RangeTimeClass{
    public string StartTime = "";
    public string EndTime = "";
    public Int32 EnableSoundFlag = 0;
}

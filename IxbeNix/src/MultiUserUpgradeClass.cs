/// <summary>
/// Holds a user's firmware download record for one device: download flag and state as integers,
/// download version and path, the latest version, and three firmware CRC strings. Integers start at
/// 0 and strings start empty.
/// </summary>
public class MultiUserUpgradeClass
{//此用于多用户升级类
    public string UserName;
    public string DeviceName;
    public int FirmwareDownloadFlag;	//固件下载标志
    public int FirmwareDownloadState;	//固件下载状态
    public string DownloadVersion;
    public string DownloadPath;
    public string LatestVersion;
    public string Firmware1_CRC;
    public string Firmware2_CRC;
    public string Firmware3_CRC;
    public MultiUserUpgradeClass()
    {
        UserName = "";
        DeviceName = "";
        FirmwareDownloadFlag = 0;
        FirmwareDownloadState = 0;
        DownloadVersion = "";
        DownloadPath = "";
        LatestVersion = "";
        Firmware1_CRC = "";
        Firmware2_CRC = "";
        Firmware3_CRC = "";

    }
}

/// <summary>
/// Holds an upgrade prompt for one device: up to three firmware paths, the latest version with its
/// release date and improvement notes, plus the download version, integer state and flag, download
/// path and three firmware CRC strings. Integers start at 0 and strings start empty.
/// </summary>
public class PromptUpgradeClass
{//提示升级类
    public string DeviceName;
    public string FirmwarePath1;
    public string FirmwarePath2;
    public string FirmwarePath3;
    public string LatestVersion;
    public string ReleaseDate;
    public string Improvements;

    public string DownloadVersion;
    public int FimwareDownState;	//固件下载状态
    public int FimwareDownFlag;	//固件下载标志
    public string FimwareDownPath;
    public string Fimware1CRC;	//固件1CRC码
    public string Fimware2CRC;	//固件2CRC码
    public string Fimware3CRC;	//固件3CRC码

    public PromptUpgradeClass()
    {
        DeviceName = "";
        FirmwarePath1 = "";
        FirmwarePath2 = "";
        FirmwarePath3 = "";
        LatestVersion = "";
        ReleaseDate = "";
        Improvements = "";

        DownloadVersion = "";
        FimwareDownState = 0;
        FimwareDownFlag = 0;
        FimwareDownPath = "";
        Fimware1CRC = "";
        Fimware2CRC = "";
        Fimware3CRC = "";
    }
}

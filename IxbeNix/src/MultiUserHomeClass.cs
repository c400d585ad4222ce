/// <summary>
/// Holds home page settings for one user: Altert, centre ID and name, audio path, HomeColum, a
/// sound-enable byte, sort status and flag, batch upgrade status, and the selected firmware
/// version, type and index. Numbers start at 0 and strings start empty.
/// </summary>
public class MultiUserHomeClass
{//此用于多用户主页类
    public string UserName;
    public int Altert;      //告警
    public string CenterID;	//中心ID
    public string CenterName;	//中心名
    public string AudioPath;	//音频路径
    public int HomeColum;	//显示界面分为几列
    public byte EnableSound;     //是否允许声音告警	
    public string SortStatus;		//排序状态
    public string SortFlag;			//排序标记
    public string BatchUpgradeStatus;	//批量升级状态
    public string UpFirmwareVersion;
    public string UpFirmwareType;
    public int UpFirmwareIndex;		//升级固件索引
    public MultiUserHomeClass()
    {
        UserName = "";
        Altert = 0;
        CenterID = "";
        CenterName = "";
        AudioPath = "";
        HomeColum = 0;
        EnableSound = 0;
        SortStatus = "";
        SortFlag = "";
        BatchUpgradeStatus = "";
	    UpFirmwareVersion="";
        UpFirmwareType="";
        UpFirmwareIndex = 0;
    }
}

using System;
using System.ServiceProcess;
using MSM;

namespace CalriTro
{
    /// <summary>
    /// One device slot of gNLStatus. Text fields start as "" so the Length and Contains checks
    /// on empty slots never meet null.
    /// </summary>
    public class NLStatusType
    {
        public int Flag;
        public string IP = "", MAC = "", SiteID = "", Status = "", FAI = "", ClinetID = "";
        public string DisableHTTP = "", HttpPort = "", Version = "", VpnIP = "", RemoteIP = "";
        public long ReciveTime;
        public int ViewEnable;
        public string OnOff = "", OffTime = "", OnTime = "";
        public DateTime OffDateTime = DateTime.Now, OnDateTime = DateTime.Now;
        public DateTime ConnectDateTime = DateTime.Now, OfflineDateTime = DateTime.Now;
        public bool EmailFlag;
        public string HashKey = "", HTTPSPort = "", ExecutionStatus = "", ServiceStu = "";
        public string DeviceType = "", GroupName = "", GroupDescription = "";
        public byte FlashState;
        public int LastRealStatues, LastRealServiceDue;
        public string EventState1 = "", EventState2 = "", EventState3 = "";
        public byte iframe;
        public string UpdateFilePath = "", UpgradeVersion = "";
        public byte EnableUpdateFlag, CheckUpdateFlag, UpdateStatus, CurrentOperationStatus, OperationType, UpgradeDeviceType;
        public int UpdateFlag, RebootFlag, UpdateCnt;
        public long StartTime;
    }

    public partial class CalriTro : ServiceBase
    {
        // Declaration (types and starting values as the manager's MainForm declares the same names)
        public static string gMySQLServerName = "localhost";
        public static string gMySQLUserName = "root";
        public static string gMySQLPassword = "";
        public static License gLicense = new License();
        public static int gLimitDeviceSum = 4;
        public static string gMSMForMultiClientFlag = "1";
        public static string warning = "";
        public static string gVERSION = "4.89.2";
        public static string gDirectoryPWD = AppDomain.CurrentDomain.BaseDirectory;
        public static string gLogDate = "";
        public static string gMachineInfo = "";

        public static NLStatusType[] gNLStatus = NewNLStatus();
        public static string[] gEventTitle = NewTexts(1024);
        public static string[] gEventBody = NewTexts(1024);
        public static int gReceiveFlag = 0;

        // Bits of EnableUpdateFlag (support_upgrade_sign): the site reads 1 as "can upgrade" and 8 as "can reboot".
        public static byte gNLUpdateEnableBit_UPGRADE = 0x01;
        public static byte gNLUpdateEnableBit_REBOOT = 0x08;

        internal static ClientThread.HistoryStructType[] gHistoryDataList = new ClientThread.HistoryStructType[50];
        public static bool[] gHistoryDataUseFlag = new bool[50];
        public static int[] gHistoryDataType = new int[50];
        public static int gHistoryDataIndex = 0;

        public static bool gOnLineEmailWaitToSendFlag = false;
        public static int gOnLineEmailWaitToSendTimeCnt = 0;
        public static bool gOffLineEmailWaitToSendFlag = false;
        public static int gOffLineEmailWaitToSendTimeCnt = 0;

        public EmailSettingsClass gEmailSql = new EmailSettingsClass();
        public AlertEnableClass gAlterEnable = new AlertEnableClass();
        public AlertEnableClass gGeneralEnable = new AlertEnableClass();
        public ControlCenterClass gCenterSql = new ControlCenterClass();

        public static int gCheckFirmwareWebsiteHttpsPort = 443;
        public static string gDefaultFirmwareWebsiteHttpsURL = "https://config.belmelio.example:";
        public static string gDefaultFirmwareWebsiteXMLName = "firmware-version.xml";
        public static int gDefaultFirmwareWebsiteHttpsPortRangeMin = 443;
        public static int gDefaultFirmwareWebsiteHttpsPortRangeMax = 453;
        public static bool gDownloadingFlag = false;
        public static int gDownloadPer = 0;

        private static NLStatusType[] NewNLStatus()
        {
            NLStatusType[] slots = new NLStatusType[1024];
            for (int i = 0; i < slots.Length; i++)
                slots[i] = new NLStatusType();
            return slots;
        }

        private static string[] NewTexts(int count)
        {
            string[] texts = new string[count];
            for (int i = 0; i < count; i++)
                texts[i] = "";
            return texts;
        }

        public CalriTro()
        {
            ServiceName = "CalriTro";
        }

        static void Main()
        {
            ServiceBase.Run(new CalriTro());
        }
    }
}

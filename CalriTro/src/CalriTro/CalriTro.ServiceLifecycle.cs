/*
 * Runs the device-monitoring Windows service. OnStart loads the saved database login, the licence
 * limit, the listening port and the device status, then starts five history writer threads, a
 * listener thread and a work thread. The listener hands each accepted TCP client to a ClientThread
 * with its own receive thread. The threads share static state: the 1024 device slots in gNLStatus,
 * gReceiveFlag, which asks for a database write, and the warning text, which Write_Log flushes.
 * The work thread runs one pass per gWorkPeriod, checks offline devices on every pass, and does
 * slower jobs when the pass number is a multiple of 5, 10, 600 or 86400. OnStop sets gStopFlag,
 * stops the listener and closes the clients, then waits for the listener and work threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using MSM;
using MSMCommon.Model;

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
        /// <summary>
        /// These times all start at the moment the slot is built, not at a device event.
        /// </summary>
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
        /// <summary>
        /// EnableUpdateFlag is tested against gNLUpdateEnableBit_UPGRADE and
        /// gNLUpdateEnableBit_REBOOT, so 0x09 means both upgrade and reboot are allowed.
        /// </summary>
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
        public static string gDirectoryPWD = gLicense.gIni.Get_LogPath();
        public static string gLogDate = "";
        public static string gMachineInfo = "";

        /// <summary>
        /// NewNLStatus fills all 1024 slots, so code can read any index without a null check.
        /// </summary>
        public static NLStatusType[] gNLStatus = NewNLStatus();
        /// <summary>
        /// These hold 1024 empty strings, the same length as gNLStatus.
        /// </summary>
        public static string[] gEventTitle = NewTexts(1024);
        public static string[] gEventBody = NewTexts(1024);
        public static int gReceiveFlag = 0;

        // Bits of EnableUpdateFlag (support_upgrade_sign): the site reads 1 as "can upgrade" and 8 as "can reboot".
        public static byte gNLUpdateEnableBit_UPGRADE = 0x01;
        public static byte gNLUpdateEnableBit_REBOOT = 0x08;

        /// <summary>
        /// These are parallel arrays of 50 entries: a history record, its in-use flag and its type
        /// all sit at the same index.
        /// </summary>
        internal static ClientThread.HistoryStructType[] gHistoryDataList = new ClientThread.HistoryStructType[50];
        public static bool[] gHistoryDataUseFlag = new bool[50];
        public static int[] gHistoryDataType = new int[50];
        public static int gHistoryDataIndex = 0;

        /// <summary>
        /// Each flag has a counter. WorkThread adds to the counter only while the flag is set, and
        /// it clears the flag, but not the counter, when it sends.
        /// </summary>
        public static bool gOnLineEmailWaitToSendFlag = false;
        public static int gOnLineEmailWaitToSendTimeCnt = 0;
        public static bool gOffLineEmailWaitToSendFlag = false;
        public static int gOffLineEmailWaitToSendTimeCnt = 0;

        public EmailSettingsClass gEmailSql = new EmailSettingsClass();
        public AlertEnableClass gAlterEnable = new AlertEnableClass();
        public AlertEnableClass gGeneralEnable = new AlertEnableClass();
        public ControlCenterClass gCenterSql = new ControlCenterClass();

        public static int gCheckFirmwareWebsiteHttpsPort = 443;
        /// <summary>
        /// The value ends in ':' so that a port number can be appended directly.
        /// </summary>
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

        // Period of one pass of the service's periodic work, in milliseconds.
        public static int gWorkPeriod = 1000;
        /// <summary>
        /// This default is kept unless Read_StartSetting finds a saved port.
        /// </summary>
        public static int gListenPort = 9888;
        // Passes that an online or offline mail waits after the last change, so that devices
        // changing together go in one mail.
        public static int gEmailWaitPasses = 30;
        /// <summary>
        /// Read_ServiceSetting replaces this with a new list rather than changing it in place.
        /// </summary>
        internal List<MultiClientClass> gMultiClientList = new List<MultiClientClass>();
        /// <summary>
        /// ListenThread and OnStop lock the list object itself around each access.
        /// </summary>
        internal static List<ClientThread> gClientList = new List<ClientThread>();
        private TcpListener gListener = null;
        private Thread gListenThread = null;
        private Thread gWorkThread = null;
        private Thread[] gHistoryThread = new Thread[5];
        /// <summary>
        /// This is volatile so that the listener and work loops, on their own threads, see OnStop's
        /// write.
        /// </summary>
        private volatile bool gStopFlag = false;

        public CalriTro()
        {
            ServiceName = "CalriTro";
        }

        protected override void OnStart(string[] args)
        {
            bool ipv6 = false;
            // Settings must come first, because they set gListenPort and the IP type that the
            // listener below uses.
            Read_StartSetting(ref ipv6);
            // Device status is loaded before any thread starts, so the threads never see unloaded
            // slots.
            Read_NLStatusFromSQL();
            CheckNLStatusFromSQL();
            gStopFlag = false;
            gListener = new TcpListener(ipv6 ? IPAddress.IPv6Any : IPAddress.Any, gListenPort);
            gListener.Start();
            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Listening on port " + gListenPort.ToString() + ", device limit " + gLimitDeviceSum.ToString() + "; }\r\n";
            for (int i = 0; i < gHistoryThread.Length; i++)
            {
                // Each history thread receives its array index (0 to 4) as its start argument.
                gHistoryThread[i] = new Thread(HistoryWriteThreadX);
                gHistoryThread[i].IsBackground = true;
                gHistoryThread[i].Start(i);
            }
            gListenThread = new Thread(ListenThread);
            gListenThread.IsBackground = true;
            gListenThread.Start();
            gWorkThread = new Thread(WorkThread);
            gWorkThread.IsBackground = true;
            gWorkThread.Start();
        }

        protected override void OnStop()
        {
            // The flag is set before the listener stops, so the exception this causes in
            // ListenThread is not logged as an error.
            gStopFlag = true;
            gListener.Stop();
            lock (gClientList)
            {
                foreach (ClientThread ct in gClientList)
                    ct.client.Close();
            }
            foreach (Thread t in gHistoryThread)
                t.Abort();
            // Each join waits at most 5 seconds. All the threads are background threads, so a
            // thread still running does not keep the process alive.
            gListenThread.Join(5000);
            gWorkThread.Join(5000);
            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Service stopped; }\r\n";
            // Writes the stop message and any pending warnings.
            Write_Log();
        }

        // The database login the manager stores in MSMConfig.ini (read and decoded as the
        // manager's Check_MySQLPassword does), the licence's device limit and the listening port
        // and IP type that the manager's Start button writes with Write_MACPORT.
        private void Read_StartSetting(ref bool ipv6)
        {
            // If anything here fails, only a warning is logged and the default login stays. The
            // licence, port and directory steps below still run.
            try
            {
                string str2 = gLicense.gIni.ReadValue("Setting", "MySQLServerName");
                string str3 = gLicense.gIni.ReadValue("Setting", "MySQLUserName");
                string pvPassword = gLicense.gIni.ReadValue("Setting", "SQLPassWord");
                string skey = gLicense.Get_Data_TORRINORKey();
                // The key is created when none is stored, so decryption always has a key.
                if (skey.Length <= 0)
                {
                    skey = gLicense.Create_Data_TORRINORKey();
                }
                string str5 = gLicense.Get_Data_TORRINOR_AESDecryot(pvPassword, skey);
                string tmpUserName = gLicense.gDes.GET_DES(str3);
                string tmpServerName = gLicense.gDes.GET_DES(str2);
                // Only non-empty decoded values replace the defaults, so an unset entry keeps
                // "localhost", "root" and so on.
                if (str5.Length > 0)
                    gMySQLPassword = str5;
                if (tmpUserName.Length > 0)
                    gMySQLUserName = tmpUserName;
                if (tmpServerName.Length > 0)
                    gMySQLServerName = tmpServerName;
            }
            catch (Exception ex)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Read MSMConfig.ini; }\r\n";
            }
            // The device limit comes from the local licence check and replaces the default of 4.
            gLimitDeviceSum = gLicense.Check_LocalLicense();
            // Written at the head of each day's log.
            gMachineInfo = "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Host = " + gLicense.gHardwareInfo.GetHostName()
                + ", CPU = " + gLicense.gHardwareInfo.GetCpuID() + ", device limit = " + gLimitDeviceSum.ToString() + " }\r\n";
            string macStr = "", portStr = "", ipStr = "", ipAddress = "";
            gLicense.Check_MACPORT(ref macStr, ref portStr, ref ipStr, ref ipAddress);
            // Convert.ToInt32 throws on a non-numeric port. It is outside the try, so the
            // exception leaves OnStart.
            if (portStr.Length > 0)
                gListenPort = Convert.ToInt32(portStr);
            // Only the stored value "6" selects IPv6. Any other value, including empty, means
            // IPv4.
            ipv6 = ipStr == "6";
            // The firmware site (scheme, host and ':'; the port range follows), when set.
            string firmwareSite = gLicense.gIni.ReadValue("Setting", "FirmwareWebsiteURL");
            if (firmwareSite.Length > 0)
                gDefaultFirmwareWebsiteHttpsURL = firmwareSite;
            // CreateDirectory does nothing if the Log folder already exists.
            Directory.CreateDirectory(gDirectoryPWD + "Log");
        }

        private void ListenThread()
        {
            try
            {
                // AcceptTcpClient blocks, so the loop in practice ends when gListener.Stop makes
                // it throw.
                while (!gStopFlag)
                {
                    ClientThread ct = new ClientThread(gListener.AcceptTcpClient());
                    lock (gClientList)
                        gClientList.Add(ct);
                    // Each client gets its own background thread, so one slow device does not hold
                    // up accepting others.
                    Thread t = new Thread(ct.ReceiveThread);
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (Exception ex)
            {
                if (!gStopFlag)
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Listen; }\r\n";
            }
        }

        // The service's periodic work, one pass per gWorkPeriod.
        private void WorkThread()
        {
            // Both checks run once before the first pass. After that they repeat on passes 600 and
            // 86400.
            CheckSQLTableDateTimeLimit();
            Check_UpgradeVersionStatus();
            // The pass number starts at 1 and the sleep comes first. With gWorkPeriod 1000, the
            // 5-pass jobs first run about 5 seconds after start.
            for (int pass = 1; !gStopFlag; pass++)
            {
                Thread.Sleep(gWorkPeriod);
                try
                {
                    Check_OfflineDevice();
                }
                catch (Exception ex)
                {
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Check_OfflineDevice; }\r\n";
                }
                // The flag is cleared before the write, so a receive that sets it again during the
                // write causes another write on the next pass.
                if (gReceiveFlag == 1)
                {
                    gReceiveFlag = 0;
                    UpdateNLStatusToMySQL();
                }
                if (pass % 5 == 0)
                {
                    // Settings are reloaded before the upgrade and event steps, so that the mail
                    // sent at the end of this block uses current addresses and alert bits.
                    Read_ServiceSetting();
                    UpdateNLUpdateStatus();
                    CheckNLUpdate();
                    CheckNLUpdateFailStatus();
                    Read_ALLEventStatusFromSQL();
                    Send_Email(Send_EventEmail, Send_EventEmail_For_UserName);
                }
                // The && stops the counter from counting while nothing is waiting. With 30 passes
                // of 1000 ms, the mail goes out about 30 seconds after the counter was last
                // zeroed.
                if (gOnLineEmailWaitToSendFlag && ++gOnLineEmailWaitToSendTimeCnt >= gEmailWaitPasses)
                {
                    gOnLineEmailWaitToSendFlag = false;
                    Send_Email(Send_OnlineEmail, Send_OnlineEmail_For_UserName);
                }
                if (gOffLineEmailWaitToSendFlag && ++gOffLineEmailWaitToSendTimeCnt >= gEmailWaitPasses)
                {
                    gOffLineEmailWaitToSendFlag = false;
                    Send_Email(Send_OfflineEmail, Send_OfflineEmail_For_UserName);
                }
                // At 1000 ms per pass this is about every 10 minutes. The 86400 below is about
                // daily, and the 10 is about every 10 seconds, not counting the time each pass's
                // work takes.
                if (pass % 600 == 0)
                    CheckSQLTableDateTimeLimit();
                if (pass % 86400 == 0)
                    Check_UpgradeVersionStatus();
                if (pass % 10 == 0)
                    Write_Log();
            }
        }

        // The e-mail and alert settings that the manager stores, the control center's ID and the
        // users of multi-client mode with their devices.
        private void Read_ServiceSetting()
        {
            Read_EmailData_FromSql();
            Read_AlertEnableData_FromSql();
            // The connection is closed even when connecting fails.
            DatabaseOperationClass mysql = new DatabaseOperationClass();
            if (mysql.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
            {
                // When the table check is not 0, this empty list still replaces gMultiClientList,
                // so no per-user mails go out.
                List<MultiClientClass> users = new List<MultiClientClass>();
                if (mysql.isMultiClientTable() == 0)
                    mysql.queryMultiClientData(ref users);
                gMultiClientList = users;
                if (mysql.isControlCenterInformationTable() == 0)
                    mysql.queryControlCenterInformation(ref gCenterSql);
            }
            mysql.closeDatabase();
        }

        // In multi-client mode each user is mailed about the user's own devices, under the user's
        // alert bits; otherwise one mail goes out.
        private void Send_Email(Action send, Action<MultiClientClass> sendForUser)
        {
            // The default of "1" takes the per-user path.
            if (gMSMForMultiClientFlag == "1")
            {
                foreach (MultiClientClass user in gMultiClientList)
                {
                    // Each user's alert bits are loaded into the shared alert settings just before
                    // that user's send.
                    Read_AlertEnableData_FromSql_By_UserName(user.UserName);
                    sendForUser(user);
                }
                // This restores the general alert settings after the loop, so later code does not
                // see the last user's bits.
                Read_AlertEnableData_FromSql();
            }
            else
            {
                send();
            }
        }

        static void Main()
        {
            // Run blocks until the service stops, calling OnStart and OnStop as the service
            // control manager asks.
            ServiceBase.Run(new CalriTro());
        }
    }
}

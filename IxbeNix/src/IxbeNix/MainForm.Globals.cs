/*
 * Holds the process-wide static state that the partial MainForm shares: MySQL connection settings,
 * firmware version check and download values, IIS root and virtual site data, TLS and certificate
 * settings, license state, e-mail timing counters and device counters. Every field is static and
 * mutable, so any code that reads one sees whatever was last written. Two nested helpers sit
 * beside the fields: IISWorker reads a site's physical path from an IIS directory entry, and
 * TableParamInfo carries a table's field and key descriptions.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Windows.Forms;
using IxbeNix.Main.Classes;
using IxbeNix.Main.Forms;
using MySql.Data.MySqlClient;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        // Declaration
        public static string gMySQLServerName = "localhost";
        public static string gMySQLUserName = "root";
        public static string gMySQLPassword = "";
        /// <summary>
        /// The default is the four-character text "null", not a null reference, so a check against
        /// null will not detect an unset version.
        /// </summary>
        public static string gMySQLVersion = "null";
        public static string gMySQLLocalInstallLocation = "";
        public static bool gSQLConnectFlag = false;
        /// <summary>
        /// Starts at the same value as gDefaultFirmwareWebsiteHttpsPortRangeMin, the low end of the
        /// default port range.
        /// </summary>
        public static int gCheckFirmwareWebsiteHttpsPort = 443;
        public static string gCheckFirmwareWebsiteFileVer = "";
        public static string gCheckFirmwareWebsiteFileName = "";
        public static string gCheckFirmwareWebsiteFileDir = "";
        public static string gCheckFirmwareWebsiteFileReleaseNotes = "";
        public static string gCheckFirmwareWebsiteFileReleaseDate = "";
        public static string gCheckFirmwareWebsiteFileCRC = "";
        /// <summary>
        /// Ends with a backslash so a file name can be appended directly; with the default name
        /// below this gives C:\MSM Download\IxbeNixSetup.exe.
        /// </summary>
        public static string gDownloadFirmwareWebsiteFileDir = "C:\\MSM Download\\"; //default directory for update file installer
        public static string gDownloadFirmwareExeDir = "";
        public static string gDownloadFirmwareExeName = "IxbeNixSetup.exe"; // default .exe file name
        /// <summary>
        /// Ends with a colon so that a port number can be appended directly; appending 443 yields
        /// the base URL followed by ":443".
        /// </summary>
        public static string gDefaultFirmwareWebsiteHttpsURL = "https://config.belmelio.example:";
        public static string gDefaultFirmwareWebsiteXMLName = "firmware-version.xml";
        /// <summary>
        /// Together with the maximum below, this spans the ports from 443 to 453.
        /// </summary>
        public static int gDefaultFirmwareWebsiteHttpsPortRangeMin= 443;
        public static int gDefaultFirmwareWebsiteHttpsPortRangeMax = 453;
        public static string gIISRootFolderPath = "";  //Folder path for various sites of inetpub/wwwroot folder e.g. msm, msm2,...
        public static string gIISRootSiteNum = "";    //Folder name as the indication for various sites of inetpub/wwwroot folder e.g. 1, 2, 111, ...
        public static string gIISRootSiteName = "";
        public static string gIISRootSitePort = "";
        public static string gIISRootSiteHTTPSPort = "";
        
        public static string gPFXCertificateName = "";
        public static string gIISVersion = "";
        public static string gRootSiteHttpsEnableOnly = "";
        public static string gPFXPassword = "";
        public static bool gWebSetFirstRun = true;
        public static bool gWebSetFirstInstallIIS = false;
        public static string gTLS_Ver = "";
        public static string gTLS_CertName = "";
        public static string gTLS_CertEnable = "";
        public static string gTLS_CertPassword = "";
        public static bool gStartShowFlag = true;
        /// <summary>
        /// Created once when MainForm's static fields initialize, so every reader shares this same
        /// License object.
        /// </summary>
        public static License gLicense = new License();
        public static int gLimitDeviceSum = 4;
        /// <summary>
        /// Stays null until something assigns it, so it must be checked before use.
        /// </summary>
        public static InitSystemEnvironmentConfigure gInitSystemCert = null;
        public static Starting gStarting = null;
        public static int gLicenseAuthLevel = 0;

        /* Select Root Site/Virtual Site Query */
        public static string[] gRootSiteNum = new string[50];  //Folder name as the indication for various sites of inetpub/wwwroot folder e.g. 1, 2, 111, ...
        public static string[] gRootSiteName = new string[50]; 
        public static string[] gRootSitePath = new string[50]; //Folder path for various sites of inetpub/wwwroot folder e.g. msm, msm2,...
        /// <summary>
        /// The two-dimensional arrays are 50 by 50, so both indexes must stay within 0..49.
        /// </summary>
        public static string[,] gRootSitePort = new string[50,50];
        public static string[,] gRootSiteHTTPSPort = new string[50, 50];
        public static string[,] gVirSiteName = new string[50, 50];
        public static string[,] gVirSitePath = new string[50, 50];
        public static string gIISRootSiteState = "";
        /// <summary>
        /// Both selected indexes start at 0, the first slot of the site arrays.
        /// </summary>
        public static int gSRootSiteNumSelectedIndex = 0;
        public static int gSRootSiteNameSelectedIndex = 0;
        public static bool gMSMexitflag = false;
       
        public static bool gAutoDownloadflag = false;
        public static bool gAutoCheckVersionOkflag = false;

        public static int gupdatestate = 0;
        public static int glastupdatestate = 0;
        public static int gparvalue = 0;
        public static bool gLoadingFlag = false;
        public static bool gCancelingFlag = false;
        public static bool gUpdateFormShowFlag = false;
        public static bool gPopupUpdateFormFlag = false;
        public static string ghost = "";
        public static string MSMVersion = "Ver.4.89.2";
        public static string gMSMForMultiClientFlag = "1";
        public static bool gRestartRequiredFlag  = false;

        /// <summary>
        /// Each delegate type takes a single string, and being private they can be used only inside
        /// MainForm.
        /// </summary>
        private delegate void showStatusCallBack_bg(string a);
        private delegate void showtext1boxCallBack_bg(string a);
        /// <summary>
        /// Declares three shared strings in one statement, each starting empty.
        /// </summary>
        public static string msg = "", oldwarning = "", warning = "";

        public static string gOffLineEmailBody = "";
        public static int gOffLineEmailWaitToSendTimeCnt = 0;
        public static int gOffLineEmailSendPeriod = 0;
        public static string gOnLineEmailBody = "";
        public static int gOnLineEmailWaitToSendTimeCnt = 0;
        public static int gOnLineEmailSendPeriod = 0;
        /// <summary>
        /// Holds exactly four bytes, with indexes 0 to 3.
        /// </summary>
        public static byte[] msgdata = new byte[4];
        public static string gMYSQLuninstallProduct = "";
        public static string gIxbeNixuninstallProduct = "";
        public static int gUserSum = 0;
        public static int ggroupshowpage = 0;

        public static int gTimetickCount = 0; //20210709 add to count elapsed time
        public static int gRxTotalCnt = 0;
        public static bool ClientThreadStop = false;
        public static bool gResetTLSFlag = false;
        public static bool gHightTLSFlag = false;
        public static int gOnlineDeviceCnt = 0;
        public static int gOfflineDeviceCnt = 0;
        public static int gTotalErrorCnt = 0;
        public static bool gTimeWorkFlag = false;
        public static int gLogTimeCnt = 0;

        /// <summary>
        /// Created once when MainForm's static fields initialize and then shared by all callers.
        /// </summary>
        public static WebFunc gWebFunc = new WebFunc();
        public static string gControlCenterID = "";

        public class IISWorker
        {
            // Code to get the physical path of the IIS website
            public static string GetWebsitePhysicalPath(System.DirectoryServices.DirectoryEntry rootEntry)
            {
                // The method returns an empty string if no child matches or if enumeration fails
                // before a match.
                string ret = "";
                try
                {
                    // The loop does not stop at a match, so if several children qualify, the last
                    // one's path is returned.
                    foreach (System.DirectoryServices.DirectoryEntry child in rootEntry.Children)
                    {
                        // Only the child's name is compared case-insensitively, so "Root" and
                        // "ROOT" both match, while the schema class name must match exactly.
                        if (child.SchemaClassName == "IIsWebVirtualDir" && child.Name.ToLower() == "root")
                        {
                            if (child.Properties["Path"].Value != null)
                            {
                                ret = child.Properties["Path"].Value.ToString();
                            }
                            else
                            {	// don't return null directories...
                                // A single space lets callers tell a root entry with no path apart
                                // from no root entry at all, which returns an empty string.
                                ret = " ";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Any exception is swallowed above, so the caller receives whatever value ret held
                // when the exception occurred.
                return ret;
            }
        }

        /// <summary>
        /// A plain data holder: its arrays are not allocated and stay null until assigned.
        /// </summary>
        public class TableParamInfo
        {
            /// <summary>
            /// Nothing ties lFieldSum or lTableKeySum to the lengths of the arrays below, so a
            /// count and its array can disagree.
            /// </summary>
            public int lFieldSum;
            public string lTablename;
            public int lTableKeySum;
            public string[] lFields;
            public string[] lFieldsType;
            public string[] lTableKey;
            public TableFieldTypeClass[] lTableFieldTypeClass;
        }
    }
}

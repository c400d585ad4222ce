/*
 * Decides at startup whether the IIS web site needs configuring and then does it, logging each
 * step into the shared static `warning` string. Check_FirstRun makes up to three attempts at
 * Config_FirstRun. Config_FirstRun calls Read_Ini_IISSetting to load site settings from the ini
 * into static fields, checks them against the site tables, the root folder, the version ini and
 * the restart flag, and then picks one of three paths: WebIISConfigure_Auto, a first-install auto
 * configuration when Check_AutoConfigure allows it, or the modal WebIISConfigure dialog.
 * Exceptions are caught in every method and turn into a false result or a log entry.
 * Check_MySQLPassword separately decrypts the stored MySQL settings and tests a connection with
 * them.
 */
using System;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq; // for XDocument, XElement
using System.Linq;

using System.Web;
using System.Web.Hosting;
using System.DirectoryServices;
using ICSharpCode.SharpZipLib.Zip;
using MySql.Data.MySqlClient;

using System.Configuration;
using System.Data.SqlClient;
using System.Management.Instrumentation;
using System.Xml;
using System.Xml.XPath;
using System.IO.Ports;
using System.Media;
using Novell.Directory.Ldap;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
              /************************************************************************/
        bool Check_MySQLPassword()
        {
            // The result is true only when connectionDatabase succeeds; any exception while
            // reading, decrypting or connecting leaves it false, and nothing is logged.
            bool flag = false;
            try
            {
                string str2 = gLicense.gIni.ReadValue("Setting", "MySQLServerName");
                string str3 = gLicense.gIni.ReadValue("Setting", "MySQLUserName");
                string pvPassword = gLicense.gIni.ReadValue("Setting", "SQLPassWord");
                // An empty key means none is stored yet, so a new one is created before the
                // password is decrypted with it.
                string skey = gLicense.Get_Data_TORRINORKey();
                if (skey.Length <= 0)
                {
                    skey = gLicense.Create_Data_TORRINORKey();
                }
           
                string str5 = gLicense.Get_Data_TORRINOR_AESDecryot(pvPassword, skey);
                string tmpUserName = gLicense.gDes.GET_DES(str3);
                string tmpServerName = gLicense.gDes.GET_DES(str2);

                // Each decoded value replaces its global only when it is non-empty, so an empty
                // ini entry or an empty decode result keeps whatever gMySQLPassword,
                // gMySQLUserName or gMySQLServerName already held.
                if (str5.Length > 0)
                {
                    gMySQLPassword = str5;
                }
                if (tmpUserName.Length > 0)
                {
                    gMySQLUserName = tmpUserName;
                }
                if (tmpServerName.Length > 0)
                {
                    gMySQLServerName = tmpServerName;
                }
                try
                {
                    DatabaseOperationClass classb = new DatabaseOperationClass();
                    // createDatabase runs before the connection test, but only connectionDatabase
                    // decides the flag; the inner catch swallows database errors and leaves the
                    // flag false.
                    classb.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    flag = classb.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    classb.closeDatabase();
                }
                catch (Exception exception2)
                {
                }
            }
            catch (Exception exception3)
            {
            }
            return flag;
        }
        /************************************************************************/

        public static void Read_Ini_IISSetting()
        {
            try
            {
                // Fields assigned before a failing line keep their new values and the rest keep
                // their old ones, because the catch below swallows the exception without undoing
                // anything.
                string strpath = "";
                gIISRootSiteName = gLicense.gIni.ReadValue("Setting", "SiteName");
                gIISRootFolderPath = gLicense.gIni.ReadValue("Setting", "IISRoot");
                gPFXCertificateName = gLicense.gIni.ReadValue("Setting", "CertName");
                    gRootSiteHttpsEnableOnly = gLicense.gIni.ReadValue("Setting", "HTTPSOnly");
                // The PFX password comes from the file at Get_PfxFilePath, but the branch below
                // replaces it when no certificate name is configured.
                gPFXPassword = gLicense.gDes.GET_DES_FromFile(gLicense.Get_PfxFilePath());

                // An empty CertName falls back to server.pfx with the default password, so the
                // HTTPS binding step always gets a certificate name.
                if (gPFXCertificateName.Length <= 0)
                {
                    gPFXCertificateName = "server.pfx";
                    gPFXPassword = gLicense.Get_DefaultPassword();
                }

                // The version comes from the ini inside the web root. With an empty root this
                // becomes "MSM_IIS.ini" in the working folder, so the version is normally empty and
                // later forces a redeploy.
                strpath = Path.Combine(gIISRootFolderPath, "MSM_IIS.ini");
                gIISVersion = gLicense.gIni.ReadValue("Setting", "IISVersion", strpath);
      
            }
            catch (Exception exception1)
            {
                //这个功能不是必须的,允许失败
            }
        }
        private bool Check_FirstRun()
        {
            bool flag = false;
            // Stops at the first attempt that succeeds. Each attempt calls Read_Ini_IISSetting
            // again, so it works from the current ini.
            int tryInt = 0;
            for (tryInt = 0; tryInt < 3; tryInt++)
            {
                if (Config_FirstRun())
                {
                    flag = true;
                    break;
                }

            }
            return flag;
        }

        private bool Config_FirstRun()
        {
            // flag is the result. flag2 means a reconfiguration is needed. flag3 means the named
            // site was found and its table path equals the ini root, which allows the lighter
            // WebIISConfigure_Auto path.
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;

            try
            {
                string strpath = "";
                Read_Ini_IISSetting();
                strpath = Path.Combine(gIISRootFolderPath, "MSM_IIS.ini");
                if (gIISRootSiteName.Length > 0)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :SiteName =" + gIISRootSiteName + " }\r\n";

                    bool exist = false;
                    // Linear search of the 50 table slots. The first slot whose name equals the
                    // ini SiteName supplies the site number and the first HTTP and HTTPS ports
                    // (column 0).
                    for (int i = 0; i < 50; i++)
                    {
                        if (gIISRootSiteName == gRootSiteName[i])
                        {
                            exist = true;
                            gIISRootSiteNum = gRootSiteNum[i];
                            gIISRootSitePort = gRootSitePort[i,0];
                            gIISRootSiteHTTPSPort = gRootSiteHTTPSPort[i, 0];
                             
                           // A site with an empty ini root, or with a root that differs from the
                           // table path, still needs configuring but cannot use the auto path, so
                           // flag3 stays false.
                           if ((gIISRootFolderPath.Length <= 0)||(gIISRootFolderPath != gRootSitePath[i]))
                            {
                                flag2 = true;
                                flag3 = false;
                            }
                            else
                            {
                                flag3 = true;
                            }
                            break;
                        }
                    }
                    // For an unknown site name, the name and root are cleared, so the root-path
                    // check below also takes its NULL branch.
                    if (!exist)
                    {
                        flag2 = true;
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ No such SiteName =" + gIISRootSiteName + " }\r\n";

                        gIISRootSiteName = "";
                        gIISRootFolderPath = "";

                    }
                    
                }
                else
                {
                    flag2 = true;
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :SiteName = NULL  }\r\n";
                }
                // The checks below can only set flag2 and never clear it. A missing root folder, a
                // missing MSM_IIS.ini in the root, an empty version, a version mismatch or a
                // pending restart each force reconfiguration.
                if (gIISRootFolderPath.Length > 0)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :rootpath =" + gIISRootFolderPath + " }\r\n";

                    if (Directory.Exists(gIISRootFolderPath))
                    {
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Exist Directory: " + gIISRootFolderPath + " }\r\n";
                    }
                    else
                    {
                        flag2 = true;
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ No such Directory: " + gIISRootFolderPath + " }\r\n";
                    }
                    if (File.Exists(strpath))
                    {
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Exist ini file: " + strpath + " }\r\n";
                    }
                    else
                    {
                        flag2 = true;
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ No ini file: " + strpath + " }\r\n";
                    }


                }
                else
                {
                    flag2 = true;
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :rootpath = NULL  }\r\n";
                }

                if (gIISVersion.Length > 0)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :version = " + gIISVersion + " }\r\n";

                }
                else
                {
                    flag2 = true;
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Read Setting :version = NULL }\r\n";

                }

                // For example, MSMVersion "2.1" against an ini IISVersion of "2.0" logs "Update
                // Version 2.0 to 2.1" and sets flag2. An empty gIISVersion always fails this
                // comparison as well.
                if (MSMVersion == gIISVersion)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Check Version : " + MSMVersion+ " OK  }\r\n";
                }
                else
                {
                    flag2 = true;
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Update Version  " + gIISVersion +" to "+ MSMVersion + " }\r\n";

                }

                if (gRestartRequiredFlag) // for New Version Restart Require
                {
                    flag2 = true;
                }

         
                // When flag2 is false nothing has changed and the result is true. Otherwise a
                // matched site (flag3) is reconfigured automatically, and anything else goes to
                // Check_AutoConfigure, which chooses between the automated first install and the
                // manual dialog.
                if (flag2) //for checking config change
                {
                    flag2 = false;
                    if (flag3)
                    {

                        flag = WebIISConfigure_Auto();
                    }
                    else
                    {
                        if (Check_AutoConfigure())
                        {
                            flag = WebIISConfigure_FisrtInstallAuto();
                        }
                        else
                        {
                            try
                            {
                                try
                                {
                                    // gStartShowFlag is cleared, and the thread pauses one second
                                    // before the main form is hidden and the modal dialog is
                                    // shown.
                                    gStartShowFlag = false;
                                    System.Threading.Thread.Sleep(1000);
                                }
                                catch (Exception exception2) { }



                                WebIISConfigure iIS = new WebIISConfigure(this);
                                this.Visible = false;
                                iIS.ShowDialog();
                                // The result is true once the dialog closes, however the user left
                                // it. Only an exception while creating or showing it gives false.
                                flag = true;
                            }
                            catch (Exception ex)
                            {
                                flag = false;
                                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10060; }\r\n";

                            }
                        }
                    }
                }
                else
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                // The outer catch leaves flag false, so Check_FirstRun tries again while it has
                // attempts left.
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10061; }\r\n";
            }

            return flag;
        }

        public static bool WebIISConfigure_Auto()
        {
            // Each numbered step is logged to warning as it starts. The result is true only when
            // WriteWebIniCfg succeeds at the end, and any exception is logged as Ex10059 with a
            // false result.
            bool flag = false;

            try
            {
                int Nstep = 0;
                FileAndFolderProcess FileTool = new FileAndFolderProcess();

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Start Auto Configure IIS Web Site [" + gIISRootSiteName + "] }\r\n";

                // Convert.ToInt32 throws on an empty or non-numeric site number, which reaches the
                // catch before any step has run.
                int rootnid = Convert.ToInt32(gIISRootSiteNum);

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Stop IIS Web Site [" + gIISRootSiteName + "] }\r\n";
                // The site is stopped before its files are replaced by the unzip and started again
                // only after its pool, path and bindings are set. The services are started in the
                // order aspnet_state, WAS, WMSVC, W3SVC, and then the app pool is created and
                // started.
                gWebFunc.StopWebsite(gIISRootSiteName);

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Start aspnet_state }\r\n";
                gWebFunc.StartService("aspnet_state");

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Start WAS }\r\n";
                gWebFunc.StartService("WAS");

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Start WMSVC }\r\n";
                gWebFunc.StartService("WMSVC");

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Start W3SVC }\r\n";
                gWebFunc.StartService("W3SVC");

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Start AppPool }\r\n";
                gWebFunc.CreateAppPool();
                gWebFunc.StartAppPool();

                // ActiveAudio keeps the CurAudio setting from before the unzip so it can be
                // written back into XMLConfig.xml afterwards.
                string ActiveAudio = "";
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Unzip IIS_TORRINOR }\r\n";
                if (gIISRootFolderPath.Length > 0)
                {
                    if (Directory.Exists(gIISRootFolderPath) == true)
                    {
                        //backup audio upload files
                       
                        if (Directory.Exists(@"c:\\MSM_TEMP_DIR") == false)
                        {
                            Directory.CreateDirectory(@"c:\\MSM_TEMP_DIR");
                        }
                        // The audio, UploadFiles and ErrorLogs folders are copied to a temporary
                        // folder before the unzip. After the unzip they are copied back and the
                        // temporary folder is deleted.
                        if (Directory.Exists(@"c:\\MSM_TEMP_DIR\\audio") == false)
                        {
                            Directory.CreateDirectory(@"c:\\MSM_TEMP_DIR\\audio");
                        }
                        if (Directory.Exists(@"c:\\MSM_TEMP_DIR\\UploadFiles") == false)
                        {
                            Directory.CreateDirectory(@"c:\\MSM_TEMP_DIR\\UploadFiles");
                        }
                        if (Directory.Exists(@"c:\\MSM_TEMP_DIR\\ErrorLogs") == false)
                        {
                            Directory.CreateDirectory(@"c:\\MSM_TEMP_DIR\\ErrorLogs");
                        }
                        FileTool.CopyDirectory(gIISRootFolderPath + "\\audio", @"c:\\MSM_TEMP_DIR\\audio");
                        FileTool.CopyDirectory(gIISRootFolderPath + "\\UploadFiles", @"c:\\MSM_TEMP_DIR\\UploadFiles");
                        FileTool.CopyDirectory(gIISRootFolderPath + "\\ErrorLogs", @"c:\\MSM_TEMP_DIR\\ErrorLogs");

                        // CurAudio is read from the current XMLConfig.xml in the root before the unzip.
                        // Without one, ActiveAudio stays empty.
                        if (File.Exists(gIISRootFolderPath + "\\XMLConfig.xml") == true)
                        {
                            XDocument settingInDoc = XDocument.Load(gIISRootFolderPath + "\\XMLConfig.xml");
                            // A file without a Config root element throws here, and the whole
                            // configuration ends in the catch with false.
                            XElement settingRoot = settingInDoc.Element("Config").Element("CurAudio");
                            if (settingRoot != null)
                            {
                                ActiveAudio = settingRoot.Value;
                            }
                        }
                    }
                }
                // The unzip runs even when the root path is empty or missing. On failure the early
                // return skips every later step, including writing the ini, and returns false.
                if (gWebFunc.UnzipFileToRoot(gIISRootFolderPath) == false)
                {
                    return flag;
                }

                if (gIISRootFolderPath.Length > 0)
                {
                    // The restore depends only on the temporary folder existing, not on whether
                    // this call's backup branch ran.
                    if (Directory.Exists(@"c:\\MSM_TEMP_DIR") == true)
                    {
                        //restore back audio upload files
                        FileTool.CopyDirectory(@"c:\\MSM_TEMP_DIR\\audio", gIISRootFolderPath + "\\audio");
                        FileTool.CopyDirectory(@"c:\\MSM_TEMP_DIR\\UploadFiles", gIISRootFolderPath + "\\UploadFiles");
                        FileTool.CopyDirectory(@"c:\\MSM_TEMP_DIR\\ErrorLogs", gIISRootFolderPath + "\\ErrorLogs");
                        FileTool.DeleteDirectory(@"c:\\MSM_TEMP_DIR");

                        if (File.Exists(gIISRootFolderPath + "\\XMLConfig.xml") == true)
                        {
                            XDocument settingInDoc = XDocument.Load(gIISRootFolderPath + "\\XMLConfig.xml");
                            XElement settingRoot = settingInDoc.Element("Config").Element("CurAudio");
                            if (settingRoot != null)
                            {
                                // If the old config had no CurAudio, ActiveAudio is empty and the
                                // new CurAudio is set to empty. If the new file has no CurAudio
                                // element, nothing is set, but the file is still saved again.
                                settingRoot.SetValue(ActiveAudio);
                            }
                            settingInDoc.Save(gIISRootFolderPath + "\\XMLConfig.xml");
                        }
                    }
                }

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Set Pool }\r\n";
                gWebFunc.ModifyRootPool(rootnid);

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Set Path }\r\n";
                gWebFunc.ModifyRootPath(rootnid, gIISRootFolderPath);

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Set Port }\r\n";
                // The existing HTTP binding is removed before the new one is added, so an empty
                // port string leaves the site without an HTTP binding. The HTTPS block below
                // follows the same rule.
                gWebFunc.RemoveRootPort(rootnid);
                if (gIISRootSitePort.Length > 0) //本站有設定Port
                {
                    int toport = Convert.ToInt32(gIISRootSitePort);
                    gWebFunc.ModifyRootPort(rootnid, toport);
                }

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Set HTTPS Port }\r\n";
                gWebFunc.RemoveRootHttpsPort(rootnid);
                if (gIISRootSiteHTTPSPort.Length > 0) //本站有設定Port
                {
                    int toport = Convert.ToInt32(gIISRootSiteHTTPSPort);
                    gWebFunc.ModifyRootHttpsPortWithCertFile(rootnid, toport, gIISRootSiteName, gPFXCertificateName, gPFXPassword);
                }

                // With HTTPSOnly set to "1", the HTTPS port is passed to WebConfigureAddHttpsPort.
                // Any other value passes an empty string.
                if (gRootSiteHttpsEnableOnly == "1")
                {
                    WebConfigureAddHttpsPort(gIISRootSiteHTTPSPort, gIISRootFolderPath);
                }
                else
                {
                    WebConfigureAddHttpsPort("", gIISRootFolderPath);
                }

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Set VirPool  }\r\n";
                DirectoryEntry newdir = new DirectoryEntry("IIS://localhost/w3svc");
                gWebFunc.ModifyRootVirPool(newdir, rootnid, "TorrinorAppPool");

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Restart IIS Web Site [" + gIISRootSiteName + "] }\r\n";
                gWebFunc.StartWebsite(gIISRootSiteName);

                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (Nstep++) + ": Save configure }\r\n";
                // The step result is the result of WriteWebIniCfg. The following
                // Read_Ini_IISSetting reloads the static fields from the ini that was just
                // written.
                flag = WriteWebIniCfg();

                Read_Ini_IISSetting();
 
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ "+ex.Message+" Ex10059; }\r\n";
            }
            return flag;
        }
        public static bool Check_AutoConfigure()
        {
            // Returns true when no site numbers are present, when any site path's last segment
            // contains IIS_TORRINOR, or when exactly one site exists and IISState is "Yes". An
            // exception is logged as Ex10063 and leaves the result as it stood.
            bool flag = false;
            try
            {
                int site_num = 0;
                // Counts the slots with a non-empty site number out of the 50.
                for (int i = 0; i < 50; i++)
                {
                    if (gRootSiteNum[i].Length > 0)
                    {
                        site_num++;
                    }
                }
                if (site_num > 0)
                {
                    for (int i = 0; i < 50; i++)
                    {
                        // The 128-element array is replaced at once by the Split result, so its
                        // size plays no part.
                        string[] tmpstr = new string[128];
                        // Only the last path segment is checked. "D:\Web\IIS_TORRINOR" matches, but
                        // "D:\IIS_TORRINOR\sub" gives "sub" and a trailing backslash gives "", and
                        // neither matches.
                        tmpstr = gRootSitePath[i].Split('\\');
                        // Contains is used rather than equality, so a last segment such as
                        // "IIS_TORRINOR_2" also matches.
                        if ((tmpstr.Length > 0) && (tmpstr[(tmpstr.Length - 1)].Contains("IIS_TORRINOR")))
                        {
                            flag = true;
                            break;
                        }


                    }
                }
                else
                {
                    flag = true;
                }

                // IISState "Yes" works once: it forces auto configuration for a single site and is
                // then cleared in the ini, so a later call no longer sees it.
                if (site_num == 1)
                {
                    if (gLicense.gIni.ReadValue("Setting", "IISState") == "Yes") 
                    {
                        flag = true;
                        gLicense.gIni.Writue("Setting", "IISState", "");
                    }
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10063; }\r\n";
            }
            return flag;
        }
   
    }
}

/*
 * Configures the local IIS web site on first install, writes its settings file, and checks for and
 * downloads an update package over HTTPS, all through static fields shared across the partial
 * MainForm class. WebIISConfigure_FisrtInstallAuto picks or creates the root site from the
 * gRootSite* slot arrays, redeploys its files while keeping user data, rebinds the site, and ends
 * by calling WriteWebIniCfg. CheckUpdateFile must run before LoadUpdateFile, because it finds the
 * serving port and fills the gCheckFirmwareWebsite* fields that the download uses to build its URL
 * and verify the result. Both update steps report their outcome through gupdatestate and the
 * appended warning log rather than by throwing. The remaining methods drive the start-up dialogs,
 * the license check and the Start button state.
 */
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using Novell.Directory.Ldap;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Cryptography.X509Certificates;
using IxbeNix.Main.Forms;
using IxbeNix.Main.Classes;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Returns true only when every step ran and WriteWebIniCfg confirmed the written settings;
        /// any exception is logged with Ex10069 and yields false. The steps run in a fixed order:
        /// choose the site, stop it, start the IIS services and pool, back up user data, unzip the
        /// new files, restore the data, create the site if needed, rebind name, pool, path and
        /// ports, then restart.
        /// </summary>
        public static bool WebIISConfigure_FisrtInstallAuto()
        {
            bool iret = false;
            try
            {
                // sslsiteid stays empty unless a site pointing at the root folder marker is found,
                // and that decides the single-site takeover below.
                string sslsiteid = "";
                int step = 0;
                int siteid = 0;
                int totlesite = 0;
                bool addwebsitestatus = false;
                string ssitename = "";
                FileAndFolderProcess fafolder;
                string lastAudio;

                // The slot arrays hold 50 entries; a slot counts as a site when its number string
                // is non-empty.
                for (int i = 0; i < 50; i++)
                {
                    if (gRootSiteNum[i].Length > 0)
                    {
                        totlesite = totlesite + 1;
                    }
                }
                int j;
                string[] array;
                if (totlesite > 0)
                {
                    // Looks for a site whose folder's last path segment contains the root folder
                    // marker. If several match, the last matching slot wins, because later hits
                    // overwrite earlier ones.
                    for (j = 0; j < 50; j++)
                    {
                        array = new string[128];
                        array = gRootSitePath[j].Split('\\');
                        if (array.Length != 0 && array[array.Length - 1].Contains("IIS_TORRINOR"))
                        {
                            sslsiteid = gRootSiteNum[j];
                            ssitename = gRootSiteName[j];
                            gIISRootSiteNum = gRootSiteNum[j];
                            gIISRootSiteName = gRootSiteName[j];
                            gIISRootFolderPath = gRootSitePath[j];
                            gIISRootSitePort = gRootSitePort[j, 0];
                            gIISRootSiteHTTPSPort = gRootSiteHTTPSPort[j, 0];
                            gRootSiteHttpsEnableOnly = "1";
                        }
                    }
                }
                else
                {
                    // With no sites at all, defaults are taken, and addwebsitestatus makes the
                    // site be created after the files are unpacked.
                    addwebsitestatus = true;
                    gIISRootSiteName = "MSM Enterprise Website";
                    gIISRootFolderPath = "C:\\IIS_TORRINOR";
                    gIISRootSitePort = "80";
                    gIISRootSiteHTTPSPort = "443";
                    gRootSiteHttpsEnableOnly = "1";
                }
                int k;
                // With exactly one site and no match, that site is adopted: its number is kept,
                // but it is later renamed and repointed to the default name, folder and ports.
                // With two or more sites and no match, the gIISRootSite* fields keep whatever
                // values they held before.
                if (totlesite == 1 && !(sslsiteid.Length > 0))
                {
                    for (k = 0; k < 50; k++)
                    {
                        if (gRootSiteNum[k].Length > 0)
                        {
                            ssitename = gRootSiteName[k];
                            gIISRootSiteNum = gRootSiteNum[k];
                            gIISRootSiteName = "MSM Enterprise Website";
                            gIISRootFolderPath = "C:\\IIS_TORRINOR";
                            gIISRootSitePort = "80";
                            gIISRootSiteHTTPSPort = "443";
                            gRootSiteHttpsEnableOnly = "1";
                            break;
                        }
                    }
                }
                // Every log line is a bracketed timestamp, "::" and a braced message, appended to
                // the shared warning string; step numbers count up from 0 in the order the steps
                // run.
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Start Fisrt Installation Auto Configure IIS Web Site [" + gIISRootSiteName + "] }\r\n";
                fafolder = new FileAndFolderProcess();
                // ssitename is the current name of the chosen site, which differs from
                // gIISRootSiteName when an existing site is being adopted, so both names are
                // stopped.
                if (ssitename.Length > 0)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Stop IIS Web Site [" + ssitename + "] }\r\n";
                    gWebFunc.StopWebsite(ssitename);
                }
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Stop IIS Web Site [" + gIISRootSiteName + "] }\r\n";
                gWebFunc.StopWebsite(gIISRootSiteName);
                // The services are started in this order before the application pool is created
                // and started, so the pool and site have their hosting services running.
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Start aspnet_state }\r\n";
                gWebFunc.StartService("aspnet_state");
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Start WAS }\r\n";
                gWebFunc.StartService("WAS");
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Start WMSVC }\r\n";
                gWebFunc.StartService("WMSVC");
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Start W3SVC }\r\n";
                gWebFunc.StartService("W3SVC");
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Start AppPool }\r\n";
                gWebFunc.CreateAppPool();
                gWebFunc.StartAppPool();
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Unzip IIS_TORRINOR }\r\n";
                lastAudio = "";
                // Audio, UploadFiles and ErrorLogs are copied to a temporary folder, and CurAudio
                // is read from XMLConfig.xml, so that they survive the unzip into the same folder.
                // Nothing is backed up when the folder does not exist yet, as on a fresh install.
                if (gIISRootFolderPath.Length > 0)
                {
                    if (Directory.Exists(gIISRootFolderPath))
                    {
                        if (!Directory.Exists("c:\\\\MSM_TEMP_DIR"))
                        {
                            Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR");
                        }
                        if (!Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\audio"))
                        {
                            Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\audio");
                        }
                        if (!Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\UploadFiles"))
                        {
                            Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\UploadFiles");
                        }
                        if (!Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs"))
                        {
                            Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs");
                        }
                        fafolder.CopyDirectory(gIISRootFolderPath + "\\audio", "c:\\\\MSM_TEMP_DIR\\\\audio");
                        fafolder.CopyDirectory(gIISRootFolderPath + "\\UploadFiles", "c:\\\\MSM_TEMP_DIR\\\\UploadFiles");
                        fafolder.CopyDirectory(gIISRootFolderPath + "\\ErrorLogs", "c:\\\\MSM_TEMP_DIR\\\\ErrorLogs");
                        if (File.Exists(gIISRootFolderPath + "\\XMLConfig.xml"))
                        {
                            XDocument xmlDoc = XDocument.Load(gIISRootFolderPath + "\\XMLConfig.xml");
                            // A config file without a Config root throws here, and the catch ends
                            // the method with false.
                            XElement rootXEType = xmlDoc.Element("Config").Element("CurAudio");
                            if (rootXEType != null)
                            {
                                lastAudio = rootXEType.Value;
                            }
                        }
                    }
                }
                // On a failed unzip the method returns false at once; the backup copies stay in
                // the temporary folder and none of the later steps run.
                if (!gWebFunc.UnzipFileToRoot(gIISRootFolderPath))
                {
                    return iret;
                }
                // Restores the backed-up folders over the freshly unpacked ones, deletes the
                // temporary folder and writes the saved CurAudio back. When no value was read
                // before, an empty string is written into the new file's element.
                if (gIISRootFolderPath.Length > 0)
                {
                    if (Directory.Exists("c:\\\\MSM_TEMP_DIR"))
                    {
                        fafolder.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\audio", gIISRootFolderPath + "\\audio");
                        fafolder.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\UploadFiles", gIISRootFolderPath + "\\UploadFiles");
                        fafolder.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs", gIISRootFolderPath + "\\ErrorLogs");
                        fafolder.DeleteDirectory("c:\\\\MSM_TEMP_DIR");
                        if (File.Exists(gIISRootFolderPath + "\\XMLConfig.xml"))
                        {
                            XDocument xmlDoc = XDocument.Load(gIISRootFolderPath + "\\XMLConfig.xml");
                            XElement rootXEType = xmlDoc.Element("Config").Element("CurAudio");
                            if (rootXEType != null)
                            {
                                rootXEType.SetValue(lastAudio);
                            }
                            xmlDoc.Save(gIISRootFolderPath + "\\XMLConfig.xml");
                        }
                    }
                }
                // A newly created site gets its number from IIS, so GetIISInfo reloads the slot
                // arrays and the number is found by matching the name.
                if (addwebsitestatus)
                {
                    gWebFunc.CreateRootWebSite(gIISRootSiteName, gIISRootFolderPath, gIISRootSitePort, gIISRootSiteHTTPSPort);
                    GetIISInfo();
                    for (int i = 0; i < 50; i++)
                    {
                        if (gIISRootSiteName == gRootSiteName[i])
                        {
                            gIISRootSiteNum = gRootSiteNum[i];
                            break;
                        }
                    }
                }
                // Convert.ToInt32 throws on an empty or non-numeric site number; the exception
                // ends the method with false through the catch.
                siteid = Convert.ToInt32(gIISRootSiteNum);

                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set SiteName }\r\n";
                // The site is stopped again after renaming, so the pool, path and bindings change
                // while it is down; it is started only at the end.
                gWebFunc.ModifyRootName(siteid, gIISRootSiteName);
                gWebFunc.StopWebsite(gIISRootSiteName);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set Pool }\r\n";
                gWebFunc.ModifyRootPool(siteid);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set Path }\r\n";
                gWebFunc.ModifyRootPath(siteid, gIISRootFolderPath);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set Port }\r\n";
                // Bindings are removed before the configured port is added, and with an empty port
                // string nothing is added back. A non-numeric port throws and ends the method with
                // false.
                gWebFunc.RemoveRootPort(siteid);
                if (gIISRootSitePort.Length > 0)
                {
                    int port80 = Convert.ToInt32(gIISRootSitePort);
                    gWebFunc.ModifyRootPort(siteid, port80);
                }
                
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set HTTPS Port }\r\n";
                gWebFunc.RemoveRootHttpsPort(siteid);
                if (gIISRootSiteHTTPSPort.Length > 0)
                {
                    int port443 = Convert.ToInt32(gIISRootSiteHTTPSPort);
                    // The HTTPS binding is made with the PFX certificate named by
                    // gPFXCertificateName and opened with gPFXPassword.
                    gWebFunc.ModifyRootHttpsPortWithCertFile(siteid, port443, gIISRootSiteName, gPFXCertificateName, gPFXPassword);
                }
                // When the HTTPS-only flag is "1", the HTTPS port is passed on to the site
                // configuration; otherwise an empty string is passed. Every branch above sets the
                // flag to "1", so the empty case is reached only when several sites exist, none
                // matched, and the flag holds an earlier value.
                if (gRootSiteHttpsEnableOnly == "1")
                {
                    WebConfigureAddHttpsPort(gIISRootSiteHTTPSPort, gIISRootFolderPath);
                }
                else
                {
                    WebConfigureAddHttpsPort("", gIISRootFolderPath);
                }
                

                
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Set VirPool  }\r\n";
                // The pool is assigned by its fixed name through the metabase path of the local
                // web service.
                gWebFunc.ModifyRootVirPool(new DirectoryEntry("IIS://localhost/w3svc"), siteid, "TorrinorAppPool");
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Restart IIS Web Site [" + gIISRootSiteName + "] }\r\n";
                gWebFunc.StartWebsite(gIISRootSiteName);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + (step++).ToString() + ": Save configure }\r\n";
                // The return value comes from WriteWebIniCfg alone; Read_Ini_IISSetting then
                // reloads the settings just written.
                iret = WriteWebIniCfg();
                Read_Ini_IISSetting();
            }
            catch (Exception er)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + er.Message + " Ex10069; }\r\n";
            }
            return iret;
        }

        /// <summary>
        /// Rebuilds the ini file in the root folder with the version, database credentials, client
        /// flag and site settings, then reads the version back. Returns true only when the value
        /// read equals MSMVersion; exceptions are logged with Ex10003 and give false.
        /// </summary>
        public static bool WriteWebIniCfg()
        {
            bool iret = false;
            try
            {
                string filepath;
                FileStream fs = null;
                string liencestr;
                // File.Create truncates an existing file, so keys from an earlier install are
                // dropped before the new values go in. The handle is closed at once so the file is
                // not held open during the writes.
                filepath = Path.Combine(gIISRootFolderPath, "MSM_IIS.ini");
                fs = File.Create(filepath);
                fs.Close();
                // The stored key is fetched, or created when empty. It is the key for the database
                // password's encryption, while the server name, user name and client flag go
                // through DO_DES.
                liencestr = gLicense.Get_Data_TORRINORKey();
                if (!(liencestr.Length > 0))
                {
                    liencestr = gLicense.Create_Data_TORRINORKey();
                }
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ write IIS ini version: " + MSMVersion + " }\r\n";
                gLicense.gIni.Writue("Setting", "IISVersion", MSMVersion, filepath);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ write IIS ini MySQLPassWord  }\r\n";
                gLicense.gIni.Writue("Setting", "MySQLServerName", gLicense.gDes.DO_DES(gMySQLServerName), filepath);
                gLicense.gIni.Writue("Setting", "MySQLUserName", gLicense.gDes.DO_DES(gMySQLUserName), filepath);
                gLicense.gIni.Writue("Setting", "MySQLPassWord", gLicense.Get_Data_TORRINOR_AESEncryot(gMySQLPassword, liencestr), filepath);
                gLicense.gIni.Writue("Setting", "ClientSet", gLicense.gDes.DO_DES(gMSMForMultiClientFlag), filepath);
                // Site name, root folder, certificate name and HTTPS flag are written in plain
                // text through the overload that takes no file argument.
                gLicense.gIni.Writue("Setting", "SiteName", gIISRootSiteName);
                gLicense.gIni.Writue("Setting", "IISRoot", gIISRootFolderPath);
                gLicense.gIni.Writue("Setting", "CertName", gPFXCertificateName);
                gLicense.gIni.Writue("Setting", "HTTPSOnly", gRootSiteHttpsEnableOnly);
                // The PFX password is written to its own file, given by Get_PfxFilePath, not to
                // the ini.
                gLicense.gDes.DO_DES_ToFile(gPFXPassword, gLicense.Get_PfxFilePath());
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Config IIS OK }\r\n";
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking IIS configure again... }\r\n";
                string iniVer = "";
                // Reading IISVersion back is the only check; the other keys are not re-read.
                iniVer = gLicense.gIni.ReadValue("Setting", "IISVersion", filepath);
                if (MSMVersion != iniVer)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Fail }\r\n";
                }
                else
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ OK }\r\n";
                    iret = true;
                }
            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10003; }\r\n";
            }
            return iret;
        }

        /// <summary>
        /// Accepts a server certificate only when chain, name and availability checks all passed,
        /// and any SslPolicyErrors flag rejects it. Both update methods install it as the
        /// process-wide ServicePointManager callback, so it then applies to every later HTTPS
        /// request in the process.
        /// </summary>
        public static bool CheckValidationResult(object sender,
        System.Security.Cryptography.X509Certificates.X509Certificate certificate,
        System.Security.Cryptography.X509Certificates.X509Chain chain,
        System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns true when the server's version is newer than the local one, setting gupdatestate
        /// to 3 in that case or 2 otherwise. On an exception it logs Ex10072 and leaves
        /// gupdatestate and the gCheckFirmwareWebsite* fields as they were. TLS 1.2 is forced for
        /// the requests.
        /// </summary>
        public static bool CheckUpdateFile()
        {
            bool iret = false;
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string checkfilepath = "";
                string urlcheck = "";
                string tempdir = gDownloadFirmwareWebsiteFileDir;
                string tempverstr = "";
                string xmlfilever = "";
                string xmlfilename = "";
                string xmlfiledate = "";
                string xmlfiledir = "";
                string xmlfilereleaseNotes = "";
                string xmlfileCRC = "";
                // The firmware site's address up to its port, when the settings name one.
                string siteURL = gLicense.gIni.ReadValue("Setting", "FirmwareWebsiteURL");
                if (siteURL.Length > 0)
                {
                    gDefaultFirmwareWebsiteHttpsURL = siteURL;
                }
                if (Directory.Exists(tempdir)==false)
                {
                    Directory.CreateDirectory(tempdir);
                }
                if (Directory.Exists(tempdir) == false)
                {
                    Directory.CreateDirectory(tempdir);
                }
                checkfilepath = gDownloadFirmwareWebsiteFileDir + gDefaultFirmwareWebsiteXMLName;

                try
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Start to check new version file... }\r\n";
                    // Tries each port from the Min to the Max setting inclusive, building the base
                    // URL plus the port, "/" and the XML name. The first port that returns the
                    // file is kept in gCheckFirmwareWebsiteHttpsPort for LoadUpdateFile; if none
                    // answers, that field keeps its earlier value.
                    for (int i = gDefaultFirmwareWebsiteHttpsPortRangeMin; i <= gDefaultFirmwareWebsiteHttpsPortRangeMax; i++)
                    {
                        urlcheck = gDefaultFirmwareWebsiteHttpsURL + i.ToString() + "/" + gDefaultFirmwareWebsiteXMLName;
                        // Any stale copy is deleted before each attempt, so the file existing
                        // afterwards means this port served it. A failed request, including the
                        // 3-second timeout, is ignored and the next port is tried.
                        if (File.Exists(checkfilepath))
                        {
                            File.Delete(checkfilepath);
                        }
                        try
                        {
                            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(urlcheck);
                            req.Timeout = 3000;
                            req.KeepAlive = false;
                            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                            Stream stream = resp.GetResponseStream();
                            using (Stream outstream = File.Create(checkfilepath))
                            {
                                stream.CopyTo(outstream);
                            }
                            resp.Close();
                        }
                        catch(Exception err)
                        {
                        }
                        if (File.Exists(checkfilepath))
                        {
                            gCheckFirmwareWebsiteHttpsPort = i;
                            warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checked new version file[" + gCheckFirmwareWebsiteHttpsPort.ToString() + "]; }\r\n";
                            break;
                        }
                    }
                }
                catch (Exception err)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + err.Message + " Ex10067; }\r\n";
                }

                // Reads Ver, Name, Date, DIR, ReleaseNotes and CRC under Firmware and the fixed
                // type element, and a missing element leaves its value empty. If no port served
                // the file, everything stays empty and iret stays false.
                if (File.Exists(checkfilepath))
                {
                    XDocument xmlDoc = XDocument.Load(checkfilepath);
                    if (xmlDoc != null)
                    {
                        XElement rootXEType = xmlDoc.Element("Firmware");
                        if (rootXEType != null)
                        {
                            string firmwaretype = "";
                            firmwaretype = "MSM-Eterprise";
                            XElement rootXEType1 = rootXEType.Element(firmwaretype);
                            if (rootXEType1 != null)
                            {
                                XElement rootXE = rootXEType1.Element("Ver");
                                if (rootXE != null)
                                {
                                    xmlfilever = rootXE.Value;
                                }
                                XElement rootXE1 = rootXEType1.Element("Name");
                                if (rootXE1 != null)
                                {
                                    xmlfilename = rootXE1.Value;
                                }
                                XElement rootXE2 = rootXEType1.Element("Date");
                                if (rootXE2 != null)
                                {
                                    xmlfiledate = rootXE2.Value;
                                }
                                XElement rootXE3 = rootXEType1.Element("DIR");
                                if (rootXE3 != null)
                                {
                                    xmlfiledir = rootXE3.Value;
                                }
                                XElement rootXE4 = rootXEType1.Element("ReleaseNotes");
                                if (rootXE4 != null)
                                {
                                    xmlfilereleaseNotes = rootXE4.Value;
                                }
                                XElement rootXE5 = rootXEType1.Element("CRC");
                                if (rootXE5 != null)
                                {
                                    xmlfileCRC = rootXE5.Value;
                                }
                            }
                        }
                    }
                    // The local version is MSMVersion without its first four characters, split on
                    // dots. Only the first three parts are used, missing parts count as 0, and a
                    // non-numeric part on either side throws into the outer catch.
                    tempverstr = MSMVersion.Substring(4, MSMVersion.Length - 4);
                    string[] locVerarray = tempverstr.Split('.');
                    int[] vertemp = new int[3];
                    int[] vertemp1 = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        vertemp[i] = 0;
                        vertemp1[i] = 0;
                    }
                    if (xmlfilever.Length > 0)
                    {
                        string[] Verarray = xmlfilever.Split('.');
                        for (int i = 0; i < Verarray.Length && i < 3; i++)
                        {
                            vertemp1[i] = Convert.ToInt32(Verarray[i]);
                        }
                    }
                    for (int i = 0; i < locVerarray.Length && i < 3; i++)
                    {
                        vertemp[i] = Convert.ToInt32(locVerarray[i]);
                    }
                    // Compares major, then minor, then patch; each test requires the earlier parts
                    // to be equal, so together they mean the server version is strictly greater.
                    // For local 2.1.5 and server 2.2.0, vertemp is {2,1,5} and vertemp1 is
                    // {2,2,0}: the majors are equal and 2 > 1, so the result is true. Equal
                    // versions, or server 2.0.9, give false.
                    if (vertemp1[0] > vertemp[0])
                    {
                        iret = true;
                    }
                    if (vertemp1[0] == vertemp[0] && vertemp1[1] > vertemp[1])
                    {
                        iret = true;
                    }
                    if (vertemp1[0] == vertemp[0] && vertemp1[1] == vertemp[1] && vertemp1[2] > vertemp[2])
                    {
                        iret = true;
                    }
                }
                // These fields are overwritten even when nothing was fetched, so a failed check
                // blanks the name, directory and CRC that LoadUpdateFile depends on.
                gCheckFirmwareWebsiteFileVer = xmlfilever;
                gCheckFirmwareWebsiteFileDir = xmlfiledir;
                gCheckFirmwareWebsiteFileName = xmlfilename;
                gCheckFirmwareWebsiteFileReleaseNotes = xmlfilereleaseNotes;
                gCheckFirmwareWebsiteFileReleaseDate = xmlfiledate;
                gCheckFirmwareWebsiteFileCRC = xmlfileCRC;
                if (!iret)
                {
                    gupdatestate = 2;
                }
                else
                {
                    gupdatestate = 3;
                }
            }
            catch (Exception er)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + er.Message + " Ex10072; }\r\n";
            }
            return iret;
        }

        /// <summary>
        /// WebClient raises this when the async download finishes, fails or is cancelled; clearing
        /// gLoadingFlag ends the wait loop in LoadUpdateFile.
        /// </summary>
        public static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            gLoadingFlag = false;
        }
        /// <summary>
        /// Stores the latest percentage, which LoadUpdateFile compares against its last sample to
        /// detect a stalled download.
        /// </summary>
        public static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            gparvalue = e.ProgressPercentage;
        }

        /// <summary>
        /// Downloads the package described by CheckUpdateFile's results, verifies its CRC32 and
        /// unzips it into the download folder. The outcome goes to gupdatestate: 7 for a stalled
        /// download, 0 when cancelled, 5 when the CRC check or unzip fails, 6 when the package is
        /// ready. gPopupUpdateFormFlag is raised only with 5 or 6, and the calling thread is
        /// blocked while the download runs.
        /// </summary>
        public static void LoadUpdateFile()
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                bool checkok = false;
                bool loadflag = true;
                string checkfilepath = "";
                string urlcheck = "";
                string tempdir = gDownloadFirmwareWebsiteFileDir;
                if (Directory.Exists(tempdir) == false)
                {
                    Directory.CreateDirectory(tempdir);
                }
                if (Directory.Exists(tempdir) == false)
                {
                    Directory.CreateDirectory(tempdir);
                }
                // The URL is the base, the port found by CheckUpdateFile, "/", DIR, "/" and Name.
                // The local path is the download folder string joined directly with Name, so that
                // folder string must end with a separator.
                urlcheck = gDefaultFirmwareWebsiteHttpsURL + gCheckFirmwareWebsiteHttpsPort.ToString() + "/" + gCheckFirmwareWebsiteFileDir + "/" + gCheckFirmwareWebsiteFileName;
                checkfilepath = gDownloadFirmwareWebsiteFileDir + gCheckFirmwareWebsiteFileName;

                try
                {
                    // A file already present whose CRC32, written as a decimal string, equals the
                    // expected CRC is reused: the download is skipped and progress is set to 100.
                    // Read errors here are ignored and lead to a fresh download.
                    if (File.Exists(checkfilepath))
                    {
                        try
                        {
                            FileStream tempfile = File.OpenRead(checkfilepath);
                            byte[] bFileContent_temp = new byte[tempfile.Length];
                            tempfile.Read(bFileContent_temp, 0, bFileContent_temp.Length);
                            tempfile.Close();
                            UInt32 temppp = GetCRC32(bFileContent_temp);
                            string temppp1 = temppp.ToString();
                            if (temppp1 == gCheckFirmwareWebsiteFileCRC)
                            {
                                loadflag = false;
                                gLoadingFlag = false;
                                gparvalue = 100;
                            }
                        }
                        catch (Exception err_close)
                        {
                        }
                    }
                }
                catch (Exception err)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + err.Message + "  Ex91240; }\r\n";
                }
                bool downloadtimeoutflag = false;
                try
                {
                    if (loadflag)
                    {
                        WebClient client = new WebClient();
                        client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                        client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                        gparvalue = 0;
                        gLoadingFlag = true;
                        int overtimecount = 0;
                        int lastprog = 0;
                        client.DownloadFileAsync(new Uri(urlcheck), checkfilepath);
                        // Polls every 10 seconds until the completion handler clears gLoadingFlag
                        // or gCancelingFlag is set. Every 30 polls, about five minutes, progress
                        // is compared with the previous sample, and unchanged progress stops the
                        // wait and marks a timeout. For example, 40% at one sample and still 40%
                        // 300 seconds later gives a timeout, and a cancel can take up to 10
                        // seconds to be noticed.
                        while (gLoadingFlag && !gCancelingFlag)
                        {
                            Thread.Sleep(10000);
                            overtimecount++;
                            if (overtimecount >= 30)
                            {
                                overtimecount = 0;
                                if (gparvalue == lastprog)
                                {
                                    gLoadingFlag = false;
                                    downloadtimeoutflag = true;
                                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Download TimeOut at " + gparvalue.ToString() + "%; }\r\n";
                                }
                                else
                                {
                                    lastprog = gparvalue;
                                }
                            }
                        }
                        // CancelAsync stops a transfer that is still running after a timeout or
                        // cancel; after a normal completion there is nothing left to stop.
                        client.CancelAsync();
                        client.Dispose();
                    }
                }
                catch (Exception err)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + err.Message + " Ex10074; }\r\n";
                }

                // A timeout takes precedence over a cancel. A cancel resets gCancelingFlag so the
                // next attempt starts clear, and neither path raises gPopupUpdateFormFlag.
                if (downloadtimeoutflag)
                {
                    gupdatestate = 7;
                }
                else if (gCancelingFlag)
                {
                    gCancelingFlag = false;
                    gupdatestate = 0;
                }
                else
                {
                    // The downloaded file is accepted only when its CRC32 matches the value from
                    // the XML; a missing file or a read error leaves checkok false, which gives
                    // state 5.
                    if (File.Exists(checkfilepath))
                    {
                        try
                        {
                            FileStream tempfile = File.OpenRead(checkfilepath);
                            byte[] bFileContent_temp = new byte[tempfile.Length];
                            tempfile.Read(bFileContent_temp, 0, bFileContent_temp.Length);
                            tempfile.Close();
                            UInt32 temppp = GetCRC32(bFileContent_temp);
                            string temppp1 = temppp.ToString();
                            if (temppp1 == gCheckFirmwareWebsiteFileCRC)
                            {
                                checkok = true;
                            }
                        }
                        catch (Exception err_close)
                        {
                        }
                    }
                    if (checkok)
                    {
                        checkok = false;
                        ZipFilesProcess ziphandle = new ZipFilesProcess();
                        // The unzip into the download folder is tried up to three times, stopping
                        // at the first success; each failure is logged.
                        for (int i = 0; i < 3; i++)
                        {
                            if (!ziphandle.UnZip(checkfilepath, tempdir))
                            {
                                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Unzip update file fail }\r\n";
                                
                            }
                            else
                            {
                                checkok = true;
                                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Unzip update file OK }\r\n";
                                break;
                            }
                        }
                    }
                    if (!checkok)
                    {
                        gupdatestate = 5;
                    }
                    else
                    {
                        // The extracted folder is taken as the package name minus its last four
                        // characters plus a backslash, so a name such as pkg.zip gives pkg\. A
                        // name of four characters or fewer gives state 5.
                        if (gCheckFirmwareWebsiteFileName.Length > 4)
                        {
                            gDownloadFirmwareExeDir = gCheckFirmwareWebsiteFileName.Substring(0, gCheckFirmwareWebsiteFileName.Length - 4) + "\\";
                            gupdatestate = 6;
                        }
                        else
                        {
                            gupdatestate = 5;
                        }
                    }
                    gPopupUpdateFormFlag = true;
                }
            }
            catch (Exception er)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + er.Message + " Ex10075; }\r\n";
            }
        }

        /// <summary>
        /// Shows the starting dialog modally, so the calling thread waits here until it closes; the
        /// dialog is kept in gStarting.
        /// </summary>
        void StartingProcess()
        {
            try
            {
                gStarting = new Starting();
                gStarting.ShowDialog();
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Waits three seconds, then stores the device limit from the local license check in
        /// gLimitDeviceSum. A negative Get_Auth result opens the registration dialog, which blocks
        /// this thread until it closes; errors are logged with Ex11004.
        /// </summary>
        void LicenseProcess()
        {
            try
            {
                Thread.Sleep(3000);
                gLimitDeviceSum = gLicense.Check_LocalLicense();
                if (gLicense.Get_Auth() < 0)
                {
                    LicenseNoteFormDisplay();
                }
            }
            catch (Exception er)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + er.Message + " Ex11004; }\r\n";
            }

        }

        /// <summary>
        /// Shows the license registration form modally; any exception it raises is caught and
        /// ignored.
        /// </summary>
        void LicenseNoteFormDisplay()
        {
            try
            {
                LicenseRegisteForm lcform = new LicenseRegisteForm();
                lcform.ShowDialog();
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Switches the form into the receiving state: the delete item, IP type box and port box
        /// are locked, the button reads Stop, and ClientThreadStop is cleared. The status text goes
        /// through statusStrip1.Invoke, which runs the callback on the control's UI thread; errors
        /// are logged with Ex10004.
        /// </summary>
        void setbtnStart()
        {
            try
            {
                delToolStripDelSqlDataItem.Enabled = false;
                comboBoxIPType.Enabled = false;
                ClientThreadStop = false;
                btnStart.Text = "Stop";
                porttext.Enabled = false;
                statusStrip1.Invoke(new showStatusCallBack_bg(showStatusCallBack), "Receiving...");
            }
            catch (Exception er)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + er.Message + " Ex10004; }\r\n";
            }
        }
    }
}

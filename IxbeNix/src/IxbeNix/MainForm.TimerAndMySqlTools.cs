/*
 * Main form background work. A timer tick flushes the log, refreshes status labels and carries out
 * deferred requests, while an endless polling loop reads device counts and the server version from
 * the database for the tick to display. The two sides share static fields. Any code appends
 * messages to warning; Write_Log moves them to oldwarning and the log file; the tick shows both in
 * textBox3. The polling loop writes gSQLConnectFlag, the online and offline counts and
 * gMySQLVersion. The remaining methods back menu items: database backup and import through the
 * mysql command-line tools, multi-client table setup, saving the connection settings and printing
 * TLS stream details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices;
using System.Linq;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;

using System.Configuration;
using IxbeNix.Main.Forms;
using MSM;


namespace IxbeNix
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Timer handler. Intervals here are counted in ticks, not seconds. The outer catch
        /// discards any exception, so one failing step only ends the current tick.
        /// </summary>
        private void timer_main_Tick(Object sender, EventArgs e)
        {
            try
            {

                gLogTimeCnt++;
                // Every fifth tick the log is flushed. With gLogTimeCnt at 4, this tick makes it
                // 5, resets it to 0 and writes.
                if (gLogTimeCnt >= 5)
                {
                    gLogTimeCnt = 0;
                    // The file is read back only while oldwarning is empty. Once it holds text,
                    // later flushes append to the in-memory copy instead of rereading the file.
                    if (oldwarning.Length <= 0)
                    {
                        Read_Log();
                    }
                    Write_Log();
                }

                // Everything below waits for gTimeWorkFlag; until the flag is set, only log
                // handling runs.
                if (gTimeWorkFlag == false) return;

                if (gResetTLSFlag)
                {
                    // The flag is cleared before the reset, so one request causes one reset.
                    gResetTLSFlag = false;
                    ResetSSLVerAndStartMSM();
                }

                if (gLimitDeviceSum > 0)
                {

                    // A limit of 5 or more shows the plain title; 1 to 4 shows the trial title,
                    // and so does 0 or less in the else branch.
                    if (gLimitDeviceSum > 4)
                    {
                        //Has License
                        this.Text = "MSM Server";
                    }
                    else
                    {
                        this.Text = "MSM Server (Trial Version)";
                    }

                }
                else
                {
                    this.Text = "MSM Server (Trial Version)";
                }

                
                // Shows the logged history plus messages not yet flushed; the box is rebuilt on
                // every tick.
                textBox3.Text = oldwarning + warning;

                // gTimetickCount counts down once per tick. When it is 0 it is set to 5 and then
                // decremented to 4 below, so starting from 0 the refresh runs on the first tick
                // and every fifth tick after.
                if (gTimetickCount == 0)
                {
                    gTimetickCount = 5;
                    // Exceptions from the three checks are discarded here, so the labels below
                    // still update.
                    try
                    {
                        CheckServiceStatus();
                        CheckMySQLStatus();
                        CheckIISStatus();
                    }catch(Exception x0)
                    {

                    }

                    // gSQLConnectFlag and the device counts are written by UpdateNLStatusFromMySQL
                    // and only read here, so they show the last completed polling pass.
                    if (gSQLConnectFlag)
                    {
                        labelSQLConnectStatus.Text = "Connected";
                    }
                    else
                    {
                        labelSQLConnectStatus.Text = "Disconnect";
                    }

                    multiClientConfigureToolStripMenuItem.Enabled = gSQLConnectFlag;

                    labOnlineDev.Text = gOnlineDeviceCnt.ToString();
                    labelOfflineDev.Text = gOfflineDeviceCnt.ToString();
                    labelMainPageControlCenterID.Text = gControlCenterID;
                }
                gTimetickCount--;

                if (ClientThreadStop)
                {
                    btnStart.Text = "Start";
                    comboBoxIPType.Enabled = true;
                    porttext.Enabled = true;
                    delToolStripDelSqlDataItem.Enabled = true;
                    // Invoke runs the status label update on the thread that owns statusStrip1.
                    statusStrip1.Invoke(new showStatusCallBack_bg(showStatusCallBack), "Stop ");
                }

                // The request flag is cleared first, so one request opens at most one window, and
                // only when gUpdateFormShowFlag is false.
                if (gPopupUpdateFormFlag)
                {
                    gPopupUpdateFormFlag = false;
                    if (gUpdateFormShowFlag == false)
                    {
                        Thread m_upgradeFormThread = new Thread(StartUpdate);
                        // As a background thread it does not keep the process running after the
                        // main form closes.
                        m_upgradeFormThread.IsBackground = true;
                        m_upgradeFormThread.Start();
                    }
                }

                if (gMSMexitflag)
                {
                    gMSMexitflag = false;
                    // install new MSM.
                    // then close MSM.

                    string picfilepath = gDownloadFirmwareWebsiteFileDir + gDownloadFirmwareExeDir + gDownloadFirmwareExeName;
                    // The installer path is built by plain concatenation, so each directory part
                    // must end with a separator. The installer is started without waiting, and the
                    // form closes right after.
                    RunInstallNewMSM(picfilepath);

                    this.Close();
                }

            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// ShowDialog on this worker thread runs its own modal message loop, separate from the main
        /// form's UI thread.
        /// </summary>
        private void StartUpdate()
        {
            UpgradeForm frm = new UpgradeForm();
            frm.ShowDialog();
        }

        /// <summary>
        /// Runs only when gMSMForMultiClientFlag is the string "1". It creates the database and
        /// multi-client tables, and trims each registered user's group list to the groups named in
        /// admin's group list. It then writes an admin row and seeds the home and configure tables
        /// for admin from the single-user tables. Each of the two stages catches its own exceptions
        /// into warning, so a failure in the first stage still lets the second run.
        /// </summary>
        private void InitMultiClientAllSQLData()
        {
            try
            {
                if (gMSMForMultiClientFlag == "1")
                {
                    int errorCode = 0;

                    // Create SQL database
                    DatabaseOperationClass dbOperation = new DatabaseOperationClass();
                    // The database is created before connecting; neither call's return value is
                    // used here.
                    dbOperation.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    dbOperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    try
                    {

                        // A non-zero result means the table is missing, the same convention as the
                        // existence tests in the startup checks.
                        if (dbOperation.isMultiClientTable() != 0)
                        {
                            // create MultiClient table
                            dbOperation.createMultiClientTable();
                        }

                        if (dbOperation.isNL4UserRegisterTable() != 0)
                        {
                            // create NL4UserRegister table
                            dbOperation.createNL4UserRegisterTable();
                        }

                        List<NL4UserRegisterClass> nl4UserRegisterList = new List<NL4UserRegisterClass>();
                        // errorCode holds the number of users read. A value of 0 or less drops the
                        // multi-client table instead of updating it.
                        errorCode = dbOperation.queryNL4UserRegisterData(ref nl4UserRegisterList);
                        if (errorCode > 0)
                        {
                            List<GroupManageClass> mglist = new List<GroupManageClass>();
                            // mgcount bounds the scan of mglist below.
                            int mgcount = dbOperation.queryGroupManage("admin", ref mglist);

                            for (int j = 0; j < errorCode; j++)
                            {
                                string mgname = "";
                                MultiClientClass mcvalue = new MultiClientClass();
                                mcvalue.UserName = nl4UserRegisterList[j].UserName;
                                int qerror = dbOperation.queryMultiClientData(mcvalue.UserName, ref mcvalue);
                                // Mac_Group2 is a comma-separated list. Split always returns at
                                // least one element, so an empty list gives one empty name, and
                                // that name matches nothing because empty group names are skipped.
                                string[] gpname = mcvalue.Mac_Group2.Split(',');
                                if (gpname.Length > 0)
                                {
                                    for (int g = 0; g < gpname.Length; g++)
                                    {
                                        // A group is kept only if admin's list has a non-empty
                                        // entry with exactly that name. For example, "A,B,C" with
                                        // admin groups A and C becomes "A,C", in the user's order.
                                        for (int f = 0; f < mgcount; f++)
                                        {
                                            if (mglist[f].Name.Length > 0)
                                            {
                                                if (mglist[f].Name == gpname[g])
                                                {
                                                    if (mgname.Length > 0) mgname += ",";
                                                    mgname += gpname[g];
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                mcvalue.SelectType = 0;
                                mcvalue.Mac_Group2 = mgname;
                                // Each user row is reset to SelectType 0 with the trimmed groups.
                                // A non-zero add result leads to a modify of the existing row
                                // instead.
                                qerror = dbOperation.addMultiClientData(mcvalue);
                                if (qerror != 0)
                                {
                                    dbOperation.modifyMultiClientData(mcvalue.UserName, mcvalue);
                                }
                            }
                        }
                        else
                        {
                            // delete MultiClient table
                            dbOperation.deleteTable(gSQLTableInfo.MultiClientManagerTable_Info.TableName);
                        }

                        // Recreates the table when the else branch above dropped it, so the admin
                        // row below has a table to go into.
                        if (dbOperation.isMultiClientTable() != 0)
                        {
                            // create MultiClient table
                            dbOperation.createMultiClientTable();
                        }
                        MultiClientClass mcClass = new MultiClientClass();
                        mcClass.UserName = "admin";
                        // The admin row has SelectType 9999 and empty group lists; here a positive
                        // add result leads to a modify.
                        mcClass.SelectType = 9999;
                        mcClass.Mac_Group1 = "";
                        mcClass.Mac_Group2 = "";
                        errorCode = dbOperation.addMultiClientData(mcClass);
                        if (errorCode > 0)
                        {
                            errorCode = dbOperation.modifyMultiClientData(mcClass.UserName, mcClass);
                        }

                    }
                    catch (Exception e)
                    {
                        warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex53322254031; }\r\n";
                    }
                    try
                    {
                        // Seeds the home table only when it is missing. The admin row takes the
                        // alert flag and the control center ID and name from their tables when
                        // those tables exist; otherwise it keeps the class defaults. The table is
                        // created just before the insert.
                        if (dbOperation.isMultiUserHomeTable() != 0)
                        {
                            // create MultiUserHome table
                            MultiUserHomeClass multiclass = new MultiUserHomeClass();
                            multiclass.UserName = "admin";
                            if (dbOperation.isAlertEnableTable() == 0)
                            {
                                // Read Alert ON/OFF
                                AlertEnableClass alertclass = new AlertEnableClass();
                                dbOperation.queryAlertEnable(ref alertclass);
                                multiclass.Altert = alertclass.AlertSbit;
                            }
                            if (dbOperation.isControlCenterInformationTable() == 0)
                            {
                                // Read My Control Center, MSM ID, Name
                                ControlCenterClass cclass = new ControlCenterClass();
                                dbOperation.queryControlCenterInformation(ref cclass);
                                multiclass.CenterID = cclass.ControlCenterID;
                                multiclass.CenterName = cclass.ControlCenterName;
                            }
                            dbOperation.createMultiUserHomeTable();
                            errorCode = dbOperation.addMultiUserHome(multiclass);
                            if (errorCode > 0)
                            {
                                errorCode = dbOperation.modifyMultiUserHome(multiclass.UserName, multiclass);
                            }
                        }

                        // Same pattern for the configure table. Email values are copied field by
                        // field only when the email settings table exists.
                        if (dbOperation.isMultiUserConfigureTable() != 0)
                        {
                            // create MultiUserConfigure table
                            MultiUserConfigureClass multiclass = new MultiUserConfigureClass();
                            multiclass.UserName = "admin";
                            if (dbOperation.isEmailSettingTable() == 0)
                            {
                                // Read Email value
                                EmailSettingsClass eclass = new EmailSettingsClass();
                                dbOperation.queryEmailSettingData(ref eclass);
                                multiclass.Authentication = eclass.Authentication;
                                multiclass.ReceiveEmailAddress1 = eclass.ReceiveEmailAddress1;
                                multiclass.ReceiveEmailAddress2 = eclass.ReceiveEmailAddress2;
                                multiclass.ReceiveEmailAddress3 = eclass.ReceiveEmailAddress3;
                                multiclass.ReceiveEmailAddress4 = eclass.ReceiveEmailAddress4;
                                multiclass.SendEmail = eclass.SenderEmail;
                                multiclass.SendEmailPassword = eclass.SenderEmailPassword;
                                multiclass.SendSMTP_Server = eclass.SenderSMTP_Server;
                                multiclass.SMTP_Port = eclass.SMTP_Port;
                                multiclass.TLS = eclass.TLS;
                            }
                            dbOperation.createMultiUserConfigureTable();
                            errorCode = dbOperation.addMultiUserConfigure(multiclass);
                            if (errorCode > 0)
                            {
                                errorCode = dbOperation.modifyMultiUserConfigure(multiclass.UserName, multiclass);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex53031; }\r\n";
                    }
                    // Reached after both stages, because each catches its own exceptions. An
                    // exception from the create or connect calls above goes to the outer catch and
                    // skips this close.
                    dbOperation.closeDatabase();
                }
            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex553031; }\r\n";
            }
        }

        /// <summary>
        /// Endless polling loop meant for a worker thread. Each pass opens a new connection, counts
        /// rows whose connect status contains "On" as online and all others as offline, reads the
        /// server version, closes and publishes the four results. For example, statuses "On", "Off"
        /// and "Online" give 2 online and 1 offline.
        /// </summary>
        private void UpdateNLStatusFromMySQL()
        {

            try
            {
                // Update From SQL Data [Connect Status]
                int errorCode = 0;
                bool connectResult = false;
                int onlineCnt = 0;
                int offlineCnt = 0;
                string mySQLVersion = "NULL";
                while (true)
                {
                    // Values are reset on every pass, so a failed pass publishes false, zero
                    // counts and "NULL" instead of the previous pass's values.
                    errorCode = 0;
                    onlineCnt = 0;
                    offlineCnt = 0;
                    mySQLVersion = "NULL";
                    List<NL4StructClass> nl4DataList = new List<NL4StructClass>();
                    try
                    {
                        DatabaseOperationClass dboperation = new DatabaseOperationClass();
                        connectResult = dboperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                        try
                        {
                            if (connectResult)
                            {
                                // A return of 0 means the table exists; when it is missing, both
                                // counts stay 0 and only the version is read.
                                if (dboperation.isNL4DataTable() == 0)
                                {
                                    // NL4Data
                                    errorCode = dboperation.queryNL4Data(ref nl4DataList);
                                    for (int i = 0; i < nl4DataList.Count; i++)
                                    {
                                        if (nl4DataList[i].NL4ConnectStatus.Contains("On"))
                                        {
                                            onlineCnt++;
                                        }
                                        else
                                        {
                                            offlineCnt++;
                                        }
                                    }
                                }
                                string sqlCmd = "select version()";
                                mySQLVersion = dboperation.executeQuery(sqlCmd);
                            }
                            
                        }
                        catch (Exception e)
                        {

                        }
                        // Placed after the inner catch, so the connection is closed even when a
                        // query throws.
                        dboperation.closeDatabase();
                    }
                    catch (Exception e)
                    {

                    }

                    // These four fields are the loop's only output; the timer tick reads them for
                    // its labels.
                    gSQLConnectFlag = connectResult;
                    gOnlineDeviceCnt = onlineCnt;
                    gOfflineDeviceCnt = offlineCnt;
                    gMySQLVersion = mySQLVersion;
                    // Pauses 10 ms between passes; the connection is reopened on every pass.
                    Thread.Sleep(10);
                }
            }
            catch (Exception e)  { 
            }
           
        }

        /// <summary>
        /// Shows the status of the Windows service named "CalriTro". ServiceController reads the
        /// status when Status is accessed, and for a service that does not exist that access
        /// throws, so the catch shows the not-installed text.
        /// </summary>
        private void CheckServiceStatus()
        {
            // Check MSM Service
            try
            {

                ServiceController sc = new ServiceController("CalriTro");
                labelServiceStatus.Text = sc.Status.ToString();
            }
            catch(Exception sce)
            {
                labelServiceStatus.Text = "CalriTro is not installed";
            }
            try
            {
                // Certificate verification reads Enabled only for the exact value "Yes"; any other
                // value, including "yes", reads Disabled.
                labelTLSver.Text = gTLS_Ver;
                // Check Certificate Verification Status
                if (gTLS_CertEnable == "Yes")
                {
                    labelCertificateVerificationStatus.Text = "Enabled";
                }
                else
                {
                    labelCertificateVerificationStatus.Text = "Disabled";
                }
                // Check Certificate Name
                if (gTLS_CertName.Length > 0)
                {
                    labelPFXVerficationCertificateValue.Text = gTLS_CertName;
                }
                else
                {
                    labelPFXVerficationCertificateValue.Text = "TORRINOR Server PFX Certificate";
                }
                if (gHightTLSFlag)
                {
                    labelHighCipherSuite.Text = "Enabled";
                }
                else
                {
                    labelHighCipherSuite.Text = "Disabled";
                }
            }catch(Exception e1){ }
        }


        /// <summary>
        /// Reads the state of site number gIISRootSiteNum through the IIS ADSI provider path and
        /// maps the ServerState codes 1 to 7 to the texts below. Anything else shows "NULL".
        /// </summary>
        private void CheckIISStatus()
        {
            
            //Check IIS Status
            try
            {
                string serverStatus ="";
                try
                {
                    DirectoryEntry dr = new DirectoryEntry("IIS://localhost/W3SVC");
                    DirectoryEntry drChild = (DirectoryEntry)dr.Invoke("GetObject", new object[] { "IIsWebServer", gIISRootSiteNum });

                    serverStatus = drChild.Properties["ServerState"].Value.ToString();
                }
                catch (Exception e1)
                { }
                
                if (serverStatus == "1")
                {
                    labelWebSiteStatus.Text = "Starting";
                }
                else if (serverStatus == "2")
                {
                    labelWebSiteStatus.Text = "Started";
                }
                else if (serverStatus == "3")
                {
                    labelWebSiteStatus.Text = "Stopping";
                }
                else if (serverStatus == "4")
                {
                    labelWebSiteStatus.Text = "Stopped";
                }
                else if (serverStatus == "5")
                {
                    labelWebSiteStatus.Text = "Pausing";
                }
                else if (serverStatus == "6")
                {
                    labelWebSiteStatus.Text = "Paused";
                }
                else if (serverStatus == "7")
                {
                    labelWebSiteStatus.Text = "Continuing";
                }
                else
                {
                    labelWebSiteStatus.Text = "NULL";
                }

                // Get IIS Version
                labelIISVerStatus.Text = gWebFunc.GetIISVersionNew();

                // Get Rootsite Name
                labelIISSiteNameValue.Text = gIISRootSiteName;
                labelIISSitePathValue.Text = gIISRootFolderPath;

                // With both ports set, the first label shows HTTP and the second HTTPS. With only
                // HTTPS, it moves to the first label. With neither, both labels are blank.
                if (gIISRootSitePort.Length > 0)
                {
                    labelIISSitePort1.Text = "Http " + gIISRootSitePort;
                    if (gIISRootSiteHTTPSPort.Length > 0)
                    {
                        labelIISSitePort2.Text = "Https " + gIISRootSiteHTTPSPort ;
                    }
                    else
                    {
                        labelIISSitePort2.Text = "";
                    }
                }
                else
                {
                    if (gIISRootSiteHTTPSPort.Length > 0)
                    {
                        labelIISSitePort1.Text = "Https " + gIISRootSiteHTTPSPort;
                    }
                    else
                    {
                        labelIISSitePort1.Text = "";
                    }

                    labelIISSitePort2.Text = "";
                }

                // Both the file name "server.pfx" and an empty name show the default certificate
                // text; any other name is shown as it is.
                if (gPFXCertificateName.Length > 0)
                {
                    if(gPFXCertificateName == "server.pfx")
                    {
                        labelPFXCertificateValue.Text = "TORRINOR Default PFX Certificate";
                    }
                    else
                    {
                        labelPFXCertificateValue.Text = gPFXCertificateName;
                    }
                }
                else
                {
                    labelPFXCertificateValue.Text = "TORRINOR Default PFX Certificate";
                }


            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10005; }\r\n";
            }

        }

        private void CheckMySQLStatus()
        {
            // Check SQL
            try
            {
                string isInstall = "";
                string locaInstalldir = "";
                // isMySQLInstalled fills the product text and the install directory through ref
                // parameters. The directory is stored below even when the call returns false.
                if (gWebFunc.isMySQLInstalled(ref isInstall, ref locaInstalldir))
                {
                    labelSQLStatus.Text = isInstall + " Installed";
                }
                else
                {
                    labelSQLStatus.Text = "No install";
                }
                gMySQLLocalInstallLocation = locaInstalldir;
                // Check TORRINOR Server Name
                labelSQLServer.Text = gMySQLServerName;

                // Check SQL Version
                labelSQLServerVersion.Text = gMySQLVersion;

            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10006; }\r\n";
            }
        }

        /// <summary>
        /// Moves a log file found directly in the log path into its Log subfolder, then appends the
        /// whole of Log\IxbeNixLog.txt to oldwarning. If the move fails, for example because the
        /// target already exists, the error goes to warning and reading continues from the
        /// subfolder file.
        /// </summary>
        private void Read_Log()
        {
            try
            {
                string logPath = gLicense.gIni.Get_LogPath();
                try
                {
                    if (File.Exists(logPath + "IxbeNixLog.txt"))
                    {
                        File.Move(logPath + "IxbeNixLog.txt", logPath + "Log\\IxbeNixLog.txt");
                    }
                }
                catch(Exception e)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex104555005; }\r\n";
                }

                // The log path is joined by plain concatenation, so Get_LogPath must end with a
                // separator. A missing file throws, and the error is logged to warning.
                logPath = logPath + "Log\\IxbeNixLog.txt";
                using (StreamReader sr = new StreamReader(logPath))
                    oldwarning = oldwarning + sr.ReadToEnd();
            }
            catch(Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10455235005; }\r\n";
            }

        }

        /// <summary>
        /// Flushes pending messages. warning is appended to oldwarning for display, cleared, then
        /// written with WriteLine, which adds a line break after the text's own trailing break.
        /// </summary>
        private void Write_Log()
        {
            try
            {
                if (warning.Length > 0)
                {

                    string writeData = "";
                    oldwarning = oldwarning + warning;

                    writeData += warning;
                    // warning is cleared before the file write. If the write fails, those messages
                    // remain only in oldwarning, and the catch adds a new error message to
                    // warning.
                    warning = "";
                    string logPath = gLicense.gIni.Get_LogPath();
                    logPath = logPath + "Log\\IxbeNixLog.txt";
                    // true opens the file in append mode and creates it if absent; the Log folder
                    // itself must already exist.
                    using (StreamWriter sw = new StreamWriter(logPath, true))
                    {
                        sw.WriteLine(writeData);
                    }
                }
            }
            catch(Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10455522005; }\r\n";
            }
        }

        /// <summary>
        /// Sequence on closing: set the stop flag, process pending window messages, sleep one
        /// second, then flush any warning text still pending to the log file.
        /// </summary>
        private void IxveliaMSM_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClientThreadStop = true;
            Application.DoEvents();
            Thread.Sleep(1000);
            Write_Log();
        }

        /// <summary>
        /// Status label callback, called through Invoke so it runs on the UI thread that owns the
        /// control.
        /// </summary>
        private void showStatusCallBack(string text1)
        {
            toolStripStatusLabel2.Text = text1;
        }

        private void showtext1boxCallBack(string text2)
        {
            // Text is rebuilt on every call, so the box keeps growing with each appended line.
            textBox1.Text += text2 + "\r\n";
        }

        /// <summary>
        /// Writes the negotiated cipher, hash, key exchange and protocol of an SslStream to
        /// textBox1. Each Invoke blocks the caller until the UI thread has appended the line.
        /// </summary>
        public void DisplaySecurityLevel(SslStream stream)
        {
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Cipher:" + stream.CipherAlgorithm.ToString() + " strength:" + stream.CipherStrength.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Hash:" + stream.HashAlgorithm.ToString() + " strength" + stream.HashStrength.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Key exchange:" + stream.KeyExchangeAlgorithm.ToString() +
                " strength:" + stream.KeyExchangeStrength.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Protocol:" + stream.SslProtocol.ToString());
        }
        /// <summary>
        /// Writes the stream's authentication, signing and encryption flags, one Invoke per line.
        /// </summary>
        public void DisplaySecurityServices(SslStream stream)
        {
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Is authenticated:" + stream.IsAuthenticated.ToString() + "  as server? " + stream.IsServer.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "IsSigned:" + stream.IsSigned.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Is Encrypted:" + stream.IsEncrypted.ToString());
        }
        /// <summary>
        /// Writes the stream's read, write and timeout capabilities, one Invoke per line.
        /// </summary>
        public void DisplayStreamProperties(SslStream stream)
        {
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Can read:" + stream.CanRead.ToString() + " write:" + stream.CanWrite.ToString());
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Can timeout:" + stream.CanTimeout.ToString());
        }

        /// <summary>
        /// Either certificate can be null, for example when the peer sent none. Each case writes
        /// its own line instead of reading a null.
        /// </summary>
        public void DisplayCertificateInformation(SslStream stream)
        {
            textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Certificate revocation list checked:" + stream.CheckCertRevocationStatus.ToString());

            X509Certificate localCertificate = stream.LocalCertificate;
            if (stream.LocalCertificate != null)
            {
                textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Local cert was issued to " + localCertificate.Subject.ToString() + " and is valid from " + localCertificate.GetEffectiveDateString().ToString() + " until:" + localCertificate.GetExpirationDateString().ToString());
            }
            else
            {
                textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Local certificate is null.");
            }
            // Display the properties of the client's certificate.
            X509Certificate remoteCertificate = stream.RemoteCertificate;
            if (stream.RemoteCertificate != null)
            {
                textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Remote cert was issued to " + remoteCertificate.Subject.ToString() + " and is valid from " + remoteCertificate.GetEffectiveDateString().ToString() + " until:" + remoteCertificate.GetExpirationDateString().ToString());
            }
            else
            {
                textBox1.Invoke(new showtext1boxCallBack_bg(showtext1boxCallBack), "Remote certificate is null.");
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void delToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // DelAllSqlData catches its own exceptions, so this catch only sees errors thrown
            // outside its try.
            try
            {
                DelAllSqlData();
            }
            catch (Exception e1)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e1.Message + " Ex10008; }\r\n";
            }
        }

        /// <summary>
        /// Asks for confirmation and does nothing on Cancel. On OK it drops the whole database, and
        /// success is reported when deleteDatabase returns without an exception.
        /// </summary>
        public static void DelAllSqlData()
        {
            try
            {

                DialogResult result = MessageBox.Show("Are you sure Delete SQL Data ?", "Delete SQL", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    // Create SQL database
                    DatabaseOperationClass dbOperation = new DatabaseOperationClass();
                    dbOperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    bool deleted = false;
                    try
                    {
                        dbOperation.deleteDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                        deleted = true;
                    }
                    catch (Exception e)
                    {
                        warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10008; }\r\n";
                    }
                    // Runs whether or not the delete threw, because that exception is caught just
                    // above.
                    dbOperation.closeDatabase();
                    if (deleted)
                    {
                        MessageBox.Show("Delete SQL Data Success", "Delete SQL Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Delete SQL Data Failed", "Delete SQL Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception e1)
            {
            }
        }


        private void webIISConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // gWebSetFirstRun is cleared before the dialog opens. This form is hidden and
                // handed to the dialog's constructor.
                gWebSetFirstRun = false;
                WebIISConfigure configForm = new WebIISConfigure(this);
                this.Visible = false;
                configForm.ShowDialog();
            }
            catch (Exception e1)
            {

            }

        }

        private void mySQLInstallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                RunInstallMySQL();
            }
            catch(Exception e1)
            {

            }
        }

        /// <summary>
        /// Starts the file at pfilepath and returns at once without waiting; a missing file throws
        /// and is logged.
        /// </summary>
        private void RunInstallNewMSM(string pfilepath)
        {
            try
            {
                Process myProcess = null;
                myProcess = new Process();
                myProcess.StartInfo.FileName = pfilepath;

                myProcess.Start();
            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10065; }\r\n";
            }
        }

        /// <summary>
        /// Runs the setup tool from a path relative to the current working directory, passes it the
        /// argument "10", and blocks the calling thread until the tool exits.
        /// </summary>
        public static void RunInstallMySQL()
        {
            try
            {
                Process myProcess = null;
                myProcess = new Process();
                myProcess.StartInfo.FileName = "Tools\\\\MySQL_SetupForm.exe";
                myProcess.StartInfo.Arguments = string.Format("10");
                myProcess.StartInfo.CreateNoWindow = false;
                myProcess.Start();
                myProcess.WaitForExit();
            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10098010; }\r\n";
            }
        }

        /// <summary>
        /// Removes every double quote from the value and wraps the rest in quotes, so it stays one
        /// argument on the cmd line; null becomes "". Example: my"host becomes "myhost".
        /// </summary>
        private static string QuoteCommandArgument(string value)
        {
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Asks for a target folder and runs mysqldump through cmd.exe, so cmd can redirect its
        /// output to a file in the log path. The dump is then moved to the chosen folder and
        /// Explorer opens with it selected. The tool gets the password from the MYSQL_PWD
        /// environment variable, not from the command text.
        /// </summary>
        public static void RunBackupMySQL(string lversionvalue)
        {
            try
            {

                FileAndFolderProcess getPathValue = new FileAndFolderProcess();

                string folderPath = getPathValue.Get_FolderPath();
                // An empty path from the folder picker stops here before any process starts.
                if (folderPath.Length <= 0)
                {
                    MessageBox.Show("The Backup is cancelled!");
                    return;
                }
                string onlyFileName = "MSM_SQL_Database_backup_" + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".sql";
                folderPath = folderPath + "\\" + onlyFileName;
                // Collapses doubled backslashes. For example, a drive root such as C:\ joined with
                // the name gives C:\\name, which becomes C:\name.
                folderPath = folderPath.Replace(@"\\", "\\");
                string backupFile = gLicense.gIni.Get_LogPath() + onlyFileName;
                string app = @"C:\Windows\System32\cmd.exe";
                string sqlCmd = "";
                sqlCmd += "\"";
                sqlCmd += gLicense.gIni.Get_LogPath();
                // lversionvalue is appended to the tool name; for example, "57" selects
                // Tools\mysqldump57.exe under the log path.
                sqlCmd += @"Tools\mysqldump" + lversionvalue + ".exe";
                sqlCmd += "\"";
                sqlCmd += " -h ";
                sqlCmd += QuoteCommandArgument(gMySQLServerName);
                sqlCmd += " -u ";
                sqlCmd += QuoteCommandArgument(gMySQLUserName);
                // nl4_database is the fixed database dumped. The > redirect is done by cmd, which
                // creates or overwrites backupFile.
                sqlCmd += " nl4_database";
                sqlCmd += " > ";
                sqlCmd = sqlCmd + "\"" + backupFile + "\"";


                Process myProcess = new Process();
                myProcess.StartInfo.FileName = app;
                myProcess.StartInfo.Verb = "runas";
                // Redirecting the standard streams requires UseShellExecute false. The command is
                // typed into cmd's standard input instead of being passed as arguments.
                myProcess.StartInfo.UseShellExecute = false;
                myProcess.StartInfo.RedirectStandardInput = true;
                myProcess.StartInfo.RedirectStandardOutput = true;
                myProcess.StartInfo.RedirectStandardError = true;
                myProcess.StartInfo.CreateNoWindow = true;
                // The mysql client tools read MYSQL_PWD as the password, so the command has no
                // password option.
                myProcess.StartInfo.EnvironmentVariables["MYSQL_PWD"] = gMySQLPassword ?? "";

                myProcess.Start();
                myProcess.StandardInput.WriteLine(sqlCmd);
                myProcess.StandardInput.AutoFlush = true;
                // Reads cmd's output line by line until an empty line arrives; ReadLine blocks
                // while cmd prints nothing.
                string output = myProcess.StandardOutput.ReadLine();
                string all = output;
                while (output != "")
                {
                    output = myProcess.StandardOutput.ReadLine();
                    all += output;
                }
                // cmd runs the lines it receives in order, so exit runs after the dump command has
                // finished. WaitForExit therefore returns with the file complete, before the move.
                myProcess.StandardInput.WriteLine("exit");
                myProcess.StandardInput.AutoFlush = true;
                myProcess.WaitForExit();
                myProcess.Close();
                // File.Move throws if a file with that name already exists in the target folder.
                // The error goes to warning, and Explorer is not opened.
                File.Move(backupFile, folderPath);
                myProcess = new Process();
                myProcess.StartInfo.FileName = "explorer.exe";
                // /select, opens Explorer with the moved file highlighted.
                myProcess.StartInfo.Arguments = " /select, " + folderPath;
                myProcess.Start();
            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex1099010; }\r\n";
            }
        }

        /// <summary>
        /// Same cmd pattern as RunBackupMySQL, but it feeds the chosen .sql file into the mysql
        /// tool with &lt; and judges success from cmd's exit code.
        /// </summary>
        public static void RunImportMySQL(string lversionvalue)
        {
            try
            {


                FileAndFolderProcess getPathValue = new FileAndFolderProcess();

                string filePath = getPathValue.Get_FilePath();
                // An empty path from the file picker stops here before any process starts.
                if (filePath.Length <= 0)
                {
                    MessageBox.Show("The Import is cancelled!");
                    return;
                }
                string app = @"C:\Windows\System32\cmd.exe";
                string sqlCmd = "";
                sqlCmd += "\"";
                sqlCmd += gLicense.gIni.Get_LogPath();
                sqlCmd += @"Tools\mysql" + lversionvalue + ".exe";
                sqlCmd += "\"";
                sqlCmd += " -h ";
                sqlCmd += QuoteCommandArgument(gMySQLServerName);
                sqlCmd += " -u ";
                sqlCmd += QuoteCommandArgument(gMySQLUserName);
                sqlCmd += " nl4_database";
                sqlCmd += " < " ;
                sqlCmd = sqlCmd + "\"" + filePath + "\"";


                Process myProcess = new Process();
                myProcess.StartInfo.FileName = app;
                myProcess.StartInfo.Verb = "runas";
                myProcess.StartInfo.UseShellExecute = false;
                myProcess.StartInfo.RedirectStandardInput = true;
                myProcess.StartInfo.RedirectStandardOutput = true;
                myProcess.StartInfo.RedirectStandardError = true;
                myProcess.StartInfo.CreateNoWindow = true;
                myProcess.StartInfo.EnvironmentVariables["MYSQL_PWD"] = gMySQLPassword ?? "";

                myProcess.Start();
                myProcess.StandardInput.WriteLine(sqlCmd);
                myProcess.StandardInput.AutoFlush = true;
                string output = myProcess.StandardOutput.ReadLine();
                string all = output;
                while (output != "")
                {
                    output = myProcess.StandardOutput.ReadLine();
                    all += output;
                }
                // %ERRORLEVEL% is expanded when cmd reads this line, after the import has
                // finished, so cmd exits with the tool's status. 0 reports success; anything else
                // reports failure and logs the code.
                myProcess.StandardInput.WriteLine("exit %ERRORLEVEL%");
                myProcess.StandardInput.AutoFlush = true;
                myProcess.WaitForExit();
                // ExitCode is read before Close, because Close releases the process details and
                // ExitCode cannot be read afterwards.
                int exitCode = myProcess.ExitCode;
                myProcess.Close();
                if (exitCode == 0)
                {
                    MessageBox.Show("SQL data import success!");
                }
                else
                {
                    MessageBox.Show("SQL data import failed!");
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ SQL data import exit code " + exitCode.ToString() + " Ex10010; }\r\n";
                }

            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e.Message + " Ex10010; }\r\n";
            }
        }

        /// <summary>
        /// Saves the connection settings. Server and user names go through gDes.DO_DES, and the
        /// password goes through the AES helper with the stored data key. If the stored key has
        /// zero length, a new key is created first.
        /// </summary>
        public static void Save_MySQLConfigure()
        {
            try
            {
                string lspkey = gLicense.Get_Data_TORRINORKey();
                if (lspkey.Length <= 0)
                {
                    lspkey = gLicense.Create_Data_TORRINORKey();
                }

                gLicense.gIni.Writue("Setting", "MySQLServerName", gLicense.gDes.DO_DES(gMySQLServerName));
                gLicense.gIni.Writue("Setting", "MySQLUserName", gLicense.gDes.DO_DES(gMySQLUserName));
                gLicense.gIni.Writue("Setting", "SQLPassWord", gLicense.Get_Data_TORRINOR_AESEncryot(gMySQLPassword, lspkey));

                // When an IIS site folder is known, the same values are also written to
                // MSM_IIS.ini in that folder. There the password key is MySQLPassWord, while the
                // main settings use SQLPassWord.
                if (gIISRootFolderPath.Length > 0)
                {
                    string IISSetPath = Path.Combine(gIISRootFolderPath, "MSM_IIS.ini");
                    gLicense.gIni.Writue("Setting", "MySQLServerName", gLicense.gDes.DO_DES(gMySQLServerName), IISSetPath);
                    gLicense.gIni.Writue("Setting", "MySQLUserName", gLicense.gDes.DO_DES(gMySQLUserName), IISSetPath);
                    gLicense.gIni.Writue("Setting", "MySQLPassWord", gLicense.Get_Data_TORRINOR_AESEncryot(gMySQLPassword, lspkey), IISSetPath);
                }


            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{  Save MySql configure error:" + e.Message + " Ex14513010; }\r\n";
            }
        }

        /// <summary>
        /// Shows the modal configure dialog and then always saves, whatever the dialog result. The
        /// saved values are the static g fields as the dialog left them.
        /// </summary>
        public static void Check_MySQLConfigure()
        {
            try
            {

                MySQLConfigure mysqlconfigureform = new MySQLConfigure();
                mysqlconfigureform.ShowDialog();

                Save_MySQLConfigure();


            }
            catch (Exception e)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{  Check MySql configure error:" + e.Message + " Ex1450010; }\r\n";
            }
        }

        private void mySQLConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the settings dialog modally; an error while creating or showing it is
                // logged to warning.
                SQLConfigure sqlconfigureform = new SQLConfigure();
                sqlconfigureform.ShowDialog();
            }
            catch (Exception e1)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{  Set MySql configure error:" + e1.Message + " Ex156010; }\r\n";
            }
        }

        private void calriTroConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the service dialog modally; any exception from it is discarded.
                ServiceForm m_serviceform = new ServiceForm();
                m_serviceform.ShowDialog();
            }
            catch (Exception e1)
            {
            }
        }

        private void tabControl1_MouseClick(object sender, EventArgs e)
        {
            try
            {
                // Loads the general settings, admin user and lock data only when the selected
                // tab's title contains "Configure". This also requires that the polling loop last
                // reported a connection; otherwise an error box is shown.
                if (tabControl1.SelectedTab.Text.Contains("Configure"))
                {
                    if (gSQLConnectFlag)
                    {
                        Read_GeneralSettingsData_FromSql("admin");
                        Read_AdminUserData_FromSql();
                        Read_UserLockAccount_FromSql();
                    }
                    else
                    {
                        MessageBox.Show("MSM didn't connect to SQL, failed to load configure data!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception e1)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + e1.Message + " Ex12214; }\r\n";
            }
        }

    }

}

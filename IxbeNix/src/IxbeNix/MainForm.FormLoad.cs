using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using System.Web;
using Microsoft.Win32;
using System.Threading;
using System.Timers;
using System.Management;
using System.Security.Principal;
using ICSharpCode.SharpZipLib.Zip;
using System.Configuration;
using System.ServiceProcess;
using System.Runtime.InteropServices.ComTypes;
using Novell.Directory.Ldap;
using Novell.Directory.Ldap.Utilclass;
using System.DirectoryServices;
using System.Net.Sockets;
using Microsoft.SqlServer.Server;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic;
using System.Web.Configuration;
using System.Web.Management;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Net.Security;
using System.Web.UI;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.AccessControl;
using MySql.Data.MySqlClient;
using IxbeNix.Main.Forms;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs on the UI thread before the form is first shown, so the window stays hidden until
        /// every step below finishes, including the modal dialogs and fixed sleeps. The order
        /// matters: the database is created and tuned before its tables are checked, old rows are
        /// read before Check_SQLTable and written back after it, GetSSLVer runs before the service
        /// block reads gResetTLSFlag, and the worker threads start only at the very end.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //優先順序"即時"
            Process current = Process.GetCurrentProcess();
            // Windows grants the real-time class only to a process holding the
            // increase-base-priority privilege; without that privilege the request is lowered to
            // the high class rather than failing.
            current.PriorityClass = ProcessPriorityClass.RealTime;

            // Opens the session log with a version banner. Every entry appended to warning uses
            // the layout "[MM/dd/yyyy HH:mm:ss]::{ text }" followed by CRLF, and error entries end
            // with an Ex tag that differs between most catch sites.
            warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ TORRINOR MSM  " + MSMVersion + " }" + "\r\n";

            try
            {
                // Shows the version string in the status bar; a failure here is only logged.
                toolStripStatusLabel1.Text = MSMVersion;
            }
            catch (System.Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex70007; }" + "\r\n";
            }

            try
            {
                // Create a thread for the initializer and wait for that thread to finish.
                // This is better than just calling the initializer, because it'll guarantee that this main thread
                // won't timeout. This is vital to window starting - if this main thread were to timeout, windows would
                // treat the program as malfunctioning and will need to kill it.
                Thread initThread = new Thread(new ThreadStart(this.StartingProcess));
                initThread.IsBackground = true;
                initThread.Start();
                // Startup resumes after a fixed two-second pause whether or not StartingProcess
                // has returned, because nothing here joins the thread. Because the thread is a
                // background thread, the process can exit even while the initializer is still
                // running.
                System.Threading.Thread.Sleep(2000);
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex780036; }" + "\r\n";
            }

            // Only records whether the current token is in the Administrators role; the rest of
            // startup runs the same way either way.
            if (IsAdministrator())
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Run As Admin; }" + "\r\n";
            }
            else
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Run As User; }" + "\r\n";
            }

            // Moves the license files first and then fills the combo boxes; both helpers swallow
            // their own exceptions, so neither can stop the load.
            Move_LicenseData();

            InitComboBox();
            InitData();
            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking System Environment... }" + "\r\n";
                // Requires a matching certificate in all four stores that Check_X509Certificate
                // searches. If any store lacks one, or the check throws and returns false, the
                // environment setup dialog opens modally and the load waits until it is closed.
                if (Check_X509Certificate() == false)
                {
                    try
                    {
                        // The startup flag is cleared and the thread pauses one second before the
                        // setup call that follows. The same pair comes before the IIS, MySQL
                        // install and MySQL configure steps and at the end of startup.
                        gStartShowFlag = false;
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch (System.Exception)
                    {
                    }

                    gInitSystemCert = new InitSystemEnvironmentConfigure();
                    gInitSystemCert.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10007; }" + "\r\n";
            }

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking IIS... }" + "\r\n";
                if (Check_IISInstall() == false)
                {
                    try
                    {
                        gStartShowFlag = false;
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch (System.Exception)
                    {
                    }

                    // The IISState flag is written to the INI file before RunExeIISForm is called,
                    // so it is recorded even if launching that form throws.
                    gLicense.gIni.Writue("Setting", "IISState", "Yes");
                    gWebFunc.RunExeIISForm();
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex100349; }" + "\r\n";
            }

           

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking Encrypt Protocol... }" + "\r\n";
                // Transfer_LocalLicense runs whatever Check_Encrypt_Status returns, and a false
                // result is only logged. The transfer is skipped only when the status check itself
                // throws.
                if (Check_Encrypt_Status() == false)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ No found Encrypt Protocol. }" + "\r\n";
                }

                gLicense.Transfer_LocalLicense();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex1230349; }" + "\r\n";
            }

            // First read of the IIS sites into the static arrays. GetIISInfo clears the arrays on
            // each call, so the second call further down replaces this snapshot instead of adding
            // to it.
            GetIISInfo();

          
            // This call has no try around it, so an exception here leaves MainForm_Load at once
            // and none of the later steps run. The returned flag is kept until the end, where true
            // brings up the restart message.
            gRestartRequiredFlag = gWebFunc.WebSafetyCheckAndRepair();

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking Web Site... }" + "\r\n";
                // A false result only logs advice to configure the site by hand from the menu, and
                // startup carries on.
                if (Check_FirstRun() == false)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ WebSite configure fail, please configure manually with tools on the menustrip; }" + "\r\n";
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10017; }" + "\r\n";
            }

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking SQL Version... }" + "\r\n";
                string sqlver_str = "";
                string sqlPath = "";
                // isMySQLInstalled fills the version and path strings through ref, but only its
                // boolean result is used here. Installation runs only when MySQL is not found and
                // the password check also fails.
                bool mysqlInstalled = gWebFunc.isMySQLInstalled(ref sqlver_str, ref sqlPath);
                if (!mysqlInstalled)
                {
                        if (Check_MySQLPassword() == false)
                        {
                            try
                            {
                            gStartShowFlag = false;
                            System.Threading.Thread.Sleep(1000);
                            }
                            catch(System.Exception)
                            {
                            }

                        RunInstallMySQL();
                        }
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10009; }" + "\r\n";
            }

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking SQL Configure... }" + "\r\n";
                // This second password check is independent of the first. On failure it checks the
                // configuration and sets gResetTLSFlag, which later makes the service block call
                // ResetSSLVerAndStartMSM instead of a plain start. On success it saves the current
                // configuration.
                if (Check_MySQLPassword() == false)
                {
                    try
                    {
                        gStartShowFlag = false;
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch(System.Exception)
                    {
                    }

                    Check_MySQLConfigure();
                    gResetTLSFlag = true;
                }
                else
                {
                    Save_MySQLConfigure();
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex100349; }" + "\r\n";
            }

            try
            {
                // The database is created before a connection is opened to it. If either call
                // throws, the outer catch logs the error and closeDatabase is never reached.
                DatabaseOperationClass dbOperation = new DatabaseOperationClass();
                dbOperation.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                dbOperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                try
                {
                    // Each server setting has its own try so that one refused change, for example
                    // one the account lacks privileges for, does not skip the rest. The inner
                    // catches log the error and continue.
                    dbOperation.modifyMysqlMaxConnections(1000);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10058; }" + "\r\n";
                }
                try
                {
                    dbOperation.modifyMysqlInnodbFlushLogAtTrxCommit(0);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10024; }" + "\r\n";
                }
                try
                {
                    dbOperation.modifyMysqlInnodbAutoextendIncrement(256);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025; }" + "\r\n";
                }
                try
                {
                    // 8388608 bytes is 8 × 1024 × 1024, so this statement and the next three set
                    // each per-session buffer to 8 MiB. SET GLOBAL values apply to new sessions
                    // and are lost when the MySQL server restarts, and this method sets them again
                    // at every load.
                    String strSql = "set global join_buffer_size = 8388608";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025-1; }" + "\r\n";
                }
                try
                {
                    String strSql = "set global sort_buffer_size = 8388608";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025-2; }" + "\r\n";
                }
                try
                {
                    String strSql = "set global read_buffer_size = 8388608";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025-3; }" + "\r\n";
                }
                try
                {
                    String strSql = "set global read_rnd_buffer_size = 8388608";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025-4; }" + "\r\n";
                }
                try
                {
                    // 536870912 bytes is 512 × 1024 × 1024, which gives a 512 MiB InnoDB buffer
                    // pool.
                    String strSql = "set global innodb_buffer_pool_size = 536870912";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10025-5; }" + "\r\n";
                }
                try
                {
                    // Changes only the default character set of nl4_database. In MySQL this
                    // affects tables created afterwards, not existing columns.
                    String strSql = "alter database nl4_database character set latin1";
                    dbOperation.executeNonQuery(strSql);
                }
                catch (Exception exc) 
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10225; }" + "\r\n";
                }

                dbOperation.closeDatabase();
            }
            catch (Exception exc)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10026; }" + "\r\n";
            }
            try
            {
                // This INI value works as a one-time marker: anything other than the literal
                // "NULL" means the old email, multi-user and registration rows must be carried
                // across the table check below. The write of "NULL" at the end of this block
                // clears the marker. A throw before that point leaves the marker set, so the
                // migration runs again at the next start. The connection itself uses
                // gMySQLPassword, not this value.
                string oldSqlPassword = gLicense.gIni.ReadValue("Setting", "MySQLPassWord");
                if (oldSqlPassword != "NULL")
                {
                    DatabaseOperationClass dbOperation1 = new DatabaseOperationClass();
                    dbOperation1.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                    try
                    {
                        // A return of 0 is treated as the table existing, so its rows are copied
                        // into the static gOld* holders. Each read has its own silent try, so a
                        // missing table does not stop the other two reads.
                        if (dbOperation1.isEmailSettingTable() == 0)
                        {
                            dbOperation1.queryEmailSettingData(ref gOldEmailSql);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        if (dbOperation1.isMultiUserConfigureTable() == 0)
                        {
                            dbOperation1.queryMultiUserConfigure(ref gOldMultiUserConfigureSqlList);
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        if (dbOperation1.isNL4UserRegisterTable() == 0)
                        {
                            dbOperation1.queryNL4UserRegisterData(ref gOldUserSqlList);
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    dbOperation1.closeDatabase();
                }



                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking SQL Table... }" + "\r\n";

                // Check_SQLTable runs before temp is tested. If the first call returns true,
                // nothing is logged. If it keeps returning false, it is called six times and
                // "Updating SQL Table" is logged five times, at temp 0 through 4, before temp
                // reaches 5 and ends the loop.
                for (int temp = 0; Check_SQLTable() == false && temp < 5; temp++)
                {
                    warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Updating SQL Table; }" + "\r\n";
                }

                if (oldSqlPassword != "NULL")
                {
                    NL4UserRegisterClass UserRegister_temp = new NL4UserRegisterClass();
                    // The SQL key is read, and created only when empty, before any write-back,
                    // because every password restored below goes through the encrypt call with
                    // this key.
                    string TORRINOR_Key = gLicense.Get_SQL_TORRINORKey();

                    if (TORRINOR_Key.Length <= 0)
                    {
                        TORRINOR_Key = gLicense.Create_SQL_TORRINORKey();
                    }

                    DatabaseOperationClass dbOperation1 = new DatabaseOperationClass();
                    dbOperation1.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                    try
                    {
                        // Here a non-zero result means the table is missing, so it is created. The
                        // existing email rows are then deleted and the single saved setting is
                        // written back with its sender password encrypted.
                        if (dbOperation1.isEmailSettingTable() != 0)
                        {
                            dbOperation1.createEmailSettingTable();
                        }

                        dbOperation1.deleteEmailSettingData();
                        gOldEmailSql.SenderEmailPassword = gLicense.Get_SQL_TORRINOR_AESEncryot(gOldEmailSql.SenderEmailPassword, TORRINOR_Key);
                        dbOperation1.addEmailSettingData(gOldEmailSql);
                    }
                    catch (System.Exception)
                    {
                    }

                    try
                    {
                        if (dbOperation1.isMultiUserConfigureTable() != 0)
                        {
                            dbOperation1.createMultiUserConfigureTable();
                        }

                        // Each saved entry is changed in place, with its password replaced by the
                        // encrypted value. It is then passed both to the add call and to the
                        // modify call keyed by its UserName. A throw on any entry skips the rest
                        // of the list, but the connection is still closed below.
                        for (int i2 = 0; i2 < gOldMultiUserConfigureSqlList.Count; i2++)
                        {
                            gOldMultiUserConfigureSqlList[i2].SendEmailPassword = gLicense.Get_SQL_TORRINOR_AESEncryot(gOldMultiUserConfigureSqlList[i2].SendEmailPassword, TORRINOR_Key);

                            dbOperation1.addMultiUserConfigure(gOldMultiUserConfigureSqlList[i2]);
                            dbOperation1.modifyMultiUserConfigure(gOldMultiUserConfigureSqlList[i2].UserName, gOldMultiUserConfigureSqlList[i2]);
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    try
                    {
                        if (dbOperation1.isNL4UserRegisterTable() != 0)
                        {
                            dbOperation1.createNL4UserRegisterTable();
                        }

                        // Works the same way as the multi-user list, except that both Password and
                        // VerifyPassword are replaced by encrypted values before the add and the
                        // modify.
                        for (int i2 = 0; i2 < gOldUserSqlList.Count; i2++)
                        {
                            gOldUserSqlList[i2].Password = gLicense.Get_SQL_TORRINOR_AESEncryot(gOldUserSqlList[i2].Password, TORRINOR_Key);
                            gOldUserSqlList[i2].VerifyPassword = gLicense.Get_SQL_TORRINOR_AESEncryot(gOldUserSqlList[i2].VerifyPassword, TORRINOR_Key);

                            dbOperation1.addNL4UserRegisterData(gOldUserSqlList[i2]);
                            dbOperation1.modifyNL4UserRegisterData(gOldUserSqlList[i2].UserName, gOldUserSqlList[i2]);
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    dbOperation1.closeDatabase();
                }

                // Clears the marker so the migration above is skipped on later starts. This line
                // is reached only if nothing in the block threw to the outer catch.
                gLicense.gIni.Writue("Setting", "MySQLPassWord", "NULL");
            }
            catch (System.Exception exc)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10029; }" + "\r\n";
            }

            try
            {
                // Loads the multi-client data, then the control-center, alert and general settings
                // for the "admin" account. The last three reads swallow errors without logging
                // them.
                InitMultiClientAllSQLData();
            }
            catch (Exception exc)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex13031; }" + "\r\n";
            }

            try
            {
                Read_ControlCenterData_FromSql("admin");
            }
            catch (Exception)
            {
            }

            try
            {
                Read_AlertEnableData_FromSql("admin");
            }
            catch (Exception)
            {
            }
            try
            {
                Read_GeneralSettingsData_FromSql("admin");
            }
            catch (Exception)
            {
            }
            try
            {
            }
            catch (Exception)
            {
            }

            // Re-reads IIS after the repair, website and database steps, so the arrays reflect the
            // site state at the end of setup.
            GetIISInfo();

            // GetSSLVer loads the TLS version and certificate fields and may set gResetTLSFlag,
            // which the service block below checks.
            GetSSLVer();
            labelTLSver.Text = gTLS_Ver;
            // Only the exact INI text "Yes" shows Enabled; any other value, including an empty
            // one, shows Disabled. An empty certificate name falls back to the fixed default
            // label.
            if (gTLS_CertEnable == "Yes")
            {
                labelCertificateVerificationStatus.Text = "Enabled";
            }
            else
            {
                labelCertificateVerificationStatus.Text = "Disabled";
            }
            if (gTLS_CertName.Length > 0)
            {
                labelPFXVerficationCertificateValue.Text = gTLS_CertName;
            }
            else
            {
                labelPFXVerficationCertificateValue.Text = "TORRINOR Server PFX Certificate";
            }

            try
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checking Listening IP... }" + "\r\n";
                string macStr = "";
                string portStr = "";
                string ipStr = "";
                string protocolStr = "";
                // Check_MACPORT returns its results through the four ref strings, which all start
                // empty. The port is used only when both the MAC string and the port string are
                // non-empty.
                gLicense.Check_MACPORT(ref macStr, ref portStr, ref ipStr, ref protocolStr);
                if (macStr.Length > 0 && portStr.Length > 0)
                {
                    // Convert.ToInt32 throws on non-numeric text. The throw jumps to the silent
                    // catch at the end, which also skips the service logic. Ports from 1 to 65534
                    // are accepted, so "8443" fills porttext. A value of 0 or 65535 leaves both
                    // the port box and the IP type untouched.
                    int port_int = Convert.ToInt32(portStr);
                    if (port_int > 0 && port_int < 65535)
                    {
                        porttext.Text = portStr.ToString();
                        // An IP type of exactly "6" selects the second entry of comboBoxIPType;
                        // any other value selects the first.
                        if (ipStr == "6")
                        {
                            comboBoxIPType.SelectedIndex = 1;
                        }
                        else
                        {
                            comboBoxIPType.SelectedIndex = 0;
                        }
                    }
                }
                else
                {
                    comboBoxIPType.SelectedIndex = 0;
                }

                // When the service is installed and a TLS reset is pending, from the MySQL
                // configure step or from GetSSLVer, the flag is consumed and
                // ResetSSLVerAndStartMSM is called. Otherwise a running service only updates the
                // start button and a stopped one is started. If the service is not installed,
                // nothing is started here.
                if (isServiceInstalled() == true)
                {
                    if (gResetTLSFlag == true)
                    {
                        gResetTLSFlag = false;
                        ResetSSLVerAndStartMSM();
                    }
                    else
                    {
                        if (isServiceRunning())
                        {
                            setbtnStart();
                        }
                        else
                        {
                            Start_Run();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // Clears the startup flag one last time, pauses one second and logs the final
                // entry.
                gStartShowFlag = false;
                System.Threading.Thread.Sleep(1000);
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Finished. }" + "\r\n";
            }
            catch (System.Exception)
            {
            }

            // The flag came from WebSafetyCheckAndRepair earlier. The message appears after the
            // Finished entry and before the workers start.
            if (gRestartRequiredFlag == true)
            {
                System.Windows.Forms.MessageBox.Show("Please restart MSM Server or restart the computer to work properly!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }

            try
            {
                // The three workers below start only after every setup step. They run as
                // background threads, so none of them keeps the process alive once the window
                // closes, and each start failure is logged on its own.
                Thread initThread = new Thread(new ThreadStart(this.LicenseProcess));
                initThread.IsBackground = true;
                initThread.Start();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10036; }" + "\r\n";
            }
            try
            {
                // Tests bit 1 (value 2) of AlertSbit. For example, AlertSbit 3 gives 3 & 2 = 2, so
                // gupdatestate becomes 1. AlertSbit 1 gives 0, so gAutoCheckVersionOkflag is set
                // instead. In both cases UpdateProcess is started next.
                if ((gAlterEnable.AlertSbit & 0x2) == 0x2)
                {
                    gupdatestate = 1;
                }
                else
                {
                    gAutoCheckVersionOkflag = true;
                }

                Thread initThread = new Thread(new ThreadStart(this.UpdateProcess));
                initThread.IsBackground = true;
                initThread.Start();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10070; }" + "\r\n";
            }

            try
            {

                Thread initThread = new Thread(new ThreadStart(UpdateNLStatusFromMySQL));
                initThread.IsBackground = true;
                initThread.Start();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex109989036; }" + "\r\n";
            }

            try
            {
                // Set last, after all the worker threads have started.
                gTimeWorkFlag = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns a registry uninstall string into an msiexec uninstall call and waits for it to
        /// finish. Any failure, including a null pCMD, is swallowed and no result is reported.
        /// </summary>
        public static void RunUninstallProductCodeCommandWait(string pCMD)
        {
            Process pProcess = null;

            try
            {
                string pCMD2 = pCMD.ToUpper();

                // Uppercasing first makes both replacements case-insensitive. For example,
                // "MsiExec.exe /I{ABC}" becomes "MSIEXEC.EXE /I{ABC}", then " /I{ABC}", then "
                // /uninstall {ABC}", and that string is passed to msiexec as its arguments.
                pCMD2 = pCMD2.Replace("MSIEXEC.EXE", "");
                pCMD2 = pCMD2.Replace("/I", "/uninstall ");

                pProcess = new Process();

                pProcess.StartInfo.FileName = "msiexec";
                pProcess.StartInfo.Arguments = pCMD2;

                pProcess.StartInfo.CreateNoWindow = true;
                pProcess.Start();
                // WaitForExit blocks the calling thread until msiexec ends.
                pProcess.WaitForExit();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Scans the 32-bit uninstall view first and the native view second, storing the
        /// UninstallString of each matching entry in the two static uninstall fields. Later matches
        /// overwrite earlier ones, so when several entries match, the last one found in the native
        /// view wins.
        /// </summary>
        public static void DetectAllUninstallProductCode()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
                // If the uninstall key is absent, OpenSubKey returns null and GetSubKeyNames
                // throws; the catch then skips this whole pass.
                string[] subkeyNames = key.GetSubKeyNames();

                for (int i = 0; i < subkeyNames.Length; i++)
                {
                    RegistryKey subkey = key.OpenSubKey(subkeyNames[i]);

                    if (subkey != null)
                    {
                        Object obj = subkey.GetValue("DisplayName");

                        if (obj != null)
                        {
                            string temp = obj.ToString();

                            // The checks run in order on substrings of DisplayName, so a name that
                            // matches the first MySQL pattern never reaches the second. An entry
                            // that matches but has no UninstallString throws on ToString, which
                            // ends the rest of this pass.
                            if (temp.Contains("MySQL Server 5"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gMYSQLuninstallProduct = uninstallStr;
                            }
                            else if (temp.Contains("MySQL Server 8"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gMYSQLuninstallProduct = uninstallStr;
                            }
                            else if (temp.Contains("IxbeNix"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gIxbeNixuninstallProduct = uninstallStr;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }

            try
            {
                // Runs the same search over the native registry view. Its matches replace any
                // found in the 32-bit pass.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
                string[] subkeyNames = key.GetSubKeyNames();

                for (int i = 0; i < subkeyNames.Length; i++)
                {
                    RegistryKey subkey = key.OpenSubKey(subkeyNames[i]);

                    if (subkey != null)
                    {
                        Object obj = subkey.GetValue("DisplayName");

                        if (obj != null)
                        {
                            string temp = obj.ToString();

                            if (temp.Contains("MySQL Server 5"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gMYSQLuninstallProduct = uninstallStr;
                            }
                            else if (temp.Contains("MySQL Server 8"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gMYSQLuninstallProduct = uninstallStr;
                            }
                            else if (temp.Contains("IxbeNix"))
                            {
                                string uninstallStr = subkey.GetValue("UninstallString").ToString();
                                gIxbeNixuninstallProduct = uninstallStr;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Creates the spaced license folder, copies the old underscore-named folder into it
        /// through FileAndFolderProcess, and then deletes the old folder if it still exists. Any
        /// exception aborts the remaining steps, so the old folder is deleted only after a copy
        /// that did not throw.
        /// </summary>
        private void Move_LicenseData()
        {
            try
            {
                if (!System.IO.Directory.Exists(@"C:\TORRINOR MSM License\"))
                {
                    System.IO.Directory.CreateDirectory(@"C:\TORRINOR MSM License\");
                }

                FileAndFolderProcess fileFolderProcess = new FileAndFolderProcess();
                fileFolderProcess.CopyDirectory(@"C:\TORRINOR_MSMLicense", @"C:\TORRINOR MSM License");
                if (System.IO.Directory.Exists(@"C:\TORRINOR_MSMLicense\"))
                {
                    fileFolderProcess.DeleteDirectory(@"C:\TORRINOR_MSMLicense\");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills the email authentication choices and selects the first item in each box. The loop
        /// bound of 10 equals the array length, so adding a mechanism means changing both.
        /// </summary>
        private void InitComboBox()
        {
            try
            {
                string[] authenticationSetting = { "login", "scram-sha-1", "cram-md5", "gssapi", "external", "digest-md5", "plain", "ntlm", "on", "off" };

                for (int temp = 0; temp < 10; temp++)
                {
                    comboBoxEmailAuthentication.Items.Add(authenticationSetting[temp]);
                }

                comboBoxEmailAuthentication.SelectedIndex = 0;

                // comboBoxAuthorizationDemo gets no items here. If it has none, setting index 0
                // throws and the catch swallows the error.
                comboBoxAuthorizationDemo.SelectedIndex = 0;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns true only when the current Windows identity is in the built-in Administrators
        /// role; under UAC that normally takes an elevated token. Any exception gives false.
        /// </summary>
        private bool IsAdministrator()
        {
            bool isAdmin;
            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException ex)
            {
                isAdmin = false;
            }
            catch (Exception ex)
            {
                isAdmin = false;
            }
            return isAdmin;
        }

        private void InitData()
        {
            try
            {
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the four TLS fields to the Setting section of the INI file and is the counterpart
        /// of GetSSLVer. The certificate password is stored encrypted with the data key, which is
        /// created first if none exists. The other three fields are written as plain text. A
        /// failure silently stops the remaining writes.
        /// </summary>
        public static void SetSSLVer()
        {
            try
            {
                string TORRINOR_Key = gLicense.Get_Data_TORRINORKey();
                if (TORRINOR_Key.Length <= 0)
                {
                    TORRINOR_Key = gLicense.Create_Data_TORRINORKey();
                }

                gLicense.gIni.Writue("Setting", "TLS", gTLS_Ver);
                gLicense.gIni.Writue("Setting", "TLSCertName", gTLS_CertName);
                gLicense.gIni.Writue("Setting", "TLSCertEnable", gTLS_CertEnable);
                gLicense.gIni.Writue("Setting", "TLSCertPassword", gLicense.Get_Data_TORRINOR_AESEncryot(gTLS_CertPassword, TORRINOR_Key));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Reads the TLS version, certificate name and enable flag from the INI file into the
        /// static fields; the stored password is not read here. Only the four exact strings TLS1.0
        /// to TLS1.3 are kept. Anything else, such as "TLS 1.2" with a space or an empty value,
        /// becomes TLS1.2.
        /// </summary>
        public static void GetSSLVer()
        {
            try
            {
                string temp = gLicense.gIni.ReadValue("Setting", "TLS");

                gTLS_CertName = gLicense.gIni.ReadValue("Setting", "TLSCertName");
                gTLS_CertEnable = gLicense.gIni.ReadValue("Setting", "TLSCertEnable");

                bool tinFlag = false;
                if (temp == "TLS1.0" || temp == "TLS1.1" || temp == "TLS1.2" || temp == "TLS1.3")
                {
                    tinFlag = true;
                }

                if (tinFlag == false)
                {
                    temp = "TLS1.2";
                }

                int highStatus = 0;
                // A high-suite status of 1 sets gHightTLSFlag. When the version is below TLS1.2 it
                // also sets gResetTLSFlag, but gTLS_Ver keeps the version as read. For example, a
                // stored TLS1.0 with status 1 gives a gTLS_Ver of TLS1.0 and a pending reset. If
                // anything throws, gTLS_Ver keeps its previous value.
                highStatus = gWebFunc.Get_HighSuiteStatus();
                if (highStatus == 1)
                {
                    if (temp != "TLS1.2" && temp != "TLS1.3")
                    {
                        gResetTLSFlag = true;
                    }

                    gHightTLSFlag = true;
                }
                else if (highStatus == 2)
                {
                }

                gTLS_Ver = temp;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returns true only if each of four stores holds at least one certificate whose subject
        /// contains the product's CN substring. The stores are the personal and trusted root stores
        /// for both the current user and the local machine. Each store is opened read-only and its
        /// scan stops at the first match. Any exception, such as being denied access to a store,
        /// logs an entry and returns false.
        /// </summary>
        public static bool Check_X509Certificate()
        {
            try
            {
                bool flag_user_my = false;
                bool flag_user_ca = false;
                bool flag_computer_my = false;
                bool flag_computer_ca = false;

                X509Store myStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                myStore.Open(OpenFlags.ReadOnly);
                X509Certificate2Enumerator myCerts = myStore.Certificates.GetEnumerator();
                while (myCerts.MoveNext())
                {
                    X509Certificate2 myCert = myCerts.Current;
                    // The match is a substring of the subject distinguished name, so any subject
                    // containing "CN=TORRINOR" counts.
                    if (myCert.Subject.Contains("CN=TORRINOR"))
                    {
                        flag_user_my = true;
                        break;
                    }
                }
                // Each store is closed before the variable is reused for the next one.
                myStore.Close();

                myStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                myStore.Open(OpenFlags.ReadOnly);
                myCerts = myStore.Certificates.GetEnumerator();
                while (myCerts.MoveNext())
                {
                    X509Certificate2 myCert = myCerts.Current;
                    if (myCert.Subject.Contains("CN=TORRINOR"))
                    {
                        flag_computer_my = true;
                        break;
                    }
                }
                myStore.Close();

                myStore = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                myStore.Open(OpenFlags.ReadOnly);
                myCerts = myStore.Certificates.GetEnumerator();
                while (myCerts.MoveNext())
                {
                    X509Certificate2 myCert = myCerts.Current;
                    if (myCert.Subject.Contains("CN=TORRINOR"))
                    {
                        flag_user_ca = true;
                        break;
                    }
                }
                myStore.Close();

                myStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                myStore.Open(OpenFlags.ReadOnly);
                myCerts = myStore.Certificates.GetEnumerator();
                while (myCerts.MoveNext())
                {
                    X509Certificate2 myCert = myCerts.Current;
                    if (myCert.Subject.Contains("CN=TORRINOR"))
                    {
                        flag_computer_ca = true;
                        break;
                    }
                }
                myStore.Close();

                if (flag_user_my == false || flag_user_ca == false || flag_computer_my == false || flag_computer_ca == false)
                {
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                warning = warning + "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + exc.Message + " Ex10037; }" + "\r\n";
                return false;
            }
        }

        /// <summary>
        /// Resets the site tables to empty strings: 50 site slots, each with 50 slots for HTTP
        /// ports, HTTPS ports and virtual directories. If the arrays are smaller than 50 by 50, the
        /// loop throws partway into the silent catch.
        /// </summary>
        public static void InitIISSiteData()
        {
            try
            {
                for (int temp = 0; temp < 50; temp++)
                {
                    gRootSiteNum[temp] = "";
                    gRootSiteName[temp] = "";
                    gRootSitePath[temp] = "";
                    for (int i2 = 0; i2 < 50; i2++)
                    {
                        gRootSitePort[temp, i2] = "";
                        gRootSiteHTTPSPort[temp, i2] = "";

                        gVirSiteName[temp, i2] = "";
                        gVirSitePath[temp, i2] = "";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void GetIISInfo()
        {
            try
            {
                DirectoryEntry root = new DirectoryEntry("IIS://localhost/w3svc");

                string strtex = "";
                int maxid = 1;
                int rootnum = 0;
                int virnum = 0;

                InitIISSiteData();

                foreach (DirectoryEntry child in root.Children)
                {
                    if (child.SchemaClassName.Equals("IIsWebServer", StringComparison.OrdinalIgnoreCase))
                    {
                        gRootSiteNum[rootnum] = child.Name;
                        // gRootSiteNum holds the entry name (the site ID), gRootSiteName the
                        // ServerComment display name, and gRootSitePath the physical path from
                        // IISWorker. The shared rootnum index ties these three to that site's port
                        // rows and virtual-directory rows.
                        gRootSiteName[rootnum] = child.Properties["ServerComment"].Value.ToString();
                        gRootSitePath[rootnum] = IISWorker.GetWebsitePhysicalPath(child);

                        strtex = strtex + child.Name + " " + child.Properties[child.Name.ToString()].Value?.ToString();
                        strtex = strtex + "Path:" + IISWorker.GetWebsitePhysicalPath(child) + " ";

                        try
                        {
                            strtex = strtex + "ServerBindings: ";

                            for (int itemp = 0; itemp < child.Properties["ServerBindings"].Count; itemp++)
                            {
                                // Bindings have the form IP:port:host, so the second field is the
                                // port. For example, ":80:" splits into "", "80" and "" and stores
                                // "80". The binding index itemp picks the column, so a site's
                                // ports keep their binding order.
                                string[] tempIPSplit = child.Properties["ServerBindings"][itemp].ToString().Split(':');
                                if (tempIPSplit.Length > 1)
                                {
                                    gRootSitePort[rootnum, itemp] = tempIPSplit[1];
                                }
                                strtex = strtex + child.Properties["ServerBindings"][itemp]?.ToString() + " ";
                            }
                        }
                        catch (Exception)
                        { }

                        try
                        {
                            strtex = strtex + "SecureBindings: ";

                            // Secure bindings use the same layout, so ":443:" stores "443" in the
                            // HTTPS table. Each binding loop has its own try, so a site that lacks
                            // either property still has its virtual directories read.
                            for (int itemp = 0; itemp < child.Properties["SecureBindings"].Count; itemp++)
                            {
                                string[] tempIPSplit = child.Properties["SecureBindings"][itemp].ToString().Split(':');
                                if (tempIPSplit.Length > 1)
                                    gRootSiteHTTPSPort[rootnum, itemp] = tempIPSplit[1];

                                strtex = strtex + child.Properties["SecureBindings"][itemp]?.ToString() + " ";
                            }
                        }
                        catch (Exception)
                        { }

                        strtex = strtex + " ( ";
                        virnum = 0;

                        // Virtual directories live under the site's ROOT node, and virnum restarts
                        // at 0 for each site.
                        DirectoryEntry childID = new DirectoryEntry(child.Path + "/ROOT");
                        foreach (DirectoryEntry childvirdir in childID.Children)
                        {
                            if (childvirdir.SchemaClassName.Equals("IIsWebVirtualDir", StringComparison.OrdinalIgnoreCase))
                            {
                                gVirSiteName[rootnum, virnum] = childvirdir.Name;
                                gVirSitePath[rootnum, virnum] = childvirdir.Properties["Path"].Value.ToString();

                                strtex = strtex + "SchemaClassName: " + childvirdir.SchemaClassName + "  ";
                                strtex = strtex + "Name:  " + childvirdir.Name + " ";
                                strtex = strtex + "Path: " + childvirdir.Properties["Path"].Value.ToString() + " ";

                                virnum++;
                            }
                        }
                        strtex = strtex + " ) ";

                        // maxid ends one above the highest numeric site ID, so sites 1, 2 and 5
                        // give 6. A non-numeric name throws here, after that site's slot has been
                        // filled but before rootnum moves on, and the outer catch ends the scan.
                        int siteID = Convert.ToInt32(child.Name);
                        if (siteID >= maxid) maxid = siteID + 1;

                        rootnum++;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the httpsport application setting in the root web configuration in two passes. The
        /// Add pass covers a missing key. The second pass reloads the configuration and assigns the
        /// value outright, so the key ends up holding httpsports. If the key is still absent, the
        /// indexer returns null and the resulting throw is swallowed.
        /// </summary>
        public static void WebConfigureAddHttpsPort(string httpsports)
        {
            try
            {
                System.Configuration.Configuration cfa1 = WebConfigurationManager.OpenWebConfiguration("/");

                AppSettingsSection setting = cfa1.AppSettings;
                setting.Settings.Add("httpsport", httpsports);
                cfa1.Save(ConfigurationSaveMode.Modified);
            }
            catch (System.Exception)
            {
            }

            try
            {
                System.Configuration.Configuration cfa = WebConfigurationManager.OpenWebConfiguration("/");

                AppSettingsSection setting = cfa.AppSettings;
                setting.Settings["httpsport"].Value = httpsports;
                cfa.Save(ConfigurationSaveMode.Modified);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Stores the same port in XMLConfig.xml in the given folder instead of the web
        /// configuration. An existing HttpsPort element under Config has its value replaced;
        /// otherwise a new element is appended. The document is then saved back to the same file,
        /// and any failure, such as a missing file, is swallowed without writing anything.
        /// </summary>
        public static void WebConfigureAddHttpsPort(string httpsports, string xmlPath)
        {
            try
            {
                // For example, "C:\site" gives "C:\site\XMLConfig.xml". Without a Config root
                // element, the null result throws inside the try and nothing is saved.
                XDocument doc = XDocument.Load(Path.Combine(xmlPath, "XMLConfig.xml"));

                var httpsPortElement = doc.Element("Config").Element("HttpsPort");
                if (httpsPortElement == null)
                {
                    var driverPath = doc.Element("Config");
                    driverPath.Add(new XElement("HttpsPort", httpsports));
                }
                else
                {
                    httpsPortElement.SetValue(httpsports);
                }

                doc.Save(Path.Combine(xmlPath, "XMLConfig.xml"));
            }
            catch (System.Exception)
            {
            }
        }

    }
}

/*
 * Loads one user's saved configuration from the database into the settings form, starts and stops
 * a Windows service around a configuration write, and saves user accounts, e-mail, control-center
 * and alert settings back to the database. Reload_Configure_Data copies values from globals that
 * the Read_*_FromSql helpers fill. Each submit handler opens a DatabaseOperationClass connection
 * and creates any table whose existence check returns nonzero before writing. When
 * gMSMForMultiClientFlag is "1", the same values are also written to per-user rows keyed by the
 * name in comboBoxLockOutUser. Failures go into the shared warning string as timestamped lines or
 * appear in message boxes, and btnStart's caption picks between Start_Run and Stop_Run.
 */
using System;
using System.Drawing;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        #region Docker Method + Delegate

        #region 21. Reload System Configure
        /// <summary>
        /// Each of the four sections has its own try block, so a failure while reading e-mail
        /// settings still lets the control-center, alert and lock sections load. Each failure
        /// appends one line to warning with its own code.
        /// </summary>
        private void Reload_Configure_Data(string pUserName)
        {
            #region 2-1. Read Email settings from database
            try
            {
                // Read_EmailData_FromSql fills gEmailSql, which the next lines copy into the form.
                // If it throws, the remaining controls of this section keep whatever they showed
                // before.
                Read_EmailData_FromSql(pUserName);
                textBoxReceiveEmail1.Text = gEmailSql.ReceiveEmailAddress1;
                textBoxReceiveEmail2.Text = gEmailSql.ReceiveEmailAddress2;
                textBoxReceiveEmail3.Text = gEmailSql.ReceiveEmailAddress3;
                textBoxReceiveEmail4.Text = gEmailSql.ReceiveEmailAddress4;
                textBoxSenderSMTPServer.Text = gEmailSql.SenderSMTP_Server;
                textBoxSenderEmail.Text = gEmailSql.SenderEmail;
                // The stored sender password is never shown. Saving with this field left empty
                // keeps it; anything typed is encrypted and written back as the new password.
                textBoxSenderEmailPassword.Text = "";
                // TLS is stored as text and matched by substring, so any stored value containing
                // "on" or "true" ticks the box. The submit handler only ever writes "true" or
                // "false". Contains is case-sensitive, so "True" leaves the box unticked.
                if ((gEmailSql.TLS.Contains("on")) || (gEmailSql.TLS.Contains("true")))
                {
                    checkBoxTLSEn.Checked = true;
                }
                else
                {
                    checkBoxTLSEn.Checked = false;
                }
                textBoxSMTPPort.Text = gEmailSql.SMTP_Port;
                // The index of the first entry found inside the stored text becomes the combo
                // box's SelectedIndex, so this order is read as the combo box's item order. For
                // example, a stored "ntlm" fails the first seven checks and selects index 7. If
                // nothing matches, the previous selection stays.
                string[] auth = new string[] { "login", "scram-sha-1", "cram-md5", "gssapi", "external", "digest-md5", "plain", "ntlm", "on", "off" };
                // The bound of 10 equals the length of auth.
                for (int i = 0; i < 10; i++)
                {
                    if (gEmailSql.Authentication.Contains(auth[i]))
                    {
                        comboBoxEmailAuthentication.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Each warning entry is "[MM/dd/yyyy HH:mm:ss]::{ message code; }" ending in CRLF,
                // so warning grows as a multi-line log.
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10015; }\r\n";
            }
            #endregion
            #region 2-2. Read Control Center settings from database
            try
            {
                Read_ControlCenterData_FromSql(pUserName);
                textBoxControlCenterID.Text = gCenterSql.ControlCenterID;
                textBoxControlCenterName.Text = gCenterSql.ControlCenterName;
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10016; }\r\n";
            }
            #endregion
            #region 2-3. Read Alert Enable settings from database
            try
            {
                Read_AlertEnableData_FromSql(pUserName);
                // AlertSbit packs three flags: 0b0001 device detect, 0b0010 software update and
                // 0b1000 device event. For example, a value of 11 (0b1011) ticks all three boxes,
                // while 4 (0b0100) ticks none, because bit 0b0100 is not shown on this form.
                if ((gAlterEnable.AlertSbit & 0b0001) == 0b0001)
                {
                    checkBoxConfigureDeviceDetect.Checked = true;
                }
                else
                {
                    checkBoxConfigureDeviceDetect.Checked = false;
                }
                if ((gAlterEnable.AlertSbit & 0b0010) == 0b0010)
                {
                    checkBoxConfigureSoftwareUpdate.Checked = true;
                }
                else
                {
                    checkBoxConfigureSoftwareUpdate.Checked = false;
                }
                if ((gAlterEnable.AlertSbit & 0b1000) == 0b1000)
                {
                    checkBoxConfigureDeviceEvent.Checked = true;
                }
                else
                {
                    checkBoxConfigureDeviceEvent.Checked = false;
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10068; }\r\n";
            }
            #endregion
            #region 2-4. Read User Lock Info settings from database
            try
            {
                Read_UserLockData_FromSql(pUserName);
                // LockPeriod is used directly as an item index. A value outside the combo box's
                // range throws ArgumentOutOfRangeException, which lands in this section's catch.
                comboBoxPasswordLockDelay.SelectedIndex = gUserLockInfo.LockPeriod;
                // The clear-lockout box is always unticked on reload, so the user must tick it
                // again for each action.
                checkBoxClearLockOut.Checked = false;
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex900068; }\r\n";
            }
            #endregion
        }
        #endregion

        #region 22. Start_Run Function
        /// <summary>
        /// Stops the service, writes the MAC address, port and IP type through
        /// gLicense.Write_MACPORT, then starts the service again and switches the UI to its running
        /// state. It returns early with a message when the service is not installed, when no MAC
        /// address is found, or when the service reports Stopped after the start. An exception in
        /// the stop or configuration step is only logged and the start still goes ahead; only a
        /// failure in the start step ends the method.
        /// </summary>
        private void Start_Run()
        {
            try
            {

                if (isServiceInstalled() == false)
                {
                    MessageBox.Show("CalriTro is not installed");
                    return;
                }
                #region 22-1. Stop MSM Service for udpate config
                try
                {
                    // The service is stopped before the configuration is rewritten, and it is
                    // started again only after Write_MACPORT has run.
                    StopService();
                }
                catch (Exception ex)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10019; }\r\n";
                }
                #endregion

                #region 22-2. Config MSM Service with Configure
                try
                {
                    string mac_str = "";
                    string port_str = "";
                    bool ipv6_fl = false;
                    // ghost holds the address picked in comboBoxMSMIPAddr. An empty result is
                    // reported as a disabled network, and the method returns with the service
                    // still stopped from the step above.
                    mac_str = gLicense.gHardwareInfo.GetMacAddress(ghost);
                    // Any selection other than exactly "IPv4" sets the IPv6 flag. If nothing is
                    // selected, SelectedItem is null and the resulting exception is logged as
                    // Ex10020, after which the start step still runs.
                    if (comboBoxIPType.SelectedItem.ToString() == "IPv4")
                    {
                        ipv6_fl = false;
                    }
                    else
                    {
                        ipv6_fl = true;
                    }
                    if (mac_str.Length > 0)
                    {
                        port_str = porttext.Text;
                        // The port is passed exactly as typed; this method does not validate it.
                        gLicense.Write_MACPORT(mac_str, port_str, ipv6_fl, ghost);
                    }
                    else
                    {
                        MessageBox.Show("Network is disabled , MSM could not start !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10020; }\r\n";
                }
                #endregion

                #region 22-3. Start MSM Service
                try
                {
                    StartService();
                    // The status is read after StartService's one-second pause. A service that is
                    // still StartPending is not Stopped, so it counts as started here.
                    ServiceController sCheck = new ServiceController("CalriTro");
                    if (sCheck.Status == ServiceControllerStatus.Stopped)
                    {
                        MessageBox.Show("CalriTro could not start !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10021; }\r\n";
                    // This return leaves the button caption at "Start", so the next click tries to
                    // start again.
                    return;
                }
                #endregion
                // These UI changes run only when the service was not left stopped after the start
                // request.
                delToolStripDelSqlDataItem.Enabled = false;
                // Stop_Run sets this flag back to true.
                ClientThreadStop = false;
                // Changing the caption is what makes btnStart_Click call Stop_Run on the next
                // click.
                btnStart.Text = "Stop";
                comboBoxIPType.Enabled = false;
                porttext.Enabled = false;

                // Invoke runs the status update on the thread that owns statusStrip1, through the
                // showStatusCallBack_bg delegate.
                statusStrip1.Invoke(new showStatusCallBack_bg(showStatusCallBack), new object[] { "Receiving..." });
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10022; }\r\n";
            }
        }
        #endregion

        #region 23. btnStart click
        /// <summary>
        /// The button acts as a toggle based on its caption: any caption containing "Start" starts
        /// the service, and any other caption stops it.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnStart.Text.Contains("Start"))
                {
                    Start_Run();
                }
                else
                {
                    Stop_Run();
                }
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10022; }\r\n";
            }
        }
        #endregion

        #region 24. Start MSM Service
        /// <summary>
        /// Sends the start request, pumps pending UI messages with DoEvents, then blocks the UI
        /// thread for one second. It does not wait for the Running state, and exceptions (for
        /// example, the service is already running) are discarded, so callers check the status
        /// themselves, as Start_Run does.
        /// </summary>
        private void StartService()
        {
            try
            {
                ServiceController sController = new ServiceController("CalriTro");
                sController.Start();
                Application.DoEvents();
                Thread.Sleep(1000);
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 25. Stop_Run Function
        /// <summary>
        /// Sets ClientThreadStop before stopping the service, which reverses the flag Start_Run
        /// clears.
        /// </summary>
        private void Stop_Run()
        {
            try
            {
                ClientThreadStop = true;
                StopService();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10023; }\r\n";
            }
        }
        #endregion

        #region 26. Stop MSM Service
        /// <summary>
        /// A stop is requested only when CanStop is true, which is false for a service that is
        /// already stopped. The method then waits two seconds without checking for the Stopped
        /// state, and any exception is discarded.
        /// </summary>
        private void StopService()
        {
            try
            {
                ServiceController sController = new ServiceController("CalriTro");
                if (sController.CanStop)
                {
                    sController.Stop();
                    Application.DoEvents();
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 27. Reset MSM SSL Version
        /// <summary>
        /// SetSSLVer runs first. The installation check keeps Start_Run's "not installed" message
        /// box from appearing when the service is absent.
        /// </summary>
        public void ResetSSLVerAndStartMSM()
        {
            try
            {
                SetSSLVer();
                if (isServiceInstalled())
                {
                    Start_Run();
                }
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 28. MSM IP Address Changed
        /// <summary>
        /// ghost is the address that Start_Run later uses for the MAC lookup and the configuration
        /// write, so a new selection takes effect on the next start.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ghost = comboBoxMSMIPAddr.Text;
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 29. Port text changed
        private void porttext_TextChanged(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception ex) { }
        }
        #endregion

        #region 30. sql injection check
        // 判斷字串裏是否有SQL注入字元或字串，若有則返回true
        public bool sql_inj(string str)
        {
            try
            {
                // Lowercasing lets the keyword list below match any letter case, so "SELECT" is
                // caught like "select".
                string inj_str = str.ToLower();
                // "|" is tested on its own because the lists below use "|" as their separator and
                // so cannot contain it.
                if (inj_str.IndexOf("|") >= 0)
                    return true;

                // After Split, these are single characters, starting with a space. Any one of them
                // anywhere in the input returns true, so "a b" and "x=1" are both flagged.
                string inj_stra = " |'|*|%|;|+|,|=|<|>|&|/";
                string[] inj_stra_s = inj_stra.Split('|');
                for (int i = 0; i < inj_stra_s.Length; i++)
                {
                    if (inj_str.IndexOf(inj_stra_s[i]) >= 0)
                    {
                        return true;
                    }
                }

                // A keyword counts only when the whole input equals it, since a match plus equal
                // length means the strings are the same. For example, "Select" returns true, while
                // "selector" and "order" return false.
                inj_stra = "and|exec|execute|drop|insert|select|delete|update|count|chr|mid|master|truncate|char|declare|or";
                inj_stra_s = inj_stra.Split('|');
                for (int i = 0; i < inj_stra_s.Length; i++)
                {
                    if ((inj_str.IndexOf(inj_stra_s[i]) >= 0) && (inj_str.Length == inj_stra_s[i].Length))
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex) { }
            // Reached when no rule matched. A null input also ends here, because ToLower throws
            // and the exception is discarded.
            return false;
        }
        #endregion

        #region 31. User Configure submit button click
        /// <summary>
        /// Runs two validation passes over the existing user rows, first the password format and
        /// then whether the two boxes match, and marks failing boxes red. It then saves the changed
        /// passwords, optionally adds a new user from the Demo fields, and refreshes the form. Rows
        /// where either password box is empty are skipped in every pass, so leaving both empty
        /// keeps that user unchanged.
        /// </summary>
        private void buttonUserSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                NL4UserRegisterClass userReg = new NL4UserRegisterClass();
                // The key is fetched, or created if none exists, once per call, so every password
                // saved in this call is encrypted with the same key.
                string sqlKey = gLicense.Get_SQL_TORRINORKey();
                if (sqlKey.Length <= 0)
                {
                    sqlKey = gLicense.Create_SQL_TORRINORKey();
                }
                bool flag = true;

                // Only rows whose four controls all exist are checked, since the arrays can hold
                // null entries up to gUserSum.
                for (int i = 0; i < gUserSum; i++)
                {
                    if ((gUserAuthor[i] != null) && (gUserName[i] != null) && (gUserPassword[i] != null) && (gUserVerifyPassword[i] != null))
                    {
                        if ((gUserPassword[i].Text.Length > 0) && (gUserVerifyPassword[i].Text.Length > 0))
                        {
                            if (CheckPasswordFormat(gUserPassword[i].Text) == false)
                            {
                                flag = false;
                                gUserPassword[i].ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                gUserPassword[i].ForeColor = System.Drawing.Color.Black;
                            }

                            if (CheckPasswordFormat(gUserVerifyPassword[i].Text) == false)
                            {
                                flag = false;
                                gUserVerifyPassword[i].ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                gUserVerifyPassword[i].ForeColor = System.Drawing.Color.Black;
                            }
                        }
                    }
                }
                // Any format failure stops the method here, before a database connection is
                // opened.
                if (flag == false)
                {
                    MessageBox.Show("Require password to contain uppercase letters,lowercase letters and numbers and total length at least 8 characters!", "Error");
                    return;
                }
                // Because the format pass succeeded, flag enters this loop as true and only turns
                // false on a mismatch.
                for (int i = 0; i < gUserSum; i++)
                {
                    if ((gUserAuthor[i] != null) && (gUserName[i] != null) && (gUserPassword[i] != null) && (gUserVerifyPassword[i] != null))
                    {
                        if ((gUserPassword[i].Text.Length > 0) && (gUserVerifyPassword[i].Text.Length > 0))
                        {
                            if (gUserPassword[i].Text != gUserVerifyPassword[i].Text)
                            {
                                flag = false;
                                gUserPassword[i].ForeColor = System.Drawing.Color.Red;
                                gUserVerifyPassword[i].ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                gUserPassword[i].ForeColor = System.Drawing.Color.Black;
                                gUserVerifyPassword[i].ForeColor = System.Drawing.Color.Black;
                            }
                        }
                    }
                }
                if (flag == false)
                {
                    MessageBox.Show("The password is inconsistent.Please retype the password.", "Password incorrect");
                    return;

                }
                DatabaseOperationClass conFun = new DatabaseOperationClass();
                // The database is created if needed, then connected. The return values of both
                // calls are not checked.
                conFun.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                conFun.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                try
                {
                    // A nonzero result from an existence check is treated as "table missing", and
                    // the table is created. The delete handler uses 0 to mean the table exists.
                    if (conFun.isNL4UserRegisterTable() != 0)
                    {
                        conFun.createNL4UserRegisterTable();
                    }

                    if (gUserSum > 0)
                    {
                        for (int i = 0; i < gUserSum; i++)
                        {
                            if ((gUserAuthor[i] != null) && (gUserName[i] != null) && (gUserPassword[i] != null) && (gUserVerifyPassword[i] != null))
                            {
                                if ((gUserVerifyPassword[i].Text.Length > 0) && (gUserPassword[i].Text.Length > 0))
                                {
                                    userReg.Authorization = gUserAuthor[i].Text;
                                    userReg.UserName = gUserName[i].Text;
                                    // Both the password and its confirmation are encrypted with
                                    // sqlKey and stored, and the row is updated by user name.
                                    userReg.Password = gLicense.Get_SQL_TORRINOR_AESEncryot(gUserPassword[i].Text, sqlKey);
                                    userReg.VerifyPassword = gLicense.Get_SQL_TORRINOR_AESEncryot(gUserVerifyPassword[i].Text, sqlKey);
                                    // Register User info into database
                                    conFun.modifyNL4UserRegisterData(userReg.UserName, userReg);
                                }
                            }
                        }
                    }
                    // The new-user block runs only when the Demo password box has text. Edits to
                    // existing users were already written above, so a failed check below returns
                    // after those writes have been kept.
                    if (textBoxPasswordDemo.Text.Length > 0)
                    {
                        if (comboBoxAuthorizationDemo.Text.Length == 0)
                        {
                            MessageBox.Show("Please choose Authorization", "Error");
                            conFun.closeDatabase();
                            return;
                        }
                        if (textBoxUserNameDemo.Text.Length == 0)
                        {
                            MessageBox.Show("User name can't be empty", "Error");
                            conFun.closeDatabase();
                            return;

                        }
                        // Allows one or more ASCII letters, digits or hyphens. For example,
                        // "admin-2" passes, while "a b" and an empty name fail.
                        Regex rex = new Regex("^[a-zA-Z0-9-]+$");
                        if (!rex.IsMatch(textBoxUserNameDemo.Text))
                        {
                            MessageBox.Show("User name can't be special symbols.", "Error");
                            conFun.closeDatabase();
                            return;
                        }

                        // After the regex, only sql_inj's whole-word keyword rule can still fire,
                        // because the regex already rejects its listed characters. So names such
                        // as "drop" or "OR" are rejected here.
                        if (sql_inj(textBoxUserNameDemo.Text))
                        {
                            MessageBox.Show("User name can't be special symbols or words.", "Error");
                            conFun.closeDatabase();
                            return;
                        }
                        // The password box is known to be non-empty at this point, so in effect
                        // this checks only the confirmation box.
                        if ((textBoxPasswordDemo.Text.Length == 0) || (textBoxVerifyPasswordDemo.Text.Length == 0))
                        {
                            MessageBox.Show("Password can't be empty", "Error");
                            conFun.closeDatabase();
                            return;
                        }
                        if (textBoxPasswordDemo.Text != textBoxVerifyPasswordDemo.Text)
                        {
                            MessageBox.Show("The password is inconsistent.Please retype the password.", "Password incorrect");
                            conFun.closeDatabase();
                            return;

                        }
                        if ((CheckPasswordFormat(textBoxPasswordDemo.Text) == false) || (CheckPasswordFormat(textBoxVerifyPasswordDemo.Text) == false))
                        {
                            MessageBox.Show("Require password to contain uppercase letters,lowercase letters and numbers and total length at least 8 characters!", "Error");
                            conFun.closeDatabase();
                            return;
                        }
                        // Duplicates are checked only against names shown in the form rows, with a
                        // case-sensitive comparison, not against the database.
                        for (int i = 0; i < gUserSum; i++)
                        {
                            if ((gUserAuthor[i] != null) && (gUserName[i] != null) && (gUserPassword[i] != null) && (gUserVerifyPassword[i] != null))
                            {
                                if (textBoxUserNameDemo.Text == gUserName[i].Text)
                                {
                                    flag = false;
                                    MessageBox.Show("User name had existed, failed to add!");
                                    conFun.closeDatabase();
                                    return;
                                }
                            }
                        }
                        userReg.Authorization = comboBoxAuthorizationDemo.Text;
                        userReg.UserName = textBoxUserNameDemo.Text;
                        userReg.Password = gLicense.Get_SQL_TORRINOR_AESEncryot(textBoxPasswordDemo.Text, sqlKey);
                        userReg.VerifyPassword = gLicense.Get_SQL_TORRINOR_AESEncryot(textBoxVerifyPasswordDemo.Text, sqlKey);
                        // Register User info into database
                        conFun.addNL4UserRegisterData(userReg);
                        // In multi-client mode, the new user gets a row in four per-user tables,
                        // each created if missing, with only UserName set. The e-mail,
                        // control-center and alert handlers later query and modify these rows.
                        if (gMSMForMultiClientFlag == "1")
                        {
                            if (conFun.isMultiClientTable() != 0)
                            {
                                conFun.createMultiClientTable();
                            }
                            MultiClientClass mcc = new MultiClientClass();
                            mcc.UserName = textBoxUserNameDemo.Text;
                            conFun.addMultiClientData(mcc);
                            if (conFun.isMultiUserHomeTable() != 0)
                            {
                                conFun.createMultiUserHomeTable();
                            }
                            MultiUserHomeClass musr = new MultiUserHomeClass();
                            musr.UserName = textBoxUserNameDemo.Text;
                            conFun.addMultiUserHome(musr);
                            if (conFun.isMultiUserConfigureTable() != 0)
                            {
                                conFun.createMultiUserConfigureTable();
                            }
                            MultiUserConfigureClass mconfigure = new MultiUserConfigureClass();
                            mconfigure.UserName = textBoxUserNameDemo.Text;
                            conFun.addMultiUserConfigure(mconfigure);
                            if (conFun.isMultiUserUpgradeTable() != 0)
                            {
                                conFun.createMultiUserUpgradeTable();
                            }
                            MultiUserUpgradeClass mupgrade = new MultiUserUpgradeClass();
                            mupgrade.UserName = textBoxUserNameDemo.Text;
                            conFun.addMultiUserUpgrade(mupgrade);
                        }
                    }
                    // The Demo fields are cleared only on paths that reach this point; the early
                    // returns above keep what was typed.
                    textBoxUserNameDemo.Text = "";
                    textBoxPasswordDemo.Text = "";
                    textBoxVerifyPasswordDemo.Text = "";
                    MessageBox.Show("User Configure Success!", "Success");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("User Configure Fail!");
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10026; }\r\n";
                }
                // This close covers both the success path and the catch path; each early return
                // above closes the connection itself before leaving.
                conFun.closeDatabase();
                // The tab control's click handler runs with null sender and arguments once the
                // connection is closed, so that handler must accept nulls.
                this.tabControl1_MouseClick(null, null);
            }
            catch (Exception ex) { }
        }
        #endregion
        #region 32. User Configure delete button click
        /// <summary>
        /// Deletes every ticked user from the register table and, in multi-client mode, from each
        /// of the four per-user tables that exist. The success message appears even when no box is
        /// ticked. An exception inside the inner try is discarded without a message, and the
        /// connection is still closed.
        /// </summary>
        private void buttonUserDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DatabaseOperationClass conFun = new DatabaseOperationClass();
                conFun.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                conFun.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                try
                {
                    if (conFun.isNL4UserRegisterTable() != 0)
                    {
                        conFun.createNL4UserRegisterTable();
                    }
                    for (int i = 0; i < gUserSum; i++)
                    {
                        if (gUserCheckBox[i] != null)
                        {
                            if (gUserCheckBox[i].Checked)
                            {
                                if (gUserName[i] != null)
                                {
                                    conFun.deleteNL4UserRegisterData(gUserName[i].Text);
                                }
                            }
                        }
                    }
                    if (gMSMForMultiClientFlag == "1")
                    {
                        for (int i = 0; i < gUserSum; i++)
                        {
                            if (gUserCheckBox[i] != null)
                            {
                                if (gUserCheckBox[i].Checked)
                                {
                                    if (gUserName[i] != null)
                                    {
                                        // Each table's existence is checked again for every user,
                                        // and missing tables are skipped rather than created,
                                        // unlike in the submit handlers.
                                        if (conFun.isMultiClientTable() == 0)
                                        {
                                            conFun.deleteMultiClientData(gUserName[i].Text);
                                        }
                                        if (conFun.isMultiUserHomeTable() == 0)
                                        {
                                            conFun.deleteMultiUserHome(gUserName[i].Text);
                                        }
                                        if (conFun.isMultiUserConfigureTable() == 0)
                                        {
                                            conFun.deleteMultiUserConfigure(gUserName[i].Text);
                                        }
                                        if (conFun.isMultiUserUpgradeTable() == 0)
                                        {
                                            conFun.deleteMultiUserUpgrade(gUserName[i].Text);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    MessageBox.Show("User Configure Success!", "Success");
                }
                catch (Exception ex) { }
                conFun.closeDatabase();
                this.tabControl1_MouseClick(null, null);
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 33. Email Configure submit button click
        /// <summary>
        /// Builds an EmailSettingsClass from the form. For "admin", it replaces the shared e-mail
        /// row; in multi-client mode, it also writes the per-user configure row. A positive ret at
        /// the end shows the failure message, and any other value shows success.
        /// </summary>
        private void buttonEmailSettingSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The name in comboBoxLockOutUser decides whose settings are saved, and only
                // "admin" writes the shared e-mail table.
                string use_reg = comboBoxLockOutUser.Text;
                int ret = 0;
                EmailSettingsClass emailSet = new EmailSettingsClass();
                string sqlKey = gLicense.Get_SQL_TORRINORKey();
                if (sqlKey.Length <= 0)
                {
                    sqlKey = gLicense.Create_SQL_TORRINORKey();
                }
                emailSet.ReceiveEmailAddress1 = textBoxReceiveEmail1.Text;
                emailSet.ReceiveEmailAddress2 = textBoxReceiveEmail2.Text;
                emailSet.ReceiveEmailAddress3 = textBoxReceiveEmail3.Text;
                emailSet.ReceiveEmailAddress4 = textBoxReceiveEmail4.Text;
                emailSet.SenderSMTP_Server = textBoxSenderSMTPServer.Text;
                emailSet.SenderEmail = textBoxSenderEmail.Text;
                // An empty password box keeps the stored password, which a reload never shows.
                emailSet.SenderEmailPassword = textBoxSenderEmailPassword.Text.Length > 0 ? gLicense.Get_SQL_TORRINOR_AESEncryot(textBoxSenderEmailPassword.Text, sqlKey) : gEmailSql.SenderEmailPassword;
                if (checkBoxTLSEn.Checked == true)
                {
                    emailSet.TLS = "true";
                }
                else
                {
                    emailSet.TLS = "false";
                }
                emailSet.SMTP_Port = textBoxSMTPPort.Text;
                // The saved text is the item at SelectedIndex. With nothing selected the index is
                // -1, which throws and ends in the outer catch with the failure message and
                // Ex10027.
                emailSet.Authentication = comboBoxEmailAuthentication.Items[comboBoxEmailAuthentication.SelectedIndex].ToString();

                DatabaseOperationClass conFun = new DatabaseOperationClass();
                conFun.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                conFun.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                try
                {
                    if (use_reg == "admin")
                    {
                        if (conFun.isEmailSettingTable() != 0)
                        {
                            conFun.createEmailSettingTable();
                        }
                        // Deleting before adding leaves the table holding only this record. The
                        // delete result is overwritten by the add result.
                        ret = conFun.deleteEmailSettingData();
                        ret = conFun.addEmailSettingData(emailSet);
                    }
                }
                catch (Exception ex) { }
                if (gMSMForMultiClientFlag == "1")
                {
                    try
                    {
                        if (conFun.isMultiUserConfigureTable() != 0)
                        {
                            conFun.createMultiUserConfigureTable();
                        }
                        MultiUserConfigureClass mconfigure = new MultiUserConfigureClass();
                        mconfigure.UserName = use_reg;
                        // Querying first loads the stored row, so any fields not set below keep
                        // their stored values when the row is written back. The query result in
                        // ret is overwritten.
                        ret = conFun.queryMultiUserConfigure(mconfigure.UserName, ref mconfigure);
                        mconfigure.Authentication = emailSet.Authentication;
                        mconfigure.ReceiveEmailAddress1 = emailSet.ReceiveEmailAddress1;
                        mconfigure.ReceiveEmailAddress2 = emailSet.ReceiveEmailAddress2;
                        mconfigure.ReceiveEmailAddress3 = emailSet.ReceiveEmailAddress3;
                        mconfigure.ReceiveEmailAddress4 = emailSet.ReceiveEmailAddress4;
                        mconfigure.SendEmail = emailSet.SenderEmail;
                        mconfigure.SendEmailPassword = emailSet.SenderEmailPassword;
                        mconfigure.SendSMTP_Server = emailSet.SenderSMTP_Server;
                        mconfigure.SMTP_Port = emailSet.SMTP_Port;
                        mconfigure.TLS = emailSet.TLS;
                        // A positive result from the add falls back to a modify, and ret becomes 0
                        // when the modify returns a positive value, otherwise 1. For example: add
                        // 0 gives success; add 1 then modify 1 gives 0 and success; add 1 then
                        // modify 0 gives 1 and failure.
                        ret = conFun.addMultiUserConfigure(mconfigure);
                        if (ret > 0)
                        {
                            ret = conFun.modifyMultiUserConfigure(mconfigure.UserName, mconfigure);
                            if (ret > 0)
                            {
                                ret = 0;
                            }
                            else
                            {
                                ret = 1;
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                conFun.closeDatabase();
                // ret reflects only the last database step that assigned it. With multi-client
                // mode off and a user other than admin, nothing is written, ret stays 0, and
                // success is reported.
                if (ret > 0)
                {
                    MessageBox.Show("Email Configure Fail!");
                }
                else
                {
                    // The saved settings are read back, so the e-mail test sends with them.
                    Read_EmailData_FromSql(use_reg);
                    MessageBox.Show("Email Configure Success!", "Success");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Email Configure Fail!");
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10027; }\r\n";
            }
        }
        #endregion

        #region 34. Email send test button click
        private void buttonEmailTest_Click(object sender, EventArgs e)
        {
            try
            {
                Send_TestEmail();
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 35. Email test log visible
        /// <summary>
        /// Shows or hides the log box and moves panelControlCenter down or up by the box's height,
        /// so the panel stays below the log. A show followed by a hide returns the panel to where
        /// it started.
        /// </summary>
        private void buttonViewEmailTestLog_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonViewEmailTestLog.Text.Contains("Show"))
                {
                    buttonViewEmailTestLog.Text = "Hide Email Log";
                    textBoxEmailTestLog.Visible = true;
                    panelControlCenter.Location = new Point(panelControlCenter.Location.X, panelControlCenter.Location.Y + textBoxEmailTestLog.Size.Height);
                }
                else
                {
                    buttonViewEmailTestLog.Text = "Show Email Log";
                    textBoxEmailTestLog.Visible = false;
                    panelControlCenter.Location = new Point(panelControlCenter.Location.X, panelControlCenter.Location.Y - textBoxEmailTestLog.Size.Height);
                }
            }
            catch (Exception ex) { }
        }
        #endregion

        #region 36. Control Center configure submit button click
        /// <summary>
        /// For "admin", adds a control-center row without deleting first, unlike the e-mail
        /// handler. In multi-client mode, it updates the per-user home row with the same
        /// add-then-modify pattern. On success, Read_ControlCenterData_FromSql reloads gCenterSql
        /// for that user.
        /// </summary>
        private void buttonControlCenterSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                int ret = 0;
                string use_reg = "";
                ControlCenterClass controlCenter = new ControlCenterClass();
                controlCenter.ControlCenterID = textBoxControlCenterID.Text;
                controlCenter.ControlCenterName = textBoxControlCenterName.Text;
                use_reg = comboBoxLockOutUser.Text;
                DatabaseOperationClass conFun = new DatabaseOperationClass();
                conFun.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                conFun.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                try
                {
                    if (use_reg == "admin")
                    {
                        if (conFun.isControlCenterInformationTable() != 0)
                        {
                            conFun.createControlCenterInformationTable();
                        }
                        // ret takes the add result directly, so a positive return from
                        // addControlCenterInformation is reported as failure unless the
                        // multi-client branch replaces ret.
                        ret = conFun.addControlCenterInformation(controlCenter);
                    }
                }
                catch (Exception ex) { }
                if (gMSMForMultiClientFlag == "1")
                {
                    try
                    {
                        MultiUserHomeClass muhome = new MultiUserHomeClass();
                        muhome.UserName = use_reg;
                        if (conFun.isMultiUserHomeTable() != 0)
                        {
                            conFun.createMultiUserHomeTable();
                        }
                        // The home row is loaded first so its other fields, including the alert
                        // bits, survive the write below.
                        ret = conFun.queryMultiUserHome(muhome.UserName, ref muhome);
                        muhome.CenterID = controlCenter.ControlCenterID;
                        muhome.CenterName = controlCenter.ControlCenterName;
                        ret = conFun.addMultiUserHome(muhome);
                        if (ret > 0)
                        {
                            ret = conFun.modifyMultiUserHome(muhome.UserName, muhome);
                            if (ret > 0)
                            {
                                ret = 0;
                            }
                            else
                            {
                                ret = 1;
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                conFun.closeDatabase();
                if (ret > 0)
                {
                    MessageBox.Show("ControlCenter Configure Fail!");
                }
                else
                {
                    Read_ControlCenterData_FromSql(use_reg);
                    MessageBox.Show("ControlCenter Configure Success!", "Success");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ControlCenter Configure Fail!");
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10028; }\r\n";
            }
        }
        #endregion

        #region 37. Configure Alert Enable submit button click
        /// <summary>
        /// Reads the stored alert bits, then sets or clears each of the three flags according to
        /// its box, leaving every other bit as stored. For example, a stored 0b0110 with detect
        /// ticked, update unticked and event ticked becomes 0111, then 0101, then 1101 (13); bit
        /// 0b0100 survives.
        /// </summary>
        private void buttonConfigureSubmitAltertEnableOn_Click(object sender, EventArgs e)
        {
            try
            {
                int ret = 0;
                string use_reg = "";
                use_reg = comboBoxLockOutUser.Text;
                DatabaseOperationClass conFun = new DatabaseOperationClass();
                conFun.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                conFun.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                try
                {
                    if (use_reg == "admin")
                    {
                        if (conFun.isAlertEnableTable() != 0)
                        {
                            conFun.createAlertEnableTable();
                        }
                        // queryAlertEnable fills gAlterEnable, the same global that
                        // Reload_Configure_Data reads when ticking the boxes.
                        ret = conFun.queryAlertEnable(ref gAlterEnable);
                        if (checkBoxConfigureDeviceDetect.Checked)
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit | 0b0001;
                        }
                        else
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit & ~(0b0001);
                        }
                        if (checkBoxConfigureSoftwareUpdate.Checked)
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit | 0b0010;
                        }
                        else
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit & ~(0b0010);
                        }
                        if (checkBoxConfigureDeviceEvent.Checked)
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit | 0b1000;
                        }
                        else
                        {
                            gAlterEnable.AlertSbit = gAlterEnable.AlertSbit & ~(0b1000);
                        }
                        // The updated bits are written with addAlertEnable; no delete runs first.
                        ret = conFun.addAlertEnable(gAlterEnable);
                    }
                }
                catch (Exception ex) { }
                if (gMSMForMultiClientFlag == "1")
                {
                    try
                    {
                        MultiUserHomeClass muhome = new MultiUserHomeClass();
                        muhome.UserName = use_reg;
                        if (conFun.isMultiUserHomeTable() != 0)
                        {
                            conFun.createMultiUserHomeTable();
                        }
                        // The per-user Altert value is loaded before its bits change, so bits not
                        // tied to a box are kept.
                        ret = conFun.queryMultiUserHome(muhome.UserName, ref muhome);
                        if (checkBoxConfigureDeviceDetect.Checked)
                        {
                            muhome.Altert = muhome.Altert | 0b0001;
                        }
                        else
                        {
                            muhome.Altert = muhome.Altert & ~(0b0001);
                        }
                        if (checkBoxConfigureSoftwareUpdate.Checked)
                        {
                            muhome.Altert = muhome.Altert | 0b0010;
                        }
                        else
                        {
                            muhome.Altert = muhome.Altert & ~(0b0010);
                        }
                        if (checkBoxConfigureDeviceEvent.Checked)
                        {
                            muhome.Altert = muhome.Altert | 0b1000;
                        }
                        else
                        {
                            muhome.Altert = muhome.Altert & ~(0b1000);
                        }
                        // In multi-client mode, gAlterEnable takes the per-user value, replacing
                        // what the admin branch computed above.
                        gAlterEnable.AlertSbit = muhome.Altert;
                        ret = conFun.addMultiUserHome(muhome);
                        if (ret > 0)
                        {
                            ret = conFun.modifyMultiUserHome(muhome.UserName, muhome);
                            if (ret > 0)
                            {
                                ret = 0;
                            }
                            else
                            {
                                ret = 1;
                            }
                        }
                    }
                    catch (Exception ex) { }
                }
                conFun.closeDatabase();
                if (ret > 0)
                {
                    MessageBox.Show("Alert Enable On Configure Fail!");
                }
                else
                {
                    MessageBox.Show("Alert Enable On Configure Success!", "Success");
                }
                // Reloads regardless of the outcome, so gAlterEnable ends up holding what is
                // stored for use_reg rather than the values just computed.
                Read_AlertEnableData_FromSql(use_reg);
            }
            catch (Exception ex) { }
        }
        #endregion
        #endregion
    }
}

/*
 * Handlers on the main form for per-user lockout settings, for showing or masking password boxes,
 * for listing local addresses by IP family, for opening the LDAP and certificate dialogs, and for
 * saving the general "detect new version" setting. The database handlers follow one sequence:
 * build a DatabaseOperationClass, connect with the form's gMySQL server fields, create a table
 * when its check method returns nonzero, query the current row, change fields, try an add and,
 * where that add reports nonzero, modify instead. They then close the database and choose one
 * success or failure message from nRet, where 0 means success. Most handlers wrap their work in
 * try blocks whose catch does nothing, so a failure shows either the fail message or no message at
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Management;
using System.Security.Cryptography;
using System.Net;
using System.Net.NetworkInformation;
using System.DirectoryServices;
using System.Security.Principal;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Novell.Directory.Ldap;

using MySql.Data.MySqlClient;
using MySql.Data.MySqlClient.Authentication;
using IxbeNix.Main.Forms;
using MSM;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Saves lockout settings for the user named in comboBoxLockOutUser into the shared
        /// gUserLockInfo field and then the database; nRet ends at 0 for the success message and 1
        /// for the fail message.
        /// </summary>
        private void buttonPasswordLockOutDelay_Click(object sender, EventArgs e)
        {
            try
            {
                int nRet;
                string loUserName;

                nRet = 0;
                loUserName = "";
                loUserName = comboBoxLockOutUser.Text;

                // An empty user name skips all database work and shows no message.
                if (comboBoxLockOutUser.Text.Length > 0)
                {
                    DatabaseOperationClass IMS_Database = new DatabaseOperationClass();
                    IMS_Database.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                    IMS_Database.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                    try
                    {
                        // A nonzero answer from isUserLockTable is handled by creating the table
                        // before any query is made.
                        if (IMS_Database.isUserLockTable() != 0)
                        {
                            IMS_Database.createUserLockTable();
                        }

                        gUserLockInfo.UserName = loUserName;
                        // queryUserLock fills gUserLockInfo by ref; its return value is
                        // overwritten by addUserLock below, so a failed query alone does not fail
                        // the save.
                        nRet = IMS_Database.queryUserLock(gUserLockInfo.UserName, ref gUserLockInfo);

                        // The stored delay is the combo box index, not its text, so reordering the
                        // list's items changes what a saved value means.
                        gUserLockInfo.LockPeriod = comboBoxPasswordLockDelay.SelectedIndex;

                        // Clearing resets the error count and lock flag and stamps the current
                        // time; when unchecked, those fields keep whatever the query loaded.
                        if (checkBoxClearLockOut.Checked)
                        {
                            gUserLockInfo.ErrorCount = 0;
                            gUserLockInfo.LockFlag = 0;
                            gUserLockInfo.LockDateTime = DateTime.Now;
                        }

                        // A nonzero result from addUserLock is followed by modifyUserLock for the
                        // same user name, which returns the rows changed: none is a failure.
                        nRet = IMS_Database.addUserLock(gUserLockInfo);

                        if (nRet != 0)
                        {
                            nRet = IMS_Database.modifyUserLock(gUserLockInfo.UserName, gUserLockInfo);

                            // The modify result is inverted into nRet: for example, 1 row changed
                            // gives nRet 0 and the success message, while 0 rows gives nRet 1.
                            if (nRet != 0)
                            {
                                nRet = 0;
                            }
                            else
                            {
                                nRet = 1;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception after connecting forces the fail message.
                        nRet = 1;
                    }

                    // Runs even after an exception in the block above, and the message then
                    // reports the failure.
                    IMS_Database.closeDatabase();

                    if (nRet > 0)
                    {
                        MessageBox.Show("User Lockout Configure Fail!");
                    }
                    else
                    {
                        MessageBox.Show("User Lockout Configure Success!", "Success");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from creating or connecting the database end here, so no message is
                // shown and closeDatabase is not reached.
                ;
            }
        }

        /// <summary>
        /// Reloads configuration for the newly chosen user only when gSQLConnectFlag is true;
        /// otherwise an error box is shown instead.
        /// </summary>
        private void comboBoxLockOutUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (gSQLConnectFlag == true)
                {
                    Reload_Configure_Data(comboBoxLockOutUser.Text);
                }
                else
                {
                    MessageBox.Show("MSM didn't connect to SQL, failed to load configure data!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }

        /// <summary>
        /// Switches the eye icons and turns off masking on the password and verify boxes for the
        /// first gUserSum users and on both demo boxes. Only the password entry is tested for null
        /// before both it and the matching verify box are changed. Unlike its counterpart below,
        /// this handler has no try block.
        /// </summary>
        private void pictureBoxNoViewPasswordDemo_Click(object sender, EventArgs e)
        {
            pictureBoxNoViewPasswordDemo.Visible = false;
            pictureBoxViewPasswordDemo.Visible = true;

            for (int nIndex = 0; nIndex < gUserSum; nIndex++)
            {
                if (gUserPassword[nIndex] != null)
                {
                    this.gUserPassword[nIndex].UseSystemPasswordChar = false;
                    this.gUserVerifyPassword[nIndex].UseSystemPasswordChar = false;
                }
            }

            textBoxPasswordDemo.UseSystemPasswordChar = false;
            textBoxVerifyPasswordDemo.UseSystemPasswordChar = false;
        }

        /// <summary>
        /// Reverses the handler above: swaps the icons back and masks the same set of boxes again.
        /// </summary>
        private void pictureBoxViewPasswordDemo_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBoxNoViewPasswordDemo.Visible = true;
                pictureBoxViewPasswordDemo.Visible = false;

                for (int nIndex = 0; nIndex < gUserSum; nIndex++)
                {
                    if (gUserPassword[nIndex] != null)
                    {
                        this.gUserPassword[nIndex].UseSystemPasswordChar = true;
                        this.gUserVerifyPassword[nIndex].UseSystemPasswordChar = true;
                    }
                }

                textBoxPasswordDemo.UseSystemPasswordChar = true;
                textBoxVerifyPasswordDemo.UseSystemPasswordChar = true;
            }
            catch (Exception ex)
            {
                ;
            }
        }

        private void groupBoxCalriTro_Enter(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Fills comboBoxMSMIPAddr with this host's addresses from a DNS lookup of its own name.
        /// Text containing "IPv6" lists IPv6 addresses that are not link-local; any other text
        /// lists IPv4 addresses only.
        /// </summary>
        private void comboBoxIPType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string hostname;
                hostname = Dns.GetHostName();
                IPHostEntry ipEntry = Dns.GetHostEntry(hostname);
                int ipAddrSum;
                ipAddrSum = ipEntry.AddressList.Length;

                String ipType;
                ipType = comboBoxIPType.Text;

                // The list is cleared only after the DNS calls succeed, so a lookup exception
                // leaves the previous entries in place.
                comboBoxMSMIPAddr.Items.Clear();

                if (ipType.Contains("IPv6"))
                {
                    for (int nIndex = 0; nIndex < ipAddrSum; nIndex++)
                    {
                        if (ipEntry.AddressList[nIndex].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && ipEntry.AddressList[nIndex].IsIPv6LinkLocal == false)
                        {
                            comboBoxMSMIPAddr.Items.Add(ipEntry.AddressList[nIndex].ToString());
                        }
                    }
                }
                else
                {
                    for (int nIndex = 0; nIndex < ipAddrSum; nIndex++)
                    {
                        if (ipEntry.AddressList[nIndex].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            comboBoxMSMIPAddr.Items.Add(ipEntry.AddressList[nIndex].ToString());
                        }
                    }
                }

                // The first address is selected when any were found; otherwise the list stays
                // empty with no selection.
                if (comboBoxMSMIPAddr.Items.Count > 0)
                {
                    comboBoxMSMIPAddr.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ;
            }

        }

        /// <summary>
        /// Shows the LDAP dialog modally; nothing returned from it is read here.
        /// </summary>
        private void lDAPConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LDAP_Configure myLDAP_Configure = new LDAP_Configure();
            myLDAP_Configure.ShowDialog();
        }

        /// <summary>
        /// The dialog receives this form, and the form is hidden before ShowDialog; this handler
        /// does not make the form visible again after the dialog returns.
        /// </summary>
        private void certificateConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CertificateConfigure myCertificateConfigure = new CertificateConfigure(this);
            
            this.Visible = false;
            myCertificateConfigure.ShowDialog();
        }

        private void checkBoxEnableCert_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxSSLVer_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void labelPFXVerficationCertificateValue_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the "detect new version" choice as the bit with value 16. A checked box clears it
        /// and an unchecked box sets it, so a set bit means detection is off, and all other bits
        /// keep their queried values. For example, AlertSbit 17 with the box checked becomes 17
        /// &amp; ~16 = 1, and 1 with the box unchecked becomes 17.
        /// </summary>
        private void buttonSubmitGeneralSettings_Click(object sender, EventArgs e)
        {
            int nRet;
            string loUserName;
            AlertEnableClass alert_tab_info;

            try
            {
                nRet = 0;
                // The user name is fixed, so the admin branch below always runs and the
                // multi-client row written is always admin's.
                loUserName = "admin";
       
                alert_tab_info = new AlertEnableClass();

                DatabaseOperationClass IMS_Database = new DatabaseOperationClass();
                IMS_Database.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                IMS_Database.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                try
                {
                    if (loUserName == "admin")
                    {
                        if (IMS_Database.isAlertEnableTable() != 0)
                        {
                            IMS_Database.createAlertEnableTable();
                        }                        
                        nRet = IMS_Database.queryAlertEnable(ref alert_tab_info);

                        if (checkBoxDetectNewVersion.Checked == true)
                        {
                            alert_tab_info.AlertSbit = alert_tab_info.AlertSbit & ~16;
                        }
                        else
                        {
                            alert_tab_info.AlertSbit = alert_tab_info.AlertSbit | 16;
                        }

                        // No modify follows this add, so when multi-client mode is off, a positive
                        // return here leads to the fail message.
                        nRet = IMS_Database.addAlertEnable(alert_tab_info);
                    }

                    // Only when gMSMForMultiClientFlag is the string "1" is the same bit 16
                    // applied to the user's Altert field in the multi-user home table; that
                    // outcome replaces nRet from the alert table.
                    if (gMSMForMultiClientFlag == "1")
                    {
                        try
                        {
                            MultiUserHomeClass user_tab_info = new MultiUserHomeClass();
                            user_tab_info.UserName = loUserName;

                            if (IMS_Database.isMultiUserHomeTable() != 0)
                            {
                                IMS_Database.createMultiUserHomeTable();
                            }

                            nRet = IMS_Database.queryMultiUserHome(user_tab_info.UserName, ref user_tab_info);

                            if (checkBoxDetectNewVersion.Checked == true)
                            {
                                user_tab_info.Altert = user_tab_info.Altert & ~16;
                            }
                            else
                            {
                                user_tab_info.Altert = user_tab_info.Altert | 16;
                            }

                            nRet = IMS_Database.addMultiUserHome(user_tab_info);

                            // A positive add result triggers a modify, and a positive modify
                            // result becomes 0 for success. Because these tests use > 0 rather
                            // than != 0, a negative add return is treated as success here.
                            if (nRet > 0)
                            {
                                nRet = IMS_Database.modifyMultiUserHome(user_tab_info.UserName, user_tab_info);

                                if (nRet > 0)
                                {
                                    nRet = 0;
                                }
                                else
                                {
                                    nRet = 1;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            nRet = 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // Runs even if the block above threw; its empty catch leaves nRet at its last
                // assigned value, so an exception before any assignment after the initial 0 still
                // yields the success message.
                IMS_Database.closeDatabase();

                if (nRet > 0)
                {
                    MessageBox.Show("General Settings Configure Fail!");
                }
                else
                {
                    MessageBox.Show("General Settings Configure Success!", "Success");
                }

                // Reloads the admin's general settings after the message, so the form shows what
                // is stored whether or not the save succeeded.
                Read_GeneralSettingsData_FromSql(loUserName);
            }
            catch (Exception ex)
            {
                ;
            }
        }

        /// <summary>
        /// Connects without calling createDatabase. When isPDU_Table returns 0, it queries PDU rows
        /// for a fixed key string in ascending order and shows the query's return value only when
        /// that value is positive.
        /// </summary>
        private void labelServiceStatus_Click(object sender, EventArgs e)
        {
            int nRet;
            
            try
            {
                try
                {
                    DatabaseOperationClass IMS_Database = new DatabaseOperationClass();
                    IMS_Database.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);

                    try
                    {
                        List<PDU_Class> PDU_tab_info = new List<PDU_Class>();

                        if (IMS_Database.isPDU_Table() == 0)
                        {
                            nRet = IMS_Database.queryPDU_TablexData("00:17:7A:00:00:00", "ASC", ref PDU_tab_info);

                            if (nRet > 0)
                            {
                                MessageBox.Show(nRet.ToString());
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                    }

                    IMS_Database.closeDatabase();
                }
                catch (Exception ex)
                {
                    ;
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }

        private void comboBoxAuthorizationDemo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer components container only when disposing is true and it exists,
        /// then always calls the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }    
}

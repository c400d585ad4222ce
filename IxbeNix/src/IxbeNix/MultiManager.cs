/*
 * Lets an operator pick a user and control, in MySQL, which network devices and group IDs that
 * user may reach. The user list comes from one of three sources, chosen by the type combo box: the
 * registered-user table, a directory query, or a single local Windows login. Saving writes group
 * names and the user's access record, and CSV import and export move MAC and group lists in and
 * out of the same record. Every database step opens its own DatabaseOperationClass with MainForm's
 * static server settings and closes it afterwards. Most handlers end in
 * Refresh_Group_Combox_FromSql, either directly or by setting comboBoxUserName.SelectedIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Management;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Data.OleDb;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace IxbeNix
{
    public partial class MultiManager : Form
    {
        /// <summary>
        /// Its Text names the user that saving, importing and exporting act on. Setting its
        /// SelectedIndex fires comboBoxUserName_SelectedIndexChanged, which refreshes the group
        /// view.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxUserName;
        /// <summary>
        /// Handlers test its text for "2", then "3", then "1", in that order, so the first digit
        /// matched in that order picks the mode.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxUserType;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.GroupBox groupBoxTypeLogin;
        private System.Windows.Forms.Label labelTypeOU;
        private System.Windows.Forms.TextBox textBoxTypeOU;
        private System.Windows.Forms.Label labelTypePassword;
        private System.Windows.Forms.Label labelTypeUser;
        private System.Windows.Forms.TextBox textBoxTypePassword;
        private System.Windows.Forms.TextBox textBoxTypeUserName;
        private System.Windows.Forms.RadioButton radioButtonDisplayOnUser;
        private System.Windows.Forms.RadioButton radioButtonDisplayConnected;
        private System.Windows.Forms.ComboBox comboBoxOptionType;
        /// <summary>
        /// When checked, the saved SelectType becomes 9999, which Export_Mac_To_Excel reports as an
        /// unlimited user.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxSetUnlimit;
        /// <summary>
        /// Read by Save_list through Convert.ToInt32 when the unlimited box is not checked; empty
        /// text counts as 0.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxSetMaxNum;
        private System.Windows.Forms.RadioButton radioButtonDisplayOnGroupID;
        /// <summary>
        /// Made visible again in MultiManager_FormClosing.
        /// </summary>
        private MainForm returnParant;
        /// <summary>
        /// gtextMacAddress and gtextNLCheckBox are parallel: row i's check box is touched only when
        /// row i's MAC text is not empty. Both are walked up to gNLSum.
        /// </summary>
        private System.Windows.Forms.TextBox[] gtextMacAddress;
        private System.Windows.Forms.CheckBox[] gtextNLCheckBox;
        /// <summary>
        /// gcomboxGroupName and gtextGroupIDCheckBox are parallel and walked up to gGroupSum; index
        /// i stands for Group ID i + 1 in SaveGroupNames and Import_Mac_From_Excel.
        /// </summary>
        private System.Windows.Forms.ComboBox[] gcomboxGroupName;
        private System.Windows.Forms.CheckBox[] gtextGroupIDCheckBox;
        /// <summary>
        /// Number of device rows in gtextMacAddress and gtextNLCheckBox that the select and clear
        /// loops visit.
        /// </summary>
        private int gNLSum;
        /// <summary>
        /// Number of group rows visited by the save, import and group select loops; it also sets
        /// how many Group IDs the import writes.
        /// </summary>
        private int gGroupSum;
        /// <summary>
        /// Last group ID used for a refresh; -1 means none, so the next check always refreshes.
        /// </summary>
        private int gDisplayID;

        /// <summary>
        /// Reconfigures the login controls for the chosen user type and reloads comboBoxUserName;
        /// mode "1" reads users from the registered-user table here, while modes "2" and "3" leave
        /// the list empty until buttonConnectAD_Click fills it.
        /// </summary>
        private void comboBoxUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means no user from the previous mode survives the switch.
                comboBoxUserName.Items.Clear();
                int sum = 0;
                // Mode "2": domain login, with the OU box shown as plain text for the
                // organizational unit.
                if ((comboBoxUserType.Text).Contains("2"))
                {
                    textBoxTypeOU.Enabled = true;
                    textBoxTypeUserName.Enabled = true;
                    textBoxTypePassword.Enabled = true;
                    buttonConnect.Enabled = true;
                    textBoxTypeOU.Visible = true;
                    labelTypeUser.Text = "User:";
                    labelTypePassword.Text = "Password:";
                    labelTypeOU.Text = "Organizational Unit:";
                    // The same box is masked in modes "1" and other, where it is labelled as a
                    // password check, so the mask must be switched off again here.
                    textBoxTypeOU.UseSystemPasswordChar = false; //do not use * for data input
                    textBoxTypeUserName.CharacterCasing = CharacterCasing.Upper;
                    // Placeholder text; textBoxTypeUserName_MouseEnter clears it and MouseLeave
                    // restores it only while the box is empty.
                    textBoxTypeUserName.Text = "DOMAIN\\USER";
                    textBoxTypePassword.Text = "";
                }
                else if ((comboBoxUserType.Text).Contains("3"))
                {
                    textBoxTypeOU.Enabled = true;
                    textBoxTypeUserName.Enabled = true;
                    textBoxTypePassword.Enabled = true;
                    buttonConnect.Enabled = true;
                    // Mode "3" logs in to one machine and needs no organizational unit, so the box
                    // and its label are hidden.
                    textBoxTypeOU.Visible = false;
                    labelTypeUser.Text = "User:";
                    labelTypePassword.Text = "Password:";
                    labelTypeOU.Text = "";
                    textBoxTypeOU.UseSystemPasswordChar = false; //do not use * for data input
                    textBoxTypeUserName.CharacterCasing = CharacterCasing.Upper;
                    textBoxTypeUserName.Text = "COMPUTER\\USER";
                    textBoxTypePassword.Text = "";
                }
                else if ((comboBoxUserType.Text).Contains("1"))
                {
                    // Mode "1" takes users from the database, so all login inputs and the connect
                    // button are disabled.
                    textBoxTypeOU.Enabled = false;
                    textBoxTypeUserName.Enabled = false;
                    textBoxTypePassword.Enabled = false;
                    buttonConnect.Enabled = false;
                    textBoxTypeOU.Visible = true;
                    labelTypeUser.Text = "User:";
                    labelTypePassword.Text = "Password:";
                    labelTypeOU.Text = "Verify Password:";
                    textBoxTypeOU.UseSystemPasswordChar = true;
                    textBoxTypeUserName.CharacterCasing = CharacterCasing.Normal;
                    textBoxTypeUserName.Text = "USER";
                    textBoxTypePassword.Text = "";
                    // Every slot gets an object before the query, since the query fills the array
                    // by ref; at most 50 users can be shown in this mode.
                    NL4UserRegisterClass[] lNL4UserRegister = new NL4UserRegisterClass[50];
                    for (int i = 0; i < 50; i++)
                    {
                        lNL4UserRegister[i] = new NL4UserRegisterClass();
                    }
                    DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
                    // The database is created before connecting and closed right after the query.
                    lDatabaseOperation.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    // The query has its own try so closeDatabase below still runs when it throws;
                    // sum then stays 0 and no user is added.
                    try
                    {
                        sum = lDatabaseOperation.queryNL4UserRegisterData(ref lNL4UserRegister);
                    }
                    catch (Exception ex)
                    {
                       
                    }
                    lDatabaseOperation.closeDatabase();
                    // Only the first sum entries were filled by the query; later slots hold the
                    // blank objects made above.
                    for (int i=0; i<sum; i++)
                    {
                        comboBoxUserName.Items.Add(lNL4UserRegister[i].UserName.ToString());
                    }
                }
                else
                {
                    textBoxTypeOU.Enabled = false;
                    textBoxTypeUserName.Enabled = false;
                    textBoxTypePassword.Enabled = false;
                    buttonConnect.Enabled = false;
                    textBoxTypeOU.Visible = true;
                    labelTypeUser.Text = "User:";
                    labelTypePassword.Text = "Password:";
                    labelTypeOU.Text = "Verify Password:";
                    textBoxTypeOU.UseSystemPasswordChar = true;
                    textBoxTypeUserName.CharacterCasing = CharacterCasing.Normal;
                    textBoxTypeUserName.Text = "";
                    textBoxTypePassword.Text = "";
                }
                // Both branches end in a refresh: selecting index 0 fires
                // comboBoxUserName_SelectedIndexChanged, and with no users the refresh is called
                // directly so the window still shows the state with no user chosen.
                if (comboBoxUserName.Items.Count > 0)
                {
                    comboBoxUserName.SelectedIndex = 0;
                }
                else
                {
                    //user might be new record, the new record could not include by combox
                    //so it should refresh window when refresh user list without user name to build new user record on table.
                    Refresh_Group_Combox_FromSql();
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Stores the selected name in gMultiUserName before the refresh, so the refresh sees the
        /// new user.
        /// </summary>
        private void comboBoxUserName_SelectedIndexChanged(object sender, EventArgs e)
        {
            gMultiUserName = comboBoxUserName.Text;
            Refresh_Group_Combox_FromSql();
        }

        /// <summary>
        /// Fills comboBoxUserName from the login entered for mode "3" or "2"; mode "1" adds nothing
        /// here. When no user is found the list stays empty and no refresh is made.
        /// </summary>
        private void buttonConnectAD_Click(object sender, EventArgs e)
        {
            try
            {
                comboBoxUserName.Items.Clear();
                string[] lADUser = null;
                if ((comboBoxUserType.Text).Contains("3"))
                {
                    // A successful local Windows login yields a one-entry list holding the typed
                    // name, e.g. "COMPUTER\\USER".
                    if (MainForm.gWebFunc.WindowsDirectoryLogin(textBoxTypeUserName.Text, textBoxTypePassword.Text))
                    {
                        lADUser = new string[1];
                        lADUser[0] = textBoxTypeUserName.Text;
                    }
                }
                else if ((comboBoxUserType.Text).Contains("2"))
                {
                    // AD_Connect fills lADUser by ref from the directory, using the typed
                    // credentials and the organizational unit.
                    MainForm.gWebFunc.AD_Connect(textBoxTypeUserName.Text, textBoxTypePassword.Text, textBoxTypeOU.Text, ref lADUser);
                }
                else if ((comboBoxUserType.Text).Contains("1"))
                {
                    //do nothing
                }
                // A null list, from a failed login or mode "1", leaves the combo box empty.
                if (lADUser == null)
                {
                }
                else
                {
                    for (int i = 0; i < lADUser.Length; i++)
                    {
                        comboBoxUserName.Items.Add(lADUser[i].ToString());
                    }
                }
                // Selecting the first entry fires comboBoxUserName_SelectedIndexChanged, which
                // stores the name and refreshes the groups.
                if (comboBoxUserName.Items.Count > 0)
                {
                    comboBoxUserName.SelectedIndex = 0;
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
               
            }
        }


        /// <summary>
        /// Writes the name from each group row as Group ID i + 1 under the "admin" user, then
        /// removes group names that no longer exist from every user record. The tables are created
        /// first when missing.
        /// </summary>
        private void SaveGroupNames()
        {
            try
            {
                int tSum = 0;
                int tSumItem = 0;
                // Group names are read back under "admin", the same user the rows below are
                // written with.
                string GroupUser = "admin";
                //refresh the configure parameter list
                DatabaseOperationClass tDatabaseOperation = new DatabaseOperationClass();
                tDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                try
                {
                    // A nonzero result leads to creating the table; the same pattern is used for
                    // the multi-client table.
                    if (tDatabaseOperation.isGroupManageTable() != 0)
                    {
                        tDatabaseOperation.createGroupManageTable();
                    }
                    if (tDatabaseOperation.isMultiClientTable() != 0)
                    {
                        tDatabaseOperation.createMultiClientTable();
                    }
                    //update Group Manage container
                    try
                    {
                        GroupManageClass tmpGroupManage = new GroupManageClass();
                        for (int i = 0; i < gGroupSum; i++)
                        {
                            if (gcomboxGroupName[i] != null)
                            {
                                // Names are later joined with commas into Mac_Group2 and split
                                // again on ',', so a comma inside a name would split it into two.
                                // Such a row is reported and skipped while the other rows are
                                // still saved.
                                if (gcomboxGroupName[i].Text.Contains(','))
                                {
                                    MessageBox.Show("Group ID " + (i + 1).ToString() + " is not allowed to write with comma! ", "Save Names", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    tmpGroupManage.User = "admin";
                                    tmpGroupManage.ID = i + 1;
                                    tmpGroupManage.Name = gcomboxGroupName[i].Text;
                                    tmpGroupManage.Description = "";
                                    //if not exist then add to Group Manage
                                    tSum = tDatabaseOperation.addGroupManage(tmpGroupManage);
                                    //update Group Manage
                                    if (tSum > 0)
                                    {
                                        // When addGroupManage returns a positive count, the same
                                        // Group ID and user are written again through
                                        // modifyGroupManage, so an existing row takes the new
                                        // name.
                                        tSum = tDatabaseOperation.modifyGroupManage(tmpGroupManage.ID, tmpGroupManage.User, tmpGroupManage);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                       
                    }
                    //update the group exist information at Multi Client container
                    try
                    {
                        // Second pass: keep only those names in each user's Mac_Group2 that still
                        // match a group name stored under "admin".
                        List<GroupManageClass> lTabelGroup = new List<GroupManageClass>();
                        List<MultiClientClass> lTabelMultiClient = new List<MultiClientClass>();
                        // tSum, the number of groups returned, bounds the inner name search below.
                        tSum = tDatabaseOperation.queryGroupManage(GroupUser, ref lTabelGroup);
                        tSumItem = tDatabaseOperation.queryMultiClientData(ref lTabelMultiClient);
                        if (tSumItem > 0)
                        {
                            MultiClientClass tmpMultiClient = new MultiClientClass();
                            for (int i = 0; i < tSumItem; i++)
                            {
                                // Unlimited users, with SelectType 9999, are not rewritten.
                                if (lTabelMultiClient[i].SelectType != 9999)
                                {
                                    tmpMultiClient.UserName = lTabelMultiClient[i].UserName;
                                    tmpMultiClient.SelectType = lTabelMultiClient[i].SelectType;
                                    // Only Mac_Group2 is filtered; the MAC list and SelectType are
                                    // copied unchanged.
                                    tmpMultiClient.Mac_Group1 = lTabelMultiClient[i].Mac_Group1;
                                    tmpMultiClient.Mac_Group2 = "";
                                    if (lTabelMultiClient[i].Mac_Group2.Length > 0)
                                    {
                                        // Example: Mac_Group2 "A,B,C" with stored group names "A"
                                        // and "C" blanks "B", and the rebuild below gives "A,C".
                                        string[] tGroupName = lTabelMultiClient[i].Mac_Group2.Split(',');
                                        bool IsExist = false;
                                        for (int j = 0; j < tGroupName.Length; j++)
                                        {
                                            IsExist = false;
                                            for (int k = 0; k < tSum; k++)
                                            {
                                                if (tGroupName[j] == lTabelGroup[k].Name)
                                                {
                                                    IsExist = true;
                                                    break;
                                                }
                                            }
                                            if (!IsExist)
                                            {
                                                tGroupName[j] = "";
                                            }
                                        }
                                        // Rebuilds the comma list from the names that survived,
                                        // putting a comma only between two entries, so no empty
                                        // fields remain.
                                        for (int j = 0; j < tGroupName.Length; j++)
                                        {
                                            if (tGroupName[j].Length > 0)
                                            {
                                                if (tmpMultiClient.Mac_Group2.Length > 0)
                                                {
                                                    tmpMultiClient.Mac_Group2 += ",";
                                                }
                                                tmpMultiClient.Mac_Group2 += tGroupName[j];
                                            }
                                        }
                                    }
                                    // The record is written back under its own user name, even
                                    // when nothing was removed.
                                    tDatabaseOperation.modifyMultiClientData(tmpMultiClient.UserName, tmpMultiClient);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        
                    }
                }
                catch (Exception ex)
                {
                   
                }
                // Runs after both passes whether or not they threw, since each pass catches its
                // own exceptions.
                tDatabaseOperation.closeDatabase();
            }
            catch (Exception ex)
            {
               
            }
        }


        /// <summary>
        /// Group names are saved before the user list so Save_list reads the current names from the
        /// same combo boxes.
        /// </summary>
        private void buttonUserSubmit_Click(object sender, EventArgs e)
        {
            //save the Group Name changes
            SaveGroupNames();

            //save user list 
            Save_list();

            Refresh_Group_Combox_FromSql();
        }

        /// <summary>
        /// Stores the selected user's access settings: the comma list of checked group names in
        /// Mac_Group2 and the limit in SelectType. It also makes sure the home, configure and
        /// upgrade tables each hold a row for that user.
        /// </summary>
        private void Save_list()
        {
            try
            {
                string tStr, tStr0, tStr1;
                int tSum;
                int tSetMaxNum;
                int tSetConnectNum;
                String tUserName;
                tUserName = comboBoxUserName.Text;
                // With no user selected nothing is saved and no message is shown.
                if (tUserName.Length > 0)
                {
                    tSum = 0;
                    tStr = "";
                    tStr0 = "";
                    tStr1 = "";
                    tSetMaxNum = 0;
                    tSetConnectNum = 0;
                    tSetMaxNum = 0;
                    // Limited user: collect the checked group names and read the limit from
                    // textBoxSetMaxNum.
                    if (!checkBoxSetUnlimit.Checked)
                    {
                        for (int i = 0; i < gGroupSum; i++)
                        {
                            if (gtextGroupIDCheckBox[i] != null)
                            {
                                if (gtextGroupIDCheckBox[i].Checked)
                                {
                                    // A checked row whose name is empty adds nothing. Example:
                                    // rows 1 and 3 checked, named "Lab" and "Desk", give
                                    // "Lab,Desk".
                                    if (gcomboxGroupName[i].Text.Length > 0)
                                    {
                                        if (tStr0.Length > 0)
                                        {
                                            tStr0 += ",";
                                        }
                                        tStr0 += gcomboxGroupName[i].Text;
                                        tSetConnectNum += 1;
                                    }
                                }
                            }
                        }
                        // Non-numeric text makes Convert.ToInt32 throw; the outer catch then logs
                        // it and nothing is saved or shown.
                        if (textBoxSetMaxNum.Text.Length > 0)
                        {
                            tSetMaxNum = Convert.ToInt32(textBoxSetMaxNum.Text);
                        }
                        else
                        {
                            tSetMaxNum = 0;
                        }
                    }
                    else
                    {
                        // Unlimited: SelectType 9999 and Mac_Group2 stays empty.
                        tSetMaxNum = 9999;
                    }
                    //check the account is admin or not
                    if (tUserName == "admin")
                    {
                        // The "admin" account is always stored as unlimited with no group list,
                        // whatever the form shows.
                        tSetMaxNum = 9999;
                        tStr0 = "";
                        tStr1 = "";
                    }
                    //store to mysql table
                    DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
                    // The database is created before connecting, as in the other loaders.
                    lDatabaseOperation.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    try
                    {
                        //multi client container create checking
                        if (lDatabaseOperation.isMultiClientTable() != 0)
                        {
                            lDatabaseOperation.createMultiClientTable();
                        }
                        MultiClientClass tmpkey = new MultiClientClass();
                        tmpkey.UserName = tUserName;
                        //query the existing record and put the data into container, so the fields not set here are kept.
                        tSum = lDatabaseOperation.queryMultiClientData(tmpkey.UserName, ref tmpkey);
                        // Only the limit and group list are overwritten on the record filled by
                        // the query above.
                        tmpkey.SelectType = tSetMaxNum;
                        tmpkey.Mac_Group2 = tStr0;
                        //if MultiClient is not exist then add a new record
                        tSum = lDatabaseOperation.addMultiClientData(tmpkey);
                        //update Multi Client
                        if (tSum > 0)
                        {
                            // When addMultiClientData returns a positive count, the same record is
                            // then written through modifyMultiClientData.
                            tSum = lDatabaseOperation.modifyMultiClientData(tmpkey.UserName, tmpkey);
                        }
                        //if the home table is not exist, then create it
                        if (lDatabaseOperation.isMultiUserHomeTable() != 0)
                        {
                            // The home, configure and upgrade tables follow one pattern: create
                            // the table when its check returns nonzero, then add a row holding
                            // only the user name.
                            lDatabaseOperation.createMultiUserHomeTable();
                        }
                        MultiUserHomeClass tmpMultiUserHome = new MultiUserHomeClass();
                        tmpMultiUserHome.UserName = tUserName;
                        //if MultiHome is not exist then add a new record
                        lDatabaseOperation.addMultiUserHome(tmpMultiUserHome);

                        //if the configure table is not exist, then create it
                        if (lDatabaseOperation.isMultiUserConfigureTable() != 0)
                        {
                            lDatabaseOperation.createMultiUserConfigureTable();
                        }
                        MultiUserConfigureClass tmpMultiUserConfigure = new MultiUserConfigureClass();
                        tmpMultiUserConfigure.UserName = tUserName;
                        //if MuliConfigure is not exist then add a new record
                        lDatabaseOperation.addMultiUserConfigure(tmpMultiUserConfigure);

                        //if the upgrade table is not exist, then create it
                        if (lDatabaseOperation.isMultiUserUpgradeTable() != 0)
                        {
                            lDatabaseOperation.createMultiUserUpgradeTable();
                        }
                        MultiUserUpgradeClass tmpMultiUserUpgrade = new MultiUserUpgradeClass();
                        tmpMultiUserUpgrade.UserName = tUserName;
                        //if MultiUpgrade is not exist then add a new record
                        lDatabaseOperation.addMultiUserUpgrade(tmpMultiUserUpgrade);
                        // Reached only when every step above returned without throwing.
                        MessageBox.Show("Success!", "Save List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the database steps is appended to MainForm.warning with a
                        // timestamp and reported as a failure; the connection is still closed
                        // below.
                        MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex7000233; }\r\n";
                        MessageBox.Show("Failure!", "Save List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    lDatabaseOperation.closeDatabase();
                }
            }
            catch (Exception ex)
            {
                // Catches errors raised before the database work, such as the limit parse, which
                // are logged but not shown to the user.
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex7220233; }\r\n";
            }
        }

        private void checkBoxUserUnlimit_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the mode's placeholder text when the pointer enters the box, but keeps anything
        /// the user typed.
        /// </summary>
        private void textBoxTypeUserName_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if ((comboBoxUserType.Text).Contains("2"))
                {
                    if (textBoxTypeUserName.Text == "DOMAIN\\USER")
                    {
                        textBoxTypeUserName.Text = "";
                    }
                }
                else if ((comboBoxUserType.Text).Contains("3"))
                {
                    if (textBoxTypeUserName.Text == "COMPUTER\\USER")
                    {
                        textBoxTypeUserName.Text = "";
                    }
                }
                else if ((comboBoxUserType.Text).Contains("1"))
                {
                    if (textBoxTypeUserName.Text == "USER")
                    {
                        textBoxTypeUserName.Text = "";
                    }
                }
                else
                {
                    // With no mode matched, the box is always emptied.
                    textBoxTypeUserName.Text = "";
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Puts the mode's placeholder back when the pointer leaves an empty box; MouseEnter clears
        /// it again on the next pass.
        /// </summary>
        private void textBoxTypeUserName_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if ((comboBoxUserType.Text).Contains("2"))
                {
                    if (textBoxTypeUserName.Text.Length == 0)
                    {
                        textBoxTypeUserName.Text = "DOMAIN\\USER";
                    }
                }
                else if ((comboBoxUserType.Text).Contains("3"))
                {
                    if (textBoxTypeUserName.Text.Length == 0)
                    {
                        textBoxTypeUserName.Text = "COMPUTER\\USER";
                    }
                }
                else if ((comboBoxUserType.Text).Contains("1"))
                {
                    if (textBoxTypeUserName.Text.Length == 0)
                    {
                        textBoxTypeUserName.Text = "USER";
                    }
                }
                else
                {
                    textBoxTypeUserName.Text = "";
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Option "2" shows the login group box and leaves the user list empty for a directory or
        /// local login. Any other option hides it and lists users from the registered-user table.
        /// </summary>
        private void comboBoxOptionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int tUserSum = 0;
                comboBoxUserName.Items.Clear();
                if ((comboBoxOptionType.Text).Contains("2"))
                {
                    groupBoxTypeLogin.Visible = true;
                }
                else
                {
                    groupBoxTypeLogin.Visible = false;
                    try
                    {
                        // Same loading as user type "1", but with 1024 slots, so up to 1024 users
                        // can be listed.
                        NL4UserRegisterClass[] lNL4UserRegister = new NL4UserRegisterClass[1024];
                        for (int i = 0; i < 1024; i++)
                        {
                            lNL4UserRegister[i] = new NL4UserRegisterClass();
                        }
                        DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
                        lDatabaseOperation.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                        lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                        try
                        {
                            tUserSum = lDatabaseOperation.queryNL4UserRegisterData(ref lNL4UserRegister);
                        }
                        catch (Exception ex)
                        {
                           
                        }
                        lDatabaseOperation.closeDatabase();
                        for (int i = 0; i < tUserSum; i++)
                        {
                            comboBoxUserName.Items.Add(lNL4UserRegister[i].UserName.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                       
                    }
                }
                // As in comboBoxUserType_SelectedIndexChanged, selecting index 0 refreshes through
                // the user-name handler, and an empty list refreshes directly.
                if (comboBoxUserName.Items.Count > 0)
                {
                    comboBoxUserName.SelectedIndex = 0;
                }
                else
                {
                    //user might be new record, the new record could not include by combox
                    //so it should refresh window when refresh user list without user name to build new user record on table.
                    Refresh_Group_Combox_FromSql();
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Radio buttons raise CheckedChanged when they are turned off as well, so only the one
        /// being checked refreshes.
        /// </summary>
        private void radioButtonDisplayOnUser_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDisplayOnUser.Checked)
            {
                Refresh_Group_Combox_FromSql();
            }
        }

        private void radioButtonDisplayConnected_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDisplayConnected.Checked)
            {
                Refresh_Group_Combox_FromSql();
            }
        }

        /// <summary>
        /// Asks for confirmation before making the user unlimited; on "Yes" the limit box is
        /// disabled and every device row that has a MAC is checked.
        /// </summary>
        private void checkBoxSetUnlimit_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxSetUnlimit.Checked)
                {
                    DialogResult tBlank = MessageBox.Show("Unlimit option will let this user access any NLs whatever connected or not, would you like to keep going anyway?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (tBlank == DialogResult.Yes)
                    {
                        textBoxSetMaxNum.Enabled = false;
                        for (int i = 0; i < gNLSum; i++)
                        {
                            // Rows with an empty MAC text are left as they are.
                            if (gtextMacAddress[i].Text.Length > 0)
                            {
                                gtextNLCheckBox[i].Checked = true;
                            }
                        }
                    }
                    else
                    {
                        // Unchecking here raises this handler again with Checked false, which
                        // enables textBoxSetMaxNum again.
                        checkBoxSetUnlimit.Checked = false;
                    }

                }
                else
                {
                    textBoxSetMaxNum.Enabled = true;
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Unchecks every device row that has a MAC and turns off the unlimited option.
        /// </summary>
        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Done first; through checkBoxSetUnlimit_CheckedChanged this also enables
                // textBoxSetMaxNum again.
                checkBoxSetUnlimit.Checked = false;
                for (int i=0; i<gNLSum; i++)
                {
                    if (gtextMacAddress[i].Text.Length > 0)
                    {
                        gtextNLCheckBox[i].Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Checks every device row whose MAC text is not empty, without changing the unlimited
        /// option.
        /// </summary>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i=0; i<gNLSum; i++)
                {
                    if (gtextMacAddress[i].Text.Length > 0)
                    {
                        gtextNLCheckBox[i].Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Format check for a MAC written as six colon-separated two-character parts, e.g.
        /// "00:1A:2B:3C:4D:5E". Only upper-case letters count, so the import upper-cases each value
        /// before calling it.
        /// </summary>
        private bool IsMACHexadecimal(string lMAC)
        {
            bool tRtn = false;
            string[] lmacstr = lMAC.Split(':');
            try
            {
                // Any count other than six parts, e.g. "00-1A-2B-3C-4D-5E" which has no colons,
                // returns false.
                if (lmacstr.Length == 6)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        tRtn = false;
                        if (lmacstr[j].Length == 2)
                        {
                            string tManStr = lmacstr[j];
                            for (int i = 0; i < tManStr.Length; i++)
                            {
                                char ch = tManStr[i];
                                if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F'))
                                {
                                    tRtn = true;
                                }
                            }
                        }
                        // Stops at the first part that fails, so tRtn reflects that part and false
                        // is returned.
                        if (!tRtn)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
            return tRtn;
        }

        /// <summary>
        /// Deduplicating set stored in pList. It returns true when pNewStr is already present;
        /// otherwise it writes pNewStr into the first empty slot and returns false.
        /// </summary>
        private bool IsListExist(ref string[] pList, string pNewStr)
        {
            bool tRtn = false;
            try
            {
                int tSum = pList.Length;
                for (int i = 0; i < tSum; i++)
                {
                    // The first empty slot ends the scan, because entries are only ever added
                    // there and so the filled ones form an unbroken prefix. The caller writes ""
                    // into its next slot before each call, so an empty slot is always reached
                    // before any null one.
                    if (pList[i].Length <= 0)
                    {
                        pList[i] = pNewStr;
                        tRtn = false;
                        break;
                    }
                    else if (pList[i] == pNewStr)
                    {
                        // Example: with pList ["A","B","",...] the value "B" returns true and "C"
                        // is stored at index 2.
                        tRtn = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
            return tRtn;
        }

        /// <summary>
        /// Reads a CSV with "Ixvelia MAC" and "Ixvelia Group" sections and writes the distinct
        /// addresses and group names for pusername. Returns true once the file has been read
        /// through, including when no valid entry was found. Returns false when reading the file
        /// throws.
        /// </summary>
        public bool Import_Mac_From_Excel(string ppath, string pusername)
        {
            // The MAC list and group list are written to the user's multi-client record. Group
            // names are also stored as Group IDs 1..gGroupSum under pusername, in the order they
            // were first seen.
            bool tRtn = false;
            try
            {
                string[] lstr_received = new string[2];
                string tMacStr = "";
                string tGroupStr = "";
                int toccur = 0;
                int tonChange = 0;
                // Caps the read loop at 1024 lines; lines after that are ignored.
                int tSearchSum = 1024;
                // Dedup buffers for IsListExist; their length, 3072, also caps how many fields
                // each section takes.
                string[] MACarr = new string[1024 * 3];
                string[] GROUParr = new string[1024 * 3];
                int tMacNums = 0;
                int tGroupNums = 0;
                // 0 before any marker line, so rows before the first section are skipped; 1 after
                // "Ixvelia MAC", 2 after "Ixvelia Group".
                int tCheckStep = 0;
                //get mac address from the file
                try
                {
                    StreamReader sr = new StreamReader(ppath);
                    MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " Import Mac/Group Start decode; }\r\n";
                    do
                    {
                        // A null line means end of file and ends the loop early.
                        string linetmp = sr.ReadLine();
                        if (linetmp == null)
                        {
                            break;
                        }
                        lstr_received = linetmp.Split(',');
                        if ((lstr_received.Length > 0))
                        {
                            // The marker line only switches the section; any other fields on that
                            // line are not read.
                            if (lstr_received[0].Contains("Ixvelia MAC"))
                            {
                                tCheckStep = 1;
                            }
                            else if (lstr_received[0].Contains("Ixvelia Group"))
                            {
                                tCheckStep = 2;
                            }
                            else
                            {
                                if (tCheckStep == 1)
                                {
                                    string tmpe = "";
                                    for (int i = 0; ((i < lstr_received.Length) && (tMacNums < MACarr.Length)); i++)
                                    {
                                        // Opens a fresh empty slot before the lookup, which keeps
                                        // IsListExist's scan inside the non-null part of the
                                        // buffer.
                                        MACarr[tMacNums++] = "";
                                        tmpe = lstr_received[i].ToUpper();
                                        //if the imported mac is valid hex then attach it together
                                        if (IsMACHexadecimal(tmpe))
                                        {
                                            //Mac is not repeat, then add it to the mac list
                                            if (!IsListExist(ref MACarr, tmpe))
                                            {
                                                // Once the joined list reaches 3000 characters no
                                                // more MACs are appended, but toccur still counts
                                                // them.
                                                if (tMacStr.Length < 3000)
                                                {
                                                    if (tMacStr.Length > 0)
                                                    {
                                                        tMacStr += ",";
                                                    }
                                                    tMacStr += tmpe;
                                                }
                                                // Counts distinct valid MACs; the count becomes the
                                                // record's SelectType below.
                                                toccur += 1;
                                            }
                                        }
                                    }
                                }
                                else if (tCheckStep == 2)
                                {
                                    string tmpe = "";
                                    for (int i = 0; ((i < lstr_received.Length) && (tGroupNums < GROUParr.Length)); i++)
                                    {
                                        GROUParr[tGroupNums++] = "";
                                        // Empty fields, such as the trailing comma that
                                        // Export_Mac_To_Excel leaves at a row end, are skipped by
                                        // the length test.
                                        tmpe = lstr_received[i];
                                        //if the imported group is unrepeated string then attach to group string
                                        if ((tmpe.Length > 0) && !IsListExist(ref GROUParr, tmpe))
                                        {
                                            if (tGroupStr.Length > 0)
                                            {
                                                tGroupStr += ",";
                                            }
                                            tGroupStr += tmpe;
                                            tonChange += 1;
                                        }
                                    }

                                }
                            }
                        }
                        // Counts every line read, including markers and blank lines, toward the
                        // 1024-line cap.
                        tSearchSum--;
                    } while (tSearchSum > 0);
                    sr.Close();
                    // The decoded lists are logged to MainForm.warning before anything is written.
                    MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " Import  Device Mac/Group List = " + tMacStr + "," + tGroupStr + " ; }\r\n";
                    //----------------------write to sql-------------------
                    MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " start write to SQL }\r\n";
                    DatabaseOperationClass tOperationclass = new DatabaseOperationClass();
                    tOperationclass.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    try
                    {
                        // The user record is written only when a MAC or a group was found; an
                        // empty file changes nothing but still returns true.
                        if ((toccur > 0) || (tonChange > 0))
                        {
                            MultiClientClass ttmpMultiList = new MultiClientClass();
                            ttmpMultiList.UserName = pusername;
                            // SelectType takes the MAC count, e.g. 12 distinct MACs give 12, so a
                            // record that was unlimited at 9999 gets the imported count instead.
                            ttmpMultiList.SelectType = toccur;
                            ttmpMultiList.Mac_Group1 = tMacStr;
                            ttmpMultiList.Mac_Group2 = tGroupStr;
                            int tMultiUserSum = 0;
                            if (tOperationclass.isMultiClientTable() != 0)
                            {
                                tOperationclass.createMultiClientTable();
                            }
                            tMultiUserSum = tOperationclass.addMultiClientData(ttmpMultiList);

                            // When addMultiClientData returns nonzero, the record is overwritten
                            // through modifyMultiClientData.
                            if (tMultiUserSum != 0)
                            {
                                tMultiUserSum = 0;
                                tOperationclass.modifyMultiClientData(ttmpMultiList.UserName, ttmpMultiList);
                            }
                        }

                        //Update Group ID Table
                        if (tonChange > 0)
                        {
                            // Runs only when groups were imported. Every Group ID from 1 to
                            // gGroupSum is written, so IDs beyond the imported names are set to an
                            // empty name.
                            GroupManageClass TmpGroup = new GroupManageClass();
                            if (tOperationclass.isGroupManageTable() != 0)
                            {
                                tOperationclass.createGroupManageTable();
                            }
                            for (int i = 0; i < gGroupSum; i++)
                            {
                                TmpGroup.User = pusername;
                                TmpGroup.ID = i + 1;
                                TmpGroup.Name = "";
                                TmpGroup.Description = "";
                                // Index i follows the buffer order; a slot opened for an empty or
                                // repeated field stays "", so that Group ID is written with an
                                // empty name.
                                if (i < tGroupNums)
                                {
                                    TmpGroup.Name = GROUParr[i];
                                }
                                int tSum = 0;
                                tSum = tOperationclass.addGroupManage(TmpGroup);
                                // As above, a nonzero add result leads to modifyGroupManage for
                                // the same ID and user.
                                if (tSum != 0)
                                {
                                    tSum = 0;
                                    tOperationclass.modifyGroupManage(TmpGroup.ID, TmpGroup.User, TmpGroup);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " " + ex.Message + " EX002130; }\r\n";
                    }
                    tOperationclass.closeDatabase();
                    // Set after closing, even when the database writes threw and were only logged.
                    tRtn = true;
                    MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " end of write SQL  }\r\n";
                }
                catch (Exception ex)
                {
                    MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + pusername + " " + ex.Message + ex.StackTrace + " Ex290021; }\r\n";
                }
            }
            catch (Exception ex)
            {
               
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " EX002008; }\r\n";
            }
            return tRtn;
        }

        /// <summary>
        /// Imports a CSV for the selected user, reports the result, then refreshes so the form
        /// shows the stored lists.
        /// </summary>
        private void buttonImportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                String tUserName;
                tUserName = comboBoxUserName.Text;
                if (tUserName.Length > 0)
                {
                    //choose csv file
                    FileAndFolderProcess lFileProcess = new FileAndFolderProcess();
                    // An empty path, e.g. from a cancelled dialog, ends the handler without a
                    // message.
                    string tPath = lFileProcess.Get_FilePath("csv");
                    if (tPath.Length > 0)
                    {
                        //Import from csv file
                        if (Import_Mac_From_Excel(tPath, tUserName))
                        {
                            MessageBox.Show("Success!", "Import CSV", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Failure!", "Import CSV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Refreshes after both success and failure.
                        Refresh_Group_Combox_FromSql();
                    }
                }
                else
                {
                    MessageBox.Show("Please choose a user to import NL device list!");
                }
            }
            catch (Exception ex)
            {
               
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " EX002015008; }\r\n";
            }
        }

        /// <summary>
        /// Makes returnParant visible again when this window closes.
        /// </summary>
        private void MultiManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            returnParant.Visible = true;
        }

        /// <summary>
        /// Writes the user's stored MAC and group lists to a CSV in the section layout that
        /// Import_Mac_From_Excel reads. Returns false when the user has no record, is unlimited,
        /// has both lists empty, or an error occurs.
        /// </summary>
        public bool Export_Mac_To_Excel(string ppath, string pusername)
        {
            bool tRtn = false;
            try
            {
                //using mysql
                int tSum = 0;
                MultiClientClass tmpkey = new MultiClientClass();
                tmpkey.UserName = pusername;
                DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
                lDatabaseOperation.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                try
                {
                    // A failed query leaves tSum at 0, so nothing is written and false is
                    // returned.
                    tSum = lDatabaseOperation.queryMultiClientData(tmpkey.UserName, ref tmpkey);
                }
                catch (Exception ex)
                {
                    
                }
                lDatabaseOperation.closeDatabase();
                if (tSum > 0)
                {
                    // An unlimited user gets this notice and a false result, so the caller then
                    // also shows its failure message.
                    if (tmpkey.SelectType == 9999)
                    {
                        MessageBox.Show("User is unlimit, all NLs will be displayed in list!");
                    }
                    else
                    {
                        string tStrMac = "";
                        string tStrGroup = "";
                        if (tmpkey.Mac_Group1.Length > 0)
                        {
                            tStrMac = tmpkey.Mac_Group1;
                        }
                        if (tmpkey.Mac_Group2.Length > 0)
                        {
                            tStrGroup += tmpkey.Mac_Group2;
                        }
                        if ((tStrMac.Length > 0) || (tStrGroup.Length > 0))
                        {
                            // The file is opened only when there is something to write, so no
                            // empty file is left behind.
                            StreamWriter wd = new StreamWriter(ppath);
                            //Export available MAC address
                            if (tStrMac.Length > 0)
                            {
                                String[] sspace = tStrMac.Split(',');
                                int tToccur = sspace.Length;
                                // Values per row grow with the list size: 49 MACs give 1 per row,
                                // 120 give 3 per row over 40 rows.
                                int tStep = 1 + (tToccur / 50);
                                wd.Write("Ixvelia MAC");
                                wd.WriteLine();
                                int indexx = 0;
                                while (indexx < tToccur)
                                {
                                    // A comma is written after every value except the very last,
                                    // so each full row ends with a trailing comma, which the
                                    // import skips as an empty field.
                                    for (int j = 0; j < tStep; j++)
                                    {
                                        // MACs are upper-cased so they pass IsMACHexadecimal when
                                        // read back.
                                        wd.Write(sspace[indexx].ToUpper());
                                        indexx++;
                                        if (indexx < tToccur)
                                        {
                                            wd.Write(",");
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    wd.WriteLine();
                                }
                            }
                            //export available group name
                            if (tStrGroup.Length > 0)
                            {
                                String[] sspace = tStrGroup.Split(',');
                                int tToccur = sspace.Length;
                                // Group names use the same row layout but keep their case.
                                int tStep = 1 + (tToccur / 50);
                                wd.Write("Ixvelia Group");
                                wd.WriteLine();
                                int indexx = 0;
                                while (indexx < tToccur)
                                {
                                    for (int j = 0; j < tStep; j++)
                                    {
                                        wd.Write(sspace[indexx]);
                                        indexx++;
                                        if (indexx < tToccur)
                                        {
                                            wd.Write(",");
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    wd.WriteLine();
                                }
                            }
                            wd.Close();
                            tRtn = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " EX002011555408; }\r\n";
            }
            return tRtn;
        }

        /// <summary>
        /// Asks for a save path and exports the selected user's lists, reporting success or
        /// failure; a cancelled dialog returns an empty path and does nothing.
        /// </summary>
        private void buttonExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                String tUserName;
                tUserName = comboBoxUserName.Text;
                if (tUserName.Length > 0)
                {
                    FileAndFolderProcess lFileProcess = new FileAndFolderProcess();
                    string tPath = lFileProcess.Get_SaveFilePath("csv");
                    if (tPath.Length > 0)
                    {
                        if (Export_Mac_To_Excel(tPath, tUserName))
                        {
                            MessageBox.Show("Success!", "Export CSV", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Failure!", "Export CSV", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please choose a user to export NL device list!");
                }

            }
            catch (Exception ex)
            {
                
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " EX0020155408; }\r\n";
            }
        }

        private void radioButtonDisplayOnGroupID_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDisplayOnGroupID.Checked)
            {
                // Resetting gDisplayID to -1 makes the comparison below differ, so the list
                // refreshes every time this radio button becomes checked.
                gDisplayID = -1;
                // Re-reads the group ID text now that the display mode is by group.
                textBoxDisplayNLDeviceByGroupID_CheckText();
            }
        }

        /// <summary>
        /// Refreshes only when display by group ID is selected and the ID differs from the last one
        /// shown.
        /// </summary>
        private void textBoxDisplayNLDeviceByGroupID_CheckText()
        {
            int tDisplayID = 0;
            // Text that does not parse, e.g. "" or "abc", gives ID 0.
            int.TryParse(textBoxDisplayNLDeviceByGroupID.Text, out tDisplayID);
            if (radioButtonDisplayOnGroupID.Checked)
            {
                if (tDisplayID != gDisplayID)
                {
                    // Stored before the refresh, so entering the same ID again does not refresh
                    // again.
                    gDisplayID = tDisplayID;
                    Refresh_Group_Combox_FromSql();
                }
            }
        }

        /// <summary>
        /// Saves group names only; the user's access record is not touched.
        /// </summary>
        private void buttonSaveGroupNames_Click(object sender, EventArgs e)
        {
            SaveGroupNames();
        }

        /// <summary>
        /// Checks every Group ID box up to gGroupSum; an exception ends the loop and is ignored.
        /// </summary>
        private void buttonGroupSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < gGroupSum; i++)
                {
                    gtextGroupIDCheckBox[i].Checked = true;
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Unchecks every Group ID box up to gGroupSum; an exception ends the loop and is ignored.
        /// </summary>
        private void buttonGroupClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < gGroupSum; i++)
                {
                    gtextGroupIDCheckBox[i].Checked = false;
                }
            }
            catch (Exception ex)
            {
               
            }
        }
    }
}

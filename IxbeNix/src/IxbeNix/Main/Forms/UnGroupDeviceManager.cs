using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxbeNix.Main.Forms
{
    /// <summary>
    /// The multi-client manager's dialog for the devices in no named group (MultiManager.gUngroup_IxveliaDB,
    /// filled by its refresh): they are listed for the user MultiManager.gMultiUserName, ticked when the
    /// user's device list (Mac_Group1) holds them, and Save writes the ticked ones into that list.
    /// Closing shows the multi-client manager again, refreshed.
    /// </summary>
    public partial class UnGroupDeviceManager : Form
    {
        private MultiManager gMultiManager;
        private Label labelUser;
        private CheckedListBox checkedListBoxDevice;
        private Button buttonSave;
        private Button buttonClose;
        private List<string> gListedMac = new List<string>();

        public UnGroupDeviceManager(MultiManager multiManager)
        {
            gMultiManager = multiManager;
            InitializeComponent();
            MultiClientClass tmpkey = new MultiClientClass();
            DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
            lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
            lDatabaseOperation.queryMultiClientData(MultiManager.gMultiUserName, ref tmpkey);
            lDatabaseOperation.closeDatabase();
            List<string> userMac = new List<string>(tmpkey.Mac_Group1.Split(','));
            foreach (NL4StructClass device in MultiManager.gUngroup_IxveliaDB)
            {
                if (device != null && device.MAC_Address.Length > 0)
                {
                    gListedMac.Add(device.MAC_Address);
                    checkedListBoxDevice.Items.Add(device.SiteId + "    " + device.MAC_Address + "    " + device.GroupName, userMac.Contains(device.MAC_Address));
                }
            }
        }

        private void InitializeComponent()
        {
            this.labelUser = new Label { Text = "User: " + MultiManager.gMultiUserName, Location = new System.Drawing.Point(10, 10), AutoSize = true };
            this.checkedListBoxDevice = new CheckedListBox { Location = new System.Drawing.Point(10, 35), Size = new System.Drawing.Size(420, 300), CheckOnClick = true };
            this.buttonSave = new Button { Text = "Save", Location = new System.Drawing.Point(250, 345), Size = new System.Drawing.Size(85, 25) };
            this.buttonClose = new Button { Text = "Close", Location = new System.Drawing.Point(345, 345), Size = new System.Drawing.Size(85, 25) };
            this.Text = "Add Ungrouped Devices";
            this.ClientSize = new System.Drawing.Size(440, 380);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.AddRange(new Control[] { this.labelUser, this.checkedListBoxDevice, this.buttonSave, this.buttonClose });
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.FormClosing += new FormClosingEventHandler(this.UnGroupDeviceManager_FormClosing);
        }

        /// <summary>
        /// Keeps the user's addresses that this list does not show, and adds the ticked ones.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                MultiClientClass tmpkey = new MultiClientClass();
                tmpkey.UserName = MultiManager.gMultiUserName;
                DatabaseOperationClass lDatabaseOperation = new DatabaseOperationClass();
                lDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                int tSum = lDatabaseOperation.queryMultiClientData(tmpkey.UserName, ref tmpkey);
                List<string> macs = new List<string>();
                foreach (string mac in tmpkey.Mac_Group1.Split(','))
                {
                    if (mac.Length > 0 && !gListedMac.Contains(mac)) macs.Add(mac);
                }
                foreach (int i in checkedListBoxDevice.CheckedIndices)
                {
                    macs.Add(gListedMac[i]);
                }
                tmpkey.Mac_Group1 = string.Join(",", macs);
                if (tSum > 0)
                {
                    lDatabaseOperation.modifyMultiClientData(tmpkey.UserName, tmpkey);
                }
                else
                {
                    lDatabaseOperation.addMultiClientData(tmpkey);
                }
                lDatabaseOperation.closeDatabase();
                MessageBox.Show("Success!", "Add Ungrouped Devices", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " UnGroupDeviceManager; }\r\n";
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void UnGroupDeviceManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            gMultiManager.Visible = true;
            gMultiManager.Refresh_Group_Combox_FromSql();
        }
    }
}

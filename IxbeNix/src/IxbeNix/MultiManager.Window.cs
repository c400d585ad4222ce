/*
 * Builds the multi-client manager window in code and wires each control to its handler. The
 * constructor lays out the controls first. It then sizes the 1024-slot arrays for rows made at run
 * time, sets the starting view state, and selects the first account source. That selection is the
 * only start-up one made after the handlers are attached. The device list has three columns and
 * the group list seven, each with a demo row at its top. Reinit_demo puts the group demo rows back
 * there so a page can be laid out again.
 */
namespace IxbeNix
{
    // The multi-client manager's window: the controls that the code uses and moves, the constructor
    // that MainForm calls, the arrays of the rows that the window builds at run time, and its events.
    public partial class MultiManager : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo1;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo1;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo1;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo1;
        private System.Windows.Forms.Panel panelNLList1;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo2;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo2;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo2;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo2;
        private System.Windows.Forms.Panel panelNLList2;
        private System.Windows.Forms.TextBox textBoxSiteIDDemo3;
        private System.Windows.Forms.TextBox textBoxMacAddressDemo3;
        private System.Windows.Forms.TextBox textBoxNLGroupNameDemo3;
        private System.Windows.Forms.CheckBox checkBoxEnterToUserDemo3;
        private System.Windows.Forms.Panel panelNLList3;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo1;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo1;
        private System.Windows.Forms.Panel panelGroupList1;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo2;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo2;
        private System.Windows.Forms.Panel panelGroupList2;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo3;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo3;
        private System.Windows.Forms.Panel panelGroupList3;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo4;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo4;
        private System.Windows.Forms.Panel panelGroupList4;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo5;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo5;
        private System.Windows.Forms.Panel panelGroupList5;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo6;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo6;
        private System.Windows.Forms.Panel panelGroupList6;
        private System.Windows.Forms.ComboBox comboBoxGroupNameDemo7;
        private System.Windows.Forms.CheckBox checkBoxGroupIDDemo7;
        private System.Windows.Forms.Panel panelGroupList7;
        private System.Windows.Forms.Button buttonAddUnGroupDevice;
        private System.Windows.Forms.Button buttonClearAll;
        private System.Windows.Forms.Button buttonImportExcel;
        private System.Windows.Forms.Button buttonSelectAll;
        private System.Windows.Forms.Button buttonUserSubmit;
        private System.Windows.Forms.CheckBox checkBoxUserUnlimit;
        private System.Windows.Forms.ComboBox comboBoxShowPage;
        private System.Windows.Forms.ComboBox comboBoxSortBy;
        private System.Windows.Forms.ComboBox comboBoxViewGroupID;
        private System.Windows.Forms.TextBox textBoxDisplayNLDeviceByGroupID;
        private System.Windows.Forms.TextBox textBoxLimitNum;
        private System.Windows.Forms.TextBox textBoxUserGroupSum;
        private System.Windows.Forms.TextBox textBoxUserNLSum;
        /// <summary>
        /// Per-row controls, one slot per device row; the layout code never fills them, so they are
        /// filled at run time.
        /// </summary>
        private System.Windows.Forms.TextBox[] gtextSiteID;
        private System.Windows.Forms.TextBox[] gtextNLGroupName;
        /// <summary>
        /// One name per slot, with the same 1024 bound as the row arrays; the constructor blanks
        /// every slot so no entry is null.
        /// </summary>
        private string[] gUnSetting_GroupName = new string[1024];
        private int gshowpage;

        private System.Windows.Forms.Button buttonExportExcel;
        private System.Windows.Forms.Button buttonSaveGroupNames;
        private System.Windows.Forms.Button buttonGroupSelectAll;
        private System.Windows.Forms.Button buttonGroupClearAll;
        private System.Windows.Forms.Panel panelNLArea;
        private System.Windows.Forms.Panel panelGroupArea;
        private System.Windows.Forms.GroupBox groupBoxUserStatus;

        public MultiManager(MainForm parent)
        {
            // Must run first: it creates the controls that the rest of the constructor touches,
            // and it attaches the handlers, so the selection at the end raises its event.
            InitializeComponent();
            returnParant = parent;
            // Each array has room for 1024 rows; by the language's rules its slots start null
            // until a control is stored in them.
            gtextSiteID = new System.Windows.Forms.TextBox[1024];
            gtextMacAddress = new System.Windows.Forms.TextBox[1024];
            gtextNLGroupName = new System.Windows.Forms.TextBox[1024];
            gtextNLCheckBox = new System.Windows.Forms.CheckBox[1024];
            gcomboxGroupName = new System.Windows.Forms.ComboBox[1024];
            gtextGroupIDCheckBox = new System.Windows.Forms.CheckBox[1024];
            for (int i = 0; i < gUnSetting_GroupName.Length; i++)
            {
                gUnSetting_GroupName[i] = "";
            }
            // The group IDs that the refresh shows (it sets the same count after loading).
            gGroupSum = 999;
            gDisplayID = -1;
            // Starts on the first group page, matching comboBoxShowPage's index 0, whose entry is
            // 01-98.
            gshowpage = 0;
            // Lists the local register users; selecting the first one fills the device and group lists.
            comboBoxOptionType.SelectedIndex = 0;
        }

        /// <summary>
        /// Puts the group demo rows back at the top of their (empty) columns: the refresh moves them
        /// down one row for each group it lays out, and lays out a page from where they stand.
        /// </summary>
        private void Reinit_demo()
        {
            System.Windows.Forms.ComboBox[] names = { comboBoxGroupNameDemo1, comboBoxGroupNameDemo2, comboBoxGroupNameDemo3, comboBoxGroupNameDemo4, comboBoxGroupNameDemo5, comboBoxGroupNameDemo6, comboBoxGroupNameDemo7 };
            System.Windows.Forms.CheckBox[] ids = { checkBoxGroupIDDemo1, checkBoxGroupIDDemo2, checkBoxGroupIDDemo3, checkBoxGroupIDDemo4, checkBoxGroupIDDemo5, checkBoxGroupIDDemo6, checkBoxGroupIDDemo7 };
            System.Windows.Forms.Panel[] panels = { panelGroupList1, panelGroupList2, panelGroupList3, panelGroupList4, panelGroupList5, panelGroupList6, panelGroupList7 };
            // Seven columns, the same count as the group panels and demo rows built in
            // InitializeComponent.
            for (int k = 0; k < 7; k++)
            {
                // Puts each row back at its fresh spot: the name box at the panel's top-left and
                // the tick box 124 px across.
                names[k].Location = new System.Drawing.Point(3, 5);
                ids[k].Location = new System.Drawing.Point(124, 8);
                // Height 10 is the empty panel's height set in InitializeComponent; the width is
                // kept.
                panels[k].Size = new System.Drawing.Size(panels[k].Size.Width, 10);
            }
        }

        /// <summary>
        /// Makes an auto-sized label at a given point; the layout code adds each one straight to a
        /// container and keeps no reference to it.
        /// </summary>
        private System.Windows.Forms.Label NewLabel(string text, int x, int y)
        {
            return new System.Windows.Forms.Label { Text = text, Location = new System.Drawing.Point(x, y), AutoSize = true };
        }

        /// <summary>
        /// Builds the whole layout by hand. Its list selections (view group, sort, page) are made
        /// before the handlers are attached at the end, so none of them raises an event. In
        /// comboBoxViewGroupID, index 0 means no group and index i is group i. The page list steps
        /// 98 IDs at a time while p*98 &lt; 999, so p runs 0 to 10: eleven pages, from 01-98 to
        /// 981-999. Column headers sit on the form at y 182, above the scrolling device area,
        /// offset 412 px per column. Reinit_demo is called only after the group panels are stored
        /// in their fields, because it reads them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.Font rowFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.SuspendLayout();
            this.Text = "Multi Client Configure";
            this.ClientSize = new System.Drawing.Size(1270, 940);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            // The account: where the user comes from, and the user.
            this.comboBoxOptionType = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(110, 8), Size = new System.Drawing.Size(210, 21) };
            this.comboBoxOptionType.Items.AddRange(new object[] { "1. Local Register User", "2. Directory User (AD / Windows)" });
            this.comboBoxUserName = new System.Windows.Forms.ComboBox { Location = new System.Drawing.Point(110, 40), Size = new System.Drawing.Size(210, 21) };
            this.Controls.Add(NewLabel("Account source:", 10, 11));
            this.Controls.Add(NewLabel("User:", 10, 43));
            this.Controls.Add(this.comboBoxOptionType);
            this.Controls.Add(this.comboBoxUserName);

            // The directory login (shown for option "2").
            this.groupBoxTypeLogin = new System.Windows.Forms.GroupBox { Text = "Directory Login", Location = new System.Drawing.Point(335, 2), Size = new System.Drawing.Size(520, 108), Visible = false };
            this.comboBoxUserType = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(10, 20), Size = new System.Drawing.Size(180, 21) };
            this.comboBoxUserType.Items.AddRange(new object[] { "1. Local Register User", "2. AD User", "3. Windows User" });
            this.buttonConnect = new System.Windows.Forms.Button { Text = "Connect", Location = new System.Drawing.Point(200, 18), Size = new System.Drawing.Size(90, 25), Enabled = false };
            this.labelTypeUser = new System.Windows.Forms.Label { Text = "User:", Location = new System.Drawing.Point(10, 52), AutoSize = true };
            this.textBoxTypeUserName = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(90, 49), Size = new System.Drawing.Size(200, 20), Enabled = false };
            this.labelTypePassword = new System.Windows.Forms.Label { Text = "Password:", Location = new System.Drawing.Point(10, 80), AutoSize = true };
            this.textBoxTypePassword = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(90, 77), Size = new System.Drawing.Size(200, 20), UseSystemPasswordChar = true, Enabled = false };
            this.labelTypeOU = new System.Windows.Forms.Label { Text = "Organizational Unit:", Location = new System.Drawing.Point(305, 52), AutoSize = true };
            this.textBoxTypeOU = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(305, 77), Size = new System.Drawing.Size(200, 20), Enabled = false };
            this.groupBoxTypeLogin.Controls.AddRange(new System.Windows.Forms.Control[] { this.comboBoxUserType, this.buttonConnect, this.labelTypeUser, this.textBoxTypeUserName, this.labelTypePassword, this.textBoxTypePassword, this.labelTypeOU, this.textBoxTypeOU });
            this.Controls.Add(this.groupBoxTypeLogin);

            // What the chosen user holds now.
            this.groupBoxUserStatus = new System.Windows.Forms.GroupBox { Text = "User's Setting", Location = new System.Drawing.Point(870, 2), Size = new System.Drawing.Size(390, 108) };
            this.checkBoxUserUnlimit = new System.Windows.Forms.CheckBox { Text = "Unlimited", Location = new System.Drawing.Point(10, 20), AutoSize = true, Enabled = false };
            this.textBoxLimitNum = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(250, 18), Size = new System.Drawing.Size(60, 20), ReadOnly = true };
            this.textBoxUserNLSum = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(90, 48), Size = new System.Drawing.Size(60, 20), ReadOnly = true };
            this.textBoxUserGroupSum = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(250, 48), Size = new System.Drawing.Size(60, 20), ReadOnly = true };
            this.groupBoxUserStatus.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkBoxUserUnlimit, NewLabel("Limit:", 170, 21), this.textBoxLimitNum, NewLabel("Devices:", 10, 51), this.textBoxUserNLSum, NewLabel("Groups:", 170, 51), this.textBoxUserGroupSum });
            this.Controls.Add(this.groupBoxUserStatus);

            // The setting to save, and the actions on the user.
            this.checkBoxSetUnlimit = new System.Windows.Forms.CheckBox { Text = "Set unlimited", Location = new System.Drawing.Point(10, 120), AutoSize = true };
            this.textBoxSetMaxNum = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(210, 118), Size = new System.Drawing.Size(60, 20), Text = "0" };
            this.buttonUserSubmit = new System.Windows.Forms.Button { Text = "Submit", Location = new System.Drawing.Point(290, 116), Size = new System.Drawing.Size(90, 25) };
            this.buttonExportExcel = new System.Windows.Forms.Button { Text = "Export CSV", Location = new System.Drawing.Point(390, 116), Size = new System.Drawing.Size(90, 25) };
            this.buttonImportExcel = new System.Windows.Forms.Button { Text = "Import CSV", Location = new System.Drawing.Point(490, 116), Size = new System.Drawing.Size(90, 25) };
            this.buttonAddUnGroupDevice = new System.Windows.Forms.Button { Text = "Add Ungrouped Devices", Location = new System.Drawing.Point(590, 116), Size = new System.Drawing.Size(160, 25) };
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkBoxSetUnlimit, NewLabel("Max devices:", 130, 121), this.textBoxSetMaxNum, this.buttonUserSubmit, this.buttonExportExcel, this.buttonImportExcel, this.buttonAddUnGroupDevice });

            // Which devices are listed, and in which order.
            this.radioButtonDisplayOnUser = new System.Windows.Forms.RadioButton { Text = "User's devices", Location = new System.Drawing.Point(10, 152), AutoSize = true };
            this.radioButtonDisplayConnected = new System.Windows.Forms.RadioButton { Text = "All devices", Location = new System.Drawing.Point(130, 152), AutoSize = true, Checked = true };
            this.radioButtonDisplayOnGroupID = new System.Windows.Forms.RadioButton { Text = "By group ID:", Location = new System.Drawing.Point(240, 152), AutoSize = true };
            this.comboBoxViewGroupID = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(345, 150), Size = new System.Drawing.Size(110, 21) };
            this.comboBoxViewGroupID.Items.Add("00 No group");
            for (int i = 1; i <= 999; i++)
            {
                this.comboBoxViewGroupID.Items.Add(i.ToString("00"));
            }
            this.comboBoxViewGroupID.SelectedIndex = 0;
            this.textBoxDisplayNLDeviceByGroupID = new System.Windows.Forms.TextBox { Location = new System.Drawing.Point(465, 150), Size = new System.Drawing.Size(40, 20), Text = "0" };
            this.comboBoxSortBy = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(580, 150), Size = new System.Drawing.Size(170, 21) };
            this.comboBoxSortBy.Items.AddRange(new object[] { "Site ID (A-Z)", "Site ID (Z-A)", "Group Name (A-Z)", "Group Name (Z-A)" });
            this.comboBoxSortBy.SelectedIndex = 0;
            this.buttonSelectAll = new System.Windows.Forms.Button { Text = "Select All", Location = new System.Drawing.Point(770, 148), Size = new System.Drawing.Size(90, 25) };
            this.buttonClearAll = new System.Windows.Forms.Button { Text = "Clear All", Location = new System.Drawing.Point(870, 148), Size = new System.Drawing.Size(90, 25) };
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.radioButtonDisplayOnUser, this.radioButtonDisplayConnected, this.radioButtonDisplayOnGroupID, this.comboBoxViewGroupID, this.textBoxDisplayNLDeviceByGroupID, NewLabel("Sort by:", 525, 153), this.comboBoxSortBy, this.buttonSelectAll, this.buttonClearAll });

            // The device list: three columns, each a panel that grows by one row per device.
            this.panelNLArea = new System.Windows.Forms.Panel { Location = new System.Drawing.Point(5, 200), Size = new System.Drawing.Size(1260, 380), AutoScroll = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            System.Windows.Forms.Panel[] nlPanels = new System.Windows.Forms.Panel[3];
            for (int k = 0; k < 3; k++)
            {
                nlPanels[k] = new System.Windows.Forms.Panel { Location = new System.Drawing.Point(k * 412, 0), Size = new System.Drawing.Size(410, 10) };
                this.Controls.AddRange(new System.Windows.Forms.Control[] { NewLabel("Site ID", 8 + k * 412, 182), NewLabel("MAC Address", 116 + k * 412, 182), NewLabel("Group", 276 + k * 412, 182), NewLabel("No.", 355 + k * 412, 182) });
                this.panelNLArea.Controls.Add(nlPanels[k]);
            }
            this.panelNLList1 = nlPanels[0];
            this.panelNLList2 = nlPanels[1];
            this.panelNLList3 = nlPanels[2];
            this.textBoxSiteIDDemo1 = new System.Windows.Forms.TextBox();
            this.textBoxSiteIDDemo2 = new System.Windows.Forms.TextBox();
            this.textBoxSiteIDDemo3 = new System.Windows.Forms.TextBox();
            this.textBoxMacAddressDemo1 = new System.Windows.Forms.TextBox();
            this.textBoxMacAddressDemo2 = new System.Windows.Forms.TextBox();
            this.textBoxMacAddressDemo3 = new System.Windows.Forms.TextBox();
            this.textBoxNLGroupNameDemo1 = new System.Windows.Forms.TextBox();
            this.textBoxNLGroupNameDemo2 = new System.Windows.Forms.TextBox();
            this.textBoxNLGroupNameDemo3 = new System.Windows.Forms.TextBox();
            this.checkBoxEnterToUserDemo1 = new System.Windows.Forms.CheckBox();
            this.checkBoxEnterToUserDemo2 = new System.Windows.Forms.CheckBox();
            this.checkBoxEnterToUserDemo3 = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.TextBox[] siteDemos = { textBoxSiteIDDemo1, textBoxSiteIDDemo2, textBoxSiteIDDemo3 };
            System.Windows.Forms.TextBox[] macDemos = { textBoxMacAddressDemo1, textBoxMacAddressDemo2, textBoxMacAddressDemo3 };
            System.Windows.Forms.TextBox[] groupDemos = { textBoxNLGroupNameDemo1, textBoxNLGroupNameDemo2, textBoxNLGroupNameDemo3 };
            System.Windows.Forms.CheckBox[] checkDemos = { checkBoxEnterToUserDemo1, checkBoxEnterToUserDemo2, checkBoxEnterToUserDemo3 };
            for (int k = 0; k < 3; k++)
            {
                siteDemos[k].Font = macDemos[k].Font = groupDemos[k].Font = checkDemos[k].Font = rowFont;
                siteDemos[k].Location = new System.Drawing.Point(3, 5);
                siteDemos[k].Size = new System.Drawing.Size(104, 29);
                macDemos[k].Location = new System.Drawing.Point(110, 5);
                macDemos[k].Size = new System.Drawing.Size(160, 29);
                groupDemos[k].Location = new System.Drawing.Point(273, 5);
                groupDemos[k].Size = new System.Drawing.Size(78, 29);
                checkDemos[k].Location = new System.Drawing.Point(352, 5);
                checkDemos[k].Size = new System.Drawing.Size(56, 29);
                nlPanels[k].Controls.AddRange(new System.Windows.Forms.Control[] { siteDemos[k], macDemos[k], groupDemos[k], checkDemos[k] });
            }

            // The groups: a page of 98 group IDs in seven columns, named and ticked for the user.
            this.comboBoxShowPage = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(110, 588), Size = new System.Drawing.Size(110, 21) };
            for (int p = 0; p * 98 < 999; p++)
            {
                this.comboBoxShowPage.Items.Add((p * 98 + 1).ToString("00") + "-" + System.Math.Min(p * 98 + 98, 999).ToString("00"));
            }
            this.comboBoxShowPage.SelectedIndex = 0;
            this.buttonSaveGroupNames = new System.Windows.Forms.Button { Text = "Save Names", Location = new System.Drawing.Point(240, 586), Size = new System.Drawing.Size(100, 25) };
            this.buttonGroupSelectAll = new System.Windows.Forms.Button { Text = "Select All Groups", Location = new System.Drawing.Point(350, 586), Size = new System.Drawing.Size(130, 25) };
            this.buttonGroupClearAll = new System.Windows.Forms.Button { Text = "Clear All Groups", Location = new System.Drawing.Point(490, 586), Size = new System.Drawing.Size(130, 25) };
            this.Controls.AddRange(new System.Windows.Forms.Control[] { NewLabel("Group IDs:", 10, 591), this.comboBoxShowPage, this.buttonSaveGroupNames, this.buttonGroupSelectAll, this.buttonGroupClearAll });
            this.panelGroupArea = new System.Windows.Forms.Panel { Location = new System.Drawing.Point(5, 618), Size = new System.Drawing.Size(1260, 317), AutoScroll = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
            this.comboBoxGroupNameDemo1 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo2 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo3 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo4 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo5 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo6 = new System.Windows.Forms.ComboBox();
            this.comboBoxGroupNameDemo7 = new System.Windows.Forms.ComboBox();
            this.checkBoxGroupIDDemo1 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo2 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo3 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo4 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo5 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo6 = new System.Windows.Forms.CheckBox();
            this.checkBoxGroupIDDemo7 = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.ComboBox[] nameDemos = { comboBoxGroupNameDemo1, comboBoxGroupNameDemo2, comboBoxGroupNameDemo3, comboBoxGroupNameDemo4, comboBoxGroupNameDemo5, comboBoxGroupNameDemo6, comboBoxGroupNameDemo7 };
            System.Windows.Forms.CheckBox[] idDemos = { checkBoxGroupIDDemo1, checkBoxGroupIDDemo2, checkBoxGroupIDDemo3, checkBoxGroupIDDemo4, checkBoxGroupIDDemo5, checkBoxGroupIDDemo6, checkBoxGroupIDDemo7 };
            System.Windows.Forms.Panel[] groupPanels = new System.Windows.Forms.Panel[7];
            for (int k = 0; k < 7; k++)
            {
                groupPanels[k] = new System.Windows.Forms.Panel { Location = new System.Drawing.Point(k * 176, 0), Size = new System.Drawing.Size(174, 10) };
                nameDemos[k].Font = rowFont;
                nameDemos[k].Size = new System.Drawing.Size(118, 30);
                idDemos[k].Size = new System.Drawing.Size(50, 24);
                groupPanels[k].Controls.Add(nameDemos[k]);
                groupPanels[k].Controls.Add(idDemos[k]);
                this.panelGroupArea.Controls.Add(groupPanels[k]);
            }
            this.panelGroupList1 = groupPanels[0];
            this.panelGroupList2 = groupPanels[1];
            this.panelGroupList3 = groupPanels[2];
            this.panelGroupList4 = groupPanels[3];
            this.panelGroupList5 = groupPanels[4];
            this.panelGroupList6 = groupPanels[5];
            this.panelGroupList7 = groupPanels[6];
            Reinit_demo();
            this.Controls.Add(this.panelNLArea);
            this.Controls.Add(this.panelGroupArea);

            // Events.
            this.comboBoxOptionType.SelectedIndexChanged += new System.EventHandler(this.comboBoxOptionType_SelectedIndexChanged);
            this.comboBoxUserType.SelectedIndexChanged += new System.EventHandler(this.comboBoxUserType_SelectedIndexChanged);
            this.comboBoxUserName.SelectedIndexChanged += new System.EventHandler(this.comboBoxUserName_SelectedIndexChanged);
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnectAD_Click);
            this.textBoxTypeUserName.MouseEnter += new System.EventHandler(this.textBoxTypeUserName_MouseEnter);
            this.textBoxTypeUserName.MouseLeave += new System.EventHandler(this.textBoxTypeUserName_MouseLeave);
            this.checkBoxUserUnlimit.CheckedChanged += new System.EventHandler(this.checkBoxUserUnlimit_CheckedChanged);
            this.checkBoxSetUnlimit.CheckedChanged += new System.EventHandler(this.checkBoxSetUnlimit_CheckedChanged);
            this.buttonUserSubmit.Click += new System.EventHandler(this.buttonUserSubmit_Click);
            this.buttonExportExcel.Click += new System.EventHandler(this.buttonExportExcel_Click);
            this.buttonImportExcel.Click += new System.EventHandler(this.buttonImportExcel_Click);
            this.buttonAddUnGroupDevice.Click += new System.EventHandler(this.buttonAddUnGroupDevice_Click);
            this.radioButtonDisplayOnUser.CheckedChanged += new System.EventHandler(this.radioButtonDisplayOnUser_CheckedChanged);
            this.radioButtonDisplayConnected.CheckedChanged += new System.EventHandler(this.radioButtonDisplayConnected_CheckedChanged);
            this.radioButtonDisplayOnGroupID.CheckedChanged += new System.EventHandler(this.radioButtonDisplayOnGroupID_CheckedChanged);
            this.comboBoxViewGroupID.SelectedIndexChanged += new System.EventHandler(this.comboBoxViewGroupID_SelectedIndexChanged);
            this.textBoxDisplayNLDeviceByGroupID.MouseLeave += new System.EventHandler(this.textBoxDisplayNLDeviceByGroupID_MouseLeave);
            this.comboBoxSortBy.SelectedIndexChanged += new System.EventHandler(this.comboBoxSortBy_SelectedIndexChanged);
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            this.comboBoxShowPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxShowPage_SelectedIndexChanged);
            this.buttonSaveGroupNames.Click += new System.EventHandler(this.buttonSaveGroupNames_Click);
            this.buttonGroupSelectAll.Click += new System.EventHandler(this.buttonGroupSelectAll_Click);
            this.buttonGroupClearAll.Click += new System.EventHandler(this.buttonGroupClearAll_Click);
            this.comboBoxGroupNameDemo1.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupNameDemo1_SelectedIndexChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiManager_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

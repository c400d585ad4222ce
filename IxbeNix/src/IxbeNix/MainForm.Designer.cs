using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using IxbeNix;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Concurrent;
namespace IxbeNix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds all controls with layout suspended, so sizes settle once at the end; timer_main
        /// is enabled here and ticks every second.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabelSQLVersion = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.timer_main = new System.Windows.Forms.Timer(this.components);
            this.tabPageConfigure = new TabPage();
            this.panel8 = new Panel();
            this.buttonSubmitGeneralSettings = new Button();
            this.checkBoxDetectNewVersion = new CheckBox();
            this.label38 = new Label();
            this.panel9 = new Panel();
            this.label21 = new Label();
            this.panel11 = new Panel();
            this.buttonControlCenterSubmit = new Button();
            this.textBoxControlCenterName = new TextBox();
            this.textBoxControlCenterID = new TextBox();
            this.panel12 = new Panel();
            this.label43 = new Label();
            this.label47 = new Label();
            this.label50 = new Label();
            this.panel3 = new Panel();
            this.panel10 = new Panel();
            this.label45 = new Label();
            this.comboBoxLockOutUser = new ComboBox();
            this.label23 = new Label();
            this.panel1 = new Panel();
            this.label28 = new Label();
            this.checkBoxClearLockOut = new CheckBox();
            this.comboBoxPasswordLockDelay = new ComboBox();
            this.label25 = new Label();
            this.panel2 = new Panel();
            this.label26 = new Label();
            this.buttonPasswordLockOutDelay = new Button();
            this.panel52 = new Panel();
            this.checkBoxConfigureDeviceEvent = new CheckBox();
            this.label33 = new Label();
            this.checkBoxConfigureSoftwareUpdate = new CheckBox();
            this.label7 = new Label();
            this.label58 = new Label();
            this.checkBoxConfigureDeviceDetect = new CheckBox();
            this.panel53 = new Panel();
            this.label57 = new Label();
            this.buttonConfigureSubmitAltertEnableOn = new Button();
            this.panel50 = new Panel();
            this.pictureBoxNoViewPasswordDemo = new PictureBox();
            this.pictureBoxViewPasswordDemo = new PictureBox();
            this.buttonUserDelete = new Button();
            this.buttonUserSubmit = new Button();
            this.label56 = new Label();
            this.textBoxVerifyPasswordDemo = new TextBox();
            this.label55 = new Label();
            this.textBoxPasswordDemo = new TextBox();
            this.label54 = new Label();
            this.textBoxUserNameDemo = new TextBox();
            this.comboBoxAuthorizationDemo = new ComboBox();
            this.label53 = new Label();
            this.panel51 = new Panel();
            this.label52 = new Label();
            this.panelControlCenter = new Panel();
            this.panel49 = new Panel();
            this.label29 = new Label();
            this.buttonViewEmailTestLog = new Button();
            this.textBoxEmailTestLog = new TextBox();
            this.buttonEmailTest = new Button();
            this.panel7 = new Panel();
            this.buttonEmailSettingSubmit = new Button();
            this.comboBoxEmailAuthentication = new ComboBox();
            this.textBoxReceiveEmail4 = new TextBox();
            this.checkBoxTLSEn = new CheckBox();
            this.label9 = new Label();
            this.panel6 = new Panel();
            this.label22 = new Label();
            this.label8 = new Label();
            this.textBoxSenderSMTPServer = new TextBox();
            this.textBoxReceiveEmail2 = new TextBox();
            this.textBoxSenderEmail = new TextBox();
            this.label10 = new Label();
            this.textBoxSenderEmailPassword = new TextBox();
            this.textBoxReceiveEmail3 = new TextBox();
            this.textBoxSMTPPort = new TextBox();
            this.label11 = new Label();
            this.label20 = new Label();
            this.label12 = new Label();
            this.label19 = new Label();
            this.label13 = new Label();
            this.label18 = new Label();
            this.textBoxReceiveEmail1 = new TextBox();
            this.label17 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.label14 = new Label();
            this.tabPageHome = new TabPage();
            this.groupBox2 = new GroupBox();
            this.labelMainPageControlCenterID = new Label();
            this.label51 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.labOnlineDev = new Label();
            this.labelOfflineDev = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBoxIISVer = new GroupBox();
            this.labelWebSiteStatus = new Label();
            this.label41 = new Label();
            this.labelPFXCertificateValue = new Label();
            this.labelPFXCertificate = new Label();
            this.labelIISSitePathValue = new Label();
            this.labelIISSiteNameValue = new Label();
            this.labelIISSitePort2 = new Label();
            this.labelIISSitePort1 = new Label();
            this.labelIISSitePort = new Label();
            this.labelIISSItePath = new Label();
            this.labelIISSiteName = new Label();
            this.labelIISVerStatus = new Label();
            this.labelIISVer = new Label();
            this.groupBoxMySQLStatus = new GroupBox();
            this.labelSQLConnectStatus = new Label();
            this.label40 = new Label();
            this.labelSQLServerVersion = new Label();
            this.label39 = new Label();
            this.labelSQLServer = new Label();
            this.label37 = new Label();
            this.labelSQLStatus = new Label();
            this.labelMYSQLStatus = new Label();
            this.groupBoxCalriTro = new GroupBox();
            this.labelHighCipherSuite = new Label();
            this.label36 = new Label();
            this.labelPFXVerficationCertificateValue = new Label();
            this.label35 = new Label();
            this.labelCertificateVerificationStatus = new Label();
            this.labelTLSver = new Label();
            this.label1 = new Label();
            this.label34 = new Label();
            this.comboBoxIPType = new ComboBox();
            this.btnStart = new Button();
            this.label6 = new Label();
            this.labelCalriTroStatus = new Label();
            this.porttext = new TextBox();
            this.label2 = new Label();
            this.labelServiceStatus = new Label();
            this.comboBoxMSMIPAddr = new ComboBox();
            this.pictureBoxIxbeNixBanner = new PictureBox();
            this.pictureBoxMSMClientBanner = new PictureBox();
            this.tabControl1 = new TabControl();
            this.tabPageLog = new TabPage();
            this.panel5 = new Panel();
            this.textBox3 = new TextBox();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.activateLicenseToolStripMenuItem = new ToolStripMenuItem();
            this.offlineActivationToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.delToolStripDelSqlDataItem = new ToolStripMenuItem();
            this.webIISConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.mySQLInstallToolStripMenuItem = new ToolStripMenuItem();
            this.mySQLConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.calriTroConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.multiClientConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.cipherSuiteConfigueToolStripMenuItem = new ToolStripMenuItem();
            this.lDAPConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.certificateConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.panel4 = new Panel();
            this.button24 = new Button();
            this.pictureBox13 = new PictureBox();
            this.button25 = new Button();
            this.button26 = new Button();
            this.button27 = new Button();
            this.pictureBox14 = new PictureBox();
            this.tableLayoutPanel10 = new TableLayoutPanel();
            this.label24 = new Label();
            this.tableLayoutPanel12 = new TableLayoutPanel();
            this.label27 = new Label();
            this.panel25 = new Panel();
            this.pictureBox19 = new PictureBox();
            this.tableLayoutPanel19 = new TableLayoutPanel();
            this.radioButton32 = new RadioButton();
            this.radioButton33 = new RadioButton();
            this.radioButton34 = new RadioButton();
            this.pictureBox54 = new PictureBox();
            this.radioButton6 = new RadioButton();
            this.tableLayoutPanel59 = new TableLayoutPanel();
            this.tableLayoutPanel57 = new TableLayoutPanel();
            this.tableLayoutPanel61 = new TableLayoutPanel();
            this.label30 = new Label();
            this.label31 = new Label();
            this.label32 = new Label();
            this.label44 = new Label();
            this.tableLayoutPanel60 = new TableLayoutPanel();
            this.tableLayoutPanel62 = new TableLayoutPanel();
            this.tableLayoutPanel143 = new TableLayoutPanel();
            this.tableLayoutPanel144 = new TableLayoutPanel();
            this.tableLayoutPanel145 = new TableLayoutPanel();
            this.pictureBox173 = new PictureBox();
            this.pictureBox174 = new PictureBox();
            this.pictureBox175 = new PictureBox();
            this.statusStrip1.SuspendLayout();
            this.tabPageConfigure.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel52.SuspendLayout();
            this.panel53.SuspendLayout();
            this.panel50.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxNoViewPasswordDemo)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxViewPasswordDemo)).BeginInit();
            this.panel51.SuspendLayout();
            this.panelControlCenter.SuspendLayout();
            this.panel49.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPageHome.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxIISVer.SuspendLayout();
            this.groupBoxMySQLStatus.SuspendLayout();
            this.groupBoxCalriTro.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxIxbeNixBanner)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMSMClientBanner)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            this.panel5.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((ISupportInitialize)(this.pictureBox14)).BeginInit();
            this.tableLayoutPanel12.SuspendLayout();
            this.panel25.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox19)).BeginInit();
            this.tableLayoutPanel19.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox54)).BeginInit();
            this.tableLayoutPanel57.SuspendLayout();
            this.tableLayoutPanel61.SuspendLayout();
            this.tableLayoutPanel144.SuspendLayout();
            this.tableLayoutPanel145.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox173)).BeginInit();
            ((ISupportInitialize)(this.pictureBox174)).BeginInit();
            ((ISupportInitialize)(this.pictureBox175)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new Font("Arial", 9F);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabelSQLVersion,
            this.toolStripStatusLabel3});
            this.statusStrip1.Location = new Point(0, 697);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1318, 22);
            this.statusStrip1.TabIndex = 12;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new Font("Arial", 10F);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(60, 17);
            this.toolStripStatusLabel1.Text = "Ver.1.00";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(0, 17);
            // 
            // toolStripStatusLabelSQLVersion
            // 
            this.toolStripStatusLabelSQLVersion.Font = new Font("Arial", 10F);
            this.toolStripStatusLabelSQLVersion.Name = "toolStripStatusLabelSQLVersion";
            this.toolStripStatusLabelSQLVersion.Size = new Size(24, 17);
            this.toolStripStatusLabelSQLVersion.Text = "88";
            this.toolStripStatusLabelSQLVersion.Visible = false;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(93, 17);
            this.toolStripStatusLabel3.Text = "TEST VERSION";
            this.toolStripStatusLabel3.Visible = false;
            // 
            // timer_main
            // 
            this.timer_main.Enabled = true;
            this.timer_main.Interval = 1000;
            this.timer_main.Tick += new EventHandler(this.timer_main_Tick);
            // 
            // tabPageConfigure
            // 
            this.tabPageConfigure.AutoScroll = true;
            this.tabPageConfigure.Controls.Add(this.panel8);
            this.tabPageConfigure.Controls.Add(this.panel11);
            this.tabPageConfigure.Controls.Add(this.panel3);
            this.tabPageConfigure.Controls.Add(this.panel1);
            this.tabPageConfigure.Controls.Add(this.panel52);
            this.tabPageConfigure.Controls.Add(this.panel50);
            this.tabPageConfigure.Controls.Add(this.panelControlCenter);
            this.tabPageConfigure.Controls.Add(this.panel7);
            this.tabPageConfigure.ForeColor = Color.White;
            this.tabPageConfigure.Location = new Point(4, 23);
            this.tabPageConfigure.Name = "tabPageConfigure";
            this.tabPageConfigure.Padding = new Padding(3);
            this.tabPageConfigure.Size = new Size(1310, 643);
            this.tabPageConfigure.TabIndex = 3;
            this.tabPageConfigure.Text = "Configure";
            this.tabPageConfigure.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel8.Controls.Add(this.buttonSubmitGeneralSettings);
            this.panel8.Controls.Add(this.checkBoxDetectNewVersion);
            this.panel8.Controls.Add(this.label38);
            this.panel8.Controls.Add(this.panel9);
            this.panel8.Location = new Point(2, 12);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(1288, 120);
            this.panel8.TabIndex = 38;
            // 
            // buttonSubmitGeneralSettings
            // 
            this.buttonSubmitGeneralSettings.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonSubmitGeneralSettings.ForeColor = Color.Black;
            this.buttonSubmitGeneralSettings.Location = new Point(523, 75);
            this.buttonSubmitGeneralSettings.Name = "buttonSubmitGeneralSettings";
            this.buttonSubmitGeneralSettings.Size = new Size(137, 30);
            this.buttonSubmitGeneralSettings.TabIndex = 34;
            this.buttonSubmitGeneralSettings.Text = "Submit";
            this.buttonSubmitGeneralSettings.UseVisualStyleBackColor = true;
            this.buttonSubmitGeneralSettings.Click += new EventHandler(this.buttonSubmitGeneralSettings_Click);
            // 
            // checkBoxDetectNewVersion
            // 
            this.checkBoxDetectNewVersion.AutoSize = true;
            this.checkBoxDetectNewVersion.Location = new Point(244, 54);
            this.checkBoxDetectNewVersion.Name = "checkBoxDetectNewVersion";
            this.checkBoxDetectNewVersion.Size = new Size(15, 14);
            this.checkBoxDetectNewVersion.TabIndex = 33;
            this.checkBoxDetectNewVersion.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label38.ForeColor = Color.Black;
            this.label38.Location = new Point(23, 51);
            this.label38.Name = "label38";
            this.label38.Size = new Size(215, 16);
            this.label38.TabIndex = 32;
            this.label38.Text = "Auto Detect New Version";
            // 
            // panel9
            // 
            this.panel9.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel9.BackColor = Color.DimGray;
            this.panel9.Controls.Add(this.label21);
            this.panel9.Location = new Point(0, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(1283, 32);
            this.panel9.TabIndex = 1;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label21.Location = new Point(3, 7);
            this.label21.Name = "label21";
            this.label21.Size = new Size(152, 16);
            this.label21.TabIndex = 0;
            this.label21.Text = "General Settings";
            // 
            // panel11
            // 
            this.panel11.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel11.Controls.Add(this.buttonControlCenterSubmit);
            this.panel11.Controls.Add(this.textBoxControlCenterName);
            this.panel11.Controls.Add(this.textBoxControlCenterID);
            this.panel11.Controls.Add(this.panel12);
            this.panel11.Controls.Add(this.label47);
            this.panel11.Controls.Add(this.label50);
            this.panel11.Location = new Point(20, 406);
            this.panel11.Name = "panel11";
            this.panel11.Size = new Size(1245, 175);
            this.panel11.TabIndex = 37;
            // 
            // buttonControlCenterSubmit
            // 
            this.buttonControlCenterSubmit.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonControlCenterSubmit.ForeColor = Color.Black;
            this.buttonControlCenterSubmit.Location = new Point(532, 128);
            this.buttonControlCenterSubmit.Name = "buttonControlCenterSubmit";
            this.buttonControlCenterSubmit.Size = new Size(137, 30);
            this.buttonControlCenterSubmit.TabIndex = 36;
            this.buttonControlCenterSubmit.Text = "Submit";
            this.buttonControlCenterSubmit.UseVisualStyleBackColor = true;
            this.buttonControlCenterSubmit.Click += new EventHandler(this.buttonControlCenterSubmit_Click);
            // 
            // textBoxControlCenterName
            // 
            this.textBoxControlCenterName.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxControlCenterName.Location = new Point(240, 85);
            this.textBoxControlCenterName.MaxLength = 128;
            this.textBoxControlCenterName.Name = "textBoxControlCenterName";
            this.textBoxControlCenterName.Size = new Size(622, 26);
            this.textBoxControlCenterName.TabIndex = 34;
            // 
            // textBoxControlCenterID
            // 
            this.textBoxControlCenterID.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxControlCenterID.Location = new Point(240, 48);
            this.textBoxControlCenterID.MaxLength = 128;
            this.textBoxControlCenterID.Name = "textBoxControlCenterID";
            this.textBoxControlCenterID.Size = new Size(622, 26);
            this.textBoxControlCenterID.TabIndex = 32;
            // 
            // panel12
            // 
            this.panel12.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel12.BackColor = Color.DarkGray;
            this.panel12.Controls.Add(this.label43);
            this.panel12.Location = new Point(2, 3);
            this.panel12.Name = "panel12";
            this.panel12.Size = new Size(1238, 30);
            this.panel12.TabIndex = 1;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label43.Location = new Point(3, 5);
            this.label43.Name = "label43";
            this.label43.Size = new Size(260, 16);
            this.label43.TabIndex = 0;
            this.label43.Text = "- Control Center Information";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label47.ForeColor = Color.Black;
            this.label47.Location = new Point(32, 51);
            this.label47.Name = "label47";
            this.label47.Size = new Size(170, 16);
            this.label47.TabIndex = 31;
            this.label47.Text = "Control Center ID:";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label50.ForeColor = Color.Black;
            this.label50.Location = new Point(32, 88);
            this.label50.Name = "label50";
            this.label50.Size = new Size(188, 16);
            this.label50.TabIndex = 33;
            this.label50.Text = "Control Center Name:";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel3.Controls.Add(this.panel10);
            this.panel3.Controls.Add(this.comboBoxLockOutUser);
            this.panel3.Controls.Add(this.label23);
            this.panel3.Location = new Point(3, 309);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1288, 91);
            this.panel3.TabIndex = 36;
            // 
            // panel10
            // 
            this.panel10.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel10.BackColor = Color.DimGray;
            this.panel10.Controls.Add(this.label45);
            this.panel10.Location = new Point(0, 3);
            this.panel10.Name = "panel10";
            this.panel10.Size = new Size(1283, 32);
            this.panel10.TabIndex = 1;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label45.Location = new Point(3, 7);
            this.label45.Name = "label45";
            this.label45.Size = new Size(125, 16);
            this.label45.TabIndex = 0;
            this.label45.Text = "User Settings";
            // 
            // comboBoxLockOutUser
            // 
            this.comboBoxLockOutUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLockOutUser.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxLockOutUser.FormattingEnabled = true;
            this.comboBoxLockOutUser.Location = new Point(522, 53);
            this.comboBoxLockOutUser.MaxLength = 80;
            this.comboBoxLockOutUser.Name = "comboBoxLockOutUser";
            this.comboBoxLockOutUser.Size = new Size(217, 24);
            this.comboBoxLockOutUser.TabIndex = 30;
            this.comboBoxLockOutUser.SelectedIndexChanged += new EventHandler(this.comboBoxLockOutUser_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label23.ForeColor = Color.Black;
            this.label23.Location = new Point(418, 56);
            this.label23.Name = "label23";
            this.label23.Size = new Size(98, 16);
            this.label23.TabIndex = 29;
            this.label23.Text = "User Name:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label28);
            this.panel1.Controls.Add(this.checkBoxClearLockOut);
            this.panel1.Controls.Add(this.comboBoxPasswordLockDelay);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.buttonPasswordLockOutDelay);
            this.panel1.Location = new Point(18, 585);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1245, 127);
            this.panel1.TabIndex = 35;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label28.ForeColor = Color.Black;
            this.label28.Location = new Point(433, 56);
            this.label28.Name = "label28";
            this.label28.Size = new Size(134, 16);
            this.label28.TabIndex = 33;
            this.label28.Text = "Clear Lock Out";
            // 
            // checkBoxClearLockOut
            // 
            this.checkBoxClearLockOut.AutoSize = true;
            this.checkBoxClearLockOut.Location = new Point(571, 58);
            this.checkBoxClearLockOut.Name = "checkBoxClearLockOut";
            this.checkBoxClearLockOut.Size = new Size(15, 14);
            this.checkBoxClearLockOut.TabIndex = 32;
            this.checkBoxClearLockOut.UseVisualStyleBackColor = true;
            // 
            // comboBoxPasswordLockDelay
            // 
            this.comboBoxPasswordLockDelay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPasswordLockDelay.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxPasswordLockDelay.FormattingEnabled = true;
            this.comboBoxPasswordLockDelay.Items.AddRange(new object[] {
            "24 Hour",
            "12 Hour",
            "8 Hour",
            "4 Hour",
            "1 Hour",
            "30 Min",
            "15 Min",
            "5 Min"});
            this.comboBoxPasswordLockDelay.Location = new Point(257, 53);
            this.comboBoxPasswordLockDelay.MaxLength = 40;
            this.comboBoxPasswordLockDelay.Name = "comboBoxPasswordLockDelay";
            this.comboBoxPasswordLockDelay.Size = new Size(121, 24);
            this.comboBoxPasswordLockDelay.TabIndex = 29;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label25.ForeColor = Color.Black;
            this.label25.Location = new Point(36, 56);
            this.label25.Name = "label25";
            this.label25.Size = new Size(215, 16);
            this.label25.TabIndex = 29;
            this.label25.Text = "Password Lockout Delay:";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel2.BackColor = Color.DarkGray;
            this.panel2.Controls.Add(this.label26);
            this.panel2.Location = new Point(2, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1238, 30);
            this.panel2.TabIndex = 1;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label26.Location = new Point(3, 5);
            this.label26.Name = "label26";
            this.label26.Size = new Size(170, 16);
            this.label26.TabIndex = 0;
            this.label26.Text = "- Password Lockout";
            // 
            // buttonPasswordLockOutDelay
            // 
            this.buttonPasswordLockOutDelay.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonPasswordLockOutDelay.ForeColor = Color.Black;
            this.buttonPasswordLockOutDelay.Location = new Point(534, 82);
            this.buttonPasswordLockOutDelay.Name = "buttonPasswordLockOutDelay";
            this.buttonPasswordLockOutDelay.Size = new Size(137, 30);
            this.buttonPasswordLockOutDelay.TabIndex = 27;
            this.buttonPasswordLockOutDelay.Text = "Submit";
            this.buttonPasswordLockOutDelay.UseVisualStyleBackColor = true;
            this.buttonPasswordLockOutDelay.Click += new EventHandler(this.buttonPasswordLockOutDelay_Click);
            // 
            // panel52
            // 
            this.panel52.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel52.Controls.Add(this.checkBoxConfigureDeviceEvent);
            this.panel52.Controls.Add(this.label33);
            this.panel52.Controls.Add(this.checkBoxConfigureSoftwareUpdate);
            this.panel52.Controls.Add(this.label7);
            this.panel52.Controls.Add(this.label58);
            this.panel52.Controls.Add(this.checkBoxConfigureDeviceDetect);
            this.panel52.Controls.Add(this.panel53);
            this.panel52.Controls.Add(this.buttonConfigureSubmitAltertEnableOn);
            this.panel52.Location = new Point(18, 714);
            this.panel52.Name = "panel52";
            this.panel52.Size = new Size(1245, 121);
            this.panel52.TabIndex = 34;
            // 
            // checkBoxConfigureDeviceEvent
            // 
            this.checkBoxConfigureDeviceEvent.AutoSize = true;
            this.checkBoxConfigureDeviceEvent.Location = new Point(689, 55);
            this.checkBoxConfigureDeviceEvent.Name = "checkBoxConfigureDeviceEvent";
            this.checkBoxConfigureDeviceEvent.Size = new Size(15, 14);
            this.checkBoxConfigureDeviceEvent.TabIndex = 33;
            this.checkBoxConfigureDeviceEvent.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label33.ForeColor = Color.Black;
            this.label33.Location = new Point(555, 53);
            this.label33.Name = "label33";
            this.label33.Size = new Size(116, 16);
            this.label33.TabIndex = 32;
            this.label33.Text = "Device Event";
            // 
            // checkBoxConfigureSoftwareUpdate
            // 
            this.checkBoxConfigureSoftwareUpdate.AutoSize = true;
            this.checkBoxConfigureSoftwareUpdate.Location = new Point(436, 56);
            this.checkBoxConfigureSoftwareUpdate.Name = "checkBoxConfigureSoftwareUpdate";
            this.checkBoxConfigureSoftwareUpdate.Size = new Size(15, 14);
            this.checkBoxConfigureSoftwareUpdate.TabIndex = 31;
            this.checkBoxConfigureSoftwareUpdate.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = Color.Black;
            this.label7.Location = new Point(287, 53);
            this.label7.Name = "label7";
            this.label7.Size = new Size(143, 16);
            this.label7.TabIndex = 30;
            this.label7.Text = "Software Update";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label58.ForeColor = Color.Black;
            this.label58.Location = new Point(34, 53);
            this.label58.Name = "label58";
            this.label58.Size = new Size(116, 16);
            this.label58.TabIndex = 29;
            this.label58.Text = "Device Enter";
            // 
            // checkBoxConfigureDeviceDetect
            // 
            this.checkBoxConfigureDeviceDetect.AutoSize = true;
            this.checkBoxConfigureDeviceDetect.Location = new Point(160, 56);
            this.checkBoxConfigureDeviceDetect.Name = "checkBoxConfigureDeviceDetect";
            this.checkBoxConfigureDeviceDetect.Size = new Size(15, 14);
            this.checkBoxConfigureDeviceDetect.TabIndex = 28;
            this.checkBoxConfigureDeviceDetect.UseVisualStyleBackColor = true;
            // 
            // panel53
            // 
            this.panel53.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel53.BackColor = Color.DarkGray;
            this.panel53.Controls.Add(this.label57);
            this.panel53.Location = new Point(2, 3);
            this.panel53.Name = "panel53";
            this.panel53.Size = new Size(1238, 30);
            this.panel53.TabIndex = 1;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label57.Location = new Point(3, 5);
            this.label57.Name = "label57";
            this.label57.Size = new Size(161, 16);
            this.label57.TabIndex = 0;
            this.label57.Text = "- Alert Enable On";
            // 
            // buttonConfigureSubmitAltertEnableOn
            // 
            this.buttonConfigureSubmitAltertEnableOn.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonConfigureSubmitAltertEnableOn.ForeColor = Color.Black;
            this.buttonConfigureSubmitAltertEnableOn.Location = new Point(534, 82);
            this.buttonConfigureSubmitAltertEnableOn.Name = "buttonConfigureSubmitAltertEnableOn";
            this.buttonConfigureSubmitAltertEnableOn.Size = new Size(137, 30);
            this.buttonConfigureSubmitAltertEnableOn.TabIndex = 27;
            this.buttonConfigureSubmitAltertEnableOn.Text = "Submit";
            this.buttonConfigureSubmitAltertEnableOn.UseVisualStyleBackColor = true;
            this.buttonConfigureSubmitAltertEnableOn.Click += new EventHandler(this.buttonConfigureSubmitAltertEnableOn_Click);
            // 
            // panel50
            // 
            this.panel50.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel50.Controls.Add(this.pictureBoxNoViewPasswordDemo);
            this.panel50.Controls.Add(this.pictureBoxViewPasswordDemo);
            this.panel50.Controls.Add(this.buttonUserDelete);
            this.panel50.Controls.Add(this.buttonUserSubmit);
            this.panel50.Controls.Add(this.label56);
            this.panel50.Controls.Add(this.textBoxVerifyPasswordDemo);
            this.panel50.Controls.Add(this.label55);
            this.panel50.Controls.Add(this.textBoxPasswordDemo);
            this.panel50.Controls.Add(this.label54);
            this.panel50.Controls.Add(this.textBoxUserNameDemo);
            this.panel50.Controls.Add(this.comboBoxAuthorizationDemo);
            this.panel50.Controls.Add(this.label53);
            this.panel50.Controls.Add(this.panel51);
            this.panel50.Location = new Point(3, 138);
            this.panel50.Name = "panel50";
            this.panel50.Size = new Size(1288, 165);
            this.panel50.TabIndex = 33;
            // 
            // pictureBoxNoViewPasswordDemo
            // 
            this.pictureBoxNoViewPasswordDemo.Enabled = false;
            this.pictureBoxNoViewPasswordDemo.Image = ((Image)(resources.GetObject("pictureBoxNoViewPasswordDemo.Image")));
            this.pictureBoxNoViewPasswordDemo.Location = new Point(686, 47);
            this.pictureBoxNoViewPasswordDemo.Name = "pictureBoxNoViewPasswordDemo";
            this.pictureBoxNoViewPasswordDemo.Size = new Size(28, 21);
            this.pictureBoxNoViewPasswordDemo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxNoViewPasswordDemo.TabIndex = 30;
            this.pictureBoxNoViewPasswordDemo.TabStop = false;
            this.pictureBoxNoViewPasswordDemo.Visible = false;
            this.pictureBoxNoViewPasswordDemo.Click += new EventHandler(this.pictureBoxNoViewPasswordDemo_Click);
            // 
            // pictureBoxViewPasswordDemo
            // 
            this.pictureBoxViewPasswordDemo.Image = ((Image)(resources.GetObject("pictureBoxViewPasswordDemo.Image")));
            this.pictureBoxViewPasswordDemo.Location = new Point(686, 47);
            this.pictureBoxViewPasswordDemo.Name = "pictureBoxViewPasswordDemo";
            this.pictureBoxViewPasswordDemo.Size = new Size(28, 21);
            this.pictureBoxViewPasswordDemo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxViewPasswordDemo.TabIndex = 29;
            this.pictureBoxViewPasswordDemo.TabStop = false;
            this.pictureBoxViewPasswordDemo.Visible = false;
            this.pictureBoxViewPasswordDemo.Click += new EventHandler(this.pictureBoxViewPasswordDemo_Click);
            // 
            // buttonUserDelete
            // 
            this.buttonUserDelete.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonUserDelete.ForeColor = Color.Black;
            this.buttonUserDelete.Location = new Point(697, 121);
            this.buttonUserDelete.Name = "buttonUserDelete";
            this.buttonUserDelete.Size = new Size(137, 30);
            this.buttonUserDelete.TabIndex = 28;
            this.buttonUserDelete.Text = "Delete";
            this.buttonUserDelete.UseVisualStyleBackColor = true;
            this.buttonUserDelete.Click += new EventHandler(this.buttonUserDelete_Click);
            // 
            // buttonUserSubmit
            // 
            this.buttonUserSubmit.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonUserSubmit.ForeColor = Color.Black;
            this.buttonUserSubmit.Location = new Point(345, 121);
            this.buttonUserSubmit.Name = "buttonUserSubmit";
            this.buttonUserSubmit.Size = new Size(137, 30);
            this.buttonUserSubmit.TabIndex = 27;
            this.buttonUserSubmit.Text = "Submit";
            this.buttonUserSubmit.UseVisualStyleBackColor = true;
            this.buttonUserSubmit.Click += new EventHandler(this.buttonUserSubmit_Click);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label56.ForeColor = Color.Black;
            this.label56.Location = new Point(845, 47);
            this.label56.Name = "label56";
            this.label56.Size = new Size(143, 16);
            this.label56.TabIndex = 9;
            this.label56.Text = "Verify Password";
            // 
            // textBoxVerifyPasswordDemo
            // 
            this.textBoxVerifyPasswordDemo.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxVerifyPasswordDemo.Location = new Point(794, 74);
            this.textBoxVerifyPasswordDemo.MaxLength = 128;
            this.textBoxVerifyPasswordDemo.Name = "textBoxVerifyPasswordDemo";
            this.textBoxVerifyPasswordDemo.Size = new Size(245, 26);
            this.textBoxVerifyPasswordDemo.TabIndex = 8;
            this.textBoxVerifyPasswordDemo.UseSystemPasswordChar = true;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label55.ForeColor = Color.Black;
            this.label55.Location = new Point(588, 47);
            this.label55.Name = "label55";
            this.label55.Size = new Size(80, 16);
            this.label55.TabIndex = 7;
            this.label55.Text = "Password";
            // 
            // textBoxPasswordDemo
            // 
            this.textBoxPasswordDemo.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxPasswordDemo.Location = new Point(531, 74);
            this.textBoxPasswordDemo.MaxLength = 128;
            this.textBoxPasswordDemo.Name = "textBoxPasswordDemo";
            this.textBoxPasswordDemo.Size = new Size(212, 26);
            this.textBoxPasswordDemo.TabIndex = 6;
            this.textBoxPasswordDemo.UseSystemPasswordChar = true;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label54.ForeColor = Color.Black;
            this.label54.Location = new Point(342, 47);
            this.label54.Name = "label54";
            this.label54.Size = new Size(89, 16);
            this.label54.TabIndex = 5;
            this.label54.Text = "User Name";
            // 
            // textBoxUserNameDemo
            // 
            this.textBoxUserNameDemo.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxUserNameDemo.Location = new Point(287, 74);
            this.textBoxUserNameDemo.MaxLength = 48;
            this.textBoxUserNameDemo.Name = "textBoxUserNameDemo";
            this.textBoxUserNameDemo.Size = new Size(210, 26);
            this.textBoxUserNameDemo.TabIndex = 4;
            // 
            // comboBoxAuthorizationDemo
            // 
            this.comboBoxAuthorizationDemo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAuthorizationDemo.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxAuthorizationDemo.FormattingEnabled = true;
            this.comboBoxAuthorizationDemo.Items.AddRange(new object[] {
            "admin",
            "manager",
            "guest"});
            this.comboBoxAuthorizationDemo.Location = new Point(111, 76);
            this.comboBoxAuthorizationDemo.MaxLength = 40;
            this.comboBoxAuthorizationDemo.Name = "comboBoxAuthorizationDemo";
            this.comboBoxAuthorizationDemo.Size = new Size(121, 24);
            this.comboBoxAuthorizationDemo.TabIndex = 3;
            this.comboBoxAuthorizationDemo.SelectedIndexChanged += new EventHandler(this.comboBoxAuthorizationDemo_SelectedIndexChanged);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label53.ForeColor = Color.Black;
            this.label53.Location = new Point(108, 47);
            this.label53.Name = "label53";
            this.label53.Size = new Size(125, 16);
            this.label53.TabIndex = 2;
            this.label53.Text = "Authorization";
            // 
            // panel51
            // 
            this.panel51.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel51.BackColor = Color.DimGray;
            this.panel51.Controls.Add(this.label52);
            this.panel51.Location = new Point(2, 3);
            this.panel51.Name = "panel51";
            this.panel51.Size = new Size(1281, 32);
            this.panel51.TabIndex = 1;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label52.Location = new Point(3, 8);
            this.label52.Name = "label52";
            this.label52.Size = new Size(305, 16);
            this.label52.TabIndex = 0;
            this.label52.Text = "Register and Modify User Password";
            // 
            // panelControlCenter
            // 
            this.panelControlCenter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panelControlCenter.Controls.Add(this.panel49);
            this.panelControlCenter.Controls.Add(this.buttonViewEmailTestLog);
            this.panelControlCenter.Controls.Add(this.textBoxEmailTestLog);
            this.panelControlCenter.Controls.Add(this.buttonEmailTest);
            this.panelControlCenter.Location = new Point(18, 1173);
            this.panelControlCenter.Name = "panelControlCenter";
            this.panelControlCenter.Size = new Size(1245, 255);
            this.panelControlCenter.TabIndex = 31;
            // 
            // panel49
            // 
            this.panel49.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel49.BackColor = Color.DarkGray;
            this.panel49.Controls.Add(this.label29);
            this.panel49.Location = new Point(2, 3);
            this.panel49.Name = "panel49";
            this.panel49.Size = new Size(1238, 30);
            this.panel49.TabIndex = 30;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label29.Location = new Point(1, 7);
            this.label29.Name = "label29";
            this.label29.Size = new Size(116, 16);
            this.label29.TabIndex = 0;
            this.label29.Text = "- Email Test";
            // 
            // buttonViewEmailTestLog
            // 
            this.buttonViewEmailTestLog.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonViewEmailTestLog.ForeColor = Color.Black;
            this.buttonViewEmailTestLog.Location = new Point(884, 51);
            this.buttonViewEmailTestLog.Name = "buttonViewEmailTestLog";
            this.buttonViewEmailTestLog.Size = new Size(157, 30);
            this.buttonViewEmailTestLog.TabIndex = 28;
            this.buttonViewEmailTestLog.Text = "Show Email Log";
            this.buttonViewEmailTestLog.UseVisualStyleBackColor = true;
            this.buttonViewEmailTestLog.Visible = false;
            this.buttonViewEmailTestLog.Click += new EventHandler(this.buttonViewEmailTestLog_Click);
            // 
            // textBoxEmailTestLog
            // 
            this.textBoxEmailTestLog.Location = new Point(62, 100);
            this.textBoxEmailTestLog.Multiline = true;
            this.textBoxEmailTestLog.Name = "textBoxEmailTestLog";
            this.textBoxEmailTestLog.ScrollBars = ScrollBars.Vertical;
            this.textBoxEmailTestLog.Size = new Size(1151, 131);
            this.textBoxEmailTestLog.TabIndex = 29;
            // 
            // buttonEmailTest
            // 
            this.buttonEmailTest.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonEmailTest.ForeColor = Color.Black;
            this.buttonEmailTest.Location = new Point(533, 51);
            this.buttonEmailTest.Name = "buttonEmailTest";
            this.buttonEmailTest.Size = new Size(137, 30);
            this.buttonEmailTest.TabIndex = 27;
            this.buttonEmailTest.Text = "Email Test";
            this.buttonEmailTest.UseVisualStyleBackColor = true;
            this.buttonEmailTest.Click += new EventHandler(this.buttonEmailTest_Click);
            // 
            // panel7
            // 
            this.panel7.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel7.Controls.Add(this.buttonEmailSettingSubmit);
            this.panel7.Controls.Add(this.comboBoxEmailAuthentication);
            this.panel7.Controls.Add(this.textBoxReceiveEmail4);
            this.panel7.Controls.Add(this.checkBoxTLSEn);
            this.panel7.Controls.Add(this.label9);
            this.panel7.Controls.Add(this.panel6);
            this.panel7.Controls.Add(this.textBoxSenderSMTPServer);
            this.panel7.Controls.Add(this.textBoxReceiveEmail2);
            this.panel7.Controls.Add(this.textBoxSenderEmail);
            this.panel7.Controls.Add(this.label10);
            this.panel7.Controls.Add(this.textBoxSenderEmailPassword);
            this.panel7.Controls.Add(this.textBoxReceiveEmail3);
            this.panel7.Controls.Add(this.textBoxSMTPPort);
            this.panel7.Controls.Add(this.label11);
            this.panel7.Controls.Add(this.label20);
            this.panel7.Controls.Add(this.label12);
            this.panel7.Controls.Add(this.label19);
            this.panel7.Controls.Add(this.label13);
            this.panel7.Controls.Add(this.label18);
            this.panel7.Controls.Add(this.textBoxReceiveEmail1);
            this.panel7.Controls.Add(this.label17);
            this.panel7.Controls.Add(this.label15);
            this.panel7.Controls.Add(this.label16);
            this.panel7.Controls.Add(this.label14);
            this.panel7.Location = new Point(18, 839);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(1245, 333);
            this.panel7.TabIndex = 27;
            // 
            // buttonEmailSettingSubmit
            // 
            this.buttonEmailSettingSubmit.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.buttonEmailSettingSubmit.ForeColor = Color.Black;
            this.buttonEmailSettingSubmit.Location = new Point(533, 258);
            this.buttonEmailSettingSubmit.Name = "buttonEmailSettingSubmit";
            this.buttonEmailSettingSubmit.Size = new Size(137, 30);
            this.buttonEmailSettingSubmit.TabIndex = 26;
            this.buttonEmailSettingSubmit.Text = "Submit";
            this.buttonEmailSettingSubmit.UseVisualStyleBackColor = true;
            this.buttonEmailSettingSubmit.Click += new EventHandler(this.buttonEmailSettingSubmit_Click);
            // 
            // comboBoxEmailAuthentication
            // 
            this.comboBoxEmailAuthentication.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxEmailAuthentication.FormattingEnabled = true;
            this.comboBoxEmailAuthentication.Location = new Point(897, 262);
            this.comboBoxEmailAuthentication.Name = "comboBoxEmailAuthentication";
            this.comboBoxEmailAuthentication.Size = new Size(144, 24);
            this.comboBoxEmailAuthentication.TabIndex = 25;
            this.comboBoxEmailAuthentication.Visible = false;
            // 
            // textBoxReceiveEmail4
            // 
            this.textBoxReceiveEmail4.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxReceiveEmail4.Location = new Point(242, 189);
            this.textBoxReceiveEmail4.MaxLength = 50;
            this.textBoxReceiveEmail4.Name = "textBoxReceiveEmail4";
            this.textBoxReceiveEmail4.Size = new Size(276, 26);
            this.textBoxReceiveEmail4.TabIndex = 21;
            // 
            // checkBoxTLSEn
            // 
            this.checkBoxTLSEn.AutoSize = true;
            this.checkBoxTLSEn.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxTLSEn.Location = new Point(898, 187);
            this.checkBoxTLSEn.Name = "checkBoxTLSEn";
            this.checkBoxTLSEn.Size = new Size(15, 14);
            this.checkBoxTLSEn.TabIndex = 24;
            this.checkBoxTLSEn.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = Color.Black;
            this.label9.Location = new Point(211, 48);
            this.label9.Name = "label9";
            this.label9.Size = new Size(143, 16);
            this.label9.TabIndex = 1;
            this.label9.Text = "Receive Address";
            // 
            // panel6
            // 
            this.panel6.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel6.BackColor = Color.DarkGray;
            this.panel6.Controls.Add(this.label22);
            this.panel6.Controls.Add(this.label8);
            this.panel6.Location = new Point(2, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(1238, 30);
            this.panel6.TabIndex = 0;
            // 
            // label22
            // 
            this.label22.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label22.AutoSize = true;
            this.label22.ForeColor = Color.White;
            this.label22.Location = new Point(932, 10);
            this.label22.Name = "label22";
            this.label22.Size = new Size(301, 14);
            this.label22.TabIndex = 27;
            this.label22.Text = "Email will be sent when NL Devices offline";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new Point(1, 7);
            this.label8.Name = "label8";
            this.label8.Size = new Size(152, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = "- Email Settings";
            // 
            // textBoxSenderSMTPServer
            // 
            this.textBoxSenderSMTPServer.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxSenderSMTPServer.Location = new Point(897, 81);
            this.textBoxSenderSMTPServer.MaxLength = 50;
            this.textBoxSenderSMTPServer.Name = "textBoxSenderSMTPServer";
            this.textBoxSenderSMTPServer.Size = new Size(291, 26);
            this.textBoxSenderSMTPServer.TabIndex = 20;
            // 
            // textBoxReceiveEmail2
            // 
            this.textBoxReceiveEmail2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxReceiveEmail2.Location = new Point(242, 112);
            this.textBoxReceiveEmail2.MaxLength = 50;
            this.textBoxReceiveEmail2.Name = "textBoxReceiveEmail2";
            this.textBoxReceiveEmail2.Size = new Size(276, 26);
            this.textBoxReceiveEmail2.TabIndex = 23;
            // 
            // textBoxSenderEmail
            // 
            this.textBoxSenderEmail.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxSenderEmail.Location = new Point(897, 113);
            this.textBoxSenderEmail.MaxLength = 50;
            this.textBoxSenderEmail.Name = "textBoxSenderEmail";
            this.textBoxSenderEmail.Size = new Size(291, 26);
            this.textBoxSenderEmail.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label10.ForeColor = Color.Black;
            this.label10.Location = new Point(70, 80);
            this.label10.Name = "label10";
            this.label10.Size = new Size(161, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "E-Mail Address 1:";
            // 
            // textBoxSenderEmailPassword
            // 
            this.textBoxSenderEmailPassword.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxSenderEmailPassword.Location = new Point(897, 148);
            this.textBoxSenderEmailPassword.MaxLength = 128;
            this.textBoxSenderEmailPassword.Name = "textBoxSenderEmailPassword";
            this.textBoxSenderEmailPassword.Size = new Size(291, 26);
            this.textBoxSenderEmailPassword.TabIndex = 18;
            this.textBoxSenderEmailPassword.UseSystemPasswordChar = true;
            // 
            // textBoxReceiveEmail3
            // 
            this.textBoxReceiveEmail3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxReceiveEmail3.Location = new Point(242, 151);
            this.textBoxReceiveEmail3.MaxLength = 50;
            this.textBoxReceiveEmail3.Name = "textBoxReceiveEmail3";
            this.textBoxReceiveEmail3.Size = new Size(276, 26);
            this.textBoxReceiveEmail3.TabIndex = 22;
            // 
            // textBoxSMTPPort
            // 
            this.textBoxSMTPPort.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxSMTPPort.Location = new Point(897, 219);
            this.textBoxSMTPPort.MaxLength = 5;
            this.textBoxSMTPPort.Name = "textBoxSMTPPort";
            this.textBoxSMTPPort.Size = new Size(291, 26);
            this.textBoxSMTPPort.TabIndex = 17;
            this.textBoxSMTPPort.Text = "25";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label11.ForeColor = Color.Black;
            this.label11.Location = new Point(70, 116);
            this.label11.Name = "label11";
            this.label11.Size = new Size(161, 16);
            this.label11.TabIndex = 3;
            this.label11.Text = "E-Mail Address 2:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label20.ForeColor = Color.Black;
            this.label20.Location = new Point(859, 49);
            this.label20.Name = "label20";
            this.label20.Size = new Size(62, 16);
            this.label20.TabIndex = 12;
            this.label20.Text = "Sender";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label12.ForeColor = Color.Black;
            this.label12.Location = new Point(70, 155);
            this.label12.Name = "label12";
            this.label12.Size = new Size(161, 16);
            this.label12.TabIndex = 4;
            this.label12.Text = "E-Mail Address 3:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label19.ForeColor = Color.Black;
            this.label19.Location = new Point(714, 81);
            this.label19.Name = "label19";
            this.label19.Size = new Size(179, 16);
            this.label19.TabIndex = 11;
            this.label19.Text = "Sender SMTP Server:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label13.ForeColor = Color.Black;
            this.label13.Location = new Point(70, 193);
            this.label13.Name = "label13";
            this.label13.Size = new Size(161, 16);
            this.label13.TabIndex = 5;
            this.label13.Text = "E-Mail Address 4:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label18.ForeColor = Color.Black;
            this.label18.Location = new Point(766, 118);
            this.label18.Name = "label18";
            this.label18.Size = new Size(125, 16);
            this.label18.TabIndex = 10;
            this.label18.Text = "Sender EMail:";
            // 
            // textBoxReceiveEmail1
            // 
            this.textBoxReceiveEmail1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxReceiveEmail1.Location = new Point(242, 77);
            this.textBoxReceiveEmail1.MaxLength = 50;
            this.textBoxReceiveEmail1.Name = "textBoxReceiveEmail1";
            this.textBoxReceiveEmail1.Size = new Size(276, 26);
            this.textBoxReceiveEmail1.TabIndex = 13;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label17.ForeColor = Color.Black;
            this.label17.Location = new Point(685, 151);
            this.label17.Name = "label17";
            this.label17.Size = new Size(206, 16);
            this.label17.TabIndex = 9;
            this.label17.Text = "Sender EMail Password:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label15.ForeColor = Color.Black;
            this.label15.Location = new Point(748, 265);
            this.label15.Name = "label15";
            this.label15.Size = new Size(143, 16);
            this.label15.TabIndex = 7;
            this.label15.Text = "Authentication:";
            this.label15.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label16.ForeColor = Color.Black;
            this.label16.Location = new Point(847, 188);
            this.label16.Name = "label16";
            this.label16.Size = new Size(44, 16);
            this.label16.TabIndex = 8;
            this.label16.Text = "TLS:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label14.ForeColor = Color.Black;
            this.label14.Location = new Point(793, 224);
            this.label14.Name = "label14";
            this.label14.Size = new Size(98, 16);
            this.label14.TabIndex = 6;
            this.label14.Text = "SMTP Port:";
            // 
            // tabPageHome
            // 
            this.tabPageHome.Controls.Add(this.groupBox2);
            this.tabPageHome.Controls.Add(this.groupBox1);
            this.tabPageHome.Controls.Add(this.pictureBoxIxbeNixBanner);
            this.tabPageHome.Controls.Add(this.pictureBoxMSMClientBanner);
            this.tabPageHome.Location = new Point(4, 23);
            this.tabPageHome.Name = "tabPageHome";
            this.tabPageHome.Padding = new Padding(3);
            this.tabPageHome.Size = new Size(1310, 643);
            this.tabPageHome.TabIndex = 0;
            this.tabPageHome.Text = "Home";
            this.tabPageHome.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.labelMainPageControlCenterID);
            this.groupBox2.Controls.Add(this.label51);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.labOnlineDev);
            this.groupBox2.Controls.Add(this.labelOfflineDev);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new Point(6, 95);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(1296, 72);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            // 
            // labelMainPageControlCenterID
            // 
            this.labelMainPageControlCenterID.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelMainPageControlCenterID.AutoSize = true;
            this.labelMainPageControlCenterID.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelMainPageControlCenterID.ForeColor = Color.Blue;
            this.labelMainPageControlCenterID.ImageAlign = ContentAlignment.MiddleLeft;
            this.labelMainPageControlCenterID.Location = new Point(247, 13);
            this.labelMainPageControlCenterID.Name = "labelMainPageControlCenterID";
            this.labelMainPageControlCenterID.Size = new Size(46, 22);
            this.labelMainPageControlCenterID.TabIndex = 42;
            this.labelMainPageControlCenterID.Text = "TORRINOR";
            // 
            // label51
            // 
            this.label51.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label51.AutoSize = true;
            this.label51.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label51.Location = new Point(57, 15);
            this.label51.Name = "label51";
            this.label51.Size = new Size(170, 16);
            this.label51.TabIndex = 41;
            this.label51.Text = "Control Center ID:";
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(55, 46);
            this.label3.Name = "label3";
            this.label3.Size = new Size(215, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "Ixvelia Connect Status:";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.textBox1.BackColor = Color.White;
            this.textBox1.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new Point(875, 21);
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(68, 27);
            this.textBox1.TabIndex = 33;
            this.textBox1.Visible = false;
            // 
            // labOnlineDev
            // 
            this.labOnlineDev.Anchor = AnchorStyles.Left;
            this.labOnlineDev.AutoSize = true;
            this.labOnlineDev.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labOnlineDev.Location = new Point(390, 46);
            this.labOnlineDev.Name = "labOnlineDev";
            this.labOnlineDev.Size = new Size(17, 18);
            this.labOnlineDev.TabIndex = 32;
            this.labOnlineDev.Text = "0";
            // 
            // labelOfflineDev
            // 
            this.labelOfflineDev.Anchor = AnchorStyles.Left;
            this.labelOfflineDev.AutoSize = true;
            this.labelOfflineDev.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelOfflineDev.Location = new Point(556, 46);
            this.labelOfflineDev.Name = "labelOfflineDev";
            this.labelOfflineDev.Size = new Size(17, 18);
            this.labelOfflineDev.TabIndex = 35;
            this.labelOfflineDev.Text = "0";
            // 
            // label5
            // 
            this.label5.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(279, 46);
            this.label5.Name = "label5";
            this.label5.Size = new Size(105, 18);
            this.label5.TabIndex = 34;
            this.label5.Text = "Online Device";
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(445, 46);
            this.label4.Name = "label4";
            this.label4.Size = new Size(105, 18);
            this.label4.TabIndex = 32;
            this.label4.Text = "Offline Device";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.groupBoxIISVer);
            this.groupBox1.Controls.Add(this.groupBoxMySQLStatus);
            this.groupBox1.Controls.Add(this.groupBoxCalriTro);
            this.groupBox1.Location = new Point(6, 169);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(1295, 468);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            // 
            // groupBoxIISVer
            // 
            this.groupBoxIISVer.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxIISVer.Controls.Add(this.labelWebSiteStatus);
            this.groupBoxIISVer.Controls.Add(this.label41);
            this.groupBoxIISVer.Controls.Add(this.labelPFXCertificateValue);
            this.groupBoxIISVer.Controls.Add(this.labelPFXCertificate);
            this.groupBoxIISVer.Controls.Add(this.labelIISSitePathValue);
            this.groupBoxIISVer.Controls.Add(this.labelIISSiteNameValue);
            this.groupBoxIISVer.Controls.Add(this.labelIISSitePort2);
            this.groupBoxIISVer.Controls.Add(this.labelIISSitePort1);
            this.groupBoxIISVer.Controls.Add(this.labelIISSitePort);
            this.groupBoxIISVer.Controls.Add(this.labelIISSItePath);
            this.groupBoxIISVer.Controls.Add(this.labelIISSiteName);
            this.groupBoxIISVer.Controls.Add(this.labelIISVerStatus);
            this.groupBoxIISVer.Controls.Add(this.labelIISVer);
            this.groupBoxIISVer.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxIISVer.Location = new Point(35, 332);
            this.groupBoxIISVer.Name = "groupBoxIISVer";
            this.groupBoxIISVer.Size = new Size(1225, 120);
            this.groupBoxIISVer.TabIndex = 7;
            this.groupBoxIISVer.TabStop = false;
            this.groupBoxIISVer.Text = "Web Site";
            // 
            // labelWebSiteStatus
            // 
            this.labelWebSiteStatus.AutoSize = true;
            this.labelWebSiteStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelWebSiteStatus.Location = new Point(147, 27);
            this.labelWebSiteStatus.Name = "labelWebSiteStatus";
            this.labelWebSiteStatus.Size = new Size(40, 16);
            this.labelWebSiteStatus.TabIndex = 13;
            this.labelWebSiteStatus.Text = "NULL";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label41.Location = new Point(50, 25);
            this.label41.Name = "label41";
            this.label41.Size = new Size(86, 19);
            this.label41.TabIndex = 14;
            this.label41.Text = "Status:";
            // 
            // labelPFXCertificateValue
            // 
            this.labelPFXCertificateValue.AutoSize = true;
            this.labelPFXCertificateValue.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelPFXCertificateValue.Location = new Point(697, 92);
            this.labelPFXCertificateValue.Name = "labelPFXCertificateValue";
            this.labelPFXCertificateValue.Size = new Size(224, 16);
            this.labelPFXCertificateValue.TabIndex = 12;
            this.labelPFXCertificateValue.Text = "TORRINOR Default PFX Certificate";
            // 
            // labelPFXCertificate
            // 
            this.labelPFXCertificate.AutoSize = true;
            this.labelPFXCertificate.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelPFXCertificate.Location = new Point(506, 89);
            this.labelPFXCertificate.Name = "labelPFXCertificate";
            this.labelPFXCertificate.Size = new Size(185, 19);
            this.labelPFXCertificate.TabIndex = 11;
            this.labelPFXCertificate.Text = "SSL Certificate:";
            // 
            // labelIISSitePathValue
            // 
            this.labelIISSitePathValue.AutoSize = true;
            this.labelIISSitePathValue.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSitePathValue.Location = new Point(576, 60);
            this.labelIISSitePathValue.Name = "labelIISSitePathValue";
            this.labelIISSitePathValue.Size = new Size(32, 16);
            this.labelIISSitePathValue.TabIndex = 10;
            this.labelIISSitePathValue.Text = "C:\\";
            // 
            // labelIISSiteNameValue
            // 
            this.labelIISSiteNameValue.AutoSize = true;
            this.labelIISSiteNameValue.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSiteNameValue.Location = new Point(119, 60);
            this.labelIISSiteNameValue.Name = "labelIISSiteNameValue";
            this.labelIISSiteNameValue.Size = new Size(32, 16);
            this.labelIISSiteNameValue.TabIndex = 9;
            this.labelIISSiteNameValue.Text = "TORRINOR";
            // 
            // labelIISSitePort2
            // 
            this.labelIISSitePort2.AutoSize = true;
            this.labelIISSitePort2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSitePort2.Location = new Point(232, 89);
            this.labelIISSitePort2.Name = "labelIISSitePort2";
            this.labelIISSitePort2.Size = new Size(80, 16);
            this.labelIISSitePort2.TabIndex = 8;
            this.labelIISSitePort2.Text = "https 443";
            // 
            // labelIISSitePort1
            // 
            this.labelIISSitePort1.AutoSize = true;
            this.labelIISSitePort1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSitePort1.Location = new Point(120, 89);
            this.labelIISSitePort1.Name = "labelIISSitePort1";
            this.labelIISSitePort1.Size = new Size(64, 16);
            this.labelIISSitePort1.TabIndex = 7;
            this.labelIISSitePort1.Text = "http 80";
            // 
            // labelIISSitePort
            // 
            this.labelIISSitePort.AutoSize = true;
            this.labelIISSitePort.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSitePort.Location = new Point(50, 88);
            this.labelIISSitePort.Name = "labelIISSitePort";
            this.labelIISSitePort.Size = new Size(64, 19);
            this.labelIISSitePort.TabIndex = 6;
            this.labelIISSitePort.Text = "Port:";
            // 
            // labelIISSItePath
            // 
            this.labelIISSItePath.AutoSize = true;
            this.labelIISSItePath.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSItePath.Location = new Point(506, 58);
            this.labelIISSItePath.Name = "labelIISSItePath";
            this.labelIISSItePath.Size = new Size(64, 19);
            this.labelIISSItePath.TabIndex = 5;
            this.labelIISSItePath.Text = "Path:";
            // 
            // labelIISSiteName
            // 
            this.labelIISSiteName.AutoSize = true;
            this.labelIISSiteName.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISSiteName.Location = new Point(49, 57);
            this.labelIISSiteName.Name = "labelIISSiteName";
            this.labelIISSiteName.Size = new Size(64, 19);
            this.labelIISSiteName.TabIndex = 4;
            this.labelIISSiteName.Text = "Name:";
            // 
            // labelIISVerStatus
            // 
            this.labelIISVerStatus.AutoSize = true;
            this.labelIISVerStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISVerStatus.Location = new Point(612, 25);
            this.labelIISVerStatus.Name = "labelIISVerStatus";
            this.labelIISVerStatus.Size = new Size(88, 16);
            this.labelIISVerStatus.TabIndex = 3;
            this.labelIISVerStatus.Text = "No install";
            // 
            // labelIISVer
            // 
            this.labelIISVer.AutoSize = true;
            this.labelIISVer.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelIISVer.Location = new Point(504, 23);
            this.labelIISVer.Name = "labelIISVer";
            this.labelIISVer.Size = new Size(97, 19);
            this.labelIISVer.TabIndex = 3;
            this.labelIISVer.Text = "IIS Ver:";
            // 
            // groupBoxMySQLStatus
            // 
            this.groupBoxMySQLStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxMySQLStatus.Controls.Add(this.labelSQLConnectStatus);
            this.groupBoxMySQLStatus.Controls.Add(this.label40);
            this.groupBoxMySQLStatus.Controls.Add(this.labelSQLServerVersion);
            this.groupBoxMySQLStatus.Controls.Add(this.label39);
            this.groupBoxMySQLStatus.Controls.Add(this.labelSQLServer);
            this.groupBoxMySQLStatus.Controls.Add(this.label37);
            this.groupBoxMySQLStatus.Controls.Add(this.labelSQLStatus);
            this.groupBoxMySQLStatus.Controls.Add(this.labelMYSQLStatus);
            this.groupBoxMySQLStatus.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxMySQLStatus.Location = new Point(35, 211);
            this.groupBoxMySQLStatus.Name = "groupBoxMySQLStatus";
            this.groupBoxMySQLStatus.Size = new Size(1225, 115);
            this.groupBoxMySQLStatus.TabIndex = 6;
            this.groupBoxMySQLStatus.TabStop = false;
            this.groupBoxMySQLStatus.Text = "SQL";
            // 
            // labelSQLConnectStatus
            // 
            this.labelSQLConnectStatus.AutoSize = true;
            this.labelSQLConnectStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelSQLConnectStatus.Location = new Point(147, 25);
            this.labelSQLConnectStatus.Name = "labelSQLConnectStatus";
            this.labelSQLConnectStatus.Size = new Size(88, 16);
            this.labelSQLConnectStatus.TabIndex = 7;
            this.labelSQLConnectStatus.Text = "Disconnect";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label40.Location = new Point(50, 22);
            this.label40.Name = "label40";
            this.label40.Size = new Size(86, 19);
            this.label40.TabIndex = 8;
            this.label40.Text = "Status:";
            // 
            // labelSQLServerVersion
            // 
            this.labelSQLServerVersion.AutoSize = true;
            this.labelSQLServerVersion.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelSQLServerVersion.Location = new Point(562, 86);
            this.labelSQLServerVersion.Name = "labelSQLServerVersion";
            this.labelSQLServerVersion.Size = new Size(40, 16);
            this.labelSQLServerVersion.TabIndex = 5;
            this.labelSQLServerVersion.Text = "null";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label39.Location = new Point(503, 84);
            this.label39.Name = "label39";
            this.label39.Size = new Size(53, 19);
            this.label39.TabIndex = 6;
            this.label39.Text = "Ver:";
            // 
            // labelSQLServer
            // 
            this.labelSQLServer.AutoSize = true;
            this.labelSQLServer.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelSQLServer.Location = new Point(147, 86);
            this.labelSQLServer.Name = "labelSQLServer";
            this.labelSQLServer.Size = new Size(88, 16);
            this.labelSQLServer.TabIndex = 3;
            this.labelSQLServer.Text = "local host";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label37.Location = new Point(50, 84);
            this.label37.Name = "label37";
            this.label37.Size = new Size(86, 19);
            this.label37.TabIndex = 4;
            this.label37.Text = "Server:";
            // 
            // labelSQLStatus
            // 
            this.labelSQLStatus.AutoSize = true;
            this.labelSQLStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelSQLStatus.Location = new Point(146, 55);
            this.labelSQLStatus.Name = "labelSQLStatus";
            this.labelSQLStatus.Size = new Size(88, 16);
            this.labelSQLStatus.TabIndex = 2;
            this.labelSQLStatus.Text = "No install";
            // 
            // labelMYSQLStatus
            // 
            this.labelMYSQLStatus.AutoSize = true;
            this.labelMYSQLStatus.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelMYSQLStatus.Location = new Point(50, 53);
            this.labelMYSQLStatus.Name = "labelMYSQLStatus";
            this.labelMYSQLStatus.Size = new Size(75, 19);
            this.labelMYSQLStatus.TabIndex = 2;
            this.labelMYSQLStatus.Text = "Local:";
            // 
            // groupBoxCalriTro
            // 
            this.groupBoxCalriTro.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxCalriTro.Controls.Add(this.labelHighCipherSuite);
            this.groupBoxCalriTro.Controls.Add(this.label36);
            this.groupBoxCalriTro.Controls.Add(this.labelPFXVerficationCertificateValue);
            this.groupBoxCalriTro.Controls.Add(this.label35);
            this.groupBoxCalriTro.Controls.Add(this.labelCertificateVerificationStatus);
            this.groupBoxCalriTro.Controls.Add(this.labelTLSver);
            this.groupBoxCalriTro.Controls.Add(this.label1);
            this.groupBoxCalriTro.Controls.Add(this.label34);
            this.groupBoxCalriTro.Controls.Add(this.comboBoxIPType);
            this.groupBoxCalriTro.Controls.Add(this.btnStart);
            this.groupBoxCalriTro.Controls.Add(this.label6);
            this.groupBoxCalriTro.Controls.Add(this.labelCalriTroStatus);
            this.groupBoxCalriTro.Controls.Add(this.porttext);
            this.groupBoxCalriTro.Controls.Add(this.label2);
            this.groupBoxCalriTro.Controls.Add(this.labelServiceStatus);
            this.groupBoxCalriTro.Controls.Add(this.comboBoxMSMIPAddr);
            this.groupBoxCalriTro.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxCalriTro.Location = new Point(35, 11);
            this.groupBoxCalriTro.Name = "groupBoxCalriTro";
            this.groupBoxCalriTro.Size = new Size(1225, 199);
            this.groupBoxCalriTro.TabIndex = 5;
            this.groupBoxCalriTro.TabStop = false;
            this.groupBoxCalriTro.Text = "MSM Service";
            this.groupBoxCalriTro.Enter += new EventHandler(this.groupBoxCalriTro_Enter);
            // 
            // labelHighCipherSuite
            // 
            this.labelHighCipherSuite.AutoSize = true;
            this.labelHighCipherSuite.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelHighCipherSuite.Location = new Point(836, 127);
            this.labelHighCipherSuite.Name = "labelHighCipherSuite";
            this.labelHighCipherSuite.Size = new Size(72, 16);
            this.labelHighCipherSuite.TabIndex = 37;
            this.labelHighCipherSuite.Text = "Disabled";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label36.Location = new Point(506, 125);
            this.label36.Name = "label36";
            this.label36.Size = new Size(317, 19);
            this.label36.TabIndex = 36;
            this.label36.Text = "High Level CipherSuite Only:";
            // 
            // labelPFXVerficationCertificateValue
            // 
            this.labelPFXVerficationCertificateValue.AutoSize = true;
            this.labelPFXVerficationCertificateValue.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelPFXVerficationCertificateValue.Location = new Point(653, 164);
            this.labelPFXVerficationCertificateValue.Name = "labelPFXVerficationCertificateValue";
            this.labelPFXVerficationCertificateValue.Size = new Size(216, 16);
            this.labelPFXVerficationCertificateValue.TabIndex = 35;
            this.labelPFXVerficationCertificateValue.Text = "TORRINOR Server PFX Certificate";
            this.labelPFXVerficationCertificateValue.Click += new EventHandler(this.labelPFXVerficationCertificateValue_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label35.Location = new Point(506, 162);
            this.label35.Name = "label35";
            this.label35.Size = new Size(141, 19);
            this.label35.TabIndex = 34;
            this.label35.Text = "Certificate:";
            // 
            // labelCertificateVerificationStatus
            // 
            this.labelCertificateVerificationStatus.AutoSize = true;
            this.labelCertificateVerificationStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelCertificateVerificationStatus.Location = new Point(338, 163);
            this.labelCertificateVerificationStatus.Name = "labelCertificateVerificationStatus";
            this.labelCertificateVerificationStatus.Size = new Size(72, 16);
            this.labelCertificateVerificationStatus.TabIndex = 33;
            this.labelCertificateVerificationStatus.Text = "Disabled";
            // 
            // labelTLSver
            // 
            this.labelTLSver.AutoSize = true;
            this.labelTLSver.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelTLSver.Location = new Point(155, 124);
            this.labelTLSver.Name = "labelTLSver";
            this.labelTLSver.Size = new Size(56, 16);
            this.labelTLSver.TabIndex = 32;
            this.labelTLSver.Text = "TLS1.2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(48, 161);
            this.label1.Name = "label1";
            this.label1.Size = new Size(284, 19);
            this.label1.TabIndex = 31;
            this.label1.Text = "Certificate Verification:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label34.Location = new Point(49, 81);
            this.label34.Name = "label34";
            this.label34.Size = new Size(251, 19);
            this.label34.TabIndex = 29;
            this.label34.Text = "Listening All IP Type:";
            // 
            // comboBoxIPType
            // 
            this.comboBoxIPType.BackColor = Color.WhiteSmoke;
            this.comboBoxIPType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxIPType.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxIPType.FormattingEnabled = true;
            this.comboBoxIPType.Items.AddRange(new object[] {
            "IPv4",
            "IPv6"});
            this.comboBoxIPType.Location = new Point(306, 78);
            this.comboBoxIPType.Name = "comboBoxIPType";
            this.comboBoxIPType.Size = new Size(121, 27);
            this.comboBoxIPType.TabIndex = 27;
            this.comboBoxIPType.SelectedIndexChanged += new EventHandler(this.comboBoxIPType_SelectedIndexChanged);
            // 
            // btnStart
            // 
            this.btnStart.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.Location = new Point(467, 28);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(111, 38);
            this.btnStart.TabIndex = 26;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new Point(50, 122);
            this.label6.Name = "label6";
            this.label6.Size = new Size(97, 19);
            this.label6.TabIndex = 11;
            this.label6.Text = "SSL\\TLS:";
            // 
            // labelCalriTroStatus
            // 
            this.labelCalriTroStatus.AutoSize = true;
            this.labelCalriTroStatus.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelCalriTroStatus.Location = new Point(50, 40);
            this.labelCalriTroStatus.Name = "labelCalriTroStatus";
            this.labelCalriTroStatus.Size = new Size(86, 19);
            this.labelCalriTroStatus.TabIndex = 1;
            this.labelCalriTroStatus.Text = "Status:";
            // 
            // porttext
            // 
            this.porttext.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.porttext.Location = new Point(1033, 75);
            this.porttext.MaxLength = 5;
            this.porttext.Name = "porttext";
            this.porttext.Size = new Size(92, 29);
            this.porttext.TabIndex = 7;
            this.porttext.Text = "9888";
            this.porttext.TextChanged += new EventHandler(this.porttext_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(977, 78);
            this.label2.Name = "label2";
            this.label2.Size = new Size(50, 22);
            this.label2.TabIndex = 11;
            this.label2.Text = "Port:";
            // 
            // labelServiceStatus
            // 
            this.labelServiceStatus.AutoSize = true;
            this.labelServiceStatus.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelServiceStatus.Location = new Point(149, 40);
            this.labelServiceStatus.Name = "labelServiceStatus";
            this.labelServiceStatus.Size = new Size(88, 16);
            this.labelServiceStatus.TabIndex = 0;
            this.labelServiceStatus.Text = "No install";
            this.labelServiceStatus.Click += new EventHandler(this.labelServiceStatus_Click);
            // 
            // comboBoxMSMIPAddr
            // 
            this.comboBoxMSMIPAddr.BackColor = Color.White;
            this.comboBoxMSMIPAddr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMSMIPAddr.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxMSMIPAddr.FormattingEnabled = true;
            this.comboBoxMSMIPAddr.Location = new Point(467, 75);
            this.comboBoxMSMIPAddr.Name = "comboBoxMSMIPAddr";
            this.comboBoxMSMIPAddr.Size = new Size(500, 30);
            this.comboBoxMSMIPAddr.TabIndex = 24;
            this.comboBoxMSMIPAddr.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // pictureBoxIxbeNixBanner
            // 
            this.pictureBoxIxbeNixBanner.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBoxIxbeNixBanner.ErrorImage = null;
            this.pictureBoxIxbeNixBanner.Image = ((Image)(resources.GetObject("pictureBoxIxbeNixBanner.Image")));
            this.pictureBoxIxbeNixBanner.InitialImage = null;
            this.pictureBoxIxbeNixBanner.Location = new Point(6, 7);
            this.pictureBoxIxbeNixBanner.Name = "pictureBoxIxbeNixBanner";
            this.pictureBoxIxbeNixBanner.Size = new Size(1296, 82);
            this.pictureBoxIxbeNixBanner.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxIxbeNixBanner.TabIndex = 25;
            this.pictureBoxIxbeNixBanner.TabStop = false;
            // 
            // pictureBoxMSMClientBanner
            // 
            this.pictureBoxMSMClientBanner.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBoxMSMClientBanner.ErrorImage = null;
            this.pictureBoxMSMClientBanner.Image = ((Image)(resources.GetObject("pictureBoxMSMClientBanner.Image")));
            this.pictureBoxMSMClientBanner.InitialImage = null;
            this.pictureBoxMSMClientBanner.Location = new Point(6, 6);
            this.pictureBoxMSMClientBanner.Name = "pictureBoxMSMClientBanner";
            this.pictureBoxMSMClientBanner.Size = new Size(1295, 83);
            this.pictureBoxMSMClientBanner.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxMSMClientBanner.TabIndex = 26;
            this.pictureBoxMSMClientBanner.TabStop = false;
            this.pictureBoxMSMClientBanner.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageHome);
            this.tabControl1.Controls.Add(this.tabPageConfigure);
            this.tabControl1.Controls.Add(this.tabPageLog);
            this.tabControl1.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new Point(0, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1318, 670);
            this.tabControl1.TabIndex = 22;
            this.tabControl1.Click += new EventHandler(this.tabControl1_MouseClick);
            // 
            // tabPageLog
            // 
            this.tabPageLog.Controls.Add(this.panel5);
            this.tabPageLog.Location = new Point(4, 23);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.Padding = new Padding(3);
            this.tabPageLog.Size = new Size(1310, 643);
            this.tabPageLog.TabIndex = 4;
            this.tabPageLog.Text = "Log";
            this.tabPageLog.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel5.Controls.Add(this.textBox3);
            this.panel5.Location = new Point(0, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(1310, 637);
            this.panel5.TabIndex = 0;
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBox3.Location = new Point(0, 0);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ScrollBars = ScrollBars.Vertical;
            this.textBox3.Size = new Size(1304, 634);
            this.textBox3.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new Font("Arial", 10F);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.aboutToolStripMenuItem1});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1318, 24);
            this.menuStrip1.TabIndex = 23;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(43, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(98, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.activateLicenseToolStripMenuItem,
            this.offlineActivationToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(73, 20);
            this.helpToolStripMenuItem.Text = "Register";
            this.helpToolStripMenuItem.Click += new EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // activateLicenseToolStripMenuItem
            // 
            this.activateLicenseToolStripMenuItem.Name = "activateLicenseToolStripMenuItem";
            this.activateLicenseToolStripMenuItem.Size = new Size(181, 22);
            this.activateLicenseToolStripMenuItem.Text = "Activate License";
            this.activateLicenseToolStripMenuItem.Click += new EventHandler(this.activateLicenseToolStripMenuItem_Click);
            // 
            // offlineActivationToolStripMenuItem
            // 
            this.offlineActivationToolStripMenuItem.Name = "offlineActivationToolStripMenuItem";
            this.offlineActivationToolStripMenuItem.Size = new Size(181, 22);
            this.offlineActivationToolStripMenuItem.Text = "Offline Activation";
            this.offlineActivationToolStripMenuItem.Click += new EventHandler(this.offlineActivationToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.delToolStripDelSqlDataItem,
            this.webIISConfigureToolStripMenuItem,
            this.mySQLInstallToolStripMenuItem,
            this.mySQLConfigureToolStripMenuItem,
            this.calriTroConfigureToolStripMenuItem,
            this.multiClientConfigureToolStripMenuItem,
            this.cipherSuiteConfigueToolStripMenuItem,
            this.lDAPConfigureToolStripMenuItem,
            this.certificateConfigureToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(53, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // delToolStripDelSqlDataItem
            // 
            this.delToolStripDelSqlDataItem.Name = "delToolStripDelSqlDataItem";
            this.delToolStripDelSqlDataItem.Size = new Size(220, 22);
            this.delToolStripDelSqlDataItem.Text = "Delete SQL Data";
            this.delToolStripDelSqlDataItem.Visible = false;
            this.delToolStripDelSqlDataItem.Click += new EventHandler(this.delToolStripMenuItem_Click);
            // 
            // webIISConfigureToolStripMenuItem
            // 
            this.webIISConfigureToolStripMenuItem.Name = "webIISConfigureToolStripMenuItem";
            this.webIISConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.webIISConfigureToolStripMenuItem.Text = "Web IIS Configure";
            this.webIISConfigureToolStripMenuItem.Click += new EventHandler(this.webIISConfigureToolStripMenuItem_Click);
            // 
            // mySQLInstallToolStripMenuItem
            // 
            this.mySQLInstallToolStripMenuItem.Name = "mySQLInstallToolStripMenuItem";
            this.mySQLInstallToolStripMenuItem.Size = new Size(220, 22);
            this.mySQLInstallToolStripMenuItem.Text = "Install MySQL";
            this.mySQLInstallToolStripMenuItem.Visible = false;
            this.mySQLInstallToolStripMenuItem.Click += new EventHandler(this.mySQLInstallToolStripMenuItem_Click);
            // 
            // mySQLConfigureToolStripMenuItem
            // 
            this.mySQLConfigureToolStripMenuItem.Name = "mySQLConfigureToolStripMenuItem";
            this.mySQLConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.mySQLConfigureToolStripMenuItem.Text = "SQL Configure";
            this.mySQLConfigureToolStripMenuItem.Click += new EventHandler(this.mySQLConfigureToolStripMenuItem_Click);
            // 
            // calriTroConfigureToolStripMenuItem
            // 
            this.calriTroConfigureToolStripMenuItem.Name = "calriTroConfigureToolStripMenuItem";
            this.calriTroConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.calriTroConfigureToolStripMenuItem.Text = "CalriTro Configure";
            this.calriTroConfigureToolStripMenuItem.Click += new EventHandler(this.calriTroConfigureToolStripMenuItem_Click);
            // 
            // multiClientConfigureToolStripMenuItem
            // 
            this.multiClientConfigureToolStripMenuItem.Name = "multiClientConfigureToolStripMenuItem";
            this.multiClientConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.multiClientConfigureToolStripMenuItem.Text = "Multi Client Configure";
            this.multiClientConfigureToolStripMenuItem.Click += new EventHandler(this.multiClientConfigureToolStripMenuItem_Click);
            // 
            // cipherSuiteConfigueToolStripMenuItem
            // 
            this.cipherSuiteConfigueToolStripMenuItem.Name = "cipherSuiteConfigueToolStripMenuItem";
            this.cipherSuiteConfigueToolStripMenuItem.Size = new Size(220, 22);
            this.cipherSuiteConfigueToolStripMenuItem.Text = "CipherSuite Configure";
            this.cipherSuiteConfigueToolStripMenuItem.Click += new EventHandler(this.cipherSuiteConfigueToolStripMenuItem_Click);
            // 
            // lDAPConfigureToolStripMenuItem
            // 
            this.lDAPConfigureToolStripMenuItem.Name = "lDAPConfigureToolStripMenuItem";
            this.lDAPConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.lDAPConfigureToolStripMenuItem.Text = "LDAP Configure";
            this.lDAPConfigureToolStripMenuItem.Visible = false;
            this.lDAPConfigureToolStripMenuItem.Click += new EventHandler(this.lDAPConfigureToolStripMenuItem_Click);
            // 
            // certificateConfigureToolStripMenuItem
            // 
            this.certificateConfigureToolStripMenuItem.Name = "certificateConfigureToolStripMenuItem";
            this.certificateConfigureToolStripMenuItem.Size = new Size(220, 22);
            this.certificateConfigureToolStripMenuItem.Text = "Certificate Configure";
            this.certificateConfigureToolStripMenuItem.Click += new EventHandler(this.certificateConfigureToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.checkForUpdateToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new Size(48, 20);
            this.aboutToolStripMenuItem1.Text = "Help";
            // 
            // checkForUpdateToolStripMenuItem
            // 
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Size = new Size(193, 22);
            this.checkForUpdateToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdateToolStripMenuItem.Click += new EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(193, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 24);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(1318, 673);
            this.panel4.TabIndex = 24;
            // 
            // button24
            // 
            this.button24.BackColor = Color.White;
            this.button24.Enabled = false;
            this.button24.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.button24.Location = new Point(3, 92);
            this.button24.Name = "button24";
            this.button24.Size = new Size(282, 50);
            this.button24.TabIndex = 9;
            this.button24.Text = "IP Addr:";
            this.button24.TextAlign = ContentAlignment.MiddleLeft;
            this.button24.UseVisualStyleBackColor = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox13.Location = new Point(3, 316);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new Size(282, 166);
            this.pictureBox13.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox13.TabIndex = 8;
            this.pictureBox13.TabStop = false;
            // 
            // button25
            // 
            this.button25.BackColor = Color.White;
            this.button25.Enabled = false;
            this.button25.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.button25.Location = new Point(3, 260);
            this.button25.Name = "button25";
            this.button25.Size = new Size(282, 50);
            this.button25.TabIndex = 7;
            this.button25.Text = "Total Recorded Events - 0";
            this.button25.TextAlign = ContentAlignment.MiddleLeft;
            this.button25.UseVisualStyleBackColor = false;
            // 
            // button26
            // 
            this.button26.BackColor = Color.White;
            this.button26.Enabled = false;
            this.button26.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.button26.Location = new Point(3, 204);
            this.button26.Name = "button26";
            this.button26.Size = new Size(282, 50);
            this.button26.TabIndex = 6;
            this.button26.Text = "Client ID:";
            this.button26.TextAlign = ContentAlignment.MiddleLeft;
            this.button26.UseVisualStyleBackColor = false;
            // 
            // button27
            // 
            this.button27.BackColor = Color.White;
            this.button27.Enabled = false;
            this.button27.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.button27.Location = new Point(3, 148);
            this.button27.Name = "button27";
            this.button27.Size = new Size(282, 50);
            this.button27.TabIndex = 5;
            this.button27.Text = "Site ID:";
            this.button27.TextAlign = ContentAlignment.MiddleLeft;
            this.button27.UseVisualStyleBackColor = false;
            // 
            // pictureBox14
            // 
            this.pictureBox14.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox14.Location = new Point(3, 3);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new Size(282, 80);
            this.pictureBox14.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox14.TabIndex = 4;
            this.pictureBox14.TabStop = false;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel10.Location = new Point(0, 0);
            this.tableLayoutPanel10.Margin = new Padding(5);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 2;
            this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel10.Size = new Size(200, 100);
            this.tableLayoutPanel10.TabIndex = 0;
            // 
            // label24
            // 
            this.label24.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label24.AutoSize = true;
            this.label24.BackColor = SystemColors.Control;
            this.label24.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label24.Location = new Point(5, 0);
            this.label24.Margin = new Padding(5, 0, 5, 0);
            this.label24.Name = "label24";
            this.label24.Size = new Size(114, 1);
            this.label24.TabIndex = 1;
            this.label24.Text = "Output";
            this.label24.TextAlign = ContentAlignment.TopCenter;
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel12.BackColor = SystemColors.Control;
            this.tableLayoutPanel12.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel12.ColumnCount = 1;
            this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.label27, 0, 0);
            this.tableLayoutPanel12.Location = new Point(0, 0);
            this.tableLayoutPanel12.Margin = new Padding(5);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 2;
            this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel12.Size = new Size(200, 100);
            this.tableLayoutPanel12.TabIndex = 0;
            // 
            // label27
            // 
            this.label27.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label27.AutoSize = true;
            this.label27.BackColor = SystemColors.Control;
            this.label27.FlatStyle = FlatStyle.Popup;
            this.label27.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label27.Location = new Point(1, 5);
            this.label27.Margin = new Padding(0);
            this.label27.Name = "label27";
            this.label27.Size = new Size(198, 12);
            this.label27.TabIndex = 1;
            this.label27.Text = "Output";
            this.label27.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel25
            // 
            this.panel25.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel25.BackColor = SystemColors.ButtonHighlight;
            this.panel25.Controls.Add(this.pictureBox19);
            this.panel25.Location = new Point(1, 3);
            this.panel25.Margin = new Padding(0);
            this.panel25.Name = "panel25";
            this.panel25.Size = new Size(150, 6);
            this.panel25.TabIndex = 2;
            // 
            // pictureBox19
            // 
            this.pictureBox19.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox19.Location = new Point(3, 4);
            this.pictureBox19.Name = "pictureBox19";
            this.pictureBox19.Size = new Size(144, 0);
            this.pictureBox19.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox19.TabIndex = 0;
            this.pictureBox19.TabStop = false;
            // 
            // tableLayoutPanel19
            // 
            this.tableLayoutPanel19.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel19.ColumnCount = 8;
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel19.Controls.Add(this.radioButton32, 7, 2);
            this.tableLayoutPanel19.Controls.Add(this.radioButton33, 6, 2);
            this.tableLayoutPanel19.Location = new Point(0, 0);
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            this.tableLayoutPanel19.RowCount = 3;
            this.tableLayoutPanel19.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel19.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel19.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel19.Size = new Size(200, 100);
            this.tableLayoutPanel19.TabIndex = 0;
            // 
            // radioButton32
            // 
            this.radioButton32.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.radioButton32.AutoSize = true;
            this.radioButton32.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioButton32.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.radioButton32.Location = new Point(175, 63);
            this.radioButton32.Margin = new Padding(0);
            this.radioButton32.Name = "radioButton32";
            this.radioButton32.Size = new Size(25, 13);
            this.radioButton32.TabIndex = 69;
            this.radioButton32.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton32.UseVisualStyleBackColor = true;
            // 
            // radioButton33
            // 
            this.radioButton33.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.radioButton33.AutoSize = true;
            this.radioButton33.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioButton33.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.radioButton33.Location = new Point(150, 63);
            this.radioButton33.Margin = new Padding(0);
            this.radioButton33.Name = "radioButton33";
            this.radioButton33.Size = new Size(25, 13);
            this.radioButton33.TabIndex = 68;
            this.radioButton33.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton33.UseVisualStyleBackColor = true;
            // 
            // radioButton34
            // 
            this.radioButton34.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.radioButton34.AutoSize = true;
            this.radioButton34.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioButton34.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.radioButton34.Location = new Point(15, 12);
            this.radioButton34.Margin = new Padding(0);
            this.radioButton34.Name = "radioButton34";
            this.radioButton34.Size = new Size(3, 4);
            this.radioButton34.TabIndex = 67;
            this.radioButton34.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton34.UseVisualStyleBackColor = true;
            // 
            // pictureBox54
            // 
            this.pictureBox54.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox54.Location = new Point(249, 103);
            this.pictureBox54.Name = "pictureBox54";
            this.pictureBox54.Size = new Size(35, 23);
            this.pictureBox54.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox54.TabIndex = 124;
            this.pictureBox54.TabStop = false;
            // 
            // radioButton6
            // 
            this.radioButton6.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.radioButton6.AutoSize = true;
            this.radioButton6.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioButton6.Checked = true;
            this.radioButton6.Font = new Font("Arial", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.radioButton6.Location = new Point(0, 43);
            this.radioButton6.Margin = new Padding(0);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new Size(41, 14);
            this.radioButton6.TabIndex = 47;
            this.radioButton6.TabStop = true;
            this.radioButton6.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel59
            // 
            this.tableLayoutPanel59.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel59.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel59.ColumnCount = 2;
            this.tableLayoutPanel59.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel59.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel59.Location = new Point(0, 0);
            this.tableLayoutPanel59.Margin = new Padding(0);
            this.tableLayoutPanel59.Name = "tableLayoutPanel59";
            this.tableLayoutPanel59.RowCount = 1;
            this.tableLayoutPanel59.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel59.Size = new Size(200, 100);
            this.tableLayoutPanel59.TabIndex = 0;
            // 
            // tableLayoutPanel57
            // 
            this.tableLayoutPanel57.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel57.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel57.ColumnCount = 1;
            this.tableLayoutPanel57.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel57.Controls.Add(this.tableLayoutPanel61, 0, 2);
            this.tableLayoutPanel57.Controls.Add(this.label32, 0, 0);
            this.tableLayoutPanel57.Location = new Point(0, 0);
            this.tableLayoutPanel57.Name = "tableLayoutPanel57";
            this.tableLayoutPanel57.RowCount = 3;
            this.tableLayoutPanel57.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel57.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel57.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel57.Size = new Size(200, 100);
            this.tableLayoutPanel57.TabIndex = 0;
            // 
            // tableLayoutPanel61
            // 
            this.tableLayoutPanel61.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel61.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel61.ColumnCount = 2;
            this.tableLayoutPanel61.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel61.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel61.Controls.Add(this.label30, 0, 0);
            this.tableLayoutPanel61.Controls.Add(this.label31, 1, 0);
            this.tableLayoutPanel61.Location = new Point(1, 43);
            this.tableLayoutPanel61.Margin = new Padding(0);
            this.tableLayoutPanel61.Name = "tableLayoutPanel61";
            this.tableLayoutPanel61.RowCount = 1;
            this.tableLayoutPanel61.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel61.Size = new Size(198, 56);
            this.tableLayoutPanel61.TabIndex = 3;
            // 
            // label30
            // 
            this.label30.Anchor = AnchorStyles.None;
            this.label30.AutoSize = true;
            this.label30.Location = new Point(40, 21);
            this.label30.Name = "label30";
            this.label30.Size = new Size(19, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "21";
            // 
            // label31
            // 
            this.label31.Anchor = AnchorStyles.None;
            this.label31.AutoSize = true;
            this.label31.Location = new Point(138, 21);
            this.label31.Name = "label31";
            this.label31.Size = new Size(19, 13);
            this.label31.TabIndex = 1;
            this.label31.Text = "21";
            // 
            // label32
            // 
            this.label32.Anchor = AnchorStyles.None;
            this.label32.AutoSize = true;
            this.label32.Location = new Point(68, 4);
            this.label32.Name = "label32";
            this.label32.Size = new Size(64, 13);
            this.label32.TabIndex = 1;
            this.label32.Text = "DV1 OutPut";
            // 
            // label44
            // 
            this.label44.Anchor = AnchorStyles.None;
            this.label44.AutoSize = true;
            this.label44.Location = new Point(15, 5);
            this.label44.Name = "label44";
            this.label44.Size = new Size(40, 4);
            this.label44.TabIndex = 2;
            this.label44.Text = "35.5";
            // 
            // tableLayoutPanel60
            // 
            this.tableLayoutPanel60.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel60.ColumnCount = 1;
            this.tableLayoutPanel60.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel60.Location = new Point(0, 0);
            this.tableLayoutPanel60.Margin = new Padding(0);
            this.tableLayoutPanel60.Name = "tableLayoutPanel60";
            this.tableLayoutPanel60.RowCount = 3;
            this.tableLayoutPanel60.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel60.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel60.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel60.Size = new Size(200, 100);
            this.tableLayoutPanel60.TabIndex = 0;
            // 
            // tableLayoutPanel62
            // 
            this.tableLayoutPanel62.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel62.ColumnCount = 2;
            this.tableLayoutPanel62.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel62.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel62.Location = new Point(1, 17);
            this.tableLayoutPanel62.Margin = new Padding(0);
            this.tableLayoutPanel62.Name = "tableLayoutPanel62";
            this.tableLayoutPanel62.RowCount = 1;
            this.tableLayoutPanel62.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel62.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel62.Size = new Size(121, 9);
            this.tableLayoutPanel62.TabIndex = 0;
            // 
            // tableLayoutPanel143
            // 
            this.tableLayoutPanel143.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel143.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel143.ColumnCount = 1;
            this.tableLayoutPanel143.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel143.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel143.Location = new Point(0, 0);
            this.tableLayoutPanel143.Name = "tableLayoutPanel143";
            this.tableLayoutPanel143.RowCount = 1;
            this.tableLayoutPanel143.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel143.Size = new Size(200, 100);
            this.tableLayoutPanel143.TabIndex = 0;
            // 
            // tableLayoutPanel144
            // 
            this.tableLayoutPanel144.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel144.ColumnCount = 1;
            this.tableLayoutPanel144.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel144.Controls.Add(this.tableLayoutPanel145, 0, 1);
            this.tableLayoutPanel144.Controls.Add(this.pictureBox175, 0, 0);
            this.tableLayoutPanel144.Location = new Point(1, 1);
            this.tableLayoutPanel144.Margin = new Padding(0);
            this.tableLayoutPanel144.Name = "tableLayoutPanel144";
            this.tableLayoutPanel144.RowCount = 2;
            this.tableLayoutPanel144.RowStyles.Add(new RowStyle(SizeType.Percent, 56F));
            this.tableLayoutPanel144.RowStyles.Add(new RowStyle(SizeType.Percent, 44F));
            this.tableLayoutPanel144.Size = new Size(92, 12);
            this.tableLayoutPanel144.TabIndex = 7;
            // 
            // tableLayoutPanel145
            // 
            this.tableLayoutPanel145.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel145.ColumnCount = 2;
            this.tableLayoutPanel145.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel145.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel145.Controls.Add(this.pictureBox173, 1, 0);
            this.tableLayoutPanel145.Controls.Add(this.pictureBox174, 0, 0);
            this.tableLayoutPanel145.Location = new Point(0, 6);
            this.tableLayoutPanel145.Margin = new Padding(0);
            this.tableLayoutPanel145.Name = "tableLayoutPanel145";
            this.tableLayoutPanel145.RowCount = 1;
            this.tableLayoutPanel145.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel145.Size = new Size(92, 6);
            this.tableLayoutPanel145.TabIndex = 0;
            // 
            // pictureBox173
            // 
            this.pictureBox173.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox173.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox173.ErrorImage = null;
            this.pictureBox173.InitialImage = null;
            this.pictureBox173.Location = new Point(46, 0);
            this.pictureBox173.Margin = new Padding(0);
            this.pictureBox173.Name = "pictureBox173";
            this.pictureBox173.Size = new Size(46, 6);
            this.pictureBox173.TabIndex = 1;
            this.pictureBox173.TabStop = false;
            // 
            // pictureBox174
            // 
            this.pictureBox174.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox174.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox174.ErrorImage = null;
            this.pictureBox174.InitialImage = null;
            this.pictureBox174.Location = new Point(0, 0);
            this.pictureBox174.Margin = new Padding(0);
            this.pictureBox174.Name = "pictureBox174";
            this.pictureBox174.Size = new Size(46, 6);
            this.pictureBox174.TabIndex = 0;
            this.pictureBox174.TabStop = false;
            // 
            // pictureBox175
            // 
            this.pictureBox175.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox175.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox175.Location = new Point(0, 0);
            this.pictureBox175.Margin = new Padding(0);
            this.pictureBox175.Name = "pictureBox175";
            this.pictureBox175.Size = new Size(92, 6);
            this.pictureBox175.TabIndex = 1;
            this.pictureBox175.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoValidate = AutoValidate.Disable;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1318, 719);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MSM Server";
            this.FormClosing += new FormClosingEventHandler(this.IxveliaMSM_FormClosing);
            this.Load += new EventHandler(this.MainForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabPageConfigure.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel52.ResumeLayout(false);
            this.panel52.PerformLayout();
            this.panel53.ResumeLayout(false);
            this.panel53.PerformLayout();
            this.panel50.ResumeLayout(false);
            this.panel50.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxNoViewPasswordDemo)).EndInit();
            ((ISupportInitialize)(this.pictureBoxViewPasswordDemo)).EndInit();
            this.panel51.ResumeLayout(false);
            this.panel51.PerformLayout();
            this.panelControlCenter.ResumeLayout(false);
            this.panelControlCenter.PerformLayout();
            this.panel49.ResumeLayout(false);
            this.panel49.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.tabPageHome.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBoxIISVer.ResumeLayout(false);
            this.groupBoxIISVer.PerformLayout();
            this.groupBoxMySQLStatus.ResumeLayout(false);
            this.groupBoxMySQLStatus.PerformLayout();
            this.groupBoxCalriTro.ResumeLayout(false);
            this.groupBoxCalriTro.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxIxbeNixBanner)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMSMClientBanner)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageLog.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox13)).EndInit();
            ((ISupportInitialize)(this.pictureBox14)).EndInit();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.panel25.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox19)).EndInit();
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            ((ISupportInitialize)(this.pictureBox54)).EndInit();
            this.tableLayoutPanel57.ResumeLayout(false);
            this.tableLayoutPanel57.PerformLayout();
            this.tableLayoutPanel61.ResumeLayout(false);
            this.tableLayoutPanel61.PerformLayout();
            this.tableLayoutPanel144.ResumeLayout(false);
            this.tableLayoutPanel145.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox173)).EndInit();
            ((ISupportInitialize)(this.pictureBox174)).EndInit();
            ((ISupportInitialize)(this.pictureBox175)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

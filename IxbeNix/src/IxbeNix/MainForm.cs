/*
 * Main window of the application: a partial Windows Forms class whose part here declares the
 * form's controls and state, builds the window in the constructor, and runs a background update
 * loop. The loop polls the shared update state every three seconds. When a check reports a newer
 * version, it asks the user once whether to download. If the user agrees, it moves the state to
 * the download stage and calls LoadUpdateFile on each later pass. Any exception ends the loop and
 * is appended, with a timestamp, to the shared warning text.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Management;
using System.Web;
using System.ServiceProcess;
using System.Security.Cryptography;
using System.Dynamic;
using Novell.Directory.Ldap;
using MySql.Data.MySqlClient;
using MSM;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

using System.Web.Security;


using System.Windows.Forms;
using System.Net.Cache;
using System.Web.Compilation;
using System.Diagnostics.Eventing.Reader;

namespace IxbeNix
{
    public partial class MainForm : Form
    {
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.Timer timer_main;
        private TabPage tabPageConfigure;
        private TabPage tabPageHome;
        private TabControl tabControl1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem1;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem delToolStripDelSqlDataItem;
        private Panel panel4;
        private TabPage tabPageLog;
        private Panel panel5;
        private TextBox textBox3;
        private Panel panel6;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private ComboBox comboBoxEmailAuthentication;
        private CheckBox checkBoxTLSEn;
        private TextBox textBoxReceiveEmail2;
        private TextBox textBoxReceiveEmail3;
        private TextBox textBoxReceiveEmail4;
        private TextBox textBoxSenderSMTPServer;
        private TextBox textBoxSenderEmail;
        private TextBox textBoxSenderEmailPassword;
        private TextBox textBoxSMTPPort;
        private TextBox textBoxReceiveEmail1;
        private Label label20;
        private Button buttonEmailSettingSubmit;
        private Panel panel7;
        private ToolStripStatusLabel toolStripStatusLabelSQLVersion;
        private ToolStripMenuItem webIISConfigureToolStripMenuItem;
        private Button buttonEmailTest;
        private Button buttonViewEmailTestLog;

        /// <summary>
        /// These three start as two empty lists and a default-constructed settings object, so any
        /// code that reads them before they are filled sees no entries rather than null. They are
        /// separate instances from gEmailSql below, so changing one does not change the other.
        /// </summary>
        private List<NL4UserRegisterClass> gOldUserSqlList = new List<NL4UserRegisterClass>();
        private List<MultiUserConfigureClass> gOldMultiUserConfigureSqlList = new List<MultiUserConfigureClass>();
        private EmailSettingsClass gOldEmailSql = new EmailSettingsClass();

        private Label label22;
        private ToolStripMenuItem mySQLInstallToolStripMenuItem;
        private Button button24;
        private PictureBox pictureBox13;
        private Button button25;
        private Button button26;
        private Button button27;
        private PictureBox pictureBox14;
        private TableLayoutPanel tableLayoutPanel10;
        private Label label24;
        private TableLayoutPanel tableLayoutPanel12;
        private Label label27;
        private Panel panel25;
        private PictureBox pictureBox19;
        private TableLayoutPanel tableLayoutPanel19;
        private RadioButton radioButton32;
        private RadioButton radioButton33;
        private RadioButton radioButton34;
        private PictureBox pictureBox54;
        private RadioButton radioButton6;
        private ToolStripMenuItem mySQLConfigureToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel59;
        private TableLayoutPanel tableLayoutPanel57;
        private TableLayoutPanel tableLayoutPanel61;
        private Label label30;
        private Label label31;
        private Label label32;
        private Label label44;
        private TableLayoutPanel tableLayoutPanel60;
        private TableLayoutPanel tableLayoutPanel62;
        private TableLayoutPanel tableLayoutPanel143;
        private TableLayoutPanel tableLayoutPanel144;
        private TableLayoutPanel tableLayoutPanel145;
        private PictureBox pictureBox173;
        private PictureBox pictureBox174;
        private PictureBox pictureBox175;
        private Panel panel49;
        private Label label29;
        private Panel panelControlCenter;
        private TextBox textBoxControlCenterName;
        private Label label50;
        private TextBox textBoxControlCenterID;
        private Label label47;
        private Button buttonControlCenterSubmit;
        private Panel panel50;
        private ComboBox comboBoxAuthorizationDemo;
        private Label label53;
        private Panel panel51;
        private Label label52;
        private Label label56;
        private TextBox textBoxVerifyPasswordDemo;
        private Label label55;
        private TextBox textBoxPasswordDemo;
        private Label label54;
        private TextBox textBoxUserNameDemo;
        private Button buttonUserDelete;
        private Button buttonUserSubmit;
        private Panel panel52; 
        private Panel panel53;
        private Label label57;
        private Button buttonConfigureSubmitAltertEnableOn;
        private Label label58;
        private CheckBox checkBoxConfigureDeviceDetect;
        private ToolStripMenuItem calriTroConfigureToolStripMenuItem;
        private PictureBox pictureBoxIxbeNixBanner;
        private ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private CheckBox checkBoxConfigureSoftwareUpdate;
        private Label label7;
        private ToolStripMenuItem activateLicenseToolStripMenuItem;
        private ToolStripMenuItem offlineActivationToolStripMenuItem;
        private ToolStripMenuItem multiClientConfigureToolStripMenuItem;
        private ToolStripMenuItem cipherSuiteConfigueToolStripMenuItem;
        /// <summary>
        /// Five parallel arrays of 50 slots each. The arrays exist as soon as the form is
        /// constructed, but every element stays null until a control is stored at that index. An
        /// index of 50 or more throws IndexOutOfRangeException.
        /// </summary>
        private ComboBox[] gUserAuthor=new ComboBox[50];
        private TextBox[] gUserName=new TextBox[50];
        private TextBox[] gUserPassword=new TextBox[50];
        private TextBox[] gUserVerifyPassword=new TextBox[50];
        private CheckBox[] gUserCheckBox=new CheckBox[50];
        /// <summary>
        /// Each settings holder is created during field initialization, so it is never null when
        /// the constructor runs. gAlterEnable and gGeneralEnable are two distinct AlertEnableClass
        /// objects, so settings written to one are not seen through the other.
        /// </summary>
        private EmailSettingsClass gEmailSql=new EmailSettingsClass();
        private ControlCenterClass gCenterSql=new ControlCenterClass();
        private SQLTableInfo gSQLTableInfo = new SQLTableInfo();
        private AlertEnableClass gAlterEnable = new AlertEnableClass();
        private AlertEnableClass gGeneralEnable = new AlertEnableClass();
        private UserLockClass gUserLockInfo=new UserLockClass();

        private ToolStripStatusLabel toolStripStatusLabel3;
        private Panel panel1;
        private ComboBox comboBoxPasswordLockDelay;
        private Label label25;
        private Panel panel2;
        private Label label26;
        private Button buttonPasswordLockOutDelay;

        private PictureBox pictureBoxMSMClientBanner;
        private TextBox textBox1;
        private Label label4;
        private Label label5;
        private Label labelOfflineDev;
        private Label labOnlineDev;
        private Label labelMainPageControlCenterID;
        private GroupBox groupBox1;

        private Label label6;
        private GroupBox groupBoxIISVer;
        private Label labelPFXCertificateValue;
        private Label labelPFXCertificate;
        private Label labelIISSitePathValue;
        private Label labelIISSiteNameValue;
        private Label labelIISSitePort2;

        private Label labelIISSitePort1;
        private Label labelIISSitePort;
        private Label labelIISSItePath;
        private Label labelIISSiteName;
        private Label labelIISVerStatus;
        private Label labelIISVer;
        private GroupBox groupBoxMySQLStatus;
        private Label labelSQLStatus;
        private Label labelMYSQLStatus;
        private GroupBox groupBoxCalriTro;
        private Button btnStart;
        private Label labelCalriTroStatus;
        private TextBox porttext;
        private Label label2;
        private Label labelServiceStatus;
        private ComboBox comboBoxMSMIPAddr;
        private Label label3;

        private Label label51;

        private GroupBox groupBox2;
        private Label label28;

        private CheckBox checkBoxClearLockOut;

        private Label label23;
        private ComboBox comboBoxLockOutUser;
        private PictureBox pictureBoxNoViewPasswordDemo;
        private PictureBox pictureBoxViewPasswordDemo;
        private ComboBox comboBoxIPType;
        private Label label34;
        private ToolStripMenuItem lDAPConfigureToolStripMenuItem;
        private Label label1;
        private ToolStripMenuItem certificateConfigureToolStripMenuItem;
        private Label labelCertificateVerificationStatus;
        private Label labelTLSver;
        private Label labelPFXVerficationCertificateValue;
        private Label label35;
        private Label labelHighCipherSuite;
        private Label label36;
        private Label labelSQLServer;
        private Label label37;
        private Label labelSQLServerVersion;
        private Label label39;
        private CheckBox checkBoxConfigureDeviceEvent;
        private Label label33;
        private Label labelSQLConnectStatus;
        private Label label40;
        private Label labelWebSiteStatus;
        private Label label41;
        private Panel panel3;
        private Panel panel10;
        private Label label45;
        private TextBox textBoxEmailTestLog;
        private Panel panel11;
        private Panel panel12;
        private Label label43;
        private Panel panel8;
        private CheckBox checkBoxDetectNewVersion;
        private Label label38;
        private Panel panel9;
        private Label label21;
        private Button buttonSubmitGeneralSettings;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Field initializers, including the 50-slot arrays and the settings objects above, have
        /// already run by the time this constructor body starts.
        /// </summary>
        public MainForm()
        {
            // Creates and arranges the form's controls. Code that touches them must run after this
            // call.
            InitializeComponent();
        }

        /// <summary>
        /// Runs for as long as no exception escapes, because the loop below has no exit condition.
        /// If it were called on the form's UI thread, that thread would stay blocked, so it needs
        /// its own thread. It reads and writes the shared fields gupdatestate,
        /// gAutoCheckVersionOkflag, gAutoDownloadflag and warning, which other code can see and
        /// change between passes.
        /// </summary>
        private void UpdateProcess()
        {
            try
            {
                // Declared outside the loop, so its value carries over between passes. Once
                // gupdatestate leaves 1, the last result of CheckUpdateFile stays in force and
                // keeps the later branches active.
                bool checkupdateOn = false;

                
                while (true)
                {
                    // Sets the polling interval: each pass waits three seconds before it reads
                    // gupdatestate, so a state change made elsewhere takes effect on the next pass
                    // at the latest.
                    Thread.Sleep(3000);
                    // A new check runs only while the state is 1. In any other state, the earlier
                    // result is reused without calling CheckUpdateFile again.
                    if (gupdatestate == 1)
                    {
                        checkupdateOn = CheckUpdateFile();

                    }
                    if (checkupdateOn)
                    {
            
                        // This flag lets the prompt appear at most once while it stays false.
                        // After the first positive check, later passes skip straight to the
                        // download test below.
                        if (gAutoCheckVersionOkflag == false)
                        {
                            // Shown from the thread that runs this loop. The loop waits here until
                            // the user answers, so no polling happens while the dialog is open.
                            DialogResult result = MessageBox.Show("A newer version is available, would you like to download now ?", "Update available", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                MessageBox.Show("A newer version will be downloaded in the background !", "Update available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Answering Yes records that the download was requested and moves
                                // the state to 4. Because 4 is not 1, later passes stop calling
                                // CheckUpdateFile and go straight to the download branch.
                                gAutoDownloadflag = true;
                                gupdatestate = 4;


                            }
                            // Set whether the user answered Yes or No, so a No is not asked again.
                            // The next prompt could only come after other code resets this flag to
                            // false.
                            gAutoCheckVersionOkflag = true;
                        }
                        // Checked in the same pass as the prompt. A Yes therefore starts
                        // LoadUpdateFile at once, without waiting another three seconds.
                        if(gupdatestate == 4)
                        {
                            // Called again on every pass while the state stays 4 and the last
                            // check was positive. Repeated downloads stop only when other code
                            // changes gupdatestate or LoadUpdateFile throws.
                            LoadUpdateFile();
                        }
                    }
                }


            }
            catch(Exception ex) 
            {
                // Ends the loop for good: the whole while block sits inside the try, so after an
                // exception no more checks or downloads happen on this thread. The entry adds the
                // time in month/day/year 24-hour format, the exception message and a fixed tag,
                // and ends with CRLF. Each entry is appended to warning, so earlier text is kept.
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex706555007; }" + "\r\n";

            }

        }
    }
}

/*
 * Shows and drives a software update dialog whose whole state lives in static fields on MainForm.
 * gupdatestate holds the current step (0 to 7), glastupdatestate the step the display last settled
 * on, gparvalue a percentage, and the gCheckFirmwareWebsiteFile fields the release text. On load
 * the form makes the two step fields equal and paints the controls once with
 * Reflash_ControlStatus; after that a 500 ms timer calls Reflash_Status to repaint. The single
 * button moves gupdatestate to a new step chosen by the current one, after first copying the
 * current step into glastupdatestate; that mismatch makes the next ticks sweep the progress bar
 * before the new step's controls appear. Each handler appends its exceptions, with a timestamp and
 * a code, to MainForm.warning instead of showing them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using MySql.Data;
using MySql.Data.MySqlClient;
using System.DirectoryServices;

using Novell.Directory.Ldap;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using System.IO.Ports;
using System.Drawing.Drawing2D;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;

namespace IxbeNix
{
    /// <summary>
    /// UpgradeForm (Updating)
    /// </summary>
    public class UpgradeForm : Form
    {
        /// <summary>
        /// Container that owns timer1, so Dispose releases the timer together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox1;
        private Label labelStatues;
        private ProgressBar progressBarStatues;
        private Button buttonSubmit;
        private TextBox textBoxNewVersionInfo;
        /// <summary>
        /// Created disabled and started in UpgradeForm_Load; each 500 ms tick calls Reflash_Status.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Label labelUpdateStatues;
        
        public UpgradeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Has the shape of a certificate validation callback and accepts the server certificate
        /// only when no policy error was reported, so any name mismatch, chain error or missing
        /// certificate rejects it.
        /// </summary>
        private bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        private void UpgradeForm_Load(object sender, EventArgs e)
        {
            // Marks the dialog as open until UpgradeForm_FormClosed clears the flag again.
            MainForm.gUpdateFormShowFlag = true;
            MainForm.gAutoCheckVersionOkflag = true;

            //Rev4.0.0
            labelStatues.Text = "MSM Server " + MainForm.MSMVersion;
            // Polling starts only after the version label is set.
            timer1.Enabled = true;

            //Rev3.0.2
            MainForm.glastupdatestate = MainForm.gupdatestate;
            // glastupdatestate now equals gupdatestate, so the first tick skips the progress
            // sweep; this call paints the current step's controls at once instead of waiting 500
            // ms.
            Reflash_ControlStatus();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Reflash_Status();
        }

        /// <summary>
        /// Runs on every timer tick. While glastupdatestate differs from gupdatestate it only
        /// advances the bar as a sweep. Once the two match, it sets the button, the release text,
        /// the status label and the bar for the current step. The bar value is built up in tmp and
        /// written once at the end.
        /// </summary>
        public void Reflash_Status()
        {
            try
            {
                // If the states match but gupdatestate is outside 0 to 7, no branch below changes
                // tmp and the bar is reset to 0.
                int tmp = 0;
                if (MainForm.glastupdatestate != MainForm.gupdatestate)              // .gupdatestate = (0:IDLE/ 1:Checking/ 2:Update unavaible/ 3:Update avaible/ 4:Downloading/ 5:Download fail/ 6:Downloadok/ /7:timeout)
                {
                    // Worked sweep from 0: the bar gains 5 per tick and reaches 90 after 18 ticks.
                    // It then gains 1 per tick and reaches 100 after 10 more, which is 28 ticks or
                    // about 14 seconds at 500 ms.
                    if (progressBarStatues.Value < 90)
                    {
                        tmp = progressBarStatues.Value + 5;
                    }
                    else
                    {
                        tmp = progressBarStatues.Value + 1;
                    }

                    // Reaching 100 ends the sweep by syncing the states. The step branches below
                    // then run in this same tick and overwrite tmp, so 100 itself may never be
                    // shown.
                    if (tmp >= 100)
                    {
                        tmp = 100;
                        MainForm.glastupdatestate = MainForm.gupdatestate;
                    }
                }

                if (MainForm.glastupdatestate == MainForm.gupdatestate)
                {
                    // The idle step clears the release text and re-enables the button so a new
                    // check can start.
                    if (MainForm.gupdatestate == 0)
                    {
                        tmp = 0;
                        buttonSubmit.Text = "Check for Updates";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "";
                        labelUpdateStatues.Text = "";
                    }
                    else if (MainForm.gupdatestate == 1)
                    {
                        // Setting glastupdatestate back to 0 while gupdatestate stays 1 makes the
                        // two differ again, so the next ticks restart the sweep from 0. The bar
                        // keeps cycling every 28 ticks for as long as the step stays 1. The
                        // button, disabled by the click, stays disabled because this branch never
                        // enables it.
                        tmp = 0;
                        MainForm.glastupdatestate = 0;
                        buttonSubmit.Text = "Checking";
                        textBoxNewVersionInfo.Text = "";
                        labelUpdateStatues.Text = "";
                    }
                    else if (MainForm.gupdatestate == 2)
                    {
                        tmp = 0;
                        buttonSubmit.Text = "Check for Updates";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "";
                        labelUpdateStatues.Text = "Update Unavailable";
                        labelUpdateStatues.ForeColor = Color.Red;
                    }
                    else if (MainForm.gupdatestate == 3)
                    {
                        tmp = 0;
                        buttonSubmit.Text = "Download";
                        buttonSubmit.Enabled = true;
                        // The same release text is rebuilt on every tick in steps 3 to 7, so
                        // changes to the version, date or notes fields show within 500 ms.
                        textBoxNewVersionInfo.Text = "New software Ver " +
                                                        MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                        "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                        "Improvements:" + "\r\n" +
                                                        MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                        labelUpdateStatues.Text = "Update Available";
                        labelUpdateStatues.ForeColor = Color.Green;
                    }
                    else if (MainForm.gupdatestate == 4)
                    {
                        // The bar shows gparvalue directly. It must lie within the bar's default 0
                        // to 100 range, or the write at the end throws and this tick is only
                        // logged.
                        tmp = MainForm.gparvalue;
                        buttonSubmit.Text = "Cancel";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "New software Ver " +
                                                        MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                        "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                        "Improvements:" + "\r\n" +
                                                        MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";

                        labelUpdateStatues.Text = "Downloading " + MainForm.gparvalue.ToString() + "% complete";
                        labelUpdateStatues.ForeColor = Color.Green;
                    }
                    else if (MainForm.gupdatestate == 5)
                    {
                        tmp = 0;
                        buttonSubmit.Text = "Download";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "New software Ver " +
                                                        MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                        "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                        "Improvements:" + "\r\n" +
                                                        MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                        labelUpdateStatues.Text = "Download Fail";
                        labelUpdateStatues.ForeColor = Color.Red;
                    }
                    else if (MainForm.gupdatestate == 6)
                    {
                        // A finished download fills the bar, and the button now starts the install
                        // path in buttonSubmit_Click.
                        tmp = 100;
                        buttonSubmit.Text = "Update";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "New software Ver " +
                                                        MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                        "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                        "Improvements:" + "\r\n" +
                                                        MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                        labelUpdateStatues.Text = "Download Successful";
                        labelUpdateStatues.ForeColor = Color.Green;
                    }
                    else if (MainForm.gupdatestate == 7)
                    {
                        // The timeout step keeps the reached percentage and offers Cancel, which
                        // buttonSubmit_Click treats the same way as cancelling a running download.
                        tmp = MainForm.gparvalue;
                        buttonSubmit.Text = "Cancel";
                        buttonSubmit.Enabled = true;
                        textBoxNewVersionInfo.Text = "New software Ver " +
                                                        MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                        "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                        "Improvements:" + "\r\n" +
                                                        MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                        labelUpdateStatues.Text = "Download Failure, TimeOut at " + MainForm.gparvalue.ToString() + "%";
                        labelUpdateStatues.ForeColor = Color.Red;
                    }
                }

                // The single write of the bar. ProgressBar throws ArgumentOutOfRangeException for
                // a value outside Minimum to Maximum, and the catch below turns that into a log
                // line.
                progressBarStatues.Value = tmp;

            }
            catch (Exception ex)
            {
                // Logged with code Ex10076; the next tick simply tries again.
                MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10076; }\r\n";
            }
        }

        /// <summary>
        /// Paints the same controls as the settled branches of Reflash_Status, but leaves the
        /// progress bar and glastupdatestate untouched, and disables the button in step 1. It is
        /// called from UpgradeForm_Load so the dialog opens already showing the current step.
        /// </summary>
        public void Reflash_ControlStatus()
        {
            try
            {
                if (MainForm.gupdatestate == 0)
                {
                    buttonSubmit.Text = "Check for Updates";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "";
                    labelUpdateStatues.Text = "";
                }
                else if (MainForm.gupdatestate == 1)
                {
                    buttonSubmit.Text = "Checking";
                    buttonSubmit.Enabled = false;
                    textBoxNewVersionInfo.Text = "";
                    labelUpdateStatues.Text = "";
                }
                else if (MainForm.gupdatestate == 2)
                {
                    buttonSubmit.Text = "Check for Updates";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "";
                    labelUpdateStatues.Text = "Update Unavailable";
                    labelUpdateStatues.ForeColor = Color.Red;
                }
                else if (MainForm.gupdatestate == 3)
                {
                    buttonSubmit.Text = "Download";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "New software Ver " +
                                                    MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                    "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                    "Improvements:" + "\r\n" +
                                                    MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                    labelUpdateStatues.Text = "Update Available";
                    labelUpdateStatues.ForeColor = Color.Green;
                }
                else if (MainForm.gupdatestate == 4)
                {
                    buttonSubmit.Text = "Cancel";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "New software Ver " +
                                                    MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                    "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                    "Improvements:" + "\r\n" +
                                                    MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";

                    labelUpdateStatues.Text = "Downloading " + MainForm.gparvalue.ToString() + "% complete";
                    labelUpdateStatues.ForeColor = Color.Green;
                }
                else if (MainForm.gupdatestate == 5)
                {
                    buttonSubmit.Text = "Download";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "New software Ver " +
                                                    MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                    "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                    "Improvements:" + "\r\n" +
                                                    MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                    labelUpdateStatues.Text = "Download Fail";
                    labelUpdateStatues.ForeColor = Color.Red;
                }
                else if (MainForm.gupdatestate == 6)
                {
                    buttonSubmit.Text = "Update";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "New software Ver " +
                                                    MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                    "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                    "Improvements:" + "\r\n" +
                                                    MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                    labelUpdateStatues.Text = "Download Successful";
                    labelUpdateStatues.ForeColor = Color.Green;
                }
                else if (MainForm.gupdatestate == 7)
                {
                    buttonSubmit.Text = "Cancel";
                    buttonSubmit.Enabled = true;
                    textBoxNewVersionInfo.Text = "New software Ver " +
                                                    MainForm.gCheckFirmwareWebsiteFileVer + "\r\n" +
                                                    "Date:" + MainForm.gCheckFirmwareWebsiteFileReleaseDate + "\r\n" +
                                                    "Improvements:" + "\r\n" +
                                                    MainForm.gCheckFirmwareWebsiteFileReleaseNotes + "\r\n";
                    labelUpdateStatues.Text = "Download Failure, TimeOut at " + MainForm.gparvalue.ToString() + "%";
                    labelUpdateStatues.ForeColor = Color.Red;
                }

            }
            catch (Exception ex)
            {
                MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10079; }\r\n";
            }
        }

        /// <summary>
        /// Chooses the next step from the current one: 0 or 2 go to 1, 3 or 5 go to 4, 4 or 7 are
        /// cancelled back to 0, and 6 closes the dialog. In step 1 no branch matches, so the click
        /// changes nothing but the copy below.
        /// </summary>
        private void buttonSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Copying the old step first and then changing gupdatestate leaves the two
                // unequal, which starts the sweep in Reflash_Status. Example: a click in step 3
                // leaves 3 and 4, so the bar climbs from 0 for 28 ticks before the Downloading
                // text appears.
                MainForm.glastupdatestate = MainForm.gupdatestate;
                if (MainForm.gupdatestate == 0 || MainForm.gupdatestate == 2)    //Idle or Update unavaibal
                {
                    MainForm.gupdatestate = 1;
                    progressBarStatues.Value = 0;
                    // Stays disabled until the sweep ends and Reflash_Status reaches a branch that
                    // enables the button again.
                    buttonSubmit.Enabled = false;
                    buttonSubmit.Text = "Checking";
                    labelUpdateStatues.Text = "";
                }
                else if (MainForm.gupdatestate == 3 || MainForm.gupdatestate == 5)   //Update avaibal or Download fail
                {
                    MainForm.gupdatestate = 4;
                    progressBarStatues.Value = 0;
                    buttonSubmit.Enabled = false;
                    buttonSubmit.Text = "Connectting";
                    labelUpdateStatues.Text = "";
                }
                else if (MainForm.gupdatestate == 4)     //Downloading
                {
                    // Both flags are written before the 2 second Thread.Sleep. The sleep runs on
                    // the UI thread, so the dialog cannot repaint or respond until it ends and the
                    // step drops to 0.
                    MainForm.gLoadingFlag = false;
                    MainForm.gCancelingFlag = true;
                    Thread.Sleep(2000);
                    MainForm.gupdatestate = 0;
                    progressBarStatues.Value = 0;
                    buttonSubmit.Enabled = false;
                    buttonSubmit.Text = "Canceling";
                    labelUpdateStatues.Text = "";
                }
                else if (MainForm.gupdatestate == 6)        //Download ok
                {
                    progressBarStatues.Value = 0;
                    labelUpdateStatues.Text = "";
                    // Stopping the timer before the modal message box keeps ticks from repainting
                    // the form while the box pumps messages and while the dialog closes.
                    timer1.Enabled = false;
                    System.Windows.Forms.MessageBox.Show("MSM will now close and start installation!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Close only closes this dialog; setting gMSMexitflag is the only exit signal
                    // this form gives.
                    MainForm.gMSMexitflag = true;
                    Close();
                }
                else if (MainForm.gupdatestate == 7)        //Download timeout
                {
                    // Same cancel sequence as for a running download, including the 2 second
                    // freeze.
                    MainForm.gLoadingFlag = false;
                    MainForm.gCancelingFlag = true;
                    Thread.Sleep(2000);
                    MainForm.gupdatestate = 0;
                    progressBarStatues.Value = 0;
                    buttonSubmit.Enabled = false;
                    buttonSubmit.Text = "Canceling";
                    labelUpdateStatues.Text = "";
                }

            }
            catch (Exception ex)
            {
                // Logged with code Ex10077; the step fields are left as far as the branch got
                // before the exception.
                MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10077; }\r\n";
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Closing runs UpgradeForm_FormClosed, which clears the open flag.
            this.Close();
        }

        private void labelUpdateStatues_Click(object sender, EventArgs e)
        {

        }

        private void progressBarStatues_Click(object sender, EventArgs e)
        {

        }

        private void UpgradeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the dialog is closed, including the Close after a finished download, so
            // the flag does not stay set.
            MainForm.gUpdateFormShowFlag = false;
        }

        /// <summary>
        /// Releases the components container, and with it timer1, only on an explicit Dispose and
        /// not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. timer1 is created through components with a 500 ms interval but left
        /// disabled until Load. The release notes box is read-only, multi-line and scrollable. The
        /// Load, FormClosed and button Click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelStatues = new System.Windows.Forms.Label();
            this.progressBarStatues = new System.Windows.Forms.ProgressBar();
            this.buttonSubmit = new System.Windows.Forms.Button();
            this.textBoxNewVersionInfo = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelUpdateStatues = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            this.pictureBox1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(2, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(670, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // labelStatues
            // 
            this.labelStatues.AutoSize = true;
            this.labelStatues.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelStatues.Location = new System.Drawing.Point(248, 94);
            this.labelStatues.Name = "labelStatues";
            this.labelStatues.Size = new System.Drawing.Size(64, 16);
            this.labelStatues.TabIndex = 6;
            this.labelStatues.Text = "Ver 4.0";
            // 
            // progressBarStatues
            // 
            this.progressBarStatues.Location = new System.Drawing.Point(14, 125);
            this.progressBarStatues.Name = "progressBarStatues";
            this.progressBarStatues.Size = new System.Drawing.Size(647, 27);
            this.progressBarStatues.TabIndex = 7;
            this.progressBarStatues.Click += new System.EventHandler(this.progressBarStatues_Click);
            // 
            // buttonSubmit
            // 
            this.buttonSubmit.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonSubmit.Location = new System.Drawing.Point(251, 348);
            this.buttonSubmit.Name = "buttonSubmit";
            this.buttonSubmit.Size = new System.Drawing.Size(155, 43);
            this.buttonSubmit.TabIndex = 8;
            this.buttonSubmit.Text = "Check for Updates";
            this.buttonSubmit.UseVisualStyleBackColor = true;
            this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
            // 
            // textBoxNewVersionInfo
            // 
            this.textBoxNewVersionInfo.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNewVersionInfo.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxNewVersionInfo.Location = new System.Drawing.Point(14, 174);
            this.textBoxNewVersionInfo.Multiline = true;
            this.textBoxNewVersionInfo.Name = "textBoxNewVersionInfo";
            this.textBoxNewVersionInfo.ReadOnly = true;
            this.textBoxNewVersionInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxNewVersionInfo.Size = new System.Drawing.Size(647, 159);
            this.textBoxNewVersionInfo.TabIndex = 9;
            this.textBoxNewVersionInfo.Text = " ";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelUpdateStatues
            // 
            this.labelUpdateStatues.AutoSize = true;
            this.labelUpdateStatues.Location = new System.Drawing.Point(14, 364);
            this.labelUpdateStatues.Name = "labelUpdateStatues";
            this.labelUpdateStatues.Size = new System.Drawing.Size(28, 14);
            this.labelUpdateStatues.TabIndex = 11;
            this.labelUpdateStatues.Text = "   ";
            this.labelUpdateStatues.Click += new System.EventHandler(this.labelUpdateStatues_Click);
            // 
            // UpgradeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 403);
            this.Controls.Add(this.labelUpdateStatues);
            this.Controls.Add(this.textBoxNewVersionInfo);
            this.Controls.Add(this.buttonSubmit);
            this.Controls.Add(this.progressBarStatues);
            this.Controls.Add(this.labelStatues);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Arial", 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update IxbeNix";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpgradeForm_FormClosed);
            this.Load += new System.EventHandler(this.UpgradeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxbeNix;

public partial class OfflineRegisterForm : Form
{
    private Panel panel1;

    private GroupBox groupBox4;

    private ComboBox comboBoxLicenseIP;

    private Label labelRegisteStatus;

    private Label label6;

    private Label labelMac;

    private Label label5;

    private Label label4;

    private Label label3;

    private Button buttonCancel;

    private Button buttonSubmit;

    private GroupBox groupBox3;

    private RadioButton radioButtonResponseFile;

    private RadioButton radioButtonInformationFile;

    private Label label7;

    private TextBox textBoxLicense;

    private Label label2;

    private TextBox textBoxResponseFile;

    private Button buttonChooseResponseFile;

    private System.Windows.Forms.Timer timer1;

    private Label label1;

    private Button buttonChooseInformationFile;

    private TextBox textBoxInformationFile;

    private Label labelResponseFileStatus;

    private Label labelInformationFileStatus;

    private Label labelLicneseKeyStatus;

    private Label labelSubmitFailStatus;

    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineRegisterForm));
        panel1 = new System.Windows.Forms.Panel();
        labelSubmitFailStatus = new System.Windows.Forms.Label();
        groupBox4 = new System.Windows.Forms.GroupBox();
        comboBoxLicenseIP = new System.Windows.Forms.ComboBox();
        labelRegisteStatus = new System.Windows.Forms.Label();
        label6 = new System.Windows.Forms.Label();
        labelMac = new System.Windows.Forms.Label();
        label5 = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        label3 = new System.Windows.Forms.Label();
        buttonCancel = new System.Windows.Forms.Button();
        buttonSubmit = new System.Windows.Forms.Button();
        groupBox3 = new System.Windows.Forms.GroupBox();
        labelResponseFileStatus = new System.Windows.Forms.Label();
        labelInformationFileStatus = new System.Windows.Forms.Label();
        labelLicneseKeyStatus = new System.Windows.Forms.Label();
        label1 = new System.Windows.Forms.Label();
        buttonChooseInformationFile = new System.Windows.Forms.Button();
        textBoxInformationFile = new System.Windows.Forms.TextBox();
        buttonChooseResponseFile = new System.Windows.Forms.Button();
        textBoxResponseFile = new System.Windows.Forms.TextBox();
        label7 = new System.Windows.Forms.Label();
        radioButtonResponseFile = new System.Windows.Forms.RadioButton();
        textBoxLicense = new System.Windows.Forms.TextBox();
        radioButtonInformationFile = new System.Windows.Forms.RadioButton();
        label2 = new System.Windows.Forms.Label();
        timer1 = new System.Windows.Forms.Timer(components);
        panel1.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox3.SuspendLayout();
        SuspendLayout();
        panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
        panel1.BackColor = System.Drawing.Color.WhiteSmoke;
        panel1.Controls.Add(labelSubmitFailStatus);
        panel1.Controls.Add(groupBox4);
        panel1.Controls.Add(buttonCancel);
        panel1.Controls.Add(buttonSubmit);
        panel1.Controls.Add(groupBox3);
        panel1.Location = new System.Drawing.Point(2, 4);
        panel1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(742, 503);
        panel1.TabIndex = 1;
        labelSubmitFailStatus.AutoSize = true;
        labelSubmitFailStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        labelSubmitFailStatus.ForeColor = System.Drawing.Color.Red;
        labelSubmitFailStatus.Location = new System.Drawing.Point(25, 468);
        labelSubmitFailStatus.Name = "labelSubmitFailStatus";
        labelSubmitFailStatus.Size = new System.Drawing.Size(56, 16);
        labelSubmitFailStatus.TabIndex = 12;
        labelSubmitFailStatus.Text = "      ";
        groupBox4.Controls.Add(comboBoxLicenseIP);
        groupBox4.Controls.Add(labelRegisteStatus);
        groupBox4.Controls.Add(label6);
        groupBox4.Controls.Add(labelMac);
        groupBox4.Controls.Add(label5);
        groupBox4.Controls.Add(label4);
        groupBox4.Controls.Add(label3);
        groupBox4.Location = new System.Drawing.Point(23, 2);
        groupBox4.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        groupBox4.Name = "groupBox4";
        groupBox4.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
        groupBox4.Size = new System.Drawing.Size(698, 140);
        groupBox4.TabIndex = 6;
        groupBox4.TabStop = false;
        comboBoxLicenseIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBoxLicenseIP.FormattingEnabled = true;
        comboBoxLicenseIP.Location = new System.Drawing.Point(66, 47);
        comboBoxLicenseIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        comboBoxLicenseIP.Name = "comboBoxLicenseIP";
        comboBoxLicenseIP.Size = new System.Drawing.Size(504, 24);
        comboBoxLicenseIP.TabIndex = 9;
        labelRegisteStatus.AutoSize = true;
        labelRegisteStatus.Location = new System.Drawing.Point(170, 111);
        labelRegisteStatus.Name = "labelRegisteStatus";
        labelRegisteStatus.Size = new System.Drawing.Size(80, 16);
        labelRegisteStatus.TabIndex = 8;
        labelRegisteStatus.Text = "Trial Use";
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(16, 111);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(136, 16);
        label6.TabIndex = 7;
        label6.Text = "Register Status:";
        labelMac.AutoSize = true;
        labelMac.Location = new System.Drawing.Point(64, 83);
        labelMac.Name = "labelMac";
        labelMac.Size = new System.Drawing.Size(96, 16);
        labelMac.TabIndex = 3;
        labelMac.Text = "0:0:0:0:0:0";
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(16, 52);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(32, 16);
        label5.TabIndex = 2;
        label5.Text = "IP:";
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(18, 83);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(40, 16);
        label4.TabIndex = 1;
        label4.Text = "MAC:";
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(267, 20);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(104, 16);
        label3.TabIndex = 0;
        label3.Text = "Machine Info";
        buttonCancel.Location = new System.Drawing.Point(582, 456);
        buttonCancel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(104, 42);
        buttonCancel.TabIndex = 5;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
        buttonSubmit.Location = new System.Drawing.Point(402, 456);
        buttonSubmit.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        buttonSubmit.Name = "buttonSubmit";
        buttonSubmit.Size = new System.Drawing.Size(109, 42);
        buttonSubmit.TabIndex = 4;
        buttonSubmit.Text = "Submit";
        buttonSubmit.UseVisualStyleBackColor = true;
        buttonSubmit.Click += new System.EventHandler(buttonSubmit_Click);
        groupBox3.Controls.Add(labelResponseFileStatus);
        groupBox3.Controls.Add(labelInformationFileStatus);
        groupBox3.Controls.Add(labelLicneseKeyStatus);
        groupBox3.Controls.Add(label1);
        groupBox3.Controls.Add(buttonChooseInformationFile);
        groupBox3.Controls.Add(textBoxInformationFile);
        groupBox3.Controls.Add(buttonChooseResponseFile);
        groupBox3.Controls.Add(textBoxResponseFile);
        groupBox3.Controls.Add(label7);
        groupBox3.Controls.Add(radioButtonResponseFile);
        groupBox3.Controls.Add(textBoxLicense);
        groupBox3.Controls.Add(radioButtonInformationFile);
        groupBox3.Controls.Add(label2);
        groupBox3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        groupBox3.Location = new System.Drawing.Point(23, 144);
        groupBox3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        groupBox3.Name = "groupBox3";
        groupBox3.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
        groupBox3.Size = new System.Drawing.Size(698, 302);
        groupBox3.TabIndex = 3;
        groupBox3.TabStop = false;
        labelResponseFileStatus.AutoSize = true;
        labelResponseFileStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        labelResponseFileStatus.ForeColor = System.Drawing.Color.Red;
        labelResponseFileStatus.Location = new System.Drawing.Point(642, 261);
        labelResponseFileStatus.Name = "labelResponseFileStatus";
        labelResponseFileStatus.Size = new System.Drawing.Size(56, 16);
        labelResponseFileStatus.TabIndex = 13;
        labelResponseFileStatus.Text = "      ";
        labelInformationFileStatus.AutoSize = true;
        labelInformationFileStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        labelInformationFileStatus.ForeColor = System.Drawing.Color.Red;
        labelInformationFileStatus.Location = new System.Drawing.Point(642, 159);
        labelInformationFileStatus.Name = "labelInformationFileStatus";
        labelInformationFileStatus.Size = new System.Drawing.Size(56, 16);
        labelInformationFileStatus.TabIndex = 12;
        labelInformationFileStatus.Text = "      ";
        labelLicneseKeyStatus.AutoSize = true;
        labelLicneseKeyStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        labelLicneseKeyStatus.ForeColor = System.Drawing.Color.Red;
        labelLicneseKeyStatus.Location = new System.Drawing.Point(586, 71);
        labelLicneseKeyStatus.Name = "labelLicneseKeyStatus";
        labelLicneseKeyStatus.Size = new System.Drawing.Size(56, 16);
        labelLicneseKeyStatus.TabIndex = 11;
        labelLicneseKeyStatus.Text = "      ";
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(37, 131);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(432, 16);
        label1.TabIndex = 10;
        label1.Text = "Choose where to save the activation information file:";
        buttonChooseInformationFile.Location = new System.Drawing.Point(547, 155);
        buttonChooseInformationFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        buttonChooseInformationFile.Name = "buttonChooseInformationFile";
        buttonChooseInformationFile.Size = new System.Drawing.Size(79, 26);
        buttonChooseInformationFile.TabIndex = 9;
        buttonChooseInformationFile.Text = "Choose";
        buttonChooseInformationFile.UseVisualStyleBackColor = true;
        buttonChooseInformationFile.Click += new System.EventHandler(buttonChooseInformationFile_Click);
        textBoxInformationFile.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        textBoxInformationFile.Location = new System.Drawing.Point(40, 155);
        textBoxInformationFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        textBoxInformationFile.Name = "textBoxInformationFile";
        textBoxInformationFile.ReadOnly = true;
        textBoxInformationFile.Size = new System.Drawing.Size(501, 26);
        textBoxInformationFile.TabIndex = 8;
        buttonChooseResponseFile.Enabled = false;
        buttonChooseResponseFile.Location = new System.Drawing.Point(547, 257);
        buttonChooseResponseFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        buttonChooseResponseFile.Name = "buttonChooseResponseFile";
        buttonChooseResponseFile.Size = new System.Drawing.Size(79, 26);
        buttonChooseResponseFile.TabIndex = 7;
        buttonChooseResponseFile.Text = "Choose";
        buttonChooseResponseFile.UseVisualStyleBackColor = true;
        buttonChooseResponseFile.Click += new System.EventHandler(buttonChooseResponseFile_Click);
        textBoxResponseFile.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        textBoxResponseFile.Enabled = false;
        textBoxResponseFile.Location = new System.Drawing.Point(40, 257);
        textBoxResponseFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        textBoxResponseFile.Name = "textBoxResponseFile";
        textBoxResponseFile.ReadOnly = true;
        textBoxResponseFile.Size = new System.Drawing.Size(501, 26);
        textBoxResponseFile.TabIndex = 3;
        label7.AutoSize = true;
        label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        label7.Location = new System.Drawing.Point(144, 99);
        label7.Name = "label7";
        label7.Size = new System.Drawing.Size(252, 15);
        label7.TabIndex = 2;
        label7.Text = "eg:    3df5f4cd-22cb-4119-9347-67f502facdfd";
        radioButtonResponseFile.AutoSize = true;
        radioButtonResponseFile.Location = new System.Drawing.Point(19, 216);
        radioButtonResponseFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        radioButtonResponseFile.Name = "radioButtonResponseFile";
        radioButtonResponseFile.Size = new System.Drawing.Size(282, 20);
        radioButtonResponseFile.TabIndex = 1;
        radioButtonResponseFile.Text = "Use an activation response file:";
        radioButtonResponseFile.UseVisualStyleBackColor = true;
        textBoxLicense.Location = new System.Drawing.Point(147, 68);
        textBoxLicense.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        textBoxLicense.MaxLength = 128;
        textBoxLicense.Name = "textBoxLicense";
        textBoxLicense.Size = new System.Drawing.Size(423, 26);
        textBoxLicense.TabIndex = 1;
        radioButtonInformationFile.AutoSize = true;
        radioButtonInformationFile.Checked = true;
        radioButtonInformationFile.Location = new System.Drawing.Point(19, 23);
        radioButtonInformationFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        radioButtonInformationFile.Name = "radioButtonInformationFile";
        radioButtonInformationFile.Size = new System.Drawing.Size(346, 20);
        radioButtonInformationFile.TabIndex = 0;
        radioButtonInformationFile.TabStop = true;
        radioButtonInformationFile.Text = "Generate an activation information file.";
        radioButtonInformationFile.UseVisualStyleBackColor = true;
        radioButtonInformationFile.CheckedChanged += new System.EventHandler(radioButtonRegisteLicense_CheckedChanged);
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(37, 71);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(104, 16);
        label2.TabIndex = 0;
        label2.Text = "License Key:";
        timer1.Interval = 500;
        timer1.Tick += new System.EventHandler(timer1_Tick);
        AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(748, 509);
        Controls.Add(panel1);
        Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "OfflineRegisterForm";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "MSM License Offline Register";
        Load += new System.EventHandler(OfflineRegisterForm_Load);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox4.PerformLayout();
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        ResumeLayout(false);
    }
}

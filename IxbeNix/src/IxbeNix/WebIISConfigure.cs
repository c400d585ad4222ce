/*
 * Lets the user either start an IIS installer or apply settings to one IIS web site: its number,
 * name, physical folder, HTTP and HTTPS bindings, PFX certificate and an HTTP-to-HTTPS redirect.
 * Site data comes from parallel static tables in MainForm, which MainForm.GetIISInfo refills. The
 * current configuration comes from MainForm globals such as gIISRootSiteName, gPFXCertificateName
 * and gRootSiteHttpsEnableOnly. The CheckedChanged handlers of the checkboxes set one another's
 * state, so setting a box in code can run several handlers that fill, clear or lock fields, and
 * the order of assignments in the selection handler and the auto-fill buttons depends on that.
 * buttonSubmit_Click validates the form, drives MainForm.gWebFunc through a fixed sequence, logs
 * each step to MainForm.warning and saves the globals through MainForm.WriteWebIniCfg.
 */
using System;
using System.Collections;
using System.Configuration;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.Linq;

namespace IxbeNix
{
    /// <summary>
    /// A two-page window. The first page chooses between installing IIS and configuring a site. The
    /// second edits one IIS site and applies it through MainForm.gWebFunc. The site data it reads
    /// and writes lives in static members of MainForm.
    /// </summary>
    public class WebIISConfigure : Form
    {
        /// <summary>
        /// Controls of both pages. InitializeComponent creates every one of them and wires the
        /// handlers below, and the other methods reach the controls only through these fields.
        /// </summary>
        private Button buttonSubmit;
        private Button buttonIISRootPath;
        private TextBox textBoxIISRootPath;
        private Label label3;
        private Label labelIISVersion;
        private GroupBox groupBoxIISRootPath;
        private Button buttonClose;
        /// <summary>
        /// The status labels next to each field show a red "(*)" when buttonSubmit_Click rejects
        /// that field. Submit, the selection handler and Show_ConfigExistIISForm empty them again.
        /// </summary>
        private Label labelIISRootSitePathStatus;
        private Label labelSubmitStatus;
        private GroupBox groupBoxChooseOption;
        private RadioButton radioButtonConfigureExistWebSite;
        private Button buttonNextStep;
        private Button buttonLastStep;
        private Label labelIISRootSIteNum;
        /// <summary>
        /// Lists the site numbers from MainForm.gRootSiteNum followed by a last "Add New Web Site"
        /// item. Its selected index is also used as the slot in MainForm's site tables. As a
        /// drop-down list, its text is either one of these items or empty.
        /// </summary>
        private ComboBox comboBoxIISRootSiteNum;
        /// <summary>
        /// The two sub-site status labels are cleared on every submit and selection, and they are
        /// hidden when the settings page opens.
        /// </summary>
        private Label labelSubSitePathStatus;
        private Label labelSubSiteNameStatus;
        private Label labelIISRootSiteNumStatus;
        /// <summary>
        /// Read-only until checkBoxChangeRootSiteName is checked, whose handler toggles ReadOnly.
        /// </summary>
        private TextBox textBoxIISRootSiteName;
        /// <summary>
        /// Each change box gates one group in both validation and apply. The selection handler
        /// checks and disables all four, so in practice every group is applied on submit.
        /// </summary>
        private CheckBox checkBoxChangeRootSiteName;
        private CheckBox checkBoxChangeRootSitePath;
        private Label labelIISRootSiteNameStatus;
        /// <summary>
        /// Checked by default, so NextStep runs the installer unless the other option is picked.
        /// </summary>
        private RadioButton radioButtonInstallIIS;
        private PictureBox pictureBoxIxbeNixBanner;
        private Label labelIISRootSiteHTTPPortStatus;
        private TextBox textBoxIISRootSiteHTTPPort;
        private CheckBox checkBoxChangeRootSitePort;
        private CheckBox checkBoxEnableHttp;
        private CheckBox checkBoxEnableHttps;
        private Label labelIISRootSiteHTTPSPortStatus;
        private TextBox textBoxIISRootSiteHTTPSPort;
        /// <summary>
        /// Saved as "1" or "0" in MainForm.gRootSiteHttpsEnableOnly, and passed to
        /// WebConfigureAddHttpsPort as the HTTPS port or as an empty string.
        /// </summary>
        private CheckBox checkBoxHTTPSOnly;
        private Label labelHTTPSOnlyNote1;
        private Label labelHTTPSOnlyNote2;
        /// <summary>
        /// Gates the certificate group. Its handler shows the Upload button and clears the
        /// certificate box when checked.
        /// </summary>
        private CheckBox checkBoxPFXCertificate;
        private Label labelPFXCertificateStatus;
        private TextBox textBoxPFXCertificate;
        private Button buttonPFXCertificate;
        private Label labelPFXCertificatePasswordStatus;
        private Label labellabelPFXCertificatePassword;
        private TextBox textBoxPFXCertificatePassword;
        /// <summary>
        /// When checked at submit, the stored certificate name becomes "server.pfx" and the
        /// password comes from MainForm.gLicense.Get_DefaultPassword, whatever the boxes hold.
        /// </summary>
        private CheckBox checkBoxUSEDefaultPFX;
        private Button buttonAutoFillSettingWithoutPort;
        private Button buttonAutoFillSetting;
        /// <summary>
        /// Shows MainForm.gIISRootSiteState: green while the configured site is selected, red
        /// otherwise.
        /// </summary>
        private Label labelIISState;

        /// <summary>
        /// The MainForm that opened this window. WebIISConfigure_FormClosed makes it visible again,
        /// so it must not be null.
        /// </summary>
        private MainForm returnParant = null;
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// mainParant is kept so WebIISConfigure_FormClosed can show it again.
        /// </summary>
        public WebIISConfigure(MainForm mainParant)
        {
            // Creates and lays out the controls. It must run before returnParant or any control
            // field is touched.
            InitializeComponent();
            returnParant = mainParant;
        }

        /// <summary>
        /// The fixed size is shorter than the designer client height. groupBoxChooseOption, placed
        /// at y 589, lies below the visible area until Show_FirstForm moves it up.
        /// </summary>
        private void WebIISConfigure_Load(object sender, EventArgs e)
        {
            this.Size = new Size(866, 615);

            // Overwrites the default label text with whatever version string gWebFunc reports.
            labelIISVersion.Text = MainForm.gWebFunc.GetIISVersionNew();

            // When gWebSetFirstRun is set, the choice page is skipped and the settings panel opens
            // directly.
            if (MainForm.gWebSetFirstRun)
            {
                Show_ConfigExistIISForm();
            }
            else
            {
                Show_FirstForm();
            }
        }

        /// <summary>
        /// Builds one comma-separated entry per file extension: the extension, the full path of its
        /// handler DLL on the system drive, a number, and then the allowed HTTP verbs. A few
        /// entries end after the number and carry no verb list. A new list is built on every call,
        /// and nothing in this window changes it afterwards.
        /// </summary>
        private ArrayList AddScriptArray()
        {
            // Fallback used when the system folder lookup throws, so every entry still gets a
            // drive prefix.
            string systemDrive = "c:";
            try
            {
                // Keeps the drive letter and colon, e.g. "C:\Windows\system32" gives "C:", so
                // entries follow the drive Windows is really installed on.
                systemDrive = System.Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2);
            }
            catch (Exception) { }



            ArrayList arrayList = new ArrayList();
            // The first eight entries point at DLLs in the system32\inetsrv folder. Every entry
            // after them points at the .NET Framework v4.0.30319 aspnet_isapi.dll.
            arrayList.Add(".asp," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE");
            arrayList.Add(".cer," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE");
            arrayList.Add(".cdx," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE");
            arrayList.Add(".asa," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\asp.dll,5,GET,HEAD,POST,TRACE");
            arrayList.Add(".idc," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\httpodbc.dll,5,OPTIONS,GET,HEAD,POST,PUT,DELETE,TRACE");
            arrayList.Add(".shtm," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\ssinc.dll,5,GET,POST");
            arrayList.Add(".shtml," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\ssinc.dll,5,GET,POST");
            arrayList.Add(".stm," + systemDrive + "\\WINDOWS\\system32\\inetsrv\\ssinc.dll,5,GET,POST");
            // From here on the number field is either 1 or 5, and most entries allow GET, HEAD,
            // POST and DEBUG.
            arrayList.Add(".asax," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ascx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ashx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".asmx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".aspx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".axd," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".vsdisco," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".rem," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".soap," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".config," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".cs," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".csproj," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".vb," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".vbproj," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".webinfo," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".licx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".resx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".resources," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".master," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".skin," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".compiled," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".browser," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".mdb," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".jsl," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".vjsproj," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".sitemap," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".msgx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ad," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".dd," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ldd," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".sd," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".cd," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".adprototype," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".lddprototype," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".sdm," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".sdmDocument," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ldb," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".mdf," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".ldf," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".java," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".exclude," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".refresh," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".xamlx," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1,GET,HEAD,POST,DEBUG");
            arrayList.Add(".aspq," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".cshtm," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            // This entry, like .svc, .xoml and .rules below, has no verb list after the number.
            arrayList.Add(".cshtml," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5");
            arrayList.Add(".vbhtm," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".vbhtml," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5,GET,HEAD,POST,DEBUG");
            arrayList.Add(".svc," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1");
            arrayList.Add(".xoml," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,1");
            arrayList.Add(".rules," + systemDrive + "\\windows\\microsoft.net\\framework\\v4.0.30319\\aspnet_isapi.dll,5");
            return arrayList;
        }

        /// <summary>
        /// Validation comes first, and nothing is changed unless every checked group passes. The
        /// apply sequence then runs in order: stop the sites, start the IIS services and app pool,
        /// redeploy the files, apply name, pool, path and ports to site number result1, restart the
        /// site, and save the settings. Each step is appended to MainForm.warning before it runs,
        /// so the last logged step shows how far an aborted run got.
        /// </summary>
        private void buttonSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Used only to park and restore the audio, UploadFiles and ErrorLogs folders when
                // the root path changes.
                FileAndFolderProcess fileAndFolderProcess = new FileAndFolderProcess();
                // flag1 marks a site to be created. flag2 stays true only while every checked
                // field passes.
                bool flag1 = false;
                bool flag2 = true;
                // result1 is the IIS site number, result2 the HTTP port and result3 the HTTPS
                // port. Each stays 0 when its group is not validated.
                int result1 = 0;
                int result2 = 0;
                int result3 = 0;
                // Receives the name IIS currently has for the chosen number. It is stopped before
                // the apply runs, as well as the requested name.
                string str1 = "";
                string cmbNum = "";
                string inputRootSiteName = "";
                string inputRootSitePath = "";
                string inputRootSiteHTTPPort = "";
                string inputRootSiteHTTPSPort = "";
                string inputPFXCertificatePath = "";
                string strTempCert = "";
                string strTempCertPassword = "";
                // Marks from an earlier submit are cleared first, so only fields that fail in this
                // run show "(*)".
                labelIISRootSiteNumStatus.Text = "";
                labelIISRootSiteNameStatus.Text = "";
                labelIISRootSitePathStatus.Text = "";
                labelIISRootSiteHTTPPortStatus.Text = "";
                labelIISRootSiteHTTPSPortStatus.Text = "";
                labelPFXCertificateStatus.Text = "";
                labelSubSiteNameStatus.Text = "";
                labelSubSitePathStatus.Text = "";
                labelSubmitStatus.Text = "";
                // Every input is read once into these locals. The rest of the method works on the
                // copies, so handlers that change the boxes later do not affect this run.
                cmbNum = comboBoxIISRootSiteNum.Text;
                inputRootSiteName = textBoxIISRootSiteName.Text;
                inputRootSitePath = textBoxIISRootPath.Text;
                inputRootSiteHTTPPort = textBoxIISRootSiteHTTPPort.Text;
                inputRootSiteHTTPSPort = textBoxIISRootSiteHTTPSPort.Text;
                inputPFXCertificatePath = textBoxPFXCertificate.Text;
                // The typed password may be replaced later by the default password when "Use
                // default PFX" is checked.
                strTempCertPassword = textBoxPFXCertificatePassword.Text;

                try
                {
                    // The "Add New Web Site" item carries no number, so it is caught before
                    // Convert.ToInt32. Convert throws on that item and on an empty selection, and
                    // the catch marks the field.
                    if (cmbNum.Contains("Add New Web Site"))
                    {
                        flag1 = true;
                    }
                    else
                    {
                        // A numeric item such as "2" gives result1 = 2. That number is how
                        // ModifyRootName, ModifyRootPath and the port calls address the site.
                        result1 = Convert.ToInt32(cmbNum);
                        // gRootSiteNum and gRootSiteName are parallel 50-slot arrays. str1
                        // receives the name IIS currently has for this number. It stays empty when
                        // the number is not found, and then the old site is not stopped.
                        for (int index = 0; index < 50; ++index)
                        {
                            // The comparison is on the text of the item, so the entry must be
                            // stored exactly as the combo shows it.
                            if (cmbNum == MainForm.gRootSiteNum[index])
                            {
                                str1 = MainForm.gRootSiteName[index];
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    labelIISRootSiteNumStatus.Text = "(*)";
                    labelIISRootSiteNumStatus.ForeColor = Color.Red;
                    flag2 = false;
                }

                // The name is checked only when its box is ticked. An unticked name group is not
                // validated, even though inputRootSiteName is still used to stop and start the
                // site.
                if (checkBoxChangeRootSiteName.Checked)
                {
                    if (String.IsNullOrEmpty(inputRootSiteName))
                    {
                        labelIISRootSiteNameStatus.Text = "(*)";
                        labelIISRootSiteNameStatus.ForeColor = Color.Red;
                        flag2 = false;
                    }
                }

                // With "Use default PFX" on, the path box is not checked at all, because the
                // default certificate name is supplied later.
                if (checkBoxPFXCertificate.Checked)
                {
                    if (!checkBoxUSEDefaultPFX.Checked)
                    {
                        if (String.IsNullOrEmpty(inputPFXCertificatePath))
                        {
                            labelPFXCertificateStatus.Text = "(*)";
                            labelPFXCertificateStatus.ForeColor = Color.Red;
                            flag2 = false;
                        }
                        else
                        {
                            // A value that is not an existing full path is tried as a file name
                            // inside the Tls folder under the current directory. So a certificate
                            // copied there earlier passes by its name alone.
                            if (!System.IO.File.Exists(inputPFXCertificatePath))
                            {
                                string pfxDir = "Tls\\" + inputPFXCertificatePath;
                                if (!System.IO.File.Exists(pfxDir))
                                {
                                    labelPFXCertificateStatus.Text = "(*)";
                                    labelPFXCertificateStatus.ForeColor = Color.Red;
                                    flag2 = false;
                                }
                            }
                        }
                    }
                }

                // Ports are checked under the same condition that later rewrites the bindings.
                // When neither box is checked, the site keeps the ports IIS already has.
                if (checkBoxChangeRootSitePort.Checked || checkBoxPFXCertificate.Checked)
                {
                    // With Enable Http unchecked, result2 stays 0 and no HTTP binding is added
                    // later.
                    if (checkBoxEnableHttp.Checked)
                    {
                        try
                        {
                            // Convert.ToInt32 on an empty box returns 0 (and null gives 0 as
                            // well), so an empty port fails the zero test below and gets the range
                            // hint.
                            result2 = Convert.ToInt32(inputRootSiteHTTPPort);

                            // Zero and values above 65535 are refused with the range hint. Text
                            // that is not an integer makes Convert throw, and the catch marks it
                            // without the hint.
                            if ((result2 > 65535) || result2 == 0)
                            {
                                labelIISRootSiteHTTPPortStatus.Text = "(*) 1~65535";
                                labelIISRootSiteHTTPPortStatus.ForeColor = Color.Red;
                                flag2 = false;
                            }
                        }
                        catch (Exception)
                        {
                            labelIISRootSiteHTTPPortStatus.Text = "(*)";
                            labelIISRootSiteHTTPPortStatus.ForeColor = Color.Red;
                            flag2 = false;
                        }
                    }

                    // The HTTPS port follows the same rules as HTTP. Example: "70000" parses and
                    // is refused with "(*) 1~65535", while "44a" throws and gets a bare "(*)".
                    if (checkBoxEnableHttps.Checked)
                    {
                        try
                        {
                            result3 = Convert.ToInt32(inputRootSiteHTTPSPort);
                            if ((result3 > 65535) || result3 == 0)
                            {
                                labelIISRootSiteHTTPSPortStatus.Text = "(*) 1~65535";
                                labelIISRootSiteHTTPSPortStatus.ForeColor = Color.Red;
                                flag2 = false;
                            }
                        }
                        catch (Exception)
                        {
                            labelIISRootSiteHTTPSPortStatus.Text = "(*)";
                            labelIISRootSiteHTTPSPortStatus.ForeColor = Color.Red;
                            flag2 = false;
                        }
                    }
                }

                // Only emptiness is checked here. Whether the folder can be created or written is
                // left to UnzipFileToRoot.
                if (checkBoxChangeRootSitePath.Checked)
                {
                    if (String.IsNullOrEmpty(inputRootSitePath))
                    {
                        labelIISRootSitePathStatus.Text = "(*)";
                        labelIISRootSitePathStatus.ForeColor = Color.Red;
                        flag2 = false;
                    }
                }

                // From this point on, changes are made to IIS and to disk. Everything before it
                // only reads and marks fields.
                if (flag2)
                {
                    // Each log line takes the current number and then increments it, so the first
                    // logged step is "Step 0".
                    int step = 0;

                    // Both names are stopped. The current name covers a rename, and the requested
                    // name covers an unchanged name or a new site.
                    if (str1.Length > 0)
                    {
                        MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Stop IIS Web Site [" + str1 + "] }\r\n";
                        MainForm.gWebFunc.StopWebsite(str1);
                    }

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Stop IIS Web Site [" + inputRootSiteName + "] }\r\n";
                    // This name can belong to a site that does not exist yet, when a new site is
                    // being created.
                    MainForm.gWebFunc.StopWebsite(inputRootSiteName);

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Start Web Service }\r\n";
                    // These services and the app pool are started here as well as in
                    // Show_FirstForm. The IIS calls below then have them running even when the
                    // window opened straight onto the settings panel.
                    MainForm.gWebFunc.StartService("aspnet_state");
                    MainForm.gWebFunc.StartService("WAS");
                    MainForm.gWebFunc.StartService("WMSVC");
                    MainForm.gWebFunc.StartService("W3SVC");

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Start AppPool }\r\n";
                    // The pool is created before it is started, and ModifyRootVirPool later
                    // assigns the site to the fixed pool name used at the end of the apply.
                    MainForm.gWebFunc.CreateAppPool();
                    MainForm.gWebFunc.StartAppPool();

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Start Unzip IIS_TORRINOR }\r\n";
                    // Redeploying unpacks fresh files into the site folder. To keep them, the
                    // audio, UploadFiles and ErrorLogs folders of the previous root are parked in
                    // the temp folder before the unzip. They are copied into the new root
                    // afterwards.
                    if (checkBoxChangeRootSitePath.Checked)
                    {
                        string strTempAudio = "";
                        // Only a previous root that still exists is parked. With an empty
                        // gIISRootFolderPath, both the parking and the copy back are skipped.
                        if (MainForm.gIISRootFolderPath.Length > 0)
                        {
                            if (System.IO.Directory.Exists(MainForm.gIISRootFolderPath))
                            {
                                // Each temp subfolder is created if missing, so the three copies
                                // below always have a target.
                                if (!System.IO.Directory.Exists("c:\\\\MSM_TEMP_DIR"))
                                {
                                    System.IO.Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR");
                                }
                                if (!System.IO.Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\audio"))
                                {
                                    System.IO.Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\audio");
                                }
                                if (!System.IO.Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\UploadFiles"))
                                {
                                    System.IO.Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\UploadFiles");
                                }
                                if (!System.IO.Directory.Exists("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs"))
                                {
                                    System.IO.Directory.CreateDirectory("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs");
                                }
                                // Each of the three folders is copied from the old root into its
                                // matching temp subfolder.
                                fileAndFolderProcess.CopyDirectory(MainForm.gIISRootFolderPath + "\\audio", "c:\\\\MSM_TEMP_DIR\\\\audio");
                                fileAndFolderProcess.CopyDirectory(MainForm.gIISRootFolderPath + "\\UploadFiles", "c:\\\\MSM_TEMP_DIR\\\\UploadFiles");
                                fileAndFolderProcess.CopyDirectory(MainForm.gIISRootFolderPath + "\\ErrorLogs", "c:\\\\MSM_TEMP_DIR\\\\ErrorLogs");
                                // CurAudio is read only when an XMLConfig.xml is in the previous
                                // root; otherwise strTempAudio stays empty.
                                if (File.Exists(MainForm.gIISRootFolderPath + "\\XMLConfig.xml"))
                                {
                                    // The file must have a root element named Config. Any other
                                    // root makes Element("Config") null, the next call throws, and
                                    // the outer catch ends the apply.
                                    XDocument xDocument = XDocument.Load(MainForm.gIISRootFolderPath + "\\XMLConfig.xml");
                                    XElement xelement2 = xDocument.Element("Config").Element("CurAudio");
                                    if (xelement2 != null)
                                    {
                                        strTempAudio = xelement2.Value;
                                    }
                                }
                            }
                        }

                        // On failure the method returns before any binding, path or saved setting
                        // is changed. The temp folder is left as it is.
                        if (!MainForm.gWebFunc.UnzipFileToRoot(inputRootSitePath))
                        {
                            labelSubmitStatus.Text = "Fail !";
                            labelSubmitStatus.ForeColor = Color.Red;
                            return;
                        }

                        // The copy back depends on the same non-empty gIISRootFolderPath as the
                        // parking. The temp folder check covers an old root that no longer
                        // existed, in which case nothing was parked.
                        if (MainForm.gIISRootFolderPath.Length > 0)
                        {
                            if (System.IO.Directory.Exists("c:\\\\MSM_TEMP_DIR"))
                            {
                                fileAndFolderProcess.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\audio", inputRootSitePath + "\\audio");
                                fileAndFolderProcess.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\UploadFiles", inputRootSitePath + "\\UploadFiles");
                                fileAndFolderProcess.CopyDirectory("c:\\\\MSM_TEMP_DIR\\\\ErrorLogs", inputRootSitePath + "\\ErrorLogs");
                                // The temp folder is deleted only after all three copies into the
                                // new root.
                                fileAndFolderProcess.DeleteDirectory("c:\\\\MSM_TEMP_DIR");
                                // The CurAudio value read before the unzip is written into the
                                // freshly unpacked XMLConfig.xml.
                                if (File.Exists(inputRootSitePath + "\\XMLConfig.xml"))
                                {
                                    XDocument xDocument = XDocument.Load(inputRootSitePath + "\\XMLConfig.xml");
                                    XElement xelement2 = xDocument.Element("Config").Element("CurAudio");
                                    if (xelement2 != null)
                                    {
                                        // An empty strTempAudio, when the old root had no
                                        // CurAudio, sets the new CurAudio to empty rather than
                                        // keeping the unpacked value.
                                        xelement2.SetValue(strTempAudio);
                                    }
                                    xDocument.Save(inputRootSitePath + "\\XMLConfig.xml");
                                }
                            }
                        }
                    }

                    // A new site gets its number from IIS only after creation, so the site list is
                    // reloaded and searched by name. If the name is not found, result1 stays 0.
                    if (flag1)
                    {
                        // The ports are passed as the raw box text. The integer values in result2
                        // and result3 are used only by the binding calls further down.
                        MainForm.gWebFunc.CreateRootWebSite(inputRootSiteName, inputRootSitePath, inputRootSiteHTTPPort, inputRootSiteHTTPSPort);
                        // Refreshes MainForm's site tables, so the loop below can find the number
                        // IIS assigned to the new site.
                        MainForm.GetIISInfo(); //Refresh IIS Configure
                        for (int index = 0; index < 50; ++index)
                        {
                            if (inputRootSiteName == MainForm.gRootSiteName[index])
                            {
                                // The new site becomes the configured one in memory before the
                                // settings are saved.
                                MainForm.gIISRootSiteName = MainForm.gRootSiteName[index];
                                result1 = Convert.ToInt32(MainForm.gRootSiteNum[index]);
                                break;
                            }
                        }
                    }

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set PFX File}\r\n";
                    // Only the file name of a chosen certificate is kept, and the file is copied
                    // into the Tls folder, overwriting any file of that name. Example:
                    // D:\certs\site.pfx is copied to <current directory>\Tls\site.pfx and stored
                    // as "site.pfx". The default choice always stores "server.pfx" with the
                    // password from gLicense.Get_DefaultPassword.
                    if (checkBoxPFXCertificate.Checked)
                    {
                        // Splits on both slash kinds, so the last element is the bare file name.
                        // Example: "D:\certs\site.pfx" gives "D:", "certs", "site.pfx".
                        string[] pfxNameArray = inputPFXCertificatePath.Split(new[] { '\\', '/' });
                        string pfxDir = "";
                        if (!checkBoxUSEDefaultPFX.Checked)
                        {
                            if (pfxNameArray.Length != 0)
                            {
                                pfxDir = "Tls\\" + pfxNameArray[pfxNameArray.Length - 1];
                                strTempCert = pfxNameArray[pfxNameArray.Length - 1];
                            }
                            // A bare name that passed validation only through the Tls folder fails
                            // this test, so nothing is copied for it.
                            if (System.IO.File.Exists(inputPFXCertificatePath)
                                && !String.Equals(Path.GetFullPath(inputPFXCertificatePath), Path.GetFullPath(pfxDir), StringComparison.OrdinalIgnoreCase))
                            {
                                System.IO.File.Copy(inputPFXCertificatePath, pfxDir, true);
                            }
                        }
                        else
                        {
                            strTempCert = "server.pfx";
                            // The default certificate is stored under the fixed name "server.pfx",
                            // which buttonPFXCertificate_Click refuses for user files.
                            strTempCertPassword = MainForm.gLicense.Get_DefaultPassword();
                        }
                    }

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set SiteName }\r\n";
                    if (checkBoxChangeRootSiteName.Checked)
                    {
                        // The site is addressed by number because its name is what changes.
                        // Afterwards it is stopped under the new name.
                        MainForm.gWebFunc.ModifyRootName(result1, inputRootSiteName);
                        MainForm.gWebFunc.StopWebsite(inputRootSiteName);
                    }

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set Pool }\r\n";
                    // Called with result1 whatever boxes are checked. For a new site that was not
                    // found after creation, result1 is 0.
                    MainForm.gWebFunc.ModifyRootPool(result1);

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set Path }\r\n";
                    // Uses the box text even when the path box is unchecked, so the current path
                    // shown is written back unchanged.
                    MainForm.gWebFunc.ModifyRootPath(result1, inputRootSitePath);

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set Port }\r\n";
                    // Both bindings are removed before being added again, so an unchecked Enable
                    // box drops that protocol from the site. With HTTPS-only, the HTTPS port is
                    // passed to WebConfigureAddHttpsPort; otherwise an empty string is passed.
                    if (checkBoxChangeRootSitePort.Checked || checkBoxPFXCertificate.Checked)
                    {
                        // HTTP bindings are removed only inside this block. With neither port nor
                        // certificate checked, the existing bindings stay as they are.
                        MainForm.gWebFunc.RemoveRootPort(result1);
                        if (checkBoxEnableHttp.Checked)
                        {
                            MainForm.gWebFunc.ModifyRootPort(result1, result2);
                        }
                        MainForm.gWebFunc.RemoveRootHttpsPort(result1);
                        if (checkBoxEnableHttps.Checked)
                        {
                            // The certificate name is the bare file name in the Tls folder, e.g.
                            // "site.pfx", or "server.pfx" for the default.
                            MainForm.gWebFunc.ModifyRootHttpsPortWithCertFile(result1, result3, inputRootSiteName, strTempCert, strTempCertPassword);
                        }
                        if (checkBoxHTTPSOnly.Checked)
                        {
                            // The port is passed as text built from result3, e.g. 8443 gives
                            // "8443", together with the site folder.
                            MainForm.WebConfigureAddHttpsPort(result3.ToString(), inputRootSitePath);
                        }
                        else
                        {
                            MainForm.WebConfigureAddHttpsPort("", inputRootSitePath);
                        }
                    }

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Set VirPool }\r\n";
                    // Opens the IIS metabase node for the web service and moves site result1 into
                    // the named application pool.
                    MainForm.gWebFunc.ModifyRootVirPool(new DirectoryEntry("IIS://localhost/w3svc"), result1, "TorrinorAppPool");

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Restart IIS Web Site [" + inputRootSiteName + "] }\r\n";
                    // The site is started under the requested name. After a rename this is the new
                    // name, which ModifyRootName has just given it.
                    MainForm.gWebFunc.StartWebsite(inputRootSiteName);

                    MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Step " + step++ + ": Save Configure }\r\n";
                    // The globals change only for the groups that were applied, and WriteWebIniCfg
                    // then writes them. Read_Ini_IISSetting runs whether the write succeeded or
                    // not.
                    if (checkBoxChangeRootSiteName.Checked)
                    {
                        // The globals change only after every IIS step above has run without
                        // throwing.
                        MainForm.gIISRootSiteName = inputRootSiteName;
                    }
                    if (checkBoxChangeRootSitePath.Checked)
                    {
                        MainForm.gIISRootFolderPath = inputRootSitePath;
                    }
                    if (checkBoxPFXCertificate.Checked)
                    {
                        MainForm.gPFXCertificateName = strTempCert;
                        MainForm.gPFXPassword = strTempCertPassword;
                    }
                    if (checkBoxChangeRootSitePort.Checked || checkBoxPFXCertificate.Checked)
                    {
                        // The port text is stored as typed, not as the parsed number. Example:
                        // "0080" passes validation as 80 but is saved as "0080".
                        MainForm.gIISRootSitePort = inputRootSiteHTTPPort;
                        MainForm.gIISRootSiteHTTPSPort = inputRootSiteHTTPSPort;
                        if (checkBoxHTTPSOnly.Checked)
                        {
                            MainForm.gRootSiteHttpsEnableOnly = "1";
                        }
                        else
                        {
                            MainForm.gRootSiteHttpsEnableOnly = "0";
                        }
                    }
                    if (MainForm.WriteWebIniCfg())
                    {
                        labelSubmitStatus.Text = "Success !";
                        labelSubmitStatus.ForeColor = Color.Green;
                    }
                    else
                    {
                        labelSubmitStatus.Text = "Fail !";
                        labelSubmitStatus.ForeColor = Color.Red;
                    }
                    // Reloads the saved settings into MainForm, whether or not the write
                    // succeeded.
                    MainForm.Read_Ini_IISSetting();
                }
                else
                {
                    // Shown when any checked field failed. Nothing has been stopped or changed at
                    // this point.
                    labelSubmitStatus.Text = "Please check the（*）options! ";
                    labelSubmitStatus.ForeColor = Color.Red;
                }
            }
            catch (Exception ex2)
            {
                // Any exception ends the whole apply and is only appended to MainForm.warning with
                // the code Ex10062. labelSubmitStatus shows the failure, and steps already
                // done stay done.
                MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex2.Message + " Ex10062; }\r\n";
                labelSubmitStatus.Text = "Fail !";
                labelSubmitStatus.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// The result always ends in a single IIS_TORRINOR segment. Examples: D:\ gives D:\IIS_TORRINOR, and
        /// D:\web\IIS_TORRINOR stays D:\web\IIS_TORRINOR. D:\web\IIS_TORRINOR_old becomes D:\web\IIS_TORRINOR, because
        /// any last segment containing IIS_TORRINOR is replaced.
        /// </summary>
        private void buttonIISRootPath_Click(object sender, EventArgs e)
        {
            try
            {
                // Provides the folder picker used below.
                FileAndFolderProcess fileAndFolderProcess = new FileAndFolderProcess();
                string buffer1 = "";
                // An empty result, such as a cancelled picker, leaves the path box as it was.
                buffer1 = fileAndFolderProcess.Get_FolderPath();
                if (!String.IsNullOrEmpty(buffer1))
                {
                    // Splits the chosen path on the platform separator, e.g. "D:\web\site" gives
                    // "D:", "web", "site".
                    string[] str1 = buffer1.Split(new[] { Path.DirectorySeparatorChar });
                    // A trailing backslash, as on a drive root like D:\, leaves an empty last
                    // segment, which is dropped here.
                    if (str1.Length != 0 && str1[str1.Length - 1].Length == 0)
                    {
                        // Rebuilds the path from all segments except the empty last one, e.g.
                        // "D:\" becomes "D:".
                        buffer1 = str1[0];
                        for (int index = 1; index < str1.Length - 1; ++index)
                        {
                            buffer1 = buffer1 + Path.DirectorySeparatorChar + str1[index];
                        }
                    }
                    // Splits again after the trim, so the test below sees the real last folder
                    // name.
                    str1 = buffer1.Split(new[] { Path.DirectorySeparatorChar });
                    // The test is case-sensitive. A last folder whose name differs only in letter
                    // case is kept, and the fixed folder name is appended below it.
                    if (str1.Length != 0 && str1[str1.Length - 1].Contains("IIS_TORRINOR"))
                    {
                        buffer1 = str1[0];
                        for (int index = 1; index < str1.Length - 1; ++index)
                        {
                            buffer1 = buffer1 + Path.DirectorySeparatorChar + str1[index];
                        }
                    }
                    // Appends the fixed folder name. Example: "D:\web\site" becomes "D:\web\site\"
                    // followed by that name.
                    buffer1 = buffer1 + Path.DirectorySeparatorChar + "IIS_TORRINOR";
                    // The box is set only at the end, so an exception anywhere above leaves the
                    // previous text in place.
                    textBoxIISRootPath.Text = buffer1;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wired to the settings group's Enter event and does nothing.
        /// </summary>
        private void groupBoxSettingIIS_Enter(object sender, EventArgs e)
        {

        }

        private void labelSubmitStatus_Click(object sender, EventArgs e)
        {

        }

        private void buttonLastStep_Click(object sender, EventArgs e)
        {
            // Going back also restarts the IIS services and the app pool, as every call to
            // Show_FirstForm does.
            Show_FirstForm();
        }

        /// <summary>
        /// The window is hidden while RunExeIISForm runs and shown again when that call returns.
        /// </summary>
        private void buttonNextStep_Click(object sender, EventArgs e)
        {
            try
            {
                // The installer option is tested first, so it wins if both radio buttons somehow
                // report checked.
                if (radioButtonInstallIIS.Checked)
                {
                    this.Visible = false;
                    // Runs the installer window. This form stays hidden until the call returns.
                    MainForm.gWebFunc.RunExeIISForm();
                    this.Visible = true;
                }
                else if (radioButtonConfigureExistWebSite.Checked)
                {
                    Show_ConfigExistIISForm();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Moves the option group up into view. The IIS services and the app pool are started each
        /// time this page is shown, and any failure is ignored.
        /// </summary>
        private void Show_FirstForm()
        {
            try
            {
                // The settings group is hidden before the option group is moved up into the same
                // area.
                groupBoxIISRootPath.Visible = false;
                groupBoxChooseOption.Visible = true;
                // Moves the option group up from its layout position so it shows inside the fixed
                // window size.
                Point point = new Point(12, 156);
                groupBoxChooseOption.Location = point;
                buttonLastStep.Visible = false;
                buttonNextStep.Visible = true;
                // Any failure here is swallowed, so the page still shows even when a service
                // cannot start.
                MainForm.gWebFunc.StartService("aspnet_state");
                MainForm.gWebFunc.StartService("WAS");
                MainForm.gWebFunc.StartService("WMSVC");
                MainForm.gWebFunc.StartService("W3SVC");
                // The pool is created before it is started, in the same order buttonSubmit_Click
                // uses.
                MainForm.gWebFunc.CreateAppPool();
                MainForm.gWebFunc.StartAppPool();

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reloads the IIS data before the panel shows and clears every status mark left by an
        /// earlier submit. The sub-site marks are also hidden.
        /// </summary>
        private void Show_ConfigExistIISForm()
        {
            try
            {
                // Refreshes the site list first. This raises the selection handler, which fills
                // the fields before the page becomes visible.
                UpdateIISInfo();

                groupBoxIISRootPath.Visible = true;
                Point point = new Point(12, 134);
                // Puts the settings group at the same position it was given at layout time.
                groupBoxIISRootPath.Location = point;
                groupBoxChooseOption.Visible = false;
                buttonLastStep.Visible = true;
                buttonNextStep.Visible = false;
                // These marks are cleared again after UpdateIISInfo, so the page always opens with
                // no marks.
                labelIISRootSiteNumStatus.Text = "";
                labelIISRootSiteNameStatus.Text = "";
                labelIISRootSitePathStatus.Text = "";
                labelIISRootSiteHTTPPortStatus.Text = "";
                labelIISRootSiteHTTPSPortStatus.Text = "";
                labelPFXCertificateStatus.Text = "";
                labelSubmitStatus.Text = "";
                labelSubSiteNameStatus.Text = "";
                labelSubSitePathStatus.Text = "";
                labelSubSiteNameStatus.Visible = false;
                labelSubSitePathStatus.Visible = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Walks the IIS directory tree depth first and writes every property of each web server
        /// and virtual directory entry to MainForm.warning.
        /// </summary>
        private void ShowEntry(DirectoryEntry entry)
        {
            try
            {
                string str1 = "";
                // Each level builds its own text from its direct children and logs it after the
                // recursive calls return, so deeper levels are logged before their parent.
                foreach (DirectoryEntry child in entry.Children)
                {
                    if (child.SchemaClassName == "IIsWebServer")
                    {
                        // ServerComment is read without a null check. If it is missing, ToString
                        // throws and the catch drops this level's text.
                        str1 = str1 + child.SchemaClassName + "：" + child.Properties["ServerComment"].Value.ToString();
                        str1 += "\r\n";
                        str1 += "***************IIsWebServer******Start*************************";
                        str1 += "\r\n";
                        foreach (object propertyName in child.Properties.PropertyNames)
                        {
                            // Each property becomes a "name:value" line. A null value is written
                            // as an empty string.
                            str1 = str1 + propertyName?.ToString() + ":" + child.Properties[propertyName.ToString()].Value?.ToString();
                            str1 += "\r\n";
                        }
                        str1 += "***************IIsWebServer******End*************************";
                        str1 += "\r\n";
                    }
                    else if (child.SchemaClassName == "IIsWebVirtualDir")
                    {
                        str1 = str1 + child.SchemaClassName + "：" + child.Name;
                        str1 += "\r\n";
                        str1 += "***************IIsWebVirtualDir******Start*************************";
                        str1 += "\r\n";
                        foreach (object propertyName in child.Properties.PropertyNames)
                        {
                            str1 = str1 + propertyName?.ToString() + ":" + child.Properties[propertyName.ToString()].Value?.ToString();
                            str1 += "\r\n";
                        }
                        str1 += "**************IIsWebVirtualDir*******End*************************";
                        str1 += "\r\n";
                    }
                    else { }

                    // Recurses into every child, whatever its schema class.
                    this.ShowEntry(child);
                }
                // One log line per tree level, stamped with the time of logging.
                MainForm.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + str1 + " }\r\n";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Refills the site list from MainForm.GetIISInfo. It selects the site whose name equals
        /// gIISRootSiteName, or "Add New Web Site" when none matches. The combo index is used
        /// directly as the array slot, which holds only while the filled slots start at 0 with no
        /// gaps.
        /// </summary>
        private void UpdateIISInfo()
        {
            try
            {
                // Defaults to slot 0 until a matching name is found.
                int index1 = 0;
                bool bFound = false;
                // Clearing the items sets SelectedIndex to -1, so the assignment further down
                // always counts as a change.
                comboBoxIISRootSiteNum.Items.Clear();
                // Reloads MainForm's site tables from IIS before they are read.
                MainForm.GetIISInfo();
                for (int index2 = 0; index2 < 50; ++index2)
                {
                    if (!String.IsNullOrEmpty(MainForm.gRootSiteNum[index2]))
                    {
                        comboBoxIISRootSiteNum.Items.Add(MainForm.gRootSiteNum[index2]);
                        // The loop does not stop at a match, so when two slots share the
                        // configured name, the later one is selected.
                        if (MainForm.gRootSiteName[index2] == MainForm.gIISRootSiteName)
                        {
                            index1 = index2;
                            bFound = true;
                        }
                    }
                }
                for (int index2 = 0; index2 < 50; ++index2)
                {
                    if (!String.IsNullOrEmpty(MainForm.gVirSiteName[index1, index2])) { }
                }

                // The new-site item is always the last entry in the list.
                comboBoxIISRootSiteNum.Items.Add("Add New Web Site");
                if (!bFound) {
                    // The new-site item sits right after the filled slots. So its index also
                    // points at the first slot after them, and that slot is read for the fields
                    // below.
                    index1 = comboBoxIISRootSiteNum.Items.Count - 1;
                }
                // After Items.Clear the index is -1, so setting it here always raises
                // comboBoxIISRootSiteNum_SelectedIndexChanged. That handler checks and locks the
                // four change boxes and fills name, path and ports. The lines below then set the
                // same fields again.
                comboBoxIISRootSiteNum.SelectedIndex = index1;
                // These assignments repeat what the selection handler just did, using index1
                // directly.
                textBoxIISRootSiteName.Text = MainForm.gRootSiteName[index1];

                textBoxIISRootPath.Text = MainForm.gRootSitePath[index1];
                // Only column 0, the site's first HTTP binding, is shown. An empty entry unchecks
                // Enable Http.
                if(MainForm.gRootSitePort[index1, 0].Length > 0)
                {
                    textBoxIISRootSiteHTTPPort.Text = MainForm.gRootSitePort[index1, 0];
                    checkBoxEnableHttp.Checked = true;
                }
                else
                {
                    textBoxIISRootSiteHTTPPort.Text = "";
                    checkBoxEnableHttp.Checked = false;
                }

                // HTTPS follows the same rule with gRootSiteHTTPSPort, using its first binding.
                if (MainForm.gRootSiteHTTPSPort[index1, 0].Length > 0)
                {
                    textBoxIISRootSiteHTTPSPort.Text = MainForm.gRootSiteHTTPSPort[index1, 0];
                    checkBoxEnableHttps.Checked = true;
                }
                else
                {
                    textBoxIISRootSiteHTTPSPort.Text = "";
                    checkBoxEnableHttps.Checked = false;
                }

                // The stored certificate and password belong to the configured site, so they are
                // shown only when that site was found.
                if (bFound)
                {
                    if (MainForm.gPFXCertificateName.Length > 0)
                    {
                        // "server.pfx" is the default certificate and is shown by a label instead
                        // of its file name. An empty stored name is shown the same way.
                        if (MainForm.gPFXCertificateName == "server.pfx")
                        {
                            textBoxPFXCertificate.Text = "TORRINOR Server PFX Certificate";
                        }
                        else
                        {
                            textBoxPFXCertificate.Text = MainForm.gPFXCertificateName;
                        }
                    }
                    else
                    {
                        textBoxPFXCertificate.Text = "TORRINOR Server PFX Certificate";
                    }
                    // The stored password is shown in the masked box, as it is in the ini
                    // settings.
                    textBoxPFXCertificatePassword.Text = MainForm.gPFXPassword;
                }
                else
                {
                    textBoxPFXCertificate.Text = "";
                    textBoxPFXCertificatePassword.Text = "";
                }

                if (bFound)
                {
                    // The stored redirect flag counts only when it is exactly "1". Any other value
                    // unchecks the box.
                    if (MainForm.gRootSiteHttpsEnableOnly == "1")
                    {
                        checkBoxHTTPSOnly.Checked = true;
                    }
                    else
                    {
                        checkBoxHTTPSOnly.Checked = false;
                    }
                }
                else
                {
                    checkBoxHTTPSOnly.Checked = false;
                }



                // A matched site clears gIISRootSiteState. Without a match, the message asking for
                // a new site stays in gIISRootSiteState, where the selection handler shows it
                // again.
                if (bFound)
                {
                    // An empty state text leaves the label blank, even though its colour is set to
                    // green.
                    MainForm.gIISRootSiteState = "";
                    labelIISState.Text = MainForm.gIISRootSiteState;
                    labelIISState.ForeColor = Color.LimeGreen;
                }
                else
                {
                    // This message is kept in MainForm.gIISRootSiteState for later selection
                    // changes to show.
                    MainForm.gIISRootSiteState = "Existing IIS Settings, Please Add a New Website!";
                    labelIISState.Text = MainForm.gIISRootSiteState;
                    labelIISState.ForeColor = Color.Red;
                }
            }
            catch (Exception) { }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing raises FormClosed, which shows MainForm again.
                Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Every selection checks the name, path, certificate and port boxes and disables them, so
        /// each submit reapplies all four groups. When their state changes, their CheckedChanged
        /// handlers run here. They make the fields editable, and the certificate handler also
        /// empties the certificate box.
        /// </summary>
        private void comboBoxIISRootSiteNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Every mark and the submit status are cleared on each selection, including the
                // one UpdateIISInfo triggers.
                labelIISRootSiteNumStatus.Text = "";
                labelIISRootSiteNameStatus.Text = "";
                labelIISRootSitePathStatus.Text = "";
                labelIISRootSiteHTTPPortStatus.Text = "";
                labelIISRootSiteHTTPSPortStatus.Text = "";
                labelPFXCertificateStatus.Text = "";
                labelSubSiteNameStatus.Text = "";
                labelSubSitePathStatus.Text = "";
                labelSubmitStatus.Text = "";

                for (int index = 0; index < 50; ++index)
                {
                    if (!String.IsNullOrEmpty(MainForm.gVirSiteName[comboBoxIISRootSiteNum.SelectedIndex, index])) { }
                }

                // SelectedIndex is used as the slot. When the new-site item is selected, this
                // reads the first slot after the listed sites.
                textBoxIISRootSiteName.Text = MainForm.gRootSiteName[comboBoxIISRootSiteNum.SelectedIndex];
                textBoxIISRootPath.Text = MainForm.gRootSitePath[comboBoxIISRootSiteNum.SelectedIndex];

                // The HTTP port box gets the first binding of the selected slot. An empty port
                // unchecks Enable Http, whose handler then checks Enable Https.
                textBoxIISRootSiteHTTPPort.Text = MainForm.gRootSitePort[comboBoxIISRootSiteNum.SelectedIndex, 0];
                if (textBoxIISRootSiteHTTPPort.Text.Length > 0)
                {
                    checkBoxEnableHttp.Checked = true;
                }
                else
                {
                    checkBoxEnableHttp.Checked = false;
                }

                // The HTTPS port box and checkbox follow the same rule, and either box can end up
                // checked through the other's handler.
                textBoxIISRootSiteHTTPSPort.Text = MainForm.gRootSiteHTTPSPort[comboBoxIISRootSiteNum.SelectedIndex, 0];
                if (textBoxIISRootSiteHTTPSPort.Text.Length > 0)
                {
                    checkBoxEnableHttps.Checked = true;
                }
                else
                {
                    checkBoxEnableHttps.Checked = false;
                }

                // Checking the name box makes the name editable through its handler, and disabling
                // it keeps the user from unticking it.
                checkBoxChangeRootSiteName.Checked = true;
                checkBoxChangeRootSiteName.Enabled = false;
                // Checking the path box shows the Change button and whitens the path box. The box
                // stays read-only, so the path changes only through the folder picker.
                checkBoxChangeRootSitePath.Checked = true;
                checkBoxChangeRootSitePath.Enabled = false;
                // Checking the certificate box shows Upload, enables "Use default PFX" and empties
                // the certificate box before the lines below fill it again.
                checkBoxPFXCertificate.Checked = true;
                checkBoxPFXCertificate.Enabled = false;
                // Checking the port box unlocks the port boxes, and the Enable boxes too unless
                // HTTPS-only is on.
                checkBoxChangeRootSitePort.Checked = true;
                checkBoxChangeRootSitePort.Enabled = false;
                // The stored certificate and HTTPS-only choices are restored only when the
                // selection is the site currently configured. Any other site, or the new-site
                // item, starts with both off.
                if (MainForm.gIISRootSiteName.Length > 0 && !comboBoxIISRootSiteNum.Text.Contains("Add New Web Site")
                    && MainForm.gIISRootSiteName == MainForm.gRootSiteName[comboBoxIISRootSiteNum.SelectedIndex])
                {
                    // A stored custom certificate name turns "Use default PFX" off, and an empty
                    // one or "server.pfx" turns it on. That box's handler then fills or empties
                    // the certificate and password fields.
                    if (MainForm.gPFXCertificateName.Length > 0 && MainForm.gPFXCertificateName != "server.pfx")
                    {
                        checkBoxUSEDefaultPFX.Checked = false;
                    }
                    else
                    {
                        checkBoxUSEDefaultPFX.Checked = true;
                    }

                    if (MainForm.gRootSiteHttpsEnableOnly == "1")
                    {
                        checkBoxHTTPSOnly.Checked = true;
                    }
                    else
                    {
                        checkBoxHTTPSOnly.Checked = false;
                    }

                    // Shows whatever state text UpdateIISInfo last stored. It is empty when the
                    // configured site was found.
                    labelIISState.Text = MainForm.gIISRootSiteState;
                    labelIISState.ForeColor = Color.LimeGreen;
                }
                else
                {
                    // Unchecking HTTPS-only re-enables the two Enable boxes. Unchecking "Use
                    // default PFX" empties the certificate and password boxes.
                    checkBoxHTTPSOnly.Checked = false;
                    checkBoxUSEDefaultPFX.Checked = false;
                    // With a configured site, choosing any other item blanks the label. With none,
                    // the stored state message stays in red.
                    if (MainForm.gIISRootSiteName.Length > 0)
                    {
                        labelIISState.Text = "";
                        labelIISState.ForeColor = Color.Red;
                    }
                    else
                    {
                        labelIISState.Text = MainForm.gIISRootSiteState;
                        labelIISState.ForeColor = Color.Red;
                    }
                }
            }
            catch (Exception) { }
        }

        private void RunBatCMD()
        {
            try
            {
                // The first attempt starts IISInstall.bat from the current directory through the
                // shell with the runas verb and the argument "10", and waits for it to finish.
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.Verb = "runas";
                process.StartInfo.WorkingDirectory = System.Environment.CurrentDirectory;
                process.StartInfo.FileName = "IISInstall.bat";
                process.StartInfo.Arguments = string.Format("10");
                process.StartInfo.CreateNoWindow = false;
                process.Start();
                process.WaitForExit();
                process.Close();
            }
            catch (Exception) { }

            // The second attempt runs whether or not the first one succeeded or threw, and its own
            // exceptions are swallowed as well.
            try
            {
                // Starts cmd.exe with the runas verb and sends it the full path of the same batch
                // file to run.
                string path = "C:\\Windows\\System32\\cmd.exe";
                string batPath = System.Environment.CurrentDirectory + "\\IISInstall.bat";

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = path;
                p.StartInfo.Verb = "runas";
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = false;
                p.Start();

                p.StandardInput.WriteLine(batPath);
                p.StandardInput.AutoFlush = true;

                // Reads output lines and appends them to result until a line reads as empty, then
                // sends "exit" and waits.
                string output = p.StandardOutput.ReadLine();
                string result = output;
                while (output != "")
                {
                    output = p.StandardOutput.ReadLine();
                    result += output;
                }

                p.StandardInput.WriteLine("exit");
                p.StandardInput.AutoFlush = true;

                p.WaitForExit();
                p.Close();
            }
            catch (Exception) { }
        }

        private void labelIISSiteNumStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The hint is attached only when the mouse enters the label. The label is empty until a
        /// submit marks the field.
        /// </summary>
        private void labelIISSiteNumStatus_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string str1 = "";
                str1 += "This cannot be empty,Choose the right site num Or Verify that IIS is installed !";
                Display_HelpNote(labelIISRootSiteNumStatus, str1);
            }
            catch (Exception) { }
        }

        private void Display_HelpNote(Control con, string str)
        {
            try
            {
                // A new ToolTip is created on every call. ShowAlways lets it appear even when the
                // form is not the active window.
                ToolTip t = new ToolTip();
                t.ShowAlways = true;
                t.SetToolTip(con, str);
            }
            catch (Exception) { }
        }

        private void labelIISRootPathStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same hint pattern for the root path status label.
        /// </summary>
        private void labelIISRootPathStatus_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string str1 = "";
                str1 += "This cannot be empty !";
                Display_HelpNote(labelIISRootSitePathStatus, str1);
            }
            catch (Exception) { }
        }

        private void labelOldVirSiteNameStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The hint for the sub-site name label points the user back to the first page to choose
        /// creating a new site.
        /// </summary>
        private void labelOldVirSiteNameStatus_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string str1 = "";
                str1 += "This cannot be empty !If it is empty , please back to laststep ,choose Create New Web Site Option!";
                Display_HelpNote(labelSubSiteNameStatus, str1);
            }
            catch (Exception) { }
        }

        private void labelNewVirSiteNameStatus_Click(object sender, EventArgs e)
        {

        }

        private void labelNewVirSitePathStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hint for the sub-site path label.
        /// </summary>
        private void labelNewVirSitePathStatus_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string str1 = "";
                str1 += "This cannot be empty !";
                Display_HelpNote(labelSubSitePathStatus, str1);
            }
            catch (Exception) { }
        }

        private void labelIISRootSiteNameStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hint for the root site name label.
        /// </summary>
        private void labelIISRootSiteNameStatus_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string str1 = "";
                str1 += "This cannot be empty !";
                Display_HelpNote(labelIISRootSiteNameStatus, str1);
            }
            catch (Exception) { }
        }

        private void checkBoxChangeRootSiteName_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The checkbox decides whether the name box is editable: checked gives editable,
                // unchecked gives read-only.
                if (checkBoxChangeRootSiteName.Checked)
                {
                    textBoxIISRootSiteName.ReadOnly = false;
                }
                else
                {
                    textBoxIISRootSiteName.ReadOnly = true;
                }

            }
            catch (Exception) { }

        }

        private void checkBoxChangeRootSitePath_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxChangeRootSitePath.Checked)
                {
                    // The Change button is visible only while the path box is checked, and the
                    // background colour signals the same state.
                    buttonIISRootPath.Visible = true;
                    textBoxIISRootPath.BackColor = System.Drawing.SystemColors.ButtonHighlight;
                }
                else
                {
                    buttonIISRootPath.Visible = false;
                    textBoxIISRootPath.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            catch (Exception) { }
        }

        private void checkBoxChangeRootSitePort_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxChangeRootSitePort.Checked)
                {
                    // While HTTPS-only is on, the Enable boxes stay locked as
                    // checkBoxHTTPSOnly_CheckedChanged left them.
                    if (!checkBoxHTTPSOnly.Checked)
                    {
                        checkBoxEnableHttp.Enabled = true;
                        checkBoxEnableHttps.Enabled = true;
                    } 
                    // The redirect box and its two note labels follow the port box, whatever
                    // HTTPS-only holds.
                    checkBoxHTTPSOnly.Enabled = true;
                    labelHTTPSOnlyNote1.Enabled = true;
                    labelHTTPSOnlyNote2.Enabled = true;
                    textBoxIISRootSiteHTTPPort.ReadOnly = false;
                    textBoxIISRootSiteHTTPSPort.ReadOnly = false;
                }
                else
                {
                    // Unchecking locks every port control, including the Enable boxes that
                    // HTTPS-only may already have locked.
                    checkBoxEnableHttp.Enabled = false;
                    checkBoxEnableHttps.Enabled = false;
                    checkBoxHTTPSOnly.Enabled = false;
                    labelHTTPSOnlyNote1.Enabled = false;
                    labelHTTPSOnlyNote2.Enabled = false;
                    textBoxIISRootSiteHTTPPort.ReadOnly = true;
                    textBoxIISRootSiteHTTPSPort.ReadOnly = true;
                }
            }
            catch (Exception) { }
        }

        private void labelIISRootSitePortStatus_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking HTTP checks HTTPS, and the HTTPS handler does the reverse, so at least one
        /// protocol stays enabled. An empty port box gets 80 here, or 443 in the HTTPS handler.
        /// </summary>
        private void checkBoxEnableHttp_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Unchecking HTTP checks HTTPS, whose handler may then put 443 into an empty HTTPS
                // box.
                if (checkBoxEnableHttp.Checked)
                {
                    if (textBoxIISRootSiteHTTPPort.Text.Length == 0)
                    {
                        // Fills only an empty box, so a port the user typed is kept.
                        textBoxIISRootSiteHTTPPort.Text = "80";
                    }
                }
                else
                {
                    // If HTTPS is already checked, its state does not change and its handler does
                    // not run.
                    checkBoxEnableHttps.Checked = true;
                }
            }
            catch (Exception) { }
        }

        private void checkBoxEnableHttps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same rule as HTTP: the default is 443, and unchecking forces HTTP on.
                if (checkBoxEnableHttps.Checked)
                {
                    if (textBoxIISRootSiteHTTPSPort.Text.Length == 0)
                    {
                        // A typed HTTPS port is never overwritten here.
                        textBoxIISRootSiteHTTPSPort.Text = "443";
                    }
                }
                else
                {
                    checkBoxEnableHttp.Checked = true;
                }
            }
            catch (Exception) { }
        }

        private void textBoxIISRootPath_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxIISRootSiteName_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// MainForm is shown again however this window closes, so returnParant must be set by the
        /// constructor.
        /// </summary>
        private void WebIISConfigure_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close path, including the Close button and the title bar.
            returnParant.Visible = true;
        }

        /// <summary>
        /// A redirect from HTTP to HTTPS needs both bindings, so both are forced on and locked
        /// until the option is cleared.
        /// </summary>
        private void checkBoxHTTPSOnly_CheckedChanged(object sender, EventArgs e)
        {
            // This handler has no try block, so an exception from the handlers it triggers would
            // reach the caller.
            if (checkBoxHTTPSOnly.Checked)
            {
                // Both boxes are checked before they are disabled, so their handlers still run and
                // fill empty port boxes with 80 and 443.
                checkBoxEnableHttp.Checked = true;
                checkBoxEnableHttps.Checked = true;
                checkBoxEnableHttp.Enabled = false;
                checkBoxEnableHttps.Enabled = false;
            }
            else
            {
                // Clearing the option only unlocks the boxes. It leaves both checked.
                checkBoxEnableHttp.Enabled = true;
                checkBoxEnableHttps.Enabled = true;
            }
        }

        private void textBoxIISRootSiteHTTPPort_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBoxIISRootSiteHTTPSPort_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxHTTPSOnly_MouseHover(object sender, EventArgs e)
        {

        }

        private void checkBoxHTTPSOnly_MouseEnter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When checked, the box is emptied so a file or the default must be chosen again. When
        /// unchecked, it shows the CertName stored under Setting in the ini file, or a fixed label
        /// when none is stored.
        /// </summary>
        private void checkBoxPFXCertificate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checking the box makes the path editable through Upload and the password box
                // writable.
                if (checkBoxPFXCertificate.Checked)
                {
                    buttonPFXCertificate.Visible = true;
                    checkBoxUSEDefaultPFX.Enabled = true;
                    textBoxPFXCertificate.Text = "";
                    textBoxPFXCertificate.BackColor = System.Drawing.SystemColors.ButtonHighlight;
                    textBoxPFXCertificatePassword.ReadOnly = false;
                }
                else
                {
                    buttonPFXCertificate.Visible = false;
                    checkBoxUSEDefaultPFX.Enabled = false;
                    // Reads CertName from the Setting section of the ini file held by
                    // MainForm.gLicense.
                    string cert = MainForm.gLicense.gIni.ReadValue("Setting", "CertName");
                    // A non-empty stored name is shown as it is. Only an empty one is replaced by
                    // the fixed label.
                    if (cert.Length > 0) { }
                    else { cert = "TORRINOR Default PFX Certificate"; }
                    textBoxPFXCertificate.Text = cert;
                    textBoxPFXCertificate.BackColor = System.Drawing.SystemColors.Control;
                    // The password becomes read-only again, but its text is left as it was.
                    textBoxPFXCertificatePassword.ReadOnly = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// "server.pfx" in any letter case is kept for the default certificate and is refused.
        /// Example: "Server.PFX" scores 10 matches and is cleared.
        /// </summary>
        private void buttonPFXCertificate_Click(object sender, EventArgs e)
        { 
            try
            {
                string inputPFXCertificatePath = "";
                // The dialog allows a single file and starts in the current directory, which is
                // where the Tls folder is looked up.
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.InitialDirectory = Environment.CurrentDirectory;
                dialog.Multiselect = false;
                dialog.Title = "Please Choose File";
                // Lists only files with the .PFX extension.
                dialog.Filter = "All Files(*.PFX)|*.PFX";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The full path of the chosen file is what goes into the certificate box.
                    inputPFXCertificatePath = dialog.FileName;

                    // Splits on both slash kinds, so the last element is the bare file name used
                    // for the Tls folder.
                    string[] nameArray = inputPFXCertificatePath.Split(new[] { '\\', '/' });
                    if (nameArray.Length != 0)
                    {
                        string certName = nameArray[nameArray.Length - 1];
                        // The length test keeps the ten character reads below inside the string.
                        if (certName.Length == "server.pfx".Length)
                        {
                            int contain = 0;
                            // Each position is compared in both letter cases, so only a name
                            // matching in all ten positions is refused.
                            if (certName[0] == 's' || certName[0] == 'S') contain++;
                            if (certName[1] == 'e' || certName[1] == 'E') contain++;
                            if (certName[2] == 'r' || certName[2] == 'R') contain++;
                            if (certName[3] == 'v' || certName[3] == 'V') contain++;
                            if (certName[4] == 'e' || certName[4] == 'E') contain++;
                            if (certName[5] == 'r' || certName[5] == 'R') contain++;
                            if (certName[6] == '.') contain++;
                            if (certName[7] == 'p' || certName[7] == 'P') contain++;
                            if (certName[8] == 'f' || certName[8] == 'F') contain++;
                            if (certName[9] == 'x' || certName[9] == 'X') contain++;
                            if (contain == 10)
                            {
                                MessageBox.Show("Certificate filename is same with TORRINOR default filename,please modify filename!", "Error");
                                certName = "";
                                inputPFXCertificatePath = "";
                            }
                        }

                        // Builds the relative target, e.g. "site.pfx" gives "Tls\site.pfx", the
                        // same path buttonSubmit_Click copies to.
                        string pfxDir = "Tls\\" + certName;
                        // An existing file of the same name in the Tls folder is overwritten at
                        // submit only if the user agrees here. Answering No drops the choice.
                        if (File.Exists(pfxDir))
                        {
                            DialogResult resultTemp = MessageBox.Show("File is already exist, would you like to replace it?", "Warning", MessageBoxButtons.YesNo);
                            // Yes keeps the chosen path, so submit overwrites the existing file.
                            // Any other answer clears the choice.
                            if (resultTemp == DialogResult.Yes)
                            {
                            }
                            else
                            {
                                inputPFXCertificatePath = "";
                            }
                        }
                    }
                }

                // This also runs when the dialog is cancelled or a name was refused, leaving the
                // box empty.
                textBoxPFXCertificate.Text = inputPFXCertificatePath;
            }
            catch (Exception) { }
        }

        private void textBoxPFXCertificate_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void labellabelPFXCertificatePassword_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unchecking empties both fields, so a custom certificate and its password must be entered
        /// again.
        /// </summary>
        private void checkBoxUSEDefaultPFX_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The default case fills both boxes with the fixed label and the default password.
                if (checkBoxUSEDefaultPFX.Checked)
                {
                    // This label is what UpdateIISInfo also shows for a stored "server.pfx".
                    textBoxPFXCertificate.Text = "TORRINOR Server PFX Certificate";
                    textBoxPFXCertificatePassword.Text = MainForm.gLicense.Get_DefaultPassword();
                }
                else
                {
                    // Both boxes are emptied, and the submit check then marks the empty
                    // certificate box.
                    textBoxPFXCertificate.Text = "";
                    textBoxPFXCertificatePassword.Text = "";
                }
            }
            catch (Exception) { }
        }

        private void textBoxPFXCertificatePassword_TextChanged(object sender, EventArgs e)
        {

        }

        private void radioButtonCreateNewWebSite_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Picks the lowest HTTP port from 80, and the lowest HTTPS port from 443, that no slot of
        /// gRootSitePort or gRootSiteHTTPSPort uses. Example: with HTTP ports 80 and 81 in use, the
        /// box gets 82. Each search looks only at its own table. A stored port that is not an
        /// integer throws, which stops the fill after name, path and checkboxes are already set.
        /// </summary>
        private void buttonAutoFillSetting_Click(object sender, EventArgs e)
        {
            try
            {
                // portS and sportS hold the candidate ports. notUse records whether the current
                // candidate was free of every slot.
                int portTemp = 0;
                int portS = 80;
                bool notUse = false;
                int sportTemp = 0;
                int sportS = 443;
                // The name and path are fixed values, overwriting whatever the user typed.
                textBoxIISRootSiteName.Text = "MSM Enterprise Website";
                textBoxIISRootPath.Text = "C:\\IIS_TORRINOR";
                // Its handler fills the certificate box with the fixed label and the password box
                // with the default password.
                checkBoxUSEDefaultPFX.Checked = true;
                // Its handler checks and locks both Enable boxes. They may put 80 and 443 into
                // empty boxes, but the searches below overwrite both.
                checkBoxHTTPSOnly.Checked = true;

                // The HTTP search starts again from 80 on every click.
                portS = 80;
                // When every port from the start value up to 65534 is in use, the loop ends with
                // 65535.
                for (; portS < 65535; portS++)
                {
                    notUse = true;
                    // Every one of the 50 by 50 slots is scanned for each candidate, and the scan
                    // stops at the first match.
                    for (int i = 0; i < 50; i++)
                    {
                        for (int j = 0; j < 50; j++)
                        {
                            if (MainForm.gRootSitePort[i, j].Length > 0)
                            {
                                portTemp = Convert.ToInt32(MainForm.gRootSitePort[i, j]);
                                if (portTemp == portS)
                                {
                                    notUse = false;
                                    break;
                                }
                            }
                        }
                        if (!notUse) break;
                    }
                    // The first candidate that no slot matched ends the search.
                    if (notUse) break;
                }
                textBoxIISRootSiteHTTPPort.Text = portS.ToString();

                // Example: with 443 used as an HTTPS port and 444 free, the HTTPS box gets 444,
                // whatever HTTP ports are in use.
                sportS = 443;
                for (; sportS < 65535; sportS++)
                {
                    notUse = true;
                    for (int i = 0; i < 50; i++)
                    {
                        for (int j = 0; j < 50; j++)
                        {
                            if (MainForm.gRootSiteHTTPSPort[i, j].Length > 0)
                            {
                                sportTemp = Convert.ToInt32(MainForm.gRootSiteHTTPSPort[i, j]);
                                if (sportTemp == sportS)
                                {
                                    notUse = false;
                                    break;
                                }
                            }
                        }
                        if (!notUse) break;
                    }
                    if (notUse) break;
                }
                // The HTTPS box gets the port found, or 65535 if every candidate up to 65534 was
                // taken.
                textBoxIISRootSiteHTTPSPort.Text = sportS.ToString();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// HTTPS-only is checked before the ports are cleared. Its handler turns both Enable boxes
        /// on, and their handlers may put 80 and 443 into empty boxes. The two lines at the end
        /// empty them again, so submit marks both ports until the user types them.
        /// </summary>
        private void buttonAutoFillSettingWithoutPort_Click(object sender, EventArgs e)
        {
            try
            {
                // Fills the same fixed name and path as buttonAutoFillSetting_Click.
                textBoxIISRootSiteName.Text = "MSM Enterprise Website";
                textBoxIISRootPath.Text = "C:\\IIS_TORRINOR";
                // Checking this box fills the fixed certificate label and the default password
                // through its handler.
                checkBoxUSEDefaultPFX.Checked = true;
                checkBoxHTTPSOnly.Checked = true;

                textBoxIISRootSiteHTTPPort.Text = "";
                textBoxIISRootSiteHTTPSPort.Text = "";
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed in either case, after the container.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its position, size and starting state, and wires each event
        /// to its handler above. The starting states matter: the settings group is hidden, the
        /// option group sits below the visible area, and the port, path, name and certificate boxes
        /// start read-only. The Enable, redirect and port change boxes also start disabled, and the
        /// handlers change these states later. ClientSize is larger than the size
        /// WebIISConfigure_Load sets.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebIISConfigure));
            this.buttonSubmit = new System.Windows.Forms.Button();
            this.buttonIISRootPath = new System.Windows.Forms.Button();
            this.textBoxIISRootPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelIISVersion = new System.Windows.Forms.Label();
            this.groupBoxIISRootPath = new System.Windows.Forms.GroupBox();
            this.labelIISState = new System.Windows.Forms.Label();
            this.buttonAutoFillSettingWithoutPort = new System.Windows.Forms.Button();
            this.buttonAutoFillSetting = new System.Windows.Forms.Button();
            this.checkBoxUSEDefaultPFX = new System.Windows.Forms.CheckBox();
            this.textBoxPFXCertificatePassword = new System.Windows.Forms.TextBox();
            this.labelPFXCertificatePasswordStatus = new System.Windows.Forms.Label();
            this.labellabelPFXCertificatePassword = new System.Windows.Forms.Label();
            this.checkBoxPFXCertificate = new System.Windows.Forms.CheckBox();
            this.labelPFXCertificateStatus = new System.Windows.Forms.Label();
            this.textBoxPFXCertificate = new System.Windows.Forms.TextBox();
            this.buttonPFXCertificate = new System.Windows.Forms.Button();
            this.labelHTTPSOnlyNote2 = new System.Windows.Forms.Label();
            this.labelHTTPSOnlyNote1 = new System.Windows.Forms.Label();
            this.checkBoxHTTPSOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableHttps = new System.Windows.Forms.CheckBox();
            this.labelIISRootSiteHTTPSPortStatus = new System.Windows.Forms.Label();
            this.textBoxIISRootSiteHTTPSPort = new System.Windows.Forms.TextBox();
            this.checkBoxEnableHttp = new System.Windows.Forms.CheckBox();
            this.labelIISRootSiteHTTPPortStatus = new System.Windows.Forms.Label();
            this.textBoxIISRootSiteHTTPPort = new System.Windows.Forms.TextBox();
            this.checkBoxChangeRootSitePort = new System.Windows.Forms.CheckBox();
            this.labelIISRootSiteNameStatus = new System.Windows.Forms.Label();
            this.checkBoxChangeRootSitePath = new System.Windows.Forms.CheckBox();
            this.checkBoxChangeRootSiteName = new System.Windows.Forms.CheckBox();
            this.textBoxIISRootSiteName = new System.Windows.Forms.TextBox();
            this.labelIISRootSiteNumStatus = new System.Windows.Forms.Label();
            this.labelSubSiteNameStatus = new System.Windows.Forms.Label();
            this.labelSubmitStatus = new System.Windows.Forms.Label();
            this.labelSubSitePathStatus = new System.Windows.Forms.Label();
            this.labelIISRootSitePathStatus = new System.Windows.Forms.Label();
            this.labelIISRootSIteNum = new System.Windows.Forms.Label();
            this.comboBoxIISRootSiteNum = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxChooseOption = new System.Windows.Forms.GroupBox();
            this.radioButtonInstallIIS = new System.Windows.Forms.RadioButton();
            this.radioButtonConfigureExistWebSite = new System.Windows.Forms.RadioButton();
            this.buttonNextStep = new System.Windows.Forms.Button();
            this.buttonLastStep = new System.Windows.Forms.Button();
            this.pictureBoxIxbeNixBanner = new System.Windows.Forms.PictureBox();
            this.groupBoxIISRootPath.SuspendLayout();
            this.groupBoxChooseOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIxbeNixBanner)).BeginInit();
            this.SuspendLayout();
            // buttonSubmit
            this.buttonSubmit.Location = new System.Drawing.Point(312, 349);
            this.buttonSubmit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonSubmit.Name = "buttonSubmit";
            this.buttonSubmit.Size = new System.Drawing.Size(154, 28);
            this.buttonSubmit.TabIndex = 0;
            this.buttonSubmit.Text = "Submit Configure";
            this.buttonSubmit.UseVisualStyleBackColor = true;
            this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
            // buttonIISRootPath
            this.buttonIISRootPath.Location = new System.Drawing.Point(633, 113);
            this.buttonIISRootPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonIISRootPath.Name = "buttonIISRootPath";
            this.buttonIISRootPath.Size = new System.Drawing.Size(75, 25);
            this.buttonIISRootPath.TabIndex = 1;
            this.buttonIISRootPath.Text = "Change";
            this.buttonIISRootPath.UseVisualStyleBackColor = true;
            this.buttonIISRootPath.Visible = false;
            this.buttonIISRootPath.Click += new System.EventHandler(this.buttonIISRootPath_Click);
            // textBoxIISRootPath
            this.textBoxIISRootPath.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxIISRootPath.Location = new System.Drawing.Point(168, 113);
            this.textBoxIISRootPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxIISRootPath.Name = "textBoxIISRootPath";
            this.textBoxIISRootPath.ReadOnly = true;
            this.textBoxIISRootPath.Size = new System.Drawing.Size(459, 26);
            this.textBoxIISRootPath.TabIndex = 6;
            this.textBoxIISRootPath.TextChanged += new System.EventHandler(this.textBoxIISRootPath_TextChanged);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(177, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "IIS Version:";
            // labelIISVersion
            this.labelIISVersion.AutoSize = true;
            this.labelIISVersion.Location = new System.Drawing.Point(296, 103);
            this.labelIISVersion.Name = "labelIISVersion";
            this.labelIISVersion.Size = new System.Drawing.Size(240, 16);
            this.labelIISVersion.TabIndex = 9;
            this.labelIISVersion.Text = "No install Or UnKnown Version";
            // groupBoxIISRootPath
            this.groupBoxIISRootPath.Controls.Add(this.labelIISState);
            this.groupBoxIISRootPath.Controls.Add(this.buttonAutoFillSettingWithoutPort);
            this.groupBoxIISRootPath.Controls.Add(this.buttonAutoFillSetting);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxUSEDefaultPFX);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxPFXCertificatePassword);
            this.groupBoxIISRootPath.Controls.Add(this.labelPFXCertificatePasswordStatus);
            this.groupBoxIISRootPath.Controls.Add(this.labellabelPFXCertificatePassword);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxPFXCertificate);
            this.groupBoxIISRootPath.Controls.Add(this.labelPFXCertificateStatus);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxPFXCertificate);
            this.groupBoxIISRootPath.Controls.Add(this.buttonPFXCertificate);
            this.groupBoxIISRootPath.Controls.Add(this.labelHTTPSOnlyNote2);
            this.groupBoxIISRootPath.Controls.Add(this.labelHTTPSOnlyNote1);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxHTTPSOnly);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxEnableHttps);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSiteHTTPSPortStatus);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxIISRootSiteHTTPSPort);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxEnableHttp);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSiteHTTPPortStatus);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxIISRootSiteHTTPPort);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxChangeRootSitePort);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSiteNameStatus);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxChangeRootSitePath);
            this.groupBoxIISRootPath.Controls.Add(this.checkBoxChangeRootSiteName);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxIISRootSiteName);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSiteNumStatus);
            this.groupBoxIISRootPath.Controls.Add(this.labelSubSiteNameStatus);
            this.groupBoxIISRootPath.Controls.Add(this.labelSubmitStatus);
            this.groupBoxIISRootPath.Controls.Add(this.labelSubSitePathStatus);
            this.groupBoxIISRootPath.Controls.Add(this.buttonSubmit);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSitePathStatus);
            this.groupBoxIISRootPath.Controls.Add(this.labelIISRootSIteNum);
            this.groupBoxIISRootPath.Controls.Add(this.textBoxIISRootPath);
            this.groupBoxIISRootPath.Controls.Add(this.buttonIISRootPath);
            this.groupBoxIISRootPath.Controls.Add(this.comboBoxIISRootSiteNum);
            this.groupBoxIISRootPath.Location = new System.Drawing.Point(12, 134);
            this.groupBoxIISRootPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxIISRootPath.Name = "groupBoxIISRootPath";
            this.groupBoxIISRootPath.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxIISRootPath.Size = new System.Drawing.Size(826, 391);
            this.groupBoxIISRootPath.TabIndex = 10;
            this.groupBoxIISRootPath.TabStop = false;
            this.groupBoxIISRootPath.Visible = false;
            this.groupBoxIISRootPath.Enter += new System.EventHandler(this.groupBoxSettingIIS_Enter);
            // labelIISState
            this.labelIISState.AutoSize = true;
            this.labelIISState.Location = new System.Drawing.Point(165, 21);
            this.labelIISState.Name = "labelIISState";
            this.labelIISState.Size = new System.Drawing.Size(40, 16);
            this.labelIISState.TabIndex = 48;
            this.labelIISState.Text = "    ";
            // buttonAutoFillSettingWithoutPort
            this.buttonAutoFillSettingWithoutPort.Location = new System.Drawing.Point(623, 41);
            this.buttonAutoFillSettingWithoutPort.Name = "buttonAutoFillSettingWithoutPort";
            this.buttonAutoFillSettingWithoutPort.Size = new System.Drawing.Size(133, 66);
            this.buttonAutoFillSettingWithoutPort.TabIndex = 47;
            this.buttonAutoFillSettingWithoutPort.Text = "Auto Configuration Manual Ports";
            this.buttonAutoFillSettingWithoutPort.UseVisualStyleBackColor = true;
            this.buttonAutoFillSettingWithoutPort.Click += new System.EventHandler(this.buttonAutoFillSettingWithoutPort_Click);
            // buttonAutoFillSetting
            this.buttonAutoFillSetting.Location = new System.Drawing.Point(473, 41);
            this.buttonAutoFillSetting.Name = "buttonAutoFillSetting";
            this.buttonAutoFillSetting.Size = new System.Drawing.Size(128, 66);
            this.buttonAutoFillSetting.TabIndex = 46;
            this.buttonAutoFillSetting.Text = "Auto Configuration";
            this.buttonAutoFillSetting.UseVisualStyleBackColor = true;
            this.buttonAutoFillSetting.Click += new System.EventHandler(this.buttonAutoFillSetting_Click);
            // checkBoxUSEDefaultPFX
            this.checkBoxUSEDefaultPFX.AutoSize = true;
            this.checkBoxUSEDefaultPFX.Enabled = false;
            this.checkBoxUSEDefaultPFX.Location = new System.Drawing.Point(648, 149);
            this.checkBoxUSEDefaultPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxUSEDefaultPFX.Name = "checkBoxUSEDefaultPFX";
            this.checkBoxUSEDefaultPFX.Size = new System.Drawing.Size(147, 20);
            this.checkBoxUSEDefaultPFX.TabIndex = 45;
            this.checkBoxUSEDefaultPFX.Text = "Use default PFX";
            this.checkBoxUSEDefaultPFX.UseVisualStyleBackColor = true;
            this.checkBoxUSEDefaultPFX.CheckedChanged += new System.EventHandler(this.checkBoxUSEDefaultPFX_CheckedChanged);
            // textBoxPFXCertificatePassword
            this.textBoxPFXCertificatePassword.Location = new System.Drawing.Point(168, 177);
            this.textBoxPFXCertificatePassword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxPFXCertificatePassword.MaxLength = 128;
            this.textBoxPFXCertificatePassword.Name = "textBoxPFXCertificatePassword";
            this.textBoxPFXCertificatePassword.ReadOnly = true;
            this.textBoxPFXCertificatePassword.Size = new System.Drawing.Size(190, 26);
            this.textBoxPFXCertificatePassword.TabIndex = 44;
            this.textBoxPFXCertificatePassword.UseSystemPasswordChar = true;
            this.textBoxPFXCertificatePassword.TextChanged += new System.EventHandler(this.textBoxPFXCertificatePassword_TextChanged);
            // labelPFXCertificatePasswordStatus
            this.labelPFXCertificatePasswordStatus.AutoSize = true;
            this.labelPFXCertificatePasswordStatus.Location = new System.Drawing.Point(366, 183);
            this.labelPFXCertificatePasswordStatus.Name = "labelPFXCertificatePasswordStatus";
            this.labelPFXCertificatePasswordStatus.Size = new System.Drawing.Size(48, 16);
            this.labelPFXCertificatePasswordStatus.TabIndex = 43;
            this.labelPFXCertificatePasswordStatus.Text = "     ";
            // labellabelPFXCertificatePassword
            this.labellabelPFXCertificatePassword.AutoSize = true;
            this.labellabelPFXCertificatePassword.Location = new System.Drawing.Point(84, 180);
            this.labellabelPFXCertificatePassword.Name = "labellabelPFXCertificatePassword";
            this.labellabelPFXCertificatePassword.Size = new System.Drawing.Size(80, 16);
            this.labellabelPFXCertificatePassword.TabIndex = 42;
            this.labellabelPFXCertificatePassword.Text = "Password:";
            this.labellabelPFXCertificatePassword.Click += new System.EventHandler(this.labellabelPFXCertificatePassword_Click);
            // checkBoxPFXCertificate
            this.checkBoxPFXCertificate.AutoSize = true;
            this.checkBoxPFXCertificate.Location = new System.Drawing.Point(13, 150);
            this.checkBoxPFXCertificate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxPFXCertificate.Name = "checkBoxPFXCertificate";
            this.checkBoxPFXCertificate.Size = new System.Drawing.Size(155, 20);
            this.checkBoxPFXCertificate.TabIndex = 40;
            this.checkBoxPFXCertificate.Text = "SSL Certificate:";
            this.checkBoxPFXCertificate.UseVisualStyleBackColor = true;
            this.checkBoxPFXCertificate.CheckedChanged += new System.EventHandler(this.checkBoxPFXCertificate_CheckedChanged);
            // labelPFXCertificateStatus
            this.labelPFXCertificateStatus.AutoSize = true;
            this.labelPFXCertificateStatus.Location = new System.Drawing.Point(592, 151);
            this.labelPFXCertificateStatus.Name = "labelPFXCertificateStatus";
            this.labelPFXCertificateStatus.Size = new System.Drawing.Size(48, 16);
            this.labelPFXCertificateStatus.TabIndex = 39;
            this.labelPFXCertificateStatus.Text = "     ";
            // textBoxPFXCertificate
            this.textBoxPFXCertificate.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPFXCertificate.Location = new System.Drawing.Point(168, 146);
            this.textBoxPFXCertificate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxPFXCertificate.Name = "textBoxPFXCertificate";
            this.textBoxPFXCertificate.ReadOnly = true;
            this.textBoxPFXCertificate.Size = new System.Drawing.Size(336, 26);
            this.textBoxPFXCertificate.TabIndex = 38;
            this.textBoxPFXCertificate.TextChanged += new System.EventHandler(this.textBoxPFXCertificate_TextChanged);
            // buttonPFXCertificate
            this.buttonPFXCertificate.Location = new System.Drawing.Point(511, 146);
            this.buttonPFXCertificate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonPFXCertificate.Name = "buttonPFXCertificate";
            this.buttonPFXCertificate.Size = new System.Drawing.Size(75, 25);
            this.buttonPFXCertificate.TabIndex = 37;
            this.buttonPFXCertificate.Text = "Upload";
            this.buttonPFXCertificate.UseVisualStyleBackColor = true;
            this.buttonPFXCertificate.Visible = false;
            this.buttonPFXCertificate.Click += new System.EventHandler(this.buttonPFXCertificate_Click);
            // labelHTTPSOnlyNote2
            this.labelHTTPSOnlyNote2.AutoSize = true;
            this.labelHTTPSOnlyNote2.Enabled = false;
            this.labelHTTPSOnlyNote2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelHTTPSOnlyNote2.Location = new System.Drawing.Point(371, 265);
            this.labelHTTPSOnlyNote2.Name = "labelHTTPSOnlyNote2";
            this.labelHTTPSOnlyNote2.Size = new System.Drawing.Size(385, 14);
            this.labelHTTPSOnlyNote2.TabIndex = 36;
            this.labelHTTPSOnlyNote2.Text = " (e.g. http:\\\\127.0.0.1) to HTTPS (https:\\\\127.0.0.1))";
            // labelHTTPSOnlyNote1
            this.labelHTTPSOnlyNote1.AutoSize = true;
            this.labelHTTPSOnlyNote1.Enabled = false;
            this.labelHTTPSOnlyNote1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelHTTPSOnlyNote1.Location = new System.Drawing.Point(377, 247);
            this.labelHTTPSOnlyNote1.Name = "labelHTTPSOnlyNote1";
            this.labelHTTPSOnlyNote1.Size = new System.Drawing.Size(357, 14);
            this.labelHTTPSOnlyNote1.TabIndex = 35;
            this.labelHTTPSOnlyNote1.Text = "(redirect all insecure HTTP requests on Root Site ";
            // checkBoxHTTPSOnly
            this.checkBoxHTTPSOnly.AutoSize = true;
            this.checkBoxHTTPSOnly.Enabled = false;
            this.checkBoxHTTPSOnly.Location = new System.Drawing.Point(168, 245);
            this.checkBoxHTTPSOnly.Name = "checkBoxHTTPSOnly";
            this.checkBoxHTTPSOnly.Size = new System.Drawing.Size(203, 20);
            this.checkBoxHTTPSOnly.TabIndex = 34;
            this.checkBoxHTTPSOnly.Text = "Redirect HTTP to HTTPS";
            this.checkBoxHTTPSOnly.UseVisualStyleBackColor = true;
            this.checkBoxHTTPSOnly.CheckedChanged += new System.EventHandler(this.checkBoxHTTPSOnly_CheckedChanged);
            this.checkBoxHTTPSOnly.MouseEnter += new System.EventHandler(this.checkBoxHTTPSOnly_MouseEnter);
            this.checkBoxHTTPSOnly.MouseHover += new System.EventHandler(this.checkBoxHTTPSOnly_MouseHover);
            // checkBoxEnableHttps
            this.checkBoxEnableHttps.AutoSize = true;
            this.checkBoxEnableHttps.Enabled = false;
            this.checkBoxEnableHttps.Location = new System.Drawing.Point(393, 213);
            this.checkBoxEnableHttps.Name = "checkBoxEnableHttps";
            this.checkBoxEnableHttps.Size = new System.Drawing.Size(123, 20);
            this.checkBoxEnableHttps.TabIndex = 33;
            this.checkBoxEnableHttps.Text = "Enable Https";
            this.checkBoxEnableHttps.UseVisualStyleBackColor = true;
            this.checkBoxEnableHttps.CheckedChanged += new System.EventHandler(this.checkBoxEnableHttps_CheckedChanged);
            // labelIISRootSiteHTTPSPortStatus
            this.labelIISRootSiteHTTPSPortStatus.AutoSize = true;
            this.labelIISRootSiteHTTPSPortStatus.Location = new System.Drawing.Point(576, 215);
            this.labelIISRootSiteHTTPSPortStatus.Name = "labelIISRootSiteHTTPSPortStatus";
            this.labelIISRootSiteHTTPSPortStatus.Size = new System.Drawing.Size(40, 16);
            this.labelIISRootSiteHTTPSPortStatus.TabIndex = 32;
            this.labelIISRootSiteHTTPSPortStatus.Text = "    ";
            // textBoxIISRootSiteHTTPSPort
            this.textBoxIISRootSiteHTTPSPort.Location = new System.Drawing.Point(523, 210);
            this.textBoxIISRootSiteHTTPSPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxIISRootSiteHTTPSPort.MaxLength = 5;
            this.textBoxIISRootSiteHTTPSPort.Name = "textBoxIISRootSiteHTTPSPort";
            this.textBoxIISRootSiteHTTPSPort.ReadOnly = true;
            this.textBoxIISRootSiteHTTPSPort.Size = new System.Drawing.Size(48, 26);
            this.textBoxIISRootSiteHTTPSPort.TabIndex = 31;
            this.textBoxIISRootSiteHTTPSPort.TextChanged += new System.EventHandler(this.textBoxIISRootSiteHTTPSPort_TextChanged);
            // checkBoxEnableHttp
            this.checkBoxEnableHttp.AutoSize = true;
            this.checkBoxEnableHttp.Enabled = false;
            this.checkBoxEnableHttp.Location = new System.Drawing.Point(168, 212);
            this.checkBoxEnableHttp.Name = "checkBoxEnableHttp";
            this.checkBoxEnableHttp.Size = new System.Drawing.Size(115, 20);
            this.checkBoxEnableHttp.TabIndex = 30;
            this.checkBoxEnableHttp.Text = "Enable Http";
            this.checkBoxEnableHttp.UseVisualStyleBackColor = true;
            this.checkBoxEnableHttp.CheckedChanged += new System.EventHandler(this.checkBoxEnableHttp_CheckedChanged);
            // labelIISRootSiteHTTPPortStatus
            this.labelIISRootSiteHTTPPortStatus.AutoSize = true;
            this.labelIISRootSiteHTTPPortStatus.Location = new System.Drawing.Point(343, 214);
            this.labelIISRootSiteHTTPPortStatus.Name = "labelIISRootSiteHTTPPortStatus";
            this.labelIISRootSiteHTTPPortStatus.Size = new System.Drawing.Size(40, 16);
            this.labelIISRootSiteHTTPPortStatus.TabIndex = 29;
            this.labelIISRootSiteHTTPPortStatus.Text = "    ";
            this.labelIISRootSiteHTTPPortStatus.Click += new System.EventHandler(this.labelIISRootSitePortStatus_Click);
            // textBoxIISRootSiteHTTPPort
            this.textBoxIISRootSiteHTTPPort.Enabled = false;
            this.textBoxIISRootSiteHTTPPort.Location = new System.Drawing.Point(287, 209);
            this.textBoxIISRootSiteHTTPPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxIISRootSiteHTTPPort.MaxLength = 5;
            this.textBoxIISRootSiteHTTPPort.Name = "textBoxIISRootSiteHTTPPort";
            this.textBoxIISRootSiteHTTPPort.ReadOnly = true;
            this.textBoxIISRootSiteHTTPPort.Size = new System.Drawing.Size(50, 26);
            this.textBoxIISRootSiteHTTPPort.TabIndex = 28;
            this.textBoxIISRootSiteHTTPPort.TextChanged += new System.EventHandler(this.textBoxIISRootSiteHTTPPort_TextChanged);
            // checkBoxChangeRootSitePort
            this.checkBoxChangeRootSitePort.AutoSize = true;
            this.checkBoxChangeRootSitePort.Enabled = false;
            this.checkBoxChangeRootSitePort.Location = new System.Drawing.Point(13, 211);
            this.checkBoxChangeRootSitePort.Name = "checkBoxChangeRootSitePort";
            this.checkBoxChangeRootSitePort.Size = new System.Drawing.Size(147, 20);
            this.checkBoxChangeRootSitePort.TabIndex = 27;
            this.checkBoxChangeRootSitePort.Text = "Root Site Port:";
            this.checkBoxChangeRootSitePort.UseVisualStyleBackColor = true;
            this.checkBoxChangeRootSitePort.CheckedChanged += new System.EventHandler(this.checkBoxChangeRootSitePort_CheckedChanged);
            // labelIISRootSiteNameStatus
            this.labelIISRootSiteNameStatus.AutoSize = true;
            this.labelIISRootSiteNameStatus.Location = new System.Drawing.Point(364, 86);
            this.labelIISRootSiteNameStatus.Name = "labelIISRootSiteNameStatus";
            this.labelIISRootSiteNameStatus.Size = new System.Drawing.Size(48, 16);
            this.labelIISRootSiteNameStatus.TabIndex = 26;
            this.labelIISRootSiteNameStatus.Text = "     ";
            this.labelIISRootSiteNameStatus.Click += new System.EventHandler(this.labelIISRootSiteNameStatus_Click);
            this.labelIISRootSiteNameStatus.MouseEnter += new System.EventHandler(this.labelIISRootSiteNameStatus_MouseEnter);
            // checkBoxChangeRootSitePath
            this.checkBoxChangeRootSitePath.AutoSize = true;
            this.checkBoxChangeRootSitePath.Location = new System.Drawing.Point(13, 117);
            this.checkBoxChangeRootSitePath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxChangeRootSitePath.Name = "checkBoxChangeRootSitePath";
            this.checkBoxChangeRootSitePath.Size = new System.Drawing.Size(147, 20);
            this.checkBoxChangeRootSitePath.TabIndex = 24;
            this.checkBoxChangeRootSitePath.Text = "Root Site Path:";
            this.checkBoxChangeRootSitePath.UseVisualStyleBackColor = true;
            this.checkBoxChangeRootSitePath.CheckedChanged += new System.EventHandler(this.checkBoxChangeRootSitePath_CheckedChanged);
            // checkBoxChangeRootSiteName
            this.checkBoxChangeRootSiteName.AutoSize = true;
            this.checkBoxChangeRootSiteName.Location = new System.Drawing.Point(13, 84);
            this.checkBoxChangeRootSiteName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxChangeRootSiteName.Name = "checkBoxChangeRootSiteName";
            this.checkBoxChangeRootSiteName.Size = new System.Drawing.Size(147, 20);
            this.checkBoxChangeRootSiteName.TabIndex = 22;
            this.checkBoxChangeRootSiteName.Text = "Root Site Name:";
            this.checkBoxChangeRootSiteName.UseVisualStyleBackColor = true;
            this.checkBoxChangeRootSiteName.CheckedChanged += new System.EventHandler(this.checkBoxChangeRootSiteName_CheckedChanged);
            // textBoxIISRootSiteName
            this.textBoxIISRootSiteName.Location = new System.Drawing.Point(168, 81);
            this.textBoxIISRootSiteName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxIISRootSiteName.MaxLength = 128;
            this.textBoxIISRootSiteName.Name = "textBoxIISRootSiteName";
            this.textBoxIISRootSiteName.ReadOnly = true;
            this.textBoxIISRootSiteName.Size = new System.Drawing.Size(190, 26);
            this.textBoxIISRootSiteName.TabIndex = 20;
            this.textBoxIISRootSiteName.TextChanged += new System.EventHandler(this.textBoxIISRootSiteName_TextChanged);
            // labelIISRootSiteNumStatus
            this.labelIISRootSiteNumStatus.AutoSize = true;
            this.labelIISRootSiteNumStatus.Location = new System.Drawing.Point(364, 53);
            this.labelIISRootSiteNumStatus.Name = "labelIISRootSiteNumStatus";
            this.labelIISRootSiteNumStatus.Size = new System.Drawing.Size(48, 16);
            this.labelIISRootSiteNumStatus.TabIndex = 18;
            this.labelIISRootSiteNumStatus.Text = "     ";
            this.labelIISRootSiteNumStatus.Click += new System.EventHandler(this.labelIISSiteNumStatus_Click);
            this.labelIISRootSiteNumStatus.MouseEnter += new System.EventHandler(this.labelIISSiteNumStatus_MouseEnter);
            // labelSubSiteNameStatus
            this.labelSubSiteNameStatus.AutoSize = true;
            this.labelSubSiteNameStatus.Location = new System.Drawing.Point(367, 287);
            this.labelSubSiteNameStatus.Name = "labelSubSiteNameStatus";
            this.labelSubSiteNameStatus.Size = new System.Drawing.Size(56, 16);
            this.labelSubSiteNameStatus.TabIndex = 17;
            this.labelSubSiteNameStatus.Text = "      ";
            this.labelSubSiteNameStatus.Click += new System.EventHandler(this.labelOldVirSiteNameStatus_Click);
            this.labelSubSiteNameStatus.MouseEnter += new System.EventHandler(this.labelOldVirSiteNameStatus_MouseEnter);
            // labelSubmitStatus
            this.labelSubmitStatus.AutoSize = true;
            this.labelSubmitStatus.Location = new System.Drawing.Point(508, 355);
            this.labelSubmitStatus.Name = "labelSubmitStatus";
            this.labelSubmitStatus.Size = new System.Drawing.Size(48, 16);
            this.labelSubmitStatus.TabIndex = 13;
            this.labelSubmitStatus.Text = "     ";
            this.labelSubmitStatus.Click += new System.EventHandler(this.labelSubmitStatus_Click);
            // labelSubSitePathStatus
            this.labelSubSitePathStatus.AutoSize = true;
            this.labelSubSitePathStatus.Location = new System.Drawing.Point(704, 320);
            this.labelSubSitePathStatus.Name = "labelSubSitePathStatus";
            this.labelSubSitePathStatus.Size = new System.Drawing.Size(56, 16);
            this.labelSubSitePathStatus.TabIndex = 16;
            this.labelSubSitePathStatus.Text = "      ";
            this.labelSubSitePathStatus.Click += new System.EventHandler(this.labelNewVirSitePathStatus_Click);
            this.labelSubSitePathStatus.MouseEnter += new System.EventHandler(this.labelNewVirSitePathStatus_MouseEnter);
            // labelIISRootSitePathStatus
            this.labelIISRootSitePathStatus.AutoSize = true;
            this.labelIISRootSitePathStatus.Location = new System.Drawing.Point(715, 117);
            this.labelIISRootSitePathStatus.Name = "labelIISRootSitePathStatus";
            this.labelIISRootSitePathStatus.Size = new System.Drawing.Size(48, 16);
            this.labelIISRootSitePathStatus.TabIndex = 11;
            this.labelIISRootSitePathStatus.Text = "     ";
            this.labelIISRootSitePathStatus.Click += new System.EventHandler(this.labelIISRootPathStatus_Click);
            this.labelIISRootSitePathStatus.MouseEnter += new System.EventHandler(this.labelIISRootPathStatus_MouseEnter);
            // labelIISRootSIteNum
            this.labelIISRootSIteNum.AutoSize = true;
            this.labelIISRootSIteNum.Location = new System.Drawing.Point(14, 52);
            this.labelIISRootSIteNum.Name = "labelIISRootSIteNum";
            this.labelIISRootSIteNum.Size = new System.Drawing.Size(120, 16);
            this.labelIISRootSIteNum.TabIndex = 1;
            this.labelIISRootSIteNum.Text = "Root Site Num:";
            // comboBoxIISRootSiteNum
            this.comboBoxIISRootSiteNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIISRootSiteNum.FormattingEnabled = true;
            this.comboBoxIISRootSiteNum.Location = new System.Drawing.Point(168, 49);
            this.comboBoxIISRootSiteNum.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboBoxIISRootSiteNum.Name = "comboBoxIISRootSiteNum";
            this.comboBoxIISRootSiteNum.Size = new System.Drawing.Size(190, 24);
            this.comboBoxIISRootSiteNum.TabIndex = 0;
            this.comboBoxIISRootSiteNum.SelectedIndexChanged += new System.EventHandler(this.comboBoxIISRootSiteNum_SelectedIndexChanged);
            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(746, 534);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 33);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // groupBoxChooseOption
            this.groupBoxChooseOption.Controls.Add(this.radioButtonInstallIIS);
            this.groupBoxChooseOption.Controls.Add(this.radioButtonConfigureExistWebSite);
            this.groupBoxChooseOption.Location = new System.Drawing.Point(12, 589);
            this.groupBoxChooseOption.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxChooseOption.Name = "groupBoxChooseOption";
            this.groupBoxChooseOption.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxChooseOption.Size = new System.Drawing.Size(826, 128);
            this.groupBoxChooseOption.TabIndex = 12;
            this.groupBoxChooseOption.TabStop = false;
            // radioButtonInstallIIS
            this.radioButtonInstallIIS.AutoSize = true;
            this.radioButtonInstallIIS.Checked = true;
            this.radioButtonInstallIIS.Location = new System.Drawing.Point(22, 25);
            this.radioButtonInstallIIS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonInstallIIS.Name = "radioButtonInstallIIS";
            this.radioButtonInstallIIS.Size = new System.Drawing.Size(170, 20);
            this.radioButtonInstallIIS.TabIndex = 3;
            this.radioButtonInstallIIS.TabStop = true;
            this.radioButtonInstallIIS.Text = "Install IIS Server";
            this.radioButtonInstallIIS.UseVisualStyleBackColor = true;
            // radioButtonConfigureExistWebSite
            this.radioButtonConfigureExistWebSite.AutoSize = true;
            this.radioButtonConfigureExistWebSite.Location = new System.Drawing.Point(22, 66);
            this.radioButtonConfigureExistWebSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonConfigureExistWebSite.Name = "radioButtonConfigureExistWebSite";
            this.radioButtonConfigureExistWebSite.Size = new System.Drawing.Size(162, 20);
            this.radioButtonConfigureExistWebSite.TabIndex = 2;
            this.radioButtonConfigureExistWebSite.Text = "Configure WebSite";
            this.radioButtonConfigureExistWebSite.UseVisualStyleBackColor = true;
            // buttonNextStep
            this.buttonNextStep.Location = new System.Drawing.Point(633, 534);
            this.buttonNextStep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonNextStep.Name = "buttonNextStep";
            this.buttonNextStep.Size = new System.Drawing.Size(89, 33);
            this.buttonNextStep.TabIndex = 13;
            this.buttonNextStep.Text = "NextStep";
            this.buttonNextStep.UseVisualStyleBackColor = true;
            this.buttonNextStep.Click += new System.EventHandler(this.buttonNextStep_Click);
            // buttonLastStep
            this.buttonLastStep.Location = new System.Drawing.Point(517, 534);
            this.buttonLastStep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonLastStep.Name = "buttonLastStep";
            this.buttonLastStep.Size = new System.Drawing.Size(85, 33);
            this.buttonLastStep.TabIndex = 14;
            this.buttonLastStep.Text = "LastStep";
            this.buttonLastStep.UseVisualStyleBackColor = true;
            this.buttonLastStep.Visible = false;
            this.buttonLastStep.Click += new System.EventHandler(this.buttonLastStep_Click);
            // pictureBoxIxbeNixBanner
            this.pictureBoxIxbeNixBanner.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIxbeNixBanner.Image")));
            this.pictureBoxIxbeNixBanner.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxIxbeNixBanner.InitialImage")));
            this.pictureBoxIxbeNixBanner.Location = new System.Drawing.Point(3, 2);
            this.pictureBoxIxbeNixBanner.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBoxIxbeNixBanner.Name = "pictureBoxIxbeNixBanner";
            this.pictureBoxIxbeNixBanner.Size = new System.Drawing.Size(841, 80);
            this.pictureBoxIxbeNixBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxIxbeNixBanner.TabIndex = 16;
            this.pictureBoxIxbeNixBanner.TabStop = false;
            // WebIISConfigure
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 742);
            this.Controls.Add(this.pictureBoxIxbeNixBanner);
            this.Controls.Add(this.buttonLastStep);
            this.Controls.Add(this.buttonNextStep);
            this.Controls.Add(this.groupBoxChooseOption);
            this.Controls.Add(this.groupBoxIISRootPath);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelIISVersion);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebIISConfigure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Web IIS Configure";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WebIISConfigure_FormClosed);
            this.Load += new System.EventHandler(this.WebIISConfigure_Load);
            this.groupBoxIISRootPath.ResumeLayout(false);
            this.groupBoxIISRootPath.PerformLayout();
            this.groupBoxChooseOption.ResumeLayout(false);
            this.groupBoxChooseOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIxbeNixBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

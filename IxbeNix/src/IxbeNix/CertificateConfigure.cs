/*
 * Edits the TLS settings kept in static MainForm fields: the TLS version, whether client
 * certificate verification is on, and the certificate file name and password. Upload copies a
 * chosen PFX into the Tls folder under an msm_ prefix and keeps only the bare name in a read-only
 * text box. Check Status, Install and Submit each rebuild the path from that name and read the
 * subject and issuer common names. They pass the distinct names to Get_Cert_Count_Data, which
 * searches four Windows certificate stores. Submit writes the static settings only after that
 * check passes, or straight away when verification is off. Load must run first so the controls
 * reflect the stored state, and closing the window shows the parent form again.
 */
namespace IxbeNix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography;
    /// <summary>
    /// Settings window for the TLS version and client certificate checking. It uploads a PFX file
    /// into the Tls folder, reads its subject and issuer names, launches the import, checks the
    /// Windows stores, and writes the result into static MainForm settings.
    /// </summary>
    public class CertificateConfigure : Form
    {
        private Label label35;
        /// <summary>
        /// Masked input limited to 50 characters by InitializeComponent. Its text is handed
        /// unchanged to the X509Certificate2 constructor as the PFX password.
        /// </summary>
        private TextBox textBoxCertificatePassword;
        private CheckBox checkBoxEnableCert;
        /// <summary>
        /// Read-only, so only Upload, the default-PFX check box and Load change it. It holds the
        /// bare file name without the Tls\msm_ prefix, and each handler adds that prefix again.
        /// </summary>
        private TextBox textBoxUpdateFilePath;
        private Button buttonSubmitUpdateFile;
        private Button buttonOpenUpdateFile;
        private Label label6;
        /// <summary>
        /// A drop-down list of four fixed strings. The selected text is stored verbatim in
        /// MainForm.gTLS_Ver and matched back by exact string comparison in Load.
        /// </summary>
        private ComboBox comboBoxSSLVer;
        private Label label2;
        private CheckBox checkBoxUSEDefaultPFX;
        /// <summary>
        /// Null until the constructor assigns it. Only the FormClosed handler reads it.
        /// </summary>
        private MainForm returnParant = null;
        /// <summary>
        /// Starts disabled in InitializeComponent. Only the CheckedChanged handler of
        /// checkBoxEnableCert toggles it, so its child controls follow the verification check box.
        /// </summary>
        private GroupBox groupBoxEnableCert;
        private GroupBox groupBoxCertInfo;
        private TextBox textBoxCN3;
        private TextBox textBoxCN2;
        private TextBox textBoxCN1;
        private Label labelCN3;
        private Label labelCN2;
        private Label labelCN1;
        private Button buttonRefreshInfo;
        private Label label3;
        private Label label1;
        /// <summary>
        /// The three status boxes are read-only. Check Status writes "Success", "Fail" or nothing
        /// into the first two.
        /// </summary>
        private TextBox textBoxStatusCN3;
        private TextBox textBoxStatusCN2;
        private TextBox textBoxStatusCN1;
        private Label label4;
        private Label label5;
        private Button buttonInstallCert;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The parent form is kept so it can be shown again when this window closes.
        /// </summary>
        public CertificateConfigure(MainForm mainParant)
        {
            // Builds and wires all controls before the parent reference is stored. No handler can
            // fire until the form is shown.
            InitializeComponent();
            returnParant = mainParant;
        }

        /// <summary>
        /// Copies the chosen PFX to Tls\msm_&lt;name&gt; and puts &lt;name&gt; in the file text
        /// box. Cancelling, or refusing to replace an existing file, leaves the box empty. Any
        /// exception, such as a missing Tls folder making File.Copy throw, is swallowed and leaves
        /// the box unchanged.
        /// </summary>
        private void buttonOpenUpdateFile_Click(object sender, EventArgs e)
        {
            try
            {
                string strFilePath = "";
                // Stays empty unless the copy step is reached, and its value is what the text box
                // finally shows.
                string strFileNameNew = "";
                OpenFileDialog openFileDialog = new OpenFileDialog();

                // The dialog opens in the current directory, which is also where the Tls target
                // folder is built.
                openFileDialog.InitialDirectory = Environment.CurrentDirectory;
                openFileDialog.Multiselect = false;
                openFileDialog.Title = "Please Choose File";
                openFileDialog.Filter = "All Files(*.PFX)|*.PFX";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFilePath = openFileDialog.FileName;
                    // Splitting on both kinds of separator and taking the last piece gives the
                    // bare file name. For example, C:\certs\site.pfx gives "site.pfx".
                    string[] spArray = strFilePath.Split('\\', '/');
                    if (spArray.Length > 0)
                    {
                        string strFileNameOld = spArray[spArray.Length - 1];

                        // Refuses a file named server.pfx in any letter case, checked one
                        // character at a time. That name is reported as the default file name and
                        // may not be uploaded.
                        if (strFileNameOld.Length == 10)
                        {
                            // Counts how many of the ten positions match the reserved name. Only a
                            // full count of 10 blocks the upload.
                            int iDefaultTORRINORNameFlag = 0;

                            if (strFileNameOld[0] == 's' || strFileNameOld[0] == 'S')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[1] == 'e' || strFileNameOld[1] == 'E')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[2] == 'r' || strFileNameOld[2] == 'R')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[3] == 'v' || strFileNameOld[3] == 'V')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[4] == 'e' || strFileNameOld[4] == 'E')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[5] == 'r' || strFileNameOld[5] == 'R')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[6] == '.')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[7] == 'p' || strFileNameOld[7] == 'P')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[8] == 'f' || strFileNameOld[8] == 'F')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }
                            if (strFileNameOld[9] == 'x' || strFileNameOld[9] == 'X')
                            {
                                iDefaultTORRINORNameFlag = iDefaultTORRINORNameFlag + 1;
                            }

                            // For example, "Server.PFX" matches all ten positions and is refused.
                            // "server.pem" matches only 8, so it passes this check. Names of any
                            // other length skip the check entirely.
                            if (iDefaultTORRINORNameFlag == 10)
                            {
                                MessageBox.Show("Certificate filename is same with TORRINOR default filename,please modify filename!", "Error");

                                strFileNameOld = "";
                                strFilePath = "";
                                return;
                            }
                        }

                        // Uploaded files always live under Tls with the msm_ prefix. The text box
                        // keeps only the bare name, and every other handler rebuilds this same
                        // path from it.
                        string strFileNameNewPath = "Tls\\msm_" + strFileNameOld;

                        // The relative path resolves against the current directory, the same
                        // folder the dialog starts in.
                        if (File.Exists(strFileNameNewPath) == true)
                        {
                            DialogResult result = MessageBox.Show("File is already exist, would you like to replace it?", "Warning", MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes)
                            {

                            }
                            else
                            {
                                strFilePath = "";
                                return;
                            }
                        }
                        // Reached only when no file of that name existed or the user chose Yes. If
                        // File.Copy then throws, the catch below skips setting the text box.
                        strFileNameNew = strFileNameOld;
                        // The copy overwrites the target only after the user answered Yes above,
                        // or when no such file existed yet.
                        File.Copy(strFilePath, strFileNameNewPath, true);
                    }
                }

                // This also runs when the dialog is cancelled, which clears the text box. After an
                // exception the box keeps its old value.
                textBoxUpdateFilePath.Text = strFileNameNew;
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Returns the subject common name of the PFX at pcertpath, or an empty string when the
        /// file cannot be opened with the password or no part of the subject holds a CN= or cn=
        /// entry.
        /// </summary>
        public string Get_Cert_CNName(string pcertpath, string pcertpassword)
        {
            // Stays empty on every failure path, and callers treat an empty result as "name not
            // available".
            string strResult = "";
            try
            {
                // The PFX keys go into the machine key set and are persisted, so loading the file
                // just to read a name leaves its key stored on the machine. A wrong password or a
                // missing file throws, and the empty result is returned.
                X509Certificate2 cert = new X509Certificate2(pcertpath, pcertpassword,
                    X509KeyStorageFlags.MachineKeySet |
                    X509KeyStorageFlags.Exportable |
                    X509KeyStorageFlags.PersistKeySet);

                // Splits the distinguished name on commas and takes the first part containing cn=
                // or CN=. Only those two spellings are recognised. For example, a part "
                // CN=server01" gives "server01".
                string[] msubjectname = cert.SubjectName.Name.Split(',');

                // The loop stops at the first matching part, so a subject with several CN entries
                // yields only the earliest one in the formatted name.
                for (int i = 0; i < msubjectname.Length; i++)
                {
                    if (msubjectname[i].Contains("cn=") || msubjectname[i].Contains("CN="))
                    {
                        // Trimming first removes the space that follows each comma in the
                        // formatted name, so the result carries no leading blank.
                        string msnName = msubjectname[i].Trim();
                        msnName = msnName.Replace("cn=", "");
                        msnName = msnName.Replace("CN=", "");
                        strResult = msnName;
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }

            return strResult;
        }

        /// <summary>
        /// Returns the issuer common name in the same way. For a self-signed certificate the issuer
        /// equals the subject, so both readers return the same text, and callers then keep a single
        /// name.
        /// </summary>
        public string Get_Cert_CN_Issuer_Name(string pcertpath, string pcertpassword)
        {
            string strResult = "";
            try
            {
                // Opens the file a second time with the same key storage flags as Get_Cert_CNName,
                // and returns empty on the same failures.
                X509Certificate2 cert = new X509Certificate2(pcertpath, pcertpassword,
                    X509KeyStorageFlags.MachineKeySet |
                    X509KeyStorageFlags.Exportable |
                    X509KeyStorageFlags.PersistKeySet);

                // Same parsing as Get_Cert_CNName, applied to the issuer name instead of the
                // subject.
                string[] msubjectname = cert.IssuerName.Name.Split(',');

                for (int i = 0; i < msubjectname.Length; i++)
                {
                    if (msubjectname[i].Contains("cn=") || msubjectname[i].Contains("CN="))
                    {
                        string msnName = msubjectname[i].Trim();
                        msnName = msnName.Replace("cn=", "");
                        msnName = msnName.Replace("CN=", "");
                        strResult = msnName;
                        break;
                    }
                }
            }
            catch (Exception)
            {

            }

            return strResult;
        }
        /// <summary>
        /// Reports whether every name in the list is found in some certificate store. The stores
        /// are tried in this order: local machine personal, local machine root, current user
        /// personal, current user root. The search moves on to the next store only while the name
        /// is still unmatched. An empty list, any missing name, or any exception returns false.
        /// </summary>
        public bool Get_Cert_Count_Data(List<string> lcn)
        {
            // A null list throws on the Count read below and lands in the catch, which returns
            // false.
            try
            {
                if (lcn.Count <= 0)
                {
                    return false;
                }
                for (int i = 0; i < lcn.Count; i++)
                {
                    // Reset for each name, so every name starts its search at the first store
                    // again.
                    bool bResultfound1 = false;
                    if (!bResultfound1)
                    {
                        // A new store object is opened and closed for every name, so each lookup
                        // sees the store contents at that moment.
                        X509Store x509StorePersonalLocalMachine = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                        x509StorePersonalLocalMachine.Open(OpenFlags.ReadOnly);
                        // A match only needs the name somewhere in the subject name, and with
                        // validOnly false, expired or untrusted certificates also count.
                        X509Certificate2Collection searchedCertCollection = x509StorePersonalLocalMachine.Certificates.Find(X509FindType.FindBySubjectName, lcn[i], false);
                        x509StorePersonalLocalMachine.Close();
                        // With two names, any match in this store settles the name and the later
                        // stores are skipped. For example, with ["site01", "RootCA"], site01
                        // matching once in LocalMachine My is enough. RootCA missing there but
                        // present once in LocalMachine Root also passes.
                        if (searchedCertCollection.Count > 0)
                        {
                            bResultfound1 = true;
                        }
                        // With a single name, which is what remains when the subject and issuer
                        // names are the same, one store must hold at least two matching
                        // certificates. With two names, one match per name is enough.
                        if (lcn.Count == 1)
                        {
                            if (searchedCertCollection.Count >= 2)
                            {
                                bResultfound1 = true;
                            }
                            else
                            {
                                bResultfound1 = false;
                            }
                        }
                    }

                    if (!bResultfound1)
                    {
                        // Same search against the trusted root store of the local machine. It runs
                        // only when the personal store did not settle the name.
                        X509Store x509StoreRootLocalMachine = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
                        x509StoreRootLocalMachine.Open(OpenFlags.ReadOnly);
                        X509Certificate2Collection searchedCertCollection = x509StoreRootLocalMachine.Certificates.Find(X509FindType.FindBySubjectName, lcn[i], false);
                        x509StoreRootLocalMachine.Close();
                        if (searchedCertCollection.Count > 0)
                        {
                            bResultfound1 = true;
                        }
                        if (lcn.Count == 1)
                        {
                            if (searchedCertCollection.Count >= 2)
                            {
                                bResultfound1 = true;
                            }
                            else
                            {
                                bResultfound1 = false;
                            }
                        }
                    }

                    if (!bResultfound1)
                    {
                        // The current user stores are tried only after both local machine stores
                        // fail for this name.
                        X509Store x509StorePersonalCurrentUser = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                        x509StorePersonalCurrentUser.Open(OpenFlags.ReadWrite);
                        X509Certificate2Collection searchedCertCollection = x509StorePersonalCurrentUser.Certificates.Find(X509FindType.FindBySubjectName, lcn[i], false);
                        x509StorePersonalCurrentUser.Close();
                        if (searchedCertCollection.Count > 0)
                        {
                            bResultfound1 = true;
                        }
                        if (lcn.Count == 1)
                        {
                            if (searchedCertCollection.Count >= 2)
                            {
                                bResultfound1 = true;
                            }
                            else
                            {
                                bResultfound1 = false;
                            }
                        }
                    }

                    if (!bResultfound1)
                    {
                        // The last store tried. If it also fails, the check below ends the whole
                        // call with false.
                        X509Store x509StoreRootCurrentUser = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                        x509StoreRootCurrentUser.Open(OpenFlags.ReadWrite);
                        X509Certificate2Collection searchedCertCollection = x509StoreRootCurrentUser.Certificates.Find(X509FindType.FindBySubjectName, lcn[i], false);
                        x509StoreRootCurrentUser.Close();
                        if (searchedCertCollection.Count > 0)
                        {
                            bResultfound1 = true;
                        }
                        if (lcn.Count == 1)
                        {
                            if (searchedCertCollection.Count >= 2)
                            {
                                bResultfound1 = true;
                            }
                            else
                            {
                                bResultfound1 = false;
                            }
                        }
                    }

                    // One name missing from all four stores fails the whole list.
                    if (!bResultfound1)
                    {
                        return false;
                    }
                }
                


            }
            catch (Exception)
            {
                return false;
            }

            // Reached only when the loop finished, meaning each name was settled by one of the
            // four stores.
            return true;

        }

        /// <summary>
        /// The certificate is checked only when verification is enabled. The TLS version and the
        /// enable flag are saved either way.
        /// </summary>
        private void buttonSubmitUpdateFile_Click(object sender, EventArgs e)
        {
            

            // With verification off, none of the certificate checks run, and only the flag and the
            // TLS version are written below.
            if (checkBoxEnableCert.Checked == true)
            {
                string strFileName = textBoxUpdateFilePath.Text.Trim();
                // The password is trimmed here before both name reads and before it is stored.
                string strCertPassword = textBoxCertificatePassword.Text.Trim();

                // An empty name means no file was uploaded or the default was not chosen.
                if (strFileName.Length <= 0)
                {
                    MessageBox.Show("Please check file is not empty!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Each early return in this branch also skips saving the TLS version and the
                    // reset flag. A failed check therefore leaves every static setting unchanged.
                    return;
                }

                string strFilePath = "";
                strFilePath = "Tls\\msm_" + strFileName;

                // Each reader opens the file separately with the same path and password, so both
                // succeed or fail together for a bad password.
                string strcn1 = Get_Cert_CNName(strFilePath, strCertPassword);
                string strcn2 = Get_Cert_CN_Issuer_Name(strFilePath, strCertPassword);

                string strcninfo = "";

                if (strcn1.Length > 0)
                {
                    strcninfo = strcninfo + "CN1=" + strcn1 + " ";
                }
                if (strcn2.Length > 0)
                {
                    strcninfo = strcninfo + "CN2=" + strcn2 + " ";
                }

                // Stops when neither name could be read, which also covers a wrong password or a
                // missing file.
                if (strcninfo.Length <= 0)
                {
                    MessageBox.Show("Unknow Certificate Signed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Built from the non-empty names only. It has one entry when just one name was
                // read or both names are equal, and two entries otherwise.
                List<string> lcertcn = new List<string>();

                if (strcn1.Length > 0)
                {
                    // Removing before adding keeps the list free of duplicates, so a subject and
                    // issuer with the same name leave one entry. That triggers the stricter
                    // two-match rule in Get_Cert_Count_Data.
                    lcertcn.Remove(strcn1);
                    lcertcn.Add(strcn1);
                }

                if (strcn2.Length > 0)
                {
                    lcertcn.Remove(strcn2);
                    lcertcn.Add(strcn2);
                }

                // The store lookup uses the names from the file, so the file must already have
                // been installed for this to pass.
                if (Get_Cert_Count_Data(lcertcn) == false)
                {
                    MessageBox.Show("Check certificate status failed, please install the file again!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The password and file name are stored only after the store check passed. With
                // verification off, the previously stored values stay as they are.
                MainForm.gTLS_CertPassword = strCertPassword;
                MainForm.gTLS_CertName = strFileName;
            }
            else
            {

            }

            // Stored as the literal "Yes" or an empty string. Load compares against "Yes" exactly.
            if (checkBoxEnableCert.Checked == true)
            {
                MainForm.gTLS_CertEnable = "Yes";
            }
            else
            {
                MainForm.gTLS_CertEnable = "";
            }

            // SelectedItem is set on load from the stored version or TLS1.2, and the drop-down
            // list style means it cannot be cleared by typing.
            MainForm.gTLS_Ver = comboBoxSSLVer.SelectedItem.ToString();
            // Runs after gTLS_Ver holds the newly selected value.
            MainForm.SetSSLVer();

            // Flags the server to apply the new TLS settings. The flag is set even when only the
            // version changed.
            MainForm.gResetTLSFlag = true;

            // Reached on every path that did not return early, including when verification is off.
            MessageBox.Show("Submit successful.", "Success");
        }

        /// <summary>
        /// Empty. A changed selection takes effect only when Submit reads SelectedItem.
        /// </summary>
        private void comboBoxSSLVer_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restores the version selection, the verification flag and the stored file name from the
        /// static MainForm fields.
        /// </summary>
        private void CertificateConfigure_Load(object sender, EventArgs e)
        {
            // The stored version must be loaded before the combo box is matched against gTLS_Ver.
            MainForm.GetSSLVer();
            // Records whether the stored version string exactly matched one of the four items.
            bool seleverflag = false;
            for (int i = 0; i < comboBoxSSLVer.Items.Count; i++)
            {
                if (comboBoxSSLVer.Items[i].ToString() == MainForm.gTLS_Ver)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, whose handler does
                    // nothing.
                    comboBoxSSLVer.SelectedIndex = i;
                    seleverflag = true;
                    break;
                }
            }

            // An unknown or empty stored version falls back to TLS1.2.
            if (!seleverflag)
            {
                // Searches by text rather than index, so the fallback still works if the item
                // order changes.
                for (int i = 0; i < comboBoxSSLVer.Items.Count; i++)
                {
                    if (comboBoxSSLVer.Items[i].ToString() == "TLS1.2")
                    {
                        comboBoxSSLVer.SelectedIndex = i;
                        break;
                    }
                }
            }

            // When gHightTLSFlag is set, the version cannot be changed here.
            if (MainForm.gHightTLSFlag == true)
            {
                // Disabling stops the user changing the selection, but Submit still saves whatever
                // item is selected.
                comboBoxSSLVer.Enabled = false;
            }
            else
            {
                comboBoxSSLVer.Enabled = true;
            }

            // Any other value leaves the check box unchecked as designed, so the certificate group
            // box stays disabled.
            if (MainForm.gTLS_CertEnable == "Yes")
            {
                // Setting Checked raises CheckedChanged, which enables the certificate group box.
                checkBoxEnableCert.Checked = true;
            }

            // gTLS_CertName must not be null here, because its Length is read directly.
            if (MainForm.gTLS_CertName.Length == 0)
            {
            }
            else
            {
                // Only the file name is restored. The password box is never filled from the stored
                // password, so it must be typed again before Check Status or Submit can read a
                // protected file.
                textBoxUpdateFilePath.Text = MainForm.gTLS_CertName;
                
            }
        }

        /// <summary>
        /// Checking the box fills in the default name. Unchecking it clears both the name and the
        /// password, including a name that Upload had set.
        /// </summary>
        private void checkBoxUSEDefaultPFX_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxUSEDefaultPFX.Checked == true)
                {
                    // The other handlers resolve this name to
                    // Tls\msm_TORRINOR_Default_PFX_Certificate.pfx under the current directory. The
                    // default file is opened with an empty password.
                    textBoxUpdateFilePath.Text = "TORRINOR_Default_PFX_Certificate.pfx";
                    textBoxCertificatePassword.Text = "";
                }
                else
                {
                    // Also runs when the box is unchecked after an Upload, which drops the
                    // uploaded name from the text box.
                    textBoxUpdateFilePath.Text = "";
                    textBoxCertificatePassword.Text = "";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs however the window closes, so the parent is always made visible again.
        /// </summary>
        private void CertificateConfigure_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Brings the hidden main window back. returnParant must have been passed in as
            // non-null.
            returnParant.Visible = true;
        }

        /// <summary>
        /// Shows the subject and issuer names read from the file and reports whether the
        /// certificate stores hold them. It changes no static settings.
        /// </summary>
        private void buttonRefreshInfo_Click(object sender, EventArgs e)
        {
            //get and search certificate
            try
            {
                string strFilepath = "";
                string strPassword = "";

                // Checks the untrimmed text, so a name made only of spaces passes here.
                if (textBoxUpdateFilePath.Text.Length <= 0)
                {
                    MessageBox.Show("Please check file is not empty!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // This path is relative, so it resolves against the current directory, as do
                // the paths built in the other handlers.
                strFilepath = "Tls\\msm_" + textBoxUpdateFilePath.Text;
                // Used as typed, without trimming.
                strPassword = textBoxCertificatePassword.Text;


                string strcn1 = Get_Cert_CNName(strFilepath, strPassword);
                string strcn2 = Get_Cert_CN_Issuer_Name(strFilepath, strPassword);

                // An empty name, such as after a wrong password, clears the box and leaves its
                // status box blank below.
                textBoxCN1.Text = strcn1;
                textBoxCN2.Text = strcn2;

                List<string> lcertcn = new List<string>();

                if (strcn1.Length > 0)
                {
                    lcertcn.Remove(strcn1);
                    lcertcn.Add(strcn1);
                }

                if (strcn2.Length > 0)
                {
                    lcertcn.Remove(strcn2);
                    lcertcn.Add(strcn2);
                }

                // Cleared first so a run that fails to read any name shows no stale status.
                textBoxStatusCN1.Text = "";
                textBoxStatusCN2.Text = "";
                // The CN3 status box is cleared here and is never filled.
                textBoxStatusCN3.Text = "";

                // Both status boxes show the result for the whole list, not for each name on its
                // own.
                if (Get_Cert_Count_Data(lcertcn) == false)
                {
                    if (strcn1.Length > 0)
                    {
                        textBoxStatusCN1.Text = "Fail";
                    }
                    if (strcn2.Length > 0)
                    {
                        textBoxStatusCN2.Text = "Fail";
                    }
                }
                else
                {
                    if (strcn1.Length > 0)
                    {
                        textBoxStatusCN1.Text = "Success";
                    }
                    if (strcn2.Length > 0)
                    {
                        textBoxStatusCN2.Text = "Success";
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fires both on user clicks and when Load sets Checked to true.
        /// </summary>
        private void checkBoxEnableCert_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEnableCert.Checked == true)
            {
                groupBoxEnableCert.Enabled = true;
            }
            else
            {
                // Turning verification off disables every certificate control, including upload,
                // install and the status check.
                groupBoxEnableCert.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the names read from the file, and after confirmation opens the file with its shell
        /// handler and waits. It writes no settings, so Submit must still be pressed afterwards.
        /// </summary>
        private void buttonInstallCert_Click(object sender, EventArgs e)
        {
            try
            {
                // With verification off, the group box holding this button is disabled, so a click
                // normally cannot reach this point.
                if (checkBoxEnableCert.Checked == true)
                {

                    string strFileName = textBoxUpdateFilePath.Text.Trim();
                    string strCertPassword = textBoxCertificatePassword.Text.Trim();

                    if (strFileName.Length <= 0)
                    {
                        MessageBox.Show("Please check file is not empty!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }

                    string strFilePath = "";
                    strFilePath = "Tls\\msm_" + strFileName;

                    string strcn1 = Get_Cert_CNName(strFilePath, strCertPassword);
                    string strcn2 = Get_Cert_CN_Issuer_Name(strFilePath, strCertPassword);

                    string strcninfo = "";

                    if (strcn1.Length > 0)
                    {
                        // Line breaks put each name on its own line in the confirmation message.
                        strcninfo = strcninfo + "CN1=" + strcn1 + " \r\n";
                    }
                    if (strcn2.Length > 0)
                    {
                        strcninfo = strcninfo + "CN2=" + strcn2 + " \r\n";
                    }

                    // Stops when neither name could be read, for example after a wrong password,
                    // before anything is launched.
                    if (strcninfo.Length > 0)
                    {
                        // Installing goes ahead only after the user confirms the names read from
                        // the file.
                        DialogResult result = MessageBox.Show("Certificate issued to \r\n" + strcninfo, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (result == DialogResult.Yes)
                        {

                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Unknow Certificate Issued To", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    List<string> lcertcn = new List<string>();

                    if (strcn1.Length > 0)
                    {
                        lcertcn.Remove(strcn1);
                        lcertcn.Add(strcn1);
                    }

                    if (strcn2.Length > 0)
                    {
                        lcertcn.Remove(strcn2);
                        lcertcn.Add(strcn2);
                    }

                    ///////////////Install/////////////////////////////////////////////////
                    try
                    {
                        // A failure to start is caught by the inner handler and logged. Other
                        // exceptions in this method are swallowed by the outer catch.
                        System.Diagnostics.Process mprocess = null;
                        mprocess = new System.Diagnostics.Process();

                        // With shell execution, which is the .NET Framework default, the .pfx file
                        // is opened by its associated handler rather than run as a program.
                        mprocess.StartInfo.FileName = "Tls\\\\msm_" + strFileName;
                        mprocess.StartInfo.Arguments = "-O";
                        // With shell execution, any window shown comes from the handler that opens
                        // the file rather than from this setting.
                        mprocess.StartInfo.CreateNoWindow = false;
                        mprocess.Start();
                        // Blocks this window until the launched import window closes, so a status
                        // check run afterwards sees the stores as they are then.
                        mprocess.WaitForExit();
                    }
                    catch (Exception ex)
                    {
                        // Start failures are appended to the shared warning log with a timestamp
                        // instead of being shown to the user.
                        MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex178010; }\r\n";
                    }
                }
                else
                {

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Disposes the component container when present, then lets the base form release its
        /// controls.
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
        /// Creates, sizes and places every control, wires the event handlers, and starts the
        /// certificate group box disabled. It also fills the version list with four fixed items,
        /// which Load and Submit match by their text.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateConfigure));
            this.label35 = new System.Windows.Forms.Label();
            this.textBoxCertificatePassword = new System.Windows.Forms.TextBox();
            this.checkBoxEnableCert = new System.Windows.Forms.CheckBox();
            this.textBoxUpdateFilePath = new System.Windows.Forms.TextBox();
            this.buttonSubmitUpdateFile = new System.Windows.Forms.Button();
            this.buttonOpenUpdateFile = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSSLVer = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxUSEDefaultPFX = new System.Windows.Forms.CheckBox();
            this.groupBoxEnableCert = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonInstallCert = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxCertInfo = new System.Windows.Forms.GroupBox();
            this.textBoxStatusCN3 = new System.Windows.Forms.TextBox();
            this.textBoxStatusCN2 = new System.Windows.Forms.TextBox();
            this.textBoxStatusCN1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRefreshInfo = new System.Windows.Forms.Button();
            this.textBoxCN3 = new System.Windows.Forms.TextBox();
            this.textBoxCN2 = new System.Windows.Forms.TextBox();
            this.textBoxCN1 = new System.Windows.Forms.TextBox();
            this.labelCN3 = new System.Windows.Forms.Label();
            this.labelCN2 = new System.Windows.Forms.Label();
            this.labelCN1 = new System.Windows.Forms.Label();
            this.groupBoxEnableCert.SuspendLayout();
            this.groupBoxCertInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.Location = new System.Drawing.Point(13, 59);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(190, 22);
            this.label35.TabIndex = 44;
            this.label35.Text = "Certificate Password:";
            // 
            // textBoxCertificatePassword
            // 
            this.textBoxCertificatePassword.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCertificatePassword.Location = new System.Drawing.Point(209, 57);
            this.textBoxCertificatePassword.MaxLength = 50;
            this.textBoxCertificatePassword.Name = "textBoxCertificatePassword";
            this.textBoxCertificatePassword.Size = new System.Drawing.Size(367, 29);
            this.textBoxCertificatePassword.TabIndex = 43;
            this.textBoxCertificatePassword.UseSystemPasswordChar = true;
            // 
            // checkBoxEnableCert
            // 
            this.checkBoxEnableCert.AutoSize = true;
            this.checkBoxEnableCert.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxEnableCert.Location = new System.Drawing.Point(29, 69);
            this.checkBoxEnableCert.Name = "checkBoxEnableCert";
            this.checkBoxEnableCert.Size = new System.Drawing.Size(512, 23);
            this.checkBoxEnableCert.TabIndex = 42;
            this.checkBoxEnableCert.Text = "Enable Certificate Verification with IxveLia";
            this.checkBoxEnableCert.UseVisualStyleBackColor = true;
            this.checkBoxEnableCert.CheckedChanged += new System.EventHandler(this.checkBoxEnableCert_CheckedChanged);
            // 
            // textBoxUpdateFilePath
            // 
            this.textBoxUpdateFilePath.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxUpdateFilePath.Location = new System.Drawing.Point(156, 16);
            this.textBoxUpdateFilePath.Name = "textBoxUpdateFilePath";
            this.textBoxUpdateFilePath.ReadOnly = true;
            this.textBoxUpdateFilePath.Size = new System.Drawing.Size(420, 29);
            this.textBoxUpdateFilePath.TabIndex = 40;
            // 
            // buttonSubmitUpdateFile
            // 
            this.buttonSubmitUpdateFile.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonSubmitUpdateFile.Location = new System.Drawing.Point(336, 445);
            this.buttonSubmitUpdateFile.Name = "buttonSubmitUpdateFile";
            this.buttonSubmitUpdateFile.Size = new System.Drawing.Size(107, 32);
            this.buttonSubmitUpdateFile.TabIndex = 39;
            this.buttonSubmitUpdateFile.Text = "Submit";
            this.buttonSubmitUpdateFile.UseVisualStyleBackColor = true;
            this.buttonSubmitUpdateFile.Click += new System.EventHandler(this.buttonSubmitUpdateFile_Click);
            // 
            // buttonOpenUpdateFile
            // 
            this.buttonOpenUpdateFile.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonOpenUpdateFile.Location = new System.Drawing.Point(597, 16);
            this.buttonOpenUpdateFile.Name = "buttonOpenUpdateFile";
            this.buttonOpenUpdateFile.Size = new System.Drawing.Size(84, 29);
            this.buttonOpenUpdateFile.TabIndex = 38;
            this.buttonOpenUpdateFile.Text = "Upload";
            this.buttonOpenUpdateFile.UseVisualStyleBackColor = true;
            this.buttonOpenUpdateFile.Click += new System.EventHandler(this.buttonOpenUpdateFile_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(25, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 19);
            this.label6.TabIndex = 36;
            this.label6.Text = "SSL\\TLS:";
            // 
            // comboBoxSSLVer
            // 
            this.comboBoxSSLVer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.comboBoxSSLVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSSLVer.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxSSLVer.FormattingEnabled = true;
            this.comboBoxSSLVer.Items.AddRange(new object[] {
            "TLS1.0",
            "TLS1.1",
            "TLS1.2",
            "TLS1.3"});
            this.comboBoxSSLVer.Location = new System.Drawing.Point(128, 27);
            this.comboBoxSSLVer.Name = "comboBoxSSLVer";
            this.comboBoxSSLVer.Size = new System.Drawing.Size(121, 27);
            this.comboBoxSSLVer.TabIndex = 35;
            this.comboBoxSSLVer.SelectedIndexChanged += new System.EventHandler(this.comboBoxSSLVer_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 22);
            this.label2.TabIndex = 45;
            this.label2.Text = "Certificate File:";
            // 
            // checkBoxUSEDefaultPFX
            // 
            this.checkBoxUSEDefaultPFX.AutoSize = true;
            this.checkBoxUSEDefaultPFX.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxUSEDefaultPFX.Location = new System.Drawing.Point(693, 23);
            this.checkBoxUSEDefaultPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxUSEDefaultPFX.Name = "checkBoxUSEDefaultPFX";
            this.checkBoxUSEDefaultPFX.Size = new System.Drawing.Size(131, 18);
            this.checkBoxUSEDefaultPFX.TabIndex = 46;
            this.checkBoxUSEDefaultPFX.Text = "Use default PFX";
            this.checkBoxUSEDefaultPFX.UseVisualStyleBackColor = true;
            this.checkBoxUSEDefaultPFX.CheckedChanged += new System.EventHandler(this.checkBoxUSEDefaultPFX_CheckedChanged);
            // 
            // groupBoxEnableCert
            // 
            this.groupBoxEnableCert.Controls.Add(this.label5);
            this.groupBoxEnableCert.Controls.Add(this.buttonInstallCert);
            this.groupBoxEnableCert.Controls.Add(this.label4);
            this.groupBoxEnableCert.Controls.Add(this.groupBoxCertInfo);
            this.groupBoxEnableCert.Controls.Add(this.checkBoxUSEDefaultPFX);
            this.groupBoxEnableCert.Controls.Add(this.textBoxCertificatePassword);
            this.groupBoxEnableCert.Controls.Add(this.label2);
            this.groupBoxEnableCert.Controls.Add(this.label35);
            this.groupBoxEnableCert.Controls.Add(this.buttonOpenUpdateFile);
            this.groupBoxEnableCert.Controls.Add(this.textBoxUpdateFilePath);
            this.groupBoxEnableCert.Enabled = false;
            this.groupBoxEnableCert.Location = new System.Drawing.Point(12, 101);
            this.groupBoxEnableCert.Name = "groupBoxEnableCert";
            this.groupBoxEnableCert.Size = new System.Drawing.Size(835, 338);
            this.groupBoxEnableCert.TabIndex = 47;
            this.groupBoxEnableCert.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Green;
            this.label5.Location = new System.Drawing.Point(138, 149);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(544, 16);
            this.label5.TabIndex = 49;
            this.label5.Text = "choose second item(Place all....store)-->choose Trusted Root Certification Author" +
    "ities";
            // 
            // buttonInstallCert
            // 
            this.buttonInstallCert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonInstallCert.Location = new System.Drawing.Point(347, 92);
            this.buttonInstallCert.Name = "buttonInstallCert";
            this.buttonInstallCert.Size = new System.Drawing.Size(84, 32);
            this.buttonInstallCert.TabIndex = 48;
            this.buttonInstallCert.Text = "Install";
            this.buttonInstallCert.UseVisualStyleBackColor = true;
            this.buttonInstallCert.Click += new System.EventHandler(this.buttonInstallCert_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Green;
            this.label4.Location = new System.Drawing.Point(98, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(637, 16);
            this.label4.TabIndex = 48;
            this.label4.Text = "Note: Install certificate will pop up a program -->Local Machine--> choose file -" +
    "-> enter password --> ";
            // 
            // groupBoxCertInfo
            // 
            this.groupBoxCertInfo.Controls.Add(this.textBoxStatusCN3);
            this.groupBoxCertInfo.Controls.Add(this.textBoxStatusCN2);
            this.groupBoxCertInfo.Controls.Add(this.textBoxStatusCN1);
            this.groupBoxCertInfo.Controls.Add(this.label3);
            this.groupBoxCertInfo.Controls.Add(this.label1);
            this.groupBoxCertInfo.Controls.Add(this.buttonRefreshInfo);
            this.groupBoxCertInfo.Controls.Add(this.textBoxCN3);
            this.groupBoxCertInfo.Controls.Add(this.textBoxCN2);
            this.groupBoxCertInfo.Controls.Add(this.textBoxCN1);
            this.groupBoxCertInfo.Controls.Add(this.labelCN3);
            this.groupBoxCertInfo.Controls.Add(this.labelCN2);
            this.groupBoxCertInfo.Controls.Add(this.labelCN1);
            this.groupBoxCertInfo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxCertInfo.Location = new System.Drawing.Point(6, 168);
            this.groupBoxCertInfo.Name = "groupBoxCertInfo";
            this.groupBoxCertInfo.Size = new System.Drawing.Size(807, 164);
            this.groupBoxCertInfo.TabIndex = 47;
            this.groupBoxCertInfo.TabStop = false;
            this.groupBoxCertInfo.Text = "Certificate Info";
            // 
            // textBoxStatusCN3
            // 
            this.textBoxStatusCN3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxStatusCN3.Location = new System.Drawing.Point(535, 122);
            this.textBoxStatusCN3.Name = "textBoxStatusCN3";
            this.textBoxStatusCN3.ReadOnly = true;
            this.textBoxStatusCN3.Size = new System.Drawing.Size(91, 26);
            this.textBoxStatusCN3.TabIndex = 53;
            // 
            // textBoxStatusCN2
            // 
            this.textBoxStatusCN2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxStatusCN2.Location = new System.Drawing.Point(535, 87);
            this.textBoxStatusCN2.Name = "textBoxStatusCN2";
            this.textBoxStatusCN2.ReadOnly = true;
            this.textBoxStatusCN2.Size = new System.Drawing.Size(91, 26);
            this.textBoxStatusCN2.TabIndex = 52;
            // 
            // textBoxStatusCN1
            // 
            this.textBoxStatusCN1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxStatusCN1.Location = new System.Drawing.Point(535, 51);
            this.textBoxStatusCN1.Name = "textBoxStatusCN1";
            this.textBoxStatusCN1.ReadOnly = true;
            this.textBoxStatusCN1.Size = new System.Drawing.Size(91, 26);
            this.textBoxStatusCN1.TabIndex = 51;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(545, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 16);
            this.label3.TabIndex = 50;
            this.label3.Text = "Status";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(235, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 16);
            this.label1.TabIndex = 49;
            this.label1.Text = "Issued to";
            // 
            // buttonRefreshInfo
            // 
            this.buttonRefreshInfo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonRefreshInfo.Location = new System.Drawing.Point(643, 83);
            this.buttonRefreshInfo.Name = "buttonRefreshInfo";
            this.buttonRefreshInfo.Size = new System.Drawing.Size(149, 32);
            this.buttonRefreshInfo.TabIndex = 48;
            this.buttonRefreshInfo.Text = "Check Status";
            this.buttonRefreshInfo.UseVisualStyleBackColor = true;
            this.buttonRefreshInfo.Click += new System.EventHandler(this.buttonRefreshInfo_Click);
            // 
            // textBoxCN3
            // 
            this.textBoxCN3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxCN3.Location = new System.Drawing.Point(75, 122);
            this.textBoxCN3.Name = "textBoxCN3";
            this.textBoxCN3.ReadOnly = true;
            this.textBoxCN3.Size = new System.Drawing.Size(454, 26);
            this.textBoxCN3.TabIndex = 5;
            // 
            // textBoxCN2
            // 
            this.textBoxCN2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxCN2.Location = new System.Drawing.Point(75, 87);
            this.textBoxCN2.Name = "textBoxCN2";
            this.textBoxCN2.ReadOnly = true;
            this.textBoxCN2.Size = new System.Drawing.Size(454, 26);
            this.textBoxCN2.TabIndex = 4;
            // 
            // textBoxCN1
            // 
            this.textBoxCN1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxCN1.Location = new System.Drawing.Point(75, 51);
            this.textBoxCN1.Name = "textBoxCN1";
            this.textBoxCN1.ReadOnly = true;
            this.textBoxCN1.Size = new System.Drawing.Size(454, 26);
            this.textBoxCN1.TabIndex = 3;
            // 
            // labelCN3
            // 
            this.labelCN3.AutoSize = true;
            this.labelCN3.Location = new System.Drawing.Point(24, 122);
            this.labelCN3.Name = "labelCN3";
            this.labelCN3.Size = new System.Drawing.Size(44, 16);
            this.labelCN3.TabIndex = 2;
            this.labelCN3.Text = "CN3:";
            // 
            // labelCN2
            // 
            this.labelCN2.AutoSize = true;
            this.labelCN2.Location = new System.Drawing.Point(24, 90);
            this.labelCN2.Name = "labelCN2";
            this.labelCN2.Size = new System.Drawing.Size(44, 16);
            this.labelCN2.TabIndex = 1;
            this.labelCN2.Text = "CN2:";
            // 
            // labelCN1
            // 
            this.labelCN1.AutoSize = true;
            this.labelCN1.Location = new System.Drawing.Point(24, 56);
            this.labelCN1.Name = "labelCN1";
            this.labelCN1.Size = new System.Drawing.Size(44, 16);
            this.labelCN1.TabIndex = 0;
            this.labelCN1.Text = "CN1:";
            // 
            // CertificateConfigure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 489);
            this.Controls.Add(this.buttonSubmitUpdateFile);
            this.Controls.Add(this.groupBoxEnableCert);
            this.Controls.Add(this.checkBoxEnableCert);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxSSLVer);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CertificateConfigure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MSM Certificate Configure";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CertificateConfigure_FormClosed);
            this.Load += new System.EventHandler(this.CertificateConfigure_Load);
            this.groupBoxEnableCert.ResumeLayout(false);
            this.groupBoxEnableCert.PerformLayout();
            this.groupBoxCertInfo.ResumeLayout(false);
            this.groupBoxCertInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}

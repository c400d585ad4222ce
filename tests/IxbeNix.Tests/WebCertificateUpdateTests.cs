/*
 * Drives three of the manager's windows end to end and then checks what each left behind on disk,
 * in the ini settings behind MainForm.gLicense.gIni, or in the certificate store. Each window is
 * built and used inside Manager.Ui, and its controls and handlers are reached by name through
 * Control and Click. WaitFor pumps the message loop so window timers and background work can move
 * on. Run shells out through bash for openssl and the helper scripts. Changes made outside the
 * window (ini values, store entries, a started process) are undone in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace IxbeNix.Tests
{
    /// <summary>
    /// The manager's web site configure, certificate configure and update check, each driven through
    /// its window as the menu opens it (shown without the menu's modal loop, so the test can act on it).
    /// </summary>
    [Collection("Manager")]
    public class WebCertificateUpdateTests
    {
        /// <summary>
        /// The solution folder, found once per run; the certificate and update tests use it to
        /// locate the helper scripts under stubs.
        /// </summary>
        private static readonly string Root = FindRoot();
        private readonly Manager gManager;

        public WebCertificateUpdateTests(Manager manager)
        {
            gManager = manager;
        }

        private static string FindRoot()
        {
            // Climbs one directory at a time until IxbeNix.sln is found. TrimEnd removes a
            // trailing slash so that GetDirectoryName drops a whole level rather than only the
            // slash.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "IxbeNix.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static T Control<T>(object form, string name)
        {
            return Manager.Field<T>(form, name);
        }

        private static void Click(object form, string handler)
        {
            Manager.Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>Lets the window's timers run until the condition holds (read on the UI thread).</summary>
        private static void WaitFor(Func<bool> condition, int seconds)
        {
            // done is written inside the UI-thread callback and read by the loop. The condition is
            // polled every 100 ms until it holds or the deadline passes, and the final Assert
            // fails the test if it never held.
            bool done = false;
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done && DateTime.Now < end; Thread.Sleep(100))
            {
                Manager.Ui(() => { Application.DoEvents(); done = condition(); });
            }
            Assert.True(done);
        }

        private static string Run(string command)
        {
            // The command is wrapped in double quotes for bash -c, so callers quote their own
            // arguments with single quotes, as every call here does. Only standard output is
            // redirected.
            ProcessStartInfo info = new ProcessStartInfo("bash", "-c \"" + command + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                // The output is read to the end before WaitForExit, so a full pipe cannot stall
                // the child process. A nonzero exit code fails the test.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        [Fact]
        public void WebIISConfigure_ChecksItsEntriesThenCreatesTheSiteWithTheSettingsTheWebPartReads()
        {
            // The start itself configured the first site (Config_FirstRun) and unpacked the web package.
            int first = IISStandIn.FindSite("MSM Enterprise Website");
            Assert.True(first > 0);
            Assert.Equal("2", IISStandIn.Get("site." + first + ".state"));
            Assert.True(File.Exists(Path.Combine("C:\\IIS_TORRINOR", "MSM_IIS.ini")));

            string root = Path.Combine(gManager.Folder, "web", "IIS_TORRINOR");
            string password = MainForm.gMySQLPassword;
            WebIISConfigure form = null;
            // The database password is replaced with a known value so that the web part's reader
            // can be checked for it at the end. The original is put back right after the valid
            // submit.
            Manager.Ui(() =>
            {
                MainForm.gMySQLPassword = "Msm-Db-Pass-1";
                MainForm.gWebSetFirstRun = false;
                form = new WebIISConfigure(gManager.Form);
                form.Show();
                // Choosing the existing-site option and pressing Next step fills
                // comboBoxIISRootSiteNum. The combo box starts on the site the start configured,
                // and then its last entry is picked.
                Control<RadioButton>(form, "radioButtonConfigureExistWebSite").Checked = true;
                Click(form, "buttonNextStep_Click");
                ComboBox sites = Control<ComboBox>(form, "comboBoxIISRootSiteNum");
                Assert.Equal(first.ToString(), sites.Text);
                sites.SelectedIndex = sites.Items.Count - 1;
                Control<CheckBox>(form, "checkBoxEnableHttp").Checked = true;
                // 70000 is above the 1~65535 range and the site name is still empty. The submit
                // must therefore be refused with both fields flagged and no site added.
                Control<TextBox>(form, "textBoxIISRootSiteHTTPPort").Text = "70000";
                Click(form, "buttonSubmit_Click");
                Assert.Equal("(*)", Control<Label>(form, "labelIISRootSiteNameStatus").Text);
                Assert.Equal("(*) 1~65535", Control<Label>(form, "labelIISRootSiteHTTPPortStatus").Text);
                Assert.Equal("Please check the（*）options! ", Control<Label>(form, "labelSubmitStatus").Text);
                Assert.Single(IISStandIn.Sites());

                Control<TextBox>(form, "textBoxIISRootSiteName").Text = "IxbeNix Test Site";
                Control<TextBox>(form, "textBoxIISRootPath").Text = root;
                Control<TextBox>(form, "textBoxIISRootSiteHTTPPort").Text = "8081";
                Control<TextBox>(form, "textBoxIISRootSiteHTTPSPort").Text = "8443";
                Control<CheckBox>(form, "checkBoxUSEDefaultPFX").Checked = true;
                Control<CheckBox>(form, "checkBoxHTTPSOnly").Checked = true;
                // The valid submit uses the default PFX with HTTPS only. The site it creates is
                // checked after the window closes, including its server.pfx and a non-empty
                // certificate hash.
                Click(form, "buttonSubmit_Click");
                MainForm.gMySQLPassword = password;
                Assert.Equal("Success !", Control<Label>(form, "labelSubmitStatus").Text);
                form.Close();
            });

            int id = IISStandIn.FindSite("IxbeNix Test Site");
            // Each key is read for the new site number and compared, in order, with the expected
            // path, ports, state, pool and certificate name.
            Assert.Equal(new[] { root, "8081", "8443", "2", "TorrinorAppPool", "server.pfx" },
                new[] { "path", "port", "httpsport", "state", "pool", "cert" }.Select(k => IISStandIn.Get("site." + id + "." + k)));
            Assert.NotEqual("", IISStandIn.Get("site." + id + ".certhash"));
            Assert.Equal("IxbeNix Test Site", MainForm.gLicense.gIni.ReadValue("Setting", "SiteName"));
            Assert.Equal(root, MainForm.gLicense.gIni.ReadValue("Setting", "IISRoot"));
            Assert.True(File.Exists(Path.Combine(root, "Default.aspx")));
            Assert.Equal("8443", XDocument.Load(Path.Combine(root, "XMLConfig.xml")).Root.Element("HttpsPort").Value);

            // The web part's own reader, from the unpacked site, finds the manager's database account.
            Type reader = Assembly.LoadFrom(Path.Combine(root, "bin", "IxbeNix.Web.dll")).GetType("DES_Encrypt_Decrypt");
            // The reader is loaded from the unpacked bin folder. .appPath, the AppDomain data
            // entry ASP.NET reads as the application path, is pointed at the site root so the
            // reader finds that site's settings outside a web server. The finally block clears it
            // again.
            AppDomain.CurrentDomain.SetData(".appPath", root + "/");
            try
            {
                object settings = Activator.CreateInstance(reader);
                // Its three getters, called by name, must return the manager's server name and
                // user name and the password set earlier in this test.
                Assert.Equal(new[] { MainForm.gMySQLServerName, MainForm.gMySQLUserName, "Msm-Db-Pass-1" },
                    new[] { "GetRootServerName", "GetRootUsr", "GetRootPwd" }.Select(m => (string)Manager.Call(settings, m)));
            }
            finally
            {
                AppDomain.CurrentDomain.SetData(".appPath", null);
            }
        }

        [Fact]
        public void CertificateConfigure_RefusesAWrongPasswordThenInstallsThePfxAndSavesTheTlsSettings()
        {
            // A PFX holding a server certificate and its CA, as the upload button puts it into the Tls folder.
            string dir = Path.Combine(gManager.Folder, "pfx");
            Directory.CreateDirectory(dir);
            // Creates a 30-day CA, a server key and certificate signed by that CA, and a PKCS#12
            // file holding the key and both certificates. The PBE-SHA1-3DES and sha1 MAC options
            // select that older encryption instead of openssl's default.
            Run("cd '" + dir + "' && openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj '/CN=IxbeNix Test CA' -keyout ca.key -out ca.pem"
                + " && openssl req -newkey rsa:2048 -nodes -subj '/CN=ixbenix-test.lan' -keyout site.key -out site.csr"
                + " && openssl x509 -req -in site.csr -CA ca.pem -CAkey ca.key -CAcreateserial -days 30 -out site.pem"
                + " && openssl pkcs12 -export -out site.pfx -inkey site.key -in site.pem -certfile ca.pem -passout pass:Pfx-Pass-1"
                + " -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 2>/dev/null");
            // The file is copied under the name Tls\\msm_site.pfx, relative to the working
            // directory, and overwrites the file from any earlier run.
            File.Copy(Path.Combine(dir, "site.pfx"), "Tls\\msm_site.pfx", true);
            // The LocalMachine root store: the installed server certificate is looked for here,
            // and the finally block removes both test certificates from it.
            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            try
            {
                CertificateConfigure form = null;
                Manager.Ui(() =>
                {
                    form = new CertificateConfigure(gManager.Form);
                    form.Show();
                    Control<CheckBox>(form, "checkBoxEnableCert").Checked = true;
                    Control<TextBox>(form, "textBoxUpdateFilePath").Text = "site.pfx";
                    Control<TextBox>(form, "textBoxCertificatePassword").Text = "wrong";
                    Control<ComboBox>(form, "comboBoxSSLVer").SelectedItem = "TLS1.3";
                });
                // With the wrong password, exactly one dialog is answered, and it carries the
                // unknown-signer text.
                Assert.Equal(new[] { "Unknow Certificate Signed" }, Manager.Answering(() => Click(form, "buttonSubmitUpdateFile_Click")));

                Manager.Ui(() => Control<TextBox>(form, "textBoxCertificatePassword").Text = "Pfx-Pass-1");
                // With the right password but nothing installed yet, the status check fails and
                // asks for the file to be installed.
                Assert.Equal(new[] { "Check certificate status failed, please install the file again!" }, Manager.Answering(() => Click(form, "buttonSubmitUpdateFile_Click")));

                // The install asks for confirmation, which is answered Yes. The text it reports
                // lists the server's CN first and then the issuing CA's.
                var texts = Manager.Answering(() => Click(form, "buttonInstallCert_Click"), DialogResult.Yes);
                Assert.Equal(new[] { "Certificate issued to \r\nCN1=ixbenix-test.lan \r\nCN2=IxbeNix Test CA \r\n" }, texts);
                // Mono starts nothing for the shell-opened PFX (the code logs it); the user runs the wizard's stand-in.
                Assert.Contains("Ex178010", MainForm.oldwarning + MainForm.warning);
                Run("'" + Path.Combine(Root, "stubs", "CertificateWizard", "certificate-wizard") + "' 'Tls\\msm_site.pfx' Pfx-Pass-1 >/dev/null");
                store.Open(OpenFlags.ReadOnly);
                Assert.Single(store.Certificates.Find(X509FindType.FindBySubjectName, "ixbenix-test.lan", false));
                store.Close();

                // Once the certificates are in the root store, the same submit now succeeds.
                Assert.Equal(new[] { "Submit successful." }, Manager.Answering(() => Click(form, "buttonSubmitUpdateFile_Click")));
                Manager.Ui(() => form.Close());
                // The version, file name and enabled flag are stored as plain ini values. The
                // password is stored encrypted and is decrypted with the gLicense key before it is
                // compared.
                Assert.Equal(new[] { "TLS1.3", "site.pfx", "Yes" }, new[] { "TLS", "TLSCertName", "TLSCertEnable" }.Select(k => MainForm.gLicense.gIni.ReadValue("Setting", k)));
                string password = MainForm.gLicense.gIni.ReadValue("Setting", "TLSCertPassword");
                Assert.Equal("Pfx-Pass-1", MainForm.gLicense.Get_Data_TORRINOR_AESDecryot(password, MainForm.gLicense.Get_Data_TORRINORKey()));
                // The main window's timer restarts the service with the new settings.
                WaitFor(() => !MainForm.gResetTLSFlag, 10);
            }
            finally
            {
                store.Open(OpenFlags.ReadWrite);
                // ToList copies the matches before any removal, so the loop never changes the
                // collection it is walking. The CA and the server certificate are both matched by
                // subject text.
                foreach (X509Certificate2 c in store.Certificates.Cast<X509Certificate2>().Where(c => c.Subject.Contains("IxbeNix Test CA") || c.Subject.Contains("ixbenix-test.lan")).ToList()) store.Remove(c);
                store.Close();
            }
        }

        [Fact]
        public void CheckForUpdates_ReportsNoSiteThenFindsDownloadsChecksAndUnpacksThePackage()
        {
            // Points the update site at a local address that ends in a colon, where the first
            // check finds nothing. The finally block clears the setting again.
            MainForm.gLicense.gIni.Writue("Setting", "FirmwareWebsiteURL", "http://127.0.0.3:");
            UpgradeForm form = null;
            Manager.Ui(() =>
            {
                form = new UpgradeForm();
                form.Show();
            });
            Func<string> status = () => Control<Label>(form, "labelUpdateStatues").Text;
            Process site = null;
            try
            {
                // The button shows Check for Updates only after the window's own startup work, so
                // waiting for that text keeps the click from landing early.
                WaitFor(() => Control<Button>(form, "buttonSubmit").Text == "Check for Updates", 30);
                Manager.Ui(() => Click(form, "buttonSubmit_Click"));
                WaitFor(() => status() == "Update Unavailable", 90);

                // Starts the Python helper, which serves the site folder on port 453 of the same
                // local address. The loop then polls firmware-version.xml up to 50 times, 200 ms
                // apart (about 10 seconds), and ignores WebException until the helper answers.
                site = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "FirmwareSite", "firmware_site.py") + "\" 453 \"" + Path.Combine(gManager.Folder, "site") + "\" 127.0.0.3") { UseShellExecute = false });
                for (int i = 0; i < 50; i++, Thread.Sleep(200))
                {
                    try { using (WebClient web = new WebClient()) { web.DownloadString("http://127.0.0.3:453/firmware-version.xml"); } break; } catch (WebException) { }
                }
                // The same button steps through the whole flow: this click checks again and finds
                // the 4.90.0 package, and the next click downloads it.
                Manager.Ui(() => Click(form, "buttonSubmit_Click"));
                WaitFor(() => status() == "Update Available", 90);
                Assert.Contains("New software Ver 4.90.0", Control<TextBox>(form, "textBoxNewVersionInfo").Text);

                Manager.Ui(() => Click(form, "buttonSubmit_Click"));
                WaitFor(() => status() == "Download Successful", 120);
                Assert.Equal("Update", Control<Button>(form, "buttonSubmit").Text);
                // The download is kept as a zip and is also unpacked into a folder of the same
                // name that holds the setup program.
                Assert.True(File.Exists("C:\\MSM Download\\IxbeNix_4.90.0.zip"));
                Assert.True(File.Exists(Path.Combine("C:\\MSM Download\\", "IxbeNix_4.90.0", "IxbeNixSetup.exe")));
            }
            finally
            {
                // site stays null if the test failed before the helper started. Killing the helper
                // and waiting for it to exit frees the port for later runs.
                if (site != null) { site.Kill(); site.WaitForExit(); }
                Manager.Ui(() => form.Close());
                MainForm.gLicense.gIni.Writue("Setting", "FirmwareWebsiteURL", "");
            }
        }
    }
}

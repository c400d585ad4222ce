/*
 * Drives the dialogs that the manager's menus and forms open, inside the one running manager
 * shared through the Manager collection. ShownBy and Choosing both start a Windows Forms timer on
 * the UI thread before calling a handler. Because of this, the timer's ticks can reach a modal
 * dialog while the handler is still blocked inside it. Show and Close open and dispose modeless
 * instances on the UI thread. Each test changes real state (an ini setting, database tables, the
 * service lock file, the highsuite value) and puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxbeNix.Main.Forms;
using Xunit;

namespace IxbeNix.Tests
{
    /// <summary>The dialogs that the manager's menus open, driven in the running manager.</summary>
    [Collection("Manager")]
    public class DialogTests
    {
        private readonly Manager gManager;

        public DialogTests(Manager manager)
        {
            gManager = manager;
        }

        /// <summary>
        /// Walks up from the test binaries until a folder holds IxbeNix.sln. If it reaches the
        /// file-system root without finding one, Parent becomes null and the loop throws.
        /// </summary>
        private static string RepositoryRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "IxbeNix.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>Runs a menu handler of the main window; check sees the modal dialog it opens, which is then closed.</summary>
        private void ShownBy<T>(string handler, Action<T> check) where T : Form
        {
            // Both locals are written by the tick handler, which runs on the UI thread while the
            // handler under test waits in its modal loop.
            Exception error = null;
            bool seen = false;
            Manager.Ui(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                    // seen limits check to a single call, because ticks can still fire while the
                    // closing dialog is listed in OpenForms.
                    if (form == null || seen) return;
                    seen = true;
                    // A failing assertion is caught here rather than thrown out of the tick. It is
                    // rethrown after the UI work returns, so it fails the test instead of the
                    // message loop.
                    try { check(form); } catch (Exception ex) { error = ex; }
                    form.Close();
                };
                timer.Start();
                // The timer is stopped in finally, so a handler that throws does not leave it
                // ticking into later tests.
                try { Manager.Call(gManager.Form, handler, null, EventArgs.Empty); } finally { timer.Stop(); timer.Dispose(); }
            });
            // False means the handler returned without the dialog ever being found open.
            Assert.True(seen);
            if (error != null) throw new Exception(error.Message, error);
        }

        private static T Show<T>(Func<T> make) where T : Form
        {
            T form = null;
            // DoEvents processes the messages the new form has queued before the test goes on to
            // read its controls.
            Manager.Ui(() => { form = make(); form.Show(); Application.DoEvents(); });
            return form;
        }

        private static void Close(Form form)
        {
            Manager.Ui(() => { form.Close(); form.Dispose(); });
        }

        /// <summary>
        /// Runs a handler that asks for a folder or a file, answering that dialog with path (and any
        /// message box with its default button, through Manager.Answering); returns the boxes' texts.
        /// </summary>
        private static List<string> Choosing(string path, Action handler)
        {
            return Manager.Answering(() =>
            {
                // Every 150 ms the tick searches the open forms for one whose private owner field
                // holds a FolderBrowserDialog or FileDialog. It then completes that dialog as if
                // the user had chosen path.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) =>
                {
                    // Walks a copy of the list, because completing a dialog closes its form and so
                    // changes Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                        // Forms without the private owner field are not file or folder dialogs and
                        // are skipped.
                        if (owner == null) continue;
                        object dialog = owner.GetValue(f);
                        const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
                        if (dialog is FolderBrowserDialog)
                        {
                            ((FolderBrowserDialog)dialog).SelectedPath = path;
                            // Sets SelectedPath, then invokes the private OK handler, which ends
                            // the dialog as an OK with that folder.
                            typeof(FolderBrowserDialog).GetMethod("OnClickOKButton", any).Invoke(dialog, new object[] { null, EventArgs.Empty });
                        }
                        else if (dialog is FileDialog)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(dialog)).Text = path;
                            // Puts the path into the dialog's private file name box, then runs the
                            // open/save handler, as if the path had been typed and confirmed.
                            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", any).Invoke(dialog, new object[] { null, EventArgs.Empty });
                        }
                    }
                };
                timer.Start();
                try { handler(); } finally { timer.Stop(); timer.Dispose(); }
            });
        }

        [Fact]
        public void About_ShowsTheManagersVersion()
        {
            ShownBy<AboutForm>("aboutToolStripMenuItem_Click", form =>
                Assert.Equal("Version: " + MainForm.MSMVersion, Manager.Field<Label>(form, "labelVersion").Text));
        }

        [Fact]
        public void LicenseRegister_TheStandInServerOfTheSettingRefusesAndTheTrialStays()
        {
            int port;
            // Binding port 0 makes the system choose a free loopback port. That port is released
            // at once so the Python script can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Runs from the repository root so the relative script path resolves. Stderr is
            // redirected because the request log asserted below is read from it.
            ProcessStartInfo psi = new ProcessStartInfo("python3", "stubs/LicenseServer/license_server.py " + port)
            {
                WorkingDirectory = RepositoryRoot(),
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            Process server = Process.Start(psi);
            List<string> log = new List<string>();
            // ErrorDataReceived runs off the test thread, so the list is locked both here and
            // where it is read.
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            server.BeginErrorReadLine();
            string licenseFile = MainForm.gLicense.Get_LicenseFilePath();
            // Recorded so the test can assert that the refused registration neither created nor
            // removed the license file.
            bool hadLicense = File.Exists(licenseFile);
            LicenseRegisteForm form = Show(() => new LicenseRegisteForm());
            try
            {
                // Gives the script half a second to start listening before the first request.
                Thread.Sleep(500);
                Manager.Ui(() =>
                {
                    Manager.Field<TextBox>(form, "textBoxServerAddress").Text = "127.0.0.1:" + port;
                    // An empty key must be refused on the form itself, marking the key label with
                    // (*) and setting the status line.
                    Manager.Field<TextBox>(form, "textBoxLicense").Text = "";
                    Manager.Call(form, "buttonRegister_Click", null, EventArgs.Empty);
                    Assert.Equal("(*)", Manager.Field<Label>(form, "labelLicenseKeyStatus").Text);
                    Assert.Equal("Please check the (*) options !", Manager.Field<Label>(form, "labelDoStatus").Text);
                    Manager.Field<TextBox>(form, "textBoxLicense").Text = "ABCD-1234-EFGH-5678";
                    Manager.Call(form, "buttonRegister_Click", null, EventArgs.Empty);
                });
                // Waits up to 150 × 200 ms (30 seconds) while Get_DoItFlag still returns true.
                for (int i = 0; i < 150 && MainForm.gLicense.Get_DoItFlag(); i++) Thread.Sleep(200);
                Manager.Ui(() =>
                {
                    // Runs the form's tick by hand rather than waiting for its own timer, then
                    // reads the status that tick leaves.
                    Manager.Call(form, "timer1_Tick", null, EventArgs.Empty);
                    Assert.Equal("Register: Connect License Server Fail!", Manager.Field<Label>(form, "labelDoStatus").Text);
                });
                // The address typed into the form must have been stored in the ini Setting
                // section, even though registration failed.
                Assert.Equal("127.0.0.1:" + port, MainForm.gLicense.gIni.ReadValue("Setting", "ServerAddress"));
                // A logged POST whose line ends in 403 shows the request reached the script and
                // was refused.
                lock (log) Assert.Contains(log, line => line.Contains("\"POST / HTTP/1.") && line.EndsWith(" 403 -"));
                // Auth of -1, an unchanged license file and a device limit of 4 together show the
                // refusal left the previous license state alone.
                Assert.Equal(-1, MainForm.gLicense.Get_Auth());
                Assert.Equal(hadLicense, File.Exists(licenseFile));
                Assert.Equal(4, MainForm.gLimitDeviceSum);
            }
            finally
            {
                Close(form);
                server.Kill();
                server.WaitForExit();
            }
        }

        [Fact]
        public void SQLConfigure_BacksUpTheDatabaseAndImportsAFile()
        {
            SQLConfigure form = Show(() => new SQLConfigure());
            try
            {
                // Creates a known table so the backup has content to check. Choosing then answers
                // the backup's folder dialog with the backup folder.
                Manager.Execute("create table if not exists dialog_backup_test(i int)");
                string folder = Path.Combine(gManager.Folder, "backup");
                Directory.CreateDirectory(folder);
                Choosing(folder, () => Manager.Call(form, "buttonBackup_Click", null, EventArgs.Empty));
                // The code joins the chosen folder and the file name with a backslash.
                string[] backups = Directory.GetFiles(gManager.Folder, "backup\\MSM_SQL_Database_backup_*.sql");
                // Single also fails on a file left by an earlier run, because the folder is not
                // emptied first.
                Assert.Single(backups);
                Assert.Contains("CREATE TABLE `dialog_backup_test`", File.ReadAllText(backups[0]));

                string import = Path.Combine(gManager.Folder, "import.sql");
                // The script drops and recreates its table first, so the import succeeds even if
                // an earlier run left the table behind.
                File.WriteAllText(import, "drop table if exists dialog_import_test;\ncreate table dialog_import_test(i int);\ninsert into dialog_import_test values (7);\n");
                List<string> texts = Choosing(import, () => Manager.Call(form, "buttonImport_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "SQL data import success!" }, texts);
                Assert.Equal(7, Convert.ToInt32(Manager.Scalar("select i from dialog_import_test")));

                // Inserting into a table that does not exist must make the import report failure.
                File.WriteAllText(import, "insert into dialog_import_missing values (7);\n");
                texts = Choosing(import, () => Manager.Call(form, "buttonImport_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "SQL data import failed!" }, texts);
            }
            finally
            {
                Close(form);
                // Both tables are dropped here even if an assertion failed, so reruns start clean.
                Manager.Execute("drop table if exists dialog_import_test");
                Manager.Execute("drop table if exists dialog_backup_test");
            }
        }

        [Fact]
        public void ServiceForm_StartsTheServiceWithItsPortAndStopsIt()
        {
            ServiceForm form = Show(() => new ServiceForm());
            try
            {
                List<string> texts = Manager.Answering(() =>
                {
                    // 70000 is outside the accepted range, so no service starts and only the
                    // warning box appears.
                    Manager.Field<TextBox>(form, "textBoxPort").Text = "70000";
                    Manager.Call(form, "buttonStart_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "Please input a port between 1 and 65534!" }, texts);

                Manager.Answering(() =>
                {
                    Manager.Field<TextBox>(form, "textBoxPort").Text = "9123";
                    Manager.Call(form, "buttonStart_Click", null, EventArgs.Empty);
                });
                // The lock file in the manager's folder holds the service's process ID;
                // /proc/<pid> exists only while that process is alive.
                int pid = Convert.ToInt32(File.ReadAllText(Path.Combine(gManager.Folder, "CalriTro.service.lock")).Trim());
                Assert.True(Directory.Exists("/proc/" + pid));
                string mac = "", port = "", ipv6 = "", address = "";
                // Check_MACPORT fills all four ref arguments, but only the port is checked,
                // showing that the start saved 9123.
                MainForm.gLicense.Check_MACPORT(ref mac, ref port, ref ipv6, ref address);
                Assert.Equal("9123", port);
                Manager.Ui(() => Assert.Equal("Running", Manager.Field<Label>(form, "labelState").Text));

                Manager.Answering(() => Manager.Call(form, "buttonStop_Click", null, EventArgs.Empty));
                // After the stop the process directory is gone, so the service process has exited.
                Assert.False(Directory.Exists("/proc/" + pid));
                Manager.Ui(() => Assert.Equal("Stopped", Manager.Field<Label>(form, "labelState").Text));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void CipherSuite_SavesTheTLSVersionOfferedByTheSuiteStatusAndShowsTheMainWindowAgain()
        {
            // While the configure dialog is open the main window must be hidden. After the dialog
            // closes, the window must be visible again.
            ShownBy<CipherSuiteConfigure>("cipherSuiteConfigueToolStripMenuItem_Click", form => Assert.False(gManager.Form.Visible));
            Assert.True(gManager.Form.Visible);

            // The current highsuite value is kept so that finally can restore it.
            string highSuite = IISStandIn.Get("highsuite");
            try
            {
                // With highsuite at 2 the older versions are still offered, so TLS1.0 can be
                // chosen and saved.
                IISStandIn.Set("highsuite", "2");
                CipherSuiteConfigure form = Show(() => new CipherSuiteConfigure(gManager.Form));
                List<string> texts = Manager.Answering(() =>
                {
                    Manager.Field<ComboBox>(form, "comboBoxTLSVersion").SelectedItem = "TLS1.0";
                    Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty);
                });
                Close(form);
                Assert.Equal(new[] { "The TLS version is set to TLS1.0." }, texts);
                Assert.Equal("TLS1.0", MainForm.gLicense.gIni.ReadValue("Setting", "TLS"));

                // With the high suites on, only TLS1.2 and newer are offered, and the older stored version is not kept.
                IISStandIn.Set("highsuite", "1");
                form = Show(() => new CipherSuiteConfigure(gManager.Form));
                Manager.Ui(() =>
                {
                    ComboBox versions = Manager.Field<ComboBox>(form, "comboBoxTLSVersion");
                    Assert.Equal(new[] { "TLS1.2", "TLS1.3" }, versions.Items.Cast<string>());
                    Assert.Equal("TLS1.2", versions.SelectedItem);
                });
                // Saving without changing the selection stores the preselected TLS1.2 over the
                // TLS1.0 saved earlier.
                Manager.Answering(() => Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty));
                Close(form);
                Assert.Equal("TLS1.2", MainForm.gLicense.gIni.ReadValue("Setting", "TLS"));
            }
            finally
            {
                IISStandIn.Set("highsuite", highSuite);
            }
        }

        [Fact]
        public void LDAPConfigure_AddsThenModifiesTheOneServerRow()
        {
            // Copies out any existing ldap_table rows and empties the table, so the window opens
            // with no server row. The finally block reinserts the copied rows.
            List<object[]> saved = new List<object[]>();
            // Creates the table when it is absent, keyed on server_name, so a second save of the
            // same name cannot add a second row.
            Manager.Execute("create table if not exists ldap_table(server_name varchar(128), port varchar(16), dcdc varchar(128), ou varchar(512), auth varchar(512), tls int, primary key(server_name))");
            using (MySql.Data.MySqlClient.MySqlConnection c = new MySql.Data.MySqlClient.MySqlConnection(Manager.ConnectionString))
            {
                c.Open();
                using (var reader = new MySql.Data.MySqlClient.MySqlCommand("select server_name, port, dcdc, ou, auth, tls from ldap_table", c).ExecuteReader())
                {
                    while (reader.Read()) { object[] row = new object[6]; reader.GetValues(row); saved.Add(row); }
                }
            }
            Manager.Execute("delete from ldap_table");
            try
            {
                LDAP_Configure form = Show(() => new LDAP_Configure());
                // Saving before any field is filled must be refused with the empty-name message.
                List<string> texts = Manager.Answering(() => Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "Server name can't be empty" }, texts);
                texts = Manager.Answering(() =>
                {
                    Manager.Field<TextBox>(form, "textBoxServerName").Text = "ldap.dialog.test";
                    Manager.Field<TextBox>(form, "textBoxPort").Text = "389";
                    Manager.Field<TextBox>(form, "textBoxDCDC").Text = "dialog.test";
                    Manager.Field<TextBox>(form, "textBoxOU").Text = "Users";
                    Manager.Field<CheckBox>(form, "checkBoxTLS").Checked = true;
                    Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty);
                });
                Close(form);
                Assert.Equal(new[] { "LDAP Configure Success!" }, texts);

                // Reopening must load the saved row back. Changing only the port and saving again
                // must update that row rather than add a new one.
                form = Show(() => new LDAP_Configure());
                Manager.Ui(() => Assert.Equal("dialog.test", Manager.Field<TextBox>(form, "textBoxDCDC").Text));
                texts = Manager.Answering(() =>
                {
                    Manager.Field<TextBox>(form, "textBoxPort").Text = "636";
                    Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty);
                });
                Close(form);
                Assert.Equal(new[] { "LDAP Configure Success!" }, texts);
                Assert.Equal(1L, Convert.ToInt64(Manager.Scalar("select count(*) from ldap_table where server_name = 'ldap.dialog.test'")));
                // Port is stored as text, and tls is 1 because the TLS box was ticked.
                Assert.Equal("636", Manager.Scalar("select port from ldap_table where server_name = 'ldap.dialog.test' and tls = 1"));
            }
            finally
            {
                Manager.Execute("delete from ldap_table where server_name = 'ldap.dialog.test'");
                using (MySql.Data.MySqlClient.MySqlConnection c = new MySql.Data.MySqlClient.MySqlConnection(Manager.ConnectionString))
                {
                    c.Open();
                    foreach (object[] row in saved)
                    {
                        // insert ignore skips any saved row whose server_name is already present,
                        // so the restore cannot fail on a duplicate key.
                        var insert = new MySql.Data.MySqlClient.MySqlCommand("insert ignore into ldap_table values (@p0, @p1, @p2, @p3, @p4, @p5)", c);
                        for (int i = 0; i < 6; i++) insert.Parameters.AddWithValue("@p" + i, row[i]);
                        insert.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}

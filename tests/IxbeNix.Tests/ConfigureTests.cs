/*
 * Drives the manager's Configure tab in the shared "Manager" fixture. Each test sets the main
 * form's private controls, found by field name, and calls its private click handlers by name.
 * Manager.Answering returns the texts the form gives back for the action, which are compared
 * exactly. Manager.Scalar then checks what reached the database tables. The user test runs the
 * submits in a fixed order: empty name, mismatched password, valid submit, change, delete. Each
 * later step relies on the rows and form rows the earlier ones left.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxbeNix.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the Manager instance and run one after another, not in
    /// parallel.
    /// </summary>
    [Collection("Manager")]
    public class ConfigureTests
    {
        private readonly Manager gManager;

        public ConfigureTests(Manager manager)
        {
            gManager = manager;
        }

        /// <summary>
        /// Reads a field of the form by name. The control arrays such as gUserName are fetched the
        /// same way.
        /// </summary>
        private T Control<T>(string name)
        {
            return Manager.Field<T>(gManager.Form, name);
        }

        /// <summary>
        /// Selecting the page alone does not load it. The handler is called as a mouse click would
        /// call it, on the UI thread through Manager.Ui.
        /// </summary>
        private void OpenConfigureTab()
        {
            Manager.Ui(() =>
            {
                TabControl tabs = Control<TabControl>("tabControl1");
                tabs.SelectedTab = Control<TabPage>("tabPageConfigure");
                Manager.Call(gManager.Form, "tabControl1_MouseClick", null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Looks through the first gUserSum text boxes and skips empty slots. Returns -1 when no
        /// row shows the name.
        /// </summary>
        private int UserRow(string name)
        {
            TextBox[] names = Control<TextBox[]>("gUserName");
            int sum = Manager.Field<int>(typeof(MainForm), "gUserSum");
            for (int i = 0; i < sum; i++) if (names[i] != null && names[i].Text == name) return i;
            return -1;
        }

        [Fact]
        public void Users_AddUpdateAndDeleteWithTheirMultiClientRows()
        {
            // Removes the user from every table it touches, so the count checks start from zero. A
            // failing delete, such as on a missing table, is ignored.
            foreach (string table in new[] { "nl4_user_register_table", "multi_client_table", "multi_user_home_table", "multi_user_configure_table", "multi_user_upgrade_table" })
            {
                try { Manager.Execute("delete from " + table + " where user_name = 'tester6'"); } catch (Exception) { }
            }
            OpenConfigureTab();

            var texts = Manager.Answering(() =>
            {
                // The name is left empty on purpose: the first submit must be refused with a
                // single message.
                Control<ComboBox>("comboBoxAuthorizationDemo").SelectedIndex = 0;
                Control<TextBox>("textBoxUserNameDemo").Text = "";
                Control<TextBox>("textBoxPasswordDemo").Text = "Abcdefg1";
                Control<TextBox>("textBoxVerifyPasswordDemo").Text = "Abcdefg1";
                Manager.Call(gManager.Form, "buttonUserSubmit_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "User name can't be empty" }, texts);

            texts = Manager.Answering(() =>
            {
                Control<TextBox>("textBoxUserNameDemo").Text = "tester6";
                Control<TextBox>("textBoxVerifyPasswordDemo").Text = "Abcdefg2";
                Manager.Call(gManager.Form, "buttonUserSubmit_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "The password is inconsistent.Please retype the password." }, texts);
            // The refused submit must leave no row behind.
            Assert.Equal(0L, Convert.ToInt64(Manager.Scalar("select count(*) from nl4_user_register_table where user_name = 'tester6'")));

            texts = Manager.Answering(() =>
            {
                Control<TextBox>("textBoxVerifyPasswordDemo").Text = "Abcdefg1";
                Manager.Call(gManager.Form, "buttonUserSubmit_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "User Configure Success!" }, texts);
            string stored = (string)Manager.Scalar("select password from nl4_user_register_table where user_name = 'tester6'");
            string key = MainForm.gLicense.Get_SQL_TORRINORKey();
            // The password is stored encrypted with the SQL key, so decrypting it must give back
            // the typed text.
            Assert.Equal("Abcdefg1", MainForm.gLicense.Get_SQL_TORRINOR_AESDecryot(stored, key));
            Assert.Equal(1L, Convert.ToInt64(Manager.Scalar("select count(*) from multi_client_table where user_name = 'tester6'")));
            Assert.Equal(1L, Convert.ToInt64(Manager.Scalar("select count(*) from multi_user_home_table where user_name = 'tester6'")));

            int row = -1;
            texts = Manager.Answering(() =>
            {
                // The row is looked up inside the UI action, after the successful submit has added
                // the user's row to the form.
                row = UserRow("tester6");
                Control<TextBox[]>("gUserPassword")[row].Text = "Zyxwvut9";
                Control<TextBox[]>("gUserVerifyPassword")[row].Text = "Zyxwvut9";
                Manager.Call(gManager.Form, "buttonUserSubmit_Click", null, EventArgs.Empty);
            });
            Assert.True(row >= 0);
            Assert.Equal(new[] { "User Configure Success!" }, texts);
            stored = (string)Manager.Scalar("select password from nl4_user_register_table where user_name = 'tester6'");
            Assert.Equal("Zyxwvut9", MainForm.gLicense.Get_SQL_TORRINOR_AESDecryot(stored, key));

            texts = Manager.Answering(() =>
            {
                // Checking a user's box marks that user for deletion. The delete must remove the
                // user's row from all three tables.
                Control<CheckBox[]>("gUserCheckBox")[UserRow("tester6")].Checked = true;
                Manager.Call(gManager.Form, "buttonUserDelete_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "User Configure Success!" }, texts);
            Assert.Equal(0L, Convert.ToInt64(Manager.Scalar("select count(*) from nl4_user_register_table where user_name = 'tester6'")));
            Assert.Equal(0L, Convert.ToInt64(Manager.Scalar("select count(*) from multi_client_table where user_name = 'tester6'")));
            Assert.Equal(0L, Convert.ToInt64(Manager.Scalar("select count(*) from multi_user_home_table where user_name = 'tester6'")));
        }
    
        private void SelectAdmin()
        {
            Manager.Ui(() => Control<ComboBox>("comboBoxLockOutUser").SelectedItem = "admin");
        }

        [Fact]
        public void Email_SubmitThenTestMailReachesTheSMTPServer()
        {
            string maildir = System.IO.Path.Combine(gManager.Folder, "mail");
            // A random port from 20000 to 39999, with a mail folder inside the manager's folder.
            int port = 20000 + new Random().Next(20000);
            System.Diagnostics.Process smtp = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + port + " -c aiosmtpd.handlers.Mailbox " + maildir) { UseShellExecute = false });
            // Tries to connect up to 100 times, 100 ms apart, so the test only goes on once the
            // SMTP server accepts connections.
            for (int i = 0; i < 100; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; } catch (Exception) { System.Threading.Thread.Sleep(100); }
            }
            try
            {
                OpenConfigureTab();
                SelectAdmin();
                var texts = Manager.Answering(() =>
                {
                    Control<TextBox>("textBoxReceiveEmail1").Text = "operator@monitor.test";
                    Control<TextBox>("textBoxSenderSMTPServer").Text = "127.0.0.1";
                    Control<TextBox>("textBoxSMTPPort").Text = port.ToString();
                    Control<TextBox>("textBoxSenderEmail").Text = "msm@monitor.test";
                    Control<TextBox>("textBoxSenderEmailPassword").Text = "secret";
                    Control<CheckBox>("checkBoxTLSEn").Checked = false;
                    Manager.Call(gManager.Form, "buttonEmailSettingSubmit_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "Email Configure Success!" }, texts);
                // The port is compared as a string, the form the table gives back.
                Assert.Equal(port.ToString(), Manager.Scalar("select smtp_port from email_setting_table"));

                texts = Manager.Answering(() => Manager.Call(gManager.Form, "buttonEmailTest_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "Email send test Ok" }, texts);
                string[] mails = System.IO.Directory.GetFiles(System.IO.Path.Combine(maildir, "new"));
                // The test mail must be the only message in the new folder.
                Assert.Single(mails);
                string mail = System.IO.File.ReadAllText(mails[0]);
                Assert.Contains("MSM Email Test", mail);
                Assert.Contains("operator@monitor.test", mail);

                // Reloaded settings (the password box is cleared) saved again keep the stored sender password.
                texts = Manager.Answering(() =>
                {
                    Manager.Call(gManager.Form, "Reload_Configure_Data", "admin");
                    Manager.Call(gManager.Form, "buttonEmailSettingSubmit_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "Email Configure Success!" }, texts);
                Assert.Equal("secret", MainForm.gLicense.Get_SQL_TORRINOR_AESDecryot(
                    (string)Manager.Scalar("select send_email_password from email_setting_table"), MainForm.gLicense.Get_SQL_TORRINORKey()));

                texts = Manager.Answering(() =>
                {
                    // An address the server cannot use. The submit's answer is overwritten, and
                    // only the test mail's failure text is checked.
                    Control<TextBox>("textBoxReceiveEmail1").Text = "operator at monitor";
                    Manager.Call(gManager.Form, "buttonEmailSettingSubmit_Click", null, EventArgs.Empty);
                });
                texts = Manager.Answering(() => Manager.Call(gManager.Form, "buttonEmailTest_Click", null, EventArgs.Empty));
                Assert.Single(texts);
                Assert.StartsWith("Email test failed(", texts[0]);
            }
            finally
            {
                // The SMTP server is killed even when an assertion fails.
                smtp.Kill();
            }
        }
    
        private static int AdminHomeAlert()
        {
            return Convert.ToInt32(Manager.Scalar("select altert from multi_user_home_table where user_name = 'admin'"));
        }

        [Fact]
        public void Settings_ControlCenterGeneralAlertsAndLockOutAreStored()
        {
            OpenConfigureTab();
            SelectAdmin();
            var texts = Manager.Answering(() =>
            {
                Control<TextBox>("textBoxControlCenterID").Text = "CC-06";
                Control<TextBox>("textBoxControlCenterName").Text = "Plant six";
                Manager.Call(gManager.Form, "buttonControlCenterSubmit_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "ControlCenter Configure Success!" }, texts);
            Assert.Equal("Plant six", Manager.Scalar("select control_center_name from control_center_information_table where control_center_id = 'CC-06'"));
            // The center id is also written to admin's home row.
            Assert.Equal("CC-06", Manager.Scalar("select center_id from multi_user_home_table where user_name = 'admin'"));

            // The loop runs first with the box cleared, then checked. Bit 16 must be set when
            // detection is off and clear when it is on, in both tables.
            foreach (bool detect in new[] { false, true })
            {
                texts = Manager.Answering(() =>
                {
                    Control<CheckBox>("checkBoxDetectNewVersion").Checked = detect;
                    Manager.Call(gManager.Form, "buttonSubmitGeneralSettings_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "General Settings Configure Success!" }, texts);
                Assert.Equal(detect ? 0 : 16, Convert.ToInt32(Manager.Scalar("select alert_sbit from alert_enable_table")) & 16);
                Assert.Equal(detect ? 0 : 16, AdminHomeAlert() & 16);
            }

            texts = Manager.Answering(() =>
            {
                Control<CheckBox>("checkBoxConfigureDeviceDetect").Checked = true;
                Control<CheckBox>("checkBoxConfigureSoftwareUpdate").Checked = false;
                Control<CheckBox>("checkBoxConfigureDeviceEvent").Checked = true;
                Manager.Call(gManager.Form, "buttonConfigureSubmitAltertEnableOn_Click", null, EventArgs.Empty);
            });
            Assert.Single(texts);
            // Two of the three boxes are checked. The masked value expects bits 1 and 8 set and
            // bit 2 clear. Bit 4 is left out of the mask, so its value does not count.
            Assert.Equal(0b1001, Convert.ToInt32(Manager.Scalar("select alert_sbit from alert_enable_table")) & 0b1011);
            Assert.Equal(0b1001, AdminHomeAlert() & 0b1011);

            texts = Manager.Answering(() =>
            {
                // The chosen index, 2, is stored as the lock period as it is.
                Control<ComboBox>("comboBoxPasswordLockDelay").SelectedIndex = 2;
                Manager.Call(gManager.Form, "buttonPasswordLockOutDelay_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "User Lockout Configure Success!" }, texts);
            Assert.Equal(2, Convert.ToInt32(Manager.Scalar("select lock_period from user_lock_table where user_name = 'admin'")));
        }
    }
}

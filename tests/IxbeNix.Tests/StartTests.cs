/*
 * Checks what the manager's start left behind and two of its start-time checks, all through one
 * Manager fixture shared by the "Manager" collection. The first test only reads results the
 * fixture recorded during the start. The other two call Check_SQLTable and Check_MySQLPassword by
 * name on the fixture's form, so they depend on the database and settings that start prepared. The
 * MySQL test changes static MainForm settings and restores and saves the defaults in its finally
 * block, so later tests in the collection start from the same configuration.
 */
using System;
using System.Windows.Forms;
using IxbeNix.Main.Forms;
using Xunit;

namespace IxbeNix.Tests
{
    [Collection("Manager")]
    public class StartTests
    {
        /// <summary>
        /// The one shared fixture instance: the tests read its recorded state and call into its
        /// already started form instead of starting their own.
        /// </summary>
        private readonly Manager gManager;

        public StartTests(Manager manager)
        {
            gManager = manager;
        }

        [Fact]
        public void Start_ShowsMainWindowWithDatabaseCreatedAndAdminSeeded()
        {
            Assert.True(gManager.VisibleAfterStart);
            Assert.Equal(1L, gManager.DatabaseCount);
            Assert.Equal(9999, gManager.AdminSelectType);
            Assert.Equal(1L, gManager.AdminHomeRows);
            Assert.True(gManager.LicenseNoteShown);
            // The start ran the service on the stored port.
            Assert.True(gManager.ServiceListening);
            Assert.True(MainForm.Check_X509Certificate());
        }

        [Fact]
        public void CheckSQLTable_AddsAMissingFieldAndThenReportsTheTablesWhole()
        {
            // MariaDB keeps an instantly dropped column in the row's size until the table is rebuilt,
            // so it is rebuilt first: repeated runs would otherwise fill the row and refuse the add.
            Manager.Execute("alter table mcu_name_table force");
            Manager.Execute("alter table mcu_name_table drop column if exists current_sensor4_name");
            // Two calls in a row. The first finds the dropped column missing and returns false.
            // The assertion below shows the column exists afterwards, so that call added it. The
            // second call finds the table whole and returns true.
            Assert.False((bool)Manager.Call(gManager.Form, "Check_SQLTable"));
            Assert.True((bool)Manager.Call(gManager.Form, "Check_SQLTable"));
            Assert.Equal(1L, Convert.ToInt64(Manager.Scalar("select count(*) from information_schema.columns where table_schema = 'nl4_database' and table_name = 'mcu_name_table' and column_name = 'current_sensor4_name'")));
        }

        [Fact]
        public void MySQLConfigure_SaveIsReadBackByTheStartCheck()
        {
            try
            {
                Manager.Ui(() =>
                {
                    MySQLConfigure form = new MySQLConfigure();
                    Manager.Field<TextBox>(form, "textBoxServerName").Text = "127.0.0.1";
                    Manager.Field<TextBox>(form, "textBoxPassword").Text = "wrong";
                    Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    // The saved values are overwritten in memory just below, so the assertions can
                    // only pass if Check_MySQLPassword reloads what Save_MySQLConfigure stored.
                    MainForm.Save_MySQLConfigure();
                    MainForm.gMySQLServerName = "localhost";
                    MainForm.gMySQLPassword = "";
                    Assert.False((bool)Manager.Call(gManager.Form, "Check_MySQLPassword"));
                    Assert.Equal("127.0.0.1", MainForm.gMySQLServerName);
                    Assert.Equal("wrong", MainForm.gMySQLPassword);

                    // A fresh window saves an empty password, after which the password check
                    // succeeds again.
                    form = new MySQLConfigure();
                    Manager.Field<TextBox>(form, "textBoxPassword").Text = "";
                    Manager.Call(form, "buttonSave_Click", null, EventArgs.Empty);
                    MainForm.Save_MySQLConfigure();
                    Assert.True((bool)Manager.Call(gManager.Form, "Check_MySQLPassword"));
                });
            }
            finally
            {
                MainForm.gMySQLServerName = "localhost";
                MainForm.gMySQLPassword = "";
                MainForm.Save_MySQLConfigure();
            }
        }
    }
}

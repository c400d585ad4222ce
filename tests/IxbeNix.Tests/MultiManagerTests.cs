/*
 * Exercises the multi-client window through its private handlers and fields against the shared
 * database. The constructor clears leftovers, then seeds one registered user and three devices:
 * two in the MMLab group (one online, one offline) and one ungrouped online device. Dispose closes
 * any window a test opened and clears the same rows. Open builds the window as the menu does and
 * selects the test user, after which Rows, Sites, GroupIndex and Cell read what the window shows
 * and what multi_client_table stores. Modal windows that handlers open are driven by WhenOpen
 * timers started before the click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxbeNix.Main.Forms;
using Xunit;

namespace IxbeNix.Tests
{
    /// <summary>
    /// Tools > Multi Client Configure: the MultiManager window's jobs through its own handlers, against
    /// MariaDB (this file's devices have MACs 00:4D:4D:00:00:1x, its user is "mmuser") and slapd's test
    /// OU (setup.sh).
    /// </summary>
    [Collection("Manager")]
    public class MultiManagerTests : IDisposable
    {
        private const string User = "mmuser";
        private readonly Manager gManager;
        private MultiManager gWindow;

        public MultiManagerTests(Manager manager)
        {
            gManager = manager;
            // Cleans up first, so rows left by an interrupted earlier run cannot change the
            // counts.
            Cleanup();
            Manager.Execute("insert into nl4_user_register_table (mac, user_name, password, verify_password, authorization) values ('', '" + User + "', '', '', '')");
            foreach (string[] d in new[] { new[] { "11", "MMT-A", "MMLab", "On" }, new[] { "12", "MMT-B", "MMLab", "Off" }, new[] { "13", "MMT-C", "", "On" } })
            {
                Manager.Execute("insert into nl4_table (mac, site_id, group_name, nl4_connect_status, vpn_ip, wan_ip, port, http_status, ipv4, client_id, status, fai, nl4_version, hash_key) " +
                    "values ('00:4D:4D:00:00:" + d[0] + "', '" + d[1] + "', '" + d[2] + "', '" + d[3] + "', '', '', 0, 0, '', '', 0, 0, '', '')");
            }
        }

        public void Dispose()
        {
            if (gWindow != null)
            {
                // Closing runs under Answering, so a message box raised while closing is answered
                // rather than left blocking.
                Manager.Answering(() => { gWindow.Close(); gWindow.Dispose(); });
            }
            Cleanup();
        }

        private static void Cleanup()
        {
            Manager.Execute("delete from nl4_table where mac like '00:4D:4D:00:00:1_'");
            Manager.Execute("delete from nl4_user_register_table where user_name = '" + User + "'");
            // Group names that these tests create start with MM. Blanking them frees the slots
            // without deleting the group rows.
            Manager.Execute("update group_manage_table set name = '' where name like 'MM%'");
            Manager.Execute("delete from group_manage_table where user = '" + User + "'");
            foreach (string table in new[] { "multi_client_table", "multi_user_home_table", "multi_user_configure_table", "multi_user_upgrade_table" })
            {
                // Each table's existence is checked before deleting from it, so cleanup also works
                // where the table has not been created.
                if (Convert.ToInt64(Manager.Scalar("select count(*) from information_schema.tables where table_schema = 'nl4_database' and table_name = '" + table + "'")) > 0)
                {
                    Manager.Execute("delete from " + table + " where user_name = '" + User + "'");
                }
            }
        }

        /// <summary>Opens the window as the menu does and selects this file's user.</summary>
        private void Open()
        {
            Manager.Answering(() =>
            {
                gWindow = new MultiManager(gManager.Form);
                gWindow.Show();
                ComboBox names = F<ComboBox>("comboBoxUserName");
                // IndexOf returns -1 if the user is not listed, which leaves no user selected.
                names.SelectedIndex = names.Items.IndexOf(User);
            });
        }

        private T F<T>(string name)
        {
            return Manager.Field<T>(gWindow, name);
        }

        private void Click(string handler, object sender = null)
        {
            Manager.Call(gWindow, handler, sender, EventArgs.Empty);
        }

        /// <summary>The device rows that the window lists now (not its empty filler rows): site ID, MAC, group name, ticked.</summary>
        private List<Tuple<string, string, string, bool>> Rows()
        {
            List<Tuple<string, string, string, bool>> rows = new List<Tuple<string, string, string, bool>>();
            // gNLSum is the number of row slots; slots whose MAC box is empty are filler and are
            // skipped.
            for (int i = 0; i < F<int>("gNLSum"); i++)
            {
                if (F<TextBox[]>("gtextMacAddress")[i].Text.Length > 0) rows.Add(Tuple.Create(F<TextBox[]>("gtextSiteID")[i].Text, F<TextBox[]>("gtextMacAddress")[i].Text, F<TextBox[]>("gtextNLGroupName")[i].Text, F<CheckBox[]>("gtextNLCheckBox")[i].Checked));
            }
            return rows;
        }

        private List<string> Sites()
        {
            // Keeps only this file's seeded sites, which start with MMT-, in the order the window
            // shows them.
            return Rows().Select(r => r.Item1).Where(s => s.StartsWith("MMT-")).ToList();
        }

        private int GroupIndex(string name)
        {
            // Returns the index of the group-name box with that text, or -1 if none has it; null
            // array entries are skipped.
            return Array.FindIndex(F<ComboBox[]>("gcomboxGroupName"), c => c != null && c.Text == name);
        }

        private static string Cell(string column)
        {
            // Reads one column of the test user's multi_client_table row and returns it as text.
            return Convert.ToString(Manager.Scalar("select " + column + " from multi_client_table where user_name = '" + User + "'"));
        }

        /// <summary>Runs action once on the first open form of type T (a modal window the handler opened).</summary>
        private static Timer WhenOpen<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts. The timer stops before action runs, so action runs
                // once even if it opens another modal window.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void UserTypes_ListRegisterDirectoryAndWindowsUsers_AndTheDevicesWithTheirGroup()
        {
            // Sets a single LDAP row pointing at the local directory with base ixbenix.test and OU
            // Users, which the directory lookup below uses.
            Manager.Execute("replace into ldap_table (server_name, port, dcdc, ou, auth, tls) values ('127.0.0.1', '389', 'ixbenix.test', 'Users', '', 0)");
            string host = Environment.MachineName.ToUpper();
            Open();
            List<string> register = null, directory = null, wrongPassword = null, windows = null;
            List<Tuple<string, string, string, bool>> rows = null;
            Manager.Answering(() =>
            {
                rows = Rows();
                Func<List<string>> names = () => F<ComboBox>("comboBoxUserName").Items.Cast<string>().ToList();
                register = names();
                // Switches the option and user types and connects with the given account; a wrong
                // password must leave the name list empty.
                F<ComboBox>("comboBoxOptionType").SelectedIndex = 1;
                F<ComboBox>("comboBoxUserType").SelectedIndex = 1;
                F<TextBox>("textBoxTypeUserName").Text = "IXBENIX\\ALICE";
                F<TextBox>("textBoxTypePassword").Text = "secret";
                F<TextBox>("textBoxTypeOU").Text = "Users";
                Click("buttonConnectAD_Click");
                directory = names();
                F<TextBox>("textBoxTypePassword").Text = "wrong";
                Click("buttonConnectAD_Click");
                wrongPassword = names();
                F<ComboBox>("comboBoxUserType").SelectedIndex = 2;
                F<TextBox>("textBoxTypePassword").Text = "x";
                // Tries each Windows-style name in turn and flattens the lists; only bare ROOT and
                // this machine's ROOT return a name.
                windows = new[] { "ROOT", host + "\\ROOT", "OTHERPC\\ROOT", host + "\\NOSUCHUSER" }.SelectMany(n =>
                {
                    F<TextBox>("textBoxTypeUserName").Text = n;
                    Click("buttonConnectAD_Click");
                    return names();
                }).ToList();
            });
            Assert.Contains(User, register);
            Assert.Equal(new[] { "ALICE", "BOB", "CAROL" }, directory.OrderBy(n => n));
            Assert.Empty(wrongPassword);
            Assert.Equal(new[] { "ROOT", host + "\\ROOT" }, windows);
            // Devices are listed unticked while the user has no saved selection.
            Assert.Contains(Tuple.Create("MMT-A", "00:4D:4D:00:00:11", "MMLab", false), rows);
            Assert.Contains(Tuple.Create("MMT-C", "00:4D:4D:00:00:13", "", false), rows);
        }

        [Fact]
        public void Submit_SavesTheTickedGroupsAndTheLimit_AndRefusesALimitThatIsNoNumber()
        {
            Open();
            List<string> saved = null, refused = null;
            List<Tuple<string, string, string, bool>> rows = null;
            string deviceSum = null;
            saved = Manager.Answering(() =>
            {
                // Ticking MMLab with a limit of 7 must store 7 as select_type and MMLab as
                // mac_group_2. It must also tick both MMLab devices and give a device sum of 2.
                F<CheckBox[]>("gtextGroupIDCheckBox")[GroupIndex("MMLab")].Checked = true;
                F<TextBox>("textBoxSetMaxNum").Text = "7";
                Click("buttonUserSubmit_Click");
            });
            Manager.Ui(() => { rows = Rows(); deviceSum = F<TextBox>("textBoxUserNLSum").Text; });
            Assert.Contains("Success!", saved);
            Assert.Equal("7", Cell("select_type"));
            Assert.Equal("MMLab", Cell("mac_group_2"));
            Assert.Contains(Tuple.Create("MMT-B", "00:4D:4D:00:00:12", "MMLab", true), rows);
            Assert.Contains(Tuple.Create("MMT-C", "00:4D:4D:00:00:13", "", false), rows);
            Assert.Equal("2", deviceSum);

            // A limit that is not a number must save nothing, leave mac_group_2 unchanged and add
            // the error code to MainForm.warning.
            refused = Manager.Answering(() =>
            {
                F<TextBox>("textBoxSetMaxNum").Text = "many";
                Click("buttonUserSubmit_Click");
            });
            Assert.DoesNotContain("Success!", refused);
            Assert.Equal("MMLab", Cell("mac_group_2"));
            Assert.Contains("Ex7220233", MainForm.warning);

            // Saving the group names prunes each user's groups and keeps the user's limit.
            Manager.Answering(() => Click("buttonSaveGroupNames_Click"));
            Assert.Equal("7", Cell("select_type"));
        }

        [Fact]
        public void Groups_AreNamedSavedSelectedAndCleared_WithoutCommasOrRepeats()
        {
            Open();
            int free = -1;
            string repeated = null;
            bool allTicked = false, noneTicked = false;
            List<string> messages = Manager.Answering(() =>
            {
                ComboBox[] names = F<ComboBox[]>("gcomboxGroupName");
                // The first blank group-name box is used. Its index plus one is the group id
                // stored for user admin.
                free = Array.FindIndex(names, c => c != null && c.Text.Length == 0);
                names[free].Text = "MMNew";
                Click("buttonSaveGroupNames_Click");
                names[free].Text = "MMLab";
                // Typing an existing name and firing the change handler must clear the box and
                // show the duplicate message.
                Click("comboBoxGroupNameDemo_SelectedIndexChanged", names[free]);
                repeated = names[free].Text;
                // A comma in a name must be refused on save, with a message naming the group id.
                names[free].Text = "MM,X";
                Click("buttonSaveGroupNames_Click");
                Click("buttonGroupSelectAll_Click");
                // Only the first 98 boxes form page one; page two starts at box 98, labelled 99,
                // as the paging test shows.
                allTicked = F<CheckBox[]>("gtextGroupIDCheckBox").Take(98).All(c => c.Checked);
                Click("buttonGroupClearAll_Click");
                noneTicked = F<CheckBox[]>("gtextGroupIDCheckBox").Take(98).All(c => !c.Checked);
            });
            Assert.Equal("MMNew", Convert.ToString(Manager.Scalar("select name from group_manage_table where user = 'admin' and id = " + (free + 1))));
            Assert.Contains("Group Name couldn't be same with other's!", messages);
            Assert.Equal("", repeated);
            Assert.Contains("Group ID " + (free + 1) + " is not allowed to write with comma! ", messages);
            Assert.True(allTicked);
            Assert.True(noneTicked);
        }

        [Fact]
        public void DeviceList_IsSortedFilteredByGroupIDAndPaged()
        {
            Open();
            List<string> descending = null, ungrouped = null;
            List<Tuple<string, string, string, bool>> inLab = null;
            CheckBox firstOfPage2 = null;
            Manager.Answering(() =>
            {
                // Sort index 1 lists the sites in descending order: MMT-C, MMT-B, MMT-A.
                F<ComboBox>("comboBoxSortBy").SelectedIndex = 1;
                descending = Sites();
                // Displaying by group id with no group chosen must show only the ungrouped MMT-C.
                F<RadioButton>("radioButtonDisplayOnGroupID").Checked = true;
                ungrouped = Sites();
                // View items sit one above the group slots, so GroupIndex plus one selects MMLab.
                F<ComboBox>("comboBoxViewGroupID").SelectedIndex = GroupIndex("MMLab") + 1;
                inLab = Rows();
                F<ComboBox>("comboBoxShowPage").SelectedIndex = 1;
                // After switching to page 2, box 98 must read 99 and belong to panelGroupList1.
                firstOfPage2 = F<CheckBox[]>("gtextGroupIDCheckBox")[98];
            });
            Assert.Equal(new[] { "MMT-C", "MMT-B", "MMT-A" }, descending);
            Assert.Equal(new[] { "MMT-C" }, ungrouped);
            Assert.Equal(new[] { "00:4D:4D:00:00:12", "00:4D:4D:00:00:11" }, inLab.Select(r => r.Item2));
            Assert.Equal("99", firstOfPage2.Text);
            Assert.Same(F<Panel>("panelGroupList1"), firstOfPage2.Parent);
        }

        [Fact]
        public void ExportedCsv_ImportsBack_SkippingBadMacs_AndAnUnlimitedUserHasNoExport()
        {
            // Exporting a row with two MACs and MMLab, deleting that row and importing the file
            // must restore all three columns.
            Manager.Execute("insert into multi_client_table (user_name, select_type, mac_group_1, mac_group_2) values ('" + User + "', 2, '00:4D:4D:00:00:11,00:4D:4D:00:00:12', 'MMLab')");
            Open();
            string file = Path.Combine(gManager.Folder, "export.csv");
            bool exported = false, imported = false;
            Manager.Answering(() => exported = gWindow.Export_Mac_To_Excel(file, User));
            Manager.Execute("delete from multi_client_table where user_name = '" + User + "'");
            Manager.Answering(() => imported = gWindow.Import_Mac_From_Excel(file, User));
            Assert.True(exported);
            Assert.True(imported);
            Assert.Equal("2", Cell("select_type"));
            Assert.Equal("00:4D:4D:00:00:11,00:4D:4D:00:00:12", Cell("mac_group_1"));
            Assert.Equal("MMLab", Cell("mac_group_2"));

            // Of three MACs only the well-formed one is kept, in upper case. GG is not hex and
            // 0:14 is too short. select_type ends as 1.
            File.WriteAllText(file, "Ixvelia MAC\r\n00:4d:4d:00:00:13,00:4D:4D:00:00:GG,00:4D:4D:00:0:14\r\n");
            Manager.Answering(() => gWindow.Import_Mac_From_Excel(file, User));
            Assert.Equal("00:4D:4D:00:00:13", Cell("mac_group_1"));
            Assert.Equal("1", Cell("select_type"));

            // With select_type 9999 the export must refuse, write no file and report the user as
            // unlimited.
            Manager.Execute("update multi_client_table set select_type = 9999 where user_name = '" + User + "'");
            File.Delete(file);
            List<string> messages = Manager.Answering(() => exported = gWindow.Export_Mac_To_Excel(file, User));
            Assert.False(exported);
            Assert.False(File.Exists(file));
            Assert.Contains("User is unlimit, all NLs will be displayed in list!", messages);
        }

        [Fact]
        public void UngroupedDevices_AreAddedToTheUsersList_AndTheWindowComesBack()
        {
            Open();
            List<string> listed = null;
            bool hidden = false, visibleAfter = false;
            List<Tuple<string, string, string, bool>> rows = null;
            List<string> messages = Manager.Answering(() =>
            {
                // The timer starts before the click because the handler blocks in the modal
                // dialog. Inside it, the main window must be hidden and only ungrouped devices
                // listed. MMT-C is then ticked and saved.
                using (Timer timer = WhenOpen<UnGroupDeviceManager>(dialog =>
                {
                    hidden = !gWindow.Visible;
                    CheckedListBox list = Manager.Field<CheckedListBox>(dialog, "checkedListBoxDevice");
                    listed = list.Items.Cast<string>().ToList();
                    list.SetItemChecked(listed.FindIndex(s => s.Contains("00:4D:4D:00:00:13")), true);
                    Manager.Call(dialog, "buttonSave_Click", null, EventArgs.Empty);
                    dialog.Close();
                }))
                {
                    Click("buttonAddUnGroupDevice_Click");
                }
                visibleAfter = gWindow.Visible;
                // Showing by user must now list just the added device, ticked.
                F<RadioButton>("radioButtonDisplayOnUser").Checked = true;
                rows = Rows();
            });
            Assert.True(hidden);
            Assert.Contains(listed, s => s.Contains("MMT-C"));
            Assert.DoesNotContain(listed, s => s.Contains("MMT-A"));
            Assert.Contains("Success!", messages);
            Assert.Equal("00:4D:4D:00:00:13", Cell("mac_group_1"));
            Assert.True(visibleAfter);
            Assert.Equal(new[] { Tuple.Create("MMT-C", "00:4D:4D:00:00:13", "", true) }, rows);
        }

        [Fact]
        public void MenuOpensTheWindowInPlaceOfTheMainWindow_AndClosingShowsTheMainWindow()
        {
            bool mainHidden = false;
            Manager.Answering(() =>
            {
                // Closes the window as soon as it appears, after recording whether the main window
                // was hidden.
                using (WhenOpen<MultiManager>(window => { mainHidden = !gManager.Form.Visible; window.Close(); }))
                {
                    Manager.Call(gManager.Form, "multiClientConfigureToolStripMenuItem_Click", null, EventArgs.Empty);
                }
            });
            Assert.True(mainHidden);
            Assert.True(gManager.Form.Visible);
        }
    }
}

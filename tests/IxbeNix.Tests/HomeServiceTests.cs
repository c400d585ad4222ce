/*
 * Checks the main window's home page in the shared running manager: device counts, SQL status and
 * service status after a timer tick, starting and stopping the service on a chosen port, and the
 * log box. Tick resets MainForm.gTimetickCount and forces one timer_main_Tick on the UI thread,
 * and Label reads control text on that same thread. ServiceRunning judges the service by its lock
 * file and /proc, while Listening judges it by a TCP connect. Each test removes the rows it added
 * or stops the service it started.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IxbeNix.Tests
{
    [Collection("Manager")]
    public class HomeServiceTests
    {
        private readonly Manager gManager;

        public HomeServiceTests(Manager manager)
        {
            gManager = manager;
        }

        private T Control<T>(string name)
        {
            return Manager.Field<T>(gManager.Form, name);
        }

        private string Label(string name)
        {
            string text = null;
            Manager.Ui(() => text = Control<Control>(name).Text);
            return text;
        }

        private void Tick()
        {
            Manager.Ui(() =>
            {
                MainForm.gTimetickCount = 0;
                Manager.Call(gManager.Form, "timer_main_Tick", null, EventArgs.Empty);
            });
        }

        private static bool Listening(int port)
        {
            // A refused or failed connection throws SocketException, which counts as not
            // listening.
            try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; }
        }

        private bool ServiceRunning()
        {
            string lockFile = Path.Combine(gManager.Folder, "CalriTro.service.lock");
            // The service counts as running only if the lock file exists and /proc has a directory
            // for the process ID it holds.
            return File.Exists(lockFile) && Directory.Exists("/proc/" + File.ReadAllText(lockFile).Trim());
        }

        [Fact]
        public void Home_ShowsServiceSQLAndDeviceCounts()
        {
            Manager.Execute("delete from nl4_table where mac in ('00:4E:4C:00:06:01', '00:4E:4C:00:06:02')");
            foreach (string device in new[] { "'00:4E:4C:00:06:01', 'Online'", "'00:4E:4C:00:06:02', 'Offline'" })
            {
                // Each device string is split on its comma: the first part is the quoted MAC, the
                // second the quoted status, spliced in as two column values.
                Manager.Execute("insert into nl4_table values ('', '', " + device.Split(',')[0] + ", 9888, 0, '', '', '', 0, 0, '', " + device.Split(',')[1] + ", '', 443, 0, now(), now(), 0, 0, 0, '', 0)");
            }
            try
            {
                Func<long> online = () => Convert.ToInt64(Manager.Scalar("select count(*) from nl4_table where nl4_connect_status like '%On%'"));
                Func<long> all = () => Convert.ToInt64(Manager.Scalar("select count(*) from nl4_table"));
                // Waits up to 50 × 100 ms for the manager's own counters to match the table, so
                // the forced tick shows settled counts.
                for (int i = 0; i < 50 && (MainForm.gOnlineDeviceCnt != online() || MainForm.gOnlineDeviceCnt + MainForm.gOfflineDeviceCnt != all()); i++) Thread.Sleep(100);
                Tick();
                Assert.Equal(online().ToString(), Label("labOnlineDev"));
                // Offline is expected to be every row whose status does not match '%On%'.
                Assert.Equal((all() - online()).ToString(), Label("labelOfflineDev"));
                Assert.Equal("Connected", Label("labelSQLConnectStatus"));
                Assert.StartsWith("MariaDB ", Label("labelSQLStatus"));
                Assert.EndsWith(" Installed", Label("labelSQLStatus"));
                Assert.Equal((string)Manager.Scalar("select version()"), Label("labelSQLServerVersion"));
                // The expected text follows the lock file, so the check holds whether or not the
                // service was left running.
                Assert.Equal(ServiceRunning() ? "Running" : "Stopped", Label("labelServiceStatus"));
                // The start configured and started the web site (on the IIS stand-in).
                Assert.Equal("Started", Label("labelWebSiteStatus"));
            }
            finally
            {
                Manager.Execute("delete from nl4_table where mac in ('00:4E:4C:00:06:01', '00:4E:4C:00:06:02')");
            }
        }

        [Fact]
        public void StartAndStop_RunTheServiceOnTheChosenPort()
        {
            // Picks a port from 30000 to 49999.
            int port = 30000 + new Random().Next(20000);
            Manager.Ui(() =>
            {
                ComboBox address = Control<ComboBox>("comboBoxMSMIPAddr");
                // Selects the first address, runs its change handler, then selects the first IP
                // type.
                address.SelectedIndex = 0;
                Manager.Call(gManager.Form, "comboBox1_SelectedIndexChanged", null, EventArgs.Empty);
                Control<ComboBox>("comboBoxIPType").SelectedIndex = 0;
            });
            // A running service (the start runs it) is stopped before the port is changed.
            if (Label("btnStart") != "Start")
            {
                Manager.Answering(() => Manager.Call(gManager.Form, "btnStart_Click", null, EventArgs.Empty));
                Tick();
            }
            Assert.False(ServiceRunning());
            Manager.Ui(() =>
            {
                Control<TextBox>("porttext").Text = port.ToString();
                Assert.Equal("Start", Control<Button>("btnStart").Text);
            });
            try
            {
                Manager.Answering(() => Manager.Call(gManager.Form, "btnStart_Click", null, EventArgs.Empty));
                // Polls for up to about 10 seconds until the service accepts connections on the
                // new port.
                for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
                Assert.True(Listening(port));
                Tick();
                Assert.Equal("Running", Label("labelServiceStatus"));
                string mac = "", portText = "", ipType = "", ip = "";
                MainForm.gLicense.Check_MACPORT(ref mac, ref portText, ref ipType, ref ip);
                Assert.Equal(port.ToString(), portText);
            }
            finally
            {
                // The button must read Stop before the click, showing that the start took effect.
                // The same handler then stops the service.
                Manager.Ui(() => Assert.Equal("Stop", Control<Button>("btnStart").Text));
                Manager.Answering(() => Manager.Call(gManager.Form, "btnStart_Click", null, EventArgs.Empty));
            }
            // After the stop no connection succeeds, and the next tick must report Stopped and
            // restore the Start caption.
            Assert.False(Listening(port));
            Tick();
            Assert.Equal("Stopped", Label("labelServiceStatus"));
            Assert.Equal("Start", Label("btnStart"));
        }

        [Fact]
        public void Log_ReadsTheEarlierLogAndAppendsThisRun()
        {
            // The Windows-style path is not rooted on this system, so Path.Combine yields a file
            // inside the test folder whose name contains the backslashes.
            string log = Path.Combine(gManager.Folder, "C:\\TORRINOR MSM License\\Log\\IxbeNixLog.txt");
            Manager.Ui(() =>
            {
                // Writes the earlier log and sets this run's warning; one tick must then show both
                // texts in textBox3 and write both to the file.
                File.WriteAllText(log, "[earlier]::{ run before; }\r\n");
                MainForm.oldwarning = "";
                MainForm.warning = "[now]::{ this run; }\r\n";
                MainForm.gLogTimeCnt = 4;
                Manager.Call(gManager.Form, "timer_main_Tick", null, EventArgs.Empty);
                string shown = Control<TextBox>("textBox3").Text;
                Assert.Contains("run before;", shown);
                Assert.Contains("this run;", shown);
            });
            string written = File.ReadAllText(log);
            Assert.Contains("run before;", written);
            Assert.Contains("this run;", written);
        }
    }
}

/*
 * Starts the service inside the test process and plays its devices against it. ServiceFixture
 * prepares the database and the settings, starts a local SMTP server and an HTTP listener, then
 * calls OnStart on port 19888. The tests connect over TCP with NL4Device.Send. They then poll the
 * database, the service's static slot array or the mail folder through WaitFor until the service
 * has acted. Parallel runs are off because every test shares the fixed port, the static gNLStatus
 * slots and the database tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using CalriTro;
using MSMCommon.Model;
using Service = CalriTro.CalriTro;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the service as mono-service does (OnStart), on its own port, against the MariaDB that
// setup.sh starts (root, empty password, nl4_database); stops it (OnStop) after the tests.
public class ServiceFixture : IDisposable
{
    /// <summary>
    /// A subclass is the way to reach OnStart and OnStop, so the tests run the service's start and
    /// stop without a service host.
    /// </summary>
    public class TestService : Service
    {
        public void Start() { OnStart(new string[0]); }
        public void Stop() { OnStop(); }
    }

    /// <summary>
    /// Differs from 9888, the default port in NL4Device's Main.
    /// </summary>
    public const int Port = 19888;
    public TestService service = new TestService();
    public string maildir = Path.GetFullPath("calritro-mail");
    /// <summary>
    /// Next(20000) gives 0 to 19999, so the port falls between 20000 and 39999.
    /// </summary>
    public int smtpPort = 20000 + new Random().Next(20000);
    Process smtp;
    HttpListener firmwareSite = new HttpListener();

    public ServiceFixture()
    {
        // The SMTP server of setup.sh's packages, writing each mail into maildir/new.
        smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + smtpPort
            + " -c aiosmtpd.handlers.Mailbox " + maildir) { UseShellExecute = false });
        // The firmware site, on this machine as the setting says, offers a product newer than the service.
        firmwareSite.Prefixes.Add("http://127.0.0.1:453/");
        // BeginGetContext accepts one request; ServeVersionFile accepts the next one each time it
        // finishes.
        firmwareSite.Start();
        firmwareSite.BeginGetContext(ServeVersionFile, null);
        Service.gLicense.gIni.Writue("Setting", "FirmwareWebsiteURL", "http://127.0.0.1:");
        // The database login as the manager stores it (MainForm.TimerAndMySqlTools.cs).
        Service.gLicense.gIni.Writue("Setting", "MySQLServerName", Service.gLicense.gDes.DO_DES("127.0.0.1"));
        Service.gLicense.gIni.Writue("Setting", "MySQLUserName", Service.gLicense.gDes.DO_DES("root"));
        DatabaseOperationClass db = ServiceTests.Db();
        // The database as the manager's start leaves it (MainForm.FormLoad.cs): latin1, in which the service's tables
        // fit (a new server's default, utf8mb4, refuses poe_table and multi_client_table).
        db.executeNonQuery("alter database nl4_database character set latin1");
        // The is-table checks answer 0 when the table exists, so a nonzero answer leads to
        // creating it.
        if (db.isAlertEnableTable() != 0)
            db.createAlertEnableTable();
        MSM.AlertEnableClass alert = new MSM.AlertEnableClass();
        db.queryAlertEnable(ref alert);
        // Clears bit 0x04 and writes it back. NewerProductVersionSetsAlertBit can then only pass
        // if the service sets it again after reading the version file.
        alert.AlertSbit &= ~0x04;
        db.addAlertEnable(alert);
        db.closeDatabase();

        Service.gEmailWaitPasses = 2;
        // Port goes into the licence record before Start, so that connections to Port reach the
        // service.
        Service.gLicense.Write_MACPORT("02:00:00:00:00:00", Port.ToString(), false, "");
        service.Start();
    }

    void ServeVersionFile(IAsyncResult result)
    {
        HttpListenerContext context = firmwareSite.EndGetContext(result);
        // Every request gets the same answer, whatever its path. NewerProductVersionSetsAlertBit
        // expects 99.0.0 as the latest version.
        byte[] xml = Encoding.UTF8.GetBytes("<Firmware><MSM-Eterprise><Ver>99.0.0</Ver><Name>IxbeNixSetup.exe</Name><DIR>MSM</DIR></MSM-Eterprise></Firmware>");
        context.Response.OutputStream.Write(xml, 0, xml.Length);
        context.Response.Close();
        firmwareSite.BeginGetContext(ServeVersionFile, null);
    }

    public void Dispose()
    {
        // The service stops before the listener and the SMTP server it talks to are closed.
        service.Stop();
        firmwareSite.Close();
        smtp.Kill();
        // The test devices leave the shared tables.
        DatabaseOperationClass db = ServiceTests.Db();
        // "02:C7:00:00:00:0" + i gives ...:01 through ...:07, the MACs of the tests below.
        for (int i = 1; i <= 7; i++)
        {
            db.deleteNL4Data("02:C7:00:00:00:0" + i);
            db.deleteEquipmentUpgradeData("02:C7:00:00:00:0" + i);
        }
        db.closeDatabase();
    }
}

public class ServiceTests : IClassFixture<ServiceFixture>
{
    readonly ServiceFixture fixture;
    const string TestUser = "calritro-test";

    public ServiceTests(ServiceFixture f)
    {
        // xUnit builds a new ServiceTests for each test, so this reset runs before each test.
        fixture = f;
        // Each test's devices start with free slots (the trial serves 4 devices).
        for (int i = 0; i < Service.gNLStatus.Length; i++)
            Service.gNLStatus[i] = new NLStatusType();
    }

    /// <summary>
    /// The caller must call closeDatabase. A failed connection fails the test at once through the
    /// assertion.
    /// </summary>
    public static DatabaseOperationClass Db()
    {
        DatabaseOperationClass db = new DatabaseOperationClass();
        db.createDatabase(Service.gMySQLServerName, Service.gMySQLUserName, Service.gMySQLPassword);
        Assert.True(db.connectionDatabase(Service.gMySQLServerName, Service.gMySQLUserName, Service.gMySQLPassword));
        return db;
    }

    /// <summary>
    /// Checks every 500 ms, seconds * 2 times, then once more after the last sleep. With 10 seconds
    /// that is 21 checks over about 10 s; with 0 it is a single check.
    /// </summary>
    public static bool WaitFor(Func<bool> check, int seconds)
    {
        for (int i = 0; i < seconds * 2; i++)
        {
            if (check())
                return true;
            Thread.Sleep(500);
        }
        return check();
    }

    public static NL4StructClass Row(string mac)
    {
        DatabaseOperationClass db = Db();
        NL4StructClass row = new NL4StructClass();
        int n = db.queryNL4Data(mac, ref row);
        db.closeDatabase();
        // Null when queryNL4Data finds no row for the MAC.
        return n > 0 ? row : null;
    }

    // A device of the given type sends its status line (and a history upload); returns its connection.
    public static TcpClient Device(string mac, byte type, string status, string fai, string history)
    {
        // Removes any row left from earlier runs, so a WaitFor on Row(mac) != null only passes
        // once this connection has written one.
        DatabaseOperationClass db = Db();
        db.deleteNL4Data(mac);
        db.closeDatabase();
        TcpClient client = new TcpClient("127.0.0.1", ServiceFixture.Port);
        // mac.Substring(12) keeps the last two octets. For 02:C7:00:00:00:01 the site becomes
        // Site-00:01, which DeviceStatusReachesNl4Table expects.
        string line = NL4Device.StatusLine("Site-" + mac.Substring(12), "10.0.0.9", mac, fai, status, "2.1.0", "0", type.ToString(), "");
        string fileName;
        byte[] file;
        // Send returns only after the service has answered in full. It throws IOException when the
        // service closes the connection instead.
        NL4Device.Send(client.GetStream(), 'S', type, line, new byte[0], out fileName, out file);
        if (history != null)
            NL4Device.Send(client.GetStream(), 'H', type, line, Encoding.ASCII.GetBytes(history), out fileName, out file);
        return client;
    }

    [Fact]
    public void StartReadsTheManagersDatabaseLogin()
    {
        Assert.Equal("127.0.0.1", Service.gMySQLServerName);
        Assert.Equal("root", Service.gMySQLUserName);
    }

    [Fact]
    public void DeviceStatusReachesNl4Table()
    {
        string mac = "02:C7:00:00:00:01";
        using (Device(mac, 0, "1", "1", null))
        {
            Assert.True(WaitFor(() => Row(mac) != null, 10));
            NL4StructClass row = Row(mac);
            Assert.Equal("Site-00:01", row.SiteId);
            Assert.Equal(7, row.Status); // status 1 with FAI 1 and no service due is code 7
            Assert.Equal("On", row.NL4ConnectStatus);
        }
    }

    [Fact]
    public void NlHistoryUploadReachesMcuTable()
    {
        string mac = "02:C7:00:00:00:02";
        DatabaseOperationClass db = Db();
        // Clears earlier readings, so a count of 2 means exactly the two columns of this upload.
        db.deleteMicroControlUnitData(mac);
        db.closeDatabase();
        // Each line carries one value per time column. Two timestamps give two rows, and the
        // second row holds the 10:05 values.
        string report = "Device name,NL4,Mon Dec 14 2026 10:00:00,Mon Dec 14 2026 10:05:00\r\n"
            + "Ixvelia,01-Status,00,01\r\nIxvelia,03-Enclosure Temperature (Deg.C),31.5,32.0\r\n";
        MicroControlUnitClass[] rows = new MicroControlUnitClass[1024];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = new MicroControlUnitClass();
        using (Device(mac, 0, "0", "0", report))
        {
            Assert.True(WaitFor(() => { DatabaseOperationClass d = Db(); int n = d.queryMicroControlUnitData(mac, ref rows); d.closeDatabase(); return n == 2; }, 40));
        }
        Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 0), rows[1].DateTime);
        Assert.Equal("01", rows[1].Status);
        Assert.Equal("32.0", rows[1].EnclosureTemperature);

        // With a thousand older readings, and SD4 readings beside the oldest and the newest, the
        // service's trim keeps the newest thousand and one of each table.
        db = Db();
        if (db.isSD4TablexDataTable(1) != 0)
            db.createSD4TablexDataTable(1);
        db.deleteSD4TablexData(1, mac);
        // 1000 readings from 13 Dec 00:00, one minute apart, join the 2 uploaded ones for 1002
        // rows. The trim leaves 1001 of them. Of the two SD4 rows, only the one at the newest time
        // stays.
        DateTime oldest = new DateTime(2026, 12, 13);
        for (int i = 0; i < 1000; i++)
            db.addMicroControlUnitData(new MicroControlUnitClass { MAC_Address = mac, DateTime = oldest.AddMinutes(i) });
        db.addSD4TablexData(1, new SD4TablexClass { MAC_Address = mac, DateTime = oldest });
        db.addSD4TablexData(1, new SD4TablexClass { MAC_Address = mac, DateTime = rows[1].DateTime });
        // The private trim method runs through reflection, at once and on the fixture's service
        // instance, so no timer has to be waited for.
        typeof(Service).GetMethod("CheckSQLTableDateTimeLimit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(fixture.service, null);
        // The deletes count what is left.
        Assert.Equal(1001, db.deleteMicroControlUnitData(mac));
        Assert.Equal(1, db.deleteSD4TablexData(1, mac));
        db.closeDatabase();
    }

    [Fact]
    public void NprHistoryUploadReachesPoeTable()
    {
        string mac = "02:C7:00:00:00:03";
        DatabaseOperationClass db = Db();
        // Deletes only when the table already exists (0). A missing table has no old rows to
        // remove.
        if (db.isPOE_Table() == 0)
            db.deletePOE_TablexData(mac);
        db.closeDatabase();
        string report = "Device name,NPR,Mon Dec 14 2026 10:00:00,Mon Dec 14 2026 10:05:00\r\n"
            + "NPR,Status,00,01\r\nNPR,TotalPower,12.5,13.0\r\nNPR,ChannelVoltage-3,48,47\r\n";
        List<POE_Class> rows = new List<POE_Class>();
        // Type 1 makes the upload an NPR report, which goes to the POE table instead of the MCU
        // table.
        using (Device(mac, 1, "0", "0", report))
        {
            // rows is cleared before each query, so the count and the indexes read afterwards come
            // from the last query only.
            Assert.True(WaitFor(() => { rows.Clear(); DatabaseOperationClass d = Db(); int n = d.queryPOE_TablexData(mac, ref rows); d.closeDatabase(); return n == 2; }, 40));
        }
        Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 0), rows[1].DateTime);
        Assert.Equal("01", rows[1].Status);
        Assert.Equal("13.0", rows[1].TotalPower);
        // The ChannelVoltage-3 line fills index 3, and its first column (48) lands in the 10:00
        // row.
        Assert.Equal("48", rows[0].ChannelVoltage[3]);
    }

    [Fact]
    public void SilentDeviceIsMarkedOffline()
    {
        string mac = "02:C7:00:00:00:04";
        using (Device(mac, 0, "0", "0", null))
        {
            Assert.True(WaitFor(() => Row(mac) != null, 10));
            // Its last message was received six minutes ago (the timeout is five).
            foreach (NLStatusType slot in Service.gNLStatus)
                if (slot.MAC == mac)
                    slot.ReciveTime = Environment.TickCount - 6 * 60 * 1000;
            Assert.True(WaitFor(() => Row(mac).NL4ConnectStatus == "Off", 10));
            Assert.Equal(1, Row(mac).Status); // offline
        }
    }

    [Fact]
    public void StatusWithMalformedMacIsRefused()
    {
        string mac = "02:C7:00:00:00:0G";
        // The service drops the connection without answering, so Send's read of the answer throws.
        // The pause gives the service time to write a row, if it would, before the check.
        Assert.Throws<IOException>(() => Device(mac, 0, "0", "0", null));
        Thread.Sleep(2000);
        Assert.Null(Row(mac));
    }

    // E-mail settings as the manager stores them (password through the SQL key), for the global
    // settings and for "admin", and a multi-client user who watches the test devices.
    void SetUpMail(int alertBits)
    {
        DatabaseOperationClass db = Db();
        // The key is created on first use; the password is then stored encrypted with it.
        string key = Service.gLicense.Get_SQL_TORRINORKey();
        if (key.Length <= 0)
            key = Service.gLicense.Create_SQL_TORRINORKey();
        string password = Service.gLicense.Get_SQL_TORRINOR_AESEncryot("secret", key);
        if (db.isEmailSettingTable() != 0)
            db.createEmailSettingTable();
        // Clears all rows first, so the service reads exactly this one setting row.
        db.deleteEmailSettingData();
        EmailSettingsClass email = new EmailSettingsClass();
        email.SenderSMTP_Server = "127.0.0.1"; email.SMTP_Port = fixture.smtpPort.ToString(); email.SenderEmail = "msm@monitor.test";
        email.SenderEmailPassword = password; email.ReceiveEmailAddress1 = "operator@monitor.test";
        db.addEmailSettingData(email);
        if (db.isMultiUserConfigureTable() != 0)
            db.createMultiUserConfigureTable();
        MultiUserConfigureClass admin = new MultiUserConfigureClass();
        db.queryMultiUserConfigure("admin", ref admin);
        admin.UserName = "admin"; admin.SendSMTP_Server = "127.0.0.1"; admin.SMTP_Port = email.SMTP_Port; admin.SendEmail = email.SenderEmail;
        admin.SendEmailPassword = password; admin.ReceiveEmailAddress1 = email.ReceiveEmailAddress1; admin.TLS = "";
        // Updates admin's row when it exists, or else adds it.
        if (db.modifyMultiUserConfigure("admin", admin) <= 0)
            db.addMultiUserConfigure(admin);
        if (db.isMultiClientTable() != 0)
            db.createMultiClientTable();
        db.deleteMultiClientData(TestUser);
        MultiClientClass user = new MultiClientClass();
        // The watched MACs are those of DeviceEventIsMailed and OfflineDeviceIsMailed.
        user.UserName = TestUser; user.Mac_Group1 = "02:C7:00:00:00:05,02:C7:00:00:00:06";
        db.addMultiClientData(user);
        if (db.isMultiUserHomeTable() != 0)
            db.createMultiUserHomeTable();
        db.deleteMultiUserHome(TestUser);
        MultiUserHomeClass home = new MultiUserHomeClass();
        // The alert bits of the caller go into the user's home row: 8 for the event test and 0 for
        // the offline test.
        home.UserName = TestUser; home.Altert = alertBits;
        db.addMultiUserHome(home);
        db.closeDatabase();
        // The service reads these settings every 5 s (Read_ServiceSetting): wait until it holds them.
        Assert.True(WaitFor(() => fixture.service.gEmailSql.SMTP_Port == email.SMTP_Port
            && fixture.service.gMultiClientList.Exists(u => u.UserName == TestUser), 15));
    }

    /// <summary>
    /// Scans every file in maildir/new on each poll. The Mailbox handler writes each message there
    /// as its own file. Returns the text of a matching file, or null once the time runs out.
    /// </summary>
    string WaitForMail(string text, int seconds)
    {
        string found = null;
        WaitFor(() =>
        {
            if (Directory.Exists(Path.Combine(fixture.maildir, "new")))
                foreach (string f in Directory.GetFiles(Path.Combine(fixture.maildir, "new")))
                    if (File.ReadAllText(f).Contains(text))
                        found = File.ReadAllText(f);
            return found != null;
        }, seconds);
        return found;
    }

    [Fact]
    public void DeviceEventIsMailed()
    {
        SetUpMail(8);
        string mac = "02:C7:00:00:00:05";
        DatabaseOperationClass db = Db();
        db.deleteMicroControlUnitData(mac);
        db.closeDatabase();
        using (TcpClient device = Device(mac, 0, "0", "0", "Device name,NL4,Mon Dec 14 2026 10:00:00\r\nIxvelia,01-Status,00\r\n"))
        {
            // The first reading is the baseline; event 1 becomes active in the next one.
            NLStatusType slot = Array.Find(Service.gNLStatus, x => x.MAC == mac);
            // The status field stays unset until the first upload has been processed, so "00"
            // shows that the baseline is in place.
            Assert.True(WaitFor(() => slot.EventState1 == "00", 40));
            string line = NL4Device.StatusLine("Site-00:05", "10.0.0.9", mac, "0", "0", "2.1.0", "0", "0", "");
            string fileName;
            byte[] file;
            // The same field goes from 00 to 01 at 10:05. That change is the event the mail must
            // report.
            NL4Device.Send(device.GetStream(), 'H', 0, line, Encoding.ASCII.GetBytes("Device name,NL4,Mon Dec 14 2026 10:05:00\r\nIxvelia,01-Status,01\r\n"), out fileName, out file);
            string mail = WaitForMail("NL4 : Site-00:05", 40);
            Assert.NotNull(mail);
            Assert.Contains("TORRINOR New Alarm Event List", mail);
            Assert.Contains("Event1 Active", mail);
            Assert.Contains("operator@monitor.test", mail);
        }
    }

    [Fact]
    public void OfflineDeviceIsMailed()
    {
        SetUpMail(0);
        string mac = "02:C7:00:00:00:06";
        using (Device(mac, 0, "0", "0", null))
        {
            Assert.True(WaitFor(() => Row(mac) != null, 10));
            // Pushes the slot's last receive time six minutes back, past the five-minute timeout,
            // so the offline check fires on its next pass.
            foreach (NLStatusType slot in Service.gNLStatus)
                if (slot.MAC == mac)
                    slot.ReciveTime = Environment.TickCount - 6 * 60 * 1000;
            string mail = WaitForMail("NL4 SiteID :Site-00:06 Offline at", 20);
            Assert.NotNull(mail);
            Assert.Contains("TORRINOR Offline List", mail);
        }
    }

    [Fact]
    public void RebootRowReachesDeviceAndItsReportUpdatesRow()
    {
        string mac = "02:C7:00:00:00:07";
        using (TcpClient device = Device(mac, 0, "0", "0", null))
        {
            EquipmentUpgradeClass row = new EquipmentUpgradeClass();
            Assert.True(WaitFor(() => { DatabaseOperationClass d = Db(); int n = d.queryEquipmentUpgradeData(mac, ref row); d.closeDatabase(); return n > 0; }, 15));
            // The web site's batch reboot.
            row.OperationType = 2;
            DatabaseOperationClass db = Db();
            db.modifyEquipmentUpgradeData(mac, row);
            db.closeDatabase();
            string line = NL4Device.StatusLine("Site-00:07", "10.0.0.9", mac, "0", "0", "2.1.0", "0", "0", "");
            string command = "", fileName;
            byte[] file;
            // Each call sends a fresh status line. The service hands out the reboot command in an
            // answer once it has read OperationType 2.
            Assert.True(WaitFor(() => (command = NL4Device.Send(device.GetStream(), 'S', 0, line, new byte[0], out fileName, out file)) == "reboot", 15));
            // The same report NL4Device's Main sends after a reboot: device type 0, no group,
            // RebootStatus 1.
            NL4Device.Send(device.GetStream(), 'U', 0, line, Encoding.ASCII.GetBytes("0,,1,0,0,1,1"), out fileName, out file);
            // The report should move the row to UpgradeStatus 4 and reset OperationType to 0.
            Assert.True(WaitFor(() => { DatabaseOperationClass d = Db(); d.queryEquipmentUpgradeData(mac, ref row); d.closeDatabase(); return row.UpgradeStatus == 4; }, 15));
            Assert.Equal(0, row.OperationType);
        }
    }

    [Fact]
    public void NewerProductVersionSetsAlertBit()
    {
        MSM.AlertEnableClass alert = new MSM.AlertEnableClass();
        // Waits up to 30 s for the service to set bit 0x04 again, after the fixture cleared it,
        // once it has read the listener's version.
        Assert.True(WaitFor(() => { DatabaseOperationClass d = Db(); d.queryAlertEnable(ref alert); d.closeDatabase(); return (alert.AlertSbit & 0x04) == 0x04; }, 30));
        PromptUpgradeClass prompt = new PromptUpgradeClass();
        DatabaseOperationClass db = Db();
        db.queryPromptUpgradeData("MSM", ref prompt);
        db.closeDatabase();
        Assert.Equal("99.0.0", prompt.LatestVersion);
    }
}

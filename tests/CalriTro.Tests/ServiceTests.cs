using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using CalriTro;
using Service = CalriTro.CalriTro;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the service as mono-service does (OnStart), on its own port, against the MariaDB that
// setup.sh starts (root, empty password, nl4_database); stops it (OnStop) after the tests.
public class ServiceFixture : IDisposable
{
    public class TestService : Service
    {
        public void Start() { OnStart(new string[0]); }
        public void Stop() { OnStop(); }
    }

    public const int Port = 19888;
    public TestService service = new TestService();

    public ServiceFixture()
    {
        Service.gLicense.Write_MACPORT("02:00:00:00:00:00", Port.ToString(), false, "");
        service.Start();
        // The database is shared: slots loaded from other tests' rows are freed so that the test
        // devices fit in the 4-device trial.
        for (int i = 0; i < Service.gNLStatus.Length; i++)
            if (!Service.gNLStatus[i].MAC.StartsWith("02:C7"))
                Service.gNLStatus[i] = new NLStatusType();
    }

    public void Dispose()
    {
        service.Stop();
    }
}

public class ServiceTests : IClassFixture<ServiceFixture>
{
    readonly ServiceFixture fixture;

    public ServiceTests(ServiceFixture f)
    {
        fixture = f;
    }

    public static DatabaseOperationClass Db()
    {
        DatabaseOperationClass db = new DatabaseOperationClass();
        db.createDatabase(Service.gMySQLServerName, Service.gMySQLUserName, Service.gMySQLPassword);
        Assert.True(db.connectionDatabase(Service.gMySQLServerName, Service.gMySQLUserName, Service.gMySQLPassword));
        return db;
    }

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
        return n > 0 ? row : null;
    }

    // A device of the given type sends its status line (and a history upload); returns its connection.
    public static TcpClient Device(string mac, byte type, string status, string fai, string history)
    {
        DatabaseOperationClass db = Db();
        db.deleteNL4Data(mac);
        db.closeDatabase();
        TcpClient client = new TcpClient("127.0.0.1", ServiceFixture.Port);
        string line = NL4Device.StatusLine("Site-" + mac.Substring(12), "10.0.0.9", mac, fai, status, "2.1.0", "0", type.ToString(), "");
        string fileName;
        byte[] file;
        NL4Device.Send(client.GetStream(), 'S', type, line, new byte[0], out fileName, out file);
        if (history != null)
            NL4Device.Send(client.GetStream(), 'H', type, line, Encoding.ASCII.GetBytes(history), out fileName, out file);
        return client;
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
        db.deleteMicroControlUnitData(mac);
        db.closeDatabase();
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
    }

    [Fact]
    public void NprHistoryUploadReachesPoeTable()
    {
        string mac = "02:C7:00:00:00:03";
        DatabaseOperationClass db = Db();
        if (db.isPOE_Table() == 0)
            db.deletePOE_TablexData(mac);
        db.closeDatabase();
        string report = "Device name,NPR,Mon Dec 14 2026 10:00:00,Mon Dec 14 2026 10:05:00\r\n"
            + "NPR,Status,00,01\r\nNPR,TotalPower,12.5,13.0\r\nNPR,ChannelVoltage-3,48,47\r\n";
        List<POE_Class> rows = new List<POE_Class>();
        using (Device(mac, 1, "0", "0", report))
        {
            Assert.True(WaitFor(() => { rows.Clear(); DatabaseOperationClass d = Db(); int n = d.queryPOE_TablexData(mac, ref rows); d.closeDatabase(); return n == 2; }, 40));
        }
        Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 0), rows[1].DateTime);
        Assert.Equal("01", rows[1].Status);
        Assert.Equal("13.0", rows[1].TotalPower);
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
        Assert.Throws<IOException>(() => Device(mac, 0, "0", "0", null));
        Thread.Sleep(2000);
        Assert.Null(Row(mac));
    }
}

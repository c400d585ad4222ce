using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Xunit;
using CalriTro;

// Runs against the MariaDB that setup.sh starts (root, empty password, nl4_database).
public class ServiceTests
{
    static object Call(object target, string method)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
    }

    static DatabaseOperationClass Db()
    {
        DatabaseOperationClass db = new DatabaseOperationClass();
        db.createDatabase(CalriTro.CalriTro.gMySQLServerName, CalriTro.CalriTro.gMySQLUserName, CalriTro.CalriTro.gMySQLPassword);
        Assert.True(db.connectionDatabase(CalriTro.CalriTro.gMySQLServerName, CalriTro.CalriTro.gMySQLUserName, CalriTro.CalriTro.gMySQLPassword));
        return db;
    }

    [Fact]
    public void DeviceStatusIsStoredInNl4Table()
    {
        string mac = "02:C7:00:00:00:01";
        DatabaseOperationClass db = Db();
        db.deleteNL4Data(mac);
        CalriTro.CalriTro service = new CalriTro.CalriTro();
        NLStatusType slot = CalriTro.CalriTro.gNLStatus[0];
        slot.Flag = 1; slot.MAC = mac; slot.SiteID = "Site-A"; slot.IP = "10.0.0.5";
        slot.Status = "1"; slot.FAI = "1"; slot.ServiceStu = "0"; slot.OnOff = "On"; slot.DeviceType = "0";
        Call(service, "UpdateNLStatusToMySQL");
        slot.Flag = 0; slot.MAC = "";

        NL4StructClass row = new NL4StructClass();
        Assert.Equal(1, db.queryNL4Data(mac, ref row));
        Assert.Equal("Site-A", row.SiteId);
        Assert.Equal(7, row.Status); // status 1 with FAI 1 and no service due is code 7
        Assert.Equal("On", row.NL4ConnectStatus);
        db.deleteNL4Data(mac);
        db.closeDatabase();
    }

    [Fact]
    public void NprHistoryUploadReachesPoeTable()
    {
        string mac = "02:C7:00:00:00:02";
        DatabaseOperationClass db = Db();
        if (db.isPOE_Table() == 0)
            db.deletePOE_TablexData(mac);
        string report = "Device name,NPR,Mon Dec 14 2026 10:00:00,Mon Dec 14 2026 10:05:00\r\n"
            + "NPR,Status,00,01\r\nNPR,TotalPower,12.5,13.0\r\nNPR,ChannelVoltage-3,48,47\r\n";
        ClientThread.HistoryStructType h = new ClientThread.HistoryStructType();
        h.historyData = Encoding.ASCII.GetBytes(report);
        h.strNLstatus = "S1,10.0.0.6," + mac + ",0,0";
        new ClientThread(null).Read_NPR_HistoyRAM_ForSQL(h);

        List<POE_Class> rows = new List<POE_Class>();
        Assert.Equal(2, db.queryPOE_TablexData(mac, ref rows));
        Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 0), rows[1].DateTime);
        Assert.Equal("01", rows[1].Status);
        Assert.Equal("13.0", rows[1].TotalPower);
        Assert.Equal("48", rows[0].ChannelVoltage[3]);
        db.deletePOE_TablexData(mac);
        db.closeDatabase();
    }
}

/*
 * Provides the running site and its data for the web tests. The constructor runs once for the
 * "site" collection. As root, it creates the database account and a latin1 database, then writes
 * MSM_IIS.ini with the server and encoded credentials. It also creates missing tables, seeds the
 * admin and guest, and restarts the site with site.sh on this checkout's port. The static helpers
 * reseed users, devices, readings, modules and events; each deletes the rows for its key first, so
 * it can be called again. Browser sends requests to that port, carries cookies between calls and
 * records the last status, headers and body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

/// <summary>
/// Serves the site on 127.0.0.1 for the tests: a MariaDB account for it, MSM_IIS.ini written as the manager
/// writes it, the tables the manager and the service create, users as the manager registers them, and the
/// site started with IxbeNix.Web/site.sh.
/// </summary>
public class SiteFixture : IDisposable
{
    // A port of this checkout's own (8100-8899), so that copies of the project on one machine do not meet.
    public static readonly int Port = 8100 + (int)((uint)FindRoot().GetHashCode() % 800);
    /// <summary>
    /// The account is created for both hosts in the constructor; Sql, Value and Database all
    /// connect as it.
    /// </summary>
    public const string DbUser = "msm_web";
    public const string DbPassword = "Msm-Web-2026";
    /// <summary>
    /// FindRoot walks up from the test binaries to the folder holding IxbeNix.sln.
    /// </summary>
    public static readonly string Root = FindRoot();
    public static string SiteFolder => Path.Combine(Root, "IxbeNix.Web");

    public SiteFixture()
    {
        // Relative paths in the steps that follow then resolve from the checkout root.
        Environment.CurrentDirectory = Root;
        // No database is named in this connection, because nl4_database may not exist yet.
        using (var root = new MySqlConnection("server=127.0.0.1;user id=root;password=;SslMode=none"))
        {
            root.Open();
            foreach (string host in new[] { "localhost", "127.0.0.1" })
                Exec(root, "create user if not exists '" + DbUser + "'@'" + host + "' identified by '" + DbPassword + "';" +
                    "grant all on nl4_database.* to '" + DbUser + "'@'" + host + "';");
            Exec(root, "create database if not exists nl4_database");
            // As the manager's start leaves it (MainForm.FormLoad.cs): latin1, in which the programs' tables fit.
            Exec(root, "alter database nl4_database character set latin1");
        }
        var license = new TORRINOREncryptionClass();
        string dataKey = license.Get_Data_TORRINORKey();
        // The stored data key is reused, and one is created only when none is returned; the
        // password below must be encrypted with the key the site will read.
        if (dataKey.Length == 0) dataKey = license.Create_Data_TORRINORKey();
        string ini = Path.Combine(SiteFolder, "MSM_IIS.ini");
        // Truncates or creates the ini, so no setting from an earlier run is left.
        File.Create(ini).Dispose();
        license.gIni.Writue("Setting", "MySQLServerName", license.gDes.DO_DES("127.0.0.1"), ini);
        license.gIni.Writue("Setting", "MySQLUserName", license.gDes.DO_DES(DbUser), ini);
        // The server and user are encoded with DO_DES, while the password is AES-encrypted with
        // the data key.
        license.gIni.Writue("Setting", "MySQLPassWord", license.Get_Data_TORRINOR_AESEncryot(DbPassword, dataKey), ini);

        var db = Database();
        // A nonzero result from each check leads to its create call, so existing tables keep their
        // rows across runs.
        if (db.isNL4DataTable() != 0) db.createNL4DataTable();
        if (db.isEquipmentUpgradeTable() != 0) db.createEquipmentUpgradeTable();
        if (db.isNL4UserRegisterTable() != 0) db.createNL4UserRegisterTable();
        if (db.isUserLockTable() != 0) db.createUserLockTable();
        if (db.isMultiClientTable() != 0) db.createMultiClientTable();
        if (db.isMultiUserHomeTable() != 0) db.createMultiUserHomeTable();
        if (db.isMultiUserConfigureTable() != 0) db.createMultiUserConfigureTable();
        if (db.isMultiUserUpgradeTable() != 0) db.createMultiUserUpgradeTable();
        if (db.isSessionManagermentTable() != 0) db.createSessionManagermentTable();
        if (db.isGroupManageTable() != 0) db.createGroupManageTable();
        if (db.isMicroControlUnitDataTable() != 0) db.createMicroControlUnitDataTable();
        if (db.isNL4DeviceQueryTable() != 0) db.createNL4DeviceQueryTable();
        // Module tables number 1 are the fp1_table and m8_1_table that AddModules fills.
        if (db.isFPxDataTable(1) != 0) db.createFPxDataTable(1);
        if (db.isM8TablexDataTable(1) != 0) db.createM8TablexDataTable(1);
        db.closeDatabase();
        // The events table as the manager and the service create it.
        Sql("create table if not exists device_event_table(mac varchar(50), date_time datetime, site_id varchar(50), event1 varchar(1024), event2 varchar(1024), event3 varchar(1024), primary key(mac, date_time))");
        AddAdmin();
        AddUser("webguest", "Guest-Pass-1", "guest", 0, Device(1));

        // A fresh start, so that the site runs the code just built.
        Assert.Equal(0, Site("stop"));
        Assert.Equal(0, Site("start"));
    }

    /// <summary>
    /// The exit code of the stop is not checked here.
    /// </summary>
    public void Dispose() => Site("stop");

    private static int Site(string command)
    {
        var info = new ProcessStartInfo("bash", "IxbeNix.Web/site.sh " + command) { WorkingDirectory = Root, UseShellExecute = false };
        // The script gets the port through SITE_PORT; for example, a root-path hash that leaves 57
        // after % 800 serves the site on 8157.
        info.EnvironmentVariables["SITE_PORT"] = Port.ToString();
        using (var process = Process.Start(info))
        {
            // Waits up to three minutes; if the script has not exited by then, reading ExitCode
            // throws and the fixture fails.
            process.WaitForExit(180000);
            return process.ExitCode;
        }
    }

    public static DatabaseOperationClass Database()
    {
        var db = new DatabaseOperationClass();
        // A failed connection fails the test here; each caller must closeDatabase itself.
        Assert.True(db.connectionDatabase("127.0.0.1", DbUser, DbPassword));
        return db;
    }

    public static void Sql(string sql)
    {
        // Connects as the test account to nl4_database; one command can carry several statements
        // separated by semicolons, which the delete helpers use.
        using (var connection = new MySqlConnection("server=127.0.0.1;user id=" + DbUser + ";password=" + DbPassword + ";database=nl4_database;SslMode=none"))
        {
            connection.Open();
            Exec(connection, sql);
        }
    }

    /// <summary>The devices the tests store; the tests' admin is given these alone, so devices that others store in the shared database stay out.</summary>
    public static string Device(int n) => MacPrefix + n.ToString("X2");
    /// <summary>
    /// The comma-joined list stored as the admin's first MAC group; MacPrefix is 15 characters
    /// long, so Device(1) ends in "01" and Device(10) in "0A".
    /// </summary>
    public static string Devices => Device(1) + "," + Device(2) + "," + Device(3);
    // A prefix of this run's own, so that a service already running (which knows the devices it has seen) leaves them alone.
    private static readonly string MacPrefix = "00:1A:" + new Random().Next(256).ToString("X2") + ":" + new Random().Next(256).ToString("X2") + ":00:";

    /// <summary>The manager's "admin" account (the one that may switch accounts), with the tests' devices.</summary>
    public static void AddAdmin() => AddUser("admin", "Admin-Pass-1", "admin", 0, Devices);

    /// <summary>Registers a user as the manager does: the password AES-encoded with the SQL key, one row in each multi-user table.</summary>
    public static void AddUser(string name, string password, string right, int selectType, string macs)
    {
        var license = new TORRINOREncryptionClass();
        string sqlKey = license.Get_SQL_TORRINORKey();
        // Same pattern as the data key, but with the SQL key used for account passwords.
        if (sqlKey.Length == 0) sqlKey = license.Create_SQL_TORRINORKey();
        // Clearing all four tables, the lock table included, makes a repeat call replace the user
        // with no lock state left behind.
        Sql("delete from nl4_user_register_table where user_name = '" + name + "'; delete from multi_client_table where user_name = '" + name +
            "'; delete from multi_user_home_table where user_name = '" + name + "'; delete from user_lock_table where user_name = '" + name + "'");
        var db = Database();
        var user = new NL4UserRegisterClass { UserName = name, Authorization = right };
        // Both password fields hold the same encrypted value.
        user.Password = user.VerifyPassword = license.Get_SQL_TORRINOR_AESEncryot(password, sqlKey);
        db.addNL4UserRegisterData(user);
        // selectType and the MAC list go into the multi-client row; the list fills only the first
        // group.
        db.addMultiClientData(new MultiClientClass { UserName = name, SelectType = selectType, Mac_Group1 = macs });
        db.addMultiUserHome(new MultiUserHomeClass { UserName = name });
        db.closeDatabase();
    }

    /// <summary>Stores a device as the service does: its nl4_table row and its equipment_upgrade_table row.</summary>
    public static void AddDevice(string mac, string siteId, string group, string connect, int status, byte deviceType = 0)
    {
        // Both rows of the device are removed first, so a repeat call replaces the device.
        Sql("delete from nl4_table where mac = '" + mac + "'; delete from equipment_upgrade_table where mac = '" + mac + "'");
        var db = Database();
        db.addNL4Data(new NL4StructClass
        {
            MAC_Address = mac, WAN_Address = "127.0.0." + mac.Substring(15), IPv4 = "127.0.0." + mac.Substring(15), Port = 80, S_Port = 443,
            SiteId = siteId, GroupName = group, NL4Verision = "4.1.7", NL4ConnectStatus = connect, Status = status, DeviceType = deviceType,
            HashKey = "hash" + mac.Substring(15), ConnectTime = DateTime.Now.AddHours(-1), OfflineTime = DateTime.Now.AddMinutes(-5),
        });
        db.addEquipmentUpgradeRecording(new EquipmentUpgradeClass { MAC = mac, SupportUpgradeSign = 9, DeviceType = deviceType, GroupName = group });
        db.closeDatabase();
    }

    /// <summary>Stores controller readings as the service does, one a minute up to now.</summary>
    public static void AddHistory(string mac, int count)
    {
        Sql("delete from mcu_table where mac = '" + mac + "'");
        var db = Database();
        // Reading i is stamped start + i minutes, so for count 4 the readings fall 4, 3, 2 and 1
        // minutes before now.
        DateTime start = DateTime.Now.AddMinutes(-count);
        // Status is 58 zeros plus "01" on the oldest reading and "00" on the rest, which lets a
        // test pick the oldest with like '%01'.
        for (int i = 0; i < count; i++)
            db.addMicroControlUnitData(new MicroControlUnitClass
            {
                MAC_Address = mac, DateTime = start.AddMinutes(i), Status = new string('0', 58) + (i == 0 ? "01" : "00"), Version = "4.1.7", SystemVersion = "1.0",
                EnclosureTemperature = (25 + i % 5).ToString(), ExternalTemperature = (18 + i % 3).ToString(), CurrentSense1 = "1.5",
                CurrentSense2 = "0.5", CurrentSense3 = "0", CurrentSense4 = "0", ADC1Reading = (12 + i % 2).ToString(), ADC2Reading = "3.3",
                ExternalEvent = "0", Control1 = "0", Control2 = "1",
            });
        db.closeDatabase();
    }

    /// <summary>Stores a power supply (FP1) and an output module (M8 1) reading beside each controller reading, as the service does.</summary>
    public static void AddModules(string mac)
    {
        // The query row and the module readings of the device are cleared in one command.
        Sql("delete from nl4_device_query_table where mac = '" + mac + "'; delete from fp1_table where mac = '" + mac + "'; delete from m8_1_table where mac = '" + mac + "'");
        var db = Database();
        db.addNL4DeviceQueryData(new NL4DeviceQueryClass { MAC_Address = mac, DateTime = DateTime.Now, FP_Status = 1, M8Status = 1 });
        var times = new List<MicroControlUnitClass>();
        // Module rows copy the DateTime of each stored controller reading; with no readings, only
        // the query row is written.
        db.queryMicroControlUnitData(mac, ref times);
        foreach (var time in times)
        {
            db.addFPxData(1, new FPxClass { MAC_Address = mac, DateTime = time.DateTime, ModelNumber = "FP-100", Version = "2.0", OutputVoltage = "27.6", BatteryVoltage = "26.9" });
            var m8 = new M8TablexClass { MAC_Address = mac, DateTime = time.DateTime, Version = "1.1" };
            // All eight zones are filled, named "Zone 1" to "Zone 8".
            for (int zone = 0; zone < 8; zone++)
            {
                m8.ZoneDescription[zone] = "Zone " + (zone + 1);
                m8.Voltage[zone] = "12.5";
                m8.Current[zone] = m8.Power[zone] = m8.PowerReady[zone] = m8.ControlInput[zone] = m8.FAI_State[zone] = m8.ZoneStatus[zone] = "1";
            }
            db.addM8TablexData(1, m8);
        }
        db.closeDatabase();
    }

    /// <summary>Stores a device event (a report's Trigger and Owner rows) at one of the controller readings, as the service does.</summary>
    public static void AddEvent(string mac, string siteId, string trigger, string owner)
    {
        var db = Database();
        var times = new List<MicroControlUnitClass>();
        // The connection is closed before Sql runs, so only one connection is open at a time.
        db.queryMicroControlUnitData(mac, ref times);
        db.closeDatabase();
        // Earlier events of the device are deleted, so it holds just this one; times[1] throws if
        // the device has fewer than two readings.
        Sql("delete from device_event_table where mac = '" + mac + "'; insert into device_event_table (mac, date_time, site_id, event1, event2, event3) values ('" +
            mac + "', '" + times[1].DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + siteId + "', '" + trigger + "', '', '" + owner + "')");
    }

    public static string Value(string sql)
    {
        using (var connection = new MySqlConnection("server=127.0.0.1;user id=" + DbUser + ";password=" + DbPassword + ";database=nl4_database;SslMode=none"))
        {
            connection.Open();
            using (var command = new MySqlCommand(sql, connection))
                return Convert.ToString(command.ExecuteScalar());
        }
    }

    private static void Exec(MySqlConnection connection, string sql)
    {
        using (var command = new MySqlCommand(sql, connection))
            command.ExecuteNonQuery();
    }

    private static string FindRoot()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "IxbeNix.sln"))) dir = dir.Parent;
        return dir.FullName;
    }
}

/// <summary>
/// Every test class marked [Collection("site")] shares one SiteFixture, so the site starts once for
/// all of them.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>A browser for the served site: keeps its cookies (Secure ones too, as on 127.0.0.1) and does not follow redirects.</summary>
public class Browser : IDisposable
{
    /// <summary>
    /// Name-to-value pairs sent as the Cookie header on every request and updated from each
    /// Set-Cookie.
    /// </summary>
    public readonly Dictionary<string, string> Cookies = new Dictionary<string, string>();
    public string Location;

    public string Get(string path) => Send("GET", path, null, null);

    public int Status(string path)
    {
        // Send already turns error statuses into responses, so only failures with no response,
        // such as a refused connection or a timeout, give 0.
        try { Get(path); return LastStatus; }
        catch (WebException) { return 0; }
    }

    public int LastStatus;
    public byte[] LastBytes;
    public string LastContentType, LastDisposition;

    /// <summary>Posts a form of the page, with its view state, and the given fields (a field named with "@" is a file: name, type, bytes).</summary>
    public string Post(string path, string page, Dictionary<string, string> fields, Tuple<string, string, string, byte[]> file = null)
    {
        var values = new Dictionary<string, string>();
        // Copies the page's hidden inputs, such as view state; the pattern needs the attributes in
        // type, name, id, value order.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            values[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
        // The given fields are added last, so they replace any hidden input of the same name.
        foreach (var field in fields) values[field.Key] = field.Value;
        string boundary = "----site" + DateTime.Now.Ticks;
        var body = new MemoryStream();
        void Write(string text) { var b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); }
        foreach (var value in values)
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + value.Key + "\"\r\n\r\n" + value.Value + "\r\n");
        if (file != null)
        {
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Item1 + "\"; filename=\"" + file.Item2 + "\"\r\nContent-Type: " + file.Item3 + "\r\n\r\n");
            body.Write(file.Item4, 0, file.Item4.Length);
            Write("\r\n");
        }
        // The closing boundary carries a trailing "--".
        Write("--" + boundary + "--\r\n");
        return Send("POST", path, "multipart/form-data; boundary=" + boundary, body.ToArray());
    }

    private string Send(string method, string path, string contentType, byte[] body)
    {
        var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + SiteFixture.Port + "/" + path);
        request.Method = method;
        // Redirects are not followed, so a redirect's target stays readable in Location.
        request.AllowAutoRedirect = false;
        request.Timeout = 120000;
        if (Cookies.Count > 0)
            request.Headers["Cookie"] = string.Join("; ", Cookies.Keys.Select(k => k + "=" + Cookies[k]));
        if (body != null)
        {
            request.ContentType = contentType;
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
        }
        HttpWebResponse response;
        try { response = (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
        using (response)
        {
            LastStatus = (int)response.StatusCode;
            Location = response.Headers["Location"];
            LastContentType = response.ContentType;
            LastDisposition = response.Headers["Content-Disposition"];
            string[] setCookies = response.Headers.GetValues("Set-Cookie") ?? new string[0];
            foreach (string header in setCookies)
                foreach (Match cookie in Regex.Matches(header, @"(?:^|,\s*)([A-Za-z0-9_.]+)=([^;,]*)(;[^,]*?expires=\w{3}, [^;]*)?"))
                {
                    // An expires year from 1900 to 2009 or an empty value marks a cookie the
                    // server is clearing, so the cookie is removed.
                    bool expired = cookie.Groups[3].Success && Regex.IsMatch(cookie.Groups[3].Value, "expires=[^;]*19[0-9]{2}|expires=[^;]*200[0-9]");
                    if (expired || cookie.Groups[2].Value.Length == 0) Cookies.Remove(cookie.Groups[1].Value);
                    else Cookies[cookie.Groups[1].Value] = cookie.Groups[2].Value;
                }
            var buffer = new MemoryStream();
            response.GetResponseStream().CopyTo(buffer);
            LastBytes = buffer.ToArray();
            // LastBytes keeps the raw body for binary downloads, and the UTF-8 text is returned
            // for pages.
            return Encoding.UTF8.GetString(LastBytes);
        }
    }

    /// <summary>Logs in through Default.aspx and returns the page the login sends to.</summary>
    public string Login(string user, string password)
    {
        // The login page is fetched first so that its hidden fields go with the posted form.
        string page = Get("Default.aspx");
        return Post("Default.aspx", page, new Dictionary<string, string> { ["username"] = user, ["password"] = password, ["login"] = "Log in" });
    }

    /// <summary>
    /// Holds nothing to release; it exists so tests can put a browser in a using block.
    /// </summary>
    public void Dispose() { }
}

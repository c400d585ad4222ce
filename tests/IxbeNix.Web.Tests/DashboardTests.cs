/*
 * Drives the web part's Home3.aspx through Browser sessions on the shared site fixture and checks
 * both the rendered page and the database rows each query-string event changes. StoreDevices seeds
 * an admin, a guest tied to the Online device, and three devices in two groups. Selected and
 * Equipment write and read a device's equipment_upgrade_table row around the actions. Selected is
 * called again right before each action that works on selected rows.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class DashboardTests
{
    /// <summary>
    /// Three distinct device MACs, taken by index from SiteFixture.Device. They are static, so both
    /// tests use the same three values.
    /// </summary>
    static readonly string Online = SiteFixture.Device(1), Offline = SiteFixture.Device(2), East = SiteFixture.Device(3);

    static void StoreDevices()
    {
        SiteFixture.AddAdmin();
        SiteFixture.AddUser("webguest", "Guest-Pass-1", "guest", 0, Online);
        SiteFixture.AddDevice(Online, "North Gate", "Default", "On", 1);
        SiteFixture.AddDevice(Offline, "Pump House", "Default", "Off", 1);
        SiteFixture.AddDevice(East, "East Tower", "East", "On", 1);
        // Gives the online device a flash state of 4 and a status of 3. The acknowledge event is
        // later expected to reset flash_state to 0.
        SiteFixture.Sql("update nl4_table set flash_state = 4, status = 3 where mac = '" + Online + "'");
    }

    // The device's selected row in equipment_upgrade_table, stored again right before an action: a service
    // running on the same database drops the rows of devices it has not seen.
    internal static void Selected(string mac) =>
        SiteFixture.Sql("insert into equipment_upgrade_table (mac, support_upgrade_sign, upgrade_sign, upgrade_status, operation_type, device_type, group_name) " +
            "values ('" + mac + "', 9, 1, 0, 0, 0, 'Default') on duplicate key update upgrade_sign = 1, upgrade_status = 0, operation_type = 0");

    /// <summary>
    /// The query is built by string concatenation, so column and mac must be plain values like the
    /// ones these tests pass.
    /// </summary>
    static string Equipment(string column, string mac) =>
        SiteFixture.Value("select " + column + " from equipment_upgrade_table where mac = '" + mac + "'");

    [Fact]
    public void DeviceTableAndItsActions()
    {
        StoreDevices();
        SiteFixture.AddHistory(Online, 3);
        using (var browser = new Browser())
        {
            browser.Login("admin", "Admin-Pass-1");
            string home = browser.Get("Home3.aspx");
            foreach (string text in new[] { "North Gate", "Pump House", "East Tower", "4.1.7", "Offline", "imgbtn imggreenred", "<audio id=\"alarm\" src=\"audio/alarm.mp3\"" })
                Assert.Contains(text, home);

            browser.Get("Home3.aspx?SelectEvent=Yes");
            // SelectEvent=Yes marks every device the admin sees, so even the offline one gets
            // upgrade_sign 1. The checkbox event then unmarks only East.
            Assert.Equal("1", Equipment("upgrade_sign", Offline));
            browser.Get("Home3.aspx?checkboxEvent=" + East + "&checkedStatus=false");
            Assert.Equal("0", Equipment("upgrade_sign", East));

            // The selected online controller is marked for a reboot; then, with a firmware for the controllers
            // (type 0) ready, for an upgrade.
            Selected(Online);
            browser.Get("Home3.aspx?rebootSelectedDevices=1");
            Assert.Equal("2", Equipment("operation_type", Online));
            // The first entry of each dollar-separated list gives the type-0 firmware version. The
            // batch upgrade copies it into the selected row's version, while East, which is not
            // selected, keeps operation_type 0.
            SiteFixture.Sql("update multi_user_home_table set up_firmware_version = '4.2.0$$$$$$$$$$$', up_firmware_type = '0$$$$$$$$$$$' where user_name = 'admin'");
            Selected(Online);
            browser.Get("Home3.aspx?batchUpgradeEvent=1");
            Assert.Equal("1", Equipment("operation_type", Online));
            Assert.Equal("4.2.0", Equipment("version", Online));
            Assert.Equal("0", Equipment("operation_type", East));

            browser.Get("Home3.aspx?SortEvent=wan_ip");
            Assert.Equal("wan_ip", SiteFixture.Value("select sort_status from multi_user_home_table where user_name = 'admin'"));
            browser.Get("Home3.aspx?SoundEvent=1");
            Assert.Equal("1", SiteFixture.Value("select enable_sound from multi_user_home_table where user_name = 'admin'"));
            Assert.Matches("id=\"playORpause\" [^>]*value=\"1\"", browser.Get("Home3.aspx"));
            browser.Get("Home3.aspx?acknowledgeEvent=" + Online);
            Assert.Equal("0", SiteFixture.Value("select flash_state from nl4_table where mac = '" + Online + "'"));

            // The link answer is a dollar-separated string of protocol, address and port, and only
            // its start is checked.
            Assert.StartsWith("http$127.0.0.01$80$", browser.Get("Home3.aspx?linkEvent=" + Online));
            browser.Get("Home3.aspx?analyzeEvent=" + Online);
            // The analyze event passes the device on through the curMac cookie, which arrives
            // URL-escaped.
            Assert.Equal(Online, System.Uri.UnescapeDataString(browser.Cookies["curMac"]));

            Selected(Offline);
            browser.Get("Home3.aspx?clearOfflineEvent=1");
            // An empty value here means the offline device's row is gone from nl4_table.
            Assert.Equal("", SiteFixture.Value("select mac from nl4_table where mac = '" + Offline + "'"));
        }
    }

    [Fact]
    public void GroupFilterAndAccountSwitchNarrowTheTable()
    {
        StoreDevices();
        using (var admin = new Browser())
        using (var guest = new Browser())
        {
            admin.Login("admin", "Admin-Pass-1");
            admin.Get("Home3.aspx?ChangeGroupEvent=East");
            string east = admin.Get("Home3.aspx");
            Assert.Contains("East Tower", east);
            Assert.DoesNotContain("North Gate", east);

            // curAccount lets the admin view the table as webguest, who sees only the Online
            // device assigned in AddUser.
            admin.Get("Home3.aspx?curAccount=webguest");
            string asGuest = admin.Get("Home3.aspx");
            Assert.Contains("North Gate", asGuest);
            Assert.DoesNotContain("East Tower", asGuest);

            guest.Login("webguest", "Guest-Pass-1");
            // The guest's page renders the switch-account control with zeros. Selecting all as the
            // guest still leaves the guest's own device unmarked.
            Assert.Contains("dispalySwitchAccount(0,0)", guest.Get("Home3.aspx"));
            guest.Get("Home3.aspx?SelectEvent=Yes");
            Assert.Equal("0", Equipment("upgrade_sign", Online));
        }
    }
}

using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class DashboardTests
{
    [Fact]
    public void DeviceTableShowsTheStoredDevices()
    {
        SiteFixture.AddDevice("00:1A:2B:00:00:01", "North Gate", "Default", "On", 1);
        SiteFixture.AddDevice("00:1A:2B:00:00:02", "Pump House", "Default", "Off", 1);
        using (var browser = new Browser())
        {
            browser.Login("admin", "Admin-Pass-1");
            string home = browser.Get("Home3.aspx");
            Assert.Contains("North Gate", home);
            Assert.Contains("Pump House", home);
            Assert.Contains("4.1.7", home);
            Assert.Contains("Offline", home);
        }
    }
}

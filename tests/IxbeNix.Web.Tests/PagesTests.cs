/*
 * Opens pages as a logged-in admin and expects each to answer 200 with its content. PagesTests
 * covers Home1, Home2 and Configure. ReportPagesTests shows that the report pages send the browser
 * to Home2.aspx until a curMac cookie names a device, and open with the Navi.aspx header once it
 * does.
 */
using Xunit;

[Collection("site")]
public class PagesTests
{
    [Fact]
    public void RedirectTargetsWithoutCodeOfTheirOwnOpen()
    {
        SiteFixture.AddAdmin();
        SiteFixture.AddDevice(SiteFixture.Device(1), "North Gate", "Default", "On", 1);
        using (var browser = new Browser())
        {
            browser.Login("admin", "Admin-Pass-1");
            foreach (string page in new[] { "Home1.aspx", "Home2.aspx" })
            {
                Assert.Contains("North Gate", browser.Get(page));
                Assert.Equal(200, browser.LastStatus);
            }
            Assert.Contains("Download.aspx?Config=1", browser.Get("Configure.aspx"));
            Assert.Equal(200, browser.LastStatus);
        }
    }
}

[Collection("site")]
public class ReportPagesTests
{
    [Fact]
    public void ReportPagesOpenForTheChosenDevice()
    {
        SiteFixture.AddAdmin();
        using (var browser = new Browser())
        {
            browser.Login("admin", "Admin-Pass-1");
            foreach (string page in new[] { "Analysis.aspx", "CriticalEvents.aspx", "Snapshot.aspx", "Statistics.aspx" })
            {
                browser.Get(page);
                Assert.Equal("/Home2.aspx", browser.Location);
            }
            // No device is added in this test, so the pages must open for a MAC that has no stored
            // device row.
            browser.Cookies["curMac"] = SiteFixture.Device(1);
            foreach (string page in new[] { "Analysis.aspx", "CriticalEvents.aspx", "Reports.aspx", "MSMChart.aspx", "Snapshot.aspx", "Statistics.aspx" })
            {
                Assert.Contains("Navi.aspx", browser.Get(page));
                Assert.Equal(200, browser.LastStatus);
            }
        }
    }
}

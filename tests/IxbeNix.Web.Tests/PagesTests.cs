using Xunit;

[Collection("site")]
public class PagesTests
{
    [Fact]
    public void RedirectTargetsWithoutCodeOfTheirOwnOpen()
    {
        SiteFixture.AddUser("admin", "Admin-Pass-1", "admin", 9999, "");
        SiteFixture.AddDevice("00:1A:2B:00:00:01", "North Gate", "Default", "On", 1);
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

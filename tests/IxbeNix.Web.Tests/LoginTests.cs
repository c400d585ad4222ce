using System.Collections.Generic;
using Xunit;

[Collection("site")]
public class LoginTests
{
    [Fact]
    public void LoginAndLogout()
    {
        using (var browser = new Browser())
        {
            browser.Login("admin", "Admin-Pass-1");
            Assert.Equal(302, browser.LastStatus);
            Assert.Equal("/Home3.aspx", browser.Location);
            string home = browser.Get("Home3.aspx");
            Assert.Equal(200, browser.LastStatus);
            Assert.Contains("Table1", home);
            browser.Get("logout.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
            browser.Get("Default.aspx");
            browser.Get("Home3.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
        }
    }
}

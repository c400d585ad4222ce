/*
 * Checks login, logout and lock-out through a Browser against the session and lock tables. A
 * successful login records the user's right in session_managerment_table under the ASP.NET session
 * id. After logout, the row's user name reads empty once Default.aspx has loaded again. Failed
 * logins return a message page with status 200 and create no session. Five wrong passwords set the
 * lock flag until the stored period has passed.
 */
using System.Collections.Generic;
using Xunit;

[Collection("site")]
public class LoginTests
{
    [Fact]
    public void LoginAndLogout()
    {
        SiteFixture.AddAdmin();
        using (var browser = new Browser())
        {
            browser.Get("Home3.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
            browser.Login("admin", "Admin-Pass-1");
            Assert.Equal("/Home2.aspx", browser.Location);
            string session = browser.Cookies["ASP.NET_SessionId"];
            // The row is looked up by this browser's session cookie, so the check proves the right
            // was stored for this session and not another.
            Assert.Equal("admin", SiteFixture.Value("select user_right from session_managerment_table where session_id = '" + session + "'"));
            Assert.Contains("Table1", browser.Get("Home3.aspx"));
            browser.Get("logout.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
            browser.Get("Default.aspx");
            Assert.Equal("", SiteFixture.Value("select user_name from session_managerment_table where session_id = '" + session + "'"));
            browser.Get("Home3.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
        }
    }

    [Fact]
    public void WrongOrEmptyPasswordGivesAMessageAndNoSession()
    {
        SiteFixture.AddUser("webguest", "Guest-Pass-1", "guest", 0, SiteFixture.Device(1));
        using (var browser = new Browser())
        {
            Assert.Contains("Please enter the user name and the password.", browser.Login("webguest", ""));
            Assert.Contains("The user name or the password is wrong.", browser.Login("webguest", "Guest-Pass-2"));
            Assert.Contains("The user name or the password is wrong.", browser.Login("nobody", "Guest-Pass-1"));
            // The failures leave the browser on a 200 page rather than a redirect, and Home3 still
            // sends it back to Default.aspx.
            Assert.Equal(200, browser.LastStatus);
            browser.Get("Home3.aspx");
            Assert.Equal("/Default.aspx", browser.Location);
        }
    }

    [Fact]
    public void LockOutStoredByTheManagerApplies()
    {
        SiteFixture.AddUser("weblocked", "Locked-Pass-1", "admin", 9999, "");
        // The manager's lock-out row: "5 Min" (index 7), no errors yet.
        SiteFixture.Sql("insert into user_lock_table (user_name, error_count, lock_date_time, lock_flag, lock_period) values ('weblocked', 0, now(), 0, 7)");
        using (var browser = new Browser())
        {
            // Five wrong passwords in a row set lock_flag to 1, and after that even the right
            // password is refused.
            for (int i = 0; i < 5; i++)
                Assert.Contains("The user name or the password is wrong.", browser.Login("weblocked", "Wrong-Pass-" + i));
            Assert.Equal("1", SiteFixture.Value("select lock_flag from user_lock_table where user_name = 'weblocked'"));
            Assert.Contains("The account is locked", browser.Login("weblocked", "Locked-Pass-1"));
            // Moving lock_date_time back six minutes puts it past the five-minute period. The
            // correct login then reaches Home2.aspx and resets error_count to 0.
            SiteFixture.Sql("update user_lock_table set lock_date_time = now() - interval 6 minute where user_name = 'weblocked'");
            browser.Login("weblocked", "Locked-Pass-1");
            Assert.Equal("/Home2.aspx", browser.Location);
            Assert.Equal("0", SiteFixture.Value("select error_count from user_lock_table where user_name = 'weblocked'"));
        }
    }
}

/*
 * Checks the Navi.aspx header for two users logged in at once, each in its own Browser. The admin
 * sees its name and the admin items without hideConfig(). A guest's header shows its name and ends
 * with the script call that hides those items.
 */
using Xunit;

[Collection("site")]
public class NaviTests
{
    [Fact]
    public void HeaderShowsTheUserAndHidesAdminItemsFromOthers()
    {
        SiteFixture.AddAdmin();
        SiteFixture.AddUser("webguest", "Guest-Pass-1", "guest", 0, SiteFixture.Device(1));
        using (var admin = new Browser())
        using (var guest = new Browser())
        {
            admin.Login("admin", "Admin-Pass-1");
            string adminNavi = admin.Get("Navi.aspx");
            Assert.Contains(">admin</span>", adminNavi);
            Assert.DoesNotContain("hideConfig()", adminNavi);
            // A user newly registered in the manager: the dashboard and the firmware upload of the login's stored home_colum.
            Assert.Contains("href=\"Home2.aspx\"", adminNavi);
            Assert.Contains("href=\"Download.aspx?HomeCol=2\"", adminNavi);

            guest.Login("webguest", "Guest-Pass-1");
            string guestNavi = guest.Get("Navi.aspx");
            Assert.Contains(">webguest</span>", guestNavi);
            Assert.Contains("<script>hideConfig();</script>", guestNavi);
        }
    }
}

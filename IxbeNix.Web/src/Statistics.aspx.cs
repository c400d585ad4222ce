/*
 * Redirects the visitor to Home2.aspx when config.CookieMAC(Request) returns true, and otherwise
 * renders this page. Any exception from that check is swallowed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Windows.Forms;

public partial class Statistics : System.Web.UI.Page
{
    public Config config = new Config();
    #region Postback event
   
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (config.CookieMAC(Request))
                Response.Redirect("Home2.aspx", false);
        }
        catch
        {
        }
    }
    #endregion
}

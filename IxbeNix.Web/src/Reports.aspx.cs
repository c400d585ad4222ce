/*
 * Code-behind for the Reports page, whose empty Page_Load adds no server-side behaviour. The page
 * renders from its markup alone, and the Config instance is created with each page but not used
 * here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Net.Http.Headers;

using MySql.Data.MySqlClient;

using iTextSharp.text;
using iTextSharp.text.html.simpleparser;

using FarPoint.Excel;
using FarPoint.Web.Spread;
using System.Web.Profile;

public partial class Reports : System.Web.UI.Page
{
    public Config config = new Config();

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}

/*
 * Page class for a chart view that holds a Config instance; its load handler runs no code, so the
 * page renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FarPoint.Web.Chart;
using FarPoint.Web.Chart.Axis;
using FarPoint.Web.Chart.Data;
using FarPoint.Web.Chart.Plot;
using FarPoint.Web.Chart.Titles;
using MySql.Data.MySqlClient;
using System.Web.Script.Serialization;
using System.Web.Configuration;

public partial class MSMChart : System.Web.UI.Page
{
    public Config config = new Config();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}

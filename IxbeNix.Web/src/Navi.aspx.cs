/*
 * Builds the navigation page for the user named in the loginname cookie. A name that
 * Config.SqlInjection flags gets a 403. Otherwise the page reads the root database credentials
 * from DES_Encrypt_Decrypt and opens a connection. It then looks up the session row by the ASP.NET
 * session cookie, to hide configuration for non-admin users, and reads the user's home column into
 * HomeCol. The connection is closed in a finally block, and any exception is logged instead of
 * shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;

public partial class Navi : System.Web.UI.Page
{
    /// <summary>
    /// Home column value read by the page markup; it stays "2" when the lookup is skipped or
    /// throws.
    /// </summary>
    public string HomeCol = "2";
    public Config config = new Config();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A missing cookie throws here; the outer catch logs it, and the page renders with
            // defaults.
            usrnameid.Text = Request.Cookies["loginname"].Value;
            // Protect against misuse, throw a 403 forbidden error.
            if (config.SqlInjection(usrnameid.Text))
            {
                ErrorLog objErrorLog = new ErrorLog();
                objErrorLog.WriteLog(new Exception(), "Navi.aspx prevent sql injection.");
                Response.StatusCode = 403;
                return;
            }

            DES_Encrypt_Decrypt objDES_Encrypt_Decrypt = new DES_Encrypt_Decrypt();
            string strRootPwd = objDES_Encrypt_Decrypt.GetRootPwd();
            string strRootUsr = objDES_Encrypt_Decrypt.GetRootUsr();
            string strRootServerName = objDES_Encrypt_Decrypt.GetRootServerName();
            // A missing or empty root password ends the request with a 403 before any connection
            // is tried.
            if ((null == strRootPwd) || (0 >= strRootPwd.Length))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The MySQL password profile is error.');</script>");
                ErrorLog objErrorLog = new ErrorLog();
                objErrorLog.WriteLog(new Exception(), "The mySQL password profile is error.");
                Response.StatusCode = 403;
                return;
            }
            DatabaseOperationClass objDatabaseOperationClass = new DatabaseOperationClass();
            try
            {
            if (objDatabaseOperationClass.connectionDatabase(strRootServerName, strRootUsr, strRootPwd))
            {
                SessionManagerment objSessionManagerment = new SessionManagerment();
                objDatabaseOperationClass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref objSessionManagerment);

                // Any right other than exactly "admin" registers the client script that hides
                // configuration.
                if (objSessionManagerment.UserRight != "admin")
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>hideConfig();</script>");
                }

                MultiUserHomeClass objMultiUserHomeClass = new MultiUserHomeClass();
                objDatabaseOperationClass.queryMultiUserHome(usrnameid.Text, ref objMultiUserHomeClass);
                HomeCol = objMultiUserHomeClass.HomeColum.ToString();
            }
            else
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The MySQL database connection failed.');</script>");
            }
            }
            finally
            {
                objDatabaseOperationClass.closeDatabase();
            }
        }
        catch (Exception ex)
        {
            ErrorLog objErrorLog = new ErrorLog();
            objErrorLog.WriteLog(ex, "Ex53");
        }
    }
}

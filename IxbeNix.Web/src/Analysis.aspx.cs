/*
 * Serves the Analysis page and, when the query string carries exportCharts, builds a charts PDF
 * for the machine and date range held in cookies and sends it as a download. Page_Load first
 * redirects to Home2.aspx when config.CookieMAC returns true. It then answers 403 when the URL
 * checker or the curMac cookie check flags the request. Only after both checks does the export
 * run, holding Report.reportLock while the PDF is written and read back. Any exception is logged
 * as Ex57 and not rethrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Principal;
using System.Data.SqlClient;
using System.IO;


using FarPoint.Web.Spread;
using FarPoint.Web.Spread.Model;
using System.Web.Profile;

public partial class Analysis : System.Web.UI.Page
{
    public Config config = new Config();

    // aspx page load
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Menu issue. double check the login status
            if ( config.CookieMAC(Request) )
            {
                // Passing false avoids a thread abort, so the following return is what actually
                // stops the method.
                Response.Redirect("Home2.aspx", false);
                return;
            }

            // check if this Url contains SQL injection characters.
            SqlChecker sqlChecker = new SqlChecker(Request, Response);
            if (sqlChecker.Check() || config.PreventCookiesSqlInjection(Request, "curMac"))
            {
                ErrorLog poplog = new ErrorLog();
                poplog.WriteLog(new Exception(), "Analysis.aspx prevent sql injection.");

                // Only the status is set, and no error body is written here.
                Response.StatusCode = 403;
                return;
            }

            if (Request.QueryString["exportCharts"] != null)
            {
                if (config.ReturnDefaultPage(this.Request)) return;
                string fileName = "ANALYSIS_CHARTS.pdf";
                string fullName = Server.MapPath("PDFs/" + fileName);
                DES_Encrypt_Decrypt cp = new DES_Encrypt_Decrypt();
                DatabaseOperationClass dboc = new DatabaseOperationClass();
                // Opens the connection with root server credentials from DES_Encrypt_Decrypt; it
                // is closed inside the lock once the charts are written.
                dboc.connectionDatabase(cp.GetRootServerName(), cp.GetRootUsr(), cp.GetRootPwd());
                byte[] bytes;
                // Report writes its charts and PDFs under the same shared names.
                lock (Report.reportLock)
                {
                // A missing curMac, startdatetime or endatetime cookie throws here, and the catch
                // logs it as Ex57.
                new Report().WriteCharts(dboc, Request.Cookies["curMac"].Value, HttpUtility.UrlDecode(Request.Cookies["startdatetime"].Value), HttpUtility.UrlDecode(Request.Cookies["endatetime"].Value), fileName, false);
                dboc.closeDatabase();
                // The PDF is read while the lock is still held, so another export cannot overwrite
                // the shared file between writing and reading.
                FileStream iStream = new FileStream(fullName, FileMode.Open);
                bytes = new byte[(int)iStream.Length];
                iStream.Read(bytes, 0, bytes.Length);
                iStream.Close();
                }
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.BinaryWrite(bytes);
                Response.Flush();
                // After the flush, suppressing content keeps the page markup from being appended
                // to the PDF bytes.
                Response.SuppressContent = true;
            }
        }
        catch (Exception ex)
        {
            ErrorLog erroLog = new ErrorLog();
            erroLog.WriteLog(ex, "Ex57");
        }
        finally
        {
            // This runs on every path, including the early returns and the download, and skips the
            // remaining pipeline events; the page itself still renders.
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
}

/*
 * Sends an existing file from the PDFs folder as a download. It applies the same CookieMAC
 * redirect and SQL-injection 403 checks as the events export. A request carrying exportDataEvent
 * or exportChartsEvent names the file, and the response is typed as Excel for exportDataEvent and
 * as PDF otherwise. Exceptions are logged under Ex75.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Collections.Concurrent;
using System.Web.Mail;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Text;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Web.SessionState; 
using FarPoint.Web.Chart; 
using FarPoint.Web.Spread;
using System.Resources;
using System.Drawing.Imaging;
using System.Web.Script.Serialization;

public partial class Data : System.Web.UI.Page,IRequiresSessionState
{
    public Config config = new Config();

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            if (config.CookieMAC(Request))
            {
                Response.Redirect("Home2.aspx", false);
                return;
            }

            SqlChecker chk = new SqlChecker(Request, Response);
            if (chk.Check() || config.PreventCookiesSqlInjection(Request, "curMac"))
            {
                ErrorLog log = new ErrorLog();
                log.WriteLog(new Exception(), "Data.aspx prevent sql injection.");
                Response.StatusCode = 403; return;
            }

            if (Request.QueryString["exportDataEvent"] != null || Request.QueryString["exportChartsEvent"] != null)
            {
                if (config.ReturnDefaultPage(Request)) return;

                // exportDataEvent wins when both keys are present, e.g. exportDataEvent=x.xls with
                // exportChartsEvent=y.pdf serves x.xls.
                string exportEvent = Request.QueryString["exportDataEvent"] != null ? Request.QueryString["exportDataEvent"] : Request.QueryString["exportChartsEvent"];
                // GetFileName keeps only the last path segment, so a/b/c.pdf becomes c.pdf and
                // only files directly under PDFs are addressed.
                string absoluteFileName = Server.MapPath("PDFs/" + System.IO.Path.GetFileName(exportEvent));

                System.IO.FileInfo fd = new System.IO.FileInfo(absoluteFileName);

                Response.Clear();
                Response.Charset = "GB2312";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.HtmlEncode(fd.Name));
                // FileInfo.Length throws FileNotFoundException when the named file does not exist,
                // and the catch logs it under Ex75.
                Response.AddHeader("Content-Length", fd.Length.ToString());

                // The type follows the same key that supplied the name, so a chart export is
                // always sent as application/pdf.
                Response.ContentType = Request.QueryString["exportDataEvent"] != null ? "application/x-msexcel" : "application/pdf";
                Response.WriteFile(fd.FullName);
                Response.Flush();
                // Like the events export, this ends the request after the file so no page markup
                // is appended.
                Response.SuppressContent = true;
                Context.ApplicationInstance.CompleteRequest();
            }
            
        }
        catch (Exception ex)
        {
            ErrorLog log = new ErrorLog();
            log.WriteLog(ex, "Ex75");
        }
    }
}

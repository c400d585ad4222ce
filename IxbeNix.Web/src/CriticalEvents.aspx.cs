/*
 * Builds a PDF of one device's events over a time range and sends it as a download. Page_Load
 * first redirects to Home2.aspx when config.CookieMAC is true, and answers 403 when
 * SqlChecker.Check or the curMac cookie check is true. Only when the epxortevents query key is
 * present does it read the device and range from the curMac, startdatetime and endatetime cookies
 * and query the events. It then writes them with iTextSharp to PDFs/CRITICAL_EVENTS.pdf, reads
 * that file back and writes its bytes to the response. Any exception is logged under Ex58.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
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

public partial class CriticalEvents : System.Web.UI.Page,IRequiresSessionState
{
    /// <summary>
    /// Page that writes the chosen device's events of the chosen time range into PDFs/CRITICAL_EVENTS.pdf
    /// and streams it when the epxortevents query key is present.
    /// </summary>
    public Config config = new Config();

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (config.CookieMAC(Request))
            {
                // Redirect with false does not end the response, so the return is what stops the
                // rest of Page_Load.
                Response.Redirect("Home2.aspx", false);
                return;
            }

            SqlChecker chk = new SqlChecker(Request, Response);
            if (chk.Check() || config.PreventCookiesSqlInjection(Request, "curMac"))
            {
                ErrorLog log = new ErrorLog();
                log.WriteLog(new Exception(), "CriticalEvent.aspx prevent sql injection.");
                Response.StatusCode = 403;
                return;
            }


            if (Request.QueryString["epxortevents"] != null)
            {
                // When ReturnDefaultPage returns true, no PDF is built or sent.
                if (config.ReturnDefaultPage(Request)) return;

                String filename = "CRITICAL_EVENTS.pdf";
                string absoluteFileName = Server.MapPath("PDFs/" + filename);
                // UTF-8 URL encoding leaves this fixed name of letters, underscore and period
                // unchanged for the Content-Disposition header.
                string encodedFileName = System.Web.HttpUtility.UrlEncode(filename, Encoding.UTF8);

                DES_Encrypt_Decrypt cp = new DES_Encrypt_Decrypt();
                DatabaseOperationClass dboc = new DatabaseOperationClass();
                dboc.connectionDatabase(cp.GetRootServerName(), cp.GetRootUsr(), cp.GetRootPwd());
                List<DeviceEventClass> events = new List<DeviceEventClass>();
                // queryDeviceEvent fills events by reference; both cookies must URL-decode to
                // exactly MM-dd-yyyy HH:mm:ss, otherwise ParseExact throws FormatException (a
                // missing cookie gives NullReferenceException), and either ends in the Ex58 log.
                dboc.queryDeviceEvent(Request.Cookies["curMac"].Value, ref events,
                    DateTime.ParseExact(HttpUtility.UrlDecode(Request.Cookies["startdatetime"].Value), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture),
                    DateTime.ParseExact(HttpUtility.UrlDecode(Request.Cookies["endatetime"].Value), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture));
                dboc.closeDatabase();
                Document doc = new Document();
                FileStream pdfStream = new FileStream(absoluteFileName, FileMode.Create);
                PdfWriter.GetInstance(doc, pdfStream);
                doc.Open();
                doc.Add(new Paragraph("Critical events"));
                foreach (DeviceEventClass ev in events)
                    doc.Add(new Paragraph(ev.DateTime.ToString("MM-dd-yyyy HH:mm:ss") + "  " + ev.SiteID + "  " + string.Join("  ", ev.Event)));
                doc.Close();
                pdfStream.Close(); // doc.Close leaves the file open

                // The finished file is read back whole into one buffer sized to its length before
                // anything is written to the response.
                FileStream fs = new FileStream(absoluteFileName, FileMode.Open);
                byte[] bytes = new byte[(int)fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();

                Response.ContentType = "application/octet-stream";
                Response.AddHeader("Content-Disposition", "attachment; filename=" + encodedFileName);
                Response.BinaryWrite(bytes);
                Response.Flush();
                // SuppressContent and CompleteRequest stop further page output after the flushed
                // bytes, so no markup follows the PDF data.
                Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
        }
        catch (Exception ex)
        {
            ErrorLog log = new ErrorLog();
            log.WriteLog(ex, "Ex58");
        }
    }
}

/*
 * Builds a PDF of line and pie charts for one device over a requested time range and sends it to
 * the browser as a download. Page_Load screens the request, checks the MAC cookie and the
 * session's user right, clears the PDFs folder and then calls WriteCharts. WriteCharts queries
 * each parameter series and renders each chart with Create_Bmp or Create_PieBmp into the single
 * file PDFs/report.bmp. WriteDocument then embeds that file in the PDF and deletes it before the
 * next chart is drawn. Every request shares that bitmap path, the PDFs folder and the static
 * credential fields, so the work runs under the static reportLock. The timestamps in datetime_list
 * are loaded once per report and label the x axis of every line chart, so each value list must
 * line up with them index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.IO;
using System.Drawing; //Image處理的類



using FarPoint.Web.Chart;


using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

using iTextSharp.text.html.simpleparser;

using System.IO.Compression;

using System.Globalization;


public partial class Report : System.Web.UI.Page
{
    /// <summary>
    /// Time labels for the selected range. WriteCharts fills this once and both Create_Bmp
    /// overloads read it as category names. Index i labels value i, so a value list longer than
    /// this one makes the indexer throw, and that chart is logged and left out.
    /// </summary>
    private List<string> datetime_list = new List<string>();
    public Config config = new Config();
    /// <summary>
    /// These three fields are static, so they hold whatever the last request read. They are written
    /// inside the reportLock section, just before they are used to open the database connection.
    /// </summary>
    private static string rootPassword = "";
    private static string rootUsr = "";
    private static string rootServerName = "";
    /// <summary>
    /// One lock object shared by all Page instances, so only one request at a time builds a report.
    /// </summary>
    internal static readonly object reportLock = new object();

    /// <summary>
    /// Order of the steps: screen the input, then, under the lock, check the cookie and session,
    /// clear the folder, write the PDF, stream it and close the database. Each Redirect is called
    /// with endResponse false, which does not stop the page, so every redirect is followed by its
    /// own return.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // This screen runs before the lock. When SqlChecker or the curMac cookie check reports a
        // hit, the request is logged and answered with 403 and no body. If the check itself
        // throws, the error is only logged and processing goes on.
        try{
            SqlChecker sqlChecker = new SqlChecker(Request,Response);
            if(sqlChecker.Check()||config.PreventCookiesSqlInjection(Request,"curMac")){
                ErrorLog errorLog = new ErrorLog();
                errorLog.WriteLog(new Exception(),"Reports.aspx prevent sql injection.");
				Response.StatusCode = 403;
                return;
            }
        }catch(Exception ex){
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(ex,"Reports.aspx prevent sql injection error.");
        }

        // Everything below runs under reportLock, so two requests never overwrite the shared
        // report.bmp or delete each other's PDFs midway. Only DocumentException is caught at this
        // level; any other exception leaves the lock and propagates.
        lock(reportLock)
        try
        {   
            // When CookieMAC returns true, the user is sent to Home2.aspx and no report is built.
            if(config.CookieMAC(Request)){
                Response.Redirect("Home2.aspx", false);
                return;
            }
            string MAC_address = Request.Cookies["curMac"].Value;
            // Both dates must match "MM-dd-yyyy HH:mm:ss" exactly, because WriteCharts parses them
            // with ParseExact.
            string param_start = Request.QueryString["startDatetime"];
            string param_end = Request.QueryString["endDatetime"];
            // If any of the three values is flagged, the page returns with an empty response and
            // no PDF.
            if(config.SqlInjection(MAC_address)||config.SqlInjection(param_start)||config.SqlInjection(param_end))
                return;

            int pos = Request.Url.ToString().IndexOf("https://");
            bool secureChk = (pos==-1) ? false : true;

            // The report file name depends only on the current date, and report.bmp has a fixed
            // name. Emptying the folder first leaves only this request's files in PDFs.
            DelectDir(Server.MapPath("PDFs")); //以前的pdf文件要刪除!!

            // Server name, user and password come from DES_Encrypt_Decrypt and are used only to
            // open dboc.
            DES_Encrypt_Decrypt cp = new DES_Encrypt_Decrypt();
            rootPassword = cp.GetRootPwd();
            rootUsr = cp.GetRootUsr();
            rootServerName = cp.GetRootServerName();

            DatabaseOperationClass dboc = new DatabaseOperationClass();
            if(dboc.connectionDatabase(rootServerName,rootUsr,rootPassword))
            {
                SessionManagerment sm = new SessionManagerment();
                // The session row is found through the ASP.NET_SessionId cookie. A "guest" right
                // closes the connection and sends the user to Default.aspx before any file is
                // written.
                dboc.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value,ref sm);
                if(sm.UserRight=="guest"){ //if account=guest, return to Default page.
                    dboc.closeDatabase();
                    Response.Redirect("Default.aspx", false);
                    return;
                }

                // The name holds today's date as yyyy-MM-dd, so every report made on the same day
                // gets the same file name.
                String Pdf_name = "MSM_Chart_Reports_" + DateTime.Now.ToString("yyyy-MM-dd") + ".pdf";
                // WriteCharts writes and closes the whole PDF before it returns. If it redirected
                // because the device has no records, no file exists and the read below goes to the
                // Ex640 log.
                WriteCharts(dboc, MAC_address, param_start, param_end, Pdf_name, secureChk);
                try {
                    //Response PDF file
                    string FilePath = Server.MapPath("PDFs/" + Pdf_name);
                    // The whole file is read into memory. FileShare.ReadWrite lets the open
                    // succeed even while another handle on the file is still open.
                    FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    byte[] bytes = new byte[(int)fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                    fs.Close();
                    // An octet-stream content type together with the attachment disposition makes
                    // the browser save the file. The file name is URL-encoded in UTF-8.
                    Response.ContentType = "application/octet-stream";
                    //通知瀏覽器下載檔案 而不是開啟
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(Pdf_name, System.Text.Encoding.UTF8));
                    Response.BinaryWrite(bytes);
                    Response.Flush();
                    // SuppressContent after Flush keeps the page's own markup from being appended
                    // after the PDF bytes.
                    Response.SuppressContent = true;
                }
                catch(Exception Ex640){
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(Ex640, "Ex640");
                }
                // The connection is closed whether or not the download step failed.
                dboc.closeDatabase();
            }
            else
                Response.Redirect("Data.aspx", false);
        }
        catch (DocumentException dex)
        {
            // On an iTextSharp DocumentException, its text is written into the response instead of
            // a file.
            Response.Write(dex.ToString());
        }                          
    }

    /* Writes the charts of the device over the time range into PDFs/Pdf_name (Report and Analysis) */
    public void WriteCharts(DatabaseOperationClass dboc, string MAC_address, string param_start, string param_end, string Pdf_name, bool secureChk)
    {
            // fileContent holds the table name for the current FP and fileContent2 the title of
            // its current-sensor chart. newPageCnt counts the charts written so far; a new page
            // starts whenever it is even, which puts two charts on each page.
            string fileContent = "";
            string fileContent2 = "";
            int newPageCnt = 0;
                // These are all MCU records for the device, requested with "ASC" so that the scans
                // below meet them in time order.
                List<MicroControlUnitClass> MCU_SubData = new List<MicroControlUnitClass>();
                MCU_SubData.Clear();
                int all_records = dboc.queryMicroControlUnitData(MAC_address,"ASC",ref MCU_SubData);
                // With no records, the method closes the connection, redirects to Data.aspx and
                // never creates the PDF.
                if(all_records<=0){
                    dboc.closeDatabase();
                    Response.Redirect("Data.aspx", false);
                    return;
                }

                List<string> Mcu_List = new List<string>();

                // ParseExact uses CurrentCulture. A value that does not match the format throws
                // FormatException, which neither this method nor Page_Load catches.
                DateTime report_start_datetime = DateTime.ParseExact(param_start, "MM-dd-yyyy HH:mm:ss",CultureInfo.CurrentCulture);
                DateTime report_end_datetime = DateTime.ParseExact(param_end, "MM-dd-yyyy HH:mm:ss",CultureInfo.CurrentCulture);
    
                //startSelect
                int startSelectIndex = 0; //start line
                // The start index is the first record whose DateTime is at or after the requested
                // start. Example: records at 10:00, 11:00 and 12:00 with a start of 10:30 give
                // index 1 (11:00).
                for (startSelectIndex = 0; startSelectIndex < all_records; startSelectIndex++)
                    if (MCU_SubData[startSelectIndex].DateTime >= report_start_datetime)
                        break;
                // A start later than the newest record falls back to the first record, and that
                // record's timestamp is stored in the startdatetime cookie.
                if(startSelectIndex>=all_records) //if startDatetime over MAX date time
                {
                    startSelectIndex = 0;
                    setCookie("startdatetime",HttpUtility.UrlEncode(MCU_SubData[startSelectIndex].DateTime.ToString("MM-dd-yyyy HH:mm:ss")),secureChk);
                }

                //endSelect
                int endSelectIndex = startSelectIndex;
                // This scan starts again from the first record and stops at the first DateTime at
                // or after the requested end, so the range reaches the next record past that time.
                // With the records above and an end of 11:30, index 2 (12:00) is chosen.
                for(endSelectIndex=0; endSelectIndex<all_records; endSelectIndex++)
                    if(MCU_SubData[endSelectIndex].DateTime >= report_end_datetime)
                        break;
                // An end later than the newest record clamps to the last record, and its timestamp
                // is stored under the cookie name "endatetime" as written.
                if(endSelectIndex>=all_records) //if endDatetime over MAX date time
                {
                    endSelectIndex = all_records-1;
                    setCookie("endatetime",HttpUtility.UrlEncode(MCU_SubData[endSelectIndex].DateTime.ToString("MM-dd-yyyy HH:mm:ss")),secureChk);
                }

                //如果startDate大於endDate，就把time range設為最大範圍
                if(startSelectIndex>endSelectIndex){
                    // A start index past the end index means the range is reversed, so the report
                    // uses every record instead.
                    endSelectIndex = all_records-1;
                    startSelectIndex = 0;
                }

                datetime_list.Clear();
                // Loads the date_time column for the chosen range into datetime_list. Every line
                // chart takes its x-axis labels from this list.
                dboc.queryDeviceParameterDatas("mcu_table","date_time",MAC_address,MCU_SubData[startSelectIndex].DateTime,MCU_SubData[endSelectIndex].DateTime,ref datetime_list);

                Document doc = new Document();
                // FileMode.Create replaces any file with the same name. The stream stays open
                // until the explicit close at the end of this method.
                FileStream pdfStream = new FileStream(Server.MapPath("PDFs/" + Pdf_name), FileMode.Create);
                PdfWriter.GetInstance(doc, pdfStream);
                doc.Open();

                //Device ID List
                NL4StructClass nl4_subData = new NL4StructClass();
                // nl4_subData supplies the SiteId printed in the header.
                dboc.queryNL4Data(MAC_address,ref nl4_subData);

                // The header is a title, today's date, the SITE_ID line and a full-width rule. A
                // failure here is logged and the chart pages are still written.
                try
                {
                    doc.Add(new Chunk("MSM Chart Reports-", FontFactory.GetFont("Arial", 18, new iTextSharp.text.BaseColor(13, 68, 68))));
                    doc.Add(new Chunk(DateTime.Now.ToString("MM-dd-yyyy"), FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(15, 83, 83))));
                    doc.Add(new iTextSharp.text.Paragraph(10f, " "));
                    doc.Add(new Chunk("SITE_ID:" + nl4_subData.SiteId, FontFactory.GetFont("Arial",17, new iTextSharp.text.BaseColor(13, 68, 68))));
                    doc.Add(new iTextSharp.text.Paragraph(5f, " "));
                    LineSeparator line = new LineSeparator(1f, 100f, new iTextSharp.text.BaseColor(8, 105, 131), Element.ALIGN_LEFT, 1);
                    doc.Add(new Chunk(line));
                    doc.Add(new iTextSharp.text.Paragraph(10f, " "));
                }
                catch (Exception Ex80)
                {
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(Ex80, "Ex80");
                }
                
                // FP_Status from this query decides which FP sections follow. mcu_nameData
                // supplies the chart titles for temperatures, voltmeters and current sensors.
                NL4DeviceQueryClass nl4_DeviceQuery = new NL4DeviceQueryClass();
                dboc.queryNL4DeviceQueryData(MAC_address, ref nl4_DeviceQuery);

                MicroControlUnitNameClass mcu_nameData = new MicroControlUnitNameClass();
                dboc.queryMicroControlUnitNameData(MAC_address, ref mcu_nameData);

                try 
                {
                    // Each query appends to the list passed by ref, which is why every reuse
                    // starts with Clear.
                    Mcu_List.Clear();   //使用前必先Clear，避免累計!!
                    dboc.queryDeviceParameterDatas("mcu_table", "enclosure_temperature", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query
                    doc.Add(new Chunk("Internal temperature" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                    doc.Add(new Chunk("Line chart of Internal Temperature over time", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                    doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                    // Create_Bmp writes PDFs/report.bmp, and WriteDocument then embeds it, deletes
                    // it and increments newPageCnt. These two calls must stay paired and in this
                    // order for every chart.
                    Create_Bmp(Mcu_List, Mcu_List.Count, "Series1", mcu_nameData.EnclosureTemperatureName); //Chart檔案產製
                    WriteDocument(ref doc, ref newPageCnt);             //產出"Internal temperature"頁面

                    // The external temperature chart is added only when the last record in the
                    // range has a value longer than one character.
                    if(MCU_SubData[endSelectIndex].ExternalTemperature != null && MCU_SubData[endSelectIndex].ExternalTemperature.Length>1)
                    {
                        Mcu_List.Clear();   //使用前必先Clear，避免累計!!
                        dboc.queryDeviceParameterDatas("mcu_table", "external_temperature", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query
                        doc.Add(new Chunk(mcu_nameData.ExternalTemperatureName + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                        doc.Add(new Chunk("Line chart of External Temperature over time", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                        doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                        Create_Bmp(Mcu_List, Mcu_List.Count, "Series1", mcu_nameData.ExternalTemperatureName); //Chart檔案產製
                        WriteDocument(ref doc, ref newPageCnt);             //產出"External temperature"頁面
                    }

                    // Example: with the external chart, newPageCnt is 2 here and Voltmeter1 starts
                    // page 2. Without it, newPageCnt is 1 and Voltmeter1 shares page 1.
                    if(newPageCnt %2 ==0)
                        doc.NewPage();
                    Mcu_List.Clear();   //使用前必先Clear，避免累計!!
                    dboc.queryDeviceParameterDatas("mcu_table", "adc1_reading", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query                
                    doc.Add(new Chunk("Voltmeter1 Input" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                    doc.Add(new Chunk("Line chart of Voltmeter Input over time scaled from 0 volts to 110% of highest reading\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                    doc.Add(new Chunk("Values can be to one decimal point", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                    doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                    Create_Bmp(Mcu_List, Mcu_List.Count, "Series1", mcu_nameData.ADC1Name); //Chart檔案產製
                    WriteDocument(ref doc, ref newPageCnt);             //產出"Voltmeter Input Fault"頁面
                    if(newPageCnt %2 ==0)
                        doc.NewPage();

                    
                    // The same one-character rule decides whether the Voltmeter2 chart appears,
                    // judged by the last record's ADC2Reading.
                    if(MCU_SubData[endSelectIndex].ADC2Reading != null && MCU_SubData[endSelectIndex].ADC2Reading.Length>1)
                    {
                        Mcu_List.Clear();   //使用前必先Clear，避免累計!!
                        dboc.queryDeviceParameterDatas("mcu_table", "adc2_reading", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query                
                        doc.Add(new Chunk("Voltmeter2 Input" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                        doc.Add(new Chunk("Line chart of Voltmeter Input over time scaled from 0 volts to 110% of highest reading\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                        doc.Add(new Chunk("Values can be to one decimal point", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                        doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                        Create_Bmp(Mcu_List, Mcu_List.Count, "Series1", mcu_nameData.ADC2Name); //Chart檔案產製
                        WriteDocument(ref doc, ref newPageCnt);             //產出"Voltmeter Input Fault"頁面                            
                    }
                    
                }
                catch(Exception Ex212)
                {
                    // An exception anywhere in the MCU block skips its remaining charts, but the
                    // FP sections below still run.
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(Ex212, "Ex212");
                }
            
                try
                {
                    List<string> Fp_List = new List<string>();
                    List<string> ACFT_List = new List<string>();
                    List<string> SYS_List = new List<string>();
                    // i is the bit mask tested against FP_Status, and fpCnt numbers the FP
                    // sections from 1.
                    UInt32 i = 1;
                    int fpCnt = 0;                    

                    for(int j=0 ; j<=7; j++)
                    {
                        // i shifts only when its bit is set, so after the first clear bit every
                        // later pass tests that same bit again. Only the run of set bits starting
                        // at bit 0 produces sections: FP_Status 7 gives FP1 to FP3, while
                        // FP_Status 5 gives only FP1.
                        if((nl4_DeviceQuery.FP_Status & i)==i)
                        {                                    
                            fpCnt++;                            
                            i <<= 1;
                            // For example, fpCnt 2 reads from fp2_table.
                            fileContent = "fp" + fpCnt + "_table";      //改為使用同一Function來查找!!                                             
            
                            if(newPageCnt %2 ==0)   //保證同一頁面只存放一個"Output Voltage"
                                doc.NewPage();
                                
                            // ACFT_List keeps this FP's output voltage until the composite chart
                            // at the end of the section.
                            ACFT_List.Clear();
                            dboc.queryDeviceParameterDatas(fileContent, "output_voltage", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref ACFT_List); //Query
                            doc.Add(new Chunk("FP" + fpCnt + " Output Voltage" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("Line chart of voltage over time scaled from 0 volts to 110% of highest reading\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new Chunk("Values can be to one decimal point", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            Create_Bmp(ACFT_List, ACFT_List.Count, "Series1", "FP" + fpCnt + " Output Voltage"); //Chart檔案產製!!
                            WriteDocument(ref doc, ref newPageCnt);             //產出"Output Voltage"頁面
                    
                            Mcu_List.Clear();   //使用前必先Clear，避免累計!!
                            Fp_List.Clear();

                            // Mcu_List and Fp_List hold AC and system fault status over the same
                            // range. Both the fault line chart and the pie use them, with
                            // Mcu_List.Count as the length, so Fp_List needs at least that many
                            // entries.
                            dboc.queryDeviceParameterDatas(fileContent, "ac_fault_satus", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query
                            dboc.queryDeviceParameterDatas(fileContent, "system_fault_status", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Fp_List); //Query
                        
                            if(newPageCnt %2 ==0)
                                doc.NewPage();
                            doc.Add(new Chunk("FP" + fpCnt + " Fault Occurrence" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("Line chart of AC and System Faults over time, fault = value of 1, normal = value of 0", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            Create_Bmp(Mcu_List, Fp_List, Mcu_List.Count, "AC Fault Status", "System Fault Status", "FP" + fpCnt + " Fault Occurrence"); //Chart檔案產製
                            WriteDocument(ref doc, ref newPageCnt);             //產出"Fault Occurrenc"頁面
                    
                            if(newPageCnt %2 ==0)
                                doc.NewPage();
                            doc.Add(new Chunk("Ratio of FP" + fpCnt + " AC Faults to FP" + fpCnt + " System faults" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("A Pie chart of AC Faults vs Sys Faults showing comparison ratio visually.\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new Chunk("Taken from most recent FP" + fpCnt + " AC FLT and FP" + fpCnt + " SYS Fault totals", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            // The pie split comes from Cal_FaultRatio, which counts only entries
                            // equal to "1" in each list.
                            Create_PieBmp(Mcu_List, Fp_List, Mcu_List.Count, "AC Fault Ratio", "System Fault Ratio", "FP" + fpCnt+" AC to System Fault Ratio"); //Chart檔案產製
                            WriteDocument(ref doc, ref newPageCnt);             //產出"Fault Ratio"頁面
                    
                            if(newPageCnt %2 ==0)
                                doc.NewPage();
                            // SYS_List keeps battery state of charge for the composite chart.
                            SYS_List.Clear();
                            dboc.queryDeviceParameterDatas(fileContent, "battery_electric_quantity_state", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref SYS_List); //Query
                            doc.Add(new Chunk("FP" + fpCnt + " Battery State of Charge" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("Line chart of Battery SoC over time\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new Chunk("Shows number of transitions to battery, how long AC was out, and battery performance during outage", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            Create_Bmp(SYS_List, SYS_List.Count, "Series1", "FP" + fpCnt + " Battery State of Charge"); //Chart檔案產製
                            WriteDocument(ref doc, ref newPageCnt);             //產出"SoC"頁面

                            Mcu_List.Clear();                             

                            // From FP5 upward, the current chart reads battary_charge_current from
                            // the FP table and gets a title built here. FP1 to FP4 read the
                            // matching current_senseN column of mcu_table and take their titles
                            // from mcu_nameData.
                            if(fpCnt >4)
                            {
                                fileContent2 = "FP" + fpCnt + " Battery Current";
                                dboc.queryDeviceParameterDatas(fileContent, "battary_charge_current", MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query
                            }
                            else{
                                switch(fpCnt){
                                    case(1):
                                        fileContent2 = mcu_nameData.CurrentSensor1Name;
                                        break;

                                    case(2):
                                        fileContent2 = mcu_nameData.CurrentSensor2Name;
                                        break;

                                    case(3):
                                         fileContent2 = mcu_nameData.CurrentSensor3Name;
                                        break;

                                    case(4):
                                         fileContent2 = mcu_nameData.CurrentSensor4Name;
                                        break;

                                    default:
                                        fileContent2 = "";
                                        break;
                                }                   
                                // For example, fpCnt 3 reads current_sense3.
                                dboc.queryDeviceParameterDatas("mcu_table", "current_sense"+fpCnt, MAC_address, MCU_SubData[startSelectIndex].DateTime, MCU_SubData[endSelectIndex].DateTime, ref Mcu_List); //Query
                            }                            

                            if(newPageCnt %2 ==0)
                                doc.NewPage();
                            doc.Add(new Chunk(fileContent2 + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("Line chart of Current Sensor values over time scaled to 110% of highest reading", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            Create_Bmp(Mcu_List, Mcu_List.Count, "Series1", fileContent2); //Chart檔案產製
                            WriteDocument(ref doc, ref newPageCnt);             //產出"Battery Current"頁面

                            if(newPageCnt %2 ==0)
                                doc.NewPage();
                            doc.Add(new Chunk("FP" + fpCnt + " Composite Chart" + "\n", FontFactory.GetFont("Arial", 12, new iTextSharp.text.BaseColor(14, 129, 161))));
                            doc.Add(new Chunk("Line chart of output voltage versus battery state of charge\n", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new Chunk("Example of a chart that might want to be saved by user.", FontFactory.GetFont("Arial", 10, iTextSharp.text.BaseColor.Black)));
                            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
                            // The composite chart pairs output voltage with battery SoC and uses
                            // SYS_List.Count as the length, so ACFT_List needs at least that many
                            // entries.
                            Create_Bmp(ACFT_List, SYS_List, SYS_List.Count, "Output Voltage", "Battery SoC", "FP" + fpCnt + " Output Voltage vs FP" + fpCnt + " Battery State of Charge"); //Chart檔案產製
                            WriteDocument(ref doc, ref newPageCnt);             //產出"Composite"頁面
                
                        }
                    }
                }
                catch(Exception Ex160){
                    // An error inside one FP section ends the loop, so any later FP sections are
                    // left out of the PDF.
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(Ex160, "Ex160");
                }
                    
                // The document must be closed before its stream so that the PDF is complete.
                // Page_Load reads the file only after this method returns.
                doc.Close();                
                pdfStream.Close(); // doc.Close leaves the file open
    }

    /*產出pdf頁面，*/
    protected void WriteDocument(ref Document doc, ref int newPageCnt)
    {
        // The counter goes up first, so page parity advances even when the image cannot be added.
        // The bitmap is deleted right after it is embedded, so a later chart whose render failed
        // cannot pick up this chart's image. Every chart method writes to this same path.
        try
        {
            newPageCnt++;
            doc.Add(iTextSharp.text.Image.GetInstance(Server.MapPath("./PDFs/report.bmp")));
            File.Delete(Server.MapPath("./PDFs/report.bmp"));
            doc.Add(new iTextSharp.text.Paragraph(14, " "));//換行
        }
        catch (Exception Ex602)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex602, "Ex602");
        }
    }

    /* Create single register fault chart
     * 創建chart，單一數值
     *
     */
    private void Create_Bmp(List<string> list, int size, string seriesName, string lable)
    {
        try
        {
            // list_flag becomes 1 once any numeric value is seen. Only then can the integer or
            // one-decimal label formats apply.
            Int32 list_flag = 0;
            double max = 0, min = 0, value = 0;
            Int32 i = 0;

            //Create Series
            LineSeries series1 = new LineSeries();
            // A built-in marker shape at size 0.1 keeps the points nearly invisible, so the series
            // reads as a plain line.
            series1.PointMarker = new BuiltinMarker((MarkerShape)8, 0.1f);
            series1.SeriesName = "Series 1";

            // Min and max start from the first value when it is numeric, otherwise from 0, so a
            // missing first value pulls 0 into the range. Example: ["NULL","5","7"] gives min 0
            // and max 7, and an axis from -0.2 to 8.6. An empty list makes list[0] throw; the
            // catch logs Ex711 and no bitmap is written.
            if (list[0] != null && list[0] != "NULL" && list[0].Length > 0)
            {
                max = double.Parse(list[0]);
                min = double.Parse(list[0]);
            }
            
            // size is the number of values to plot, and each index also needs a datetime_list
            // entry for its label.
            for (i = 0; i < size; i++)
            {                                                                       
                // A null, "NULL" or empty value is plotted as 0 but left out of min and max. Any
                // other string must parse as a double, or the whole chart is dropped through the
                // catch.
                if (list[i] != null && list[i] != "NULL" && list[i].Length > 0)
                {
                    value = double.Parse(list[i]);

                    //Add data points for main series.                    
                    series1.Values.Add(value);

                    if (max < value)
                        max = value;
                    if (min > value)
                        min = value;
                    list_flag = 1;
                }
                else
                    series1.Values.Add(0); //改為0                
                series1.CategoryNames.Add(datetime_list[i]);
            }
            
            //Create a plot area and add series to it.
            YPlotArea plotarea1 = new YPlotArea();
            plotarea1.Location = new PointF(0.12f, 0.15f);
            plotarea1.XAxis.LabelTextFont = new System.Drawing.Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point); //*** 20151211*修改字型大小且未有大小顯示且不須調整大小 ***
            plotarea1.Size = new SizeF(0.7f, 0.7f);
            plotarea1.Series.Add(series1);
            // The title picks the y-axis label format. A title containing "Total" or "Install"
            // gets "#,##0", one containing "Status" or "FAI" gets one decimal, and everything
            // else, including a list with no numeric values, gets two decimals.
            if (list_flag != 0 && (lable.IndexOf("Total") != -1 || lable.IndexOf("Install") != -1)) //整數
                plotarea1.YAxes[0].LabelNumberFormat = "#,##0";
            else if (list_flag != 0 && (lable.IndexOf("Status") != -1 || lable.IndexOf("FAI") != -1))
                plotarea1.YAxes[0].LabelNumberFormat = "#,##0.0";
            else
                plotarea1.YAxes[0].LabelNumberFormat = "#,##0.00"; //計算浮點數

            plotarea1.XAxis.AutoMinorUnit = false;
            plotarea1.XAxis.AutoMajorUnit = false;
            // Ticks fall every size/3.8 categories, giving about four labels across the axis.
            // Example: 380 values put a tick every 100 points.
            plotarea1.XAxis.MinorUnit = size /(3.8);
            plotarea1.XAxis.MajorUnit = size / (3.8);

            for (i = 0; i < plotarea1.YAxes.Count; i++)
            {
                plotarea1.YAxes[i].AutoMaximum = false;
                plotarea1.YAxes[i].AutoMinimum = false;
                // If every value is negative, the top is 0.2 and the bottom is 20% below min minus
                // 0.2. If min is zero or below, both ends widen by 20% plus 0.2. If all values are
                // positive, the axis starts at 0. Examples: min 10 and max 50 give 0 to 60.2; min
                // -8 and max -5 give -9.8 to 0.2.
                if (max < 0)
                {
                    plotarea1.YAxes[i].Maximum = 0.2;
                    plotarea1.YAxes[i].Minimum = min * 1.2 - 0.2;
                }
                else if (min <= 0)
                {
                    plotarea1.YAxes[i].Maximum = max * 1.2 + 0.2;
                    plotarea1.YAxes[i].Minimum = min * 1.2 - 0.2;
                }
                else
                {                        
                    plotarea1.YAxes[i].Maximum = max * 1.2 + 0.2;
                    plotarea1.YAxes[i].Minimum = 0;
                }
            }

            // Create a label area for the chart title.
            LabelArea docLabel = new LabelArea();
            docLabel.Text = lable;
            docLabel.Location = new PointF(0.45f, 0.02f);
            docLabel.AlignmentX = 0.5f;
            docLabel.AlignmentY = 0f;

            // Create a legend area and attach to the chart model.
            LegendArea legend = new LegendArea();
            legend.Location = new PointF(0.95f, 0.5f);
            legend.AlignmentX = 1;
            legend.AlignmentY = 0.5f;

            // Create the model.
            ChartModel model = new ChartModel();
            model.PlotAreas.Add(plotarea1);
            model.LabelAreas.Add(docLabel);
            model.LegendAreas.Add(legend);

            // Create the chart.
            FpChart chart = new FpChart();
            chart.Model = model;
            // The chart is rendered at 550 by 270 pixels and saved as report.bmp for WriteDocument
            // to embed.
            chart.Width = 550;
            chart.Height = 270;

            // Render the chart as an image.
            System.Drawing.Image image = chart.RenderImage();
            image.Save(Server.MapPath("./PDFs/report.bmp"));
        }
        catch (Exception Ex711)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex711, "Ex711");
        }
    }

    /* Create double registers fault chart
     * 創建chart，兩種數值比較
     * list --> 交流異常
     * list2 --> 系統異常
     */
    protected void Create_Bmp(List<string> list, List<string> list2, int size, string seriesName, string seriesName2, string label)
    {
        // Slot 0 holds the bounds of the first series and slot 1 those of the second. The other
        // slots are not read.
        double[] max = new double[4], min = new double[4];
        double m = 0, n = 0, value = 0;
        Int32 i = 0;
        int serial_flag=0;

        try
        {
            // Create part1 Series.
            LineSeries series1 = new LineSeries();
            series1.PointMarker = new BuiltinMarker((MarkerShape)8, 0.1f);
            series1.SeriesName = seriesName;

            serial_flag = 0;

            // The first entry decides how the list is read. If it is Yes, No, Inactive or Active,
            // then Yes and Active become 1 and every other non-empty value becomes 0. Otherwise
            // each value is parsed as a double.
            if (list[0] == "Yes" || list[0] == "No" || list[0] == "Inactive" || list[0] == "Active")
                serial_flag = 1;

            // The bounds start at 0, so the range always includes 0. Example: 0/1 fault data gives
            // m 1 and n 0, and an axis from -0.2 to 1.4.
            max[0] = min[0] = 0;
            for (i = 0; i < size; i++)
            {
                if (list[i] != null && list[i] != "NULL" && list[i].Length > 0)
                {
                    if (serial_flag == 1)
                    {

                        if (list[i] == "Yes" || list[i] == "Active")
                            value = 1;
                        else
                            value = 0;
                    }
                    else
                        value = double.Parse(list[i]);

                    //Add data points for main series.
                    series1.Values.Add(value);
                    if (max[0] < value)
                        max[0] = value;
                    if (min[0] > value)
                        min[0] = value;
                }
                else
                    series1.Values.Add(0); //改為0

               series1.CategoryNames.Add(datetime_list[i]);
            }

            // Create a series.
            LineSeries series2 = new LineSeries();
            series2.PointMarker = new BuiltinMarker((MarkerShape)8, 0.1f);
            series2.SeriesName = seriesName2;

            serial_flag = 0;

            // The second list is read the same way, with its own text-or-number decision. It is
            // read for the same size indices, so it must be at least as long as the first.
            if (list2[0] == "Yes" || list2[0] == "No" || list2[0] == "Inactive" || list2[0] == "Active")
                serial_flag = 1;

            max[1] = min[1] = 0;
            for (i = 0; i < size; i++)
            {
                if (list2[i] != null && list2[i] != "NULL" && list2[i].Length > 0)
                {
                    if (serial_flag == 1)
                    {

                        if (list2[i] == "Yes" || list2[i] == "Active")
                            value = 1;
                        else
                            value = 0;
                    }
                    else
                        value = double.Parse(list2[i]);

                    //Add data points for second series.
                    series2.Values.Add(value);
                    if (max[1] < value)
                        max[1] = value;
                    if (min[1] > value)
                        min[1] = value;
                }
                else
                    series2.Values.Add(0); //改為0

                series2.CategoryNames.Add(datetime_list[i]);
            }

            // Create a plot area and add series to it.
            
            YPlotArea plotarea = new YPlotArea();
            plotarea.Location = new PointF(0.08f, 0.15f);
            plotarea.Size = new SizeF(0.7f, 0.7f);
            plotarea.YAxes[0].LabelNumberFormat = "#,##0.00";            
            plotarea.XAxis.LabelTextFont = new System.Drawing.Font("Arial", 7.5f, GraphicsUnit.Point);//*** 20151211*修改字型大小且未有大小顯示且不須調整大小 ***
            plotarea.Series.Add(series1);
            plotarea.Series.Add(series2);
            plotarea.XAxis.AutoMinorUnit = false;
            plotarea.XAxis.AutoMajorUnit = false;
            if(size > 0)
            {
                // Ticks fall every size/3.2 categories. Example: 320 values put a tick every 100
                // points.
                plotarea.XAxis.MinorUnit = size / (3.2);
                plotarea.XAxis.MajorUnit = size / (3.2);
            }

            // m and n are the bounds over both series, so the two lines share one scale.
            m = max[0];
            if (m < max[1])
                m = max[1];
            n = min[0];
            if (n > min[1])
                n = min[1];

            for (i = 0; i < plotarea.YAxes.Count; i++)
            {
                plotarea.YAxes[i].AutoMaximum = false;
                plotarea.YAxes[i].AutoMinimum = false;
                if (m < 0)
                {
                    plotarea.YAxes[i].Maximum = 0.2;
                    plotarea.YAxes[i].Minimum = n * 1.2 - 0.2;
                }
                else if (n <= 0)
                {
                    plotarea.YAxes[i].Maximum = m * 1.2 + 0.2;
                    plotarea.YAxes[i].Minimum = n * 1.2 - 0.2;
                }
                else
                {
                    plotarea.YAxes[i].Maximum = m * 1.2 + 0.2;
                    plotarea.YAxes[i].Minimum = 0;
                }
            }

            // Create a label area for the chart title.
            LabelArea docLabel = new LabelArea();
            docLabel.Text = label;
            docLabel.Location = new PointF(0.45f, 0.02f);
            docLabel.AlignmentX = 0.5f;
            docLabel.AlignmentY = 0f;

            // Create a legend area and attach to the chart model.
            LegendArea legend = new LegendArea();

            // Placed at the right edge, the legend sits beside the plot area, which ends at 0.78
            // of the width.
            legend.Location = new PointF(1.0f, 0.5f);
            legend.AlignmentX = 1;
            legend.AlignmentY = 0.5f;
            
            // Create the model.
            ChartModel model = new ChartModel();
            model.PlotAreas.Add(plotarea);
            model.LabelAreas.Add(docLabel);
            model.LegendAreas.Add(legend);

            // Create the chart.
            FpChart chart = new FpChart();
            chart.Model = model;
            chart.Width = 550;
            chart.Height = 270;

            // Render the chart as an image.
            System.Drawing.Image image = chart.RenderImage();
            image.Save(Server.MapPath("./PDFs/report.bmp")); //file save path      
        }
        catch (Exception Ex854)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex854, "Ex854");
        }
    }

    /* Create Pie Chart
     * 創建Pie圖表
     */
    protected void Create_PieBmp(List<string> list, List<string> list2, int size, string seriesName, string seriesName2, string label)
    {
        try
        {
            //Create Pie Series
            PieSeries pie = new PieSeries();
            // The slice labels show percentages with two decimals. Example: a ratio of 0.75 shows
            // as 75.00% for the first category and 25.00% for the second.
            pie.LabelNumberFormat = "0.00%";
            pie.LabelContainsValue = true;
            pie.LabelVisible = true;
            pie.CategoryNames.Add(seriesName);
            pie.CategoryNames.Add(seriesName2);

            // A ratio of exactly 0 or 1 is written as a fixed 0/1 pair, so one slice is empty. Any
            // other ratio r becomes the slices r and 1-r.
            if (Cal_FaultRatio(list, list2, size) == 0)
            {
                pie.Values.Add(0);
                pie.Values.Add(1);
            }
            else if(1-Cal_FaultRatio(list, list2, size) == 0){
                pie.Values.Add(1);
                pie.Values.Add(0);
            }
            else
            {               
                pie.Values.Add(Cal_FaultRatio(list, list2, size));
                pie.Values.Add(1 - Cal_FaultRatio(list, list2, size));
            }

            //Create a plot area and add series to it.            
            PiePlotArea plotarea = new PiePlotArea();
            plotarea.Location = new PointF(0.08f, 0.15f);
            plotarea.Size = new SizeF(0.7f, 0.7f);
            plotarea.Series.Add(pie);
          
            // Create a label area for the chart title.
            LabelArea docLabel = new LabelArea();
            docLabel.Text = label;
            docLabel.Location = new PointF(0.45f, 0.02f);
            docLabel.AlignmentX = 0.5f;
            docLabel.AlignmentY = 0f;

            // Create a legend area and attach to the chart model.
            LegendArea legend = new LegendArea();
            legend.Location = new PointF(1.0f, 0.5f);
            legend.AlignmentX = 1;
            legend.AlignmentY = 0.5f;
           
            // Create the model.
            ChartModel model = new ChartModel();
            model.PlotAreas.Add(plotarea);
            model.LabelAreas.Add(docLabel);
            model.LegendAreas.Add(legend);

            // Create the chart.
            FpChart chart = new FpChart();
            chart.Model = model;
            chart.Width = 550;
            chart.Height = 270;

            // Render the chart as an image.
            System.Drawing.Image image = chart.RenderImage();
            image.Save(Server.MapPath("./PDFs/report.bmp")); //file save path
        }
        catch (Exception Ex923)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex923, "Ex923");
        }
    }

    /* Delete Directory file
     * 刪除檔案檔
     */
    public static void DelectDir(string srcPath)
    {
        try
        {
            // Removes every file and every subdirectory, recursively, under srcPath but keeps
            // srcPath itself. The first failure is logged as Ex953, and the entries not yet
            // reached stay in place.
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)
                {
                    DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true);   
                }
                else
                {
                    File.Delete(i.FullName);   
                }
            }
        }
        catch (Exception Ex953)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex953, "Ex953");
        }
    }

    /* Calculation Fault Ratio
     * 計算fp異常比列
     * list = alarm
     * list2 = fault
     */
    protected double Cal_FaultRatio(List<string> list, List<string> list2, int size)
    {
        // The method counts entries equal to the exact string "1" within the first size entries of
        // each list and returns the first list's share. No faults in either list gives 0.5, faults
        // only in the first gives 1, and faults only in the second gives 0. Example: 3 and 1 give
        // 3/4 = 0.75. list2 must hold at least size entries.
        int list_count = 0, list2_count=0;
        try
        {           
            for (int i = 0; i < size; i++)
            {
                if (list[i] == "1")
                    list_count += 1;
                if (list2[i] == "1")
                    list2_count += 1;
            }

            if (list_count == 0 && list2_count == 0)
                return 0.5;
            else if (list_count != 0 && list2_count == 0)
                return 1;
            else if (list_count == 0 && list2_count != 0)
                return 0;
            else
                return (list_count * 1.0 / ( list_count + list2_count));                
        }
        catch (Exception Ex979)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex979, "Ex979");
            return list_count;
        }
    }

    /* Calculation chart unit
     * 因為圖表設計，需判斷數目來設計最大值
     * input value = 搜尋到資料筆數
     * return value = 最大值
     */
    protected int Cal_Unit(int index)
    {
        // Maps a record count to a chart step: up to 25 gives 2, up to 50 gives 5, up to 100 gives
        // 10, then 10 more per hundred up to 100 at 1000. Example: 150 gives 20. A count above
        // 1000 matches no branch and returns 10.
        try
        {
            if (index <= 25)
                return 2;
            else if (index <= 50)
                return 5;
            else if (index <= 100)
                return 10;
            else if (index <= 200)
                return 20;
            else if (index <= 300)
                return 30;
            else if (index <= 400)
                return 40;
            else if (index <= 500)
                return 50;
            else if (index <= 600)
                return 60;
            else if (index <= 700)
                return 70;
            else if (index <= 800)
                return 80;
            else if (index <= 900)
                return 90;
            else if (index <= 1000)
                return 100;
           
        }
        catch (Exception Ex1007)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(Ex1007, "Ex1007");
        }
        return 10;
    }

    /// <summary>
    /// The cookie is written to the current context's Response and lasts seven days. It is HttpOnly
    /// and Secure.
    /// </summary>
    protected void setCookie(string key,string val,Boolean isSecure){
        HttpResponse Response = HttpContext.Current.Response; // the request's, also when Analysis calls WriteCharts
        Response.Cookies[key].Value = val;
        Response.Cookies[key].Expires = DateTime.Now.AddDays(7);
        Response.Cookies[key].HttpOnly = true;
        // Appending "; SameSite=Strict" to the path makes that text appear in the Set-Cookie
        // header as its own attribute.
        Response.Cookies[key].Path = "/; SameSite=Strict";
        Response.Cookies[key].Secure = true;
    }
}

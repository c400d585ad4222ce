/*
 * Tests the site's download pages through the shared site fixture. Each test first calls
 * AnalyzeAsAdmin, which reseeds the admin, two devices, four readings and module rows and chooses
 * the first device. The test then asks for an export and checks the Content-Disposition header and
 * the bytes, read as an xlsx workbook or a PDF. Range copies the date range from the browser's
 * cookies into the query. Several tests then switch the analysed device to the second one and
 * check that the export follows that choice. The last test checks that guests and an empty range
 * get no file.
 */
using System;
using System.Linq;
using System.Net;
using iTextSharp.text.pdf;
using Xunit;

[Collection("site")]
public class ExportTests
{
    static readonly string Mac = SiteFixture.Device(1);

    static Browser AnalyzeAsAdmin()
    {
        // The seeding steps delete their own rows first, so this can run in each test without
        // meeting rows from an earlier one.
        SiteFixture.AddAdmin();
        SiteFixture.AddDevice(Mac, "North Gate", "Default", "On", 1);
        // A second device the admin also owns but does not analyse, so tests can check that
        // exports leave it out.
        SiteFixture.AddDevice(SiteFixture.Device(2), "Pump House", "East", "Off", 1);
        SiteFixture.AddHistory(Mac, 4);
        // AddModules writes one FP1 and one M8 row per controller reading it finds, so it must
        // come after AddHistory.
        SiteFixture.AddModules(Mac);
        var browser = new Browser();
        browser.Login("admin", "Admin-Pass-1");
        // Choosing the device here is what the later export pages act on; the cookies that Range
        // reads are expected to exist after this call.
        browser.Get("Home3.aspx?analyzeEvent=" + Mac);
        return browser;
    }

    /// <summary>
    /// The Dictionary indexer throws KeyNotFoundException if either cookie was never set.
    /// </summary>
    static string Range(Browser browser) =>
        "startDatetime=" + browser.Cookies["startdatetime"] + "&endDatetime=" + browser.Cookies["endatetime"];

    // A download is the PDF alone: the page's markup does not follow its end.
    static void EndsAsAPdf(byte[] download) =>
        Assert.EndsWith("%%EOF", System.Text.Encoding.ASCII.GetString(download).TrimEnd());

    [Fact]
    public void DeviceListIsExportedAsXlsx()
    {
        using (var browser = AnalyzeAsAdmin())
        {
            string list = browser.Get("DeviceInfo.aspx");
            Assert.Contains("North Gate", list);
            // The page numbers its checkboxes by row order, so the checkbox index is the position
            // of "North Gate" among the siteid spans; if it is the second match, the query carries
            // js_cb1=1.
            int northGate = Array.IndexOf(System.Text.RegularExpressions.Regex.Matches(list, "id=\"siteid(\\d+)\">([^<]*)<").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Groups[2].Value).ToArray(), "North Gate");
            browser.Get("DeviceInfo.aspx?exportEvent=1&pram2=1&pram4=1&js_cb" + northGate + "=1");
            Assert.Contains("MSM-Connected-Devices-List.xlsx", browser.LastDisposition);
            var rows = Xlsx.Rows(browser.LastBytes);
            // Only the first two columns are compared, so added columns do not break the test.
            Assert.Equal(new[] { "MAC Address", "Site ID" }, rows[0].Take(2));
            Assert.Equal(new[] { Mac, "North Gate" }, rows[1].Take(2));
            Assert.DoesNotContain(rows, row => row.Contains("Pump House"));
        }
    }

    [Fact]
    public void HistoryIsExportedAndFetchedThroughData()
    {
        using (var browser = AnalyzeAsAdmin())
        {
            // The oldest reading also has current sensor 4 (no name stored) under its low limit: byte 31, bit 3.
            SiteFixture.Sql("update mcu_table set status = concat(status, '0008') where mac = '" + Mac + "' and status like '%01'");
            // The export runs in two steps: this request builds the workbook for the range, and
            // Data.aspx then hands it out by file name.
            browser.Get("ExportDataExcel.aspx?viewDev=515&" + Range(browser));
            browser.Get("Data.aspx?exportDataEvent=MSM-Data.xlsx");
            Assert.Contains("MSM-Data.xlsx", browser.LastDisposition);
            var rows = Xlsx.Rows(browser.LastBytes);
            // The address comes from AddDevice: "127.0.0." plus the last two characters of the
            // MAC.
            Assert.Equal("MSM DATA FOR: 127.0.0.01  |  SITEID: North Gate", rows[0][0]);
            // EnclosureTemperature is 25 + i % 5 for readings i = 0..3, giving 25, 26, 27 and 28;
            // the row lists them newest first.
            Assert.Contains(rows, row => row.Take(2).SequenceEqual(new[] { "Ixvelia", "Enclosure Temperature" }) && row.Skip(2).SequenceEqual(new[] { "28", "27", "26", "25" }));
            Assert.Contains(rows, row => row[1] == "Status" && row.Last() == " Under Low Limit;Service Due Yes;" && row[2] == "Normal");
            // 27.6 is the OutputVoltage that AddModules stores for every reading.
            Assert.Contains(rows, row => row.Take(2).SequenceEqual(new[] { "FP1", "Output Voltage(Volts)" }) && row[2] == "27.6");
            Assert.Contains(rows, row => row.Take(3).SequenceEqual(new[] { "M8-1-1", "OutputDescription", "Zone 1" }));
        }
    }

    [Fact]
    public void ChartReportIsAPdfAttachment()
    {
        using (var browser = AnalyzeAsAdmin())
        {
            browser.Get("Report.aspx?" + Range(browser));
            Assert.Contains("attachment; filename=MSM_Chart_Reports_", browser.LastDisposition);
            var reader = new PdfReader(browser.LastBytes);
            Assert.True(reader.NumberOfPages >= 2);
            Assert.Contains("MSM Chart Reports-", System.Text.Encoding.ASCII.GetString(reader.GetPageContent(1)));
            Assert.Contains("SITE_ID:North Gate", System.Text.Encoding.ASCII.GetString(reader.GetPageContent(1)));

            // The file name after '=' in the header is used to fetch the same report through
            // Data.aspx; matching page counts show it is the same file.
            string name = browser.LastDisposition.Split('=').Last();
            browser.Get("Data.aspx?exportChartsEvent=" + name);
            Assert.Equal("application/pdf", browser.LastContentType.Split(';')[0]);
            Assert.Equal(reader.NumberOfPages, new PdfReader(browser.LastBytes).NumberOfPages);
        }
    }

    static string PdfText(byte[] pdf)
    {
        var reader = new PdfReader(pdf);
        // Joins the content of all pages as ASCII, so one search covers the whole document.
        return string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(page => System.Text.Encoding.ASCII.GetString(reader.GetPageContent(page))));
    }

    [Fact]
    public void CriticalEventsOfTheChosenDeviceAreAPdf()
    {
        using (var browser = AnalyzeAsAdmin())
        {
            // AddEvent places the event at the second reading the query returns, so the device
            // needs at least two readings; it has four.
            SiteFixture.AddEvent(Mac, "North Gate", "Door opened", "Alice");
            browser.Get("CriticalEvents.aspx?epxortevents=1");
            Assert.Contains("CRITICAL_EVENTS.pdf", browser.LastDisposition);
            Assert.Contains("North Gate  Door opened    Alice", PdfText(browser.LastBytes));
            EndsAsAPdf(browser.LastBytes);

            // The second device gets readings before its event for the same reason.
            SiteFixture.AddHistory(SiteFixture.Device(2), 3);
            SiteFixture.AddEvent(SiteFixture.Device(2), "Pump House", "Pump stopped", "Bob");
            browser.Get("Home3.aspx?analyzeEvent=" + SiteFixture.Device(2));
            browser.Get("CriticalEvents.aspx?epxortevents=1");
            string text = PdfText(browser.LastBytes);
            Assert.Contains("Pump House  Pump stopped    Bob", text);
            // The absence of the first device's site ID shows the PDF covers only the newly chosen
            // device.
            Assert.DoesNotContain("North Gate", text);
        }
    }

    [Fact]
    public void AnalysisChartsOfTheChosenDeviceAreAPdf()
    {
        using (var browser = AnalyzeAsAdmin())
        {
            browser.Get("Analysis.aspx?exportCharts=1");
            Assert.Contains("ANALYSIS_CHARTS.pdf", browser.LastDisposition);
            string text = PdfText(browser.LastBytes);
            Assert.Contains("SITE_ID:North Gate", text);
            Assert.Contains("FP1 Output Voltage", text);
            EndsAsAPdf(browser.LastBytes);

            SiteFixture.AddHistory(SiteFixture.Device(2), 3);
            browser.Get("Home3.aspx?analyzeEvent=" + SiteFixture.Device(2));
            browser.Get("Analysis.aspx?exportCharts=1");
            text = PdfText(browser.LastBytes);
            Assert.Contains("SITE_ID:Pump House", text);
            // The second device has no module rows, so its charts carry no FP1 voltage.
            Assert.DoesNotContain("FP1 Output Voltage", text);
        }
    }

    [Fact]
    public void GuestsAndEmptyRangesGetNoExport()
    {
        SiteFixture.AddUser("webguest", "Guest-Pass-1", "guest", 0, Mac);
        using (var browser = AnalyzeAsAdmin())
        using (var guest = new Browser())
        {
            // With an empty range the page must not answer with a binary download.
            browser.Get("Report.aspx?startDatetime=&endDatetime=");
            Assert.NotEqual("application/octet-stream", browser.LastContentType);

            guest.Login("webguest", "Guest-Pass-1");
            // The guest never visits Home3, so the device cookie is set by hand.
            guest.Cookies["curMac"] = Mac;
            guest.Get("Report.aspx?" + Range(browser));
            // Redirects are not followed, so the Location header shows that the guest was sent
            // back to the login page.
            Assert.Equal("/Default.aspx", guest.Location);
            guest.Get("ExportDataExcel.aspx?viewDev=1&" + Range(browser));
            Assert.Equal("/Default.aspx", guest.Location);
            guest.Get("DeviceInfo.aspx?exportEvent=1&pram0=1&js_cb0=1");
            Assert.Equal("/Default.aspx", guest.Location);
        }
    }
}

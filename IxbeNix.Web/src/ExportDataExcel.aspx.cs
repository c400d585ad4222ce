/*
 * Builds an Excel sheet of stored device readings for the controller whose MAC is in the curMac
 * cookie. Page_Load screens the request and checks the session's user right. It then picks the
 * slice of controller records that falls between the query-string start and end times. Next it
 * gathers one row per parameter for the controller, each selected FP unit and each selected M8
 * unit into parseList. Status values arrive as hex strings, and HexStringToByte and
 * StatisticsFaultStatus turn them into fault texts; StatisticsFaultStatus relies on
 * initFaultStatus, parseByte and parseFPByte to map set bits to messages. The collected rows are
 * then laid into a FarPoint sheet and saved as an .xlsx file under PDFs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Web.Spread;
using MySql.Data.MySqlClient;
using System.Web.Security;
using System.Security.Principal;
using FarPoint.Web.Spread.Model;

public partial class ExportDataExcel : System.Web.UI.Page
    {
        private Config config = new Config();

        /// <summary>
        /// Parallel to mcu_params: entry n is the column read from mcu_table and entry n of
        /// mcu_params is the label shown for it, so both arrays must keep the same order and length
        /// (14).
        /// </summary>
        public string[] mcu_field = { "system_version", "status" , "version", "enclosure_temperature", "external_temperature", "current_sense1", "current_sense2", "current_sense3", "current_sense4", "adc1_reading", "adc2_reading", "external_event", "control1", "control2" };
        /// <summary>
        /// Entries 4 to 13 are overwritten in Page_Load with the names stored for this controller,
        /// so only the first four labels are used as written.
        /// </summary>
        public string[] mcu_params = { "System Version", "Status" , "Version", "Enclosure Temperature", "External Temperature", "Current Sensor 1(Amps)", "Current Sensor 2(Amps)", "Current Sensor 3(Amps)", "Current Sensor 4(Amps)", "ADC1 Reading(Volts)", "ADC2 Reading(Volts)", "External Event", "Control1", "Control2" };
        /// <summary>
        /// Parallel to fp_params (21 entries each); each pair becomes one row per FP unit, read
        /// from that unit's fpN_table.
        /// </summary>
        public string[] fp_field = { "model_number", "version", "system_fault_status", "system_fault_detail", "ac_fault_satus", "fai_status", "output_latching_on_fai", "output_voltage", "output_current", "input_ac_voltage", "battery_voltage", "battary_charge_current", "total_power_up_time", "battery_install_time", "ac_fault_total", "system_fault_total", "battery_electric_quantity_state", "battery_runtime_test_total", "battery_runtime_test_failed_total", "required_battery_runtime", "required_actual_standby" };
        public string[] fp_params = { "Model Number", "Version", "System Fault Status", "System Fault Detail", "AC Fault Status", "FAI Status", "Output Latching On FAI", "Output Voltage(Volts)", "Output Current(Amps)", "Input AC Voltage(Volts)", "Battery Voltage(Volts)", "Battary Charge Current(Amps)", "Total Power-up Time", "Battery Install Time(Hours)", "AC Fault Total", "System Fault Total", "Battery State of Charge", "Battery Runtime Test Total", "Battery Runtime Test Failed Total", "Required Battery Runtime", "Required Standby(Hours)" };
        /// <summary>
        /// Each field ends in an underscore because Page_Load appends the output number 1 to 8,
        /// e.g. "voltage_3"; m8_params holds the matching row labels in the same order.
        /// </summary>
        public string[] m8_field = { "zone_description_", "voltage_", "current_", "power_", "power_ready_", "control_input_", "fai_state_", "zone_status_" };
        public string[] m8_params = { "OutputDescription", "Voltage(V)", "Current(A)", "Power", "PowerReady", "ControlInput", "FAIState", "OutputStatus" };

        

    /// <summary>
    /// Runs the whole export on load. The stages run in order: request screening, session check,
    /// time-window selection, row gathering per device, then sheet layout and save. Each stage
    /// after the session check has its own try block, so a failure is logged and the later stages
    /// still run with whatever rows were gathered.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string table_name;
        // sArray and sLen receive the fault texts from StatisticsFaultStatus; 1024 slots leave
        // room for every message the bit maps can add for one status value.
        string[] sArray = new string[1024];
        int sLen = 0;
        byte[] hex_str = new byte[512];
        string sa;
        // viewDev bit selector: bit 0 picks the controller rows, and the FP and M8 loops shift it
        // further for each unit slot.
        int mask = 1;
        try
        {
            // A positive check from SqlChecker or from the curMac cookie test ends the request
            // with status 403. An exception inside the check itself is only logged, and processing
            // continues.
            SqlChecker sqlChecker = new SqlChecker(Request, Response);
            if (sqlChecker.Check() == true || config.PreventCookiesSqlInjection(Request, "curMac"))
            {
                ErrorLog elog = new ErrorLog();
                elog.WriteLog(new Exception(), "ExportDataExcel.ashx prevent sql injection.");
                Response.StatusCode = 403;
                return;
            }
        }
        catch (Exception ex)
        {
            ErrorLog elog = new ErrorLog();
            elog.WriteLog(ex, "ExportDataExcel.ashx prevent sql injection error.");
        }
        DatabaseOperationClass MySqlDatabaseClass = null;
        try
        {
            // Redirect is called with false, so the response is not ended there and the explicit
            // return is what stops the rest of the method.
            if (config.RequsetHttp(Request) == true || config.CookieMAC(Request))
            {
                Response.Redirect("Home2.aspx",false);
                return;
            }
            // The database server, user and password come from DES_Encrypt_Decrypt rather than
            // from the request.
            DES_Encrypt_Decrypt mm = new DES_Encrypt_Decrypt();
            string pass_str = mm.GetRootPwd();
            string user_str = mm.GetRootUsr();
            string server_str = mm.GetRootServerName();

            MySqlDatabaseClass = new DatabaseOperationClass();
            if (MySqlDatabaseClass.connectionDatabase(server_str, user_str, pass_str) == true)
            {
                SessionManagerment sessionManagement = new SessionManagerment();
                // The session row is found by the ASP.NET_SessionId cookie value; a "guest" right
                // is sent back to Default.aspx before any export work is done.
                MySqlDatabaseClass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagement);
                string mac = Request.Cookies["curMac"].Value;
                if (sessionManagement.UserRight == "guest")
                {
                    MySqlDatabaseClass.closeDatabase();
                    Response.Redirect("Default.aspx", false);
                    return;
                }

                
                // viewDev is a bit set of which devices to export; a missing value converts to 0,
                // which selects nothing, so only the header and time rows are built.
                int viewDev = Convert.ToInt32(Request.QueryString["viewDev"]);
                string startDatetime = Request.QueryString["startDatetime"];
                string endDatetime = Request.QueryString["endDatetime"];
                // Set(get) nl4 table data
                NL4StructClass nl4 = new NL4StructClass();
                MySqlDatabaseClass.queryNL4Data(mac, ref nl4);
                // Set(get) nl4 device query
                NL4DeviceQueryClass nl4devq = new NL4DeviceQueryClass();
                MySqlDatabaseClass.queryNL4DeviceQueryData(mac, ref nl4devq);
                // Set mcu table name 
                MicroControlUnitNameClass mcun = new MicroControlUnitNameClass();
                MySqlDatabaseClass.queryMicroControlUnitNameData(mac, ref mcun);
                List<MicroControlUnitClass> mcuDateTimeList = new List<MicroControlUnitClass>();
                mcuDateTimeList.Clear();
                // The controller records are fetched with "DESC", and the index scans below treat
                // index 0 as the newest record and the last index as the oldest. mcuTimeCnt is the
                // number of records returned.
                int mcuTimeCnt = MySqlDatabaseClass.queryMicroControlUnitData(mac, "DESC", ref mcuDateTimeList);
                DateTime startDT = DateTime.ParseExact(startDatetime, "MM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                DateTime endDT = DateTime.ParseExact(endDatetime, "MM-dd-yyyy HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                int i;
                // Walks from the oldest record toward the newest and stops at the first one not
                // earlier than startDT. If none qualifies, start_pos falls back to the oldest
                // record.
                for (i = mcuTimeCnt - 1; i > -1; i--)
                    if(mcuDateTimeList[i].DateTime>=startDT)
                        break;
                if (i <= -1)
                    i = mcuTimeCnt - 1;
                int start_pos = i;
                // Same scan for endDT, so end_pos is the oldest record not earlier than the end
                // time. If none qualifies, end_pos falls back to index 0, the newest record.
                for (i = mcuTimeCnt - 1; i > -1; i--)
                    if (mcuDateTimeList[i].DateTime >= endDT)
                        break;
                if (i <= -1)
                    i = 0;
                int end_pos = i;
                // start_pos must not be a newer index than end_pos. If it is, the whole record
                // list is used instead. Example: 10 records with start found at 7 and end at 2
                // give TimeLength 6; an empty list gives start_pos -1, end_pos 0 and TimeLength 0.
                if (start_pos < end_pos)
                {
                    start_pos = mcuTimeCnt - 1;
                    end_pos = 0;
                }
                int TimeLength = start_pos - end_pos + 1;
                // Replaces labels 4 to 13 with the names stored for this controller's sensors,
                // inputs and controls: ten assignments that end exactly at the array's last index.
                int queryCol = 4;
                mcu_params[queryCol++] = mcun.ExternalTemperatureName;
                mcu_params[queryCol++] = mcun.CurrentSensor1Name;
                mcu_params[queryCol++] = mcun.CurrentSensor2Name;
                mcu_params[queryCol++] = mcun.CurrentSensor3Name;
                mcu_params[queryCol++] = mcun.CurrentSensor4Name;
                mcu_params[queryCol++] = mcun.ADC1Name;
                mcu_params[queryCol++] = mcun.ADC2Name;
                mcu_params[queryCol++] = mcun.ExternalEventName;
                mcu_params[queryCol++] = mcun.Control1Name;
                mcu_params[queryCol++] = mcun.Control2Name;
                // colorList records, for each FP or M8 unit, the parseList index of its first row,
                // so the sheet step can shade that row.
                List<int> colorList = new List<int>();
                colorList.Clear();
                List<List<string>> parseList = new List<List<string>>();
                parseList.Clear();
                // The first parseList row has two blank label cells followed by 1..TimeLength,
                // which numbers the event columns. Every later row follows the same layout: device
                // label, parameter label, then the values.
                List<string> eventTimeData = new List<string>();
                eventTimeData.Clear();
                eventTimeData.Add("");
                eventTimeData.Add("");
                parseList.Add(eventTimeData);
                for (queryCol = 1; queryCol <= TimeLength; queryCol++)
                    eventTimeData.Add(queryCol.ToString());
                try
                {
                    mask = 1;
                    // Controller rows are included only when bit 0 of viewDev is set.
                    if ((viewDev & mask) != 0)
                    {
                        for (queryCol = 0; queryCol < mcu_field.Length; queryCol++)
                        {
                            List<string> curData = new List<string>();
                            curData.Clear();
                            curData.Add("Ixvelia");
                            curData.Add(mcu_params[queryCol]);
                            // Reads one column over the chosen time window and appends its values
                            // after the two label cells, so a value lands at index 2 onward.
                            MySqlDatabaseClass.queryDeviceParameterDatas("mcu_table", mcu_field[queryCol], mac, mcuDateTimeList[start_pos].DateTime, mcuDateTimeList[end_pos].DateTime, "DESC", ref curData);
                            // A controller row is kept only when its first value is non-empty.
                            if (curData[2].Length > 0)
                            {
                                // The Status column (index 1) holds hex strings. Each value is
                                // replaced by its fault texts joined with ";", or by "Normal" when
                                // no bit maps to a message.
                                if (queryCol == 1)
                                {
                                    // Convert the hex strings to fault descriptions.
                                    sLen = curData.Count;
                                    for (int i2 = 2; i2 < curData.Count; i2++)
                                    {
                                        hex_str = HexStringToByte(curData[i2]);
                                        // sLen is the fill count that StatisticsFaultStatus
                                        // advances, so it is reset before each value to keep one
                                        // value's messages from carrying into the next.
                                        sLen = 0;
                                        StatisticsFaultStatus(MySqlDatabaseClass, mac, hex_str, ref sArray, ref sLen);
                                        sa = "";
                                        for (int k = 0; k < sLen; k++)
                                            sa = sa + sArray[k] + ";";
                                        if (sa.Length < 1)
                                            sa = "Normal";
                                        curData[i2] = sa;
                                    }
                                }
                                parseList.Add(curData);
                            }
                        }
                    }
                }
                catch(Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex122");
                }
                //===========================================================FP#@
                List<List<FPxClass>> FPCurveList;
                try
                {
                    FPCurveList = new List<List<FPxClass>>();
                    FPCurveList.Clear();

                    // maskU32 walks the FP_Status bits but moves up one bit only after a match.
                    // mask moves one bit on every pass, so passes 0 to 7 pair with viewDev bits 1
                    // to 8.
                    UInt32 maskU32 = 1;
                    int FPCounts = 0;
                    for (queryCol = 0; queryCol < 8; queryCol++)
                    {
                        mask = mask << 1;
                        if ((nl4devq.FP_Status & maskU32) == maskU32)
                        {
                            // FPCounts numbers the present FP units 1, 2, ..., and that number
                            // picks the table, e.g. the second present unit reads fp2_table.
                            FPCounts++;
                            maskU32 <<= 1;
                            if ((viewDev & mask) != 0)
                            {
                                colorList.Add(parseList.Count);
                                table_name = "fp" + FPCounts + "_table";
                                // Each selected FP unit adds 21 rows labelled "FPn", one per
                                // fp_field entry.
                                for (int k = 0; k < fp_params.Length; k++)
                                {
                                    List<string> curData = new List<string>();
                                    curData.Clear();
                                    curData.Add("FP" + FPCounts);
                                    curData.Add(fp_params[k]);
                                    MySqlDatabaseClass.queryDeviceParameterDatas(table_name, fp_field[k], mac, mcuDateTimeList[start_pos].DateTime, mcuDateTimeList[end_pos].DateTime, "DESC", ref curData);
                                    parseList.Add(curData);
                                }
                            }
                        }
                    }
                }
                catch(Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex160");
                }
                //================================================================M8#@
                try
                {
                    int M8Counts = 0;
                    UInt32 maskU32 = 1;
                    // mask carries on from the FP loop, so the M8 passes test viewDev from bit 9
                    // upward. maskU32 restarts at bit 0 of M8Status and, as in the FP loop,
                    // advances only after a match.
                    for (queryCol = 0; queryCol < 24; queryCol++)
                    {
                        mask = mask << 1;
                        if ((nl4devq.M8Status & maskU32) == maskU32)
                        {
                            M8Counts++;
                            maskU32 <<= 1;
                            if ((viewDev & mask) != 0)
                            {
                                // Each selected M8 unit adds a Version row, then 8 outputs times 8
                                // fields, which is 65 rows. The output rows are labelled "M8-n-j",
                                // with j running from 1 to 8.
                                colorList.Add(parseList.Count);
                                table_name = "m8_" + M8Counts + "_table";
                                List<string> cur_m8 = new List<string>();
                                cur_m8.Clear();
                                cur_m8.Add("M8-" + M8Counts);
                                cur_m8.Add("Version");
                                MySqlDatabaseClass.queryDeviceParameterDatas(table_name, "version", mac, mcuDateTimeList[start_pos].DateTime, mcuDateTimeList[end_pos].DateTime, "DESC", ref cur_m8);
                                parseList.Add(cur_m8);
                                for (int j = 0; j < 8; j++)
                                {
                                    for (int k = 0; k < m8_field.Length; k++)
                                    {
                                        List<string> curData = new List<string>();
                                        curData.Clear();
                                        sa = "M8-" + M8Counts + "-" + (j + 1);
                                        curData.Add(sa);
                                        curData.Add(m8_params[k]);
                                        MySqlDatabaseClass.queryDeviceParameterDatas(table_name, m8_field[k] + (j + 1), mac, mcuDateTimeList[start_pos].DateTime, mcuDateTimeList[end_pos].DateTime, "DESC", ref curData);
                                        parseList.Add(curData);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex211");
                }
                //============
                FarPoint.Web.Spread.FpSpread fpSpread1 = new FarPoint.Web.Spread.FpSpread();
                FarPoint.Web.Spread.SheetView sheetView1 = new FarPoint.Web.Spread.SheetView();
                try
                {
                    fpSpread1.Sheets.Add(sheetView1);
                    fpSpread1.Visible = true;
                    fpSpread1.EnableAjaxCall = true;
                    fpSpread1.EnableClientScript = true;

                    // Set the number of spreadsheet rows 
                    sheetView1.RowCount = parseList.Count + 2;
                    sheetView1.PageSize = parseList.Count + 2;

                    // Set the number of spreadsheet columns 
                    sheetView1.ColumnCount = TimeLength + 2;
                    // Show the row headers
                    sheetView1.RowHeader.Visible = true;
                    // Show the column headers
                    sheetView1.ColumnHeader.Visible = true;
                    // frozen
                    sheetView1.FrozenColumnCount = 3;
                    sheetView1.FrozenRowCount = 3;
                    sheetView1.Columns[0].ForeColor = ColorTranslator.FromHtml("#282828");
                    sheetView1.Columns[0].Font.Size = 9;
                    sheetView1.Columns[1].Font.Name = "GothamBook";
                    sheetView1.Columns[1].ForeColor = ColorTranslator.FromHtml("#707070");
                    sheetView1.Columns[0].Width = 100;
                    sheetView1.Columns[1].Width = 255;
                    sheetView1.Columns[1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;

                    sheetView1.Rows[0].Font.Name = "GothamBook";
                    sheetView1.Rows[0].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;
                    sheetView1.Rows[0].ForeColor = ColorTranslator.FromHtml("#7a7a7a");
                    sheetView1.Rows[0].Font.Size = 9;
                    sheetView1.Rows[1].ForeColor = System.Drawing.Color.White;
                    sheetView1.Rows[1].Font.Size = 7;
                    sheetView1.Rows[1].BackColor = ColorTranslator.FromHtml("#404040");
                    sheetView1.Cells[1, 1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    sheetView1.Cells[1, 1].Font.Size = 8;
                    sheetView1.Cells[1, 1].Font.Name = "GothamBook";
                    sheetView1.Rows[2].BackColor = ColorTranslator.FromHtml("#00688B");
                    sheetView1.Rows[2].ForeColor = System.Drawing.Color.White;
                    sheetView1.Cells[2, 0].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    sheetView1.Cells[2, 0].Font.Size = 8;
                    sheetView1.Cells[2, 0].Font.Name = "GothamBook";
                    sheetView1.Cells[2, 1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    sheetView1.Cells[2, 1].Font.Size = 8;
                    sheetView1.Cells[2, 1].Font.Name = "GothamBook";
                    // The title in cell 0,0 spans one row across TimeLength columns.
                    fpSpread1.ActiveSheetView.AddSpanCell(0, 0, 1, TimeLength);
                    sheetView1.Columns[0].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    sheetView1.Columns[0].VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
                    sheetView1.Columns[1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Left;
                    sheetView1.Columns[1].VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
                    for (int k = 2; k < TimeLength + 2; k++)
                    {
                        sheetView1.Columns[k].Width = 110;
                        sheetView1.Columns[k].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                        sheetView1.Columns[k].VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
                    }
                }
                catch(Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex277");
                }
                
                //=====
                try
                {
                    sheetView1.Cells[0, 0].Text = "MSM DATA FOR: " + nl4.IPv4 + "  |  SITEID: " + nl4.SiteId;
                    sheetView1.Cells[1, 1].Text = "EVENT TIME STAMP";
                    // Column queryCol + 2 shows record end_pos + queryCol, so the leftmost data
                    // column is the newest record in the window and columns move toward older
                    // records.
                    for (queryCol = 0; queryCol < TimeLength; queryCol++)
                        sheetView1.Cells[1, queryCol + 2].Text = mcuDateTimeList[queryCol + end_pos].DateTime.ToString("MM-dd-yyyy HH:mm:ss");
                    for (queryCol = 0; queryCol < parseList.Count; queryCol++)
                    {
                        // Copies each parseList row cell by cell into sheet row queryCol + 2; a
                        // row shorter than the others simply leaves its trailing cells empty.
                        for (int k = 0; k < parseList[queryCol].Count; k++)
                            sheetView1.Cells[queryCol + 2, k].Text = parseList[queryCol][k];
                    }
                    for (queryCol = 0; queryCol < colorList.Count; queryCol++)
                    {
                        // colorList holds parseList indexes, so adding 2 gives the sheet row of a
                        // unit's first row, which is then shaded dark as a section header.
                        int pos = colorList[queryCol] + 2;
                        sheetView1.Rows[pos].BackColor = ColorTranslator.FromHtml("#666666");
                        sheetView1.Rows[pos].ForeColor = System.Drawing.Color.White;
                    }
                }
                catch (Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex302");
                }
                try 
                { 
                    string excelFileName;
                    excelFileName = "MSM-Data.xlsx";
                    // The sheet is saved in OOXML format to PDFs/MSM-Data.xlsx under the site
                    // root, and every request uses that same path.
                    fpSpread1.SaveExcel(Server.MapPath("PDFs/" + excelFileName), FarPoint.Excel.ExcelSaveFlags.UseOOXMLFormat);
                }
                catch(Exception e2)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e2, "Ex315");
                }
            }
            // Runs whether or not the connection in the if above succeeded.
            MySqlDatabaseClass.closeDatabase();
        }
        catch (Exception exp)
        {
            ErrorLog elog = new ErrorLog(); elog.WriteLog(exp, "Ex1369");
            if (MySqlDatabaseClass != null)
                MySqlDatabaseClass.closeDatabase();
        }
    }
    /// <summary>
    /// Packs a string of hex digits into a zero-filled 512-byte block, two digits per byte with the
    /// even-position digit in the high nibble. Example: "1A" gives byte 0 = 0x1A and the rest 0. An
    /// empty or odd-length string, or any character other than 0-9, A-F or a-f, returns null.
    /// Strings longer than 1024 digits would index past the block and throw.
    /// </summary>
    private byte[] HexStringToByte(string str)
    {
        int block_size = 512;
        if (str.Length == 0 || (str.Length % 2) != 0)
            return null;
        // The digits are taken as bytes, and the range tests below compare them with ASCII codes
        // for 0-9, A-F and a-f.
        byte[] byData = System.Text.Encoding.Default.GetBytes(str);
        byte[] byOnly512Data = new byte[block_size];
        for (int i = 0; i < block_size; i++)
            byOnly512Data[i] = 0;
        for (int i = 0; i < byData.Length; i++)
        {
            byte byParse = 0;
            //parse the str
            if (byData[i] <= 0x39 && byData[i] >= 0x30) // '0' ~ '9'
                byParse = (byte)(byData[i] - 0x30);
            else if (byData[i] <= 0x46 && byData[i] >= 0x41)  // 'A' ~ 'F'
                byParse = (byte)(byData[i] - 0x41 + 10);
            else if (byData[i] <= 0x66 && byData[i] >= 0x61)  // 'a' ~ 'f'
                byParse = (byte)(byData[i] - 0x61 + 10);
            else
                return null;
            if ((i % 2) == 1)
                byOnly512Data[i / 2] |= byParse;
            else
                byOnly512Data[i / 2] = (byte)(byParse << 4);
        }
        return byOnly512Data;
    }

    /// <summary>
    /// Fills 15 controller alarm texts from the names stored for this controller. The index order
    /// must match the bit order that StatisticsFaultStatus reads through parseByte: text 0 is the
    /// external event, and the temperature, sensor and ADC limits follow in pairs of upper then
    /// lower limit. An exception is logged and leaves the remaining entries null.
    /// </summary>
    protected void initFaultStatus(DatabaseOperationClass DatabaseClass, string mac, ref string[] MCUStatus)
    {
        try
        {
            MicroControlUnitNameClass mcun = new MicroControlUnitNameClass();
            DatabaseClass.queryMicroControlUnitNameData(mac, ref mcun);
            NL4DeviceQueryClass nl4devq = new NL4DeviceQueryClass();
            DatabaseClass.queryNL4DeviceQueryData(mac, ref nl4devq);
            MCUStatus[0] = mcun.ExternalEventName + " Active";
            MCUStatus[1] = mcun.ExternalTemperatureName + " Exceeds Upper Limit";
            MCUStatus[2] = mcun.ExternalTemperatureName + " Under Low Limit";
            MCUStatus[3] = mcun.CurrentSensor1Name + " Exceeds Upper Limit";
            MCUStatus[4] = mcun.CurrentSensor1Name + " Under Low Limit";
            MCUStatus[5] = mcun.CurrentSensor2Name + " Exceeds Upper Limit";
            MCUStatus[6] = mcun.CurrentSensor2Name + " Under Low Limit";
            MCUStatus[7] = mcun.ADC1Name + " Exceeds Upper Limit";
            MCUStatus[8] = mcun.ADC1Name + " Under Low Limit";
            MCUStatus[9] = mcun.ADC2Name + " Exceeds Upper Limit";
            MCUStatus[10] = mcun.ADC2Name + " Under Low Limit";
            MCUStatus[11] = mcun.CurrentSensor3Name + " Exceeds Upper Limit";
            MCUStatus[12] = mcun.CurrentSensor3Name + " Under Low Limit";
            MCUStatus[13] = mcun.CurrentSensor4Name + " Exceeds Upper Limit";
            MCUStatus[14] = mcun.CurrentSensor4Name + " Under Low Limit";
        }
        catch(Exception e) {
            ErrorLog elog = new ErrorLog();
            elog.WriteLog(e, "330");
        }
    }
    /// <summary>
    /// Tests the low len bits of curByte from bit 0 upward. For each set bit i it appends
    /// desStatus[i + offset] at desStrLen and advances the count. Example: curByte 0x05, len 3,
    /// offset 8 appends texts 8 and 10. Overrunning either array throws, which is logged and keeps
    /// the texts added so far.
    /// </summary>
    protected void parseByte(byte curByte, ref string[] desStr, ref int desStrLen, string[]desStatus, int len,int offset)
    {
        byte mask = 1;
        try {
            for (int i = 0; i < len; i++)
            {
                if ((curByte & mask) != 0)
                    desStr[desStrLen++] = desStatus[i + offset];
                mask <<= 1;
            }
        }
        catch (Exception e)
        {
            ErrorLog elog = new ErrorLog();
            elog.WriteLog(e, "Ex351");
        }
    }
    /// <summary>
    /// Adds FP unit faults in two parts: one message for each of the low 7 bits of curByte, then
    /// two AC voltage messages taken from extByte at bits offset and offset+1. Every text is
    /// prefixed with pre, e.g. "FP2 ". The len argument is not read; the seven-bit count is fixed
    /// in the loop.
    /// </summary>
    protected void parseFPByte(byte curByte, byte extByte, ref string[] desStr, ref int desStrLen, string[]FPStatus,string pre, int len, int offset)
    {
        byte mask = 1;
        string [] extFPStatus = {"AC Voltage is too Low","AC Voltage is too High" };
        try {
            mask = 1;
            for (int i = 0; i < 7; i++)
            {
                if ((curByte & mask) != 0)
                    desStr[desStrLen++] = pre + FPStatus[i];
                mask <<= 1;
            }
            mask = 1;
            mask <<= offset;
            for (int i = 0; i < 2; i++)
            {
                if ((extByte & mask) != 0)
                    desStr[desStrLen++] = pre + extFPStatus[i];
                mask <<= 1;
            }
        }
        catch (Exception e)
        {
            ErrorLog elog = new ErrorLog();
            elog.WriteLog(e, "Ex380");
        }
    }
    /// <summary>
    /// Turns one 512-byte status block into fault texts appended to desStr. The controller alarms
    /// come from bytes 0, 1 and 31, extra controller texts from byte 29, and extra FP battery texts
    /// from byte 208. Each present FP unit adds its own status byte plus an extended voltage byte,
    /// and each present M8 unit adds one byte per output. A null block adds nothing.
    /// </summary>
    private void StatisticsFaultStatus(DatabaseOperationClass DatabaseClass, string mac, byte[] bys, ref string[] desStr, ref int desStrLen)
    {
        UInt32 maskU32 = 1;
        int FPOffset = 0;
        int M8Offset = 0;
        // Status byte position for the first to eighth present FP unit, indexed by FPOffset.
        int[] FPOffsetTable = { 2, 3, 32, 33, 0xcc, 0xcd, 0xce, 0xcf };
        byte mask = 1;
        string[] MCUStatus = new string[15];
        string[] FPStatus = { "FAI Status Active", "System Fault Status Yes", "AC Fault Status Yes", "Battery End of Life", "Battery Condition Low Yes", "Battery Test Completed", "Battery Backup Time Failed" };
        string[] M8Status = { "Current Under Lower Limit", "Current Exceeds Upper Limit", "Voltage Under Lower Limit", "Voltage Exceeds Upper Limit", "Power Ready No", "FAI State Active", "Cycle Count Exceeds Upper Limit" };
        string[] MCUAddStatus = { "Service Due Yes", "FP1 Battery is Poor","FP1 Battery is Bad","FP2 Battery is Poor","FP2 Battery is Bad","IEEE802.1x Client 1 Certificate Expiry Alert Yes",
                "IEEE802.1x Client 2 Certificate Expiry Alert Yes" , "IEEE802.1x Client 3 Certificate Expiry Alert Yes"};
        string[] FPAddStatus = { "FP3 Battery is Poor", "FP3 Battery is Bad", "FP4 Battery is Poor", "FP4 Battery is Bad"};
        try {
            if (bys != null)
            {
                initFaultStatus(DatabaseClass, mac, ref MCUStatus);
                NL4DeviceQueryClass nl4devq = new NL4DeviceQueryClass();
                DatabaseClass.queryNL4DeviceQueryData(mac, ref nl4devq);
                try
                {
                    // The controller alarms span byte 0 (bits 0-7, texts 0-7), the low 3 bits of
                    // byte 1 (texts 8-10) and the low 4 bits of byte 31 (texts 11-14).
                    parseByte(bys[0], ref desStr, ref desStrLen, MCUStatus, 8, 0);
                    parseByte(bys[1], ref desStr, ref desStrLen, MCUStatus, 3, 8);
                    parseByte(bys[31], ref desStr, ref desStrLen, MCUStatus, 4, 11);

                    parseByte(bys[29], ref desStr, ref desStrLen, MCUAddStatus, 8,0);
  
                    parseByte(bys[208], ref desStr, ref desStrLen, FPAddStatus, 4, 0);

                }
                catch(Exception e) {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e, "Ex435");
                    // An exception in the controller bytes stops the method early, so neither the
                    // FP and M8 bits nor the "Normal" fallback below are reached.
                    return;
                }
                try {
                    maskU32 = 1;
                    FPOffset = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        if ((nl4devq.FP_Status & maskU32) == maskU32)
                        {
                            maskU32 <<= 1;
                            // The extended voltage byte is byte 202 for the first four present FP
                            // units and byte 203 for the rest. Each unit uses its own bit pair,
                            // (FPOffset % 4) * 2. Example: the third unit (FPOffset 2) reads
                            // bys[32] and bits 4 and 5 of bys[202].
                            parseFPByte(bys[FPOffsetTable[FPOffset]], bys[FPOffset < 4 ? 202 : 203], ref desStr, ref desStrLen, FPStatus, "FP" + (FPOffset + 1).ToString() + " ", 7, (FPOffset % 4) * 2);
                            FPOffset++;
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e, "Ex456");
                }
                try {
                    maskU32 = 1;
                    FPOffset = 0;
                    M8Offset = 0;
                    for (int i = 0; i < 24; i++)
                    {
                        if ((nl4devq.M8Status & maskU32) == maskU32)
                        {
                            maskU32 <<= 1;
                            // FPOffset is reused here as the index of the present M8 unit. From
                            // the fourth unit on, five more bytes are skipped.
                            M8Offset = FPOffset > 2 ? 5 : 0;
                            for (int j = 0; j < 8; j++)
                            {
                                mask = 1;
                                for (int k = 0; k < 7; k++)
                                {
                                    // Byte 5 + unit * 8 + skip + output holds that output's seven
                                    // flag bits. Example: the fourth unit's output 1 (FPOffset 3,
                                    // j 0) reads bys[34]. Each set bit k adds "M8-n-j " plus
                                    // M8Status[k].
                                    if ((bys[5 + FPOffset * 8 + M8Offset + j] & mask) != 0)
                                        desStr[desStrLen++] = "M8-" + (FPOffset + 1).ToString() + "-" + (j + 1).ToString() + " " + M8Status[k];
                                    mask <<= 1;
                                }
                            }
                            FPOffset++;
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorLog elog = new ErrorLog();
                    elog.WriteLog(e, "Ex495");
                }
            }
            // Puts "Normal" in slot 0 when nothing was found but leaves desStrLen at 0. Callers
            // that join only desStrLen entries see no texts and supply their own fallback.
            if (desStrLen == 0)
                desStr[0] = "Normal";
        }
        catch (Exception e) {
            ErrorLog elog = new ErrorLog();
            elog.WriteLog(e, "Ex502");
        }
    }
}

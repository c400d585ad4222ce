/*
 * Builds a grid with one checkbox and site label for each device the signed-in user may see, and
 * can stream the selected devices as an xlsx workbook. Page_Load first screens the request and the
 * groupName cookie. On a first load it loads database credentials into static fields and calls
 * initDisplay. initDisplay resolves the session, builds the table, loads the device list and
 * narrows it through curNLxCnt, which uses group rules and the MAC list from
 * Get_MACList_From_MultiClient. When the query string asks for it, exportDeviceInfo then writes
 * the workbook, reading the filtered count left in TotalNL4.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using FarPoint.Excel;
using FarPoint.Web.Chart;
using FarPoint.Web.Spread;

public partial class DeviceInfo : System.Web.UI.Page
{
    /// <summary>
    /// Filled by Page_Load on each first load and read by initDisplay; being static, the values are
    /// shared by every request in the application domain.
    /// </summary>
    private static string rootPassword = "";
    private static string rootUsr = "";
    private static string rootServerName = "";
    /// <summary>
    /// Each thread keeps its own copy; initDisplay stores the filtered device count here and
    /// exportDeviceInfo reads it later in the same request.
    /// </summary>
    [ThreadStatic]
    public static int TotalNL4 = 0;
    /// <summary>
    /// Number of table rows prebuilt; the cell array holds MAX_ROW * 8 slots, enough for the widest
    /// layout of 7 columns.
    /// </summary>
    private static int MAX_ROW = 100;
    /// <summary>
    /// Order matches the query keys pram0 to pram5 and the field order in exportDeviceInfo; the
    /// Port entry becomes two columns, Http and Https.
    /// </summary>
    private static string[] deviceHeaderInfo = new string[] { "IP Address", "Port", "MAC Address", "Firmware Version", "Site ID", "Group Name" };

    /// <summary>
    /// Used here only for the groupName cookie check.
    /// </summary>
    public Config config = new Config();


    protected void Page_Load(object sender, EventArgs e)
    {
        // check sql injection
        //--------------------
        try
        {
            SqlChecker sqlChecker = new SqlChecker(Request, Response);
            // Either check hitting ends the request with 403; an exception inside the checks is
            // logged and loading continues.
            if (sqlChecker.Check() || config.PreventCookiesSqlInjection(Request, "groupName"))
            {
                ErrorLog errorLog = new ErrorLog();
                errorLog.WriteLog(new Exception(), "DeviceInfo.aspx prevent sql injection.");

                Response.StatusCode = 403; //forbidden
                return;
            }
        }
        catch (Exception ex)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(ex, "DeviceInfo.aspx prevent sql injection error.");
        }
        //--------------------


        try
        {
            // Credentials and the grid are built only on the first request, not on postbacks.
            if (IsPostBack == false)
            {
                DES_Encrypt_Decrypt des_encrypt_decrypt = new DES_Encrypt_Decrypt();
                rootPassword = des_encrypt_decrypt.GetRootPwd();
                rootUsr = des_encrypt_decrypt.GetRootUsr();
                rootServerName = des_encrypt_decrypt.GetRootServerName();
                // With no password, an alert script is registered, 403 is set and initDisplay is
                // not called.
                if (rootPassword == null || rootPassword.Length <= 0)
                {
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(new Exception(), "The mySQL password profile is error.");
                    Page.ClientScript.RegisterStartupScript(
                        this.GetType(),
                        "myscript",
                        "<script>$.MsgBox.Alert('Tips', 'The MySQL password profile is error.');</script>");
                    Response.StatusCode = 403; //forbidden
                    return;
                }

                initDisplay();
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex50");
        }
    }

    /// <summary>
    /// Every failure is logged in the outer catch and leaves the page without a grid; the finally
    /// block closes the connection if it is still open.
    /// </summary>
    protected void initDisplay()
    {
        TableRow[] TableRow1 = new TableRow[MAX_ROW];
        TableCell[] TableCell1 = new TableCell[MAX_ROW * 8];

        List<NL4StructClass> nl4_struct_list = new List<NL4StructClass>();
        int colIdx = 0;

        DatabaseOperationClass DatabaseOperationClass1 = null;
        // Tracks whether the finally block must close the connection; it is cleared after the
        // early close below so closing happens once.
        bool dbOpen = false;
        try
        {
            DatabaseOperationClass1 = new DatabaseOperationClass();
            if (DatabaseOperationClass1.connectionDatabase(rootServerName, rootUsr, rootPassword) == true)
            {
                dbOpen = true;
                SessionManagerment sessionManagerment = new SessionManagerment();
                // If the session cookie is absent, reading Value throws and the outer catch logs
                // it.
                DatabaseOperationClass1.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagerment);
                string UserName = sessionManagerment.UserName;
                // Redirect with false does not end the response, so the return is needed to stop
                // building the grid.
                if ((UserName.Length == 0) || (sessionManagerment.UserRight == "guest"))
                {
                    DatabaseOperationClass1.closeDatabase();
                    dbOpen = false;
                    Response.Redirect("Default.aspx", false);
                    return;
                }

                MultiUserHomeClass User_Home_Col_Num1 = new MultiUserHomeClass();
                DatabaseOperationClass1.queryMultiUserHome(UserName, ref User_Home_Col_Num1);
                int col_num;
                // HomeColum 3 gives 7 columns, 2 gives 5, any other value 3.
                if (User_Home_Col_Num1.HomeColum == 3)
                    col_num = 7;
                else if (User_Home_Col_Num1.HomeColum == 2)
                    col_num = 5;
                else
                    col_num = 3;

                // Keeps the home column setting on the return button.
                ret_btn.Attributes.Add("HomeCol", User_Home_Col_Num1.HomeColum.ToString()); //add： back home page, save col.

                // Cells are stored at i * col_num + colIdx, so array order runs left to right, top
                // to bottom; with 5 columns, index 7 is row 1, column 2. All MAX_ROW rows are
                // added even when there are few devices.
                for (int i = 0; i < MAX_ROW; i++)
                {
                    TableRow1[i] = new TableRow();
                    TableRow1[i].Controls.Clear();
                    for (colIdx = 0; colIdx < col_num; colIdx++)
                    {
                        TableCell1[i * col_num + colIdx] = new TableCell();
                        TableRow1[i].Controls.Add(TableCell1[i * col_num + colIdx]);
                    }
                    Table1.Controls.Add(TableRow1[i]);
                }

                // The raw count is then narrowed by curNLxCnt, which removes entries from the list
                // and lowers TotalNL4 to match.
                TotalNL4 = DatabaseOperationClass1.queryNL4Data(ref nl4_struct_list);
                curNLxCnt(DatabaseOperationClass1, sessionManagerment, ref nl4_struct_list, ref TotalNL4);
                // Rounds the count up to a full row: 12 devices in 5 columns gives (12 + 4) / 5 *
                // 5 = 15. Resizing only grows the array, so any extra row started below stays in
                // range.
                int cellNeed = (TotalNL4 + col_num - 1) / col_num * col_num;
                if (cellNeed > TableCell1.Length)
                    Array.Resize(ref TableCell1, cellNeed);

                for (int i = 0; i < TotalNL4; i++)
                {
                    CheckBox CheckBox1 = new CheckBox();
                    // Checkbox IDs follow device order, the same index exportDeviceInfo uses for
                    // its js_cb keys.
                    CheckBox1.ID = "cb" + i.ToString();

                    // SelectEvent=No leaves boxes unchecked and labels the button Select All; any
                    // other value or no value checks them all.
                    if (Request.QueryString["SelectEvent"] == "No")
                    {
                        selectbtn.Value = "Select All";
                        CheckBox1.Checked = false;
                    }
                    else
                    {
                        selectbtn.Value = "Clear All";
                        CheckBox1.Checked = true;
                    }

                    Label Label1 = new Label();
                    Label1.ID = "siteid" + i.ToString();
                    Label1.Text = nl4_struct_list[i].SiteId;

                    // Slots past the prebuilt rows are null; at the start of each such row a new
                    // row of col_num cells is created and added to the table.
                    if (TableCell1[i] == null && i % col_num == 0)
                    {
                        TableRow extraRow = new TableRow();
                        for (colIdx = 0; colIdx < col_num; colIdx++)
                        {
                            TableCell1[i + colIdx] = new TableCell();
                            extraRow.Controls.Add(TableCell1[i + colIdx]);
                        }
                        Table1.Controls.Add(extraRow);
                    }
                    TableCell1[i].Controls.Add(CheckBox1);
                    TableCell1[i].Controls.Add(Label1);
                }

                // The export runs after the grid is built, using the same filtered list.
                if (Request.QueryString["exportEvent"] != null)
                    exportDeviceInfo(nl4_struct_list);
            }
            else
                Page.ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "myscript",
                    "<script>$.MsgBox.Alert('Tips', 'The MySQL database connection failed.');</script>");
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex210");
        }
        finally
        {
            // Skips closing when the connection never opened or was already closed before the
            // redirect.
            if (dbOpen)
                DatabaseOperationClass1.closeDatabase();
        }
    }

    /// <summary>
    /// Row 0 holds the headers for the chosen fields and selected devices fill rows from 1; headers
    /// or rows that fail are logged and the file is still sent.
    /// </summary>
    protected void exportDeviceInfo(List<NL4StructClass> nl4_struct_list)
    {
        FpSpread fpSpread1 = new FpSpread();
        SheetView sheetView1 = new SheetView();
        fpSpread1.Sheets.Add(sheetView1);
        fpSpread1.Visible = true;
        fpSpread1.EnableAjaxCall = true;
        fpSpread1.EnableClientScript = true;
        // TotalNL4 + 2 rows cover the header and every device even if all are selected; the unused
        // rows stay blank.
        sheetView1.RowCount = TotalNL4 + 2;
        sheetView1.PageSize = TotalNL4 + 2;
        // Six fields plus the extra Port column need 7 columns.
        sheetView1.ColumnCount = deviceHeaderInfo.Length + 2; //http https port use two colomn
        sheetView1.FrozenRowCount = 1; // 1 header
        sheetView1.Rows[0].Font.Size = 12;
        sheetView1.Rows[0].Font.Bold = true;
        sheetView1.Rows[0].ForeColor = System.Drawing.Color.White;

        // m_param[i] becomes 1 when query key pram{i} equals "1", and drives both header and data
        // columns.
        int[] m_param = new int[deviceHeaderInfo.Length];
        int j = 0;

        //add header info.
        try
        {
            // j is the next free column: with pram0, pram1 and pram4 set, IP is column 0, Http 1,
            // Https 2, Site ID 3.
            for (int i = 0; i < deviceHeaderInfo.Length; i++)
            {
                if (Request.QueryString["pram" + i.ToString()] == "1")
                {
                    m_param[i] = 1;
                    sheetView1.Columns[j].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                    sheetView1.Columns[j].VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
                    sheetView1.Cells[0, j].BackColor = System.Drawing.ColorTranslator.FromHtml("#00688B");

                    if (i == 1) // http/https
                    {
                        sheetView1.Columns[j + 1].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
                        sheetView1.Columns[j + 1].VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Middle;
                        sheetView1.Cells[0, j + 1].BackColor = System.Drawing.ColorTranslator.FromHtml("#00688B");
                        sheetView1.Cells[0, j].Text = "Http Port";
                        sheetView1.Cells[0, j + 1].Text = "Https Port";
                        sheetView1.Columns[j].Width = 120;
                        sheetView1.Columns[j + 1].Width = 120;
                        j += 2;
                    }
                    else
                    {
                        sheetView1.Columns[j].Width = 200;
                        sheetView1.Cells[0, j].Text = deviceHeaderInfo[i];
                        j++;
                    }
                }
                else
                    m_param[i] = 0;
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex205");
        }

        // k is the next data row, just below the header.
        int k = 1;

        //add device info
        try
        {
            for (int i = 0; i < TotalNL4; i++)
            {
                // Only devices whose js_cb{i} is "1" are written, packed onto consecutive rows
                // with no gaps.
                if (Request.QueryString["js_cb" + i.ToString()] == "1")
                {
                    sheetView1.Rows[k].Font.Size = 10;
                    sheetView1.Rows[k].ForeColor = System.Drawing.ColorTranslator.FromHtml("#000000");
                    j = 0;
                    int idx = 0;

                    // idx walks m_param in header order, so each value lands under its header.
                    if (m_param[idx++] == 1)
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].WAN_Address;
                    if (m_param[idx++] == 1)
                    {
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].Port.ToString(); //Http Port
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].S_Port.ToString(); //Https Port
                    }
                    if (m_param[idx++] == 1)
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].MAC_Address;
                    if (m_param[idx++] == 1)
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].NL4Verision;
                    if (m_param[idx++] == 1)
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].SiteId;
                    if (m_param[idx++] == 1)
                        sheetView1.Cells[k, j++].Text = nl4_struct_list[i].GroupName;
                    k++;
                }
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex237");
        }

        String excelname = "MSM-Connected-Devices-List.xlsx";
        // Writes the workbook to the response in the OOXML format under a fixed file name.
        fpSpread1.SaveExcelToResponse(excelname, ExcelSaveFlags.UseOOXMLFormat);
    }

    /// <summary>
    /// Filters the list in place and keeps lNL4Cnt equal to its length; a zero client lookup or any
    /// exception sets the count to 0 so no device is shown.
    /// </summary>
    protected void curNLxCnt(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, ref List<NL4StructClass> nl4_struct_list, ref int lNL4Cnt)
    {
        try
        {
            MultiClientClass multiclientDB = new MultiClientClass();
            // A zero result means no client record, and the else branch hides all devices.
            int i = DatabaseClass.queryMultiClientData(sessionManagerment.UserName, ref multiclientDB);
            string User_GroupName = sessionManagerment.GroupName;
            if (i != 0)
            {
                List<GroupManageClass> GroupManageList;
                int j;
                int k;
                // Users in group All skip the group filter and only face the MAC filter.
                if (User_GroupName != "All")
                {
                    try
                    {
                        GroupManageList = new List<GroupManageClass>();
                        GroupManageList.Clear();
                        // Groups are queried under admin; entries with empty names are removed,
                        // and both TotalGroup and k step back so the entry moved into slot k is
                        // still checked.
                        int TotalGroup = DatabaseClass.queryGroupManage("admin", ref GroupManageList);
                        for (k = 0; k < TotalGroup; k++)
                        {
                            if ((GroupManageList[k].Name.Length == 0) || (GroupManageList[k].Name == ""))
                            {
                                GroupManageList.Remove(GroupManageList[k]);
                                TotalGroup--;
                                k--;
                            }
                        }

                        for (k = 0; k < lNL4Cnt; k++)
                        {
                            int b_match = 0;
                            // For a Default user, a device is removed when its group matches a
                            // named group, so only devices outside every named group remain; any
                            // other user keeps only devices of their own group.
                            if (User_GroupName == "Default")
                            {
                                for (j = 0; j < TotalGroup; j++)
                                {
                                    if (GroupManageList[j].Name == nl4_struct_list[k].GroupName)
                                        break;
                                }
                                if (j < TotalGroup)
                                    b_match = 1;
                            }
                            else if (User_GroupName != nl4_struct_list[k].GroupName)
                                b_match = 1;

                            if (b_match == 1)
                            {
                                nl4_struct_list.Remove(nl4_struct_list[k]);
                                lNL4Cnt = lNL4Cnt - 1;
                                // Stepping k back keeps the index on the entry that slid into the
                                // removed slot.
                                k--;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        ErrorLog errorLog = new ErrorLog();
                        errorLog.WriteLog(exception, "Ex1490");
                        lNL4Cnt = 0;
                    }
                }
                try
                {
                    List<string> MacList = new List<string>();
                    int MACCnt = Get_MACList_From_MultiClient(multiclientDB, ref MacList);
                    // A count of 0 hides everything, 9999 skips MAC filtering, and otherwise a
                    // device stays only if its MAC address or group name is in the list.
                    if (MACCnt == 0)
                        lNL4Cnt = 0;
                    else if (MACCnt < 9999)
                    {
                        for (k = 0; k < lNL4Cnt; k++)
                        {
                            for (j = 0; j < MACCnt; j++)
                            {
                                if (MacList[j] == nl4_struct_list[k].MAC_Address || MacList[j] == nl4_struct_list[k].GroupName)
                                    break;
                            }
                            if (j >= MACCnt)
                            {
                                nl4_struct_list.Remove(nl4_struct_list[k]);
                                lNL4Cnt = lNL4Cnt - 1;
                                k--;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    ErrorLog errorLog = new ErrorLog();
                    errorLog.WriteLog(exception, "Ex1525");
                    lNL4Cnt = 0;
                }
            }
            else
                lNL4Cnt = 0;
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex1530");
            lNL4Cnt = 0;
        }
    }

    /// <summary>
    /// SelectType 9999 returns 9999 without a list; otherwise the two MAC groups are joined with a
    /// comma and split, so "a,b" and "c" give "a,b,c" and a count of 3. Both empty, or an
    /// exception, returns 0.
    /// </summary>
    private int Get_MACList_From_MultiClient(MultiClientClass lmulticlientDB, ref List<string> MACList)
    {
        int MACCnt = 0;
        try
        {
            MACList.Clear();
            if (lmulticlientDB.SelectType == 9999)
                MACCnt = 9999;
            else
            {
                string lMAC1List = "";
                if (lmulticlientDB.Mac_Group1.Length > 0)
                {
                    lMAC1List = lmulticlientDB.Mac_Group1;
                    if (lmulticlientDB.Mac_Group2.Length > 0)
                        lMAC1List = lMAC1List + "," + lmulticlientDB.Mac_Group2;
                }
                else if (lmulticlientDB.Mac_Group2.Length > 0)
                    lMAC1List = lMAC1List + lmulticlientDB.Mac_Group2;

                if (lMAC1List.Length > 0)
                {
                    string[] sArray = lMAC1List.Split(',');
                    // Replaces the caller's list through ref with the split values.
                    MACList = sArray.ToList<string>();
                    MACCnt = MACList.Count;
                }
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorLog = new ErrorLog();
            errorLog.WriteLog(exception, "Ex1810");
        }
        return MACCnt;
    }
}

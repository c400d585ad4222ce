/*
 * Renders the device dashboard page. It lays the devices visible to the logged-in account out
 * three per table row, with address links, status icons, version badges and selection checkboxes.
 * On first load, Page_Load checks the request and the session, builds the group and account
 * pickers, then calls InitDisplay. InitDisplay first applies any query-string event (sort, select,
 * acknowledge, reboot, batch upgrade, cloud download, analyze) through handlers that write to the
 * database, and only then queries the devices and draws the grid. The set of visible devices is
 * narrowed by curNLxCnt and curUpgrdeCnt, which use the session's group and the account's MAC
 * list. Static fields are shared by every request: the database credentials, column positions, the
 * select state and the alarm flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Web.Security.AntiXss;
using System.Text.RegularExpressions;
using FarPoint.Excel;
using System.Drawing;

public partial class Home3 : System.Web.UI.Page
{
    /// <summary>
    /// Number of table columns taken by one device: six data columns plus one border column. A
    /// table row holds three devices side by side.
    /// </summary>
    static int ColGroupCnt = 7;
    /// <summary>
    /// Cells per row: two full groups of seven plus a last group of six with no border (7 + 7 + 6 =
    /// 20). Columns 6 and 13 are therefore the border cells, and InitDisplay tests for exactly
    /// those two positions.
    /// </summary>
    static int ColCnt = 20;
    /// <summary>
    /// Number of rows InitDisplay always pre-builds. At three devices per row this gives cells for
    /// 600 devices, and every cell is addressed as row * ColCnt + column.
    /// </summary>
    static int MAX_ROW = 200;
    /// <summary>
    /// Used only to store the user's column order under the key ColSortableName when the query
    /// string supplies a new one.
    /// </summary>
    public Config config = new Config();
    /// <summary>
    /// Relative path of the alarm sound picked by InitDisplay. It falls back to audio/alarm.mp3
    /// when the account's own file is not on disk.
    /// </summary>
    public string strAudio = "";
    /// <summary>
    /// Group filter for the device list. Page_Load sets it on first load, and curNLxCnt and
    /// curUpgrdeCnt fill it from the session row when it is still empty.
    /// </summary>
    public string curGroup = "";
    public bool isHttps;
    /// <summary>
    /// Set when the page is opened with a Manual query value. InitDisplay reads it, calls
    /// reset_Select once and clears it.
    /// </summary>
    private int manualEventFlg;
    /// <summary>
    /// Set during drawing when a cloud firmware package decodes successfully. Before the device
    /// loop it is read together with manualEventFlg and triggers reset_Select; a value set later in
    /// the same call is not re-read in that call.
    /// </summary>
    private int trigResetFlg;
    /// <summary>
    /// Static, so one value is shared by every request in the application. InitDisplay resets it to
    /// 0 and sets it to 1 when an unacknowledged device shows a non-green status. The sound
    /// controls use it to decide whether to play.
    /// </summary>
    public static int Alarm_Flg = 0;
    /// <summary>
    /// Static select-all state: 0 shows SELECT ALL, 1 shows CLEAR ALL. selectid_Click also writes
    /// this value into UpgradeSign of every visible device.
    /// </summary>
    static byte SelectStatus = 0;
    /// <summary>
    /// Count of devices left after filtering in the latest InitDisplay. Being static, it holds the
    /// last value written by any request.
    /// </summary>
    public static int TotalNL4 = 0;
    public static int RefreshCnt = 0;
    /// <summary>
    /// Maps a device type name from the query string to its slot in the twelve-slot '$'-separated
    /// UpFirmwareVersion and UpFirmwareType strings. cloudDownloadFirmware writes the version into
    /// that slot and the slot number itself as the type entry, e.g. PDU stores its version in slot
    /// 9 and "9" in the type string. NL4 and NG2 never reach this map there, because they are
    /// handled by writing slots 0 and 2 directly.
    /// </summary>
    Dictionary<string, int> dictFirmwareVer = new Dictionary<string, int>()
    {
        {"NL4",0},
        {"NG2",2},
        {"NPR",1},
        {"NPX",3},
        {"NLX",5},
        {"POE",6},
        {"SWT",7},
        {"PDU",9},
        {"NG3",10}
    };
    /// <summary>
    /// Maps the numeric DeviceType of an equipment record to the name used for the account's
    /// upgrade record and its upload folder. Types 0 and 2 share NG2, and 4 and 5 share NLX. Type 8
    /// has no entry; callers turn 8 into 7 before the lookup.
    /// </summary>
    Dictionary<int, string> dictDeviceType = new Dictionary<int, string>()
    {
        {0,"NG2"},
        {1,"NPR"},
        {2,"NG2"},
        {3,"NPX"},
        {4,"NLX"},
        {5,"NLX"},
        {6,"POE"},
        {7,"SWT"},
        {9,"PDU"},
        {10,"NG3"}
    };

    /// <summary>
    /// Static per-type flag. startDownloadFirmware resets an entry to 0 when a download starts.
    /// Assigning through the indexer adds the key if it is missing.
    /// </summary>
    static Dictionary<string, int> firmwareCompleteFlg = new Dictionary<string, int>()
    {
        {"NG2",0},
        {"NPR",0},
        {"NPX",0},
        {"NLX",0},
        {"POE",0},
        {"SWT",0},
        {"PDU",0},
        {"NG3",10}
    };


    /*Index and Size for Columns and position col on page*/
    static Dictionary<string, int> dictColWidth = new Dictionary<string, int>()
    {
        {"NL Board Address IP",135},
        {"Site ID",160},
        {"Group Name",85},
        {"Version",75},
        {"Status",85},
        {"Data",85}
    };
    /// <summary>
    /// CSS class for each header title. Sortable columns get sort-btn, while Version and Data get
    /// none. The keys must match the names held in colSortableName, otherwise the lookup throws and
    /// the header row build stops at that cell (the error is logged).
    /// </summary>
    static Dictionary<string, string> dictColClassName = new Dictionary<string, string>()
    {
        {"NL Board Address IP","sort-btn"},
        {"Site ID","sort-btn"},
        {"Group Name","sort-btn"},
        {"Version",""},
        {"Status","sort-btn"},
        {"Data",""}
    };
    /// <summary>
    /// Position of each column within one device's six data cells, in the order the user dragged
    /// them to. The defaults are the identity order; getColIndex overwrites them on every render.
    /// Being static, they are shared across requests.
    /// </summary>
    static int colIPIndex = 0;
    static int colSiteIndex = 1;
    static int colGroupIndex = 2;
    static int colVerIndex = 3;
    static int colStatusIndex = 4;
    static int colDataIndex = 5;
    /// <summary>
    /// Maps a stored SortStatus value to the header title it sorts by, so the header can give that
    /// text box the active class. InitDisplay forces SortStatus to one of these four keys before
    /// the lookup.
    /// </summary>
    static Dictionary<string, string> dictActiveClassName = new Dictionary<string, string>()
    {
        {"wan_ip","NL Board Address IP"},
        {"site_id","Site ID"},
        {"group_name","Group Name"},
        {"status","Status"}
    };
    /// <summary>
    /// Runs the SQL check on every request. Only on a first load does it verify the session, apply
    /// a group change, build the group and account pickers and draw the grid. Postbacks from the
    /// timer skip all of that and draw through Timer1_Tick instead.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When Check reports a match, the request ends with 403 and nothing is drawn. If the
            // checker itself throws, the error is only logged and the request goes on.
            SqlChecker checker = new SqlChecker(Request, Response);
            if (checker.Check())
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(new Exception(), "Home3.aspx prevent sql injection.");
                Response.StatusCode = 403;
                return;
            }
        }
        catch (Exception ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(ex, "Home3.aspx prevent sql injection error.");
        }
        try
        {
            // Everything below runs only on the initial GET. Later postbacks rely on the static
            // credentials and column positions left by an earlier first load.
            if (!IsPostBack)
            {
                isHttps = (Request.Url.ToString().IndexOf("https://") == -1 ? false : true);
                // The root database credentials are kept in static fields, so InitDisplay can
                // reconnect on later requests and timer postbacks without reading them again.
                rootPassword = desEnDec.GetRootPwd();
                rootUsr = desEnDec.GetRootUsr();
                rootServerName = desEnDec.GetRootServerName();
                // An empty password stops the page with 403 before any database work. InitDisplay
                // is not reached in that case.
                if (rootPassword == null || rootPassword.Length <= 0)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(new Exception(), "The mySQL password profile is error.");
                    Response.StatusCode = 403;
                    return;
                }
                // Coming back with Manual set shows the upload tip and makes InitDisplay run
                // reset_Select. That call points the devices that can take the new file at it and
                // deselects those that cannot.
                if (Request.QueryString["Manual"] != null)
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "manual", "<script>$.MsgBox.Alert('Tips', 'The firmware has been uploaded successfully, please select the devices to batch upgrade!');</script>");
                    manualEventFlg = 1;
                }
                try
                {
                    DatabaseOperationClass DatabaseClass = new DatabaseOperationClass();
                    if (DatabaseClass.connectionDatabase(rootServerName, rootUsr, rootPassword))
                    {
                        // The ASP.NET session cookie value is the key under which the login row
                        // for this browser is stored. InitDisplay reads the same row again with
                        // the same key.
                        string session_id = Request.Cookies["ASP.NET_SessionId"].Value;
                        SessionManagerment sessionManagerment = new SessionManagerment();
                        DatabaseClass.querySessionManagermentData(session_id, ref sessionManagerment);
                        // An empty UserName means no login is recorded for this session. Redirect
                        // with false does not end the response, so the explicit return is what
                        // stops the rest of the load.
                        if (sessionManagerment.UserName.Length == 0)
                        {
                            DatabaseClass.closeDatabase();
                            Response.Redirect("Default.aspx", false);
                            return;
                        }

                        // A group picked in the dropdown is written back to the session row, so
                        // later requests and the device filters keep using it.
                        if (Request.QueryString["ChangeGroupEvent"] != null)
                        {
                            curGroup = Request.QueryString["ChangeGroupEvent"];
                            sessionManagerment.GroupName = curGroup;
                            DatabaseClass.modifySessionManagermentData(session_id, sessionManagerment);
                        }
                        else
                        {
                            curGroup = sessionManagerment.GroupName;
                        }
                        // An admin who passes curAccount sees that account's groups; everyone else
                        // sees the groups of the session's own UserName. This runs before the
                        // admin branch below sets curGroup to All, so the dropdown selection is
                        // made against the group held at this point.
                        initGroup(DatabaseClass, curGroup, Request.QueryString["curAccount"] != null && sessionManagerment.AccName == "admin" ? Request.QueryString["curAccount"] : sessionManagerment.UserName);
                        try
                        {
                            // Only the account named admin gets the account switcher. Switching
                            // rewrites the session row's UserName to the target account and its
                            // group to All, so every later request acts as that account.
                            if (sessionManagerment.AccName == "admin")
                            {
                                string curAccout = "";
                                if (Request.QueryString["curAccount"] != null)
                                {
                                    curAccout = Request.QueryString["curAccount"];
                                    curGroup = "All";
                                    sessionManagerment.GroupName = curGroup;
                                    sessionManagerment.UserName = curAccout;
                                    DatabaseClass.modifySessionManagermentData(session_id, sessionManagerment);
                                }
                                else
                                    curAccout = sessionManagerment.UserName;

                                // switchAccount fills the account list, creates any missing
                                // per-account rows and folders, and closes DatabaseClass itself
                                // before returning.
                                switchAccount(DatabaseClass, curAccout);
                            }
                            else
                            {
                                // Non-admin users get the client call with (0,0), which the page
                                // script uses for the switcher display.
                                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>dispalySwitchAccount(0,0)</script>");
                            }

                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex77");
                        }

                        DatabaseClass.closeDatabase();
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex77");
                }
                // Reached after a database failure or a caught error as well. It is not reached
                // after the 403 or redirect returns above.
                InitDisplay();
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex170");
        }
    }

    /// <summary>
    /// Records where each known column title sits in the user's chosen order. Example: with Site ID
    /// first and NL Board Address IP second, colSiteIndex becomes 0 and colIPIndex becomes 1.
    /// colName must hold at least ColGroupCnt entries. Titles not in the switch, such as an empty
    /// entry, are ignored and leave that index at its previous value.
    /// </summary>
    protected void getColIndex(string[] colName)
    {
        for (int i = 0; i < ColGroupCnt; i++)
        {
            switch (colName[i])
            {
                case "NL Board Address IP":
                    colIPIndex = i;
                    break;
                case "Site ID":
                    colSiteIndex = i;
                    break;
                case "Group Name":
                    colGroupIndex = i;
                    break;
                case "Version":
                    colVerIndex = i;
                    break;
                case "Status":
                    colStatusIndex = i;
                    break;
                case "Data":
                    colDataIndex = i;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Draws the whole dashboard in fixed steps: pre-build MAX_ROW empty rows, size and label the
    /// header from the saved column order, open the database, apply any query-string event, load
    /// and filter the device list, then fill three devices per row. The closing summary sets
    /// counters, sound state, button styles and the blink toggle, and saves corrected preferences.
    /// It is called by Page_Load on first load and by Timer1_Tick. The linkEvent request leaves
    /// early and writes only a link descriptor.
    /// </summary>
    protected void InitDisplay()
    {
        // These arrays keep references to every pre-built row and cell, so the device loop can
        // address any cell directly as row * ColCnt + column after the table is assembled.
        TableRow[] rows = new TableRow[MAX_ROW];
        TableCell[] cells = new TableCell[MAX_ROW * ColCnt];
        List<NL4StructClass> nl4_struct_list = new List<NL4StructClass>();
        List<EquipmentUpgradeClass> equipment_upgrade_information_list = new List<EquipmentUpgradeClass>();
        List<MultiUserUpgradeClass> equipment_list = new List<MultiUserUpgradeClass>();
        // pending_nl4_management_count works as a 0/1 flag: it becomes 1 if any device has
        // UpgradeStatus 1. While it is set, no version badge gets a click handler. downloadingFlag
        // becomes 1 if any of the account's firmware downloads is still running.
        int NL4DevCnt = 0, iRow = 0, iCol = 0, i = 0, downloadingFlag = 0, pending_nl4_management_count = 0, alarm_flag = 0;
        // showFlag records that multiUsrHome was corrected while loading (firmware slots, audio
        // path, sort settings), so the row is saved once near the end.
        int pos_low = 0, pos_ver = 0, showFlag = 0;
        String show_txt = "", uploadFilePath = "";
        // decode_state is chosen per device from DeviceType and passed to DecodeFirmware. offLine
        // counts the drawn devices whose connection status is Off.
        int offLine = 0, decode_state = 0, decode_flg = 0;
        String linkURL = null;

        String[] colSortableName = new String[0];
        try
        {
            // The select button label follows the static SelectStatus. selectid_Click may change
            // it again below when a SelectEvent arrives.
            if (SelectStatus == 0)
                selectid.Value = "SELECT ALL";
            else
                selectid.Value = "CLEAR ALL";

            // Cleared before drawing, so only alarms found in this render can switch the sound on.
            Alarm_Flg = 0;
            try
            {
                // All MAX_ROW rows are built even when there are few devices. Unused rows stay
                // empty but striped.
                for (iRow = 0; iRow < MAX_ROW; iRow++)
                {
                    TableRow TR = new TableRow();
                    rows[iRow] = TR;
                    TR.Controls.Clear();
                    TR.VerticalAlign = VerticalAlign.Middle;
                    TR.HorizontalAlign = HorizontalAlign.Center;
                    for (iCol = 0; iCol < ColCnt; iCol++)
                    {
                        TableCell TD = new TableCell();
                        cells[iRow * ColCnt + iCol] = TD;

                        // Columns 6 and 13 are the separators between the three device groups.
                        // Every other cell alternates its background by row parity.
                        if (iCol == ColGroupCnt - 1 || iCol == ColGroupCnt * 2 - 1)
                            TD.CssClass = "border";
                        else if (iRow % 2 == 1)
                            TD.BackColor = ColorTranslator.FromHtml("#f5f5f5");
                        else
                            TD.BackColor = ColorTranslator.FromHtml("#ffffff");

                        TR.Controls.Add(TD);
                    }
                    Table1.Controls.Add(TR);
                }
            }
            catch (Exception Ex)
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(Ex, "Ex222");
            }
            try
            {
                // A new column order arrives '$'-separated in the query string; it is saved both
                // to a cookie and to config. Otherwise the order is read back from the cookie.
                if (Request.QueryString["colSortableName"] != null)
                {
                    setCookie("colSortableName", Request.QueryString["colSortableName"], isHttps);
                    colSortableName = Request.QueryString["colSortableName"].Split('$');
                    config.UpdateElement("ColSortableName", Request.QueryString["colSortableName"]);
                }
                else
                {
                    colSortableName = Request.Cookies["colSortableName"].Value.Split('$');
                }
                getColIndex(colSortableName);

                try
                {
                    // The col_tr row fixes column widths: each data cell gets an empty label sized
                    // from dictColWidth. Border columns 6 and 13 stay empty.
                    for (iCol = 0; iCol < ColCnt; iCol++)
                    {
                        TableCell TD = new TableCell();
                        switch (iCol)
                        {
                            case 6:
                            case 13:
                                break;
                            default:
                                // This is iCol modulo 7, the position inside a device group.
                                // Example: iCol 15 gives 15 - 7 * 2 = 1, so the third group's
                                // second column uses the second title.
                                i = iCol - 7 * (iCol / 7);
                                Label lbl = new Label();
                                lbl.Width = dictColWidth[colSortableName[i]];
                                TD.Controls.Add(lbl);
                                break;
                        }
                        col_tr.Controls.Add(TD);
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex288");
                }
            }
            catch (Exception Ex)
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(Ex, "Ex296");
            }

            // Opens a second connection; Page_Load closed its own before calling this method.
            DatabaseOperationClass DatabaseClass = new DatabaseOperationClass();
            if (DatabaseClass.connectionDatabase(rootServerName, rootUsr, rootPassword))
            {
                SessionManagerment sessionManagerment = new SessionManagerment();
                // The session row is read again, because Page_Load may have switched the account
                // or the group on this request.
                DatabaseClass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagerment);
                #region link
                // A linkEvent request gets only a link descriptor in the response body instead of
                // the page. The device's alarm is acknowledged first.
                if (Request.QueryString["linkEvent"] != null)
                {
                    img_acknowledge_Click(DatabaseClass, Request.QueryString["linkEvent"]);
                    linkURL = "";
                    NL4StructClass NL4Struct = new NL4StructClass();
                    DatabaseClass.queryNL4Data(Request.QueryString["linkEvent"], ref NL4Struct);
                    // The hash input is the device's HashKey, the user's right and a fixed suffix,
                    // joined with ':', passed through MD5Class.MDString.
                    string strSalt = MD5Class.MDString(NL4Struct.HashKey + ":" + sessionManagerment.UserRight + ":YOUR_LINK_SALT");
                    // HttpStatus 0 selects the http scheme with Port; any other value selects
                    // https with S_Port. The fields are joined by '$' and a fixed bracketed suffix
                    // is appended. The grid rows built above are left behind, and the startup
                    // scripts at the end are never registered on this path.
                    if (NL4Struct.HttpStatus == 0)
                        linkURL = "http$" + NL4Struct.WAN_Address + "$" + NL4Struct.Port + "$" + strSalt + "[$%&*#]";
                    else
                        linkURL = "https$" + NL4Struct.WAN_Address + "$" + NL4Struct.S_Port + "$" + strSalt + "[$%&*#]";
                    Response.Write(linkURL);
                    DatabaseClass.closeDatabase();
                    return;
                }
                #endregion
                MultiUserHomeClass multiUsrHome = new MultiUserHomeClass();
                // Loads the per-account preferences: sort, columns, sound, alert bits and the
                // twelve-slot firmware strings.
                DatabaseClass.queryMultiUserHome(sessionManagerment.UserName, ref multiUsrHome);
                string[] uploadVersion = multiUsrHome.UpFirmwareVersion.Split('$');
                // An eight-slot value is grown to twelve. Example: a$b$c$d$e$f$g$h plus $$$$
                // splits into twelve parts, the last four empty. The type string is padded the
                // same way.
                if (uploadVersion.Length == 8)
                {
                    multiUsrHome.UpFirmwareVersion += "$$$$";
                    multiUsrHome.UpFirmwareType += "$$$$";
                    showFlag = 1;
                }
                // Any other slot count is replaced by eleven separators, which split into twelve
                // empty slots. This keeps ver[DeviceType] in range for every DeviceType up to 10.
                if (multiUsrHome.UpFirmwareVersion.Split('$').Length != 12)
                {
                    multiUsrHome.UpFirmwareVersion = "$$$$$$$$$$$";
                    multiUsrHome.UpFirmwareType = "$$$$$$$$$$$";
                    showFlag = 1;
                }
                // ver is indexed by DeviceType below to give each device its latestVer attribute.
                string[] ver = multiUsrHome.UpFirmwareVersion.Split('$');
                try
                {
                    // Any AudioPath containing alarm.mp3 plays the shared default sound.
                    if (multiUsrHome.AudioPath.IndexOf("alarm.mp3") != -1)
                        strAudio = "audio/alarm.mp3";
                    else
                    {
                        // Account sounds are stored as audio/<UserName without
                        // backslashes>_<AudioPath>. If that file is missing, the default is used
                        // and the corrected AudioPath is saved later through showFlag.
                        strAudio = "audio/" + sessionManagerment.UserName.Replace("\\", "") + "_" + multiUsrHome.AudioPath;
                        if (!System.IO.File.Exists(Server.MapPath("~/") + strAudio))
                        {
                            strAudio = "audio/alarm.mp3";
                            multiUsrHome.AudioPath = "alarm.mp3";
                            showFlag = 1;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex180");
                }
                try
                {
                    // int.Parse throws on a non-numeric value. The catch below then skips every
                    // handler that follows in this block for this request.
                    if (Request.QueryString["HomeColEvent"] != null)
                    {
                        multiUsrHome.HomeColum = int.Parse(Request.QueryString["HomeColEvent"]);
                        DatabaseClass.modifyMultiUserHome(sessionManagerment.UserName, multiUsrHome);
                    }
                    // Guests can sort, analyze and acknowledge, but every state-changing handler
                    // is gated on a non-guest right. Select, sort and the other toggles run before
                    // batch upgrade and cloud download, so those later steps see the updated rows.
                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["SelectEvent"] != null)
                    {
                        // The handler returns the equipment records it touched. They are merged
                        // here, and the list is only cleared at the end of the method.
                        selectid_Click(DatabaseClass, sessionManagerment, Request.QueryString["SelectEvent"]).ForEach(item => equipment_upgrade_information_list.Add(item));
                    }

                    if (Request.QueryString["SortEvent"] != null)
                        sort_Click(DatabaseClass, sessionManagerment.UserName, ref multiUsrHome, Request.QueryString["SortEvent"]);

                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["ViewHideEvent"] != null)
                        view_hide_Click(DatabaseClass, sessionManagerment.UserName, ref multiUsrHome);

                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["SoundEvent"] != null)
                        sound_Click(DatabaseClass, sessionManagerment.UserName, ref multiUsrHome);

                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["checkboxEvent"] != null)
                        checkbox_Click(DatabaseClass);

                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["clearOfflineEvent"] != null)
                        clear_offline_Click(DatabaseClass, sessionManagerment).ForEach(item => equipment_upgrade_information_list.Add(item));
                    
                    // The returned devices are added to nl4_struct_list, but that list is cleared
                    // before the display query. The grid therefore shows the database state after
                    // the upgrade marking.
                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["batchUpgradeEvent"] != null)
                        batch_upgrade(DatabaseClass, sessionManagerment, ref multiUsrHome).ForEach(item => nl4_struct_list.Add(item));

                    // A curVer value starts a cloud firmware download. The handler also reads
                    // deviceType and curVerType from the query string.
                    if (sessionManagerment.UserRight != "guest" && Request.QueryString["curVer"] != null)
                        cloudDownloadFirmware(DatabaseClass, sessionManagerment.UserName, ref multiUsrHome);

                    // Analyze acknowledges the device alarm first, then stores the chart settings
                    // in session and cookies.
                    if (Request.QueryString["analyzeEvent"] != null)
                    {
                        img_acknowledge_Click(DatabaseClass, Request.QueryString["analyzeEvent"]);
                        analyze_btn_Click(DatabaseClass, Request.QueryString["analyzeEvent"]);
                    }
                    if (Request.QueryString["acknowledgeEvent"] != null)
                        img_acknowledge_Click(DatabaseClass, Request.QueryString["acknowledgeEvent"]);

                    // A new manual upload or a successful decode re-points the eligible devices at
                    // the uploaded files. Both flags are cleared so this happens once.
                    if (manualEventFlg == 1 || trigResetFlg == 1)
                    {
                        manualEventFlg = 0; trigResetFlg = 0;
                        reset_Select(DatabaseClass, sessionManagerment).ForEach(item => equipment_upgrade_information_list.Add(item));
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex390");
                }
                try
                {
                    // Alert bit 2 enables version checks; with it set, bit 4 decides whether
                    // newver is shown. With bit 2 clear, newver keeps whatever visibility it
                    // already had. The same bit 2 gates the per-device version badges below.
                    if ((multiUsrHome.Altert & 2) == 2)
                    {
                        if ((multiUsrHome.Altert & 4) == 4)
                            newver.Visible = true;
                        else
                            newver.Visible = false;
                    }
                    // A stored sort column outside the four known keys is replaced by status. This
                    // keeps both queryNL4Data and the dictActiveClassName lookup on known values.
                    if (multiUsrHome.SortStatus != "wan_ip" && multiUsrHome.SortStatus != "site_id" && multiUsrHome.SortStatus != "group_name" &&
                        multiUsrHome.SortStatus != "status")
                    {
                        multiUsrHome.SortStatus = "status";
                        showFlag = 1;
                    }
                    // Any sort direction other than asc or desc becomes desc. As with the column,
                    // the fix is saved at the end.
                    if (multiUsrHome.SortFlag != "desc" && multiUsrHome.SortFlag != "asc")
                    {
                        multiUsrHome.SortFlag = "desc";
                        showFlag = 1;
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex420");
                }

                // mv_tr is the visible header: draggable text boxes carrying the column titles in
                // the user's order.
                mv_tr.Controls.Clear();
                try
                {
                    for (iCol = 0; iCol < ColCnt; iCol++)
                    {
                        TableCell TD = new TableCell();

                        if (iCol == 6 || iCol == 13)
                            TD.CssClass = "border";
                        else
                        {
                            i = iCol - 7 * (iCol / 7);
                            TextBox txt = new TextBox();
                            txt.Attributes.Add("draggable", "true");
                            txt.Text = colSortableName[i].ToString();
                            txt.Width = dictColWidth[colSortableName[i]];

                            // The col1, col2 and col3 classes tell the three device groups apart.
                            // For iCol below 6, iCol equals i, so indexing colSortableName by iCol
                            // gives the same title.
                            if(iCol < 6)
                                txt.CssClass = dictColClassName[colSortableName[iCol]] + " ele col1" + (dictActiveClassName[multiUsrHome.SortStatus] == colSortableName[i] ? " active" : "");
                            else if (iCol < 13)
                                txt.CssClass = dictColClassName[colSortableName[i]] + " ele col2" + (dictActiveClassName[multiUsrHome.SortStatus] == colSortableName[i] ? " active" : "");
                            else
                                txt.CssClass = dictColClassName[colSortableName[i]] + " ele col3" + (dictActiveClassName[multiUsrHome.SortStatus] == colSortableName[i] ? " active" : "");
                            TD.Controls.Add(txt);
                        }
                        mv_tr.Controls.Add(TD);
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex266");
                }

                try
                {
                    // The display list is rebuilt from the database in the stored sort order,
                    // replacing anything the batch handler returned.
                    nl4_struct_list.Clear();
                    NL4DevCnt = DatabaseClass.queryNL4Data(multiUsrHome.SortStatus, multiUsrHome.SortFlag, ref nl4_struct_list);
                    // curNLxCnt removes devices outside the session's group or the account's MAC
                    // list and lowers NL4DevCnt. NL4DevCnt, not the list's Count, bounds the loops
                    // below, because the filter can set it to 0 without emptying the list.
                    curNLxCnt(DatabaseClass, sessionManagerment, ref nl4_struct_list, ref NL4DevCnt);
                    equipment_list.Clear();
                    // Flags other than 0 and 4 mean a download is in progress. Any such record
                    // disables the batch upgrade button at the end.
                    int upgradeCnt = DatabaseClass.queryMultiUserUpgrade(sessionManagerment.UserName, ref equipment_list);
                    for (i = 0; i < upgradeCnt; i++)
                        if (equipment_list[i].FirmwareDownloadFlag != 0 && equipment_list[i].FirmwareDownloadFlag != 4)
                            downloadingFlag = 1;
                    TotalNL4 = NL4DevCnt;
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex445");
                }

                EquipmentUpgradeClass equipmentUpgrade = new EquipmentUpgradeClass();

                // A first pass runs before anything is drawn. It finds out whether any device is
                // mid-upgrade, so the badge click handlers in the second pass can be withheld for
                // all devices.
                for (i = 0; i < NL4DevCnt; i++)
                {
                    if (DatabaseClass.queryEquipmentUpgradeData(nl4_struct_list[i].MAC_Address, ref equipmentUpgrade) != 0)
                    {
                        if (equipmentUpgrade.UpgradeStatus == 1)
                            pending_nl4_management_count = 1;

                        // A reboot request marks OperationType 2 only on devices that are
                        // selected, online, have bit 8 of SupportUpgradeSign, and are neither
                        // upgrading (1) nor rebooting (4).
                        if (sessionManagerment.UserRight != "guest" && Request.QueryString["rebootSelectedDevices"] != null &&
                            nl4_struct_list[i].NL4ConnectStatus == "On" && equipmentUpgrade.UpgradeSign == 1 && (equipmentUpgrade.SupportUpgradeSign & 8) == 8 && equipmentUpgrade.UpgradeStatus != 1 && equipmentUpgrade.UpgradeStatus != 4)
                        {
                            equipmentUpgrade.OperationType = 2;
                            DatabaseClass.modifyEquipmentUpgradeData(equipmentUpgrade.MAC, equipmentUpgrade);
                        }
                    }
                }

                try
                {
                    for (i = 0; i < NL4DevCnt; i++)
                    {
                        try
                        { 
                            // Device i goes to row i / 3 at column offset 0, 7 or 14 chosen by i %
                            // 3. Example: i = 5 gives row 1 and offset 14, so pos_low = 1 * 20 +
                            // 14 = 34.
                            if (i % 3 == 2)
                                iCol = ColGroupCnt * 2;
                            else if (i % 3 == 1)
                                iCol = ColGroupCnt;
                            else
                                iCol = 0;

                            iRow = i / 3;

                            // Devices without an equipment upgrade record are skipped. Their cells
                            // stay blank and they are not counted as offline.
                            if (DatabaseClass.queryEquipmentUpgradeData(nl4_struct_list[i].MAC_Address, ref equipmentUpgrade) == 0)
                                continue;

                            // Type 8 is drawn as 7. Types above 10 are drawn as 3 in both records.
                            // Type 10 keeps 10 in the upgrade record but becomes 3 in the display
                            // record.
                            if (equipmentUpgrade.DeviceType == 8)
                                equipmentUpgrade.DeviceType = 7;

                            if(equipmentUpgrade.DeviceType > 10)
                            {
                                equipmentUpgrade.DeviceType = 3;
                                nl4_struct_list[i].DeviceType = 3;
                            }
                            if (equipmentUpgrade.DeviceType == 10) nl4_struct_list[i].DeviceType = 3;


                            // decode_state selects the decode variant passed to DecodeFirmware for
                            // this device's firmware family.
                            if (equipmentUpgrade.DeviceType == 0 || equipmentUpgrade.DeviceType == 2)
                                decode_state = 0;
                            else if (equipmentUpgrade.DeviceType == 4 || equipmentUpgrade.DeviceType == 5)
                                decode_state = 1;
                            else if (equipmentUpgrade.DeviceType == 9)
                                decode_state = 3;
                            else if (equipmentUpgrade.DeviceType == 10)
                                decode_state = 4;
                            else
                                decode_state = 2;
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex475");
                        }
                        // The address link does no navigation itself; its linkTarget attribute
                        // says where the page script opens it. Devices with Iframe 1 use _self
                        // when alert bit 16 is set, and _blank otherwise.
                        HyperLink hyperLink = new HyperLink();
                        hyperLink.NavigateUrl = "javascript:void(0)";
                        hyperLink.Attributes.Add("linkTarget", nl4_struct_list[i].Iframe == 1 ? (((multiUsrHome.Altert & 16) == 16) ? "_self" : "_blank") : "_blank");

                        CheckBox checkbox_btn = new CheckBox();
                        // pos_low is the first cell of this device's group. Each data column is
                        // reached by adding the matching col*Index.
                        pos_low = iRow * ColCnt + iCol;
                        try
                        {
                            checkbox_btn.ID = "cb" + i.ToString();
                            checkbox_btn.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                            // The reboot attribute mirrors the server-side reboot rule: online,
                            // bit 8 of SupportUpgradeSign, and upgrade status neither 1 nor 4.
                            checkbox_btn.Attributes.Add("reboot", (nl4_struct_list[i].NL4ConnectStatus == "On" && (equipmentUpgrade.SupportUpgradeSign & 8) == 8 && equipmentUpgrade.UpgradeStatus != 1 && equipmentUpgrade.UpgradeStatus != 4) ? "Yes" : "No");
                            // supportUpgrade additionally needs bit 1 of SupportUpgradeSign and an
                            // uploaded firmware slot of the same type. isSameType reads the
                            // account row again for every device.
                            checkbox_btn.Attributes.Add("supportUpgrade", ((nl4_struct_list[i].NL4ConnectStatus == "On" && (equipmentUpgrade.SupportUpgradeSign & 1) == 1 && equipmentUpgrade.UpgradeStatus != 1 && equipmentUpgrade.UpgradeStatus != 4 && isSameType(DatabaseClass, sessionManagerment.UserName, equipmentUpgrade.DeviceType, ref uploadFilePath)) ? "Yes" : "No"));
                            checkbox_btn.Checked = equipmentUpgrade.UpgradeSign == 1 ? true : false;
                            // A non-zero FlashState is an unacknowledged alarm. The cell and its
                            // control get the acknowledge tooltip and the device MAC, and the cell
                            // gets the pointer class. The site, group, version and data cells
                            // repeat the same pattern.
                            if (nl4_struct_list[i].FlashState != 0)
                            {
                                checkbox_btn.ToolTip = "Click to acknowledge";
                                cells[pos_low + colIPIndex].ToolTip = "Click to acknowledge";
                                cells[pos_low + colIPIndex].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_low + colIPIndex].CssClass = "pointer";
                            }
                            cells[pos_low + colIPIndex].Controls.Add(hyperLink);
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex505");
                        }

                        Label siteIDLabel = new Label();
                        try
                        {
                            siteIDLabel.ID = "siteid" + i.ToString();
                            siteIDLabel.CssClass = "siteidinfo";
                            // latestVer is the version the account last chose for this device
                            // type, read from its slot in UpFirmwareVersion.
                            siteIDLabel.Attributes.Add("latestVer", (equipmentUpgrade.DeviceType == 8) ? ver[7] : ver[equipmentUpgrade.DeviceType]);
                            siteIDLabel.Text = nl4_struct_list[i].SiteId;
                            if (nl4_struct_list[i].FlashState != 0)
                            {
                                siteIDLabel.ToolTip = "Click to acknowledge";
                                siteIDLabel.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_low + colSiteIndex].ToolTip = "Click to acknowledge";
                                cells[pos_low + colSiteIndex].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_low + colSiteIndex].CssClass = "pointer";
                            }
                            cells[pos_low + colSiteIndex].Controls.Add(siteIDLabel);
                            // Site and group text is left-aligned; rows are centred by default.
                            cells[pos_low + colSiteIndex].HorizontalAlign = HorizontalAlign.Left;
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex525");
                        }

                        Label groupIDLabel = new Label();
                        try
                        {
                            groupIDLabel.CssClass = "lblinof";
                            groupIDLabel.Text = nl4_struct_list[i].GroupName;
                            if (nl4_struct_list[i].FlashState != 0)
                            {
                                groupIDLabel.ToolTip = "Click to acknowledge";
                                groupIDLabel.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_low + colGroupIndex].ToolTip = "Click to acknowledge";
                                cells[pos_low + colGroupIndex].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_low + colGroupIndex].CssClass = "pointer";
                            }
                            cells[pos_low + colGroupIndex].Controls.Add(groupIDLabel);
                            cells[pos_low + colGroupIndex].HorizontalAlign = HorizontalAlign.Left;
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex550");
                        }

                        Label verIndexLabel = new Label();
                        try
                        {
                            verIndexLabel.Text = nl4_struct_list[i].NL4Verision;
                            verIndexLabel.CssClass = "lblinof";
                            verIndexLabel.ID = "verid" + i.ToString();
                            // The version cell position is kept, because the version label is only
                            // added after its badge style has been decided.
                            pos_ver = pos_low + colVerIndex;
                            hyperLink.ForeColor = ColorTranslator.FromHtml("#006698");
                            // All texts start blue or grey. Alarm highlighting may recolour them
                            // further down.
                            siteIDLabel.ForeColor = groupIDLabel.ForeColor = verIndexLabel.ForeColor = ColorTranslator.FromHtml("#808080");
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex572");
                        }

                        // Offline devices show a shortened address, the Offline label and their
                        // offline time. They get no status icon and no analyze button.
                        if (nl4_struct_list[i].NL4ConnectStatus == "Off")
                        {
                            offLine++;
                            try
                            {
                                hyperLink.Text = nl4_struct_list[i].WAN_Address;
                                // Addresses longer than 15 characters keep the full text in the
                                // tooltip and show only the first and last ':' parts. Example:
                                // aaaa:bbbb:cccc:dddd is shown as "aaaa: ... :dddd".
                                if (hyperLink.Text.Length > 15)
                                {
                                    hyperLink.ToolTip = hyperLink.Text;
                                    string[] arr = hyperLink.Text.Split(':');
                                    hyperLink.Text = arr[0] + ": ... :" + arr[arr.Length - 1];
                                }
                                hyperLink.ForeColor = ColorTranslator.FromHtml("#808080");
                                Label offLineLabel = new Label();
                                offLineLabel.Text = "Offline";
                                offLineLabel.CssClass = "lblinof";
                                offLineLabel.ForeColor = ColorTranslator.FromHtml("#808080");
                                cells[pos_low + colStatusIndex].Controls.Add(offLineLabel);
                                Label offLineTimeLabel = new Label();
                                // Offline time is shown as month-day-year with 24-hour time.
                                offLineTimeLabel.Text = nl4_struct_list[i].OfflineTime.ToString("MM-dd-yyyy HH:mm:ss");
                                offLineTimeLabel.ID = "offline" + i.ToString();
                                offLineTimeLabel.ForeColor = ColorTranslator.FromHtml("#808080");
                                cells[pos_low + colDataIndex].Controls.Add(offLineTimeLabel);
                            }
                            catch (Exception Ex)
                            {
                                ErrorLog Logger = new ErrorLog();
                                Logger.WriteLog(Ex, "Ex611");
                            }
                        }
                        else if (equipmentUpgrade.UpgradeStatus == 4)
                        {
                            try
                            {
                                hyperLink.Text = nl4_struct_list[i].WAN_Address;
                                if (hyperLink.Text.Length > 15)
                                {
                                    hyperLink.ToolTip = hyperLink.Text;
                                    string[] arr = hyperLink.Text.Split(':');
                                    hyperLink.Text = arr[0] + ": ... :" + arr[arr.Length - 1];
                                }
                                hyperLink.ForeColor = ColorTranslator.FromHtml("#808080");
                                Label offLineLabel = new Label();
                                offLineLabel.Text = "Rebooting";
                                offLineLabel.CssClass = "lblinof";
                                offLineLabel.ForeColor = ColorTranslator.FromHtml("#808080");
                                cells[pos_low + colStatusIndex].Controls.Add(offLineLabel);
                            }
                            catch (Exception Ex)
                            {
                                ErrorLog Logger = new ErrorLog();
                                Logger.WriteLog(Ex, "Ex608");
                            }
                        }
                        else
                        {
                            // Online and not rebooting. The link carries the MAC so the page
                            // script can request the linkEvent descriptor.
                            hyperLink.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                            if ((multiUsrHome.Altert & 2) == 2)
                            {
                                MultiUserUpgradeClass multiUserUpgradeClass = new MultiUserUpgradeClass();
                                // The upgrade type name picks both the account's upgrade record
                                // and the upload folder that decoded firmware is written to.
                                string upgradeType = dictDeviceType[equipmentUpgrade.DeviceType];
                                if (equipmentUpgrade.DeviceType == 8)
                                    upgradeType = dictDeviceType[7];

                                // A non-zero result means the account has an upgrade record for
                                // this type, so its LatestVersion and download state can be used.
                                int checkUpgradeFlag = DatabaseClass.queryMultiUserUpgrade(sessionManagerment.UserName, upgradeType, ref multiUserUpgradeClass);
                                string dir = Server.MapPath("~/UploadFiles/" + sessionManagerment.UserName.Replace("\\", "/") + "/" + upgradeType);
                                try
                                {
                                    // NG2 devices are checked against two records (NG2 and NL4) in
                                    // the branch below. Every other type uses its single record.
                                    if (upgradeType != "NG2")
                                    {
                                        // A badge is shown only when the account's latest version
                                        // is newer than the device's version by compareVer.
                                        if (checkUpgradeFlag != 0 &&
                                            compareVer(multiUserUpgradeClass.LatestVersion, nl4_struct_list[i].NL4Verision) > 0)
                                        {
                                            try
                                            {
                                                try
                                                {
                                                    // The three firmware CRCs are joined with '-'.
                                                    // Together with the version and type, they are read
                                                    // by the page script's downloadFirmware.
                                                    verIndexLabel.Attributes.Add("deviceCRC", multiUserUpgradeClass.Firmware1_CRC + '-' + multiUserUpgradeClass.Firmware2_CRC + '-' + multiUserUpgradeClass.Firmware3_CRC);
                                                    verIndexLabel.Attributes.Add("deviceVerInfo", multiUserUpgradeClass.LatestVersion);
                                                    verIndexLabel.Attributes.Add("deviceType", upgradeType);
                                                }
                                                catch (Exception Ex)
                                                {
                                                    ErrorLog Logger = new ErrorLog();
                                                    Logger.WriteLog(Ex, "Ex640");
                                                }
                                                /* if HTTPS enable,LinkButton click event must be "Fast",otherwise it may not work */
                                                if (multiUserUpgradeClass.FirmwareDownloadFlag == 0 &&
                                                    multiUserUpgradeClass.FirmwareDownloadState == 100 && compareVer(multiUserUpgradeClass.DownloadVersion, multiUserUpgradeClass.LatestVersion) >= 0)
                                                {
                                                    try
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-download";
                                                        verIndexLabel.ToolTip = "The firmware has been downloaded successfully, please select the devices to batch upgrade.";
                                                        // While any device is mid-upgrade, badges get no
                                                        // click handler, which blocks a new download or
                                                        // upgrade from the grid.
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                        /* decode firmware package after download*/
                                                        if (Request.Cookies["couldDevice" + upgradeType] != null)
                                                        {
                                                            string deviceVer = Request.Cookies["couldDevice" + upgradeType].Value;
                                                            if (deviceVer.IndexOf(sessionManagerment.UserName) != -1 && deviceVer.IndexOf(upgradeType) != -1)
                                                            {
                                                                try
                                                                {
                                                                    FirmwareDecodeClass DecodeClass = new FirmwareDecodeClass();
                                                                    decode_flg = (DecodeClass.DecodeFirmware(multiUserUpgradeClass.DownloadPath, dir, decode_state)==true ? 1 : 0);
                                                                    Response.Cookies["couldDevice" + upgradeType].Expires = DateTime.Now;
                                                                    // A successful decode sets trigResetFlg for
                                                                    // reset_Select. A failure shows an alert and clears
                                                                    // the firmware slots and device selections for this
                                                                    // type through handler_decode_firmware_error.
                                                                    if (decode_flg == 1)
                                                                        trigResetFlg = 1;
                                                                    else
                                                                    {
                                                                        show_txt = "The firmware on the cloud is incorrect, please update it.";
                                                                        alarm_flag = 1;
                                                                        handler_decode_firmware_error(DatabaseClass, sessionManagerment, ref multiUsrHome, equipmentUpgrade.DeviceType).ForEach(item => equipment_upgrade_information_list.Add(item));
                                                                    }
                                                                }
                                                                catch (Exception Ex)
                                                                {
                                                                    ErrorLog Logger = new ErrorLog();
                                                                    Logger.WriteLog(Ex, "Ex388");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex675");
                                                    }
                                                }
                                                else
                                                {
                                                    // Any flag other than 0 and 4 counts as downloading.
                                                    // The tooltip shows the progress, e.g. state 40
                                                    // gives "Downloading 40%  complete".
                                                    if (multiUserUpgradeClass.FirmwareDownloadFlag != 0 && multiUserUpgradeClass.FirmwareDownloadFlag != 4)
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-downloading";
                                                        verIndexLabel.ToolTip = "Downloading " + multiUserUpgradeClass.FirmwareDownloadState.ToString() + "%  complete";
                                                    }
                                                    else if (multiUserUpgradeClass.FirmwareDownloadFlag == 4)
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-failed";
                                                        verIndexLabel.ToolTip = "Firmware download failed, click to download again.";
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                    }
                                                    else
                                                    {
                                                        // Otherwise a newer version exists but nothing has
                                                        // been downloaded yet. NPX devices get a tooltip
                                                        // that names NPR.
                                                        verIndexLabel.CssClass = "lblinof vertips";
                                                        if (upgradeType == "NPX")
                                                            verIndexLabel.ToolTip = "A newer version of NPR is available.";
                                                        else
                                                            verIndexLabel.ToolTip = "A newer version of " + upgradeType + " is available.";
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                    }
                                                }
                                                cells[pos_ver].CssClass = "pointer";
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex440");
                                            }
                                        }
                                        else
                                            cells[pos_ver].CssClass = "";
                                    }
                                    else
                                    {
                                        // NG2 devices can be behind on either the NG2 firmware or
                                        // the NL4 firmware, so both records are loaded and
                                        // combined.
                                        MultiUserUpgradeClass multiUserUpgradeClass2 = new MultiUserUpgradeClass();
                                        int checkUpgradeFlag2 = 0;
                                        try
                                        {
                                            checkUpgradeFlag2 = DatabaseClass.queryMultiUserUpgrade(sessionManagerment.UserName, "NL4", ref multiUserUpgradeClass2);
                                            // Both flags are reduced to 1 only when the record
                                            // exists and its latest version is newer than the
                                            // device's version; otherwise they become 0.
                                            if (checkUpgradeFlag == 0 || compareVer(multiUserUpgradeClass.LatestVersion, nl4_struct_list[i].NL4Verision) <= 0)
                                                checkUpgradeFlag = 0;
                                            else
                                                checkUpgradeFlag = 1;

                                            if(checkUpgradeFlag2 == 0 || compareVer(multiUserUpgradeClass2.LatestVersion, nl4_struct_list[i].NL4Verision) <= 0)
                                                checkUpgradeFlag2 = 0;
                                            else
                                                checkUpgradeFlag2 = 1;
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex725");
                                        }
                                        if (checkUpgradeFlag != 0 || checkUpgradeFlag2 != 0)
                                        {
                                            string deviceCRC = "", deviceVerInfo = "";
                                            int downloadFlag = 0, completeFlag = 0, firmwareVersion_Flag = 0;
                                            try
                                            {
                                                /*extern with NG2 List*/
                                                if (checkUpgradeFlag != 0 && checkUpgradeFlag2 != 0)
                                                {
                                                    try
                                                    {
                                                        deviceCRC = multiUserUpgradeClass2.Firmware1_CRC + '-' + multiUserUpgradeClass2.Firmware2_CRC + '-' + multiUserUpgradeClass2.Firmware3_CRC + '-'
                                                            + multiUserUpgradeClass.Firmware1_CRC + '-' + multiUserUpgradeClass.Firmware2_CRC + '-' + multiUserUpgradeClass.Firmware3_CRC;
                                                        deviceVerInfo = deviceVerInfo + multiUserUpgradeClass2.LatestVersion + '-' + multiUserUpgradeClass.LatestVersion;
                                                        if ((multiUserUpgradeClass.FirmwareDownloadFlag != 0 && multiUserUpgradeClass.FirmwareDownloadFlag != 4) ||
                                                            (multiUserUpgradeClass2.FirmwareDownloadFlag != 0 && multiUserUpgradeClass2.FirmwareDownloadFlag != 4))
                                                            downloadFlag = 1;
                                                        // Progress shows the NL4 state when it is non-zero,
                                                        // otherwise the NG2 state.
                                                        if (multiUserUpgradeClass.FirmwareDownloadState != 0)
                                                            completeFlag = multiUserUpgradeClass.FirmwareDownloadState;
                                                        if (multiUserUpgradeClass2.FirmwareDownloadState != 0)
                                                            completeFlag = multiUserUpgradeClass2.FirmwareDownloadState;

                                                        // Either record having downloaded at least its
                                                        // latest version is enough to count as downloaded.
                                                        if (compareVer(multiUserUpgradeClass.DownloadVersion, multiUserUpgradeClass.LatestVersion) >= 0 || compareVer(multiUserUpgradeClass2.DownloadVersion, multiUserUpgradeClass2.LatestVersion) >= 0)
                                                            firmwareVersion_Flag = 1;
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex751");
                                                    }
                                                }
                                                else if (checkUpgradeFlag != 0)
                                                {
                                                    try
                                                    {
                                                        // With only one newer, "---" keeps the six-field
                                                        // layout. Example: ---a-b-c splits on '-' into three
                                                        // empty fields followed by a, b and c. Likewise,
                                                        // deviceVerInfo -x splits into an empty first field
                                                        // and x.
                                                        deviceCRC = "---" + multiUserUpgradeClass.Firmware1_CRC + '-' + multiUserUpgradeClass.Firmware2_CRC + '-' + multiUserUpgradeClass.Firmware3_CRC;
                                                        deviceVerInfo += "-" + multiUserUpgradeClass.LatestVersion;
                                                        if (multiUserUpgradeClass.FirmwareDownloadFlag != 0 && multiUserUpgradeClass.FirmwareDownloadFlag != 4)
                                                            downloadFlag = 1;
                                                        completeFlag = multiUserUpgradeClass.FirmwareDownloadState;
                                                        if (compareVer(multiUserUpgradeClass.DownloadVersion, multiUserUpgradeClass.LatestVersion) >= 0)
                                                            firmwareVersion_Flag = 1;
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex768");
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        deviceCRC = "---" + multiUserUpgradeClass2.Firmware1_CRC + '-' + multiUserUpgradeClass2.Firmware2_CRC + '-' + multiUserUpgradeClass2.Firmware3_CRC;
                                                        deviceVerInfo += "-" + multiUserUpgradeClass2.LatestVersion;
                                                        if (multiUserUpgradeClass2.FirmwareDownloadFlag != 0 && multiUserUpgradeClass2.FirmwareDownloadFlag != 4)
                                                            downloadFlag = 1;
                                                        completeFlag = multiUserUpgradeClass2.FirmwareDownloadState;
                                                        if (compareVer(multiUserUpgradeClass2.DownloadVersion, multiUserUpgradeClass2.LatestVersion) >= 0)
                                                            firmwareVersion_Flag = 1;
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex785");
                                                    }
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex499");
                                            }
                                            // These attributes are set even if assembling them
                                            // threw; they are then empty strings.
                                            verIndexLabel.Attributes.Add("deviceCRC", deviceCRC);
                                            verIndexLabel.Attributes.Add("deviceVerInfo", deviceVerInfo);
                                            verIndexLabel.Attributes.Add("deviceType", upgradeType);
                                            try
                                            {
                                                // The same ready-to-install rule as the
                                                // single-record branch, applied to the combined
                                                // flags.
                                                if (downloadFlag == 0 && completeFlag == 100 && firmwareVersion_Flag == 1)
                                                {
                                                    try
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-download";
                                                        verIndexLabel.ToolTip = "The firmware has been downloaded successfully, please select the devices to batch upgrade.";
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                        /* decode firmware package after download*/
                                                        if (Request.Cookies["couldDevice" + upgradeType] != null)
                                                        {
                                                            string deviceVer = Request.Cookies["couldDevice" + upgradeType].Value;
                                                            if (deviceVer.IndexOf(sessionManagerment.UserName) != -1 && deviceVer.IndexOf(upgradeType) != -1)
                                                            {
                                                                try
                                                                {
                                                                    FirmwareDecodeClass DecodeClass = new FirmwareDecodeClass();
                                                                    // The decode always uses the NG2 record's
                                                                    // DownloadPath, even when only the NL4 record is
                                                                    // newer.
                                                                    decode_flg = (DecodeClass.DecodeFirmware(multiUserUpgradeClass.DownloadPath, dir, decode_state) == true ? 1 : 0);
                                                                    Response.Cookies["couldDevice" + upgradeType].Expires = DateTime.Now;
                                                                    if (decode_flg == 1)
                                                                        trigResetFlg = 1;
                                                                    else
                                                                    {
                                                                        show_txt = "The firmware on the cloud is incorrect, please update it.";
                                                                        alarm_flag = 1;
                                                                        handler_decode_firmware_error(DatabaseClass, sessionManagerment, ref multiUsrHome, equipmentUpgrade.DeviceType).ForEach(item => equipment_upgrade_information_list.Add(item));
                                                                    }
                                                                }
                                                                catch (Exception Ex)
                                                                {
                                                                    ErrorLog Logger = new ErrorLog();
                                                                    Logger.WriteLog(Ex, "Ex500");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex833");
                                                    }
                                                }
                                                else
                                                {
                                                    // In the combined case a failure on either record
                                                    // shows the failed badge, unless a download is still
                                                    // running.
                                                    if (downloadFlag != 0)
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-downloading";
                                                        verIndexLabel.ToolTip = "Downloading " + completeFlag.ToString() + "%  complete";
                                                    }
                                                    else if (multiUserUpgradeClass.FirmwareDownloadFlag == 4 || multiUserUpgradeClass2.FirmwareDownloadFlag == 4)
                                                    {
                                                        verIndexLabel.CssClass = "lblinof clound-failed";
                                                        verIndexLabel.ToolTip = "Firmware download failed, click to download again.";
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                    }
                                                    else
                                                    {
                                                        verIndexLabel.CssClass = "lblinof vertips";
                                                        verIndexLabel.ToolTip = "A newer version of NL4 is available.";
                                                        if (pending_nl4_management_count == 0)
                                                            verIndexLabel.Attributes.Add("onclick", "downloadFirmware(this)");
                                                    }
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex856");
                                            }
                                            cells[pos_ver].CssClass = "pointer";
                                        }
                                        else
                                            cells[pos_ver].CssClass = "";
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ErrorLog Logger = new ErrorLog();
                                    Logger.WriteLog(Ex, "Ex810");
                                }
                            }
                            else
                                cells[pos_ver].CssClass = "";

                            // The analyze button carries the MAC so the page script can send
                            // analyzeEvent for this device.
                            Button analyzeButton = new Button();
                            analyzeButton.Text = "Analyze";
                            analyzeButton.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                            // With BatchUpgradeStatus 1, the grid also shows upgrade progress
                            // (Upgrading, Upgrade failed) and the toggle button offers to hide it.
                            // Any other value shows plain statuses.
                            if (multiUsrHome.BatchUpgradeStatus == "1")
                            {
                                try
                                {
                                    view_hide_btn.Value = "HIDE UPGRADE STATUS";
                                    // UpgradeStatus 1 means upgrading and is drawn greyed in the
                                    // else branch below.
                                    if (equipmentUpgrade.UpgradeStatus != 1)
                                    {
                                        try
                                        {
                                            hyperLink.Text = nl4_struct_list[i].WAN_Address;
                                            if (hyperLink.Text.Length > 15)
                                            {
                                                hyperLink.ToolTip = hyperLink.Text;
                                                string[] arr = hyperLink.Text.Split(':');
                                                hyperLink.Text = arr[0] + ": ... :" + arr[arr.Length - 1];
                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex911");
                                        }

                                        // UpgradeStatus 3 replaces the status icon with the
                                        // Upgrade failed text.
                                        if (equipmentUpgrade.UpgradeStatus != 3)
                                        {
                                            // Unacknowledged alarms get a clickable button that
                                            // acknowledges. Acknowledged devices get a plain
                                            // image.
                                            if (nl4_struct_list[i].FlashState != 0)
                                            {
                                                Button button = new Button();
                                                button.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                                button.ToolTip = "Click to acknowledge";
                                                try
                                                {
                                                    // Status 2 to 8 map to alarm icon classes and raise
                                                    // the alarm flag; any other status shows green and
                                                    // leaves the flag as it is.
                                                    if (nl4_struct_list[i].Status == 2) { button.CssClass = "imgbtn imgblue"; Alarm_Flg = 1; }
                                                    else if (nl4_struct_list[i].Status == 3) { button.CssClass = "imgbtn imggreenred"; Alarm_Flg = 1; }
                                                    else if (nl4_struct_list[i].Status == 4) { button.CssClass = "imgbtn imgbluered"; Alarm_Flg = 1; }
                                                    else if (nl4_struct_list[i].Status == 5 || nl4_struct_list[i].Status == 6) { button.CssClass = "imgbtn imgyellow"; Alarm_Flg = 1; }
                                                    else if (nl4_struct_list[i].Status == 7 || nl4_struct_list[i].Status == 8) { button.CssClass = "imgbtn imgyellowred"; Alarm_Flg = 1; }
                                                    else { button.CssClass = "imgbtn imggreen"; }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    ErrorLog Logger = new ErrorLog();
                                                    Logger.WriteLog(Ex, "Ex962");
                                                }
                                                // When bgcstatus is 1, alarm devices are
                                                // highlighted. Because the field is flipped at the
                                                // end of each render, the next redraw takes the
                                                // other branch, which alternates highlight and
                                                // stripes.
                                                if (bgcstatus.Value == "1")
                                                {
                                                    Color bgcolor = new Color();
                                                    Color colcolor = new Color();
                                                    try
                                                    {
                                                        // When several FlashState bits are set, bit 8 wins
                                                        // over bit 4, which wins over bit 2. With none of
                                                        // them set, the colours stay at their defaults.
                                                        if ((nl4_struct_list[i].FlashState & 8) != 0)
                                                        {
                                                            bgcolor = ColorTranslator.FromHtml("#ffffaa");
                                                            colcolor = ColorTranslator.FromHtml("#333333");
                                                        }
                                                        else if ((nl4_struct_list[i].FlashState & 4) != 0)
                                                        {
                                                            bgcolor = ColorTranslator.FromHtml("#ff7777");
                                                            colcolor = ColorTranslator.FromHtml("#ffffff");
                                                        }
                                                        else if ((nl4_struct_list[i].FlashState & 2) != 0)
                                                        {
                                                            bgcolor = ColorTranslator.FromHtml("#76a8fb");
                                                            colcolor = ColorTranslator.FromHtml("#ffffff");
                                                        }

                                                        // Only this device's six data cells are coloured,
                                                        // chosen by its group offset. Example: iCol 7
                                                        // colours columns 7 to 12.
                                                        if (iCol < ColGroupCnt - 1)
                                                        {
                                                            for (int j = 0; j < ColGroupCnt - 1; j++)
                                                                cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                        }
                                                        else if (iCol < ColGroupCnt * 2 - 1)
                                                        {
                                                            for (int j = ColGroupCnt; j < ColGroupCnt * 2 - 1; j++)
                                                                cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                        }
                                                        else
                                                        {
                                                            for (int j = ColGroupCnt * 2; j < ColCnt; j++)
                                                                cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                        }
                                                        hyperLink.ForeColor = siteIDLabel.ForeColor = groupIDLabel.ForeColor = verIndexLabel.ForeColor = colcolor;
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex992");
                                                    }
                                                }
                                                else
                                                {
                                                    // Restores the stripes across the whole row, all
                                                    // three groups except the two border columns.
                                                    try
                                                    {
                                                        if (iRow % 2 == 1)
                                                        {
                                                            for (int j = 0; j < ColCnt; j++)
                                                                if (j != ColGroupCnt - 1 && j != ColGroupCnt * 2 - 1)
                                                                    cells[iRow * ColCnt + j].BackColor = ColorTranslator.FromHtml("#f5f5f5");
                                                        }
                                                        else
                                                        {
                                                            for (int j = 0; j < ColCnt; j++)
                                                                if (j != ColGroupCnt - 1 && j != ColGroupCnt * 2 - 1)
                                                                    cells[iRow * ColCnt + j].BackColor = ColorTranslator.FromHtml("#ffffff");
                                                        }
                                                    }
                                                    catch (Exception Ex)
                                                    {
                                                        ErrorLog Logger = new ErrorLog();
                                                        Logger.WriteLog(Ex, "Ex1015");
                                                    }
                                                }
                                                // The alarm button goes into the status column,
                                                // wherever the user has moved it.
                                                cells[pos_low + colStatusIndex].Controls.Add(button);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                                    // Same status-to-icon mapping as the button classes.
                                                    // Here the alarm flag is not raised.
                                                    if (nl4_struct_list[i].Status == 2) img.ImageUrl = "~/img/blue.png";
                                                    else if (nl4_struct_list[i].Status == 3) img.ImageUrl = "~/img/green_red.png";
                                                    else if (nl4_struct_list[i].Status == 4) img.ImageUrl = "~/img/blue_red.png";
                                                    else if (nl4_struct_list[i].Status == 5 || nl4_struct_list[i].Status == 6) img.ImageUrl = "~/img/yellow.png";
                                                    else if (nl4_struct_list[i].Status == 7 || nl4_struct_list[i].Status == 8) img.ImageUrl = "~/img/yellow_red.png";
                                                    else img.ImageUrl = "~/img/green.png";
                                                    cells[pos_low + colStatusIndex].Controls.Add(img);
                                                }
                                                catch (Exception Ex)
                                                {
                                                    ErrorLog Logger = new ErrorLog();
                                                    Logger.WriteLog(Ex, "Ex1035");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                Label labelEx = new Label();
                                                labelEx.Text = "Upgrade failed";
                                                labelEx.CssClass = "lblinof";
                                                labelEx.ForeColor = ColorTranslator.FromHtml("#808080");
                                                cells[pos_low + colStatusIndex].Controls.Add(labelEx);
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex1055");
                                            }
                                        }

                                        try
                                        {
                                            // Only the listed display types get an analyze button.
                                            // Types 1 and 3 (which include devices remapped from
                                            // 10 or above) get an empty data cell.
                                            if (nl4_struct_list[i].DeviceType == 0 || nl4_struct_list[i].DeviceType == 2 || nl4_struct_list[i].DeviceType == 4 || nl4_struct_list[i].DeviceType == 5 || nl4_struct_list[i].DeviceType == 6 ||
                                                nl4_struct_list[i].DeviceType == 7 || nl4_struct_list[i].DeviceType == 8 || nl4_struct_list[i].DeviceType == 9 || nl4_struct_list[i].DeviceType == 10)
                                            {
                                                if (nl4_struct_list[i].FlashState != 0)
                                                {
                                                    analyzeButton.ToolTip = "Click to acknowledge";
                                                    cells[pos_low + colDataIndex].ToolTip = "Click to acknowledge";
                                                    cells[pos_low + colDataIndex].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                                    cells[pos_low + colDataIndex].CssClass = "pointer";
                                                }
                                                cells[pos_low + colDataIndex].Controls.Add(analyzeButton);
                                            }
                                            else
                                                cells[pos_low + colDataIndex].Controls.Clear();
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex1077");
                                        }
                                    }
                                    else
                                    {
                                        // Upgrading devices are greyed with an Upgrading label and
                                        // no analyze button.
                                        try
                                        {
                                            hyperLink.Text = nl4_struct_list[i].WAN_Address;
                                            if (hyperLink.Text.Length > 15)
                                            {
                                                hyperLink.ToolTip = hyperLink.Text;
                                                string[] arr = hyperLink.Text.Split(':');
                                                hyperLink.Text = arr[0] + ": ... :" + arr[arr.Length - 1];
                                            }
                                            siteIDLabel.ForeColor = groupIDLabel.ForeColor = verIndexLabel.ForeColor = hyperLink.ForeColor = ColorTranslator.FromHtml("#808080");

                                            Label uploadingLabel = new Label();
                                            uploadingLabel.Text = "Upgrading";
                                            uploadingLabel.CssClass = "lblinof";
                                            uploadingLabel.ForeColor = ColorTranslator.FromHtml("#808080");
                                            cells[pos_low + colStatusIndex].Controls.Add(uploadingLabel);
                                            cells[pos_low + colDataIndex].Controls.Clear();
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex1105");
                                        }
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ErrorLog Logger = new ErrorLog();
                                    Logger.WriteLog(Ex, "Ex1040");
                                }
                            }
                            else
                            {
                                // Without the upgrade status view, every online device gets its
                                // status icon and analyze button, whatever its upgrade state.
                                try
                                {
                                    try
                                    {
                                        view_hide_btn.Value = "SHOW UPGRADE STATUS";
                                        hyperLink.Text = nl4_struct_list[i].WAN_Address;
                                        if (hyperLink.Text.Length > 15)
                                        {
                                            hyperLink.ToolTip = hyperLink.Text;
                                            string[] arr = hyperLink.Text.Split(':');
                                            hyperLink.Text = arr[0] + ": ... :" + arr[arr.Length - 1];
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        ErrorLog Logger = new ErrorLog();
                                        Logger.WriteLog(Ex, "Ex1145");
                                    }

                                    // Same acknowledge button, highlight and stripe logic as the
                                    // upgrade status view.
                                    if (nl4_struct_list[i].FlashState != 0)
                                    {
                                        Button button = new Button();
                                        button.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                        button.ToolTip = "Click to acknowledge";
                                        try
                                        {
                                            if (nl4_struct_list[i].Status == 2) { button.CssClass = "imgbtn imgblue"; Alarm_Flg = 1; }
                                            else if (nl4_struct_list[i].Status == 3) { button.CssClass = "imgbtn imggreenred"; Alarm_Flg = 1; }
                                            else if (nl4_struct_list[i].Status == 4) { button.CssClass = "imgbtn imgbluered"; Alarm_Flg = 1; }
                                            else if (nl4_struct_list[i].Status == 5 || nl4_struct_list[i].Status == 6) { button.CssClass = "imgbtn imgyellow"; Alarm_Flg = 1; }
                                            else if (nl4_struct_list[i].Status == 7 || nl4_struct_list[i].Status == 8) { button.CssClass = "imgbtn imgyellowred"; Alarm_Flg = 1; }
                                            else { button.CssClass = "imgbtn imggreen"; }
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex1192");
                                        }
                                        if (bgcstatus.Value == "1")
                                        {
                                            Color bgcolor = new Color();
                                            Color colcolor = new Color();
                                            try
                                            {
                                                if ((nl4_struct_list[i].FlashState & 8) != 0)
                                                {
                                                    bgcolor = ColorTranslator.FromHtml("#ffffaa");
                                                    colcolor = ColorTranslator.FromHtml("#333333");
                                                }
                                                else if ((nl4_struct_list[i].FlashState & 4) != 0)
                                                {
                                                    bgcolor = ColorTranslator.FromHtml("#ff7777");
                                                    colcolor = ColorTranslator.FromHtml("#ffffff");
                                                }
                                                else if ((nl4_struct_list[i].FlashState & 2) != 0)
                                                {
                                                    bgcolor = ColorTranslator.FromHtml("#76a8fb");
                                                    colcolor = ColorTranslator.FromHtml("#ffffff");
                                                }

                                                if (iCol < ColGroupCnt - 1)
                                                {
                                                    for (int j = 0; j < ColGroupCnt - 1; j++)
                                                        cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                }
                                                else if (iCol < ColGroupCnt * 2 - 1)
                                                {
                                                    for (int j = ColGroupCnt; j < ColGroupCnt * 2 - 1; j++)
                                                        cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                }
                                                else
                                                {
                                                    for (int j = ColGroupCnt * 2; j < ColCnt; j++)
                                                        cells[iRow * ColCnt + j].BackColor = bgcolor;
                                                }
                                                hyperLink.ForeColor = siteIDLabel.ForeColor = groupIDLabel.ForeColor = verIndexLabel.ForeColor = colcolor;
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex1225");
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                if (iRow % 2 == 1)
                                                {
                                                    for (int j = 0; j < ColCnt; j++)
                                                        if (j != ColGroupCnt - 1 && j != ColGroupCnt * 2 - 1)
                                                            cells[iRow * ColCnt + j].BackColor = ColorTranslator.FromHtml("#f5f5f5");
                                                }
                                                else
                                                {
                                                    for (int j = 0; j < ColCnt; j++)
                                                        if (j != ColGroupCnt - 1 && j != ColGroupCnt * 2 - 1)
                                                            cells[iRow * ColCnt + j].BackColor = ColorTranslator.FromHtml("#ffffff");
                                                }
                                            }
                                            catch (Exception Ex)
                                            {
                                                ErrorLog Logger = new ErrorLog();
                                                Logger.WriteLog(Ex, "Ex1245");
                                            }
                                        }
                                        cells[pos_low + colStatusIndex].Controls.Add(button);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                            if (nl4_struct_list[i].Status == 2) img.ImageUrl = "~/img/blue.png";
                                            else if (nl4_struct_list[i].Status == 3) img.ImageUrl = "~/img/green_red.png";
                                            else if (nl4_struct_list[i].Status == 4) img.ImageUrl = "~/img/blue_red.png";
                                            else if (nl4_struct_list[i].Status == 5 || nl4_struct_list[i].Status == 6) img.ImageUrl = "~/img/yellow.png";
                                            else if (nl4_struct_list[i].Status == 7 || nl4_struct_list[i].Status == 8) img.ImageUrl = "~/img/yellow_red.png";
                                            else img.ImageUrl = "~/img/green.png";
                                            cells[pos_low + colStatusIndex].Controls.Add(img);
                                        }
                                        catch (Exception Ex)
                                        {
                                            ErrorLog Logger = new ErrorLog();
                                            Logger.WriteLog(Ex, "Ex1265");
                                        }
                                    }

                                    try
                                    {
                                        if (nl4_struct_list[i].DeviceType == 0 || nl4_struct_list[i].DeviceType == 2 || nl4_struct_list[i].DeviceType == 4 || nl4_struct_list[i].DeviceType == 5 || nl4_struct_list[i].DeviceType == 6 ||
                                            nl4_struct_list[i].DeviceType == 7 || nl4_struct_list[i].DeviceType == 8 || nl4_struct_list[i].DeviceType == 9 || nl4_struct_list[i].DeviceType == 10)
                                        {
                                            if (nl4_struct_list[i].FlashState != 0)
                                            {
                                                analyzeButton.ToolTip = "Click to acknowledge";
                                                cells[pos_low + colDataIndex].ToolTip = "Click to acknowledge";
                                                cells[pos_low + colDataIndex].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                                cells[pos_low + colDataIndex].CssClass = "pointer";
                                            }
                                            cells[pos_low + colDataIndex].Controls.Add(analyzeButton);
                                        }
                                        else
                                            cells[pos_low + colDataIndex].Controls.Clear();
                                    }
                                    catch (Exception Ex)
                                    {
                                        ErrorLog Logger = new ErrorLog();
                                        Logger.WriteLog(Ex, "Ex1288");
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    ErrorLog Logger = new ErrorLog();
                                    Logger.WriteLog(Ex, "Ex1160");
                                }
                            }
                        }
                        // The version label and checkbox are added last, after their styles are
                        // set. The checkbox always goes into the first cell of the group, whatever
                        // the column order.
                        try
                        {
                            cells[pos_ver].Controls.Add(verIndexLabel);
                            if (nl4_struct_list[i].FlashState != 0)
                            {
                                verIndexLabel.ToolTip = "Click to acknowledge";
                                verIndexLabel.Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_ver].ToolTip = "Click to acknowledge";
                                cells[pos_ver].Attributes.Add("curMAC", equipmentUpgrade.MAC);
                                cells[pos_ver].CssClass = "pointer";
                            }
                            cells[pos_low].Controls.Add(checkbox_btn);
                        }
                        catch (Exception Ex)
                        {
                            ErrorLog Logger = new ErrorLog();
                            Logger.WriteLog(Ex, "Ex1316");
                        }
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1095");
                }

                try
                {
                    // The online count is the drawn devices minus the offline ones; devices
                    // skipped for lack of an upgrade record are in neither count.
                    listcolid.Value = multiUsrHome.HomeColum.ToString();
                    onlineid.Text = (NL4DevCnt - offLine).ToString();
                    offlineid.Text = offLine.ToString();
                    contrlid.Text = multiUsrHome.CenterID;
                    // With sound on, the alarm plays only if this render raised the alarm flag.
                    // This block decides the final sound state shown on the page, overriding
                    // sound_Click.
                    if (multiUsrHome.EnableSound == 1)
                    {
                        sound_btn.Value = "DISABLE SOUND";
                        if (Alarm_Flg == 1)
                            playORpause.Value = "1";
                        else
                            playORpause.Value = "0";
                    }
                    else
                    {
                        playORpause.Value = "0";
                        sound_btn.Value = "ENABLE SOUND";
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1357");
                }

                // A single save covers every correction made to multiUsrHome during this render.
                if (showFlag == 1)
                    DatabaseClass.modifyMultiUserHome(sessionManagerment.UserName, multiUsrHome);

                try
                {
                    // Both buttons get the same style entry, a single string under the key Style
                    // that lists a background colour and an enabled state. It is greyed while any
                    // device is mid-upgrade.
                    if (pending_nl4_management_count == 1)
                        batchupid.Style["Style"] = upfirmdi.Style["Style"] = "BackColor:#808080,Enabled:false";
                    else
                        batchupid.Style["Style"] = upfirmdi.Style["Style"] = "BackColor:#5f9785,Enabled:true";
                    // Flipped after the grid is drawn, so the next render uses the other highlight
                    // branch.
                    if (bgcstatus.Value == "1")
                        bgcstatus.Value = "0";
                    else
                        bgcstatus.Value = "1";
                    // The user's right and the pending-upgrade flag are passed to the page script
                    // through these fields.
                    loginright.Value = sessionManagerment.UserRight;
                    upgradestatus.Value = pending_nl4_management_count.ToString();
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1396");
                }

                try
                {
                    // Batch upgrade is disabled when the account has no uploaded files anywhere
                    // under its folder, or while a download runs. If the folder does not exist,
                    // EnumerateFiles throws and the styles set above are kept.
                    if (Directory.EnumerateFiles(Server.MapPath("~/UploadFiles/" + sessionManagerment.UserName.Replace("\\", "") + "/"), "*.*",
                                            System.IO.SearchOption.AllDirectories).Any() == false ||
                        downloadingFlag != 0)
                    {
                        batchupid.Style["Style"] = "BackColor:#808080,Enabled:false";
                        upgradebtn.Value = "1";
                    }
                    else
                        upgradebtn.Value = "0";
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1415");
                }
                DatabaseClass.closeDatabase();
            }

            // References are dropped once the page controls hold everything needed for rendering.
            nl4_struct_list.Clear();
            nl4_struct_list = null;

            equipment_upgrade_information_list.Clear();
            equipment_upgrade_information_list = null;

            equipment_list.Clear();
            equipment_list = null;
            try
            {
                for(i = 0; i < MAX_ROW; i++)
                {
                    for (int j = 0; j < ColCnt; j++)
                        cells[i* ColCnt + j] = null;
                    rows[i] = null;
                }
            }
            catch (Exception Ex)
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(Ex, "Ex1513");
            }
            // Raised only by a failed firmware decode in this render.
            if (alarm_flag == 1)
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', '" + show_txt + "');</script>");
            // Registered on every normal completion, so the page script can set up its handlers on
            // each render.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myinitaction", "<script>initAction();</script>");
           
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1425");
        }
    }

    /// <summary>
    /// Fills the group dropdown. It always starts with All. Accounts with SelectType 9999 also get
    /// Default plus every named admin group; others get the groups listed in their Mac_Group2. The
    /// entry equal to curGroup is selected, or All when none matches.
    /// </summary>
    protected void initGroup(DatabaseOperationClass DatabaseClass, string curGroup, string loginname)
    {
        int defaultIndex = -1;
        try
        {
            MultiClientClass multiClientDB = new MultiClientClass();
            DatabaseClass.queryMultiClientData(loginname, ref multiClientDB);

            List<string> glist = new List<string>();
            glist.Clear();
            glist.Add("All");

            try
            {
                if (multiClientDB.SelectType == 9999)
                {
                    List<GroupManageClass> group = new List<GroupManageClass>();
                    group.Clear();
                    // Group names come from the admin account's group list, regardless of
                    // loginname.
                    int groupCnt = DatabaseClass.queryGroupManage("admin", ref group);
                    glist.Add("Default");
                    for (int j = 0; j < groupCnt; j++)
                        if (group[j].Name.Length > 0)
                            glist.Add(group[j].Name);
                }
                else
                {
                    List<string> tmplist = new List<string>();
                    // Get_GroupList_From_MultiClient returns 9999 only for SelectType 9999, which
                    // the branch above already handles. Here it returns the count of
                    // comma-separated groups.
                    int allGcnt = Get_GroupList_From_MultiClient(multiClientDB, ref tmplist);
                    for (int j = 0; j < allGcnt; j++)
                        if (tmplist[j].Length > 0)
                            glist.Add(tmplist[j]);
                }
            }
            catch (Exception Ex)
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(Ex, "Ex1055");
            }

            try
            {
                for (int j = 0; j < glist.Count; j++)
                {
                    ListItem g = new ListItem();
                    g.Value = glist[j];
                    // Items already in the dropdown are not added twice.
                    if (multi_group.Items.FindByValue(glist[j]) == null)
                        multi_group.Items.Add(g);
                    if (curGroup == glist[j])
                        defaultIndex = j;
                }
                // defaultIndex is a position in glist, so an unknown group selects index 0, which
                // is All.
                multi_group.SelectedIndex = (defaultIndex > -1 ? defaultIndex : 0);
            }
            catch (Exception Ex)
            {
                ErrorLog Logger = new ErrorLog();
                Logger.WriteLog(Ex, "Ex1080");
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1088");
        }
    }

    /// <summary>
    /// Fills the account dropdown with every account sorted by user name and selects curAccount, or
    /// the first entry when it is absent. It creates default configure, upgrade and home rows for
    /// an account that lacks them, prepares its folders, and tells the page script which column
    /// layout to show. It closes DatabaseClass before returning.
    /// </summary>
    protected void switchAccount(DatabaseOperationClass DatabaseClass, string curAccount)
    {
        int defaultIndex = 0;
        try
        {
            List<MultiClientClass> multiClient_list = new List<MultiClientClass>();
            multiClient_list.Clear();
            int MultiCnt = DatabaseClass.queryMultiClientData(ref multiClient_list, "user_name", "ASC");
            for (int i = 0; i < MultiCnt; i++)
            {
                ListItem actItem = new ListItem();
                actItem.Value = multiClient_list[i].UserName;
                if (multiClient_list[i].UserName == curAccount)
                    defaultIndex = i;
                if (multi_usr.Items.FindByValue(multiClient_list[i].UserName) == null)
                    multi_usr.Items.Add(actItem);
            }
            multi_usr.SelectedIndex = defaultIndex;

            MultiUserConfigureClass multiUsrCfg = new MultiUserConfigureClass();
            int ret = DatabaseClass.queryMultiUserConfigure(curAccount, ref multiUsrCfg);
            // A missing row (result 0) is inserted with defaults under this account name. The
            // upgrade and home rows below are handled the same way.
            if (ret == 0)
            {
                multiUsrCfg.UserName = curAccount;
                DatabaseClass.addMultiUserConfigure(multiUsrCfg);
            }

            List<MultiUserUpgradeClass> multiUsrUpgrade = new List<MultiUserUpgradeClass>();
            multiUsrUpgrade.Clear();
            ret = DatabaseClass.queryMultiUserUpgrade(curAccount, ref multiUsrUpgrade);
            if (ret == 0)
            {
                MultiUserUpgradeClass multiUsrUpgradeClass = new MultiUserUpgradeClass();
                multiUsrUpgradeClass.UserName = curAccount;
                DatabaseClass.addMultiUserUpgrade(multiUsrUpgradeClass);
            }

            MultiUserHomeClass multiUsrHome = new MultiUserHomeClass();
            ret = DatabaseClass.queryMultiUserHome(curAccount, ref multiUsrHome);
            if (ret == 0)
            {
                multiUsrHome.UserName = curAccount;
                DatabaseClass.addMultiUserHome(multiUsrHome);
            }
            // prepareAccount receives the same multiUsrHome object, so its HomeColum correction to
            // 2 is seen by the check below.
            prepareAccount(DatabaseClass, multiUsrHome, curAccount, Server);

            // After prepareAccount, HomeColum is always 1, 2 or 3, so exactly one of these calls
            // is registered when switching account.
            if (Request.QueryString["curAccount"] != null)
            {
                if (multiUsrHome.HomeColum == 3)
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>dispalySwitchAccount(1,3)</script>");
                else if (multiUsrHome.HomeColum == 2)
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>dispalySwitchAccount(1,2)</script>");
                else if (multiUsrHome.HomeColum == 1)
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>dispalySwitchAccount(1,1)</script>");
            }
            else
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>dispalySwitchAccount(1,0)</script>");

            DatabaseClass.closeDatabase();
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex899");
        }
    }

    // Leaves an account ready for the dashboard (the account switch and the login): home_colum 2 stored
    // when it is not 1..3, and the account's UploadFiles folder with its device folders.
    public static void prepareAccount(DatabaseOperationClass DatabaseClass, MultiUserHomeClass multiUsrHome, string curAccount, HttpServerUtility Server)
    {
        // Device folders created under each account's upload folder. They hold uploaded and
        // decoded firmware for each type.
        string[] deviceDir = new string[] { "/NG2", "/NLX", "/NPR", "/NPX", "/POE", "/SWT", "/PDU", "/NG3" };
        if (multiUsrHome.HomeColum < 1 || multiUsrHome.HomeColum > 3)
        {
            multiUsrHome.HomeColum = 2;
            DatabaseClass.modifyMultiUserHome(multiUsrHome.UserName, multiUsrHome);
        }

        // Backslashes are removed from the account name before it becomes a folder name.
        string newDir = Server.MapPath("~/UploadFiles/" + curAccount.Replace("\\", ""));
        if (!Directory.Exists(newDir))
            Directory.CreateDirectory(newDir);
        for (int i = 0; i < deviceDir.Length; i++)
        {
            newDir = Server.MapPath("~/UploadFiles/" + curAccount.Replace("\\", "")) + deviceDir[i];
            if (!Directory.Exists(newDir))
                Directory.CreateDirectory(newDir);
        }
    }

    /// <summary>
    /// Timer postbacks redraw the grid. Page_Load does nothing on postbacks past the SQL check, so
    /// the static credentials from an earlier first load are used.
    /// </summary>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        InitDisplay();
    }

    #region checkbox click event
    /// <summary>
    /// Sets or clears the selection flag of one device from checkboxEvent (the MAC) and
    /// checkedStatus. Only the exact value true selects. Nothing is written if the device has no
    /// upgrade record.
    /// </summary>
    protected void checkbox_Click(DatabaseOperationClass DatabaseClass)
    {
        int RetErr = 0;
        try
        {
            string curMAC = Request.QueryString["checkboxEvent"];
            EquipmentUpgradeClass equipment = new EquipmentUpgradeClass();
            RetErr = DatabaseClass.queryEquipmentUpgradeData(curMAC, ref equipment);
            if (RetErr != 0)
            {
                if (Request.QueryString["checkedStatus"] == "true")
                    equipment.UpgradeSign = 1;
                else
                    equipment.UpgradeSign = 0;
                DatabaseClass.modifyEquipmentUpgradeData(curMAC, equipment);
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1169");
        }
    }
    #endregion

    #region sort click event
    /// <summary>
    /// Stores the clicked column and flips the direction: asc becomes desc, and any other value
    /// becomes asc. Example: clicking status while it is desc stores status, asc.
    /// </summary>
    protected void sort_Click(DatabaseOperationClass DatabaseClass, string loginname, ref MultiUserHomeClass multiUsrHome, string sortStatus)
    {
        try
        {
            multiUsrHome.SortStatus = sortStatus;
            multiUsrHome.SortFlag = (multiUsrHome.SortFlag == "asc" ? "desc" : "asc");
            DatabaseClass.modifyMultiUserHome(loginname, multiUsrHome);
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex885");
        }
    }
    #endregion

    #region analyze button click event
    /// <summary>
    /// Prepares the chart page for one device. It picks the data table and default field by
    /// DeviceType, takes the time span of the last 100 rows, and stores the choices in session keys
    /// and cookies. Nothing changes when curMac already names this device.
    /// </summary>
    protected void analyze_btn_Click(DatabaseOperationClass DatabaseClass, string curMAC)
    {
        string tmpMAC = "";
        int minmum = 0;
        string startTime = "", endTime = "";
        try
        {
            if (Request.Cookies["curMac"] != null)
                tmpMAC = Request.Cookies["curMac"].Value;

            // Clicking analyze again on the same device keeps the existing chart settings and time
            // range.
            if (tmpMAC != curMAC)
            {
                EquipmentUpgradeClass equipment = new EquipmentUpgradeClass();
                DatabaseClass.queryEquipmentUpgradeData(curMAC, ref equipment);
                // Type 9 reads the PDU table, types 6 to 8 the POE table, and the rest the MCU
                // table.
                if (equipment.DeviceType == 9)
                {
                    try
                    {
                        List<PDU_Class> pdu_List = new List<PDU_Class>();
                        pdu_List.Clear();
                        int pduTableCnt = DatabaseClass.queryPDU_TablexData(curMAC, "ASC", ref pdu_List);
                        if (pduTableCnt <= 0)
                        {
                            // With no rows the response body carries analyzeEventFailure and no
                            // cookies are set, so the next click tries again.
                            Response.Write("analyzeEventFailure");
                            return;
                        }
                        // Only the last 100 rows set the range. Example: 250 rows give start index
                        // 150 and end index 249.
                        if (pduTableCnt > 100)
                            minmum = pduTableCnt - 100;
                        startTime = HttpUtility.UrlEncode(pdu_List[minmum].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        endTime = HttpUtility.UrlEncode(pdu_List[pduTableCnt - 1].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        Session.Remove("tbname");
                        Session.Add("tbname", "pdu_table");
                        Session.Remove("fieldname");
                        Session.Add("fieldname", "internal_temperature");
                        Session.Remove("paramname");
                        Session.Add("paramname", "Internal Temperature");
                    }
                    catch (Exception Ex)
                    {
                        ErrorLog Logger = new ErrorLog();
                        Logger.WriteLog(Ex, "Ex1738");
                    }

                }
                else if (equipment.DeviceType == 6 || equipment.DeviceType == 7 || equipment.DeviceType == 8)
                {
                    try
                    {
                        List<POE_Class> poe_List = new List<POE_Class>();
                        poe_List.Clear();
                        int poeTableCnt = DatabaseClass.queryPOE_TablexData(curMAC, "ASC", ref poe_List);
                        if (poeTableCnt <= 0)
                        {
                            Response.Write("analyzeEventFailure");
                            return;
                        }
                        if (poeTableCnt > 100)
                            minmum = poeTableCnt - 100;
                        startTime = HttpUtility.UrlEncode(poe_List[minmum].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        endTime = HttpUtility.UrlEncode(poe_List[poeTableCnt - 1].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        Session.Remove("tbname");
                        Session.Add("tbname", "poe_table");
                        Session.Remove("fieldname");
                        Session.Add("fieldname", "total_power");
                        Session.Remove("paramname");
                        Session.Add("paramname", "Total Power(W)");
                    }
                    catch (Exception Ex)
                    {
                        ErrorLog Logger = new ErrorLog();
                        Logger.WriteLog(Ex, "Ex1769");
                    }
                }
                else
                {
                    try
                    {
                        List<MicroControlUnitClass> mcu_list = new List<MicroControlUnitClass>();
                        mcu_list.Clear();
                        int dataTableCnt = DatabaseClass.queryMicroControlUnitData(curMAC, "ASC", ref mcu_list);
                        // Type 10 is refused even when MCU data exists.
                        if (dataTableCnt <= 0 || equipment.DeviceType == 10)
                        {
                            Response.Write("analyzeEventFailure");
                            return;
                        }
                        if (dataTableCnt > 100)
                            minmum = dataTableCnt - 100;
                        MicroControlUnitNameClass MicroControlUnitName = new MicroControlUnitNameClass();
                        // The MCU chart's parameter label comes from the device's own naming
                        // record rather than a fixed text.
                        DatabaseClass.queryMicroControlUnitNameData(curMAC, ref MicroControlUnitName);
                        startTime = HttpUtility.UrlEncode(mcu_list[minmum].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        endTime = HttpUtility.UrlEncode(mcu_list[dataTableCnt - 1].DateTime.ToString("MM-dd-yyyy HH:mm:ss"));
                        Session.Remove("tbname");
                        Session.Add("tbname", "mcu_table");
                        Session.Remove("fieldname");
                        Session.Add("fieldname", "enclosure_temperature");
                        Session.Remove("paramname");
                        Session.Add("paramname", MicroControlUnitName.EnclosureTemperatureName);
                    }
                    catch (Exception Ex)
                    {
                        ErrorLog Logger = new ErrorLog();
                        Logger.WriteLog(Ex, "Ex1806");
                    }
                }
                try
                {
                    // These cookies remember the analyzed device and its range for the chart page.
                    // All channel and view indexes are reset to 0 so the chart opens on its
                    // defaults.
                    setCookie("curMac", curMAC, isHttps);
                    setCookie("startdatetime", startTime, isHttps);
                    setCookie("endatetime", endTime, isHttps);
                    Session.Remove("viewbytime");
                    Session.Add("viewbytime", "1");
                    Session.Remove("datetimeidx");
                    Session.Add("datetimeidx", "0");
                    Session.Remove("m8channelidx");
                    Session.Add("m8channelidx", "0");
                    Session.Remove("sd16channelidx");
                    Session.Add("sd16channelidx", "0");
                    Session.Remove("sd4channelidx");
                    Session.Add("sd4channelidx", "0");
                    Session.Remove("pduchannelidx");
                    Session.Add("pduchannelidx", "0");
                    Session.Remove("btchannelidx");
                    Session.Add("btchannelidx", "0");
                    Session.Remove("navidx");
                    Session.Add("navidx", "0");
                    Session.Remove("m8idx");
                    Session.Add("m8idx", "0");
                    Session.Remove("sd16idx");
                    Session.Add("sd16idx", "0");
                    Session.Remove("sd4idx");
                    Session.Add("sd4idx", "0");
                    Session.Remove("groupidx");
                    Session.Add("groupidx", "0");
                    // The viewdev session value is this constant written as a decimal string.
                    int dev_32 = 0x01ffffff;
                    Session.Remove("viewdev");
                    Session.Add("viewdev", dev_32.ToString());
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1868");
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1134");
        }
    }
    #endregion

    #region acknowledge link or image click event
    /// <summary>
    /// Clears a device's alarm by setting FlashState to 0. It writes only when the device exists
    /// and still flashes.
    /// </summary>
    protected void img_acknowledge_Click(DatabaseOperationClass DatabaseClass, string curMac)
    {
        int retErr = 0;
        try
        {
            NL4StructClass NL4Struct = new NL4StructClass();
            retErr = DatabaseClass.queryNL4Data(curMac, ref NL4Struct);
            if (retErr != 0 && NL4Struct.FlashState != 0)
            {
                NL4Struct.FlashState = 0;
                DatabaseClass.modifyNL4Data(curMac, NL4Struct);
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1169");
        }
    }

    #endregion
    #region
    /// <summary>
    /// Narrows a list of equipment upgrade records to what the session may see, and lowers Count to
    /// match. Callers loop to Count, not to the list size. The group rule applies first: All keeps
    /// everything; Default keeps records whose group is none of the named admin groups; any other
    /// value keeps only that group. The account's MAC list then applies: empty hides all, 9999
    /// keeps all, otherwise a record stays if its MAC or group name is listed.
    /// </summary>
    protected void curUpgrdeCnt(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, ref List<EquipmentUpgradeClass> equipment_upgrade_information_list, ref int Count)
    {
        try
        {
            MultiClientClass multiClientDB = new MultiClientClass();
            int ret = DatabaseClass.queryMultiClientData(sessionManagerment.UserName, ref multiClientDB);

            // Fills the shared curGroup field when empty, which also affects later filtering on
            // this page.
            if (curGroup.Length <= 0)
                curGroup = sessionManagerment.GroupName;

            // Without an account row nothing is visible; Count becomes 0 and the list is left as
            // it is.
            if (ret != 0)
            {
                if (curGroup != "All")
                {
                    try
                    {
                        List<GroupManageClass> group = new List<GroupManageClass>();
                        group.Clear();
                        int groupCnt = DatabaseClass.queryGroupManage("admin", ref group);
                        for (int i = 0; i < groupCnt; i++)
                        {
                            // Unnamed groups are removed; i is stepped back so the element that
                            // shifts into i is checked too.
                            if (group[i].Name.Length == 0 || group[i].Name == "")
                            {
                                group.Remove(group[i]);
                                groupCnt--; i--;
                            }
                        }

                        for (int i = 0; i < Count; i++)
                        {
                            int curFlg = 0;
                            // Default means devices not assigned to any named group, so a match
                            // with a named group marks the record for removal.
                            if (curGroup == "Default")
                            {
                                int j;
                                for (j = 0; j < groupCnt; j++)
                                    if (group[j].Name == equipment_upgrade_information_list[i].GroupName)
                                        break;
                                if (j < groupCnt)
                                    curFlg = 1;
                            }
                            else if (curGroup != equipment_upgrade_information_list[i].GroupName)
                                curFlg = 1;
                            if (curFlg == 1)
                            {
                                // Removing at i shifts the rest left, so Count and i are both
                                // reduced. Example: with 3 records where the second is removed,
                                // the old third is checked next at index 1.
                                equipment_upgrade_information_list.Remove(equipment_upgrade_information_list[i]);
                                Count = Count - 1;
                                i--;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        ErrorLog Logger = new ErrorLog();
                        Logger.WriteLog(Ex, "Ex1405");
                    }
                }

                try
                {
                    List<string> MACList = new List<string>();
                    int cnt = Get_MACList_From_MultiClient(multiClientDB, ref MACList);
                    // An empty MAC list sets Count to 0 without clearing the list. The value 9999
                    // means no MAC restriction.
                    if (cnt == 0)
                        Count = 0;
                    else if (cnt < 9999)
                    {
                        for (int i = 0; i < Count; i++)
                        {
                            int j;
                            for (j = 0; j < cnt; j++)
                            {
                                // Entries in the MAC list can name either a device MAC or a group
                                // name.
                                if (MACList[j] == equipment_upgrade_information_list[i].MAC ||
                                    MACList[j] == equipment_upgrade_information_list[i].GroupName)
                                    break;
                            }
                            if (j >= cnt)
                            {
                                equipment_upgrade_information_list.Remove(equipment_upgrade_information_list[i]);
                                Count = Count - 1;
                                i--;
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1436");
                }
            }
            else
            {
                Count = 0;
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1445");
        }
    }

    /// <summary>
    /// Same filtering rules as curUpgrdeCnt, applied to device status records by MAC_Address and
    /// group name. It lowers lNL4Cnt, which InitDisplay and batch_upgrade use as the loop bound.
    /// </summary>
    protected void curNLxCnt(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, ref List<NL4StructClass> nl4_struct_list, ref int lNL4Cnt)
    {
        try
        {
            MultiClientClass multiClientDB = new MultiClientClass();
            int ret = DatabaseClass.queryMultiClientData(sessionManagerment.UserName, ref multiClientDB);

            if (curGroup.Length <= 0)
                curGroup = sessionManagerment.GroupName;

            if (ret != 0)
            {
                if (curGroup != "All")
                {
                    try
                    {
                        List<GroupManageClass> group = new List<GroupManageClass>();
                        group.Clear();
                        int groupCnt = DatabaseClass.queryGroupManage("admin", ref group);
                        for (int i = 0; i < groupCnt; i++)
                        {
                            if (group[i].Name.Length == 0 || group[i].Name == "")
                            {
                                group.Remove(group[i]);
                                groupCnt--; i--;
                            }
                        }

                        for (int i = 0; i < lNL4Cnt; i++)
                        {
                            int curFlg = 0;
                            if (curGroup == "Default")
                            {
                                int j;
                                for (j = 0; j < groupCnt; j++)
                                    if (group[j].Name == nl4_struct_list[i].GroupName)
                                        break;
                                if (j < groupCnt)
                                    curFlg = 1;
                            }
                            else if (curGroup != nl4_struct_list[i].GroupName)
                                curFlg = 1;
                            if (curFlg == 1)
                            {
                                nl4_struct_list.Remove(nl4_struct_list[i]);
                                lNL4Cnt = lNL4Cnt - 1;
                                i--;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        ErrorLog Logger = new ErrorLog();
                        Logger.WriteLog(Ex, "Ex1490");
                    }
                }

                try
                {
                    List<string> MACList = new List<string>();
                    int cnt = Get_MACList_From_MultiClient(multiClientDB, ref MACList);
                    // As in curUpgrdeCnt, an empty MAC list hides everything by setting the count
                    // to 0 while leaving the list untouched.
                    if (cnt == 0)
                        lNL4Cnt = 0;
                    else if (cnt < 9999)
                    {
                        for (int i = 0; i < lNL4Cnt; i++)
                        {
                            int j;
                            for (j = 0; j < cnt; j++)
                            {
                                if (MACList[j] == nl4_struct_list[i].MAC_Address ||
                                    MACList[j] == nl4_struct_list[i].GroupName)
                                    break;
                            }
                            if (j >= cnt)
                            {
                                nl4_struct_list.Remove(nl4_struct_list[i]);
                                lNL4Cnt = lNL4Cnt - 1;
                                i--;
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLog Logger = new ErrorLog();
                    Logger.WriteLog(Ex, "Ex1525");
                }
            }
            else
            {
                lNL4Cnt = 0;
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1530");
        }
    }

    #endregion

    #region select all or clear event 
    /// <summary>
    /// Selects or deselects every device visible to the session. SelectEvent Yes selects all; any
    /// other value clears all. The button label and the static SelectStatus are updated here, so
    /// InitDisplay shows the new state. It returns the updated records.
    /// </summary>
    protected List<EquipmentUpgradeClass> selectid_Click(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, string selectText)
    {
        List<EquipmentUpgradeClass> equipment_upgrade_information_list = new List<EquipmentUpgradeClass>();
        equipment_upgrade_information_list.Clear();
        try
        {

            if (selectText == "Yes")
            {
                selectid.Value = "CLEAR ALL";
                SelectStatus = 1;
            }
            else
            {
                selectid.Value = "SELECT ALL";
                SelectStatus = 0;
            }
            // ret starts as the number of records read and is lowered by curUpgrdeCnt, so only
            // visible devices are changed.
            int ret = DatabaseClass.queryEquipmentUpgradeData(ref equipment_upgrade_information_list);
            curUpgrdeCnt(DatabaseClass, sessionManagerment, ref equipment_upgrade_information_list, ref ret);

            NL4StructClass NL4Device = new NL4StructClass();
            for (int i = 0; i < ret; i++)
            {
                DatabaseClass.queryNL4Data(equipment_upgrade_information_list[i].MAC, ref NL4Device);
                // The byte SelectStatus (0 or 1) is written directly as UpgradeSign.
                equipment_upgrade_information_list[i].UpgradeSign = SelectStatus;
                DatabaseClass.modifyEquipmentUpgradeData(equipment_upgrade_information_list[i].MAC, equipment_upgrade_information_list[i]);
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1278");
        }
        return equipment_upgrade_information_list;
    }
    #endregion

    #region batch upgrade or reboot button click event 
    /// <summary>
    /// Marks every selected device that can take the uploaded firmware for upgrade (OperationType
    /// 1), with the file path and version to install. It then turns on the upgrade status view. It
    /// returns the filtered device list, which the caller discards before redrawing.
    /// </summary>
    protected List<NL4StructClass> batch_upgrade(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, ref MultiUserHomeClass multiUsrHome)
    {
        string filename = "firmware.bin";
        List<NL4StructClass> nl4_struct_list = new List<NL4StructClass>();
        nl4_struct_list.Clear();
        try
        {
            int NL4DevCnt = DatabaseClass.queryNL4Data(multiUsrHome.SortStatus, multiUsrHome.SortFlag, ref nl4_struct_list);
            EquipmentUpgradeClass equipmentUpgrade = new EquipmentUpgradeClass();
            curNLxCnt(DatabaseClass, sessionManagerment, ref nl4_struct_list, ref NL4DevCnt);
            string[] version = multiUsrHome.UpFirmwareVersion.Split('$');
            // A malformed version string is treated as twelve empty slots, so version[DeviceType]
            // stays in range.
            if (version.Length != 12)
            {
                string tmpVer = "$$$$$$$$$$$";
                version = tmpVer.Split('$');
            }

            for (int i = 0; i < NL4DevCnt; i++)
            {
                DatabaseClass.queryEquipmentUpgradeData(nl4_struct_list[i].MAC_Address, ref equipmentUpgrade);
                // Conditions: selected, a matching uploaded firmware slot (isSameType also fills
                // filename), not rebooting, bit 1 of SupportUpgradeSign, and not offline.
                if (equipmentUpgrade.UpgradeSign == 1 && isSameType(DatabaseClass, sessionManagerment.UserName, equipmentUpgrade.DeviceType, ref filename) &&
                    equipmentUpgrade.UpgradeStatus != 4 && (equipmentUpgrade.SupportUpgradeSign & 1) == 1 && nl4_struct_list[i].NL4ConnectStatus != "Off")
                {
                    equipmentUpgrade.OperationType = 1; /* 1: upgrade 2: reboot */
                    // filename from isSameType starts with the account name, so the stored path
                    // points into that account's upload folder with forward slashes.
                    equipmentUpgrade.FilePath = Server.MapPath("~/UploadFiles/" + filename).ToString().Replace("\\", "/");
                    // The version comes from the slot numbered by DeviceType; type 8 reads slot 7,
                    // like isSameType.
                    equipmentUpgrade.Version = version[equipmentUpgrade.DeviceType];
                    if (equipmentUpgrade.DeviceType == 8)
                        equipmentUpgrade.Version = version[7];
                }
                // The record is saved for every visible device, changed or not. BatchUpgradeStatus
                // is set to 1 and saved on each pass of the loop.
                DatabaseClass.modifyEquipmentUpgradeData(nl4_struct_list[i].MAC_Address, equipmentUpgrade);
                multiUsrHome.BatchUpgradeStatus = "1";
                DatabaseClass.modifyMultiUserHome(sessionManagerment.UserName, multiUsrHome);
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1439");
        }
        return nl4_struct_list;
    }
    #endregion
    /// <summary>
    /// Root database credentials read on first load and shared by all requests through these static
    /// fields.
    /// </summary>
    static string rootPassword = "";
    static string rootUsr = "";
    static string rootServerName = "";
    #region reset selected
    /// <summary>
    /// Re-points devices after a firmware upload or a successful decode. Every visible device that
    /// is online and neither upgrading nor rebooting either gets the uploaded file path and slot
    /// version, or is deselected when no slot matches its type. Devices not matching those
    /// conditions are not written.
    /// </summary>
    protected List<EquipmentUpgradeClass> reset_Select(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment)
    {
        string filename = "firmware.bin";
        List<EquipmentUpgradeClass> equipment_upgrade_information_list = new List<EquipmentUpgradeClass>();
        equipment_upgrade_information_list.Clear();
        int ret = DatabaseClass.queryEquipmentUpgradeData(ref equipment_upgrade_information_list);
        curUpgrdeCnt(DatabaseClass, sessionManagerment, ref equipment_upgrade_information_list, ref ret);

        try
        {
            MultiUserHomeClass multiUsrHome = new MultiUserHomeClass();
            DatabaseClass.queryMultiUserHome(sessionManagerment.UserName, ref multiUsrHome);
            string[] version = multiUsrHome.UpFirmwareVersion.Split('$');
            if (version.Length != 12)
            {
                string tmpVer = "$$$$$$$$$$$";
                version = tmpVer.Split('$');
            }
            NL4StructClass nl4_struct_list = new NL4StructClass();
            for (int i = 0; i < ret; i++)
            {
                DatabaseClass.queryNL4Data(equipment_upgrade_information_list[i].MAC, ref nl4_struct_list);
                if (equipment_upgrade_information_list[i].UpgradeStatus != 1 && equipment_upgrade_information_list[i].UpgradeStatus != 4 &&
                    nl4_struct_list.NL4ConnectStatus != "Off")
                {
                    if (!isSameType(DatabaseClass, sessionManagerment.UserName, equipment_upgrade_information_list[i].DeviceType, ref filename))
                        equipment_upgrade_information_list[i].UpgradeSign = 0;
                    else
                    {
                        // Here filename is the one set by the isSameType call just above for this
                        // device's type.
                        equipment_upgrade_information_list[i].FilePath = Server.MapPath("~/UploadFiles/" + filename).ToString().Replace("\\", "/");
                        equipment_upgrade_information_list[i].Version = version[equipment_upgrade_information_list[i].DeviceType];
                        if (equipment_upgrade_information_list[i].DeviceType == 8)
                            equipment_upgrade_information_list[i].Version = version[7];
                    }
                    DatabaseClass.modifyEquipmentUpgradeData(equipment_upgrade_information_list[i].MAC, equipment_upgrade_information_list[i]);
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1562");
        }
        return equipment_upgrade_information_list;
    }

    /// <summary>
    /// Clears what a failed decode left behind for one device family. It deselects matching online
    /// devices that are not upgrading or rebooting, clears their file path and version, and empties
    /// the family's slots in the account's firmware strings. Type 2 is folded into 0 so both NG2
    /// variants are cleared together.
    /// </summary>
    protected List<EquipmentUpgradeClass> handler_decode_firmware_error(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment, ref MultiUserHomeClass multiUsrHome, byte deviceType)
    {
        byte tmpDtype = 0;
        List<EquipmentUpgradeClass> equipment_upgrade_information_list = new List<EquipmentUpgradeClass>();
        equipment_upgrade_information_list.Clear();
        int ret = DatabaseClass.queryEquipmentUpgradeData(ref equipment_upgrade_information_list);
        curUpgrdeCnt(DatabaseClass, sessionManagerment, ref equipment_upgrade_information_list, ref ret);

        // Types 0 and 2 share the NG2 firmware (slots 0 and 2), so both are compared as 0.
        if (deviceType == 2) deviceType = 0;
        try
        {
            NL4StructClass nl4_struct_list = new NL4StructClass();
            for (int i = 0; i < ret; i++)
            {
                DatabaseClass.queryNL4Data(equipment_upgrade_information_list[i].MAC, ref nl4_struct_list);
                if (equipment_upgrade_information_list[i].UpgradeStatus != 1 && equipment_upgrade_information_list[i].UpgradeStatus != 4 &&
                    nl4_struct_list.NL4ConnectStatus != "Off")
                {
                    tmpDtype = equipment_upgrade_information_list[i].DeviceType;
                    if (tmpDtype == 2)
                        tmpDtype = 0;
                    if (tmpDtype == deviceType)
                    {
                        equipment_upgrade_information_list[i].UpgradeSign = 0;
                        equipment_upgrade_information_list[i].FilePath = "";
                        equipment_upgrade_information_list[i].Version = "";
                        DatabaseClass.modifyEquipmentUpgradeData(equipment_upgrade_information_list[i].MAC, equipment_upgrade_information_list[i]);
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex2125");
        }
        try
        {
            string[] tmparrver = multiUsrHome.UpFirmwareVersion.Split('$');
            string[] tmparrtype = multiUsrHome.UpFirmwareType.Split('$');
            if (tmparrver.Length != 12)
            {
                string tmpVer = "$$$$$$$$$$$";
                tmparrver = tmpVer.Split('$');
            }
            if (tmparrtype.Length != 12)
            {
                string tmpType = "$$$$$$$$$$$";
                tmparrtype = tmpType.Split('$');
            }

            // Slots whose type entry equals the type number are emptied. Example: with type
            // entries 0 and 2 in slots 0 and 2 and deviceType 0, slot 0 matches and slot 2 is
            // emptied as well. Type 10 matches the "10" that cloudDownloadFirmware writes for NG3.
            for (int k = 0; k < tmparrtype.Length; k++)
                if (tmparrtype[k] == deviceType.ToString())
                {
                    tmparrtype[k] = "";
                    tmparrver[k] = "";
                    if (deviceType == 0)
                    {
                        tmparrtype[2] = "";
                        tmparrver[2] = "";
                    }
                }

            // The arrays are joined back into twelve '$'-separated slots and saved with the
            // account's home row.
            multiUsrHome.UpFirmwareVersion = String.Join("$", tmparrver);
            multiUsrHome.UpFirmwareType = String.Join("$", tmparrtype);
            DatabaseClass.modifyMultiUserHome(sessionManagerment.UserName, multiUsrHome);
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex2155");
        }
        return equipment_upgrade_information_list;
    }
    #endregion

    #region Clear all offline click event
    /// <summary>
    /// Deletes the device status rows of visible devices that are selected and offline. Their
    /// equipment upgrade records stay. It returns the visible record list.
    /// </summary>
    protected List<EquipmentUpgradeClass> clear_offline_Click(DatabaseOperationClass DatabaseClass, SessionManagerment sessionManagerment)
    {
        List<EquipmentUpgradeClass> equipment_upgrade_information_list = new List<EquipmentUpgradeClass>();
        equipment_upgrade_information_list.Clear();
        int ret = DatabaseClass.queryEquipmentUpgradeData(ref equipment_upgrade_information_list);
        curUpgrdeCnt(DatabaseClass, sessionManagerment, ref equipment_upgrade_information_list, ref ret);
        try
        {
            NL4StructClass nl4_struct_list = new NL4StructClass();
            for (int i = 0; i < ret; i++)
            {
                DatabaseClass.queryNL4Data(equipment_upgrade_information_list[i].MAC, ref nl4_struct_list);

                if (equipment_upgrade_information_list[i].UpgradeSign == 1 && nl4_struct_list.NL4ConnectStatus == "Off")
                {
                    DatabaseClass.deleteNL4Data(nl4_struct_list.MAC_Address);
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1293");
        }
        return equipment_upgrade_information_list;
    }
    #endregion

    #region view or hide
    /// <summary>
    /// Toggles the upgrade status view: 1 becomes 0, and any other value becomes 1.
    /// </summary>
    protected void view_hide_Click(DatabaseOperationClass DatabaseClass, string loginname, ref MultiUserHomeClass multiUsrHome)
    {
        try
        {
            multiUsrHome.BatchUpgradeStatus = multiUsrHome.BatchUpgradeStatus == "1" ? "0" : "1";
            DatabaseClass.modifyMultiUserHome(loginname, multiUsrHome);
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "1309");
        }
    }
    #endregion
    #region sound enable or disable
    /// <summary>
    /// Toggles EnableSound and saves it. The button text and play state set here are set again by
    /// the summary block in InitDisplay, which uses the alarm flag found by the device loop; that
    /// later value is what the page shows.
    /// </summary>
    protected void sound_Click(DatabaseOperationClass DatabaseClass, string loginname, ref MultiUserHomeClass multiUsrHome)
    {
        try
        {
            if (multiUsrHome.EnableSound == 1)
            {
                playORpause.Value = "0";
                multiUsrHome.EnableSound = 0;
                sound_btn.Value = "ENABLE SOUND";
            }
            else
            {
                multiUsrHome.EnableSound = 1;
                playORpause.Value = (Alarm_Flg == 1) ? "1" : "0";
                sound_btn.Value = "DISABLS SOUND";
            }
            DatabaseClass.modifyMultiUserHome(loginname, multiUsrHome);
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "1335");
        }
    }
    #endregion

    #region cloud download

    /// <summary>
    /// Records the version chosen for a cloud download in the account's firmware slots, then marks
    /// the download as started. A couldDevice cookie, valid for 15 days, tells InitDisplay to
    /// decode the package once it has finished downloading.
    /// </summary>
    protected void cloudDownloadFirmware(DatabaseOperationClass DatabaseClass, string loginname, ref MultiUserHomeClass multiUsrHome)
    {
        try
        {
            string[] arr = multiUsrHome.UpFirmwareVersion.Split('$');
            string[] arr1 = multiUsrHome.UpFirmwareType.Split('$');
            if (arr.Length != 12)
            {
                string tmpVer = "$$$$$$$$$$$";
                arr = tmpVer.Split('$');
            }
            if (arr1.Length != 12)
            {
                string tmpTyp = "$$$$$$$$$$$";
                arr1 = tmpTyp.Split('$');
            }

            string deviceType = Request.QueryString["deviceType"];
            string curVerType = Request.QueryString["curVerType"];
            string curVer = Request.QueryString["curVer"];
            // NL4 and NG2 share the NG2 cookie and folder, so the decode check in InitDisplay
            // finds it under NG2.
            string tmpDt = deviceType == "NL4" ? "NG2" : deviceType;
            // The cookie value is the type name followed by the account name; InitDisplay requires
            // both to be contained in it.
            Response.Cookies["couldDevice" + tmpDt].Value = tmpDt + loginname;
            Response.Cookies["couldDevice" + tmpDt].Expires = DateTime.Now.AddDays(15);
            Response.Cookies["couldDevice" + tmpDt].HttpOnly = true;
            if (isHttps)
                Response.Cookies["couldDevice" + tmpDt].Secure = true;
            // NL4 and NG2 share slots 0 and 2: both get the version, with type entries 0 and 2.
            if (deviceType == "NL4" || deviceType == "NG2")
            {
                arr[0] = arr[2] = curVer;
                arr1[0] = "0";
                arr1[2] = "2";
            }
            else
            {
                // Other types use their slot from dictFirmwareVer. An unknown deviceType throws
                // here, after the cookie is set but before anything is saved.
                arr[dictFirmwareVer[deviceType]] = curVer;
                arr1[dictFirmwareVer[deviceType]] = dictFirmwareVer[deviceType].ToString();
            }
            multiUsrHome.UpFirmwareVersion = string.Join("$", arr);
            multiUsrHome.UpFirmwareType = string.Join("$", arr1);
            DatabaseClass.modifyMultiUserHome(loginname, multiUsrHome);

            // The download flag is set in the type's own upgrade record, so NL4 is passed
            // unchanged rather than as NG2.
            startDownloadFirmware(DatabaseClass, loginname, curVerType, deviceType);
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1369");
        }
    }

    /// <summary>
    /// Writes curVerType as the FirmwareDownloadFlag of the account's upgrade record for the type.
    /// A non-numeric value throws before anything is saved.
    /// </summary>
    protected void startDownloadFirmware(DatabaseOperationClass DatabaseClass, string loginname, string curVerType, string deviveType)
    {
        try
        {
            MultiUserUpgradeClass multiUserUpgradeClass = new MultiUserUpgradeClass();
            DatabaseClass.queryMultiUserUpgrade(loginname, deviveType, ref multiUserUpgradeClass);
            multiUserUpgradeClass.FirmwareDownloadFlag = int.Parse(curVerType);
            DatabaseClass.modifyMultiUserUpgrade(loginname, deviveType, multiUserUpgradeClass);

            // Value 4 on NL4 also sets the NG2 record's flag to 1. Every other case resets the
            // type's completion entry instead.
            if (curVerType == "4" && deviveType == "NL4")
            {
                DatabaseClass.queryMultiUserUpgrade(loginname, "NG2", ref multiUserUpgradeClass);
                multiUserUpgradeClass.FirmwareDownloadFlag = 1;
                DatabaseClass.modifyMultiUserUpgrade(loginname, "NG2", multiUserUpgradeClass);
            }
            else
                firmwareCompleteFlg[deviveType == "NL4"?"NG2":deviveType] = 0;
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1395");
        }
    }
    #endregion

    #region Determine if the device is of the same type as the upgrade file
    /// <summary>
    /// Returns true when the account's UpFirmwareType has a slot equal to the device's type number,
    /// and sets filename to that type's firmware file under the account's folder. Type 8 is checked
    /// as 7. If the type string does not have exactly twelve slots, it returns false and leaves
    /// filename unchanged. It reads the account row on every call.
    /// </summary>
    protected bool isSameType(DatabaseOperationClass DatabaseClass, string loginname, byte deviceType, ref string filename)
    {
        string[] arr = new string[0];
        try
        {
            MultiUserHomeClass multiUserHomeClass = new MultiUserHomeClass();
            DatabaseClass.queryMultiUserHome(loginname, ref multiUserHomeClass);
            arr = multiUserHomeClass.UpFirmwareType.Split('$');
            if (arr.Length != 12)
                return false;

            if (deviceType == 8) deviceType--;
            for (int i = 0; i < arr.Length; i++)
            {
                // Example: type entries 0, empty and 2 in slots 0 to 2 and deviceType 2 give
                // filename /<loginname>/NG2/NXP.bin.
                if (arr[i] == deviceType.ToString())
                {
                    switch (deviceType)
                    {
                        case 0: filename = "/" + loginname + "/NG2/S3C.bin"; break;
                        case 1 /*NUV*/: filename = "/" + loginname + "/NPR/NUV.bin"; break;
                        case 2: filename = "/" + loginname + "/NG2/NXP.bin"; break;
                        case 3 /*NXP*/: filename = "/" + loginname + "/NPX/NXP.bin"; break;
                        case 4 /*S3C*/: filename = "/" + loginname + "/NLX/S3C.bin"; break;
                        case 5 /*NXP*/: filename = "/" + loginname + "/NLX/NXP.bin"; break;
                        case 6 /*POE*/: filename = "/" + loginname + "/POE/POE.bin"; break;
                        case 7 /*SWT*/: filename = "/" + loginname + "/SWT/SWT.bin"; break;
                        case 9 /*PDU*/: filename = "/" + loginname + "/PDU/PDU.bin"; break;
                        case 10 /*NG3*/: filename = "/" + loginname + "/NG3/NG3.bin"; break;
                    }
                    return true;
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1450");
        }
        return false;
    }
    #endregion
    #region Delect the folder
    /// <summary>
    /// Empties a folder: deletes every subfolder with its contents and every file directly inside,
    /// but keeps the folder itself. The first failure is logged and stops the rest.
    /// </summary>
    protected static void DelectDir(string srcPath)
    {
        try
        {
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
            foreach (FileSystemInfo file in fileinfo)
            {
                if (file is DirectoryInfo)     //判断是否文件夹
                {
                    DirectoryInfo subdir = new DirectoryInfo(file.FullName);
                    subdir.Delete(true);          //删除子目录和文件
                }
                else
                {
                    File.Delete(file.FullName);      //删除指定文件
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1775");
        }
    }
    #endregion
    #region Get Version
    /// <summary>
    /// Returns the account's group names from Mac_Group2, split on commas, with their count.
    /// SelectType 9999 returns 9999 with an empty list, meaning every group. An empty Mac_Group2
    /// gives 0.
    /// </summary>
    private int Get_GroupList_From_MultiClient(MultiClientClass lmulticlientDB, ref List<string> MACList)
    {
        int Err = 0;
        try
        {
            MACList.Clear();
            if (lmulticlientDB.SelectType == 9999)
                Err = 9999;
            else
            {
                string tmp = "";
                if (lmulticlientDB.Mac_Group2.Length > 0)
                    tmp += lmulticlientDB.Mac_Group2;
                if (tmp.Length > 0)
                {
                    MACList = tmp.Split(',').ToList<string>();
                    Err = MACList.Count;
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1810");
        }
        return Err;
    }
    /// <summary>
    /// Returns the account's allowed entries, Mac_Group1 followed by Mac_Group2 and joined by a
    /// comma, as a list with its count. Example: A,B and g1 give A, B and g1 with count 3.
    /// SelectType 9999 returns 9999, meaning no restriction.
    /// </summary>
    private int Get_MACList_From_MultiClient(MultiClientClass lmulticlientDB, ref List<string> MACList)
    {
        int Err = 0;
        try
        {
            MACList.Clear();
            if (lmulticlientDB.SelectType == 9999)
                Err = 9999;
            else
            {
                string tmp = "";
                if (lmulticlientDB.Mac_Group1.Length > 0)
                {
                    tmp = lmulticlientDB.Mac_Group1;
                    if (lmulticlientDB.Mac_Group2.Length > 0)
                        tmp += "," + lmulticlientDB.Mac_Group2;
                }
                else if (lmulticlientDB.Mac_Group2.Length > 0)
                    tmp += lmulticlientDB.Mac_Group2;
                if (tmp.Length > 0)
                {
                    MACList = tmp.Split(',').ToList<string>();
                    Err = MACList.Count;
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1810");
        }
        return Err;
    }
    /// <summary>
    /// Compares two version strings: 1 when the first is newer, -1 when it is older, 0 when equal.
    /// Letters are stripped without regard to case, then the dot-separated parts are compared as
    /// integers. Example: v1.2.10 against 1.2.9 compares 10 with 9 and returns 1. Extra parts on
    /// the first side return 1, but 1.2 against 1.2.1 ends the loop undecided and returns -1. Null,
    /// empty or non-numeric parts also end in -1.
    /// </summary>
    protected int compareVer(string strVer1, string strVer2)
    {
        try
        {
            string ver1 = Regex.Replace(strVer1, "[a-z]", "", RegexOptions.IgnoreCase);
            string ver2 = Regex.Replace(strVer2, "[a-z]", "", RegexOptions.IgnoreCase);
            if ((ver1 != null && ver1.Length > 0) && (ver2 != null && ver1.Length > 0))
            {
                // Identical strings after stripping are equal without parsing.
                if (ver1.Equals(ver2)) return 0;
                string[] arr1 = ver1.Split('.');
                string[] arr2 = ver2.Split('.');
                if (arr1 == null) return -1;
                for (int i = 0; i < arr1.Length; i++)
                {
                    if (i < arr2.Length)
                    {
                        if (int.Parse(arr1[i]) > int.Parse(arr2[i]))
                            return 1;
                        else if (int.Parse(arr1[i]) < int.Parse(arr2[i]))
                            return -1;
                    }
                    else return 1;
                }
            }
            else
                return -1;
        }
        catch (Exception Ex)
        {
            ErrorLog Logger = new ErrorLog();
            Logger.WriteLog(Ex, "Ex1650");
        }
        return -1;
    }
    #endregion

    /// <summary>
    /// Writes a response cookie valid for 15 days, HttpOnly and Secure. SameSite=Strict is appended
    /// to the path value so that it ends up in the cookie header.
    /// </summary>
    protected void setCookie(string key, string val, bool isSecure)
    {
        Response.Cookies[key].Value = val;
        Response.Cookies[key].Expires = DateTime.Now.AddDays(15);
        Response.Cookies[key].HttpOnly = true;
        Response.Cookies[key].Path = "/; SameSite=Strict";
        Response.Cookies[key].Secure = true;
    }
    /// <summary>
    /// Provides the root database password, user and server name that Page_Load stores in the
    /// static fields.
    /// </summary>
    static DES_Encrypt_Decrypt desEnDec = new DES_Encrypt_Decrypt();
}

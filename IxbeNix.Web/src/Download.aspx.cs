/*
 * Runs a page where a signed-in, non-guest user uploads a firmware image or an audio file in two
 * steps: first saving it, then confirming it. Page_Load picks the mode from the query string or
 * session, where reference 0 means audio and other values mean firmware plus the home page to
 * return to. It checks the user against the session table and, on a first load, shows either the
 * file picker or the saved file's size with a Confirm button. downbtnid_Click saves the upload and
 * redirects back with its name; on the confirm pass it splits the firmware into per-type files or
 * records the audio name, updates the user's record and leaves. The chosen type, parsed version
 * and file name travel between requests in session state, while the database login sits in static
 * fields that Page_Load fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;

public partial class Download : System.Web.UI.Page
{
    /// <summary>
    /// Mode and return target, reset to 2 on every request because each request gets a new page
    /// instance. 0 means audio upload; any other value means firmware, with 3 and 2 returning to
    /// Home3.aspx and Home2.aspx and anything else to Home1.aspx. Page_Load sets it before any
    /// click handler reads it.
    /// </summary>
    public int reference = 2;
    public Config config = new Config();
    // The chosen type, version and file of an upload are kept in the user's own session.
    public int selectIdx { get { return Session["selectIdx"] == null ? 0 : (int)Session["selectIdx"]; } set { Session["selectIdx"] = value; } }
    /// <summary>
    /// Version parsed from the uploaded file name on the preview load and read later by the confirm
    /// click. It reads as an empty string when the session has no value.
    /// </summary>
    public string firmVer { get { return (string)Session["firmVer"] ?? ""; } set { Session["firmVer"] = value; } }
    /// <summary>
    /// Name of the file waiting for confirmation, taken from the query string on the preview load.
    /// Setting null clears it; cancel and the audio confirm read it back.
    /// </summary>
    public string uploadFile { get { return (string)Session["uploadFile"]; } set { Session["uploadFile"] = value; } }
    
    /// <summary>
    /// Static, so these three values are shared by every request in the application rather than per
    /// user. They are refilled on each non-postback Page_Load, and the click handlers use whatever
    /// values are held at that moment.
    /// </summary>
    private static string rootPassword  = "";
    private static string rootUsr = "";
    private static string rootServerName = "";
    
    #region Postback event
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // If the request check itself throws, the error is logged under the second message and
            // the page goes on loading.
            SqlChecker sqlChecker = new SqlChecker(Request, Response);

            // When Check reports true, the request is logged, answered with status 403 and the
            // rest of Page_Load is skipped.
            if (sqlChecker.Check())
            {
                ErrorLog errorlog = new ErrorLog();
                errorlog.WriteLog(new Exception(), "Download.aspx prevent sql injection.");

                Response.StatusCode = 403;
                return;
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(exception, "Download.aspx prevent sql injection error.");
        }

        try
        {
            // These values come from the redirects in downbtnid_Click and must match them exactly,
            // including the spelling "audioeError".
            if (Request.QueryString["fileError"] != null)
            {   
                string error = Request.QueryString["fileError"];
                
                if (error == "audioeError")
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'This file is incorrect. please select audio file.');</script>");
                else if (error == "firmwareError")
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The firmware is incorrect, please upload it again.');</script>");
            }
            // Order matters: Config, set by the audio upload redirect, forces audio mode; HomeCol
            // selects firmware mode and home page; otherwise the value stored in session by an
            // earlier request is reused. Writing it to session lets postbacks, which carry no
            // query string, keep the same mode.
            if(Request.QueryString["Config"] != null)
            {
                reference = 0;
                Session.Remove("reference");
                Session.Add("reference", reference);
            }
            else if (Request.QueryString["HomeCol"] != null)
            {
                // A non-numeric HomeCol makes int.Parse throw; the catch below logs it, reference
                // keeps its default of 2 and the session is left unchanged.
                reference = int.Parse(Request.QueryString["HomeCol"]);

                Session.Remove("reference");
                Session.Add("reference", reference);
            }
            else
                reference = int.Parse(Session["reference"].ToString()); 
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex40");
        }
        
        // Postbacks stop here, so the button and list handlers run with reference already set but
        // without the display being rebuilt.
        if (this.IsPostBack)
        {
            return;
        }
        string userName = "";

        // The root login is reread on every first load and stored in the static fields used by the
        // click handlers.
        DES_Encrypt_Decrypt des_encryt_decrypt = new DES_Encrypt_Decrypt();
        rootPassword = des_encryt_decrypt.GetRootPwd();
        rootUsr = des_encryt_decrypt.GetRootUsr();
        rootServerName = des_encryt_decrypt.GetRootServerName();

        DatabaseOperationClass databaseclass = new DatabaseOperationClass();

        bool connectOK = databaseclass.connectionDatabase(rootServerName, rootUsr, rootPassword);

        try
        {
            if (connectOK)
            {
                SessionManagerment sessionManagerment = new SessionManagerment();
                
                // The ASP.NET session cookie value is the key for looking up the signed-in user. A
                // missing cookie throws here and the catch below sends the user to Default.aspx.
                databaseclass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagerment);
                userName = sessionManagerment.UserName;

                // Redirect with false does not end the response, so the explicit return is what
                // stops the rest of the page from running.
                if (userName.Length == 0 || sessionManagerment.UserRight == "guest")
                {
                    databaseclass.closeDatabase();
                    Response.Redirect("Default.aspx",false);

                    return;
                }
            }
        }
        catch (Exception exception)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(exception, "Ex65");
            Response.Redirect("Default.aspx", false);
            return;
        }
        // Checked only after the session lookup; an empty password stops the load with an alert
        // and leaves the page's controls in their default state.
        if (rootPassword == null || rootPassword.Length <= 0)
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The MySQL password profile is error.');</script>");
            return;
        }

        try
        {
            // Shows the same alert as fileError=firmwareError, but keyed on a query parameter
            // named firmwareError itself.
            if (Request.QueryString["firmwareError"] != null)
                Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The firmware is incorrect, please upload it again.');</script>");
            
            // Restores the type the user chose earlier, since a selection change redirects and
            // would otherwise reset the list.
            typelist.SelectedIndex = selectIdx;

            // A filename arrives only on the redirect after a successful upload, which switches
            // the page into its preview-and-confirm step.
            string filename = Request.QueryString["filename"];
            uploadFile = filename;
            
            if (reference != 0)
            {
                if (connectOK)
                {
                    MultiUserHomeClass multiuserhomeclass = new MultiUserHomeClass();
                    
                    databaseclass.queryMultiUserHome(userName, ref multiuserhomeclass);

                    // Firmware mode shows the type row and retitles the page for firmware.
                    trtype.Visible = true;
                    titleInfo.InnerText = "Upload Firmware";
                    typelbl.Text = "Select Firmware File:";

                    int selectIndex = 1;

                    // UpFirmwareVersion holds '$'-separated slots, one per firmware part; the
                    // confirm click writes them (slots 0 and 2 for selection 0, 4 and 5 for 1, 1,
                    // 3, 6 and 7 for 2, 9 for 3, 10 for 4).
                    string[] fwVersions = multiuserhomeclass.UpFirmwareVersion.Split('$');
                    
                    string fwVer = "";

                    // A stored string with fewer slots than the index used throws
                    // IndexOutOfRangeException, which is logged as "Ex88" and leaves the version
                    // text unset.
                    try
                    {
                        // Picks the first non-empty slot for the selection. For example, with
                        // selection 0, slot 0 empty and slot 2 "1.4", the page shows ver 1.4.
                        if (selectIdx == 0)
                        {
                            if (fwVersions[0] != null && fwVersions[0].Length > 0)
                                fwVer = fwVersions[0];
                            else if(fwVersions[2] != null && fwVersions[2].Length > 0)
                                fwVer = fwVersions[2];
                        }
                        else if (selectIdx == 1)
                        {
                            if (fwVersions[4] != null && fwVersions[4].Length > 0)
                                fwVer = fwVersions[4];
                            else if(fwVersions[5] != null && fwVersions[5].Length > 0)
                                fwVer = fwVersions[5];
                        }
                        else if (selectIdx == 2)
                        {
                            // Selection 2 has several possible slots, so the slot recorded by its
                            // last confirm decides which one is shown. UpFirmwareIndex 7 shows
                            // fwVersions[7]; values other than 1, 3 or 6 to 8 leave fwVer empty
                            // and no text appears.
                            selectIndex = multiuserhomeclass.UpFirmwareIndex;
                            switch (selectIndex)
                            {
                                case 1: 
                                case 3: 
                                    fwVer = fwVersions[selectIndex];
                                    break;
                                default:
                                    if (selectIndex >= 6 && selectIndex < 9)
                                    {
                                        fwVer = fwVersions[selectIndex];
                                    }
                                    break;
                            }
                        }
                        else if (selectIdx == 3)
                            fwVer = fwVersions[9];
                        else if (selectIdx == 4)
                            fwVer = fwVersions[10];
                        
                        // The version comes from stored data, so it is HTML-encoded before being
                        // placed in the label's markup.
                        if (fwVer.Length > 0)
                            firmverid.Text = "The firmware verison avaliable for batch upgrade is ver " + HttpUtility.HtmlEncode(fwVer) + "<br/>Select the browse button below to upload a newer release.";
                    }
                    catch (Exception e1)
                    {
                        ErrorLog errorlog = new ErrorLog();
                        errorlog.WriteLog(e1, "Ex88");
                    }
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'The MySQL database connection failed.');</script>");
                    return;
                }

                databaseclass.closeDatabase();
            }
            else
            {
                // Audio mode hides the firmware type row and retitles the page.
                trtype.Visible = false;
                titleInfo.InnerText = "Upload Audio";
                typelbl.Text = "Select Audio File:";
            }
            
            if (filename != null)
            {
                // Preview step: the picker is replaced by the read-only name, and the button text
                // "Confirm" makes the next click take the confirmation branch of downbtnid_Click.
                MyFileUpload.Visible = false;
                nametxt.Visible = true;
                nametxt.Text = filename;
                downbtnid.Text = "Confirm";

                try
                {
                    if (reference != 0)
                    {
                        // Firmware is always saved under the fixed name firmware.bin, so the size
                        // is read from there and not from the query name. A missing file makes
                        // Length throw, which is logged as "Ex125".
                        FileInfo file = new FileInfo(Server.MapPath("~/UploadFiles/" + userName.Replace(@"\", "") + "/" + "firmware.bin"));

                        downmsgid.Value = "The firmware size is:" + file.Length.ToString() + " byte, please confirm the file.";

                        // The version is the text after the last '-', minus ".bin". For example,
                        // "board-2.1.0.bin" gives firmVer "2.1.0", and a name without '-' keeps
                        // the whole name minus ".bin".
                        string[] fwInfo = filename.Split('-');
                        firmVer = fwInfo[fwInfo.Length - 1].Replace(".bin", "");
                    }
                    else
                    {
                        // Builds the same path that the audio upload used when saving: user name
                        // without backslashes, an underscore, then the file name.
                        FileInfo file = new FileInfo(Server.MapPath("~/audio/" + userName.Replace(@"\", "") + "_" + Path.GetFileName(filename)));

                        downmsgid.Value = "The audio file size is:" + file.Length.ToString() + " byte, please confirm the file.";
                    }
                }
                catch (Exception e1)
                {
                    ErrorLog errorlog = new ErrorLog();
                    errorlog.WriteLog(e1, "Ex125");
                }
            }
            else
            {
                // With no filename the pending name is cleared, so a later cancel or confirm
                // cannot act on a file from an earlier visit.
                uploadFile = null;
                MyFileUpload.Visible = true;
                nametxt.Visible = false;
                if (reference != 0)
                    downmsgid.Value = "Upload new firmware";
                else
                    downmsgid.Value = "Upload audio file";
            }
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex131");
        }
    }
    #endregion
    #region Function Handle
    protected void initDispaly()
    {}
    
    /// <summary>
    /// Handles both steps. With button text "Upload" it checks and saves the posted file, then
    /// redirects to the preview. With any other text it confirms the pending file: firmware is
    /// split by FirmwareDecodeClass and recorded in the user's row, and audio has only its name
    /// recorded.
    /// </summary>
    protected void downbtnid_Click(object sender, EventArgs e)
    {
        string userName = "";

        try
        {
            DatabaseOperationClass databaseclass = new DatabaseOperationClass();
            
            // Uses the static login filled by an earlier first load of this page.
            bool connectOK = databaseclass.connectionDatabase(rootServerName, rootUsr, rootPassword);
            
            try
            {
                if (connectOK)
                {
                    SessionManagerment sessionManagerment = new SessionManagerment();
                    databaseclass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagerment);
                    userName = sessionManagerment.UserName;

                    // Same user check as Page_Load; unknown or guest users are sent to
                    // Default.aspx before anything is saved.
                    if (userName.Length == 0 || sessionManagerment.UserRight == "guest")
                    {
                        databaseclass.closeDatabase();
                        Response.Redirect("Default.aspx",false);
                        
                        return;
                    }
                    
                    if (downbtnid.Text == "Upload")
                    {
                        //上传按钮
                        if (MyFileUpload.HasFile)
                        {
                            try
                            {
                                string strOFilename = Path.GetFileName(MyFileUpload.PostedFile.FileName);
                                // Extension is everything after the last dot, e.g. "fw-1.0.BIN"
                                // gives "BIN". A name with no dot gives LastIndexOf -1, removes
                                // nothing and compares the whole name.
                                string strEx = strOFilename.Remove(0, strOFilename.LastIndexOf(".") + 1);
                                int nFileLen = MyFileUpload.PostedFile.ContentLength;
                                string strContenttype = MyFileUpload.PostedFile.ContentType;

                                if (reference != 0)
                                {
                                    // A firmware file must be 10,240,000 to 102,400,000 bytes
                                    // inclusive, have a content type containing
                                    // "application/octet-stream" and end in "bin" in any case. For
                                    // example, a 5,000,000-byte .bin file is rejected with
                                    // firmwareError.
                                    if (nFileLen < 10240000 || nFileLen > 102400000 || strContenttype.IndexOf("application/octet-stream") == -1 || !string.Equals("bin", strEx, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        Response.Redirect("Download.aspx?fileError=firmwareError", false);
                                        return;
                                    }

                                    // The selection is stored before saving because the confirm
                                    // request decodes using the session value, not the list.
                                    selectIdx = typelist.SelectedIndex;
                                    // Each user has a single pending firmware file; a new upload
                                    // overwrites the previous firmware.bin in that user's folder.
                                    MyFileUpload.PostedFile.SaveAs(Server.MapPath("~/UploadFiles/" + userName.Replace(@"\", "") + "/" + "firmware.bin"));

                                    // Redirecting with HomeCol keeps the same reference, and
                                    // filename makes Page_Load show the preview.
                                    if (reference == 3)
                                        Response.Redirect("Download.aspx?HomeCol=3" + "&filename=" + strOFilename, false);
                                    else if (reference == 2)
                                        Response.Redirect("Download.aspx?HomeCol=2" + "&filename=" + strOFilename, false);
                                    else
                                        Response.Redirect("Download.aspx?HomeCol=1" + "&filename=" + strOFilename, false);
                                }
                                else
                                {
                                    // Audio needs a content type containing "audio" and then an
                                    // extension from the list below; either failure redirects with
                                    // audioeError.
                                    if (MyFileUpload.PostedFile.ContentType.IndexOf("audio") == -1)
                                    {
                                        Response.Redirect("Download.aspx?fileError=audioeError", false);
                                        return;
                                    }

                                    int index = 0;
                                    string[] imgType = {"MP3", "CD", "WAV", "MPEG", "MPEG", "AIFF", "WMA", "MID", "AMR", "FLAC", "APE", "OGG", "VQF", "AAC", "OPUS"};

                                    // Case-insensitive linear search; when nothing matches, the
                                    // loop ends with index equal to the list length, which the
                                    // next test treats as rejection.
                                    for (index = 0; index < imgType.Length; index++)
                                        if (string.Equals(imgType[index], strEx, StringComparison.CurrentCultureIgnoreCase))
                                            break;

                                    if (index < imgType.Length)
                                    {
                                        // Prefixing the user name keeps different users' files
                                        // with the same name apart; Config=Success puts the next
                                        // load into audio mode.
                                        MyFileUpload.PostedFile.SaveAs(Server.MapPath("~/audio/" + userName.Replace(@"\", "") + "_" + strOFilename));
                                        Response.Redirect("Download.aspx?Config=Success&filename=" + strOFilename, false);
                                    }
                                    else
                                    {
                                        Response.Redirect("Download.aspx?fileError=audioeError", false);
                                        return;
                                    }
                                }
                            }
                            catch (Exception e1)
                            {
                                ErrorLog errorlog = new ErrorLog();
                                errorlog.WriteLog(e1, "Ex170");
                            }
                        }
                        else
                        {
                            // No file posted: the page stays as it is and shows an alert.
                            Page.ClientScript.RegisterStartupScript(this.GetType(), "myscript", "<script>$.MsgBox.Alert('Tips', 'Have not selected a file to upload.');</script>");
                            downmsgid.Value = "Upload new firmware";
                        }
                    }
                    else
                    {
                        //确定上传按钮
                        try
                        {
                            MultiUserHomeClass multiuserhomeclass = new MultiUserHomeClass();

                            int rowCount = 0;

                            // The returned row count tells whether the user already has a record;
                            // 0 leads to an insert instead of an update below.
                            rowCount = databaseclass.queryMultiUserHome(userName, ref multiuserhomeclass);
                            
                            if (reference != 0)
                            {
                                string firmwarePath = Server.MapPath("~/UploadFiles/" + userName.Replace(@"\", ""));
                                string firmwareIndex = "1";
                                string firmwareType = "";

                                //For NG3 from old server
                                if (multiuserhomeclass.UpFirmwareVersion.Split('$').Length == 8)
                                {
                                    // A stored string with 8 slots becomes 12 by appending four
                                    // empty ones, e.g. "a$b$c$d$e$f$g$h" becomes
                                    // "a$b$c$d$e$f$g$h$$$$", keeping existing values. The record
                                    // is saved at once.
                                    multiuserhomeclass.UpFirmwareVersion += "$$$$";
                                    multiuserhomeclass.UpFirmwareType += "$$$$";
                                    databaseclass.modifyMultiUserHome(userName, multiuserhomeclass);
                                }
                                
                                // Any other slot count resets both strings to 12 empty slots (11
                                // separators), dropping earlier entries.
                                if (multiuserhomeclass.UpFirmwareVersion.Split('$').Length != 12)
                                {
                                    multiuserhomeclass.UpFirmwareVersion = "$$$$$$$$$$$";
                                    multiuserhomeclass.UpFirmwareType = "$$$$$$$$$$$";
                                    
                                    databaseclass.modifyMultiUserHome(userName, multiuserhomeclass);
                                }

                                string[] fwTypes, fwVers;
                                fwTypes = multiuserhomeclass.UpFirmwareType.Split('$');
                                fwVers = multiuserhomeclass.UpFirmwareVersion.Split('$');

                                // Ensures 12 entries in both arrays so the fixed indexes used
                                // below, up to 10, are in range.
                                if (fwTypes.Length != 12)
                                {
                                    string emptyString = "$$$$$$$$$$$";
                                    fwTypes = emptyString.Split('$');
                                }

                                if (fwVers.Length != 12)
                                {
                                    string emptyString = "$$$$$$$$$$$";
                                    fwVers = emptyString.Split('$');
                                }
                                    
                                FirmwareDecodeClass firmWareDeCode = new FirmwareDecodeClass();
                                
                                // The decoder receives the uploaded image, the user's folder and
                                // the stored selection. On failure the user is sent back with
                                // firmwareError and nothing is written to the record.
                                if (!firmWareDeCode.DecodeFirmware(firmwarePath + "/" + "firmware.bin", firmwarePath, selectIdx))
                                {
                                    Response.Redirect("Download.aspx?fileError=firmwareError", false);
                                    databaseclass.closeDatabase();
                                    return;
                                }

                                // Sum is used as the number of entries to read from FirmwareType.
                                int count = firmWareDeCode.Sum;

                                // Each branch writes a type marker equal to the slot number and
                                // the parsed version into the slots its parts own, then moves each
                                // extracted part into that type's subfolder.
                                if (selectIdx == 0)
                                {
                                    try
                                    {
                                        for (int i = 0; i < count; i++)
                                            if (firmWareDeCode.FirmwareType[i] == "S3C")
                                            {
                                                fwTypes[0] = "0";
                                                fwVers[0] = firmVer;
                                                // copyFile moves the part only if the decoder wrote
                                                // it; the slots are filled either way.
                                                copyFile(firmwarePath + "/" + "S3C.bin", firmwarePath + "/" + "NG2/S3C.bin");
                                            }
                                            else if (firmWareDeCode.FirmwareType[i] == "NXP")
                                            {
                                                fwTypes[2] = "2";
                                                fwVers[2] = firmVer;
                                                copyFile(firmwarePath + "/" + "NXP.bin", firmwarePath + "/" + "NG2/NXP.bin");
                                            }

                                        // The redirect target's Manual value is set even when no
                                        // part matched.
                                        firmwareType = "NL4";
                                    }
                                    catch (Exception e1)
                                    {
                                        ErrorLog errorlog = new ErrorLog();
                                        errorlog.WriteLog(e1, "Ex247");
                                    }
                                }
                                else if (selectIdx == 1)
                                {
                                    try
                                    {
                                        for (int i = 0; i < count; i++)
                                            if (firmWareDeCode.FirmwareType[i] == "S3C")
                                            {
                                                fwTypes[4] = "4";
                                                fwVers[4] = firmVer;
                                                copyFile(firmwarePath + "/" + "S3C.bin", firmwarePath + "/" + "NLX/S3C.bin");
                                            }
                                            else if (firmWareDeCode.FirmwareType[i] == "NXP")
                                            {
                                                fwTypes[5] = "5";
                                                fwVers[5] = firmVer;
                                                copyFile(firmwarePath + "/" + "NXP.bin", firmwarePath + "/" + "NLX/NXP.bin");
                                            }
                                        firmwareType = "NLX";
                                    }
                                    catch (Exception e1)
                                    {
                                        ErrorLog errorlog = new ErrorLog();
                                        errorlog.WriteLog(e1, "Ex273");
                                    }
                                }
                                else if (selectIdx == 2)
                                {
                                    try
                                    {
                                        // When several parts match, the last one in FirmwareType
                                        // decides firmwareIndex and firmwareType. For example,
                                        // "NUV" then "NXP" leaves index "3" and type "NPX".
                                        for (int i = 0; i < count; i++)
                                            if (firmWareDeCode.FirmwareType[i] == "NUV")
                                            {
                                                firmwareIndex = fwTypes[1] = "1";
                                                fwVers[1] = firmVer;
                                                copyFile(firmwarePath + "/" + "NUV.bin", firmwarePath + "/" + "NPR/NUV.bin");

                                                firmwareType = "NPR";
                                            }
                                            else if (firmWareDeCode.FirmwareType[i] == "NXP")
                                            {
                                                firmwareIndex = fwTypes[3] = "3";
                                                fwVers[3] = firmVer;
                                                copyFile(firmwarePath + "/" + "NXP.bin", firmwarePath + "/" + "NPX/NXP.bin");

                                                firmwareType = "NPX";
                                            }
                                            //For new firmware
                                            else if (firmWareDeCode.FirmwareType[i] == "POE")
                                            {
                                                firmwareIndex = fwTypes[6] = "6";
                                                fwVers[6] = firmVer;
                                                copyFile(firmwarePath + "/" + "POE.bin", firmwarePath + "/" + "POE/POE.bin");
                                            
                                                firmwareType = "POE";
                                            }
                                            //For new firmware
                                            else if (firmWareDeCode.FirmwareType[i] == "SWT")
                                            {
                                                firmwareIndex = fwTypes[7] = "7";
                                                fwVers[7] = firmVer;
                                                copyFile(firmwarePath + "/" + "SWT.bin", firmwarePath + "/" + "SWT/SWT.bin");
                                
                                                firmwareType = "SWT";
                                            }
                                            
                                        // Stored so Page_Load can show this selection's version;
                                        // it stays 1 when no part matched.
                                        multiuserhomeclass.UpFirmwareIndex = int.Parse(firmwareIndex);
                                    }
                                    catch (Exception e1)
                                    {
                                        ErrorLog errorlog = new ErrorLog();
                                        errorlog.WriteLog(e1, "Ex318");
                                    }
                                }
                                //PDU
                                else if (selectIdx == 3)
                                {
                                    try
                                    {
                                        // firmwareType stays empty here, and in the NG3 branch, if
                                        // no part of that type is found, so the redirect carries
                                        // an empty Manual value.
                                        for (int i = 0; i < count; i++)
                                            if (firmWareDeCode.FirmwareType[i] == "PDU")
                                            {
                                                fwTypes[9] = "9";
                                                fwVers[9] = firmVer;
                                                copyFile(firmwarePath + "/" + "PDU.bin", firmwarePath + "/" + "PDU/PDU.bin");
                                                firmwareType = "PDU";
                                            }
                                    }
                                    catch (Exception e1)
                                    {
                                        ErrorLog errorlog = new ErrorLog();
                                        errorlog.WriteLog(e1, "Ex318");
                                    }
                                }
                                //NG3
                                else if (selectIdx == 4)
                                {
                                    try
                                    {
                                        for (int i = 0; i < count; i++)
                                            if (firmWareDeCode.FirmwareType[i] == "NG3")
                                            {
                                                fwTypes[10] = "10";
                                                fwVers[10] = firmVer;
                                                copyFile(firmwarePath + "/" + "NG3.bin", firmwarePath + "/" + "NG3/NG3.bin");
                                                firmwareType = "NG3";
                                            }
                                    }
                                    catch (Exception e1)
                                    {
                                        ErrorLog errorlog = new ErrorLog();
                                        errorlog.WriteLog(e1, "Ex318");
                                    }
                                }

                                // Rejoining 12 entries gives 11 separators, the layout the slot
                                // checks above expect on the next confirm.
                                multiuserhomeclass.UpFirmwareType = string.Join("$", fwTypes);
                                multiuserhomeclass.UpFirmwareVersion = string.Join("$", fwVers);
                                
                                // Updates an existing row; otherwise a new row is inserted, which
                                // needs the user name set first.
                                if (rowCount != 0)
                                    databaseclass.modifyMultiUserHome(userName, multiuserhomeclass);
                                else
                                {
                                    multiuserhomeclass.UserName = userName;
                                    databaseclass.addMultiUserHome(multiuserhomeclass);
                                }
                                
                                // Returns to the home page the user came from, passing which
                                // firmware type was just loaded.
                                if (reference == 3)
                                    Response.Redirect("Home3.aspx?Manual=" + firmwareType, false);
                                else if (reference == 2)
                                    Response.Redirect("Home2.aspx?Manual=" + firmwareType, false);
                                else
                                    Response.Redirect("Home1.aspx?Manual=" + firmwareType, false);
                            }
                            else
                            {
                                // Only the file name part of the pending upload is stored; the
                                // file itself stays where the upload step saved it.
                                multiuserhomeclass.AudioPath = Path.GetFileName(uploadFile);
                                databaseclass.modifyMultiUserHome(userName, multiuserhomeclass);
                                Response.Redirect("Configure.aspx?audio=success", false);
                            }
                        }
                        catch (Exception e1)
                        {
                            ErrorLog errorlog = new ErrorLog();
                            errorlog.WriteLog(e1, "Ex308");
                            return;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                ErrorLog errorlog = new ErrorLog();
                errorlog.WriteLog(e1, "Ex271");
            }
            
            databaseclass.closeDatabase();
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex319");
        }
    }
    
    /// <summary>
    /// Leaves the page without confirming. In audio mode it also deletes the pending audio file
    /// saved by the upload step; a pending firmware.bin is left in place.
    /// </summary>
    protected void cancelbtnid_Click(object sender, EventArgs e)
    {
        string userName = "";
        
        DatabaseOperationClass databaseclass = new DatabaseOperationClass();
        
        bool connectOK = databaseclass.connectionDatabase(rootServerName, rootUsr, rootPassword);
        
        try
        {
            if (connectOK)
            {
                SessionManagerment sessionManagerment = new SessionManagerment();
                databaseclass.querySessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value, ref sessionManagerment);
                userName = sessionManagerment.UserName;

                // Unknown or guest users are redirected and the cleanup below is skipped.
                if (userName.Length == 0 || sessionManagerment.UserRight == "guest")
                {
                    Response.Redirect("Default.aspx", false);
                    return;
                }

                databaseclass.closeDatabase();
            }
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex557");
        }
        
        try
        {
            string file = "";

            // Firmware mode only navigates back to the matching home page.
            if (reference != 0)
            {
                if (reference == 3)
                    Response.Redirect("Home3.aspx", false);
                else if (reference == 2)
                    Response.Redirect("Home2.aspx", false);
                else
                    Response.Redirect("Home1.aspx", false);
            }
            else
            {
                // Rebuilds the saved audio path in the same way the upload did, so the file
                // waiting for confirmation is removed.
                if (uploadFile != null)
                {
                    file = Server.MapPath("~/audio/" + userName.Replace(@"\", "") + "_" + Path.GetFileName(uploadFile));
                    if (System.IO.File.Exists(file))
                        System.IO.File.Delete(file);
                }

                Response.Redirect("Configure.aspx", false);
            }
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex348");
        }
    }

    /// <summary>
    /// Empties a directory but keeps the directory itself: subdirectories are deleted recursively
    /// and files one by one. Any failure stops the loop, leaving the remaining entries, and is
    /// logged as "Ex378".
    /// </summary>
    protected static void DelectDir(string srcPath)
    {
        try
        {
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
            
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)
                {
                    DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true); //delete include subdirectory and file
                }
                else
                {
                    File.Delete(i.FullName); //delete current directory file
                }
            }
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex378");
        }
    }
    
    /// <summary>
    /// Stores the new type and redirects with the current HomeCol, so a first load rebuilds the
    /// version text for that type instead of the postback path, which skips it.
    /// </summary>
    protected void typelist_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            selectIdx = typelist.SelectedIndex;

            if (reference == 3)
                Response.Redirect("Download.aspx?HomeCol=3", false);
            else if (reference == 2)
                Response.Redirect("Download.aspx?HomeCol=2", false);
            else
                Response.Redirect("Download.aspx?HomeCol=1", false);
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex434");
        }
    }

    /// <summary>
    /// Moves a file by copying with overwrite and then deleting the source. A missing source is
    /// skipped silently, and a failed copy throws before the delete, so the source stays and the
    /// error is logged as "Ex451".
    /// </summary>
    protected void copyFile(string srcFilePath, string desFilePath)
    {
        try
        {
            if (File.Exists(srcFilePath))
            {
                File.Copy(srcFilePath, desFilePath, true);
                File.Delete(srcFilePath);
            }
        }
        catch (Exception e1)
        {
            ErrorLog errorlog = new ErrorLog();
            errorlog.WriteLog(e1, "Ex451");
        }
    }
    #endregion
}

/*
 * Login page code. A first GET that carries a session cookie deletes that session's row and clears
 * the Session, which logs the user out. The login button checks the input, opens a connection with
 * Connect, runs Login, closes the connection and redirects only when Login returns an empty
 * message. Login checks the account, the lock-out and the decrypted password. It then updates the
 * lock-out row, writes a session row with a new token and sets the cookies. HomePage chooses
 * Home1, Home2 or Home3.aspx from the user's stored home layout.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;

/// <summary>
/// The login page. A user that the manager registered (nl4_user_register_table) logs in with the password
/// the manager stored; the session row is written for the ASP.NET_SessionId cookie and the loginname cookie
/// is set for the header. The manager's lock-out (user_lock_table) applies. Opening the page ends a session.
/// </summary>
public partial class Default : System.Web.UI.Page
{
    // A user with a lock-out row is locked after this many wrong passwords in a row.
    const int MaxPasswordErrors = 5;
    // The manager's "Password Lockout Delay" choices, by the index it stores.
    static readonly TimeSpan[] LockPeriods = { TimeSpan.FromHours(24), TimeSpan.FromHours(12), TimeSpan.FromHours(8), TimeSpan.FromHours(4),
        TimeSpan.FromHours(1), TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(5) };
    /// <summary>
    /// Column names separated by '$'. The trailing '$' makes Split return 7 parts, the count that a
    /// saved order must have.
    /// </summary>
    const string DefaultColumns = "NL Board Address IP$Site ID$Group Name$Version$Status$Data$";

    /// <summary>
    /// Used here only for the SqlInjection check on the user name.
    /// </summary>
    public Config config = new Config();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A postback, such as the login click, skips the logout, so the session row that Login
        // writes is not deleted.
        if (IsPostBack || Request.Cookies["ASP.NET_SessionId"] == null)
            return;
        DatabaseOperationClass database = Connect();
        if (database != null)
        {
            database.deleteSessionManagermentData(Request.Cookies["ASP.NET_SessionId"].Value);
            database.closeDatabase();
        }
        // The Session keeps its id, so a later login on this page writes its row under the same
        // Session.SessionID.
        Session.Clear();
    }

    protected void login_Click(object sender, EventArgs e)
    {
        string userName = username.Text.Trim();
        // Only the user name is trimmed, so spaces in the password count toward the match.
        if (userName.Length == 0 || password.Text.Length == 0)
        {
            message.Text = "Please enter the user name and the password.";
            return;
        }
        // The same text as a wrong password, so the reply does not show which check failed.
        if (config.SqlInjection(userName))
        {
            message.Text = "The user name or the password is wrong.";
            return;
        }
        DatabaseOperationClass database = Connect();
        if (database == null)
        {
            message.Text = "The MySQL database connection failed.";
            return;
        }
        try
        {
            // Any exception is logged and becomes a message, and the redirect below runs only when
            // the message is empty.
            message.Text = Login(database, userName, password.Text);
        }
        catch (Exception ex)
        {
            new ErrorLog().WriteLog(ex, "Default.aspx login");
            message.Text = "The login failed.";
        }
        database.closeDatabase();
        if (message.Text.Length == 0)
            Response.Redirect(HomePage(userName), false);
    }

    // Checks the user and the password, keeps the lock-out row and writes the session; returns the message, or "".
    private string Login(DatabaseOperationClass database, string userName, string pwd)
    {
        NL4UserRegisterClass user = new NL4UserRegisterClass();
        // 0 means no registered user has this name.
        if (database.queryNL4UserRegisterData(userName, ref user) == 0)
            return "The user name or the password is wrong.";

        UserLockClass userLock = new UserLockClass();
        // isUserLockTable returns 0 when the table exists. Only users with a lock-out row are
        // subject to locking.
        bool lockOut = database.isUserLockTable() == 0 && database.queryUserLock(userName, ref userLock) > 0;
        // The lock holds while the flag is 1, the index is within 0 to 7, and the current time is
        // before LockDateTime plus the chosen period. For example, LockPeriod 5 gives 30 minutes,
        // so a lock set at 10:00 refuses logins until 10:30.
        if (lockOut && userLock.LockFlag == 1 && userLock.LockPeriod >= 0 && userLock.LockPeriod < LockPeriods.Length &&
            DateTime.Now < userLock.LockDateTime + LockPeriods[userLock.LockPeriod])
            return "The account is locked, please try again later.";

        TORRINOREncryptionClass encryption = new TORRINOREncryptionClass();
        string stored = encryption.Get_SQL_TORRINOR_AESDecryot(user.Password, encryption.Get_SQL_TORRINORKey());
        // An empty decrypted value never matches, since the password was already required to be
        // non-empty.
        if (stored.Length == 0 || stored != pwd)
        {
            if (lockOut)
            {
                // When the flag is still 1 from an expired lock, the count restarts at 1. For
                // example, a count of 4 becomes 5 after another wrong password, which sets the
                // flag and starts a new period from now.
                userLock.ErrorCount = userLock.LockFlag == 1 ? 1 : userLock.ErrorCount + 1;
                userLock.LockFlag = (byte)(userLock.ErrorCount >= MaxPasswordErrors ? 1 : 0);
                userLock.LockDateTime = DateTime.Now;
                database.modifyUserLock(userName, userLock);
            }
            return "The user name or the password is wrong.";
        }
        // A correct password clears the count and the flag, and the row is written only when one
        // of them was set.
        if (lockOut && (userLock.ErrorCount != 0 || userLock.LockFlag != 0))
        {
            userLock.ErrorCount = 0;
            userLock.LockFlag = 0;
            database.modifyUserLock(userName, userLock);
        }

        // A non-zero result means the table is missing, so it is created before the insert.
        if (database.isSessionManagermentTable() != 0)
            database.createSessionManagermentTable();
        Session["loginname"] = userName;
        SessionManagerment session = new SessionManagerment();
        session.SessionID = Session.SessionID;
        session.UserName = userName;
        session.UserRight = user.Authorization;
        // The "N" format gives 32 hex digits, which fits the 64-character token parameter.
        session.Token = Guid.NewGuid().ToString("N");
        session.GroupName = "All";
        session.AccName = userName;
        // Any old row for this id is removed first, so the insert does not collide. A non-zero
        // result from addSessionManagerment means the insert failed.
        database.deleteSessionManagermentData(session.SessionID);
        if (database.addSessionManagerment(session) != 0)
            return "The login failed.";

        Response.Cookies["loginname"].Value = userName;
        Response.Cookies["loginname"].HttpOnly = true;
        // Only a browser without a saved column order receives one.
        if (Request.Cookies["colSortableName"] == null)
        {
            // The column order that the dashboard last saved, else the default order.
            string columns = DefaultColumns;
            string path = Server.MapPath("~/XMLConfig.xml");
            if (File.Exists(path))
            {
                XElement saved = XDocument.Load(path).Root.Element("ColSortableName");
                // A saved order is used only when it splits into as many parts as the default, 7
                // here. Any other saved value falls back to the default order.
                if (saved != null && saved.Value.Split('$').Length == DefaultColumns.Split('$').Length)
                    columns = saved.Value;
            }
            Response.Cookies["colSortableName"].Value = columns;
            Response.Cookies["colSortableName"].Expires = DateTime.Now.AddDays(15);
        }
        return "";
    }

    private string HomePage(string userName)
    {
        DatabaseOperationClass database = Connect();
        MultiUserHomeClass home = new MultiUserHomeClass();
        if (database != null)
        {
            database.queryMultiUserHome(userName, ref home);
            Home3.prepareAccount(database, home, userName, Server);
            database.closeDatabase();
        }
        // A HomeColum of 1 to 3 selects that page, and any other value selects Home2.aspx.
        return "Home" + (home.HomeColum >= 1 && home.HomeColum <= 3 ? home.HomeColum : 2) + ".aspx";
    }

    private static DatabaseOperationClass Connect()
    {
        DES_Encrypt_Decrypt settings = new DES_Encrypt_Decrypt();
        string pwd = settings.GetRootPwd();
        DatabaseOperationClass database = new DatabaseOperationClass();
        // Returns null when the stored root password is empty or the connection fails. Callers
        // close the connection they receive.
        if (pwd.Length == 0 || !database.connectionDatabase(settings.GetRootServerName(), settings.GetRootUsr(), pwd))
            return null;
        return database;
    }
}

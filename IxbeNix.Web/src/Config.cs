using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

/// <summary>
/// The site's request checks (SQL injection in values and cookies, the current device cookie, the login
/// session) and its settings store, XMLConfig.xml in the site's folder (also written by the manager).
/// </summary>
public class Config
{
    private static readonly Regex injection = new Regex(
        @"'|;|--|/\*|\*/|\b(select|insert|update|delete|drop|truncate|alter|create|exec|execute|union|declare)\b[\s(]|\b(or|and)\b\s+\S+\s*(=|like\b)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);
    private static readonly Regex macAddress = new Regex("^[0-9A-Fa-f]{2}(:[0-9A-Fa-f]{2}){5}$");
    private static readonly object xmlLock = new object();

    /// <summary>True when the text holds SQL that could change a query.</summary>
    public bool SqlInjection(string value)
    {
        return value != null && injection.IsMatch(value);
    }

    /// <summary>True when the named cookie is sent and holds SQL injection.</summary>
    public bool PreventCookiesSqlInjection(HttpRequest request, string cookieName)
    {
        HttpCookie cookie = request.Cookies[cookieName];
        return cookie != null && SqlInjection(cookie.Value);
    }

    /// <summary>True when no device is chosen: the curMac cookie is missing or is not a MAC address.</summary>
    public bool CookieMAC(HttpRequest request)
    {
        HttpCookie cookie = request.Cookies["curMac"];
        return cookie == null || !macAddress.IsMatch(HttpUtility.UrlDecode(cookie.Value ?? ""));
    }

    /// <summary>True when the request asks for nothing (no query string), as when the page is opened from the menu.</summary>
    public bool RequsetHttp(HttpRequest request)
    {
        return request.QueryString.Count == 0;
    }

    /// <summary>
    /// True, after sending the visitor to Default.aspx, when the request has no logged-in session
    /// (no ASP.NET_SessionId cookie or no row for it in session_managerment_table).
    /// </summary>
    public bool ReturnDefaultPage(HttpRequest request)
    {
        bool loggedIn = false;
        HttpCookie sessionCookie = request.Cookies["ASP.NET_SessionId"];
        if (sessionCookie != null && sessionCookie.Value.Length > 0)
        {
            DES_Encrypt_Decrypt settings = new DES_Encrypt_Decrypt();
            DatabaseOperationClass database = new DatabaseOperationClass();
            if (database.connectionDatabase(settings.GetRootServerName(), settings.GetRootUsr(), settings.GetRootPwd()))
            {
                SessionManagerment session = new SessionManagerment();
                database.querySessionManagermentData(sessionCookie.Value, ref session);
                loggedIn = session.UserName.Length > 0;
            }
            database.closeDatabase();
        }
        if (!loggedIn)
        {
            HttpContext.Current.Response.Redirect("Default.aspx", false);
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        return !loggedIn;
    }

    /// <summary>Sets the element under the root of XMLConfig.xml, adding it (and the file) when missing.</summary>
    public void UpdateElement(string name, string value)
    {
        string path = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "XMLConfig.xml");
        lock (xmlLock)
        {
            XDocument doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Config"));
            XElement element = doc.Root.Element(name);
            if (element == null)
                doc.Root.Add(new XElement(name, value));
            else
                element.SetValue(value ?? "");
            doc.Save(path);
        }
    }
}

/// <summary>Looks for SQL injection in the values of a request's query string.</summary>
public class SqlChecker
{
    private HttpRequest request;
    private HttpResponse response;
    private Config config = new Config();

    public SqlChecker(HttpRequest request, HttpResponse response)
    {
        this.request = request;
        this.response = response;
    }

    /// <summary>True when a query string key or value holds SQL injection.</summary>
    public bool Check()
    {
        return request.QueryString.AllKeys.Any(key => config.SqlInjection(key) || config.SqlInjection(request.QueryString[key]));
    }
}

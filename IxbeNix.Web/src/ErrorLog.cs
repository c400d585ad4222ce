/*
 * Appends one timestamped line, holding a code and an optional exception's type, message and stack
 * trace, to a per-day text file under an ErrorLogs folder, and swallows any failure.
 */
using System;
using System.IO;
using System.Web;

/// <summary>
/// Appends errors to a daily file in the site's ErrorLogs folder (the folder the manager backs up).
/// </summary>
public class ErrorLog
{
    /// <summary>
    /// Static, so one lock serializes appends across every ErrorLog instance.
    /// </summary>
    private static readonly object fileLock = new object();

    public void WriteLog(Exception exception, string code)
    {
        try
        {
            // Falls back to the AppDomain base directory when the ASP.NET runtime path is null.
            string folder = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "ErrorLogs");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "ErrorLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            string text = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " + code + ": " +
                (exception == null ? "" : exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace) + Environment.NewLine;
            lock (fileLock)
            {
                File.AppendAllText(file, text);
            }
        }
        catch (Exception)
        {
        }
    }
}

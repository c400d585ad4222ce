/// <summary>
/// Holds one user's login record path and count plus SMTP sender and four recipient settings, all
/// as strings.
/// </summary>
public class MultiUserConfigureClass
{
    public string UserName = "", LoginRecordPath = "", LoginCnt = "";
    public string SendSMTP_Server = "", SendEmail = "", SendEmailPassword = "";
    public string TLS = "", SMTP_Port = "", Authentication = "";
    public string ReceiveEmailAddress1 = "", ReceiveEmailAddress2 = "", ReceiveEmailAddress3 = "", ReceiveEmailAddress4 = "";
}

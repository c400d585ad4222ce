/// <summary>
/// Holds settings for one user: user name, login record path, a login count kept as a string, and
/// that user's outgoing mail settings (SMTP server, sender, password, TLS, port, authentication)
/// with four receiver addresses. Every field starts as an empty string.
/// </summary>
public class MultiUserConfigureClass
{//此用于多用户配置管理类
    public string UserName;
    public string LoginRecordPath;
    public string LoginCnt;		//登录次数

    public string SendSMTP_Server;
    public string SendEmail;
    public string SendEmailPassword;
    public string TLS;
    public string SMTP_Port;
    public string Authentication;
    public string ReceiveEmailAddress1;
    public string ReceiveEmailAddress2;
    public string ReceiveEmailAddress3;
    public string ReceiveEmailAddress4;
    public MultiUserConfigureClass()
    {
        UserName = "";
        LoginRecordPath = "";
        LoginCnt = "";
        SendSMTP_Server = "";
        SendEmail = "";
        SendEmailPassword = "";
        TLS = "";
        SMTP_Port = "";
        Authentication = "";
        ReceiveEmailAddress1 = "";
        ReceiveEmailAddress2 = "";
        ReceiveEmailAddress3 = "";
        ReceiveEmailAddress4 = "";
    }
}

/// <summary>
/// Holds outgoing mail settings as strings: sender SMTP server, account and password, TLS, port,
/// authentication and send period, plus four separate receiver addresses. The constructor sets
/// every field to an empty string, so no field is null on a new object.
/// </summary>
public class EmailSettingsClass
{//此用于邮件设置类

    public string SenderSMTP_Server;
    public string SenderEmail;
  public  string SenderEmailPassword;
  public  string TLS;
  public string SMTP_Port;
   public string Authentication;
    public string SendPeriod;
 public   string ReceiveEmailAddress1;
 public   string ReceiveEmailAddress2;
 public   string ReceiveEmailAddress3;
 public   string ReceiveEmailAddress4;
   public EmailSettingsClass()
    {
        SenderSMTP_Server = "";
        SenderEmail = "";
        SenderEmailPassword = "";
        TLS = "";
        SMTP_Port = "";
        Authentication = "";
        SendPeriod = "";
        ReceiveEmailAddress1 = "";
        ReceiveEmailAddress2 = "";
        ReceiveEmailAddress3 = "";
        ReceiveEmailAddress4 = "";
    }
}

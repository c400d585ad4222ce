/// <summary>
/// Holds SMTP sender settings and up to four recipient addresses, all kept as strings, including
/// port, TLS and send period.
/// </summary>
public class EmailSettingsClass
{
    public string SenderSMTP_Server = "", SenderEmail = "", SenderEmailPassword = "";
    public string TLS = "", SMTP_Port = "", Authentication = "", SendPeriod = "";
    public string ReceiveEmailAddress1 = "", ReceiveEmailAddress2 = "", ReceiveEmailAddress3 = "", ReceiveEmailAddress4 = "";
}

/// <summary>
/// Registration data for a user on one device, all kept as text.
/// </summary>
public class NL4UserRegisterClass
{
    public string MAC_Address = "";
    public string UserName = "";
    public string Password = "";
    public string VerifyPassword = "";
    public string Authorization = "";
}

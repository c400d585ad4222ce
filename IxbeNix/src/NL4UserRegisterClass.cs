/// <summary>
/// Holds an NL4 registration form: MAC, user name, password, the password entered again, and an
/// authorization string, all starting empty.
/// </summary>
public class NL4UserRegisterClass
{//此用于NL4用户注册类
    public string MAC_Address;
    public string UserName;	//用户名
    public string Password;	//密码
    public string VerifyPassword;	//验证密码 

    public string Authorization;
    public NL4UserRegisterClass()
    {
        MAC_Address = "";
        UserName = "";
        Password = "";
        VerifyPassword = "";

        Authorization = "";
    }
}

/// <summary>
/// Holds LDAP settings: ServerName, Port, DCDC, OU and Auth as strings plus an integer TLS, all
/// starting empty or 0.
/// </summary>
public class LDAP_Class
{//此用于LDAP类
    public string ServerName;	//服务器名
    public string Port;  	//端口编号
    public string DCDC;
    public string OU;
    public string Auth;		//验证配置
    public int TLS;
    public LDAP_Class()
    {
        ServerName = "";
        Port = "";
        DCDC = "";
        OU="";
        Auth = "";
        TLS = 0;
    }
}

using System;
using System.IO;
using System.Web;

/// <summary>
/// Reads the database settings that the manager writes into the site's MSM_IIS.ini: server and user
/// DES-encoded, the password AES-encoded with this machine's data key.
/// </summary>
public class DES_Encrypt_Decrypt
{
    private TORRINOREncryptionClass encryption = new TORRINOREncryptionClass();

    private string ReadSetting(string key)
    {
        string path = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "MSM_IIS.ini");
        return encryption.gIni.ReadValue("Setting", key, path);
    }

    public string GetRootServerName()
    {
        return encryption.gDes.GET_DES(ReadSetting("MySQLServerName"));
    }

    public string GetRootUsr()
    {
        return encryption.gDes.GET_DES(ReadSetting("MySQLUserName"));
    }

    public string GetRootPwd()
    {
        return encryption.Get_Data_TORRINOR_AESDecryot(ReadSetting("MySQLPassWord"), encryption.Get_Data_TORRINORKey());
    }
}

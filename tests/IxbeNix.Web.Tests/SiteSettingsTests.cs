/*
 * Tests two settings helpers directly, without a browser. The first writes the ini file next to
 * the test assembly: the server and user name go through DO_DES and the password through the keyed
 * AES routine. It then expects DES_Encrypt_Decrypt to read back the plain values. The second feeds
 * hand-built HttpRequests to Config's cookie checks and to SqlChecker.
 */
using System;
using System.IO;
using System.Web;
using Xunit;

[Collection("site")]
public class SiteSettingsTests
{
    [Fact]
    public void CredentialsAreReadFromTheIniTheManagerWrites()
    {
        // Written as the manager's WriteWebIniCfg writes the site's MSM_IIS.ini.
        var license = new TORRINOREncryptionClass();
        string key = license.Get_Data_TORRINORKey();
        // A key is created only when none is stored yet. The password is encrypted with that key,
        // so reading it back depends on the same key.
        if (key.Length <= 0)
            key = license.Create_Data_TORRINORKey();
        Assert.NotEqual("", key);
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MSM_IIS.ini");
        // File.Create leaves an empty file, truncating any earlier one, before the three settings
        // are written into it.
        File.Create(path).Dispose();
        license.gIni.Writue("Setting", "MySQLServerName", license.gDes.DO_DES("127.0.0.1"), path);
        license.gIni.Writue("Setting", "MySQLUserName", license.gDes.DO_DES("msm_web"), path);
        license.gIni.Writue("Setting", "MySQLPassWord", license.Get_Data_TORRINOR_AESEncryot("s3cret,pass", key), path);

        var settings = new DES_Encrypt_Decrypt();
        Assert.Equal("127.0.0.1", settings.GetRootServerName());
        Assert.Equal("msm_web", settings.GetRootUsr());
        // The password contains a comma, and it must come back whole.
        Assert.Equal("s3cret,pass", settings.GetRootPwd());
    }

    [Fact]
    public void InjectionChecksRefuseACraftedCookie()
    {
        var config = new Config();
        var request = new HttpRequest("", "http://127.0.0.1/Report.aspx", "startDatetime=12-01-2026 10:00:00");
        request.Cookies.Add(new HttpCookie("curMac", "00:1A:2B:3C:4D:5E' or '1'='1"));
        // A quote and an or-clause in curMac make both cookie checks return true. The plain MAC
        // below makes both return false.
        Assert.True(config.PreventCookiesSqlInjection(request, "curMac"));
        Assert.True(config.CookieMAC(request));
        Assert.False(new SqlChecker(request, null).Check());

        var honest = new HttpRequest("", "http://127.0.0.1/Report.aspx", "");
        honest.Cookies.Add(new HttpCookie("curMac", "00:1A:2B:3C:4D:5E"));
        Assert.False(config.PreventCookiesSqlInjection(honest, "curMac"));
        Assert.False(config.CookieMAC(honest));

        var crafted = new HttpRequest("", "http://127.0.0.1/Home3.aspx", "curAccount=x'; drop table nl4_table; --");
        // A form value carrying a quote and a drop statement makes Check return true.
        Assert.True(new SqlChecker(crafted, null).Check());
    }
}

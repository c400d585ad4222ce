using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[Collection("site")]
public class UploadTests
{
    static string UserFolder => Path.Combine(SiteFixture.SiteFolder, "UploadFiles", "admin");

    static Browser Admin()
    {
        SiteFixture.AddAdmin();
        var browser = new Browser();
        browser.Login("admin", "Admin-Pass-1");
        browser.Get("Home3.aspx");
        return browser;
    }

    static string Upload(Browser browser, string path, string name, string type, byte[] content) =>
        browser.Post(path, browser.Get(path), new Dictionary<string, string> { ["downbtnid"] = "Upload" },
            Tuple.Create("MyFileUpload", name, type, content));

    [Fact]
    public void FirmwareIsUploadedConfirmedAndDecoded()
    {
        using (var browser = Admin())
        {
            // A package of one interface-board firmware: "[[NUV,<length>]]" and the firmware.
            byte[] firmware = Enumerable.Range(0, 10300000).Select(i => (byte)(i % 251)).ToArray();
            byte[] package = Encoding.ASCII.GetBytes("[[NUV," + firmware.Length + "]]").Concat(firmware).ToArray();
            File.Delete(Path.Combine(UserFolder, "NPR", "NUV.bin"));

            browser.Post("Download.aspx?HomeCol=3", browser.Get("Download.aspx?HomeCol=3"),
                new Dictionary<string, string> { ["__EVENTTARGET"] = "typelist", ["typelist"] = "NPR, NPX, POE, SWT" });
            Upload(browser, "Download.aspx?HomeCol=3", "NPR-4.2.0.bin", "application/octet-stream", package);
            Assert.Equal("/Download.aspx?HomeCol=3&filename=NPR-4.2.0.bin", browser.Location);
            string confirm = browser.Get("Download.aspx?HomeCol=3&filename=NPR-4.2.0.bin");
            Assert.Contains("The firmware size is:" + package.Length + " byte", confirm);
            browser.Post("Download.aspx?HomeCol=3&filename=NPR-4.2.0.bin", confirm, new Dictionary<string, string> { ["downbtnid"] = "Confirm" });

            Assert.Equal("/Home3.aspx?Manual=NPR", browser.Location);
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(UserFolder, "NPR", "NUV.bin")));
            Assert.Equal("$4.2.0$$$$$$$$$$", SiteFixture.Value("select up_firmware_version from multi_user_home_table where user_name = 'admin'"));
            Assert.Equal("$1$$$$$$$$$$", SiteFixture.Value("select up_firmware_type from multi_user_home_table where user_name = 'admin'"));
        }
    }

    [Fact]
    public void WrongFirmwareGivesItsMessage()
    {
        using (var browser = Admin())
        {
            Upload(browser, "Download.aspx?HomeCol=3", "notes.txt", "text/plain", new byte[100]);
            Assert.Equal("/Download.aspx?fileError=firmwareError", browser.Location);
            Assert.Contains("The firmware is incorrect, please upload it again.", browser.Get(browser.Location.TrimStart('/')));
            Upload(browser, "Download.aspx?HomeCol=3", "NPR-4.2.1.bin", "application/octet-stream", new byte[1000]);
            Assert.Equal("/Download.aspx?fileError=firmwareError", browser.Location);
        }
    }

    [Fact]
    public void AlarmSoundIsUploadedAndCancelRemovesIt()
    {
        using (var browser = Admin())
        {
            string saved = Path.Combine(SiteFixture.SiteFolder, "audio", "admin_siren.mp3");
            Upload(browser, "Download.aspx?Config=1", "siren.mp3", "audio/mpeg", new byte[2048]);
            Assert.Equal("/Download.aspx?Config=Success&filename=siren.mp3", browser.Location);
            Assert.Equal(2048, new FileInfo(saved).Length);
            string confirm = browser.Get("Download.aspx?Config=Success&filename=siren.mp3");
            Assert.Contains("The audio file size is:2048 byte", confirm);
            browser.Post("Download.aspx?Config=Success&filename=siren.mp3", confirm, new Dictionary<string, string> { ["cancelbtnid"] = "Cancel" });
            Assert.Equal("/Configure.aspx", browser.Location);
            Assert.False(File.Exists(saved));
        }
    }
}

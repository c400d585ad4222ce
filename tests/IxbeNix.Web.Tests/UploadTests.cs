/*
 * Drives the site's upload page through a logged-in Browser as a newly registered admin, for both
 * firmware and alarm sounds. Each test starts from Admin(), and Upload posts a file using the HTML
 * of a fresh GET of the same page. An upload takes two posts: the first redirects to a
 * confirmation page, and a second post with Confirm or Cancel commits or discards the file.
 * Outcomes are checked through redirect locations, page text, files on disk and database values
 * read through SiteFixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

[Collection("site")]
public class UploadTests
{
    /// <summary>
    /// This is where confirmed firmware is saved. Admin() deletes it so a test never sees files
    /// left behind by an earlier test.
    /// </summary>
    static string UserFolder => Path.Combine(SiteFixture.SiteFolder, "UploadFiles", "webadmin");

    // A user with the admin right, newly registered in the manager (no UploadFiles folder yet), logged in.
    static Browser Admin()
    {
        SiteFixture.AddUser("webadmin", "Admin-Pass-2", "admin", 0, SiteFixture.Device(1));
        // The recursive delete also clears subfolders such as NG2, which the firmware test checks
        // after confirming.
        if (Directory.Exists(UserFolder)) Directory.Delete(UserFolder, true);
        var browser = new Browser();
        browser.Login("webadmin", "Admin-Pass-2");
        browser.Get("Home3.aspx");
        return browser;
    }

    /// <summary>
    /// Fetches the page first and passes its HTML to Post, together with the Upload button field
    /// and a file part made of field name, file name, content type and bytes.
    /// </summary>
    static string Upload(Browser browser, string path, string name, string type, byte[] content) =>
        browser.Post(path, browser.Get(path), new Dictionary<string, string> { ["downbtnid"] = "Upload" },
            Tuple.Create("MyFileUpload", name, type, content));

    [Fact]
    public void FirmwareIsUploadedConfirmedAndDecoded()
    {
        using (var browser = Admin())
        {
            // A controller (NL4) package: "[[S3C,<length>,<signature>,1]]", the firmware and the signature's one byte,
            // the signature being the keyed MD5 that the site checks the firmware against.
            byte[] firmware = Enumerable.Range(0, 10300000).Select(i => (byte)(i % 251)).ToArray();
            string s3c = Path.GetTempFileName();
            File.WriteAllBytes(s3c, firmware);
            // Invokes the non-public signing method through reflection on a temporary copy of the
            // firmware, so the header carries the value the site computes. The temporary file is
            // deleted right after.
            object signature = typeof(FirmwareDecodeClass).GetMethod("TORRINOR_MD5_Count", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new FirmwareDecodeClass(), new object[] { s3c });
            File.Delete(s3c);
            // The package length is the header length plus 10,300,000 plus one trailing zero byte.
            // The confirmation page must report this whole length, not the firmware length.
            byte[] package = Encoding.ASCII.GetBytes("[[S3C," + firmware.Length + "," + signature + ",1]]").Concat(firmware).Concat(new byte[1]).ToArray();

            // Setting __EVENTTARGET to typelist posts the NL4 selection back before the upload.
            browser.Post("Download.aspx?HomeCol=3", browser.Get("Download.aspx?HomeCol=3"),
                new Dictionary<string, string> { ["__EVENTTARGET"] = "typelist", ["typelist"] = "NL4" });
            Upload(browser, "Download.aspx?HomeCol=3", "NL4-4.2.0.bin", "application/octet-stream", package);
            Assert.Equal("/Download.aspx?HomeCol=3&filename=NL4-4.2.0.bin", browser.Location);
            // Meanwhile another user picks another firmware type; this user's upload keeps its own.
            SiteFixture.AddUser("webadmin2", "Admin-Pass-3", "admin", 0, SiteFixture.Device(2));
            using (var other = new Browser())
            {
                other.Login("webadmin2", "Admin-Pass-3");
                other.Post("Download.aspx?HomeCol=3", other.Get("Download.aspx?HomeCol=3"),
                    new Dictionary<string, string> { ["__EVENTTARGET"] = "typelist", ["typelist"] = "NG3" });
            }
            // The other user's NG3 selection falls between upload and confirm. The confirmation
            // must still act on this user's NL4 upload.
            string confirm = browser.Get("Download.aspx?HomeCol=3&filename=NL4-4.2.0.bin");
            Assert.Contains("The firmware size is:" + package.Length + " byte", confirm);
            browser.Post("Download.aspx?HomeCol=3&filename=NL4-4.2.0.bin", confirm, new Dictionary<string, string> { ["downbtnid"] = "Confirm" });

            Assert.Equal("/Home3.aspx?Manual=NL4", browser.Location);
            // Only the firmware bytes are stored, without the header or the trailing byte.
            Assert.Equal(firmware, File.ReadAllBytes(Path.Combine(UserFolder, "NG2", "S3C.bin")));
            Assert.Equal("4.2.0$$$$$$$$$$$", SiteFixture.Value("select up_firmware_version from multi_user_home_table where user_name = 'webadmin'"));
            Assert.Equal("0$$$$$$$$$$$", SiteFixture.Value("select up_firmware_type from multi_user_home_table where user_name = 'webadmin'"));

            // The user's selected controller is marked for an upgrade with it.
            SiteFixture.AddDevice(SiteFixture.Device(1), "North Gate", "Default", "On", 1);
            DashboardTests.Selected(SiteFixture.Device(1));
            // Running the batch upgrade event from the home page must create an upgrade row for
            // the selected device. Its stored path is normalised with GetFullPath before being
            // compared to the saved file.
            browser.Get("Home3.aspx?batchUpgradeEvent=1");
            Assert.Equal("1", SiteFixture.Value("select operation_type from equipment_upgrade_table where mac = '" + SiteFixture.Device(1) + "'"));
            Assert.Equal(Path.Combine(UserFolder, "NG2", "S3C.bin"), Path.GetFullPath(SiteFixture.Value("select file_path from equipment_upgrade_table where mac = '" + SiteFixture.Device(1) + "'")));
        }
    }

    [Fact]
    public void WrongFirmwareGivesItsMessage()
    {
        using (var browser = Admin())
        {
            // The redirect location starts with '/', so it is trimmed before Get, which takes a
            // relative path.
            Upload(browser, "Download.aspx?HomeCol=3", "notes.txt", "text/plain", new byte[100]);
            Assert.Equal("/Download.aspx?fileError=firmwareError", browser.Location);
            Assert.Contains("The firmware is incorrect, please upload it again.", browser.Get(browser.Location.TrimStart('/')));
            // A .bin name is not enough: 1000 zero bytes under another type's name still redirect
            // to firmwareError.
            Upload(browser, "Download.aspx?HomeCol=3", "NPR-4.2.1.bin", "application/octet-stream", new byte[1000]);
            Assert.Equal("/Download.aspx?fileError=firmwareError", browser.Location);
        }
    }

    [Fact]
    public void AlarmSoundConfirmedIsPlayedAndCancelRemovesIt()
    {
        using (var browser = Admin())
        {
            // Each sound is confirmed in turn, so the home page must play the last one, horn.mp3.
            foreach (string sound in new[] { "bell.mp3", "horn.mp3" })
            {
                Upload(browser, "Download.aspx?Config=1", sound, "audio/mpeg", new byte[1024]);
                string page = "Download.aspx?Config=Success&filename=" + sound;
                browser.Post(page, browser.Get(page), new Dictionary<string, string> { ["downbtnid"] = "Confirm" });
                Assert.Equal("/Configure.aspx?audio=success", browser.Location);
            }
            Assert.Contains("<audio id=\"alarm\" src=\"audio/webadmin_horn.mp3\"", browser.Get("Home3.aspx"));
            Upload(browser, "Download.aspx?Config=1", "notes.txt", "text/plain", new byte[100]);
            Assert.Contains("This file is incorrect. please select audio file.", browser.Get(browser.Location.TrimStart('/')));

            string saved = Path.Combine(SiteFixture.SiteFolder, "audio", "webadmin_siren.mp3");
            // The file is written to the audio folder, with the user name as a prefix, before any
            // confirmation.
            Upload(browser, "Download.aspx?Config=1", "siren.mp3", "audio/mpeg", new byte[2048]);
            Assert.Equal("/Download.aspx?Config=Success&filename=siren.mp3", browser.Location);
            Assert.Equal(2048, new FileInfo(saved).Length);
            string confirm = browser.Get("Download.aspx?Config=Success&filename=siren.mp3");
            Assert.Contains("The audio file size is:2048 byte", confirm);
            // Cancel removes that file and redirects without audio=success.
            browser.Post("Download.aspx?Config=Success&filename=siren.mp3", confirm, new Dictionary<string, string> { ["cancelbtnid"] = "Cancel" });
            Assert.Equal("/Configure.aspx", browser.Location);
            Assert.False(File.Exists(saved));
            // Neither the text file nor the cancelled sound changed the sound played.
            Assert.Contains("<audio id=\"alarm\" src=\"audio/webadmin_horn.mp3\"", browser.Get("Home3.aspx"));
        }
    }
}

/*
 * Tracks one user's firmware download for a named device: a download version, an integer flag and
 * state, a path, the latest version, and three CRC values. The CRCs are kept as strings rather
 * than numbers.
 */
namespace MSMCommon.Model
{
    public class MultiUserUpgradeClass
    {
        public string UserName = "";
        public string DeviceName = "";
        public string DownloadVersion = "";
        public int FirmwareDownloadFlag;
        public int FirmwareDownloadState;
        public string DownloadPath = "";
        public string LatestVersion = "";
        public string Firmware1_CRC = "";
        public string Firmware2_CRC = "";
        public string Firmware3_CRC = "";
    }
}

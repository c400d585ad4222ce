/*
 * Describes a firmware release offered for a device. It holds three firmware paths and three CRC
 * strings numbered one to three, plus the latest version, release date and improvement text, and
 * the download state, flag, version and path.
 */
namespace MSMCommon.Model
{
    public class PromptUpgradeClass
    {
        public string DeviceName = "";
        public string FirmwarePath1 = "";
        public string FirmwarePath2 = "";
        public string FirmwarePath3 = "";
        public string LatestVersion = "";
        public string ReleaseDate = "";
        public string Improvements = "";
        /// <summary>
        /// The download state and flag are plain ints whose meanings are not defined here, and both
        /// start at zero.
        /// </summary>
        public int FimwareDownState;
        public int FimwareDownFlag;
        public string DownloadVersion = "";
        public string FimwareDownPath = "";
        public string Fimware1CRC = "";
        public string Fimware2CRC = "";
        public string Fimware3CRC = "";
    }
}

/*
 * Collects per-user settings keyed by UserName: a center ID and name, a sound byte and audio path,
 * an alert int, sort text, batch-upgrade status, firmware index, version and type, and HomeColum.
 * The class holds no behaviour.
 */
namespace MSMCommon.Model
{
    public class MultiUserHomeClass
    {
        public string UserName = "";
        public string CenterID = "";
        public string CenterName = "";
        public byte EnableSound;
        public string AudioPath = "";
        public int Altert;
        public string SortStatus = "";
        public string SortFlag = "";
        public string BatchUpgradeStatus = "";
        public int UpFirmwareIndex;
        public string UpFirmwareVersion = "";
        public string UpFirmwareType = "";
        public int HomeColum;
    }
}

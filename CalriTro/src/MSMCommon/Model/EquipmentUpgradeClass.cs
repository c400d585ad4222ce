/*
 * Holds one device's upgrade record as public fields: a MAC string, several one-byte upgrade flags
 * and status codes, a firmware file path, a version and a group name. The strings start empty
 * rather than null.
 */
using System;

namespace MSMCommon.Model
{
    public class EquipmentUpgradeClass
    {
        public string MAC = "";
        /// <summary>
        /// None of the byte fields has a range set here, and each one starts at zero until it is
        /// assigned.
        /// </summary>
        public byte SupportUpgradeSign;
        public byte UpgradeSign;
        public byte UpgradeStatus;
        public byte CurrentOperationStatus;
        public byte OperationType;
        public byte DeviceType;
        public string FilePath = "";
        public string Version = "";
        public string GroupName = "";
    }
}

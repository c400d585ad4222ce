/*
 * Gathers one descriptor object per database table into a single holder, and the constructor
 * builds them all at once, so every field is set once construction finishes. Most tables get a
 * single instance, while FPX and M8X each get twenty-four descriptors numbered from 1. The
 * MultiUserConfigureTable descriptor defined in this program is one of them.
 */
namespace IxbeNix
{
    class SQLTableInfo
    {
        public VersionTable VersionTable_Info;
        public NL4Table NL4Table_Info;
        public MCU_IxveliaTable MCU_IxveliaTable_Info;
        public MCU_IxveliaNameTable MCU_IxveliaNameTable_Info;
        /// <summary>
        /// These array sizes must match the loop bound of 24 in the constructor, or some slots stay
        /// null or the loop runs past the end.
        /// </summary>
        public FPXTable[] FPXTable_Info = new FPXTable[24];
        public M8XTable[] M8XTable_Info = new M8XTable[24];
        public NL4DeviceTable NL4DeviceTable_Info;
        public NL4UserRegisterTable NL4UserRegisterTable_Info;
        public EmailSettingTable EmailSettingTable_Info;
        public EquipmentUpgradeTable EquipmentUpgradeTable_Info;
        public FirmwareVersionUpgradeTable FirmwareVersionUpgradeTable_Info;
        public MultiClientManagerTable MultiClientManagerTable_Info;
        public POETable POETable_Info;
        public PDUTable PDUTable_Info;
        public GroupManagerTable GroupManager_Info;
        public MultiUserConfigureTable MultiUserConfigure_Info;

    public SQLTableInfo()
        {
            VersionTable_Info = new VersionTable();                  
            NL4Table_Info = new NL4Table();                          
            MCU_IxveliaTable_Info = new MCU_IxveliaTable();          
            MCU_IxveliaNameTable_Info = new MCU_IxveliaNameTable();  
            // Index i runs from 0 to 23, while the number passed to each constructor runs from 1
            // to 24, so FPXTable_Info[0] is built with 1 and FPXTable_Info[23] with 24.
            for (int i = 0; i < 24; i++)
            {
                FPXTable_Info[i] = new FPXTable(i+1);                     
                M8XTable_Info[i] = new M8XTable(i+1);                     
            }
            NL4DeviceTable_Info = new NL4DeviceTable();              
            NL4UserRegisterTable_Info = new NL4UserRegisterTable();  
            EmailSettingTable_Info = new EmailSettingTable();        
            EquipmentUpgradeTable_Info = new EquipmentUpgradeTable();
            FirmwareVersionUpgradeTable_Info = new FirmwareVersionUpgradeTable();
            MultiClientManagerTable_Info = new MultiClientManagerTable();
            POETable_Info = new POETable();
            PDUTable_Info = new PDUTable();
            GroupManager_Info = new GroupManagerTable();
            // Each SQLTableInfo builds its own descriptor objects, so changing one holder's
            // MultiUserConfigure_Info does not affect another holder.
            MultiUserConfigure_Info = new MultiUserConfigureTable();
        }
    }
}

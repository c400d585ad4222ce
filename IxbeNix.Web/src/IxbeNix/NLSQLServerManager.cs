/*
 * Describes database tables as plain objects. Each table class's constructor fills in a table
 * name, two parallel arrays of column names and SQL column types, and the names of its key
 * columns. SQLTableInfo builds one instance of every table description, including thirty-two
 * numbered FPX and M8X tables. Other code can then read every table layout from a single object
 * without building the descriptions again.
 */
using System;
using System.Net.Sockets;
using MySql.Data.MySqlClient;



using System.Data.SqlClient;
using System.Data.Sql;
using System.Windows.Forms;
using System.Security.Cryptography;




namespace IxbeNix
{
    /// <summary>
    /// Per-user settings table keyed on user_name alone. Its thirteen columns hold a login record
    /// path and count, outgoing mail server settings, and up to four recipient addresses.
    /// </summary>
    class MultiUserConfigureTable
    {
        public string TableName;
        /// <summary>
        /// Column count, which sets the length of both Fields and FieldsType. The two arrays are
        /// parallel, so Fields[i] is created with the type in FieldsType[i].
        /// </summary>
        public Int32 TableFieldSum;
        /// <summary>
        /// Number of leading TableKey entries that hold key column names. TableKey always has two
        /// slots, so this is 1 or 2 in the tables shown.
        /// </summary>
        public Int32 TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public MultiUserConfigureTable()
        {
            TableName = "multi_user_configure_table";
            TableFieldSum = 13;
            TableKeySum = 1;

            // Always two slots whatever TableKeySum is. With a single-column key, the second slot
            // is set to an empty string instead of being left null.
            TableKey = new string[2];
            Fields = new string[TableFieldSum];
            FieldsType = new string[TableFieldSum];

            TableKey[0] = "user_name";
            TableKey[1] = "";

            Fields[0] = "user_name";
            Fields[1] = "login_record_path";
            Fields[2] = "login_count";
            Fields[3] = "send_smtp_server";
            Fields[4] = "send_email";
            Fields[5] = "send_email_password";
            Fields[6] = "tls";
            Fields[7] = "smtp_port";
            Fields[8] = "authentication";
            Fields[9] = "receive_email_address1";
            Fields[10] = "receive_email_address2"; 
            Fields[11] = "receive_email_address3"; 
            Fields[12] = "receive_email_address4"; 

            FieldsType[0] = "varchar(64)";
            FieldsType[1] = "varchar(150)";
            FieldsType[2] = "varchar(20)";
            FieldsType[3] = "varchar(50)";
            FieldsType[4] = "varchar(50)";
            FieldsType[5] = "varchar(512)";
            FieldsType[6] = "varchar(20)";
            FieldsType[7] = "varchar(20)";
            FieldsType[8] = "varchar(20)";
            FieldsType[9] = "varchar(50)";
            FieldsType[10] = "varchar(50)";
            FieldsType[11] = "varchar(50)";
            FieldsType[12] = "varchar(50)";
        }
    }

    /// <summary>
    /// Device event table with a composite key of mac plus date_time, so one device can hold one
    /// row per timestamp. The five event columns each take up to 2048 characters.
    /// </summary>
    class NLDeviceEventTable
    {
        public string TableName;
        public Int32 TableFieldSum;
        public Int32 TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public NLDeviceEventTable()
        {
            TableName = "device_event_table";
            TableFieldSum = 8;
            TableKeySum = 2;

            TableKey = new string[2];
            Fields = new string[TableFieldSum];
            FieldsType = new string[TableFieldSum];

            TableKey[0] = "mac";
            TableKey[1] = "date_time";

            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "site_id";
            Fields[3] = "event1";
            Fields[4] = "event2";
            Fields[5] = "event3";
            Fields[6] = "dev_event1";
            Fields[7] = "dev_event2";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
            FieldsType[2] = "varchar(50)";
            FieldsType[3] = "varchar(2048)";
            FieldsType[4] = "varchar(2048)";
            FieldsType[5] = "varchar(2048)";
            FieldsType[6] = "varchar(2048)";
            FieldsType[7] = "varchar(2048)";
        }
    }

    /// <summary>
    /// Holds one description object per table, all created in the constructor, so no field is null
    /// once construction finishes.
    /// </summary>
    class SQLTableInfo
    {
        public VersionTable VersionTable_Info;
        public AlertTable AlertTable_Info;
        public NL4Table NL4Table_Info;
        public MCU_IxveliaTable MCU_IxveliaTable_Info;
        public MCU_IxveliaNameTable MCU_IxveliaNameTable_Info;
        /// <summary>
        /// Fixed at 32 entries, and the constructor loop fills every slot, so indices 0 to 31 are
        /// never null after construction.
        /// </summary>
        public FPXTable[] FPXTable_Info = new FPXTable[32];
        public M8XTable[] M8XTable_Info = new M8XTable[32];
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
        public NLDeviceEventTable NLDeviceEvent_Info;

        public SQLTableInfo()
        {
            VersionTable_Info = new VersionTable();
            AlertTable_Info = new AlertTable();
            NL4Table_Info = new NL4Table();
            MCU_IxveliaTable_Info = new MCU_IxveliaTable();
            MCU_IxveliaNameTable_Info = new MCU_IxveliaNameTable();
            for (Int32 i = 0; i < 32; i++)
            {
                // Table numbers start at 1, so slot 0 is built with 1 and slot 31 with 32; the
                // same number goes to the FPX and the M8X table in each slot.
                FPXTable_Info[i] = new FPXTable(i + 1);
                M8XTable_Info[i] = new M8XTable(i + 1);
               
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
            MultiUserConfigure_Info = new MultiUserConfigureTable();
            NLDeviceEvent_Info = new NLDeviceEventTable();
        }
    }
}

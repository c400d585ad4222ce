/*
 * Lays out prompt_upgrade_table as fourteen columns keyed on device_name. Fields and FieldsType
 * are filled index for index in the constructor.
 */
using System.Web;

namespace IxbeNix
{
    class FirmwareVersionUpgradeTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public FirmwareVersionUpgradeTable()
        {
            TableName = "prompt_upgrade_table";
            TableFieldSum = 14;
            // The single key, device_name, is also Fields[0]. TableKey[1] is left empty to fill
            // the two-slot array.
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[14];
            FieldsType = new string[14];

            TableKey[0] = "device_name";
            TableKey[1] = "";
            Fields[0] = "device_name";
            Fields[1] = "firmware_path_1";
            Fields[2] = "firmware_path_2";
            Fields[3] = "firmware_path_3";
            Fields[4] = "latest_version";
            Fields[5] = "release_date";
            Fields[6] = "improvements";
            Fields[7] = "download_version";
            Fields[8] = "fimware_down_state";
            Fields[9] = "fimware_down_flag";
            Fields[10] = "fimware_down_path";

            // These last three columns bring the count to 14. Another column would need
            // TableFieldSum and both array sizes raised together.
            Fields[11] = "fimware1_crc";
            Fields[12] = "fimware2_crc";
            Fields[13] = "fimware3_crc";


            FieldsType[0] = "varchar(32)";
            FieldsType[1] = "varchar(150)";
            FieldsType[2] = "varchar(150)";
            FieldsType[3] = "varchar(150)";
            FieldsType[4] = "varchar(64)";
            FieldsType[5] = "varchar(32)";
            FieldsType[6] = "varchar(512)";
            FieldsType[7] = "varchar(64)";
            // Indices 8 and 9 are the only integer columns here and use the two-part "int(11),int"
            // form. The rest are single varchar types.
            FieldsType[8] = "int(11),int";
            FieldsType[9] = "int(11),int";
            FieldsType[10] = "varchar(150)";

            FieldsType[11] = "varchar(32)";
            FieldsType[12] = "varchar(32)";
            FieldsType[13] = "varchar(32)";
        }
    }
}

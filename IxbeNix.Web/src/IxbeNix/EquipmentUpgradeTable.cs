/*
 * Lays out equipment_upgrade_table, keyed by the mac column. It holds ten column names in Fields,
 * with the matching type string in FieldsType at the same index.
 */
using System.Web;

namespace IxbeNix
{
    class EquipmentUpgradeTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public EquipmentUpgradeTable()
        {
            TableName = "equipment_upgrade_table";
            TableFieldSum = 10;
            // There is one key, so only TableKey[0] is set to a column name. TableKey[1] stays an
            // empty placeholder to fill the fixed two-slot array.
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[10];
            FieldsType = new string[10];

            TableKey[0] = "mac";
            TableKey[1] = "";
            Fields[0] = "mac";
            Fields[1] = "support_upgrade_sign";
            Fields[2] = "upgrade_sign";
            Fields[3] = "upgrade_status";
            Fields[4] = "file_path";
            Fields[5] = "version";
            Fields[6] = "current_operation_status";
            Fields[7] = "operation_type";
            Fields[8] = "device_type";
            Fields[9] = "group_name";
           

            FieldsType[0] = "varchar(50)";
            // Integer types carry two comma-separated parts, e.g. "tinyint(4),tinyint", while
            // varchar columns carry one. Indices 0, 4, 5 and 9 are the text columns here.
            FieldsType[1] = "tinyint(4),tinyint";
            FieldsType[2] = "tinyint(4),tinyint";
            FieldsType[3] = "tinyint(4),tinyint";
            FieldsType[4] = "varchar(100)";
            FieldsType[5] = "varchar(50)";
            FieldsType[6] = "tinyint(4),tinyint";
            FieldsType[7] = "tinyint(4),tinyint";
            FieldsType[8] = "tinyint(4),tinyint";
            FieldsType[9] = "varchar(10)";
        }
    }
}

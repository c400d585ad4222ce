/*
 * Lays out mcu_name_table as fifteen varchar(50) columns keyed on mac. Each Fields entry is paired
 * by index with a FieldsType entry.
 */
using System.Web;

namespace IxbeNix
{
    class MCU_IxveliaNameTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public MCU_IxveliaNameTable()
        {
            TableName = "mcu_name_table";
            TableFieldSum = 15;
            // There is one key. TableKey[0] names mac, which is also Fields[0], and TableKey[1]
            // stays an empty placeholder.
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[15];
            FieldsType = new string[15];


            TableKey[0] = "mac";
            TableKey[1] = "";
            Fields[0] = "mac";
            Fields[1] = "status_name";
            Fields[2] = "version_name";
            Fields[3] = "enclosure_temperature_name";
            // Positions follow mcu_table's column order, offset by one because there is no
            // date_time column here. Index k here sits where index k + 1 sits in mcu_table; for
            // example, system_version is at 12 here and at 13 there.
            Fields[4] = "external_temperature";
            Fields[5] = "current_sensor1_name";
            Fields[6] = "current_sensor2_name";
            Fields[7] = "adc1_name";
            Fields[8] = "adc2_name";
            Fields[9] = "external_event_name";
            Fields[10] = "control1_name";
            Fields[11] = "control2_name";
            Fields[12] = "system_version";
            Fields[13] = "current_sensor3_name";
            Fields[14] = "current_sensor4_name";

            // Every column is varchar(50). Unlike mcu_table, there is no datetime or group_name
            // column.
            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "varchar(50)";
            FieldsType[2] = "varchar(50)";
            FieldsType[3] = "varchar(50)";
            FieldsType[4] = "varchar(50)";
            FieldsType[5] = "varchar(50)";
            FieldsType[6] = "varchar(50)";
            FieldsType[7] = "varchar(50)";
            FieldsType[8] = "varchar(50)";
            FieldsType[9] = "varchar(50)";
            FieldsType[10] = "varchar(50)";
            FieldsType[11] = "varchar(50)";
            FieldsType[12] = "varchar(50)";
            FieldsType[13] = "varchar(50)";
            FieldsType[14] = "varchar(50)";
           
        }
    }

    
}

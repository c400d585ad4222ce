/*
 * Lays out mcu_table as seventeen columns keyed on mac and date_time. The type text for each
 * column is kept in FieldsType at the same index as its name in Fields.
 */
using System.Web;

namespace IxbeNix
{
    class MCU_IxveliaTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public MCU_IxveliaTable()
        {
            TableName = "mcu_table";
            TableFieldSum = 17;
            TableKeySum = 2;
            TableKey = new string[2];
            Fields = new string[17];
            FieldsType = new string[17];


            // Both key slots are used, and they match the first two columns in order.
            TableKey[0] = "mac";
            TableKey[1] = "date_time";
            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "status";
            Fields[3] = "version";
            Fields[4] = "enclosure_temperature";
            Fields[5] = "external_temperature";
            Fields[6] = "current_sense1";
            Fields[7] = "current_sense2";
            Fields[8] = "adc1_reading";
            Fields[9] = "adc2_reading";
            Fields[10] = "external_event";
            Fields[11] = "control1";
            Fields[12] = "control2";
            Fields[13] = "system_version";
            // current_sense3 and current_sense4 come after system_version rather than next to
            // current_sense1 and current_sense2. Their indices are therefore 14 and 15.
            Fields[14] = "current_sense3";
            Fields[15] = "current_sense4";
            Fields[16] = "group_name";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
            // status is the widest column at varchar(1000). The other readings are varchar(50).
            FieldsType[2] = "varchar(1000)";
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
            FieldsType[15] = "varchar(50)";
            // group_name, the last column at index 16, is varchar(10). It has the same type in
            // every other table here that carries it.
            FieldsType[16] = "varchar(10)";

        }
    }

   
}

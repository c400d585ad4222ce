/*
 * Lays out one of a numbered family of 23-column tables whose name is built from the constructor
 * argument, keyed on mac plus date_time. The constructor fills the name, the counts and the
 * parallel Fields and FieldsType arrays. Index i of one array matches index i of the other, so
 * both must be edited together.
 */
using System.Web;

namespace IxbeNix
{
    class FPXTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public FPXTable(int lindex)
        {
            // The index is concatenated as decimal text with no range check. For example, 3 gives
            // "fp3_table" and -1 gives "fp-1_table".
            TableName = "fp" + lindex + "_table";
            TableFieldSum = 23;
            // There are two key columns, so both TableKey slots name a column. They match
            // Fields[0] and Fields[1] in the same order.
            TableKeySum = 2;
            TableKey = new string[2];
            // This array is sized from the same literal 23 as TableFieldSum. Adding a column means
            // raising the counter and both array sizes together.
            Fields = new string[23];
            FieldsType = new string[23];


            TableKey[0] = "mac";
            TableKey[1] = "date_time";
            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "model_number";
            Fields[3] = "version";
            Fields[4] = "system_fault_status";
            Fields[5] = "system_fault_detail";
            Fields[6] = "ac_fault_satus";
            Fields[7] = "fai_status";
            Fields[8] = "output_latching_on_fai";

            Fields[9] = "output_voltage";
            Fields[10] = "output_current";
            Fields[11] = "input_ac_voltage";
            Fields[12] = "battery_voltage";
            Fields[13] = "battary_charge_current";
            Fields[14] = "total_power_up_time";

            Fields[15] = "ac_fault_total";
            Fields[16] = "system_fault_total";
            Fields[17] = "battery_electric_quantity_state";
            Fields[18] = "battery_runtime_test_total";

            Fields[19] = "battery_runtime_test_failed_total";
            Fields[20] = "required_battery_runtime";
            Fields[21] = "required_actual_standby";
            Fields[22] = "battery_install_time";

            // Only date_time is typed datetime. Every other column, including the voltage, current
            // and total readings from index 9 on, is stored as varchar text of length 20 or 50.
            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
            FieldsType[2] = "varchar(50)";
            FieldsType[3] = "varchar(50)";
            FieldsType[4] = "varchar(50)";
            FieldsType[5] = "varchar(50)";
            FieldsType[6] = "varchar(20)";
            FieldsType[7] = "varchar(20)";
            FieldsType[8] = "varchar(50)";

            FieldsType[9] = "varchar(50)";
            FieldsType[10] = "varchar(50)";
            FieldsType[11] = "varchar(50)";
            FieldsType[12] = "varchar(50)";
            FieldsType[13] = "varchar(50)";
            FieldsType[14] = "varchar(50)";

            FieldsType[15] = "varchar(20)";
            FieldsType[16] = "varchar(20)";
            FieldsType[17] = "varchar(50)";
            FieldsType[18] = "varchar(20)";

            FieldsType[19] = "varchar(20)";
            FieldsType[20] = "varchar(50)";
            FieldsType[21] = "varchar(50)";
            FieldsType[22] = "varchar(50)";

        }
    }
}

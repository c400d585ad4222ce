/*
 * Describes the layout of one numbered fire cabinet status table: its name, its two key columns,
 * and 23 column names with their MySQL types. Fields and FieldsType are parallel arrays, so index
 * i in each describes the same column. Their order matches the members of FPxClass one to one.
 */
using System;

namespace IxbeNix
{//--IxbeNix
    class FPXTable
    {//消防柜/箱表格
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        /// <summary>
        /// lindex is used only in the table name; for example, 3 gives fp3_table.
        /// </summary>
        public FPXTable(int lindex)
        {
            TableName = "fp" + Convert.ToString(lindex) + "_table";
            // TableFieldSum and TableKeySum hold the same counts as the Fields and TableKey arrays
            // allocated below, so changing an array length means changing the matching count too.
            TableFieldSum = 23;
            TableKeySum = 2;

            TableKey = new string[2];
            Fields = new string[23];
            FieldsType = new string[23];


            // The key is made of two columns, mac and date_time.
            TableKey[0] = "mac";
            TableKey[1] = "date_time";

            Fields[0] = "mac";		//MAC Address
            Fields[1] = "date_time";  //Date Time
            Fields[2] = "model_number";//FX00-000000
            Fields[3] = "version"; //00.00.00
            Fields[4] = "system_fault_status";//00-00-00-00
            Fields[5] = "system_fault_detail";//For half byte for one bit
            Fields[6] = "ac_fault_satus"; //0//Normal 1: AC fault
            Fields[7] = "fai_status"; //0//Normal  1: FAI
            Fields[8] = "output_latching_on_fai";//0//Non-Latching   1: Latching
            Fields[9] = "output_voltage";//000.0V
            Fields[10] = "output_current";//000.0V
            Fields[11] = "input_ac_voltage";//000.0V
            Fields[12] = "battery_voltage";//000.0V
            Fields[13] = "battary_charge_current";//000.0V
            Fields[14] = "total_power_up_time";//00000000H00000001H

            // Indices 15 to 22 map to the FPxClass members AC_FaultTotal through
            // BatteryInstallTime, in the same order.
            Fields[15] = "ac_fault_total";
            Fields[16] = "system_fault_total"; //数柜的不显示
            // C3系列箱体特有部分（C3系列箱体不显示，增加数柜显示）
            Fields[17] = "battery_electric_quantity_state";
            Fields[18] = "battery_runtime_test_total";
            Fields[19] = "battery_runtime_test_failed_total";
            Fields[20] = "required_battery_runtime";
            Fields[21] = "required_actual_standby";
            Fields[22] = "battery_install_time";

            // date_time is the only datetime column; every other column is varchar of length 20 or
            // 50.
            FieldsType[0] = "varchar(50)";//user not null
            FieldsType[1] = "datetime";                  //default X
            FieldsType[2] = "varchar(50)";                  //default X
            FieldsType[3] = "varchar(50)";      //default X
            FieldsType[4] = "varchar(50)";      //default X
            FieldsType[5] = "varchar(50)";      //default X
            FieldsType[6] = "varchar(20)";      //default X
            FieldsType[7] = "varchar(20)";      //default X
            FieldsType[8] = "varchar(50)";      //default X
            FieldsType[9] = "varchar(50)";      //default X
            FieldsType[10] = "varchar(50)";      //default X
            FieldsType[11] = "varchar(50)";      //default X
            FieldsType[12] = "varchar(50)";      //default X        
            FieldsType[13] = "varchar(50)";      //default X
            FieldsType[14] = "varchar(50)";      //default X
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

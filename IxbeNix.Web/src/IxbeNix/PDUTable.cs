/*
 * Lays out pdu_table, keyed on mac and date_time, as 19 fixed columns followed by eight channel
 * blocks of ten columns each. The constructor writes the fixed columns one by one, then a loop
 * fills each block into Fields and FieldsType at matching indices. As a result, the two arrays
 * describe the same column at every position.
 */
using System.Web;

namespace IxbeNix
{
    class PDUTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public PDUTable()
        {
            TableName = "pdu_table";
            // The count is 99 = 19 fixed + 8 channels × 10. TableFieldSum and both array sizes use
            // this literal, and they must change together with the loop bound and stride.
            TableFieldSum = 99;
            TableKeySum = 2;
            TableKey = new string[2];
            Fields = new string[99];
            FieldsType = new string[99];

            TableKey[0] = "mac";
            TableKey[1] = "date_time";

            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "status";
            Fields[3] = "firmware_version";
            Fields[4] = "mcu_version";
            Fields[5] = "ac1";
            Fields[6] = "ac2";
            Fields[7] = "event1";
            Fields[8] = "event2";
            Fields[9] = "event3";
            Fields[10] = "event4";
            Fields[11] = "dc1";
            Fields[12] = "dc2";
            Fields[13] = "dc3";
            Fields[14] = "dc4";
            Fields[15] = "internal_temperature";
            Fields[16] = "external_temperature";
            Fields[17] = "humidity";
            Fields[18] = "group_name";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
            FieldsType[2] = "varchar(1000)";
            FieldsType[3] = "varchar(32)";
            FieldsType[4] = "varchar(32)";
            FieldsType[5] = "varchar(16)";
            FieldsType[6] = "varchar(16)";
            FieldsType[7] = "varchar(16)";
            FieldsType[8] = "varchar(16)";
            FieldsType[9] = "varchar(16)";
            FieldsType[10] = "varchar(16)";
            FieldsType[11] = "varchar(8)";
            FieldsType[12] = "varchar(8)";
            FieldsType[13] = "varchar(8)";
            FieldsType[14] = "varchar(8)";
            FieldsType[15] = "varchar(8)";
            FieldsType[16] = "varchar(8)";
            FieldsType[17] = "varchar(8)";
            // group_name closes the fixed part at index 18, just before the first channel block.
            FieldsType[18] = "varchar(10)";

            

            // Channel i (0 to 7) takes indices 19 + 10i through 28 + 10i, so blocks sit end to end
            // with no gap. For i = 0 this fills 19..28, and for i = 7 it fills 89..98, the last
            // slot.
            for (int i = 0; i < 8; i++)
            {
                // Suffixes start at 0, so the first name column is channel_name_0 at 19, and
                // channel_name_7 is at 89.
                Fields[19 + i * 10] = "channel_name_" + i;
                Fields[20 + i * 10] = "channel_activeenergy_" + i;
                Fields[21 + i * 10] = "channel_pfactor_" + i;
                Fields[22 + i * 10] = "channel_priority_" + i;
                Fields[23 + i * 10] = "channel_enable_" + i;
                Fields[24 + i * 10] = "channel_voltage_" + i;
                Fields[25 + i * 10] = "channel_current_" + i;
                Fields[26 + i * 10] = "channel_power_" + i;
                Fields[27 + i * 10] = "channel_cyclecount_" + i;
                Fields[28 + i * 10] = "channel_output_" + i;

                // Within each block, the name is varchar(32), the output column is varchar(16),
                // and the eight columns in between are varchar(8).
                FieldsType[19 + i * 10] = "varchar(32)";
                FieldsType[20 + i * 10] = "varchar(8)";
                FieldsType[21 + i * 10] = "varchar(8)";
                FieldsType[22 + i * 10] = "varchar(8)";
                FieldsType[23 + i * 10] = "varchar(8)";
                FieldsType[24 + i * 10] = "varchar(8)";
                FieldsType[25 + i * 10] = "varchar(8)";
                FieldsType[26 + i * 10] = "varchar(8)";
                FieldsType[27 + i * 10] = "varchar(8)";
                FieldsType[28 + i * 10] = "varchar(16)";
            }

        }
    }
}

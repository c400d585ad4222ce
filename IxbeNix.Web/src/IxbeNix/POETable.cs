/*
 * Lays out poe_table, keyed on mac and date_time, as 11 fixed columns followed by 32 channel
 * blocks of twelve columns each. The fixed columns are written one by one. A loop then fills each
 * block at the same indices in Fields and FieldsType.
 */
using System.Web;

namespace IxbeNix
{
    class POETable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public POETable()
        {
            TableName = "poe_table";
            // The count is 395 = 11 fixed + 32 channels × 12, matching the loop's bound and
            // stride. This count and both array sizes must move together.
            TableFieldSum = 395;
            TableKeySum = 2;
            TableKey = new string[2];
            Fields = new string[395];
            FieldsType = new string[395];

            TableKey[0] = "mac";
            TableKey[1] = "date_time";

            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "status";
            Fields[3] = "firmware_version";
            Fields[4] = "mcu_version";
            Fields[5] = "battery_status";
            Fields[6] = "battery_voltage";
            Fields[7] = "ac_status";
            Fields[8] = "model";
            Fields[9] = "total_power";
            // group_name at index 10 ends the fixed columns, so the first channel block starts at
            // 11.
            Fields[10] = "group_name";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
            FieldsType[2] = "varchar(1000)";
            FieldsType[3] = "varchar(32)";
            FieldsType[4] = "varchar(32)";
            FieldsType[5] = "varchar(16)";
            FieldsType[6] = "varchar(16)";
            FieldsType[7] = "varchar(16)";
            FieldsType[8] = "varchar(32)";
            FieldsType[9] = "varchar(16)";
            FieldsType[10] = "varchar(10)";

            // Channel i (0 to 31) fills 11 + 12i through 22 + 12i. For i = 0 this covers 11..22,
            // and for i = 31 it covers 383..394, the last slot, with no gaps between blocks.
            for( int i = 0; i<32;i++)
            {
                // Suffixes start at 0, so channel_output_31 is at 22 + 12 × 31 = 394.
                Fields[11 + i * 12] = "channel_name_" + i;
                Fields[12 + i * 12] = "channel_signed_" + i;
                Fields[13 + i * 12] = "channel_display_" + i;
                Fields[14 + i * 12] = "channel_class_" + i;
                Fields[15 + i * 12] = "channel_priority_" + i;
                Fields[16 + i * 12] = "channel_enable_" + i;
                Fields[17 + i * 12] = "channel_excontrol_" + i;
                Fields[18 + i * 12] = "channel_voltage_" + i;
                Fields[19 + i * 12] = "channel_current_" + i;
                Fields[20 + i * 12] = "channel_power_" + i;
                Fields[21 + i * 12] = "channel_fai_" + i;
                Fields[22 + i * 12] = "channel_output_" + i;

                // Within each block, the name is varchar(32), the next eight columns are
                // varchar(8), and power, fai and output are varchar(16).
                FieldsType[11 + i * 12] = "varchar(32)";
                FieldsType[12 + i * 12] = "varchar(8)";
                FieldsType[13 + i * 12] = "varchar(8)";
                FieldsType[14 + i * 12] = "varchar(8)";
                FieldsType[15 + i * 12] = "varchar(8)";
                FieldsType[16 + i * 12] = "varchar(8)";
                FieldsType[17 + i * 12] = "varchar(8)";
                FieldsType[18 + i * 12] = "varchar(8)";
                FieldsType[19 + i * 12] = "varchar(8)";
                FieldsType[20 + i * 12] = "varchar(16)";
                FieldsType[21 + i * 12] = "varchar(16)";
                FieldsType[22 + i * 12] = "varchar(16)";
            }

        }
    }
}

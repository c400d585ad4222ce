/*
 * Lays out one of a numbered family of 67-column tables named from the constructor argument, keyed
 * on mac and date_time. After three leading columns, the constructor lays out eight groups of
 * eight numbered columns in a fixed block order. FieldsType repeats that layout index for index.
 * Because Fields[i] and FieldsType[i] describe the same column, inserting a column means shifting
 * every later index in both arrays.
 */
using System.Web;

namespace IxbeNix
{
    class M8XTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public M8XTable(int lindex)
        {
            // The index goes between underscores as decimal text with no range check. For example,
            // 2 gives "m8_2_table", unlike the "fp2_table" form of the FP family.
            TableName = "m8_" + lindex + "_table";
            // The count is 67 = 3 leading columns + 8 groups of 8. TableFieldSum and both array
            // sizes use the same literal and must change together.
            TableFieldSum = 67;
            TableKeySum = 2;
            TableKey = new string[2];
            Fields = new string[67];
            FieldsType = new string[67];

            // Both key slots are used, and they match Fields[0] and Fields[1] in order.
            TableKey[0] = "mac";
            TableKey[1] = "date_time";

            Fields[0] = "mac";
            Fields[1] = "date_time";
            Fields[2] = "version";

            // A column in group g (0 for zone_description through 7 for zone_status) with number n
            // from 1 to 8 sits at index 3 + 8g + (n - 1). For example, voltage_5 has g = 1 and n =
            // 5, giving 3 + 8 + 4 = 15.
            Fields[3] = "zone_description_1";
            Fields[4] = "zone_description_2";
            Fields[5] = "zone_description_3";
            Fields[6] = "zone_description_4";
            Fields[7] = "zone_description_5";
            Fields[8] = "zone_description_6";
            Fields[9] = "zone_description_7";
            Fields[10] = "zone_description_8";

            // Numbering inside each group starts at 1, so suffix n lives at the group's start
            // index plus n - 1. The voltage columns run from 11 to 18.
            Fields[11] = "voltage_1";
            Fields[12] = "voltage_2";
            Fields[13] = "voltage_3";
            Fields[14] = "voltage_4";
            Fields[15] = "voltage_5";
            Fields[16] = "voltage_6";
            Fields[17] = "voltage_7";
            Fields[18] = "voltage_8";

            // current_1 to current_8 fill 19 to 26, because the group starts at 3 + 8 × 2 = 19.
            Fields[19] = "current_1";
            Fields[20] = "current_2";
            Fields[21] = "current_3";
            Fields[22] = "current_4";
            Fields[23] = "current_5";
            Fields[24] = "current_6";
            Fields[25] = "current_7";
            Fields[26] = "current_8";

            Fields[27] = "power_1";
            Fields[28] = "power_2";
            Fields[29] = "power_3";
            Fields[30] = "power_4";
            Fields[31] = "power_5";
            Fields[32] = "power_6";
            Fields[33] = "power_7";
            Fields[34] = "power_8";

            Fields[35] = "power_ready_1";
            Fields[36] = "power_ready_2";
            Fields[37] = "power_ready_3";
            Fields[38] = "power_ready_4";
            Fields[39] = "power_ready_5";
            Fields[40] = "power_ready_6";
            Fields[41] = "power_ready_7";
            Fields[42] = "power_ready_8";

            // control_input_n is at 42 + n, so control_input_8 lands at 50.
            Fields[43] = "control_input_1";
            Fields[44] = "control_input_2";
            Fields[45] = "control_input_3";
            Fields[46] = "control_input_4";
            Fields[47] = "control_input_5";
            Fields[48] = "control_input_6";
            Fields[49] = "control_input_7";
            Fields[50] = "control_input_8";

            // fai_state_1 to fai_state_8 occupy 51 to 58. This is the one group typed varchar(20)
            // below; every other group is varchar(50).
            Fields[51] = "fai_state_1";
            Fields[52] = "fai_state_2";
            Fields[53] = "fai_state_3";
            Fields[54] = "fai_state_4";
            Fields[55] = "fai_state_5";
            Fields[56] = "fai_state_6";
            Fields[57] = "fai_state_7";
            Fields[58] = "fai_state_8";

            // The last group ends at index 66, the final slot of the 67-element arrays. A ninth
            // group would run past them.
            Fields[59] = "zone_status_1";
            Fields[60] = "zone_status_2";
            Fields[61] = "zone_status_3";
            Fields[62] = "zone_status_4";
            Fields[63] = "zone_status_5";
            Fields[64] = "zone_status_6";
            Fields[65] = "zone_status_7";
            Fields[66] = "zone_status_8";

            // Types are written in the same group order as the names, and only index 1 is
            // datetime.
            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";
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
            FieldsType[15] = "varchar(50)";
            FieldsType[16] = "varchar(50)";
            FieldsType[17] = "varchar(50)";
            FieldsType[18] = "varchar(50)";

            FieldsType[19] = "varchar(50)";
            FieldsType[20] = "varchar(50)";
            FieldsType[21] = "varchar(50)";
            FieldsType[22] = "varchar(50)";
            FieldsType[23] = "varchar(50)";
            FieldsType[24] = "varchar(50)";
            FieldsType[25] = "varchar(50)";
            FieldsType[26] = "varchar(50)";

            FieldsType[27] = "varchar(50)";
            FieldsType[28] = "varchar(50)";
            FieldsType[29] = "varchar(50)";
            FieldsType[30] = "varchar(50)";
            FieldsType[31] = "varchar(50)";
            FieldsType[32] = "varchar(50)";
            FieldsType[33] = "varchar(50)";
            FieldsType[34] = "varchar(50)";

            FieldsType[35] = "varchar(50)";
            FieldsType[36] = "varchar(50)";
            FieldsType[37] = "varchar(50)";
            FieldsType[38] = "varchar(50)";
            FieldsType[39] = "varchar(50)";
            FieldsType[40] = "varchar(50)";
            FieldsType[41] = "varchar(50)";
            FieldsType[42] = "varchar(50)";

            FieldsType[43] = "varchar(50)";
            FieldsType[44] = "varchar(50)";
            FieldsType[45] = "varchar(50)";
            FieldsType[46] = "varchar(50)";
            FieldsType[47] = "varchar(50)";
            FieldsType[48] = "varchar(50)";
            FieldsType[49] = "varchar(50)";
            FieldsType[50] = "varchar(50)";

            // These eight entries must stay aligned with Fields[51] to Fields[58]. Shifting them
            // would give the fai_state columns the length meant for another group.
            FieldsType[51] = "varchar(20)";
            FieldsType[52] = "varchar(20)";
            FieldsType[53] = "varchar(20)";
            FieldsType[54] = "varchar(20)";
            FieldsType[55] = "varchar(20)";
            FieldsType[56] = "varchar(20)";
            FieldsType[57] = "varchar(20)";
            FieldsType[58] = "varchar(20)";

            FieldsType[59] = "varchar(50)";
            FieldsType[60] = "varchar(50)";
            FieldsType[61] = "varchar(50)";
            FieldsType[62] = "varchar(50)";
            FieldsType[63] = "varchar(50)";
            FieldsType[64] = "varchar(50)";
            FieldsType[65] = "varchar(50)";
            FieldsType[66] = "varchar(50)";

        }
    }


}

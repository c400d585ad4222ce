/*
 * Lays out nl4_device_query_table as nineteen columns keyed on mac alone. Names and types are
 * filled into index-matched arrays.
 */
using System.Web;

namespace IxbeNix
{
    class NL4DeviceTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public NL4DeviceTable()
        {
            TableName = "nl4_device_query_table";
            TableFieldSum = 19;
            // Only mac is a key, even though date_time sits at Fields[1]. The FP, M8, MCU, PDU and
            // POE tables key on both columns.
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[19];
            FieldsType = new string[19];

            TableKey[0] = "mac";
            TableKey[1] = "";
            Fields[0] = "mac";
            Fields[1] = "date_time";
            // Indices 2 to 9 and 10 to 17 form two parallel runs over the same eight names, fp
            // through sd8. The dev_ run sits 8 places after the plain run; for example, m8_status
            // is at 3 and dev_m8_status at 11.
            Fields[2] = "fp_status";
            Fields[3] = "m8_status";
            Fields[4] = "channel_status";
            Fields[5] = "sd16_status";
            Fields[6] = "sd4_status";
            Fields[7] = "b150_status";
            Fields[8] = "nib_status";
            Fields[9] = "sd8_status";
            Fields[10] = "dev_fp_status";
            Fields[11] = "dev_m8_status";
            Fields[12] = "dev_channel_status";
            Fields[13] = "dev_sd16_status";
            Fields[14] = "dev_sd4_status";
            Fields[15] = "dev_b150_status";
            Fields[16] = "dev_nib_status";
            Fields[17] = "dev_sd8_status";
            Fields[18] = "dev_portbit";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "datetime";

            // The plain status columns and dev_portbit use the two-part "bigint(20),bigint" form.
            // Their dev_ counterparts are varchar(512).
            FieldsType[2] = "bigint(20),bigint";
            FieldsType[3] = "bigint(20),bigint";
            FieldsType[4] = "bigint(20),bigint";
            FieldsType[5] = "bigint(20),bigint";
            FieldsType[6] = "bigint(20),bigint";
            FieldsType[7] = "bigint(20),bigint";
            FieldsType[8] = "bigint(20),bigint";
            FieldsType[9] = "bigint(20),bigint";
            FieldsType[10] = "varchar(512)";
            FieldsType[11] = "varchar(512)";
            FieldsType[12] = "varchar(512)";
            FieldsType[13] = "varchar(512)";
            FieldsType[14] = "varchar(512)";
            FieldsType[15] = "varchar(512)";
            FieldsType[16] = "varchar(512)";
            FieldsType[17] = "varchar(512)";
            FieldsType[18] = "bigint(20),bigint";
        }
    }
}

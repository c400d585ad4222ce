/*
 * Lays out nl4_table as twenty-two columns keyed on mac. Fields and FieldsType are filled so that
 * each index names one column and its type.
 */
using System.Web;

namespace IxbeNix
{
    class NL4Table
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public NL4Table()
        {
            TableName = "nl4_table";
            TableFieldSum = 22;
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[22];
            FieldsType = new string[22];


            // The key column mac is Fields[2], not Fields[0], because vpn_ip and wan_ip come
            // first. The key's position in Fields therefore differs from its key slot here.
            TableKey[0] = "mac";
            TableKey[1] = "";
            Fields[0] = "vpn_ip";
            Fields[1] = "wan_ip";
            Fields[2] = "mac";
            Fields[3] = "port";
            Fields[4] = "http_status";
            Fields[5] = "ipv4";
            Fields[6] = "client_id";
            Fields[7] = "site_id";
            Fields[8] = "status";
            Fields[9] = "fai";
            Fields[10] = "nl4_version";
            Fields[11] = "nl4_connect_status";
            Fields[12] = "hash_key";
            Fields[13] = "https_port";
            Fields[14] = "execution_status";
            // connect_time and offline_time, at indices 15 and 16, are the only datetime columns
            // in this table.
            Fields[15] = "connect_time";
            Fields[16] = "offline_time";
            Fields[17] = "flash_state";
            Fields[18] = "device_state";
            Fields[19] = "device_type";
            Fields[20] = "group_name";
            Fields[21] = "iframe";

            // Integer columns appear as two comma-separated parts, such as "int(11),int" at index
            // 3 and "tinyint(4),tinyint" at 17, 19 and 21. Text and datetime columns carry one
            // part.
            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "varchar(50)";
            FieldsType[2] = "varchar(50)";
            FieldsType[3] = "int(11),int";
            FieldsType[4] = "int(11),int";
            FieldsType[5] = "varchar(50)";
            FieldsType[6] = "varchar(50)";
            FieldsType[7] = "varchar(50)";
            FieldsType[8] = "int(11),int";
            FieldsType[9] = "int(11),int";
            FieldsType[10] = "varchar(50)";
            FieldsType[11] = "varchar(50)";

            FieldsType[12] = "varchar(50)";
            FieldsType[13] = "int(11),int";
            FieldsType[14] = "int(11),int";

            FieldsType[15] = "datetime";

            FieldsType[16] = "datetime";

            FieldsType[17] = "tinyint(4),tinyint";

            FieldsType[18] = "int(11),int";
            FieldsType[19] = "tinyint(4),tinyint";
            // group_name is varchar(10) here, as in the other tables that carry it.
            FieldsType[20] = "varchar(10)";

            FieldsType[21] = "tinyint(4),tinyint";
        }
    }
}

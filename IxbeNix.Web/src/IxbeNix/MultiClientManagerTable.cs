/*
 * Lays out multi_client_table as four columns keyed on user_name, using parallel name and type
 * arrays.
 */
using System.Web;

namespace IxbeNix
{
    class MultiClientManagerTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public MultiClientManagerTable()
        {
            TableName = "multi_client_table";
            TableFieldSum = 4;
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[4];
            FieldsType = new string[4];

            TableKey[0] = "user_name";
            TableKey[1] = "";
            Fields[0] = "user_name";
            Fields[1] = "select_type";
            Fields[2] = "mac_group_1";
            Fields[3] = "mac_group_2";


            // user_name is varchar(64) and select_type uses the two-part "int(11),int" form. The
            // two mac_group columns are varchar(32730), far wider than any other column in these
            // tables.
            FieldsType[0] = "varchar(64)";
            FieldsType[1] = "int(11),int";
            FieldsType[2] = "varchar(32730)";
            FieldsType[3] = "varchar(32730)";
        }
    }
}

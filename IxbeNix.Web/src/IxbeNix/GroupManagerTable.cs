/*
 * Lays out group_manage_table with four columns and a two-column key. Names and types are filled
 * as parallel arrays.
 */
using System.Web;

namespace IxbeNix
{
    class GroupManagerTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public GroupManagerTable()
        {
            TableName = "group_manage_table";
            TableFieldSum = 4;
            TableKeySum = 2;
            TableKey = new string[2];
            Fields = new string[4];
            FieldsType = new string[4];

            // The key order is user, then id. This is the reverse of their order in Fields, where
            // id is index 0 and user is index 3.
            TableKey[0] = "user";
            TableKey[1] = "id";
            Fields[0] = "id";
            Fields[1] = "name";
            Fields[2] = "description";
            Fields[3] = "user";

            FieldsType[0] = "int(11),int";
            FieldsType[1] = "varchar(10)";
            FieldsType[2] = "varchar(64)";
            FieldsType[3] = "varchar(64)";
        }
    }
}

/*
 * Lays out nl4_user_register_table as five columns keyed on user_name, held as index-matched name
 * and type arrays.
 */
using System.Web;

namespace IxbeNix
{
    class NL4UserRegisterTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public NL4UserRegisterTable()
        {
            TableName = "nl4_user_register_table";
            TableFieldSum = 5;
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[5];
            FieldsType = new string[5];

            // The key is user_name at Fields[1]. mac, at Fields[0], is a plain column here, unlike
            // the tables keyed on mac.
            TableKey[0] = "user_name";
            TableKey[1] = "";
            Fields[0] = "mac";
            Fields[1] = "user_name";
            Fields[2] = "password";
            Fields[3] = "verify_password";
            Fields[4] = "authorization";

            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "varchar(50)";
            // password and verify_password are both varchar(512), the widest columns in this
            // table.
            FieldsType[2] = "varchar(512)";
            FieldsType[3] = "varchar(512)";
            FieldsType[4] = "varchar(50)";
            
        }
    }
}

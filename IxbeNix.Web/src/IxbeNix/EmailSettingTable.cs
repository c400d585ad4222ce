/*
 * Defines the eleven-column email_setting_table. The constructor fills a name, the counts and the
 * parallel column-name and column-type arrays, so Fields[i] always pairs with FieldsType[i].
 */
using System.Web;

namespace IxbeNix
{
    class EmailSettingTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public EmailSettingTable()
        {
            TableName = "email_setting_table";
            TableFieldSum = 11;
            // There are zero key columns, so both TableKey slots below stay empty strings. Every
            // other table in this set names at least one key.
            TableKeySum = 0;
            TableKey = new string[2];
            Fields = new string[11];
            FieldsType = new string[11];

            TableKey[0] = "";
            TableKey[1] = "";
            Fields[0] = "send_smtp_server";
            Fields[1] = "send_email";
            Fields[2] = "send_email_password";
            Fields[3] = "tls";
            Fields[4] = "smtp_port";
            Fields[5] = "authentication";
            Fields[6] = "send_period";
            Fields[7] = "receive_email_address1";
            Fields[8] = "receive_email_address2";
            Fields[9] = "receive_email_address3";
            Fields[10] = "receive_email_address4";

            // Each type here is a single varchar(n) text with no comma-separated second part.
            // Integer columns elsewhere read like "int(11),int" instead.
            FieldsType[0] = "varchar(50)";
            FieldsType[1] = "varchar(50)";
            FieldsType[2] = "varchar(512)";
            FieldsType[3] = "varchar(20)";
            FieldsType[4] = "varchar(20)";
            FieldsType[5] = "varchar(20)";
            FieldsType[6] = "varchar(20)";
            FieldsType[7] = "varchar(50)";
            FieldsType[8] = "varchar(50)";
            FieldsType[9] = "varchar(50)";
            FieldsType[10] = "varchar(50)";
        }
    }
}

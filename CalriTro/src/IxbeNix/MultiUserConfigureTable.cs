/*
 * Describes one database table as plain data: its name, its key column, and thirteen column names
 * paired by index with their SQL column types. Fields[i] and FieldsType[i] always describe the
 * same column, so both arrays can be walked together with one index up to TableFieldSum.
 */
namespace IxbeNix
{
    class MultiUserConfigureTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        /// <summary>
        /// TableKey has two slots, but TableKeySum is 1, so only slot 0 names a key column and slot
        /// 1 stays an empty string.
        /// </summary>
        public string[] TableKey = new string[2];
        public string[] Fields = new string[13];
        public string[] FieldsType = new string[13];

        public MultiUserConfigureTable()
        {
            TableName = "multi_user_configure_table";

            // This count matches the thirteen entries filled below and the size of both arrays, so
            // adding a column means growing Fields, FieldsType and this count together.
            TableFieldSum = 13;
            TableKeySum = 1;

            TableKey[0] = "user_name";                       //主键
            TableKey[1] = "";                                //辅主键

            Fields[0] = "user_name";                        //用户唯一标识码（无重复）
            FieldsType[0] = "varchar(64)";

            Fields[1] = "login_record_path";                //设备登录采集路径
            FieldsType[1] = "varchar(150)";

            Fields[2] = "login_count";                      //登录计数
            // Counters, flags and ports such as this one are stored as varchar(20) text, not as
            // numeric columns.
            FieldsType[2] = "varchar(20)";

            Fields[3] = "send_smtp_server";                 //用户信箱发送服务器地址
            FieldsType[3] = "varchar(50)";

            Fields[4] = "send_email";                       //用户发送信箱地址
            FieldsType[4] = "varchar(50)";

            Fields[5] = "send_email_password";              //用户发送信箱密码
            // At 512 characters, this is the widest column in the table, far wider than the
            // 50-character address columns.
            FieldsType[5] = "varchar(512)";

            Fields[6] = "tls";                              //Transport Layer Security 安全传输
            FieldsType[6] = "varchar(20)";

            Fields[7] = "smtp_port";                        //Simple Mail Transfer Protocol 简易邮件传输协议端口
            FieldsType[7] = "varchar(20)";

            Fields[8] = "authentication";                   //验证
            FieldsType[8] = "varchar(20)";

            Fields[9] = "receive_email_address1";           //接收信箱地址1
            FieldsType[9] = "varchar(50)";

            Fields[10] = "receive_email_address2";          //接收信箱地址2
            FieldsType[10] = "varchar(50)";

            Fields[11] = "receive_email_address3";           //接收信箱地址3
            FieldsType[11] = "varchar(50)";

            Fields[12] = "receive_email_address4";           //接收信箱地址4
            FieldsType[12] = "varchar(50)";
        }
    }
}

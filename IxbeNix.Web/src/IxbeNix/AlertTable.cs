/*
 * Defines the two-column alert_enable_table. The table name, one key column and index-matched
 * arrays of column names and type text are all fixed in the constructor.
 */
using System.Web;

namespace IxbeNix
{
    class AlertTable
    {
        public string TableName;
        public int TableFieldSum;
        public int TableKeySum;
        /// <summary>
        /// The array always has two slots, and slots past TableKeySum hold empty strings. Here only
        /// index 0 names a key, id, which is Fields[1] rather than Fields[0].
        /// </summary>
        public string[] TableKey;
        public string[] Fields;
        public string[] FieldsType;

        public AlertTable()
        {
            TableName = "alert_enable_table";
            TableFieldSum = 2;
            TableKeySum = 1;
            TableKey = new string[2];
            Fields = new string[2];
            FieldsType = new string[2];

            TableKey[0] = "id";
            TableKey[1] = "";
            Fields[0] = "alert_sbit";
            Fields[1] = "id";

            FieldsType[0] = "int(11),int";
            FieldsType[1] = "int(11),int";
        }
    }
}

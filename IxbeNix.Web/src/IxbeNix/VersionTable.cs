/*
 * Describes the version table's schema as parallel arrays of column names and column types, with
 * id as the single key.
 */
namespace IxbeNix
{
    class VersionTable
    {
        //一般DB table
        public string TableName;       //Table 名稱
        public int TableFieldSum;      //欄位數量
        public int TableKeySum;        //key欄位數量
        public string[] TableKey;      //key欄位名稱
        public string[] Fields;        //欄位名稱
        public string[] FieldsType;    //欄位type名稱

        public VersionTable()
        {
            TableName = "version";
            TableFieldSum = 4;
            TableKeySum = 1;
            // TableKey has two slots while TableKeySum is 1, so only the first holds a key and the
            // second stays empty.
            TableKey = new string[2];
            Fields = new string[4];
            FieldsType = new string[4];


            TableKey[0] = "id";
            TableKey[1] = "";
  
            Fields[0] = "table_version";
            Fields[1] = "nl4_version";
            Fields[2] = "soft_version";
            Fields[3] = "id";
            
      
            // Fields and FieldsType match by index; some type entries hold two comma-separated
            // forms, such as int(11) and int.
            FieldsType[0] = "int(11),int";
            FieldsType[1] = "varchar(50)";
            FieldsType[2] = "varchar(50)";
            FieldsType[3] = "int(11),int";
        }

    }
}

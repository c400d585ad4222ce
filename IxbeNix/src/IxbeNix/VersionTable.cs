namespace IxbeNix
{	//--IxbeNix

	/// <summary>
	/// TableKeySum is 0 and both key slots are empty, so this table declares no key columns.
	/// Fields[i] pairs with FieldsType[i], and TableFieldSum must equal both array lengths.
	/// </summary>
	class VersionTable   //版本表
	{
		public string TableName;
		public int TableFieldSum;
		public int TableKeySum;
		public string[] TableKey;
		public string[] Fields;
		public string[] FieldsType;

		public VersionTable()
		{
			TableName = "version";
			TableFieldSum = 3;
			TableKeySum = 0;
			TableKey = new string[2];
			Fields = new string[3]; 
			FieldsType = new string[3]; 
		
			TableKey[0] = "";  
			TableKey[1] = ""; 
			Fields[0] = "table_version";//int	//default 0  //int
			Fields[1] = "nl4_version";//char(50)
			Fields[2] = "soft_version";//char(50)
	
			FieldsType[0] = "int(11),int";		//user not null
			FieldsType[1] = "varchar(50)";	//default X
			FieldsType[2] = "varchar(50)";	//default X
		}

	}
}

namespace IxbeNix
{	//--IxbeNix

	/// <summary>
	/// Two key columns, mac and date_time. Fields[i] pairs with FieldsType[i], and TableFieldSum
	/// must equal both array lengths, 17. The field order matches MicroControlUnitClass.
	/// </summary>
	class MCU_IxveliaTable    //MCU状态表
	{
		public string TableName;
		public int TableFieldSum;
		public int TableKeySum;
		public string[] TableKey;
		public string[] Fields;
		public string[] FieldsType;
		
		public MCU_IxveliaTable()
		{
			TableName = "mcu_table";
			TableFieldSum = 17;
			TableKeySum = 2;
			TableKey = new string[2];
			Fields = new string[17]; 
			FieldsType = new string[17]; 
		
			TableKey[0] = "mac";  
			TableKey[1] = "date_time"; 

			Fields[0] = "mac";		//MAC Address
			Fields[1] = "date_time"; 	//Date Time
			Fields[2] = "status";		//Status
			Fields[3] = "version";		//you xian exchanged  00.00.11
			Fields[4] = "enclosure_temperature";	//机箱温度
			Fields[5] = "external_temperature";	//外部短路
			Fields[6] = "current_sense1";		//1->	
			Fields[7] = "current_sense2";		//1->	
			Fields[8] = "adc1_reading";		//1->	
			Fields[9] = "adc2_reading";		//1->	
			Fields[10] = "external_event";		//yi xian wei  0->no 1->yes grounding
			Fields[11] = "control1";		//yi xian wei  0->anus -> negtive 3->normal open
			Fields[12] = "control2";		//yi xian wei  0->anus -> negtive 3->normal open
			Fields[13] = "system_version";		//you xian wei xversion
			//++ Special case ++
			//MCU PDU ONLY 2017/6/5
			Fields[14] = "current_sense3";		//1->
			Fields[15] = "current_sense4";		//1->
			//
			Fields[16] = "group_name";


			FieldsType[0] = "varchar(50)";			//user not null
			FieldsType[1] = "datetime";	//default X
			// status allows up to 1000 characters, while every other text column here allows 50,
			// or 10 for group_name.
			FieldsType[2] = "varchar(1000)";	//default X
			FieldsType[3] = "varchar(50)";	//default X
			FieldsType[4] = "varchar(50)";	//default X
			FieldsType[5] = "varchar(50)";	//default X
			FieldsType[6] = "varchar(50)";	//default X
			FieldsType[7] = "varchar(50)";	//default X
			FieldsType[8] = "varchar(50)";	//default X
			FieldsType[9] = "varchar(50)";	//default X
			FieldsType[10] = "varchar(50)";	//default X
			FieldsType[11] = "varchar(50)";	//default X
			FieldsType[12] = "varchar(50)";	//default X
			FieldsType[13] = "varchar(50)";	//default X
			FieldsType[14] = "varchar(50)";	//default X
			FieldsType[15] = "varchar(50)";	//default X
			FieldsType[16] = "varchar(10)";	//default X
		}

	}
}

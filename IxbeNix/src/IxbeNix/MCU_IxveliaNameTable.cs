namespace IxbeNix
{	//--IxbeNix

	/// <summary>
	/// Keyed by mac only, with 15 fields that are all varchar(50) and follow the
	/// MicroControlUnitNameClass order. Two columns lack the _name suffix: external_temperature and
	/// system_version. Queries must use them as spelled.
	/// </summary>
	class MCU_IxveliaNameTable   //MCU名称表
	{
		public string TableName;
		public int TableFieldSum;
		public int TableKeySum;
		public string[] TableKey;
		public string[] Fields;
		public string[] FieldsType;
	
		public MCU_IxveliaNameTable()
		{
			TableName = "mcu_name_table";
			TableFieldSum = 15;
			TableKeySum = 1;
			TableKey = new string[2];
			Fields = new string[15]; 
			FieldsType = new string[15]; 

			TableKey[0] = "mac";  
			TableKey[1] = ""; 

			Fields[0] = "mac";		//MAC Address
			Fields[1] = "status_name";  
			Fields[2] = "version_name"; 
			Fields[3] = "enclosure_temperature_name";	//机箱温度
			Fields[4] = "external_temperature";	//外部短路
			Fields[5] = "current_sensor1_name";		
			Fields[6] = "current_sensor2_name";		
			Fields[7] = "adc1_name";		
			Fields[8] = "adc2_name";		
			Fields[9] = "external_event_name";		//yi xian wei  0->no 1->yes grounding
			Fields[10] = "control1_name";		//yi xian wei  0->anus -> negtive 3->normal open
			Fields[11] = "control2_name";		//yi xian wei  0->anus -> negtive 3->normal open
			Fields[12] = "system_version";		//you xian wei xversion
			//++ Special case ++
			//MCU PDU ONLY 2017/6/5
			Fields[13] = "current_sensor3_name";		//1->
			Fields[14] = "current_sensor4_name";		//1->

	
			FieldsType[0] = "varchar(50)";			//user not null
			FieldsType[1] = "varchar(50)";	//default X
			FieldsType[2] = "varchar(50)";	//default X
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
		}
	}
}

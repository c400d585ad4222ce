/*
 * Describes the nl4_table layout: 22 column names with parallel MySQL type strings, keyed on mac.
 * The column order matches the members of NL4StructClass one to one, with device_state at the
 * position of DeviceExpirationState.
 */
namespace IxbeNix
{	//--IxbeNix

	class NL4Table    //nl4表
	{
		public string TableName;
		public int TableFieldSum;
		public int TableKeySum;
		public string[] TableKey;
		public string[] Fields;
		public string[] FieldsType;
	
		public NL4Table()
		{
			TableName = "nl4_table";
			TableFieldSum = 22;
			// A TableKeySum of 1 marks only TableKey[0], mac, as a key, even though TableKey has
			// two slots.
			TableKeySum = 1;
			TableKey = new string[2];
			Fields = new string[22]; 
			FieldsType = new string[22]; 
		
			TableKey[0] = "mac";  
			TableKey[1] = ""; 

			// mac sits at index 2 here, not at index 0 as in FPXTable.
			Fields[0] = "vpn_ip";//vpn ip
			Fields[1] = "wan_ip";//wan ip
			Fields[2] = "mac";	//mac地址
			Fields[3] = "port";//端口号
			Fields[4] = "http_status";
			Fields[5] = "ipv4";
			Fields[6] = "client_id";
			Fields[7] = "site_id";
			Fields[8] = "status";//int
			Fields[9] = "fai";//2 bits  //first bit :PC first bit :remote
			Fields[10] = "nl4_version";  //2017/3/16
			Fields[11] = "nl4_connect_status";
			Fields[12] = "hash_key";
			Fields[13] = "https_port";
            Fields[14] = "execution_status";
            Fields[15] = "connect_time";
            Fields[16] = "offline_time";
			Fields[17] = "flash_state"; //指示灯状態asignal light state
			//2017/11/18
			Fields[18] = "device_state";   //设备是否更换和非原始檢測state alarming value 2 Modification 
			//2018/5/10
			Fields[19] = "device_type";
			Fields[20] = "group_name";
			//2018/6/23
			Fields[21] = "iframe";       

			FieldsType[0] = "varchar(50)";		//user not null
			FieldsType[1] = "varchar(50)";	//default X
			FieldsType[2] = "varchar(50)";	//default X
			// Integer columns carry two comma-separated spellings, such as "int(11),int", while
			// varchar and datetime columns carry one.
			FieldsType[3] = "int(11),int";//int size = 11;    //default 0
			FieldsType[4] = "int(11),int";//int size = 11;    //default 0
			FieldsType[5] = "varchar(50)";								
			FieldsType[6] = "varchar(50)";								
			FieldsType[7] = "varchar(50)";								
			FieldsType[8] = "int(11),int";//int 
			FieldsType[9] = "int(11),int";//int  
			FieldsType[10] = "varchar(50)";  
			FieldsType[11] = "varchar(50)";  
			FieldsType[12] = "varchar(50)";
			FieldsType[13] = "int(11),int";
            FieldsType[14] = "int(11),int";   //default -1;
            FieldsType[15] = "datetime";
            FieldsType[16] = "datetime";
			// flash_state, device_type and iframe use tinyint, and NL4StructClass holds each of
			// these as a byte.
			FieldsType[17] = "tinyint(4),tinyint";//tinyint(255)
			//2017/11/18
			FieldsType[18] = "int(11),int";//int size = 11;    //default 0
			//2018/5/10
			FieldsType[19] = "tinyint(4),tinyint";   
			FieldsType[20] = "varchar(10)";	
			//2018/6/23
			FieldsType[21] = "tinyint(4),tinyint";
		}

	}
}

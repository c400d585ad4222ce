/*
 * Reads, deletes and inserts timestamped device records in per-number MySQL tables named
 * b150_N_table and nib_N_table, and creates and checks for nib_N_table. Every method starts with
 * the same guard on the shared DatabaseConnection: if it is null the method returns at once, and
 * if it reports Closed it is closed and set to null. Each method builds its SQL from the table
 * number and a time formatted to whole seconds, and passes the mac and field values as parameters.
 * Queries map a fixed column order into B150TablexClass or NIBTablexClass objects, and
 * MySqlException failures are written out through printfDatabaseErrorDiary. The restricted NIB add
 * combines a query, deletes and a plain add so that a device's row count stays under a limit.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.OleDb;



using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FarPoint.Web.Spread;



/*                                                                       */
/*  資料庫操作作業                                                       */
/*                                                                       */

public partial class DatabaseOperationClass
{
/*
.-------------------[B150 儲存 table 函數]--------------------.
*/
	//刪除資料庫中B150表格資料
	public Int32 deleteB150TablexData( Int32 table_num, string mac, DateTime datatime )
	{
		// Returns the number of rows removed by an exact match on mac and timestamp. It returns 0
		// when there is no usable connection, mac is null or empty, nothing matches, or a
		// MySqlException is logged.
		Int32 query_num = 0;
		
		// A null connection means no work; every method in this class opens with this same early
		// exit.
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			// A Closed connection is closed again and the field is nulled, so this call and every
			// later call in the class leave at the null check until DatabaseConnection is assigned
			// again.
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		/* 檢查資料合法性 */
		if( ( mac != null ) && ( mac != "" ) )
		{
			// The time is written into the SQL text without its fraction of a second, so
			// 14:05:07.900 is sent as 14:05:07 and only a row stored at that whole second can
			// match.
			MySqlCommand DatabaseCommand = new MySqlCommand("delete from b150_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")  + "'" , DatabaseConnection);
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			try
			{
				// The affected-row count is passed back unchanged, so callers can tell a removal
				// (1 or more) from no match (0).
				query_num = DatabaseCommand.ExecuteNonQuery();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}
		
		return query_num;
	}//end of deleteB150TablexData
	//刪除資料庫中B150表格資料
	public Int32 deleteB150TablexData( Int32 table_num, DateTime datatime, string mac )
	{
		// Takes the same argument types as the overload above, in swapped order, but removes every
		// row for mac strictly older than datatime instead of one exact second. Swapping the
		// arguments at a call site silently switches which delete runs.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;

		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( ( mac == null ) || ( mac == "" ) )
			return query_num;
		
		/* 進行操作 */
		MySqlCommand DatabaseCommand = new MySqlCommand("delete from b150_" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")  + "' and mac = @mac" , DatabaseConnection);
		// Only mac is bound as a parameter; the table number and the cutoff time are already part
		// of the command text.
		DatabaseCommand.Parameters.AddWithValue("@mac", mac);
		try
		{
			query_num = DatabaseCommand.ExecuteNonQuery();
		}
		catch( MySqlException mysql_error )
		{
            printfDatabaseErrorDiary(mysql_error.ToString());
			query_num = 0;
		}
		
		return query_num;
	}//end of deleteB150TablexData
	//查詢資料庫中B150表格資料
	public Int32 queryB150TablexData( Int32 table_num, string mac, ref List<B150TablexClass> struct_class_list )
	{
		// Appends one B150TablexClass per row for mac to the caller's list, oldest first, without
		// clearing the list, and returns how many were appended. Unlike the delete methods, an
		// empty mac is accepted; only null is refused.
		Int32 query_num = 0;
		B150TablexClass B150_data = null;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
			// The select order fixes the reader indexes used below: 0 mac, 1 date_time, 2 version,
			// then 3 to 10 for the eight reading fields.
			string command_string = "select ";
			command_string += "mac, date_time, version ";
			command_string += ", input_voltage";
			command_string += ", input_current";
			command_string += ", input_power";
			command_string += ", output_voltage";
			command_string += ", output_current";
			command_string += ", output_power";
			command_string += ", fai_state ";
			command_string += ", zone_status ";

			command_string += " from b150_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					B150_data = new B150TablexClass();

					B150_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					B150_data.DateTime = DatabaseReader.GetDateTime(1);
					B150_data.Version = DatabaseReader.GetString(2);

					// Indexing restarts at 3 for each row and every GetString post-increments it,
					// so InputVoltage reads column 3 and ZoneStatus column 10. Adding a column to
					// the select list shifts every read after it.
					query_column = 3;
					B150_data.InputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.InputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.InputPower = DatabaseReader.GetString(query_column++);
					B150_data.OutputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.OutputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.OutputPower = DatabaseReader.GetString(query_column++);
					B150_data.FAI_State = DatabaseReader.GetString(query_column++);
					B150_data.ZoneStatus = DatabaseReader.GetString(query_column++);
					
					struct_class_list.Add( B150_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				// On a MySqlException the count is reset to 0, but objects already appended during
				// this call remain in the list, so the returned number and the growth of the list
				// can differ.
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryB150TablexData
	//查詢資料庫中B150表格資料
	public Int32 queryB150TablexData( Int32 table_num, string mac, ref List<B150TablexClass> struct_class_list, DateTime start_time, DateTime end_time  )
	{
		// Same mapping as the overload above, limited to rows whose date_time lies between
		// start_time and end_time. SQL BETWEEN includes both ends, and it matches nothing when
		// start_time is later than end_time.
		Int32 query_num = 0;
		B150TablexClass B150_data = null;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
			string command_string = "select ";
			command_string += "mac, date_time, version ";
			command_string += ", input_voltage";
			command_string += ", input_current";
			command_string += ", input_power";
			command_string += ", output_voltage";
			command_string += ", output_current";
			command_string += ", output_power";
			command_string += ", fai_state ";
			command_string += ", zone_status ";

			// Both bounds lose any fraction of a second before they are compared, in the same
			// format the other methods use.
			command_string += " from b150_" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					B150_data = new B150TablexClass();

					B150_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					B150_data.DateTime = DatabaseReader.GetDateTime(1);
					B150_data.Version = DatabaseReader.GetString(2);

					query_column = 3;
					B150_data.InputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.InputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.InputPower = DatabaseReader.GetString(query_column++);
					B150_data.OutputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.OutputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.OutputPower = DatabaseReader.GetString(query_column++);
					B150_data.FAI_State = DatabaseReader.GetString(query_column++);
					B150_data.ZoneStatus = DatabaseReader.GetString(query_column++);

					struct_class_list.Add( B150_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryB150TablexData
	//查詢資料庫中B150表格資料
    public Int32 queryB150TablexData(Int32 table_num, string mac, string sort, ref List<B150TablexClass> struct_class_list)
	{
		// Same as the first list overload, except that the caller picks ascending or descending
		// time order through sort.
		Int32 query_num = 0;
        B150TablexClass B150_data = null;

		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		// sort is pasted straight into ORDER BY, so only the exact upper-case strings ASC and DESC
		// get past this point. "asc", null or any other value returns 0 before the database is
		// touched.
		switch( sort )
		{
			case "ASC":
			case "DESC":
				break;
			default:
				return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
			string command_string = "select ";
			command_string += "mac, date_time, version ";
			command_string += ", input_voltage";
			command_string += ", input_current";
			command_string += ", input_power";
			command_string += ", output_voltage";
			command_string += ", output_current";
			command_string += ", output_power";
			command_string += ", fai_state ";
			command_string += ", zone_status ";
			
			command_string += " from b150_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort;
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					B150_data = new B150TablexClass();

					B150_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					B150_data.DateTime = DatabaseReader.GetDateTime(1);
					B150_data.Version = DatabaseReader.GetString(2);

					query_column = 3;
					B150_data.InputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.InputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.InputPower = DatabaseReader.GetString(query_column++);
					B150_data.OutputVoltage = DatabaseReader.GetString(query_column++);
					B150_data.OutputCurrent = DatabaseReader.GetString(query_column++);
					B150_data.OutputPower = DatabaseReader.GetString(query_column++);
					B150_data.FAI_State = DatabaseReader.GetString(query_column++);
					B150_data.ZoneStatus = DatabaseReader.GetString(query_column++);

					struct_class_list.Add( B150_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
                printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryB150TablexData
	//查詢資料庫中B150表格資料
    public Int32 queryB150TablexData(Int32 table_num, string mac, DateTime datatime, ref B150TablexClass struct_class)
	{
		// Fills the caller's existing object from the first row matching mac at the exact second
		// and returns 1, or returns 0 when nothing matches. On 0, struct_class keeps whatever it
		// held before, so check the return value first. struct_class must be non-null because its
		// fields are assigned directly.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
			string command_string = "select ";
			command_string += "mac, date_time, version ";
			command_string += ", input_voltage";
			command_string += ", input_current";
			command_string += ", input_power";
			command_string += ", output_voltage";
			command_string += ", output_current";
			command_string += ", output_power";
			command_string += ", fai_state ";
			command_string += ", zone_status ";
			
			command_string += " from b150_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				// Only one row is read. Rows that share mac and second all tie on date_time, so
				// the ORDER BY does not decide which of them is returned.
				if( DatabaseReader.Read() )
				{
					struct_class.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					struct_class.DateTime = DatabaseReader.GetDateTime(1);
					struct_class.Version = DatabaseReader.GetString(2);

					query_column = 3;
					struct_class.InputVoltage = DatabaseReader.GetString(query_column++);
					struct_class.InputCurrent = DatabaseReader.GetString(query_column++);
					struct_class.InputPower = DatabaseReader.GetString(query_column++);
					struct_class.OutputVoltage = DatabaseReader.GetString(query_column++);
					struct_class.OutputCurrent = DatabaseReader.GetString(query_column++);
					struct_class.OutputPower = DatabaseReader.GetString(query_column++);
					struct_class.FAI_State = DatabaseReader.GetString(query_column++);
					struct_class.ZoneStatus = DatabaseReader.GetString(query_column++);

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
                printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryB150TablexData
	//查詢資料庫中B150表格資料
	public Int32 queryB150TablexData( Int32 table_num, string mac, DateTime datatime, string sort, ref B150TablexClass struct_class )
	{
		// Single-record variant with a caller-chosen sort. The sort is validated before mac, so a
		// bad sort returns 0 even when mac is null.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		switch( sort )
		{
			case "ASC":
			case "DESC":
				break;
			default:
				return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
			string command_string = "select ";
			command_string += "mac, date_time, version";
			command_string += ", input_voltage";
			command_string += ", input_current";
			command_string += ", input_power";
			command_string += ", output_voltage";
			command_string += ", output_current";
			command_string += ", output_power";
			command_string += ", fai_state";
			command_string += ", zone_status";
			
			command_string += " from b150_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				if( DatabaseReader.Read() )
				{
					struct_class.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					struct_class.DateTime = DatabaseReader.GetDateTime(1);
					struct_class.Version = DatabaseReader.GetString(2);
					
					query_column = 3;
					struct_class.InputVoltage = DatabaseReader.GetString(query_column++);
					struct_class.InputCurrent = DatabaseReader.GetString(query_column++);
					struct_class.InputPower = DatabaseReader.GetString(query_column++);
					struct_class.OutputVoltage = DatabaseReader.GetString(query_column++);
					struct_class.OutputCurrent = DatabaseReader.GetString(query_column++);
					struct_class.OutputPower = DatabaseReader.GetString(query_column++);
					struct_class.FAI_State = DatabaseReader.GetString(query_column++);
					struct_class.ZoneStatus = DatabaseReader.GetString(query_column++);

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryB150TablexData
	
    /// <summary>
    /// Creates nib_N_table with mac, date_time, version and seven varchar(16) fields. It returns 1
    /// without a usable connection and 2 on a MySqlException, such as the table already existing.
    /// Otherwise it returns whatever ExecuteNonQuery reports, cast to byte.
    /// </summary>
    public byte createNIBTablexDataTable(Int32 table_num)
    {
        byte erro_state = 1;
		if( DatabaseConnection == null )
			return erro_state;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return erro_state;
		}
		
		try
		{
            string command_string = "create table nib_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50) ";
            
            command_string += ", Event  varchar(16)";
            command_string += ", EnclosureTemperature  varchar(16)";
            command_string += ", ExternalTemperature  varchar(16)";
            command_string += ", Humidity  varchar(16)";
            command_string += ", ADC1  varchar(16)";
            command_string += ", ADC2  varchar(16)";
            command_string += ", ADC3  varchar(16)";
			
			// The composite key allows one row per device per second, so a second insert for the
			// same mac within the same second fails in addNIBTablexData with code 3.
			command_string += ", primary key(mac, date_time))";
			

			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			erro_state = (byte)DatabaseCommand.ExecuteNonQuery();
		}
		catch( MySqlException mysql_error )
		{
			printfDatabaseErrorDiary(mysql_error.ToString());
			erro_state = 2;
		}
		
		return erro_state;
	}//end of createNIBTablexDataTable
	/// <summary>
	/// Returns 0 when nib_N_table exists, 1 when it is not found or there is no usable connection,
	/// and 2 when the lookup throws a MySqlException.
	/// </summary>
	public byte isNIBTablexDataTable(Int32 table_num)
	{
		byte erro_state = 1;
		if( DatabaseConnection == null )
			return erro_state;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return erro_state;
		}

		try
		{
			MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'nib_" + table_num.ToString() + "_table'", DatabaseConnection);
			MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
			// LIKE treats "_" as a single-character wildcard, so the pattern can match other
			// names. The first returned name must equal the exact table name before 0 is reported.
			if( ( DatabaseReader.Read() ) && ( DatabaseReader.IsDBNull(0) == false ) && ( DatabaseReader.GetString(0) == ( "nib_" + table_num.ToString() + "_table" ) ) )
			{
				erro_state = 0;
			}
			DatabaseReader.Close();
		}
		catch( MySqlException mysql_error )
		{
			printfDatabaseErrorDiary(mysql_error.ToString());
			erro_state = 2;
		}

		return erro_state;
	}//end of isNIBTablexDataTable
	//新增NIB表格資料
	public byte addNIBTablexData(Int32 table_num, NIBTablexClass struct_data)
	{
		// Inserts one NIB row and returns 0 when exactly one row was affected. It returns 1 for a
		// null struct_data or no usable connection, 2 for any other affected count, and 3 on a
		// MySqlException such as a duplicate mac and second.
		byte erro_state = 1;
		if( DatabaseConnection == null )
			return erro_state;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return erro_state;
		}
		
		/* 檢查資料合法性 */
		if( struct_data != null )
		{
			string command_string = "insert into nib_" + table_num.ToString() + "_table ";
			command_string += "(";
			command_string += "mac, date_time, version ";
			
			command_string += ", Event";
			command_string += ", EnclosureTemperature";
			command_string += ", ExternalTemperature";
			command_string += ", Humidity";
			command_string += ", ADC1";
			command_string += ", ADC2";
			command_string += ", ADC3 ";
			
			
			command_string += ")";
			
			command_string += " value(";
			command_string += "@mac";
			// The timestamp goes into the text at whole-second precision; every other value is
			// bound as a parameter below.
			command_string += ",'" + struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
			command_string += ",@version";
			
			command_string += ",@event";
			command_string += ",@enclosure_temperature";
			command_string += ",@external_temperature";
			command_string += ",@humidity";
			command_string += ",@adc1";
			command_string += ",@adc2";
			command_string += ",@adc3";
			
			command_string += ")";
			
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			// Null string fields are stored as empty strings, so a later query reads them back as
			// "" rather than null.
			DatabaseCommand.Parameters.AddWithValue("@mac", struct_data.MAC_Address ?? "");
			DatabaseCommand.Parameters.AddWithValue("@version", struct_data.Version ?? "");
			DatabaseCommand.Parameters.AddWithValue("@event", struct_data.Event ?? "");
			DatabaseCommand.Parameters.AddWithValue("@enclosure_temperature", struct_data.EnclosureTemperature ?? "");
			DatabaseCommand.Parameters.AddWithValue("@external_temperature", struct_data.ExternalTemperature ?? "");
			DatabaseCommand.Parameters.AddWithValue("@humidity", struct_data.Humidity ?? "");
			// ADC must hold at least three entries; indexes 0 to 2 map to columns ADC1 to ADC3.
			DatabaseCommand.Parameters.AddWithValue("@adc1", struct_data.ADC[0] ?? "");
			DatabaseCommand.Parameters.AddWithValue("@adc2", struct_data.ADC[1] ?? "");
			DatabaseCommand.Parameters.AddWithValue("@adc3", struct_data.ADC[2] ?? "");
			try
			{
				if( DatabaseCommand.ExecuteNonQuery() == 1 )
					erro_state = 0;
				else
					erro_state = 2;
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				erro_state = 3;
			}
		}

		return erro_state;
	}//end of addNIBTablexData
	//新增NIB表格資料
	public byte addNIBTablexData(Int32 table_num, string restrict_mac, UInt32 restrict_number, NIBTablexClass struct_data)
	{
		// Inserts struct_data while keeping rows for restrict_mac within restrict_number, deleting
		// entries first when the limit is reached. The limit counts rows for restrict_mac, not for
		// struct_data.MAC_Address. The result is the insert's code only; delete results are not
		// checked.
		byte erro_state = 1;
        // The buffer is twice the limit and each slot is pre-filled with a new object, so the
        // query below can write into any of them.
        NIBTablexClass[] deleteNIBTablexClass = new NIBTablexClass[restrict_number * 2];
		
		for( int i = 0; i < ( restrict_number * 2 ); i++ )
            deleteNIBTablexClass[i] = new NIBTablexClass();
		
		// query_num is the number of rows queryNIBTablexData reports for restrict_mac, and their
		// values are written into the buffer.
		UInt32 query_num = (UInt32)queryNIBTablexData(table_num, restrict_mac, ref deleteNIBTablexClass);
		// Below the limit, or with no stored rows, a plain insert is enough.
		if( query_num < restrict_number || query_num == 0 )
		{
			erro_state = addNIBTablexData(table_num, struct_data);
		}
		else
		{
			// Removes enough rows to leave room for one more. For example, with restrict_number 5
			// and query_num 7, 7 - 5 + 1 = 3 entries are deleted, leaving 4, and the insert brings
			// the count to 5. At exactly 5 stored rows, one is deleted.
			query_num = query_num - restrict_number;
			query_num = query_num + 1;
			
			for( UInt32 i = 0; i < query_num; i++ )
			{
				// Each delete matches the exact mac and second of buffer entries 0, 1, 2 and so
				// on, so which rows go depends on the order the query wrote them into the buffer.
				deleteNIBTablexData(table_num, deleteNIBTablexClass[i].MAC_Address, deleteNIBTablexClass[i].DateTime);
			}

			erro_state = addNIBTablexData(table_num, struct_data);
		}
		
		return erro_state;
	}//end of addNIBTablexData
	//刪除資料庫中NIB表格資料
    public Int32 deleteNIBTablexData(Int32 table_num, string mac)
	{
		// Removes every row for one device and returns how many went; a null or empty mac returns
		// 0 without touching the table.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		/* 檢查資料合法性 */
		if( ( mac != null ) && ( mac != "" ) )
		{
			MySqlCommand DatabaseCommand = new MySqlCommand("delete from nib_" + table_num.ToString() + "_table where mac = @mac" , DatabaseConnection);
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			try
			{
				query_num = DatabaseCommand.ExecuteNonQuery();
			}
			catch( MySqlException mysql_error )
			{
                printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}
		
		return query_num;
	}//end of deleteNIBTablexData
	//刪除資料庫中NIB表格資料
    public Int32 deleteNIBTablexData(Int32 table_num, string mac, DateTime datatime)
	{
		// Exact-second delete for NIB rows; used above to trim the oldest buffered entries one by
		// one.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		/* 檢查資料合法性 */
		if( ( mac != null ) && ( mac != "" ) )
		{
			MySqlCommand DatabaseCommand = new MySqlCommand("delete from nib_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")  + "'" , DatabaseConnection);
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			try
			{
				query_num = DatabaseCommand.ExecuteNonQuery();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}
		
		return query_num;
	}//end of deleteNIBTablexData
	//刪除資料庫中NIB表格資料
    public Int32 deleteNIBTablexData(Int32 table_num, DateTime datatime, string mac)
	{
		// Same argument types as the overload above in swapped order. This one removes all rows
		// for mac strictly older than datatime rather than one exact second.
		Int32 query_num = 0;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( ( mac == null ) || ( mac == "" ) )
			return query_num;
		
		/* 進行操作 */
		MySqlCommand DatabaseCommand = new MySqlCommand("delete from nib_" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")  + "' and mac = @mac" , DatabaseConnection);
		DatabaseCommand.Parameters.AddWithValue("@mac", mac);
		try
		{
			query_num = DatabaseCommand.ExecuteNonQuery();
		}
		catch( MySqlException mysql_error )
		{
            printfDatabaseErrorDiary(mysql_error.ToString());
			query_num = 0;
		}
		
		return query_num;
	}//end of deleteNIBTablexData
	//查詢資料庫中NIB表格資料
    public Int32 queryNIBTablexData(Int32 table_num, string mac, ref List<NIBTablexClass> struct_class_list)
    {
		// Appends one NIBTablexClass per row for mac to the caller's list, oldest first, and
		// returns the count. Only null mac is refused, and objects added before a MySqlException
		// stay in the list while 0 is returned.
		Int32 query_num = 0;
        NIBTablexClass restrict_data = null;

		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
            // The select order fixes the reader indexes: 0 mac, 1 date_time, 2 version, 3 Event, 4
            // EnclosureTemperature, 5 ExternalTemperature, 6 Humidity, 7 to 9 for ADC1 to ADC3.
            string command_string = "select ";
            command_string += "mac, date_time, version ";

            command_string += ", Event";
            command_string += ", EnclosureTemperature";
            command_string += ", ExternalTemperature";
            command_string += ", Humidity";
            command_string += ", ADC1";
            command_string += ", ADC2";
            command_string += ", ADC3 ";


            command_string += " from nib_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					restrict_data = new NIBTablexClass();

					restrict_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					restrict_data.DateTime = DatabaseReader.GetDateTime(1);
					restrict_data.Version = DatabaseReader.GetString(2);

					query_column = 3;

                    restrict_data.Event = DatabaseReader.GetString(query_column++);
                    restrict_data.EnclosureTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.ExternalTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.Humidity = DatabaseReader.GetString(query_column++);
                    // The reads assign into ADC slots 0 to 2, so a new NIBTablexClass must already
                    // carry an ADC array of at least three entries.
                    restrict_data.ADC[0] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[1] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[2] = DatabaseReader.GetString(query_column++);

					
					struct_class_list.Add( restrict_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryNIBTablexData
	//查詢資料庫中NIB表格資料
    public Int32 queryNIBTablexData(Int32 table_num, string mac, ref List<NIBTablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
		// Same mapping as above, limited to date_time between start_time and end_time inclusive,
		// with both bounds cut to whole seconds.
		Int32 query_num = 0;
        NIBTablexClass restrict_data = null;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
            string command_string = "select ";
            command_string += "mac, date_time, version ";

            command_string += ", Event";
            command_string += ", EnclosureTemperature";
            command_string += ", ExternalTemperature";
            command_string += ", Humidity";
            command_string += ", ADC1";
            command_string += ", ADC2";
            command_string += ", ADC3 ";


            command_string += " from nib_" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					restrict_data = new NIBTablexClass();

					restrict_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					restrict_data.DateTime = DatabaseReader.GetDateTime(1);
					restrict_data.Version = DatabaseReader.GetString(2);

					query_column = 3;

                    restrict_data.Event = DatabaseReader.GetString(query_column++);
                    restrict_data.EnclosureTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.ExternalTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.Humidity = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[0] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[1] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[2] = DatabaseReader.GetString(query_column++);
					
					struct_class_list.Add( restrict_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
				printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryNIBTablexData
	//查詢資料庫中NIB表格資料
    public Int32 queryNIBTablexData(Int32 table_num, string mac, string sort, ref List<NIBTablexClass> struct_class_list)
    {
		Int32 query_num = 0;
        NIBTablexClass restrict_data = null;
		
		if( DatabaseConnection == null )
			return query_num;
		
		/* 檢查屬性 */
		if( DatabaseConnection.State == System.Data.ConnectionState.Closed )
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return query_num;
		}

		// Only the exact strings ASC or DESC reach the ORDER BY clause; anything else, including
		// null, returns 0 before mac is checked.
		switch( sort )
		{
			case "ASC":
			case "DESC":
				break;
			default:
				return query_num;
		}
		
		/* 檢查資料合法性 */
		if( mac != null )
		{
            string command_string = "select ";
            command_string += "mac, date_time, version ";

            command_string += ", Event";
            command_string += ", EnclosureTemperature";
            command_string += ", ExternalTemperature";
            command_string += ", Humidity";
            command_string += ", ADC1";
            command_string += ", ADC2";
            command_string += ", ADC3 ";


            command_string += " from nib_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort;
			MySqlCommand DatabaseCommand = new MySqlCommand( command_string, DatabaseConnection );
			DatabaseCommand.Parameters.AddWithValue("@mac", mac);
			Int32 query_column = 0;
			try
			{
				MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();
				while( DatabaseReader.Read() )
				{
					restrict_data = new NIBTablexClass();

					restrict_data.MAC_Address = DatabaseReader.GetString(0);
					DatabaseReader.GetDateTime(1);
					restrict_data.DateTime = DatabaseReader.GetDateTime(1);
					restrict_data.Version = DatabaseReader.GetString(2);

					query_column = 3;

                    restrict_data.Event = DatabaseReader.GetString(query_column++);
                    restrict_data.EnclosureTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.ExternalTemperature = DatabaseReader.GetString(query_column++);
                    restrict_data.Humidity = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[0] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[1] = DatabaseReader.GetString(query_column++);
                    restrict_data.ADC[2] = DatabaseReader.GetString(query_column++);

					
					// Rows are appended in the chosen time order after anything already in the
					// caller's list.
					struct_class_list.Add( restrict_data );

					query_num++;
				}
				DatabaseReader.Close();
			}
			catch( MySqlException mysql_error )
			{
                printfDatabaseErrorDiary(mysql_error.ToString());
				query_num = 0;
			}
		}

		return query_num;
	}//end of queryNIBTablexData
}

/*
 * Reads and writes MySQL rows for per-device sensor tables (nib_N_table), the nl_state_table state
 * log and the session_managerment_table session list, all through the shared DatabaseConnection
 * field of this partial class. Every method first runs the same connection guard: a null
 * connection returns the method's "not done" value, and a connection whose state is Closed is
 * closed and set to null, so later calls on the same instance stop at the null check until the
 * field is assigned again. Device MAC and session id values go in as command parameters, while
 * times are written into the SQL text as "yyyy-MM-dd HH:mm:ss" strings. Errors are caught as
 * MySqlException, logged through printfDatabaseErrorDiary and turned into a status code instead of
 * being rethrown.
 */
using System;
using System.Data;
using MySql.Data;
using  MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
	/// <summary>
	/// 查詢NIB table x 資料
	/// </summary>
	/// <param name="table_num">要查詢NIB資料表 %x</param>
	/// <param name="mac">泳池端設備MAC</param>
	/// <param name="datatime">要查詢週期時間</param>
	/// <param name="struct_class">查詢出來的資料會存放於此參數</param>
	/// <returns>return 0 =沒有資料, return 1 =有資料.</returns>
	public int queryNIBTablexData(int table_num, string mac, DateTime datatime, ref NIBTablexClass struct_class)
	{
		// i is both the row counter and the return value, so it stays 0 unless a row is read.
		int i = 0;

		if (DatabaseConnection == null)
			return i;

		// The state is compared as text, and only the Closed state is handled here. Nulling the
		// shared field makes every later call on this object return early at the null check.
		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return i;
		}

		if (mac != null)
		{

			// The select order fixes the reader indexes: mac 0, date_time 1, version 2, then Event
			// through ADC3 at 3 to 9.
			string query = "select ";
			query += "mac, date_time, version ";
			query += ", Event";
			query += ", EnclosureTemperature";
			query += ", ExternalTemperature";
			query += ", Humidity";
			query += ", ADC1";
			query += ", ADC2";
			query += ", ADC3 ";
			// The table name is built from table_num, so 3 gives nib_3_table. The time is
			// formatted to whole seconds, so any sub-second part of datatime is dropped before the
			// equality match.
			query += " from nib_" + table_num + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")+"' order by date_time ASC";

			MySqlCommand myCommand = new MySqlCommand(query, this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			// get_data_index walks the columns from 3 upward, so the field assignments must follow
			// the select list order.
			int get_data_index = 0;

			try
			{

				MySqlDataReader myReader = myCommand.ExecuteReader();

				// Only the first row is read, so even if several rows share this mac and time,
				// just one is copied into struct_class.
				if (myReader.Read())
				{
					struct_class.MAC_Address = myReader.GetString(0);
					struct_class.DateTime = myReader.GetDateTime(1);
					struct_class.Version = myReader.GetString(2);
					get_data_index = 3;

					// These reads have no IsDBNull checks, unlike the NL_State readers further
					// down.
					struct_class.Event = myReader.GetString(get_data_index++);
					struct_class.EnclosureTemperature = myReader.GetString(get_data_index++);
					struct_class.ExternalTemperature = myReader.GetString(get_data_index++);
					struct_class.Humidity = myReader.GetString(get_data_index++);
					// struct_class.ADC must already hold at least three slots; ADC1 to ADC3 fill
					// slots 0 to 2.
					struct_class.ADC[0] = myReader.GetString(get_data_index++);
					struct_class.ADC[1] = myReader.GetString(get_data_index++);
					struct_class.ADC[2] = myReader.GetString(get_data_index++);
					i++;
				}

				myReader.Close();

			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				// A failed query reports 0, the same as finding no row, so callers cannot tell the
				// two cases apart from the return value.
				i = 0;
			}
		}

		return i;
	}


	/// <summary>
	/// 查詢NIB table x 資料
	/// </summary>
	/// <param name="table_num">要查詢NIB資料表 %x</param>
	/// <param name="mac">泳池端設備MAC</param>
	/// <param name="datatime">要查詢週期時間</param>
	/// <param name="sort">要依照時間讀取ASC=>遠至近 or DESC=>近至遠</param>
	/// <param name="struct_class">查詢出來的資料會存放於此參數</param>
	/// <returns>return 0 =沒有資料, return 1 =有資料.</returns>
	public int queryNIBTablexData(int table_num, string mac, DateTime datatime,string sort, ref NIBTablexClass struct_class)
	{
		int i = 0;

		if (DatabaseConnection == null)
			return i;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return i;
		}



		// The switch lets only the exact strings "ASC" and "DESC" through, because sort is pasted
		// into the SQL text. Anything else, including null or lowercase "asc", returns 0 before
		// any query runs.
		switch (sort)
		{
			case "ASC":
			case "DESC":
				break;
			default:
				return i; //如果都不等於那就回到預設值
		}



		if (mac != null)
		{

			string query = "select ";
			query += "mac, date_time, version";
			query += ", Event";
			query += ", EnclosureTemperature";
			query += ", ExternalTemperature";
			query += ", Humidity";
			query += ", ADC1";
			query += ", ADC2";
			query += ", ADC3 ";
			// The query matches the same single time as the other overload; the sort direction is
			// the only change to the SQL.
			query += " from nib_" + table_num + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

			MySqlCommand myCommand = new MySqlCommand(query, this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			int get_data_index = 0;

			try
			{

				MySqlDataReader myReader = myCommand.ExecuteReader();

				// As in the first overload, only the first returned row is used, and the chosen
				// sort order decides which row that is.
				if (myReader.Read())
				{
					struct_class.MAC_Address = myReader.GetString(0);
					struct_class.DateTime = myReader.GetDateTime(1);
					struct_class.Version = myReader.GetString(2);
					get_data_index = 3;

					struct_class.Event = myReader.GetString(get_data_index++);
					struct_class.EnclosureTemperature = myReader.GetString(get_data_index++);
					struct_class.ExternalTemperature = myReader.GetString(get_data_index++);
					struct_class.Humidity = myReader.GetString(get_data_index++);
					struct_class.ADC[0] = myReader.GetString(get_data_index++);
					struct_class.ADC[1] = myReader.GetString(get_data_index++);
					struct_class.ADC[2] = myReader.GetString(get_data_index++);
					i++;
				}

				myReader.Close();

			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				i = 0;
			}
		}

		return i;
	}

	/// <summary>
	/// 創造NL_State表
	/// </summary>
	/// <returns>回傳0為成功建立，1為尚未開啟資料庫，2為資料庫內已存在同名資料表</returns>
	public byte createNL_StateTable()
	{
		// Starting at 1 means both the null guard and the Closed guard report "database not open".
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// The primary key (mac, date_time) allows one state row per device per time. Inserting the
		// same pair again fails, which is the case that addNL_State reports as 3.
		MySqlCommand myCommand = new MySqlCommand("create table nl_state_table(mac varchar(50), date_time datetime, version varchar(50), state1 varchar(2048), state2 varchar(2048), state3 varchar(2048), primary key(mac, date_time))", this.DatabaseConnection);
		try
		{
			// For CREATE TABLE, MySQL reports 0 affected rows, so a successful create gives result
			// 0.
			result = (byte)myCommand.ExecuteNonQuery();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			// Any MySqlException becomes 2. An existing table is one such case, but other errors
			// are reported with the same code.
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// 清空NL_State表
	/// </summary>
	/// <returns>回傳0為成功建立，1為尚未開啟資料庫，2為資料庫內已存在同名資料表</returns>
	public byte truncateNL_StateTable()
	{
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		MySqlCommand myCommand = new MySqlCommand("truncate table nl_state_table", this.DatabaseConnection);
		try
		{
			// TRUNCATE reports 0 affected rows, so a successful clear returns 0; a failure, such
			// as a missing table, returns 2.
			result = (byte)myCommand.ExecuteNonQuery();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// 檢查NL_StateTable表是否存在
	/// </summary>
	/// <returns>回傳0為資料再表存在，1資料庫未開啟，2資料表已損毀</returns>
	public byte isNL_StateTable()
	{
		// The result stays 1 when the query runs but finds no table, so 1 covers both "not open"
		// and "table absent".
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// In LIKE, '_' matches any one character, so this pattern can match names other than
		// nl_state_table. The exact string comparison below keeps only the real table.
		MySqlCommand myCommand = new MySqlCommand("show tables like 'nl_state_table'", this.DatabaseConnection);
		try
		{
			MySqlDataReader myReader = myCommand.ExecuteReader();

			if (myReader.Read())
			{
				if (!myReader.IsDBNull(0))
				{
					// Only an exact name match sets 0; any other outcome keeps the starting value
					// of 1.
					if (myReader.GetString(0) == "nl_state_table")
						result = 0;
				}
			}

			myReader.Close();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			result = 2;
		}
		return result;
	}


	/// <summary>
	/// 新增NL_State
	/// </summary>
	/// <param name="datas">輸入或輸出該結構</param>
	/// <returns>回傳0為成功，1資料庫未開啟，2未插入資料，3資料庫長度不符合設計</returns>
	public byte addNL_State(NL_StateClass datas)
	{
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// A null datas skips the insert and returns 1, the same code as a closed database.
		if (datas != null)
		{
			MySqlCommand myCommand = new MySqlCommand("insert into nl_state_table (mac, date_time, version, state1, state2, state3) value(@MAC_Address,@DateTime,@Version,@State1,@State2,@State3)", this.DatabaseConnection);

			myCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
			myCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
			myCommand.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
			// datas.State must hold at least three entries, which map to the state1, state2 and
			// state3 columns.
			myCommand.Parameters.Add("@State1", MySqlDbType.VarChar, 2048).Value = datas.State[0];
			myCommand.Parameters.Add("@State2", MySqlDbType.VarChar, 2048).Value = datas.State[1];
			myCommand.Parameters.Add("@State3", MySqlDbType.VarChar, 2048).Value = datas.State[2];

			
			try
			{
				// Exactly one affected row means success. A duplicate (mac, date_time) pair throws
				// instead and is reported as 3 by the catch.
				if (myCommand.ExecuteNonQuery() == 1)
					result = 0;
				else
					result = 2;
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 3;
			}
		}
		return result;
	}

	/// <summary>
	/// 刪除NL_State
	/// </summary>
	/// <param name="mac">要刪除的泳池設備的MAC Address</param>
	/// <returns>回傳資料庫符合條件的刪除數量</returns>
	public int deleteNL_State(string mac)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// Only the empty string is stopped here, and it returns 0. Any other value, null included,
		// goes on to run the delete.
		if (mac != "")
		{
			// All rows for this device are removed, at every time.
			MySqlCommand myCommand = new MySqlCommand("delete from nl_state_table where mac = @MAC", this.DatabaseConnection);

			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				result = myCommand.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	/// 刪除NL_State
	/// </summary>
	/// <param name="datatime">要刪除週期時間</param>
	/// <returns>回傳資料庫符合條件的刪除數量</returns>
	public int deleteNL_State(DateTime datatime)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// No mac filter is used, so every device's row at this exact second is deleted.
		MySqlCommand myCommand = new MySqlCommand("delete from nl_state_table where date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", this.DatabaseConnection);

		try
		{
			result = myCommand.ExecuteNonQuery();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			result = 0;
		}

		return result;
	}

	/// <summary>
	/// 刪除NL_State
	/// </summary>
	/// <param name="mac">要刪除的泳池設備的MAC Address</param>
	/// <param name="datatime">要刪除週期時間</param>
	/// <returns>回傳資料庫符合條件的刪除數量</returns>
	public int deleteNL_State(string mac ,DateTime datatime)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// This overload takes (mac, time) and deletes only the one row with that exact key.
		if (mac != null && mac != "")
		{
			MySqlCommand myCommand = new MySqlCommand("delete from nl_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				result = myCommand.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	/// 刪除NL_State
	/// </summary>
	/// <param name="mac">要刪除的泳池設備的MAC Address</param>
	/// <param name="datatime">要刪除週期時間</param>
	/// <returns>回傳資料庫符合條件的刪除數量</returns>
	public int deleteNL_State(DateTime datatime,string mac)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		if (mac != null && mac != "")
		{
			// The reversed parameter order (time, mac) picks a different delete. It removes every
			// row for the device strictly older than datatime and keeps the row at datatime
			// itself. Swapping the arguments at a call site changes which overload runs and which
			// rows are removed.
			MySqlCommand myCommand = new MySqlCommand("delete from nl_state_table where  date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @MAC", this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				result = myCommand.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	///修改NL_State
	/// </summary>
	/// <param name="mac">要修改的泳池設備的mac</param>
	/// <param name="datatime">要修改的週期時間</param>
	/// <param name="datas">修改過後的新資料</param>
	/// <returns>回傳0為未搜尋到資料，回傳1為搜尋到正確資料</returns>
	public int modifyNL_State(string mac, DateTime datatime, NL_StateClass datas)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		if (datas != null)
		{

			try
			{

				// The SET clause can change the key columns too. @MAC_Address0 and @DateTime0 hold
				// the old key that finds the row, while the @MAC_Address and @DateTime values from
				// datas become its new key.
				MySqlCommand myCommand = new MySqlCommand("update nl_state_table set mac = @MAC_Address, date_time = @DateTime, version = @Version, state1 = @State1, state2 = @State2, state3 = @State3 where mac = @MAC_Address0 and date_time = @DateTime0", this.DatabaseConnection);


				myCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
				myCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
				myCommand.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
				myCommand.Parameters.Add("@State1", MySqlDbType.VarChar, 2048).Value = datas.State[0];
				myCommand.Parameters.Add("@State2", MySqlDbType.VarChar, 2048).Value = datas.State[1];
				myCommand.Parameters.Add("@State3", MySqlDbType.VarChar, 2048).Value = datas.State[2];

				myCommand.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value = mac;
				// Here the old time is bound as a DateTime parameter rather than pasted into the
				// SQL text as the query methods do.
				myCommand.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value = datatime;

				// The return value is the count that ExecuteNonQuery reports for the update.
				// Moving a row onto a key that another row already uses throws, and the catch
				// turns that into 0.
				result = myCommand.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	/// 查詢NL_State
	/// </summary>
	/// <param name="mac">要查詢的泳池設備的mac</param>
	/// <param name="datatime">要查詢週期時間</param>
	/// <param name="datas">查詢出來的資料會存放於此參數</param>
	/// <returns>return 0 =沒有資料, return 1 =有資料.</returns>
	public int queryNL_State(string mac, DateTime datatime, ref NL_StateClass datas)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// datas must be non-null because it is filled in place; a null datas returns 0 without
		// querying.
		if (datas!=null)
		{

			// Because (mac, date_time) is the primary key, at most one row can match.
			MySqlCommand myCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from nl_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				MySqlDataReader myReader = myCommand.ExecuteReader();

				if (myReader.Read())
				{
					datas.MAC_Address = myReader.GetString(0);
					datas.DateTime = myReader.GetDateTime(1);

					// A NULL column leaves the matching field as it was, so values already in the
					// caller's object survive for those columns.
					if (!myReader.IsDBNull(2))
						datas.Version = myReader.GetString(2);
					if (!myReader.IsDBNull(3))
						datas.State[0] = myReader.GetString(3);
					if (!myReader.IsDBNull(4))
						datas.State[1] = myReader.GetString(4);
					if (!myReader.IsDBNull(5))
						datas.State[2] = myReader.GetString(5);

					result++;
				}
				myReader.Close();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}


	/// <summary>
	/// 查詢NL_State
	/// </summary>
	/// <param name="struct_class_list">輸入或輸出該結構</param>
	/// <returns>回傳0為未搜尋到資料，回傳1為搜尋到正確資料</returns>
	public int queryNL_State(ref System.Collections.Generic.List<NL_StateClass> struct_class_list)
	{
		int result = 0;
		NL_StateClass datas =null;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// The list is appended to and never cleared, so rows from earlier calls stay in front of
		// the new ones.
		if (struct_class_list != null)
		{
			// No WHERE clause is used, so this reads every device's rows in whatever order the
			// server returns them.
			MySqlCommand myCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from nl_state_table", this.DatabaseConnection);

			try
			{
				MySqlDataReader myReader = myCommand.ExecuteReader();

				while(myReader.Read())
				{
					// A new object for each row keeps the list entries separate. Reusing one
					// instance would make every entry point to the last row.
					datas = new NL_StateClass();
					datas.MAC_Address = myReader.GetString(0);
					datas.DateTime = myReader.GetDateTime(1);

					if (!myReader.IsDBNull(2))
						datas.Version = myReader.GetString(2);
					if (!myReader.IsDBNull(3))
						datas.State[0] = myReader.GetString(3);
					if (!myReader.IsDBNull(4))
						datas.State[1] = myReader.GetString(4);
					if (!myReader.IsDBNull(5))
						datas.State[2] = myReader.GetString(5);

					struct_class_list.Add(datas);

					// result counts only the rows added in this call, not the list's total length.
					result++;
				}
				myReader.Close();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				// If reading fails partway, rows already appended stay in the list even though 0
				// is returned.
				result = 0;
			}
		}

		return result;
	}


	/// <summary>
	/// 查詢NL_State
	/// </summary>
	/// <param name="mac">要查詢的泳池設備的mac</param>
	/// <param name="struct_class_list">輸入或輸出該結構</param>
	/// <returns>回傳0為未搜尋到資料，回傳1為搜尋到正確資料</returns>
	public int queryNL_State(string mac,ref System.Collections.Generic.List<NL_StateClass> struct_class_list)
	{
		int result = 0;
		NL_StateClass datas = null;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}


		if (struct_class_list != null)
		{
			// Rows for one device come back with no ORDER BY, unlike the time-range overload
			// below.
			MySqlCommand myCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from nl_state_table where mac = @MAC", this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				MySqlDataReader myReader = myCommand.ExecuteReader();

				while(myReader.Read())
				{
					datas = new NL_StateClass();
					datas.MAC_Address = myReader.GetString(0);
					datas.DateTime = myReader.GetDateTime(1);

					if (!myReader.IsDBNull(2))
						datas.Version = myReader.GetString(2);
					if (!myReader.IsDBNull(3))
						datas.State[0] = myReader.GetString(3);
					if (!myReader.IsDBNull(4))
						datas.State[1] = myReader.GetString(4);
					if (!myReader.IsDBNull(5))
						datas.State[2] = myReader.GetString(5);

					struct_class_list.Add(datas);

					// With two rows for the device, the list grows by two and 2 is returned.
					result++;
				}
				myReader.Close();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	/// 查詢NL_State
	/// </summary>
	/// <param name="mac">要查詢的泳池設備的mac</param>
	/// <param name="struct_class_list">輸入或輸出該結構</param>
	/// <param name="start_time">開始時間</param>
	/// <param name="end_time">結束時間</param>
	/// <returns>回傳0為未搜尋到資料，回傳1為搜尋到正確資料</returns>
	public int queryNL_State(string mac, ref System.Collections.Generic.List<NL_StateClass> struct_class_list, DateTime start_time, DateTime end_time)
	{
		int result = 0;
		NL_StateClass datas = null;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		if (struct_class_list != null)
		{
			// BETWEEN includes both ends, so rows exactly at start_time or end_time are returned.
			// If start_time is later than end_time, no rows match. Results are sorted oldest
			// first.
			MySqlCommand myCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from nl_state_table where mac = @MAC and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", this.DatabaseConnection);
			myCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

			try
			{
				MySqlDataReader myReader = myCommand.ExecuteReader();

				while(myReader.Read())
				{
					datas = new NL_StateClass();
					datas.MAC_Address = myReader.GetString(0);
					datas.DateTime = myReader.GetDateTime(1);

					if (!myReader.IsDBNull(2))
						datas.Version = myReader.GetString(2);
					if (!myReader.IsDBNull(3))
						datas.State[0] = myReader.GetString(3);
					if (!myReader.IsDBNull(4))
						datas.State[1] = myReader.GetString(4);
					if (!myReader.IsDBNull(5))
						datas.State[2] = myReader.GetString(5);

					// As in the other list overloads, rows are appended after any entries the
					// caller already has.
					struct_class_list.Add(datas);

					result++;
				}
				myReader.Close();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}

	/// <summary>
	/// 創造SessionManagerment表
	/// </summary>
	/// <returns>回傳0為成功建立，1為尚未開啟資料庫，2為資料庫內已存在同名資料表</returns>
	public byte createSessionManagermentTable()
	{
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// session_id is the only key, so each session id can be stored once.
		MySqlCommand myCommand = new MySqlCommand("create table session_managerment_table(session_id varchar(64), user_name varchar(50), user_right varchar(50), token varchar(64), group_name varchar(50), acc_name varchar(50), primary key(session_id) )", this.DatabaseConnection);
		try
		{
			// A successful CREATE TABLE reports 0 affected rows, which becomes the success code 0.
			result = (byte)myCommand.ExecuteNonQuery();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// 檢查SessionManagerment表是否存在
	/// </summary>
	/// <returns>回傳0為資料再表存在，1資料庫未開啟，2資料表已損毀</returns>
	public byte isSessionManagermentTable()
	{
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// The '_' characters in the pattern are LIKE wildcards, so the exact comparison below
		// confirms the real name.
		MySqlCommand myCommand = new MySqlCommand("show tables like 'session_managerment_table'", this.DatabaseConnection);
		try
		{
			MySqlDataReader myReader = myCommand.ExecuteReader();

			if (myReader.Read())
			{
				if (!myReader.IsDBNull(0))
				{
					// A missing table leaves result at 1, the same value the connection guards
					// return.
					if (myReader.GetString(0) == "session_managerment_table")
						result = 0;
				}
			}

			myReader.Close();
		}
		catch (MySqlException e)
		{
			printfDatabaseErrorDiary(Convert.ToString(e));
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// 新增SessionManagerment
	/// </summary>
	/// <param name="session_managerment_struct_data">輸入或輸出該結構</param>
	/// <returns>回傳0為成功，1資料庫未開啟，2未插入資料，3資料庫長度不符合設計</returns>
	public byte addSessionManagerment(SessionManagerment session_managerment_struct_data)
	{
		byte result = 1;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		if (session_managerment_struct_data != null)
		{

			try
			{
				// The command is built inside the try, so any MySqlException raised while building
				// it is also reported as 3.
				MySqlCommand myCommand = new MySqlCommand("insert into `session_managerment_table` (`session_id`, `user_name`, `user_right`, `token`, `group_name`, `acc_name`) value(@SessionID,@UserName,@UserRight,@Token,@GroupName,@AccName)", this.DatabaseConnection);

				myCommand.Parameters.Add("@SessionID", MySqlDbType.VarChar, 64).Value = session_managerment_struct_data.SessionID;
				myCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = session_managerment_struct_data.UserName;
				myCommand.Parameters.Add("@UserRight", MySqlDbType.VarChar, 50).Value = session_managerment_struct_data.UserRight;
				myCommand.Parameters.Add("@Token", MySqlDbType.VarChar, 64).Value = session_managerment_struct_data.Token;
				myCommand.Parameters.Add("@GroupName", MySqlDbType.VarChar, 50).Value = session_managerment_struct_data.GroupName;
				myCommand.Parameters.Add("@AccName", MySqlDbType.VarChar, 50).Value = session_managerment_struct_data.AccName;

				// A session id that is already stored breaks the primary key, throws, and gives 3
				// rather than 2.
				if (myCommand.ExecuteNonQuery() == 1)
					result = 0;
				else
					result = 2;

			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 3;
			}
		}
		return result;
	}

	/// <summary>
	/// 刪除SessionManagerment
	/// </summary>
	/// <param name="session_id">要刪除的SessionManagerment資料的session id</param>
	/// <returns>回傳資料庫符合條件的刪除數量</returns>
	public int deleteSessionManagermentData(string session_id)
	{
		int result = 0;

		if (DatabaseConnection == null)
			return result;

		if (DatabaseConnection.State.ToString() == "Closed")
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}


		// A null or empty id returns 0 without touching the table.
		if (session_id !=null && session_id != "")
		{
			try
			{
				// BINARY makes the match byte-exact and case-sensitive, so "AbC" does not delete a
				// row stored as "abc".
				MySqlCommand myCommand = new MySqlCommand("delete from session_managerment_table where binary session_id = @SessionID", this.DatabaseConnection);

				myCommand.Parameters.Add("@SessionID", MySqlDbType.VarChar, 64).Value = session_id;

				result = myCommand.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				printfDatabaseErrorDiary(Convert.ToString(e));
				result = 0;
			}
		}

		return result;
	}
}

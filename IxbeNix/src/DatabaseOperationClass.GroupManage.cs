/*
 * Reads a device's history from poe_table and creates, checks, empties, fills, changes and reads
 * group_manage_table and ldap_table through the shared DatabaseConnection field. Every method
 * starts with the same guard: with no connection it returns its failure value, and with a closed
 * connection it also drops the field to null. Server errors are caught as MySqlException, written
 * to printfDatabaseErrorDiary and turned into a return value, so callers never see them. Methods
 * returning byte give a status where 1 means no usable connection or no input; methods returning
 * int give a row count where 0 also covers every failure. A caller can check a table with
 * isGroupManageTable or isLDAP_Table, create it if the result is not 0, then add, change or query
 * rows.
 */
using MySql.Data.MySqlClient;


public partial class DatabaseOperationClass
{
	//*********************************************************************
	//*** Select a POE_TABLE records
	//*********************************************************************
	public int queryPOE_TablexData(string mac, string sort, ref POE_Class[] poe_struct_class_array)
	{
		// Counts the rows copied into the caller's array and is the return value; 0 means no rows,
		// bad arguments, no connection or a server error, with no way to tell them apart.
		int rt_cnt = 0;
		int index;
		string cmd;

		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			// Setting the field to null after finding it closed makes this call and every later
			// call in the class stop at the null check above, until the connection field is
			// assigned again.
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// The sort text is pasted straight into the SQL, so only the exact words ASC or DESC get
		// through; any other value, null included, returns 0 before a query is built.
		switch (sort)
		{
			case "ASC":
			case "DESC":
				break;

			default:
				return rt_cnt;
		}

		// A null mac skips the query entirely and returns 0 with the array untouched.
		if (mac != null)
		{
			// These ten columns take result ordinals 0 to 9, which the reading loop below relies
			// on.
			cmd = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";

			// 채널정보
			for (index = 0; index < 32; index++)
			{
				// Each pass appends 12 columns for one channel, and their order here fixes the
				// offsets used when reading: channel i's name lands at ordinal 10 + 12i and its
				// output at 21 + 12i, so channel 31's output is at 393.
				cmd = cmd + ", channel_name_" + index;          // 포트이름
				cmd = cmd + ", channel_signed_" + index;        // 부정신호
				cmd = cmd + ", channel_display_" + index;       // 표시유무
				cmd = cmd + ", channel_class_" + index;         // 등급클래스
				cmd = cmd + ", channel_priority_" + index;      // 우선순위  
				cmd = cmd + ", channel_enable_" + index;        // 허가		
				cmd = cmd + ", channel_excontrol_" + index;     // 포트외부제어
				cmd = cmd + ", channel_voltage_" + index;       // PoE전압   
				cmd = cmd + ", channel_current_" + index;       // 전류	  
				cmd = cmd + ", channel_power_" + index;         // 파워		
				cmd = cmd + ", channel_fai_" + index;           // 고장상태  
				cmd = cmd + ", channel_output_" + index;        // PoE출력   
			}

			// group_name comes after all 32 channel blocks at ordinal 10 + 32 * 12 = 394, giving
			// 395 columns. Rows come back by date_time in the chosen direction, so element 0 holds
			// the oldest record for ASC and the newest for DESC.
			cmd = cmd + ", group_name from poe_table where mac = @MAC order by date_time " + sort;

			readCommand = new MySqlCommand(cmd, DatabaseConnection);
			// The MAC is bound as a parameter rather than pasted into the text, unlike the sort
			// word.
			readCommand.Parameters.Add("@MAC", MySqlDbType.VarChar).Value = mac;
			reader = null;

			try
			{
				reader = readCommand.ExecuteReader();

				while (reader.Read())
				{
					// Once the array is full the loop stops and later rows are dropped. The caller
					// must supply an array whose elements already exist and whose channel arrays
					// hold at least 32 slots, since this code writes into them and creates
					// nothing.
					if (rt_cnt < poe_struct_class_array.Length)
					{
						poe_struct_class_array[rt_cnt].MAC_Address = reader.GetString(0);
						reader.GetDateTime(1);
						poe_struct_class_array[rt_cnt].DateTime = reader.GetDateTime(1);
						poe_struct_class_array[rt_cnt].Status = reader.GetString(2);
						poe_struct_class_array[rt_cnt].FirmwareVersion = reader.GetString(3);
						poe_struct_class_array[rt_cnt].MCU_Version = reader.GetString(4);
						poe_struct_class_array[rt_cnt].BatteryStatus = reader.GetString(5);
						poe_struct_class_array[rt_cnt].BatteryVoltage = reader.GetString(6);
						poe_struct_class_array[rt_cnt].AC_Status = reader.GetString(7);
						poe_struct_class_array[rt_cnt].Model = reader.GetString(8);
						poe_struct_class_array[rt_cnt].TotalPower = reader.GetString(9);

						// 채널정보
						for (index = 0; index < 32; index++)
						{
							// Offsets mirror the select list: for channel 2 the base is 10 + 2 *
							// 12 = 34, so its name is read from ordinal 34 and its output from 45.
							poe_struct_class_array[rt_cnt].ChannelName[index] = reader.GetString(10 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelSigned[index] = reader.GetString(11 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelDisplay[index] = reader.GetString(12 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelClass[index] = reader.GetString(13 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelPriority[index] = reader.GetString(14 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelEnable[index] = reader.GetString(15 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelExcontrol[index] = reader.GetString(16 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelVoltage[index] = reader.GetString(17 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelCurrent[index] = reader.GetString(18 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelPower[index] = reader.GetString(19 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelFAI[index] = reader.GetString(20 + index * 12);
							poe_struct_class_array[rt_cnt].ChannelOutput[index] = reader.GetString(21 + index * 12);
						}

						// Only group_name is checked for NULL here; when it is NULL the element
						// keeps whatever GroupName it already had.
						if (!reader.IsDBNull(10 + 32 * 12))
						{
							poe_struct_class_array[rt_cnt].GroupName = reader.GetString(10 + 32 * 12);
						}

						rt_cnt++;
					}
					else break;
				}

				reader.Close();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				// The count drops to 0 on a server error, but any elements already filled before
				// the error keep their new values.
				rt_cnt = 0;
			}
			finally
			{
				// Runs on both the success and error paths; reader starts as null so this is
				// skipped when ExecuteReader itself threw.
				if (reader != null) reader.Close();
			}
		}

		return rt_cnt;
	}

	//*********************************************************************
	//*** Create a group_manage_table
	//*** Returns 0 if successful, otherwise an error
	//*********************************************************************
	public byte createGroupManageTable()
	{
		// 1 is returned when there is no usable connection and 2 when the server rejects the
		// statement, for example when the table already exists; otherwise the result is the count
		// from ExecuteNonQuery cast to byte.
		byte rt_val = 1;

		MySqlCommand readCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// The primary key is the pair (id, user), so the same id may appear once for each user;
		// name holds up to 10 characters, description and user up to 64.
		readCommand = new MySqlCommand("create table group_manage_table(id int, name varchar(10), description varchar(64), user varchar(64), primary key(id, user))", DatabaseConnection);
		try
		{
			rt_val = (byte)readCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}
	//*********************************************************************
	//*** Truncate a group_manage_table
	//*** Returns 0 if successful, otherwise an error
	//*********************************************************************
	public byte truncateGroupManageTable()
	{
		byte rt_val = 1;

		MySqlCommand readCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// Removes every row but keeps the table and its columns; uses the same return values as
		// createGroupManageTable.
		readCommand = new MySqlCommand("truncate table group_manage_table", DatabaseConnection);
		try
		{
			rt_val = (byte)readCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}

	//*********************************************************************
	//*** Check is the group_manage_table
	//*** Return values 0:checked, 1:not exist
	//*********************************************************************
	public byte isGroupManageTable()
	{
		byte rt_val = 1;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// In LIKE an underscore matches any single character, so the pattern could match other
		// table names; the exact string comparison below confirms the real name.
		readCommand = new MySqlCommand("show tables like 'group_manage_table'", DatabaseConnection);
		try
		{
			reader = readCommand.ExecuteReader();

			// Only a first row that equals the exact name gives 0; no row or another name leaves
			// 1, and a server error gives 2.
			if ((reader.Read() == true) && (!reader.IsDBNull(0)) && (reader.GetString(0) == "group_manage_table"))
				rt_val = 0;   // exist

			reader.Close();
		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}

	//*********************************************************************
	//*** Insert a group data into the group_manage_table
	//*** Returns 0 if successful, otherwise an error
	//*********************************************************************
	public byte addGroupManage(GroupManageClass datas)
	{
		byte rt_val = 1;
		MySqlCommand insertCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		if (datas != null)
		{
			// Each parameter size matches the width of its column in createGroupManageTable.
			insertCommand = new MySqlCommand("insert into group_manage_table (id, name, description, user) value(@ID,@Name,@Description,@User)", DatabaseConnection);
			insertCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
			insertCommand.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
			insertCommand.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
			insertCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;

			try
			{
				// 0 only when exactly one row was inserted, 2 for any other count, 3 when the
				// server rejects the insert, such as a second row with the same id and user; a
				// null argument or missing connection leaves 1.
				if (insertCommand.ExecuteNonQuery() == 1) rt_val = 0;
				else rt_val = 2;
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_val = 3;
			}
		}

		return rt_val;
	}


	//*********************************************************************
	//*** Delete a group data from the group_manage_table
	//*** Returns the number of deleted data
	//*********************************************************************
	public int deleteGroupManage(int id)
	{
		// Returns the number of rows removed; 0 covers both no match and a server error.
		int rt_cnt = 0;
		MySqlCommand deleteCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// id alone is not the key, so this removes the row with that id for every user.
		deleteCommand = new MySqlCommand("delete from group_manage_table where id = @ID", DatabaseConnection);
		deleteCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;

		try
		{
			rt_cnt = deleteCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_cnt = 0;
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Delete a group data from the group_manage_table
	//*** Returns the number of deleted data
	//*********************************************************************
	public int deleteGroupManage(string name)
	{
		int rt_cnt = 0;
		MySqlCommand deleteCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// An empty name skips the delete and returns 0; otherwise every row with that name is
		// removed, whatever its id or user.
		if (name != "")
		{
			deleteCommand = new MySqlCommand("delete from group_manage_table where name = @Name", DatabaseConnection);
			deleteCommand.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = name;

			try
			{
				rt_cnt = deleteCommand.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_cnt = 0;
			}
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Delete a group data from the group_manage_table
	//*** Returns the number of deleted data
	//*********************************************************************
	public int deleteGroupManage(int id, string user)
	{
		int rt_cnt = 0;
		MySqlCommand deleteCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// id and user together form the primary key, so at most one row is removed; an empty user
		// skips the delete.
		if (user != "")
		{
			deleteCommand = new MySqlCommand("delete from group_manage_table where id = @ID and user = @User", DatabaseConnection);
			deleteCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;
			deleteCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;

			try
			{
				rt_cnt = deleteCommand.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_cnt = 0;
			}
		}

		return rt_cnt;
	}

	//*********************************************************************
	//*** Modify a group data from the group_manage_table
	//*** Returns the number of modified data
	//*********************************************************************
	public int modifyGroupManage(int id, GroupManageClass datas)
	{
		int rt_cnt = 0;
		MySqlCommand updateCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		if (datas != null)
		{
			try
			{
				// @ID carries the new id and @ID0 picks the rows, so a row can be moved to another
				// id. Every row with the old id, across all users, gets the same new id and user;
				// if more than one row matches they would share one key, the server rejects the
				// update and 0 is returned.
				updateCommand = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0", DatabaseConnection);
				updateCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
				updateCommand.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
				updateCommand.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
				updateCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
				updateCommand.Parameters.Add("@ID0", MySqlDbType.Int32).Value = id;

				rt_cnt = updateCommand.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_cnt = 0;
			}
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Modify a group data from the group_manage_table
	//*** Returns the number of modified data
	//*********************************************************************
	public int modifyGroupManage(string name, GroupManageClass datas)
	{
		int rt_cnt = 0;
		MySqlCommand updateCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		if ((name != "") && (datas != null))
		{
			try
			{
				// @Name0 picks rows by their current name while @Name writes the new one; all rows
				// with that name receive the same id and user, so the key rule in the id overload
				// applies here too.
				updateCommand = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where name = @Name0", DatabaseConnection);
				updateCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
				updateCommand.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
				updateCommand.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
				updateCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
				updateCommand.Parameters.Add("@Name0", MySqlDbType.VarChar, 10).Value = name;

				rt_cnt = updateCommand.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_cnt = 0;
			}
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Modify a group data from the group_manage_table
	//*** Returns the number of modified data
	//*********************************************************************
	public int modifyGroupManage(int id, string user, GroupManageClass datas)
	{
		int rt_cnt = 0;
		MySqlCommand updateCommand;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		if (datas != null)
		{
			try
			{
				// Selecting by the full primary key touches at most one row; the new id and user
				// must not equal another row's pair or the server rejects the update and 0 is
				// returned.
				updateCommand = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0 and user = @User0", DatabaseConnection);
				updateCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
				updateCommand.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
				updateCommand.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
				updateCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
				updateCommand.Parameters.Add("@ID0", MySqlDbType.Int32).Value = id;
				updateCommand.Parameters.Add("@User0", MySqlDbType.VarChar, 64).Value = user;

				rt_cnt = updateCommand.ExecuteNonQuery();
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_cnt = 0;
			}
		}

		return rt_cnt;
	}

	//*********************************************************************
	//*** Query records from the group_manage_table
	//*** Returns the number of queried data
	//*********************************************************************
	public int queryGroupManage(ref System.Collections.Generic.List<GroupManageClass> datas_list)
	{
		// Results are appended to the caller's list without clearing it, and the count is only
		// what this call added.
		int rt_cnt = 0;
		GroupManageClass groupManageClass = null;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		readCommand = new MySqlCommand("select id, name, description, user from group_manage_table", DatabaseConnection);
		reader = null;

		try
		{
			reader = readCommand.ExecuteReader();

			while (reader.Read())
			{
				groupManageClass = new GroupManageClass();
				groupManageClass.ID = reader.GetInt32(0);
				groupManageClass.Name = reader.GetString(1);
				groupManageClass.Description = reader.GetString(2);
				// Only the user column is checked for NULL; when it is NULL the object keeps the
				// User value it had after construction.
				if (!reader.IsDBNull(3)) groupManageClass.User = reader.GetString(3);
				datas_list.Add(groupManageClass);
				rt_cnt++;
			}

			reader.Close();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			// On a server error the count becomes 0, yet objects already added in this call stay
			// in the list.
			rt_cnt = 0;
		}
		finally
		{
			if (reader != null) reader.Close();
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Query records from the group_manage_table
	//*** Returns the number of queried data
	//*********************************************************************
	public int queryGroupManage(int id, string user, ref GroupManageClass datas)
	{
		int rt_cnt = 0;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// Matches the full primary key, so at most one row is found, and it is written into the
		// caller's object rather than a new one; datas must be non-null whenever a row exists.
		readCommand = new MySqlCommand("select id, name, description, user from group_manage_table where id = @ID and user = @User", DatabaseConnection);
		readCommand.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;
		readCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;
		reader = null;

		try
		{
			reader = readCommand.ExecuteReader();

			// With no matching row the caller's object is left untouched and 0 is returned.
			while (reader.Read())
			{
				datas.ID = reader.GetInt32(0);
				datas.Name = reader.GetString(1);
				datas.Description = reader.GetString(2);
				if (!reader.IsDBNull(3)) datas.User = reader.GetString(3);
				rt_cnt++;
			}

			reader.Close();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_cnt = 0;
		}
		finally
		{
			if (reader != null) reader.Close();
		}

		return rt_cnt;
	}

	//*********************************************************************
	//*** Query records from the group_manage_table
	//*** Returns the number of queried data
	//*********************************************************************
	public int queryGroupManage(string user, ref System.Collections.Generic.List<GroupManageClass> datas_list)
	{
		int rt_cnt = 0;
		GroupManageClass groupManageClass = null;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// Returns every group of one user, appended to the caller's list in the same way as the
		// overload without a filter.
		readCommand = new MySqlCommand("select id, name, description, user from group_manage_table where user = @User", DatabaseConnection);
		readCommand.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;
		reader = null;

		try
		{
			reader = readCommand.ExecuteReader();

			while (reader.Read())
			{
				groupManageClass = new GroupManageClass();
				groupManageClass.ID = reader.GetInt32(0);
				groupManageClass.Name = reader.GetString(1);
				groupManageClass.Description = reader.GetString(2);
				if (!reader.IsDBNull(3)) groupManageClass.User = reader.GetString(3);
				datas_list.Add(groupManageClass);
				rt_cnt++;
			}

			reader.Close();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_cnt = 0;
		}
		finally
		{
			if (reader != null) reader.Close();
		}

		return rt_cnt;
	}
	//*********************************************************************
	//*** Query records from the group_manage_table
	//*** Returns the number of queried data
	//*********************************************************************
	public int queryGroupManage(string parameter, string value, ref System.Collections.Generic.List<GroupManageClass> datas_list)
	{
		int rt_cnt = 0;
		GroupManageClass groupManageClass = null;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_cnt;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_cnt;
		}

		// The parameter is pasted into the SQL as a column name, so only these four names are
		// allowed; anything else, null included, returns 0 without a query.
		switch (parameter)
		{
			case "id":
			case "name":
			case "description":
			case "user":
				break;

			default:
				return rt_cnt;
		}

		readCommand = new MySqlCommand("select id, name, description, user from group_manage_table where " + parameter + " = @Value", DatabaseConnection);
		reader = null;
		// Picks the parameter type and size that match the chosen column; the default branch
		// cannot be reached after the check above.
		switch (parameter)
		{
			case "id":
				// int.Parse runs before the try block: "12" becomes 12, but a non-numeric or
				// out-of-range value throws an exception that is not a MySqlException, so it
				// reaches the caller.
				readCommand.Parameters.Add("@Value", MySqlDbType.Int32).Value = int.Parse(value);
				break;

			case "name":
				readCommand.Parameters.Add("@Value", MySqlDbType.VarChar, 10).Value = value;
				break;

			case "description":
			case "user":
				readCommand.Parameters.Add("@Value", MySqlDbType.VarChar, 64).Value = value;
				break;

			default:
				return rt_cnt;
		}

		try
		{
			reader = readCommand.ExecuteReader();

			while (reader.Read())
			{
				groupManageClass = new GroupManageClass();
				groupManageClass.ID = reader.GetInt32(0);
				groupManageClass.Name = reader.GetString(1);
				groupManageClass.Description = reader.GetString(2);
				if (!reader.IsDBNull(3)) groupManageClass.User = reader.GetString(3);
				datas_list.Add(groupManageClass);
				rt_cnt++;
			}

			reader.Close();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_cnt = 0;
		}
		finally
		{
			if (reader != null) reader.Close();
		}

		return rt_cnt;
	}

	//*********************************************************************
	//*** Truncate 
	//*** Returns 0 if successful, otherwise an error
	//*********************************************************************
	public byte truncateTable(string table_name)
	{
		byte rt_val = 1;

		MySqlCommand readCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// Wraps the name in backticks and doubles any backtick inside it, so the whole string is
		// read as one identifier: a`b becomes `a``b`; null is treated as an empty string.
		readCommand = new MySqlCommand("truncate table `" + (table_name ?? "").Replace("`", "``") + "`", DatabaseConnection);
		try
		{
			rt_val = (byte)readCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}

	//*********************************************************************
	//*** make ldap_table()
	//*********************************************************************
	public byte createLDAP_Table()
	{
		// Uses the same return values as createGroupManageTable: 1 for no usable connection, 2
		// when the server rejects the statement.
		byte rt_val = 1;
		MySqlCommand readCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// server_name is the primary key, so there is one row per server; port is stored as text
		// and tls as an integer.
		readCommand = new MySqlCommand("create table ldap_table(server_name varchar(128), port varchar(16), dcdc varchar(128), ou varchar(512), auth varchar(512), tls int, primary key(server_name))", DatabaseConnection);
		try
		{
			rt_val = (byte)readCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}
	//*********************************************************************
	//*** truncate ldap_table()
	//*********************************************************************
	public byte truncateLDAP_Table()
	{
		byte rt_val = 1;
		MySqlCommand readCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		// Empties ldap_table and keeps its structure, with the same return values as
		// truncateGroupManageTable.
		readCommand = new MySqlCommand("truncate table ldap_table", DatabaseConnection);
		try
		{
			rt_val = (byte)readCommand.ExecuteNonQuery();
		}
		catch (MySqlException ex)
		{
			this.printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}
	//*********************************************************************
	//*** Check is the ldap_table()
	//*** Return values 0:checked, 1:not exist
	//*********************************************************************
	public byte isLDAP_Table()
	{
		byte rt_val = 1;
		MySqlCommand readCommand;
		MySqlDataReader reader;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		readCommand = new MySqlCommand("show tables like 'ldap_table'", DatabaseConnection);
		try
		{
			reader = readCommand.ExecuteReader();

			// The exact comparison is needed because the underscore in the LIKE pattern is a
			// wildcard; 0 means the table exists, 1 means not found, 2 a server error.
			if ((reader.Read() == true) && (!reader.IsDBNull(0)) && (reader.GetString(0) == "ldap_table"))
				rt_val = 0;   // exist

			reader.Close();
		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			rt_val = 2;
		}

		return rt_val;
	}

	//*********************************************************************
	//*** Insert data to ldap_table()
	//*********************************************************************
	public byte addLDAP(LDAP_Class datas)
	{
		byte rt_val = 1;
		MySqlCommand insertCommand;

		if (DatabaseConnection == null) return rt_val;
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return rt_val;
		}

		if (datas != null)
		{
			// Parameter sizes match the column widths in createLDAP_Table.
			insertCommand = new MySqlCommand("insert into ldap_table (server_name, port, dcdc, ou, auth, tls) value(@ServerName,@Port,@DCDC,@OU,@Auth,@TLS)", DatabaseConnection);
			insertCommand.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = datas.ServerName;
			insertCommand.Parameters.Add("@Port", MySqlDbType.VarChar, 16).Value = datas.Port;
			insertCommand.Parameters.Add("@DCDC", MySqlDbType.VarChar, 128).Value = datas.DCDC;
			insertCommand.Parameters.Add("@OU", MySqlDbType.VarChar, 512).Value = datas.OU;
			insertCommand.Parameters.Add("@Auth", MySqlDbType.VarChar, 512).Value = datas.Auth;
			insertCommand.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;

			try
			{
				// 0 for exactly one inserted row, 2 for any other count, 3 when the server rejects
				// the insert, such as a second row with the same server_name; a null argument
				// leaves 1.
				if (insertCommand.ExecuteNonQuery() == 1) rt_val = 0;
				else rt_val = 2;
			}
			catch (MySqlException ex)
			{
				this.printfDatabaseErrorDiary(ex.ToString());
				rt_val = 3;
			}
		}

		return rt_val;
	}
}

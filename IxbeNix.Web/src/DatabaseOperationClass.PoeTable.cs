/*
 * Stores and reads per-device PoE status snapshots in a MySQL table named poe_table, and reads
 * rows from user_lock_table, all through the partial class's shared DatabaseConnection. Every
 * method first checks that connection: if it is null the method returns its failure value, and if
 * it is closed the method closes it, sets it to null and returns, so later calls also stop early.
 * Each poe_table row has ten fixed columns, twelve columns for each of 32 channels and a trailing
 * group_name, keyed by MAC and second. The create, insert and select statements build this column
 * list in the same order, and the readers depend on that order by position. The capped insert
 * overload chains the MAC query, the per-row delete and the plain insert to keep a rolling history
 * per MAC. MySqlExceptions are caught, written through printfDatabaseErrorDiary and turned into a
 * return code.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;



using MySql.Data.MySqlClient;




public partial class DatabaseOperationClass
{
    //以下是讀取 user_lock_table
    public int queryUserLock(ref List<UserLockClass> datas_list)
    {
        // Reads every row of user_lock_table into new UserLockClass objects and appends them to
        // the caller's list, which is not cleared first. Returns how many rows were appended.
        // Returns 0 when the connection is missing or closed, or when a MySqlException occurs.
        int record_counter = 0;
        UserLockClass datas = null;


        if (DatabaseConnection == null) return record_counter;
        // A closed connection is closed again and set to null, so this call and every later call
        // in the class take the null branch until DatabaseConnection is assigned anew.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return record_counter; }

        string CommandString = "select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table";
        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

        try
        {
            MySqlDataReader fetch_results = IssueCommand.ExecuteReader();

            while (fetch_results.Read())
            {
                datas = new UserLockClass();

                // Columns are read by position, so these indexes must follow the select list: 0
                // user_name, 1 error_count, 2 lock_date_time, 3 lock_flag, 4 lock_period.
                datas.UserName = fetch_results.GetString(0);
                datas.ErrorCount = fetch_results.GetInt32(1);

                fetch_results.GetDateTime(2);
                datas.LockDateTime = fetch_results.GetDateTime(2);

                // GetByte means lock_flag values must fit in 0 to 255.
                datas.LockFlag = fetch_results.GetByte(3);
                datas.LockPeriod = fetch_results.GetInt32(4);

                datas_list.Add(datas);
                record_counter++;
            }

            fetch_results.Close();
        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            // The count is reset to 0, but rows appended before the exception stay in the list, so
            // the list can then hold more entries than the returned count.
            record_counter = 0;
        }



        return record_counter;
    }

    //以下是讀取 user_lock_table
    public int queryUserLock(string user_name, ref UserLockClass datas)
    {
        // Fills the caller's existing UserLockClass in place rather than creating one, so datas
        // must already be non-null. Returns the number of matching rows. With no match it returns
        // 0 and leaves datas unchanged.
        int record_counter = 0;


        if (DatabaseConnection == null) return record_counter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return record_counter; }

        string CommandString = "select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table where user_name = @UserName";
        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

        // The user name is bound as a VarString parameter of size 64 instead of being placed in
        // the SQL text.
        IssueCommand.Parameters.Add("@UserName", MySqlDbType.VarString, 64).Value = user_name;



        try
        {
            MySqlDataReader fetch_results = IssueCommand.ExecuteReader();

            // If more than one row matches, each row overwrites the fields set by the previous
            // one. datas then holds the last row, and the return value is greater than 1.
            while (fetch_results.Read())
            {
                datas.UserName = fetch_results.GetString(0);
                datas.ErrorCount = fetch_results.GetInt32(1);

                fetch_results.GetDateTime(2);
                datas.LockDateTime = fetch_results.GetDateTime(2);

                datas.LockFlag = fetch_results.GetByte(3);
                datas.LockPeriod = fetch_results.GetInt32(4);
                record_counter++;
            }

            fetch_results.Close();
        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            record_counter = 0;
        }



        return record_counter;
    }




    //以下是 poe_table 操作
    //以下是 create poe_table
    public byte createPOE_Table()
    {
        // Return codes: 1 for a missing or closed connection, 2 for a MySqlException, otherwise
        // the ExecuteNonQuery row count cast to byte.
        byte result = 1;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return result; }


        // These ten fixed columns come first. The readers rely on them sitting at indexes 0 to 9.
        string CommandString = "create table poe_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), battery_status varchar(16), battery_voltage varchar(16), ac_status varchar(16), model varchar(32), total_power varchar(16)";

        // Each pass adds twelve columns for one channel, so 32 passes add 384. With the ten fixed
        // columns and group_name the table has 395 columns, read at indexes 0 to 394.
        for (int x = 0; x < 32; x++)
        {
            CommandString = CommandString + ", channel_name_" + x.ToString() + " varchar(32)";
            CommandString = CommandString + ", channel_signed_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_display_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_class_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_priority_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_enable_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_excontrol_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_voltage_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_current_" + x.ToString() + " varchar(8)";
            CommandString = CommandString + ", channel_power_" + x.ToString() + " varchar(16)";
            CommandString = CommandString + ", channel_fai_" + x.ToString() + " varchar(16)";
            CommandString = CommandString + ", channel_output_" + x.ToString() + " varchar(16)";
        }

        // The composite primary key allows only one row per MAC per date_time. Inserts store
        // date_time to the second, so a second snapshot for the same MAC in the same second fails
        // with a MySqlException.
        CommandString += ", group_name varchar(10), primary key(mac, date_time))";


        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);



        try
        {
            result = (byte)IssueCommand.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }



        return result;
    }

    //以下是檢察poe_table是否有建立
    public byte isPOE_Table()
    {
        // Return codes: 0 when poe_table exists, 1 when it is not found or there is no usable
        // connection, 2 for a MySqlException.
        byte result = 1;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return result; }


        string CommandString = "show tables like 'poe_table'";
        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);


        try
        {
            MySqlDataReader fetch_results = IssueCommand.ExecuteReader();

            // In a LIKE pattern '_' matches any single character, so a table named poeXtable would
            // also be listed. The exact string comparison rejects such names, though only the
            // first returned row is checked.
            if ((fetch_results.Read() == true) && (fetch_results.IsDBNull(0) == false) && (fetch_results.GetString(0) == "poe_table")) result = 0;


            fetch_results.Close();
        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }



        return result;
    }

    //以下是新增 poe_table
    public byte addPOE_TablexData(POE_Class poe_data)
    {
        // Return codes: 1 for no usable connection or null poe_data, 0 when exactly one row was
        // inserted, 2 for any other affected-row count, 3 for a MySqlException.
        byte result = 1;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return result; }


        if (poe_data != null)
        {
            // The column list follows createPOE_Table's order: ten fixed columns, then twelve per
            // channel for channels 0 to 31, then group_name.
            string CommandString = "insert into poe_table(mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", channel_name_" + x.ToString();
                CommandString = CommandString + ", channel_signed_" + x.ToString();
                CommandString = CommandString + ", channel_display_" + x.ToString();
                CommandString = CommandString + ", channel_class_" + x.ToString();
                CommandString = CommandString + ", channel_priority_" + x.ToString();
                CommandString = CommandString + ", channel_enable_" + x.ToString();
                CommandString = CommandString + ", channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", channel_voltage_" + x.ToString();
                CommandString = CommandString + ", channel_current_" + x.ToString();
                CommandString = CommandString + ", channel_power_" + x.ToString();
                CommandString = CommandString + ", channel_fai_" + x.ToString();
                CommandString = CommandString + ", channel_output_" + x.ToString();
            }
            // MySQL accepts VALUE as a synonym for VALUES. The placeholders below mirror the
            // column list one for one, 395 in total.
            CommandString = CommandString + ", group_name) value(@mac";
            CommandString = CommandString + ", @date_time";
            CommandString = CommandString + ", @status";
            CommandString = CommandString + ", @firmware_version";
            CommandString = CommandString + ", @mcu_version";
            CommandString = CommandString + ", @battery_status";
            CommandString = CommandString + ", @battery_voltage";
            CommandString = CommandString + ", @ac_status";
            CommandString = CommandString + ", @model";
            CommandString = CommandString + ", @total_power";
            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", @channel_name_" + x.ToString();
                CommandString = CommandString + ", @channel_signed_" + x.ToString();
                CommandString = CommandString + ", @channel_display_" + x.ToString();
                CommandString = CommandString + ", @channel_class_" + x.ToString();
                CommandString = CommandString + ", @channel_priority_" + x.ToString();
                CommandString = CommandString + ", @channel_enable_" + x.ToString();
                CommandString = CommandString + ", @channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", @channel_voltage_" + x.ToString();
                CommandString = CommandString + ", @channel_current_" + x.ToString();
                CommandString = CommandString + ", @channel_power_" + x.ToString();
                CommandString = CommandString + ", @channel_fai_" + x.ToString();
                CommandString = CommandString + ", @channel_output_" + x.ToString();
            }

            CommandString = CommandString + ", @group_name";

            CommandString += ")";


            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            // Null strings are stored as "", so no column gets NULL from this path. This matters
            // because the readers call GetString on every column except group_name without a NULL
            // check.
            IssueCommand.Parameters.AddWithValue("@mac", poe_data.MAC_Address ?? "");
            // The timestamp is written at whole-second precision, and any fraction is dropped. The
            // delete and range queries format times the same way, so they match what is stored
            // here.
            IssueCommand.Parameters.AddWithValue("@date_time", poe_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            IssueCommand.Parameters.AddWithValue("@status", poe_data.Status ?? "");
            IssueCommand.Parameters.AddWithValue("@firmware_version", poe_data.FirmwareVersion ?? "");
            IssueCommand.Parameters.AddWithValue("@mcu_version", poe_data.MCU_Version ?? "");
            IssueCommand.Parameters.AddWithValue("@battery_status", poe_data.BatteryStatus ?? "");
            IssueCommand.Parameters.AddWithValue("@battery_voltage", poe_data.BatteryVoltage ?? "");
            IssueCommand.Parameters.AddWithValue("@ac_status", poe_data.AC_Status ?? "");
            IssueCommand.Parameters.AddWithValue("@model", poe_data.Model ?? "");
            IssueCommand.Parameters.AddWithValue("@total_power", poe_data.TotalPower ?? "");
            // Each channel array is indexed 0 to 31, so it must have at least 32 elements. A
            // shorter array or a null array throws an exception that the MySqlException catch
            // below does not handle.
            for (int x = 0; x < 32; x++)
            {
                IssueCommand.Parameters.AddWithValue("@channel_name_" + x.ToString(), poe_data.ChannelName[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_signed_" + x.ToString(), poe_data.ChannelSigned[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_display_" + x.ToString(), poe_data.ChannelDisplay[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_class_" + x.ToString(), poe_data.ChannelClass[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_priority_" + x.ToString(), poe_data.ChannelPriority[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_enable_" + x.ToString(), poe_data.ChannelEnable[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_excontrol_" + x.ToString(), poe_data.ChannelExcontrol[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_voltage_" + x.ToString(), poe_data.ChannelVoltage[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_current_" + x.ToString(), poe_data.ChannelCurrent[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_power_" + x.ToString(), poe_data.ChannelPower[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_fai_" + x.ToString(), poe_data.ChannelFAI[x] ?? "");
                IssueCommand.Parameters.AddWithValue("@channel_output_" + x.ToString(), poe_data.ChannelOutput[x] ?? "");
            }
            IssueCommand.Parameters.AddWithValue("@group_name", poe_data.GroupName ?? "");



            try
            {
                if (IssueCommand.ExecuteNonQuery() == 1) result = 0;
                else result = 2;
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                result = 3;
            }
        }



        return result;
    }

    /// <summary>
    /// Inserts poe_data after trimming the stored history of restrict_mac, so that at most
    /// restrict_number rows remain for that MAC once the insert succeeds. It returns the plain
    /// insert's result code.
    /// </summary>
    public byte addPOE_TablexData(string restrict_mac, uint restrict_number, POE_Class poe_data)
    {
        byte result = 1;

        List<POE_Class> temp_list = new List<POE_Class>();


        // The query returns rows for restrict_mac oldest first. A null MAC, a closed connection or
        // a MySqlException gives 0, so nothing is deleted.
        uint record_counter = (uint)this.queryPOE_TablexData(restrict_mac, ref temp_list);

        // Worked example: restrict_number 5 and 7 stored rows give 7 - 5 + 1 = 3 deletions of the
        // oldest rows, leaving 4, and the insert makes 5. With restrict_number 0 and 2 rows the
        // formula gives 3, but the loop stops at the list size, deletes both, and the insert
        // leaves 1. With 3 rows and a limit of 5 nothing is deleted.
        if (record_counter >= restrict_number)
        {
            record_counter = record_counter - restrict_number;//計算需要刪除的項目數
            record_counter++;//調整刪除方式，restrict_number 設為0時還有最後一個資料需要刪除(最新的報表資料)

            //printf陣列是反過來的(最舊的在前面，最新在後面)，所以刪除時需要這樣中斷刪除
            for (int x = 0; (x < record_counter) && (x < temp_list.Count); x++) this.deletePOE_TablexData(temp_list[x].MAC_Address, temp_list[x].DateTime);
        }

        temp_list.Clear();


        // The deletions have already been sent when this runs, so if the insert fails the trimmed
        // rows are still gone.
        result = this.addPOE_TablexData(poe_data);

        return result;
    }

    //以下是刪除 poe_table，指定MAC，刪除所有資料
    public int deletePOE_TablexData(String mac)
    {
        // Deletes every row for the MAC and returns the affected-row count. A null or empty MAC
        // returns 0 without sending any statement.
        int delete_conter = 0;


        if (DatabaseConnection == null) return delete_conter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return delete_conter; }



        if ((mac != null) && (mac != ""))
        {
            string CommandString = "delete from poe_table where mac = @mac";
            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            IssueCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                delete_conter = IssueCommand.ExecuteNonQuery();

            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                delete_conter = 0;
            }

        }

        return delete_conter;
    }

    //以下是刪除 poe_table，指定MAC和時間
    public int deletePOE_TablexData(String mac, DateTime datatime)
    {
        // Deletes the one row for this MAC whose date_time equals datatime to the second. Passing
        // a MAC and DateTime read back by queryPOE_TablexData matches the stored key, because both
        // sides use whole seconds.
        int delete_conter = 0;


        if (DatabaseConnection == null) return delete_conter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return delete_conter; }

        if ((mac == null) || (mac == "")) return delete_conter;


        // The time is formatted as yyyy-MM-dd HH:mm:ss and placed in the SQL text as a literal, so
        // any sub-second part of datatime is ignored.
        string CommandString = "delete from poe_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

        IssueCommand.Parameters.AddWithValue("@mac", mac);

        try
        {
            delete_conter = IssueCommand.ExecuteNonQuery();

        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            delete_conter = 0;
        }


        return delete_conter;
    }

    //以下是刪除 poe_table，指定MAC和時間小於...
    public int deletePOE_TablexData(DateTime datatime, String mac)
    {
        // The swapped argument order, DateTime before String, selects this overload. It deletes
        // rows for the MAC that are strictly older than datatime. With datatime 10:00:00, a row at
        // 09:59:59 is removed and a row at exactly 10:00:00 is kept.
        int delete_conter = 0;


        if (DatabaseConnection == null) return delete_conter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return delete_conter; }

        if ((mac == null) || (mac == "")) return delete_conter;


        string CommandString = "delete from poe_table where mac = @mac and date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

        IssueCommand.Parameters.AddWithValue("@mac", mac);

        try
        {
            delete_conter = IssueCommand.ExecuteNonQuery();

        }
        catch (MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            delete_conter = 0;
        }


        return delete_conter;
    }

    //以下是讀取 poe_table，指定MAC
    public int queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list)
    {
        // Appends every snapshot for the MAC to the caller's list, oldest first, and returns how
        // many were appended. A null MAC returns 0, but an empty string is still queried.
        int record_counter = 0;
        POE_Class datas = null;


        if (DatabaseConnection == null) return record_counter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return record_counter; }

        if (mac != null)
        {
            string CommandString = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", channel_name_" + x.ToString();
                CommandString = CommandString + ", channel_signed_" + x.ToString();
                CommandString = CommandString + ", channel_display_" + x.ToString();
                CommandString = CommandString + ", channel_class_" + x.ToString();
                CommandString = CommandString + ", channel_priority_" + x.ToString();
                CommandString = CommandString + ", channel_enable_" + x.ToString();
                CommandString = CommandString + ", channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", channel_voltage_" + x.ToString();
                CommandString = CommandString + ", channel_current_" + x.ToString();
                CommandString = CommandString + ", channel_power_" + x.ToString();
                CommandString = CommandString + ", channel_fai_" + x.ToString();
                CommandString = CommandString + ", channel_output_" + x.ToString();
            }

            CommandString = CommandString + ", group_name";

            // The ascending order matters to the capped insert overload, which deletes from the
            // front of this list to remove the oldest rows.
            CommandString = CommandString + " from poe_table where mac = @mac order by date_time ASC";


            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            IssueCommand.Parameters.AddWithValue("@mac", mac);


            try
            {
                MySqlDataReader fetch_results = IssueCommand.ExecuteReader();



                while (fetch_results.Read())
                {
                    datas = new POE_Class();


                    datas.MAC_Address = fetch_results.GetString(0);

                    fetch_results.GetDateTime(1);
                    datas.DateTime = fetch_results.GetDateTime(1);


                    datas.Status = fetch_results.GetString(2);

                    datas.FirmwareVersion = fetch_results.GetString(3);
                    datas.MCU_Version = fetch_results.GetString(4);

                    datas.BatteryStatus = fetch_results.GetString(5);
                    datas.BatteryVoltage = fetch_results.GetString(6);

                    datas.AC_Status = fetch_results.GetString(7);

                    datas.Model = fetch_results.GetString(8);

                    datas.TotalPower = fetch_results.GetString(9);


                    // Channel x's twelve fields start at index 10 + x * 12, in the column order
                    // built above. For example, channel 2's voltage is at 10 + 24 + 7 = 41, and
                    // channel 31's output is at 10 + 372 + 11 = 393.
                    for (int x = 0; x < 32; x++)
                    {
                        // Writing into ChannelName and the other arrays requires a new POE_Class
                        // to already hold arrays of at least 32 entries.
                        datas.ChannelName[x] = fetch_results.GetString(10 + x * 12 + 0);
                        datas.ChannelSigned[x] = fetch_results.GetString(10 + x * 12 + 1);
                        datas.ChannelDisplay[x] = fetch_results.GetString(10 + x * 12 + 2);
                        datas.ChannelClass[x] = fetch_results.GetString(10 + x * 12 + 3);
                        datas.ChannelPriority[x] = fetch_results.GetString(10 + x * 12 + 4);
                        datas.ChannelEnable[x] = fetch_results.GetString(10 + x * 12 + 5);
                        datas.ChannelExcontrol[x] = fetch_results.GetString(10 + x * 12 + 6);
                        datas.ChannelVoltage[x] = fetch_results.GetString(10 + x * 12 + 7);
                        datas.ChannelCurrent[x] = fetch_results.GetString(10 + x * 12 + 8);
                        datas.ChannelPower[x] = fetch_results.GetString(10 + x * 12 + 9);
                        datas.ChannelFAI[x] = fetch_results.GetString(10 + x * 12 + 10);
                        datas.ChannelOutput[x] = fetch_results.GetString(10 + x * 12 + 11);
                    }

                    // group_name sits at 394 = 10 + 32 * 12 and is the only column checked for
                    // NULL. When it is NULL, GroupName keeps whatever value a new POE_Class starts
                    // with.
                    if (fetch_results.IsDBNull(394) == false) datas.GroupName = fetch_results.GetString(394);



                    poe_struct_class_list.Add(datas);
                    record_counter++;
                }

                fetch_results.Close();
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                // The count is reset to 0, but objects appended before the exception remain in the
                // caller's list.
                record_counter = 0;
            }
        }


        return record_counter;
    }

    public int queryPOE_TablexData(ref List<POE_Class> poe_struct_class_list, string group_name)
    {
        // Same read as the MAC query, but it selects rows by group_name across all MACs, oldest
        // first. A null group returns 0. An empty string matches rows inserted with a null
        // GroupName, since the insert stores "".
        int record_counter = 0;
        POE_Class datas = null;


        if (DatabaseConnection == null) return record_counter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return record_counter;
        }

        if (group_name != null)
        {
            string CommandString = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";

            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", channel_name_" + x.ToString();
                CommandString = CommandString + ", channel_signed_" + x.ToString();
                CommandString = CommandString + ", channel_display_" + x.ToString();
                CommandString = CommandString + ", channel_class_" + x.ToString();
                CommandString = CommandString + ", channel_priority_" + x.ToString();
                CommandString = CommandString + ", channel_enable_" + x.ToString();
                CommandString = CommandString + ", channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", channel_voltage_" + x.ToString();
                CommandString = CommandString + ", channel_current_" + x.ToString();
                CommandString = CommandString + ", channel_power_" + x.ToString();
                CommandString = CommandString + ", channel_fai_" + x.ToString();
                CommandString = CommandString + ", channel_output_" + x.ToString();
            }

            CommandString = CommandString + ", group_name";

            CommandString = CommandString + " from poe_table where group_name = @group_name order by date_time ASC";

            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            IssueCommand.Parameters.AddWithValue("@group_name", group_name);


            try
            {
                MySqlDataReader fetch_results = IssueCommand.ExecuteReader();

                while (fetch_results.Read())
                {
                    datas = new POE_Class();

                    datas.MAC_Address = fetch_results.GetString(0);

                    fetch_results.GetDateTime(1);
                    datas.DateTime = fetch_results.GetDateTime(1);

                    datas.Status = fetch_results.GetString(2);

                    datas.FirmwareVersion = fetch_results.GetString(3);
                    datas.MCU_Version = fetch_results.GetString(4);

                    datas.BatteryStatus = fetch_results.GetString(5);
                    datas.BatteryVoltage = fetch_results.GetString(6);

                    datas.AC_Status = fetch_results.GetString(7);
                    datas.Model = fetch_results.GetString(8);

                    datas.TotalPower = fetch_results.GetString(9);


                    for (int x = 0; x < 32; x++)
                    {
                        datas.ChannelName[x] = fetch_results.GetString(10 + x * 12 + 0);
                        datas.ChannelSigned[x] = fetch_results.GetString(10 + x * 12 + 1);
                        datas.ChannelDisplay[x] = fetch_results.GetString(10 + x * 12 + 2);
                        datas.ChannelClass[x] = fetch_results.GetString(10 + x * 12 + 3);
                        datas.ChannelPriority[x] = fetch_results.GetString(10 + x * 12 + 4);
                        datas.ChannelEnable[x] = fetch_results.GetString(10 + x * 12 + 5);
                        datas.ChannelExcontrol[x] = fetch_results.GetString(10 + x * 12 + 6);
                        datas.ChannelVoltage[x] = fetch_results.GetString(10 + x * 12 + 7);
                        datas.ChannelCurrent[x] = fetch_results.GetString(10 + x * 12 + 8);
                        datas.ChannelPower[x] = fetch_results.GetString(10 + x * 12 + 9);
                        datas.ChannelFAI[x] = fetch_results.GetString(10 + x * 12 + 10);
                        datas.ChannelOutput[x] = fetch_results.GetString(10 + x * 12 + 11);
                    }

                    // This uses the same NULL check on index 394 as the MAC query.
                    if (fetch_results.IsDBNull(394) == false) datas.GroupName = fetch_results.GetString(394);


                    poe_struct_class_list.Add(datas);
                    record_counter++;
                }

                fetch_results.Close();
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                record_counter = 0;
            }
        }



        return record_counter;
    }

    //以下是讀取 poe_table，指定MAC
    public int queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Same read as the MAC query, limited to a time window. BETWEEN includes both ends, so
        // with start 08:00:00 and end 09:00:00, rows stamped exactly at either second are
        // returned. A start later than the end returns no rows.
        int record_counter = 0;
        POE_Class datas = null;


        if (DatabaseConnection == null) return record_counter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return record_counter; }

        if (mac != null)
        {
            string CommandString = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", channel_name_" + x.ToString();
                CommandString = CommandString + ", channel_signed_" + x.ToString();
                CommandString = CommandString + ", channel_display_" + x.ToString();
                CommandString = CommandString + ", channel_class_" + x.ToString();
                CommandString = CommandString + ", channel_priority_" + x.ToString();
                CommandString = CommandString + ", channel_enable_" + x.ToString();
                CommandString = CommandString + ", channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", channel_voltage_" + x.ToString();
                CommandString = CommandString + ", channel_current_" + x.ToString();
                CommandString = CommandString + ", channel_power_" + x.ToString();
                CommandString = CommandString + ", channel_fai_" + x.ToString();
                CommandString = CommandString + ", channel_output_" + x.ToString();
            }

            CommandString = CommandString + ", group_name";

            // Both bounds are formatted to whole seconds and placed in the SQL as literals, so any
            // sub-second part of start_time or end_time is dropped before comparison.
            CommandString = CommandString + " from poe_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            IssueCommand.Parameters.AddWithValue("@mac", mac);



            try
            {
                MySqlDataReader fetch_results = IssueCommand.ExecuteReader();



                while (fetch_results.Read())
                {
                    datas = new POE_Class();



                    datas.MAC_Address = fetch_results.GetString(0);

                    fetch_results.GetDateTime(1);
                    datas.DateTime = fetch_results.GetDateTime(1);

                    datas.Status = fetch_results.GetString(2);

                    datas.FirmwareVersion = fetch_results.GetString(3);
                    datas.MCU_Version = fetch_results.GetString(4);

                    datas.BatteryStatus = fetch_results.GetString(5);
                    datas.BatteryVoltage = fetch_results.GetString(6);

                    datas.AC_Status = fetch_results.GetString(7);
                    datas.Model = fetch_results.GetString(8);

                    datas.TotalPower = fetch_results.GetString(9);


                    for (int x = 0; x < 32; x++)
                    {
                        datas.ChannelName[x] = fetch_results.GetString(10 + x * 12 + 0);
                        datas.ChannelSigned[x] = fetch_results.GetString(10 + x * 12 + 1);
                        datas.ChannelDisplay[x] = fetch_results.GetString(10 + x * 12 + 2);
                        datas.ChannelClass[x] = fetch_results.GetString(10 + x * 12 + 3);
                        datas.ChannelPriority[x] = fetch_results.GetString(10 + x * 12 + 4);
                        datas.ChannelEnable[x] = fetch_results.GetString(10 + x * 12 + 5);
                        datas.ChannelExcontrol[x] = fetch_results.GetString(10 + x * 12 + 6);
                        datas.ChannelVoltage[x] = fetch_results.GetString(10 + x * 12 + 7);
                        datas.ChannelCurrent[x] = fetch_results.GetString(10 + x * 12 + 8);
                        datas.ChannelPower[x] = fetch_results.GetString(10 + x * 12 + 9);
                        datas.ChannelFAI[x] = fetch_results.GetString(10 + x * 12 + 10);
                        datas.ChannelOutput[x] = fetch_results.GetString(10 + x * 12 + 11);
                    }

                    if (fetch_results.IsDBNull(394) == false) datas.GroupName = fetch_results.GetString(394);



                    poe_struct_class_list.Add(datas);
                    record_counter++;
                }

                fetch_results.Close();
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                record_counter = 0;
            }
        }


        return record_counter;
    }

    public int queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time, String sort)
    {
        // Same time-window read as the previous overload, but the caller chooses the row order.
        // sort must be exactly "ASC" or "DESC", case-sensitive. Any other value, including null or
        // "asc", returns 0 before the list is touched.
        int record_counter = 0;
        POE_Class datas = null;


        if (DatabaseConnection == null) return record_counter;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed) { DatabaseConnection.Close(); DatabaseConnection = null; return record_counter; }

        // sort is appended to the SQL text because an ORDER BY direction keyword cannot be passed
        // as a command parameter. This switch limits it to the two allowed keywords.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return record_counter;
        }

        if (mac != null)
        {
            string CommandString = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int x = 0; x < 32; x++)
            {
                CommandString = CommandString + ", channel_name_" + x.ToString();
                CommandString = CommandString + ", channel_signed_" + x.ToString();
                CommandString = CommandString + ", channel_display_" + x.ToString();
                CommandString = CommandString + ", channel_class_" + x.ToString();
                CommandString = CommandString + ", channel_priority_" + x.ToString();
                CommandString = CommandString + ", channel_enable_" + x.ToString();
                CommandString = CommandString + ", channel_excontrol_" + x.ToString();
                CommandString = CommandString + ", channel_voltage_" + x.ToString();
                CommandString = CommandString + ", channel_current_" + x.ToString();
                CommandString = CommandString + ", channel_power_" + x.ToString();
                CommandString = CommandString + ", channel_fai_" + x.ToString();
                CommandString = CommandString + ", channel_output_" + x.ToString();
            }

            CommandString = CommandString + ", group_name";

            // With DESC the newest snapshot comes first, the reverse of every other reader in this
            // class.
            CommandString = CommandString + " from poe_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;
            MySqlCommand IssueCommand = new MySqlCommand(CommandString, DatabaseConnection);

            IssueCommand.Parameters.AddWithValue("@mac", mac);



            try
            {
                MySqlDataReader fetch_results = IssueCommand.ExecuteReader();



                while (fetch_results.Read())
                {
                    datas = new POE_Class();



                    datas.MAC_Address = fetch_results.GetString(0);

                    fetch_results.GetDateTime(1);
                    datas.DateTime = fetch_results.GetDateTime(1);

                    datas.Status = fetch_results.GetString(2);

                    datas.FirmwareVersion = fetch_results.GetString(3);
                    datas.MCU_Version = fetch_results.GetString(4);

                    datas.BatteryStatus = fetch_results.GetString(5);
                    datas.BatteryVoltage = fetch_results.GetString(6);

                    datas.AC_Status = fetch_results.GetString(7);
                    datas.Model = fetch_results.GetString(8);

                    datas.TotalPower = fetch_results.GetString(9);


                    for (int x = 0; x < 32; x++)
                    {
                        datas.ChannelName[x] = fetch_results.GetString(10 + x * 12 + 0);
                        datas.ChannelSigned[x] = fetch_results.GetString(10 + x * 12 + 1);
                        datas.ChannelDisplay[x] = fetch_results.GetString(10 + x * 12 + 2);
                        datas.ChannelClass[x] = fetch_results.GetString(10 + x * 12 + 3);
                        datas.ChannelPriority[x] = fetch_results.GetString(10 + x * 12 + 4);
                        datas.ChannelEnable[x] = fetch_results.GetString(10 + x * 12 + 5);
                        datas.ChannelExcontrol[x] = fetch_results.GetString(10 + x * 12 + 6);
                        datas.ChannelVoltage[x] = fetch_results.GetString(10 + x * 12 + 7);
                        datas.ChannelCurrent[x] = fetch_results.GetString(10 + x * 12 + 8);
                        datas.ChannelPower[x] = fetch_results.GetString(10 + x * 12 + 9);
                        datas.ChannelFAI[x] = fetch_results.GetString(10 + x * 12 + 10);
                        datas.ChannelOutput[x] = fetch_results.GetString(10 + x * 12 + 11);
                    }

                    // This NULL check on group_name at index 394 matches the other readers.
                    if (fetch_results.IsDBNull(394) == false) datas.GroupName = fetch_results.GetString(394);


                    poe_struct_class_list.Add(datas);
                    record_counter++;
                }

                fetch_results.Close();
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                // As in the other readers, the count is zeroed, but rows appended before the
                // exception stay in the caller's list.
                record_counter = 0;
            }
        }


        return record_counter;
    }
}

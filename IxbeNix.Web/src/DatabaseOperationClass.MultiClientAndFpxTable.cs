/*
 * Reads and writes two kinds of MySQL tables through one shared DatabaseConnection. The first is
 * multi_client_table, keyed by user_name. The second is a family of per-number tables named
 * fpN_table, whose rows are keyed by mac and date_time. Every method checks the connection first;
 * when it is found closed, it is closed again and set to null, so each later call returns its
 * failure value at once until DatabaseConnection is assigned elsewhere in the class.
 * MySqlException errors are logged with printfDatabaseErrorDiary and turned into a zero count or a
 * DataBaseOperationError code instead of being rethrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using MySql.Data.MySqlClient;


public partial class DatabaseOperationClass
{
  //==========================================================MultiClientTable Operation==============================================================

    public int deleteMultiClientData(string user_name)
    {
        // Returns the number of rows deleted, so 0 covers both "no such user" and every failure
        // path below.
        int return_num = 0;

        // With no connection nothing is attempted and 0 comes back.
        if(DatabaseConnection == null)
        {
            return return_num;
        }

        // Setting the field to null here makes the null check above return early on every later
        // call, across all methods of this class, until a new connection is assigned.
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // Unlike modify and query, an empty user name is refused as well as null, so this method
        // never deletes rows whose user_name is empty.
        if(user_name != null && user_name != "")
        {
            try
            {
                MySqlCommand DatabaseCommand = new MySqlCommand("delete from multi_client_table where user_name = @UserName", DatabaseConnection);
                // The name is bound as a parameter, not joined into the SQL text, so quotes inside
                // user_name stay plain data.
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                return_num = DatabaseCommand.ExecuteNonQuery();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }


    public int modifyMultiClientData(string user_name, MultiClientClass multi_client_struct_data)
    {
        // Returns the affected-row count from ExecuteNonQuery, giving 0 for a missing connection,
        // a null argument, no matching row or an error.
        int return_num = 0;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // Only null is rejected here; an empty user_name is sent as is and matches rows whose
        // user_name is empty.
        if(user_name != null && multi_client_struct_data != null)
        {
            try
            {
                // The user_name argument picks the existing row through @UserName0, while the new
                // user_name comes from the object, so a different UserName renames the row. All
                // four columns are overwritten, including both MAC groups.
                MySqlCommand DatabaseCommand = new MySqlCommand("update multi_client_table set user_name = @UserName, select_type = @SelectType, mac_group_1 = @Mac_Group1, mac_group_2 = @Mac_Group2 where user_name = @UserName0", DatabaseConnection);
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_struct_data.UserName;
                DatabaseCommand.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_struct_data.SelectType;
                DatabaseCommand.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group1;
                DatabaseCommand.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group2;
                DatabaseCommand.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                return_num = DatabaseCommand.ExecuteNonQuery();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }


    public int queryMultiClientData(string user_name, ref MultiClientClass multi_client_struct_data)
    {
        // Returns 1 when a row was found and copied, otherwise 0. The object passed in is filled
        // in place rather than replaced, so it must be non-null whenever a row comes back.
        int return_num = 0;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        if(user_name != null)
        {
            try
            {
                MySqlCommand DatabaseCommand = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table where user_name = @UserName", DatabaseConnection);
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

                // Only the first row is read; if several rows share the user name, the rest are
                // ignored.
                if(DatabaseReader.Read())
                {
                    // Like the list queries, NULL fields are skipped and leave the existing value.
                    if(!DatabaseReader.IsDBNull(0)) multi_client_struct_data.UserName = DatabaseReader.GetString(0);
                    if(!DatabaseReader.IsDBNull(1)) multi_client_struct_data.SelectType = DatabaseReader.GetInt32(1);
                    if(!DatabaseReader.IsDBNull(2)) multi_client_struct_data.Mac_Group1 = DatabaseReader.GetString(2);
                    if(!DatabaseReader.IsDBNull(3)) multi_client_struct_data.Mac_Group2 = DatabaseReader.GetString(3);
                    return_num++;
                }
                // The reader is closed before returning because a MySqlConnection allows only one
                // open reader at a time, and later commands on the shared connection depend on
                // that.
                DatabaseReader.Close();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }

    //query MultiClientTable records overload function
    public int queryMultiClientData(ref List<MultiClientClass> multi_client_list)
    {
        // Counts the rows appended in this call. The list is added to, not cleared, so entries
        // already in it stay and are not counted.
        int bin_table_count = 0;
        MultiClientClass single_client_class = null;

        if(DatabaseConnection == null)
        {
            return bin_table_count;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return bin_table_count;
        }

        // No ordering clause is used, so rows come back in whatever order the server returns them.
        MySqlCommand DatabaseCommand = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

            while(DatabaseReader.Read())   //if can read the data, and the NULL character is ignored
            {
                single_client_class = new MultiClientClass();

                if(!DatabaseReader.IsDBNull(0)) single_client_class.UserName = DatabaseReader.GetString(0);
                if(!DatabaseReader.IsDBNull(1)) single_client_class.SelectType = DatabaseReader.GetInt32(1);
                if(!DatabaseReader.IsDBNull(2)) single_client_class.Mac_Group1 = DatabaseReader.GetString(2);
                if(!DatabaseReader.IsDBNull(3)) single_client_class.Mac_Group2 = DatabaseReader.GetString(3);

                multi_client_list.Add(single_client_class);
                bin_table_count++;
            }
            DatabaseReader.Close();
        }

        catch(MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // On an error the count goes back to 0, yet objects appended before the failure remain
            // in the caller's list.
            bin_table_count = 0;
        }

        return bin_table_count;
    }

    //query MultiClientTable records overload function
    public int queryMultiClientData(ref List<MultiClientClass> multi_client_list, string attributes, string arrange_strings)
    {
        int bin_table_count = 0;
        MultiClientClass single_client_class = null;

        // The column and direction are joined straight into the ORDER BY text, so both are checked
        // against fixed lists first. Anything else returns 0 before the connection is even looked
        // at.
        switch(attributes)
        {
            case "user_name":
            case "select_type":
            case "mac_group_1":
            case "mac_group_2":
                break;

            default:
                return bin_table_count;
        }

        // Only the all-upper and all-lower spellings pass, so "Asc" returns 0.
        switch(arrange_strings)
        {
            case "ASC":
            case "DESC":
            case "asc":
            case "desc":
                break;

            default:
                return bin_table_count;
        }

        if(DatabaseConnection == null)
        {
            return bin_table_count;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return bin_table_count;
        }

        // Example: attributes "select_type" with arrange_strings "desc" gives "... from
        // multi_client_table order by select_type desc".
        MySqlCommand DatabaseCommand = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table order by " + attributes + " " + arrange_strings, DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

            while(DatabaseReader.Read())   //if can read the data, and the NULL character is ignored
            {
                single_client_class = new MultiClientClass();

                if(!DatabaseReader.IsDBNull(0)) single_client_class.UserName = DatabaseReader.GetString(0);
                if(!DatabaseReader.IsDBNull(1)) single_client_class.SelectType = DatabaseReader.GetInt32(1);
                if(!DatabaseReader.IsDBNull(2)) single_client_class.Mac_Group1 = DatabaseReader.GetString(2);
                if(!DatabaseReader.IsDBNull(3)) single_client_class.Mac_Group2 = DatabaseReader.GetString(3);

                multi_client_list.Add(single_client_class);
                bin_table_count++;
            }
            DatabaseReader.Close();
        }

        catch(MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            bin_table_count = 0;
        }

        return bin_table_count;
    }


  //==========================================================FPxTable Operation. The X ranges 1 to 16==============================================================

    public byte createFPxDataTable(int table_num)
    {
        // Starts as OTHERERROR, which is what comes back when there is no usable connection.
        byte return_num = (byte)DataBaseOperationError.OTHERERROR;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // The table name is built from table_num, so 3 gives fp3_table. The primary key on mac
        // plus date_time allows one row per device per timestamp, and every value column is stored
        // as text.
        MySqlCommand DatabaseCommand = new MySqlCommand("create table fp" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, model_number varchar(50), version varchar(50), system_fault_status varchar(50), system_fault_detail varchar(50), ac_fault_satus varchar(20), fai_status varchar(20), output_latching_on_fai varchar(50), output_voltage varchar(50), output_current varchar(50), input_ac_voltage varchar(50), battery_voltage varchar(50), battary_charge_current varchar(50), total_power_up_time varchar(50), ac_fault_total varchar(20), system_fault_total varchar(20), battery_electric_quantity_state varchar(50), battery_runtime_test_total varchar(20), battery_runtime_test_failed_total varchar(20), required_battery_runtime varchar(50), required_actual_standby varchar(50), battery_install_time varchar(50), primary key(mac, date_time))", DatabaseConnection);

        try
        {
            // On success the result is ExecuteNonQuery's return value cast to a byte, not a
            // DataBaseOperationError member; only the failure paths use the enum.
            return_num = (byte)DatabaseCommand.ExecuteNonQuery();
        }
        catch(MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // A failed create, for example when the table already exists, returns SQLEXECUTEERROR.
            return_num = (byte)DataBaseOperationError.SQLEXECUTEERROR;
        }

        return return_num;
    }


    public byte isFPxDataTable(int table_num)
    {
        // A missing table leaves OTHERERROR in place, the same value returned for a missing
        // connection, so the code alone does not separate those two cases.
        byte return_num = (byte)DataBaseOperationError.OTHERERROR;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // table_num is an int, so the quoted name can only hold digits, an optional minus sign and
        // the fixed text around them.
        MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'fp" + table_num.ToString() + "_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

            // In a LIKE pattern, the underscore in "_table" matches any single character, so the
            // returned name is compared exactly before SUCCESS is reported.
            if(DatabaseReader.Read() && !DatabaseReader.IsDBNull(0) && DatabaseReader.GetString(0) == "fp" + table_num.ToString() + "_table")
            {
                return_num = (byte)DataBaseOperationError.SUCCESS;
            }

            DatabaseReader.Close();   //if not close, can not change the database
        }
        catch(MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_num = (byte)DataBaseOperationError.SQLEXECUTEERROR;
        }

        return return_num;
    }


    public byte addFPxData(int table_num, FPxClass fpx_struct_data)
    {
        byte return_num = (byte)DataBaseOperationError.OTHERERROR;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        if(fpx_struct_data != null)
        {
            // The column list and @p0 to @p22 must stay in the same order as field_values. The
            // loop below names each parameter by its array index, so the 23 entries map one to
            // one.
            MySqlCommand DatabaseCommand = new MySqlCommand("insert into fp" + table_num.ToString() + "_table (mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time) value(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22)", DatabaseConnection);  //add data
            // The timestamp is formatted to whole seconds here, so two readings from one device in
            // the same second share one primary key.
            object[] field_values = { fpx_struct_data.MAC_Address, fpx_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"), fpx_struct_data.ModelNumber, fpx_struct_data.Version, fpx_struct_data.SystemFaultStatus, fpx_struct_data.SystemFaultDetail, fpx_struct_data.ACFaultStatus, fpx_struct_data.FAIStatus, fpx_struct_data.OutputLatchingOnFAI, fpx_struct_data.OutputVoltage, fpx_struct_data.OutputCurrent, fpx_struct_data.InputAC_Voltage, fpx_struct_data.BatteryVoltage, fpx_struct_data.BatteryChargeCurrent, fpx_struct_data.TotalPowerUpTime, fpx_struct_data.AC_FaultTotal, fpx_struct_data.SystemFaultTotal, fpx_struct_data.BatteryElectricQuantity, fpx_struct_data.BatteryRuntimeTestTotal, fpx_struct_data.BatteryRuntimeTestFailedTotal, fpx_struct_data.RequiredBatteryRuntime, fpx_struct_data.RequiredActualStandby, fpx_struct_data.BatteryInstallTime };
            for(int i = 0; i < field_values.Length; i++)
            {
                // Every value goes in as a string through Convert.ToString, matching the varchar
                // columns; date_time receives the formatted text.
                DatabaseCommand.Parameters.AddWithValue("@p" + i.ToString(), Convert.ToString(field_values[i]));
            }
            //datatime需要这样可以直接存放入数据库

            try
            {
                // Reports success only when exactly one row went in. A second row with the same
                // mac and date_time breaks the primary key and is handled by the catch instead.
                if(DatabaseCommand.ExecuteNonQuery() == 1)
                {
                    return_num = (byte)DataBaseOperationError.SUCCESS;
                }
                else
                {
                    return_num = (byte)DataBaseOperationError.SQLEXECUTEERROR;
                }
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 3;
            }
        }

        return return_num;
    }

    //limit the records when add data. restrict is the restrict records number
    public byte addFPxData(int table_num, string restrict_mac, uint restrict_number, FPxClass fpx_struct_data)
    {
        // Keeps the row count for restrict_mac within restrict_number before inserting. The oldest
        // rows are deleted first, then the plain overload performs the insert, and its code is
        // returned.
        byte return_num = (byte)DataBaseOperationError.OTHERERROR;

        // The array is sized at twice the limit and filled with empty objects before being passed
        // by ref to queryFPxData.
        FPxClass[] fpx = new FPxClass[restrict_number * 2];

        for(int i = 0; i < restrict_number * 2; i++)
        {
            fpx[i] = new FPxClass();
        }

        // The result is used as the number of rows stored for restrict_mac, with fpx[0] onward
        // taken as the rows to remove first.
        uint restrict_exceed_number = (uint)queryFPxData(table_num, restrict_mac, ref fpx);

        // Example: a limit of 5 with 7 stored rows gives 7 - 5 + 1 = 3 deletions, so 4 rows stay
        // and the insert brings the total back to 5. With exactly 5 stored, one row is deleted.
        if(restrict_exceed_number >= restrict_number && restrict_exceed_number > 0)
        {
            restrict_exceed_number = restrict_exceed_number - restrict_number;
            restrict_exceed_number = restrict_exceed_number + 1;

            for(int i = 0; i < restrict_exceed_number; i++)
            {
                // Each delete uses the mac and date_time pair, so it removes one row by primary
                // key; its returned count is not checked.
                deleteFPxData(table_num, fpx[i].MAC_Address, fpx[i].DateTime);
            }
        }

        // The insert runs whether or not any deletes happened or succeeded.
        return_num = addFPxData(table_num, fpx_struct_data);
        return return_num;
    }


    public int deleteFPxData(int table_num, string mac)
    {
        // Removes every row for the device from table fpN_table and returns how many rows went.
        int return_num = 0;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // Null is skipped, but an empty mac is sent and deletes rows whose mac is empty.
        if(mac != null)
        {
            MySqlCommand DatabaseCommand = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where mac = @Mac", DatabaseConnection);
            DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                return_num = DatabaseCommand.ExecuteNonQuery();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }


    public int deleteFPxData(int table_num, string mac, DateTime datatime)
    {
        // The three deleteFPxData overloads differ only in their arguments: (mac) clears a device,
        // (mac, DateTime) removes one row, and (DateTime, mac) removes everything older than the
        // time. Swapping the two arguments therefore picks a different delete.
        int return_num = 0;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        if(mac != null)
        {
            // The time is inlined in the same "yyyy-MM-dd HH:mm:ss" form that addFPxData stores,
            // so the exact equality can match a row inserted from the same DateTime.
            MySqlCommand DatabaseCommand = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where mac = @Mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                return_num = DatabaseCommand.ExecuteNonQuery();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }


    public int deleteFPxData(int table_num, DateTime datatime, string mac)
    {
        int return_num = 0;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // Here an empty mac is refused as well as null, so this overload never deletes rows whose
        // mac is empty.
        if(mac == null || mac == "")
        {
            return return_num;
        }


        // The comparison is strict, so a row stamped exactly at datatime is kept. Example: a
        // datatime of 12:00:00 deletes a reading at 11:59:59 but keeps one at 12:00:00.
        MySqlCommand DatabaseCommand = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @Mac", DatabaseConnection);
        DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

        try
        {
            return_num = DatabaseCommand.ExecuteNonQuery();
        }
        catch(MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_num = 0;
        }
        

        return return_num;
    }


    public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list)
    {
        // Appends one FPxClass per row for the given mac and returns how many were added; the list
        // is not cleared first.
        int return_num = 0;
        FPxClass fpx_struct_class = null;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        if(mac != null)
        {
            // ORDER BY date_time ASC puts the oldest reading first in the list.
            MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @Mac order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

                while(DatabaseReader.Read())
                {
                    fpx_struct_class = new FPxClass();  //在循环里创建对象

                    // Unlike the multi-client reads, no column is checked for NULL before
                    // GetString or GetDateTime is called.
                    fpx_struct_class.MAC_Address = DatabaseReader.GetString(0);
                    fpx_struct_class.DateTime = DatabaseReader.GetDateTime(1);

                    fpx_struct_class.ModelNumber = DatabaseReader.GetString(2);
                    fpx_struct_class.Version = DatabaseReader.GetString(3);
                    fpx_struct_class.SystemFaultStatus = DatabaseReader.GetString(4);
                    fpx_struct_class.SystemFaultDetail = DatabaseReader.GetString(5);
                    fpx_struct_class.ACFaultStatus = DatabaseReader.GetString(6);
                    fpx_struct_class.FAIStatus = DatabaseReader.GetString(7);
                    fpx_struct_class.OutputLatchingOnFAI = DatabaseReader.GetString(8);
                    fpx_struct_class.OutputVoltage = DatabaseReader.GetString(9);
                    fpx_struct_class.OutputCurrent = DatabaseReader.GetString(10);
                    fpx_struct_class.InputAC_Voltage = DatabaseReader.GetString(11);
                    fpx_struct_class.BatteryVoltage = DatabaseReader.GetString(12);
                    fpx_struct_class.BatteryChargeCurrent = DatabaseReader.GetString(13);
                    fpx_struct_class.TotalPowerUpTime = DatabaseReader.GetString(14);
                    fpx_struct_class.AC_FaultTotal = DatabaseReader.GetString(15);
                    fpx_struct_class.SystemFaultTotal = DatabaseReader.GetString(16);
                    fpx_struct_class.BatteryElectricQuantity = DatabaseReader.GetString(17);
                    fpx_struct_class.BatteryRuntimeTestTotal = DatabaseReader.GetString(18);
                    fpx_struct_class.BatteryRuntimeTestFailedTotal = DatabaseReader.GetString(19);
                    fpx_struct_class.RequiredBatteryRuntime = DatabaseReader.GetString(20);
                    fpx_struct_class.RequiredActualStandby = DatabaseReader.GetString(21);
                    fpx_struct_class.BatteryInstallTime = DatabaseReader.GetString(22);

                    fpx_struct_class_list.Add(fpx_struct_class);  //用new创建对象列表要一个一个创建对象再添加，如果放在while循环外，那么对象列表里面每一项指向的都是同一个地址，即变成只是时常发现最后一笔数据那条

                    return_num++;
                }
                DatabaseReader.Close();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // Objects already appended remain in the list when the count is reset to 0.
                return_num = 0;
            }
        }

        return return_num;
    }


    public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Works like the plain query, but only rows inside a time window are added.
        int return_num = 0;
        FPxClass fpx_struct_class = null;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        if(mac != null)
        {
            // BETWEEN includes both ends, so readings stamped exactly at start_time or end_time
            // are returned. Both bounds are sent with whole seconds only.
            MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @Mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

                while(DatabaseReader.Read())
                {
                    fpx_struct_class = new FPxClass();  //在循环里创建对象

                    fpx_struct_class.MAC_Address = DatabaseReader.GetString(0);
                    fpx_struct_class.DateTime = DatabaseReader.GetDateTime(1);

                    fpx_struct_class.ModelNumber = DatabaseReader.GetString(2);
                    fpx_struct_class.Version = DatabaseReader.GetString(3);
                    fpx_struct_class.SystemFaultStatus = DatabaseReader.GetString(4);
                    fpx_struct_class.SystemFaultDetail = DatabaseReader.GetString(5);
                    fpx_struct_class.ACFaultStatus = DatabaseReader.GetString(6);
                    fpx_struct_class.FAIStatus = DatabaseReader.GetString(7);
                    fpx_struct_class.OutputLatchingOnFAI = DatabaseReader.GetString(8);
                    fpx_struct_class.OutputVoltage = DatabaseReader.GetString(9);
                    fpx_struct_class.OutputCurrent = DatabaseReader.GetString(10);
                    fpx_struct_class.InputAC_Voltage = DatabaseReader.GetString(11);
                    fpx_struct_class.BatteryVoltage = DatabaseReader.GetString(12);
                    fpx_struct_class.BatteryChargeCurrent = DatabaseReader.GetString(13);
                    fpx_struct_class.TotalPowerUpTime = DatabaseReader.GetString(14);
                    fpx_struct_class.AC_FaultTotal = DatabaseReader.GetString(15);
                    fpx_struct_class.SystemFaultTotal = DatabaseReader.GetString(16);
                    fpx_struct_class.BatteryElectricQuantity = DatabaseReader.GetString(17);
                    fpx_struct_class.BatteryRuntimeTestTotal = DatabaseReader.GetString(18);
                    fpx_struct_class.BatteryRuntimeTestFailedTotal = DatabaseReader.GetString(19);
                    fpx_struct_class.RequiredBatteryRuntime = DatabaseReader.GetString(20);
                    fpx_struct_class.RequiredActualStandby = DatabaseReader.GetString(21);
                    fpx_struct_class.BatteryInstallTime = DatabaseReader.GetString(22);

                    fpx_struct_class_list.Add(fpx_struct_class);

                    return_num++;
                }
                DatabaseReader.Close();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_num = 0;
            }
        }

        return return_num;
    }

    //overload function
    public int queryFPxData(int table_num, string mac, string sort, ref List<FPxClass> fpx_struct_class_list)
    {
        int return_num = 0;
        FPxClass fpx_struct_class = null;

        if(DatabaseConnection == null)
        {
            return return_num;
        }

        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        // Only the upper-case words pass, so "asc" returns 0, unlike the multi-client query, which
        // accepts both cases. This check runs after the connection check, so a closed connection
        // is still reset to null even when sort is invalid.
        switch(sort)
        {
            case "ASC":
            case "DESC":
                break;

            default:
                return return_num;
        }

        if(mac != null)
        {
            // sort is joined into the ORDER BY text only after passing the check above; "DESC"
            // puts the newest reading first.
            MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @Mac order by date_time " + sort, DatabaseConnection);
            DatabaseCommand.Parameters.Add("@Mac", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                MySqlDataReader DatabaseReader = DatabaseCommand.ExecuteReader();

                while(DatabaseReader.Read())
                {
                    fpx_struct_class = new FPxClass();  //在循环里创建对象

                    fpx_struct_class.MAC_Address = DatabaseReader.GetString(0);
                    fpx_struct_class.DateTime = DatabaseReader.GetDateTime(1);

                    fpx_struct_class.ModelNumber = DatabaseReader.GetString(2);
                    fpx_struct_class.Version = DatabaseReader.GetString(3);
                    fpx_struct_class.SystemFaultStatus = DatabaseReader.GetString(4);
                    fpx_struct_class.SystemFaultDetail = DatabaseReader.GetString(5);
                    fpx_struct_class.ACFaultStatus = DatabaseReader.GetString(6);
                    fpx_struct_class.FAIStatus = DatabaseReader.GetString(7);
                    fpx_struct_class.OutputLatchingOnFAI = DatabaseReader.GetString(8);
                    fpx_struct_class.OutputVoltage = DatabaseReader.GetString(9);
                    fpx_struct_class.OutputCurrent = DatabaseReader.GetString(10);
                    fpx_struct_class.InputAC_Voltage = DatabaseReader.GetString(11);
                    fpx_struct_class.BatteryVoltage = DatabaseReader.GetString(12);
                    fpx_struct_class.BatteryChargeCurrent = DatabaseReader.GetString(13);
                    fpx_struct_class.TotalPowerUpTime = DatabaseReader.GetString(14);
                    fpx_struct_class.AC_FaultTotal = DatabaseReader.GetString(15);
                    fpx_struct_class.SystemFaultTotal = DatabaseReader.GetString(16);
                    fpx_struct_class.BatteryElectricQuantity = DatabaseReader.GetString(17);
                    fpx_struct_class.BatteryRuntimeTestTotal = DatabaseReader.GetString(18);
                    fpx_struct_class.BatteryRuntimeTestFailedTotal = DatabaseReader.GetString(19);
                    fpx_struct_class.RequiredBatteryRuntime = DatabaseReader.GetString(20);
                    fpx_struct_class.RequiredActualStandby = DatabaseReader.GetString(21);
                    fpx_struct_class.BatteryInstallTime = DatabaseReader.GetString(22);

                    fpx_struct_class_list.Add(fpx_struct_class);

                    return_num++;
                }
                DatabaseReader.Close();
            }
            catch(MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // As in the other readers, rows appended before the error stay in the caller's
                // list even though 0 is returned.
                return_num = 0;
            }
        }

        return return_num;
    }
}

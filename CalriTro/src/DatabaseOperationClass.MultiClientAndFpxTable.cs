/*
 * Stores and reads two kinds of MySQL data through the shared DatabaseConnection. The first is
 * multi_client_table, keyed by user name. The second is a set of numbered tables named fpN_table,
 * which hold timestamped device readings keyed by mac and date_time. Every public method checks
 * the connection first and returns its failure value when there is none. SQL runs as parameterized
 * commands, and any MySqlException text is handed to printfDatabaseErrorDiary and turned into a
 * failure value. The FPx insert paths share getFPxValueTexts and addFPxParameters to bind 23
 * columns in one fixed order, and the capped insert chains queryFPxData, deleteFPxData and
 * addFPxData so that the oldest readings for a mac are removed first.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using MSMCommon.Model;



public partial class DatabaseOperationClass
{
    /// <summary>
    /// Creates multi_client_table with user_name as primary key, so each user name can hold at most
    /// one row. Returns 1 when there is no usable connection and 2 when the server raises an error.
    /// Otherwise it returns the row count ExecuteNonQuery reports, cast to byte.
    /// </summary>
    public byte createMultiClientTable()
    {
        // 1 is the "no connection" result, and the two early returns below leave it unchanged.
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        // A connection object that exists but is Closed is discarded: it is closed, and the field
        // is set to null. Later calls in this class then stop at the null check above instead of
        // using it. Every method below repeats this pair of checks.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        // The statement has no IF NOT EXISTS, so creating the table when it already exists makes
        // the server raise an error, which lands in the catch with result 2. isMultiClientTable
        // can be called first to avoid that.
        string QuertString = "create table multi_client_table" + "(user_name varchar(64), select_type int, mac_group_1 varchar(32730), mac_group_2 varchar(32730), primary key(user_name))";
        MySqlCommand CreateCommand = new MySqlCommand(QuertString, DatabaseConnection);
        try
        {
            // The statement's row count becomes the result directly, so the success value is
            // whatever count the server reports for it.
            ReturnValue = (byte)CreateCommand.ExecuteNonQuery();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            ReturnValue = 2;
        }

        return ReturnValue;
    }


    /// <summary>
    /// Returns 0 when multi_client_table exists, 1 when it does not or there is no connection, and
    /// 2 on a server error.
    /// </summary>
    public byte isMultiClientTable()
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        // In a LIKE pattern '_' matches any single character, so the pattern alone could also
        // match a table with a slightly different name. The exact string comparison below settles
        // which table was found.
        string QueryString = "show tables like 'multi_client_table'";
        MySqlCommand TestTableCommand = new MySqlCommand(QueryString, DatabaseConnection);
        try
        {
            MySqlDataReader AccountReader = TestTableCommand.ExecuteReader();
            // Only the first row SHOW TABLES returns is checked.
            if (AccountReader.Read() == true)
            {
                if (AccountReader.IsDBNull(0) == false)
                {
                    string SelectedTableName = AccountReader.GetString(0);
                    if (SelectedTableName == "multi_client_table")
                    {
                        ReturnValue = 0;
                    }
                }
            }
            // The reader is closed before returning because a MySqlConnection allows only one open
            // reader at a time, and the next command on the connection would fail while it stays
            // open.
            AccountReader.Close();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            ReturnValue = 2;
        }

        return ReturnValue;
    }
    

    /// <summary>
    /// Inserts one row. Returns 0 when exactly one row was written and 2 for any other count.
    /// Returns 3 on a server error, such as a user_name that is already in the table. Returns 1
    /// when there is no connection or multi_client_data is null.
    /// </summary>
    public byte addMultiClientData(MultiClientClass multi_client_data)
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        if (multi_client_data != null)
        {
            // "value" is accepted by MySQL as a synonym for "values", and each column is bound
            // through a named parameter rather than pasted into the text.
            string QueryString = "insert into `multi_client_table` (`user_name`, select_type, `mac_group_1`, `mac_group_2`) value(@UserName,@SelectType,@Mac_Group1,@Mac_Group2)";
            try
            {
                MySqlCommand DatabaseQuery = new MySqlCommand(QueryString, DatabaseConnection);
                // The sizes 64 and 32730 declared here match the column widths in
                // createMultiClientTable, so a change to either place needs the same change in the
                // other.
                DatabaseQuery.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_data.UserName;
                DatabaseQuery.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_data.SelectType;
                DatabaseQuery.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group1;
                DatabaseQuery.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group2;
                if (DatabaseQuery.ExecuteNonQuery() == 1)
                {
                    ReturnValue = 0;
                }
                else
                {
                    ReturnValue = 2;
                }
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                ReturnValue = 3;
            }
        }

        return ReturnValue;
    }
    
    
    /// <summary>
    /// Removes the row for user_name and returns how many rows went. Because user_name is the
    /// primary key, the count is 0 or 1. 0 is also returned on no connection, a null or empty name,
    /// or a server error, so 0 alone does not tell these cases apart.
    /// </summary>
    public int deleteMultiClientData(string user_name)
    {
        int DeletedDataNumber = 0;

        if (DatabaseConnection == null)
        {
            return DeletedDataNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return DeletedDataNumber;
        }

        // Both null and empty names are refused before any statement is built, so a blank name
        // never reaches the server.
        if(user_name != null && user_name != "")
        {
            string QueryString = "delete from multi_client_table where user_name = @UserName";
            try
            {
                MySqlCommand DatabaseQuery = new MySqlCommand(QueryString, DatabaseConnection);
                DatabaseQuery.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                DeletedDataNumber = DatabaseQuery.ExecuteNonQuery();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                DeletedDataNumber = 0;
            }
        }

        return DeletedDataNumber;
    }


    /// <summary>
    /// Rewrites the row currently keyed by user_name with all four values from
    /// multi_client_struct_data, including its UserName, so this call can also rename the key.
    /// Returns the count from ExecuteNonQuery, or 0 on no connection, null input or a server error.
    /// </summary>
    public int modifyMultiClientData(string user_name, MultiClientClass multi_client_struct_data)
    {
        int Return_ValueNumber = 0;

        if (DatabaseConnection == null)
        {
            return Return_ValueNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Return_ValueNumber;
        }

        if (user_name != null && multi_client_struct_data != null)
        {
            // @UserName is the new key and @UserName0 the old one. For example, user_name "a" with
            // data whose UserName is "b" turns row "a" into row "b". Renaming onto a name already
            // in the table breaks the primary key, and the server error ends in the catch with 0.
            string SelectionString = "update multi_client_table set user_name = @UserName, select_type = @SelectType, mac_group_1 = @Mac_Group1, mac_group_2 = @Mac_Group2 where user_name = @UserName0";
            try
            {
                MySqlCommand UpdateCommand = new MySqlCommand(SelectionString, DatabaseConnection);
                UpdateCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_struct_data.UserName;
                UpdateCommand.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_struct_data.SelectType;
                UpdateCommand.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group1;
                UpdateCommand.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group2;
                // The old name is bound last but is what the where clause matches on; a name that
                // matches no row updates nothing and returns 0.
                UpdateCommand.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                Return_ValueNumber = UpdateCommand.ExecuteNonQuery();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                Return_ValueNumber = 0;
            }
        }

        return Return_ValueNumber;
    }


    /// <summary>
    /// Copies rows into elements the caller has already allocated, in the order the server returns
    /// them, setting only their fields, so each element must already be an object. The result is
    /// the number of elements filled.
    /// </summary>
    public int queryMultiClientData(ref MultiClientClass[] multi_client_struct_data_arrary)
    {
        int ReturnNumber = 0;

        if (DatabaseConnection == null)
        {
            return ReturnNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnNumber;
        }

        string QueryString = "select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table";
        MySqlCommand DatabaseCommand = new MySqlCommand(QueryString, DatabaseConnection);
        try
        {
            MySqlDataReader AccountReader = DatabaseCommand.ExecuteReader();
            while (AccountReader.Read())
            {
                // Stops once the array is full, so the result never exceeds its length: a length-3
                // array against 5 rows returns 3, and the remaining rows are not read.
                if (ReturnNumber >= multi_client_struct_data_arrary.Length)
                    break;

                multi_client_struct_data_arrary[ReturnNumber].UserName = AccountReader.GetString(0);
                multi_client_struct_data_arrary[ReturnNumber].SelectType = AccountReader.GetInt32(1);
                // NULL mac groups become null in the element rather than an empty string.
                multi_client_struct_data_arrary[ReturnNumber].Mac_Group1 = AccountReader.IsDBNull(2) ? null : AccountReader.GetString(2);
                multi_client_struct_data_arrary[ReturnNumber].Mac_Group2 = AccountReader.IsDBNull(3) ? null : AccountReader.GetString(3);
                ReturnNumber++;
            }
            AccountReader.Close();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            // On a server error the result is reset to 0, although elements already filled keep
            // their new values.
            ReturnNumber = 0;
        }

        return ReturnNumber;
    }


    /// <summary>
    /// Looks up one user by name and copies that row into the passed object. Returns 1 when found,
    /// and 0 when not found, when the name is null, when there is no connection, or on a server
    /// error. The object is left unchanged when no row matches.
    /// </summary>
    public int queryMultiClientData(string user_name, ref MultiClientClass multi_client_struct_data)
    {
        int ReturnNumber = 0;

        if (DatabaseConnection == null)
        {
            return ReturnNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnNumber;
        }

        if (user_name != null)
        {
            string QueryString = "select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table where user_name = @UserName";
            MySqlDataReader AccountReader = null;
            try
            {
                MySqlCommand DatabaseCommand = new MySqlCommand(QueryString, DatabaseConnection);
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                AccountReader = DatabaseCommand.ExecuteReader();
                // A single Read is enough because user_name is the primary key, so at most one row
                // can match.
                if (AccountReader.Read())
                {
                    multi_client_struct_data.UserName = AccountReader.GetString(0);
                    multi_client_struct_data.SelectType = AccountReader.GetInt32(1);
                    multi_client_struct_data.Mac_Group1 = AccountReader.IsDBNull(2) ? null : AccountReader.GetString(2);
                    multi_client_struct_data.Mac_Group2 = AccountReader.IsDBNull(3) ? null : AccountReader.GetString(3);
                    ReturnNumber++;
                }
                AccountReader.Close();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                ReturnNumber = 0;
            }
            finally
            {
                // The finally block also covers the error path, where the reader may have been
                // opened before the exception reached the catch.
                if (AccountReader != null)
                {
                    AccountReader.Close();
                }
            }
        }
        return ReturnNumber;
    }

    /// <summary>
    /// Appends every row of the table to the caller's list as a new MultiClientClass, without
    /// clearing the list first, and returns how many were appended. A NULL column leaves the new
    /// object's default value for that field in place.
    /// </summary>
    public int queryMultiClientData(ref List<MultiClientClass> multi_client_list)
    {
        int ReturnNumber = 0;
        MultiClientClass TempMultiClient = null;

        if (DatabaseConnection == null)
        {
            return ReturnNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnNumber;
        }

        string QueryString = "select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table";
        MySqlCommand DatabaseCommand = new MySqlCommand(QueryString, DatabaseConnection);
        try
        {
            MySqlDataReader AccountReader = DatabaseCommand.ExecuteReader();
            while (AccountReader.Read())
            {
                // A fresh object per row is required: reusing one instance would make every list
                // entry point to the same object.
                TempMultiClient = new MultiClientClass();
                if (AccountReader.IsDBNull(0) == false)
                {
                    TempMultiClient.UserName = AccountReader.GetString(0);
                }
                if(AccountReader.IsDBNull(1) == false)
                {
                    TempMultiClient.SelectType = AccountReader.GetInt32(1);
                }
                if (AccountReader.IsDBNull(2) == false)
                {
                    TempMultiClient.Mac_Group1 = AccountReader.GetString(2);
                }
                if (AccountReader.IsDBNull(3) == false)
                {
                    TempMultiClient.Mac_Group2 = AccountReader.GetString(3);
                }

                multi_client_list.Add(TempMultiClient);

                ReturnNumber++;
            }
            AccountReader.Close();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            // On a server error the result becomes 0, but any rows appended before the error stay
            // in the list.
            ReturnNumber = 0;
        }

        return ReturnNumber;
    }


    /// <summary>
    /// Works like the list overload above but sorts the rows. attributes must be exactly one of the
    /// four column names, and arrange_strings one of ASC, DESC, asc or desc; otherwise 0 is
    /// returned before the connection is touched.
    /// </summary>
    public int queryMultiClientData(ref List<MultiClientClass> multi_client_list, string attributes, string arrange_strings)
    {
        int ReturnNumber = 0;
        MultiClientClass TempMultiClient = null;

        // Column names and sort direction cannot be bound as parameters, so they are pasted into
        // the statement text. These comparisons limit them to fixed values. A null argument
        // matches none of them, and a mixed-case value such as "Asc" is also refused.
        if(attributes != "user_name" &&
            attributes != "select_type" &&
            attributes != "mac_group_1" &&
            attributes != "mac_group_2")
        {
            return ReturnNumber;
        }

        if (arrange_strings != "ASC" &&
            arrange_strings != "DESC" &&
            arrange_strings != "asc" &&
            arrange_strings != "desc")
        {
            return ReturnNumber;
        }

        if (DatabaseConnection == null)
        {
            return ReturnNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnNumber;
        }

        // For example, ("select_type", "DESC") gives "... from multi_client_table order by
        // select_type DESC".
        string QueryString = "select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table order by " + attributes + " " + arrange_strings;
        MySqlCommand DatabaseCommand = new MySqlCommand(QueryString, DatabaseConnection);
        try
        {
            MySqlDataReader AccountReader = DatabaseCommand.ExecuteReader();
            while (AccountReader.Read())
            {
                TempMultiClient = new MultiClientClass();
                if (AccountReader.IsDBNull(0) == false)
                {
                    TempMultiClient.UserName = AccountReader.GetString(0);
                }
                if (AccountReader.IsDBNull(1) == false)
                {
                    TempMultiClient.SelectType = AccountReader.GetInt32(1);
                }
                if (AccountReader.IsDBNull(2) == false)
                {
                    TempMultiClient.Mac_Group1 = AccountReader.GetString(2);
                }
                if (AccountReader.IsDBNull(3) == false)
                {
                    TempMultiClient.Mac_Group2 = AccountReader.GetString(3);
                }

                multi_client_list.Add(TempMultiClient);

                ReturnNumber++;
            }
            AccountReader.Close();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            ReturnNumber = 0;
        }

        return ReturnNumber;
    }



    /// <summary>
    /// Creates a readings table named from table_num; for example, 3 gives fp3_table. The primary
    /// key (mac, date_time) allows one row per mac per datetime value, so a second reading with the
    /// same mac and timestamp is refused on insert. Result codes follow createMultiClientTable: 1
    /// for no connection, 2 for a server error, including a table that already exists.
    /// </summary>
    public byte createFPxDataTable(int table_num)
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        // The 23 column names here must be repeated exactly, in this order, in the insert and
        // select lists below and in getFPxValueTexts.
        string QuertString = "create table fp" + table_num.ToString() + "_table(" +
                                                            "mac varchar(50), date_time datetime, model_number varchar(50), version varchar(50), system_fault_status varchar(50), system_fault_detail varchar(50), ac_fault_satus varchar(20), " +
                                                            "fai_status varchar(20), output_latching_on_fai varchar(50), output_voltage varchar(50), output_current varchar(50), input_ac_voltage varchar(50), battery_voltage varchar(50), " +
                                                            "battary_charge_current varchar(50), total_power_up_time varchar(50), ac_fault_total varchar(20), system_fault_total varchar(20), battery_electric_quantity_state varchar(50), " +
                                                            "battery_runtime_test_total varchar(20), battery_runtime_test_failed_total varchar(20), required_battery_runtime varchar(50), required_actual_standby varchar(50), battery_install_time varchar(50), " +
                                                            "primary key(mac, date_time))";
        MySqlCommand CreateCommand = new MySqlCommand(QuertString, DatabaseConnection);
        try
        {
            ReturnValue = (byte)CreateCommand.ExecuteNonQuery();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            ReturnValue = 2;
        }
        return ReturnValue;
    }


    /// <summary>
    /// Returns 0 when fp&lt;table_num&gt;_table exists, 1 when it does not or there is no
    /// connection, and 2 on a server error.
    /// </summary>
    public byte isFPxDataTable(int table_num)
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        string QueryString = "show tables like 'fp" + table_num.ToString() + "_table'";

        MySqlCommand TestTableCommand = new MySqlCommand(QueryString, DatabaseConnection);
        try
        {
            MySqlDataReader AccountReader = TestTableCommand.ExecuteReader();
            if (AccountReader.Read() == true)
            {
                if (AccountReader.IsDBNull(0) == false)
                {
                    string SelectedTableName = AccountReader.GetString(0);
                    // The expected name is rebuilt from table_num for an exact comparison, because
                    // '_' in the LIKE pattern above matches any character.
                    if (SelectedTableName == "fp" + table_num.ToString() + "_table")
                    {
                        ReturnValue = 0;
                    }
                }
            }
            AccountReader.Close();
        }
        catch (MySqlException Ex)
        {
            printfDatabaseErrorDiary(Ex.ToString());
            ReturnValue = 2;
        }
        return ReturnValue;
    }


    /// <summary>
    /// Maps null to an empty string so that every bound column value is a string; any other value
    /// uses its ToString.
    /// </summary>
    private static string toParameterText(object value)
    {
        return value == null ? "" : value.ToString();
    }


    /// <summary>
    /// Returns exactly 23 strings, one per column, in the same order as the column lists of the FPx
    /// insert statements. Adding or moving a column means changing this array and those lists
    /// together. The timestamp is formatted down to whole seconds, so fractions of a second are not
    /// stored.
    /// </summary>
    private static string[] getFPxValueTexts(FPxClass fpx_struct_data)
    {
        return new string[]
        {
            toParameterText(fpx_struct_data.MAC_Address),
            fpx_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
            toParameterText(fpx_struct_data.ModelNumber),
            toParameterText(fpx_struct_data.Version),
            toParameterText(fpx_struct_data.SystemFaultStatus),
            toParameterText(fpx_struct_data.SystemFaultDetail),
            toParameterText(fpx_struct_data.ACFaultStatus),
            toParameterText(fpx_struct_data.FAIStatus),
            toParameterText(fpx_struct_data.OutputLatchingOnFAI),
            toParameterText(fpx_struct_data.OutputVoltage),
            toParameterText(fpx_struct_data.OutputCurrent),
            toParameterText(fpx_struct_data.InputAC_Voltage),
            toParameterText(fpx_struct_data.BatteryVoltage),
            toParameterText(fpx_struct_data.BatteryChargeCurrent),
            toParameterText(fpx_struct_data.TotalPowerUpTime),
            toParameterText(fpx_struct_data.AC_FaultTotal),
            toParameterText(fpx_struct_data.SystemFaultTotal),
            toParameterText(fpx_struct_data.BatteryElectricQuantity),
            toParameterText(fpx_struct_data.BatteryRuntimeTestTotal),
            toParameterText(fpx_struct_data.BatteryRuntimeTestFailedTotal),
            toParameterText(fpx_struct_data.RequiredBatteryRuntime),
            toParameterText(fpx_struct_data.RequiredActualStandby),
            toParameterText(fpx_struct_data.BatteryInstallTime)
        };
    }


    private static string addFPxParameters(MySqlCommand command, FPxClass fpx_struct_data, int row)
    {
        string[] ValueTexts = getFPxValueTexts(fpx_struct_data);
        StringBuilder Placeholders = new StringBuilder("(");
        for (int i = 0; i < ValueTexts.Length; i++)
        {
            string ParameterName = "@FPx" + row.ToString() + "_" + i.ToString();
            // A comma goes before every placeholder except the first, so the group has no trailing
            // comma.
            if (i > 0)
            {
                Placeholders.Append(",");
            }
            Placeholders.Append(ParameterName);
            // Each value, the timestamp included, is sent as text, and the server converts it to
            // the column type.
            command.Parameters.AddWithValue(ParameterName, ValueTexts[i]);
        }
        Placeholders.Append(")");
        return Placeholders.ToString();
    }


    /// <summary>
    /// Inserts one reading into fp&lt;table_num&gt;_table. Returns 0 when exactly one row was
    /// written and 2 for any other count. Returns 3 on a server error, such as an existing (mac,
    /// date_time) pair or a missing table. Returns 1 when there is no connection or the reading is
    /// null.
    /// </summary>
    public byte addFPxData(int table_num, FPxClass fpx_struct_data)
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        if (fpx_struct_data != null)
        {
            // The command starts with empty text so that addFPxParameters can bind parameters
            // while the statement is still being built; the finished text is assigned afterwards.
            MySqlCommand DatabaseQuery = new MySqlCommand("", DatabaseConnection);
            string QueryString = "insert into fp" + table_num.ToString() + "_table " +
                                            "(mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, " +
                                            "fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, " +
                                            "battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, " +
                                            "battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time) " +
                                            "value" + addFPxParameters(DatabaseQuery, fpx_struct_data, 0);

            DatabaseQuery.CommandText = QueryString;
            try
            {
                if(DatabaseQuery.ExecuteNonQuery() == 1)
                {
                    ReturnValue = 0;
                }
                else
                {
                    ReturnValue = 2;
                }
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                ReturnValue = 3;
            }
        }

        return ReturnValue;
    }


    /// <summary>
    /// Inserts all readings in the array with one multi-row statement. Returns 0 only when the
    /// server reports as many rows as the array holds, 2 for any other count, 3 on a server error
    /// and 1 for no connection or a null array.
    /// </summary>
    public byte addFPxData(int table_num, ref FPxClass[] fpx_struct_data_array)
    {
        byte ReturnValue = 1;

        if (DatabaseConnection == null)
        {
            return ReturnValue;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnValue;
        }

        if (fpx_struct_data_array != null)
        {
            string QueryString = "insert into fp" + table_num.ToString() + "_table " +
                                                        "(mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, " +
                                                        "fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, " +
                                                        "battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, " +
                                                        "battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time) value";

            MySqlCommand DatabaseQuery = new MySqlCommand("", DatabaseConnection);
            // Each element gets its own row index and its own placeholder group. For example, 3
            // elements give "value(@FPx0_...),(@FPx1_...),(@FPx2_...)". An empty array leaves
            // nothing after "value", which the server rejects, and that reaches the catch as 3.
            for(int i = 0; i < fpx_struct_data_array.Length; i++)
            {
                if(i > 0)
                {
                    QueryString += ",";
                }
                QueryString += addFPxParameters(DatabaseQuery, fpx_struct_data_array[i], i);
            }

            DatabaseQuery.CommandText = QueryString;
            try
            {
                // The affected-row count is compared with the number of elements, so any row the
                // server did not count turns success into 2.
                if (DatabaseQuery.ExecuteNonQuery() == fpx_struct_data_array.Length)
                {
                    ReturnValue = 0;
                }
                else
                {
                    ReturnValue = 2;
                }
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                ReturnValue = 3;
            }
        }

        return ReturnValue;
    }


    /// <summary>
    /// 添加FPx数据，同时限制总数据量
    /// </summary>
    public byte addFPxData(int table_num, string restrict_mac, uint restrict_number, FPxClass fpx_struct_data)
    {
        // Builds a scratch array of twice restrict_number already-created objects, because
        // queryFPxData only fills existing elements. The array length also limits how many stored
        // rows this method sees to 2 × restrict_number.
        FPxClass[] TempArrayData = new FPxClass[restrict_number * 2];
        for (int i = 0; i < restrict_number * 2; i++)
        {
            TempArrayData[i] = new FPxClass();
        }

        // queryFPxData returns the rows for restrict_mac in ascending date_time order, so the
        // first elements are the oldest readings.
        uint QueryedNumber  = (uint)queryFPxData(table_num, restrict_mac, ref TempArrayData);

        // Deletes just enough old rows that the coming insert ends at restrict_number. For
        // example, restrict_number 5 with 7 stored rows gives 7 − 5 + 1 = 3 deletions, leaving 4,
        // and the insert brings the total back to 5. With restrict_number 0 the array is empty,
        // the query returns 0, and the > 0 test skips deletion.
        if (QueryedNumber >= restrict_number && QueryedNumber > 0)
        {
            QueryedNumber = QueryedNumber - restrict_number;
            QueryedNumber++;

            for (int i = 0; i < QueryedNumber; i++)
            {
                // Each old row is removed by its mac and exact timestamp, one statement per row,
                // and the delete counts are not checked.
                deleteFPxData(table_num, TempArrayData[i].MAC_Address, TempArrayData[i].DateTime);
            }
        }

        // The cap counts rows for restrict_mac, which is passed separately from the mac inside
        // fpx_struct_data. The result is only the code of this final single-row insert.
        return addFPxData(table_num, fpx_struct_data);
    }



    /// <summary>
    /// Removes every reading for mac from fp&lt;table_num&gt;_table and returns how many rows went.
    /// Returns 0 for a null mac, no connection or a server error.
    /// </summary>
    public int deleteFPxData(int table_num, string mac)
    {
        int DeletedDataNumber = 0;

        if (DatabaseConnection == null)
        {
            return DeletedDataNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return DeletedDataNumber;
        }

        if (mac != null)
        {
            string QueryString = "delete from fp" + table_num.ToString() + "_table where mac = @Mac";
            MySqlCommand DatabaseQuery = new MySqlCommand(QueryString, DatabaseConnection);
            DatabaseQuery.Parameters.AddWithValue("@Mac", mac);
            try
            {
                DeletedDataNumber = DatabaseQuery.ExecuteNonQuery();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                DeletedDataNumber = 0;
            }
        }

        return DeletedDataNumber;
    }


    /// <summary>
    /// Removes the one reading with this mac and timestamp and returns the count, which is 0 or 1
    /// because (mac, date_time) is the primary key. The timestamp is formatted to whole seconds
    /// before matching, so fractions in datatime are ignored.
    /// </summary>
    public int deleteFPxData(int table_num, string mac, DateTime datatime)
    {
        int DeletedDataNumber = 0;

        if (DatabaseConnection == null)
        {
            return DeletedDataNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return DeletedDataNumber;
        }

        if (mac != null)
        {
            string QueryString = "delete from fp" + table_num.ToString() + "_table where mac = @Mac and date_time = @DateTime";
            MySqlCommand DatabaseQuery = new MySqlCommand(QueryString, DatabaseConnection);
            DatabaseQuery.Parameters.AddWithValue("@Mac", mac);
            DatabaseQuery.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                DeletedDataNumber = DatabaseQuery.ExecuteNonQuery();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                DeletedDataNumber = 0;
            }
        }

        return DeletedDataNumber;
    }


    /// <summary>
    /// 删除指定时间节点之前的数据
    /// </summary>
    public int deleteFPxData(int table_num, DateTime datatime,string mac)
    {
        // Takes the same parameter types as the overload above but in the other order: (table,
        // mac, time) removes one row, while (table, time, mac) removes every reading for mac older
        // than time. The comparison is strict, so a reading stamped exactly at time is kept. Here
        // an empty mac is refused as well as null.
        int DeletedDataNumber = 0;

        if (DatabaseConnection == null)
        {
            return DeletedDataNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return DeletedDataNumber;
        }

        if (mac != null && mac != "")
        {
            string QueryString = "delete from fp" + table_num.ToString() + "_table where date_time < @DateTime and mac = @Mac";
            MySqlCommand DatabaseQuery = new MySqlCommand(QueryString, DatabaseConnection);
            DatabaseQuery.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseQuery.Parameters.AddWithValue("@Mac", mac);
            try
            {
                DeletedDataNumber = DatabaseQuery.ExecuteNonQuery();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                DeletedDataNumber = 0;
            }
        }

        return DeletedDataNumber;
    }




    /// <summary>
    /// Copies the readings for mac into elements the caller has already allocated, in ascending
    /// date_time order, so index 0 holds the oldest. Returns the number of elements filled, which
    /// is at most the array length. Returns 0 for a null mac, no connection or a server error.
    /// </summary>
    public int queryFPxData(int table_num, string mac, ref FPxClass[] fpx_struct_class_array)
    {
        int ReturnNumber = 0;

        if (DatabaseConnection == null)
        {
            return ReturnNumber;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ReturnNumber;
        }
        
        if (mac != null)
        {
            string QueryString = "select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, " +
                                            "fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, " +
                                            "battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, " +
                                            "battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time " +
                                            "from fp" + table_num.ToString() + "_table where mac = @Mac order by date_time ASC";
            MySqlCommand DatabaseCommand = new MySqlCommand(QueryString, DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@Mac", mac);
            try
            {
                MySqlDataReader AccountReader = DatabaseCommand.ExecuteReader();
                while (AccountReader.Read())
                {
                    // Unlike the multi-client array query, this loop keeps reading after the array
                    // is full and simply ignores the extra rows. For example, 10 matching rows and
                    // a length-4 array give 4.
                    if (ReturnNumber < fpx_struct_class_array.Length)
                    {
                        // Columns are read by position 0 to 22, so these indexes must follow the
                        // order of the select list above.
                        fpx_struct_class_array[ReturnNumber].MAC_Address = AccountReader.GetString(0);
                        fpx_struct_class_array[ReturnNumber].DateTime = AccountReader.GetDateTime(1);
                        fpx_struct_class_array[ReturnNumber].ModelNumber = AccountReader.GetString(2);
                        fpx_struct_class_array[ReturnNumber].Version = AccountReader.GetString(3);
                        fpx_struct_class_array[ReturnNumber].SystemFaultStatus = AccountReader.GetString(4);
                        fpx_struct_class_array[ReturnNumber].SystemFaultDetail = AccountReader.GetString(5);
                        fpx_struct_class_array[ReturnNumber].ACFaultStatus = AccountReader.GetString(6);
                        fpx_struct_class_array[ReturnNumber].FAIStatus = AccountReader.GetString(7);
                        fpx_struct_class_array[ReturnNumber].OutputLatchingOnFAI = AccountReader.GetString(8);
                        fpx_struct_class_array[ReturnNumber].OutputVoltage = AccountReader.GetString(9);
                        fpx_struct_class_array[ReturnNumber].OutputCurrent = AccountReader.GetString(10);
                        fpx_struct_class_array[ReturnNumber].InputAC_Voltage = AccountReader.GetString(11);
                        fpx_struct_class_array[ReturnNumber].BatteryVoltage = AccountReader.GetString(12);
                        fpx_struct_class_array[ReturnNumber].BatteryChargeCurrent = AccountReader.GetString(13);
                        fpx_struct_class_array[ReturnNumber].TotalPowerUpTime = AccountReader.GetString(14);
                        fpx_struct_class_array[ReturnNumber].AC_FaultTotal = AccountReader.GetString(15);
                        fpx_struct_class_array[ReturnNumber].SystemFaultTotal = AccountReader.GetString(16);
                        fpx_struct_class_array[ReturnNumber].BatteryElectricQuantity = AccountReader.GetString(17);
                        fpx_struct_class_array[ReturnNumber].BatteryRuntimeTestTotal = AccountReader.GetString(18);
                        fpx_struct_class_array[ReturnNumber].BatteryRuntimeTestFailedTotal = AccountReader.GetString(19);
                        fpx_struct_class_array[ReturnNumber].RequiredBatteryRuntime = AccountReader.GetString(20);
                        fpx_struct_class_array[ReturnNumber].RequiredActualStandby = AccountReader.GetString(21);
                        fpx_struct_class_array[ReturnNumber].BatteryInstallTime = AccountReader.GetString(22);
                        ReturnNumber++;
                    }
                }
                AccountReader.Close();
            }
            catch (MySqlException Ex)
            {
                printfDatabaseErrorDiary(Ex.ToString());
                // The result becomes 0 on a server error, although elements already written keep
                // their new values.
                ReturnNumber = 0;
            }
        }

        return ReturnNumber;
    }
}

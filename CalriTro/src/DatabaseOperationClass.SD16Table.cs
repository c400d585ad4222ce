/*
 * Stores, trims and reads back rows of per-device tables named sd16_N_table, where N is the
 * integer passed as table_num, over the shared DatabaseConnection field of DatabaseOperationClass.
 * Each row has 8 fixed columns followed by six groups of 16 numbered columns, 104 in all, and the
 * insert, every query's column list and the reader's position walk must keep that same order. The
 * bounded add reads a device's rows oldest first, deletes the oldest ones until one slot is free,
 * and then hands the new record to another add overload. Every public method except the bounded
 * add checks the connection first; if it is closed, the method closes it and sets the field to
 * null, so later calls in this file return their failure value at once until the field is assigned
 * again. Database errors are caught as MySqlException, written through printfDatabaseErrorDiary
 * and turned into a return value instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Windows.Forms;

/// <summary>
/// 数据库操作类
/// </summary>
public partial class DatabaseOperationClass
{
    /** SD16_X_TABLE表专用函数 **/

    /// <summary>
    /// 添加SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="struct_arrary_data"></param>
    /// <returns></returns>
    public byte addSD16TablexData(Int32 table_num, ref SD16TablexClass[] struct_arrary_data)
    {
        // Return codes: 0 means the insert reported one affected row per record, 1 means no usable
        // connection or a null array, 2 means any other affected-row count, and 3 means a
        // MySqlException was caught and logged.
        byte flag = 1;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return flag;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            // The field is set to null rather than left closed, so every later call in this file
            // hits the null check above and returns early. The return code here is 1, the same as
            // for a missing connection, so callers cannot tell the two cases apart.
            return flag;
        }

        // 数据库插入命令语句：使用批量插入模式
        if (struct_arrary_data != null)
        {
            // The table name is built by concatenation because a table name cannot be a command
            // parameter. For table_num 3 the statement targets sd16_3_table. Only this integer is
            // concatenated; every row value is bound through a parameter below.
            string database_insert_command_string = "insert into sd16_" + table_num.ToString() + "_table ";
            // 声明插入表项
            database_insert_command_string += "(";
            // The eight fixed columns come first. The six loops below then append 16 numbered
            // columns each, giving 8 + 6 × 16 = 104 columns per row. This order must match, value
            // for value, the order in which each record's values are added further down, or data
            // would land in the wrong columns.
            database_insert_command_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                // Column names are numbered from 1 while the loop index starts at 0, so deal_index
                // 0 produces zone_description_1 and deal_index 15 produces zone_description_16.
                // The same mapping holds for the five groups that follow.
                database_insert_command_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_insert_command_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_insert_command_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_insert_command_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_insert_command_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_insert_command_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            // This closes the column list. The tuples appended next must each carry exactly 104
            // placeholders to match it.
            database_insert_command_string += ")";
            // MySQL accepts value as a synonym of values. One parenthesised tuple per record is
            // appended after it, so the whole array is inserted by a single statement and a single
            // round trip.
            database_insert_command_string += " value";
            // 插入值参数列表
            List<MySqlParameter> database_insert_parameters = new List<MySqlParameter>();
            // 声明一个数据库的插入命令，采用批量插入模式
            for (int message_index = 0; message_index < struct_arrary_data.Length; message_index++)
            {
                // Only the second and later tuples get a leading comma. For three records the tail
                // of the text reads value(...),(...),(...).
                if (message_index > 0)
                {
                    database_insert_command_string += ",";
                }
                // Each value gets its own numbered placeholder from the helper, which also appends
                // the matching parameter to the list. With 104 values per record, the first record
                // uses @value_0 through @value_103 and the second starts at @value_104. The order
                // of these calls must follow the column list built above.
                database_insert_command_string += "(" + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].MAC_Address);
                // The timestamp is sent as text at whole-second precision, in the same format the
                // delete and range-query methods use for their date parameters. A row written here
                // can therefore be matched later by its mac and date_time. Fractional seconds in
                // DateTime are dropped.
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Version);
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].State);
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Temperature);
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Humidity);
                // Only Event[0] and Event[1] are written, to event1 and event2. The Event array
                // needs at least two entries.
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Event[0]);
                database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Event[1]);
                // Each of the six array fields must hold at least 16 entries. The loops read
                // indices 0 to 15 in the same group order as the column list: descriptions,
                // voltages, currents, powers, fai states and zone statuses.
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].ZoneDescription[deal_index]);
                }
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Voltage[deal_index]);
                }
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Current[deal_index]);
                }
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].Power[deal_index]);
                }
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].FAI_State[deal_index]);
                }
                for (int deal_index = 0; deal_index < 16; deal_index++)
                {
                    database_insert_command_string += "," + addSD16TablexInsertParameter(database_insert_parameters, struct_arrary_data[message_index].ZoneStatus[deal_index]);
                }
                // This closes the record's tuple. At this point the parameter list has grown by
                // exactly 104 entries for this record.
                database_insert_command_string += ")";
            }
            // 声明插入命令对象，并运行插入命令
            MySqlCommand database_insert_command = new MySqlCommand(database_insert_command_string, this.DatabaseConnection);
            // The parameters are attached only after the text is complete. Their names come from
            // the running count of the list, so text and parameter list are built together and
            // must not be reordered.
            database_insert_command.Parameters.AddRange(database_insert_parameters.ToArray());
            try
            {
                // ExecuteNonQuery returns the number of rows affected by the whole statement.
                // Success is counted only when that number equals the number of records.
                if (database_insert_command.ExecuteNonQuery() == struct_arrary_data.Length)
                {
                    // 插入数据库数据成功
                    flag = 0;
                }
                else
                {
                    // 插入数据库数据失败
                    flag = 2;
                }
            }
            catch (MySqlException ex)
            {
                // The full exception text goes to the error log. The caller sees only code 3, and
                // nothing is rethrown.
                printfDatabaseErrorDiary(ex.ToString());
                flag = 3;
            }
        }
        // A null array skips the whole insert block, so flag keeps its starting value of 1.
        return flag;
    }

    /// <summary>
    /// 添加插入值参数，返回参数名
    /// </summary>
    /// <param name="parameter_list"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private string addSD16TablexInsertParameter(List<MySqlParameter> parameter_list, object value)
    {
        // The name comes from the list length before the add, so successive calls produce
        // @value_0, @value_1, @value_2 and so on. No two placeholders in one command share a name.
        string parameter_name = "@value_" + parameter_list.Count.ToString();
        // Every value, numeric or text, is bound as a string. Convert.ToString on a null object
        // returns an empty string, so a missing field is sent as an empty string rather than SQL
        // NULL.
        parameter_list.Add(new MySqlParameter(parameter_name, Convert.ToString(value)));
        return parameter_name;
    }

    /// <summary>
    /// 添加SD16_X_TABLE表数据（表格限制，防止表格数据过大）
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="restrict_mac"></param>
    /// <param name="restrict_number"></param>
    /// <param name="struct_data"></param>
    /// <returns></returns>
    public byte addSD16TablexData(Int32 table_num, string restrict_mac, UInt32 restrict_number, SD16TablexClass struct_data)
    {
        // 插入数据库数据时候，为了防止数据过大，需要做好限制处理
        // 查询指定数据表中的制定数据
        SD16TablexClass[] restrict_data = new SD16TablexClass[restrict_number * 2];
        // The buffer holds twice restrict_number entries. Each slot is created up front because
        // the array query overload only writes into existing elements and never allocates them.
        // With restrict_number 0 the buffer is empty, the query fills nothing, and no rows are
        // deleted.
        for (int new_index = 0; new_index < restrict_number * 2; new_index++)
        {
            restrict_data[new_index] = new SD16TablexClass();
        }
        // The query returns this device's rows oldest first and fills at most the buffer length.
        // So restrict_count never exceeds restrict_number × 2, and index 0 always holds the oldest
        // row read.
        UInt32 restrict_count = (UInt32)querySD16TablexData(table_num, restrict_mac, ref restrict_data);
        // The restrict_count > 0 test only matters when restrict_number is 0. For any positive
        // restrict_number, reaching it already implies a positive count.
        if (restrict_count >= restrict_number && restrict_count > 0)
        {
            // 删除数据 restrict_count - restrict_number
            restrict_count -= restrict_number;
            // One extra row is removed to make room for the record added afterwards. With
            // restrict_number 100 and 100 stored rows, 100 − 100 + 1 = 1 row goes, leaving 99, and
            // the insert brings the total back to 100. With 130 stored rows, 31 go.
            restrict_count += 1;
            // Deletion walks from index 0 upward, so the oldest rows in the buffer are removed
            // first.
            for (int delete_index = 0; delete_index < restrict_count; delete_index++)
            {
                // Each delete matches both mac and the exact second of date_time, so several
                // stored rows sharing that second are all removed by one call. The returned row
                // counts are ignored here.
                deleteSD16TablexData(table_num, restrict_data[delete_index].MAC_Address, restrict_data[delete_index].DateTime);
            }
        }
        // The new record is added whether or not trimming took place or the deletes succeeded. The
        // byte returned is whatever that add overload reports.
        return addSD16TablexData(table_num, struct_data);
    }

    /// <summary>
    /// 删除SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <returns></returns>
    public Int32 deleteSD16TablexData(Int32 table_num, string mac)
    {
        // Zero serves as the failure value and also as the result of a delete that matched
        // nothing. A missing or closed connection, an empty mac, a database error and a device
        // with no rows all return 0.
        Int32 affect_rows = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return affect_rows;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return affect_rows;
        }

        // A null or empty mac returns 0 without touching the database, so this overload never
        // deletes rows whose mac is empty.
        if ((mac != null) && (mac != ""))
        {
            // 数据库删除命令语句
            string database_delete_command_string = "delete from sd16_" + table_num.ToString() + "_table where mac = @mac";
            // 声明删除命令对象，并运行删除命令
            MySqlCommand database_delete_command = new MySqlCommand(database_delete_command_string, this.DatabaseConnection);
            // The mac is bound as a parameter; only table_num is concatenated into the statement
            // text.
            database_delete_command.Parameters.AddWithValue("@mac", mac);
            try
            {
                // ExecuteNonQuery returns the number of rows removed, which becomes the result.
                // Every row of this device in the chosen table is deleted, whatever its time.
                affect_rows = database_delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                // The error text is logged and the result is forced to 0. An error is therefore
                // indistinguishable from a delete that matched no rows.
                printfDatabaseErrorDiary(ex.ToString());
                // 注意：这里返回0也表示删除失败。
                affect_rows = 0;
            }
        }
        // 返回删除的行数
        return affect_rows;
    }

    /// <summary>
    /// 删除SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="datatime"></param>
    /// <returns></returns>
    public Int32 deleteSD16TablexData(Int32 table_num, string mac, DateTime datatime)
    {
        // This overload narrows the delete to rows stamped with one exact second. It is the
        // overload the bounded add uses to remove single old records.
        Int32 affect_rows = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return affect_rows;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return affect_rows;
        }

        // As in the mac-only overload, a null or empty mac skips the statement and returns 0.
        if ((mac != null) && (mac != ""))
        {
            // 数据库删除命令语句
            string database_delete_command_string = "delete from sd16_" + table_num.ToString() + "_table where mac = @mac and date_time = @date_time";
            // 声明删除命令对象，并运行删除命令
            MySqlCommand database_delete_command = new MySqlCommand(database_delete_command_string, this.DatabaseConnection);
            database_delete_command.Parameters.AddWithValue("@mac", mac);
            // The time is formatted to whole seconds, the same text the insert writes. A DateTime
            // read back from the table therefore matches its own row, while any fractional seconds
            // in datatime are dropped before comparing.
            database_delete_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                // The result can be greater than 1 when several rows of the device share the same
                // second.
                affect_rows = database_delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // 注意：这里返回0也表示删除失败。
                affect_rows = 0;
            }
        }
        // 返回删除的行数
        return affect_rows;
    }

    /// <summary>
    /// 删除SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="datatime"></param>
    /// <param name="mac"></param>
    /// <returns></returns>
    public Int32 deleteSD16TablexData(Int32 table_num, DateTime datatime, string mac)
    {
        // The guards and return rules are the same as in the other delete overloads. The date
        // comes before mac in the signature, and that parameter order is the only thing that tells
        // this overload, which removes older rows, apart from the exact-match one.
        Int32 affect_rows = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return affect_rows;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return affect_rows;
        }

        if ((mac != null) && (mac != ""))
        {
            // 数据库删除命令语句
            string database_delete_command_string = "delete from sd16_" + table_num.ToString() + "_table where date_time < @date_time and mac = @mac";
            // 声明删除命令对象，并运行删除命令
            MySqlCommand database_delete_command = new MySqlCommand(database_delete_command_string, this.DatabaseConnection);
            // The comparison is strict, so a row stamped exactly at datatime is kept. For datatime
            // 12:00:00, rows at 11:59:59 are deleted and a row at 12:00:00 stays.
            database_delete_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            database_delete_command.Parameters.AddWithValue("@mac", mac);
            try
            {
                affect_rows = database_delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                // As in the other deletes, an error is logged and reported as 0 rows removed.
                printfDatabaseErrorDiary(ex.ToString());
                // 注意：这里返回0也表示删除失败。
                affect_rows = 0;
            }
        }
        // 返回删除的行数
        return affect_rows;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="struct_class_array"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, ref SD16TablexClass[] struct_class_array)
    {
        // The caller supplies the array with every element already constructed, including each
        // element's Event array and its six 16-entry arrays, because rows are copied into existing
        // objects. The result is the number of elements filled, never more than the array length.
        Int32 result_count = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }

        // Only null is rejected. An empty mac still runs the query and matches rows whose mac is
        // empty.
        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            // This column list must stay the same, in content and order, as the insert's list. The
            // reader below reads by position, not by column name.
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            // Ascending date_time puts the oldest row at index 0. The bounded add relies on this
            // to delete the oldest records first.
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            // string_index tracks the reader column position while the six 16-column groups are
            // copied.
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // Rows beyond the array length are still read from the reader but discarded.
                    // The result therefore stops at the array length even when more rows match.
                    if (result_count < struct_class_array.Length)
                    {
                        // Positions 0 to 7 follow the fixed part of the column list. date_time is
                        // the only column read with GetDateTime; every other column is read with
                        // GetString.
                        struct_class_array[result_count].MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        struct_class_array[result_count].DateTime = data_reader.GetDateTime(1);
                        struct_class_array[result_count].Version = data_reader.GetString(2);
                        struct_class_array[result_count].State = data_reader.GetString(3);
                        struct_class_array[result_count].Temperature = data_reader.GetString(4);
                        struct_class_array[result_count].Humidity = data_reader.GetString(5);
                        struct_class_array[result_count].Event[0] = data_reader.GetString(6);
                        struct_class_array[result_count].Event[1] = data_reader.GetString(7);
                        // The groups start at position 8, after the fixed columns:
                        // zone_description uses 8 to 23, voltage 24 to 39, current 40 to 55, power
                        // 56 to 71, fai_state 72 to 87 and zone_status 88 to 103.
                        string_index = 8;
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            // The post-increment moves to the next column after each read. The
                            // counter runs on across all six loops without resetting, so the loops
                            // must keep the column-list order.
                            struct_class_array[result_count].ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Voltage[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Current[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Power[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].FAI_State[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                        }
                        result_count++;
                    }
                }
                // Closing the reader frees the connection for the next command, since a MySQL
                // connection allows only one open reader at a time.
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // After a database error the count is reset to 0. Elements filled before the error
                // keep their new values, so the array may hold partial data even though the result
                // is 0.
                result_count = 0;
            }
        }
        return result_count;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="struct_class_list"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, ref List<SD16TablexClass> struct_class_list)
    {
        // Each matching row gets a newly constructed entity that is appended to the caller's list.
        // The list is not cleared first, so earlier entries stay, and the returned count covers
        // only the rows added by this call.
        Int32 result_count = 0;
        SD16TablexClass deal_entity = null;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }

        // As in the array form, only a null mac is rejected; an empty mac runs the query.
        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            // Rows come oldest first, so new entries follow any existing ones in ascending time
            // order.
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // A fresh object per row keeps the list entries independent. Reusing one
                    // instance would make every added element refer to the last row read.
                    deal_entity = new SD16TablexClass();
                    deal_entity.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    deal_entity.DateTime = data_reader.GetDateTime(1);
                    deal_entity.Version = data_reader.GetString(2);
                    deal_entity.State = data_reader.GetString(3);
                    deal_entity.Temperature = data_reader.GetString(4);
                    deal_entity.Humidity = data_reader.GetString(5);
                    deal_entity.Event[0] = data_reader.GetString(6);
                    deal_entity.Event[1] = data_reader.GetString(7);
                    // Column positions match the array overload: the fixed columns are 0 to 7 and
                    // the six groups start at 8, 24, 40, 56, 72 and 88.
                    string_index = 8;
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Voltage[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Current[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Power[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.FAI_State[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                    }
                    // Unlike the array overload, there is no cap; every matching row is appended.
                    struct_class_list.Add(deal_entity);
                    result_count++;
                }
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // After an error the method returns 0, but rows appended before the error stay in
                // the list. The list can therefore grow while the returned count reads 0.
                result_count = 0;
            }
        }
        return result_count;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据，区间查询
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="struct_class_array"></param>
    /// <param name="start_time"></param>
    /// <param name="end_time"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, ref SD16TablexClass[] struct_class_array, DateTime start_time, DateTime end_time)
    {
        // The contract is the same as the mac-only array query, restricted to rows whose date_time
        // lies inside the given interval.
        Int32 result_count = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }

        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac";
            // BETWEEN includes both ends. With start 08:00:00 and end 09:00:00, rows stamped
            // exactly 08:00:00 or 09:00:00 are returned. If start_time is later than end_time, no
            // row matches and the result is 0.
            database_query_comamnd_string += " and date_time between @start_time and @end_time";
            database_query_comamnd_string += " order by date_time ASC";
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            // Both bounds are sent as whole-second text in the insert's format. Fractional seconds
            // in the arguments are dropped.
            database_query_command.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            database_query_command.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // The array length caps the result as before. Because rows come oldest first,
                    // a short array keeps the earliest rows of the interval and discards the later
                    // ones.
                    if (result_count < struct_class_array.Length)
                    {
                        struct_class_array[result_count].MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        struct_class_array[result_count].DateTime = data_reader.GetDateTime(1);
                        struct_class_array[result_count].Version = data_reader.GetString(2);
                        struct_class_array[result_count].State = data_reader.GetString(3);
                        struct_class_array[result_count].Temperature = data_reader.GetString(4);
                        struct_class_array[result_count].Humidity = data_reader.GetString(5);
                        struct_class_array[result_count].Event[0] = data_reader.GetString(6);
                        struct_class_array[result_count].Event[1] = data_reader.GetString(7);
                        // The groups again start at position 8, so any change to the selected
                        // columns must shift these reads the same way.
                        string_index = 8;
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Voltage[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Current[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Power[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].FAI_State[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                        }
                        result_count++;
                    }
                }
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On error the count becomes 0, while elements already filled keep their values.
                result_count = 0;
            }
        }
        return result_count;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据，区间查询
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="struct_class_list"></param>
    /// <param name="start_time"></param>
    /// <param name="end_time"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, ref List<SD16TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // This works like the list query by mac but is limited to the interval. Rows are appended
        // to the caller's list without clearing it.
        Int32 result_count = 0;
        SD16TablexClass deal_entity = null;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }

        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac";
            // The interval is closed at both ends. The caller must pass a start_time no later than
            // end_time for any row to match.
            database_query_comamnd_string += " and date_time between @start_time and @end_time";
            database_query_comamnd_string += " order by date_time ASC";
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            database_query_command.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            database_query_command.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // Each row gets a new entity, so the caller's list never holds the same object
                    // twice from this call.
                    deal_entity = new SD16TablexClass();
                    deal_entity.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    deal_entity.DateTime = data_reader.GetDateTime(1);
                    deal_entity.Version = data_reader.GetString(2);
                    deal_entity.State = data_reader.GetString(3);
                    deal_entity.Temperature = data_reader.GetString(4);
                    deal_entity.Humidity = data_reader.GetString(5);
                    deal_entity.Event[0] = data_reader.GetString(6);
                    deal_entity.Event[1] = data_reader.GetString(7);
                    string_index = 8;
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Voltage[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Current[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Power[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.FAI_State[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                    }
                    // Every row in the interval is appended, however many there are. The returned
                    // count equals the number added by this call unless an error resets it.
                    struct_class_list.Add(deal_entity);
                    result_count++;
                }
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Entries added before an error remain in the list even though 0 is returned.
                result_count = 0;
            }
        }
        return result_count;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="sort"></param>
    /// <param name="struct_class_array"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, string sort, ref SD16TablexClass[] struct_class_array)
    {
        // This adds a caller-chosen sort direction to the mac-only array query. With DESC and a
        // short array, it returns the most recent rows instead of the oldest.
        Int32 result_count = 0;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }
        // The direction is concatenated into the statement text, so only the exact strings ASC and
        // DESC are accepted. Any other value, including lowercase asc or null, returns 0 without
        // running a query.
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return result_count;
        }

        // The direction check runs before the mac check, so a bad sort returns 0 even when the mac
        // is valid.
        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            // With DESC the newest row lands at index 0, the reverse of the order the bounded add
            // depends on.
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort;
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // With DESC and an array of 10, the 10 newest rows are kept and older matching
                    // rows are read and discarded. With ASC the 10 oldest are kept.
                    if (result_count < struct_class_array.Length)
                    {
                        struct_class_array[result_count].MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        struct_class_array[result_count].DateTime = data_reader.GetDateTime(1);
                        struct_class_array[result_count].Version = data_reader.GetString(2);
                        struct_class_array[result_count].State = data_reader.GetString(3);
                        struct_class_array[result_count].Temperature = data_reader.GetString(4);
                        struct_class_array[result_count].Humidity = data_reader.GetString(5);
                        struct_class_array[result_count].Event[0] = data_reader.GetString(6);
                        struct_class_array[result_count].Event[1] = data_reader.GetString(7);
                        // Column positions are the same as in the other queries: fixed columns 0
                        // to 7, then six groups of 16 starting at 8.
                        string_index = 8;
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Voltage[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Current[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].Power[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].FAI_State[deal_index] = data_reader.GetString(string_index++);
                        }
                        for (int deal_index = 0; deal_index < 16; deal_index++)
                        {
                            struct_class_array[result_count].ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                        }
                        result_count++;
                    }
                }
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On error the count becomes 0, while any elements already filled keep their
                // values.
                result_count = 0;
            }
        }
        return result_count;
    }

    /// <summary>
    /// 查询SD16_X_TABLE表数据
    /// </summary>
    /// <param name="table_num"></param>
    /// <param name="mac"></param>
    /// <param name="sort"></param>
    /// <param name="struct_class_list"></param>
    /// <returns></returns>
    public Int32 querySD16TablexData(Int32 table_num, string mac, string sort, ref List<SD16TablexClass> struct_class_list)
    {
        // This is the list form of the sorted query: the same direction check, no cap, and rows
        // appended to the caller's list without clearing it.
        Int32 result_count = 0;
        SD16TablexClass deal_entity = null;
        // 1）验证数据库序列化声明对象，
        if (this.DatabaseConnection == null)
        {
            // 错误原因：指向NULL地址。
            return result_count;
        }
        // 2）验证数据库序列化对象状态，
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // 2.1）数据库序列化对象已被关闭
            // 错误原因：系统注销或者终止。
            this.DatabaseConnection.Close();
            // 销毁连接对象
            this.DatabaseConnection = null;
            return result_count;
        }
        // Again only the exact strings ASC or DESC pass. Any other value returns 0 and leaves the
        // list untouched.
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return result_count;
        }

        if (mac != null)
        {
            // 数据库查询命令语句
            string database_query_comamnd_string = "select ";
            database_query_comamnd_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_description_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", voltage_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", current_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", power_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", fai_state_" + (deal_index + 1).ToString();
            }
            for (int deal_index = 0; deal_index < 16; deal_index++)
            {
                database_query_comamnd_string += ", zone_status_" + (deal_index + 1).ToString();
            }
            // Only the validated direction is appended to the text; the mac stays a bound
            // parameter.
            database_query_comamnd_string += " from sd16_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort;
            // 声明查询命令对象
            MySqlCommand database_query_command = new MySqlCommand(database_query_comamnd_string, this.DatabaseConnection);
            database_query_command.Parameters.AddWithValue("@mac", mac);
            Int32 string_index = 0;
            try
            {
                MySqlDataReader data_reader = database_query_command.ExecuteReader();
                while (data_reader.Read() == true)
                {
                    // Each row gets its own new object before being appended, so entries stay
                    // independent.
                    deal_entity = new SD16TablexClass();
                    deal_entity.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    deal_entity.DateTime = data_reader.GetDateTime(1);
                    deal_entity.Version = data_reader.GetString(2);
                    deal_entity.State = data_reader.GetString(3);
                    deal_entity.Temperature = data_reader.GetString(4);
                    deal_entity.Humidity = data_reader.GetString(5);
                    deal_entity.Event[0] = data_reader.GetString(6);
                    deal_entity.Event[1] = data_reader.GetString(7);
                    string_index = 8;
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneDescription[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Voltage[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Current[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.Power[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.FAI_State[deal_index] = data_reader.GetString(string_index++);
                    }
                    for (int deal_index = 0; deal_index < 16; deal_index++)
                    {
                        deal_entity.ZoneStatus[deal_index] = data_reader.GetString(string_index++);
                    }
                    // The list keeps the requested direction. With DESC, the newest row of this
                    // call comes right after any entries the list already held.
                    struct_class_list.Add(deal_entity);
                    result_count++;
                }
                data_reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result_count = 0;
            }
        }
        // The count is 0 for a missing or closed connection, a rejected sort, a null mac or a
        // database error. Otherwise it is the number of rows appended by this call.
        return result_count;
    }
}

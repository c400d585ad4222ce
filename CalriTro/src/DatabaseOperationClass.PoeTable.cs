/*
 * Stores timestamped snapshots of PoE device state in one MySQL table named poe_table, one row per
 * device address and second, with ten device-level fields, twelve fields for each of 32 channels,
 * and a group name. Every method first checks the shared DatabaseConnection: a null connection
 * ends the call with its failure value, and a closed one is closed, cleared and also ends the
 * call. createPOE_Table and isPOE_Table build and probe the table. addPOE_TablexData writes rows,
 * the deletePOE_TablexData overloads remove them by address and time, and the queryPOE_TablexData
 * overloads read them back into POE_Class objects by address, group or time range. The create,
 * insert and select statements build their column lists with the same loop, so a column change
 * must be made in each of them and in the reader ordinals.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /**建立POE数据表
    * @return          执行结果码
    * @retval 0        SUCCESS
    * @retval 1        数据库对象为空
    * @retval 2        数据库错误
    */
    public Byte createPOE_Table()
    {
        // Starts at 1 so that both early exits below report the missing-database case without
        // another assignment.
        Byte return_code = 0x01;

        if (this.DatabaseConnection == null)
            return return_code;

        // Only the Closed state leads here. Setting the field to null makes later calls on this
        // object stop at the null check until the field is assigned again.
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // The ten device-level columns come first. Every value is stored as text except date_time.
        String sql_string = "create table poe_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), battery_status varchar(16), battery_voltage varchar(16), ac_status varchar(16), model varchar(32), total_power varchar(16)";
        // Each pass adds twelve columns suffixed with the channel index, so the table has 10 + 32
        // × 12 + 1 = 395 columns. The readers below take their ordinals from this same order.
        for(int i = 0; i < 32; i++)
        {
            sql_string += ", channel_name_" + i + " varchar(32)";
            sql_string += ", channel_signed_" + i + " varchar(8)";
            sql_string += ", channel_display_" + i + " varchar(8)";
            sql_string += ", channel_class_" + i + " varchar(8)";
            sql_string += ", channel_priority_" + i + " varchar(8)";
            sql_string += ", channel_enable_" + i + " varchar(8)";
            sql_string += ", channel_excontrol_" + i + " varchar(8)";
            sql_string += ", channel_voltage_" + i + " varchar(8)";
            sql_string += ", channel_current_" + i + " varchar(8)";
            sql_string += ", channel_power_" + i + " varchar(16)";
            sql_string += ", channel_fai_" + i + " varchar(16)";
            sql_string += ", channel_output_" + i + " varchar(16)";
        }
        // The composite key (mac, date_time) allows one row per device per second, because writers
        // format times to whole seconds.
        sql_string += ", group_name varchar(10), primary key(mac, date_time))";

        MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
        try
        {
            // The affected-row count is cast to Byte. A create-table statement affects no rows, so
            // success yields 0. If the table already exists, MySQL raises an error that the catch
            // turns into 2.
            return_code = (Byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            return_code = 0x02;
        }

        return return_code;
    }

    /**判断POE数据表是否存在
    * @return          执行结果码
    * @retval 0        SUCCESS
    * @retval 1        数据库对象为空
    * @retval 2        数据库错误
    */
    public Byte isPOE_Table()
    {
        Byte return_code = 0x01;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }


        // The underscore in a LIKE pattern matches any single character, which is why the returned
        // name is compared exactly below.
        MySqlCommand cmd = new MySqlCommand("show tables like 'poe_table'", this.DatabaseConnection);
        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            // Only the first returned row is examined. When the table is absent no row comes back
            // and the code stays 1, the same value used for a missing connection, so the code
            // alone does not tell the two apart.
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    if (reader.GetString(0) == "poe_table")
                        return_code = 0x00;
                }
            }
            // Closing the reader frees the connection for the next command, since a MySQL
            // connection allows one open reader at a time.
            reader.Close();
        }
        catch(MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            return_code = 0x02;
        }


        return return_code;
    }

    /**添加POE数据
    * @param poe_data  poe数据
    * @return          执行结果码
    * @retval 0        SUCCESS
    * @retval 1        数据库对象为空或数据为空
    * @retval 2        插入失败
    * @retval 3        数据库错误
    */
    public Byte addPOE_TablexData(POE_Class poe_data)
    {
        Byte return_code = 0x01;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // A null poe_data falls through with code 1, the documented empty-data case.
        if(poe_data != null)
        {
            // The column order here must match the placeholder list after "value(" one to one.
            // MySQL accepts VALUE as a synonym for VALUES.
            String sql_string = "insert into poe_table(mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", channel_name_" + i;
                sql_string += ", channel_signed_" + i;
                sql_string += ", channel_display_" + i;
                sql_string += ", channel_class_" + i;
                sql_string += ", channel_priority_" + i;
                sql_string += ", channel_enable_" + i;
                sql_string += ", channel_excontrol_" + i;
                sql_string += ", channel_voltage_" + i;
                sql_string += ", channel_current_" + i;
                sql_string += ", channel_power_" + i;
                sql_string += ", channel_fai_" + i;
                sql_string += ", channel_output_" + i;
            }
            // Every value goes through a named placeholder, so no device text is spliced into the
            // SQL string.
            sql_string += ", group_name) value(@mac";
            sql_string += ", @date_time";
            sql_string += ", @status";
            sql_string += ", @firmware_version";
            sql_string += ", @mcu_version";
            sql_string += ", @battery_status";
            sql_string += ", @battery_voltage";
            sql_string += ", @ac_status";
            sql_string += ", @model";
            sql_string += ", @total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", @channel_name_" + i;
                sql_string += ", @channel_signed_" + i;
                sql_string += ", @channel_display_" + i;
                sql_string += ", @channel_class_" + i;
                sql_string += ", @channel_priority_" + i;
                sql_string += ", @channel_enable_" + i;
                sql_string += ", @channel_excontrol_" + i;
                sql_string += ", @channel_voltage_" + i;
                sql_string += ", @channel_current_" + i;
                sql_string += ", @channel_power_" + i;
                sql_string += ", @channel_fai_" + i;
                sql_string += ", @channel_output_" + i;
            }
            sql_string += ", @group_name";
            sql_string += ")";

            MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
            // Prefixing with "" turns a null property into an empty string, so such fields are
            // stored as '' rather than SQL NULL.
            cmd.Parameters.AddWithValue("@mac", "" + poe_data.MAC_Address);
            // Formatting to whole seconds drops fractions. Two inserts for the same address within
            // one second share the primary key, so the second raises a MySqlException and returns
            // 3.
            cmd.Parameters.AddWithValue("@date_time", poe_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@status", "" + poe_data.Status);
            cmd.Parameters.AddWithValue("@firmware_version", "" + poe_data.FirmwareVersion);
            cmd.Parameters.AddWithValue("@mcu_version", "" + poe_data.MCU_Version);
            cmd.Parameters.AddWithValue("@battery_status", "" + poe_data.BatteryStatus);
            cmd.Parameters.AddWithValue("@battery_voltage", "" + poe_data.BatteryVoltage);
            cmd.Parameters.AddWithValue("@ac_status", "" + poe_data.AC_Status);
            cmd.Parameters.AddWithValue("@model", "" + poe_data.Model);
            cmd.Parameters.AddWithValue("@total_power", "" + poe_data.TotalPower);
            // Each channel array on poe_data is read at indices 0 to 31, so it must hold at least
            // 32 elements. A shorter array throws IndexOutOfRangeException, which is not caught
            // here because only MySqlException is handled.
            for(int i = 0; i < 32; i++)
            {
                cmd.Parameters.AddWithValue("@channel_name_" + i, "" + poe_data.ChannelName[i]);
                cmd.Parameters.AddWithValue("@channel_signed_" + i, "" + poe_data.ChannelSigned[i]);
                cmd.Parameters.AddWithValue("@channel_display_" + i, "" + poe_data.ChannelDisplay[i]);
                cmd.Parameters.AddWithValue("@channel_class_" + i, "" + poe_data.ChannelClass[i]);
                cmd.Parameters.AddWithValue("@channel_priority_" + i, "" + poe_data.ChannelPriority[i]);
                cmd.Parameters.AddWithValue("@channel_enable_" + i, "" + poe_data.ChannelEnable[i]);
                cmd.Parameters.AddWithValue("@channel_excontrol_" + i, "" + poe_data.ChannelExcontrol[i]);
                cmd.Parameters.AddWithValue("@channel_voltage_" + i, "" + poe_data.ChannelVoltage[i]);
                cmd.Parameters.AddWithValue("@channel_current_" + i, "" + poe_data.ChannelCurrent[i]);
                cmd.Parameters.AddWithValue("@channel_power_" + i, "" + poe_data.ChannelPower[i]);
                cmd.Parameters.AddWithValue("@channel_fai_" + i, "" + poe_data.ChannelFAI[i]);
                cmd.Parameters.AddWithValue("@channel_output_" + i, "" + poe_data.ChannelOutput[i]);
            }
            cmd.Parameters.AddWithValue("@group_name", "" + poe_data.GroupName);
            try
            {
                // A single-row insert is expected to affect exactly one row. Any other count
                // returns 2 instead of an exception.
                if(cmd.ExecuteNonQuery() == 1)
                {
                    return_code = 0x00;
                }
                else
                {
                    return_code = 0x02;
                }
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                return_code = 0x03;
            }
        }

        return return_code;
    }

    /**添加POE数据
    * @param restrict_mac       设备物理地址，为空或""时忽略restrict_number
    * @param restrict_number    不同日期的数据，表中最大留存数，超出则覆盖
    * @param poe_data           POE数据
    * @return                   执行结果码
    * @retval 0                 SUCCESS
    * @retval 1                 数据库对象为空或数据为空
    * @retval 2                 插入失败
    * @retval 3                 数据库错误
    */
    public Byte addPOE_TablexData(String restrict_mac, UInt32 restrict_number, POE_Class poe_data)
    {
        // A scratch list that the query fills and that is emptied before the insert. It is never
        // handed back to the caller.
        List<POE_Class> queried_class_list = new List<POE_Class>();

        //保证存储空间中不会出现多余restrict_number的数据
        UInt32 queried_number = (UInt32)queryPOE_TablexData(restrict_mac, ref queried_class_list);
        // The query returns rows oldest first (order by date_time ASC), so removing from the front
        // drops the oldest rows. Example: a limit of 5 with 7 stored rows gives 7 − 5 + 1 = 3
        // deletions, leaving 4, and the insert brings the count back to 5.
        if (queried_number >= restrict_number)
        {
            queried_number -= restrict_number;
            queried_number++;
            // The loop also stops at the list's end: with a limit of 0 the count is one more than
            // the rows that the query added.
            for (int i = 0; i < queried_number && i < queried_class_list.Count; i++)
            {
                // Each deletion targets the exact (mac, date_time) key of a queried row, so only
                // the listed rows are removed.
                deletePOE_TablexData(queried_class_list[i].MAC_Address, queried_class_list[i].DateTime);
            }
        }
        queried_class_list.Clear();

        // The insert runs whatever the deletions returned, and its code is what the caller
        // receives. With a null restrict_mac the query returns 0 without running, so nothing is
        // pruned.
        return addPOE_TablexData(poe_data);
    }

    /**删除POE数据
    * @param mac      mac地址，为空或""时返回0
    * @return         删除记录的数量，失败或出错返回0
    */
    public Int32 deletePOE_TablexData(String mac)
    {
        // A return of 0 means either that nothing was deleted or that the call failed; the return
        // value does not separate the two.
        Int32 return_code = 0;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        if (mac == null || mac == "")
            return return_code;

        // Removes every stored snapshot for the address, whatever its time.
        MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @mac", this.DatabaseConnection);
        cmd.Parameters.AddWithValue("@mac", mac);

        try
        {
            // ExecuteNonQuery returns the number of rows removed.
            return_code = cmd.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            return_code = 0;
        }

        return return_code;
    }

    /**删除POE数据
    * @param mac         设备物理地址
    * @param datatime    数据的时间
    * @return            删除记录的数量，失败或出错返回0
    */
    public Int32 deletePOE_TablexData(String mac, DateTime datatime)
    {
        Int32 return_code = 0;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        if (mac == null || mac == "")
            return return_code;


        MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        cmd.Parameters.AddWithValue("@mac", mac);
        // The time is formatted to whole seconds, as addPOE_TablexData stores it, so a DateTime
        // with a fractional second still matches the stored row for that second.
        cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            return_code = cmd.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            return_code = 0;
        }

        return return_code;
    }

    /**删除POE数据
    * @param datatime    设备截止到某时间，该时间以前的数据
    * @param mac 设备物理地址，为空或""时返回0
    * @return    删除记录的数量，失败或出错返回0
    */
    public Int32 deletePOE_TablexData(DateTime datatime, String mac)
    {
        Int32 return_code = 0;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        if (mac == null || mac == "")
            return return_code;


        // The comparison is strict less-than, so a row stamped exactly at datatime is kept.
        MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @mac and date_time < @date_time", this.DatabaseConnection);
        cmd.Parameters.AddWithValue("@mac", mac);
        cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            return_code = cmd.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            return_code = 0;
        }

        return return_code;
    }

    /**查询POE数据
    * @param mac                     设备物理地址
    * @param poe_struct_class_list   获取的数据
    * @return                        获取到数据的数量
    */
    public Int32 queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list)
    {
        // Counts only the rows appended by this call. The caller's list is not cleared, so any
        // earlier entries stay ahead of the new ones.
        Int32 return_code = 0;
        POE_Class data = null;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // A null mac skips the query and returns 0. An empty string is still sent as a filter
        // value.
        if(mac != null)
        {
            String sql_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", channel_name_" + i;
                sql_string += ", channel_signed_" + i;
                sql_string += ", channel_display_" + i;
                sql_string += ", channel_class_" + i;
                sql_string += ", channel_priority_" + i;
                sql_string += ", channel_enable_" + i;
                sql_string += ", channel_excontrol_" + i;
                sql_string += ", channel_voltage_" + i;
                sql_string += ", channel_current_" + i;
                sql_string += ", channel_power_" + i;
                sql_string += ", channel_fai_" + i;
                sql_string += ", channel_output_"  + i;
            }
            // Rows come back oldest first, and the restricted add overload relies on this order
            // when pruning.
            sql_string += ", group_name from poe_table where mac = @mac order by date_time ASC";
            MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
            cmd.Parameters.AddWithValue("@mac", mac);
            try
            {
                MySqlDataReader result = cmd.ExecuteReader();
                while (result.Read())
                {
                    data = new POE_Class();
                    // Ordinals follow the select list: 0 to 9 for device fields, then twelve per
                    // channel, then group_name.
                    data.MAC_Address = result.GetString(0);
                    result.GetDateTime(1);
                    data.DateTime = result.GetDateTime(1);
                    data.Status = result.GetString(2);
                    data.FirmwareVersion = result.GetString(3);
                    data.MCU_Version = result.GetString(4);
                    data.BatteryStatus = result.GetString(5);
                    data.BatteryVoltage = result.GetString(6);
                    data.AC_Status = result.GetString(7);
                    data.Model = result.GetString(8);
                    data.TotalPower = result.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        // Field k of channel i sits at ordinal 10 + i × 12 + k. For example,
                        // channel 2 power (k = 9) is at 10 + 24 + 9 = 43, and the last channel's
                        // output is at 10 + 372 + 11 = 393. The new POE_Class must already size
                        // its channel arrays to at least 32.
                        data.ChannelName[i] = result.GetString(10 + i * 12);
                        data.ChannelSigned[i] = result.GetString(11 + i * 12);
                        data.ChannelDisplay[i] = result.GetString(12 + i * 12);
                        data.ChannelClass[i] = result.GetString(13 + i * 12);
                        data.ChannelPriority[i] = result.GetString(14 + i * 12);
                        data.ChannelEnable[i] = result.GetString(15 + i * 12);
                        data.ChannelExcontrol[i] = result.GetString(16 + i * 12);
                        data.ChannelVoltage[i] = result.GetString(17 + i * 12);
                        data.ChannelCurrent[i] = result.GetString(18 + i * 12);
                        data.ChannelPower[i] = result.GetString(19 + i * 12);
                        data.ChannelFAI[i] = result.GetString(20 + i * 12);
                        data.ChannelOutput[i] = result.GetString(21 + i * 12);
                    }
                    // group_name is the final column, at 10 + 32 × 12 = 394, and it is the only
                    // column checked for NULL. The other columns are read straight as strings.
                    if (!result.IsDBNull(394))
                    {
                        data.GroupName = result.GetString(394);
                    }

                    poe_struct_class_list.Add(data);

                    return_code++;
                }
                result.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                // The count resets to 0 on an error, but objects added before the failing row
                // remain in the caller's list.
                return_code = 0;
            }
        }

        return return_code;
    }

    /**查询POE数据
    * @param group_name               设备组名称
    * @param poe_struct_class_list    获取到的数据
    * @return                         获取到数据的数量
    */
    public Int32 queryPOE_TablexData(ref List<POE_Class> poe_struct_class_list, String group_name)
    {
        Int32 return_code = 0;
        POE_Class data = null;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // A null group skips the query and returns 0. Matching is exact equality against the
        // group_name column.
        if (group_name != null)
        {
            String sql_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", channel_name_" + i;
                sql_string += ", channel_signed_" + i;
                sql_string += ", channel_display_" + i;
                sql_string += ", channel_class_" + i;
                sql_string += ", channel_priority_" + i;
                sql_string += ", channel_enable_" + i;
                sql_string += ", channel_excontrol_" + i;
                sql_string += ", channel_voltage_" + i;
                sql_string += ", channel_current_" + i;
                sql_string += ", channel_power_" + i;
                sql_string += ", channel_fai_" + i;
                sql_string += ", channel_output_" + i;
            }
            // Rows for every device in the group come back interleaved in one time-ordered
            // sequence, not grouped by address.
            sql_string += ", group_name from poe_table where group_name = @group_name order by date_time ASC";
            MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
            cmd.Parameters.AddWithValue("@group_name", group_name);
            try
            {
                MySqlDataReader result = cmd.ExecuteReader();
                while (result.Read())
                {
                    data = new POE_Class();
                    data.MAC_Address = result.GetString(0);
                    result.GetDateTime(1);
                    data.DateTime = result.GetDateTime(1);
                    data.Status = result.GetString(2);
                    data.FirmwareVersion = result.GetString(3);
                    data.MCU_Version = result.GetString(4);
                    data.BatteryStatus = result.GetString(5);
                    data.BatteryVoltage = result.GetString(6);
                    data.AC_Status = result.GetString(7);
                    data.Model = result.GetString(8);
                    data.TotalPower = result.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        data.ChannelName[i] = result.GetString(10 + i * 12);
                        data.ChannelSigned[i] = result.GetString(11 + i * 12);
                        data.ChannelDisplay[i] = result.GetString(12 + i * 12);
                        data.ChannelClass[i] = result.GetString(13 + i * 12);
                        data.ChannelPriority[i] = result.GetString(14 + i * 12);
                        data.ChannelEnable[i] = result.GetString(15 + i * 12);
                        data.ChannelExcontrol[i] = result.GetString(16 + i * 12);
                        data.ChannelVoltage[i] = result.GetString(17 + i * 12);
                        data.ChannelCurrent[i] = result.GetString(18 + i * 12);
                        data.ChannelPower[i] = result.GetString(19 + i * 12);
                        data.ChannelFAI[i] = result.GetString(20 + i * 12);
                        data.ChannelOutput[i] = result.GetString(21 + i * 12);
                    }
                    // This uses the same ordinal 394 as the address query, because the select list
                    // is identical.
                    if (!result.IsDBNull(394))
                    {
                        data.GroupName = result.GetString(394);
                    }

                    poe_struct_class_list.Add(data);

                    return_code++;
                }
                result.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                // As in the address query, rows appended before an error stay in the list even
                // though 0 is returned.
                return_code = 0;
            }
        }

        return return_code;
    }

    /**通过物理地址和时间查询POE数据
    * @param mac                     设备物理地址
    * @param poe_struct_class_list   POE数据
    * @param start_time              开始时间
    * @param end_time                结束时间
    * @return                        获取到数据的数量
    */
    public Int32 queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time)
    {
        Int32 return_code = 0;
        POE_Class data = null;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // A null mac skips the query. Both time bounds are used exactly as given, with no check of
        // their order.
        if(mac != null)
        {
            String sql_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", channel_name_" + i;
                sql_string += ", channel_signed_" + i;
                sql_string += ", channel_display_" + i;
                sql_string += ", channel_class_" + i;
                sql_string += ", channel_priority_" + i;
                sql_string += ", channel_enable_" + i;
                sql_string += ", channel_excontrol_" + i;
                sql_string += ", channel_voltage_" + i;
                sql_string += ", channel_current_" + i;
                sql_string += ", channel_power_" + i;
                sql_string += ", channel_fai_" + i;
                sql_string += ", channel_output_"  + i;
            }
            // BETWEEN includes both ends, so rows stamped exactly at start_time or end_time are
            // returned. If start_time is later than end_time, no row matches.
            sql_string += ", group_name from poe_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC";
            MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
            cmd.Parameters.AddWithValue("@mac", mac);
            // Both bounds are formatted to whole seconds to match the precision that writers
            // store.
            cmd.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader result = cmd.ExecuteReader();
                while (result.Read())
                {
                    data = new POE_Class();
                    data.MAC_Address = result.GetString(0);
                    result.GetDateTime(1);
                    data.DateTime = result.GetDateTime(1);
                    data.Status = result.GetString(2);
                    data.FirmwareVersion = result.GetString(3);
                    data.MCU_Version = result.GetString(4);
                    data.BatteryStatus = result.GetString(5);
                    data.BatteryVoltage = result.GetString(6);
                    data.AC_Status = result.GetString(7);
                    data.Model = result.GetString(8);
                    data.TotalPower = result.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        data.ChannelName[i] = result.GetString(10 + i * 12);
                        data.ChannelSigned[i] = result.GetString(11 + i * 12);
                        data.ChannelDisplay[i] = result.GetString(12 + i * 12);
                        data.ChannelClass[i] = result.GetString(13 + i * 12);
                        data.ChannelPriority[i] = result.GetString(14 + i * 12);
                        data.ChannelEnable[i] = result.GetString(15 + i * 12);
                        data.ChannelExcontrol[i] = result.GetString(16 + i * 12);
                        data.ChannelVoltage[i] = result.GetString(17 + i * 12);
                        data.ChannelCurrent[i] = result.GetString(18 + i * 12);
                        data.ChannelPower[i] = result.GetString(19 + i * 12);
                        data.ChannelFAI[i] = result.GetString(20 + i * 12);
                        data.ChannelOutput[i] = result.GetString(21 + i * 12);
                    }
                    if (!result.IsDBNull(394))
                    {
                        data.GroupName = result.GetString(394);
                    }
                    
                    poe_struct_class_list.Add(data);

                    return_code++;
                }
                // Closing the reader releases the connection for the caller's next command.
                result.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                return_code = 0;
            }
        }

        return return_code;
    }

    /**通过物理地址和时间查询POE数据
    * @param mac                     设备物理地址
    * @param poe_struct_class_list   POE数据
    * @param start_time              开始时间
    * @param end_time                结束时间
    * @param sort                    排序方式
    * @return                        获取到数据的数量
    */
    public Int32 queryPOE_TablexData(String mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time, String sort)
    {
        Int32 return_code = 0;
        POE_Class data = null;

        if (this.DatabaseConnection == null)
            return return_code;

        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return return_code;
        }

        // The comparison is case-sensitive, so only the exact words "ASC" and "DESC" pass;
        // anything else returns 0 before a command is built. This check is what limits the text
        // appended to the ORDER BY clause.
        if (sort != "ASC" && sort != "DESC")
            return return_code;

        if(mac != null)
        {
            String sql_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for(int i = 0; i < 32; i++)
            {
                sql_string += ", channel_name_" + i;
                sql_string += ", channel_signed_" + i;
                sql_string += ", channel_display_" + i;
                sql_string += ", channel_class_" + i;
                sql_string += ", channel_priority_" + i;
                sql_string += ", channel_enable_" + i;
                sql_string += ", channel_excontrol_" + i;
                sql_string += ", channel_voltage_" + i;
                sql_string += ", channel_current_" + i;
                sql_string += ", channel_power_" + i;
                sql_string += ", channel_fai_" + i;
                sql_string += ", channel_output_"  + i;
            }
            // The sort word is concatenated rather than bound, because a placeholder cannot stand
            // for a keyword in ORDER BY.
            sql_string += ", group_name from poe_table where mac = @mac and date_time between @start_time and @end_time order by date_time " + sort;
            MySqlCommand cmd = new MySqlCommand(sql_string, this.DatabaseConnection);
            cmd.Parameters.AddWithValue("@mac", mac);
            cmd.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader result = cmd.ExecuteReader();
                while (result.Read())
                {
                    data = new POE_Class();
                    data.MAC_Address = result.GetString(0);
                    // Apart from the ordering, this reads rows exactly as the other queries do, so
                    // an ordinal change there must be repeated here.
                    result.GetDateTime(1);
                    data.DateTime = result.GetDateTime(1);
                    data.Status = result.GetString(2);
                    data.FirmwareVersion = result.GetString(3);
                    data.MCU_Version = result.GetString(4);
                    data.BatteryStatus = result.GetString(5);
                    data.BatteryVoltage = result.GetString(6);
                    data.AC_Status = result.GetString(7);
                    data.Model = result.GetString(8);
                    data.TotalPower = result.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        data.ChannelName[i] = result.GetString(10 + i * 12);
                        data.ChannelSigned[i] = result.GetString(11 + i * 12);
                        data.ChannelDisplay[i] = result.GetString(12 + i * 12);
                        data.ChannelClass[i] = result.GetString(13 + i * 12);
                        data.ChannelPriority[i] = result.GetString(14 + i * 12);
                        data.ChannelEnable[i] = result.GetString(15 + i * 12);
                        data.ChannelExcontrol[i] = result.GetString(16 + i * 12);
                        data.ChannelVoltage[i] = result.GetString(17 + i * 12);
                        data.ChannelCurrent[i] = result.GetString(18 + i * 12);
                        data.ChannelPower[i] = result.GetString(19 + i * 12);
                        data.ChannelFAI[i] = result.GetString(20 + i * 12);
                        data.ChannelOutput[i] = result.GetString(21 + i * 12);
                    }
                    if (!result.IsDBNull(394))
                    {
                        data.GroupName = result.GetString(394);
                    }

                    poe_struct_class_list.Add(data);

                    return_code++;
                }
                result.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                // Rows appended before an error stay in the list even though 0 is returned.
                return_code = 0;
            }
        }

        return return_code;
    }
}

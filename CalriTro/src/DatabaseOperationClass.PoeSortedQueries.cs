/*
 * Loads PoE device snapshots from poe_table for one MAC address into POE_Class objects, and
 * creates, checks, clears, fills, deletes from and updates group_manage_table. Every method first
 * checks the shared DatabaseConnection field. When it is null the method returns its failure
 * value, and when it is Closed the field is cleared, so later calls fail too until a new
 * connection is assigned. The poe_table readers all build the same 395-column select list and read
 * it by fixed ordinals. They differ only in where rows go: a list, an array, a single object, or
 * just a position. Database errors are logged through printfDatabaseErrorDiary and turned into a
 * return value instead of being rethrown.
 */
using Microsoft.VisualBasic;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MSMCommon.Model;

public partial class DatabaseOperationClass
{
    //====================================================================================
    /* POE數據表的相關操作                                                                */
    //====================================================================================
    //====================================================================================

    public int queryPOE_TablexData(string mac,string sort,ref List<POE_Class> poe_struct_class_list)
    {
        // data_number is both the count returned and the number of rows added so far in this call.
        int data_number = 0;
        POE_Class poe_struct_class = null;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            // With no connection the result is 0, the same as a MAC with no rows, so callers
            // cannot tell the two apart from the return value alone.
            return data_number;
        }
        // Only a Closed state is treated as lost; the connection field is set to null, so every
        // later call returns early until something else assigns a new connection.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_number;
        }

        // The sort direction is concatenated straight into the SQL text because ORDER BY direction
        // cannot be a parameter, so only the exact strings "ASC" and "DESC" get through. Any other
        // value, including lowercase, returns 0 without querying.
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return data_number;
        }

        // A null mac returns 0 without querying. An empty string is not filtered out and is sent
        // as a normal parameter value.
        if (mac != null)
        {
            // These ten fixed columns occupy reader ordinals 0 to 9, which the row loop below
            // reads in the same order.
            string query = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            // The query has 32 channels of 12 columns each, giving 384 columns. The count 32 and
            // the column order must match the ordinals read below and the channel arrays in
            // POE_Class.
            for (int i = 0; i < 32; i++)
            {
                query += ", channel_name_" + i.ToString();
                query += ", channel_signed_" + i.ToString();
                query += ", channel_display_" + i.ToString();
                query += ", channel_class_" + i.ToString();
                query += ", channel_priority_" + i.ToString();
                query += ", channel_enable_" + i.ToString();
                query += ", channel_excontrol_" + i.ToString();
                query += ", channel_voltage_" + i.ToString();
                query += ", channel_current_" + i.ToString();
                query += ", channel_power_" + i.ToString();
                query += ", channel_fai_" + i.ToString();
                query += ", channel_output_" + i.ToString();
            }
            // group_name is appended last, after the per-channel columns, so it always sits at
            // ordinal 394. The MAC goes in as a bound parameter, unlike the sort direction.
            query += ", group_name from poe_table where mac = @MAC";
            query += " order by date_time " + sort;
            // The command runs on the shared connection, and MySqlConnection allows only one open
            // data reader at a time, so this reader must be closed before another command runs on
            // it.
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_mac = cmd.Parameters.Add("@MAC", MySqlDbType.VarChar);
            parameter_mac.Value = mac;
            try
            {
                // The using block disposes the reader even when a read inside the loop throws,
                // which leaves the shared connection free for the next command.
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                while (reader.Read())
                {
                    // A fresh POE_Class is created for every row, so list entries never share
                    // field values or channel arrays set here.
                    poe_struct_class = new POE_Class();
                    // Fields are read in select-list order, and each GetString needs the column to
                    // be non-NULL.
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    DateTime temp_DateTime = reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    // The loop bound 32 must equal the channel count used when the query was
                    // built; a smaller bound leaves later channel columns unread, and a larger one
                    // reads past ordinal 394.
                    for (int i = 0; i < 32; i++)
                    {
                        // Reader ordinals follow the select list exactly: 10 fixed columns, then
                        // 12 per channel in the order they were appended. For channel 2, name is
                        // ordinal 10 + 2 * 12 = 34 and output is 21 + 2 * 12 = 45. Adding,
                        // removing or reordering a column in the query loop shifts every later
                        // ordinal.
                        poe_struct_class.ChannelName[i] = reader.GetString(10 + i * 12);
                        poe_struct_class.ChannelSigned[i] = reader.GetString(11 + i * 12);
                        poe_struct_class.ChannelDisplay[i] = reader.GetString(12 + i * 12);
                        poe_struct_class.ChannelClass[i] = reader.GetString(13 + i * 12);
                        poe_struct_class.ChannelPriority[i] = reader.GetString(14 + i * 12);
                        poe_struct_class.ChannelEnable[i] = reader.GetString(15 + i * 12);
                        poe_struct_class.ChannelExcontrol[i] = reader.GetString(16 + i * 12);
                        poe_struct_class.ChannelVoltage[i] = reader.GetString(17 + i * 12);
                        poe_struct_class.ChannelCurrent[i] = reader.GetString(18 + i * 12);
                        poe_struct_class.ChannelPower[i] = reader.GetString(19 + i * 12);
                        poe_struct_class.ChannelFAI[i] = reader.GetString(20 + i * 12);
                        poe_struct_class.ChannelOutput[i] = reader.GetString(21 + i * 12);
                    }
                    // Column 394 (32 * 12 + 10) is group_name, the one column read after the 384
                    // per-channel columns; only group_name is checked for NULL, so a NULL in any
                    // other selected column makes GetString throw.
                    if (!reader.IsDBNull(32 * 12 + 10))
                    {
                        poe_struct_class.GroupName = reader.GetString(32 * 12 + 10);
                    }
                    // Rows are appended to the caller's list without clearing it, so the return
                    // value counts only the rows added by this call.
                    poe_struct_class_list.Add(poe_struct_class);
                    data_number++;
                }
                reader.Close();
                }

            }
            catch (MySqlException ex)
            {
                // Only MySqlException is caught here, so any other exception from the reader, such
                // as one raised for a NULL column, reaches the caller with the list partly filled.
                printfDatabaseErrorDiary(ex.ToString());
                // On a database error the count is reset to 0, but rows added to the list before
                // the exception stay in it, so the caller's list can hold more items than the
                // return value reports.
                data_number = 0;
            }
        }
        // Returns the number of rows added: 0 for no connection, a bad sort value, a null mac, no
        // matching rows, or a database error.
        return data_number;
    }

    //====================================================================================
    public int queryPOE_TablexData(string mac, string sort, DateTime find_time)
    {
        // row_count is the zero-based position of the current row in the chosen date order.
        int row_count = 0;
        // target starts at -1 so the caller can tell "not found" from a match at position 0.
        int target = -1;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            // Every early exit returns -1, which means "no position" here instead of the count of
            // 0 used by the list overload.
            return target;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return target;
        }
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return target;
        }
        if (mac != null)
        {
            // The full column list is selected even though only date_time (ordinal 1) is read, so
            // the order and filtering match the list-filling overloads exactly.
            string query = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                query += ", channel_name_" + i.ToString();
                query += ", channel_signed_" + i.ToString();
                query += ", channel_display_" + i.ToString();
                query += ", channel_class_" + i.ToString();
                query += ", channel_priority_" + i.ToString();
                query += ", channel_enable_" + i.ToString();
                query += ", channel_excontrol_" + i.ToString();
                query += ", channel_voltage_" + i.ToString();
                query += ", channel_current_" + i.ToString();
                query += ", channel_power_" + i.ToString();
                query += ", channel_fai_" + i.ToString();
                query += ", channel_output_" + i.ToString();
            }
            // MAC filter and date order together define the positions being counted. The same mac
            // and sort given to a list overload yield a list whose index equals the returned
            // position.
            query += ", group_name from poe_table where mac = @MAC order by date_time " + sort;
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_mac = cmd.Parameters.Add("@MAC", MySqlDbType.VarChar);
            parameter_mac.Value = mac;
            try
            {
                // This reader is opened on the shared connection and closed explicitly after the
                // loop.
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The comparison is an exact DateTime equality, so find_time must match the
                    // stored value to the precision the reader returns.
                    if (reader.GetDateTime(1) == find_time)
                    {
                        // With stored times 10:00, 10:05 and 10:10, a find_time of 10:00 gives 0
                        // under ASC and 2 under DESC, because rows before the match each add one
                        // to row_count.
                        target = row_count;
                        // Stopping at the first match makes duplicate timestamps resolve to the
                        // earliest position in the chosen order.
                        break;
                    }
                    // row_count is only incremented for rows that did not match, so at a match it
                    // equals the number of rows read before it.
                    row_count++;
                }

                reader.Close();
            }
            catch (MySqlException ex)
            {
                // On a database error the method returns -1 unless a match was already recorded
                // before the failure.
                printfDatabaseErrorDiary(ex.ToString());
            }
        }
        // Returns the zero-based position of the first row whose date_time equals find_time, or
        // -1.
        return target;
    }
    //====================================================================================
    public int queryPOE_TablexData(string mac, string sort, ref List<POE_Class> poe_struct_class_list, DateTime find_time, ref int subscript)
    {
        // data_number counts the rows added in this call and is also the position stored into
        // subscript when a row matches.
        int data_number = 0;
        POE_Class poe_struct_class = null;

        // subscript is set to -1 before any early return, so the caller always gets -1 unless a
        // matching row is read.
        subscript = -1;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return data_number;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_number;
        }

        if ((sort != "ASC") && (sort != "DESC"))
        {
            return data_number;
        }

        if (mac != null)
        {
            // The same 395-column select list as the other readers, so the ordinals read below are
            // unchanged.
            string query = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                query += ", channel_name_" + i.ToString();
                query += ", channel_signed_" + i.ToString();
                query += ", channel_display_" + i.ToString();
                query += ", channel_class_" + i.ToString();
                query += ", channel_priority_" + i.ToString();
                query += ", channel_enable_" + i.ToString();
                query += ", channel_excontrol_" + i.ToString();
                query += ", channel_voltage_" + i.ToString();
                query += ", channel_current_" + i.ToString();
                query += ", channel_power_" + i.ToString();
                query += ", channel_fai_" + i.ToString();
                query += ", channel_output_" + i.ToString();
            }
            query += ", group_name from poe_table where mac = @MAC";
            query += " order by date_time " + sort;
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_mac = cmd.Parameters.Add("@MAC", MySqlDbType.VarChar);
            parameter_mac.Value = mac;
            try
            {
                // The reader is disposed by the using block even if a read throws partway through
                // the rows.
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                while (reader.Read())
                {
                    // Each row gets its own new POE_Class before its fields are filled.
                    poe_struct_class = new POE_Class();
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    DateTime temp_DateTime = reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        // Channel i spans ordinals 10 + i * 12 through 21 + i * 12; for channel 31
                        // that is 382 to 393, just before group_name at 394.
                        poe_struct_class.ChannelName[i] = reader.GetString(10 + i * 12);
                        poe_struct_class.ChannelSigned[i] = reader.GetString(11 + i * 12);
                        poe_struct_class.ChannelDisplay[i] = reader.GetString(12 + i * 12);
                        poe_struct_class.ChannelClass[i] = reader.GetString(13 + i * 12);
                        poe_struct_class.ChannelPriority[i] = reader.GetString(14 + i * 12);
                        poe_struct_class.ChannelEnable[i] = reader.GetString(15 + i * 12);
                        poe_struct_class.ChannelExcontrol[i] = reader.GetString(16 + i * 12);
                        poe_struct_class.ChannelVoltage[i] = reader.GetString(17 + i * 12);
                        poe_struct_class.ChannelCurrent[i] = reader.GetString(18 + i * 12);
                        poe_struct_class.ChannelPower[i] = reader.GetString(19 + i * 12);
                        poe_struct_class.ChannelFAI[i] = reader.GetString(20 + i * 12);
                        poe_struct_class.ChannelOutput[i] = reader.GetString(21 + i * 12);
                    }
                    if (!reader.IsDBNull(32 * 12 + 10))
                    {
                        poe_struct_class.GroupName = reader.GetString(32 * 12 + 10);
                    }
                    // Unlike the position-only overload, this keeps reading all rows, so with
                    // duplicate timestamps subscript ends on the last match.
                    if (find_time == poe_struct_class.DateTime)
                    {
                        // subscript counts only rows added by this call, so if the caller's list
                        // already held n items, the matching entry sits at list index n +
                        // subscript.
                        subscript = data_number;
                    }
                    // Rows are appended after the match check, so the subscript stored above is
                    // the index this row gets among the rows added by the call.
                    poe_struct_class_list.Add(poe_struct_class);
                    data_number++;
                }
                reader.Close();
                }

            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On an error the count becomes 0, but subscript may already hold the position of
                // a row read before the failure.
                data_number = 0;
            }
        }
        // Returns the number of rows added; subscript stays -1 when no row's DateTime equals
        // find_time.
        return data_number;
    }
    //====================================================================================
    /*======================================================================================
     * 
     *  指定  mac address 與 時間 取得完整資料
     * 
     *=====================================================================================*/
    public int queryPOE_TablexData(string mac, DateTime datatime, ref POE_Class poe_struct_class)
    {
        // row_number is 1 when a row was copied into the caller's object and 0 otherwise.
        int row_number = 0;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            // On any early exit the caller's poe_struct_class is left untouched.
            return row_number;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return row_number;
        }

        // A null mac skips the query and returns 0, leaving the object as it was.
        if (mac != null)
        {
            string query = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                query += ", channel_name_" + i.ToString();
                query += ", channel_signed_" + i.ToString();
                query += ", channel_display_" + i.ToString();
                query += ", channel_class_" + i.ToString();
                query += ", channel_priority_" + i.ToString();
                query += ", channel_enable_" + i.ToString();
                query += ", channel_excontrol_" + i.ToString();
                query += ", channel_voltage_" + i.ToString();
                query += ", channel_current_" + i.ToString();
                query += ", channel_power_" + i.ToString();
                query += ", channel_fai_" + i.ToString();
                query += ", channel_output_" + i.ToString();
            }
            // Both MAC and exact timestamp filter the rows, and there is no ORDER BY, so with
            // several rows for one second the row copied is whichever the server returns first.
            query += ", group_name from poe_table where mac = @MAC and date_time = @DateTime";
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_mac = cmd.Parameters.Add("@MAC", MySqlDbType.VarChar);
            parameter_mac.Value = mac;
            // The time is bound as VarChar and compared by the server against the date_time
            // column; the string format below decides which rows match.
            var parameter_time = cmd.Parameters.Add("@DateTime", MySqlDbType.VarChar);
            // The time is sent as a "yyyy-MM-dd HH:mm:ss" string, so fractional seconds in
            // datatime are dropped before the comparison; for example 12:00:05.700 matches a row
            // stored at 12:00:05.
            parameter_time.Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                // The reader is disposed by the using block whether or not a row was found.
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                //====================================================
                if (reader.Read() == true)
                {
                    // Fields are written into the caller's existing object in place, so
                    // poe_struct_class must be non-null and its channel arrays must already hold
                    // at least 32 slots.
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    DateTime temp_DateTime = reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        poe_struct_class.ChannelName[i] = reader.GetString(10 + i * 12);
                        poe_struct_class.ChannelSigned[i] = reader.GetString(11 + i * 12);
                        poe_struct_class.ChannelDisplay[i] = reader.GetString(12 + i * 12);
                        poe_struct_class.ChannelClass[i] = reader.GetString(13 + i * 12);
                        poe_struct_class.ChannelPriority[i] = reader.GetString(14 + i * 12);
                        poe_struct_class.ChannelEnable[i] = reader.GetString(15 + i * 12);
                        poe_struct_class.ChannelExcontrol[i] = reader.GetString(16 + i * 12);
                        poe_struct_class.ChannelVoltage[i] = reader.GetString(17 + i * 12);
                        poe_struct_class.ChannelCurrent[i] = reader.GetString(18 + i * 12);
                        poe_struct_class.ChannelPower[i] = reader.GetString(19 + i * 12);
                        poe_struct_class.ChannelFAI[i] = reader.GetString(20 + i * 12);
                        poe_struct_class.ChannelOutput[i] = reader.GetString(21 + i * 12);
                    }
                    // group_name is left unchanged when NULL, so the caller's object keeps any
                    // earlier GroupName.
                    if (!reader.IsDBNull(32 * 12 + 10))
                    {
                        poe_struct_class.GroupName = reader.GetString(32 * 12 + 10);
                    }
                    // row_number becomes 1 only after every field, group_name included, was read
                    // without an exception.
                    row_number++;
                }
                //==================================================
                reader.Close();
                }

            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // After a database error the result is 0, but fields copied before the failure
                // stay in the caller's object.
                row_number = 0;
            }
        }
        // Returns 1 when a matching row was copied into poe_struct_class and 0 in every other
        // case.
        return row_number;
    }
    //====================================================================================
    public int queryPOE_TablexData(string mac, string sort, ref POE_Class[] poe_struct_class_array)
    {
        // data_number is the next array slot to fill and, at the end, the number of slots written.
        int data_number = 0;


        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return data_number;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_number;
        }

        if ((sort != "ASC") && (sort != "DESC"))
        {
            return data_number;
        }

        // A null mac returns 0 and leaves every array element unchanged.
        if (mac != null)
        {
            string query = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                query += ", channel_name_" + i.ToString();
                query += ", channel_signed_" + i.ToString();
                query += ", channel_display_" + i.ToString();
                query += ", channel_class_" + i.ToString();
                query += ", channel_priority_" + i.ToString();
                query += ", channel_enable_" + i.ToString();
                query += ", channel_excontrol_" + i.ToString();
                query += ", channel_voltage_" + i.ToString();
                query += ", channel_current_" + i.ToString();
                query += ", channel_power_" + i.ToString();
                query += ", channel_fai_" + i.ToString();
                query += ", channel_output_" + i.ToString();
            }
            query += ", group_name from poe_table where mac = @MAC";
            // Rows are ordered by date before being copied, so a short array keeps the earliest
            // rows under ASC and the latest under DESC.
            query += " order by date_time " + sort;
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_mac = cmd.Parameters.Add("@MAC", MySqlDbType.VarChar);
            parameter_mac.Value = mac;

            try
            {
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                // Each row read is copied into the next existing array element instead of into a
                // new object.
                while (reader.Read())
                {
                    // poe_struct_class_array的長度限制
                    if (data_number >= poe_struct_class_array.Length)
                    {
                        // Once the array is full, the remaining rows are skipped. For example, 5
                        // matching rows and an array of length 3 give a return of 3, and the last
                        // two rows are never copied.
                        break;
                    }
                    // Fields are assigned on existing elements, so every slot up to the number of
                    // rows returned must already hold a POE_Class; this overload creates none.
                    poe_struct_class_array[data_number].MAC_Address = reader.GetString(0);
                    DateTime temp_DateTime = reader.GetDateTime(1);
                    poe_struct_class_array[data_number].DateTime = reader.GetDateTime(1);
                    poe_struct_class_array[data_number].Status = reader.GetString(2);
                    poe_struct_class_array[data_number].FirmwareVersion = reader.GetString(3);
                    poe_struct_class_array[data_number].MCU_Version = reader.GetString(4);
                    poe_struct_class_array[data_number].BatteryStatus = reader.GetString(5);
                    poe_struct_class_array[data_number].BatteryVoltage = reader.GetString(6);
                    poe_struct_class_array[data_number].AC_Status = reader.GetString(7);
                    poe_struct_class_array[data_number].Model = reader.GetString(8);
                    poe_struct_class_array[data_number].TotalPower = reader.GetString(9);
                    for (int i = 0; i < 32; i++)
                    {
                        poe_struct_class_array[data_number].ChannelName[i] = reader.GetString(10 + i * 12);
                        poe_struct_class_array[data_number].ChannelSigned[i] = reader.GetString(11 + i * 12);
                        poe_struct_class_array[data_number].ChannelDisplay[i] = reader.GetString(12 + i * 12);
                        poe_struct_class_array[data_number].ChannelClass[i] = reader.GetString(13 + i * 12);
                        poe_struct_class_array[data_number].ChannelPriority[i] = reader.GetString(14 + i * 12);
                        poe_struct_class_array[data_number].ChannelEnable[i] = reader.GetString(15 + i * 12);
                        poe_struct_class_array[data_number].ChannelExcontrol[i] = reader.GetString(16 + i * 12);
                        poe_struct_class_array[data_number].ChannelVoltage[i] = reader.GetString(17 + i * 12);
                        poe_struct_class_array[data_number].ChannelCurrent[i] = reader.GetString(18 + i * 12);
                        poe_struct_class_array[data_number].ChannelPower[i] = reader.GetString(19 + i * 12);
                        poe_struct_class_array[data_number].ChannelFAI[i] = reader.GetString(20 + i * 12);
                        poe_struct_class_array[data_number].ChannelOutput[i] = reader.GetString(21 + i * 12);
                    }
                    // A NULL group_name leaves that element's GroupName as it was before the call.
                    if (!reader.IsDBNull(32 * 12 + 10))
                    {
                        poe_struct_class_array[data_number].GroupName = reader.GetString(32 * 12 + 10);
                    }
                    // Slots past the final data_number are never written and keep whatever they
                    // held before.
                    data_number++;
                }
                reader.Close();
                }

            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On a database error the return value is 0, but array elements written before the
                // failure keep their new values.
                data_number = 0;
            }
        }
        // Returns the number of array slots filled, which is at most the array length.
        return data_number;
    }
    //====================================================================================
    //====================================================================================
    /* 資料庫GroupManageTable相關操作                                                     */
    //====================================================================================
    //====================================================================================
    public byte createGroupManageTable()
    {
        // Result codes: 1 for no connection, 2 for a database error such as the table already
        // existing, otherwise the narrowed ExecuteNonQuery value.
        byte result = 1;
        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Plain "create table" fails when the table already exists, which yields 2.
        // isGroupManageTable can be called first to check.
        string query = "create table group_manage_table(id int, name varchar(10), description varchar(64), user varchar(64), primary key(id, user))";

        // The composite primary key (id, user) lets the same id appear once for each user, and it
        // is what makes a repeated (id, user) insert or update fail.
        MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
        try
        {
            // The affected-row count is narrowed to byte, so callers must read this result
            // alongside the 1 and 2 codes this method also returns.
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Any MySqlException, not only an existing table, is reported as 2; the details go to
            // the error log.
            result = 2;
        }
        return result;
    }
    /// <summary>
    /// Removes all rows but keeps the table. It uses the same result codes as
    /// createGroupManageTable: 1 when there is no connection, 2 on error, otherwise the narrowed
    /// ExecuteNonQuery result.
    /// </summary>
    public byte truncateGroupManageTable()
    {
        // result starts at 1 so both connection checks can return it directly.
        byte result = 1;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // TRUNCATE removes every row for every user at once; there is no filter.
        string query = "truncate table group_manage_table";
        MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
        try
        {
            // The affected-row count is narrowed to byte like in createGroupManageTable, so
            // callers read it against the same codes.
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }
        return result;
    }
    /*-----------------------------------------------------------------------------------*/
    /*
     * 函式功能                                                                           
     *      若資料庫裡存在"group_manage_table"就返回0        
     * 傳回值說明                                                                         
     *      0= 成功，1= 失敗(無資料庫連線或無group_manage_table)，2= 失敗(資料庫存取時失敗)         
     */
    /*-----------------------------------------------------------------------------------*/

    public byte isGroupManageTable()
    {
        // result stays 1 unless a row naming the table is read, so "no connection" and "no such
        // table" both give 1.
        byte result = 1;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The table name is a fixed literal here, so no parameter is bound.
        string query = "show tables like 'group_manage_table'";
        MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
        try
        {
            // This reader is opened on the shared connection and must be closed before another
            // command runs on it.
            MySqlDataReader reader = cmd.ExecuteReader();
            // SHOW TABLES LIKE treats "_" as a single-character wildcard, so the exact name
            // comparison keeps a similarly named table from counting as a match.
            if ((reader.Read() == true) && (!reader.IsDBNull(0)) && (reader.GetString(0) == "group_manage_table"))
            {
                // 0 is set only when the first returned row exactly equals the table name.
                result = 0;
            }

            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // A database error gives 2, separate from the 1 used for a missing table.
            result = 2;
        }
        return result;
    }
    //====================================================================================
    public byte addGroupManage(GroupManageClass datas)
    {
        // 1 covers both a missing connection and a null datas argument; neither runs the insert.
        byte result = 1;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        if (datas != null)
        {
            // All four columns are bound as parameters, and MySQL accepts VALUE as a synonym for
            // VALUES.
            string query = "insert into group_manage_table (id, name, description, user) value(@ID,@Name,@Description,@User)";
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter1 = cmd.Parameters.Add("@ID", MySqlDbType.Int32);
            // ID goes into the first column of the (id, user) primary key, so it must not repeat
            // for the same User.
            parameter1.Value = datas.ID;
            // The parameter sizes match the column widths in createGroupManageTable: name 10,
            // description 64, user 64. Longer values are cut to the parameter size or rejected by
            // the server.
            var parameter2 = cmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10);
            parameter2.Value = datas.Name;
            var parameter3 = cmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64);
            parameter3.Value = datas.Description;
            var parameter4 = cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64);
            parameter4.Value = datas.User;
            try
            {
                // Success requires exactly one inserted row; this single-row insert reports 1 when
                // it goes through.
                if (cmd.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
                else
                {
                    // 2 is kept for an insert that ran without error but did not report exactly
                    // one row.
                    result = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // A duplicate (id, user) pair violates the primary key and ends up here as code 3,
                // as does any other database error.
                result = 3;
            }
        }
        return result;
    }
    //====================================================================================
    public int deleteGroupManage(int id)
    {
        // row is the number of deleted rows; 0 covers no match, no connection and a database error
        // alike.
        int row = 0;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return row;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return row;
        }

        // Only id is matched, and since the key is (id, user), this deletes the row with that id
        // for every user.
        string query = "delete from group_manage_table where id = @ID";
        MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
        var parameter = cmd.Parameters.Add("@ID", MySqlDbType.Int32);
        parameter.Value = id;
        try
        {
            // The returned count can exceed 1 when several users have a group with this id.
            row = cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            row = 0;
        }
        return row;
    }
    //===============================================================================
    public int deleteGroupManage(string name)
    {
        // row stays 0 when the name is empty, when there is no connection, or on a database error.
        int row = 0;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return row;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return row;
        }
        // An empty name is refused, so an empty string never deletes rows with an empty name. A
        // null name is not caught here.
        if (name != "")
        {
            // Names are not unique, so every row with this name is deleted, whatever its id or
            // user.
            string query = "delete from group_manage_table where name = @Name";
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            // The parameter size 10 matches the name column width, so a longer name is cut or
            // rejected before any row can match it.
            var parameter = cmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10);
            parameter.Value = name;
            try
            {
                // The count covers every row that carried this name, across all ids and users.
                row = cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                row = 0;
            }
        }
        return row;
    }
    //===============================================================================
    public int deleteGroupManage(int id, string user)
    {
        // row stays 0 when user is empty, when there is no connection, or on a database error.
        int row = 0;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return row;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return row;
        }
        // An empty user is refused and returns 0 without querying.
        if (user != "")
        {
            // The user argument is matched against the user column.
            string query = "delete from group_manage_table where id = @ID and user = @User";
            // id and user together form the primary key, so this delete removes at most one row
            // and returns 0 or 1.
            MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
            var parameter_id = cmd.Parameters.Add("@ID", MySqlDbType.Int32);
            parameter_id.Value = id;
            // Size 64 matches the user column width set in createGroupManageTable.
            var parameter_user = cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64);
            parameter_user.Value = user;
            try
            {
                row = cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                row = 0;
            }
        }
        return row;
    }
    //===============================================================================
    public int modifyGroupManage(int id, GroupManageClass datas)
    {
        // row is the number of updated rows and stays 0 for every failure path.
        int row = 0;

        //檢查資料庫連接是否正常，連線不正常時將資料庫指標設置為null
        if (DatabaseConnection == null)
        {
            return row;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return row;
        }

        // A null datas skips the update and returns 0.
        if (datas != null)
        {
            try
            {
                // @ID0 selects the rows by their old id, while @ID writes the new id, which lets
                // the key change. A change that collides with an existing (id, user) pair throws,
                // and the method then returns 0.
                string query = "update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0";
                MySqlCommand cmd = new MySqlCommand(query, DatabaseConnection);
                // The new id comes from datas while the old id comes from the id argument; passing
                // the same value keeps the key's id part unchanged.
                var parameter1 = cmd.Parameters.Add("@ID", MySqlDbType.Int32);
                parameter1.Value = datas.ID;
                var parameter2 = cmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10);
                parameter2.Value = datas.Name;
                var parameter3 = cmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64);
                parameter3.Value = datas.Description;
                // user is overwritten as well, so the update can also move a group to another user
                // as long as the new (id, user) pair is free.
                var parameter4 = cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64);
                parameter4.Value = datas.User;

                // Parameters are matched by name, so adding @ID0 last has no effect on which
                // placeholder it fills.
                var parameter0 = cmd.Parameters.Add("@ID0", MySqlDbType.Int32);
                parameter0.Value = id;

                // Returns the number of rows changed; 0 covers no match, no connection, null datas
                // and a database error alike.
                row = cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                row = 0;
            }
        }
        // The where clause matches on id alone, so if two users share the old id, both rows get
        // the same new (id, user) pair, the key check fails, and the result is 0.
        return row;
    }
}

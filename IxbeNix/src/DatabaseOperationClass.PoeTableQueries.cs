/*
 * Reads stored PoE device snapshots for one MAC address from the MySQL table poe_table into
 * POE_Class objects. Every overload builds the same 395-column select list: ten fixed columns,
 * then 32 channels of twelve columns each, then group_name. Each maps columns to fields by fixed
 * position, so the select order and the reader indexes must change together. Each first checks the
 * shared DatabaseConnection field, sets it to null when it is found closed, and logs
 * MySqlException through printfDatabaseErrorDiary instead of letting it escape. The overloads
 * differ in filtering (time range, exact time or none), in ordering, and in whether they fill a
 * list, report a row position or fill one object.
 */
using MySql.Data;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class DatabaseOperationClass
{
    //===========table poe_table=====================
    public int queryPOE_TablexData(string mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Appends every row for mac whose date_time lies in the range start_time to end_time,
        // oldest first, to the caller's list and returns how many rows were appended. The list is
        // not cleared first, so it must be non-null and may already hold entries from earlier
        // calls.
        int count = 0;
        POE_Class struct_class;
        // Returning 0 here looks the same to the caller as a successful query that matched no
        // rows.
        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            return count;
        }

        // A closed connection is closed again and the shared field is set to null. Later calls in
        // this class then return at the null check above until the field is assigned a connection
        // elsewhere.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }


        // A null mac skips the query entirely and the method returns 0.
        if (mac != null)
        {
            // This string fixes the column positions: mac is 0, date_time is 1, and the eight
            // status columns are 2 through 9.
            string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            // Each pass adds one channel's twelve columns in this exact order. Channel i starts at
            // column 10 + i*12, so channel 31 covers 382 to 393 and group_name lands at 394.
            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            // The bounds are inserted as literals formatted to whole seconds, so any fractional
            // part of start_time or end_time is dropped, and BETWEEN includes both ends. Only mac
            // is passed as a parameter.
            CommandText = CommandText + ", group_name from poe_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                // A new POE_Class is made for each row, so no two list entries share an object.
                while (Reader.Read())
                {
                    struct_class = new POE_Class();

                    struct_class.MAC_Address= Reader.GetString(0);
                    Reader.GetDateTime(1);

                    struct_class.DateTime = Reader.GetDateTime(1);
                    struct_class.Status = Reader.GetString(2);
                    struct_class.FirmwareVersion = Reader.GetString(3);
                    struct_class.MCU_Version = Reader.GetString(4);
                    struct_class.BatteryStatus = Reader.GetString(5);
                    struct_class.BatteryVoltage = Reader.GetString(6);
                    struct_class.AC_Status = Reader.GetString(7);
                    struct_class.Model = Reader.GetString(8);
                    struct_class.TotalPower = Reader.GetString(9);

                    // Worked example: voltage is the eighth column of a channel block, so channel
                    // 2's voltage is read from 17 + 2*12 = 41, which is channel_voltage_2 in the
                    // select list. The loop writes indexes 0 to 31, so each channel array on
                    // POE_Class must hold at least 32 entries.
                    for (int i=0;i<32;i++)
                    {
                        struct_class.ChannelName[i] = Reader.GetString(10 + (i * 12));
                        struct_class.ChannelSigned[i] = Reader.GetString(Convert.ToInt32(11) + (i * 12));
                        struct_class.ChannelDisplay[i] = Reader.GetString(12 + (i * 12));
                        struct_class.ChannelClass[i] = Reader.GetString(13 + (i * 12));
                        struct_class.ChannelPriority[i] = Reader.GetString(14 + (i * 12));
                        struct_class.ChannelEnable[i] = Reader.GetString(15 + (i * 12));
                        struct_class.ChannelExcontrol[i] = Reader.GetString(16 + (i * 12));
                        struct_class.ChannelVoltage[i] = Reader.GetString(17 + (i * 12));
                        struct_class.ChannelCurrent[i] = Reader.GetString(18 + (i * 12));
                        struct_class.ChannelPower[i] = Reader.GetString(19 + (i * 12));
                        struct_class.ChannelFAI[i] = Reader.GetString(20 + (i * 12));
                        struct_class.ChannelOutput[i] = Reader.GetString(21 + (i * 12));
                    }

                    // group_name is the only column tested for DBNull. When it is null, GroupName
                    // keeps the value a new POE_Class starts with.
                    if (!Reader.IsDBNull(394))
                    {
                        struct_class.GroupName = Reader.GetString(394);
                    }

                    poe_struct_class_list.Add(struct_class);
                    count++;
                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // The error is logged and 0 is returned, but rows appended before the failure
                // remain in the caller's list.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }
        return count;
    }

    public int queryPOE_TablexData(string mac, ref List<POE_Class> poe_struct_class_list, DateTime start_time, DateTime end_time, string sort)
    {
        // Works like the range query above, except that the caller picks ascending or descending
        // order by date_time.
        int count = 0;
        POE_Class struct_class;
        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            return count;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // sort is pasted into the SQL text, so only the exact, case-sensitive strings "ASC" and
        // "DESC" pass. Any other value, including null or "asc", returns 0 before a query is
        // built.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
          string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";

            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            // Example: sort "DESC" produces "... order by date_time DESC", so the list is filled
            // newest first.
            CommandText = CommandText + ", group_name from poe_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                while (Reader.Read())
                {
                    struct_class = new POE_Class();


                    struct_class.MAC_Address = Reader.GetString(0);
                    Reader.GetDateTime(1);

                    struct_class.DateTime = Reader.GetDateTime(1);

                    struct_class.Status = Reader.GetString(2);
                    struct_class.FirmwareVersion = Reader.GetString(3);
                    struct_class.MCU_Version = Reader.GetString(4);
                    struct_class.BatteryStatus = Reader.GetString(5);
                    struct_class.BatteryVoltage = Reader.GetString(6);
                    struct_class.AC_Status = Reader.GetString(7);
                    struct_class.Model = Reader.GetString(8);
                    struct_class.TotalPower = Reader.GetString(9);

                    for (int i = 0; i < 32; i++)
                    {
                        // Uses the same column arithmetic as the select loop: field k of channel i
                        // is at 10 + i*12 + k.
                        struct_class.ChannelName[i] = Reader.GetString(10 + (i * 12));
                        struct_class.ChannelSigned[i] = Reader.GetString(Convert.ToInt32(11) + (i * 12));
                        struct_class.ChannelDisplay[i] = Reader.GetString(12 + (i * 12));
                        struct_class.ChannelClass[i] = Reader.GetString(13 + (i * 12));
                        struct_class.ChannelPriority[i] = Reader.GetString(14 + (i * 12));
                        struct_class.ChannelEnable[i] = Reader.GetString(15 + (i * 12));
                        struct_class.ChannelExcontrol[i] = Reader.GetString(16 + (i * 12));
                        struct_class.ChannelVoltage[i] = Reader.GetString(17 + (i * 12));
                        struct_class.ChannelCurrent[i] = Reader.GetString(18 + (i * 12));
                        struct_class.ChannelPower[i] = Reader.GetString(19 + (i * 12));
                        struct_class.ChannelFAI[i] = Reader.GetString(20 + (i * 12));
                        struct_class.ChannelOutput[i] = Reader.GetString(21 + (i * 12));
                    }
                    // A null group_name leaves GroupName at its initial value, as in the ascending
                    // range query.
                    if (!Reader.IsDBNull(394))
                    {
                        struct_class.GroupName = Reader.GetString(394);
                    }

                    poe_struct_class_list.Add(struct_class);
                    count++;
                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // Returns 0 after logging, though rows already added stay in the caller's list.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }
        return count;
    }

    public int queryPOE_TablexData(string mac, string sort, ref List<POE_Class> poe_struct_class_list)
    {
        // Appends the device's whole stored history for mac, in the requested order, to the
        // caller's list and returns the number of rows appended. A return of 0 also covers a
        // rejected sort, a null mac, a missing or closed connection, and a database error.
        int count = 0;
        POE_Class struct_class;
        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            return count;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // sort must be exactly "ASC" or "DESC" because it is concatenated into the query below.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            // There is no date_time condition here, so every row for the device is read and the
            // result grows with the table.
            CommandText = CommandText + ", group_name from poe_table where mac = @mac order by date_time " + sort;

            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                while (Reader.Read())
                {
                    struct_class = new POE_Class();
                    struct_class.MAC_Address = Reader.GetString(0);
                    Reader.GetDateTime(1);

                    struct_class.DateTime = Reader.GetDateTime(1);
                    struct_class.Status = Reader.GetString(2);
                    struct_class.FirmwareVersion = Reader.GetString(3);
                    struct_class.MCU_Version = Reader.GetString(4);
                    struct_class.BatteryStatus = Reader.GetString(5);
                    struct_class.BatteryVoltage = Reader.GetString(6);
                    struct_class.AC_Status = Reader.GetString(7);
                    struct_class.Model = Reader.GetString(8);
                    struct_class.TotalPower = Reader.GetString(9);

                    for (int i = 0; i < 32; i++)
                    {
                        // Same fixed layout: twelve columns per channel starting at column 10.
                        struct_class.ChannelName[i] = Reader.GetString(10 + (i * 12));
                        struct_class.ChannelSigned[i] = Reader.GetString(Convert.ToInt32(11) + (i * 12));
                        struct_class.ChannelDisplay[i] = Reader.GetString(12 + (i * 12));
                        struct_class.ChannelClass[i] = Reader.GetString(13 + (i * 12));
                        struct_class.ChannelPriority[i] = Reader.GetString(14 + (i * 12));
                        struct_class.ChannelEnable[i] = Reader.GetString(15 + (i * 12));
                        struct_class.ChannelExcontrol[i] = Reader.GetString(16 + (i * 12));
                        struct_class.ChannelVoltage[i] = Reader.GetString(17 + (i * 12));
                        struct_class.ChannelCurrent[i] = Reader.GetString(18 + (i * 12));
                        struct_class.ChannelPower[i] = Reader.GetString(19 + (i * 12));
                        struct_class.ChannelFAI[i] = Reader.GetString(20 + (i * 12));
                        struct_class.ChannelOutput[i] = Reader.GetString(21 + (i * 12));
                    }
                    // Only group_name is guarded against DBNull.
                    if (!Reader.IsDBNull(394))
                    {
                        struct_class.GroupName = Reader.GetString(394);
                    }

                    poe_struct_class_list.Add(struct_class);
                    count++;
                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // Rows added before the error remain in the list even though 0 is returned.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }
        return count;
    }



    public int queryPOE_TablexData(string mac, string sort, DateTime find_time)
    {
        // Finds where a timestamp falls in the device's ordered history without building any
        // POE_Class objects. It returns the zero-based position of the first row whose date_time
        // equals find_time, or -1 when no row matches.
        int count = 0;//total amount of data
        int subscript = -1; //use for return subscript of data from query database

        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            // Unlike the other overloads, every early exit here returns -1 rather than 0.
            return subscript;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return subscript;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                // A sort other than "ASC" or "DESC" returns -1 before any query runs.
                return subscript;
        }

        if (mac != null)
        {
            string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            // All 395 columns are still selected, although only date_time is read below.
            CommandText = CommandText + ", group_name from poe_table where mac = @mac order by date_time " + sort;

            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                // Example: rows stored at 10:00, 10:05 and 10:10. With "ASC" and find_time 10:05,
                // the 10:00 row is position 0 and the match is 1. With "DESC" and find_time 10:00,
                // the loop passes 10:10 and 10:05 and returns 2.
                while (Reader.Read())
                {
                    Reader.GetDateTime(1);

                    // DateTime equality compares ticks, so find_time must equal the value read
                    // back exactly, including any sub-second part.
                    if (Reader.GetDateTime(1) == find_time)
                    {
                        subscript = count;
                        // Breaking at the first match means a repeated timestamp yields its
                        // earliest position in the chosen order.
                        break;
                    }
                    count++;
                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // The return value is subscript, which stays -1 unless a match was recorded before
                // the error.
                printfDatabaseErrorDiary(ex.ToString());
            }
        }
        return subscript;
    }



    //count is used for for loop
    //find_time if used to find the database data，and return subscript of database
    public int queryPOE_TablexData(string mac, string sort, ref List<POE_Class> poe_struct_class_list, DateTime find_time, ref int subscript)
    {
        // Combines the two previous overloads. It appends the full ordered history for mac to the
        // list, returns the number of rows appended, and reports through subscript the position of
        // the row whose date_time equals find_time.
        int count = 0;//total amount of data
        // subscript is reset before any early return, so the caller sees -1 whenever the
        // connection, sort or mac checks stop the call.
        subscript = -1; //use for return subscript of data from query database

        POE_Class struct_class;
        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            return count;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            CommandText = CommandText + ", group_name from poe_table where mac = @mac order by date_time " + sort;

            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                while (Reader.Read())
                {
                    // Each row builds a new object, using the same column layout as the other list
                    // overloads.
                    struct_class = new POE_Class();
                    struct_class.MAC_Address = Reader.GetString(0);
                    Reader.GetDateTime(1);

                    struct_class.DateTime = Reader.GetDateTime(1);
                    struct_class.Status = Reader.GetString(2);
                    struct_class.FirmwareVersion = Reader.GetString(3);
                    struct_class.MCU_Version = Reader.GetString(4);
                    struct_class.BatteryStatus = Reader.GetString(5);
                    struct_class.BatteryVoltage = Reader.GetString(6);
                    struct_class.AC_Status = Reader.GetString(7);
                    struct_class.Model = Reader.GetString(8);
                    struct_class.TotalPower = Reader.GetString(9);

                    for (int i = 0; i < 32; i++)
                    {
                        // Channel i's twelve fields come from columns 10 + i*12 through 21 + i*12.
                        struct_class.ChannelName[i] = Reader.GetString(10 + (i * 12));
                        struct_class.ChannelSigned[i] = Reader.GetString(Convert.ToInt32(11) + (i * 12));
                        struct_class.ChannelDisplay[i] = Reader.GetString(12 + (i * 12));
                        struct_class.ChannelClass[i] = Reader.GetString(13 + (i * 12));
                        struct_class.ChannelPriority[i] = Reader.GetString(14 + (i * 12));
                        struct_class.ChannelEnable[i] = Reader.GetString(15 + (i * 12));
                        struct_class.ChannelExcontrol[i] = Reader.GetString(16 + (i * 12));
                        struct_class.ChannelVoltage[i] = Reader.GetString(17 + (i * 12));
                        struct_class.ChannelCurrent[i] = Reader.GetString(18 + (i * 12));
                        struct_class.ChannelPower[i] = Reader.GetString(19 + (i * 12));
                        struct_class.ChannelFAI[i] = Reader.GetString(20 + (i * 12));
                        struct_class.ChannelOutput[i] = Reader.GetString(21 + (i * 12));
                    }
                    if (!Reader.IsDBNull(394))
                    {
                        struct_class.GroupName = Reader.GetString(394);
                    }

                    // The loop does not break on a match, so with repeated timestamps the last
                    // matching row's position wins. The position-only overload keeps the first
                    // instead.
                    if (find_time == struct_class.DateTime)
                    {
                        // count is the position among rows read in this call. If the list already
                        // held n entries, the matching object is at list index n + subscript.
                        subscript = count;
                    }

                    poe_struct_class_list.Add(struct_class);
                    count++;

                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // count drops to 0, but the list keeps any rows already added and subscript keeps
                // any match already recorded.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }
        return count;
    }


    public int queryPOE_TablexData(string mac, DateTime datatime, ref POE_Class poe_struct_class)
    {
        // Loads the one row for mac whose date_time equals datatime into the caller's existing
        // object. It returns 1 when a row was found and 0 otherwise.
        int count = 0;
        if (DatabaseConnection == null)//DatabaseConnection is null
        {
            return count;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)//DatabaseConnection is closed
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // A null mac returns 0 and leaves poe_struct_class unchanged.
        if (mac != null)
        {
            string CommandText = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";

            for (int i = 0; i < 32; i++)
            {
                CommandText = CommandText + ", channel_name_" + i.ToString();
                CommandText = CommandText + ", channel_signed_" + i.ToString();
                CommandText = CommandText + ", channel_display_" + i.ToString();
                CommandText = CommandText + ", channel_class_" + i.ToString();
                CommandText = CommandText + ", channel_priority_" + i.ToString();
                CommandText = CommandText + ", channel_enable_" + i.ToString();
                CommandText = CommandText + ", channel_excontrol_" + i.ToString();
                CommandText = CommandText + ", channel_voltage_" + i.ToString();
                CommandText = CommandText + ", channel_current_" + i.ToString();
                CommandText = CommandText + ", channel_power_" + i.ToString();
                CommandText = CommandText + ", channel_fai_" + i.ToString();
                CommandText = CommandText + ", channel_output_" + i.ToString();
            }
            // datatime is written to whole seconds, so its fractional part is ignored when
            // matching.
            CommandText = CommandText + ", group_name from poe_table where mac = @mac" +
        " and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";


            MySqlCommand command = new MySqlCommand(CommandText, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                using (MySqlDataReader Reader = command.ExecuteReader())
                {

                // Only the first returned row is read. With no order by, which of several rows
                // sharing mac and date_time comes first is up to the server.
                if (Reader.Read())
                {
                    // Fields are overwritten in place on the object passed in, which must already
                    // exist with its channel arrays allocated. When no row matches, the object is
                    // left untouched.
                    poe_struct_class.MAC_Address = Reader.GetString(0);

                    Reader.GetDateTime(1);

                    poe_struct_class.DateTime = Reader.GetDateTime(1);
                    poe_struct_class.Status = Reader.GetString(2);
                    poe_struct_class.FirmwareVersion = Reader.GetString(3);
                    poe_struct_class.MCU_Version = Reader.GetString(4);
                    poe_struct_class.BatteryStatus = Reader.GetString(5);
                    poe_struct_class.BatteryVoltage = Reader.GetString(6);
                    poe_struct_class.AC_Status = Reader.GetString(7);
                    poe_struct_class.Model = Reader.GetString(8);
                    poe_struct_class.TotalPower = Reader.GetString(9);

                    for (int i = 0; i < 32; i++)
                    {
                        // Same positional layout as the list queries: column 10 + i*12 + k holds
                        // field k of channel i.
                        poe_struct_class.ChannelName[i] = Reader.GetString(10 + (i * 12));
                        poe_struct_class.ChannelSigned[i] = Reader.GetString(Convert.ToInt32(11) + (i * 12));
                        poe_struct_class.ChannelDisplay[i] = Reader.GetString(12 + (i * 12));
                        poe_struct_class.ChannelClass[i] = Reader.GetString(13 + (i * 12));
                        poe_struct_class.ChannelPriority[i] = Reader.GetString(14 + (i * 12));
                        poe_struct_class.ChannelEnable[i] = Reader.GetString(15 + (i * 12));
                        poe_struct_class.ChannelExcontrol[i] = Reader.GetString(16 + (i * 12));
                        poe_struct_class.ChannelVoltage[i] = Reader.GetString(17 + (i * 12));
                        poe_struct_class.ChannelCurrent[i] = Reader.GetString(18 + (i * 12));
                        poe_struct_class.ChannelPower[i] = Reader.GetString(19 + (i * 12));
                        poe_struct_class.ChannelFAI[i] = Reader.GetString(20 + (i * 12));
                        poe_struct_class.ChannelOutput[i] = Reader.GetString(21 + (i * 12));
                    }

                    // A null group_name keeps the object's previous GroupName, which may be left
                    // over from an earlier load into the same object.
                    if (!Reader.IsDBNull(394))
                    {
                        poe_struct_class.GroupName = Reader.GetString(394);
                    }
                    // count can only reach 1 here, so the result tells whether a row was found.
                    count++;
                }
                Reader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // An error partway through a row can leave the object partly overwritten while 0
                // is returned.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }
        return count;
    }
}

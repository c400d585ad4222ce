/*
 * Reads PDU snapshot rows from pdu_table and manages numbered sd4_N_table tables in MySQL: it
 * creates and probes them, inserts one or many rows, caps how many rows a mac keeps, and deletes
 * rows by mac, by exact time or by age. Every public method first checks the shared
 * DatabaseConnection. A null connection makes the method return its failure code, and a Closed one
 * is also set to null so later calls stop at the null check. Inserts collect their values through
 * addQueryParameter into a list of strings, then applyQueryParameters binds that list to the
 * command, so both must use the same list in that order. Query methods return the rows they read,
 * delete methods the rows removed, and the byte-returning methods a small status code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Security.Principal;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    private static string addQueryParameter(List<string> parameter_values, object value)
    {
        parameter_values.Add(Convert.ToString(value));
        return "@p" + (parameter_values.Count - 1).ToString();
    }

    private static void applyQueryParameters(MySqlCommand command, List<string> parameter_values)
    {
        for (int i = 0; i < parameter_values.Count; i++)
        {
            command.Parameters.AddWithValue("@p" + i.ToString(), parameter_values[i]);
        }
    }

    #region Query Method
    /// <summary>
    /// Loads every pdu_table row for mac into pdu_struct_class_list, ordered by date_time in the
    /// given direction, and returns how many rows were read. New objects are appended, so entries
    /// already in the list stay ahead of them. subscript gives the position, counted from this
    /// call's first row, of a row whose date_time equals find_time, or -1 when none does. Returns 0
    /// with no connection, with a sort other than the two allowed words, or on a database error.
    /// </summary>
    public int queryPDU_TablexData(string mac, string sort, ref List<PDU_Class> pdu_struct_class_list, DateTime find_time, ref int subscript)
    {
        int execute_status = 0;
        PDU_Class list_pdu_struct_class;
        // Reset before any early return so the caller never keeps a position from an earlier call.
        subscript = -1;

        if (DatabaseConnection == null)
            return execute_status;

        // A closed connection is dropped: nulling the shared field makes this and every other
        // method return at the null check until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        // sort is pasted into the ORDER BY text, so only the exact strings "ASC" and "DESC" go on;
        // "asc" or null returns 0 and no query runs.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                {
                    break;
                }
            default:
                {
                    return execute_status;
                }
        }

        // With a null mac nothing is queried and 0 is returned.
        if (mac != null)
        {
            // The select lists 18 fixed columns, then ten per channel for eight channels, then
            // group_name, 99 columns in all. They are read below by position, so this order and
            // the reader indexes must change together.
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // mac is bound as a parameter, while sort, already limited to ASC or DESC, is joined
            // in as text.
            query_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand command_query_data = new MySqlCommand(query_string, DatabaseConnection);
            command_query_data.Parameters.AddWithValue("@mac", mac);

            MySqlDataReader query_data_reader_data = null;
            try
            {
                // A missing table or a bad column name raises MySqlException here, which the catch
                // turns into a return of 0.
                query_data_reader_data = command_query_data.ExecuteReader();
                while (query_data_reader_data.Read())
                {
                    list_pdu_struct_class = new PDU_Class();
                    list_pdu_struct_class.MAC_Address = query_data_reader_data.GetString(0);
                    query_data_reader_data.GetDateTime(1);
                    list_pdu_struct_class.DateTime = query_data_reader_data.GetDateTime(1);
                    list_pdu_struct_class.Status = query_data_reader_data.GetString(2);
                    list_pdu_struct_class.FirmwareVersion = query_data_reader_data.GetString(3);
                    list_pdu_struct_class.MCU_Version = query_data_reader_data.GetString(4);
                    list_pdu_struct_class.AC[0] = query_data_reader_data.GetString(5);
                    list_pdu_struct_class.AC[1] = query_data_reader_data.GetString(6);
                    list_pdu_struct_class.Event[0] = query_data_reader_data.GetString(7);
                    list_pdu_struct_class.Event[1] = query_data_reader_data.GetString(8);
                    list_pdu_struct_class.Event[2] = query_data_reader_data.GetString(9);
                    list_pdu_struct_class.Event[3] = query_data_reader_data.GetString(10);
                    list_pdu_struct_class.DC[0] = query_data_reader_data.GetString(11);
                    list_pdu_struct_class.DC[1] = query_data_reader_data.GetString(12);
                    list_pdu_struct_class.DC[2] = query_data_reader_data.GetString(13);
                    list_pdu_struct_class.DC[3] = query_data_reader_data.GetString(14);
                    list_pdu_struct_class.InternalTemperature = query_data_reader_data.GetString(15);
                    list_pdu_struct_class.ExternalTemperature = query_data_reader_data.GetString(16);
                    list_pdu_struct_class.Humidity = query_data_reader_data.GetString(17);

                    // Channel i's ten values start at column 18 + i*10. For i = 2 the name is
                    // column 38 and the output is column 47; for i = 7 the output is column 97,
                    // the last one before group_name at 98.
                    for (int i = 0; i < 8; i++)
                    {
                        list_pdu_struct_class.ChannelName[i] = query_data_reader_data.GetString(18 + i * 10);
                        list_pdu_struct_class.ChannelActiveEnergy[i] = query_data_reader_data.GetString(19 + i * 10);
                        list_pdu_struct_class.ChannelPFactor[i] = query_data_reader_data.GetString(20 + i * 10);
                        list_pdu_struct_class.ChannelPriority[i] = query_data_reader_data.GetString(21 + i * 10);
                        list_pdu_struct_class.ChannelEnable[i] = query_data_reader_data.GetString(22 + i * 10);
                        list_pdu_struct_class.ChannelVoltage[i] = query_data_reader_data.GetString(23 + i * 10);
                        list_pdu_struct_class.ChannelCurrent[i] = query_data_reader_data.GetString(24 + i * 10);
                        list_pdu_struct_class.ChannelPower[i] = query_data_reader_data.GetString(25 + i * 10);
                        list_pdu_struct_class.ChannelCycleCount[i] = query_data_reader_data.GetString(26 + i * 10);
                        list_pdu_struct_class.ChannelOutput[i] = query_data_reader_data.GetString(27 + i * 10);
                    }
                    // group_name may be NULL; GroupName then keeps whatever a new PDU_Class object
                    // starts with.
                    if (!query_data_reader_data.IsDBNull(98))
                    {
                        list_pdu_struct_class.GroupName = query_data_reader_data.GetString(98);
                    }

                    // execute_status still equals this row's index here because it is raised only
                    // after the Add. When several rows share find_time, the index of the last
                    // match is kept.
                    if (find_time == list_pdu_struct_class.DateTime)
                    {
                        subscript = execute_status;
                    }

                    pdu_struct_class_list.Add(list_pdu_struct_class);
                    execute_status++;
                }
                query_data_reader_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 0;
            }
            finally
            {
                // Closes the reader on every path, including the error path where the Close inside
                // try was skipped.
                if (query_data_reader_data != null)
                    query_data_reader_data.Close();
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Reads the single pdu_table row for mac at datatime into lPDU_Class and returns 1 when one is
    /// found, 0 otherwise. lPDU_Class is replaced by a new object only when a row comes back. With
    /// no row, a null mac, no connection or an error, it keeps what the caller passed in.
    /// </summary>
    public int queryPDU_TablexData(string mac, DateTime datatime, ref PDU_Class lPDU_Class)
    {
        int execute_status = 0;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        if (mac != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // datatime is written into the SQL as yyyy-MM-dd HH:mm:ss text, so fractions of a
            // second are dropped and the match is to the whole second.
            query_string += ", group_name from pdu_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            MySqlCommand command_query_data = new MySqlCommand(query_string, DatabaseConnection);
            command_query_data.Parameters.AddWithValue("@mac", mac);

            MySqlDataReader query_data_reader_data = null;
            try
            {
                query_data_reader_data = command_query_data.ExecuteReader();
                // Only the first row is read; any further rows for the same mac and second are
                // ignored.
                if (query_data_reader_data.Read())
                {
                    lPDU_Class = new PDU_Class();
                    lPDU_Class.MAC_Address = query_data_reader_data.GetString(0);
                    query_data_reader_data.GetDateTime(1);
                    lPDU_Class.DateTime = query_data_reader_data.GetDateTime(1);
                    lPDU_Class.Status = query_data_reader_data.GetString(2);
                    lPDU_Class.FirmwareVersion = query_data_reader_data.GetString(3);
                    lPDU_Class.MCU_Version = query_data_reader_data.GetString(4);
                    lPDU_Class.AC[0] = query_data_reader_data.GetString(5);
                    lPDU_Class.AC[1] = query_data_reader_data.GetString(6);
                    lPDU_Class.Event[0] = query_data_reader_data.GetString(7);
                    lPDU_Class.Event[1] = query_data_reader_data.GetString(8);
                    lPDU_Class.Event[2] = query_data_reader_data.GetString(9);
                    lPDU_Class.Event[3] = query_data_reader_data.GetString(10);
                    lPDU_Class.DC[0] = query_data_reader_data.GetString(11);
                    lPDU_Class.DC[1] = query_data_reader_data.GetString(12);
                    lPDU_Class.DC[2] = query_data_reader_data.GetString(13);
                    lPDU_Class.DC[3] = query_data_reader_data.GetString(14);
                    lPDU_Class.InternalTemperature = query_data_reader_data.GetString(15);
                    lPDU_Class.ExternalTemperature = query_data_reader_data.GetString(16);
                    lPDU_Class.Humidity = query_data_reader_data.GetString(17);

                    // Same layout as the list overload: channel i occupies columns 18 + i*10
                    // through 27 + i*10.
                    for (int i = 0; i < 8; i++)
                    {
                        lPDU_Class.ChannelName[i] = query_data_reader_data.GetString(18 + i * 10);
                        lPDU_Class.ChannelActiveEnergy[i] = query_data_reader_data.GetString(19 + i * 10);
                        lPDU_Class.ChannelPFactor[i] = query_data_reader_data.GetString(20 + i * 10);
                        lPDU_Class.ChannelPriority[i] = query_data_reader_data.GetString(21 + i * 10);
                        lPDU_Class.ChannelEnable[i] = query_data_reader_data.GetString(22 + i * 10);
                        lPDU_Class.ChannelVoltage[i] = query_data_reader_data.GetString(23 + i * 10);
                        lPDU_Class.ChannelCurrent[i] = query_data_reader_data.GetString(24 + i * 10);
                        lPDU_Class.ChannelPower[i] = query_data_reader_data.GetString(25 + i * 10);
                        lPDU_Class.ChannelCycleCount[i] = query_data_reader_data.GetString(26 + i * 10);
                        lPDU_Class.ChannelOutput[i] = query_data_reader_data.GetString(27 + i * 10);
                    }
                    if (!query_data_reader_data.IsDBNull(98))
                    {
                        lPDU_Class.GroupName = query_data_reader_data.GetString(98);
                    }

                    execute_status++;
                }
                query_data_reader_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 0;
            }
            finally
            {
                if (query_data_reader_data != null)
                    query_data_reader_data.Close();
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Fills the caller's preallocated array from the pdu_table rows for mac, ordered by date_time
    /// as sort says, and returns how many slots were written. Each slot must already hold an
    /// object, because fields are set on it and no new object is stored. Filling stops when the
    /// array is full: with 10 slots and 25 matching rows, only the first 10 in sort order are kept
    /// and 10 is returned. Slots past the returned count keep their earlier contents.
    /// </summary>
    public int queryPDU_TablexData(string mac, string sort, ref PDU_Class[] pdu_struct_class_array)
    {
        int execute_status = 0;
        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                {
                    break;
                }
            default:
                {
                    return execute_status;
                }
        }

        if (mac != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            query_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand command_query_data = new MySqlCommand(query_string, DatabaseConnection);
            command_query_data.Parameters.AddWithValue("@mac", mac);

            MySqlDataReader query_data_reader_data = null;
            try
            {
                query_data_reader_data = command_query_data.ExecuteReader();
                while (query_data_reader_data.Read())
                {
                    // execute_status is both the count and the next slot to fill; once it reaches
                    // Length, the loop stops reading rows.
                    if (execute_status < pdu_struct_class_array.Length)
                    {
                        pdu_struct_class_array[execute_status].MAC_Address = query_data_reader_data.GetString(0);
                        query_data_reader_data.GetDateTime(1);
                        pdu_struct_class_array[execute_status].DateTime = query_data_reader_data.GetDateTime(1);
                        pdu_struct_class_array[execute_status].Status = query_data_reader_data.GetString(2);
                        pdu_struct_class_array[execute_status].FirmwareVersion = query_data_reader_data.GetString(3);
                        pdu_struct_class_array[execute_status].MCU_Version = query_data_reader_data.GetString(4);
                        pdu_struct_class_array[execute_status].AC[0] = query_data_reader_data.GetString(5);
                        pdu_struct_class_array[execute_status].AC[1] = query_data_reader_data.GetString(6);
                        pdu_struct_class_array[execute_status].Event[0] = query_data_reader_data.GetString(7);
                        pdu_struct_class_array[execute_status].Event[1] = query_data_reader_data.GetString(8);
                        pdu_struct_class_array[execute_status].Event[2] = query_data_reader_data.GetString(9);
                        pdu_struct_class_array[execute_status].Event[3] = query_data_reader_data.GetString(10);
                        pdu_struct_class_array[execute_status].DC[0] = query_data_reader_data.GetString(11);
                        pdu_struct_class_array[execute_status].DC[1] = query_data_reader_data.GetString(12);
                        pdu_struct_class_array[execute_status].DC[2] = query_data_reader_data.GetString(13);
                        pdu_struct_class_array[execute_status].DC[3] = query_data_reader_data.GetString(14);
                        pdu_struct_class_array[execute_status].InternalTemperature = query_data_reader_data.GetString(15);
                        pdu_struct_class_array[execute_status].ExternalTemperature = query_data_reader_data.GetString(16);
                        pdu_struct_class_array[execute_status].Humidity = query_data_reader_data.GetString(17);

                        for (int i = 0; i < 8; i++)
                        {
                            pdu_struct_class_array[execute_status].ChannelName[i] = query_data_reader_data.GetString(18 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelActiveEnergy[i] = query_data_reader_data.GetString(19 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelPFactor[i] = query_data_reader_data.GetString(20 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelPriority[i] = query_data_reader_data.GetString(21 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelEnable[i] = query_data_reader_data.GetString(22 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelVoltage[i] = query_data_reader_data.GetString(23 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelCurrent[i] = query_data_reader_data.GetString(24 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelPower[i] = query_data_reader_data.GetString(25 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelCycleCount[i] = query_data_reader_data.GetString(26 + i * 10);
                            pdu_struct_class_array[execute_status].ChannelOutput[i] = query_data_reader_data.GetString(27 + i * 10);
                        }
                        // A NULL group_name leaves the slot's GroupName as it was before this
                        // call.
                        if (!query_data_reader_data.IsDBNull(98))
                        {
                            pdu_struct_class_array[execute_status].GroupName = query_data_reader_data.GetString(98);
                        }

                        execute_status++;
                    }
                    else
                    {
                        break;
                    }
                }
                query_data_reader_data.Close();
            }
            catch (MySqlException e)
            {
                // On error 0 is returned, though some slots may already have been overwritten.
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 0;
            }
            finally
            {
                if (query_data_reader_data != null)
                    query_data_reader_data.Close();
            }
        }


        return execute_status;
    }
    #endregion

    #region Create SD4 Table Method
    /// <summary>
    /// Creates sd4_&lt;table_num&gt;_table with 32 columns, all varchar except date_time, keyed on
    /// mac and date_time. Returns 1 with no connection, 2 on a database error such as the table
    /// already existing, and otherwise the count ExecuteNonQuery reports, cast to byte.
    /// </summary>
    public byte createSD4TablexDataTable(int table_num)
    {
        // Starts at 1 so that the early returns report a missing connection.
        byte execute_status = 1;
        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        // Table names follow sd4_<table_num>_table; table_num 4 gives sd4_4_table, the same name
        // the probe, insert and delete methods build.
        string CreateString = "create table sd4_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
        CreateString += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";
        // Six loops each add four columns numbered 1 to 4, such as zone_description_1 to
        // zone_description_4; with the eight fixed columns that makes 32. The insert methods list
        // columns in this same order.
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", zone_description_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", voltage_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", current_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", power_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", fai_state_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
        {
            CreateString += (", zone_status_" + (zone_subscript + 1)).ToString() + " varchar(16)";
        }
        // The key on (mac, date_time) refuses a second row for the same mac at the same second,
        // which the insert methods report as status 3.
        CreateString += ", primary key(mac, date_time))";

        MySqlCommand command_create_sd4_zone_table = new MySqlCommand(CreateString, DatabaseConnection);
        try
        {
            execute_status = (byte)command_create_sd4_zone_table.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            execute_status = 2;
        }
        return execute_status;
    }

    /// <summary>
    /// Reports whether sd4_&lt;table_num&gt;_table exists: 0 when it does, 1 when it does not or
    /// there is no connection, and 2 on a database error.
    /// </summary>
    public byte isSD4TablexDataTable(int table_num)
    {
        byte execute_status = 1;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        // In a LIKE pattern each underscore matches any single character, so the query can return
        // names other than the one asked for.
        string query_string = "show tables like 'sd4_" + table_num.ToString() + "_table'";

        MySqlCommand command_query_data = new MySqlCommand(query_string, DatabaseConnection);

        try
        {
            MySqlDataReader query_data_reader_data = command_query_data.ExecuteReader();
            if (query_data_reader_data.Read())
            {
                // The exact string comparison stops such a near match from counting; only the
                // first returned name is compared.
                if (!query_data_reader_data.IsDBNull(0) && query_data_reader_data.GetString(0) == "sd4_" + table_num.ToString() + "_table")
                {
                    execute_status = 0;
                }
            }
            query_data_reader_data.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            execute_status = 2;
        }
        return execute_status;
    }
    #endregion Create SD4 Table Method

    #region Add Method
    /// <summary>
    /// Inserts one row built from struct_data into sd4_&lt;table_num&gt;_table. Returns 0 when
    /// exactly one row was inserted, 1 with no connection or a null struct_data, 2 for any other
    /// affected count, and 3 on a database error such as a duplicate mac and date_time or a missing
    /// table.
    /// </summary>
    public byte addSD4TablexData(int table_num, SD4TablexClass struct_data)
    {
        byte execute_status = 1;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        if (struct_data != null)
        {
            List<string> parameter_values = new List<string>();
            string query_string = "insert into sd4_" + table_num.ToString() + "_table ";
            query_string += "(";
            // Columns are listed in the order the table was created with, eight fixed names and
            // then the six groups of four; the values below must follow this same order.
            query_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", zone_description_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", voltage_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", current_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", power_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", fai_state_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", zone_status_" + (zone_subscript + 1)).ToString();
            }
            query_string += ")";


            // MySQL accepts VALUE as well as VALUES here.
            query_string += " value(";
            // Every value except the time goes through a placeholder: mac is @p0, version through
            // event2 are @p1 to @p6, and the six four-entry groups take @p7 to @p30, 31 parameters
            // in all.
            query_string += addQueryParameter(parameter_values, struct_data.MAC_Address);
            // date_time is written as literal text to the whole second instead of a parameter, so
            // it takes no @p number.
            query_string += ",'" + struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            query_string += "," + addQueryParameter(parameter_values, struct_data.Version);
            query_string += "," + addQueryParameter(parameter_values, struct_data.State);
            query_string += "," + addQueryParameter(parameter_values, struct_data.Temperature);
            query_string += "," + addQueryParameter(parameter_values, struct_data.Humidity);
            query_string += "," + addQueryParameter(parameter_values, struct_data.Event[0]);
            query_string += "," + addQueryParameter(parameter_values, struct_data.Event[1]);
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.ZoneDescription[zone_subscript]);
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.Voltage[zone_subscript]);
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.Current[zone_subscript]);
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.Power[zone_subscript]);
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.FAI_State[zone_subscript]);
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += "," + addQueryParameter(parameter_values, struct_data.ZoneStatus[zone_subscript]);
            }


            query_string += ")";

            MySqlCommand command_insert_data = new MySqlCommand(query_string, DatabaseConnection);
            // Binding happens only after the text is complete, so every @p name in it has a value.
            applyQueryParameters(command_insert_data, parameter_values);
            try
            {
                // Any affected count other than exactly one is reported as status 2.
                if (command_insert_data.ExecuteNonQuery() == 1)
                {
                    execute_status = 0;
                }
                else
                {
                    execute_status = 2;
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 3;
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Inserts every element of struct_arrary_data into sd4_&lt;table_num&gt;_table with one
    /// multi-row INSERT statement. The status codes match the single-row overload, with success
    /// meaning the affected count equals the array length; a null array returns 1. The array is
    /// only read, never changed.
    /// </summary>
    public byte addSD4TablexData(int table_num, ref SD4TablexClass[] struct_arrary_data)
    {
        byte execute_status = 1;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        if (struct_arrary_data != null)
        {
            List<string> parameter_values = new List<string>();
            string query_string = "insert into sd4_" + table_num.ToString() + "_table ";
            query_string += "(";
            query_string += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", zone_description_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", voltage_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", current_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", power_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", fai_state_" + (zone_subscript + 1)).ToString();
            }
            for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
            {
                query_string += (", zone_status_" + (zone_subscript + 1)).ToString();
            }
            query_string += ")";


            query_string += " value";
            // Adds one parenthesised group per element, separated by commas. Placeholders keep
            // counting across groups, so element k uses @p(31k) to @p(31k + 30), and the second
            // element's mac is @p31. With an empty array no group is added and the statement ends
            // after "value".
            for (int struct_subscript = 0; struct_subscript < struct_arrary_data.Length; struct_subscript++)
            {
                if (struct_subscript > 0)
                    query_string += ",";
                query_string += "(" + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].MAC_Address);
                query_string += ",'" + struct_arrary_data[struct_subscript].DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Version);
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].State);
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Temperature);
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Humidity);
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Event[0]);
                query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Event[1]);
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].ZoneDescription[zone_subscript]);
                }
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Voltage[zone_subscript]);
                }
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Current[zone_subscript]);
                }
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].Power[zone_subscript]);
                }
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].FAI_State[zone_subscript]);
                }
                for (int zone_subscript = 0; zone_subscript < 4; zone_subscript++)
                {
                    query_string += "," + addQueryParameter(parameter_values, struct_arrary_data[struct_subscript].ZoneStatus[zone_subscript]);
                }


                query_string += ")";
            }

            MySqlCommand command_insert_data = new MySqlCommand(query_string, DatabaseConnection);
            applyQueryParameters(command_insert_data, parameter_values);
            try
            {
                // Success needs one affected row per element; for three elements ExecuteNonQuery
                // must report 3.
                if (command_insert_data.ExecuteNonQuery() == struct_arrary_data.Length)
                {
                    execute_status = 0;
                }
                else
                {
                    execute_status = 2;
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 3;
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Caps the rows kept for restrict_mac before inserting. It reads up to restrict_number * 2
    /// rows into a scratch buffer and deletes enough of the first ones that, when the buffer held
    /// every row for that mac, restrict_number rows remain after the insert. It then runs the
    /// single-row insert and returns its status.
    /// </summary>
    public byte addSD4TablexData(int table_num, string restrict_mac, uint restrict_number, SD4TablexClass struct_data)
    {
        byte execute_status = 1;

        // Each slot gets its own object before the query runs, so the buffer holds no null
        // entries.
        SD4TablexClass[] tmp_struct = new SD4TablexClass[restrict_number * 2];

        for (int i = 0; i < restrict_number * 2; i++)
        {
            tmp_struct[i] = new SD4TablexClass();
        }

        // The return value is taken as the number of buffer slots filled for restrict_mac.
        uint find_number = (uint)querySD4TablexData(table_num, restrict_mac, ref tmp_struct);

        // The >= check keeps the uint subtraction below from going under zero. Without find_number
        // > 0, a cap of 0 with no rows would compute 0 - 0 + 1 = 1 and read slot 0 of an empty
        // buffer.
        if (find_number >= restrict_number && find_number > 0)
        {
            // Deletes find_number - restrict_number + 1 rows to make room for the new one. With a
            // cap of 5 and 7 rows found, 7 - 5 + 1 = 3 rows go, leaving 4, and 5 after the insert;
            // with exactly 5 found, one goes. Below the cap nothing is deleted.
            find_number = find_number - restrict_number;
            find_number++;
            for (int i = 0; i < find_number; i++)
            {
                // Rows are removed one at a time by their mac and exact date_time through the
                // three-argument delete; the first find_number buffer entries are the ones
                // removed.
                deleteSD4TablexData(table_num, tmp_struct[i].MAC_Address, tmp_struct[i].DateTime);
            }
        }

        // The insert runs whatever the deletes returned, and its status becomes the method's
        // result.
        execute_status = addSD4TablexData(table_num, struct_data);

        return execute_status;
    }
    #endregion Add Method

    #region Delete Method
    /// <summary>
    /// Deletes every row for mac from sd4_&lt;table_num&gt;_table and returns how many were
    /// removed. Returns 0 for a null or empty mac, no connection or a database error, which looks
    /// the same to the caller as finding no matching rows.
    /// </summary>
    public int deleteSD4TablexData(int table_num, string mac)
    {
        int execute_status = 0;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        if (mac != null && mac != "")
        {
            string delete_string = "delete from sd4_" + table_num.ToString() + "_table where mac = @mac";
            MySqlCommand command_delete_data = new MySqlCommand(delete_string, DatabaseConnection);
            command_delete_data.Parameters.AddWithValue("@mac", mac);
            try
            {
                execute_status = command_delete_data.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 0;
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Deletes the row for mac at datatime, matched to the whole second because the time is written
    /// as yyyy-MM-dd HH:mm:ss text. Returns the deleted count, at most one given the table's key,
    /// or 0 under the same conditions as the other deletes.
    /// </summary>
    public int deleteSD4TablexData(int table_num, string mac, DateTime datatime)
    {
        int execute_status = 0;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        if (mac != null && mac != "")
        {
            string delete_string = "delete from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            MySqlCommand command_delete_data = new MySqlCommand(delete_string, DatabaseConnection);
            command_delete_data.Parameters.AddWithValue("@mac", mac);
            try
            {
                execute_status = command_delete_data.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                execute_status = 0;
            }
        }

        return execute_status;
    }

    /// <summary>
    /// Deletes the rows for mac whose date_time is strictly earlier than datatime; a row at exactly
    /// that second stays. Only the parameter order, DateTime before string, separates this from the
    /// exact-time overload, so swapping the arguments at a call site changes which rows are
    /// removed.
    /// </summary>
    public int deleteSD4TablexData(int table_num, DateTime datatime, string mac)
    {
        int execute_status = 0;

        if (DatabaseConnection == null)
            return execute_status;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return execute_status;
        }

        // A null or empty mac deletes nothing and returns 0, the same rule the other two deletes
        // apply.
        if (mac == null || mac == "")
            return execute_status;

        string delete_string = "delete from sd4_" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @mac";
        MySqlCommand command_delete_data = new MySqlCommand(delete_string, DatabaseConnection);
        command_delete_data.Parameters.AddWithValue("@mac", mac);
        try
        {
            execute_status = command_delete_data.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            execute_status = 0;
        }
        return execute_status;
    }
    #endregion Delete Method
}

/*
 * Reads one column of time-stamped device data from MySQL tables and manages a user_lock_table of
 * per-user lock records, with methods to create, detect, clear, insert, update, delete and read
 * them. Every public method first checks the shared DatabaseConnection field. A null connection
 * returns that method's no-work code, and a Closed connection is also set to null, so later calls
 * return that code until the field is assigned again. The device queries pick a device family from
 * the table name and accept the column only from that family's list or prefixes. They quote table
 * and column with quoteIdentifier and bind mac and the time bounds as parameters. A MySqlException
 * is logged through printfDatabaseErrorDiary and turned into a return code instead of being
 * rethrown, and data goes back through ref lists or objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Appends the values of one column for one device within an inclusive time window, oldest
    /// first, to result_string_list and returns how many strings it appended. It returns 0 without
    /// querying when the connection is missing or closed, when the table name matches no family, or
    /// when the column isn't allowed for that family. The list is not cleared first, so a reused
    /// list gets the new values after its old ones.
    /// </summary>
    public int queryDeviceParameterDatas(string table_name, string param_name, string mac, DateTime start_time, DateTime end_time, ref List<string> result_string_list)
    {
        // Count of appended strings, which is also what every early exit and every driver error
        // returns.
        int result = 0;
        MySqlCommand cmd = null;

        if (DatabaseConnection == null)
            return result;

        // A closed connection is dropped by nulling the shared field, so from then on each method
        // here takes its null-connection exit until the field is set again elsewhere.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The family is chosen by substring anywhere in table_name, tested in the order mc, fp,
        // m8, poe, pdu, sd16, sd4. The first match wins, so a name containing both "mc" and "pdu"
        // is handled as mc. A name matching none returns 0.
        if ((table_name.Contains("mc") == true))
        {
            // Only these exact column names are accepted, and anything else returns 0 before SQL
            // is built, so param_name reaches the statement text only after passing this list.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "version":
                case "enclosure_temperature":
                case "external_temperature":
                case "current_sense1":
                case "current_sense2":
                case "adc1_reading":
                case "adc2_reading":
                case "external_event":
                case "control1":
                case "control2":
                case "system_version":
                case "current_sense3":
                case "current_sense4":
                case "group_name":
                    // Identifiers can't be bound as parameters, so table and column are inserted
                    // as backtick-quoted text. Only mac and the two times are bound, below.
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("fp") == true))
        {
            // The fp list is matched exactly, spelling included, so a column must be named here
            // letter for letter to be queryable.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "model_number":
                case "version":
                case "system_fault_status":
                case "system_fault_detail":
                case "ac_fault_satus":
                case "fai_status":
                case "output_latching_on_fai":
                case "output_voltage":
                case "output_current":
                case "input_ac_voltage":
                case "battery_voltage":
                case "battary_charge_current":
                case "total_power_up_time":
                case "ac_fault_total":
                case "system_fault_total":
                case "battery_electric_quantity_state":
                case "battery_runtime_test_total":
                case "battery_runtime_test_failed_total":
                case "required_battery_runtime":
                case "required_actual_standby":
                case "battery_install_time":
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("m8") == true))
        {
            // The m8 per-zone fields are listed for suffixes 1 to 8 only. A name such as
            // "voltage_9" or "voltage_0" falls to default and returns 0.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "zone_description_1":
                case "zone_description_2":
                case "zone_description_3":
                case "zone_description_4":
                case "zone_description_5":
                case "zone_description_6":
                case "zone_description_7":
                case "zone_description_8":
                case "voltage_1":
                case "voltage_2":
                case "voltage_3":
                case "voltage_4":
                case "voltage_5":
                case "voltage_6":
                case "voltage_7":
                case "voltage_8":
                case "current_1":
                case "current_2":
                case "current_3":
                case "current_4":
                case "current_5":
                case "current_6":
                case "current_7":
                case "current_8":
                case "power_1":
                case "power_2":
                case "power_3":
                case "power_4":
                case "power_5":
                case "power_6":
                case "power_7":
                case "power_8":
                case "power_ready_1":
                case "power_ready_2":
                case "power_ready_3":
                case "power_ready_4":
                case "power_ready_5":
                case "power_ready_6":
                case "power_ready_7":
                case "power_ready_8":
                case "control_input_1":
                case "control_input_2":
                case "control_input_3":
                case "control_input_4":
                case "control_input_5":
                case "control_input_6":
                case "control_input_7":
                case "control_input_8":
                case "fai_state_1":
                case "fai_state_2":
                case "fai_state_3":
                case "fai_state_4":
                case "fai_state_5":
                case "fai_state_6":
                case "fai_state_7":
                case "fai_state_8":
                case "zone_status_1":
                case "zone_status_2":
                case "zone_status_3":
                case "zone_status_4":
                case "zone_status_5":
                case "zone_status_6":
                case "zone_status_7":
                case "zone_status_8":
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("poe") == true))
        {
            // Fixed names leave the switch straight away. Any other name passes if it contains one
            // of the channel_ prefixes anywhere, with any suffix. For example "channel_power_3"
            // passes, and so does "abc_channel_power_x". A name failing every test returns 0.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "battery_status":
                case "battery_voltage":
                case "ac_status":
                case "model":
                case "total_power":
                case "group_name":
                    break;

                default:
                    if (param_name.Contains("channel_name_") == true) break;
                    if (param_name.Contains("channel_signed_") == true) break;
                    if (param_name.Contains("channel_display_") == true) break;
                    if (param_name.Contains("channel_class_") == true) break;
                    if (param_name.Contains("channel_priority_") == true) break;
                    if (param_name.Contains("channel_enable_") == true) break;
                    if (param_name.Contains("channel_excontrol_") == true) break;
                    if (param_name.Contains("channel_voltage_") == true) break;
                    if (param_name.Contains("channel_current_") == true) break;
                    if (param_name.Contains("channel_power_") == true) break;
                    if (param_name.Contains("channel_fai_") == true) break;
                    if (param_name.Contains("channel_output_") == true) break;

                    return result;
            }
            // Built after the switch because both the exact cases and the passing prefix tests
            // break out to this point.
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
        }
        else if ((table_name.Contains("pdu") == true))
        {
            // Same shape as the poe branch, with its own fixed names and its own prefix set,
            // including channel_activeenergy_ and channel_cyclecount_.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "ac1":
                case "ac2":
                case "event1":
                case "event2":
                case "event3":
                case "event4":
                case "dc1":
                case "dc2":
                case "dc3":
                case "dc4":
                case "internal_temperature":
                case "external_temperature":
                case "humidity":
                case "group_name":
                    break;

                default:
                    if (param_name.Contains("channel_name_") == true) break;
                    if (param_name.Contains("channel_activeenergy_") == true) break;
                    if (param_name.Contains("channel_pfactor_") == true) break;
                    if (param_name.Contains("channel_priority_") == true) break;
                    if (param_name.Contains("channel_enable_") == true) break;
                    if (param_name.Contains("channel_voltage_") == true) break;
                    if (param_name.Contains("channel_current_") == true) break;
                    if (param_name.Contains("channel_power_") == true) break;
                    if (param_name.Contains("channel_cyclecount_") == true) break;
                    if (param_name.Contains("channel_output_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
        }
        else if ((table_name.Contains("sd16") == true))
        {
            // These prefix tests are plain substring tests, so "voltage_" also admits any name
            // containing it, such as "zone_voltage_12", and "power_" admits any name containing
            // "power_".
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                    break;

                default:
                    if (param_name.Contains("zone_description_") == true) break;
                    if (param_name.Contains("voltage_") == true) break;
                    if (param_name.Contains("current_") == true) break;
                    if (param_name.Contains("power_") == true) break;
                    if (param_name.Contains("fai_state_") == true) break;
                    if (param_name.Contains("zone_status_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
        }
        else if ((table_name.Contains("sd4") == true))
        {
            // Accepts the same fixed names and prefixes as the sd16 branch; only the table-name
            // match differs.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                    break;

                default:
                    if (param_name.Contains("zone_description_") == true) break;
                    if (param_name.Contains("voltage_") == true) break;
                    if (param_name.Contains("current_") == true) break;
                    if (param_name.Contains("power_") == true) break;
                    if (param_name.Contains("fai_state_") == true) break;
                    if (param_name.Contains("zone_status_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time ASC", DatabaseConnection);
        }
        else
            return result;

        // A null mac is sent as an empty string. The bounds are sent as text in yyyy-MM-dd
        // HH:mm:ss, so fractional seconds are dropped. BETWEEN includes both ends, so rows stamped
        // exactly at start_time or end_time are returned.
        cmd.Parameters.AddWithValue("@Mac", mac ?? "");
        cmd.Parameters.AddWithValue("@StartTime", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
        cmd.Parameters.AddWithValue("@EndTime", end_time.ToString("yyyy-MM-dd HH:mm:ss"));

        try
        {
            MySqlDataReader dataReader = cmd.ExecuteReader();
            while (dataReader.Read() == true)
            {
                // For any column other than date_time, NULL values are skipped without counting,
                // so the result can be lower than the number of matching rows. Other values are
                // taken through GetString.
                if (param_name != "date_time")
                {
                    if (!dataReader.IsDBNull(0))
                    {
                        result_string_list.Add(dataReader.GetString(0));
                        result++;
                    }
                }
                else
                {
                    dataReader.GetDateTime(0);
                    // date_time values are formatted with the same yyyy-MM-dd HH:mm:ss pattern
                    // used for the bounds.
                    result_string_list.Add(dataReader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    result++;
                }
            }
            // Closing the reader frees the shared connection for the next command, since the MySQL
            // connector allows one open reader per connection.
            dataReader.Close();
        }
        catch (MySqlException ex)
        {
            // Returns 0 on a driver error, but strings appended before the failure stay in the
            // list, so a 0 return doesn't guarantee the list is unchanged.
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Same as the overload above, except the row order follows sort instead of always ascending.
    /// </summary>
    public int queryDeviceParameterDatas(string table_name, string param_name, string mac, DateTime start_time, DateTime end_time, string sort, ref List<string> result_string_list)
    {
        int result = 0;
        MySqlCommand cmd = null;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // sort is concatenated into the SQL text rather than bound, so only exactly "ASC" or
        // "DESC" is allowed. The test is case-sensitive: "asc" returns 0 before any query.
        if (sort != "ASC" && sort != "DESC")
            return result;

        if ((table_name.Contains("mc") == true))
        {
            // These family lists and prefix sets repeat those of the first overload, so an allowed
            // column added or removed in one method has to be changed in the other to keep both
            // consistent.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "version":
                case "enclosure_temperature":
                case "external_temperature":
                case "current_sense1":
                case "current_sense2":
                case "adc1_reading":
                case "adc2_reading":
                case "external_event":
                case "control1":
                case "control2":
                case "system_version":
                case "current_sense3":
                case "current_sense4":
                case "group_name":
                    // The direction appended here has already been limited to ASC or DESC.
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("fp") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "model_number":
                case "version":
                case "system_fault_status":
                case "system_fault_detail":
                case "ac_fault_satus":
                case "fai_status":
                case "output_latching_on_fai":
                case "output_voltage":
                case "output_current":
                case "input_ac_voltage":
                case "battery_voltage":
                case "battary_charge_current":
                case "total_power_up_time":
                case "ac_fault_total":
                case "system_fault_total":
                case "battery_electric_quantity_state":
                case "battery_runtime_test_total":
                case "battery_runtime_test_failed_total":
                case "required_battery_runtime":
                case "required_actual_standby":
                case "battery_install_time":
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("m8") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "zone_description_1":
                case "zone_description_2":
                case "zone_description_3":
                case "zone_description_4":
                case "zone_description_5":
                case "zone_description_6":
                case "zone_description_7":
                case "zone_description_8":
                case "voltage_1":
                case "voltage_2":
                case "voltage_3":
                case "voltage_4":
                case "voltage_5":
                case "voltage_6":
                case "voltage_7":
                case "voltage_8":
                case "current_1":
                case "current_2":
                case "current_3":
                case "current_4":
                case "current_5":
                case "current_6":
                case "current_7":
                case "current_8":
                case "power_1":
                case "power_2":
                case "power_3":
                case "power_4":
                case "power_5":
                case "power_6":
                case "power_7":
                case "power_8":
                case "power_ready_1":
                case "power_ready_2":
                case "power_ready_3":
                case "power_ready_4":
                case "power_ready_5":
                case "power_ready_6":
                case "power_ready_7":
                case "power_ready_8":
                case "control_input_1":
                case "control_input_2":
                case "control_input_3":
                case "control_input_4":
                case "control_input_5":
                case "control_input_6":
                case "control_input_7":
                case "control_input_8":
                case "fai_state_1":
                case "fai_state_2":
                case "fai_state_3":
                case "fai_state_4":
                case "fai_state_5":
                case "fai_state_6":
                case "fai_state_7":
                case "fai_state_8":
                case "zone_status_1":
                case "zone_status_2":
                case "zone_status_3":
                case "zone_status_4":
                case "zone_status_5":
                case "zone_status_6":
                case "zone_status_7":
                case "zone_status_8":
                    cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
                    break;

                default:
                    return result;
            }
        }
        else if ((table_name.Contains("poe") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "battery_status":
                case "battery_voltage":
                case "ac_status":
                case "model":
                case "total_power":
                case "group_name":
                    break;

                default:
                    if (param_name.Contains("channel_name_") == true) break;
                    if (param_name.Contains("channel_signed_") == true) break;
                    if (param_name.Contains("channel_display_") == true) break;
                    if (param_name.Contains("channel_class_") == true) break;
                    if (param_name.Contains("channel_priority_") == true) break;
                    if (param_name.Contains("channel_enable_") == true) break;
                    if (param_name.Contains("channel_excontrol_") == true) break;
                    if (param_name.Contains("channel_voltage_") == true) break;
                    if (param_name.Contains("channel_current_") == true) break;
                    if (param_name.Contains("channel_power_") == true) break;
                    if (param_name.Contains("channel_fai_") == true) break;
                    if (param_name.Contains("channel_output_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
        }
        else if ((table_name.Contains("pdu") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "ac1":
                case "ac2":
                case "event1":
                case "event2":
                case "event3":
                case "event4":
                case "dc1":
                case "dc2":
                case "dc3":
                case "dc4":
                case "internal_temperature":
                case "external_temperature":
                case "humidity":
                case "group_name":
                    break;

                default:
                    if (param_name.Contains("channel_name_") == true) break;
                    if (param_name.Contains("channel_activeenergy_") == true) break;
                    if (param_name.Contains("channel_pfactor_") == true) break;
                    if (param_name.Contains("channel_priority_") == true) break;
                    if (param_name.Contains("channel_enable_") == true) break;
                    if (param_name.Contains("channel_voltage_") == true) break;
                    if (param_name.Contains("channel_current_") == true) break;
                    if (param_name.Contains("channel_power_") == true) break;
                    if (param_name.Contains("channel_cyclecount_") == true) break;
                    if (param_name.Contains("channel_output_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
        }
        else if ((table_name.Contains("sd16") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                    break;

                default:
                    if (param_name.Contains("zone_description_") == true) break;
                    if (param_name.Contains("voltage_") == true) break;
                    if (param_name.Contains("current_") == true) break;
                    if (param_name.Contains("power_") == true) break;
                    if (param_name.Contains("fai_state_") == true) break;
                    if (param_name.Contains("zone_status_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
        }
        else if ((table_name.Contains("sd4") == true))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                    break;

                default:
                    if (param_name.Contains("zone_description_") == true) break;
                    if (param_name.Contains("voltage_") == true) break;
                    if (param_name.Contains("current_") == true) break;
                    if (param_name.Contains("power_") == true) break;
                    if (param_name.Contains("fai_state_") == true) break;
                    if (param_name.Contains("zone_status_") == true) break;

                    return result;
            }
            cmd = new MySqlCommand(@"select " + quoteIdentifier(param_name) + @" from " + quoteIdentifier(table_name) + @" where mac = @Mac and date_time between @StartTime and @EndTime" + " order by date_time " + sort, DatabaseConnection);
        }
        else
            return result;

        // Bound the same way as in the first overload: null mac becomes empty, and the bounds
        // become second-precision text.
        cmd.Parameters.AddWithValue("@Mac", mac ?? "");
        cmd.Parameters.AddWithValue("@StartTime", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
        cmd.Parameters.AddWithValue("@EndTime", end_time.ToString("yyyy-MM-dd HH:mm:ss"));

        try
        {
            MySqlDataReader dataReader = cmd.ExecuteReader();
            while (dataReader.Read() == true)
            {
                // Same row handling as the first overload: NULL non-date values are skipped, and
                // date_time values are formatted as text.
                if (param_name != "date_time")
                {
                    if (!dataReader.IsDBNull(0))
                    {
                        result_string_list.Add(dataReader.GetString(0));
                        result++;
                    }
                }
                else
                {
                    dataReader.GetDateTime(0);
                    result_string_list.Add(dataReader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    result++;
                }
            }
            dataReader.Close();
        }
        catch (MySqlException ex)
        {
            // As above, rows appended before the error remain in the list even though 0 is
            // returned.
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Quotes a possibly dotted name for MySQL. It splits on dots, wraps each part in backticks,
    /// and doubles any backtick inside a part. Example: "db.t`x" splits into "db" and "t`x", giving
    /// "`db`.`t``x`". Every dot splits, so a single name containing a dot can't be expressed.
    /// </summary>
    private static string quoteIdentifier(string name)
    {
        string[] parts = name.Split('.');
        for (int i = 0; i < parts.Length; i++)
            parts[i] = "`" + parts[i].Replace("`", "``") + "`";
        return string.Join(".", parts);
    }

    /// <summary>
    /// Creates user_lock_table with user_name as primary key, so each user has at most one row.
    /// Returns 1 with no usable connection and 2 on a driver error, for example when the table
    /// already exists, since the statement has no IF NOT EXISTS. Otherwise it returns the
    /// ExecuteNonQuery count cast to byte.
    /// </summary>
    public byte createUserLockTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string tableCreateString = @"create table user_lock_table(user_name varchar(64), error_count int, lock_date_time datetime, lock_flag tinyint, lock_period int, primary key(user_name))";
        MySqlCommand cmd = new MySqlCommand(tableCreateString, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Empties user_lock_table but keeps its definition. Return codes follow createUserLockTable: 1
    /// for no connection, 2 for a driver error such as a missing table, else the cast
    /// ExecuteNonQuery count.
    /// </summary>
    public byte truncateUserLockTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string tableCreateString = @"truncate table user_lock_table";
        MySqlCommand cmd = new MySqlCommand(tableCreateString, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Returns 0 when user_lock_table exists, 1 when it doesn't or there is no usable connection,
    /// and 2 on a driver error. Note that 0, not 1, means present.
    /// </summary>
    public byte isUserLockTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // In LIKE an underscore matches any one character, so the pattern can also match other
        // names of the same length. The exact comparison below is what confirms the real table
        // name.
        string getValueString = @"show tables like 'user_lock_table'";
        MySqlCommand cmd = new MySqlCommand(getValueString, DatabaseConnection);

        try
        {
            MySqlDataReader dataReader = cmd.ExecuteReader();
            // Only the first returned row is examined.
            if (dataReader.Read() == true)
            {
                if (!dataReader.IsDBNull(0))
                {
                    string value = dataReader.GetString(0);
                    if (value == "user_lock_table")
                        result = 0;
                }
            }

            dataReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Inserts one row built from datas. Returns 0 when exactly one row was inserted, 1 with no
    /// usable connection or null datas, 2 for any other row count, and 3 on a driver error, such as
    /// a duplicate user_name rejected by the primary key.
    /// </summary>
    public byte addUserLock(UserLockClass datas)
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (datas != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES in INSERT.
            string query_string = @"insert into user_lock_table (user_name, error_count, lock_date_time, lock_flag, lock_period) value(@UserName,@ErrorCount,@LockDateTime,@LockFlag,@LockPeriod)";

            MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
            // Parameter types mirror the column types in createUserLockTable: varchar(64), int,
            // datetime, and tinyint sent as Byte.
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
            cmd.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
            cmd.Parameters.Add("@LockDateTime", MySqlDbType.DateTime).Value = datas.LockDateTime;
            cmd.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
            cmd.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;

            try
            {
                int dataCount;
                dataCount = cmd.ExecuteNonQuery();
                if (dataCount == 1)
                    result = 0;
                else
                    result = 2;
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 3;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the number of rows deleted: 1 when the user had a row, and 0 when none matched, the
    /// name was empty, there was no connection, or a driver error occurred. A 0 alone doesn't tell
    /// these cases apart.
    /// </summary>
    public int deleteUserLock(string user_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Only the empty string is refused here; no other check is made on user_name.
        if (user_name != "")
        {
            string delete_string = @"delete from user_lock_table where user_name = @UserName";

            MySqlCommand cmd = new MySqlCommand(delete_string, DatabaseConnection);
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Overwrites the row keyed by user_name with all five fields of datas, user_name included, so
    /// a different datas.UserName renames the row. Returns rows affected, or 0 for no connection, a
    /// null argument or a driver error. Renaming onto a name that already has a row violates the
    /// primary key, so it ends as a driver error and returns 0.
    /// </summary>
    public int modifyUserLock(string user_name, UserLockClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (user_name != null && datas != null)
        {
            try
            {
                // @UserName0 is the existing key used in WHERE, and @UserName is the value
                // written. Example: user_name "a" with datas.UserName "b" turns row a into row b.
                string modifyString = @"update user_lock_table set user_name = @UserName, error_count = @ErrorCount, lock_date_time = @LockDateTime, lock_flag = @LockFlag, lock_period = @LockPeriod where user_name = @UserName0";

                MySqlCommand cmd = new MySqlCommand(modifyString, DatabaseConnection);
                cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
                cmd.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
                cmd.Parameters.Add("@LockDateTime", MySqlDbType.DateTime).Value = datas.LockDateTime;
                cmd.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
                cmd.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;
                cmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Appends one new UserLockClass per row of user_lock_table and returns the count. There is no
    /// ORDER BY, so the order is whatever the server returns. The list isn't cleared first, and
    /// after a driver error objects already appended remain while 0 is returned.
    /// </summary>
    public int queryUserLock(ref List<UserLockClass> datas_list)
    {
        int result = 0;
        UserLockClass data = null;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string query_string = @"select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table";
        MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);

        try
        {
            MySqlDataReader dataReader = cmd.ExecuteReader();
            while (dataReader.Read() == true)
            {
                data = new UserLockClass();
                // Columns are read by position in the SELECT order: 0 user_name, 1 error_count, 2
                // lock_date_time, 3 lock_flag, 4 lock_period. Changing the select list means
                // changing these indexes.
                data.UserName = dataReader.GetString(0);
                data.ErrorCount = dataReader.GetInt32(1);
                dataReader.GetDateTime(2);
                data.LockDateTime = dataReader.GetDateTime(2);
                data.LockFlag = dataReader.GetByte(3);
                data.LockPeriod = dataReader.GetInt32(4);

                datas_list.Add(data);
                result++;
            }
            dataReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Fills the caller's existing datas object from the row for user_name. datas must already
    /// reference an object, since its fields are assigned rather than the reference replaced.
    /// Returns rows read: 1 when found, 0 when not found, with no connection, or on a driver error.
    /// When nothing is found, datas keeps its previous values.
    /// </summary>
    public int queryUserLock(string user_name, ref UserLockClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string query_string = @"select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table where user_name = @UserName";
        MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
        cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

        try
        {
            MySqlDataReader dataReader = cmd.ExecuteReader();
            // The primary key allows at most one matching row, so this normally runs once; with
            // more rows each would overwrite datas and the last would win.
            while (dataReader.Read() == true)
            {
                datas.UserName = dataReader.GetString(0);
                datas.ErrorCount = dataReader.GetInt32(1);
                dataReader.GetDateTime(2);
                datas.LockDateTime = dataReader.GetDateTime(2);
                datas.LockFlag = dataReader.GetByte(3);
                datas.LockPeriod = dataReader.GetInt32(4);

                result++;
            }
            // Closing the reader frees the shared connection for the next command.
            dataReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }

        return result;
    }
}

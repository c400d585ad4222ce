/*
 * Reads the stored values of one column for one device over a time window from a MySQL table and
 * appends them as strings to a list supplied by the caller. The method first checks the shared
 * DatabaseConnection. It then picks a set of accepted column names by which device-type fragment
 * appears in the table name, and builds a select filtered by mac and date_time. Rows are read in
 * ascending time order. It returns the number of values appended, or zero when the connection is
 * missing or closed, the table or column is not accepted, or MySQL raises an error, which is
 * logged through printfDatabaseErrorDiary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Values are appended to result_string_list and never cleared from it, so any entries already
    /// in the caller's list stay in front of the new ones.
    /// </summary>
    public int queryDeviceParameterDatas(String table_name, string param_name, String mac, DateTime start_time, DateTime end_time, ref List<string> result_string_list)
    {
        // Counts the values appended and is also the return value, so the returned number matches
        // what this call added to the list unless an error occurs partway through reading.
        int result = 0;
        MySqlCommand query = null;

        // With no connection object the method returns 0 without touching the list.
        if (DatabaseConnection == null)
        {
            return result;
        }

        // A closed connection is closed again and the field is set to null, so this call and every
        // later call return 0 at the null check until DatabaseConnection is assigned again. Other
        // states, such as Open, go on to build the query.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        // Wraps the table name in backticks and doubles any backtick inside it, so "dev`x" becomes
        // "`dev``x`" and stays a single identifier.
        string table_identifier = "`" + table_name.Replace("`", "``") + "`";

        // The branch is chosen by a case-sensitive substring test, and the first fragment that
        // matches wins. A table name containing both "mc" and "pdu" therefore uses the mc column
        // list. If no fragment matches, the method returns 0.
        if (table_name.Contains("mc"))
        {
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
                    {
                        // param_name is spliced in without quotes, and the switch only lets
                        // through the exact names listed above. Times use a 24-hour format with
                        // seconds, so sub-second parts are dropped. MySQL BETWEEN includes both
                        // ends of the window.
                        query = new MySqlCommand("select " + param_name + " from " + table_identifier + " where mac = @mac" +
                            " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                    }
                    break;
                default:
                    // A column name not in the list ends the call with 0 before any query is
                    // built.
                    return result;
            }
        }
        else if (table_name.Contains("fp"))
        {
            // The column names accepted for fp tables must match the table's column spellings
            // exactly, because each name goes into the SQL as written.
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
                    {
                        query = new MySqlCommand("select " + param_name + " from " + table_identifier + " where mac = @mac" +
                            " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                    }
                    break;
                default:
                    return result;
            }
        }
        else if (table_name.Contains("m8"))
        {
            // m8 tables use eight numbered copies of each per-zone column, and every copy is
            // listed here by its exact name.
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
                    {
                        query = new MySqlCommand("select " + param_name + " from " + table_identifier + " where mac = @mac" +
                            " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                    }
                    break;
                default:
                    return result;
            }
        }
        else if (table_name.Contains("poe"))
        {
            // poe tables accept the exact names below. In the default case they also accept any
            // name that contains one of the channel_ fragments, such as "channel_power_5".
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
                    // The test uses Contains rather than a prefix match, so a name passes if the
                    // fragment appears anywhere in it. For this reason the column is quoted with
                    // backticks when the query is built.
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_signed_") && !param_name.Contains("channel_display_") &&
                        !param_name.Contains("channel_class_") && !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") &&
                        !param_name.Contains("channel_excontrol_") && !param_name.Contains("channel_voltage_") && !param_name.Contains("channel_current_") &&
                        !param_name.Contains("channel_power_") && !param_name.Contains("channel_fai_") && !param_name.Contains("channel_output_"))
                    {
                        return result;
                    }
                    break;
            }

            // This query serves both exact and fragment matches. The column is backtick-quoted
            // with inner backticks doubled, in the same way as the table name.
            query = new MySqlCommand("select `" + param_name.Replace("`", "``") + "` from " + table_identifier + " where mac = @mac" +
                " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else if (table_name.Contains("pdu"))
        {
            // pdu tables follow the poe pattern, with their own exact names and their own set of
            // channel_ fragments.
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
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_activeenergy_") && !param_name.Contains("channel_pfactor_") &&
                        !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") && !param_name.Contains("channel_voltage_") &&
                        !param_name.Contains("channel_current_") && !param_name.Contains("channel_power_") && !param_name.Contains("channel_cyclecount_") &&
                        !param_name.Contains("channel_output_"))
                    {
                        return result;
                    }
                    break;
            }

            query = new MySqlCommand("select `" + param_name.Replace("`", "``") + "` from " + table_identifier + " where mac = @mac" +
               " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))
        {
            // The sd16 fragments are broader than the channel_ ones. For example, "voltage_" also
            // matches any name that merely contains it, such as "channel_voltage_2".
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
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") &&
                        !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                    {
                        return result;
                    }
                    break;
            }

            query = new MySqlCommand("select `" + param_name.Replace("`", "``") + "` from " + table_identifier + " where mac = @mac" +
            " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))
        {
            // The sd4 rules are the same as the sd16 rules. "sd16" does not contain "sd4", so the
            // order of these two tests matters only when a table name contains both.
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
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") &&
                        !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                    {
                        return result;
                    }
                    break;
            }

            query = new MySqlCommand("select `" + param_name.Replace("`", "``") + "` from " + table_identifier + " where mac = @mac" +
            " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else if (table_name.Contains("b150"))
        {
            // b150 tables accept only single unnumbered names, and these go into the SQL unquoted
            // in the same way as the mc list.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "input_voltage":
                case "input_current":
                case "input_power":
                case "output_voltage":
                case "output_current":
                case "output_power":
                case "fai_state":
                case "zone_status":
                    {
                        query = new MySqlCommand("select " + param_name + " from " + table_identifier + " where mac = @mac" +
                        " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                    }
                    break;
                default:
                    return result;
            }
        }
        else if (table_name.Contains("nib"))
        {
            // nib column names are matched by the switch exactly, including their mixed case.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "Event":
                case "EnclosureTemperature":
                case "ExternalTemperature":
                case "Humidity":
                case "ADC1":
                case "ADC2":
                case "ADC3":
                    {
                        query = new MySqlCommand("select " + param_name + " from " + table_identifier + " where mac = @mac" +
                        " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                    }
                    break;
                default:
                    return result;
            }
        }
        else
        {
            // The table name contains none of the known fragments.
            return result;
        }

        // query is non-null here because every path that leaves a switch without building a
        // command has already returned. The mac is bound as a parameter, while the table and
        // column are spliced in as identifiers.
        query.Parameters.AddWithValue("@mac", mac);

        try
        {
            // The reader runs on the shared connection, and each row holds the single requested
            // column at index 0.
            MySqlDataReader reader = query.ExecuteReader();
            while (reader.Read())
            {
                // Non-date columns are read as strings. NULL values are skipped and not counted,
                // so the result can be smaller than the number of matched rows.
                if (param_name != "date_time")
                {
                    if (!reader.IsDBNull(0))
                    {
                        result_string_list.Add(reader.GetString(0));
                        result++;
                    }
                }
                else
                {
                    reader.GetDateTime(0);
                    // date_time values are formatted with the same pattern as the window bounds,
                    // so a returned value can be passed back as start_time or end_time.
                    result_string_list.Add(reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    result++;
                }
            }
            reader.Close();
        }
        catch (MySqlException er)
        {
            // On a MySQL error the exception text is logged and the count is reset to 0. Entries
            // appended before the error stay in result_string_list, so the list can hold more
            // values than the returned count.
            printfDatabaseErrorDiary(er.ToString());
            result = 0;
        }

        // The count is zero when the call was rejected or failed, and otherwise equals the number
        // of non-NULL values appended in time order.
        return result;
    }
}

/*
 * Reads one column from the device table rows whose date_time equals a given moment and adds each
 * value as text to a list the caller passes in. The table name chooses a device family by
 * substring, and each family allows only a fixed set of column names, with some families also
 * allowing name fragments; an unknown family or column returns 0 without running a query. The
 * column and table names go into the SQL text through quoteSqlIdentifier, while the time is sent
 * as a parameter. The shared DatabaseConnection field must be open; MySQL errors are written
 * through printfDatabaseErrorDiary and give a result of 0.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Returns the number of entries this call appended to result_string_list. It does not clear
    /// the list, so entries that were there before the call stay in front of the new ones. A return
    /// of 0 covers several cases: a rejected table or column, a missing or closed connection, no
    /// matching rows, or a MySQL error.
    /// </summary>
    public int queryDeviceParameterDatas(string table_name, string param_name, DateTime time, ref List<string> result_string_list)
    {
        // Counts only the values actually appended, so rows skipped for NULL are not included.
        int result = 0;

        // Is assigned in every family branch that accepts the column, and every other path returns
        // before the command is used.
        MySqlCommand mySqlCommand = null;

        if (DatabaseConnection == null) return result;
        // A connection found closed is closed again and then set to null. After that, later calls
        // stop at the null check above, and nothing in this method reopens it.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        #region 添加对应型号参数查询命令
        // The family is chosen by Contains, and the first match in this chain wins. For example, a
        // table named "fp_mc_x" contains both "fp" and "mc", and it is handled by the mc branch
        // with the mc column list.
        if (table_name.Contains("mc"))
        {
            // The match is exact and case-sensitive. Any name not listed here ends the method with
            // 0 before a command is built.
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
                    break;
                default:
                    return result;
            }

            // Backtick quoting keeps the two names as single identifiers, and only the time is
            // bound as the @date_time parameter.
            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("fp"))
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
                    break;
                default:
                    return result;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("m8"))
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
                    break;
                default:
                    return result;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
        {
            // Besides the fixed names, a poe column passes if its name contains any of the
            // channel_ fragments below.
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
                    // The test uses Contains, not StartsWith, and does not check the channel
                    // number. So "channel_power_3", "channel_power_99" and "x_channel_power_" all
                    // pass, and only the database decides whether the column exists.
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_signed_") && !param_name.Contains("channel_display_") && !param_name.Contains("channel_class_") && !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") && !param_name.Contains("channel_excontrol_") && !param_name.Contains("channel_voltage_") && !param_name.Contains("channel_current_") && !param_name.Contains("channel_power_") && !param_name.Contains("channel_fai_") && !param_name.Contains("channel_output_"))
                        return result;
                    break;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("pdu"))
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
                    // Works like the poe rule but with the pdu fragment set. For example,
                    // "channel_cyclecount_2" passes and "channel_fai_2" does not, because fai is
                    // not a pdu fragment.
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_activeenergy_") && !param_name.Contains("channel_pfactor_") && !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") && !param_name.Contains("channel_voltage_") && !param_name.Contains("channel_current_") && !param_name.Contains("channel_power_") && !param_name.Contains("channel_cyclecount_") && !param_name.Contains("channel_output_"))
                        return result;
                    break;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))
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
                    // These fragments are broad because Contains matches them anywhere in the
                    // name. For example, "voltage_" also lets "input_voltage_1" through, and
                    // "power_" also lets "output_power_x" through.
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") && !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                        return result;
                    break;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))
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
                    // Same column rules as the sd16 branch. A name containing "sd16" never reaches
                    // here, since it is tested first.
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") && !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                        return result;
                    break;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("b150"))
        {
            // b150 allows only these exact single-value names, with no numbered suffixes and no
            // fragment fallback.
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
                    break;
                default:
                    return result;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("nib"))
        {
            // nib columns use capitalised names, and the case-sensitive switch rejects "event" or
            // "humidity" written in lower case.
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
                    break;
                default:
                    return result;
            }

            mySqlCommand = new MySqlCommand("select " + quoteSqlIdentifier(param_name) + " from " + quoteSqlIdentifier(table_name) + " where date_time = @date_time", DatabaseConnection);
        }
        #endregion
        else
            return result;

        // The time is sent as text with second precision, so fractional seconds are dropped. For
        // example, 10:15:30.750 and 10:15:30.000 both become "...10:15:30", and the query matches
        // the same rows for both.
        mySqlCommand.Parameters.AddWithValue("@date_time", time.ToString("yyyy-MM-dd HH:mm:ss"));

        try
        {
            // Several rows can match when more than one record shares the same date_time, and each
            // matching row adds at most one entry.
            MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();

            while (mySqlDataReader.Read())
            {
                // A date_time value is read as a DateTime and formatted the same way as the query
                // parameter, so its text matches the format used for the lookup rather than the
                // driver's default conversion.
                if (param_name == "date_time")
                {
                    mySqlDataReader.GetDateTime(0);
                    result_string_list.Add(mySqlDataReader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    result++;
                }
                else
                {
                    // NULL cells are skipped and not counted. For example, 3 matching rows with
                    // one NULL give a result of 2 and add 2 entries.
                    if (mySqlDataReader.IsDBNull(0)) continue;

                    // Any other column is read as text through GetString, so numbers and flags
                    // reach the caller as strings.
                    result_string_list.Add(mySqlDataReader.GetString(0));
                    result++;
                }
            }
            // The reader is closed so that the shared connection can run the next command, because
            // a MySQL connection allows only one open reader at a time.
            mySqlDataReader.Close();
        }
        catch (MySqlException mySqlException)
        {
            printfDatabaseErrorDiary(mySqlException.ToString());
            // The count is reset to 0, but entries appended before the error stay in the list. A
            // caller therefore cannot rely on the list being unchanged when the result is 0.
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Wraps a name in backticks and doubles any backtick inside it, so a`b becomes `a``b`. This
    /// keeps the name as one MySQL identifier even if it contains a quote character.
    /// </summary>
    private static string quoteSqlIdentifier(string identifier)
    {
        return "`" + identifier.Replace("`", "``") + "`";
    }
}

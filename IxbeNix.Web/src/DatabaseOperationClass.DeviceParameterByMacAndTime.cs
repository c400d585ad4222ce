/*
 * Reads one column of device records from a MySQL table, selecting rows by device MAC and exact
 * timestamp, and appends each value as a string to a caller's list. queryDeviceParameterDatas
 * first checks the shared DatabaseConnection, then runs both identifiers through IsPlainSqlName,
 * then picks a per-device column whitelist by looking for a substring in the table name. Only
 * names that pass both checks are spliced into the SELECT text, while the MAC and time are sent as
 * command parameters. The return value counts the strings added, and is zero for each rejected
 * input, a closed connection or a MySqlException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Returns how many strings it appended to result_string_list. The list is only added to, never
    /// cleared, so earlier entries stay in front. There is one entry per matching record in the
    /// order MySQL returns them, so several rows with the same mac and date_time give several
    /// entries.
    /// </summary>
    public Int32 queryDeviceParameterDatas(string table_name, string param_name, string mac, DateTime time, ref List<string> result_string_list) 
    {
        // result is both the row counter and the zero returned by every early exit.
        Int32 result = 0;
        MySqlCommand queryCommand = null;
        // With no connection object there is nothing to query, so this returns 0 without touching
        // the list.
        if (DatabaseConnection == null)
            return result;
        // A closed connection is discarded by setting the field to null. Later calls then stop at
        // the null check above until something assigns DatabaseConnection again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // Both names are concatenated straight into the SQL text, so they must contain only
        // identifier characters before any whitelist is consulted. For example "mc_log" passes,
        // while "mc log" or "x;y" fails here.
        if (!IsPlainSqlName(table_name) || !IsPlainSqlName(param_name))
            return result;
        // Device type is found by substring, tested in this fixed order, and the first hit wins. A
        // table named "poe_mc" lands in this mc branch, and "sd16" is tested before "sd4". Each
        // branch accepts only its listed columns and returns 0 for anything else.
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
                    break;
                default:
                    return result;
            }
            // Only the vetted names enter the command text; mac and date_time are bound further
            // down as parameters.
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else if (table_name.Contains("fp"))
        {
            // The fp column names must match exactly, including case.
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
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else if (table_name.Contains("m8"))
        {
            // The m8 columns come in eight numbered copies, 1 through 8, each listed explicitly,
            // so a name ending in 9 is rejected here.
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
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
        {
            // Fixed poe columns are matched exactly, and per-channel columns fall through to the
            // default branch.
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
                    // Channel columns are accepted by substring rather than from a numbered list,
                    // so any channel index passes, for example "channel_power_12". The fragment
                    // may also sit anywhere in the name, not only at the start.
                    if (!param_name.Contains("channel_name_")
                        && !param_name.Contains("channel_signed_")
                        && !param_name.Contains("channel_display_")
                        && !param_name.Contains("channel_class_")
                        && !param_name.Contains("channel_priority_")
                        && !param_name.Contains("channel_enable_")
                        && !param_name.Contains("channel_excontrol_")
                        && !param_name.Contains("channel_voltage_")
                        && !param_name.Contains("channel_current_")
                        && !param_name.Contains("channel_power_")
                        && !param_name.Contains("channel_fai_")
                        && !param_name.Contains("channel_output_"))
                        return result;
                    break;
            }
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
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
                    // This uses the same substring rule as the poe branch with the pdu set of
                    // channel fragments, for example "channel_cyclecount_3".
                    if (!param_name.Contains("channel_name_")
                        && !param_name.Contains("channel_activeenergy_")
                        && !param_name.Contains("channel_pfactor_")
                        && !param_name.Contains("channel_priority_")
                        && !param_name.Contains("channel_enable_")
                        && !param_name.Contains("channel_voltage_")
                        && !param_name.Contains("channel_current_")
                        && !param_name.Contains("channel_power_")
                        && !param_name.Contains("channel_cyclecount_")
                        && !param_name.Contains("channel_output_"))
                        return result;
                    break;
            }
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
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
                    // These fragments are matched anywhere, so broad pieces like "voltage_" or
                    // "current_" also admit longer names that contain them, such as
                    // "input_voltage_2".
                    if (!param_name.Contains("zone_description_")
                        && !param_name.Contains("voltage_")
                        && !param_name.Contains("current_")
                        && !param_name.Contains("power_")
                        && !param_name.Contains("fai_state_")
                        && !param_name.Contains("zone_status_"))
                        return result;
                    break;
            }
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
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
                    // These rules are identical to the sd16 branch; only the table-name test
                    // differs.
                    if (!param_name.Contains("zone_description_")
                        && !param_name.Contains("voltage_")
                        && !param_name.Contains("current_")
                        && !param_name.Contains("power_")
                        && !param_name.Contains("fai_state_")
                        && !param_name.Contains("zone_status_"))
                        return result;
                    break;
            }
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else if (table_name.Contains("b150"))
        {
            // The b150 columns are single, unnumbered names and have no substring fallback.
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
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else if (table_name.Contains("nib"))
        {
            // The nib column names use mixed case and must be passed exactly as listed.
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
            queryCommand = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        }
        else
            return result;
        // A null mac is sent as an empty string rather than DBNull, so it matches only rows whose
        // mac is empty.
        queryCommand.Parameters.AddWithValue("@mac", mac ?? string.Empty);
        // The time is sent as text at whole-second precision. Milliseconds on the argument do not
        // take part in the match, so a time carrying 500 ms is compared as its plain second.
        queryCommand.Parameters.AddWithValue("@date_time", time.ToString("yyyy-MM-dd HH:mm:ss"));
        // Only MySqlException is caught; any other exception from execution or reading passes to
        // the caller.
        try
        {
            using (MySqlDataReader reader = queryCommand.ExecuteReader())
            {
            while (reader.Read())
            {
                // Each row carries exactly the one selected column, read at ordinal 0.
                if (param_name != "date_time")
                {
                    // NULL values are skipped and not counted, so the return value can be lower
                    // than the number of matching rows.
                    if (!reader.IsDBNull(0))
                    {
                        result_string_list.Add(reader.GetString(0));
                        result++;
                    }
                }
                else
                {
                    // The date_time column is reformatted into the same text layout used for the
                    // parameter, so returned timestamps share one fixed format. No null check is
                    // made because every row was selected by an equal date_time.
                    DateTime temp = reader.GetDateTime(0);
                    result_string_list.Add(reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    result++;
                }

            }
            // The reader must be finished before the shared connection can run another command.
            reader.Close();
            }
        }
        catch (MySqlException message)
        {
            // The exception text is passed to printfDatabaseErrorDiary before the method returns.
            printfDatabaseErrorDiary(message.ToString());
            // The count resets to 0, but strings appended before the failure remain in the
            // caller's list.
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Accepts a non-empty name made only of letters, digits, '_', '$' and '.', where the dot
    /// allows a qualified name such as db.table. char.IsLetterOrDigit also accepts non-ASCII
    /// letters and digits.
    /// </summary>
    private static bool IsPlainSqlName(string name)
    {
        if (string.IsNullOrEmpty(name))
            return false;
        foreach (char c in name)
        {
            // Any space, quote, dash, semicolon or parenthesis rejects the whole name at the first
            // offending character.
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '.')
                return false;
        }
        return true;
    }
}

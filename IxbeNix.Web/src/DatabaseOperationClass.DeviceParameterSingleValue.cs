/*
 * Reads one column value from a device data table for a single device and timestamp. The value
 * comes back as a string through the ref parameter, and the return value is the number of rows
 * that supplied it. The table name picks a device family by substring, and each family accepts its
 * own column names: exact names, and for some families also prefixes of numbered channel or zone
 * columns. A name that is not accepted ends the call with 0. Both names must then pass
 * IsSqlIdentifier before the command runs on the shared DatabaseConnection, with mac and date_time
 * bound as parameters.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass {

    /// <summary>
    /// True only for a non-null name of one or more ASCII letters, digits or underscores; the +
    /// makes an empty string fail. For example "voltage_1" passes, while "voltage_1 x" or
    /// "db.table" fail on the space or the dot.
    /// </summary>
    private static bool IsSqlIdentifier(string name)
    {
        return name != null && Regex.IsMatch(name, "^[A-Za-z0-9_]+$");
    }

    /// <summary>
    /// Returns how many rows were read into result_string, so 0 covers no match, a rejected name, a
    /// missing or closed connection and a MySQL error alike. result_string keeps its incoming value
    /// unless a row is read, and when several rows match, the last one read is what remains.
    /// </summary>
    public int queryDeviceParameterDatas(string table_name,
                                        string param_name,
                                        string mac,
                                        DateTime time,
                                        ref string result_string)
    {
        // status is both the row counter and the return value, so every early return below reports
        // 0.
        int status = 0;
        MySqlCommand mySqlCommand = null;

        // Without a connection the call returns 0 and touches nothing else.
        if (DatabaseConnection == null) return status;
        // A closed connection is closed again and the field is set to null, so later calls stop at
        // the null check above until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return status;
        }

        // The family is chosen by the first branch whose text appears anywhere in table_name,
        // tested in this order. A name containing both "mc" and "poe" takes the mc branch, and
        // "sd16" is tested before "sd4".
        if (table_name.Contains("mc"))
        {
            // Exact-name list for the mc family; any other column name returns 0 before a command
            // is built.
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
                    return status;
            }
            // Table and column names cannot be bound as SQL parameters, so they are concatenated
            // into the text; only the mac and date_time values are bound, further below.
            mySqlCommand = new MySqlCommand("select " 
                                                + param_name + " from "
                                                + table_name 
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("fp"))
        {
            // Names are matched exactly, including case and spelling, so each entry must match the
            // column as it exists in the fp tables.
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
                    return status;
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("m8"))
        {
            // Each measured quantity is listed for indexes 1 to 8 only, so a name like "voltage_9"
            // falls to default and returns 0.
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
                    return status;
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
        {
            // Besides the fixed names, the poe family accepts any name containing one of the
            // channel prefixes below.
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
                    {
                        // Contains is used rather than a prefix test, and the channel number is
                        // not checked, so "channel_power_3" and "channel_power_99" both pass here.
                        // The identifier check after the branches is what rejects other characters
                        // in these names.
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
                        && !param_name.Contains("channel_output_")) return status;
                        else break;
                    }
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("pdu"))
        {
            // Fixed pdu names, with the same prefix rule as poe but a different set of channel
            // prefixes, including activeenergy, pfactor and cyclecount.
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
                    {
                        if (!param_name.Contains("channel_name_")
                        && !param_name.Contains("channel_activeenergy_")
                        && !param_name.Contains("channel_pfactor_")
                        && !param_name.Contains("channel_priority_")
                        && !param_name.Contains("channel_enable_")
                        && !param_name.Contains("channel_voltage_")
                        && !param_name.Contains("channel_current_")
                        && !param_name.Contains("channel_power_")
                        && !param_name.Contains("channel_cyclecount_")
                        && !param_name.Contains("channel_output_")) return status;
                        else break;
                    }
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))
        {
            // The sd16 prefixes carry no "channel_" part, so they match broadly;
            // "battery_voltage_1" passes because it contains "voltage_".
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
                    {
                        // A name passes if it contains any one of these six fragments anywhere,
                        // not only at its start.
                        if (!param_name.Contains("zone_description_")
                        && !param_name.Contains("voltage_")
                        && !param_name.Contains("current_")
                        && !param_name.Contains("power_")
                        && !param_name.Contains("fai_state_")
                        && !param_name.Contains("zone_status_")) return status;
                        else break;
                    }
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))
        {
            // Same accepted names as sd16. A table reaches this branch only if its name contains
            // none of the earlier family strings, "sd16" included.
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
                    {
                        if (!param_name.Contains("zone_description_")
                        && !param_name.Contains("voltage_")
                        && !param_name.Contains("current_")
                        && !param_name.Contains("power_")
                        && !param_name.Contains("fai_state_")
                        && !param_name.Contains("zone_status_")) return status;
                        else break;
                    }
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("b150"))
        {
            // b150 columns are single, unnumbered names, so no prefix rule applies here.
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
                    return status;
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else if (table_name.Contains("nib"))
        {
            // nib column names are mixed case and matched exactly, so "event" or "humidity" in
            // lower case are rejected.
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
                    return status;
            }
            mySqlCommand = new MySqlCommand("select "
                                                + param_name + " from "
                                                + table_name
                                                + " where mac = @mac and date_time = @date_time", DatabaseConnection);
        }
        else
        {
            // A table name matching no family returns 0, and no command is created.
            return status;
        }

        // Runs after a branch has built the command. A rejected name leaves that command
        // unexecuted and returns 0, for example "db.table_mc", which fails on its dot.
        if (!IsSqlIdentifier(table_name) || !IsSqlIdentifier(param_name)) return status;
        mySqlCommand.Parameters.AddWithValue("@mac", mac);
        // The time is formatted to whole seconds on a 24-hour clock, so fractional seconds are
        // dropped; 2:05:09.750 pm is sent as "...14:05:09" and matches only a row stored at that
        // second.
        mySqlCommand.Parameters.AddWithValue("@date_time", time.ToString("yyyy-MM-dd HH:mm:ss"));

        // Only MySqlException is caught here; other exception types reach the caller.
        try
        {
            MySqlDataReader dataReader = mySqlCommand.ExecuteReader();
            // Every matching row is read, each one overwriting result_string and raising status,
            // so a duplicate mac and date_time pair returns a count above 1.
            while (dataReader.Read())
            {
                // The date_time column is read as a DateTime and reformatted, so the result uses
                // the same text format as the bound parameter.
                if (param_name != "date_time")
                {
                    // A NULL value is skipped without counting. If every matching row is NULL, the
                    // call returns 0 and result_string keeps its incoming value.
                    if (!dataReader.IsDBNull(0))
                    {
                        result_string = dataReader.GetString(0);
                        status++;
                    }
                }
                else
                {
                    DateTime val = dataReader.GetDateTime(0);
                    // Formatted with the same pattern used for the @date_time parameter above.
                    result_string = dataReader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss");
                    status++;
                }
            }
            // The reader is closed before returning, because the connection can run further
            // commands only after its open reader is closed.
            dataReader.Close();
        }
        catch (MySqlException e)
        {
            // The error text goes to printfDatabaseErrorDiary. Setting status to 0 reports failure
            // even if rows were counted before the error, although result_string may already hold
            // a value from them.
            printfDatabaseErrorDiary(e.ToString());
            status = 0;
        }

        // Number of non-NULL rows read, or 0 on any early return or error.
        return status;
    }
}

/*
 * Reads one column of a device table for every row whose mac matches, and appends each value as a
 * string to the caller's list. The table name is matched by substring against a fixed series of
 * device tags. The first tag that matches picks a list of allowed column names, and some tags also
 * accept column-name prefixes. Only a name that passes that list, and the identifier regex in
 * IsSafeSqlIdentifier, is pasted into the SQL text; the mac is always bound as a parameter. The
 * return value counts the strings added. A result of 0 means nothing was found, or that the
 * connection, the table tag or the column name was rejected, or that a MySQL error occurred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data;
using System.Net.NetworkInformation;
using MySql.Data.MySqlClient;
using MySql.Data.Common;
using System.Data;
using System.Data.Common;
using System.Management;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

public partial class DatabaseOperationClass
{
    //mu300d获取数据API,table_name为查询的设备，param_name为查询的数据名称，mac地址
    public int queryDeviceParameterDatas(string table_name, string param_name, string mac,ref List<string> result_string_list)
    {
        // drec is both the running count of strings appended to result_string_list and the return
        // value, so every early return below reports 0 and leaves the list untouched.
        int drec = 0;
        MySqlCommand dcmd = null;
        // With no connection object at all, nothing is queried and 0 is returned; the caller has
        // to open a connection before calling again.
        if (DatabaseConnection == null) return drec;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            // A closed connection is also discarded by setting the field to null, so every later
            // call stops at the null check above until a new connection is assigned.
            DatabaseConnection.Close();
            DatabaseConnection = null; //若连接断开，请提示重新连接数据库并提醒检查数据库状态
            return drec;
        }
        else
        {
            // Tags are tested with case-sensitive Contains in this fixed order and the first hit
            // wins. For example "mc_poe_1" takes this mc branch, not the poe branch, so the order
            // of these else-if tests decides which column list applies.
            if (table_name.Contains("mc") == true)
            {
                // Exact, case-sensitive match against the mc column names. Any other name returns
                // 0 before any SQL is built, so here only the table name still needs the regex
                // check.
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
                    case"group_name":
                       
                        break;
                    default:return drec;
                }
                // The table name is the only free text left in this branch, because param_name can
                // only be one of the literals above.
                if (!IsSafeSqlIdentifier(table_name)) return drec;
                // Table and column names cannot be sent as SQL parameters, so they are
                // concatenated after the checks above; only the mac value goes through @mac.
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);

            }
            else if (table_name.Contains("fp") == true)
            {
                // The fp names must equal the real column names character for character, spelling
                // included, or the query fails and is reported as 0 through the catch block.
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
                    default: return drec;
                }
                if (!IsSafeSqlIdentifier(table_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("m8") == true)
            {
                // The m8 columns come in eight numbered copies per quantity, suffixes 1 to 8, and
                // each one is listed separately, so no other suffix is accepted.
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
                    default: return drec;
                }
                if (!IsSafeSqlIdentifier(table_name)) return drec;
                dcmd = new MySqlCommand("select "+param_name+" from "+table_name+" where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("poe") == true)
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
                        if ((param_name.Contains("channel_name_") == true)||
                            (param_name.Contains("channel_signed_") == true) ||
                            (param_name.Contains("channel_display_") == true) ||
                            (param_name.Contains("channel_class_") == true) ||
                            (param_name.Contains("channel_priority_") == true) ||
                            (param_name.Contains("channel_enable_") == true) ||
                            (param_name.Contains("channel_excontrol_") == true) ||
                            (param_name.Contains("channel_voltage_") == true) ||
                            (param_name.Contains("channel_current_") == true) ||
                            (param_name.Contains("channel_power_") == true) ||
                            (param_name.Contains("channel_fai_") == true) ||
                            (param_name.Contains("channel_output_") == true))
                            break;
                        else
                            return drec;
                }
                // For poe both names are checked. For example "channel_power_3" passes the regex,
                // but "channel_power_3 from x;" fails on its spaces and semicolon. The numeric
                // suffix is not range-checked, and a column that does not exist raises a
                // MySqlException that the catch turns into 0.
                if (!IsSafeSqlIdentifier(table_name) || !IsSafeSqlIdentifier(param_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("pdu") == true)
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
                        //检测这个param是否是第n路的数据,从表里搜索到的可能是特征值，而不一定是param
                        if ((param_name.Contains("channel_name_") == true)
                            || (param_name.Contains("channel_activeenergy_") == true)
                            || (param_name.Contains("channel_pfactor_") == true)
                            || (param_name.Contains("channel_priority_") == true)
                            || (param_name.Contains("channel_enable_") == true)
                            || (param_name.Contains("channel_voltage_") == true)
                            || (param_name.Contains("channel_current_") == true)
                            || (param_name.Contains("channel_power_") == true)
                            || (param_name.Contains("channel_cyclecount_") == true)
                            || (param_name.Contains("channel_output_") == true))
                            break;
                        else
                            return drec;
                }
                // Same double check as poe, because the pdu channel names above are also accepted
                // by substring.
                if (!IsSafeSqlIdentifier(table_name) || !IsSafeSqlIdentifier(param_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("sd16") == true)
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
                        // The sd16 prefixes are broad: "voltage_" is found inside any name
                        // containing it, so the regex on the next check is what limits what
                        // reaches the SQL text.
                        if ((param_name.Contains("zone_description_") == true)
                            || (param_name.Contains("voltage_") == true)
                            || (param_name.Contains("current_") == true)
                            || (param_name.Contains("power_") == true)
                            || (param_name.Contains("fai_state_") == true)
                            || (param_name.Contains("zone_status_") == true))
                            break;
                        else
                            return drec;
                }
                // Both identifiers are checked here because param_name may have come from the
                // substring test rather than the exact list.
                if (!IsSafeSqlIdentifier(table_name) || !IsSafeSqlIdentifier(param_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("sd4") == true)
            {
                // The sd4 tables accept the same exact names and prefixes as sd16.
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
                        if ((param_name.Contains("zone_description_") == true)
                            || (param_name.Contains("voltage_") == true)
                            || (param_name.Contains("current_") == true)
                            || (param_name.Contains("power_") == true)
                            || (param_name.Contains("fai_state_") == true)
                            || (param_name.Contains("zone_status_") == true))
                            break;
                        else
                            return drec;
                }
                if (!IsSafeSqlIdentifier(table_name) || !IsSafeSqlIdentifier(param_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("b150") == true)
            {
                // The b150 columns carry no numeric suffix, so only these exact names are accepted
                // and the table name is the only value run through the regex.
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
                    default:return drec;
                }
                if (!IsSafeSqlIdentifier(table_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else if (table_name.Contains("nib") == true)
            {
                // The nib columns use mixed case, and the switch is case-sensitive, so "humidity"
                // in lower case is rejected here even though other branches accept it.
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
                    default: return drec;
                }
                if (!IsSafeSqlIdentifier(table_name)) return drec;
                dcmd = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            else return drec;
            // Several rows can share one mac, and each of them contributes one entry, so the list
            // may grow by more than one per call.
            dcmd.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader rd = null;
            try
            {
                // Only column 0 is read, which is the single column named in the select.
                rd = dcmd.ExecuteReader();
                while (rd.Read())
                {
                    // Ordinary columns are read as strings, and SQL NULL values are skipped
                    // without being counted, so drec can be smaller than the number of rows
                    // returned.
                    if (param_name != "date_time")
                    {
                        if (rd.IsDBNull(0) == false)
                        {
                            result_string_list.Add(rd.GetString(0));
                            drec++;
                        }
                    }
                    else //时间戳特殊处理
                    {
                        var tmp = rd.GetDateTime(0);
                        // Timestamps are turned into a fixed text form with a four-digit year,
                        // zero-padded fields and a 24-hour clock, so the strings sort in time
                        // order.
                        result_string_list.Add(rd.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                        drec++;
                    }
  
                }
                rd.Close();
            }
            catch (MySqlException e)
            {
                // The error text goes to the database error log and the count is reset to 0. Any
                // strings added before the failure stay in result_string_list, so the return
                // value, not the list length, tells whether the call worked.
                printfDatabaseErrorDiary(e.ToString());
                drec = 0;
            }
            finally
            {
                // The reader is closed on both the success and the error path; MySqlConnection
                // allows only one open reader at a time, so a reader left open would block the
                // next command on this shared connection.
                if (rd != null) rd.Close();
            }
        }
        // Only MySqlException is caught above, so any other exception raised while reading passes
        // up to the caller.
        return drec;
    }

    /// <summary>
    /// Accepts a non-null name of one or more letters, digits, underscores, dollar signs or dots,
    /// so "poe_dev_01" and "db.poe_dev_01" pass while an empty string, spaces, quotes, dashes or
    /// semicolons fail.
    /// </summary>
    private static bool IsSafeSqlIdentifier(string name)
    {
        return name != null && Regex.IsMatch(name, "^[A-Za-z0-9_$.]+$");
    }

}

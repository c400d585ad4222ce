/*
 * Reads one column of stored device records from MySQL and returns each value as a string. The
 * three overloads of queryDeviceParameterDatas filter rows by device MAC, by exact timestamp, or
 * by both, and all follow the same path. Each checks the shared DatabaseConnection and rejects a
 * column name that is not a single run of word characters. It then picks a device family by
 * searching table_name for a fragment, accepts the column only if that family's list allows it,
 * runs the query and appends the values to the caller's list. The count of appended values is
 * returned; 0 means no match, a refused column or table, a missing or closed connection, or a
 * database error.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;


    public partial class DatabaseOperationClass
    {

        /// <summary>
        /// Returns the values of column param_name from every row of table_name whose mac column
        /// equals mac, appending them to result_string_list in reader order and returning how many
        /// were appended. The list is only added to, never cleared, so whatever the caller already
        /// holds stays in front, and it must exist once a row is read. Asking for "date_time" gives
        /// timestamps as yyyy-MM-dd HH:mm:ss text rather than raw values.
        /// </summary>
        public int queryDeviceParameterDatas(String table_name, String param_name, String mac, ref List<String> result_string_list)
        {
            // Doubles as the early-exit result: every refusal path below returns it while it is
            // still 0.
            int query_row = 0;
            //生成查询命令
            MySqlCommand first_commander = null;

            // The connection is shared with the rest of the class and must already be open; this
            // method never opens it.
            if (DatabaseConnection == null)
                return query_row;
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // A closed connection is dropped by clearing the field, so this and the other
                // overloads return 0 at the null check on every later call until
                // DatabaseConnection is assigned again.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_row;
            }
            // The column name is spliced into the SQL text rather than bound, so it must be one
            // run of letters, digits or underscores; a name such as "status, mac" or "status;"
            // fails here and yields 0. A null name skips this test and is left to the family
            // checks below.
            if (param_name != null && !Regex.IsMatch(param_name, @"^\w+$"))
                return query_row;
            //第一步，查询并读取第一个数据点
            //主控
            
            if(table_name.Contains("mc"))
            {
                // The family is chosen by the first fragment found in table_name, tested in the
                // order mc, fp, m8, poe, pdu, sd16, sd4, so a name containing both "mc" and "pdu"
                // is handled as mc. Here the column must equal one of these exact names; anything
                // else returns 0 before a command exists.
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
                        // Only the MAC is a parameter, filled in after the branch chain; table and
                        // column are concatenated, giving for example select status from <table>
                        // where mac = @mac.
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //防火装置
            else if(table_name.Contains("fp"))
            {
                // Exact list for tables containing "fp" but not "mc"; each entry must match the
                // table's column name character for character, since it goes straight into the
                // SQL.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //八回路
            else if (table_name.Contains("m8"))
            {
                // Eight numbered copies, suffixes 1 to 8, of each per-zone column are listed; a
                // suffix outside that range, such as voltage_9, falls to default and returns 0.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //插座
            else if(table_name.Contains("poe"))
            {
                // Unlike the three families above, fixed names here only break out of the switch,
                // and one command is built after it. Any other name is accepted if it contains one
                // of the listed channel fragments anywhere, so channel_power_12 passes through
                // "channel_power_" with no bound on the channel number. With the word-character
                // check above, an accepted name still holds only letters, digits and underscores.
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
                        // Fixed columns fall out of the switch to the shared command build below.
                        break;
                    default:
                        // Substring test, not prefix test: a name is refused only when it contains
                        // none of these twelve fragments.
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_signed_")) &&
                            (!param_name.Contains("channel_display_")) &&
                            (!param_name.Contains("channel_class_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_excontrol_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_fai_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                // Reached by both accepted cases of the switch; an unknown name has already
                // returned.
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            //pdu
            else if (table_name.Contains("pdu"))
            {
                // Same two-tier check as the poe family, with its own fixed list and ten channel
                // fragments, among them channel_activeenergy_ and channel_cyclecount_.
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
                        // For example channel_pfactor_3 passes, while channel_fai_3, accepted for
                        // poe tables, contains none of these fragments and returns 0 here.
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_activeenergy_")) &&
                            (!param_name.Contains("channel_pfactor_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_cyclecount_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                // Built after the switch for both the fixed names and the fragment matches.
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd16"))
            {
                // Tested before sd4, so a name containing both fragments lands here. The default
                // fragments are broad: "voltage_" also matches channel_voltage_2 and "power_" also
                // matches power_ready_1, so any word-character name containing one of the six is
                // sent to the database.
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
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                // Same MAC-filtered form as every other family; whether the column exists is left
                // to the server, and a missing one ends in the MySqlException handler.
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd4"))
            {
                // Same fixed names and fragment list as the sd16 branch.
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
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac", DatabaseConnection);
            }
            //出错
            else return query_row;

            // Every branch that reaches this point built first_commander with the same @mac
            // placeholder, so the value is bound once here; it travels as a parameter, so MAC text
            // is not parsed as SQL.
            first_commander.Parameters.AddWithValue("@mac", mac);

            // Declared outside try so finally can close it even when ExecuteReader or Read throws.
            MySqlDataReader first_result = null;
            try
            {
                // MySql.Data allows one open reader per connection, so this reader has to be
                // closed before any other command can run on DatabaseConnection.
                first_result = first_commander.ExecuteReader();
                
                // Column 0 is the only selected column, so each row gives at most one list entry.
                while (first_result.Read())
                {
                    // Timestamps get a fixed text format; every other column is read as a string.
                    if (param_name != "date_time")
                    {
                        // NULL values are skipped and not counted, so on success query_row equals
                        // the entries this call appended; rows holding 12, NULL and 15 append two
                        // strings and return 2.
                        if (!first_result.IsDBNull(0))
                        {
                            result_string_list.Add(first_result.GetString(0));
                            query_row += 1;
                        }
                    }
                    else
                    {
                        DateTime date_time = first_result.GetDateTime(0);
                        // HH is the 24-hour clock, so a row stamped at 2:05:09 PM renders its time
                        // as 14:05:09, and any fractional seconds are left out.
                        result_string_list.Add(first_result.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                        query_row += 1;
                    }
                }
                // Closed on success here; finally closes it again on every path, which covers the
                // exception case.
                first_result.Close();
            }
            catch (MySqlException er)
            {
                // Only MySqlException is caught and logged through printfDatabaseErrorDiary; other
                // exceptions reach the caller after finally runs. Entries appended before the
                // failure remain in result_string_list even though 0 is returned.
                printfDatabaseErrorDiary(er.ToString());
                query_row = 0;
            }
            finally
            {
                // first_result is still null if ExecuteReader threw, hence the check.
                if (first_result != null)
                    first_result.Close();
            }

            // Non-NULL values appended, or 0 after a refusal or a logged database error.
            return query_row;
        }

        /// <summary>
        /// Same flow as the MAC overload, but filters only on the row timestamp, so it can return
        /// values from several devices that logged at the same second, in reader order. time is
        /// written into the SQL as a quoted yyyy-MM-dd HH:mm:ss literal, so only rows whose
        /// date_time equals that whole second match; a time carrying milliseconds is compared
        /// without them.
        /// </summary>
        public int queryDeviceParameterDatas(String table_name, String param_name, DateTime time, ref List<String> result_string_list)
        {
            // Stays 0 on every early return and after a caught error.
            int query_row = 0;
            //生成查询命令
            MySqlCommand first_commander = null;

            // Requires an open connection from elsewhere in the class; nothing here opens one.
            if (DatabaseConnection == null)
                return query_row;
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // Closing an already closed connection and clearing the field sends every later
                // call down the null path until the field is set again.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_row;
            }
            // Same word-character guard as the other overloads; without it the whitelists below
            // would meet names carrying spaces or punctuation.
            if (param_name != null && !Regex.IsMatch(param_name, @"^\w+$"))
                return query_row;
            //第一步，查询并读取第一个数据点

            //主控
            if (table_name.Contains("mc"))
            {
                // Exact-name list for tables whose name contains "mc"; it matches the list in the
                // MAC overload and must be changed with it, or the overloads accept different
                // columns.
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
                        // Produces for example select status from <table> where date_time = '<time
                        // as yyyy-MM-dd HH:mm:ss>', the same pattern used below when a date_time
                        // column is read back.
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //防火装置
            else if (table_name.Contains("fp"))
            {
                // Exact-name list, checked only when table_name lacks "mc"; an unlisted column
                // returns 0 with no query sent.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //八回路
            else if (table_name.Contains("m8"))
            {
                // Per-zone names stop at suffix 8; zone_status_9 and similar return 0.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //插座
            else if (table_name.Contains("poe"))
            {
                // Fixed names break to the shared build; other names must contain a channel
                // fragment listed in the default case.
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
                        // A name passes if any one of the twelve fragments appears in it, anywhere
                        // in the string.
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_signed_")) &&
                            (!param_name.Contains("channel_display_")) &&
                            (!param_name.Contains("channel_class_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_excontrol_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_fai_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //pdu
            else if (table_name.Contains("pdu"))
            {
                // Same two-tier rule as the poe branch, with this family's own fixed names and ten
                // fragments.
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
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_activeenergy_")) &&
                            (!param_name.Contains("channel_pfactor_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_cyclecount_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd16"))
            {
                // sd16 is tested before sd4, so only tables lacking "sd16" reach the next branch.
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
                        // Broad substring tests: current_3 and channel_current_3 both pass through
                        // "current_".
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd4"))
            {
                // Same lists as the sd16 branch; reached only when table_name contains "sd4" and
                // none of the earlier fragments.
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
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //出错
            else return query_row;

            // No parameter is bound in this overload; the command text has no placeholder.
            MySqlDataReader first_result = null;
            try
            {
                // The reader holds the shared connection until it is closed below or in finally.
                first_result = first_commander.ExecuteReader();

                while (first_result.Read())
                {
                    // date_time rows are formatted; all other columns go through the NULL check
                    // first.
                    if (param_name != "date_time")
                    {
                        if (!first_result.IsDBNull(0))
                        {
                            // A NULL column value adds nothing and leaves the count unchanged.
                            result_string_list.Add(first_result.GetString(0));
                            query_row += 1;
                        }
                    }
                    else
                    {
                        DateTime date_time = first_result.GetDateTime(0);
                        // Rendered with the same pattern used to build the WHERE literal above, so
                        // a row matched at a given second reports that same second as text.
                        result_string_list.Add(first_result.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                        query_row += 1;
                    }
                }
                first_result.Close();
            }
            catch (MySqlException er)
            {
                // Logged and reported as 0 rows; values appended before the error stay in the
                // list.
                printfDatabaseErrorDiary(er.ToString());
                query_row = 0;
            }
            finally
            {
                if (first_result != null)
                    first_result.Close();
            }

            // Count of values appended, which can span several devices stamped at the same second.
            return query_row;
        }

        public int queryDeviceParameterDatas(String table_name, String param_name, String mac, DateTime time, ref List<String> result_string_list)
        {
            // Returned unchanged by every refusal path below.
            int query_row = 0;
            //生成查询命令
            MySqlCommand first_commander = null;

            // Works only on an already open shared connection.
            if (DatabaseConnection == null)
                return query_row;
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // After this reset the next call, to any overload, stops at the null check.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_row;
            }
            // Guards the concatenated column name; table_name gets no such test and is only
            // searched for family fragments.
            if (param_name != null && !Regex.IsMatch(param_name, @"^\w+$"))
                return query_row;
            //第一步，查询并读取第一个数据点

            //主控
            if (table_name.Contains("mc"))
            {
                // Family order again decides: a name containing "mc" never reaches the fp, m8 or
                // later branches.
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
                        // The command mixes a bound @mac with an inlined timestamp literal in one
                        // WHERE clause; both conditions must hold for a row to match.
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //防火装置
            else if (table_name.Contains("fp"))
            {
                // Exact-name list shared in content with the other two overloads.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //八回路
            else if (table_name.Contains("m8"))
            {
                // Accepts only zone suffixes 1 to 8 for each per-zone column.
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
                        first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                        break;
                    default:
                        return query_row;
                }
            }
            //插座
            else if (table_name.Contains("poe"))
            {
                // Fixed names break out; other names need a channel fragment from the default
                // case.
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
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_signed_")) &&
                            (!param_name.Contains("channel_display_")) &&
                            (!param_name.Contains("channel_class_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_excontrol_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_fai_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                // One command for both accepted cases, with the same two-condition WHERE clause as
                // the other families.
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //pdu
            else if (table_name.Contains("pdu"))
            {
                // Fixed pdu names, then the ten pdu channel fragments in the default case.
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
                        if ((!param_name.Contains("channel_name_")) &&
                            (!param_name.Contains("channel_activeenergy_")) &&
                            (!param_name.Contains("channel_pfactor_")) &&
                            (!param_name.Contains("channel_priority_")) &&
                            (!param_name.Contains("channel_enable_")) &&
                            (!param_name.Contains("channel_voltage_")) &&
                            (!param_name.Contains("channel_current_")) &&
                            (!param_name.Contains("channel_power_")) &&
                            (!param_name.Contains("channel_cyclecount_")) &&
                            (!param_name.Contains("channel_output_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd16"))
            {
                // sd16 checked before sd4; fragment tests below match anywhere in the name.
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
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //门传感器
            else if (table_name.Contains("sd4"))
            {
                // Reached only when no earlier fragment is in table_name.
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
                        if ((!param_name.Contains("zone_description_")) &&
                            (!param_name.Contains("voltage_")) &&
                            (!param_name.Contains("current_")) &&
                            (!param_name.Contains("power_")) &&
                            (!param_name.Contains("fai_state_")) &&
                            (!param_name.Contains("zone_status_")))
                            return query_row;

                        break;
                }
                first_commander = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            }
            //出错
            else return query_row;

            // Must follow the branch chain, since first_commander is null until a branch builds
            // it; any refusal has already returned.
            first_commander.Parameters.AddWithValue("@mac", mac);

            MySqlDataReader first_result = null;
            try
            {
                // One open reader per connection, so this must be closed before DatabaseConnection
                // is used again.
                first_result = first_commander.ExecuteReader();

                while (first_result.Read())
                {
                    if (param_name != "date_time")
                    {
                        // NULL values are skipped without counting, keeping the count equal to the
                        // entries appended on success.
                        if (!first_result.IsDBNull(0))
                        {
                            result_string_list.Add(first_result.GetString(0));
                            query_row += 1;
                        }
                    }
                    else
                    {
                        DateTime date_time = first_result.GetDateTime(0);
                        // Same yyyy-MM-dd HH:mm:ss text as the other overloads, with fractional
                        // seconds left out.
                        result_string_list.Add(first_result.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                        query_row += 1;
                    }
                }
                first_result.Close();
            }
            catch (MySqlException er)
            {
                // Only MySqlException is caught here; other exceptions pass through after finally
                // closes the reader.
                printfDatabaseErrorDiary(er.ToString());
                query_row = 0;
            }
            finally
            {
                if (first_result != null)
                    first_result.Close();
            }

            // Values appended for that device at that second, or 0 after a refusal or a logged
            // error.
            return query_row;
        }
    }


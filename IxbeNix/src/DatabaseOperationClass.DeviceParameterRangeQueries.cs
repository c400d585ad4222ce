/*
 * Reads one column of a device readings table for a given mac, either at one whole second or
 * across a time range, and creates, empties and looks up the user_lock_table. Every public method
 * first checks DatabaseConnection and clears it when its state is Closed, then builds one
 * MySqlCommand on that connection. The three query overloads follow one path: validate the table
 * and column names, choose an accepted column list by a marker in the table name, build SQL with
 * the identifiers and times as text and mac as the only bound parameter, and append each row's
 * value to the caller's list. The lock-table methods return byte codes from eAmpErrorCode instead
 * of counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MySql.Data.MySqlClient;
using System.Web.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.ServiceProcess;
using System.Threading;
using System.Management.Instrumentation;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using static System.Resources.ResXFileRef;
using System.Linq.Expressions;
using System.Web;
using System.Collections.Concurrent;
using System.Security;
using System.Management;
using MySqlX.XDevAPI.Relational;

using Novell.Directory.Ldap;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ListView;
using Microsoft.VisualBasic.ApplicationServices;


public partial class DatabaseOperationClass
{
    //============================================================================
    // DeviceParameterData

    private static bool isSafeIdentifier(String name)
    {
        // Accepts only ASCII letters, digits, '_', '$' and '.', with at least one character; null
        // and the empty string fail. table_name and param_name are concatenated into the SQL text,
        // so every query method checks both with this before building a command.
        return name != null && Regex.IsMatch(name, "^[A-Za-z0-9_$.]+$");
    }

    /// <summary>
    /// Reads one column of one device table for rows with the given mac at exactly the given
    /// second. Returns the number of values appended to result_string_list. 0 covers no connection,
    /// a closed connection, a rejected table or column name, no matching rows and a query error.
    /// </summary>
    public Int32 queryDeviceParameterDatas(String table_name, string param_name, String mac, DateTime time, ref List<string> result_string_list)
    {
        // Serves as the return value. Every early exit below returns it while it is still 0, and
        // the read loop raises it once for each string appended.
        Int32 query_count = 0;
        // Stays null until a branch accepts both names. Every path that leaves it null returns
        // before AddWithValue, so that call never runs on a null command.
        MySqlCommand command = null;

        // Tested before State is read, because reading State through a null reference would throw.
        if (DatabaseConnection == null) return query_count;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            // Only the Closed state is treated as a lost connection; other states go on to the
            // query. Setting DatabaseConnection to null here makes later calls in this class
            // return at the null check until it is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;

            // Returns 0, the same value as an empty result, so from the return alone a caller sees
            // a lost connection only as no data.
            return query_count;
        }

        // This runs before the Contains calls below, so a null table_name or param_name returns 0
        // instead of throwing there.
        if (isSafeIdentifier(table_name) == false || isSafeIdentifier(param_name) == false) return query_count;

        // Branches are tried in this order with Contains, so a table takes the column list of the
        // first marker found anywhere in its name, not of its prefix. A name holding both "mc" and
        // "pdu" gets the mc list. Reordering these branches changes which column list a table
        // gets.
        if (table_name.Contains("mc"))
        {
            // Any column not listed here returns 0 before a command is built.
            switch (param_name)
            {
                // Selecting mac itself returns the bound mac once per matching row. Rows matched
                // by mac = @mac never hold NULL there, so each row adds one string.
                case "mac":
                // date_time is the only column read through the GetDateTime branch of the loop
                // below; every other column goes through GetString.
                case "date_time":
                case "status":
                case "version":
                case "enclosure_temperature":
                case "external_temperature":

                // The current_sense columns are listed one by one. The mc list has no prefix rule,
                // so current_sense5 returns 0.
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

                // group_name is accepted for mc, poe and pdu tables, but an fp, m8, sd16 or sd4
                // table returns 0 for it.
                case "group_name":
                    break;
                default:
                    // Rejected before a command exists, so nothing reaches the server.
                    return query_count;
            }
            // The time goes into the SQL text, not a parameter. The format writes a four-digit
            // year, a 24-hour clock and whole seconds, so fractional seconds are dropped and the
            // equality only matches rows stored at that whole second.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("fp"))
        {
            // Case labels compare exactly and with case. Output_Voltage passes isSafeIdentifier
            // but returns 0 here, and every name is accepted only in the spelling its label has.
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
                    // fp has no default prefix tests like poe, pdu, sd16 and sd4, so only a name
                    // written out in this list gets through.
                    break;
                default:
                    return query_count;
            }
            // The statement text is the same in every branch; only the accepted columns differ. A
            // change to the query has to be repeated in each branch of each overload.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("m8"))
        {
            // Only indices 1 to 8 are accepted for each group here. sd16 and sd4 take any suffix
            // after the prefix instead.
            switch (param_name)
            {
                // The m8 list holds no group_name, status or state entry, and no default prefix
                // tests, so only these fixed names pass.
                case "mac":
                case "date_time":
                case "version":

                // Each numbered group has eight labels in each of the three overloads, so widening
                // a group means adding labels in all three.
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
                    return query_count;
            }
            // Several rows stored at the same second for this mac each add one value, so the count
            // can exceed 1 even for an exact time.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
        {
            // The fixed names are tried first; any other name falls through to the prefix tests in
            // default.
            switch (param_name)
            {
                // mac and date_time appear in every marker's list, so they can be read from any
                // table whose name holds a marker.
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
                    // Any name holding one of these channel prefixes anywhere passes, with any
                    // suffix, not only a channel number. The character check before this switch is
                    // what limits the rest of the name.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        // The nested ifs reach the return only when every Contains is false, so
                        // together they accept a name holding any one of the twelve prefixes. For
                        // example, channel_voltage_3 passes the first seven tests into the next
                        // block; the eighth finds channel_voltage_, skips the rest and reaches
                        // break.
                        if (param_name.Contains("channel_signed_") == false)
                        {
                            if (param_name.Contains("channel_display_") == false)
                            {
                                if (param_name.Contains("channel_class_") == false)
                                {
                                    if (param_name.Contains("channel_priority_") == false)
                                    {
                                        if (param_name.Contains("channel_enable_") == false)
                                        {
                                            if (param_name.Contains("channel_excontrol_") == false)
                                            {
                                                if (param_name.Contains("channel_voltage_") == false)
                                                {
                                                    if (param_name.Contains("channel_current_") == false)
                                                    {
                                                        if (param_name.Contains("channel_power_") == false)
                                                        {
                                                            if (param_name.Contains("channel_output_") == false)
                                                            {
                                                                if (param_name.Contains("channel_fai_") == false)
                                                                {
                                                                    // Reached only by a name that holds none of the
                                                                    // twelve prefixes, such as status2, which passes the
                                                                    // character check but returns 0 here.
                                                                    return query_count;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached by a fixed name or by a name that holds a prefix; both lead to the
                    // same statement.
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("pdu"))
        {
            // pdu shares channel_name_, channel_priority_, channel_enable_, channel_voltage_,
            // channel_current_, channel_power_ and channel_output_ with poe. It lacks
            // channel_signed_, channel_display_, channel_class_, channel_excontrol_ and
            // channel_fai_, and adds channel_activeenergy_, channel_pfactor_ and
            // channel_cyclecount_.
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
                    // As for poe, any name holding one of these channel prefixes anywhere passes
                    // with any suffix. Only the character check limits the rest.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        // Ten prefixes in all, joined into an OR by the same nesting as the poe
                        // chain.
                        if (param_name.Contains("channel_activeenergy_") == false)
                        {
                            if (param_name.Contains("channel_pfactor_") == false)
                            {
                                if (param_name.Contains("channel_priority_") == false)
                                {
                                    if (param_name.Contains("channel_enable_") == false)
                                    {
                                        if (param_name.Contains("channel_voltage_") == false)
                                        {
                                            if (param_name.Contains("channel_current_") == false)
                                            {
                                                if (param_name.Contains("channel_power_") == false)
                                                {
                                                    if (param_name.Contains("channel_cyclecount_") == false)
                                                    {
                                                        if (param_name.Contains("channel_output_") == false)
                                                        {
                                                            // For example, channel_fai_1 reaches this return on
                                                            // a pdu table, although a poe table accepts it.
                                                            return query_count;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))
        {
            // sd16 and sd4 use identical lists, and neither marker contains the other, so their
            // order matters only against the earlier markers. A name holding both mc and sd16
            // takes the mc list.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                // state is accepted here and status is not, the reverse of the mc, poe and pdu
                // lists.
                case "state":
                case "temperature":
                case "humidity":

                // event1 and event2 are the only event columns here. event3 returns 0, although a
                // pdu table accepts it.
                case "event1":
                case "event2":
                    break;
                default:
                    // "voltage_", "current_" and "power_" also occur inside longer names such as
                    // power_ready_1, so any column name containing them passes, not only numbered
                    // ones.
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            // control_input_1 holds none of the six prefixes, so
                                            // it returns 0 here, while an m8 table accepts it.
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))
        {
            // Same fixed names and prefixes as the sd16 list, so the two markers accept exactly
            // the same columns.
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
                    // Same rule as sd16: a prefix found anywhere in the name is enough, whatever
                    // follows it.
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            // For example, voltage_9 passes here, although an m8
                                            // table rejects it.
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time = '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        }
        else
        {
            // A table name holding none of the markers returns 0 without touching the database.
            return query_count;
        }

        // Only mac is sent as a bound parameter. Table, column, times and sort order are already
        // part of the SQL text.
        command.Parameters.AddWithValue("@mac", mac);

        try
        {
            // Only MySqlException is caught below; an exception of any other type from running or
            // reading the command reaches the caller.
            MySqlDataReader Reader = command.ExecuteReader();

            // The statement selects a single column, so every read uses ordinal 0.
            while (Reader.Read())
            {
                // date_time is read as a DateTime and written back in the same pattern the queries
                // use, so returned times have the text form the comparisons expect. Other columns
                // skip NULL values, so query_count can be lower than the number of matching rows.
                // It always equals the number of strings appended.
                if (param_name != "date_time")
                {
                    // A NULL in this column is skipped without appending, so the list gets no
                    // placeholder for that row.
                    if (Reader.IsDBNull(0) == false)
                    {
                        // Results are appended. The list is not cleared first, so entries already
                        // in it stay, and query_count counts only this call's additions.
                        result_string_list.Add(Reader.GetString(0));
                        query_count++;
                    }
                }
                else
                {
                    Reader.GetDateTime(0);
                    // Needs no NULL check: the rows are filtered by a comparison on date_time,
                    // which a NULL value never satisfies, so every returned date_time holds a
                    // value.
                    result_string_list.Add(Reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    // date_time rows are counted without a NULL test, so for this column the count
                    // equals the number of rows matched.
                    query_count++;
                }
            }
            // MySql.Data allows one open reader per connection, so this reader has to be closed
            // before DatabaseConnection runs another command.
            Reader.Close();
        }
        catch (MySqlException err)
        {
            // On a query error the return is reset to 0, but any strings appended before the error
            // stay in result_string_list.
            printfDatabaseErrorDiary(err.ToString());
            query_count = 0;
        }

        // A return of 0 can mean no data, no connection, a rejected name or a failed query; the
        // count alone does not tell these apart.
        return query_count;
    }


    /// <summary>
    /// Range form of the single-time read. BETWEEN includes both ends, rows come in ascending
    /// date_time order, and a start later than the end matches no rows and returns 0.
    /// </summary>
    public Int32 queryDeviceParameterDatas(String table_name, string param_name, String mac, DateTime start_time, DateTime end_time, ref List<string> result_string_list)
    {
        // As in the single-time overload, 0 covers every early exit, no rows and a query error;
        // otherwise the value is the number of strings this call appended.
        Int32 query_count = 0;
        MySqlCommand command = null;

        if (DatabaseConnection == null) return query_count;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_count;
        }

        // The identifiers are checked before any branch, so a null table_name returns 0 instead of
        // throwing in Contains.
        if (isSafeIdentifier(table_name) == false || isSafeIdentifier(param_name) == false) return query_count;

        // Uses the same marker order as the single-time overload. The two must stay in step, or
        // one table name would get different column lists from the two reads.
        if (table_name.Contains("mc"))
        {
            switch (param_name)
            {
                // Each branch repeats the single-time overload's list exactly. A column added to
                // one overload is still rejected by the others until it is added there too.
                case "mac":
                // Asking for date_time over a range returns the timestamp of every row stored for
                // this mac in that window, in ascending order.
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
                    return query_count;
            }
            // Both bounds are cut to whole seconds by the format, so a row stored within the last
            // second of end_time is still inside the range.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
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
                    return query_count;
            }
            // When start equals end, this matches only rows at that whole second, the same rows
            // the single-time overload returns, here in ascending order.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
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
                    return query_count;
            }
            // ORDER BY date_time ASC is fixed in this overload. Rows that share one date_time come
            // back in no guaranteed order among themselves.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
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
                    // Same twelve-prefix OR chain as in the single-time overload.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        if (param_name.Contains("channel_signed_") == false)
                        {
                            if (param_name.Contains("channel_display_") == false)
                            {
                                if (param_name.Contains("channel_class_") == false)
                                {
                                    if (param_name.Contains("channel_priority_") == false)
                                    {
                                        if (param_name.Contains("channel_enable_") == false)
                                        {
                                            if (param_name.Contains("channel_excontrol_") == false)
                                            {
                                                if (param_name.Contains("channel_voltage_") == false)
                                                {
                                                    if (param_name.Contains("channel_current_") == false)
                                                    {
                                                        if (param_name.Contains("channel_power_") == false)
                                                        {
                                                            if (param_name.Contains("channel_output_") == false)
                                                            {
                                                                if (param_name.Contains("channel_fai_") == false)
                                                                {
                                                                    // Returns 0 before any command is built, like every
                                                                    // rejecting path.
                                                                    return query_count;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            // The bounds are formatted without any time-zone conversion, so start_time and
            // end_time must be on the same clock as the stored date_time values.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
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
                    // Same ten pdu prefixes as in the single-time overload.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        if (param_name.Contains("channel_activeenergy_") == false)
                        {
                            if (param_name.Contains("channel_pfactor_") == false)
                            {
                                if (param_name.Contains("channel_priority_") == false)
                                {
                                    if (param_name.Contains("channel_enable_") == false)
                                    {
                                        if (param_name.Contains("channel_voltage_") == false)
                                        {
                                            if (param_name.Contains("channel_current_") == false)
                                            {
                                                if (param_name.Contains("channel_power_") == false)
                                                {
                                                    if (param_name.Contains("channel_cyclecount_") == false)
                                                    {
                                                        if (param_name.Contains("channel_output_") == false)
                                                        {
                                                            return query_count;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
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
                    // Contains searches anywhere in the name, so channel_power_1 passes here
                    // through the power_ test.
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            // zone_status_ is the last test; a name that fails all
                                            // six returns 0.
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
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
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        }
        else
        {
            // No marker in table_name means no query runs and 0 is returned.
            return query_count;
        }

        // As in the other overloads, only mac is bound; the times are literal text in the query.
        command.Parameters.AddWithValue("@mac", mac);

        try
        {
            // Only MySqlException is caught; other exception types reach the caller.
            MySqlDataReader Reader = command.ExecuteReader();

            // Rows arrive in ascending order, so the new entries run from earliest to latest,
            // after any entries the list already held.
            while (Reader.Read())
            {
                // Only the date_time column is reformatted; every other column is taken as
                // GetString returns it.
                if (param_name != "date_time")
                {
                    if (Reader.IsDBNull(0) == false)
                    {
                        result_string_list.Add(Reader.GetString(0));
                        query_count++;
                    }
                }
                else
                {
                    Reader.GetDateTime(0);
                    // The pattern is fixed-width from year to second, so these strings sort as
                    // text in the same order as the times they hold.
                    result_string_list.Add(Reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    query_count++;
                }
            }
            Reader.Close();
        }
        catch (MySqlException err)
        {
            // Strings appended before the error stay in result_string_list, though 0 is returned.
            printfDatabaseErrorDiary(err.ToString());
            // 0 is returned even when some rows were read, so the caller cannot learn how many
            // strings this call added.
            query_count = 0;
        }

        return query_count;
    }


    /// <summary>
    /// Range read with a caller-chosen order. The same column lists and identifier checks apply as
    /// in the other overloads.
    /// </summary>
    public Int32 queryDeviceParameterDatas(String table_name, string param_name, String mac, DateTime start_time, DateTime end_time, String sort, ref List<string> result_string_list)
    {
        // Returns the number of strings appended, or 0 on any rejection or failure, as the other
        // two overloads do.
        Int32 query_count = 0;
        MySqlCommand command = null;

        if (DatabaseConnection == null) return query_count;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_count;
        }

        // sort is concatenated into ORDER BY, so this switch is what keeps it to the two keywords.
        // The match is exact and case-sensitive: "asc", null or anything else returns 0 before any
        // command is built.
        switch (sort)
        {
            // Only these two uppercase strings pass. MySQL itself would accept lowercase, but this
            // switch rejects it.
            case "ASC":
            case "DESC":
                break;
            default:
                // Checked right after the connection test and before any name check; a null sort
                // also lands here.
                return query_count;
        }

        // Runs after the sort check, so an invalid sort returns 0 even when the names are valid.
        if (isSafeIdentifier(table_name) == false || isSafeIdentifier(param_name) == false) return query_count;

        // Same marker order and column lists as the other overloads. sort changes only the
        // direction of the rows, not which rows match.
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
                    return query_count;
            }
            // Rows are ordered by date_time only, so the list order follows sort. DESC gives the
            // newest reading first.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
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
                    return query_count;
            }
            // Only a sort string that passed the switch reaches the SQL text, so the ORDER BY
            // always ends in ASC or DESC.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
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
                    return query_count;
            }
            // With DESC, the first string this call appends is the latest reading in the range.
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
        }
        else if (table_name.Contains("poe"))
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
                    // Same twelve poe prefixes as in the other overloads.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        if (param_name.Contains("channel_signed_") == false)
                        {
                            if (param_name.Contains("channel_display_") == false)
                            {
                                if (param_name.Contains("channel_class_") == false)
                                {
                                    if (param_name.Contains("channel_priority_") == false)
                                    {
                                        if (param_name.Contains("channel_enable_") == false)
                                        {
                                            if (param_name.Contains("channel_excontrol_") == false)
                                            {
                                                if (param_name.Contains("channel_voltage_") == false)
                                                {
                                                    if (param_name.Contains("channel_current_") == false)
                                                    {
                                                        if (param_name.Contains("channel_power_") == false)
                                                        {
                                                            if (param_name.Contains("channel_output_") == false)
                                                            {
                                                                if (param_name.Contains("channel_fai_") == false)
                                                                {
                                                                    return query_count;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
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
                    // Same ten pdu prefixes as in the other overloads.
                    if (param_name.Contains("channel_name_") == false)
                    {
                        if (param_name.Contains("channel_activeenergy_") == false)
                        {
                            if (param_name.Contains("channel_pfactor_") == false)
                            {
                                if (param_name.Contains("channel_priority_") == false)
                                {
                                    if (param_name.Contains("channel_enable_") == false)
                                    {
                                        if (param_name.Contains("channel_voltage_") == false)
                                        {
                                            if (param_name.Contains("channel_current_") == false)
                                            {
                                                if (param_name.Contains("channel_power_") == false)
                                                {
                                                    if (param_name.Contains("channel_cyclecount_") == false)
                                                    {
                                                        if (param_name.Contains("channel_output_") == false)
                                                        {
                                                            return query_count;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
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
                    // Same six prefixes as in the other overloads, matched anywhere in the name.
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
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
                    if (param_name.Contains("zone_description_") == false)
                    {
                        if (param_name.Contains("voltage_") == false)
                        {
                            if (param_name.Contains("current_") == false)
                            {
                                if (param_name.Contains("power_") == false)
                                {
                                    if (param_name.Contains("fai_state_") == false)
                                    {
                                        if (param_name.Contains("zone_status_") == false)
                                        {
                                            return query_count;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort, DatabaseConnection);
        }
        else
        {
            // A table name with no marker returns 0, even though sort and both names passed their
            // checks.
            return query_count;
        }

        // mac is bound here for every branch, so each branch only has to build command.
        command.Parameters.AddWithValue("@mac", mac);

        try
        {
            MySqlDataReader Reader = command.ExecuteReader();

            // Entries are appended in the order sort asked for; the list is not sorted afterwards.
            while (Reader.Read())
            {
                if (param_name != "date_time")
                {
                    if (Reader.IsDBNull(0) == false)
                    {
                        result_string_list.Add(Reader.GetString(0));
                        query_count++;
                    }
                }
                else
                {
                    Reader.GetDateTime(0);
                    result_string_list.Add(Reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    query_count++;
                }
            }
            Reader.Close();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            query_count = 0;
        }

        return query_count;
    }

    //============================================================================
    // Lock Table

    // user_lock_table
    public byte createUserLockTable()
    {
        // Starts as AMP_ERROR_SYSTEM so a missing or closed connection returns that code without
        // running the query.
        byte result = (byte)eAmpErrorCode.AMP_ERROR_SYSTEM;

        // AMP_ERROR_SYSTEM is returned both for no connection and for a Closed one; the Closed
        // case also clears DatabaseConnection.
        if (DatabaseConnection == null) return result;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        String query;
        MySqlCommand command;

        // One row per user, since user_name is the primary key. CREATE TABLE without IF NOT EXISTS
        // fails when the table already exists, which returns AMP_ERROR_DB_QUERY_FAIL.
        // isUserLockTable can tell beforehand whether it exists. Names longer than 64 characters
        // are rejected or cut depending on the server's SQL mode.
        query = "create table user_lock_table(user_name varchar(64), error_count int, lock_date_time datetime, lock_flag tinyint, lock_period int, primary key(user_name))";
        // As the primary key, user_name is NOT NULL in MySQL. The other four columns carry no NOT
        // NULL and accept NULL.
        command = new MySqlCommand(query, DatabaseConnection);

        try
        {
            // On success the byte is the row count the server reports, not an eAmpErrorCode
            // member. For a CREATE TABLE MySQL reports 0 rows.
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            // Any server error, such as an existing table or a missing privilege, lands here.
            result = (byte)eAmpErrorCode.AMP_ERROR_DB_QUERY_FAIL;
            return result;
        }

        return result;
    }

    /// <summary>
    /// Removes every row of user_lock_table and keeps its structure. MySQL commits a TRUNCATE
    /// implicitly, so a rollback cannot undo it. A missing table gives a server error and
    /// AMP_ERROR_DB_QUERY_FAIL.
    /// </summary>
    public byte truncateUserLockTable()
    {
        // Same starting code and connection handling as createUserLockTable.
        byte result = (byte)eAmpErrorCode.AMP_ERROR_SYSTEM;

        if (DatabaseConnection == null) return result;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        String query;
        MySqlCommand command;

        // TRUNCATE in MySQL needs the DROP privilege on the table; without it, the server error
        // gives AMP_ERROR_DB_QUERY_FAIL.
        query = "truncate table user_lock_table";
        command = new MySqlCommand(query, DatabaseConnection);

        try
        {
            // The count is cast to a byte, which keeps only its low eight bits in an unchecked
            // context: a count of 300 would become 44. MySQL reports 0 rows for a TRUNCATE.
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            result = (byte)eAmpErrorCode.AMP_ERROR_DB_QUERY_FAIL;
            return result;
        }

        return result;
    }

    // user_lock_table 존재 여부
    public byte isUserLockTable()
    {
        // Returns AMP_EVENT_SUCCESS only when a table named exactly user_lock_table exists in the
        // connection's current database. A query error gives AMP_ERROR_DB_QUERY_FAIL; everything
        // else leaves AMP_ERROR_SYSTEM.
        byte result = (byte)eAmpErrorCode.AMP_ERROR_SYSTEM;

        if (DatabaseConnection == null) return result;         // Database Connection이 되지 않았음.
        else if (DatabaseConnection.State == ConnectionState.Closed)      // Database Connection이 되지 않았음.
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        String query;
        MySqlCommand command;

        // In LIKE, '_' matches any single character, so this pattern can also match a name such as
        // userXlock_table. The exact string comparison below is what confirms the table itself.
        query = "show tables like 'user_lock_table'";
        // SHOW TABLES lists only the tables of the connection's current database, so a table of
        // this name in another schema is not found.
        command = new MySqlCommand(query, DatabaseConnection);

        try
        {
            MySqlDataReader Reader = command.ExecuteReader();

            // No row means no table by that pattern; result keeps its starting value.
            if (Reader.Read())
            {
                if (Reader.IsDBNull(0) == false)
                {
                    // Only the first row is checked. If the table is absent, result stays
                    // AMP_ERROR_SYSTEM. That is the same code returned when there is no
                    // connection, so a caller cannot tell the two cases apart from the return
                    // value.
                    if (Reader.GetString(0) == "user_lock_table")
                    {
                        result = (byte)eAmpErrorCode.AMP_EVENT_SUCCESS;
                    }
                }
            }
            // Runs on both the found and the not-found paths, so the reader is closed before any
            // normal return.
            Reader.Close();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            // Returned straight away so the code reports the query failure rather than the table's
            // absence.
            result = (byte)eAmpErrorCode.AMP_ERROR_DB_QUERY_FAIL;
            return result;
        }

        return result;
    }
}

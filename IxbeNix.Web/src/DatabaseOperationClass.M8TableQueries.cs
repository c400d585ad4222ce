/*
 * Reads M8 monitoring records for one MAC address from a numbered table named "m8_<n>_table" over
 * the shared DatabaseConnection, and maps each row's 67 columns onto M8TablexClass objects. Three
 * overloads share one column list and one mapping: the first returns every row in a time window,
 * oldest first; the second returns every row in a caller-chosen order; the third fills a single
 * caller-supplied object for one exact timestamp. Each overload returns 0 and leaves
 * DatabaseConnection null when it finds the connection closed, so every later call returns 0 at
 * the null check until the connection is assigned again. Failures of type MySqlException are
 * passed to printfDatabaseErrorDiary and reported as a zero return.
 */
using System;
using System.Data;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    // query
    public int queryM8TablexData(int table_num,
        string mac, ref List<M8TablexClass> m8_x_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Number of rows mapped so far, which is also the return value; it stays 0 on every early
        // exit and is reset to 0 when the query throws.
        int local = 0;
        M8TablexClass m8_x_struct_class = null;
        // With no connection object there is nothing to query, so the caller gets 0 rows and the
        // list is left untouched.
        if (DatabaseConnection == null)
            return local;
        MySqlDataReader data_reader = null;
        // A closed connection is treated as unusable: the field is cleared so that this call and
        // all later calls return 0 at the null check until the field is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return local;
        }
        // A null MAC skips the query entirely and returns 0, with the list unchanged.
        if (mac != null)
        {
            // The column order here fixes every index used below: 0 is mac, 1 is date_time, 2 is
            // version, then eight groups of eight columns, so slot i of group g is at index 3 + 8g
            // + i. The table name is built from the integer, for example table_num 3 gives
            // m8_3_table. Both window bounds are written as 24-hour text to whole seconds, and
            // BETWEEN includes both ends, so a row stamped exactly at end_time is returned.
            MySqlCommand sql_command = new MySqlCommand("select mac, date_time, version, "
                + "zone_description_1, zone_description_2, zone_description_3, zone_description_4, "
                + "zone_description_5, zone_description_6, zone_description_7, zone_description_8, "
                + "voltage_1, voltage_2, voltage_3, voltage_4, "
                + "voltage_5, voltage_6, voltage_7, voltage_8, "
                + "current_1, current_2, current_3, current_4, "
                + "current_5, current_6, current_7, current_8, "
                + "power_1, power_2, power_3, power_4, "
                + "power_5, power_6, power_7, power_8, "
                + "power_ready_1, power_ready_2, power_ready_3, power_ready_4, "
                + "power_ready_5, power_ready_6, power_ready_7, power_ready_8, "
                + "control_input_1, control_input_2, control_input_3, control_input_4, "
                + "control_input_5, control_input_6, control_input_7, control_input_8, "
                + "fai_state_1, fai_state_2, fai_state_3, fai_state_4, "
                + "fai_state_5, fai_state_6, fai_state_7, fai_state_8, "
                + "zone_status_1, zone_status_2, zone_status_3, zone_status_4, "
                + "zone_status_5, zone_status_6, zone_status_7, zone_status_8 "
                + "from m8_" + table_num + "_table "
                + "where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss")
                + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' "
                + "order by date_time ASC", DatabaseConnection);
            // The MAC is bound as a parameter instead of being concatenated into the text, so its
            // content cannot change the shape of the statement.
            sql_command.Parameters.AddWithValue("@mac", mac);
            try
            {
                // Running the reader inside the try lets a MySqlException raised while executing
                // or while reading rows go to the catch below.
                data_reader = sql_command.ExecuteReader();
                // One M8TablexClass is built for each row, in date_time ascending order as the
                // ORDER BY requests.
                while (data_reader.Read())
                {
                    // A fresh object is needed for each row because the list keeps references;
                    // reusing one would make every entry point to the last row. The indexing below
                    // relies on the constructor providing arrays with at least eight slots.
                    m8_x_struct_class = new M8TablexClass();
                    // GetString and GetDateTime are read by position, so adding or reordering
                    // columns in the select text means shifting every index below to match.
                    m8_x_struct_class.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    // The DateTime value is read as returned by the reader, with no time zone
                    // conversion applied.
                    m8_x_struct_class.DateTime = data_reader.GetDateTime(1);
                    m8_x_struct_class.Version = data_reader.GetString(2);
                    // ZoneDescription is group 0, so its eight slots take columns 3 through 10.
                    m8_x_struct_class.ZoneDescription[0] = data_reader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = data_reader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = data_reader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = data_reader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = data_reader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = data_reader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = data_reader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = data_reader.GetString(10);
                    // Voltage is group 1, at columns 11 through 18; all measurement groups are
                    // stored as strings, with no numeric parsing done here.
                    m8_x_struct_class.Voltage[0] = data_reader.GetString(11);
                    m8_x_struct_class.Voltage[1] = data_reader.GetString(12);
                    m8_x_struct_class.Voltage[2] = data_reader.GetString(13);
                    m8_x_struct_class.Voltage[3] = data_reader.GetString(14);
                    m8_x_struct_class.Voltage[4] = data_reader.GetString(15);
                    m8_x_struct_class.Voltage[5] = data_reader.GetString(16);
                    m8_x_struct_class.Voltage[6] = data_reader.GetString(17);
                    m8_x_struct_class.Voltage[7] = data_reader.GetString(18);
                    m8_x_struct_class.Current[0] = data_reader.GetString(19);
                    m8_x_struct_class.Current[1] = data_reader.GetString(20);
                    m8_x_struct_class.Current[2] = data_reader.GetString(21);
                    m8_x_struct_class.Current[3] = data_reader.GetString(22);
                    m8_x_struct_class.Current[4] = data_reader.GetString(23);
                    m8_x_struct_class.Current[5] = data_reader.GetString(24);
                    m8_x_struct_class.Current[6] = data_reader.GetString(25);
                    m8_x_struct_class.Current[7] = data_reader.GetString(26);
                    // Power is group 3, so for example Power[5] comes from column 3 + 24 + 5 = 32.
                    m8_x_struct_class.Power[0] = data_reader.GetString(27);
                    m8_x_struct_class.Power[1] = data_reader.GetString(28);
                    m8_x_struct_class.Power[2] = data_reader.GetString(29);
                    m8_x_struct_class.Power[3] = data_reader.GetString(30);
                    m8_x_struct_class.Power[4] = data_reader.GetString(31);
                    m8_x_struct_class.Power[5] = data_reader.GetString(32);
                    m8_x_struct_class.Power[6] = data_reader.GetString(33);
                    m8_x_struct_class.Power[7] = data_reader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = data_reader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = data_reader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = data_reader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = data_reader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = data_reader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = data_reader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = data_reader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = data_reader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = data_reader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = data_reader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = data_reader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = data_reader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = data_reader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = data_reader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = data_reader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = data_reader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = data_reader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = data_reader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = data_reader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = data_reader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = data_reader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = data_reader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = data_reader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = data_reader.GetString(58);
                    // ZoneStatus is group 7, the last one, ending at column 3 + 56 + 7 = 66, the
                    // final selected column.
                    m8_x_struct_class.ZoneStatus[0] = data_reader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = data_reader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = data_reader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = data_reader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = data_reader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = data_reader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = data_reader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = data_reader.GetString(66);
                    // Rows are appended after whatever the caller's list already holds; the list
                    // is never cleared here and must not be null.
                    m8_x_struct_class_list.Add(m8_x_struct_class);
                    local++;
                }
                // Closing here ends the normal path; the finally block closes the reader again on
                // both paths.
                data_reader.Close();
            }
            catch (MySqlException exp)
            {
                // The full exception text, including the stack trace, is handed to the error log
                // routine.
                printfDatabaseErrorDiary(exp.ToString());
                // A failed query reports 0 rows even if some rows were already appended to the
                // list before the error, so callers should not trust the list contents after a 0
                // return. Exceptions of types other than MySqlException are not caught here and
                // reach the caller after the finally block runs.
                local = 0;
            }
            finally
            {
                // The reader stays null if ExecuteReader itself threw, so the check keeps Close
                // from being called on nothing.
                if (data_reader != null)
                    data_reader.Close();
            }
        }
        // Returns the number of rows appended, or 0 for no match, a missing or closed connection,
        // a null MAC, or a failed query.
        return local; 
    }
    // query, ordered by the given sort direction
    public int queryM8TablexData(int table_num,
        string mac, string sort, ref List<M8TablexClass> m8_x_struct_class_list)
    {
        // Same return contract as the time-window overload: the count of rows appended, or 0 on
        // any early exit or failure.
        int local = 0;
        M8TablexClass m8_x_struct_class = null;
        if (DatabaseConnection == null)
            return local;
        MySqlDataReader data_reader = null;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return local;
        }
        // The sort word is concatenated straight into the SQL text, so only the two exact keywords
        // are let through; matching is case-sensitive, so "asc" or "Desc" returns 0 without
        // querying.
        switch (sort)
        {
            // ASC and DESC share one path; the validated value is used unchanged in the ORDER BY
            // clause below.
            case "ASC":
            case "DESC":
                break;
            default:
                return local;
        }
        // As in the other overloads, a null MAC means no query and a result of 0.
        if (mac != null)
        {
            // Same 67-column list as the time-window query, so the same index layout applies; the
            // only differences are the missing date filter, which makes every row for the MAC
            // match, and the caller-chosen direction.
            MySqlCommand sql_command = new MySqlCommand("select mac, date_time, version, "
                + "zone_description_1, zone_description_2, zone_description_3, zone_description_4, "
                + "zone_description_5, zone_description_6, zone_description_7, zone_description_8, "
                + "voltage_1, voltage_2, voltage_3, voltage_4, "
                + "voltage_5, voltage_6, voltage_7, voltage_8, "
                + "current_1, current_2, current_3, current_4, "
                + "current_5, current_6, current_7, current_8, "
                + "power_1, power_2, power_3, power_4, "
                + "power_5, power_6, power_7, power_8, "
                + "power_ready_1, power_ready_2, power_ready_3, power_ready_4, "
                + "power_ready_5, power_ready_6, power_ready_7, power_ready_8, "
                + "control_input_1, control_input_2, control_input_3, control_input_4, "
                + "control_input_5, control_input_6, control_input_7, control_input_8, "
                + "fai_state_1, fai_state_2, fai_state_3, fai_state_4, "
                + "fai_state_5, fai_state_6, fai_state_7, fai_state_8, "
                + "zone_status_1, zone_status_2, zone_status_3, zone_status_4, "
                + "zone_status_5, zone_status_6, zone_status_7, zone_status_8 "
                + "from m8_" + table_num + "_table "
                + "where mac = @mac order by date_time " + sort, DatabaseConnection);
            // The MAC is bound as a parameter; only the table number and the checked sort keyword
            // are part of the statement text.
            sql_command.Parameters.AddWithValue("@mac", mac);
            try
            {
                data_reader = sql_command.ExecuteReader();
                // Rows arrive oldest first for ASC and newest first for DESC, and are appended in
                // that order.
                while (data_reader.Read())
                {
                    m8_x_struct_class = new M8TablexClass();
                    m8_x_struct_class.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    m8_x_struct_class.DateTime = data_reader.GetDateTime(1);
                    m8_x_struct_class.Version = data_reader.GetString(2);
                    m8_x_struct_class.ZoneDescription[0] = data_reader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = data_reader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = data_reader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = data_reader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = data_reader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = data_reader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = data_reader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = data_reader.GetString(10);
                    m8_x_struct_class.Voltage[0] = data_reader.GetString(11);
                    m8_x_struct_class.Voltage[1] = data_reader.GetString(12);
                    m8_x_struct_class.Voltage[2] = data_reader.GetString(13);
                    m8_x_struct_class.Voltage[3] = data_reader.GetString(14);
                    m8_x_struct_class.Voltage[4] = data_reader.GetString(15);
                    m8_x_struct_class.Voltage[5] = data_reader.GetString(16);
                    m8_x_struct_class.Voltage[6] = data_reader.GetString(17);
                    m8_x_struct_class.Voltage[7] = data_reader.GetString(18);
                    m8_x_struct_class.Current[0] = data_reader.GetString(19);
                    m8_x_struct_class.Current[1] = data_reader.GetString(20);
                    m8_x_struct_class.Current[2] = data_reader.GetString(21);
                    m8_x_struct_class.Current[3] = data_reader.GetString(22);
                    m8_x_struct_class.Current[4] = data_reader.GetString(23);
                    m8_x_struct_class.Current[5] = data_reader.GetString(24);
                    m8_x_struct_class.Current[6] = data_reader.GetString(25);
                    m8_x_struct_class.Current[7] = data_reader.GetString(26);
                    m8_x_struct_class.Power[0] = data_reader.GetString(27);
                    m8_x_struct_class.Power[1] = data_reader.GetString(28);
                    m8_x_struct_class.Power[2] = data_reader.GetString(29);
                    m8_x_struct_class.Power[3] = data_reader.GetString(30);
                    m8_x_struct_class.Power[4] = data_reader.GetString(31);
                    m8_x_struct_class.Power[5] = data_reader.GetString(32);
                    m8_x_struct_class.Power[6] = data_reader.GetString(33);
                    m8_x_struct_class.Power[7] = data_reader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = data_reader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = data_reader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = data_reader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = data_reader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = data_reader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = data_reader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = data_reader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = data_reader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = data_reader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = data_reader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = data_reader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = data_reader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = data_reader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = data_reader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = data_reader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = data_reader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = data_reader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = data_reader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = data_reader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = data_reader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = data_reader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = data_reader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = data_reader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = data_reader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = data_reader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = data_reader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = data_reader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = data_reader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = data_reader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = data_reader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = data_reader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = data_reader.GetString(66);
                    // Each new object is appended after any existing entries in the caller's list.
                    m8_x_struct_class_list.Add(m8_x_struct_class);
                    local++;
                }
                data_reader.Close();
            }
            catch (MySqlException exp)
            {
                // On failure the count becomes 0, but rows already appended before the exception
                // remain in the list.
                printfDatabaseErrorDiary(exp.ToString());
                local = 0;
            }
            finally
            {
                if (data_reader != null)
                    data_reader.Close();
            }
        }
        return local; 
    }
    // query
    // only one m8 struct data
    public int queryM8TablexData(int table_num,
        string mac, System.DateTime datatime, ref M8TablexClass m8_x_struct_class)
    {
        // Returns 1 when a matching row was copied into the caller's object and 0 otherwise; the
        // object itself is not replaced.
        int local = 0;
        if (DatabaseConnection == null)
            return local;
        MySqlDataReader data_reader = null;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return local;
        }
        // A null MAC returns 0 and leaves the caller's object as it was.
        if (mac != null)
        {
            // The timestamp is matched with equality on its text to whole seconds, so a stored
            // date_time must equal the formatted value exactly; fractional seconds on the argument
            // are dropped by the format. The ORDER BY has no effect on which row is chosen when
            // several rows share the timestamp, since they all tie.
            MySqlCommand sql_command = new MySqlCommand("select mac, date_time, version, "
                + "zone_description_1, zone_description_2, zone_description_3, zone_description_4, "
                + "zone_description_5, zone_description_6, zone_description_7, zone_description_8, "
                + "voltage_1, voltage_2, voltage_3, voltage_4, "
                + "voltage_5, voltage_6, voltage_7, voltage_8, "
                + "current_1, current_2, current_3, current_4, "
                + "current_5, current_6, current_7, current_8, "
                + "power_1, power_2, power_3, power_4, "
                + "power_5, power_6, power_7, power_8, "
                + "power_ready_1, power_ready_2, power_ready_3, power_ready_4, "
                + "power_ready_5, power_ready_6, power_ready_7, power_ready_8, "
                + "control_input_1, control_input_2, control_input_3, control_input_4, "
                + "control_input_5, control_input_6, control_input_7, control_input_8, "
                + "fai_state_1, fai_state_2, fai_state_3, fai_state_4, "
                + "fai_state_5, fai_state_6, fai_state_7, fai_state_8, "
                + "zone_status_1, zone_status_2, zone_status_3, zone_status_4, "
                + "zone_status_5, zone_status_6, zone_status_7, zone_status_8 "
                + "from m8_" + table_num + "_table "
                + "where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")
                + "'order by date_time ASC", DatabaseConnection);
            // Only the MAC is bound as a parameter; the timestamp is already reduced to
            // fixed-format text.
            sql_command.Parameters.AddWithValue("@mac", mac);
            try
            {
                data_reader = sql_command.ExecuteReader();
                // A single Read means only the first matching row is used; any further rows with
                // the same MAC and timestamp are ignored.
                if (data_reader.Read())
                {
                    // Fields are written into the object the caller passed in, so it must be
                    // non-null with its arrays already sized for eight slots; nothing is allocated
                    // here.
                    m8_x_struct_class.MAC_Address = data_reader.GetString(0);
                    data_reader.GetDateTime(1);
                    m8_x_struct_class.DateTime = data_reader.GetDateTime(1);
                    m8_x_struct_class.Version = data_reader.GetString(2);
                    m8_x_struct_class.ZoneDescription[0] = data_reader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = data_reader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = data_reader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = data_reader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = data_reader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = data_reader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = data_reader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = data_reader.GetString(10);
                    m8_x_struct_class.Voltage[0] = data_reader.GetString(11);
                    m8_x_struct_class.Voltage[1] = data_reader.GetString(12);
                    m8_x_struct_class.Voltage[2] = data_reader.GetString(13);
                    m8_x_struct_class.Voltage[3] = data_reader.GetString(14);
                    m8_x_struct_class.Voltage[4] = data_reader.GetString(15);
                    m8_x_struct_class.Voltage[5] = data_reader.GetString(16);
                    m8_x_struct_class.Voltage[6] = data_reader.GetString(17);
                    m8_x_struct_class.Voltage[7] = data_reader.GetString(18);
                    m8_x_struct_class.Current[0] = data_reader.GetString(19);
                    m8_x_struct_class.Current[1] = data_reader.GetString(20);
                    m8_x_struct_class.Current[2] = data_reader.GetString(21);
                    m8_x_struct_class.Current[3] = data_reader.GetString(22);
                    m8_x_struct_class.Current[4] = data_reader.GetString(23);
                    m8_x_struct_class.Current[5] = data_reader.GetString(24);
                    m8_x_struct_class.Current[6] = data_reader.GetString(25);
                    m8_x_struct_class.Current[7] = data_reader.GetString(26);
                    m8_x_struct_class.Power[0] = data_reader.GetString(27);
                    m8_x_struct_class.Power[1] = data_reader.GetString(28);
                    m8_x_struct_class.Power[2] = data_reader.GetString(29);
                    m8_x_struct_class.Power[3] = data_reader.GetString(30);
                    m8_x_struct_class.Power[4] = data_reader.GetString(31);
                    m8_x_struct_class.Power[5] = data_reader.GetString(32);
                    m8_x_struct_class.Power[6] = data_reader.GetString(33);
                    m8_x_struct_class.Power[7] = data_reader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = data_reader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = data_reader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = data_reader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = data_reader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = data_reader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = data_reader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = data_reader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = data_reader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = data_reader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = data_reader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = data_reader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = data_reader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = data_reader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = data_reader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = data_reader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = data_reader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = data_reader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = data_reader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = data_reader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = data_reader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = data_reader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = data_reader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = data_reader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = data_reader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = data_reader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = data_reader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = data_reader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = data_reader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = data_reader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = data_reader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = data_reader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = data_reader.GetString(66);
                    // Set only after all 67 columns have been copied, so a 1 return means every
                    // field was filled from the row.
                    local = 1;
                }
                // When no row matched, the caller's object keeps its previous values and the
                // result stays 0.
                data_reader.Close();
            }
            catch (MySqlException exp)
            {
                // If the error happens partway through the copy, the object may hold a mix of new
                // and old values while the result is 0.
                printfDatabaseErrorDiary(exp.ToString());
                local = 0;
            }
            finally
            {
                if (data_reader != null)
                    data_reader.Close();
            }
        }
        // Returns 1 for a found row, or 0 for no match, a missing or closed connection, a null
        // MAC, or a failed query.
        return local; 
    }
}

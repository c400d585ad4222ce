/*
 * Reads rows of sensor data for one MAC address from a numbered MySQL table named m8_<n>_table and
 * copies each row into M8TablexClass objects through three overloads of queryM8TablexData. The
 * first overload fills a caller-supplied array up to its length, the second appends new objects to
 * a caller-supplied list, and the third fills one object for an exact timestamp. All three run the
 * same guard sequence: a null connection, then a closed connection that gets discarded, then (for
 * the first two) a sort keyword other than ASC or DESC; any of these returns 0. Each then runs the
 * same 67-column select and copies the columns by ordinal, returning how many rows were copied, or
 * 0 after logging a MySqlException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

    public partial class DatabaseOperationClass
    {
        #region 查询 M8_x_Table_Data 表数据
        #region 查询 M8_x_Table
        /// <summary>
        /// Copies rows for one MAC from table m8_&lt;table_num&gt;_table into the caller's existing
        /// array, ordered by date_time in the direction given by sort. The array elements must
        /// already exist, because the loop assigns fields on them rather than creating new objects.
        /// Returns the number of elements written, which is at most the array length; with DESC and
        /// an array of length 1, only the newest row for that MAC is copied.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, string sort, ref M8TablexClass[] m8_x_struct_class_array)
        {
            // Counts copied rows and is also the next array index to write, so the first row goes
            // to element 0.
            int data_num = 0;

            // With no connection object there is nothing to query, so the result is 0 and the
            // array is left untouched.
            if (DatabaseConnection == null) return data_num;

            // A connection object that exists but is closed is not reopened here; it is released
            // and the shared field is cleared.
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                // Clearing the shared field means later calls on this class stop at the null check
                // above and return 0 until something else assigns a new connection.
                DatabaseConnection = null;
                return data_num;
            }

            // sort is concatenated straight into the ORDER BY clause, so only the two exact,
            // case-sensitive keywords are accepted; "asc", "" or null all return 0 without
            // querying.
            if (sort != "ASC" && sort != "DESC") return data_num;

            // A null mac skips the query entirely, so the method returns 0 in that case too.
            if (mac != null)
            {
                // Column order in this select fixes the ordinals used below: mac 0, date_time 1,
                // version 2, then eight columns per group starting at 3. table_num is an int, so
                // for 3 the table name becomes m8_3_table; sort has already been limited to ASC or
                // DESC.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8 " + "from m8_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                // The MAC value is sent as the @mac parameter instead of being spliced into the
                // text, so its contents do not change the shape of the statement.
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    // The reader takes the connection for as long as it is open, which is why it
                    // is closed after the loop before the method returns.
                    MySqlDataReader DataReader = cmd.ExecuteReader();
                    // Every result row is read even after the array is full; rows past the array
                    // length are skipped by the check below instead of ending the loop.
                    while (DataReader.Read())
                    {
                        // Keeps writes inside the array. Example: 10 matching rows and an array of
                        // length 4 fill elements 0 to 3, and rows 5 to 10 are read and dropped, so
                        // the method returns 4.
                        if (data_num < m8_x_struct_class_array.Length)
                        {
                            // Ordinal 0 is mac and ordinal 1 is date_time, which is read as a
                            // DateTime; every other column is read as text with GetString.
                            m8_x_struct_class_array[data_num].MAC_Address = DataReader.GetString(0);
                            m8_x_struct_class_array[data_num].DateTime = DataReader.GetDateTime(1);
                            m8_x_struct_class_array[data_num].Version = DataReader.GetString(2);
                            // Each group of eight columns maps to indexes 0 to 7 in order, so
                            // column zone_description_k lands in index k-1 from ordinal 3+(k-1);
                            // zone_description_8 is ordinal 10 into ZoneDescription[7].
                            m8_x_struct_class_array[data_num].ZoneDescription[0] = DataReader.GetString(3);
                            m8_x_struct_class_array[data_num].ZoneDescription[1] = DataReader.GetString(4);
                            m8_x_struct_class_array[data_num].ZoneDescription[2] = DataReader.GetString(5);
                            m8_x_struct_class_array[data_num].ZoneDescription[3] = DataReader.GetString(6);
                            m8_x_struct_class_array[data_num].ZoneDescription[4] = DataReader.GetString(7);
                            m8_x_struct_class_array[data_num].ZoneDescription[5] = DataReader.GetString(8);
                            m8_x_struct_class_array[data_num].ZoneDescription[6] = DataReader.GetString(9);
                            m8_x_struct_class_array[data_num].ZoneDescription[7] = DataReader.GetString(10);
                            // Voltage takes ordinals 11 to 18; for example, voltage_3 is ordinal
                            // 13 and goes into Voltage[2].
                            m8_x_struct_class_array[data_num].Voltage[0] = DataReader.GetString(11);
                            m8_x_struct_class_array[data_num].Voltage[1] = DataReader.GetString(12);
                            m8_x_struct_class_array[data_num].Voltage[2] = DataReader.GetString(13);
                            m8_x_struct_class_array[data_num].Voltage[3] = DataReader.GetString(14);
                            m8_x_struct_class_array[data_num].Voltage[4] = DataReader.GetString(15);
                            m8_x_struct_class_array[data_num].Voltage[5] = DataReader.GetString(16);
                            m8_x_struct_class_array[data_num].Voltage[6] = DataReader.GetString(17);
                            m8_x_struct_class_array[data_num].Voltage[7] = DataReader.GetString(18);
                            // Current takes ordinals 19 to 26, the group starting right after the
                            // last voltage column.
                            m8_x_struct_class_array[data_num].Current[0] = DataReader.GetString(19);
                            m8_x_struct_class_array[data_num].Current[1] = DataReader.GetString(20);
                            m8_x_struct_class_array[data_num].Current[2] = DataReader.GetString(21);
                            m8_x_struct_class_array[data_num].Current[3] = DataReader.GetString(22);
                            m8_x_struct_class_array[data_num].Current[4] = DataReader.GetString(23);
                            m8_x_struct_class_array[data_num].Current[5] = DataReader.GetString(24);
                            m8_x_struct_class_array[data_num].Current[6] = DataReader.GetString(25);
                            m8_x_struct_class_array[data_num].Current[7] = DataReader.GetString(26);
                            // Power takes ordinals 27 to 34.
                            m8_x_struct_class_array[data_num].Power[0] = DataReader.GetString(27);
                            m8_x_struct_class_array[data_num].Power[1] = DataReader.GetString(28);
                            m8_x_struct_class_array[data_num].Power[2] = DataReader.GetString(29);
                            m8_x_struct_class_array[data_num].Power[3] = DataReader.GetString(30);
                            m8_x_struct_class_array[data_num].Power[4] = DataReader.GetString(31);
                            m8_x_struct_class_array[data_num].Power[5] = DataReader.GetString(32);
                            m8_x_struct_class_array[data_num].Power[6] = DataReader.GetString(33);
                            m8_x_struct_class_array[data_num].Power[7] = DataReader.GetString(34);
                            // PowerReady takes ordinals 35 to 42.
                            m8_x_struct_class_array[data_num].PowerReady[0] = DataReader.GetString(35);
                            m8_x_struct_class_array[data_num].PowerReady[1] = DataReader.GetString(36);
                            m8_x_struct_class_array[data_num].PowerReady[2] = DataReader.GetString(37);
                            m8_x_struct_class_array[data_num].PowerReady[3] = DataReader.GetString(38);
                            m8_x_struct_class_array[data_num].PowerReady[4] = DataReader.GetString(39);
                            m8_x_struct_class_array[data_num].PowerReady[5] = DataReader.GetString(40);
                            m8_x_struct_class_array[data_num].PowerReady[6] = DataReader.GetString(41);
                            m8_x_struct_class_array[data_num].PowerReady[7] = DataReader.GetString(42);
                            // ControlInput takes ordinals 43 to 50.
                            m8_x_struct_class_array[data_num].ControlInput[0] = DataReader.GetString(43);
                            m8_x_struct_class_array[data_num].ControlInput[1] = DataReader.GetString(44);
                            m8_x_struct_class_array[data_num].ControlInput[2] = DataReader.GetString(45);
                            m8_x_struct_class_array[data_num].ControlInput[3] = DataReader.GetString(46);
                            m8_x_struct_class_array[data_num].ControlInput[4] = DataReader.GetString(47);
                            m8_x_struct_class_array[data_num].ControlInput[5] = DataReader.GetString(48);
                            m8_x_struct_class_array[data_num].ControlInput[6] = DataReader.GetString(49);
                            m8_x_struct_class_array[data_num].ControlInput[7] = DataReader.GetString(50);
                            // FAI_State takes ordinals 51 to 58.
                            m8_x_struct_class_array[data_num].FAI_State[0] = DataReader.GetString(51);
                            m8_x_struct_class_array[data_num].FAI_State[1] = DataReader.GetString(52);
                            m8_x_struct_class_array[data_num].FAI_State[2] = DataReader.GetString(53);
                            m8_x_struct_class_array[data_num].FAI_State[3] = DataReader.GetString(54);
                            m8_x_struct_class_array[data_num].FAI_State[4] = DataReader.GetString(55);
                            m8_x_struct_class_array[data_num].FAI_State[5] = DataReader.GetString(56);
                            m8_x_struct_class_array[data_num].FAI_State[6] = DataReader.GetString(57);
                            m8_x_struct_class_array[data_num].FAI_State[7] = DataReader.GetString(58);
                            // ZoneStatus takes ordinals 59 to 66, the last of the 67 selected
                            // columns.
                            m8_x_struct_class_array[data_num].ZoneStatus[0] = DataReader.GetString(59);
                            m8_x_struct_class_array[data_num].ZoneStatus[1] = DataReader.GetString(60);
                            m8_x_struct_class_array[data_num].ZoneStatus[2] = DataReader.GetString(61);
                            m8_x_struct_class_array[data_num].ZoneStatus[3] = DataReader.GetString(62);
                            m8_x_struct_class_array[data_num].ZoneStatus[4] = DataReader.GetString(63);
                            m8_x_struct_class_array[data_num].ZoneStatus[5] = DataReader.GetString(64);
                            m8_x_struct_class_array[data_num].ZoneStatus[6] = DataReader.GetString(65);
                            m8_x_struct_class_array[data_num].ZoneStatus[7] = DataReader.GetString(66);
                            // Incremented only after all fields of the element are set, so the
                            // count includes only elements that were filled completely.
                            data_num++;
                        }
                    }
                    // Closing the reader frees the connection for the next command on this
                    // connection.
                    DataReader.Close();
                }
                catch (MySqlException ex)
                {
                    // The full exception text goes to the database error log.
                    printfDatabaseErrorDiary(ex.ToString());
                    // On failure the result is forced to 0, but elements already filled before the
                    // error keep their new values; callers should use the return value, not the
                    // array contents, to know what is valid.
                    data_num = 0;
                }
            }

            // Either the number of array elements written or 0 when a guard failed, the MAC
            // matched no rows, or the query threw.
            return data_num;
        }

        /// <summary>
        /// Same query as the array overload, but each row becomes a new M8TablexClass appended to
        /// the caller's list, so there is no capacity limit. The list is not cleared first: calling
        /// twice with the same arguments leaves both result sets in it, and the return value counts
        /// only the rows added by this call.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, string sort, ref List<M8TablexClass> m8_x_struct_class_list)
        {
            int data_num = 0;
            // Reassigned to a new object for every row, so each list entry is a separate instance
            // rather than one object overwritten repeatedly.
            M8TablexClass m8_x_struct_class = null;

            // Same guard order as the array overload: null connection, then closed connection,
            // then the sort keyword, each returning 0 without touching the list.
            if (DatabaseConnection == null) return data_num;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return data_num;
            }

            // Only "ASC" or "DESC" reach the query, because the value is appended directly after
            // "order by date_time".
            if (sort != "ASC" && sort != "DESC") return data_num;

            if (mac != null)
            {
                // Same 67-column select as the array overload, so the ordinal mapping below
                // matches it column for column.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8 " + "from m8_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                // mac is bound as a parameter; table_num is an int and sort has already been
                // checked, so they are the only parts concatenated into the text.
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    // The reader stays open until it is closed below.
                    MySqlDataReader DataReader = cmd.ExecuteReader();
                    while (DataReader.Read())
                    {
                        // The new object is expected to create its own eight-slot arrays, since
                        // the lines below index them directly without allocating them.
                        m8_x_struct_class = new M8TablexClass();
                        // Field mapping matches the array overload: ordinals 0 to 2 for mac,
                        // date_time and version, then groups of eight from ordinal 3.
                        m8_x_struct_class.MAC_Address = DataReader.GetString(0);
                        m8_x_struct_class.DateTime = DataReader.GetDateTime(1);
                        m8_x_struct_class.Version = DataReader.GetString(2);
                        m8_x_struct_class.ZoneDescription[0] = DataReader.GetString(3);
                        m8_x_struct_class.ZoneDescription[1] = DataReader.GetString(4);
                        m8_x_struct_class.ZoneDescription[2] = DataReader.GetString(5);
                        m8_x_struct_class.ZoneDescription[3] = DataReader.GetString(6);
                        m8_x_struct_class.ZoneDescription[4] = DataReader.GetString(7);
                        m8_x_struct_class.ZoneDescription[5] = DataReader.GetString(8);
                        m8_x_struct_class.ZoneDescription[6] = DataReader.GetString(9);
                        m8_x_struct_class.ZoneDescription[7] = DataReader.GetString(10);
                        m8_x_struct_class.Voltage[0] = DataReader.GetString(11);
                        m8_x_struct_class.Voltage[1] = DataReader.GetString(12);
                        m8_x_struct_class.Voltage[2] = DataReader.GetString(13);
                        m8_x_struct_class.Voltage[3] = DataReader.GetString(14);
                        m8_x_struct_class.Voltage[4] = DataReader.GetString(15);
                        m8_x_struct_class.Voltage[5] = DataReader.GetString(16);
                        m8_x_struct_class.Voltage[6] = DataReader.GetString(17);
                        m8_x_struct_class.Voltage[7] = DataReader.GetString(18);
                        m8_x_struct_class.Current[0] = DataReader.GetString(19);
                        m8_x_struct_class.Current[1] = DataReader.GetString(20);
                        m8_x_struct_class.Current[2] = DataReader.GetString(21);
                        m8_x_struct_class.Current[3] = DataReader.GetString(22);
                        m8_x_struct_class.Current[4] = DataReader.GetString(23);
                        m8_x_struct_class.Current[5] = DataReader.GetString(24);
                        m8_x_struct_class.Current[6] = DataReader.GetString(25);
                        m8_x_struct_class.Current[7] = DataReader.GetString(26);
                        m8_x_struct_class.Power[0] = DataReader.GetString(27);
                        m8_x_struct_class.Power[1] = DataReader.GetString(28);
                        m8_x_struct_class.Power[2] = DataReader.GetString(29);
                        m8_x_struct_class.Power[3] = DataReader.GetString(30);
                        m8_x_struct_class.Power[4] = DataReader.GetString(31);
                        m8_x_struct_class.Power[5] = DataReader.GetString(32);
                        m8_x_struct_class.Power[6] = DataReader.GetString(33);
                        m8_x_struct_class.Power[7] = DataReader.GetString(34);
                        m8_x_struct_class.PowerReady[0] = DataReader.GetString(35);
                        m8_x_struct_class.PowerReady[1] = DataReader.GetString(36);
                        m8_x_struct_class.PowerReady[2] = DataReader.GetString(37);
                        m8_x_struct_class.PowerReady[3] = DataReader.GetString(38);
                        m8_x_struct_class.PowerReady[4] = DataReader.GetString(39);
                        m8_x_struct_class.PowerReady[5] = DataReader.GetString(40);
                        m8_x_struct_class.PowerReady[6] = DataReader.GetString(41);
                        m8_x_struct_class.PowerReady[7] = DataReader.GetString(42);
                        m8_x_struct_class.ControlInput[0] = DataReader.GetString(43);
                        m8_x_struct_class.ControlInput[1] = DataReader.GetString(44);
                        m8_x_struct_class.ControlInput[2] = DataReader.GetString(45);
                        m8_x_struct_class.ControlInput[3] = DataReader.GetString(46);
                        m8_x_struct_class.ControlInput[4] = DataReader.GetString(47);
                        m8_x_struct_class.ControlInput[5] = DataReader.GetString(48);
                        m8_x_struct_class.ControlInput[6] = DataReader.GetString(49);
                        m8_x_struct_class.ControlInput[7] = DataReader.GetString(50);
                        m8_x_struct_class.FAI_State[0] = DataReader.GetString(51);
                        m8_x_struct_class.FAI_State[1] = DataReader.GetString(52);
                        m8_x_struct_class.FAI_State[2] = DataReader.GetString(53);
                        m8_x_struct_class.FAI_State[3] = DataReader.GetString(54);
                        m8_x_struct_class.FAI_State[4] = DataReader.GetString(55);
                        m8_x_struct_class.FAI_State[5] = DataReader.GetString(56);
                        m8_x_struct_class.FAI_State[6] = DataReader.GetString(57);
                        m8_x_struct_class.FAI_State[7] = DataReader.GetString(58);
                        m8_x_struct_class.ZoneStatus[0] = DataReader.GetString(59);
                        m8_x_struct_class.ZoneStatus[1] = DataReader.GetString(60);
                        m8_x_struct_class.ZoneStatus[2] = DataReader.GetString(61);
                        m8_x_struct_class.ZoneStatus[3] = DataReader.GetString(62);
                        m8_x_struct_class.ZoneStatus[4] = DataReader.GetString(63);
                        m8_x_struct_class.ZoneStatus[5] = DataReader.GetString(64);
                        m8_x_struct_class.ZoneStatus[6] = DataReader.GetString(65);
                        m8_x_struct_class.ZoneStatus[7] = DataReader.GetString(66);
                        // Appends in the order the reader returns rows, so the list follows the
                        // chosen ASC or DESC order of date_time after any entries it held already.
                        m8_x_struct_class_list.Add(m8_x_struct_class);
                        // Kept in step with the number of appended objects, so on success it
                        // equals the number of result rows.
                        data_num++;
                    }
                    // Closed after the loop so the connection can run the next command.
                    DataReader.Close();
                }
                catch (MySqlException ex)
                {
                    // Logs the full exception text before reporting no rows.
                    printfDatabaseErrorDiary(ex.ToString());
                    // Objects appended before the error remain in the list while the method
                    // reports 0, so list length and return value can then disagree.
                    data_num = 0;
                }
            }

            // The count of objects appended by this call, or 0 on a failed guard, no matching rows
            // or an error.
            return data_num;
        }

        /// <summary>
        /// Fills one caller-supplied object with the row whose mac and date_time match exactly.
        /// Returns 1 if a row was found and 0 otherwise; on 0 the object keeps whatever values it
        /// had. There is no sort parameter; the fixed ASC ordering only decides which row comes
        /// first if several share the same timestamp.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, DateTime datatime, ref M8TablexClass m8_x_struct_class)
        {
            // Holds only 0 or 1, because at most one row is read.
            int data_num = 0;

            // Same connection guards as the other overloads: a null connection returns 0, and a
            // closed one is released and cleared.
            if (DatabaseConnection == null) return data_num;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return data_num;
            }

            // A null mac returns 0 without querying, leaving the object unchanged.
            if (mac != null)
            {
                // The timestamp is formatted to whole seconds as yyyy-MM-dd HH:mm:ss and placed
                // inside quotes in the text, so any fraction of a second in datatime is dropped
                // before the comparison; 14:05:09.700 is matched as 14:05:09.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8 " + "from m8_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'order by date_time ASC", DatabaseConnection);
                // Only the MAC is bound as a parameter here; the date has already been written
                // into the command text above.
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader DataReader = cmd.ExecuteReader();
                    // Reads just the first matching row; any further rows with the same mac and
                    // timestamp are ignored.
                    if (DataReader.Read())
                    {
                        // Writes into the existing object passed by reference, so its eight-slot
                        // arrays must already exist; the ordinal mapping is the same as in the
                        // other two overloads.
                        m8_x_struct_class.MAC_Address = DataReader.GetString(0);
                        m8_x_struct_class.DateTime = DataReader.GetDateTime(1);
                        m8_x_struct_class.Version = DataReader.GetString(2);
                        m8_x_struct_class.ZoneDescription[0] = DataReader.GetString(3);
                        m8_x_struct_class.ZoneDescription[1] = DataReader.GetString(4);
                        m8_x_struct_class.ZoneDescription[2] = DataReader.GetString(5);
                        m8_x_struct_class.ZoneDescription[3] = DataReader.GetString(6);
                        m8_x_struct_class.ZoneDescription[4] = DataReader.GetString(7);
                        m8_x_struct_class.ZoneDescription[5] = DataReader.GetString(8);
                        m8_x_struct_class.ZoneDescription[6] = DataReader.GetString(9);
                        m8_x_struct_class.ZoneDescription[7] = DataReader.GetString(10);
                        m8_x_struct_class.Voltage[0] = DataReader.GetString(11);
                        m8_x_struct_class.Voltage[1] = DataReader.GetString(12);
                        m8_x_struct_class.Voltage[2] = DataReader.GetString(13);
                        m8_x_struct_class.Voltage[3] = DataReader.GetString(14);
                        m8_x_struct_class.Voltage[4] = DataReader.GetString(15);
                        m8_x_struct_class.Voltage[5] = DataReader.GetString(16);
                        m8_x_struct_class.Voltage[6] = DataReader.GetString(17);
                        m8_x_struct_class.Voltage[7] = DataReader.GetString(18);
                        m8_x_struct_class.Current[0] = DataReader.GetString(19);
                        m8_x_struct_class.Current[1] = DataReader.GetString(20);
                        m8_x_struct_class.Current[2] = DataReader.GetString(21);
                        m8_x_struct_class.Current[3] = DataReader.GetString(22);
                        m8_x_struct_class.Current[4] = DataReader.GetString(23);
                        m8_x_struct_class.Current[5] = DataReader.GetString(24);
                        m8_x_struct_class.Current[6] = DataReader.GetString(25);
                        m8_x_struct_class.Current[7] = DataReader.GetString(26);
                        m8_x_struct_class.Power[0] = DataReader.GetString(27);
                        m8_x_struct_class.Power[1] = DataReader.GetString(28);
                        m8_x_struct_class.Power[2] = DataReader.GetString(29);
                        m8_x_struct_class.Power[3] = DataReader.GetString(30);
                        m8_x_struct_class.Power[4] = DataReader.GetString(31);
                        m8_x_struct_class.Power[5] = DataReader.GetString(32);
                        m8_x_struct_class.Power[6] = DataReader.GetString(33);
                        m8_x_struct_class.Power[7] = DataReader.GetString(34);
                        m8_x_struct_class.PowerReady[0] = DataReader.GetString(35);
                        m8_x_struct_class.PowerReady[1] = DataReader.GetString(36);
                        m8_x_struct_class.PowerReady[2] = DataReader.GetString(37);
                        m8_x_struct_class.PowerReady[3] = DataReader.GetString(38);
                        m8_x_struct_class.PowerReady[4] = DataReader.GetString(39);
                        m8_x_struct_class.PowerReady[5] = DataReader.GetString(40);
                        m8_x_struct_class.PowerReady[6] = DataReader.GetString(41);
                        m8_x_struct_class.PowerReady[7] = DataReader.GetString(42);
                        m8_x_struct_class.ControlInput[0] = DataReader.GetString(43);
                        m8_x_struct_class.ControlInput[1] = DataReader.GetString(44);
                        m8_x_struct_class.ControlInput[2] = DataReader.GetString(45);
                        m8_x_struct_class.ControlInput[3] = DataReader.GetString(46);
                        m8_x_struct_class.ControlInput[4] = DataReader.GetString(47);
                        m8_x_struct_class.ControlInput[5] = DataReader.GetString(48);
                        m8_x_struct_class.ControlInput[6] = DataReader.GetString(49);
                        m8_x_struct_class.ControlInput[7] = DataReader.GetString(50);
                        m8_x_struct_class.FAI_State[0] = DataReader.GetString(51);
                        m8_x_struct_class.FAI_State[1] = DataReader.GetString(52);
                        m8_x_struct_class.FAI_State[2] = DataReader.GetString(53);
                        m8_x_struct_class.FAI_State[3] = DataReader.GetString(54);
                        m8_x_struct_class.FAI_State[4] = DataReader.GetString(55);
                        m8_x_struct_class.FAI_State[5] = DataReader.GetString(56);
                        m8_x_struct_class.FAI_State[6] = DataReader.GetString(57);
                        m8_x_struct_class.FAI_State[7] = DataReader.GetString(58);
                        m8_x_struct_class.ZoneStatus[0] = DataReader.GetString(59);
                        m8_x_struct_class.ZoneStatus[1] = DataReader.GetString(60);
                        m8_x_struct_class.ZoneStatus[2] = DataReader.GetString(61);
                        m8_x_struct_class.ZoneStatus[3] = DataReader.GetString(62);
                        m8_x_struct_class.ZoneStatus[4] = DataReader.GetString(63);
                        m8_x_struct_class.ZoneStatus[5] = DataReader.GetString(64);
                        m8_x_struct_class.ZoneStatus[6] = DataReader.GetString(65);
                        m8_x_struct_class.ZoneStatus[7] = DataReader.GetString(66);
                        // Set to 1, not incremented, since at most one row is copied.
                        data_num = 1;
                    }
                    // Closes the reader even when there is a second matching row still unread.
                    DataReader.Close();
                }
                catch (MySqlException ex)
                {
                    // Logs the exception; fields written before the error remain in the object
                    // even though the method reports 0.
                    printfDatabaseErrorDiary(ex.ToString());
                    data_num = 0;
                }
            }

            // 1 when a matching row was copied into the object, otherwise 0.
            return data_num;
        }
        #endregion
        #endregion
    }


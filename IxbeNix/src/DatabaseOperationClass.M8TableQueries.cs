    /*
     * Deletes and reads per-device records in tables named m8_ followed by a number and _table,
     * all through the DatabaseConnection field that the partial class shares. The delete method
     * removes one mac's rows older than a cutoff. The three queryM8TablexData overloads select the
     * same 67 columns for one mac in ascending date_time and copy each row into an M8TablexClass,
     * either into caller-owned array slots or as new list entries; one of them also limits the
     * rows to a time range. Every method checks DatabaseConnection first: it returns 0 when the
     * field is null, and when the connection is closed it sets the field to null and returns 0.
     * The connection must therefore be assigned and opened elsewhere before these calls return
     * data. Database errors are passed to printfDatabaseErrorDiary and reported as 0.
     */
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using MySql.Data.MySqlClient;

    public partial class DatabaseOperationClass
    {
        /// <summary>
        /// Removes one device's rows older than the given time from the numbered table and returns
        /// how many were removed.
        /// </summary>
        public int deleteM8TablexData(int table_num, DateTime datatime, string mac)
        {
            // The counter is changed only by ExecuteNonQuery or by the reset in the catch, so
            // every early return below reports the initial 0.
            int out_num = 0;

            // A 0 result covers no connection, a closed connection, a rejected mac, a database
            // error, and a delete that matched nothing. Callers cannot tell these apart from the
            // return value.
            if (DatabaseConnection == null)
            {
                // With no connection object there is nothing to close or reset, so the method
                // leaves before it looks at mac or builds a statement.
                return out_num;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // The connection reference is dropped once it is found closed. This call and every
                // later one then return 0 at the first check until DatabaseConnection is assigned
                // again.
                DatabaseConnection.Close();
                // The field is shared by every method of the partial class, so after this
                // assignment the three query overloads below also stop at their own null check.
                DatabaseConnection = null;
                // Only ConnectionState.Closed is handled here. Any other state, such as Open or
                // Broken, falls through to the mac check, and the delete is then attempted on that
                // connection.
                return out_num;
            }

            // The delete never runs without a device filter. A null or empty mac returns 0 before
            // any statement is built.
            if (mac == null || mac == "")
            {
                // Without this guard, an empty string would be bound as a real value and would
                // delete the rows stored with an empty mac that are older than the cutoff.
                return out_num;
            }

            // The comparison is strictly less-than, so a record stamped exactly at datatime is
            // kept. The cutoff is written from the value's own clock fields with no time zone
            // conversion, and fractions of a second are dropped. table_num picks the table, e.g. 3
            // gives m8_3_table. Only mac goes in as a parameter.
            MySqlCommand command = new MySqlCommand("delete from m8_" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @mac", DatabaseConnection);
            // The bound mac is compared with =, so no wildcard matching takes place. A value that
            // matches no stored mac deletes nothing, and the call returns 0.
            command.Parameters.AddWithValue("@mac", mac);

            // Only ExecuteNonQuery sits inside the try. Building the command text and binding the
            // parameter happen earlier and are not covered by the catch.
            try
            {
                // The return value is the number of rows the server reports as deleted.
                out_num = command.ExecuteNonQuery();
            }
            catch (MySqlException exception)
            {
                // Only MySqlException is caught and logged. Any other exception leaves this
                // method.
                printfDatabaseErrorDiary(exception.ToString());
                // This reset makes a failed delete report the same 0 as one that matched no rows.
                // The exception text goes to printfDatabaseErrorDiary and nowhere else.
                out_num = 0;
            }

            // A positive value is the server's count of removed rows. For example, if a device has
            // 40 rows and 25 of them are stamped before datatime, the server reports 25 and 25 is
            // returned.
            return out_num;
        }

        /// <summary>
        /// Loads one device's rows from the numbered table, oldest first, into the caller's
        /// preallocated array. Returns how many slots were filled, which never exceeds the array's
        /// length.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, ref M8TablexClass[] m8_x_struct_class_array)
        {
            // This stays 0 when the connection is missing or closed, when mac is null, when no row
            // matches, when the array has length 0, or when a MySqlException is caught after
            // nothing was counted.
            int out_num = 0;

            // This is the same two-step connection guard as in the delete method. Neither step
            // touches the array, so the caller's slots are unchanged on these paths.
            if (DatabaseConnection == null)
            {
                return out_num;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                // Returning 0 here looks the same to the caller as a query that found no rows for
                // the mac.
                return out_num;
            }

            // Only a null mac skips the query. An empty string still runs it and matches rows
            // whose mac is empty.
            if (mac != null)
            {
                // The select list order fixes every ordinal used below. Inserting or moving a
                // column shifts the index of every value after it.
                MySqlCommand command = new MySqlCommand("select mac" +
                                                                ", date_time" +
                                                                ", version" +
                                                                ", zone_description_1" +
                                                                ", zone_description_2" +
                                                                ", zone_description_3" +
                                                                ", zone_description_4" +
                                                                ", zone_description_5" +
                                                                ", zone_description_6" +
                                                                ", zone_description_7" +
                                                                ", zone_description_8" +
                                                                ", voltage_1" +
                                                                ", voltage_2" +
                                                                ", voltage_3" +
                                                                ", voltage_4" +
                                                                ", voltage_5" +
                                                                ", voltage_6" +
                                                                ", voltage_7" +
                                                                ", voltage_8" +
                                                                ", current_1" +
                                                                ", current_2" +
                                                                ", current_3" +
                                                                ", current_4" +
                                                                ", current_5" +
                                                                ", current_6" +
                                                                ", current_7" +
                                                                ", current_8" +
                                                                ", power_1" +
                                                                ", power_2" +
                                                                ", power_3" +
                                                                ", power_4" +
                                                                ", power_5" +
                                                                ", power_6" +
                                                                ", power_7" +
                                                                ", power_8" +
                                                                ", power_ready_1" +
                                                                ", power_ready_2" +
                                                                ", power_ready_3" +
                                                                ", power_ready_4" +
                                                                ", power_ready_5" +
                                                                ", power_ready_6" +
                                                                ", power_ready_7" +
                                                                ", power_ready_8" +
                                                                ", control_input_1" +
                                                                ", control_input_2" +
                                                                ", control_input_3" +
                                                                ", control_input_4" +
                                                                ", control_input_5" +
                                                                ", control_input_6" +
                                                                ", control_input_7" +
                                                                ", control_input_8" +
                                                                ", fai_state_1" +
                                                                ", fai_state_2" +
                                                                ", fai_state_3" +
                                                                ", fai_state_4" +
                                                                ", fai_state_5" +
                                                                ", fai_state_6" +
                                                                ", fai_state_7" +
                                                                ", fai_state_8" +
                                                                ", zone_status_1" +
                                                                ", zone_status_2" +
                                                                ", zone_status_3" +
                                                                ", zone_status_4" +
                                                                ", zone_status_5" +
                                                                ", zone_status_6" +
                                                                ", zone_status_7" +
                                                                ", zone_status_8" +
                                                                " from m8_" + table_num.ToString() + "_table where mac = @mac" +
                                                                " order by date_time ASC", DatabaseConnection);
                // mac is passed as a parameter value, while the table name is built from
                // table_num's digits. For example, 12 reads m8_12_table.
                command.Parameters.AddWithValue("@mac", mac);
                // The reader is declared outside the try so that the finally block can see it. It
                // stays null if ExecuteReader throws, and the finally then skips the close.
                MySqlDataReader reader = null;
                // The try covers execution and every read, so a MySqlException raised partway
                // through the rows also goes to the catch below.
                try
                {
                    // Rows come back in ascending date_time, so slot 0 receives the oldest record.
                    reader = command.ExecuteReader();

                    // Read returns false once the result set is used up. With no matching rows the
                    // body never runs and 0 is returned.
                    while (reader.Read())
                    {
                        // Rows beyond the array's length are still read from the server but thrown
                        // away. Because rows arrive oldest first, a short array keeps the oldest
                        // rows. For example, a 100-slot array with 250 matching rows returns 100,
                        // holding rows 1 to 100, and the newest 150 are lost.
                        if (out_num < m8_x_struct_class_array.Length)
                        {
                            // Each slot is written into, never created. Every slot that gets
                            // filled must already hold an object whose eight-element zone arrays
                            // exist.
                            m8_x_struct_class_array[out_num].MAC_Address = reader.GetString(0);
                            // date_time is the only column read as a DateTime. Every other column
                            // is read as a string.
                            m8_x_struct_class_array[out_num].DateTime = reader.GetDateTime(1);
                            // Each assignment overwrites the slot's previous value. Slots at or
                            // past the returned count still hold whatever the caller left in them,
                            // so only the first out_num slots describe this query.
                            m8_x_struct_class_array[out_num].Version = reader.GetString(2);

                            // The column ordinal is 3 + 8 * group + zone, where group runs 0
                            // description, 1 voltage, 2 current, 3 power, 4 power ready, 5 control
                            // input, 6 FAI state, 7 zone status, and zone runs 0 to 7. For
                            // example, Power[4] is 3 + 24 + 4 = 31. The last one, ZoneStatus[7],
                            // is 66, so 67 columns in all.
                            m8_x_struct_class_array[out_num].ZoneDescription[0] = reader.GetString(3);
                            m8_x_struct_class_array[out_num].ZoneDescription[1] = reader.GetString(4);
                            m8_x_struct_class_array[out_num].ZoneDescription[2] = reader.GetString(5);
                            m8_x_struct_class_array[out_num].ZoneDescription[3] = reader.GetString(6);
                            m8_x_struct_class_array[out_num].ZoneDescription[4] = reader.GetString(7);
                            m8_x_struct_class_array[out_num].ZoneDescription[5] = reader.GetString(8);
                            m8_x_struct_class_array[out_num].ZoneDescription[6] = reader.GetString(9);
                            m8_x_struct_class_array[out_num].ZoneDescription[7] = reader.GetString(10);

                            // Voltage is group 1 and uses ordinals 11 to 18. Voltage[0] is 3 + 8 +
                            // 0 = 11 and reads voltage_1, so each column suffix is one higher than
                            // the array index.
                            m8_x_struct_class_array[out_num].Voltage[0] = reader.GetString(11);
                            m8_x_struct_class_array[out_num].Voltage[1] = reader.GetString(12);
                            m8_x_struct_class_array[out_num].Voltage[2] = reader.GetString(13);
                            m8_x_struct_class_array[out_num].Voltage[3] = reader.GetString(14);
                            m8_x_struct_class_array[out_num].Voltage[4] = reader.GetString(15);
                            m8_x_struct_class_array[out_num].Voltage[5] = reader.GetString(16);
                            m8_x_struct_class_array[out_num].Voltage[6] = reader.GetString(17);
                            m8_x_struct_class_array[out_num].Voltage[7] = reader.GetString(18);

                            // Current is group 2, so current_1 to current_8 sit at ordinals 19 to
                            // 26. For example, Current[5] is 3 + 16 + 5 = 24.
                            m8_x_struct_class_array[out_num].Current[0] = reader.GetString(19);
                            m8_x_struct_class_array[out_num].Current[1] = reader.GetString(20);
                            m8_x_struct_class_array[out_num].Current[2] = reader.GetString(21);
                            m8_x_struct_class_array[out_num].Current[3] = reader.GetString(22);
                            m8_x_struct_class_array[out_num].Current[4] = reader.GetString(23);
                            m8_x_struct_class_array[out_num].Current[5] = reader.GetString(24);
                            m8_x_struct_class_array[out_num].Current[6] = reader.GetString(25);
                            m8_x_struct_class_array[out_num].Current[7] = reader.GetString(26);

                            // Power is group 3 and spans ordinals 27 to 34. Power[0] reads power_1
                            // at 3 + 24 + 0 = 27.
                            m8_x_struct_class_array[out_num].Power[0] = reader.GetString(27);
                            m8_x_struct_class_array[out_num].Power[1] = reader.GetString(28);
                            m8_x_struct_class_array[out_num].Power[2] = reader.GetString(29);
                            m8_x_struct_class_array[out_num].Power[3] = reader.GetString(30);
                            m8_x_struct_class_array[out_num].Power[4] = reader.GetString(31);
                            m8_x_struct_class_array[out_num].Power[5] = reader.GetString(32);
                            m8_x_struct_class_array[out_num].Power[6] = reader.GetString(33);
                            m8_x_struct_class_array[out_num].Power[7] = reader.GetString(34);

                            // PowerReady is group 4 and spans ordinals 35 to 42. PowerReady[6] is
                            // 3 + 32 + 6 = 41, read from power_ready_7.
                            m8_x_struct_class_array[out_num].PowerReady[0] = reader.GetString(35);
                            m8_x_struct_class_array[out_num].PowerReady[1] = reader.GetString(36);
                            m8_x_struct_class_array[out_num].PowerReady[2] = reader.GetString(37);
                            m8_x_struct_class_array[out_num].PowerReady[3] = reader.GetString(38);
                            m8_x_struct_class_array[out_num].PowerReady[4] = reader.GetString(39);
                            m8_x_struct_class_array[out_num].PowerReady[5] = reader.GetString(40);
                            m8_x_struct_class_array[out_num].PowerReady[6] = reader.GetString(41);
                            m8_x_struct_class_array[out_num].PowerReady[7] = reader.GetString(42);

                            // ControlInput is group 5 and spans ordinals 43 to 50. ControlInput[2]
                            // is 3 + 40 + 2 = 45, which is control_input_3.
                            m8_x_struct_class_array[out_num].ControlInput[0] = reader.GetString(43);
                            m8_x_struct_class_array[out_num].ControlInput[1] = reader.GetString(44);
                            m8_x_struct_class_array[out_num].ControlInput[2] = reader.GetString(45);
                            m8_x_struct_class_array[out_num].ControlInput[3] = reader.GetString(46);
                            m8_x_struct_class_array[out_num].ControlInput[4] = reader.GetString(47);
                            m8_x_struct_class_array[out_num].ControlInput[5] = reader.GetString(48);
                            m8_x_struct_class_array[out_num].ControlInput[6] = reader.GetString(49);
                            m8_x_struct_class_array[out_num].ControlInput[7] = reader.GetString(50);

                            // FAI_State is group 6 and spans ordinals 51 to 58. FAI_State[7] is 3
                            // + 48 + 7 = 58, read from fai_state_8.
                            m8_x_struct_class_array[out_num].FAI_State[0] = reader.GetString(51);
                            m8_x_struct_class_array[out_num].FAI_State[1] = reader.GetString(52);
                            m8_x_struct_class_array[out_num].FAI_State[2] = reader.GetString(53);
                            m8_x_struct_class_array[out_num].FAI_State[3] = reader.GetString(54);
                            m8_x_struct_class_array[out_num].FAI_State[4] = reader.GetString(55);
                            m8_x_struct_class_array[out_num].FAI_State[5] = reader.GetString(56);
                            m8_x_struct_class_array[out_num].FAI_State[6] = reader.GetString(57);
                            m8_x_struct_class_array[out_num].FAI_State[7] = reader.GetString(58);

                            // ZoneStatus is group 7 and ends the row at ordinals 59 to 66. An
                            // ordinal of 67 or higher would be past the end of this 67-column
                            // result.
                            m8_x_struct_class_array[out_num].ZoneStatus[0] = reader.GetString(59);
                            m8_x_struct_class_array[out_num].ZoneStatus[1] = reader.GetString(60);
                            m8_x_struct_class_array[out_num].ZoneStatus[2] = reader.GetString(61);
                            m8_x_struct_class_array[out_num].ZoneStatus[3] = reader.GetString(62);
                            m8_x_struct_class_array[out_num].ZoneStatus[4] = reader.GetString(63);
                            m8_x_struct_class_array[out_num].ZoneStatus[5] = reader.GetString(64);
                            m8_x_struct_class_array[out_num].ZoneStatus[6] = reader.GetString(65);
                            m8_x_struct_class_array[out_num].ZoneStatus[7] = reader.GetString(66);

                            // The count advances only when a slot is filled, so it is both the
                            // next free index and the result.
                            out_num++;
                        } // end if
                    } // end while
                    // The reader is closed so the connection can run its next command, since
                    // MySql.Data allows one open reader per connection.
                    reader.Close();
                }
                catch (MySqlException exception)
                {
                    // The result becomes 0 on a database error. Slots filled before the error keep
                    // the values already written, so a 0 does not mean the array is untouched.
                    printfDatabaseErrorDiary(exception.ToString());
                    // Resetting to 0 also discards the count of slots already written, so after an
                    // error the caller cannot learn how many slots hold rows from this call.
                    out_num = 0;
                }
                finally
                {
                    // The finally block runs after success, after a caught MySqlException, and
                    // when any other exception leaves the method. reader is non-null only if
                    // ExecuteReader returned.
                    if (reader != null)
                    {
                        // On the success path this repeats the Close already done inside the try.
                        // After an exception it is the only Close the reader gets.
                        reader.Close();
                    }
                }
            }

            // A positive result n means slots 0 to n - 1 hold this device's rows in ascending
            // date_time. For example, 3 matching rows read into a 10-slot array return 3 and leave
            // slots 3 to 9 as they were.
            return out_num;
        }

        /// <summary>
        /// Loads one device's rows from the numbered table, oldest first, appending one new object
        /// per row. Unlike the array overloads, there is no capacity limit.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, ref List<M8TablexClass> m8_x_struct_class_list)
        {
            // This counts only the entries added during this call. It stays 0 on every early
            // return and is reset to 0 after a caught error.
            int out_num = 0;
            // This holds the object for the current row and is reassigned on each pass. The list
            // keeps its own reference to every added object, so reassigning this variable does not
            // change earlier entries.
            M8TablexClass local_m8_x_struct_class_list_add = null;

            // This is the same null-then-closed connection guard as in the other methods. The
            // caller's list is not touched on these paths.
            if (DatabaseConnection == null)
            {
                return out_num;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // The same rule applies here: a closed connection is set to null, so later calls
                // return 0 until it is replaced.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                // After this return the list is exactly as the caller passed it in.
                return out_num;
            }

            // As in the array overload, only null is rejected here.
            if (mac != null)
            {
                // This column list is a separate copy of the one in each array overload. Editing
                // one copy does not change the others, and the reads in each method follow only
                // their own copy's order.
                MySqlCommand command = new MySqlCommand("select mac" +
                                                                ", date_time" +
                                                                ", version" +
                                                                ", zone_description_1" +
                                                                ", zone_description_2" +
                                                                ", zone_description_3" +
                                                                ", zone_description_4" +
                                                                ", zone_description_5" +
                                                                ", zone_description_6" +
                                                                ", zone_description_7" +
                                                                ", zone_description_8" +
                                                                ", voltage_1" +
                                                                ", voltage_2" +
                                                                ", voltage_3" +
                                                                ", voltage_4" +
                                                                ", voltage_5" +
                                                                ", voltage_6" +
                                                                ", voltage_7" +
                                                                ", voltage_8" +
                                                                ", current_1" +
                                                                ", current_2" +
                                                                ", current_3" +
                                                                ", current_4" +
                                                                ", current_5" +
                                                                ", current_6" +
                                                                ", current_7" +
                                                                ", current_8" +
                                                                ", power_1" +
                                                                ", power_2" +
                                                                ", power_3" +
                                                                ", power_4" +
                                                                ", power_5" +
                                                                ", power_6" +
                                                                ", power_7" +
                                                                ", power_8" +
                                                                ", power_ready_1" +
                                                                ", power_ready_2" +
                                                                ", power_ready_3" +
                                                                ", power_ready_4" +
                                                                ", power_ready_5" +
                                                                ", power_ready_6" +
                                                                ", power_ready_7" +
                                                                ", power_ready_8" +
                                                                ", control_input_1" +
                                                                ", control_input_2" +
                                                                ", control_input_3" +
                                                                ", control_input_4" +
                                                                ", control_input_5" +
                                                                ", control_input_6" +
                                                                ", control_input_7" +
                                                                ", control_input_8" +
                                                                ", fai_state_1" +
                                                                ", fai_state_2" +
                                                                ", fai_state_3" +
                                                                ", fai_state_4" +
                                                                ", fai_state_5" +
                                                                ", fai_state_6" +
                                                                ", fai_state_7" +
                                                                ", fai_state_8" +
                                                                ", zone_status_1" +
                                                                ", zone_status_2" +
                                                                ", zone_status_3" +
                                                                ", zone_status_4" +
                                                                ", zone_status_5" +
                                                                ", zone_status_6" +
                                                                ", zone_status_7" +
                                                                ", zone_status_8" +
                                                                " from m8_" + table_num.ToString() + "_table where mac = @mac" +
                                                                " order by date_time ASC", DatabaseConnection);
                // Only mac is bound as a parameter. The table name is built from the integer
                // table_num.
                command.Parameters.AddWithValue("@mac", mac);
                // The reader is kept outside the try so the finally block can close it. It stays
                // null if execution itself fails.
                MySqlDataReader reader = null;
                // Execution, every Read and every Add run inside this try, so a MySqlException at
                // any row ends the loop and goes to the catch.
                try
                {
                    // Ascending order means the appended entries run oldest to newest.
                    reader = command.ExecuteReader();

                    // Each Read moves to the next row. The loop has no upper bound, so the number
                    // of objects created grows with the number of matching rows for the mac.
                    while (reader.Read())
                    {
                        // A fresh object is made for every row so that list entries never share
                        // one instance. The zone arrays are indexed straight after construction,
                        // so the constructor must create them with at least eight elements.
                        local_m8_x_struct_class_list_add = new M8TablexClass();
                        // Fields are filled in select-list order, and Add comes only after all 67
                        // reads. If a read throws partway through, this half-filled object is
                        // never added to the list.
                        local_m8_x_struct_class_list_add.MAC_Address = reader.GetString(0);
                        local_m8_x_struct_class_list_add.DateTime = reader.GetDateTime(1);
                        // Version is ordinal 2 and, like every column except date_time, is read as
                        // a string.
                        local_m8_x_struct_class_list_add.Version = reader.GetString(2);

                        // Zone descriptions are group 0 and span ordinals 3 to 10. For example,
                        // ZoneDescription[3] is 3 + 0 + 3 = 6.
                        local_m8_x_struct_class_list_add.ZoneDescription[0] = reader.GetString(3);
                        local_m8_x_struct_class_list_add.ZoneDescription[1] = reader.GetString(4);
                        local_m8_x_struct_class_list_add.ZoneDescription[2] = reader.GetString(5);
                        local_m8_x_struct_class_list_add.ZoneDescription[3] = reader.GetString(6);
                        local_m8_x_struct_class_list_add.ZoneDescription[4] = reader.GetString(7);
                        local_m8_x_struct_class_list_add.ZoneDescription[5] = reader.GetString(8);
                        local_m8_x_struct_class_list_add.ZoneDescription[6] = reader.GetString(9);
                        local_m8_x_struct_class_list_add.ZoneDescription[7] = reader.GetString(10);

                        // Voltage uses ordinals 11 to 18. For example, Voltage[6] is 3 + 8 + 6 =
                        // 17, read from voltage_7.
                        local_m8_x_struct_class_list_add.Voltage[0] = reader.GetString(11);
                        local_m8_x_struct_class_list_add.Voltage[1] = reader.GetString(12);
                        local_m8_x_struct_class_list_add.Voltage[2] = reader.GetString(13);
                        local_m8_x_struct_class_list_add.Voltage[3] = reader.GetString(14);
                        local_m8_x_struct_class_list_add.Voltage[4] = reader.GetString(15);
                        local_m8_x_struct_class_list_add.Voltage[5] = reader.GetString(16);
                        local_m8_x_struct_class_list_add.Voltage[6] = reader.GetString(17);
                        local_m8_x_struct_class_list_add.Voltage[7] = reader.GetString(18);

                        // Current uses ordinals 19 to 26. Current[0] is 3 + 16 + 0 = 19 and
                        // Current[7] is 26.
                        local_m8_x_struct_class_list_add.Current[0] = reader.GetString(19);
                        local_m8_x_struct_class_list_add.Current[1] = reader.GetString(20);
                        local_m8_x_struct_class_list_add.Current[2] = reader.GetString(21);
                        local_m8_x_struct_class_list_add.Current[3] = reader.GetString(22);
                        local_m8_x_struct_class_list_add.Current[4] = reader.GetString(23);
                        local_m8_x_struct_class_list_add.Current[5] = reader.GetString(24);
                        local_m8_x_struct_class_list_add.Current[6] = reader.GetString(25);
                        local_m8_x_struct_class_list_add.Current[7] = reader.GetString(26);

                        // Power uses ordinals 27 to 34. For example, Power[2] is 3 + 24 + 2 = 29,
                        // read from power_3.
                        local_m8_x_struct_class_list_add.Power[0] = reader.GetString(27);
                        local_m8_x_struct_class_list_add.Power[1] = reader.GetString(28);
                        local_m8_x_struct_class_list_add.Power[2] = reader.GetString(29);
                        local_m8_x_struct_class_list_add.Power[3] = reader.GetString(30);
                        local_m8_x_struct_class_list_add.Power[4] = reader.GetString(31);
                        local_m8_x_struct_class_list_add.Power[5] = reader.GetString(32);
                        local_m8_x_struct_class_list_add.Power[6] = reader.GetString(33);
                        local_m8_x_struct_class_list_add.Power[7] = reader.GetString(34);

                        // PowerReady uses ordinals 35 to 42. PowerReady[0] is 3 + 32 + 0 = 35.
                        local_m8_x_struct_class_list_add.PowerReady[0] = reader.GetString(35);
                        local_m8_x_struct_class_list_add.PowerReady[1] = reader.GetString(36);
                        local_m8_x_struct_class_list_add.PowerReady[2] = reader.GetString(37);
                        local_m8_x_struct_class_list_add.PowerReady[3] = reader.GetString(38);
                        local_m8_x_struct_class_list_add.PowerReady[4] = reader.GetString(39);
                        local_m8_x_struct_class_list_add.PowerReady[5] = reader.GetString(40);
                        local_m8_x_struct_class_list_add.PowerReady[6] = reader.GetString(41);
                        local_m8_x_struct_class_list_add.PowerReady[7] = reader.GetString(42);

                        // ControlInput uses ordinals 43 to 50. For example, ControlInput[7] is 3 +
                        // 40 + 7 = 50, read from control_input_8.
                        local_m8_x_struct_class_list_add.ControlInput[0] = reader.GetString(43);
                        local_m8_x_struct_class_list_add.ControlInput[1] = reader.GetString(44);
                        local_m8_x_struct_class_list_add.ControlInput[2] = reader.GetString(45);
                        local_m8_x_struct_class_list_add.ControlInput[3] = reader.GetString(46);
                        local_m8_x_struct_class_list_add.ControlInput[4] = reader.GetString(47);
                        local_m8_x_struct_class_list_add.ControlInput[5] = reader.GetString(48);
                        local_m8_x_struct_class_list_add.ControlInput[6] = reader.GetString(49);
                        local_m8_x_struct_class_list_add.ControlInput[7] = reader.GetString(50);

                        // FAI_State uses ordinals 51 to 58. For example, FAI_State[3] is 3 + 48 +
                        // 3 = 54.
                        local_m8_x_struct_class_list_add.FAI_State[0] = reader.GetString(51);
                        local_m8_x_struct_class_list_add.FAI_State[1] = reader.GetString(52);
                        local_m8_x_struct_class_list_add.FAI_State[2] = reader.GetString(53);
                        local_m8_x_struct_class_list_add.FAI_State[3] = reader.GetString(54);
                        local_m8_x_struct_class_list_add.FAI_State[4] = reader.GetString(55);
                        local_m8_x_struct_class_list_add.FAI_State[5] = reader.GetString(56);
                        local_m8_x_struct_class_list_add.FAI_State[6] = reader.GetString(57);
                        local_m8_x_struct_class_list_add.FAI_State[7] = reader.GetString(58);

                        // ZoneStatus uses ordinals 59 to 66. For example, ZoneStatus[4] is 3 + 56
                        // + 4 = 63, read from zone_status_5.
                        local_m8_x_struct_class_list_add.ZoneStatus[0] = reader.GetString(59);
                        local_m8_x_struct_class_list_add.ZoneStatus[1] = reader.GetString(60);
                        local_m8_x_struct_class_list_add.ZoneStatus[2] = reader.GetString(61);
                        local_m8_x_struct_class_list_add.ZoneStatus[3] = reader.GetString(62);
                        local_m8_x_struct_class_list_add.ZoneStatus[4] = reader.GetString(63);
                        local_m8_x_struct_class_list_add.ZoneStatus[5] = reader.GetString(64);
                        local_m8_x_struct_class_list_add.ZoneStatus[6] = reader.GetString(65);
                        local_m8_x_struct_class_list_add.ZoneStatus[7] = reader.GetString(66);

                        // The caller's list is appended to and never cleared. Rows from earlier
                        // calls stay in front of these.
                        m8_x_struct_class_list.Add(local_m8_x_struct_class_list_add);

                        // This counts only rows added by this call. With 5 rows already in the
                        // list and 3 read here, it returns 3 while the list holds 8.
                        out_num++;
                    } // end while
                    // Closing the reader frees the connection for the next command.
                    reader.Close();
                }
                catch (MySqlException exception)
                {
                    // The call reports 0 here, but rows added to the list before the error remain
                    // in it.
                    printfDatabaseErrorDiary(exception.ToString());
                    // For example, a failure while reading the fourth row returns 0 even though
                    // three new entries were already appended.
                    out_num = 0;
                }
                finally
                {
                    // This runs on every exit from the try, including exceptions other than
                    // MySqlException, which still leave the method after the close.
                    if (reader != null)
                    {
                        // After a clean read this repeats the Close from inside the try. After an
                        // exception it is the reader's only Close.
                        reader.Close();
                    }
                }
            }

            // With no matching rows the list is unchanged and 0 is returned, the same value as for
            // a missing connection, a null mac or a database error.
            return out_num;
        }

        /// <summary>
        /// Loads one device's rows within the given time range, oldest first, into the caller's
        /// preallocated array. Returns how many slots were filled.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, ref M8TablexClass[] m8_x_struct_class_array, DateTime start_time, DateTime end_time)
        {
            // This stays 0 for a missing or closed connection, a null mac, a range with no rows, a
            // zero-length array, or a caught database error.
            int out_num = 0;

            // This is the same connection guard as in the other methods. It runs before mac or the
            // time range is examined.
            if (DatabaseConnection == null)
            {
                return out_num;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // A closed connection is dropped here too, and each later call returns 0 until a
                // new one is assigned.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                // The array is left unchanged on this path.
                return out_num;
            }

            // Only a null mac skips the query. An empty string is queried as it stands.
            if (mac != null)
            {
                // BETWEEN includes both ends, so rows stamped exactly at start_time or end_time
                // are returned. A start later than the end matches nothing. Both times are sent as
                // whole seconds, so an end of 10:00:00.900 is sent as 10:00:00. The table name
                // follows the same pattern as the other queries, e.g. table_num 3 reads
                // m8_3_table.
                MySqlCommand command = new MySqlCommand("select mac" +
                                                                ", date_time" +
                                                                ", version" +
                                                                ", zone_description_1" +
                                                                ", zone_description_2" +
                                                                ", zone_description_3" +
                                                                ", zone_description_4" +
                                                                ", zone_description_5" +
                                                                ", zone_description_6" +
                                                                ", zone_description_7" +
                                                                ", zone_description_8" +
                                                                ", voltage_1" +
                                                                ", voltage_2" +
                                                                ", voltage_3" +
                                                                ", voltage_4" +
                                                                ", voltage_5" +
                                                                ", voltage_6" +
                                                                ", voltage_7" +
                                                                ", voltage_8" +
                                                                ", current_1" +
                                                                ", current_2" +
                                                                ", current_3" +
                                                                ", current_4" +
                                                                ", current_5" +
                                                                ", current_6" +
                                                                ", current_7" +
                                                                ", current_8" +
                                                                ", power_1" +
                                                                ", power_2" +
                                                                ", power_3" +
                                                                ", power_4" +
                                                                ", power_5" +
                                                                ", power_6" +
                                                                ", power_7" +
                                                                ", power_8" +
                                                                ", power_ready_1" +
                                                                ", power_ready_2" +
                                                                ", power_ready_3" +
                                                                ", power_ready_4" +
                                                                ", power_ready_5" +
                                                                ", power_ready_6" +
                                                                ", power_ready_7" +
                                                                ", power_ready_8" +
                                                                ", control_input_1" +
                                                                ", control_input_2" +
                                                                ", control_input_3" +
                                                                ", control_input_4" +
                                                                ", control_input_5" +
                                                                ", control_input_6" +
                                                                ", control_input_7" +
                                                                ", control_input_8" +
                                                                ", fai_state_1" +
                                                                ", fai_state_2" +
                                                                ", fai_state_3" +
                                                                ", fai_state_4" +
                                                                ", fai_state_5" +
                                                                ", fai_state_6" +
                                                                ", fai_state_7" +
                                                                ", fai_state_8" +
                                                                ", zone_status_1" +
                                                                ", zone_status_2" +
                                                                ", zone_status_3" +
                                                                ", zone_status_4" +
                                                                ", zone_status_5" +
                                                                ", zone_status_6" +
                                                                ", zone_status_7" +
                                                                ", zone_status_8" +
                                                                " from m8_" + table_num.ToString() + "_table" +
                                                                " where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "'" +
                                                                " order by date_time ASC", DatabaseConnection);
                // mac is bound as a parameter, while both range bounds are written into the
                // statement text as whole-second strings.
                command.Parameters.AddWithValue("@mac", mac);
                // The reader is declared before the try so the finally block can close it. It
                // remains null when ExecuteReader throws.
                MySqlDataReader reader = null;
                // The try spans the reads as well, so a MySqlException between rows ends the loop
                // with some slots already overwritten.
                try
                {
                    // Rows come back in ascending date_time within the range, so slot 0 holds the
                    // earliest one found.
                    reader = command.ExecuteReader();

                    // Each row in the range moves the reader forward, even after the array is
                    // full, until the result set ends.
                    while (reader.Read())
                    {
                        // Same capacity rule as the unbounded array overload. Only the first
                        // Length rows of the range, counted from the oldest, are kept.
                        if (out_num < m8_x_struct_class_array.Length)
                        {
                            // Each slot must already hold an object with its eight-element arrays.
                            // Nothing is allocated here.
                            m8_x_struct_class_array[out_num].MAC_Address = reader.GetString(0);
                            // The value read here lies between the two bounds as the server
                            // compared them, after both bounds were cut to whole seconds.
                            m8_x_struct_class_array[out_num].DateTime = reader.GetDateTime(1);
                            // Version comes from ordinal 2 and is read as text.
                            m8_x_struct_class_array[out_num].Version = reader.GetString(2);

                            // The ordinals follow the same 3 + 8 * group + zone layout as the
                            // select list above. For example, Voltage[2] is 3 + 8 + 2 = 13.
                            m8_x_struct_class_array[out_num].ZoneDescription[0] = reader.GetString(3);
                            // ZoneDescription[1] is 3 + 0 + 1 = 4, read from zone_description_2.
                            m8_x_struct_class_array[out_num].ZoneDescription[1] = reader.GetString(4);
                            m8_x_struct_class_array[out_num].ZoneDescription[2] = reader.GetString(5);
                            m8_x_struct_class_array[out_num].ZoneDescription[3] = reader.GetString(6);
                            m8_x_struct_class_array[out_num].ZoneDescription[4] = reader.GetString(7);
                            m8_x_struct_class_array[out_num].ZoneDescription[5] = reader.GetString(8);
                            m8_x_struct_class_array[out_num].ZoneDescription[6] = reader.GetString(9);
                            m8_x_struct_class_array[out_num].ZoneDescription[7] = reader.GetString(10);

                            // Voltage spans ordinals 11 to 18. For example, Voltage[5] is 3 + 8 +
                            // 5 = 16, read from voltage_6.
                            m8_x_struct_class_array[out_num].Voltage[0] = reader.GetString(11);
                            m8_x_struct_class_array[out_num].Voltage[1] = reader.GetString(12);
                            m8_x_struct_class_array[out_num].Voltage[2] = reader.GetString(13);
                            m8_x_struct_class_array[out_num].Voltage[3] = reader.GetString(14);
                            m8_x_struct_class_array[out_num].Voltage[4] = reader.GetString(15);
                            m8_x_struct_class_array[out_num].Voltage[5] = reader.GetString(16);
                            m8_x_struct_class_array[out_num].Voltage[6] = reader.GetString(17);
                            m8_x_struct_class_array[out_num].Voltage[7] = reader.GetString(18);

                            // Current spans ordinals 19 to 26. For example, Current[1] is 3 + 16 +
                            // 1 = 20, read from current_2.
                            m8_x_struct_class_array[out_num].Current[0] = reader.GetString(19);
                            m8_x_struct_class_array[out_num].Current[1] = reader.GetString(20);
                            m8_x_struct_class_array[out_num].Current[2] = reader.GetString(21);
                            m8_x_struct_class_array[out_num].Current[3] = reader.GetString(22);
                            m8_x_struct_class_array[out_num].Current[4] = reader.GetString(23);
                            m8_x_struct_class_array[out_num].Current[5] = reader.GetString(24);
                            m8_x_struct_class_array[out_num].Current[6] = reader.GetString(25);
                            m8_x_struct_class_array[out_num].Current[7] = reader.GetString(26);

                            // Power spans ordinals 27 to 34. Power[7] is 3 + 24 + 7 = 34, read
                            // from power_8.
                            m8_x_struct_class_array[out_num].Power[0] = reader.GetString(27);
                            m8_x_struct_class_array[out_num].Power[1] = reader.GetString(28);
                            m8_x_struct_class_array[out_num].Power[2] = reader.GetString(29);
                            m8_x_struct_class_array[out_num].Power[3] = reader.GetString(30);
                            m8_x_struct_class_array[out_num].Power[4] = reader.GetString(31);
                            m8_x_struct_class_array[out_num].Power[5] = reader.GetString(32);
                            m8_x_struct_class_array[out_num].Power[6] = reader.GetString(33);
                            m8_x_struct_class_array[out_num].Power[7] = reader.GetString(34);

                            // PowerReady spans ordinals 35 to 42. For example, PowerReady[3] is 3
                            // + 32 + 3 = 38.
                            m8_x_struct_class_array[out_num].PowerReady[0] = reader.GetString(35);
                            m8_x_struct_class_array[out_num].PowerReady[1] = reader.GetString(36);
                            m8_x_struct_class_array[out_num].PowerReady[2] = reader.GetString(37);
                            m8_x_struct_class_array[out_num].PowerReady[3] = reader.GetString(38);
                            m8_x_struct_class_array[out_num].PowerReady[4] = reader.GetString(39);
                            m8_x_struct_class_array[out_num].PowerReady[5] = reader.GetString(40);
                            m8_x_struct_class_array[out_num].PowerReady[6] = reader.GetString(41);
                            m8_x_struct_class_array[out_num].PowerReady[7] = reader.GetString(42);

                            // ControlInput spans ordinals 43 to 50. ControlInput[0] is 3 + 40 + 0
                            // = 43, read from control_input_1.
                            m8_x_struct_class_array[out_num].ControlInput[0] = reader.GetString(43);
                            m8_x_struct_class_array[out_num].ControlInput[1] = reader.GetString(44);
                            m8_x_struct_class_array[out_num].ControlInput[2] = reader.GetString(45);
                            m8_x_struct_class_array[out_num].ControlInput[3] = reader.GetString(46);
                            m8_x_struct_class_array[out_num].ControlInput[4] = reader.GetString(47);
                            m8_x_struct_class_array[out_num].ControlInput[5] = reader.GetString(48);
                            m8_x_struct_class_array[out_num].ControlInput[6] = reader.GetString(49);
                            m8_x_struct_class_array[out_num].ControlInput[7] = reader.GetString(50);

                            // FAI_State spans ordinals 51 to 58. For example, FAI_State[5] is 3 +
                            // 48 + 5 = 56.
                            m8_x_struct_class_array[out_num].FAI_State[0] = reader.GetString(51);
                            m8_x_struct_class_array[out_num].FAI_State[1] = reader.GetString(52);
                            m8_x_struct_class_array[out_num].FAI_State[2] = reader.GetString(53);
                            m8_x_struct_class_array[out_num].FAI_State[3] = reader.GetString(54);
                            m8_x_struct_class_array[out_num].FAI_State[4] = reader.GetString(55);
                            m8_x_struct_class_array[out_num].FAI_State[5] = reader.GetString(56);
                            m8_x_struct_class_array[out_num].FAI_State[6] = reader.GetString(57);
                            m8_x_struct_class_array[out_num].FAI_State[7] = reader.GetString(58);

                            // ZoneStatus spans ordinals 59 to 66. ZoneStatus[0] is 3 + 56 + 0 =
                            // 59, and the last read, ZoneStatus[7], is 66.
                            m8_x_struct_class_array[out_num].ZoneStatus[0] = reader.GetString(59);
                            m8_x_struct_class_array[out_num].ZoneStatus[1] = reader.GetString(60);
                            m8_x_struct_class_array[out_num].ZoneStatus[2] = reader.GetString(61);
                            m8_x_struct_class_array[out_num].ZoneStatus[3] = reader.GetString(62);
                            m8_x_struct_class_array[out_num].ZoneStatus[4] = reader.GetString(63);
                            m8_x_struct_class_array[out_num].ZoneStatus[5] = reader.GetString(64);
                            m8_x_struct_class_array[out_num].ZoneStatus[6] = reader.GetString(65);
                            m8_x_struct_class_array[out_num].ZoneStatus[7] = reader.GetString(66);

                            // Only filled slots are counted, so the result never exceeds the
                            // array's length.
                            out_num++;
                        } // end if
                    } // end while
                    // The reader is closed so the connection can accept another command.
                    reader.Close();
                }
                catch (MySqlException exception)
                {
                    // On a database error the result is 0, but slots filled before the error keep
                    // their new values.
                    printfDatabaseErrorDiary(exception.ToString());
                    // As in the other overloads, this reset loses the number of slots written
                    // before the error.
                    out_num = 0;
                }
                finally
                {
                    // This runs on every exit from the try. reader is null only when ExecuteReader
                    // itself threw.
                    if (reader != null)
                    {
                        // On the success path this repeats the Close from inside the try. After an
                        // exception it is the only Close.
                        reader.Close();
                    }
                }
            }

            // For example, a 50-slot array with 8 rows in the range returns 8, with slots 0 to 7
            // filled in time order. With 80 rows in the range it returns 50, and the 30 latest
            // rows in the range are not returned.
            return out_num;
        }
    }

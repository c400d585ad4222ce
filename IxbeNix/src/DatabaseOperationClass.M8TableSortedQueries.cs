/*
 * Reads stored M8 rows for one device from a numbered MySQL table and turns each row into an
 * M8TablexClass whose eight-slot arrays hold the per-zone values. All three overloads follow the
 * same steps: check the shared DatabaseConnection, build a select of 67 columns from
 * "m8_<table_num>_table" filtered by the @mac parameter, then walk the reader and copy columns by
 * fixed index. One overload limits rows to a date_time range in ascending order and appends them
 * to a list. Another takes "ASC" or "DESC" and fills a caller-supplied array, and the last takes
 * the same sort word and appends to a list. Each returns the number of rows it stored, or 0 when
 * the connection is missing or closed, when mac is null, when the sort word is rejected, or when a
 * MySqlException is caught and logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data;
using System.Data;
using MySql.Data.MySqlClient;

using System.Web;




    public partial class DatabaseOperationClass
    {
        /// <summary>
        /// Appends the rows of m8_&lt;table_num&gt;_table whose mac equals mac and whose date_time
        /// lies between start_time and end_time, oldest first. SQL BETWEEN makes the range
        /// inclusive at both ends. The list is not cleared, so new rows land after whatever it
        /// already holds, and the return value counts only the rows added by this call.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, ref List<M8TablexClass> m8_x_struct_class_list, DateTime start_time, DateTime end_time)
        {
            // count is the return value: it grows by one per row added and is reset to 0 if the
            // query throws a MySqlException.
            int count = 0;
            M8TablexClass m8 = null;

            // A missing connection yields 0 without touching the list or building a command.
            if (DatabaseConnection == null) { return count; };

            // Only the Closed state is treated as unusable; any other state goes on to the query.
            // In the Closed case the shared field is set to null, so later calls to these methods
            // stop at the null check above for as long as it stays null.
            if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;

                return count;
            }


            // A null mac skips the query and returns 0; an empty string is still sent as the
            // parameter value and simply matches whatever rows hold an empty mac.
            if (mac != null)
            {
                // The column order here fixes the indexes read below: mac is 0, date_time 1 and
                // version 2. After those come eight columns each for zone description, voltage,
                // current, power, power ready, control input, FAI state and zone status. The table
                // name is built from the integer, so table_num 3 selects from m8_3_table. The two
                // times are written as literals in yyyy-MM-dd HH:mm:ss form, which drops any
                // fraction of a second from start_time and end_time.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version," +
                    "zone_description_1, zone_description_2, zone_description_3, zone_description_4," +
                    "zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                    "          voltage_1,          voltage_2,          voltage_3,          voltage_4," +
                    "          voltage_5,          voltage_6,          voltage_7,          voltage_8," +
                    "           current_1,           current_2,           current_3,           current_4," +
                    "           current_5,           current_6,           current_7,           current_8," +
                    "             power_1,             power_2,             power_3,             power_4," +
                    "             power_5,             power_6,             power_7,             power_8," +
                    "       power_ready_1,       power_ready_2,       power_ready_3,       power_ready_4," +
                    "       power_ready_5,       power_ready_6,       power_ready_7,       power_ready_8," +
                    "     control_input_1,     control_input_2,     control_input_3,     control_input_4," +
                    "     control_input_5,     control_input_6,     control_input_7,     control_input_8," +
                    "       fai_state_1,         fai_state_2,         fai_state_3,         fai_state_4," +
                    "       fai_state_5,         fai_state_6,         fai_state_7,         fai_state_8," +
                    "      zone_status_1,       zone_status_2,       zone_status_3,       zone_status_4," +
                    "      zone_status_5,       zone_status_6,       zone_status_7,       zone_status_8 " +

                    "from m8_" + table_num.ToString() + "_table where mac = @mac" +
                    " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" +
                    end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", this.DatabaseConnection);
                // mac travels as a command parameter rather than as part of the SQL text, so its
                // content cannot change the statement.
                cmd.Parameters.AddWithValue("@mac", mac);

                // Only MySqlException is caught; any other exception from reading a column or
                // adding to the list leaves the method and reaches the caller.
                try
                {
                    // The using block disposes the reader when the loop ends or an exception
                    // leaves it, which releases the connection for the next command.
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {

                    // Each Read advances one row in date_time order; an empty result means the
                    // loop never runs and 0 is returned.
                    while (reader.Read())
                    {
                        // A new object per row keeps list entries independent of each other. The
                        // indexed assignments below rely on each array property of a fresh
                        // M8TablexClass already having room for indexes 0 to 7.
                        m8 = new M8TablexClass();
                        m8.MAC_Address = reader.GetString(0);
                        DateTime tm = reader.GetDateTime(1);
                        m8.DateTime = reader.GetDateTime(1);
                        m8.Version = reader.GetString(2);

                        // Each group of eight columns sits at index 3 + 8 × group + zone, with
                        // groups numbered 0 for zone description through 7 for zone status. For
                        // example, Power is group 3, so Power[5] reads 3 + 24 + 5 = 32, and
                        // ZoneStatus[7] reads 3 + 56 + 7 = 66, the last selected column.
                        m8.ZoneDescription[0] = reader.GetString(3);
                        m8.ZoneDescription[1] = reader.GetString(4);
                        m8.ZoneDescription[2] = reader.GetString(5);
                        m8.ZoneDescription[3] = reader.GetString(6);
                        m8.ZoneDescription[4] = reader.GetString(7);
                        m8.ZoneDescription[5] = reader.GetString(8);
                        m8.ZoneDescription[6] = reader.GetString(9);
                        m8.ZoneDescription[7] = reader.GetString(10);

                        // Every value, voltages and currents included, is stored as a string; no
                        // numeric conversion happens here.
                        m8.Voltage[0] = reader.GetString(11);
                        m8.Voltage[1] = reader.GetString(12);
                        m8.Voltage[2] = reader.GetString(13);
                        m8.Voltage[3] = reader.GetString(14);
                        m8.Voltage[4] = reader.GetString(15);
                        m8.Voltage[5] = reader.GetString(16);
                        m8.Voltage[6] = reader.GetString(17);
                        m8.Voltage[7] = reader.GetString(18);

                        m8.Current[0] = reader.GetString(19);
                        m8.Current[1] = reader.GetString(20);
                        m8.Current[2] = reader.GetString(21);
                        m8.Current[3] = reader.GetString(22);
                        m8.Current[4] = reader.GetString(23);
                        m8.Current[5] = reader.GetString(24);
                        m8.Current[6] = reader.GetString(25);
                        m8.Current[7] = reader.GetString(26);

                        m8.Power[0] = reader.GetString(27);
                        m8.Power[1] = reader.GetString(28);
                        m8.Power[2] = reader.GetString(29);
                        m8.Power[3] = reader.GetString(30);
                        m8.Power[4] = reader.GetString(31);
                        m8.Power[5] = reader.GetString(32);
                        m8.Power[6] = reader.GetString(33);
                        m8.Power[7] = reader.GetString(34);

                        m8.PowerReady[0] = reader.GetString(35);
                        m8.PowerReady[1] = reader.GetString(36);
                        m8.PowerReady[2] = reader.GetString(37);
                        m8.PowerReady[3] = reader.GetString(38);
                        m8.PowerReady[4] = reader.GetString(39);
                        m8.PowerReady[5] = reader.GetString(40);
                        m8.PowerReady[6] = reader.GetString(41);
                        m8.PowerReady[7] = reader.GetString(42);

                        m8.ControlInput[0] = reader.GetString(43);
                        m8.ControlInput[1] = reader.GetString(44);
                        m8.ControlInput[2] = reader.GetString(45);
                        m8.ControlInput[3] = reader.GetString(46);
                        m8.ControlInput[4] = reader.GetString(47);
                        m8.ControlInput[5] = reader.GetString(48);
                        m8.ControlInput[6] = reader.GetString(49);
                        m8.ControlInput[7] = reader.GetString(50);

                        m8.FAI_State[0] = reader.GetString(51);
                        m8.FAI_State[1] = reader.GetString(52);
                        m8.FAI_State[2] = reader.GetString(53);
                        m8.FAI_State[3] = reader.GetString(54);
                        m8.FAI_State[4] = reader.GetString(55);
                        m8.FAI_State[5] = reader.GetString(56);
                        m8.FAI_State[6] = reader.GetString(57);
                        m8.FAI_State[7] = reader.GetString(58);

                        m8.ZoneStatus[0] = reader.GetString(59);
                        m8.ZoneStatus[1] = reader.GetString(60);
                        m8.ZoneStatus[2] = reader.GetString(61);
                        m8.ZoneStatus[3] = reader.GetString(62);
                        m8.ZoneStatus[4] = reader.GetString(63);
                        m8.ZoneStatus[5] = reader.GetString(64);
                        m8.ZoneStatus[6] = reader.GetString(65);
                        m8.ZoneStatus[7] = reader.GetString(66);

                        // The row is added only after all 67 columns were copied, so a failure
                        // partway through a row leaves that row out of the list.
                        m8_x_struct_class_list.Add(m8);
                        count++;
                    }

                    reader.Close();
                    }
                }

                catch (MySqlException ex)
                {
                    // On a MySqlException the full exception text goes to printfDatabaseErrorDiary
                    // and 0 is returned. Rows appended before the error stay in the list, so the
                    // list length can exceed what the return value says.
                    printfDatabaseErrorDiary(ex.ToString());
                    count = 0;
                }

            }

            // On success this is the number of rows this call added.
            return count;
        }


        /// <summary>
        /// Copies rows for mac from m8_&lt;table_num&gt;_table into the existing elements of
        /// m8_x_struct_class_array, ordered by date_time as sort asks. Nothing is allocated here:
        /// every element up to the array length must already be a non-null M8TablexClass with its
        /// eight-slot arrays in place. Element i receives the i-th row of the result.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac,  string sort, ref M8TablexClass[] m8_x_struct_class_array)
        {
            // count is both the next array slot to fill and the return value.
            int count = 0;


            if (DatabaseConnection == null) { return count; };

            // Same connection guard as the range overload: a Closed connection is discarded by
            // setting the shared field to null, and 0 is returned.
            if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;

                return count;
            }

            // Only the exact, case-sensitive words "ASC" and "DESC" pass; anything else, including
            // null or "asc", returns 0 before a command is built. This check matters because sort
            // is joined straight into the SQL text below.
            switch(sort)
            {
                case "ASC":
                    break;
                case "DESC":
                    break;
                default:
                    return count;
            }

            // A null mac returns 0 and leaves every array element as it was.
            if (mac != null)
            {
                // Same column list and index layout as the range query but with no date filter, so
                // every row for this mac is returned, ascending or descending by date_time
                // according to sort.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version," +
                    "zone_description_1, zone_description_2, zone_description_3, zone_description_4," +
                    "zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                    "          voltage_1,          voltage_2,          voltage_3,          voltage_4," +
                    "          voltage_5,          voltage_6,          voltage_7,          voltage_8," +
                    "           current_1,           current_2,           current_3,           current_4," +
                    "           current_5,           current_6,           current_7,           current_8," +
                    "             power_1,             power_2,             power_3,             power_4," +
                    "             power_5,             power_6,             power_7,             power_8," +
                    "       power_ready_1,       power_ready_2,       power_ready_3,       power_ready_4," +
                    "       power_ready_5,       power_ready_6,       power_ready_7,       power_ready_8," +
                    "     control_input_1,     control_input_2,     control_input_3,     control_input_4," +
                    "     control_input_5,     control_input_6,     control_input_7,     control_input_8," +
                    "       fai_state_1,         fai_state_2,         fai_state_3,         fai_state_4," +
                    "       fai_state_5,         fai_state_6,         fai_state_7,         fai_state_8," +
                    "      zone_status_1,       zone_status_2,       zone_status_3,       zone_status_4," +
                    "      zone_status_5,       zone_status_6,       zone_status_7,       zone_status_8 " +

                    "from m8_" + table_num.ToString() + "_table where mac = @mac" +
                    " order by date_time "+sort, this.DatabaseConnection);
                // Only mac is bound as a parameter; table_num and sort enter the SQL as text,
                // which is why sort is limited to two words above.
                cmd.Parameters.AddWithValue("@mac", mac);


                try
                {
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {

                    while (reader.Read())
                    {
                        // Rows beyond the array length are still read from the reader but ignored,
                        // so the return value is the smaller of the row count and the array
                        // length. For example, a 10-element array with 25 matching rows fills
                        // slots 0 to 9 and returns 10, while a zero-length array returns 0.
                        if (count < m8_x_struct_class_array.Length)
                        {
                            // Fields are written in place into the caller's element. A null
                            // element, or one whose arrays are too short, throws an exception that
                            // is not a MySqlException and is therefore not caught here.
                            m8_x_struct_class_array[count].MAC_Address = reader.GetString(0);
                            DateTime tm = reader.GetDateTime(1);
                            m8_x_struct_class_array[count].DateTime = reader.GetDateTime(1);
                            m8_x_struct_class_array[count].Version = reader.GetString(2);

                            m8_x_struct_class_array[count].ZoneDescription[0] = reader.GetString(3);
                            m8_x_struct_class_array[count].ZoneDescription[1] = reader.GetString(4);
                            m8_x_struct_class_array[count].ZoneDescription[2] = reader.GetString(5);
                            m8_x_struct_class_array[count].ZoneDescription[3] = reader.GetString(6);
                            m8_x_struct_class_array[count].ZoneDescription[4] = reader.GetString(7);
                            m8_x_struct_class_array[count].ZoneDescription[5] = reader.GetString(8);
                            m8_x_struct_class_array[count].ZoneDescription[6] = reader.GetString(9);
                            m8_x_struct_class_array[count].ZoneDescription[7] = reader.GetString(10);

                            m8_x_struct_class_array[count].Voltage[0] = reader.GetString(11);
                            m8_x_struct_class_array[count].Voltage[1] = reader.GetString(12);
                            m8_x_struct_class_array[count].Voltage[2] = reader.GetString(13);
                            m8_x_struct_class_array[count].Voltage[3] = reader.GetString(14);
                            m8_x_struct_class_array[count].Voltage[4] = reader.GetString(15);
                            m8_x_struct_class_array[count].Voltage[5] = reader.GetString(16);
                            m8_x_struct_class_array[count].Voltage[6] = reader.GetString(17);
                            m8_x_struct_class_array[count].Voltage[7] = reader.GetString(18);

                            m8_x_struct_class_array[count].Current[0] = reader.GetString(19);
                            m8_x_struct_class_array[count].Current[1] = reader.GetString(20);
                            m8_x_struct_class_array[count].Current[2] = reader.GetString(21);
                            m8_x_struct_class_array[count].Current[3] = reader.GetString(22);
                            m8_x_struct_class_array[count].Current[4] = reader.GetString(23);
                            m8_x_struct_class_array[count].Current[5] = reader.GetString(24);
                            m8_x_struct_class_array[count].Current[6] = reader.GetString(25);
                            m8_x_struct_class_array[count].Current[7] = reader.GetString(26);

                            m8_x_struct_class_array[count].Power[0] = reader.GetString(27);
                            m8_x_struct_class_array[count].Power[1] = reader.GetString(28);
                            m8_x_struct_class_array[count].Power[2] = reader.GetString(29);
                            m8_x_struct_class_array[count].Power[3] = reader.GetString(30);
                            m8_x_struct_class_array[count].Power[4] = reader.GetString(31);
                            m8_x_struct_class_array[count].Power[5] = reader.GetString(32);
                            m8_x_struct_class_array[count].Power[6] = reader.GetString(33);
                            m8_x_struct_class_array[count].Power[7] = reader.GetString(34);

                            m8_x_struct_class_array[count].PowerReady[0] = reader.GetString(35);
                            m8_x_struct_class_array[count].PowerReady[1] = reader.GetString(36);
                            m8_x_struct_class_array[count].PowerReady[2] = reader.GetString(37);
                            m8_x_struct_class_array[count].PowerReady[3] = reader.GetString(38);
                            m8_x_struct_class_array[count].PowerReady[4] = reader.GetString(39);
                            m8_x_struct_class_array[count].PowerReady[5] = reader.GetString(40);
                            m8_x_struct_class_array[count].PowerReady[6] = reader.GetString(41);
                            m8_x_struct_class_array[count].PowerReady[7] = reader.GetString(42);

                            m8_x_struct_class_array[count].ControlInput[0] = reader.GetString(43);
                            m8_x_struct_class_array[count].ControlInput[1] = reader.GetString(44);
                            m8_x_struct_class_array[count].ControlInput[2] = reader.GetString(45);
                            m8_x_struct_class_array[count].ControlInput[3] = reader.GetString(46);
                            m8_x_struct_class_array[count].ControlInput[4] = reader.GetString(47);
                            m8_x_struct_class_array[count].ControlInput[5] = reader.GetString(48);
                            m8_x_struct_class_array[count].ControlInput[6] = reader.GetString(49);
                            m8_x_struct_class_array[count].ControlInput[7] = reader.GetString(50);

                            m8_x_struct_class_array[count].FAI_State[0] = reader.GetString(51);
                            m8_x_struct_class_array[count].FAI_State[1] = reader.GetString(52);
                            m8_x_struct_class_array[count].FAI_State[2] = reader.GetString(53);
                            m8_x_struct_class_array[count].FAI_State[3] = reader.GetString(54);
                            m8_x_struct_class_array[count].FAI_State[4] = reader.GetString(55);
                            m8_x_struct_class_array[count].FAI_State[5] = reader.GetString(56);
                            m8_x_struct_class_array[count].FAI_State[6] = reader.GetString(57);
                            m8_x_struct_class_array[count].FAI_State[7] = reader.GetString(58);

                            m8_x_struct_class_array[count].ZoneStatus[0] = reader.GetString(59);
                            m8_x_struct_class_array[count].ZoneStatus[1] = reader.GetString(60);
                            m8_x_struct_class_array[count].ZoneStatus[2] = reader.GetString(61);
                            m8_x_struct_class_array[count].ZoneStatus[3] = reader.GetString(62);
                            m8_x_struct_class_array[count].ZoneStatus[4] = reader.GetString(63);
                            m8_x_struct_class_array[count].ZoneStatus[5] = reader.GetString(64);
                            m8_x_struct_class_array[count].ZoneStatus[6] = reader.GetString(65);
                            m8_x_struct_class_array[count].ZoneStatus[7] = reader.GetString(66);

                            // count moves only after a complete row has been written, so it always
                            // points at the next unfilled slot.
                            count++;
                        }

                    }

                    reader.Close();
                    }
                }

                catch (MySqlException ex)
                {
                    // After logging, 0 is returned, yet elements filled before the error keep
                    // their new values; slots that were not reached keep what they held before the
                    // call.
                    printfDatabaseErrorDiary(ex.ToString());
                    count = 0;
                }

            }

            // On success this is the number of array slots filled, counted from slot 0 upward.
            return count;
        }

        /// <summary>
        /// Appends every row for mac from m8_&lt;table_num&gt;_table to the list, ordered by
        /// date_time ascending or descending as sort says. It combines the array overload's checks
        /// with the range overload's per-row mapping. Like the range overload, it does not clear
        /// the list first.
        /// </summary>
        public int queryM8TablexData(int table_num, string mac, string sort, ref List<M8TablexClass> m8_x_struct_class_list)
        {
            // count is reset to 0 on a MySqlException, so it equals the number of rows added only
            // when the call succeeds.
            int count = 0;
            M8TablexClass m8 = null;

            // Same connection guard as the other overloads: null returns 0, and a Closed
            // connection is discarded by nulling the shared field.
            if (DatabaseConnection == null) { return count; };

            if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;

                return count;
            }

            // Same whitelist as the array overload: only "ASC" or "DESC" reach the SQL text, and
            // any other value returns 0 with the list unchanged.
            switch (sort)
            {
                case "ASC":
                    break;
                case "DESC":
                    break;
                default:
                    return count;
            }

            if (mac != null)
            {
                // Identical to the array overload's statement; the column indexes used below
                // follow the same 3 + 8 × group + zone layout.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, version," +
                    "zone_description_1, zone_description_2, zone_description_3, zone_description_4," +
                    "zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                    "          voltage_1,          voltage_2,          voltage_3,          voltage_4," +
                    "          voltage_5,          voltage_6,          voltage_7,          voltage_8," +
                    "           current_1,           current_2,           current_3,           current_4," +
                    "           current_5,           current_6,           current_7,           current_8," +
                    "             power_1,             power_2,             power_3,             power_4," +
                    "             power_5,             power_6,             power_7,             power_8," +
                    "       power_ready_1,       power_ready_2,       power_ready_3,       power_ready_4," +
                    "       power_ready_5,       power_ready_6,       power_ready_7,       power_ready_8," +
                    "     control_input_1,     control_input_2,     control_input_3,     control_input_4," +
                    "     control_input_5,     control_input_6,     control_input_7,     control_input_8," +
                    "       fai_state_1,         fai_state_2,         fai_state_3,         fai_state_4," +
                    "       fai_state_5,         fai_state_6,         fai_state_7,         fai_state_8," +
                    "      zone_status_1,       zone_status_2,       zone_status_3,       zone_status_4," +
                    "      zone_status_5,       zone_status_6,       zone_status_7,       zone_status_8 " +

                    "from m8_" + table_num.ToString() + "_table where mac = @mac" +
                    " order by date_time " + sort, this.DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);


                try
                {
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {

                    while (reader.Read())
                    {
                        // Unlike the array overload there is no capacity limit, so every matching
                        // row becomes a new list entry.
                        m8 = new M8TablexClass();
                        m8.MAC_Address = reader.GetString(0);
                        DateTime tm = reader.GetDateTime(1);
                        m8.DateTime = reader.GetDateTime(1);
                        m8.Version = reader.GetString(2);

                        m8.ZoneDescription[0] = reader.GetString(3);
                        m8.ZoneDescription[1] = reader.GetString(4);
                        m8.ZoneDescription[2] = reader.GetString(5);
                        m8.ZoneDescription[3] = reader.GetString(6);
                        m8.ZoneDescription[4] = reader.GetString(7);
                        m8.ZoneDescription[5] = reader.GetString(8);
                        m8.ZoneDescription[6] = reader.GetString(9);
                        m8.ZoneDescription[7] = reader.GetString(10);

                        m8.Voltage[0] = reader.GetString(11);
                        m8.Voltage[1] = reader.GetString(12);
                        m8.Voltage[2] = reader.GetString(13);
                        m8.Voltage[3] = reader.GetString(14);
                        m8.Voltage[4] = reader.GetString(15);
                        m8.Voltage[5] = reader.GetString(16);
                        m8.Voltage[6] = reader.GetString(17);
                        m8.Voltage[7] = reader.GetString(18);

                        m8.Current[0] = reader.GetString(19);
                        m8.Current[1] = reader.GetString(20);
                        m8.Current[2] = reader.GetString(21);
                        m8.Current[3] = reader.GetString(22);
                        m8.Current[4] = reader.GetString(23);
                        m8.Current[5] = reader.GetString(24);
                        m8.Current[6] = reader.GetString(25);
                        m8.Current[7] = reader.GetString(26);

                        m8.Power[0] = reader.GetString(27);
                        m8.Power[1] = reader.GetString(28);
                        m8.Power[2] = reader.GetString(29);
                        m8.Power[3] = reader.GetString(30);
                        m8.Power[4] = reader.GetString(31);
                        m8.Power[5] = reader.GetString(32);
                        m8.Power[6] = reader.GetString(33);
                        m8.Power[7] = reader.GetString(34);

                        m8.PowerReady[0] = reader.GetString(35);
                        m8.PowerReady[1] = reader.GetString(36);
                        m8.PowerReady[2] = reader.GetString(37);
                        m8.PowerReady[3] = reader.GetString(38);
                        m8.PowerReady[4] = reader.GetString(39);
                        m8.PowerReady[5] = reader.GetString(40);
                        m8.PowerReady[6] = reader.GetString(41);
                        m8.PowerReady[7] = reader.GetString(42);

                        m8.ControlInput[0] = reader.GetString(43);
                        m8.ControlInput[1] = reader.GetString(44);
                        m8.ControlInput[2] = reader.GetString(45);
                        m8.ControlInput[3] = reader.GetString(46);
                        m8.ControlInput[4] = reader.GetString(47);
                        m8.ControlInput[5] = reader.GetString(48);
                        m8.ControlInput[6] = reader.GetString(49);
                        m8.ControlInput[7] = reader.GetString(50);

                        m8.FAI_State[0] = reader.GetString(51);
                        m8.FAI_State[1] = reader.GetString(52);
                        m8.FAI_State[2] = reader.GetString(53);
                        m8.FAI_State[3] = reader.GetString(54);
                        m8.FAI_State[4] = reader.GetString(55);
                        m8.FAI_State[5] = reader.GetString(56);
                        m8.FAI_State[6] = reader.GetString(57);
                        m8.FAI_State[7] = reader.GetString(58);

                        m8.ZoneStatus[0] = reader.GetString(59);
                        m8.ZoneStatus[1] = reader.GetString(60);
                        m8.ZoneStatus[2] = reader.GetString(61);
                        m8.ZoneStatus[3] = reader.GetString(62);
                        m8.ZoneStatus[4] = reader.GetString(63);
                        m8.ZoneStatus[5] = reader.GetString(64);
                        m8.ZoneStatus[6] = reader.GetString(65);
                        m8.ZoneStatus[7] = reader.GetString(66);

                        // On a successful call, the number of rows counted here always equals how
                        // much the list grew.
                        m8_x_struct_class_list.Add(m8);
                        count++;
                    }

                    reader.Close();
                    }
                }

                catch (MySqlException ex)
                {
                    // As in the range overload, rows already appended remain in the list when 0 is
                    // returned after an error.
                    printfDatabaseErrorDiary(ex.ToString());
                    count = 0;
                }

            }

            return count;
        }

    }

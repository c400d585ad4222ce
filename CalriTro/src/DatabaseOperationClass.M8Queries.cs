/*
 * Reads the stored rows for one device, picked by mac, from a numbered m8_<n>_table over the
 * shared MySQL connection in DatabaseConnection, and copies the 67 columns of each row into
 * M8TablexClass objects. Three overloads share the same select list and ordinal mapping. One
 * appends every row to a list, one fills a caller-supplied array with rows in a date_time range,
 * and one appends that range to a list. Each checks the connection first, binds mac as a
 * parameter, orders by date_time ascending, reports MySqlException through
 * printfDatabaseErrorDiary and returns the number of rows taken.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    #region 區間查詢
    /// <summary>
    /// Appends every stored row for one device in table m8_&lt;table_num&gt;_table to the caller's
    /// list, oldest first, and returns the number of rows added. Existing list entries are kept,
    /// and new rows go after them. The list must not be null.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, ref List<M8TablexClass> m8_x_struct_class_list)
    {
        // count is the return value. After each Add it equals the number of rows this call has
        // appended, not counting entries already in the list.
        int count = 0;
        // Declared outside the loop, but assigned a new object before every use, so no values
        // carry over from one row to the next.
        M8TablexClass m8_x_struct_class = null;

        // With no connection the method returns 0 and leaves the list untouched.
        if (DatabaseConnection == null)
        {
            // count is still 0 at this point.
            return count;
        }

        // A closed connection is closed again and then discarded. After that, DatabaseConnection
        // is null, so this call and every later query return 0 at the null check above until the
        // connection is recreated elsewhere.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            // No query is sent after the connection is discarded.
            return count;
        }

        // A null mac returns 0 without querying. An empty string is still sent and matches only
        // rows whose mac equals it.
        if (mac != null)
        {
            // Only the table suffix comes from table_num, because a table name cannot be a query
            // parameter: table_num 3 gives m8_3_table. A table that does not exist makes
            // ExecuteReader throw a MySqlException, which is handled below with a return of 0. The
            // same column list appears in the other two overloads, and each copy must stay in step
            // with the ordinal reads that follow it.
            MySqlCommand cmd = new MySqlCommand("select " +
                                    "mac, " +
                                    "date_time, " +
                                    "version, " +
                                    "zone_description_1, " +
                                    "zone_description_2, " +
                                    "zone_description_3, " +
                                    "zone_description_4, " +
                                    "zone_description_5, " +
                                    "zone_description_6, " +
                                    "zone_description_7, " +
                                    "zone_description_8, " +
                                    "voltage_1, " +
                                    "voltage_2, " +
                                    "voltage_3, " +
                                    "voltage_4, " +
                                    "voltage_5, " +
                                    "voltage_6, " +
                                    "voltage_7, " +
                                    "voltage_8, " +
                                    "current_1, " +
                                    "current_2, " +
                                    "current_3, " +
                                    "current_4, " +
                                    "current_5, " +
                                    "current_6, " +
                                    "current_7, " +
                                    "current_8, " +
                                    "power_1, " +
                                    "power_2, " +
                                    "power_3, " +
                                    "power_4, " +
                                    "power_5, " +
                                    "power_6, " +
                                    "power_7, " +
                                    "power_8, " +
                                    "power_ready_1, " +
                                    "power_ready_2, " +
                                    "power_ready_3, " +
                                    "power_ready_4, " +
                                    "power_ready_5, " +
                                    "power_ready_6, " +
                                    "power_ready_7, " +
                                    "power_ready_8, " +
                                    "control_input_1, " +
                                    "control_input_2, " +
                                    "control_input_3, " +
                                    "control_input_4, " +
                                    "control_input_5, " +
                                    "control_input_6, " +
                                    "control_input_7, " +
                                    "control_input_8, " +
                                    "fai_state_1, " +
                                    "fai_state_2, " +
                                    "fai_state_3, " +
                                    "fai_state_4, " +
                                    "fai_state_5, " +
                                    "fai_state_6, " +
                                    "fai_state_7, " +
                                    "fai_state_8, " +
                                    "zone_status_1, " +
                                    "zone_status_2, " +
                                    "zone_status_3, " +
                                    "zone_status_4, " +
                                    "zone_status_5, " +
                                    "zone_status_6, " +
                                    "zone_status_7, " +
                                    "zone_status_8 " +
                                    "from m8_" + table_num.ToString() + "_table " +
                                    "where mac = @mac " +
                                    "order by date_time ASC", DatabaseConnection);
            // mac is sent as a parameter value, so it is compared as literal text, and quote
            // characters in it do not change the SQL.
            cmd.Parameters.AddWithValue("@mac", mac);

            // Declared before the try so the finally block can see it. If ExecuteReader throws, it
            // stays null, and the finally check skips Close.
            MySqlDataReader reader = null;
            try
            {
                // ExecuteReader fails with a MySqlException while another reader is still open on
                // the same connection. This is one reason every path below closes the reader.
                reader = cmd.ExecuteReader();

                // Read returns false once the rows run out. When no rows match, the body never
                // runs, 0 is returned and the list is unchanged.
                while (reader.Read())
                {
                    // A new object is created for every row, so list entries never share state
                    // with one another.
                    m8_x_struct_class = new M8TablexClass();

                    // Reader ordinals follow the select list exactly. Ordinal 0 is mac, 1 is
                    // date_time, 2 is version. After that come eight-column blocks of zone
                    // descriptions (3-10), voltage (11-18), current (19-26), power (27-34), power
                    // ready (35-42), control input (43-50), fai_state (51-58) and zone status
                    // (59-66). Zone n in a block sits at the block start plus n-1, so voltage_5 is
                    // ordinal 15 and goes into Voltage[4]. If a column is added to or moved in the
                    // select list, every later ordinal must move with it.
                    m8_x_struct_class.MAC_Address = reader.GetString(0);
                    DateTime dt = reader.GetDateTime(1);
                    // GetDateTime reads date_time as a DateTime. Because the query orders by this
                    // column, list order follows it. Rows with equal times come back in no defined
                    // order.
                    m8_x_struct_class.DateTime = reader.GetDateTime(1);
                    // Version is copied as text, like every other non-date column.
                    m8_x_struct_class.Version = reader.GetString(2);
                    // Each zone array is indexed 0 through 7. This relies on M8TablexClass
                    // allocating these arrays with at least eight slots.
                    m8_x_struct_class.ZoneDescription[0] = reader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = reader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = reader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = reader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = reader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = reader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = reader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = reader.GetString(10);
                    // Measurements are read as strings, not numbers, so the column values reach
                    // callers as text and are not converted here. GetString on a NULL column
                    // throws, so every selected column must hold a value.
                    m8_x_struct_class.Voltage[0] = reader.GetString(11);
                    m8_x_struct_class.Voltage[1] = reader.GetString(12);
                    m8_x_struct_class.Voltage[2] = reader.GetString(13);
                    m8_x_struct_class.Voltage[3] = reader.GetString(14);
                    m8_x_struct_class.Voltage[4] = reader.GetString(15);
                    m8_x_struct_class.Voltage[5] = reader.GetString(16);
                    m8_x_struct_class.Voltage[6] = reader.GetString(17);
                    m8_x_struct_class.Voltage[7] = reader.GetString(18);
                    // The Current values go into slots 0 to 7 in zone order, just like the Voltage
                    // values above.
                    m8_x_struct_class.Current[0] = reader.GetString(19);
                    m8_x_struct_class.Current[1] = reader.GetString(20);
                    m8_x_struct_class.Current[2] = reader.GetString(21);
                    m8_x_struct_class.Current[3] = reader.GetString(22);
                    m8_x_struct_class.Current[4] = reader.GetString(23);
                    m8_x_struct_class.Current[5] = reader.GetString(24);
                    m8_x_struct_class.Current[6] = reader.GetString(25);
                    m8_x_struct_class.Current[7] = reader.GetString(26);
                    m8_x_struct_class.Power[0] = reader.GetString(27);
                    m8_x_struct_class.Power[1] = reader.GetString(28);
                    m8_x_struct_class.Power[2] = reader.GetString(29);
                    m8_x_struct_class.Power[3] = reader.GetString(30);
                    m8_x_struct_class.Power[4] = reader.GetString(31);
                    m8_x_struct_class.Power[5] = reader.GetString(32);
                    m8_x_struct_class.Power[6] = reader.GetString(33);
                    m8_x_struct_class.Power[7] = reader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = reader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = reader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = reader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = reader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = reader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = reader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = reader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = reader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = reader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = reader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = reader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = reader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = reader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = reader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = reader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = reader.GetString(50);
                    // FAI_State values are copied as text, one per zone, in the same order as the
                    // other blocks.
                    m8_x_struct_class.FAI_State[0] = reader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = reader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = reader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = reader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = reader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = reader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = reader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = reader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = reader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = reader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = reader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = reader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = reader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = reader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = reader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = reader.GetString(66);

                    // The object is added only after all 67 columns are read. A row that fails
                    // partway is therefore never added.
                    m8_x_struct_class_list.Add(m8_x_struct_class);

                    // count is raised only after Add succeeds, so it never counts a row that is
                    // not in the list.
                    count += 1;
                }

                // This Close is reached only when no exception occurs; otherwise the finally block
                // closes the reader. The reader must be closed before this connection can run
                // another command.
                reader.Close();
            }
            catch (MySqlException e)
            {
                // e.ToString() includes the message and stack trace.
                printfDatabaseErrorDiary(e.ToString());
                // On a MySqlException the method returns 0, but any rows already added to the list
                // stay in it. Because of this, a return of 0 does not mean the list is unchanged.
                // The error text is passed to printfDatabaseErrorDiary, and the exception is not
                // rethrown.
                count = 0;
            }
            finally
            {
                // finally runs for every outcome. That includes exceptions other than
                // MySqlException, such as one from GetString on a NULL column or a
                // NullReferenceException from a null list. Those are not caught here and reach the
                // caller after the reader is closed. On the success path, Close has already run
                // once and runs again here.
                if (reader != null)
                {
                    reader.Close();
                }
            }

        }

        // Returns 0 for a null mac, a missing or closed connection, no matching rows or a
        // MySqlException. Otherwise it returns the number of rows appended.
        return count;
    }

    /// <summary>
    /// Fills the caller's preallocated array with rows for one device whose date_time lies within
    /// the inclusive range, oldest first. The return value is the number of leading slots written,
    /// and slots beyond it keep whatever they held before.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, ref M8TablexClass[] m8_x_struct_class_array, DateTime start_time, DateTime end_time)
    {
        // count is both the index of the next slot to fill and the return value.
        int count = 0;

        // With no connection, 0 is returned and the array is left untouched.
        if (DatabaseConnection == null)
        {
            return count;
        }

        // This has the same closed-connection handling as the first overload: the connection field
        // is cleared and 0 is returned.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // The field is cleared, so later calls on this object stop at the null check until
            // DatabaseConnection is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // A null mac returns 0 without querying, and the array is untouched.
        if (mac != null)
        {
            // The bounds are inserted as text in yyyy-MM-dd HH:mm:ss form, which drops fractional
            // seconds, so an end_time of 08:30:15.750 is sent as 08:30:15. BETWEEN includes both
            // bounds, and a start_time later than end_time matches no rows, giving 0. The Kind of
            // the DateTime values is ignored, and they are sent exactly as given.
            MySqlCommand cmd = new MySqlCommand("select " +
                                    "mac, " +
                                    "date_time, " +
                                    "version, " +
                                    "zone_description_1, " +
                                    "zone_description_2, " +
                                    "zone_description_3, " +
                                    "zone_description_4, " +
                                    "zone_description_5, " +
                                    "zone_description_6, " +
                                    "zone_description_7, " +
                                    "zone_description_8, " +
                                    "voltage_1, " +
                                    "voltage_2, " +
                                    "voltage_3, " +
                                    "voltage_4, " +
                                    "voltage_5, " +
                                    "voltage_6, " +
                                    "voltage_7, " +
                                    "voltage_8, " +
                                    "current_1, " +
                                    "current_2, " +
                                    "current_3, " +
                                    "current_4, " +
                                    "current_5, " +
                                    "current_6, " +
                                    "current_7, " +
                                    "current_8, " +
                                    "power_1, " +
                                    "power_2, " +
                                    "power_3, " +
                                    "power_4, " +
                                    "power_5, " +
                                    "power_6, " +
                                    "power_7, " +
                                    "power_8, " +
                                    "power_ready_1, " +
                                    "power_ready_2, " +
                                    "power_ready_3, " +
                                    "power_ready_4, " +
                                    "power_ready_5, " +
                                    "power_ready_6, " +
                                    "power_ready_7, " +
                                    "power_ready_8, " +
                                    "control_input_1, " +
                                    "control_input_2, " +
                                    "control_input_3, " +
                                    "control_input_4, " +
                                    "control_input_5, " +
                                    "control_input_6, " +
                                    "control_input_7, " +
                                    "control_input_8, " +
                                    "fai_state_1, " +
                                    "fai_state_2, " +
                                    "fai_state_3, " +
                                    "fai_state_4, " +
                                    "fai_state_5, " +
                                    "fai_state_6, " +
                                    "fai_state_7, " +
                                    "fai_state_8, " +
                                    "zone_status_1, " +
                                    "zone_status_2, " +
                                    "zone_status_3, " +
                                    "zone_status_4, " +
                                    "zone_status_5, " +
                                    "zone_status_6, " +
                                    "zone_status_7, " +
                                    "zone_status_8 " +
                                    "from m8_" + table_num.ToString() + "_table " +
                                    "where mac = @mac and " +
                                    "date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and " +
                                    "'" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' " +
                                    "order by date_time ASC", DatabaseConnection);
            // mac is bound as a parameter in the same way as in the first overload.
            cmd.Parameters.AddWithValue("@mac", mac);

            // Declared outside the try so that finally can close it whatever happens.
            MySqlDataReader reader = null;

            try
            {
                // The query runs on the shared connection, so no other reader may be open on it at
                // the same time.
                reader = cmd.ExecuteReader();

                // The loop keeps reading until the server has no rows left, including after the
                // array is full, so all matching rows still cross the connection.
                while (reader.Read())
                {
                    // Rows past the end of the caller's array are still read from the server but
                    // dropped, so the return value never exceeds the array length and the array
                    // sets the upper limit on results. Each slot must already hold an
                    // M8TablexClass instance, because this overload writes into existing objects
                    // and creates none.
                    if (count < m8_x_struct_class_array.Length)
                    {
                        // This overwrites fields of the existing object in slot count. Any other
                        // references to that object see the new values.
                        m8_x_struct_class_array[count].MAC_Address = reader.GetString(0);
                        DateTime dt = reader.GetDateTime(1);
                        // The slot's DateTime is replaced. If the slot object is also held
                        // elsewhere, that holder sees the new time.
                        m8_x_struct_class_array[count].DateTime = reader.GetDateTime(1);
                        m8_x_struct_class_array[count].Version = reader.GetString(2);
                        // The arrays inside the slot object are written in place, not replaced, so
                        // each must already exist with at least eight entries. If one is missing,
                        // the write throws a NullReferenceException or an
                        // IndexOutOfRangeException, and neither is caught here.
                        m8_x_struct_class_array[count].ZoneDescription[0] = reader.GetString(3);
                        m8_x_struct_class_array[count].ZoneDescription[1] = reader.GetString(4);
                        m8_x_struct_class_array[count].ZoneDescription[2] = reader.GetString(5);
                        m8_x_struct_class_array[count].ZoneDescription[3] = reader.GetString(6);
                        m8_x_struct_class_array[count].ZoneDescription[4] = reader.GetString(7);
                        m8_x_struct_class_array[count].ZoneDescription[5] = reader.GetString(8);
                        m8_x_struct_class_array[count].ZoneDescription[6] = reader.GetString(9);
                        m8_x_struct_class_array[count].ZoneDescription[7] = reader.GetString(10);
                        // If any read in this row throws, the slot keeps the fields already
                        // written and its old values for the rest. It then holds a mix of two
                        // rows.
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
                        // This is the last column of the row. After it the slot holds one complete
                        // row from the server.
                        m8_x_struct_class_array[count].ZoneStatus[7] = reader.GetString(66);

                        // count serves as both the next slot index and the result. It advances
                        // only when a slot is written.
                        count += 1;
                    }
                }

                // The reader is closed here once every row has been read.
                reader.Close();
            }
            catch (MySqlException e)
            {
                // The exception is logged, and the error path continues below.
                printfDatabaseErrorDiary(e.ToString());
                // On a MySqlException the method returns 0, yet array slots already overwritten
                // before the failure keep their new values.
                count = 0;
            }
            finally
            {
                // reader is null only when ExecuteReader itself threw.
                if (reader != null)
                {
                    reader.Close();
                }
            }

        }

        // The return value tells the caller how many leading slots hold rows from this call.
        // Anything beyond that is left over from before.
        return count;
    }

    /// <summary>
    /// Appends rows for one device whose date_time lies within the inclusive range to the caller's
    /// list, oldest first, and returns how many were added.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, ref List<M8TablexClass> m8_x_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // count only ever grows by one for each row appended to the list.
        int count = 0;
        // Assigned a new object for every row before it is used.
        M8TablexClass m8_x_struct_class = null;

        // With no connection, 0 is returned and the list is unchanged.
        if (DatabaseConnection == null)
        {
            return count;
        }

        // This has the same closed-connection handling: the field is cleared, so later calls stop
        // at the null check.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // A null mac skips the query and returns 0. An empty mac is still queried.
        if (mac != null)
        {
            // The query matches the second overload's, including the inclusive BETWEEN range with
            // whole seconds, but the rows are appended to a list instead of stored in fixed slots.
            // So there is no upper limit other than the number of matching rows.
            MySqlCommand cmd = new MySqlCommand("select " +
                                    "mac, " +
                                    "date_time, " +
                                    "version, " +
                                    "zone_description_1, " +
                                    "zone_description_2, " +
                                    "zone_description_3, " +
                                    "zone_description_4, " +
                                    "zone_description_5, " +
                                    "zone_description_6, " +
                                    "zone_description_7, " +
                                    "zone_description_8, " +
                                    "voltage_1, " +
                                    "voltage_2, " +
                                    "voltage_3, " +
                                    "voltage_4, " +
                                    "voltage_5, " +
                                    "voltage_6, " +
                                    "voltage_7, " +
                                    "voltage_8, " +
                                    "current_1, " +
                                    "current_2, " +
                                    "current_3, " +
                                    "current_4, " +
                                    "current_5, " +
                                    "current_6, " +
                                    "current_7, " +
                                    "current_8, " +
                                    "power_1, " +
                                    "power_2, " +
                                    "power_3, " +
                                    "power_4, " +
                                    "power_5, " +
                                    "power_6, " +
                                    "power_7, " +
                                    "power_8, " +
                                    "power_ready_1, " +
                                    "power_ready_2, " +
                                    "power_ready_3, " +
                                    "power_ready_4, " +
                                    "power_ready_5, " +
                                    "power_ready_6, " +
                                    "power_ready_7, " +
                                    "power_ready_8, " +
                                    "control_input_1, " +
                                    "control_input_2, " +
                                    "control_input_3, " +
                                    "control_input_4, " +
                                    "control_input_5, " +
                                    "control_input_6, " +
                                    "control_input_7, " +
                                    "control_input_8, " +
                                    "fai_state_1, " +
                                    "fai_state_2, " +
                                    "fai_state_3, " +
                                    "fai_state_4, " +
                                    "fai_state_5, " +
                                    "fai_state_6, " +
                                    "fai_state_7, " +
                                    "fai_state_8, " +
                                    "zone_status_1, " +
                                    "zone_status_2, " +
                                    "zone_status_3, " +
                                    "zone_status_4, " +
                                    "zone_status_5, " +
                                    "zone_status_6, " +
                                    "zone_status_7, " +
                                    "zone_status_8 " +
                                    "from m8_" + table_num.ToString() + "_table " +
                                    "where mac = @mac and " +
                                    "date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and " +
                                    "'" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' " +
                                    "order by date_time ASC", DatabaseConnection);
            // The mac parameter is bound the same way in all three overloads.
            cmd.Parameters.AddWithValue("@mac", mac);

            // Declared before the try so that it can be closed in finally.
            MySqlDataReader reader = null;
            try
            {
                // A MySqlException thrown here leaves reader null and the list unchanged.
                reader = cmd.ExecuteReader();

                // Each row read adds exactly one new entry to the list, in ascending date_time
                // order.
                while (reader.Read())
                {
                    // A fresh object is created per row, as in the first overload.
                    m8_x_struct_class = new M8TablexClass();

                    // The column ordinals here match the select list above exactly. They follow
                    // the same layout as in the first overload.
                    m8_x_struct_class.MAC_Address = reader.GetString(0);
                    DateTime dt = reader.GetDateTime(1);
                    // date_time is read as a DateTime and stored on the new object.
                    m8_x_struct_class.DateTime = reader.GetDateTime(1);
                    m8_x_struct_class.Version = reader.GetString(2);
                    // The new object's arrays must provide at least eight slots each, because
                    // indexes 0 through 7 are written.
                    m8_x_struct_class.ZoneDescription[0] = reader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = reader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = reader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = reader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = reader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = reader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = reader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = reader.GetString(10);
                    m8_x_struct_class.Voltage[0] = reader.GetString(11);
                    m8_x_struct_class.Voltage[1] = reader.GetString(12);
                    m8_x_struct_class.Voltage[2] = reader.GetString(13);
                    m8_x_struct_class.Voltage[3] = reader.GetString(14);
                    m8_x_struct_class.Voltage[4] = reader.GetString(15);
                    m8_x_struct_class.Voltage[5] = reader.GetString(16);
                    m8_x_struct_class.Voltage[6] = reader.GetString(17);
                    m8_x_struct_class.Voltage[7] = reader.GetString(18);
                    m8_x_struct_class.Current[0] = reader.GetString(19);
                    m8_x_struct_class.Current[1] = reader.GetString(20);
                    m8_x_struct_class.Current[2] = reader.GetString(21);
                    m8_x_struct_class.Current[3] = reader.GetString(22);
                    m8_x_struct_class.Current[4] = reader.GetString(23);
                    m8_x_struct_class.Current[5] = reader.GetString(24);
                    m8_x_struct_class.Current[6] = reader.GetString(25);
                    m8_x_struct_class.Current[7] = reader.GetString(26);
                    m8_x_struct_class.Power[0] = reader.GetString(27);
                    m8_x_struct_class.Power[1] = reader.GetString(28);
                    m8_x_struct_class.Power[2] = reader.GetString(29);
                    m8_x_struct_class.Power[3] = reader.GetString(30);
                    m8_x_struct_class.Power[4] = reader.GetString(31);
                    m8_x_struct_class.Power[5] = reader.GetString(32);
                    m8_x_struct_class.Power[6] = reader.GetString(33);
                    m8_x_struct_class.Power[7] = reader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = reader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = reader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = reader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = reader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = reader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = reader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = reader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = reader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = reader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = reader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = reader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = reader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = reader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = reader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = reader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = reader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = reader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = reader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = reader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = reader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = reader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = reader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = reader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = reader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = reader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = reader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = reader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = reader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = reader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = reader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = reader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = reader.GetString(66);

                    // New rows go after any entries the caller already had in the list. A null
                    // list throws a NullReferenceException here on the first row, and it is not
                    // caught.
                    m8_x_struct_class_list.Add(m8_x_struct_class);

                    // count is increased only after the Add, so it equals the number of rows
                    // appended by this call.
                    count += 1;
                }

                // The reader must be closed before the connection is reused for another command.
                reader.Close();
            }
            catch (MySqlException e)
            {
                // The error is logged, and the exception is not rethrown to the caller.
                printfDatabaseErrorDiary(e.ToString());
                // On failure the method returns 0, and rows added before the failure remain in the
                // caller's list.
                count = 0;
            }
            finally
            {
                // On success the reader has already been closed above. It is closed again here and
                // also on every exception path.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        // Returns the number of rows appended, or 0 for a null mac, a missing or closed
        // connection, no match in the range or a MySqlException.
        return count;
    }

    #endregion    
}

/*
 * Stores device data in MySQL through the shared DatabaseConnection: it reads rows from
 * device_event_table, creates, checks and edits device_control_configure_table, and creates, fills
 * and prunes pdu_table. Every method checks the connection first. A null field ends the call at
 * once, and a field that reports Closed is closed again and set to null, so later calls also stop
 * early until the field is assigned anew. SQL errors are passed to printfDatabaseErrorDiary and
 * turned into a failure value instead of being rethrown. Query and delete methods return a row
 * count, with 0 for failure; the exists and add methods return a byte code where 0 means success,
 * and the create methods return the driver's result. The capped addPDU_TablexData overload chains
 * queryPDU_TablexData, the exact-time deletePDU_TablexData and the plain insert, so all three must
 * agree on the pdu_table layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;

using MySql.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    // 메서드/함수
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list, string data_time_sort)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        DeviceEventClass class_data = null;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        // A connection that reports Closed is not reopened here. Closing it and dropping the
        // reference makes this call, and every later call on the class, return at the null check
        // above until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        // The sort word is pasted into the SQL text, so only the exact, case-sensitive strings
        // "ASC" and "DESC" get through. Anything else, including "asc" or null, returns 0 before
        // the list is touched.
        switch (data_time_sort)
        {
            case "ASC":
            case "DESC":
                {

                }
                break;

            default: return rst_flag;
        }

        // With a null list nothing is queried and the result stays 0.
        if (struct_class_list != null)
        {
            // Rows for every device are read, ordered by date_time in the chosen direction.
            MySqlCommand myCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table order by date_time " + data_time_sort, DatabaseConnection);
            try
            {
                // Rows are appended to the caller's list, which is not cleared first, so it can
                // already hold entries from earlier calls.
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    class_data = new DeviceEventClass();

                    // mac and date_time are read without a null check, while the remaining columns
                    // are guarded below.
                    class_data.MAC_Address = myReader.GetString(0);
                    DateTime a = myReader.GetDateTime(1);
                    class_data.DateTime = myReader.GetDateTime(1);

                    // A NULL site_id or event column leaves the matching member as
                    // DeviceEventClass sets it; event1 to event3 land in Event[0] to Event[2], so
                    // Event must hold at least three entries.
                    if (myReader.IsDBNull(2) == false) class_data.SiteID = myReader.GetString(2);
                    if (myReader.IsDBNull(3) == false) class_data.Event[0] = myReader.GetString(3);
                    if (myReader.IsDBNull(4) == false) class_data.Event[1] = myReader.GetString(4);
                    if (myReader.IsDBNull(5) == false) class_data.Event[2] = myReader.GetString(5);

                    struct_class_list.Add(class_data);

                    // Counts only rows added by this call: three rows read gives 3, however long
                    // the list already was.
                    rst_flag++;
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                // The full exception text goes to printfDatabaseErrorDiary and is not rethrown.
                printfDatabaseErrorDiary(myException.ToString());
                // On a SQL error the count becomes 0, but entries already appended during this
                // call stay in the list.
                rst_flag = 0;
            }

        }

        return rst_flag;
    }
    /// <summary>
    /// Uses the same row mapping as the sorted overload, limited to one device and with no ORDER
    /// BY, so rows arrive in whatever order the server returns them. Returns the number of rows
    /// appended, or 0 when not connected, when the list is null, when nothing matches or on a SQL
    /// error.
    /// </summary>
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        DeviceEventClass class_data = null;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (struct_class_list != null)
        {
            MySqlCommand myCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @mac", DatabaseConnection);
            // Concatenating with an empty string turns a null mac into "", so the query then
            // matches only rows whose mac is empty.
            myCommand.Parameters.AddWithValue("@mac", "" + mac);
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    class_data = new DeviceEventClass();

                    class_data.MAC_Address = myReader.GetString(0);
                    DateTime a = myReader.GetDateTime(1);
                    class_data.DateTime = myReader.GetDateTime(1);

                    if (myReader.IsDBNull(2) == false) class_data.SiteID = myReader.GetString(2);
                    if (myReader.IsDBNull(3) == false) class_data.Event[0] = myReader.GetString(3);
                    if (myReader.IsDBNull(4) == false) class_data.Event[1] = myReader.GetString(4);
                    if (myReader.IsDBNull(5) == false) class_data.Event[2] = myReader.GetString(5);

                    struct_class_list.Add(class_data);

                    rst_flag++;
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 0;
            }

        }

        return rst_flag;
    }
    /// <summary>
    /// Combines the mac filter with the ASC/DESC ordering. The mac is passed as a parameter, while
    /// the sort word is checked against the two allowed values before it is pasted into the SQL.
    /// </summary>
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list, string data_time_sort)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        DeviceEventClass class_data = null;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        switch (data_time_sort)
        {
            case "ASC":
            case "DESC":
                {

                }
                break;

            default: return rst_flag;
        }

        if (struct_class_list != null)
        {
            // The parameter holds the device, and the already-checked sort word sets the direction
            // of date_time.
            MySqlCommand myCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @mac order by date_time " + data_time_sort, DatabaseConnection);
            myCommand.Parameters.AddWithValue("@mac", "" + mac);
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    class_data = new DeviceEventClass();

                    class_data.MAC_Address = myReader.GetString(0);
                    DateTime a = myReader.GetDateTime(1);
                    class_data.DateTime = myReader.GetDateTime(1);

                    if (myReader.IsDBNull(2) == false) class_data.SiteID = myReader.GetString(2);
                    if (myReader.IsDBNull(3) == false) class_data.Event[0] = myReader.GetString(3);
                    if (myReader.IsDBNull(4) == false) class_data.Event[1] = myReader.GetString(4);
                    if (myReader.IsDBNull(5) == false) class_data.Event[2] = myReader.GetString(5);

                    struct_class_list.Add(class_data);

                    rst_flag++;
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 0;
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Reads one device's events whose date_time falls in the inclusive range from start_time to
    /// end_time, always oldest first. Unlike the other overloads it takes no sort word.
    /// </summary>
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        DeviceEventClass class_data = null;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (struct_class_list != null)
        {

            // Both bounds are written into the SQL as text to the second, so fractions of a second
            // are dropped. For example, a start of 10:00:00.700 becomes 10:00:00 and still
            // includes a row stamped 10:00:00. BETWEEN keeps both ends, and a start later than the
            // end matches nothing.
            MySqlCommand myCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss")+ "' order by date_time ASC", DatabaseConnection);
            myCommand.Parameters.AddWithValue("@mac", "" + mac);
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    class_data = new DeviceEventClass();

                    class_data.MAC_Address = myReader.GetString(0);
                    DateTime a = myReader.GetDateTime(1);
                    class_data.DateTime = myReader.GetDateTime(1);

                    if (myReader.IsDBNull(2) == false) class_data.SiteID = myReader.GetString(2);
                    if (myReader.IsDBNull(3) == false) class_data.Event[0] = myReader.GetString(3);
                    if (myReader.IsDBNull(4) == false) class_data.Event[1] = myReader.GetString(4);
                    if (myReader.IsDBNull(5) == false) class_data.Event[2] = myReader.GetString(5);

                    struct_class_list.Add(class_data);

                    rst_flag++;
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 0;
            }
        }

        return rst_flag;
    }

    /// <summary>
    /// Builds and runs the CREATE TABLE for device_control_configure_table: a mac key of up to 50
    /// characters, followed by eight groups of state, control and configure columns. Returns 1 when
    /// not connected and 2 on a SQL error, such as the table already existing; otherwise it returns
    /// the ExecuteNonQuery result cast to a byte.
    /// </summary>
    public byte createDeviceControlConfigureTable()
    {
        // 반환값
        byte rst_flag = 1;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        query_string = "create table device_control_configure_table(mac varchar(50)";
        // Each group adds its columns in the order state_i, control_i, configure_i, so a row is
        // mac plus 24 columns. The readers below rely on this order to find group i at column 1 +
        // 3*i.
        for (int i = 0; i < 8; i++)
        {
            query_string += ", state_" + i.ToString() + " int";
            query_string += ", control_" + i.ToString() + " int";
            query_string += ", configure_" + i.ToString() + " varchar(500)";
        }
        // mac is the primary key, so the table holds at most one row per device, and a second
        // insert for the same mac fails.
        query_string += ", primary key(mac))";

        MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
        try
        {
            rst_flag = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 2;
        }

        return rst_flag;
    }
    /// <summary>
    /// Asks the server for a table named exactly device_control_configure_table. Returns 0 when it
    /// exists, 1 when it does not or there is no open connection, and 2 on a SQL error.
    /// </summary>
    public byte isDeviceControlConfigureTable()
    {
        // 반환값
        byte rst_flag = 1;


        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        // SHOW TABLES looks only in the database the connection is currently using.
        MySqlCommand MyCommand = new MySqlCommand("show tables like 'device_control_configure_table'", DatabaseConnection);
        try
        {
            MySqlDataReader MyReader = MyCommand.ExecuteReader();
            if (MyReader.Read())
            {
                if (MyReader.IsDBNull(0) == false)
                {
                    // SHOW TABLES LIKE treats _ as a one-character wildcard, so the returned name
                    // is compared with the exact table name before success is reported.
                    if (MyReader.GetString(0) == "device_control_configure_table")
                        rst_flag = 0;
                }
            }
            MyReader.Close();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 2;
        }

        return rst_flag;
    }

    /// <summary>
    /// Inserts one configuration row. Returns 0 when exactly one row was inserted, 1 when not
    /// connected or class_data is null, 2 when the server reports another row count, and 3 on a SQL
    /// error, which includes an existing row with the same mac.
    /// </summary>
    public byte addDeviceControlConfigureData(DeviceControlConfigureClass class_data)
    {
        // 반환값
        byte rst_flag = 1;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (class_data != null)
        {
            // The column list and the value list are both built from i = 0 to 7 in the same state,
            // control, configure order. Changing one loop without the other pairs values with the
            // wrong columns.
            query_string = "insert into device_control_configure_table(mac";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", state_" + i.ToString();
                query_string += ", control_" + i.ToString();
                query_string += ", configure_" + i.ToString();
            }
            // MySQL accepts VALUE as well as VALUES here.
            query_string += ") value(@mac";
            for (int i = 0; i < 8; i++)
            {
                // State and Control values are written into the SQL as quoted text of their
                // ToString() form, for example '5', and MySQL converts them to the int columns.
                // Only mac and the configure strings are passed as parameters.
                query_string += ", '" + class_data.State[i].ToString() + "'";
                query_string += ", '" + class_data.Control[i].ToString() + "'";
                query_string += ", @configure_" + i.ToString();
            }
            query_string += ")";

            MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
            myCommand.Parameters.AddWithValue("@mac", "" + class_data.MAC_Address);
            // Each parameter name, @configure_0 to @configure_7, must match a placeholder built in
            // the loop above. The empty-string concatenation stores a null Configure entry as ''.
            for (int i = 0; i < 8; i++)
            {
                myCommand.Parameters.AddWithValue("@configure_" + i.ToString(), "" + class_data.Configure[i]);
            }

            try
            {
                // One affected row is the only outcome counted as success.
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    rst_flag = 0;
                }
                else
                {
                    rst_flag = 2;
                }
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 3;
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Removes the configuration row for one mac and returns how many rows were deleted; because
    /// mac is the primary key, that is 0 or 1. A null or empty mac, a missing connection and a SQL
    /// error all return 0 with no way to tell them apart.
    /// </summary>
    public int deleteDeviceControlConfigureData(string mac)
    {
        // 반환값
        int rst_flag = 0;


        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac != null)
        {
            if (mac != "")
            {
                MySqlCommand myCommand = new MySqlCommand("delete from device_control_configure_table where mac = @mac", DatabaseConnection);
                myCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    rst_flag = myCommand.ExecuteNonQuery();
                }
                catch (MySqlException myException)
                {
                    printfDatabaseErrorDiary(myException.ToString());
                    rst_flag = 0;
                }
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Overwrites every column of the row found by the old mac, including mac itself, which is set
    /// to class_data.MAC_Address, so this call can also move a configuration to a new key. Returns
    /// the ExecuteNonQuery count, or 0 for a null argument, no connection or a SQL error.
    /// </summary>
    public int modifyDeviceControlConfigureData(string mac, DeviceControlConfigureClass class_data)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac != null)
        {
            if (class_data != null)
            {
                query_string = "";
                // @new_mac and @mac are separate parameters: SET uses the new value from
                // class_data, and WHERE uses the mac argument. If the new mac already belongs to
                // another row, the primary key makes the update fail and 0 is returned.
                query_string = "update device_control_configure_table set mac = @new_mac";
                for (int i = 0; i < 8; i++)
                {
                    // As in the insert, state and control values are pasted in as quoted numbers,
                    // while configure text goes through parameters.
                    query_string += ", state_" + i.ToString() + " = '" + class_data.State[i].ToString() + "'";
                    query_string += ", control_" + i.ToString() + " = '" + class_data.Control[i].ToString() + "'";
                    query_string += ", configure_" + i.ToString() + " = @configure_" + i.ToString();
                }
                query_string += " where mac = @mac";

                MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
                myCommand.Parameters.AddWithValue("@new_mac", "" + class_data.MAC_Address);
                for (int i = 0; i < 8; i++)
                {
                    myCommand.Parameters.AddWithValue("@configure_" + i.ToString(), "" + class_data.Configure[i]);
                }
                myCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    rst_flag = myCommand.ExecuteNonQuery();
                }
                catch (MySqlException myException)
                {
                    printfDatabaseErrorDiary(myException.ToString());
                    rst_flag = 0;
                }

            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Fills a caller-supplied object from the row with the given mac. class_data must already
    /// exist, with State, Control and Configure holding at least eight entries, because this method
    /// only assigns into them. Returns 1 when a row was found and 0 otherwise, including for a null
    /// mac or a SQL error; with no match the object is left unchanged.
    /// </summary>
    public int queryDeviceControlConfigureData(string mac, ref DeviceControlConfigureClass class_data)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac != null)
        {
            query_string = "select mac";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", state_" + i.ToString();
                query_string += ", control_" + i.ToString();
                query_string += ", configure_" + i.ToString();
            }
            query_string += " from device_control_configure_table where mac = @mac";

            MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
            myCommand.Parameters.AddWithValue("@mac", mac);
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                // Only the first row is read; the primary key allows no more than one.
                if (myReader.Read())
                {
                    class_data.MAC_Address = myReader.GetString(0);
                    // Column positions follow the table layout, with group i starting at 1 + 3*i.
                    // For i = 2, state, control and configure are columns 7, 8 and 9; for i = 7
                    // they are 22, 23 and 24.
                    for (int i = 0; i < 8; i++)
                    {
                        class_data.State[i] = myReader.GetInt32(1 + (i * 3));
                        class_data.Control[i] = myReader.GetInt32(2 + (i * 3));
                        class_data.Configure[i] = myReader.GetString(3 + (i * 3));
                    }
                    rst_flag++;
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 0;
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Fills a caller-supplied array from every row of device_control_configure_table, one row per
    /// element, in the order the server returns them. Each element must already exist with its
    /// arrays, since only its members are assigned. Returns how many elements were filled; a null
    /// array returns 0 without a query.
    /// </summary>
    public int queryDeviceControlConfigureData(ref DeviceControlConfigureClass[] class_data)
    {
        // 반환값
        int rst_flag = 0;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (class_data != null)
        {
            query_string = "select mac";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", state_" + i.ToString();
                query_string += ", control_" + i.ToString();
                query_string += ", configure_" + i.ToString(); ;
            }
            query_string += " from device_control_configure_table";

            MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    // rst_flag also serves as the next array index. Once the array is full the
                    // loop stops and any further rows are ignored, so a 5-element array with 8
                    // rows in the table returns 5.
                    if (rst_flag < class_data.Length)
                    {
                        class_data[rst_flag].MAC_Address = myReader.GetString(0);
                        for (int i = 0; i < 8; i++)
                        {
                            class_data[rst_flag].State[i] = myReader.GetInt32(1 + (i * 3));
                            class_data[rst_flag].Control[i] = myReader.GetInt32(2 + (i * 3));
                            class_data[rst_flag].Configure[i] = myReader.GetString(3 + (i * 3));
                        }
                        rst_flag++;
                    }
                    else
                    {
                        break;
                    }
                }
                myReader.Close();
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                // After a SQL error the result is 0, even though some elements may already have
                // been overwritten.
                rst_flag = 0;
            }
        }

        return rst_flag;
    }

    /// <summary>
    /// Creates pdu_table for PDU snapshots: 18 fixed columns from mac to humidity, ten columns for
    /// each of eight channels, and group_name, for 99 columns in all, with every value except
    /// date_time stored as text. Return values follow createDeviceControlConfigureTable: 1 when not
    /// connected, 2 on a SQL error, and otherwise the cast ExecuteNonQuery result.
    /// </summary>
    public byte createPDU_Table()
    {
        // 반환값
        byte rst_flag = 1;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        query_string = "create table pdu_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), ac1 varchar(16), ac2 varchar(16), event1 varchar(16), event2 varchar(16), event3 varchar(16), event4 varchar(16), dc1 varchar(8), dc2 varchar(8), dc3 varchar(8), dc4 varchar(8), internal_temperature varchar(8), external_temperature varchar(8), humidity varchar(8)";
        // Channel columns are grouped by channel, so all ten columns for channel 0 come before
        // those for channel 1. The insert below builds its column list in this same order.
        for (int i = 0; i < 8; i++)
        {
            query_string += ", channel_name_" + i.ToString() + " varchar(32)";
            query_string += ", channel_activeenergy_" + i.ToString() + " varchar(8)";
            query_string += ", channel_pfactor_" + i.ToString() + " varchar(8)";
            query_string += ", channel_priority_" + i.ToString() + " varchar(8)";
            query_string += ", channel_enable_" + i.ToString() + " varchar(8)";
            query_string += ", channel_voltage_" + i.ToString() + " varchar(8)";
            query_string += ", channel_current_" + i.ToString() + " varchar(8)";
            query_string += ", channel_power_" + i.ToString() + " varchar(8)";
            query_string += ", channel_cyclecount_" + i.ToString() + " varchar(8)";
            query_string += ", channel_output_" + i.ToString() + " varchar(16)";

        }
        // The key is mac together with date_time, so one device can have many rows but only one
        // per stored second, because writes format date_time to the second.
        query_string += ", group_name varchar(10), primary key(mac, date_time))";

        MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
        try
        {
            rst_flag = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 2;
        }
        return rst_flag;
    }
    /// <summary>
    /// Runs the same check as isDeviceControlConfigureTable, for pdu_table: 0 when present, 1 when
    /// absent or not connected, 2 on a SQL error.
    /// </summary>
    public byte isPDU_Table()
    {
        // 반환값
        byte rst_flag = 1;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        MySqlCommand MyCommand = new MySqlCommand("show tables like 'pdu_table'", DatabaseConnection);
        try
        {
            MySqlDataReader MyReader = MyCommand.ExecuteReader();
            if (MyReader.Read())
            {
                if (MyReader.IsDBNull(0) == false)
                {
                    // The exact comparison again guards against the _ wildcard in the LIKE
                    // pattern.
                    if (MyReader.GetString(0) == "pdu_table")
                        rst_flag = 0;
                }
            }
            MyReader.Close();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 2;
        }

        return rst_flag;
    }

    /// <summary>
    /// Inserts one PDU snapshot. Returns 0 when one row was inserted, 1 when not connected or
    /// pdu_data is null, 2 for any other row count, and 3 on a SQL error, such as a second row for
    /// the same mac and second.
    /// </summary>
    public byte addPDU_TablexData(PDU_Class pdu_data)
    {
        // 반환값
        byte rst_flag = 1;

        // 처리변수
        string query_string;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (pdu_data != null)
        {



            // The column names here, the placeholders after value( and the parameters added below
            // are three lists that must stay in step. Each starts with mac and date_time, then
            // status through humidity, then ten entries per channel for channels 0 to 7, and ends
            // with group_name.
            query_string = "insert into pdu_table(mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();

            }

            query_string += ", group_name) value(@mac";
            // date_time is the only value pasted in as text, formatted to the second. Any fraction
            // of a second in pdu_data.DateTime is dropped, so two snapshots within the same second
            // collide on the primary key.
            query_string += ", '" + pdu_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            query_string += ", @status";
            query_string += ", @firmware_version";
            query_string += ", @mcu_version";
            query_string += ", @ac1";
            query_string += ", @ac2";
            query_string += ", @event1";
            query_string += ", @event2";
            query_string += ", @event3";
            query_string += ", @event4";
            query_string += ", @dc1";
            query_string += ", @dc2";
            query_string += ", @dc3";
            query_string += ", @dc4";
            query_string += ", @internal_temperature";
            query_string += ", @external_temperature";
            query_string += ", @humidity";

            for (int i = 0; i < 8; i++)
            {
                query_string += ", @channel_name_" + i.ToString();
                query_string += ", @channel_activeenergy_" + i.ToString();
                query_string += ", @channel_pfactor_" + i.ToString();
                query_string += ", @channel_priority_" + i.ToString();
                query_string += ", @channel_enable_" + i.ToString();
                query_string += ", @channel_voltage_" + i.ToString();
                query_string += ", @channel_current_" + i.ToString();
                query_string += ", @channel_power_" + i.ToString();
                query_string += ", @channel_cyclecount_" + i.ToString();
                query_string += ", @channel_output_" + i.ToString();
            }
            query_string += ", @group_name";
            query_string += ")";

            MySqlCommand myCommand = new MySqlCommand(query_string, DatabaseConnection);
            myCommand.Parameters.AddWithValue("@mac", "" + pdu_data.MAC_Address);
            myCommand.Parameters.AddWithValue("@status", "" + pdu_data.Status);
            myCommand.Parameters.AddWithValue("@firmware_version", "" + pdu_data.FirmwareVersion);
            myCommand.Parameters.AddWithValue("@mcu_version", "" + pdu_data.MCU_Version);
            // AC must hold at least two entries, and Event and DC at least four. Each entry is
            // turned into text by the empty-string concatenation, with null becoming ''.
            myCommand.Parameters.AddWithValue("@ac1", "" + pdu_data.AC[0]);
            myCommand.Parameters.AddWithValue("@ac2", "" + pdu_data.AC[1]);
            myCommand.Parameters.AddWithValue("@event1", "" + pdu_data.Event[0]);
            myCommand.Parameters.AddWithValue("@event2", "" + pdu_data.Event[1]);
            myCommand.Parameters.AddWithValue("@event3", "" + pdu_data.Event[2]);
            myCommand.Parameters.AddWithValue("@event4", "" + pdu_data.Event[3]);
            myCommand.Parameters.AddWithValue("@dc1", "" + pdu_data.DC[0]);
            myCommand.Parameters.AddWithValue("@dc2", "" + pdu_data.DC[1]);
            myCommand.Parameters.AddWithValue("@dc3", "" + pdu_data.DC[2]);
            myCommand.Parameters.AddWithValue("@dc4", "" + pdu_data.DC[3]);
            myCommand.Parameters.AddWithValue("@internal_temperature", "" + pdu_data.InternalTemperature);
            myCommand.Parameters.AddWithValue("@external_temperature", "" + pdu_data.ExternalTemperature);
            myCommand.Parameters.AddWithValue("@humidity", "" + pdu_data.Humidity);
            // For each channel, the ten parameters are added in the order of the column list, and
            // every channel array on PDU_Class is read at indexes 0 to 7.
            for (int i = 0; i < 8; i++)
            {
                myCommand.Parameters.AddWithValue("@channel_name_" + i.ToString(), "" + pdu_data.ChannelName[i]);
                myCommand.Parameters.AddWithValue("@channel_activeenergy_" + i.ToString(), "" + pdu_data.ChannelActiveEnergy[i]);
                myCommand.Parameters.AddWithValue("@channel_pfactor_" + i.ToString(), "" + pdu_data.ChannelPFactor[i]);
                myCommand.Parameters.AddWithValue("@channel_priority_" + i.ToString(), "" + pdu_data.ChannelPriority[i]);
                myCommand.Parameters.AddWithValue("@channel_enable_" + i.ToString(), "" + pdu_data.ChannelEnable[i]);
                myCommand.Parameters.AddWithValue("@channel_voltage_" + i.ToString(), "" + pdu_data.ChannelVoltage[i]);
                myCommand.Parameters.AddWithValue("@channel_current_" + i.ToString(), "" + pdu_data.ChannelCurrent[i]);
                myCommand.Parameters.AddWithValue("@channel_power_" + i.ToString(), "" + pdu_data.ChannelPower[i]);
                myCommand.Parameters.AddWithValue("@channel_cyclecount_" + i.ToString(), "" + pdu_data.ChannelCycleCount[i]);
                myCommand.Parameters.AddWithValue("@channel_output_" + i.ToString(), "" + pdu_data.ChannelOutput[i]);
            }
            myCommand.Parameters.AddWithValue("@group_name", "" + pdu_data.GroupName);
            try
            {
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    rst_flag = 0;
                }
                else
                {
                    rst_flag = 2;
                }
            }
            catch (MySqlException myException)
            {
                printfDatabaseErrorDiary(myException.ToString());
                rst_flag = 3;
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Caps the stored rows for restrict_mac before inserting pdu_data. It lists that device's rows
    /// through queryPDU_TablexData, deletes as many of the first listed rows as needed to leave
    /// room for one more, and returns the plain insert's result code. Pruning uses restrict_mac,
    /// not pdu_data.MAC_Address, so the cap applies to whichever device the caller names.
    /// </summary>
    public byte addPDU_TablexData(string restrict_mac, uint restrict_number, PDU_Class pdu_data)
    {
        // 반환값
        byte rst_flag = 1;

        // 처리변수
        List<PDU_Class> pdu_list = new List<PDU_Class>();
        // The returned count drives the pruning, and the filled list names the rows to delete, so
        // which rows go first depends on the order in which queryPDU_TablexData adds them.
        uint contain_count = (uint)queryPDU_TablexData(restrict_mac, ref pdu_list);

        if (contain_count >= restrict_number)
        {
            // Deleting count - limit + 1 rows leaves limit - 1, so there are limit rows after the
            // insert. With 12 stored and a limit of 10, entries 0 to 2 are deleted, 9 remain, and
            // the new row makes 10. The subtraction cannot wrap because this branch requires count
            // >= limit; a limit of 0 asks for count + 1 deletions, which the list length caps at
            // all listed rows.
            contain_count = contain_count - restrict_number + 1;
            // The second condition stops at the end of the list if it holds fewer entries than the
            // reported count. Each row is removed by its exact mac and second through the
            // two-argument delete, and that result is not checked.
            for (int i = 0; i < contain_count && i < pdu_list.Count; ++i)
            {
                deletePDU_TablexData(pdu_list[i].MAC_Address, pdu_list[i].DateTime);
            }
        }
        pdu_list.Clear();

        // The insert runs whether or not any deletion happened or succeeded.
        rst_flag = addPDU_TablexData(pdu_data);
        return rst_flag;
    }
    /// <summary>
    /// Deletes every pdu_table row for one mac and returns the number removed; a null or empty mac,
    /// no connection or a SQL error gives 0.
    /// </summary>
    public int deletePDU_TablexData(string mac)
    {
        // 반환값
        int rst_flag = 0;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac != null)
        {
            if (mac != "")
            {
                MySqlCommand myCommand = new MySqlCommand("delete from pdu_table where mac = @mac", DatabaseConnection);
                myCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    rst_flag = myCommand.ExecuteNonQuery();
                }
                catch (MySqlException myException)
                {
                    printfDatabaseErrorDiary(myException.ToString());
                    rst_flag = 0;
                }
            }
        }

        return rst_flag;
    }
    /// <summary>
    /// Deletes the single row for a mac at an exact time. The time is pasted in formatted to the
    /// second, so it matches a row whose stored date_time equals that second. Returns the rows
    /// removed, 0 or 1 given the (mac, date_time) key, or 0 on bad input or error.
    /// </summary>
    public int deletePDU_TablexData(string mac, DateTime datatime)
    {
        // 반환값
        int rst_flag = 0;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac == null) return rst_flag;
        if(mac == "") return rst_flag;

        MySqlCommand myCommand = new MySqlCommand("delete from pdu_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        myCommand.Parameters.AddWithValue("@mac", mac);
        
        try
        {
            rst_flag = myCommand.ExecuteNonQuery();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 0;
        }


        return rst_flag;
    }
    /// <summary>
    /// Deletes all rows for a mac stamped strictly before datatime and returns how many were
    /// removed, or 0 on bad input or error. Only the parameter order separates it from the
    /// exact-time overload above, so swapping the arguments turns an exact-match delete into a
    /// range delete.
    /// </summary>
    public int deletePDU_TablexData(DateTime datatime, string mac)
    {
        // 반환값
        int rst_flag = 0;

        // 처리
        if (DatabaseConnection == null) return rst_flag;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rst_flag;
        }

        if (mac == null) return rst_flag;
        if (mac == "") return rst_flag;

        // The comparison is strict, so a row stamped exactly at datatime, to the second, is kept.
        MySqlCommand myCommand = new MySqlCommand("delete from pdu_table where mac = @mac and date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        myCommand.Parameters.AddWithValue("@mac", mac);

        try
        {
            rst_flag = myCommand.ExecuteNonQuery();
        }
        catch (MySqlException myException)
        {
            printfDatabaseErrorDiary(myException.ToString());
            rst_flag = 0;
        }


        return rst_flag;
    }
}

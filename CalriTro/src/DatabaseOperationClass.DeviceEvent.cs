/*
 * Reads and writes two MySQL tables through the shared DatabaseConnection field. The first is
 * device_event_table, whose rows hold a mac, a timestamp, a site id and three event strings. The
 * second is device_control_configure_table, keyed by mac, with eight state/control/configure
 * column triples. Every method first checks the connection: if it is null, the method returns its
 * failure value; if it is Closed, the method closes it and nulls the field, so later calls stop at
 * the null check until the field is assigned again. Byte-returning methods return 0 for success
 * and nonzero codes for failure, while int-returning methods return a row count, with 0 covering
 * nothing found and errors. Each caught MySqlException is passed as text to
 * printfDatabaseErrorDiary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    //check device event table
    public byte isDeviceEventTable()
    {
        // Codes: 1 means there is no usable connection, or the query ran but found no matching
        // name; 0 means the table exists; 2 means MySQL threw.
        byte Result = 1;

        if (DatabaseConnection == null) { return Result; }

        // Only the Closed state is handled here; any other state falls through to running the
        // command. Nulling the field means this instance will not reuse the connection until
        // something else reassigns it.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        //show tables like 'device_event_table',查找device_event_table数据表
        MySqlCommand SelectCommand = new MySqlCommand("show tables like 'device_event_table'", DatabaseConnection);
        try
        {
            MySqlDataReader SelectReader = SelectCommand.ExecuteReader();

            // In LIKE, '_' matches any single character, so the exact string comparison confirms
            // the returned name really is device_event_table. Short-circuit order means IsDBNull
            // and GetString run only when Read produced a row.
            if (SelectReader.Read() && !SelectReader.IsDBNull(0) && SelectReader.GetString(0) == "device_event_table") { Result = 0; }

            SelectReader.Close();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            Result = 2;
        }

        return Result;
    }

    /// <summary>
    /// Codes: 1 means no connection or a null datas, 0 means exactly one row was inserted, 2 means
    /// a different row count was reported, and 3 means MySQL threw.
    /// </summary>
    public byte addDeviceEvent(DeviceEventClass datas)
    {
        byte Result = 1;

        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (datas != null)
        {
            //插入数据库命令字符串
            MySqlCommand InsertCommand = new MySqlCommand("insert into device_event_table (mac, date_time, site_id, event1, event2, event3) " +
                "value(@MAC_Address,@DateTime,@SiteID,@Event1,@Event2,@Event3)", DatabaseConnection);
            // The 50 and 1024 sizes are the declared parameter sizes for the bound values.
            InsertCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
            InsertCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
            InsertCommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value = datas.SiteID;
            // datas.Event must have at least three slots. Indexing a shorter array throws
            // IndexOutOfRangeException, which is outside the MySqlException catch below and
            // reaches the caller.
            InsertCommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 1024).Value = datas.Event[0];
            InsertCommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 1024).Value = datas.Event[1];
            InsertCommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 1024).Value = datas.Event[2];
            try
            {
                if (InsertCommand.ExecuteNonQuery() == 1) { Result = 0; }
                else { Result = 2; }
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 3;
            }
        }

        return Result;
    }

    /// <summary>
    /// Deletes every event row for one mac and returns the number of rows deleted. An empty string
    /// skips the delete and returns 0. A null mac is not screened here, unlike the two-argument
    /// overloads, and is bound as the parameter value.
    /// </summary>
    public int deleteDeviceEvent(string mac)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != "")
        {
            MySqlCommand deleteCommand = new MySqlCommand(
                "delete from device_event_table where mac = @MAC", DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                Result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    /// <summary>
    /// Deletes rows at one timestamp across all MACs and returns the number deleted. The time is
    /// formatted to whole seconds on a 24-hour clock, so any fractional part of datatime is dropped
    /// before comparison.
    /// </summary>
    public int deleteDeviceEvent(DateTime datatime)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        MySqlCommand deleteCommand = new MySqlCommand(
                "delete from device_event_table where date_time = '" +
                datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);

        try
        {
            Result = deleteCommand.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            Result = 0;
        }
        return Result;
    }

    /// <summary>
    /// Exact match on both keys: only the rows for this mac whose date_time equals the given second
    /// are removed. A null or empty mac returns 0 without running anything.
    /// </summary>
    public int deleteDeviceEvent(string mac, DateTime datatime)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != null && mac != "")
        {
             MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where mac = @MAC and date_time = '" +
                datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                Result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    /// <summary>
    /// The same parameter types as the overload above, in swapped order, select a different delete.
    /// Here rows for this mac strictly earlier than datatime are removed. A row stamped exactly at
    /// datatime is kept, because the comparison is '&lt;'.
    /// </summary>
    public int deleteDeviceEvent(DateTime datatime, string mac)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != null && mac != "")
        {

            // The timestamp is concatenated as a literal, while the mac goes through @MAC. The
            // time string comes only from DateTime.ToString with a fixed pattern.
            MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where " +
                " date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @MAC", DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                Result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    /// <summary>
    /// Finds the row by the old mac and datatime and overwrites every column with the values in
    /// datas, including the two key columns, so a row can be moved to a new mac or time. Returns
    /// the count the server reports, or 0 when datas is null, the connection is unusable, or MySQL
    /// throws.
    /// </summary>
    public int modifyDeviceEvent(string mac, DateTime datatime, DeviceEventClass datas)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (datas != null)
        {
            // The try also covers building the command. Only MySqlException is caught, so a short
            // datas.Event array still throws out of the method.
            try
            {
                MySqlCommand updateCommand = new MySqlCommand("update device_event_table set " +
                        "mac = @MAC_Address, date_time = @DateTime, site_id = @SiteID, " +
                        "event1 = @Event1, event2 = @Event2, event3 = @Event3 where mac = @MAC_Address0 and date_time = @DateTime0", DatabaseConnection);
                updateCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
                updateCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
                updateCommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value = datas.SiteID;
                updateCommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 1024).Value = datas.Event[0];
                updateCommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 1024).Value = datas.Event[1];
                updateCommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 1024).Value = datas.Event[2];
                // The 0-suffixed parameters carry the old keys for the where clause. This keeps
                // them apart from @MAC_Address and @DateTime, which carry the new values in the
                // same statement.
                updateCommand.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value = mac;
                updateCommand.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value = datatime;

                Result = updateCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //query
    //query DeviceEventClass
    public int queryDeviceEvent(string mac, DateTime datatime, ref DeviceEventClass datas)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (datas != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand(
            "select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @MAC" +
            " and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            SelectCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                if (SelectReader.Read())
                {
                    // mac and date_time are read without a null check. The remaining columns are
                    // copied only when non-NULL, so a NULL column leaves whatever value datas
                    // already held in that field.
                    datas.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    datas.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { datas.SiteID = SelectReader.GetString(2); }
                    // The Event array on datas must already exist with three or more slots,
                    // because this method writes into it and does not allocate it.
                    if (!SelectReader.IsDBNull(3)) { datas.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { datas.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { datas.Event[2] = SelectReader.GetString(5); }
                    Result += 1;
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //query list
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list)
    {
        int Result = 0;
        DeviceEventClass struct_class = null;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (struct_class_list != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand(
            "select mac, date_time, site_id, event1, event2, event3 from device_event_table", DatabaseConnection);
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                while (SelectReader.Read())
                {
                    // A new object per row keeps list entries independent. Reusing one instance
                    // would make every entry point to the last row read.
                    struct_class = new DeviceEventClass();
                    struct_class.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    struct_class.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { struct_class.SiteID = SelectReader.GetString(2); }
                    if (!SelectReader.IsDBNull(3)) { struct_class.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { struct_class.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { struct_class.Event[2] = SelectReader.GetString(5); }

                    struct_class_list.Add(struct_class);
                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                // If MySQL throws partway through reading, rows already appended stay in the list
                // even though 0 is returned, so the list can hold more entries than the count
                // says.
                Result = 0;
            }
        }
        return Result;
    }

    //query ... data_time_sort="ASC"从小到大
    //query ... data_time_sort="DESC" 从大到小 
    //筛选查询条件时间排序
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list, string data_time_sort)
    {
        int Result = 0;
        DeviceEventClass struct_class = null;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        // The sort keyword is concatenated into the SQL because ORDER BY direction cannot be a
        // bound parameter, so only these two exact strings pass. The comparison is case-sensitive:
        // "asc" or null returns 0 and leaves the list untouched.
        if (data_time_sort != "ASC" && data_time_sort != "DESC") { return Result; }

        if (struct_class_list != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand("select mac, date_time, site_id, " +
                    "event1, event2, event3 from device_event_table order by date_time " + data_time_sort, DatabaseConnection);
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                while (SelectReader.Read())
                {
                    struct_class = new DeviceEventClass();
                    struct_class.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    struct_class.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { struct_class.SiteID = SelectReader.GetString(2); }
                    if (!SelectReader.IsDBNull(3)) { struct_class.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { struct_class.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { struct_class.Event[2] = SelectReader.GetString(5); }

                    struct_class_list.Add(struct_class);
                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }

            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //按mac查询
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list)
    {
        int Result = 0;
        DeviceEventClass struct_class = null;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (struct_class_list != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand("select mac, date_time, site_id, " +
                    "event1, event2, event3 from device_event_table where mac = @MAC", DatabaseConnection);
            // mac is bound as given. A null or empty mac is not rejected here and simply matches
            // whatever rows compare equal to it.
            SelectCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                while (SelectReader.Read())
                {
                    struct_class = new DeviceEventClass();
                    struct_class.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    struct_class.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { struct_class.SiteID = SelectReader.GetString(2); }
                    if (!SelectReader.IsDBNull(3)) { struct_class.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { struct_class.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { struct_class.Event[2] = SelectReader.GetString(5); }

                    struct_class_list.Add(struct_class);
                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    /// <summary>
    /// Combines the mac filter with the ASC/DESC whitelist. An invalid sort string returns 0 before
    /// the list is checked or the query runs.
    /// </summary>
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list, string data_time_sort)
    {
        int Result = 0;
        DeviceEventClass struct_class = null;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (data_time_sort != "ASC" && data_time_sort != "DESC") { return Result; }

        if (struct_class_list != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand("select mac, date_time, site_id, " +
                    "event1, event2, event3 from device_event_table where mac = @MAC order by date_time " + data_time_sort, DatabaseConnection);
            SelectCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                while (SelectReader.Read())
                {
                    struct_class = new DeviceEventClass();
                    struct_class.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    struct_class.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { struct_class.SiteID = SelectReader.GetString(2); }
                    if (!SelectReader.IsDBNull(3)) { struct_class.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { struct_class.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { struct_class.Event[2] = SelectReader.GetString(5); }

                    struct_class_list.Add(struct_class);
                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    // start_time <= time <= end_time
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        int Result = 0;
        DeviceEventClass struct_class = null;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (struct_class_list != null)
        {
            MySqlCommand SelectCommand = new MySqlCommand("select mac, date_time, site_id, " +
                "event1, event2, event3 from device_event_table where mac = @MAC" +
                " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") +
                "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            SelectCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                while (SelectReader.Read())
                {
                    struct_class = new DeviceEventClass();
                    struct_class.MAC_Address = SelectReader.GetString(0);
                    SelectReader.GetDateTime(1);
                    struct_class.DateTime = SelectReader.GetDateTime(1);
                    if (!SelectReader.IsDBNull(2)) { struct_class.SiteID = SelectReader.GetString(2); }
                    if (!SelectReader.IsDBNull(3)) { struct_class.Event[0] = SelectReader.GetString(3); }
                    if (!SelectReader.IsDBNull(4)) { struct_class.Event[1] = SelectReader.GetString(4); }
                    if (!SelectReader.IsDBNull(5)) { struct_class.Event[2] = SelectReader.GetString(5); }

                    struct_class_list.Add(struct_class);
                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //1#设备控制配置数据表
    public byte createDeviceControlConfigureTable()
    {
        byte Result = 1;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        string str_command_sql = "create table device_control_configure_table(mac varchar(50)";

        for (int i = 0; i < 8; i++)
        {
            str_command_sql += ", state_" + i.ToString() + " int";
            str_command_sql += ", control_" + i.ToString() + " int";
            str_command_sql += ", configure_" + i.ToString() + " varchar(500)";
        }

        str_command_sql += ", primary key(mac))";

        MySqlCommand InsertCommand = new MySqlCommand(str_command_sql, DatabaseConnection);
        try
        {
            // The result is the server's affected-row count cast to byte, and a successful CREATE
            // TABLE reports 0 rows. Success therefore returns 0, matching the other byte methods'
            // meaning. A table that already exists raises a MySqlException and yields 2.
            Result = (byte)InsertCommand.ExecuteNonQuery();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            Result = 2;
        }

        return Result;
    }

    /// <summary>
    /// Same check and codes as isDeviceEventTable: 0 means found, 1 means no connection or no
    /// match, 2 means MySQL threw.
    /// </summary>
    public byte isDeviceControlConfigureTable()
    {
        byte Result = 1;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        //show tables like 'device_control_configure_table',查找device_control_configure_table数据表
        MySqlCommand SelectCommand = new MySqlCommand("show tables like 'device_control_configure_table'", DatabaseConnection);
        try
        {
            MySqlDataReader SelectReader = SelectCommand.ExecuteReader();

            // The name returned by SHOW TABLES LIKE is compared exactly, because the underscores
            // in the pattern would also match other characters.
            if (SelectReader.Read() && !SelectReader.IsDBNull(0) && SelectReader.GetString(0) == "device_control_configure_table") { Result = 0; }

            SelectReader.Close();
        }
        catch (MySqlException err)
        {
            printfDatabaseErrorDiary(err.ToString());
            Result = 2;
        }

        return Result;
    }

    //add device control configure
    public byte addDeviceControlConfigureData(DeviceControlConfigureClass class_data)
    {
        byte Result = 1;

        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (class_data != null)
        {
            string str_command_sql = "insert into device_control_configure_table(" +
                "mac";
            for (int i = 0; i < 8; i++)
            {
                str_command_sql += ", state_" + i.ToString();
                str_command_sql += ", control_" + i.ToString();
                str_command_sql += ", configure_" + i.ToString();
            }
            str_command_sql += ") value(@MAC_Address";
            for (int i = 0; i < 8; i++)
            {
                str_command_sql += ", @State" + i.ToString();
                str_command_sql += ", @Control" + i.ToString();
                str_command_sql += ", @Configure" + i.ToString();
            }
            str_command_sql += ")";

            //插入数据库命令字符串
            MySqlCommand InsertCommand = new MySqlCommand(str_command_sql, DatabaseConnection);
            // A null MAC_Address is stored as an empty string, so at most one such row can exist
            // under the primary key. Null configure entries also become empty strings rather than
            // NULL.
            InsertCommand.Parameters.AddWithValue("@MAC_Address", class_data.MAC_Address ?? "");
            for (int i = 0; i < 8; i++)
            {
                // State and Control are sent as their string forms and left to the server to
                // convert into the int columns. All three arrays must have at least eight
                // elements.
                InsertCommand.Parameters.AddWithValue("@State" + i.ToString(), class_data.State[i].ToString());
                InsertCommand.Parameters.AddWithValue("@Control" + i.ToString(), class_data.Control[i].ToString());
                InsertCommand.Parameters.AddWithValue("@Configure" + i.ToString(), class_data.Configure[i] ?? "");
            }
            try
            {
                if (InsertCommand.ExecuteNonQuery() == 1) { Result = 0; }
                else { Result = 2; }
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 3;
            }
        }

        return Result;
    }

    //DeleteFromDatabase
    public int deleteDeviceControlConfigureData(string mac)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != null && mac != "")
        {
            MySqlCommand deleteCommand = new MySqlCommand(
                "delete from device_control_configure_table where mac = @MAC", DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                Result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //modify DeviceControlConfigureClass
    public int modifyDeviceControlConfigureData(string mac, DeviceControlConfigureClass class_data)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != null && class_data != null)
        {
            string str_command_sql = "";
            str_command_sql = "update device_control_configure_table set " + "mac = @MAC_Address";
            for (int i = 0; i < 8; i++)
            {
                str_command_sql += ", state_" + i.ToString() + " = @State" + i.ToString();
                str_command_sql += ", control_" + i.ToString() + " = @Control" + i.ToString();
                str_command_sql += ", configure_" + i.ToString() + " = @Configure" + i.ToString();
            }
            // The where clause uses the old mac, bound as @MAC_Address0, while @MAC_Address
            // supplies the new value. Changing to a mac that already exists breaks the primary key
            // and returns 0 through the catch.
            str_command_sql += " where mac = @MAC_Address0";

            MySqlCommand updateCommand = new MySqlCommand(str_command_sql, DatabaseConnection);
            updateCommand.Parameters.AddWithValue("@MAC_Address", class_data.MAC_Address ?? "");
            for (int i = 0; i < 8; i++)
            {
                updateCommand.Parameters.AddWithValue("@State" + i.ToString(), class_data.State[i].ToString());
                updateCommand.Parameters.AddWithValue("@Control" + i.ToString(), class_data.Control[i].ToString());
                updateCommand.Parameters.AddWithValue("@Configure" + i.ToString(), class_data.Configure[i] ?? "");
            }
            updateCommand.Parameters.AddWithValue("@MAC_Address0", mac);
            try
            {
                Result = updateCommand.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }

    //query
    //query DeviceControlConfigureClass
    public int queryDeviceControlConfigureData(string mac, ref DeviceControlConfigureClass class_data)
    {
        int Result = 0;
        if (DatabaseConnection == null) { return Result; }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return Result;
        }

        if (mac != null)
        {
            // The select list repeats the column order used by create and insert. The ordinal
            // arithmetic in the read loop depends on that order.
            string str_command_sql = "select mac";
            for (int i = 0; i < 8; i++)
            {
                str_command_sql += ", state_" + i.ToString();
                str_command_sql += ", control_" + i.ToString();
                str_command_sql += ", configure_" + i.ToString();
            }
            str_command_sql += " from device_control_configure_table where mac = @MAC";

            MySqlCommand SelectCommand = new MySqlCommand(str_command_sql, DatabaseConnection);
            SelectCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                MySqlDataReader SelectReader = SelectCommand.ExecuteReader();
                if (SelectReader.Read())
                {
                    class_data.MAC_Address = SelectReader.GetString(0);
                    for (int i = 0; i < 8; i++)
                    {
                        // Column 0 is mac, and each triple starts at 1 + i * 3. For i = 2 that
                        // gives state_2 at 7, control_2 at 8 and configure_2 at 9. None of these
                        // reads check for NULL, so every column of the found row is expected to
                        // hold a value.
                        class_data.State[i] = SelectReader.GetInt32(1 + i * 3);
                        class_data.Control[i] = SelectReader.GetInt32(2 + i * 3);
                        class_data.Configure[i] = SelectReader.GetString(3 + i * 3);
                    }

                    Result += 1;//记录查询到的条数
                }
                SelectReader.Close();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                Result = 0;
            }
        }
        return Result;
    }
}

/*
 * Reads and writes three MySQL tables through the shared DatabaseConnection: device_event_table,
 * queried by MAC and time range; device_control_configure_table, one row per MAC holding eight
 * state/control/configure triples; and pdu_table, time-stamped PDU samples with eight channels of
 * ten fields each. Every method that runs SQL first checks the shared connection and returns its
 * failure value when it is null or closed. A closed connection is also set to null, so later calls
 * short-circuit until something else reassigns it. Column lists are built by matching 0–7 loops in
 * the create, insert, update and select code, so the reader indexes depend on that shared order.
 * Create, exists and insert methods return byte status values, while delete, update and query
 * methods return row counts, which are 0 after a MySqlException has been logged through
 * printfDatabaseErrorDiary.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

//資料庫操作類別
public partial class DatabaseOperationClass
{
    //查詢設備事件限制範圍資料
    public int queryDeviceEvent(string mac, ref List<DeviceEventClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Counts the rows appended to the caller's list, and is the return value; it is reset to 0
        // if the read throws.
        int query_cnt = 0; //查詢資料筆數
        DeviceEventClass ts_class = null;

        // With no connection object there is nothing to query, so 0 is returned and the list is
        // left untouched.
        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return query_cnt;
        }

        // The connection is closed, so the reference is dropped. From then on every method in this
        // class takes the null branch above and returns its failure value until DatabaseConnection
        // is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_cnt;
        }

        // The list must already exist. Rows are appended to it and it is never cleared, so earlier
        // contents stay ahead of the new rows.
        if (struct_class_list != null)
        {
            // BETWEEN includes both ends, so rows stamped exactly at start_time or end_time are
            // returned, and ordering by date_time ASC puts the oldest first.
            MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", toSqlText(mac));
            // Both bounds are sent as text truncated to whole seconds. For example, an end_time of
            // 12:00:00.900 is sent as 12:00:00, so a row stored at 12:00:00 still matches.
            DatabaseCommand.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseCommand.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
                while (DatabaseDataReader.Read())
                {
                    ts_class = new DeviceEventClass();

                    // mac and date_time are read without null checks, while site_id and event1–3
                    // are guarded below, so only those columns may hold NULL.
                    ts_class.MAC_Address = DatabaseDataReader.GetString(0);
                    DatabaseDataReader.GetDateTime(1);
                    ts_class.DateTime = DatabaseDataReader.GetDateTime(1);

                    if (!DatabaseDataReader.IsDBNull(2)) { ts_class.SiteID = DatabaseDataReader.GetString(2); }

                    // event1, event2 and event3 map to Event[0], Event[1] and Event[2]. A NULL
                    // column leaves that slot at whatever DeviceEventClass sets it to.
                    if (!DatabaseDataReader.IsDBNull(3)) { ts_class.Event[0] = DatabaseDataReader.GetString(3); }
                    if (!DatabaseDataReader.IsDBNull(4)) { ts_class.Event[1] = DatabaseDataReader.GetString(4); }
                    if (!DatabaseDataReader.IsDBNull(5)) { ts_class.Event[2] = DatabaseDataReader.GetString(5); }


                    // Each row gets its own DeviceEventClass instance, so entries in the list
                    // never share state.
                    struct_class_list.Add(ts_class);
                    query_cnt++;
                }
                DatabaseDataReader.Close();
            }
            catch (MySqlException MySQL_Exception)
            {
                //查詢資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                // Rows appended before the exception remain in the list even though the returned
                // count is 0.
                query_cnt = 0;
            }
        }

        // Returns 0 for a missing or closed connection, a null list, no matching rows or a failed
        // read; otherwise it returns the number of rows appended.
        return query_cnt;
    }
    /// <summary>
    /// Creates device_control_configure_table with mac as the primary key and 24 further columns,
    /// three for each index 0–7. The name order here must match the SQL string builders and the
    /// reader indexes in the insert, update and query methods below.
    /// </summary>
    public byte createDeviceControlConfigureTable()
    {
        // Stays at MySQLError.Other when the connection is missing or closed.
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        string sqlcommond = "create table device_control_configure_table(mac varchar(50)";

        // For each index i this adds state_i int, control_i int and configure_i varchar(500),
        // which makes 25 columns in all, counting mac.
        for (int i = 0; i < 8; i++)
        {
            sqlcommond += ", state_" + i + " int";
            sqlcommond += ", control_" + i + " int";
            sqlcommond += ", configure_" + i + " varchar(500)";
        }

        // With mac as the primary key, each MAC address can own only one configuration row.
        sqlcommond += ", primary key(mac))";

        MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);

        try
        {
            // On success the result is the affected-row count from ExecuteNonQuery cast to byte,
            // not a MySQLError value, so a caller gets a code only on the failure paths.
            received = (byte)DatabaseCommand.ExecuteNonQuery();
        }
        catch (MySqlException MySQL_Exception)
        {
            //資料庫連線錯誤
            printfDatabaseErrorDiary(MySQL_Exception.ToString());
            // Any MySqlException is reported as ConnectionError, including the one raised when the
            // table already exists.
            received = (byte)MySQLError.ConnectionError;
        }

        return received;
    }
    //查詢是否建立設備控制設定資料表
    public byte isDeviceControlConfigureTable()
    {
        // Returns MySQLError.OK only when the table is listed. It stays Other when the table is
        // absent or the connection is unavailable.
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        // In SHOW TABLES LIKE, '_' is a single-character wildcard, so the pattern can also match
        // other names. The exact string comparison below filters those out.
        MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'device_control_configure_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
            // Only the first listed name is examined. If a wildcard match happens to come first,
            // the method reports Other even when the exact table exists.
            if (DatabaseDataReader.Read())
            {
                //檢查資料庫是否存在 device_control_configure_table 資料表
                if (!DatabaseDataReader.IsDBNull(0) && DatabaseDataReader.GetString(0) == "device_control_configure_table") { received = (byte)MySQLError.OK; }
            }

            DatabaseDataReader.Close();
        }
        catch (MySqlException MySQL_Exception)
        {
            //資料庫連線錯誤
            printfDatabaseErrorDiary(MySQL_Exception.ToString());
            // A failed statement is reported as ConnectionError, which callers can tell apart from
            // Other, meaning the table is absent.
            received = (byte)MySQLError.ConnectionError;
        }

        return received;
    }
    //執行加入資料表內部資料
    public byte addDeviceControlConfigureData(DeviceControlConfigureClass class_data)
    {
        // Result codes: OK when exactly one row is inserted, ConnectionError for any other
        // affected count, InternalDataDuplicate for any MySqlException, and Other for a null
        // argument or an unavailable connection.
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        if (class_data != null)
        {
            // The column list and the VALUES list are built by separate loops with the same i
            // order, so each @name lines up with its column. The parameters are then bound by
            // name, so their order does not matter.
            string sqlcommond = "insert into device_control_configure_table(mac";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", state_" + i;
                sqlcommond += ", control_" + i;
                sqlcommond += ", configure_" + i;
            }

            sqlcommond += ") value(@mac";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", @state_" + i;
                sqlcommond += ", @control_" + i;
                sqlcommond += ", @configure_" + i;
            }
            sqlcommond += ")";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);

            // class_data must expose State, Control and Configure with at least eight elements
            // each; indexes 0–7 are read unconditionally.
            DatabaseCommand.Parameters.AddWithValue("@mac", toSqlText(class_data.MAC_Address));
            for (int i = 0; i < 8; i++)
            {
                DatabaseCommand.Parameters.AddWithValue("@state_" + i, toSqlText(class_data.State[i]));
                DatabaseCommand.Parameters.AddWithValue("@control_" + i, toSqlText(class_data.Control[i]));
                DatabaseCommand.Parameters.AddWithValue("@configure_" + i, toSqlText(class_data.Configure[i]));
            }

            try
            {
                // An insert that succeeds affects exactly one row, so any other count is treated
                // as a failure.
                if (DatabaseCommand.ExecuteNonQuery() == 1) { received = (byte)MySQLError.OK; }
                else { received = (byte)MySQLError.ConnectionError; }
            }
            catch (MySqlException MySQL_Exception)
            {
                //加入資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                // Every MySqlException here maps to InternalDataDuplicate, whatever caused it,
                // such as an existing row for this mac or a missing table.
                received = (byte)MySQLError.InternalDataDuplicate;
            }
        }

        return received;
    }
    //刪除資料表內部資料
    public int deleteDeviceControlConfigureData(string mac)
    {
        // Counts the deleted rows. Since mac is the primary key, this is 0 or 1.
        int delete_cnt = 0; //刪除資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return delete_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return delete_cnt;
        }

        // A null or empty mac skips the delete and returns 0, so a blank key can never match rows.
        if ((mac != null) && (mac != ""))
        {

            MySqlCommand DatabaseCommand = new MySqlCommand("delete from device_control_configure_table where mac = @mac", DatabaseConnection);
            // The key is bound as given, without the toSqlText call used when rows are inserted.
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                delete_cnt = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_Exception)
            {
                //刪除資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                delete_cnt = 0;
            }
        }

        return delete_cnt;
    }
    //修改資料表內部資料
    public int modifyDeviceControlConfigureData(string mac, DeviceControlConfigureClass class_data)
    {
        // Counts the rows changed. It is 0 when nothing matches, when the arguments are null or
        // when the update throws.
        int modify_cnt = 0; //修改資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return modify_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return modify_cnt;
        }

        // mac is the key of the row to change, and class_data supplies all 25 new values,
        // including a possibly different MAC address.
        if ((mac != null) && (class_data != null))
        {
            string sqlcommond = "";

            // SET includes mac itself, so passing a class_data.MAC_Address that differs from mac
            // moves the row to a new key. If that key is already taken, the primary key makes the
            // update throw, and 0 is returned.
            sqlcommond = "update device_control_configure_table set mac = @new_mac";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", state_" + i + " = @state_" + i;
                sqlcommond += ", control_" + i + " = @control_" + i;
                sqlcommond += ", configure_" + i + " = @configure_" + i;
            }

            // The WHERE clause uses @mac, the old key, while the SET clause uses @new_mac. Keeping
            // the two parameter names distinct is what lets a row be renamed.
            sqlcommond += " where mac = @mac";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);

            DatabaseCommand.Parameters.AddWithValue("@new_mac", toSqlText(class_data.MAC_Address));
            for (int i = 0; i < 8; i++)
            {
                DatabaseCommand.Parameters.AddWithValue("@state_" + i, toSqlText(class_data.State[i]));
                DatabaseCommand.Parameters.AddWithValue("@control_" + i, toSqlText(class_data.Control[i]));
                DatabaseCommand.Parameters.AddWithValue("@configure_" + i, toSqlText(class_data.Configure[i]));
            }
            // The old key is bound as given, matching how deleteDeviceControlConfigureData and the
            // query below bind it.
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                modify_cnt = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_Exception)
            {
                //修改資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                modify_cnt = 0;
            }
        }

        return modify_cnt;
    }
    //查詢資料表內部資料
    public int queryDeviceControlConfigureData(string mac, ref DeviceControlConfigureClass class_data)
    {
        // Returns 1 when a row for mac exists and is copied into class_data, otherwise 0.
        int query_cnt = 0; //查詢資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return query_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_cnt;
        }

        // class_data is not checked. It must be non-null, with arrays of at least eight elements,
        // before a matching row is read into it.
        if (mac != null)
        {
            // Selects mac followed by the triples in creation order, so the reader sees mac at
            // index 0 and state_i, control_i, configure_i at 1+3i, 2+3i and 3+3i.
            string sqlcommond = "select mac";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", state_" + i;
                sqlcommond += ", control_" + i;
                sqlcommond += ", configure_" + i;
            }
            sqlcommond += " from device_control_configure_table where mac = @mac";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
                // Only the first row is read. Since mac is the primary key, at most one row can
                // match.
                if (DatabaseDataReader.Read())
                {
                    // No IsDBNull checks are made here, so every one of the 25 columns is expected
                    // to hold a value.
                    class_data.MAC_Address = DatabaseDataReader.GetString(0);

                    for (int i = 0; i < 8; i++)
                    {
                        // Worked indexes: for i = 0 they are 1, 2 and 3; for i = 7 they are 22, 23
                        // and 24, the last column selected.
                        class_data.State[i] = DatabaseDataReader.GetInt32(1 + (i * 3));
                        class_data.Control[i] = DatabaseDataReader.GetInt32(2 + (i * 3));
                        class_data.Configure[i] = DatabaseDataReader.GetString(3 + (i * 3));
                    }
                    // When no row matches, class_data is left unchanged and 0 is returned.
                    query_cnt++;
                }
                DatabaseDataReader.Close();
            }
            catch (MySqlException MySQL_Exception)
            {
                //查詢資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                query_cnt = 0;
            }
        }

        return query_cnt;
    }

    /// <summary>
    /// Creates pdu_table with 18 fixed columns, then 80 per-channel columns and a final group_name
    /// column, giving 99 in all. The table is keyed on (mac, date_time), so each device can store
    /// one sample per second. The column order here is the one the query readers below index into.
    /// </summary>
    public byte createPDU_Table()
    {
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        // Every measurement is stored as varchar text, which is why the readers below use
        // GetString for everything except date_time.
        string sqlcommond = "create table pdu_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), ac1 varchar(16), ac2 varchar(16), event1 varchar(16), event2 varchar(16), event3 varchar(16), event4 varchar(16), dc1 varchar(8), dc2 varchar(8), dc3 varchar(8), dc4 varchar(8), internal_temperature varchar(8), external_temperature varchar(8), humidity varchar(8)";

        // For each channel 0–7 this adds the same ten fields in a fixed order: name, active
        // energy, power factor, priority, enable, voltage, current, power, cycle count and output.
        for (int i = 0; i < 8; i++)
        {
            sqlcommond += ", channel_name_" + i + " varchar(32)";
            sqlcommond += ", channel_activeenergy_" + i + " varchar(8)";
            sqlcommond += ", channel_pfactor_" + i + " varchar(8)";
            sqlcommond += ", channel_priority_" + i + " varchar(8)";
            sqlcommond += ", channel_enable_" + i + " varchar(8)";
            sqlcommond += ", channel_voltage_" + i + " varchar(8)";
            sqlcommond += ", channel_current_" + i + " varchar(8)";
            sqlcommond += ", channel_power_" + i + " varchar(8)";
            sqlcommond += ", channel_cyclecount_" + i + " varchar(8)";
            sqlcommond += ", channel_output_" + i + " varchar(16)";
        }

        // group_name comes last and is the only column the readers guard with an IsDBNull check.
        sqlcommond += ", group_name varchar(10), primary key(mac, date_time))";

        MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);

        try
        {
            // As with the other create method, a successful run returns the affected-row count
            // cast to byte rather than a MySQLError code.
            received = (byte)DatabaseCommand.ExecuteNonQuery();
        }
        catch (MySqlException MySQL_Exception)
        {
            //資料庫連線錯誤
            printfDatabaseErrorDiary(MySQL_Exception.ToString());
            received = (byte)MySQLError.ConnectionError;
        }

        return received;
    }
    //查詢是否建立PDU資料表
    public byte isPDU_Table()
    {
        // Returns OK only for an exact pdu_table match, Other when the table is absent or the
        // connection is unavailable, and ConnectionError when the statement fails.
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        // The underscore in 'pdu_table' is a LIKE wildcard, so the exact comparison below is what
        // confirms the real table.
        MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'pdu_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
            if (DatabaseDataReader.Read())
            {
                //檢查資料庫是否存在 pdu_table 資料表
                if (!DatabaseDataReader.IsDBNull(0) && DatabaseDataReader.GetString(0) == "pdu_table") { received = (byte)MySQLError.OK; }
            }

            DatabaseDataReader.Close();
        }
        catch (MySqlException MySQL_Exception)
        {
            //資料庫連線錯誤
            printfDatabaseErrorDiary(MySQL_Exception.ToString());
            received = (byte)MySQLError.ConnectionError;
        }

        return received;
    }
    //執行加入資料表內部資料
    public byte addPDU_TablexData(PDU_Class pdu_data)
    {
        // Result codes match addDeviceControlConfigureData: OK for one inserted row,
        // ConnectionError for any other count, InternalDataDuplicate on any MySqlException, and
        // Other for null data or an unavailable connection.
        byte received = (byte)MySQLError.Other;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return received;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return received;
        }

        if (pdu_data != null)
        {
            // The first 18 names must stay in the same order as the @parameters appended below,
            // because the VALUES list is matched to the columns by position.
            string sqlcommond = "insert into pdu_table(mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", channel_name_" + i;
                sqlcommond += ", channel_activeenergy_" + i;
                sqlcommond += ", channel_pfactor_" + i;
                sqlcommond += ", channel_priority_" + i;
                sqlcommond += ", channel_enable_" + i;
                sqlcommond += ", channel_voltage_" + i;
                sqlcommond += ", channel_current_" + i;
                sqlcommond += ", channel_power_" + i;
                sqlcommond += ", channel_cyclecount_" + i;
                sqlcommond += ", channel_output_" + i;
            }

            // group_name closes the column list here, and its @group_name parameter likewise
            // closes the VALUES list, so the two lists stay aligned.
            sqlcommond += ", group_name) value(@mac";

            sqlcommond += ", @date_time";
            sqlcommond += ", @status";
            sqlcommond += ", @firmware_version";
            sqlcommond += ", @mcu_version";
            sqlcommond += ", @ac1";
            sqlcommond += ", @ac2";
            sqlcommond += ", @event1";
            sqlcommond += ", @event2";
            sqlcommond += ", @event3";
            sqlcommond += ", @event4";
            sqlcommond += ", @dc1";
            sqlcommond += ", @dc2";
            sqlcommond += ", @dc3";
            sqlcommond += ", @dc4";
            sqlcommond += ", @internal_temperature";
            sqlcommond += ", @external_temperature";
            sqlcommond += ", @humidity";

            // Mirrors the column loop field for field, giving 80 channel placeholders between
            // @humidity and @group_name.
            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", @channel_name_" + i;
                sqlcommond += ", @channel_activeenergy_" + i;
                sqlcommond += ", @channel_pfactor_" + i;
                sqlcommond += ", @channel_priority_" + i;
                sqlcommond += ", @channel_enable_" + i;
                sqlcommond += ", @channel_voltage_" + i;
                sqlcommond += ", @channel_current_" + i;
                sqlcommond += ", @channel_power_" + i;
                sqlcommond += ", @channel_cyclecount_" + i;
                sqlcommond += ", @channel_output_" + i;
            }

            sqlcommond += ", @group_name";
            sqlcommond += ")";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);

            DatabaseCommand.Parameters.AddWithValue("@mac", toSqlText(pdu_data.MAC_Address));
            // The timestamp is cut to whole seconds. Two samples for the same mac within the same
            // second, such as 10:00:00.2 and 10:00:00.8, both become 10:00:00 and collide on the
            // (mac, date_time) key, so the second insert returns InternalDataDuplicate.
            DatabaseCommand.Parameters.AddWithValue("@date_time", pdu_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseCommand.Parameters.AddWithValue("@status", toSqlText(pdu_data.Status));
            DatabaseCommand.Parameters.AddWithValue("@firmware_version", toSqlText(pdu_data.FirmwareVersion));
            DatabaseCommand.Parameters.AddWithValue("@mcu_version", toSqlText(pdu_data.MCU_Version));
            // pdu_data must carry AC with at least two elements, Event and DC with at least four,
            // and every channel array with at least eight.
            DatabaseCommand.Parameters.AddWithValue("@ac1", toSqlText(pdu_data.AC[0]));
            DatabaseCommand.Parameters.AddWithValue("@ac2", toSqlText(pdu_data.AC[1]));
            DatabaseCommand.Parameters.AddWithValue("@event1", toSqlText(pdu_data.Event[0]));
            DatabaseCommand.Parameters.AddWithValue("@event2", toSqlText(pdu_data.Event[1]));
            DatabaseCommand.Parameters.AddWithValue("@event3", toSqlText(pdu_data.Event[2]));
            DatabaseCommand.Parameters.AddWithValue("@event4", toSqlText(pdu_data.Event[3]));
            DatabaseCommand.Parameters.AddWithValue("@dc1", toSqlText(pdu_data.DC[0]));
            DatabaseCommand.Parameters.AddWithValue("@dc2", toSqlText(pdu_data.DC[1]));
            DatabaseCommand.Parameters.AddWithValue("@dc3", toSqlText(pdu_data.DC[2]));
            DatabaseCommand.Parameters.AddWithValue("@dc4", toSqlText(pdu_data.DC[3]));
            DatabaseCommand.Parameters.AddWithValue("@internal_temperature", toSqlText(pdu_data.InternalTemperature));
            DatabaseCommand.Parameters.AddWithValue("@external_temperature", toSqlText(pdu_data.ExternalTemperature));
            DatabaseCommand.Parameters.AddWithValue("@humidity", toSqlText(pdu_data.Humidity));

            for (int i = 0; i < 8; i++)
            {
                DatabaseCommand.Parameters.AddWithValue("@channel_name_" + i, toSqlText(pdu_data.ChannelName[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_activeenergy_" + i, toSqlText(pdu_data.ChannelActiveEnergy[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_pfactor_" + i, toSqlText(pdu_data.ChannelPFactor[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_priority_" + i, toSqlText(pdu_data.ChannelPriority[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_enable_" + i, toSqlText(pdu_data.ChannelEnable[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_voltage_" + i, toSqlText(pdu_data.ChannelVoltage[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_current_" + i, toSqlText(pdu_data.ChannelCurrent[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_power_" + i, toSqlText(pdu_data.ChannelPower[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_cyclecount_" + i, toSqlText(pdu_data.ChannelCycleCount[i]));
                DatabaseCommand.Parameters.AddWithValue("@channel_output_" + i, toSqlText(pdu_data.ChannelOutput[i]));
            }

            DatabaseCommand.Parameters.AddWithValue("@group_name", toSqlText(pdu_data.GroupName));

            try
            {
                // A single-row insert is the only result that counts as OK.
                if (DatabaseCommand.ExecuteNonQuery() == 1) { received = (byte)MySQLError.OK; }
                else { received = (byte)MySQLError.ConnectionError; }
            }
            catch (MySqlException MySQL_Exception)
            {
                //加入資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                // A duplicate (mac, date_time) pair raises a MySqlException, but so does any other
                // failure, and all of them are reported as InternalDataDuplicate.
                received = (byte)MySQLError.InternalDataDuplicate;
            }
        }

        return received;
    }
    //執行加入設定限制資料表內部資料
    public byte addPDU_TablexData(string restrict_mac, uint restrict_number, PDU_Class pdu_data)
    {
        // Stays Other only until the plain insert below overwrites it, so the result is always the
        // inner insert's code.
        byte received = (byte)MySQLError.Other;

        // Collects every stored sample for restrict_mac, oldest first, because queryPDU_TablexData
        // orders by date_time ASC.
        List<PDU_Class> ts_list = new List<PDU_Class>();
        // The count is taken for restrict_mac, which is independent of pdu_data.MAC_Address. If
        // the query fails it reads as 0, and no rows are trimmed.
        uint numbers = (uint)queryPDU_TablexData(restrict_mac, ref ts_list);
        // Trimming starts once the stored count reaches the limit, so that the new row still fits
        // under it.
        if (numbers >= restrict_number)
        {
            // Deletes count − limit + 1 of the oldest rows. For example, with 12 stored and a
            // limit of 10 it deletes 3, leaving 9, and the insert brings the total back to 10.
            // With 10 stored and a limit of 10 it deletes 1.
            numbers -= restrict_number;
            numbers++;

            // The i < ts_list.Count bound caps the deletes at the rows actually read. With
            // restrict_number 0 every stored row is deleted before the insert.
            for (int i = 0; i < numbers && i < ts_list.Count; i++)
            {
                // Each row is removed by its exact (mac, date_time) pair, so only that one sample
                // goes.
                deletePDU_TablexData(ts_list[i].MAC_Address, ts_list[i].DateTime);	//刪除資料表內部資料
            }
        }
        ts_list.Clear();

        // The insert runs even when trimming deleted nothing or some deletes failed, so the limit
        // is only kept while the deletes succeed.
        received = addPDU_TablexData(pdu_data);

        return received;
    }
    //刪除資料表內部資料
    public int deletePDU_TablexData(string mac)
    {
        // Counts the deleted rows. This overload removes every sample stored for the mac.
        int delete_cnt = 0; //刪除資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return delete_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return delete_cnt;
        }

        // A null or empty mac deletes nothing and returns 0, so a blank key cannot clear the
        // table.
        if ((mac != null) && (mac != ""))
        {

            MySqlCommand DatabaseCommand = new MySqlCommand("delete from pdu_table where mac = @mac", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                delete_cnt = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_Exception)
            {
                //刪除資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                delete_cnt = 0;
            }
        }

        return delete_cnt;
    }
    //刪除資料表內部資料
    public int deletePDU_TablexData(string mac, DateTime datatime)
    {
        // Counts the deleted rows. This overload removes only the sample whose stored second
        // equals datatime.
        int delete_cnt = 0; //刪除資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return delete_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return delete_cnt;
        }

        if ((mac != null) && (mac != ""))
        {

            // Because the key is (mac, date_time), at most one row can match, so the count is 0 or
            // 1.
            MySqlCommand DatabaseCommand = new MySqlCommand("delete from pdu_table where mac = @mac and date_time = @date_time", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);
            // Sent at whole-second precision, the same format the insert uses, so a timestamp
            // taken from a queried PDU_Class matches its stored row.
            DatabaseCommand.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                delete_cnt = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_Exception)
            {
                //刪除資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                delete_cnt = 0;
            }
        }

        return delete_cnt;
    }
    //刪除資料表內部資料
    public int deletePDU_TablexData(DateTime datatime, string mac)
    {
        // Counts the deleted rows. This overload, with its parameters in reverse order, removes
        // every sample for mac strictly older than datatime.
        int delete_cnt = 0; //刪除資料筆數

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return delete_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return delete_cnt;
        }

        if ((mac != null) && (mac != ""))
        {

            // The comparison is strict, so a sample stamped exactly at datatime is kept. For
            // example, with datatime 10:00:00, rows at 09:59:59 are deleted and the row at
            // 10:00:00 stays.
            MySqlCommand DatabaseCommand = new MySqlCommand("delete from pdu_table where mac = @mac and date_time < @date_time", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);
            DatabaseCommand.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                delete_cnt = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_Exception)
            {
                //刪除資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                delete_cnt = 0;
            }
        }

        return delete_cnt;
    }
    //查詢資料表內部資料
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list)
    {
        // Counts the samples appended to the caller's list; this is 0 when the query throws.
        int query_cnt = 0; //查詢資料筆數
        PDU_Class ts_class = null;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return query_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_cnt;
        }

        // The list is not checked. It must be non-null; rows are appended to it and it is never
        // cleared.
        if (mac != null)
        {
            // Selects the columns in their creation order, so the reader indexes below follow that
            // layout: fixed fields 0–17, channel fields 18–97 and group_name 98.
            string sqlcommond = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", channel_name_" + i;
                sqlcommond += ", channel_activeenergy_" + i;
                sqlcommond += ", channel_pfactor_" + i;
                sqlcommond += ", channel_priority_" + i;
                sqlcommond += ", channel_enable_" + i;
                sqlcommond += ", channel_voltage_" + i;
                sqlcommond += ", channel_current_" + i;
                sqlcommond += ", channel_power_" + i;
                sqlcommond += ", channel_cyclecount_" + i;
                sqlcommond += ", channel_output_" + i;
            }

            sqlcommond += ", group_name from pdu_table where mac = @mac order by date_time ASC";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
                // Rows arrive oldest first, which the restricted insert relies on to pick the
                // samples to delete.
                while (DatabaseDataReader.Read())
                {
                    ts_class = new PDU_Class();

                    // All columns except group_name are read without IsDBNull checks, so rows
                    // stored through addPDU_TablexData are expected to have them filled.
                    ts_class.MAC_Address = DatabaseDataReader.GetString(0);
                    DatabaseDataReader.GetDateTime(1);
                    ts_class.DateTime = DatabaseDataReader.GetDateTime(1);
                    ts_class.Status = DatabaseDataReader.GetString(2);
                    ts_class.FirmwareVersion = DatabaseDataReader.GetString(3);
                    ts_class.MCU_Version = DatabaseDataReader.GetString(4);
                    ts_class.AC[0] = DatabaseDataReader.GetString(5);
                    ts_class.AC[1] = DatabaseDataReader.GetString(6);
                    ts_class.Event[0] = DatabaseDataReader.GetString(7);
                    ts_class.Event[1] = DatabaseDataReader.GetString(8);
                    ts_class.Event[2] = DatabaseDataReader.GetString(9);
                    ts_class.Event[3] = DatabaseDataReader.GetString(10);
                    ts_class.DC[0] = DatabaseDataReader.GetString(11);
                    ts_class.DC[1] = DatabaseDataReader.GetString(12);
                    ts_class.DC[2] = DatabaseDataReader.GetString(13);
                    ts_class.DC[3] = DatabaseDataReader.GetString(14);
                    ts_class.InternalTemperature = DatabaseDataReader.GetString(15);
                    ts_class.ExternalTemperature = DatabaseDataReader.GetString(16);
                    ts_class.Humidity = DatabaseDataReader.GetString(17);

                    for (int i = 0; i < 8; i++)
                    {
                        // Channel i occupies ten consecutive columns starting at 18+10i. For
                        // example, channel 3 runs from 48 to 57, with its voltage at 23+30 = 53;
                        // channel 7 ends at 27+70 = 97.
                        ts_class.ChannelName[i] = DatabaseDataReader.GetString(18 + (i * 10));
                        ts_class.ChannelActiveEnergy[i] = DatabaseDataReader.GetString(19 + (i * 10));
                        ts_class.ChannelPFactor[i] = DatabaseDataReader.GetString(20 + (i * 10));
                        ts_class.ChannelPriority[i] = DatabaseDataReader.GetString(21 + (i * 10));
                        ts_class.ChannelEnable[i] = DatabaseDataReader.GetString(22 + (i * 10));
                        ts_class.ChannelVoltage[i] = DatabaseDataReader.GetString(23 + (i * 10));
                        ts_class.ChannelCurrent[i] = DatabaseDataReader.GetString(24 + (i * 10));
                        ts_class.ChannelPower[i] = DatabaseDataReader.GetString(25 + (i * 10));
                        ts_class.ChannelCycleCount[i] = DatabaseDataReader.GetString(26 + (i * 10));
                        ts_class.ChannelOutput[i] = DatabaseDataReader.GetString(27 + (i * 10));
                    }

                    // Column 98 is group_name. A NULL value leaves GroupName at whatever PDU_Class
                    // sets it to.
                    if (!DatabaseDataReader.IsDBNull(98)) { ts_class.GroupName = DatabaseDataReader.GetString(98); }

                    pdu_struct_class_list.Add(ts_class);
                    query_cnt++;
                }
                DatabaseDataReader.Close();
            }
            catch (MySqlException MySQL_Exception)
            {
                //查詢資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                // Samples appended before the exception remain in the list even though the count
                // returned is 0.
                query_cnt = 0;
            }
        }

        return query_cnt;
    }
    //查詢資料表內部資料
    public int queryPDU_TablexData(ref List<PDU_Class> pdu_struct_class_list, string group_name)
    {
        // Same as the mac-based query, but it selects by group and spans every device in that
        // group.
        int query_cnt = 0; //查詢資料筆數
        PDU_Class ts_class = null;

        if (DatabaseConnection == null)
        {
            //資料庫連線是否存在
            return query_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            //資料庫連線是否在使用中
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_cnt;
        }

        // A null group_name skips the query. An empty string is still queried and matches only
        // rows whose group_name is empty.
        if (group_name != null)
        {
            string sqlcommond = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                sqlcommond += ", channel_name_" + i;
                sqlcommond += ", channel_activeenergy_" + i;
                sqlcommond += ", channel_pfactor_" + i;
                sqlcommond += ", channel_priority_" + i;
                sqlcommond += ", channel_enable_" + i;
                sqlcommond += ", channel_voltage_" + i;
                sqlcommond += ", channel_current_" + i;
                sqlcommond += ", channel_power_" + i;
                sqlcommond += ", channel_cyclecount_" + i;
                sqlcommond += ", channel_output_" + i;
            }

            // Rows with a NULL group_name never match an equality test in SQL, so ungrouped
            // samples are never returned here. The results are ordered by time across all MACs,
            // not grouped by device.
            sqlcommond += ", group_name from pdu_table where group_name = @group_name order by date_time ASC";

            MySqlCommand DatabaseCommand = new MySqlCommand(sqlcommond, DatabaseConnection);
            // The group name is bound as given, without the toSqlText call the insert applies to
            // GroupName.
            DatabaseCommand.Parameters.AddWithValue("@group_name", group_name);

            try
            {
                MySqlDataReader DatabaseDataReader = DatabaseCommand.ExecuteReader();
                while (DatabaseDataReader.Read())
                {
                    ts_class = new PDU_Class();

                    ts_class.MAC_Address = DatabaseDataReader.GetString(0);
                    DatabaseDataReader.GetDateTime(1);
                    ts_class.DateTime = DatabaseDataReader.GetDateTime(1);
                    ts_class.Status = DatabaseDataReader.GetString(2);
                    ts_class.FirmwareVersion = DatabaseDataReader.GetString(3);
                    ts_class.MCU_Version = DatabaseDataReader.GetString(4);
                    ts_class.AC[0] = DatabaseDataReader.GetString(5);
                    ts_class.AC[1] = DatabaseDataReader.GetString(6);
                    ts_class.Event[0] = DatabaseDataReader.GetString(7);
                    ts_class.Event[1] = DatabaseDataReader.GetString(8);
                    ts_class.Event[2] = DatabaseDataReader.GetString(9);
                    ts_class.Event[3] = DatabaseDataReader.GetString(10);
                    ts_class.DC[0] = DatabaseDataReader.GetString(11);
                    ts_class.DC[1] = DatabaseDataReader.GetString(12);
                    ts_class.DC[2] = DatabaseDataReader.GetString(13);
                    ts_class.DC[3] = DatabaseDataReader.GetString(14);
                    ts_class.InternalTemperature = DatabaseDataReader.GetString(15);
                    ts_class.ExternalTemperature = DatabaseDataReader.GetString(16);
                    ts_class.Humidity = DatabaseDataReader.GetString(17);

                    for (int i = 0; i < 8; i++)
                    {
                        ts_class.ChannelName[i] = DatabaseDataReader.GetString(18 + (i * 10));
                        ts_class.ChannelActiveEnergy[i] = DatabaseDataReader.GetString(19 + (i * 10));
                        ts_class.ChannelPFactor[i] = DatabaseDataReader.GetString(20 + (i * 10));
                        ts_class.ChannelPriority[i] = DatabaseDataReader.GetString(21 + (i * 10));
                        ts_class.ChannelEnable[i] = DatabaseDataReader.GetString(22 + (i * 10));
                        ts_class.ChannelVoltage[i] = DatabaseDataReader.GetString(23 + (i * 10));
                        ts_class.ChannelCurrent[i] = DatabaseDataReader.GetString(24 + (i * 10));
                        ts_class.ChannelPower[i] = DatabaseDataReader.GetString(25 + (i * 10));
                        ts_class.ChannelCycleCount[i] = DatabaseDataReader.GetString(26 + (i * 10));
                        ts_class.ChannelOutput[i] = DatabaseDataReader.GetString(27 + (i * 10));
                    }

                    // Same column 98 as the mac-based reader. Because the WHERE clause only
                    // matches rows with a non-null group_name, the guard here never skips a row.
                    if (!DatabaseDataReader.IsDBNull(98)) { ts_class.GroupName = DatabaseDataReader.GetString(98); }

                    pdu_struct_class_list.Add(ts_class);
                    query_cnt++;
                }
                DatabaseDataReader.Close();
            }
            catch (MySqlException MySQL_Exception)
            {
                //查詢資料失敗
                printfDatabaseErrorDiary(MySQL_Exception.ToString());
                // As with the other readers, rows already appended stay in the list when the count
                // is reset to 0.
                query_cnt = 0;
            }
        }

        return query_cnt;
    }
}

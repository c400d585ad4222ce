/*
 * Reads and writes two MySQL tables through the shared DatabaseConnection field. MCU state rows
 * are queried by mac, optionally within a time range. Device event rows, keyed by mac and
 * date_time, can be created, checked, cleared, inserted, updated, deleted and queried, and two
 * helpers run arbitrary SQL text. Every method begins with the same guard: a null connection
 * returns that method's default result, and a connection in the Closed state is closed and set to
 * null. After that guard each method builds one MySqlCommand, maps rows or affected counts into a
 * return value, and sends any MySqlException text to printfDatabaseErrorDiary instead of
 * rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MySql.Data.MySqlClient;
using System.Data;

using System.Xml.Serialization; 

public partial class DatabaseOperationClass
{
    #region 功能函數
    /// <summary>
    /// Appends one MCU_StateClass to the caller's list for each mcu_state_table row with this mac
    /// and returns how many were appended. There is no order by clause, so rows come in whatever
    /// order the server returns them. A null list or an unavailable connection returns 0 and leaves
    /// the list untouched.
    /// </summary>
    public int queryMCU_State(String mac, ref List<MCU_StateClass> struct_class_list)
    {
        int DataCounter = 0;
        MCU_StateClass temp_struct = null;

        // do { } while (false) runs exactly once; break jumps to the single return at the end, so
        // every early exit returns the current DataCounter.
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                // A connection left in the Closed state is discarded by nulling the shared field,
                // so later calls to these methods take the null branch above until a new
                // connection is assigned.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (struct_class_list != null)
            {
                String command_string = "select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC";
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                // The mac is bound as a VarChar parameter of size 50 rather than pasted into the
                // command text.
                querycommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    // A MySQL connection allows one open reader at a time, so the reader is closed
                    // after the loop before the shared connection runs another command.
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new MCU_StateClass();
                        // mac and date_time are read without an IsDBNull check, so every row is
                        // expected to carry them; the remaining columns are optional.
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        // A NULL version or state column is skipped, leaving that member at
                        // whatever value a new MCU_StateClass starts with.
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.Version = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            // state1, state2 and state3 land in State[0], State[1] and State[2] in
                            // column order.
                            temp_struct.State[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.State[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.State[2] = result.GetString(5);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    // The count is reset to 0, but objects appended before the exception stay in
                    // the list, so list length and the returned count can disagree after a
                    // failure.
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Uses the same row mapping as the overload above, limited to rows whose date_time lies in the
    /// inclusive range from start_time to end_time, sorted oldest first.
    /// </summary>
    public int queryMCU_State(String mac, ref List<MCU_StateClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        int DataCounter = 0;
        MCU_StateClass temp_struct = null;

        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (struct_class_list != null)
            {
                // Both bounds are formatted to whole seconds and placed in the SQL text as quoted
                // literals, so their fractional seconds are ignored. BETWEEN includes both ends,
                // so a row stamped exactly at end_time is returned. If start_time is later than
                // end_time, no row qualifies and 0 is returned.
                String command_string = "select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC" 
                    + " and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                querycommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new MCU_StateClass();
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.Version = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            temp_struct.State[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.State[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.State[2] = result.GetString(5);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Runs any statement text exactly as given and discards the affected-row count. Returns null
    /// on success, a fixed message when the connection is unavailable, and the full exception text
    /// after logging a MySqlException, so callers test for null rather than for an empty string.
    /// </summary>
    public String executeNonQuery(String command)
    {
        do
        {
            if (DatabaseConnection == null)
            {
                return "Database conection is null!";
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return "Database conection close!";
            }

            MySqlCommand executecommand = new MySqlCommand(command, DatabaseConnection);
            try
            {
                executecommand.ExecuteNonQuery();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
                return Comerr.ToString();
            }
        } while (false);
        return null;
    }

    /// <summary>
    /// Returns the first column of the first row as a string and ignores all other rows and
    /// columns. A missing or closed connection yields a fixed message. The empty string comes back
    /// when no row is returned, when the value is NULL, or when a MySqlException was logged, so
    /// those three cases look alike to the caller.
    /// </summary>
    public String executeQuery(String command)
    {
        String result_return = "";
        do
        {
            if (DatabaseConnection == null)
            {
                result_return = "Database conection is null!";
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                result_return = "Database conection close!";
                break;
            }

            MySqlCommand executecommand = new MySqlCommand(command, DatabaseConnection);
            try
            {
                MySqlDataReader result = executecommand.ExecuteReader();
                // Read() is called once, so only the first row counts; IsDBNull guards GetString,
                // which would otherwise fail on a NULL value.
                if (result.Read() && (result.IsDBNull(0) == false))
                    result_return = result.GetString(0);
                result.Close();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
            }
        } while (false);
        return result_return;
    }

    /// <summary>
    /// Creates device_event_table with a composite primary key on mac and date_time, which the
    /// insert and update methods rely on to keep one row per device per second. Returns 1 when the
    /// connection guard fails, 2 when the statement raises (for example because the table already
    /// exists), and otherwise the affected-row count cast to byte.
    /// </summary>
    public byte createDeviceEventTable()
    {
        byte state_machine = 1;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            // date_time is a plain datetime column with whole-second resolution, so two events
            // from one mac that land on the same second share a key. The 2048-character event
            // columns match the parameter sizes used by the insert and update methods.
            MySqlCommand createcommand = new MySqlCommand("create table device_event_table" +
                "(mac varchar(50), date_time datetime, site_id varchar(50), event1 varchar(2048), event2 varchar(2048), event3 varchar(2048), dev_event1 varchar(2048), dev_event2 varchar(2048), primary key(mac, date_time))", DatabaseConnection);
            try
            {
                state_machine = (byte)createcommand.ExecuteNonQuery();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
                state_machine = 2;
            }
        } while (false);
        return state_machine;
    }

    /// <summary>
    /// Removes every row from device_event_table but keeps its definition. The return codes follow
    /// createDeviceEventTable: 1 for an unavailable connection, 2 for a MySqlException, otherwise
    /// the cast affected-row count.
    /// </summary>
    public byte truncateDeviceEventTable()
    {
        byte state_machine = 1;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            MySqlCommand createcommand = new MySqlCommand("truncate table device_event_table", DatabaseConnection);
            try
            {
                state_machine = (byte)createcommand.ExecuteNonQuery();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
                state_machine = 2;
            }
        } while (false);
        return state_machine;
    }

    /// <summary>
    /// Reports whether device_event_table exists: 0 when found, 1 when not found or the connection
    /// is unavailable, 2 when the query raises. Checking this before createDeviceEventTable avoids
    /// the code 2 that creating an existing table produces.
    /// </summary>
    public byte isDeviceEventTable()
    {
        byte state_machine = 1;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            MySqlCommand querycommand = new MySqlCommand("show tables like 'device_event_table'", DatabaseConnection);
            try
            {
                MySqlDataReader result = querycommand.ExecuteReader();
                // In SHOW TABLES LIKE, _ is a one-character wildcard, so the exact string
                // comparison stops a differently named table that merely matches the pattern from
                // counting as found.
                if (result.Read() && (result.IsDBNull(0) == false) && (result.GetString(0) == "device_event_table"))
                    state_machine = 0;
                result.Close();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
                state_machine = 2;
            }
        } while (false);
        return state_machine;
    }

    /// <summary>
    /// Inserts one DeviceEventClass as a new row. Returns 0 when exactly one row was inserted, 2
    /// for any other affected count, 3 when MySQL raises, and 1 when the connection guard fails or
    /// datas is null. A mac and date_time pair that already exists violates the primary key from
    /// createDeviceEventTable, so it ends in code 3.
    /// </summary>
    public byte addDeviceEvent(DeviceEventClass datas)
    {
        byte state_machine = 1;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (datas != null)
            {
                // MySQL accepts VALUE as a synonym for VALUES. All eight values are bound as
                // parameters whose sizes mirror the column definitions.
                MySqlCommand executecommand = new MySqlCommand("insert into device_event_table" +
                    " (" + "mac" + ", " + "date_time" + ", " + "site_id" + ", " + "event1" + ", " + "event2" + ", " + "event3" + ", " + "dev_event1" + ", " + "dev_event2" + ")" +
                    " value" + "(" + "@MAC_Address" + "," + "@DateTime" + "," + "@SiteID" + "," + "@Event1" + "," + "@Event2" + "," + "@Event3" + "," + "@DEV_Event1" + "," + "@DEV_Event2" + ")", DatabaseConnection);
                executecommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
                // The target column keeps whole seconds only; lookups and deletes that format the
                // time to seconds therefore address this row by its second.
                executecommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
                executecommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value = datas.SiteID;
                // Event[0] to Event[2] map to event1 to event3, and Dev_Event[0] and Dev_Event[1]
                // map to dev_event1 and dev_event2; the query methods read them back in the same
                // order.
                executecommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 2048).Value = datas.Event[0];
                executecommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 2048).Value = datas.Event[1];
                executecommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 2048).Value = datas.Event[2];
                executecommand.Parameters.Add("@DEV_Event1", MySqlDbType.VarChar, 2048).Value = datas.Dev_Event[0];
                executecommand.Parameters.Add("@DEV_Event2", MySqlDbType.VarChar, 2048).Value = datas.Dev_Event[1];
                try
                {
                    // Any affected count other than 1 gets code 2, which keeps it distinct from
                    // the exception code 3.
                    if (executecommand.ExecuteNonQuery() == 1)
                    {
                        state_machine = 0;
                    }
                    else
                    {
                        state_machine = 2;
                    }
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    state_machine = 3;
                }
            }
        } while (false);
        return state_machine;
    }

    /// <summary>
    /// Deletes every event row for one mac and returns the number of rows removed. An empty mac
    /// skips the delete and returns 0, as do an unavailable connection and a MySqlException.
    /// </summary>
    public int deleteDeviceEvent(String mac)
    {
        int state_operation = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            // Only the empty string is screened out here; any other mac goes to the query, which
            // removes nothing when no row matches.
            if (mac != "")
            {
                MySqlCommand executecommand = new MySqlCommand("delete from device_event_table where mac = @MAC", DatabaseConnection);
                executecommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    state_operation = executecommand.ExecuteNonQuery();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    state_operation = 0;
                }
            }
        } while (false);
        return state_operation;
    }

    /// <summary>
    /// Deletes the rows of every mac stamped at the given second and returns how many were removed.
    /// The time goes into the SQL text as a literal formatted to whole seconds, so any milliseconds
    /// in datatime are ignored by the comparison.
    /// </summary>
    public int deleteDeviceEvent(DateTime datatime)
    {
        int state_operation = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            MySqlCommand executecommand = new MySqlCommand("delete from device_event_table where date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            try
            {
                state_operation = executecommand.ExecuteNonQuery();
            }
            catch (MySqlException Comerr)
            {
                printfDatabaseErrorDiary(Comerr.ToString());
                state_operation = 0;
            }
        } while (false);
        return state_operation;
    }

    /// <summary>
    /// Deletes the single row whose key is this mac and this second. Because of the composite
    /// primary key, the result is 0 or 1, and a MySqlException also returns 0. A null or empty mac
    /// returns 0 without running a query.
    /// </summary>
    public int deleteDeviceEvent(String mac, DateTime datatime)
    {
        int state_operation = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if ((mac != null) && (mac != ""))
            {
                MySqlCommand executecommand = new MySqlCommand("delete from device_event_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                executecommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    state_operation = executecommand.ExecuteNonQuery();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    state_operation = 0;
                }
            }
        } while (false);
        return state_operation;
    }

    /// <summary>
    /// The argument order selects a different filter from the overload above. This one deletes
    /// every row of the mac that is strictly older than datatime, so a row stamped exactly at
    /// datatime is kept. Returns the number removed, or 0 for a null or empty mac, an unavailable
    /// connection or an exception.
    /// </summary>
    public int deleteDeviceEvent(DateTime datatime, String mac)
    {
        int state_operation = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if ((mac != null) && (mac != ""))
            {
                MySqlCommand executecommand = new MySqlCommand("delete from device_event_table where  date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @MAC", DatabaseConnection);
                executecommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    state_operation = executecommand.ExecuteNonQuery();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    state_operation = 0;
                }
            }
        } while (false);
        return state_operation;
    }

    /// <summary>
    /// Rewrites the row found by the old key (mac, datatime) with every field of datas, including
    /// its key fields, so it can also move a row to a new mac or time. Returns MySQL's affected
    /// count, and 0 when no row has the old key. A guard failure, null datas or an exception also
    /// returns 0; this includes a new key that collides with another row's primary key.
    /// </summary>
    public int modifyDeviceEvent(string mac, DateTime datatime, DeviceEventClass datas)
    {
        int state_operation = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (datas != null)
            {
                try
                {
                    // @MAC_Address0 and @DateTime0 carry the old key for the where clause, kept
                    // apart from @MAC_Address and @DateTime, which carry the new values. Here the
                    // old time is a typed parameter, not a formatted literal as in the delete
                    // methods.
                    MySqlCommand executecommand = new MySqlCommand("update device_event_table set mac = @MAC_Address, date_time = @DateTime, site_id = @SiteID, event1 = @Event1, event2 = @Event2, event3 = @Event3, dev_event1 = @DEV_Event1, dev_event2 = @DEV_Event2 where mac = @MAC_Address0 and date_time = @DateTime0", DatabaseConnection);
                    executecommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
                    executecommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
                    executecommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value = datas.SiteID;
                    executecommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 2048).Value = datas.Event[0];
                    executecommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 2048).Value = datas.Event[1];
                    executecommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 2048).Value = datas.Event[2];
                    executecommand.Parameters.Add("@DEV_Event1", MySqlDbType.VarChar, 2048).Value = datas.Dev_Event[0];
                    executecommand.Parameters.Add("@DEV_Event2", MySqlDbType.VarChar, 2048).Value = datas.Dev_Event[1];
                    executecommand.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value = mac;
                    executecommand.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value = datatime;
                    state_operation = executecommand.ExecuteNonQuery();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    state_operation = 0;
                }
            }
        } while (false);
        return state_operation;
    }

    /// <summary>
    /// Looks up one row by mac and second and copies it into the caller's existing datas object,
    /// returning 1 on a hit and 0 otherwise. datas must be non-null and is left unchanged on a
    /// miss. On a hit, a NULL column leaves the matching member with its previous value instead of
    /// clearing it.
    /// </summary>
    public int queryDeviceEvent(String mac, DateTime datatime, ref DeviceEventClass datas)
    {
        int DataCounter = 0;
        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (datas != null)
            {
                // The key allows at most one match, so the order by clause has no effect, and only
                // the first row is read.
                String command_string = "select mac, date_time, site_id, event1, event2, event3, dev_event1, dev_event2 from device_event_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                querycommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    if (result.Read())
                    {
                        datas.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        datas.DateTime = result.GetDateTime(1);
                        if (result.IsDBNull(2) == false)
                        {
                            datas.SiteID = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            datas.Event[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            datas.Event[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            datas.Event[2] = result.GetString(5);
                        }
                        if (result.IsDBNull(6) == false)
                        {
                            datas.Dev_Event[0] = result.GetString(6);
                        }
                        if (result.IsDBNull(7) == false)
                        {
                            datas.Dev_Event[1] = result.GetString(7);
                        }
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Appends every row of device_event_table, in no specified order, to the caller's list and
    /// returns how many were appended. The list is not cleared first, so repeated calls with the
    /// same list accumulate rows.
    /// </summary>
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list)
    {
        int DataCounter = 0;
        DeviceEventClass temp_struct = null;

        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (struct_class_list != null)
            {
                String command_string = "select mac, date_time, site_id, event1, event2, event3, dev_event1, dev_event2 from device_event_table";
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new DeviceEventClass();
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        // A NULL site_id or event column is skipped, leaving the value a new
                        // DeviceEventClass starts with.
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.SiteID = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            temp_struct.Event[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.Event[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.Event[2] = result.GetString(5);
                        }
                        if (result.IsDBNull(6) == false)
                        {
                            temp_struct.Dev_Event[0] = result.GetString(6);
                        }
                        if (result.IsDBNull(7) == false)
                        {
                            temp_struct.Dev_Event[1] = result.GetString(7);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    // Rows appended before the exception remain in the list even though 0 is
                    // returned.
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Same as the unsorted overload, but ordered by date_time. data_time_sort must be exactly
    /// "ASC" or "DESC", case included: "asc", for example, is rejected, and 0 is returned with the
    /// list untouched.
    /// </summary>
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list, String data_time_sort)
    {
        int DataCounter = 0;
        DeviceEventClass temp_struct = null;

        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            // The sort word is concatenated into the SQL text, so only the two literal keywords
            // are let through. This check runs after the connection guard, so an unavailable
            // connection returns 0 before reaching it.
            switch (data_time_sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return DataCounter;
            }

            if (struct_class_list != null)
            {
                String command_string = "select mac, date_time, site_id, event1, event2, event3, dev_event1, dev_event2 from device_event_table order by date_time " + data_time_sort;
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new DeviceEventClass();
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.SiteID = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            temp_struct.Event[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.Event[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.Event[2] = result.GetString(5);
                        }
                        if (result.IsDBNull(6) == false)
                        {
                            temp_struct.Dev_Event[0] = result.GetString(6);
                        }
                        if (result.IsDBNull(7) == false)
                        {
                            temp_struct.Dev_Event[1] = result.GetString(7);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Appends every event row of one mac, in no specified order, and returns the count appended. A
    /// null list or unavailable connection returns 0, and existing list entries are kept.
    /// </summary>
    public int queryDeviceEvent(String mac, ref List<DeviceEventClass> struct_class_list)
    {
        int DataCounter = 0;
        DeviceEventClass temp_struct = null;

        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            if (struct_class_list != null)
            {
                String command_string = "select mac, date_time, site_id, event1, event2, event3, dev_event1, dev_event2 from device_event_table where mac = @MAC";
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                querycommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new DeviceEventClass();
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.SiteID = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            temp_struct.Event[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.Event[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.Event[2] = result.GetString(5);
                        }
                        if (result.IsDBNull(6) == false)
                        {
                            temp_struct.Dev_Event[0] = result.GetString(6);
                        }
                        if (result.IsDBNull(7) == false)
                        {
                            temp_struct.Dev_Event[1] = result.GetString(7);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }

    /// <summary>
    /// Combines the mac filter with the ASC or DESC ordering. An unrecognised sort word returns 0
    /// before any query, whether or not the list is null.
    /// </summary>
    public int queryDeviceEvent(String mac, ref List<DeviceEventClass> struct_class_list, String data_time_sort)
    {
        int DataCounter = 0;
        DeviceEventClass temp_struct = null;

        do
        {
            if (DatabaseConnection == null)
            {
                break;
            }
            else if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                break;
            }

            switch (data_time_sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return DataCounter;
            }

            if (struct_class_list != null)
            {
                // The keyword comes after the parameterised mac clause; only the mac is bound,
                // while the sort word has already passed the check above.
                String command_string = "select mac, date_time, site_id, event1, event2, event3, dev_event1, dev_event2 from device_event_table where mac = @MAC order by date_time " + data_time_sort;
                MySqlCommand querycommand = new MySqlCommand(command_string, DatabaseConnection);
                querycommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    MySqlDataReader result = querycommand.ExecuteReader();
                    while (result.Read())
                    {
                        temp_struct = new DeviceEventClass();
                        temp_struct.MAC_Address = result.GetString(0);
                        result.GetDateTime(1);
                        temp_struct.DateTime = result.GetDateTime(1);
                        if (result.IsDBNull(2) == false)
                        {
                            temp_struct.SiteID = result.GetString(2);
                        }
                        if (result.IsDBNull(3) == false)
                        {
                            temp_struct.Event[0] = result.GetString(3);
                        }
                        if (result.IsDBNull(4) == false)
                        {
                            temp_struct.Event[1] = result.GetString(4);
                        }
                        if (result.IsDBNull(5) == false)
                        {
                            temp_struct.Event[2] = result.GetString(5);
                        }
                        if (result.IsDBNull(6) == false)
                        {
                            temp_struct.Dev_Event[0] = result.GetString(6);
                        }
                        if (result.IsDBNull(7) == false)
                        {
                            temp_struct.Dev_Event[1] = result.GetString(7);
                        }
                        struct_class_list.Add(temp_struct);
                        DataCounter++;
                    }
                    result.Close();
                }
                catch (MySqlException Comerr)
                {
                    printfDatabaseErrorDiary(Comerr.ToString());
                    DataCounter = 0;
                }
            }
        } while (false);
        return DataCounter;
    }
    #endregion
}

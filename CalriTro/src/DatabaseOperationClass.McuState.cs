/*
 * Reads and writes MySQL rows through the shared DatabaseConnection: one-row lookups in the
 * numbered sd16 tables, and create, truncate, insert, delete, update and select on
 * mcu_state_table. It also has raw statement helpers and create/truncate for device_event_table.
 * Every method checks the connection first and returns its failure value when it is missing. A
 * connection found Closed is closed again and set to null, so later calls here also return early
 * until a new connection is assigned. MySqlException is caught, written through
 * printfDatabaseErrorDiary and turned into a result value, and times are sent to SQL to the whole
 * second.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

// Database operation class
public partial class DatabaseOperationClass
{
    /// <summary>
    /// Fetches the sd16_&lt;table_num&gt;_table row matching mac and date_time, copies it into
    /// struct_class, and returns 1 when a row was copied. It returns 0 for no connection, a null
    /// mac, no matching row or a database error. The table name is built from table_num, so
    /// table_num 5 reads sd16_5_table.
    /// </summary>
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, ref SD16TablexClass struct_class)
    {
        // Counts copied rows; it only reaches 0 or 1 because just the first row is read.
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }
        // A connection found closed is dropped by setting the field to null, so the null check
        // above makes every later call in this class return at once until a new connection is
        // assigned.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // A null mac skips the query and returns 0; an empty string is not refused and is sent as
        // the value.
        if (mac != null)
        {
            string sqlstring = "select ";
            int counter;
            // The select list is 8 fixed columns followed by six groups of 16 numbered columns,
            // 104 columns in all; the read loops below depend on exactly this order.
            sqlstring += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", zone_description_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", voltage_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", current_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", power_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", fai_state_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", zone_status_" + (counter + 1).ToString();
            }
            // date_time is written as text to the second, so milliseconds in datatime are dropped
            // before matching. The table number and time go into the SQL as text, while only mac
            // is a parameter.
            sqlstring += " from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
            MySqlCommand command = new MySqlCommand(sqlstring, DatabaseConnection);
            // AddWithValue infers the parameter type from the string, unlike the typed Add calls
            // used by the mcu_state methods.
            command.Parameters.AddWithValue("@MAC", mac);
            int column = 0;
            MySqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                // Only the first returned row is read; any further rows are ignored.
                if (reader.Read())
                {
                    // Unlike the mcu_state readers, no column is tested with IsDBNull here and
                    // every value is taken through GetString. ZoneDescription, Voltage, Current,
                    // Power, FAI_State and ZoneStatus must each have at least 16 slots, and Event
                    // at least 2.
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);
                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);
                    // Group columns start at index 8 and advance by one per read. ZoneDescription
                    // uses 8..23, Voltage 24..39, Current 40..55, Power 56..71, FAI_State 72..87
                    // and ZoneStatus 88..103, so voltage_3 comes from column 24 + 2 = 26.
                    column = 8;
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.ZoneDescription[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Voltage[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Current[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Power[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.FAI_State[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.ZoneStatus[counter] = reader.GetString(column++);
                    }
                    // The count rises only after all 104 columns were copied.
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                // Only MySqlException is caught here; other exception types leave the method. The
                // result falls back to 0 even if some fields of struct_class were already
                // overwritten before the failure.
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
            finally
            {
                // Closes the reader when an exception skipped the Close in the try block; a MySQL
                // connection cannot run another command while a reader on it stays open.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Same lookup, column layout and return values as the overload above, except that the order by
    /// direction is taken from sort.
    /// </summary>
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD16TablexClass struct_class)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // sort must be exactly "ASC" or "DESC", matched case-sensitively. Any other value,
        // including "asc" or null, returns 0 before any query, and this check is what limits the
        // text appended after order by to those two words.
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return result;
        }
        if (mac != null)
        {
            string sqlstring = "select ";
            int counter;
            sqlstring += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", zone_description_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", voltage_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", current_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", power_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", fai_state_" + (counter + 1).ToString();
            }
            for (counter = 0; counter < 16; counter++)
            {
                sqlstring += ", zone_status_" + (counter + 1).ToString();
            }
            // With mac and date_time both matched exactly, sort only changes which row is read
            // first when several rows share that pair.
            sqlstring += " from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;
            MySqlCommand command = new MySqlCommand(sqlstring, DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            int column = 0;
            MySqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                if (reader.Read())
                {
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);
                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);
                    column = 8;
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.ZoneDescription[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Voltage[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Current[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.Power[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.FAI_State[counter] = reader.GetString(column++);
                    }
                    for (counter = 0; counter < 16; counter++)
                    {
                        struct_class.ZoneStatus[counter] = reader.GetString(column++);
                    }
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        return result;
    }

    // Create a MCU_StateTable
    // Return 0 Action is normal, others is error
    public byte createMCU_StateTable()
    {
        // Starts at 1 so both early returns report the not-connected case.
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The primary key on (mac, date_time) allows at most one state row per device per second;
        // each of the three state columns holds up to 1024 characters.
        MySqlCommand command = new MySqlCommand("create table mcu_state_table(mac varchar(50), date_time datetime, version varchar(50), state1 varchar(1024), state2 varchar(1024), state3 varchar(1024), primary key(mac, date_time))", DatabaseConnection);
        try
        {
            // A table creation reports zero affected rows, so success casts to 0. If the table
            // already exists the server raises an error and the result becomes 2.
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    // Truncate a MCU_StateTable
    // Return 0 Action is normal, others is error
    public byte truncateMCU_StateTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Removes every row of mcu_state_table at once. A successful run reports no affected rows,
        // so the byte result is normally 0, and a server error gives 2.
        MySqlCommand command = new MySqlCommand("truncate table mcu_state_table", DatabaseConnection);
        try
        {
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    // Check MCU_State is exist
    // Return 0 Table exists, 1 Database is not connect or table not exist, 2 Database is error
    public byte isMCU_StateTable()
    {
        byte result = 1;
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // In a like pattern '_' matches any single character, so the pattern could also match
        // other names; the returned name is therefore compared exactly below.
        MySqlCommand command = new MySqlCommand("show tables like 'mcu_state_table'", DatabaseConnection);
        try
        {
            MySqlDataReader reader = command.ExecuteReader();
            // No row means the table is missing, and the result stays 1, the same value used for
            // no connection.
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    if (reader.GetString(0) == "mcu_state_table")
                    {
                        result = 0;
                    }
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    // Add MCU_State to Table
    // Return 0 Action is normal, 1 Database is not connect, 2 Add error, 3 Database is error
    public byte addMCU_State(MCU_StateClass datas)
    {
        // 1 is kept for no connection and also for a null datas, which skips the insert entirely.
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        if (datas != null)
        {
            // Adds one row. The pair mac and date_time must not exist yet, since the primary key
            // rejects a duplicate with a MySqlException, which gives 3.
            MySqlCommand command = new MySqlCommand("insert into mcu_state_table (mac, date_time, version, state1, state2, state3) value(@MAC_Address,@DateTime,@Version,@State1,@State2,@State3)", DatabaseConnection);
            // Typed parameters match the column sizes: 50 characters for mac and version, 1024 for
            // each state. datas.State must have at least three entries.
            command.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
            command.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
            command.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
            command.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value = datas.State[0];
            command.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value = datas.State[1];
            command.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value = datas.State[2];

            try
            {
                // A successful insert affects exactly one row; any other count maps to 2.
                if (command.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
                else
                {
                    result = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 3;
            }
        }

        return result;
    }

    // Delete MCU_State from Table match MAC
    // Return number of delete MCU_State
    public int deleteMCU_State(string mac)
    {
        int erase_counter = 0;

        if (DatabaseConnection == null)
        {
            return erase_counter;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return erase_counter;
        }
        // Only the empty string is refused here; unlike the two-argument overloads, a null mac is
        // not checked before binding.
        if (mac != "")
        {
            MySqlCommand command = new MySqlCommand("delete from mcu_state_table where mac = @MAC", DatabaseConnection);
            command.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                // Returns how many rows were removed, so a mac with ten stored states yields 10.
                // Errors and no connection both give 0.
                erase_counter = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                erase_counter = 0;
            }
        }
        return erase_counter;
    }

    // Delete MCU_State from Table match DateTime
    // Return number of delete MCU_State
    public int deleteMCU_State(DateTime datatime)
    {
        int erase_counter = 0;

        if (DatabaseConnection == null)
        {
            return erase_counter;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return erase_counter;
        }
        // Removes the rows of every mac stored at that second, not just one device's row.
        MySqlCommand command = new MySqlCommand("delete from mcu_state_table where date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        try
        {
            erase_counter = command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            erase_counter = 0;
        }
        return erase_counter;
    }

    // Delete MCU_State from Table match MAC and DateTime
    // Return number of delete MCU_State
    public int deleteMCU_State(string mac, DateTime datatime)
    {
        int erase_counter = 0;

        if (DatabaseConnection == null)
        {
            return erase_counter;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return erase_counter;
        }
        // Both null and empty mac skip the delete and return 0.
        if ((mac != null) && (mac != ""))
        {
            // The primary key on (mac, date_time) means this removes at most one row.
            MySqlCommand command = new MySqlCommand("delete from mcu_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            try
            {
                erase_counter = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                erase_counter = 0;
            }
        }
        return erase_counter;
    }

    // Delete MCU_State from Table match MAC and older than DateTime
    // Return number of delete MCU_State
    public int deleteMCU_State(DateTime datatime, string mac)
    {
        int erase_counter = 0;

        if (DatabaseConnection == null)
        {
            return erase_counter;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return erase_counter;
        }
        if ((mac != null) && (mac != ""))
        {
            // Keeps only rows strictly earlier than datatime, so a row at exactly that second
            // survives. The argument order (DateTime, string) selects this older-than delete; the
            // (string, DateTime) overload deletes the exact match.
            MySqlCommand command = new MySqlCommand("delete from mcu_state_table where " + " date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @MAC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            try
            {
                erase_counter = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                erase_counter = 0;
            }
        }
        return erase_counter;
    }

    // Modify MCU_State to Table match MAC and DateTime
    // Return number of modified MCU_State datas
    public int modifyMCU_State(string mac, DateTime datatime, MCU_StateClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // A null datas skips the update and returns 0.
        if (datas != null)
        {
            try
            {
                // The set clause can also change mac and date_time, so a row may be moved to a new
                // key; @MAC_Address0 and @DateTime0 carry the old key that locates it. Moving onto
                // a key another row already holds makes the server reject the update, and the
                // method returns 0.
                MySqlCommand command = new MySqlCommand("update mcu_state_table set mac = @MAC_Address, date_time = @DateTime, version = @Version, state1 = @State1, state2 = @State2, state3 = @State3 where mac = @MAC_Address0 and date_time = @DateTime0", DatabaseConnection);
                command.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
                command.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
                command.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
                command.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value = datas.State[0];
                command.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value = datas.State[1];
                command.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value = datas.State[2];
                command.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value = mac;
                command.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value = datatime;
                // Returns the count the server reports for the update; 0 also covers no
                // connection, a null datas and any error.
                result = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }

        return result;
    }

    // Query MCU_State from Table match MAC and DateTime
    // Return number of struct_MCU_Struct_Class
    public int queryMCU_State(string mac, DateTime datatime, ref MCU_StateClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // datas must already exist, because its fields are filled in place and the object itself
        // is never replaced.
        if (datas != null)
        {
            // The primary key on (mac, date_time) means at most one row can match.
            MySqlCommand command = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();

                if (reader.Read())
                {
                    datas.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    datas.DateTime = reader.GetDateTime(1);
                    // A NULL version or state leaves the value already in datas untouched instead
                    // of clearing it, so a reused object can keep data from an earlier read.
                    if (reader.IsDBNull(2) == false)
                    {
                        datas.Version = reader.GetString(2);
                    }
                    if (reader.IsDBNull(3) == false)
                    {
                        datas.State[0] = reader.GetString(3);
                    }
                    if (reader.IsDBNull(4) == false)
                    {
                        datas.State[1] = reader.GetString(4);
                    }
                    if (reader.IsDBNull(5) == false)
                    {
                        datas.State[2] = reader.GetString(5);
                    }
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }

        return result;
    }

    // Query all MCU_State from Table 
    // Return number of MCU_State
    public int queryMCU_State(ref List<MCU_StateClass> struct_class_list)
    {
        int result = 0;
        MCU_StateClass struct_class = null;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // Rows are appended to the caller's list, which is not cleared first; the return value
        // counts only the rows this call added.
        if (struct_class_list != null)
        {
            // Without an order by clause, rows arrive in whatever order the server returns them.
            MySqlCommand command = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table", DatabaseConnection);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // A new object per row keeps list entries independent. NULL columns keep
                    // whatever initial values MCU_StateClass gives them.
                    struct_class = new MCU_StateClass();
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    if (reader.IsDBNull(2) == false)
                    {
                        struct_class.Version = reader.GetString(2);
                    }
                    if (reader.IsDBNull(3) == false)
                    {
                        struct_class.State[0] = reader.GetString(3);
                    }
                    if (reader.IsDBNull(4) == false)
                    {
                        struct_class.State[1] = reader.GetString(4);
                    }
                    if (reader.IsDBNull(5) == false)
                    {
                        struct_class.State[2] = reader.GetString(5);
                    }
                    struct_class_list.Add(struct_class);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                // After an error the count is reset to 0, but rows appended before the failure
                // stay in the list.
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    // Query MCU_State from Table match MAC
    // Return number of MCU_State
    public int queryMCU_State(string mac, ref List<MCU_StateClass> struct_class_list)
    {
        int result = 0;
        MCU_StateClass struct_class = null;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        if (struct_class_list != null)
        {
            // Returns every stored state for this mac, appended to the list with no set order.
            MySqlCommand command = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    struct_class = new MCU_StateClass();
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    if (reader.IsDBNull(2) == false)
                    {
                        struct_class.Version = reader.GetString(2);
                    }
                    if (reader.IsDBNull(3) == false)
                    {
                        struct_class.State[0] = reader.GetString(3);
                    }
                    if (reader.IsDBNull(4) == false)
                    {
                        struct_class.State[1] = reader.GetString(4);
                    }
                    if (reader.IsDBNull(5) == false)
                    {
                        struct_class.State[2] = reader.GetString(5);
                    }
                    struct_class_list.Add(struct_class);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    // Query MCU_State from Table match MAC between start_time and end_time
    // Return number of MCU_State
    public int queryMCU_State(string mac, ref List<MCU_StateClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        int result = 0;
        MCU_StateClass struct_class = null;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        if (struct_class_list != null)
        {
            // between includes both ends, so rows at exactly start_time or end_time are returned.
            // A start_time later than end_time returns no rows, and matches are sorted oldest
            // first.
            MySqlCommand command = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC", mac);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    struct_class = new MCU_StateClass();
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    if (reader.IsDBNull(2) == false)
                    {
                        struct_class.Version = reader.GetString(2);
                    }
                    if (reader.IsDBNull(3) == false)
                    {
                        struct_class.State[0] = reader.GetString(3);
                    }
                    if (reader.IsDBNull(4) == false)
                    {
                        struct_class.State[1] = reader.GetString(4);
                    }
                    if (reader.IsDBNull(5) == false)
                    {
                        struct_class.State[2] = reader.GetString(5);
                    }
                    struct_class_list.Add(struct_class);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    // Execute a succinct Nonquery MySQL string
    // Return not null mean error, else success
    public string executeNonQuery(string command)
    {
        // null means success. On failure the string is either a fixed connection message or the
        // full exception text, so callers should test for null rather than for a particular
        // message.
        string result;

        if (DatabaseConnection == null)
        {
            result = "Database conection is null!";
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            result = "Database conection close!";
            return result;
        }

        // command runs exactly as given, with no parameters, and the row count it reports is
        // discarded.
        MySqlCommand mysql_command = new MySqlCommand(command, DatabaseConnection);
        try
        {
            mysql_command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = ex.ToString();
            return result;
        }
        result = null;

        return result;
    }

    /// <summary>
    /// Runs command and returns the first column of the first row as a string. Connection problems
    /// return a message instead, and a MySqlException leaves the result at its starting value, so
    /// neither case can be told apart from real data by type.
    /// </summary>
    public string executeQuery(string command)
    {
        string result = "";

        if (DatabaseConnection == null)
        {
            result = "Database conection is null!";
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            result = "Database conection close!";
            return result;
        }

        MySqlCommand mysql_command = new MySqlCommand(command, DatabaseConnection);
        MySqlDataReader reader = null;
        try
        {
            reader = mysql_command.ExecuteReader();
            reader.Read();
            // Only column 0 of the first row is used; other columns and rows are ignored.
            result = reader.GetString(0);
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
        }
        finally
        {
            // Closes the reader when an exception skipped the Close in the try block.
            if (reader != null)
            {
                reader.Close();
            }
        }

        return result;
    }

    // Create a DeviceEventTable
    // Return 0 Action is normal, others is error
    public byte createDeviceEventTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Uses the same (mac, date_time) key as mcu_state_table, with site_id up to 50 characters
        // and three event columns of up to 1024. The return codes follow createMCU_StateTable.
        MySqlCommand command = new MySqlCommand("create table device_event_table(mac varchar(50), date_time datetime, site_id varchar(50), event1 varchar(1024), event2 varchar(1024), event3 varchar(1024), primary key(mac, date_time))", DatabaseConnection);
        try
        {
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    // Truncate a DeviceEventTable
    // Return 0 Action is normal, others is error
    public byte truncateDeviceEventTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Empties device_event_table; the return codes follow truncateMCU_StateTable.
        MySqlCommand command = new MySqlCommand("truncate table device_event_table", DatabaseConnection);
        try
        {
            result = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
}

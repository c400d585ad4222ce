//******************************************************************
//資料庫操作標頭區
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Forms;


//MYSQL相關標頭
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.Common;

public partial class DatabaseOperationClass
{
    //MCU最後狀態
    //依照MCU MAC刪除MCU最後狀態資料
    public int deleteMCU_State(string mac, DateTime datatime)
    {
        // Result is the number of rows deleted. It stays 0 when there is no usable connection,
        // when the MAC is null or empty, or when the statement fails.
        int result = 0;

        // Every method in this class part starts with this guard. A missing connection returns the
        // method's default result at once, without touching the database.
        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // A connection found in the Closed state is closed again and the field is set to null.
            // Every later call on this object then takes the null branch above until a new
            // connection is assigned.
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // A null or empty MAC skips the delete entirely and returns 0, so an empty key never
        // reaches the WHERE clause.
        if (!(mac == null || mac == ""))
        {
            // Matches by MAC and exact timestamp, so only rows stamped at that second for that
            // device are removed.
            MySqlCommand deleteCommand = new MySqlCommand("delete from mcu_state_table where mac = @MAC and date_time = @DateTime", this.DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            // The time is sent as text in yyyy-MM-dd HH:mm:ss form, so any fraction of a second is
            // dropped. A time of 10:15:30.750 is sent as 10:15:30.
            deleteCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                // ExecuteNonQuery returns the count of deleted rows, which is passed straight back
                // to the caller.
                result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                // Only MySqlException is caught. It is written to the error log and turned into 0,
                // the same value as "nothing deleted". Other exception types reach the caller.
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }
    
    //依照時間移除MCU最後狀態上傳超過指定日期的資料
    public int deleteMCU_State(DateTime datatime, string mac)
    {
        // Same return rules as the overload above. This overload differs only by argument order
        // and by removing every older row for the MAC instead of one exact row.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }
        if (!(mac == null || mac == ""))
        {
            // Strict less-than keeps the row stamped exactly at the cutoff. For a cutoff of
            // 12:00:00, a row at 11:59:59 is deleted and a row at 12:00:00 stays.
            MySqlCommand deleteCommand = new MySqlCommand("delete from mcu_state_table where  date_time < @DateTime and mac = @MAC", this.DatabaseConnection);
            deleteCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //修改MCU最後狀態資料，由mac+date_time指定資料，回傳為修改筆數
    public int modifyMCU_State(string mac, DateTime datatime, MCU_StateClass datas)
    {
        // Returns the row count the update reports, so 0 means no row had the given MAC and time,
        // or the update failed, or there was no connection.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // A null data object skips the update and returns 0.
        if(datas != null)
        {
            try
            {
                // The row is located by the old key (@MAC_Address0, @DateTime0), and every column,
                // the key included, is overwritten from datas. This call can therefore also move a
                // record to a new MAC or time.
                MySqlCommand modifyCommand = new MySqlCommand("update mcu_state_table set mac = @MAC_Address, date_time = @DateTime, version = @Version, state1 = @State1, state2 = @State2, state3 = @State3 where mac = @MAC_Address0 and date_time = @DateTime0", this.DatabaseConnection);
                modifyCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value     = datas.MAC_Address;
                // Unlike the deletes and queries, the times in this update are bound as DateTime
                // parameters rather than formatted strings.
                modifyCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value          = datas.DateTime;
                modifyCommand.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value         = datas.Version;
                // State must hold at least three entries. An index error is not a MySqlException,
                // so it is not caught by this method.
                modifyCommand.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value        = datas.State[0];
                modifyCommand.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value        = datas.State[1];
                modifyCommand.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value        = datas.State[2];

                modifyCommand.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value    = mac;
                modifyCommand.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value          = datatime;

                result = modifyCommand.ExecuteNonQuery();
            }
            catch(MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }
    
    //查詢MCU最後狀態資料，由mac+date_time指定資料
    public int queryMCU_State(string mac, DateTime datatime, ref MCU_StateClass datas)
    {
        // Result becomes 1 when a matching row was copied into datas, otherwise it stays 0.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {

            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // The caller must pass an existing object, which is filled in place. Passing null skips
        // the query and returns 0.
        if(datas != null)
        {
            // Only the first row read is used, even if more than one row matches.
            MySqlCommand queryCommand = new MySqlCommand(
                @"select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC and date_time = @DateTime order by date_time ASC"
                , this.DatabaseConnection);
            queryCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            // The lookup time is truncated to whole seconds in the same text form the deletes use.
            queryCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                if (queryDataReader.Read())
                {
                    // MAC and time are read without a null check. The other three columns are
                    // copied only when they are not NULL.
                    datas.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    datas.DateTime = queryDataReader.GetDateTime(1);
                    // A NULL column leaves the matching field of datas as it was, so values from
                    // an earlier use of the same object can survive the call.
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        datas.Version = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        datas.State[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        datas.State[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        datas.State[2] = queryDataReader.GetString(5);
                    }
                    // At most one row is read, so the result ends as 1 on a hit.
                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                // On a database error the result is reset to 0, even if some fields of datas were
                // already overwritten.
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //查詢MCU最後狀態資料，回傳為查詢到的資料筆數
    public int queryMCU_State(ref List<MCU_StateClass> struct_class_list)
    {
        // Result counts the rows appended by this call, not the final length of the list.
        int result = 0;

        // A fresh object is created for every row, so list entries never share an instance.
        MCU_StateClass addition_struct_class = null;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // A null list skips the query and returns 0.
        if (struct_class_list != null)
        {
            // There is no filter and no order clause, so every row of the table is read in
            // whatever order the server returns.
            MySqlCommand queryCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table"
                                                          , this.DatabaseConnection);
            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                while (queryDataReader.Read())
                {
                    addition_struct_class = new MCU_StateClass();

                    addition_struct_class.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    addition_struct_class.DateTime = queryDataReader.GetDateTime(1);
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        addition_struct_class.Version = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        addition_struct_class.State[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        addition_struct_class.State[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        addition_struct_class.State[2] = queryDataReader.GetString(5);
                    }

                    // Rows are appended and existing entries are kept. With 2 entries already in
                    // the list and 3 rows read, the list holds 5 and the method returns 3.
                    struct_class_list.Add(addition_struct_class);

                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                // An error during reading leaves the rows already added in the list, while the
                // return value becomes 0.
                result = 0;
            }
        }

        return result;
    }

    //查詢MCU最後狀態資料，回傳為查詢到的資料筆數
    public int queryMCU_State(string mac, ref List<MCU_StateClass> struct_class_list)
    {
        // Same behaviour as the unfiltered list query, limited to one MAC.
        int result = 0;

        MCU_StateClass addition_struct_class = null;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        if (struct_class_list != null)
        {
            // This query has no order clause, so rows for the MAC come back in server order,
            // unlike the time-range overload below.
            MySqlCommand queryCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC"
                                                          , this.DatabaseConnection);
            // The MAC is bound as given, with no empty check like the one in the deletes.
            queryCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                while (queryDataReader.Read())
                {
                    addition_struct_class = new MCU_StateClass();

                    addition_struct_class.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    addition_struct_class.DateTime = queryDataReader.GetDateTime(1);
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        addition_struct_class.Version = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        addition_struct_class.State[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        addition_struct_class.State[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        addition_struct_class.State[2] = queryDataReader.GetString(5);
                    }

                    struct_class_list.Add(addition_struct_class);

                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //查詢MCU最後狀態資料，查詢某div顯示器在時間範圍之間的狀態資料清單，回傳為查詢到的資料筆數
    public int queryMCU_State(string mac, ref List<MCU_StateClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Result counts the rows appended for the MAC inside the time range.
        int result = 0;

        MCU_StateClass addition_struct_class = null;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        if (struct_class_list != null)
        {
            // BETWEEN includes both ends, and rows come back oldest first. For 08:00:00 to
            // 09:00:00, rows at exactly 08:00:00 and 09:00:00 are both returned.
            MySqlCommand queryCommand = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC and date_time between @StartTime and @EndTime order by date_time ASC"
                                                          , this.DatabaseConnection);
            queryCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            queryCommand.Parameters.Add("@StartTime", MySqlDbType.VarChar).Value = start_time.ToString("yyyy-MM-dd HH:mm:ss");
            // Both bounds are truncated to whole seconds as text. If start_time is later than
            // end_time, BETWEEN matches nothing and 0 is returned.
            queryCommand.Parameters.Add("@EndTime", MySqlDbType.VarChar).Value = end_time.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                while (queryDataReader.Read())
                {
                    addition_struct_class = new MCU_StateClass();

                    addition_struct_class.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    addition_struct_class.DateTime = queryDataReader.GetDateTime(1);
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        addition_struct_class.Version = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        addition_struct_class.State[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        addition_struct_class.State[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        addition_struct_class.State[2] = queryDataReader.GetString(5);
                    }

                    // Appended in ascending time order, after any entries the caller already had
                    // in the list.
                    struct_class_list.Add(addition_struct_class);

                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                // As in the other list queries, rows read before the error remain in the list
                // while 0 is returned.
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Runs caller-supplied SQL text and reports only success or failure, not the affected row
    /// count.
    /// </summary>
    public string executeNonQuery(string command)
    {
        // There is no connection here, so a fixed message is returned instead of the null success
        // value.
        if (this.DatabaseConnection == null)
        {
            return "Database conection is null!";
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return "Database conection close!";
        }

        // The command string is passed unchanged with no parameters, so any values must already be
        // written into the text.
        MySqlCommand queryCommand = new MySqlCommand(command, this.DatabaseConnection);
        try
        {
            // The affected row count is discarded. Success is signalled only by the null return
            // below.
            _ = queryCommand.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            this.printfDatabaseErrorDiary(ex.ToString());
            // On failure the full exception text is returned. Any non-null return means the
            // statement did not complete.
            return ex.ToString();
        }
        // null is the success signal for this method.
        return null;
    }

    /// <summary>
    /// Runs caller-supplied SQL and returns the first column of the first row as a string.
    /// </summary>
    public string executeQuery(string command)
    {
        // The empty string is the result for no rows, a NULL first value, or a database error.
        string result = "";

        if (this.DatabaseConnection == null)
        {
            return "Database conection is null!";
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return "Database conection close!";
        }

        MySqlCommand queryCommand = new MySqlCommand(command, this.DatabaseConnection);
        try
        {
            // The using block disposes the reader even when reading throws.
            using (MySqlDataReader queryDataReader = queryCommand.ExecuteReader()) //query
            {
                // Further rows and columns are ignored. For a result set of (5, 'x') then (7,
                // 'y'), the method returns "5".
                if (queryDataReader.Read() && queryDataReader.IsDBNull(0) == false)
                {
                    result = queryDataReader.GetString(0);
                }
                queryDataReader.Close();
            }
        }
        catch (MySqlException e)
        {
            // The error is logged but not returned, unlike in executeNonQuery, so the caller only
            // sees the empty string.
            this.printfDatabaseErrorDiary(e.ToString());
        }

        return result;
    }

    //裝置事件相關資料庫***************************************************
    //創建TableData
    public byte createDeviceEventTable()
    {
        // Result codes: 1 for no connection, 2 for a database error, otherwise the statement's
        // affected row count cast to byte.
        byte result = 1;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        { 
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }
        
        // The primary key on (mac, date_time) allows one event row per device per second, so a
        // second insert with the same pair fails. Event columns are 1024 characters, matching the
        // parameter sizes bound in add and modify.
        MySqlCommand createCommand = new MySqlCommand("create table device_event_table(mac varchar(50), date_time datetime, site_id varchar(50), event1 varchar(1024), event2 varchar(1024), event3 varchar(1024), primary key(mac, date_time))", this.DatabaseConnection);
        try
        {
            // A CREATE statement reports no affected rows, so success normally comes back as 0.
            result = (byte)createCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            this.printfDatabaseErrorDiary(e.ToString());
            // Creating the table when it already exists raises a MySqlException. That case is
            // logged and reported as 2.
            result = 2;
        }

        return result;
    }

    //清空Table
    public byte truncateDeviceEventTable()
    {
        // Same codes as createDeviceEventTable: 1 for no connection, 2 for an error, otherwise the
        // cast row count.
        byte result = 1;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // Removes every row of the event table but keeps its definition.
        MySqlCommand truncateCommand = new MySqlCommand("truncate table device_event_table", this.DatabaseConnection);
        try
        {
            // TRUNCATE reports no affected rows, so success normally comes back as 0.
            result = (byte)truncateCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            this.printfDatabaseErrorDiary(e.ToString());
            result = 2;
        }

        return result;
    }

    //是否存在Table
    public byte isDeviceEventTable()
    {
        // Returns 0 when the table exists, 1 when it does not or there is no connection, and 2 on
        // a database error.
        byte result = 1;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // In LIKE the underscore matches any single character, so this pattern can also match a
        // similarly named table. The exact comparison below filters such matches out.
        MySqlCommand isTableCommand = new MySqlCommand(@"show tables like 'device_event_table'", this.DatabaseConnection);
        try
        {
            MySqlDataReader isTableDataReader = isTableCommand.ExecuteReader(); //query
            if (isTableDataReader.Read())
            {
                // Only the first returned name is checked. An exact match sets 0; anything else
                // leaves 1.
                if ((isTableDataReader.IsDBNull(0) == false) && isTableDataReader.GetString(0) == "device_event_table")
                {
                    result = 0;
                }
            }

            // The reader is closed before the method returns so the connection can run the next
            // command.
            isTableDataReader.Close();
        }
        catch (MySqlException e)
        {
            this.printfDatabaseErrorDiary(e.ToString());
            result = 2;
        }

        return result;
    }

    //新增DeviceEvent資料
    public byte addDeviceEvent(DeviceEventClass datas)
    {
        // Codes: 0 when exactly one row was inserted, 1 for no connection or null data, 2 for any
        // other row count, and 3 for a database error such as a duplicate (mac, date_time).
        byte result = 1;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // Null data falls through and returns 1, the same code as a missing connection.
        if (datas != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES in an insert.
            MySqlCommand addCommand = new MySqlCommand("insert into device_event_table (mac, date_time, site_id, event1, event2, event3) value(@MAC_Address,@DateTime,@SiteID,@Event1,@Event2,@Event3)", this.DatabaseConnection);

            addCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value  = datas.MAC_Address;
            addCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value       = datas.DateTime;
            addCommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value       = datas.SiteID;
            // Event needs at least three entries. These bindings sit outside the try, and an index
            // error is not caught by this method.
            addCommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 1024).Value     = datas.Event[0];
            addCommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 1024).Value     = datas.Event[1];
            addCommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 1024).Value     = datas.Event[2];
            try
            {
                if (addCommand.ExecuteNonQuery() == 1) { result = 0; }
                else { result = 2; } //寫入時候失敗
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 3; //程式內部錯誤
            }
        }

        return result;
    }

    ////刪除DeviceEvent資料，同MAC
    public int deleteDeviceEvent(string mac)
    {
        // Result is the number of rows deleted, or 0 for no connection, an empty MAC, or an error.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // Only the empty string is rejected here. The MAC-and-time deletes also reject null.
        if (mac != "" )
        {
            // Removes every event of one device, at any time.
            MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where mac = @MAC", this.DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    ////刪除DeviceEvent資料，同DateTime
    public int deleteDeviceEvent(DateTime datatime)
    {
        // Result is the number of rows deleted, or 0 for no connection or an error.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // There is no MAC filter, so this removes the events of every device stamped at that exact
        // second.
        MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where date_time = @DateTime", this.DatabaseConnection);
        deleteCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");

        try
        {
            result = deleteCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            this.printfDatabaseErrorDiary(e.ToString());
            result = 0;
        }

        return result;
    }

    //刪除DeviceEvent資料，同MAC+DateTime
    public int deleteDeviceEvent(string mac, DateTime datatime)
    {
        // Same rules as the MCU state delete with MAC and time: one exact key, with 0 for an empty
        // or null MAC.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        if (!(mac == null || mac == ""))
        {
            MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where mac = @MAC and date_time = @DateTime", this.DatabaseConnection);
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            deleteCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //依照時間移除裝置事件上傳超過指定日期的資料
    public int deleteDeviceEvent(DateTime datatime, string mac)
    {
        // Removes events of one device older than the cutoff, using the same strict less-than as
        // the MCU state overload.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }
        if (!(mac == null || mac == ""))
        {
            // A row stamped exactly at the cutoff stays. Rows of other devices are never touched.
            MySqlCommand deleteCommand = new MySqlCommand("delete from device_event_table where  date_time < @DateTime and mac = @MAC", this.DatabaseConnection);
            deleteCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");
            deleteCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            try
            {
                result = deleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //修改DeviceEvent資料
    public int modifyDeviceEvent(string mac, DateTime datatime, DeviceEventClass datas)
    {
        // Returns the updated row count, which is 0 on no match, null data, no connection, or a
        // database error.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        if (datas != null)
        {
            try
            {
                // Uses the same old-key/new-values pattern as modifyMCU_State, so it can move an
                // event to a new MAC or time. If the new pair already belongs to another row, the
                // primary key makes the update throw a MySqlException, which is logged and
                // returned as 0.
                MySqlCommand modifyCommand = new MySqlCommand("update device_event_table set mac = @MAC_Address, date_time = @DateTime, site_id = @SiteID, event1 = @Event1, event2 = @Event2, event3 = @Event3 where mac = @MAC_Address0 and date_time = @DateTime0", this.DatabaseConnection);
                modifyCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value  = datas.MAC_Address;
                modifyCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value       = datas.DateTime;
                modifyCommand.Parameters.Add("@SiteID", MySqlDbType.VarChar, 50).Value       = datas.SiteID;
                // Event needs three entries. An index error here is not a MySqlException, so this
                // method does not catch it.
                modifyCommand.Parameters.Add("@Event1", MySqlDbType.VarChar, 1024).Value     = datas.Event[0];
                modifyCommand.Parameters.Add("@Event2", MySqlDbType.VarChar, 1024).Value     = datas.Event[1];
                modifyCommand.Parameters.Add("@Event3", MySqlDbType.VarChar, 1024).Value     = datas.Event[2];

                modifyCommand.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value    = mac;
                // The old key is bound as DateTime, so it matches the stored second the same way
                // the insert wrote it.
                modifyCommand.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value          = datatime;

                result = modifyCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //查詢DeviceEvent資料
    public int queryDeviceEvent(string mac, DateTime datatime, ref DeviceEventClass datas)
    {
        // Result becomes 1 when a matching event was copied into datas, otherwise it stays 0.
        int result = 0;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {

            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        // The caller must supply an existing object, which is filled in place. Passing null skips
        // the query.
        if (datas != null)
        {
            MySqlCommand queryCommand = new MySqlCommand(
                @"select mac, date_time, site_id, event1, event2, event3 from device_event_table where mac = @MAC_Address and date_time = @DateTime order by date_time ASC"
                , this.DatabaseConnection);

            queryCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value  = mac;
            // The lookup time is sent as whole-second text, like the other exact-key queries.
            queryCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value       = datatime.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                if (queryDataReader.Read())
                {
                    datas.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    datas.DateTime = queryDataReader.GetDateTime(1);
                    // NULL columns leave the earlier values in datas unchanged.
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        datas.SiteID = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        datas.Event[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        datas.Event[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        datas.Event[2] = queryDataReader.GetString(5);
                    }
                    // At most one row is read, so the result ends as 1 on a hit.
                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                result = 0;
            }
        }

        return result;
    }

    //查詢DeviceEvent資料
    public int queryDeviceEvent(ref List<DeviceEventClass> struct_class_list)
    {
        // Result counts the event rows appended by this call.
        int result = 0;

        DeviceEventClass addition_struct_class = null;

        if (this.DatabaseConnection == null)
        {
            return result;
        }
        else if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return result;
        }

        if (struct_class_list != null)
        {
            // Reads the whole event table with no filter and no order clause.
            MySqlCommand queryCommand = new MySqlCommand("select mac, date_time, site_id, event1, event2, event3 from device_event_table"
                                                          , this.DatabaseConnection);
            try
            {
                MySqlDataReader queryDataReader = queryCommand.ExecuteReader(); //query
                /*Excute querycommand here...*/
                while (queryDataReader.Read())
                {
                    // A new object per row keeps list entries independent of each other.
                    addition_struct_class = new DeviceEventClass();

                    addition_struct_class.MAC_Address = queryDataReader.GetString(0);
                    queryDataReader.GetDateTime(1);
                    addition_struct_class.DateTime = queryDataReader.GetDateTime(1);
                    if (queryDataReader.IsDBNull(2) == false)
                    {
                        addition_struct_class.SiteID = queryDataReader.GetString(2);
                    }
                    if (queryDataReader.IsDBNull(3) == false)
                    {
                        addition_struct_class.Event[0] = queryDataReader.GetString(3);
                    }
                    if (queryDataReader.IsDBNull(4) == false)
                    {
                        addition_struct_class.Event[1] = queryDataReader.GetString(4);
                    }
                    if (queryDataReader.IsDBNull(5) == false)
                    {
                        addition_struct_class.Event[2] = queryDataReader.GetString(5);
                    }

                    // Appends to the caller's list without clearing it first.
                    struct_class_list.Add(addition_struct_class);

                    result++;
                }
                queryDataReader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                // Rows added before an error stay in the list, even though 0 is returned.
                result = 0;
            }
        }

        return result;
    }
}

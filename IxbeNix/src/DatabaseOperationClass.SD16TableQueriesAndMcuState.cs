/*
 * Reads sensor rows from numbered sd16_N_table tables for one MAC address, and creates, empties,
 * checks, inserts into and deletes from mcu_state_table. Every method uses the shared
 * DatabaseConnection field and starts with the same guard, which gives up early when the field is
 * null and nulls the field when the connection reports Closed. The six query overloads build the
 * same 104-column select list and copy each row by column position. They differ in where results
 * go (a caller-sized array, a growing list or one record) and in how rows are filtered and
 * ordered. Query methods return a row count that is 0 on any failure, while the mcu_state_table
 * methods return byte status codes or deleted-row counts.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    #region OPTHER

    //查詢SD16Tablex的資料
    public int querySD16TablexData(int table_num, string mac, ref SD16TablexClass[] struct_class_array, DateTime start_time, DateTime end_time)
    {
        // int_return counts filled array slots and is also the return value. It stays 0 for a null
        // connection, a closed connection, a null mac or a caught MySqlException, so callers
        // cannot tell these cases from an empty result.
        int int_return = 0;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // When the shared connection reports Closed it is closed again and the field is set to
            // null. After that, this and every other method here take the early null return until
            // DatabaseConnection is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            // Starts as null so the finally block can tell whether ExecuteReader ever produced a
            // reader.
            MySqlDataReader mysqlDataReader = null;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            // The reader below depends on this fixed column order: eight leading columns at
            // ordinals 0–7, then six groups of 16 columns, 104 columns in all.
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            // Each loop appends ", name_1" through ", name_16". Together the loops place
            // zone_description at ordinals 8–23, voltage at 24–39, current at 40–55, power at
            // 56–71, fai_state at 72–87 and zone_status at 88–103.
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // The table name comes from table_num, so 3 gives sd16_3_table. Both bounds are
            // written as yyyy-MM-dd HH:mm:ss text, which drops fractions of a second. BETWEEN
            // includes rows exactly at start_time and at end_time, and rows arrive oldest first.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "'" + " order by date_time ASC";

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            // Only the MAC is sent as a typed VarChar(50) parameter; the table number and
            // timestamps are already part of the command text.
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                // Every matching row is read, even after the array is full.
                while (mysqlDataReader.Read())
                {
                    // Once int_return reaches the array length, the remaining rows are read but
                    // discarded, so the result never exceeds struct_class_array.Length. For
                    // example, a 10-slot array and 25 matching rows give 10, filled with the 10
                    // oldest rows.
                    if (int_return >= struct_class_array.Length) ;
                    else
                    {
                        // Writes into existing elements. Each slot must already be a non-null
                        // SD16TablexClass whose Event holds at least two entries and whose six
                        // per-zone arrays hold at least 16 each.
                        struct_class_array[int_return].MAC_Address = mysqlDataReader.GetString(0);
                        mysqlDataReader.GetDateTime(1);
                        struct_class_array[int_return].DateTime = mysqlDataReader.GetDateTime(1);
                        struct_class_array[int_return].Version = mysqlDataReader.GetString(2);
                        struct_class_array[int_return].State = mysqlDataReader.GetString(3);
                        struct_class_array[int_return].Temperature = mysqlDataReader.GetString(4);
                        struct_class_array[int_return].Humidity = mysqlDataReader.GetString(5);
                        struct_class_array[int_return].Event[0] = mysqlDataReader.GetString(6);
                        struct_class_array[int_return].Event[1] = mysqlDataReader.GetString(7);
                        // Ordinal 8 is zone_description_1. int_item then advances by one per read
                        // across the six loops and ends at 104 after zone_status_16, matching the
                        // select list order.
                        int_item = 8;
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Voltage[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Current[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Power[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].FAI_State[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].ZoneStatus[i] = mysqlDataReader.GetString(int_item++);
                        // Increments only after a slot is filled, so the count is also the next
                        // free index.
                        int_return++;
                    }
                } //end while
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                // Only MySqlException is caught and logged through printfDatabaseErrorDiary. Any
                // other exception leaves the method after finally has run.
                printfDatabaseErrorDiary(error_report.ToString());
                // A database error resets the count to 0, even if some slots were filled before
                // the failure.
                int_return = 0;
            } //end catch
            finally
            {
                // Closes the reader when an exception skipped the Close above. The IsClosed check
                // avoids closing it a second time.
                if (mysqlDataReader != null && !mysqlDataReader.IsClosed)
                    mysqlDataReader.Close();
            }
        } //end else

        //回傳結果
        return int_return;
    }

    //查詢SD16Tablex的資料
    public int querySD16TablexData(int table_num, string mac, ref List<SD16TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Returns only the number of rows this call appended. Items already in struct_class_list
        // are kept and are not counted.
        int int_return = 0;
        SD16TablexClass struct_class = null;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // Same closed-connection handling as the array overload: the field is nulled so later
            // calls return early.
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            MySqlDataReader mysqlDataReader;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // Same table name, time window and oldest-first order as the array overload with a
            // time range.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "'" + " order by date_time ASC";

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                while (mysqlDataReader.Read())
                {
                    // Creates a new instance for each row. This relies on the SD16TablexClass
                    // constructor allocating Event and the six 16-slot arrays, because they are
                    // written by index below.
                    struct_class = new SD16TablexClass();

                    struct_class.MAC_Address = mysqlDataReader.GetString(0);
                    mysqlDataReader.GetDateTime(1);
                    struct_class.DateTime = mysqlDataReader.GetDateTime(1);
                    struct_class.Version = mysqlDataReader.GetString(2);
                    struct_class.State = mysqlDataReader.GetString(3);
                    struct_class.Temperature = mysqlDataReader.GetString(4);
                    struct_class.Humidity = mysqlDataReader.GetString(5);
                    struct_class.Event[0] = mysqlDataReader.GetString(6);
                    struct_class.Event[1] = mysqlDataReader.GetString(7);
                    // Column ordinals start at 8 and end at 103, as laid out in the select list.
                    int_item = 8;
                    for (int i = 0; i < 16; i++) struct_class.ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Voltage[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Current[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Power[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.FAI_State[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.ZoneStatus[i] = mysqlDataReader.GetString(int_item++);

                    // Unlike the array overload there is no capacity limit, so every matching row
                    // is appended.
                    struct_class_list.Add(struct_class);
                    int_return++;
                } //end while
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                // The count is reset to 0 on a database error.
                int_return = 0;
            } //end catch
        } //end else

        //回傳結果
        return int_return;
    }
    //查詢SD16Tablex的資料
    public int querySD16TablexData(int table_num, string mac, string sort, ref SD16TablexClass[] struct_class_array)
    {
        // Same return rules as the time-range array overload, plus 0 when sort is rejected.
        int int_return = 0;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        // sort is pasted into the SQL text, so only the exact strings "ASC" and "DESC" are
        // accepted. Anything else, such as lowercase "asc", an empty string or null, returns 0
        // without touching the database.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            MySqlDataReader mysqlDataReader;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // There is no date filter here: every row for the MAC in sd16_<table_num>_table is
            // selected and ordered by date_time in the chosen direction. With "DESC" and a 5-slot
            // array, the five newest rows fill the slots.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC" + " order by date_time " + sort;

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                while (mysqlDataReader.Read())
                {
                    // The array length caps the result as in the first overload; any extra rows
                    // are read and dropped.
                    if (int_return >= struct_class_array.Length) ;
                    else
                    {
                        // Each slot must already hold an initialized SD16TablexClass with its
                        // arrays allocated.
                        struct_class_array[int_return].MAC_Address = mysqlDataReader.GetString(0);
                        mysqlDataReader.GetDateTime(1);
                        struct_class_array[int_return].DateTime = mysqlDataReader.GetDateTime(1);
                        struct_class_array[int_return].Version = mysqlDataReader.GetString(2);
                        struct_class_array[int_return].State = mysqlDataReader.GetString(3);
                        struct_class_array[int_return].Temperature = mysqlDataReader.GetString(4);
                        struct_class_array[int_return].Humidity = mysqlDataReader.GetString(5);
                        struct_class_array[int_return].Event[0] = mysqlDataReader.GetString(6);
                        struct_class_array[int_return].Event[1] = mysqlDataReader.GetString(7);
                        int_item = 8;
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Voltage[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Current[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].Power[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].FAI_State[i] = mysqlDataReader.GetString(int_item++);
                        for (int i = 0; i < 16; i++) struct_class_array[int_return].ZoneStatus[i] = mysqlDataReader.GetString(int_item++);
                        int_return++;
                    }
                } //end while
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                int_return = 0;
            } //end catch
        } //end else

        //回傳結果
        return int_return;
    }

    //查詢SD16Tablex的資料
    public int querySD16TablexData(int table_num, string mac, string sort, ref List<SD16TablexClass> struct_class_list)
    {
        // Returns the number of rows appended. Rows are ordered by sort and have no date filter.
        int int_return = 0;
        SD16TablexClass struct_class = null;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        // Same whitelist check: only exact "ASC" or "DESC" reaches the query text.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            MySqlDataReader mysqlDataReader;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // Selects the whole history for this MAC, with no date bounds, so the list can grow as
            // large as the table.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC" + " order by date_time " + sort;

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                while (mysqlDataReader.Read())
                {
                    // A fresh record for each row; the constructor must provide the indexed
                    // arrays.
                    struct_class = new SD16TablexClass();

                    struct_class.MAC_Address = mysqlDataReader.GetString(0);
                    mysqlDataReader.GetDateTime(1);
                    struct_class.DateTime = mysqlDataReader.GetDateTime(1);
                    struct_class.Version = mysqlDataReader.GetString(2);
                    struct_class.State = mysqlDataReader.GetString(3);
                    struct_class.Temperature = mysqlDataReader.GetString(4);
                    struct_class.Humidity = mysqlDataReader.GetString(5);
                    struct_class.Event[0] = mysqlDataReader.GetString(6);
                    struct_class.Event[1] = mysqlDataReader.GetString(7);
                    int_item = 8;
                    for (int i = 0; i < 16; i++) struct_class.ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Voltage[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Current[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Power[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.FAI_State[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.ZoneStatus[i] = mysqlDataReader.GetString(int_item++);

                    // Rows are appended in date_time order in the chosen direction.
                    struct_class_list.Add(struct_class);
                    int_return++;
                } //end while
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                int_return = 0;
            } //end catch
        } //end else

        //回傳結果
        return int_return;
    }

    //查詢SD16Tablex指定DateTime的資料
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, ref SD16TablexClass struct_class)
    {
        // Returns 1 when a row was copied into struct_class and 0 otherwise, including when
        // nothing matches. On no match, struct_class is left unchanged.
        int int_return = 0;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            MySqlDataReader mysqlDataReader;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // Matches date_time exactly at the second given by datatime. Its fractional part is
            // dropped by the format, so two values that differ only in milliseconds select the
            // same rows.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'" + " order by date_time ASC";

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                // Only the first row is used; any further matching rows are ignored.
                if (mysqlDataReader.Read())
                {
                    // Fields are overwritten in place, so struct_class must be non-null and have
                    // Event and the six per-zone arrays already sized.
                    struct_class.MAC_Address = mysqlDataReader.GetString(0);
                    mysqlDataReader.GetDateTime(1);
                    struct_class.DateTime = mysqlDataReader.GetDateTime(1);
                    struct_class.Version = mysqlDataReader.GetString(2);
                    struct_class.State = mysqlDataReader.GetString(3);
                    struct_class.Temperature = mysqlDataReader.GetString(4);
                    struct_class.Humidity = mysqlDataReader.GetString(5);
                    struct_class.Event[0] = mysqlDataReader.GetString(6);
                    struct_class.Event[1] = mysqlDataReader.GetString(7);
                    int_item = 8;
                    for (int i = 0; i < 16; i++) struct_class.ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Voltage[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Current[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Power[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.FAI_State[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.ZoneStatus[i] = mysqlDataReader.GetString(int_item++);
                    int_return++;
                } //end if
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                int_return = 0;
            } //end catch
        } //end else

        //回傳結果
        return int_return;
    }

    //查詢SD16Tablex指定DateTime的資料
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD16TablexClass struct_class)
    {
        // Returns 1 for a copied row and 0 for no match, a rejected sort, a null mac, no
        // connection or a database error.
        int int_return = 0;

        //判斷有無使用
        if (DatabaseConnection == null)
            return int_return;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return int_return;
        }

        // sort is pasted into the SQL text, so only exact "ASC" or "DESC" is accepted; anything
        // else returns 0.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return int_return;
        }

        //確認參數正確性
        if (mac == null) ;
        else
        {
            string c_mysql;
            MySqlCommand mysqlCommand;
            MySqlDataReader mysqlDataReader;
            int int_item;

            //加入查詢用的SQL語句
            c_mysql = "select ";
            c_mysql += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++) c_mysql += ", zone_description_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", voltage_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", current_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", power_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", fai_state_" + (i + 1);
            for (int i = 0; i < 16; i++) c_mysql += ", zone_status_" + (i + 1);
            // The order only matters when several rows share this MAC and timestamp, because it
            // decides which one is read first.
            c_mysql += " from sd16_" + table_num + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'" + " order by date_time " + sort;

            //加入資訊
            mysqlCommand = new MySqlCommand(c_mysql, DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int_item = 0;

            //執行查詢命令
            try
            {
                mysqlDataReader = mysqlCommand.ExecuteReader();
                // Only the first row is copied; the rest are left unread before the reader is
                // closed.
                if (mysqlDataReader.Read())
                {
                    struct_class.MAC_Address = mysqlDataReader.GetString(0);
                    mysqlDataReader.GetDateTime(1);
                    struct_class.DateTime = mysqlDataReader.GetDateTime(1);
                    struct_class.Version = mysqlDataReader.GetString(2);
                    struct_class.State = mysqlDataReader.GetString(3);
                    struct_class.Temperature = mysqlDataReader.GetString(4);
                    struct_class.Humidity = mysqlDataReader.GetString(5);
                    struct_class.Event[0] = mysqlDataReader.GetString(6);
                    struct_class.Event[1] = mysqlDataReader.GetString(7);
                    int_item = 8;
                    for (int i = 0; i < 16; i++) struct_class.ZoneDescription[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Voltage[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Current[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.Power[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.FAI_State[i] = mysqlDataReader.GetString(int_item++);
                    for (int i = 0; i < 16; i++) struct_class.ZoneStatus[i] = mysqlDataReader.GetString(int_item++);
                    int_return++;
                } //end if
                mysqlDataReader.Close();
            } //end try
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                int_return = 0;
            } //end catch
        } //end else

        //回傳結果
        return int_return;
    }

    #region MSM-E

    #region 創建MSM-E控制器的狀態表格

    //=====MSM-E控制器的狀態=====

    //創建MSM-E控制器的狀態表格
    public byte createMCU_StateTable()
    {
        // 0x01 means there is no usable connection and 0x02 means a MySqlException. Otherwise rc
        // holds the affected-row count that ExecuteNonQuery reports, cast to byte.
        byte rc = 0x01;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        // The composite primary key (mac, date_time) allows one state row per controller per
        // timestamp. A second insert with the same pair is rejected by the server.
        MySqlCommand mysqlCommand = new MySqlCommand("create table mcu_state_table(mac varchar(50), date_time datetime, version varchar(50), state1 varchar(1024), state2 varchar(1024), state3 varchar(1024), primary key(mac, date_time))", DatabaseConnection);

        try
        {
            // Success is signalled by the reported count rather than a fixed code. Creating a
            // table that already exists raises a MySqlException and gives 0x02.
            rc = (byte)mysqlCommand.ExecuteNonQuery();
        }
        catch (MySqlException error_report)
        {
            printfDatabaseErrorDiary(error_report.ToString());
            rc = 0x02;
        }
        return rc;
    }

    #endregion 創建MSM-E控制器的狀態表格

    #region 刪除MSM-E控制器的狀態表格

    //=====MSM-E控制器的狀態=====

    //刪除MSM-E控制器的狀態表格
    public byte truncateMCU_StateTable()
    {
        // Uses the same return codes as createMCU_StateTable.
        byte rc = 0x01;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        // TRUNCATE removes every row and keeps the table definition, so later inserts still work
        // without recreating the table.
        MySqlCommand mysqlCommand = new MySqlCommand("truncate table mcu_state_table", DatabaseConnection);

        try
        {
            // Success again yields whatever count the server reports, cast to byte; a failure such
            // as a missing table gives 0x02.
            rc = (byte)mysqlCommand.ExecuteNonQuery();
        }
        catch (MySqlException error_report)
        {
            printfDatabaseErrorDiary(error_report.ToString());
            rc = 0x02;
        }
        return rc;
    }

    #endregion 刪除MSM-E控制器的狀態表格

    #region 確認MSM-E控制器的狀態的表格

    //=====MSM-E控制器的狀態=====

    //確認MSM-E控制器的狀態的表格
    public byte isMCU_StateTable()
    {
        // 0x00 means the table exists, 0x01 means it is absent or there is no connection, and 0x02
        // means a MySqlException.
        byte rc = 0x01;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        // SHOW TABLES LIKE returns one row per matching name, so an absent table gives no rows and
        // rc stays 0x01. In LIKE, "_" matches any single character, which is why the name is
        // compared exactly below.
        MySqlCommand mysqlCommand = new MySqlCommand("show tables like 'mcu_state_table'", DatabaseConnection);

        try
        {
            MySqlDataReader mySqlDataReader = mysqlCommand.ExecuteReader();
            if (mySqlDataReader.Read())
            {
                // A DBNull first column leaves rc at 0x01.
                if (mySqlDataReader.IsDBNull(0) == true) ;
                else if (mySqlDataReader.GetString(0) == "mcu_state_table")
                    rc = 0x00;
            }
            // Closed only on the success path; the read result is already captured in rc.
            mySqlDataReader.Close();
        }
        catch (MySqlException error_report)
        {
            printfDatabaseErrorDiary(error_report.ToString());
            rc = 0x02;
        }
        return rc;
    }

    #endregion 確認MSM-E控制器的狀態的表格

    #region  新增MSM-E控制器狀態

    //=====MSM-E控制器的狀態=====

    //新增MSM-E控制器狀態
    public byte addMCU_State(MCU_StateClass datas)
    {
        // 0x00 means exactly one row was inserted, 0x01 means no connection or a null datas, 0x02
        // means an affected count other than 1, and 0x03 means a MySqlException, for example a
        // repeated mac and date_time pair.
        byte rc = 0x01;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        if (datas == null) ;
        else
        {
            MySqlCommand mysqlCommand = new MySqlCommand("insert into mcu_state_table (mac, date_time, version, state1, state2, state3) value(@MAC_Address,@DateTime,@Version,@State1,@State2,@State3)", DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
            // The timestamp is sent as a typed DateTime parameter, unlike the formatted text used
            // in the query and delete methods.
            mysqlCommand.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
            mysqlCommand.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
            // datas.State must hold at least three entries. State[0], State[1] and State[2] map to
            // the state1, state2 and state3 columns, each declared as up to 1024 characters.
            mysqlCommand.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value = datas.State[0];
            mysqlCommand.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value = datas.State[1];
            mysqlCommand.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value = datas.State[2];

            try
            {
                // A single-row insert is expected to report exactly 1, so any other count is
                // treated as a failure.
                if (mysqlCommand.ExecuteNonQuery() == 1)
                {
                    rc = 0x00;
                }
                else
                {
                    rc = 0x02;
                }
            }
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                rc = 0x03;
            }
        }
        return rc;
    }

    #endregion  新增MSM-E控制器狀態

    #region  刪除MSM-E控制器狀態

    //=====MSM-E控制器的狀態=====

    //刪除MSM-E控制器狀態
    public int deleteMCU_State(String mac)
    {
        // Returns the number of rows deleted. 0 also covers no connection, an empty mac and a
        // MySqlException, so it cannot be told apart from "no rows for this MAC".
        int rc = 0x00;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        // Only the empty string is skipped here; a null mac still goes on to build and run the
        // delete.
        if (mac == "") ;
        else
        {
            MySqlCommand mysqlCommand = new MySqlCommand("delete from mcu_state_table where mac = @MAC", DatabaseConnection);
            mysqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                // Removes every stored state for this MAC, across all of its timestamps.
                rc = mysqlCommand.ExecuteNonQuery();
            }
            catch (MySqlException error_report)
            {
                printfDatabaseErrorDiary(error_report.ToString());
                // Errors are logged and reported as 0 deleted rows.
                rc = 0x00;
            }
        }
        return rc;
    }

    //刪除MSM-E控制器狀態
    public int deleteMCU_State(DateTime datatime)
    {
        // Returns the number of rows deleted, or 0 for no connection or a database error.
        int rc = 0x00;

        //判斷有無使用
        if (DatabaseConnection == null)
            return rc;

        //確認實體是否關閉
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return rc;
        }

        // There is no MAC filter, so this deletes the rows of every controller stamped at that
        // exact second. The fractional part of datatime is dropped by the format.
        MySqlCommand mysqlCommand = new MySqlCommand("delete from mcu_state_table where date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'"  , DatabaseConnection);

        try
        {
            rc = mysqlCommand.ExecuteNonQuery();
        }
        catch (MySqlException error_report)
        {
            printfDatabaseErrorDiary(error_report.ToString());
            // A failed delete is logged and reported the same way as a delete that matched
            // nothing.
            rc = 0x00;
        }
        
        return rc;
    }

    #endregion  刪除MSM-E控制器狀態

    #endregion MSM-E

    #endregion OPTHER
}

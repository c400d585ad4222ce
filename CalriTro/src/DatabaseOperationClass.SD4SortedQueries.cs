/*
 * Reads SD4 records for one MAC address from a numbered table named sd4_<n>_table and copies each
 * row's 32 columns into SD4TablexClass objects. All three overloads run the same steps. They check
 * the shared DatabaseConnection and validate their inputs, then build the column list with loops
 * and run a query filtered on a parameterized MAC. Finally they map the columns back by position.
 * The first overload collects every matching row into a caller-supplied list; the other two fill
 * one caller-supplied object from the first row matching an exact timestamp. Each returns how many
 * rows it copied, and 0 covers no match, bad input, no usable connection or a MySQL error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Appends one new SD4TablexClass per matching row to struct_class_list, ordered by date_time
    /// in the given direction, and returns the number appended. The list is not cleared first, so
    /// entries from earlier calls stay ahead of the new ones.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, string sort, ref List<SD4TablexClass> struct_class_list)
    {
        int search_struct_cnt = 0;
        SD4TablexClass struct_class = null;
        
        if (DatabaseConnection == null)
        {
            return search_struct_cnt;
        }

        // A closed connection is closed again and dropped, so this call and every later one return
        // 0 at the null check above until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return search_struct_cnt;
        }

        // sort is pasted into the SQL text rather than bound as a parameter, so only the exact,
        // case-sensitive strings ASC and DESC are accepted; "asc" returns 0.
        if ((sort != "ASC") && (sort != "DESC"))
        {
            return search_struct_cnt;
        }

        // A null mac skips the query entirely and returns 0.
        if (mac != null)
        {
            string queryString = "select ";
            queryString += "mac, date_time, version, state, temperature, humidity, event1, event2";
            int struct_index;
            // The column list is 8 fixed columns followed by six groups of four numbered columns,
            // 32 in all; for example voltage_1 to voltage_4 come back at reader indexes 12 to 15.
            for (var a = 0; a < 4; a++) queryString += ", zone_description_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", voltage_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", current_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", power_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", fai_state_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", zone_status_" + (a + 1);
            // table_num is an int, so it can only add digits to the table name: 3 gives
            // sd4_3_table. The MAC value goes through the @mac parameter instead.
            queryString += " from sd4_" + table_num + "_table where mac = @mac order by date_time " + sort;

            using (var cmd = new MySqlCommand(queryString, DatabaseConnection))
            {
                cmd.Parameters.AddWithValue("@mac", mac);
                struct_index = 0;

                try
                {
                    using (var dr = cmd.ExecuteReader())
                    {
                    // 執行搜尋
                    while (dr.Read())
                    {
                        struct_class = new SD4TablexClass(); 
                        // Columns are read by position, so these reads must follow the select
                        // order built above; reordering either side shifts every value into the
                        // wrong field.
                        struct_class.MAC_Address = dr.GetString(0);
                        dr.GetDateTime(1);
                        struct_class.DateTime = dr.GetDateTime(1);
                        struct_class.Version = dr.GetString(2);
                        struct_class.State = dr.GetString(3);
                        struct_class.Temperature = dr.GetString(4);
                        struct_class.Humidity = dr.GetString(5);
                        struct_class.Event[0] = dr.GetString(6);
                        struct_class.Event[1] = dr.GetString(7);
                        // After the eight fixed columns the index walks 8 through 31: zone
                        // descriptions 8 to 11, voltages 12 to 15, currents 16 to 19, powers 20 to
                        // 23, FAI states 24 to 27, zone statuses 28 to 31.
                        struct_index = 8;
                        for (var a = 0; a < 4; a++) struct_class.ZoneDescription[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Voltage[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Current[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Power[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.FAI_State[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.ZoneStatus[a] = dr.GetString(struct_index++);
                        struct_class_list.Add(struct_class);
                        search_struct_cnt++;
                    }
                    dr.Close();
                    }
                }

                catch (MySqlException e)
                {
                    // Only MySqlException is caught: its text goes to printfDatabaseErrorDiary and
                    // the count becomes 0, but rows already appended to the list are not removed.
                    // Other exception types propagate to the caller.
                    printfDatabaseErrorDiary(e.ToString());
                    search_struct_cnt = 0;
                }
            }
        }
        return search_struct_cnt;
    }

    /// <summary>
    /// Fills the caller's existing struct_class from the row whose mac and date_time match exactly,
    /// and returns 1 if a row was found or 0 otherwise. struct_class must be non-null with its
    /// arrays allocated, as SD4TablexClass does on construction; when nothing matches it is left
    /// unchanged.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, DateTime datatime, ref SD4TablexClass struct_class)
    {
        int search_struct_cnt = 0;
        if (DatabaseConnection == null)
        {
            return search_struct_cnt;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return search_struct_cnt;
        }

        if (mac != null)
        {
            string queryString = "select ";
            queryString += "mac, date_time, version, state, temperature, humidity, event1, event2";
            int struct_index;
            for (var a = 0; a < 4; a++) queryString += ", zone_description_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", voltage_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", current_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", power_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", fai_state_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", zone_status_" + (a + 1);
            // The timestamp is written into the SQL as a literal with second precision, so
            // fractions of a second in datatime are dropped before matching; the ORDER BY only
            // decides which row comes first when several share that mac and second.
            queryString += " from sd4_" + table_num + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            using (var cmd = new MySqlCommand(queryString, DatabaseConnection))
            {
                cmd.Parameters.AddWithValue("@mac", mac);
                struct_index = 0;

                try
                {

                    using (var dr = cmd.ExecuteReader())
                    {
                    // 執行搜尋
                    if (dr.Read())
                    {
                        // Only the first returned row is copied; any further rows are ignored.
                        struct_class.MAC_Address = dr.GetString(0);
                        dr.GetDateTime(1);
                        struct_class.DateTime = dr.GetDateTime(1);
                        struct_class.Version = dr.GetString(2);
                        struct_class.State = dr.GetString(3);
                        struct_class.Temperature = dr.GetString(4);
                        struct_class.Humidity = dr.GetString(5);
                        struct_class.Event[0] = dr.GetString(6);
                        struct_class.Event[1] = dr.GetString(7);
                        struct_index = 8;
                        for (var a = 0; a < 4; a++) struct_class.ZoneDescription[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Voltage[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Current[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Power[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.FAI_State[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.ZoneStatus[a] = dr.GetString(struct_index++);
                        search_struct_cnt++;
                    }
                    dr.Close();
                    }
                }

                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());
                    search_struct_cnt = 0;
                }
            }
        }
        return search_struct_cnt;
    }

    /// <summary>
    /// Same as the exact-timestamp overload, but the caller picks the ORDER BY direction, which
    /// only changes which of several rows sharing the same mac and second gets copied. sort is
    /// checked the same way as in the list overload.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD4TablexClass struct_class)
    {
        int search_struct_cnt = 0;
        if (DatabaseConnection == null)
        {
            return search_struct_cnt;
        }
        
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return search_struct_cnt;
        }

        if ((sort != "ASC") && (sort != "DESC"))
        {
            return search_struct_cnt;
        }

        if (mac != null)
        {
            string queryString = "select ";
            queryString += "mac, date_time, version, state, temperature, humidity, event1, event2";
            int struct_index;
            for (var a = 0; a < 4; a++) queryString += ", zone_description_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", voltage_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", current_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", power_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", fai_state_" + (a + 1);
            for (var a = 0; a < 4; a++) queryString += ", zone_status_" + (a + 1);
            queryString += " from sd4_" + table_num + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

            using (var cmd = new MySqlCommand(queryString, DatabaseConnection))
            {
                cmd.Parameters.AddWithValue("@mac", mac);
                struct_index = 0;

                try
                {

                    using (var dr = cmd.ExecuteReader())
                    {
                    // 執行搜尋
                    if (dr.Read())
                    {
                        struct_class.MAC_Address = dr.GetString(0);
                        dr.GetDateTime(1);
                        struct_class.DateTime = dr.GetDateTime(1);
                        struct_class.Version = dr.GetString(2);
                        struct_class.State = dr.GetString(3);
                        struct_class.Temperature = dr.GetString(4);
                        struct_class.Humidity = dr.GetString(5);
                        struct_class.Event[0] = dr.GetString(6);
                        struct_class.Event[1] = dr.GetString(7);
                        struct_index = 8;
                        for (var a = 0; a < 4; a++) struct_class.ZoneDescription[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Voltage[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Current[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.Power[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.FAI_State[a] = dr.GetString(struct_index++);
                        for (var a = 0; a < 4; a++) struct_class.ZoneStatus[a] = dr.GetString(struct_index++);
                        search_struct_cnt++;
                    }
                    dr.Close();
                    }
                }

                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());
                    search_struct_cnt = 0;
                }
            }
        }
        return search_struct_cnt;
    }
}

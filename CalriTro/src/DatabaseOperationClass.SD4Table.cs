/*
 * Stores and reads device readings in MySQL tables named sd4_<n>_table, where the integer table
 * number picks the table, through a partial class whose other parts supply the shared
 * DatabaseConnection field and printfDatabaseErrorDiary. Each public method that runs a command
 * itself first checks that connection: a null one returns the method's failure value at once, and
 * a closed one is also set to null so later calls fail the same way. Inserts and selects use one
 * 32-column list: mac, date_time, six single-value fields and six groups of four numbered zone
 * columns. A MySqlException is caught, passed as text to printfDatabaseErrorDiary and turned into
 * a return code. The capped insert combines the others: it reads a MAC's rows oldest first,
 * deletes the oldest by MAC and timestamp, then inserts the new row.
 */
using CalriTro;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
public partial class DatabaseOperationClass
{
    /// <summary>
    /// 判断是否存在SD4TablexData表
    /// </summary>
    /// <returns>0：存在 1：不存在 2：失败</returns>
    public Byte isSD4TablexDataTable(int table_num)
    {
        // Starts at 1, so a missing or closed connection reports the same code as an absent table;
        // only a matching row turns it into 0, and a MySqlException into 2.
        Byte result = 1;

        if (DatabaseConnection == null) return result;

        // A closed connection is dropped by nulling the field, so this and every later call in
        // this class returns at the null check above until the field is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // The table number is an int, so the name is built by plain concatenation; for table_num 3
        // the statement is show tables like 'sd4_3_table'.
        string sql_cmd = "show tables like 'sd4_" + table_num + "_table'";
        MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
        try
        {
            MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
            // Only the first returned row is examined.
            if (MySQLReader.Read() == true)
            {
                // In a LIKE pattern the underscore matches any single character, so the pattern
                // could also match a differently spelled name; comparing the returned name exactly
                // with the same string limits the result to this one table.
                if (MySQLReader.IsDBNull(0) == false &&
                    MySQLReader.GetString(0) == "sd4_" + table_num + "_table")
                {
                    result = 0;
                }
            }
            MySQLReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }
        return result;
    }

    private static void addSD4TablexParameters(MySqlCommand MySQLCmd, string suffix, SD4TablexClass struct_data)
    {
        MySQLCmd.Parameters.AddWithValue("@mac" + suffix, struct_data.MAC_Address ?? "");
        MySQLCmd.Parameters.AddWithValue("@version" + suffix, struct_data.Version ?? "");
        MySQLCmd.Parameters.AddWithValue("@state" + suffix, struct_data.State ?? "");
        MySQLCmd.Parameters.AddWithValue("@temperature" + suffix, struct_data.Temperature ?? "");
        MySQLCmd.Parameters.AddWithValue("@humidity" + suffix, struct_data.Humidity ?? "");
        MySQLCmd.Parameters.AddWithValue("@event1" + suffix, struct_data.Event[0] ?? "");
        MySQLCmd.Parameters.AddWithValue("@event2" + suffix, struct_data.Event[1] ?? "");
        // Each pass binds all six fields of one zone, so parameters are added grouped by zone
        // while the SQL lists them grouped by field; this works because named parameters are
        // matched by name, not by position.
        for (int i = 0; i < 4; i++)
        {
            MySQLCmd.Parameters.AddWithValue("@zone_description_" + (i + 1) + suffix, struct_data.ZoneDescription[i] ?? "");
            MySQLCmd.Parameters.AddWithValue("@voltage_" + (i + 1) + suffix, struct_data.Voltage[i] ?? "");
            MySQLCmd.Parameters.AddWithValue("@current_" + (i + 1) + suffix, struct_data.Current[i] ?? "");
            MySQLCmd.Parameters.AddWithValue("@power_" + (i + 1) + suffix, struct_data.Power[i] ?? "");
            MySQLCmd.Parameters.AddWithValue("@fai_state_" + (i + 1) + suffix, struct_data.FAI_State[i] ?? "");
            MySQLCmd.Parameters.AddWithValue("@zone_status_" + (i + 1) + suffix, struct_data.ZoneStatus[i] ?? "");
        }
    }

    /// <summary>
    /// 添加一条SD4TablexData表记录
    /// </summary>
    public Byte addSD4TablexData(int table_num, SD4TablexClass struct_data)
    {
        // Codes: 1 for no usable connection or a null struct_data, 0 when exactly one row was
        // inserted, 2 for any other affected count, 3 when a MySqlException was raised.
        Byte result = 1;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (struct_data != null)
        {
            // The column list has 32 names: eight fixed ones, then six groups of four numbered
            // zone columns, each group written by its own loop so all four columns of one kind
            // stay together.
            String sql_cmd = "insert into sd4_" + table_num + "_table ";
            sql_cmd += "(";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += ")";

            // MySQL accepts value as a synonym for values. The placeholders must follow the same
            // order as the column list above, because the server pairs columns with values by
            // position.
            sql_cmd += " value(";
            sql_cmd += "@mac";
            // date_time is the only value written into the SQL text instead of being bound; it is
            // formatted to whole seconds, so any fractional part of the DateTime is lost.
            sql_cmd += ",'" + struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            sql_cmd += ",@version";
            sql_cmd += ",@state";
            sql_cmd += ",@temperature";
            sql_cmd += ",@humidity";
            sql_cmd += ",@event1";
            sql_cmd += ",@event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ",@zone_status_" + (i + 1);
            }
            sql_cmd += ")";

            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            // An empty suffix gives this single-row statement the bare names such as @mac and
            // @zone_status_4.
            addSD4TablexParameters(MySQLCmd, "", struct_data);

            try
            {
                // ExecuteNonQuery returns the affected row count; one inserted row gives 1.
                if (MySQLCmd.ExecuteNonQuery() == 1)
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

    /// <summary>
    /// 添加数组SD4TablexData表记录
    /// </summary>
    public Byte addSD4TablexData(int table_num, ref SD4TablexClass[] struct_arrary_data)
    {
        // Codes follow the single insert: 1 for no connection or a null array, 3 on a
        // MySqlException; the count check below chooses between 0 and 2.
        Byte result = 1;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (struct_arrary_data != null)
        {
            // All records go into one multi-row insert statement instead of one command per
            // record.
            String sql_cmd = "insert into sd4_" + table_num + "_table ";
            sql_cmd += "(";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += ")";

            // Each record adds one parenthesized tuple after this keyword, separated by commas;
            // with two records the text continues (@mac_0,...),(@mac_1,...).
            sql_cmd += " value";

            for (int i = 0; i < struct_arrary_data.Length; i++)
            {
                if (i > 0) { sql_cmd += ","; }

                // The suffix is the record's array index, for example _0 for the first, which
                // keeps placeholder names unique across tuples; the binding loop below must build
                // the same suffix.
                string suffix = "_" + i;
                sql_cmd += "(@mac" + suffix;
                // Each record's own DateTime is embedded as text, so records in one batch can
                // carry different timestamps.
                sql_cmd += ",'" + struct_arrary_data[i].DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                sql_cmd += ",@version" + suffix;
                sql_cmd += ",@state" + suffix;
                sql_cmd += ",@temperature" + suffix;
                sql_cmd += ",@humidity" + suffix;
                sql_cmd += ",@event1" + suffix;
                sql_cmd += ",@event2" + suffix;
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@zone_description_" + (j + 1) + suffix;
                }
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@voltage_" + (j + 1) + suffix;
                }
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@current_" + (j + 1) + suffix;
                }
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@power_" + (j + 1) + suffix;
                }
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@fai_state_" + (j + 1) + suffix;
                }
                for (int j = 0; j < 4; j++)
                {
                    sql_cmd += ",@zone_status_" + (j + 1) + suffix;
                }
                sql_cmd += ")";
            }
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            // Parameters are bound only after the whole statement text is built, one helper call
            // per record with the same index suffix as its tuple.
            for (int i = 0; i < struct_arrary_data.Length; i++)
            {
                addSD4TablexParameters(MySQLCmd, "_" + i, struct_arrary_data[i]);
            }

            try
            {
                // Result is 0 only when the server reports one affected row per record; any other
                // count gives 2.
                if (MySQLCmd.ExecuteNonQuery() == struct_arrary_data.Length)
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

    /// <summary>
    /// 添加一条SD4TablexData表记录
    /// </summary>
    public Byte addSD4TablexData(int table_num, string restrict_mac, uint restrict_number, SD4TablexClass struct_data)
    {
        // The buffer holds twice the limit and is filled with new instances because the array
        // query writes into existing elements instead of creating them; with restrict_number 5 at
        // most 10 rows are read into it.
        SD4TablexClass[] struct_class_array = new SD4TablexClass[restrict_number * 2];
        for (int i = 0; i < restrict_number * 2; i++)
        {
            struct_class_array[i] = new SD4TablexClass();
        }
        // That query orders by date_time ascending, so the first elements are the oldest records
        // of restrict_mac; its count is never negative, so the cast keeps the value.
        UInt32 reuslt_num = (UInt32)querySD4TablexData(table_num, restrict_mac, ref struct_class_array);
        // Trimming happens only when the MAC already has at least the limit; with restrict_number
        // 0 the buffer is empty, the query returns 0 and the second test skips trimming.
        if (reuslt_num >= restrict_number && reuslt_num > 0)
        {
            // Removes enough old rows that the MAC ends at the limit if the new record carries
            // restrict_mac: with limit 5 and 7 found, 7 - 5 + 1 = 3 oldest rows go, 4 remain, and
            // the insert makes 5.
            reuslt_num = reuslt_num - restrict_number;
            reuslt_num++;
            for (int i = 0; i < reuslt_num; i++)
            {
                // Each delete matches MAC and timestamp to the second, so every row of that MAC
                // sharing that timestamp is removed with it; delete results are not checked.
                deleteSD4TablexData(table_num, struct_class_array[i].MAC_Address, struct_class_array[i].DateTime);
            }
        }
        // The insert runs whether or not trimming happened, and its code is this method's result.
        return addSD4TablexData(table_num, struct_data);
    }

    /// <summary>
    /// 删除SD4TablexData数据表中指定条目
    /// </summary>
    /// <returns>0：失败 other：成功</returns>
    public int deleteSD4TablexData(int table_num, string mac)
    {
        // The result is the affected row count, so 0 covers no connection, a null or empty mac, no
        // matching rows and a MySqlException alike.
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null && mac != "")
        {
            // Removes every row of that MAC in the table, whatever its time.
            string sql_cmd = "delete from sd4_" + table_num + "_table where mac = @mac";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = MySQLCmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 删除SD4TablexData数据表中指定条目
    /// </summary>
    /// <returns>0：失败 other：成功</returns>
    public int deleteSD4TablexData(int table_num, string mac, DateTime datatime)
    {
        // Same return convention as the MAC-only delete: the affected row count, or 0 for no
        // connection, no mac or an error.
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null && mac != "")
        {
            // Only rows whose date_time equals the formatted value, to the second, are removed.
            string sql_cmd = "delete from sd4_" + table_num + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = MySQLCmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 删除SD4TablexData数据表中指定条目
    /// </summary>
    /// <returns>0：失败 other：成功</returns>
    public int deleteSD4TablexData(int table_num, DateTime datatime, string mac)
    {
        // This overload differs from the one above only in argument order, yet deletes a range
        // instead of one timestamp: swapping mac and datatime in a call selects the other
        // behaviour.
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac == null || mac == "") return result;
        // Strictly less than, so rows stamped exactly at datatime are kept; passing the time of
        // the oldest row to keep removes everything older for that MAC.
        string sql_cmd = "delete from " + "sd4_" + table_num + "_table" + " where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @mac";
        MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
        MySQLCmd.Parameters.AddWithValue("@mac", mac);

        try
        {
            result = MySQLCmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// 查询指定mac地址的数据
    /// </summary>
    /// <param name="mac">指定mac</param>
    /// <returns>获取数据的条数</returns>
    public int querySD4TablexData(int table_num, string mac, ref SD4TablexClass[] struct_class_array)
    {
        // Returns how many array elements were filled, never more than the array's length;
        // elements past that count keep what they held.
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null mac returns 0 without querying; an empty string is still sent and matches only
        // rows whose mac is empty.
        if (mac != null)
        {
            string sql_cmd = "select ";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += " from ";
            sql_cmd += "sd4_" + table_num + "_table where mac = @mac";
            // Ascending order puts the oldest rows first, which the capped insert relies on to
            // choose what to delete.
            sql_cmd += " order by date_time ASC";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            int index = 0;
            try
            {
                // MySqlConnection allows one open reader at a time, so no other reader may be open
                // on this connection when this runs.
                MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
                while (MySQLReader.Read() == true)
                {
                    // Rows beyond the array length are still read but dropped, so the result
                    // cannot show that more rows existed. Each element must already be a non-null
                    // instance with its arrays allocated, because the code assigns into them.
                    if (result < struct_class_array.Length)
                    {
                        struct_class_array[result].MAC_Address = MySQLReader.GetString(0);
                        MySQLReader.GetDateTime(1);
                        struct_class_array[result].DateTime = MySQLReader.GetDateTime(1);
                        struct_class_array[result].Version = MySQLReader.GetString(2);
                        struct_class_array[result].State = MySQLReader.GetString(3);
                        struct_class_array[result].Temperature = MySQLReader.GetString(4);
                        struct_class_array[result].Humidity = MySQLReader.GetString(5);
                        struct_class_array[result].Event[0] = MySQLReader.GetString(6);
                        struct_class_array[result].Event[1] = MySQLReader.GetString(7);
                        // Column positions follow the select list: 0 mac, 1 date_time, 2 to 7 the
                        // single-value fields, 8 to 11 zone descriptions, 12 to 15 voltages, 16 to
                        // 19 currents, 20 to 23 powers, 24 to 27 FAI states, 28 to 31 zone
                        // statuses. Changing the select order requires changing these reads.
                        index = 8;
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneDescription[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Voltage[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Current[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Power[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].FAI_State[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneStatus[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        result++;
                    }
                }
                MySQLReader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On a MySqlException the count is reset to 0, but elements filled before the
                // error keep their new values.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 查询指定mac地址的数据
    /// </summary>
    /// <param name="mac">指定mac</param>
    /// <returns>获取数据的条数</returns>
    public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list)
    {
        // Counts only rows added by this call; the list is appended to, not cleared, so earlier
        // contents remain.
        int result = 0;
        SD4TablexClass struct_class = null;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null)
        {
            string sql_cmd = "select ";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += " from ";
            sql_cmd += "sd4_" + table_num + "_table where mac = @mac";
            sql_cmd += " order by date_time ASC";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            int index = 0;
            try
            {
                MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
                while (MySQLReader.Read() == true)
                {
                    // A new instance is made for each row, so list entries never share one object.
                    struct_class = new SD4TablexClass();
                    struct_class.MAC_Address = MySQLReader.GetString(0);
                    MySQLReader.GetDateTime(1);
                    struct_class.DateTime = MySQLReader.GetDateTime(1);
                    struct_class.Version = MySQLReader.GetString(2);
                    struct_class.State = MySQLReader.GetString(3);
                    struct_class.Temperature = MySQLReader.GetString(4);
                    struct_class.Humidity = MySQLReader.GetString(5);
                    struct_class.Event[0] = MySQLReader.GetString(6);
                    struct_class.Event[1] = MySQLReader.GetString(7);
                    index = 8;
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.ZoneDescription[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Voltage[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Current[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Power[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.FAI_State[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.ZoneStatus[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    struct_class_list.Add(struct_class);
                    result++;
                }
                MySQLReader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Entries appended before the error remain in the list even though 0 is returned.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 查询指定mac地址的数据
    /// </summary>
    /// <param name="mac">指定mac</param>
    /// <returns>获取数据的条数</returns>
    public int querySD4TablexData(int table_num, string mac, ref SD4TablexClass[] struct_class_array, DateTime start_time, DateTime end_time)
    {
        // Works like the unbounded array query, with the same pre-filled array requirement, but
        // limits rows to a time window.
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null)
        {
            string sql_cmd = "select ";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += " from ";
            // BETWEEN includes both ends, so rows stamped exactly at start_time or end_time are
            // returned; both bounds are written as text to the second, and a start later than the
            // end matches nothing.
            sql_cmd += "sd4_" + table_num + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            sql_cmd += " order by date_time ASC";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            int index = 0;
            try
            {
                MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
                while (MySQLReader.Read() == true)
                {
                    // Capped at the array length, as in the unbounded array query.
                    if (result < struct_class_array.Length)
                    {
                        struct_class_array[result].MAC_Address = MySQLReader.GetString(0);
                        MySQLReader.GetDateTime(1);
                        struct_class_array[result].DateTime = MySQLReader.GetDateTime(1);
                        struct_class_array[result].Version = MySQLReader.GetString(2);
                        struct_class_array[result].State = MySQLReader.GetString(3);
                        struct_class_array[result].Temperature = MySQLReader.GetString(4);
                        struct_class_array[result].Humidity = MySQLReader.GetString(5);
                        struct_class_array[result].Event[0] = MySQLReader.GetString(6);
                        struct_class_array[result].Event[1] = MySQLReader.GetString(7);
                        index = 8;
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneDescription[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Voltage[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Current[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Power[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].FAI_State[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneStatus[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        result++;
                    }
                }
                MySQLReader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 查询指定mac地址的数据
    /// </summary>
    /// <param name="mac">指定mac</param>
    /// <returns>获取数据的条数</returns>
    public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Appends matching rows to the caller's list without clearing it; the result counts only
        // this call's rows.
        int result = 0;
        SD4TablexClass struct_class = null;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null)
        {
            string sql_cmd = "select ";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += " from ";
            // Both bounds are inclusive, as in the array version of this range query.
            sql_cmd += "sd4_" + table_num + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            sql_cmd += " order by date_time ASC";
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            int index = 0;
            try
            {
                MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
                while (MySQLReader.Read() == true)
                {
                    struct_class = new SD4TablexClass();
                    struct_class.MAC_Address = MySQLReader.GetString(0);
                    MySQLReader.GetDateTime(1);
                    struct_class.DateTime = MySQLReader.GetDateTime(1);
                    struct_class.Version = MySQLReader.GetString(2);
                    struct_class.State = MySQLReader.GetString(3);
                    struct_class.Temperature = MySQLReader.GetString(4);
                    struct_class.Humidity = MySQLReader.GetString(5);
                    struct_class.Event[0] = MySQLReader.GetString(6);
                    struct_class.Event[1] = MySQLReader.GetString(7);
                    index = 8;
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.ZoneDescription[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Voltage[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Current[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.Power[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.FAI_State[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        struct_class.ZoneStatus[i] = MySQLReader.GetString(index);
                        index++;
                    }
                    struct_class_list.Add(struct_class);
                    result++;
                }
                MySQLReader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Rows appended before a MySqlException stay in the list while 0 is returned.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// 查询指定mac地址的数据
    /// </summary>
    /// <param name="mac">指定mac</param>
    /// <returns>获取数据的条数</returns>
    public int querySD4TablexData(int table_num, string mac, string sort, ref SD4TablexClass[] struct_class_array)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // An ORDER BY direction cannot be bound as a parameter, so sort is concatenated into the
        // SQL; only the exact strings ASC and DESC pass, compared case-sensitively, and anything
        // else, including lowercase asc or null, returns 0 before any query.
        if (sort != "ASC" && sort != "DESC") return result;

        if (mac != null)
        {
            string sql_cmd = "select ";
            sql_cmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_description_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", voltage_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", current_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", power_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", fai_state_" + (i + 1);
            }
            for (int i = 0; i < 4; i++)
            {
                sql_cmd += ", zone_status_" + (i + 1);
            }
            sql_cmd += " from ";
            sql_cmd += "sd4_" + table_num + "_table where mac = @mac";
            // With DESC the newest rows come first, so a short array receives the most recent
            // records instead of the oldest.
            sql_cmd += " order by date_time " + sort;
            MySqlCommand MySQLCmd = new MySqlCommand(sql_cmd, DatabaseConnection);
            MySQLCmd.Parameters.AddWithValue("@mac", mac);

            int index = 0;
            try
            {
                MySqlDataReader MySQLReader = MySQLCmd.ExecuteReader();
                while (MySQLReader.Read() == true)
                {
                    // Same cap and pre-filled array requirement as the other array queries.
                    if (result < struct_class_array.Length)
                    {
                        struct_class_array[result].MAC_Address = MySQLReader.GetString(0);
                        MySQLReader.GetDateTime(1);
                        struct_class_array[result].DateTime = MySQLReader.GetDateTime(1);
                        struct_class_array[result].Version = MySQLReader.GetString(2);
                        struct_class_array[result].State = MySQLReader.GetString(3);
                        struct_class_array[result].Temperature = MySQLReader.GetString(4);
                        struct_class_array[result].Humidity = MySQLReader.GetString(5);
                        struct_class_array[result].Event[0] = MySQLReader.GetString(6);
                        struct_class_array[result].Event[1] = MySQLReader.GetString(7);
                        index = 8;
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneDescription[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Voltage[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Current[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].Power[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].FAI_State[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            struct_class_array[result].ZoneStatus[i] = MySQLReader.GetString(index);
                            index++;
                        }
                        result++;
                    }
                }
                MySQLReader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // As in the other array queries, elements filled before the error keep their
                // values while 0 is returned.
                result = 0;
            }
        }
        return result;
    }
}

/*
 * Reads and writes per-device history rows in numbered MySQL tables: sd4_N_table for SD4 readings,
 * and b150_N_table for B150 readings, which this code can also create and check for. Every method
 * first checks the shared DatabaseConnection. If it is null the method returns its failure value;
 * if it is closed, the field is set to null so later calls stop at once. Reading values are bound
 * as parameters, while the table number, timestamps and sort keyword are written into the SQL
 * text. SD4 columns are inserted, selected and read back by position in one fixed order, so those
 * lists must change together.
 */
using System;
using System.Web;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Text;
using System.Web.Security;
using System.Net.Mail;
using System.Security.Cryptography;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Inserts one SD4 reading into sd4_N_table. Returns 0 on success, 1 when there is no open
    /// connection or struct_data is null, 2 when the insert affects a row count other than one, and
    /// 3 after logging a database error.
    /// </summary>
    public byte addSD4TablexData(int table_num, SD4TablexClass struct_data)
    {
        // The starting value 1 also covers a null struct_data, which skips the insert entirely.
        byte ret = 1;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (struct_data != null)
        {
            string SQlCmd;
            int i;

            // The table number becomes part of the table name, so table_num 3 targets sd4_3_table.
            SQlCmd = "insert into sd4_" + table_num.ToString() + "_table ";

            SQlCmd += "(";
            SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            // Each group of four columns is numbered 1 to 4, giving 8 single columns plus 24
            // grouped ones, 32 in all. The value list below and the readers use this same order.
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_description_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", voltage_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", current_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", power_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", fai_state_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_status_" + (i + 1).ToString();
            SQlCmd += ")";

            // MySQL accepts VALUE as a synonym for VALUES in an insert.
            SQlCmd += " value(";
            SQlCmd += "@mac";
            // The timestamp is written as a literal to the second, so fractional seconds are
            // dropped. The stored value then matches the format used by the timestamp deletes and
            // lookups.
            SQlCmd += ",'" + struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            SQlCmd += ",@version";
            SQlCmd += ",@state";
            SQlCmd += ",@temperature";
            SQlCmd += ",@humidity";
            SQlCmd += ",@event1";
            SQlCmd += ",@event2";
            for (i = 0; i < 4; i++)
                SQlCmd += ",@zone_description_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ",@voltage_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ",@current_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ",@power_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ",@fai_state_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ",@zone_status_" + (i + 1).ToString();
            SQlCmd += ")";

            MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
            // Each placeholder is bound through toSqlText. The names here must match the
            // placeholders written into the text above, one for one.
            command.Parameters.AddWithValue("@mac", toSqlText(struct_data.MAC_Address));
            command.Parameters.AddWithValue("@version", toSqlText(struct_data.Version));
            command.Parameters.AddWithValue("@state", toSqlText(struct_data.State));
            command.Parameters.AddWithValue("@temperature", toSqlText(struct_data.Temperature));
            command.Parameters.AddWithValue("@humidity", toSqlText(struct_data.Humidity));
            // Event index 0 goes to event1 and index 1 to event2, the same zero-to-one-based shift
            // the loops below use.
            command.Parameters.AddWithValue("@event1", toSqlText(struct_data.Event[0]));
            command.Parameters.AddWithValue("@event2", toSqlText(struct_data.Event[1]));
            // Indexing 0 to 3 requires each array on struct_data to exist and hold at least four
            // entries; otherwise an exception is thrown before the insert runs.
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@zone_description_" + (i + 1).ToString(), toSqlText(struct_data.ZoneDescription[i]));
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@voltage_" + (i + 1).ToString(), toSqlText(struct_data.Voltage[i]));
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@current_" + (i + 1).ToString(), toSqlText(struct_data.Current[i]));
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@power_" + (i + 1).ToString(), toSqlText(struct_data.Power[i]));
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@fai_state_" + (i + 1).ToString(), toSqlText(struct_data.FAI_State[i]));
            for (i = 0; i < 4; i++)
                command.Parameters.AddWithValue("@zone_status_" + (i + 1).ToString(), toSqlText(struct_data.ZoneStatus[i]));

            try
            {
                // Exactly one affected row counts as success; any other count is reported as 2.
                if (command.ExecuteNonQuery() == 1)
                    ret = 0;
                else
                    ret = 2;
            }
            catch (MySqlException ex)
            {
                // The error text goes to printfDatabaseErrorDiary and the caller receives 3.
                printfDatabaseErrorDiary(ex.ToString());
                ret = 3;
            }
        }

        return ret;
    }

    /// <summary>
    /// Keeps a device's history in this table at no more than restrict_number rows. It reads up to
    /// twice that many stored rows, oldest first, and deletes enough of the oldest to leave
    /// restrict_number minus one. It then inserts struct_data and returns the insert's code.
    /// </summary>
    public byte addSD4TablexData(int table_num, string restrict_mac, uint restrict_number, SD4TablexClass struct_data)
    {
        byte ret = 1;
        // Twice the limit is read so that a table already past the limit can still be cut back;
        // with restrict_number 10 the array has 20 slots.
        SD4TablexClass[] SD4TablexClass_tmp = new SD4TablexClass[restrict_number * 2];
        int i;
        uint data_number;

        // Every slot gets an object so the array is fully populated. Slots beyond the rows
        // actually read stay blank and are never used below.
        for (i = 0; i < restrict_number * 2; i++)
            SD4TablexClass_tmp[i] = new SD4TablexClass();
        // The copy caps the count at the array length, so with 25 stored rows and a limit of 10
        // the count is 20.
        data_number = (uint)querySD4TablexData(table_num, restrict_mac, ref SD4TablexClass_tmp);
        // With restrict_number 0 the array is empty and the count is 0. The data_number > 0 test
        // then skips trimming, so the row is simply added.
        if (data_number >= restrict_number && data_number > 0)
        {
            // Rows to delete are count minus limit plus one, leaving room for the new row. With
            // limit 10 and 12 stored, 3 are deleted, 9 remain and the insert makes 10; with 10
            // stored, 1 is deleted. With 25 stored only 20 are seen, so 11 are deleted and the
            // table ends at 15.
            data_number -= restrict_number;
            data_number++;
            // The first entries are the oldest because the list query orders by date_time
            // ascending. Each is removed by its own mac and timestamp, and the delete results are
            // not checked.
            for (i = 0; i < data_number; i++)
                deleteSD4TablexData(table_num, SD4TablexClass_tmp[i].MAC_Address, SD4TablexClass_tmp[i].DateTime);
        }
        // The insert runs whether or not any trimming happened, and its code is the only one
        // returned.
        ret = addSD4TablexData(table_num, struct_data);

        return ret;
    }

    /// <summary>
    /// Deletes every row for one device from sd4_N_table and returns how many were removed. Returns
    /// 0 when the connection is missing, the mac is null or empty, or the delete fails.
    /// </summary>
    public int deleteSD4TablexData(int table_num, string mac)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null or empty mac skips the delete, so this overload never removes rows stored with an
        // empty mac.
        if (mac != null && mac != "")
        {
            MySqlCommand command = new MySqlCommand("delete from sd4_" + table_num.ToString() + "_table where mac = @mac", DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                // ExecuteNonQuery gives the number of rows removed, which becomes the result.
                ret = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Deletes a device's readings stored at one timestamp, matched to the second; the limited add
    /// uses this to drop its oldest rows. Returns the rows removed, or 0 on any failure.
    /// </summary>
    public int deleteSD4TablexData(int table_num, string mac, DateTime datatime)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (mac != null && mac != "")
        {
            // The timestamp is matched as a yyyy-MM-dd HH:mm:ss literal, the format the insert
            // writes, so a DateTime carrying fractional seconds still finds its row.
            MySqlCommand command = new MySqlCommand("delete from sd4_" + table_num.ToString() + "_table where mac = @mac" + " and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);
            try
            {
                ret = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Takes the same parameters as the timestamp delete but in swapped order, which is all that
    /// tells the two overloads apart. This one deletes a device's readings strictly older than
    /// datatime and returns how many were removed.
    /// </summary>
    public int deleteSD4TablexData(int table_num, DateTime datatime, string mac)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null or empty mac returns 0 without deleting anything.
        if (mac == null || mac == "")
            return ret;

        // The strict less-than keeps any reading stamped exactly at datatime.
        MySqlCommand command = new MySqlCommand("delete from sd4_" + table_num.ToString() + "_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @mac", DatabaseConnection);
        command.Parameters.AddWithValue("@mac", mac);
        try
        {
            ret = command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            ret = 0;
        }

        return ret;
    }

    /// <summary>
    /// Appends every SD4 reading for a device, oldest first, to struct_class_list and returns the
    /// number appended. The list is not cleared, so anything already in it stays in front.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list)
    {
        int ret = 0;
        SD4TablexClass struct_class = null;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // Only null is refused here; an empty mac is still queried and matches rows stored with an
        // empty mac.
        if (mac != null)
        {
            string SQlCmd;
            int i;

            SQlCmd = "select ";
            SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_description_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", voltage_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", current_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", power_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", fai_state_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_status_" + (i + 1).ToString();

            // Ascending order puts the oldest reading first, which the array copy and the limited
            // add depend on.
            SQlCmd += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";

            MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);
            int i_tmp = 0;

            try
            {
                // The reader is closed after the loop because the connection is shared, and
                // MySql.Data allows only one open reader per connection.
                MySqlDataReader data = command.ExecuteReader();
                while (data.Read())
                {
                    // A new object per row keeps every list entry a separate record.
                    struct_class = new SD4TablexClass();

                    struct_class.MAC_Address = data.GetString(0);
                    data.GetDateTime(1);
                    struct_class.DateTime = data.GetDateTime(1);

                    struct_class.Version = data.GetString(2);
                    struct_class.State = data.GetString(3);

                    struct_class.Temperature = data.GetString(4);
                    struct_class.Humidity = data.GetString(5);

                    struct_class.Event[0] = data.GetString(6);
                    struct_class.Event[1] = data.GetString(7);

                    // Columns are read by position: 0 to 7 are the single fields, 8 to 11 zone
                    // descriptions, 12 to 15 voltages, 16 to 19 currents, 20 to 23 powers, 24 to
                    // 27 FAI states and 28 to 31 zone statuses.
                    i_tmp = 8;
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneDescription[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Voltage[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Current[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Power[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.FAI_State[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneStatus[i] = data.GetString(i_tmp++);

                    struct_class_list.Add(struct_class);
                    // The count rises only after a row is fully read and appended.
                    ret++;
                }
                data.Close();
            }
            catch (MySqlException ex)
            {
                // On a database error the result becomes 0, but any rows appended before the error
                // stay in the list.
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Works like the plain list query but only returns readings from start_time to end_time.
    /// BETWEEN includes both ends, compared to the second.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        int ret = 0;
        SD4TablexClass struct_class = null;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (mac != null)
        {
            string SQlCmd;
            int i;

            SQlCmd = "select ";
            SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_description_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", voltage_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", current_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", power_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", fai_state_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_status_" + (i + 1).ToString();

            // Both bounds are written as literals, so a start_time later than end_time matches
            // nothing and returns 0.
            SQlCmd += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);
            int i_tmp = 0;

            try
            {
                MySqlDataReader data = command.ExecuteReader();
                while (data.Read())
                {
                    struct_class = new SD4TablexClass();

                    struct_class.MAC_Address = data.GetString(0);
                    data.GetDateTime(1);
                    struct_class.DateTime = data.GetDateTime(1);

                    struct_class.Version = data.GetString(2);
                    struct_class.State = data.GetString(3);

                    struct_class.Temperature = data.GetString(4);
                    struct_class.Humidity = data.GetString(5);

                    struct_class.Event[0] = data.GetString(6);
                    struct_class.Event[1] = data.GetString(7);

                    i_tmp = 8;
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneDescription[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Voltage[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Current[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Power[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.FAI_State[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneStatus[i] = data.GetString(i_tmp++);

                    struct_class_list.Add(struct_class);
                    ret++;
                }
                data.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Appends a device's SD4 readings in the order named by sort. Only the exact strings ASC and
    /// DESC run a query; any other value, including lowercase, returns 0 and leaves the list
    /// untouched.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, string sort, ref List<SD4TablexClass> struct_class_list)
    {
        int ret = 0;
        SD4TablexClass struct_class = null;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // The switch limits the text appended after ORDER BY to one of these two keywords.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                if (mac != null)
                {
                    string SQlCmd;
                    int i;

                    SQlCmd = "select ";
                    SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", zone_description_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", voltage_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", current_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", power_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", fai_state_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", zone_status_" + (i + 1).ToString();

                    // With DESC the newest reading comes first, the reverse of the order the array
                    // copy and limited add expect.
                    SQlCmd += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort;

                    MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
                    command.Parameters.AddWithValue("@mac", mac);
                    int i_tmp = 0;

                    try
                    {
                        MySqlDataReader data = command.ExecuteReader();
                        while (data.Read())
                        {
                            struct_class = new SD4TablexClass();

                            struct_class.MAC_Address = data.GetString(0);
                            data.GetDateTime(1);
                            struct_class.DateTime = data.GetDateTime(1);

                            struct_class.Version = data.GetString(2);
                            struct_class.State = data.GetString(3);

                            struct_class.Temperature = data.GetString(4);
                            struct_class.Humidity = data.GetString(5);

                            struct_class.Event[0] = data.GetString(6);
                            struct_class.Event[1] = data.GetString(7);

                            i_tmp = 8;
                            for (i = 0; i < 4; i++)
                                struct_class.ZoneDescription[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Voltage[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Current[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Power[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.FAI_State[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.ZoneStatus[i] = data.GetString(i_tmp++);

                            struct_class_list.Add(struct_class);
                            ret++;
                        }
                        data.Close();
                    }
                    catch (MySqlException ex)
                    {
                        printfDatabaseErrorDiary(ex.ToString());
                        ret = 0;
                    }
                }
                break;
        }

        return ret;
    }

    /// <summary>
    /// Fills the caller's struct_class from the reading stored for a device at one timestamp,
    /// returning 1 if found and 0 otherwise. struct_class must already exist, since its fields and
    /// arrays are assigned into rather than replaced.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, DateTime datatime, ref SD4TablexClass struct_class)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (mac != null)
        {
            string SQlCmd;
            int i;

            SQlCmd = "select ";
            SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_description_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", voltage_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", current_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", power_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", fai_state_" + (i + 1).ToString();
            for (i = 0; i < 4; i++)
                SQlCmd += ", zone_status_" + (i + 1).ToString();

            SQlCmd += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);
            int i_tmp = 0;

            try
            {
                MySqlDataReader data = command.ExecuteReader();
                // Only the first matching row is read. If nothing matches, struct_class keeps
                // whatever values it already had.
                if (data.Read())
                {
                    struct_class.MAC_Address = data.GetString(0);
                    data.GetDateTime(1);
                    struct_class.DateTime = data.GetDateTime(1);

                    struct_class.Version = data.GetString(2);
                    struct_class.State = data.GetString(3);

                    struct_class.Temperature = data.GetString(4);
                    struct_class.Humidity = data.GetString(5);

                    struct_class.Event[0] = data.GetString(6);
                    struct_class.Event[1] = data.GetString(7);

                    i_tmp = 8;
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneDescription[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Voltage[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Current[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.Power[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.FAI_State[i] = data.GetString(i_tmp++);
                    for (i = 0; i < 4; i++)
                        struct_class.ZoneStatus[i] = data.GetString(i_tmp++);

                    ret++;
                }
                data.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Does the same single-reading lookup with a sort direction. A sort other than ASC or DESC
    /// returns 0 without touching struct_class.
    /// </summary>
    public int querySD4TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD4TablexClass struct_class)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }


        switch (sort)
        {
            case "ASC":
            case "DESC":
                if (mac != null)
                {
                    string SQlCmd;
                    int i;

                    SQlCmd = "select ";
                    SQlCmd += "mac, date_time, version, state, temperature, humidity, event1, event2";
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", zone_description_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", voltage_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", current_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", power_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", fai_state_" + (i + 1).ToString();
                    for (i = 0; i < 4; i++)
                        SQlCmd += ", zone_status_" + (i + 1).ToString();

                    // Every matching row has this one date_time, so the direction does not change
                    // which timestamp is read.
                    SQlCmd += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

                    MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
                    command.Parameters.AddWithValue("@mac", mac);
                    int i_tmp = 0;

                    try
                    {
                        MySqlDataReader data = command.ExecuteReader();
                        if (data.Read())
                        {
                            struct_class.MAC_Address = data.GetString(0);
                            data.GetDateTime(1);
                            struct_class.DateTime = data.GetDateTime(1);

                            struct_class.Version = data.GetString(2);
                            struct_class.State = data.GetString(3);

                            struct_class.Temperature = data.GetString(4);
                            struct_class.Humidity = data.GetString(5);

                            struct_class.Event[0] = data.GetString(6);
                            struct_class.Event[1] = data.GetString(7);

                            i_tmp = 8;
                            for (i = 0; i < 4; i++)
                                struct_class.ZoneDescription[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Voltage[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Current[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.Power[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.FAI_State[i] = data.GetString(i_tmp++);
                            for (i = 0; i < 4; i++)
                                struct_class.ZoneStatus[i] = data.GetString(i_tmp++);


                            ret++;
                        }
                        data.Close();
                    }
                    catch (MySqlException ex)
                    {
                        printfDatabaseErrorDiary(ex.ToString());
                        ret = 0;
                    }
                }
                break;
        }


        return ret;
    }

    /// <summary>
    /// Creates b150_N_table with one row per device and timestamp. Returns 0 on success, 1 without
    /// an open connection, and 2 after logging an error such as the table already existing.
    /// </summary>
    public byte createB150TablexDataTable(int table_num)
    {
        byte ret = 1;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // mac and version hold up to 50 characters and each reading column up to 16, all stored as
        // text.
        string SQlCmd = "create table b150_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50) ";
        SQlCmd += ", input_voltage  varchar(16)";
        SQlCmd += ", input_current  varchar(16)";
        SQlCmd += ", input_power  varchar(16)";
        SQlCmd += ", output_voltage  varchar(16)";
        SQlCmd += ", output_current  varchar(16)";
        SQlCmd += ", output_power  varchar(16)";
        SQlCmd += ", fai_state  varchar(16)";
        SQlCmd += ", zone_status  varchar(16)";
        // The primary key on mac and date_time rejects a second reading from the same device in
        // the same second, which makes addB150TablexData return 3.
        SQlCmd += ", primary key(mac, date_time))";

        MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);

        try
        {
            // MySQL reports zero affected rows for CREATE TABLE, so a successful create returns 0.
            ret = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // The failure is logged before 2 is returned.
            ret = 2;
        }

        return ret;
    }

    /// <summary>
    /// Returns 0 if b150_N_table exists, 1 if it does not or there is no open connection, and 2
    /// after logging a database error.
    /// </summary>
    public byte isB150TablexDataTable(int table_num)
    {
        byte ret = 1;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // In a LIKE pattern the underscore matches any single character, so other table names
        // could match too. The check below therefore compares the returned name exactly.
        MySqlCommand command = new MySqlCommand("show tables like 'b150_" + table_num.ToString() + "_table'", DatabaseConnection);

        try
        {
            MySqlDataReader reader = command.ExecuteReader();
            // Only the first returned name is checked, and a NULL name leaves the result at 1.
            if (reader.Read() && !reader.IsDBNull(0) && reader.GetString(0) == "b150_" + table_num.ToString() + "_table")
                ret = 0;
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            ret = 2;
        }

        return ret;
    }

    /// <summary>
    /// Inserts one B150 reading, with single values rather than four-entry arrays. The codes match
    /// the SD4 insert: 0 success, 1 no connection or null data, 2 wrong row count, 3 database
    /// error.
    /// </summary>
    public byte addB150TablexData(int table_num, B150TablexClass struct_data)
    {
        byte ret = 1;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (struct_data != null)
        {
            string SQlCmd;

            SQlCmd = "insert into b150_" + table_num.ToString() + "_table ";
            SQlCmd += "(";
            SQlCmd += "mac, date_time, version ";
            SQlCmd += ", input_voltage";
            SQlCmd += ", input_current";
            SQlCmd += ", input_power";
            SQlCmd += ", output_voltage";
            SQlCmd += ", output_current";
            SQlCmd += ", output_power";
            SQlCmd += ", fai_state ";
            SQlCmd += ", zone_status ";
            SQlCmd += ")";

            SQlCmd += " value(";
            SQlCmd += "@mac";
            // The timestamp is written as a literal to the second, so under the table's primary
            // key only one reading per device per second can be stored.
            SQlCmd += ",'" + struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            SQlCmd += ",@version";
            SQlCmd += ",@input_voltage";
            SQlCmd += ",@input_current";
            SQlCmd += ",@input_power";
            SQlCmd += ",@output_voltage";
            SQlCmd += ",@output_current";
            SQlCmd += ",@output_power";
            SQlCmd += ",@fai_state";
            SQlCmd += ",@zone_status";
            SQlCmd += ")";

            MySqlCommand command = new MySqlCommand(SQlCmd, DatabaseConnection);
            // Each value is bound through toSqlText, and the names must match the placeholders in
            // the text one for one.
            command.Parameters.AddWithValue("@mac", toSqlText(struct_data.MAC_Address));
            command.Parameters.AddWithValue("@version", toSqlText(struct_data.Version));
            command.Parameters.AddWithValue("@input_voltage", toSqlText(struct_data.InputVoltage));
            command.Parameters.AddWithValue("@input_current", toSqlText(struct_data.InputCurrent));
            command.Parameters.AddWithValue("@input_power", toSqlText(struct_data.InputPower));
            command.Parameters.AddWithValue("@output_voltage", toSqlText(struct_data.OutputVoltage));
            command.Parameters.AddWithValue("@output_current", toSqlText(struct_data.OutputCurrent));
            command.Parameters.AddWithValue("@output_power", toSqlText(struct_data.OutputPower));
            command.Parameters.AddWithValue("@fai_state", toSqlText(struct_data.FAI_State));
            command.Parameters.AddWithValue("@zone_status", toSqlText(struct_data.ZoneStatus));

            try
            {
                // Exactly one affected row means success; any other count gives 2.
                if (command.ExecuteNonQuery() == 1)
                    ret = 0;
                else
                    ret = 2;
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 3;
            }
        }

        return ret;
    }

    /// <summary>
    /// Applies the same trimming as the SD4 limited add to b150_N_table. It reads up to twice
    /// restrict_number rows, oldest first, and deletes count minus limit plus one of them when the
    /// count reaches the limit. It then inserts struct_data.
    /// </summary>
    public byte addB150TablexData(int table_num, string restrict_mac, uint restrict_number, B150TablexClass struct_data)
    {
        byte ret = 1;
        B150TablexClass[] cmnTablexClass_tmp = new B150TablexClass[restrict_number * 2];
        int i;
        uint data_number;

        for (i = 0; i < restrict_number * 2; i++)
            cmnTablexClass_tmp[i] = new B150TablexClass();
        data_number = (uint)queryB150TablexData(table_num, restrict_mac, ref cmnTablexClass_tmp);
        if (data_number >= restrict_number && data_number > 0)
        {
            // With a limit of 5 and 7 stored rows, 7 - 5 + 1 = 3 are deleted, and the insert
            // brings the table back to 5.
            data_number -= restrict_number;
            data_number++;
            for (i = 0; i < data_number; i++)
                deleteB150TablexData(table_num, cmnTablexClass_tmp[i].MAC_Address, cmnTablexClass_tmp[i].DateTime);
        }
        // The returned code comes from the insert alone; the deletes above report nothing.
        ret = addB150TablexData(table_num, struct_data);

        return ret;
    }

    /// <summary>
    /// Removes all B150 readings for one device and returns the rows deleted. Returns 0 when the
    /// connection is missing, the mac is null or empty, or the delete fails.
    /// </summary>
    public int deleteB150TablexData(int table_num, string mac)
    {
        int ret = 0;

        if (DatabaseConnection == null)
            return ret;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null or empty mac skips the delete, so rows stored with an empty mac are never removed
        // here.
        if (mac != null && mac != "")
        {
            MySqlCommand command = new MySqlCommand("delete from b150_" + table_num.ToString() + "_table where mac = @mac", DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                ret = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On a database error, 0 is returned, the same value as deleting nothing.
                ret = 0;
            }
        }

        return ret;
    }

}

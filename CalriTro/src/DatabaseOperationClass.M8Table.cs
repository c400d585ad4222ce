/*
 * Creates, checks, fills, trims and reads per-number MySQL tables named m8_N_table, each with one
 * row per device (mac) and timestamp, holding eight channels for each of eight measurement groups
 * as text. Every public method first checks the shared DatabaseConnection field; if the connection
 * is closed it drops the reference, so later calls return at the null check. The insert methods
 * share buildM8TablexValues, which appends one parenthesised row of named parameters to a command.
 * The restricted insert chains query, delete and single insert so that a device keeps a bounded
 * number of rows. Results are small status codes where 0 means success, or, for deletes and
 * queries, a row count where 0 also covers invalid input and errors.
 */
using MySql.Data.MySqlClient;
using System;
using System.Management;
using System.Windows.Forms;

public partial class DatabaseOperationClass
{
    //创建M8_x数据表
    public byte createM8TablexDataTable(int table_num)
    {
        // Status codes: 1 means no usable connection, 2 means MySQL rejected the statement (for
        // example, the table already exists), and otherwise the cast affected-row count is
        // returned.
        byte result = 1;
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        // A closed connection is closed again and dropped, so every later call on this object
        // returns 1 at the null check above.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The table name is built from table_num (for example, 3 gives m8_3_table). The composite
        // primary key (mac, date_time) allows only one row per device per second, because
        // date_time values are written at whole-second precision.
        DatabaseOperation = new MySqlCommand("create table m8_" + table_num.ToString() + "_table" +
                        "(mac varchar(50), date_time datetime, version varchar(50), " +
                        "zone_description_1 varchar(50), zone_description_2 varchar(50), zone_description_3 varchar(50), zone_description_4 varchar(50)," +
                        "zone_description_5 varchar(50), zone_description_6 varchar(50), zone_description_7 varchar(50), zone_description_8 varchar(50)," +
                        "voltage_1 varchar(50), voltage_2 varchar(50), voltage_3 varchar(50), voltage_4 varchar(50)," +
                        "voltage_5 varchar(50), voltage_6 varchar(50), voltage_7 varchar(50), voltage_8 varchar(50)," +
                        "current_1 varchar(50), current_2 varchar(50), current_3 varchar(50), current_4 varchar(50)," +
                        "current_5 varchar(50), current_6 varchar(50), current_7 varchar(50), current_8 varchar(50)," +
                        "power_1 varchar(50), power_2 varchar(50), power_3 varchar(50), power_4 varchar(50)," +
                        "power_5 varchar(50), power_6 varchar(50), power_7 varchar(50), power_8 varchar(50)," +
                        "power_ready_1 varchar(50), power_ready_2 varchar(50), power_ready_3 varchar(50), power_ready_4 varchar(50)," +
                        "power_ready_5 varchar(50), power_ready_6 varchar(50), power_ready_7 varchar(50), power_ready_8 varchar(50)," +
                        "control_input_1 varchar(50), control_input_2 varchar(50), control_input_3 varchar(50), control_input_4 varchar(50)," +
                        "control_input_5 varchar(50), control_input_6 varchar(50), control_input_7 varchar(50), control_input_8 varchar(50)," +
                        "fai_state_1 varchar(20), fai_state_2 varchar(20), fai_state_3 varchar(20), fai_state_4 varchar(20)," +
                        "fai_state_5 varchar(20), fai_state_6 varchar(20), fai_state_7 varchar(20), fai_state_8 varchar(20)," +
                        "zone_status_1 varchar(50), zone_status_2 varchar(50), zone_status_3 varchar(50), zone_status_4 varchar(50)," +
                        "zone_status_5 varchar(50), zone_status_6 varchar(50), zone_status_7 varchar(50), zone_status_8 varchar(50), primary key(mac, date_time))",
                        DatabaseConnection);
        try
        {
            // For a create statement the affected-row count is normally 0, so a successful create
            // usually returns 0.
            result = (byte)DatabaseOperation.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            // The exception text is logged before the result is replaced by the error code.
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }
        return result;
    }

    //检查M8_x数据表是否存在
    public byte isM8TablexDataTable(int table_num)
    {
        // Returns 0 when the table exists, 1 when it does not or there is no connection, and 2 on
        // a MySQL error.
        byte result = 1;
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // SHOW TABLES LIKE treats each underscore in the pattern as a single-character wildcard,
        // so this query can also match other names of the same length.
        DatabaseOperation = new MySqlCommand("show tables like 'm8_" + table_num.ToString() + "_table'", DatabaseConnection);
        try
        {
            MySqlDataReader reader;

            reader = DatabaseOperation.ExecuteReader();
            if (reader.Read())
            {
                // The exact string comparison filters out wildcard matches, so only the literal
                // name m8_N_table counts as found. Only the first returned row is examined.
                if (!reader.IsDBNull(0) && reader.GetString(0) == "m8_" + table_num.ToString() + "_table")
                {
                    result = 0;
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

    //生成一条M8_x记录的参数，返回对应的values部分
    private string buildM8TablexValues(MySqlCommand DatabaseOperation, int row, M8TablexClass m8_x_struct_data)
    {
        // The row index goes into every parameter name, so several rows can share one command
        // without name clashes. For example, row 1 yields names such as @r1_mac and @r1_voltage_3.
        string prefix = "@r" + row.ToString() + "_";
        // The order of these group names must match the order of the arrays in groups and the
        // column lists in both insert statements, because the placeholders are positional in the
        // VALUES tuple.
        string[] group_names = { "zone_description", "voltage", "current", "power", "power_ready", "control_input", "fai_state", "zone_status" };
        object[][] groups = { m8_x_struct_data.ZoneDescription, m8_x_struct_data.Voltage, m8_x_struct_data.Current, m8_x_struct_data.Power,
                              m8_x_struct_data.PowerReady, m8_x_struct_data.ControlInput, m8_x_struct_data.FAI_State, m8_x_struct_data.ZoneStatus };
        // The tuple starts with the three key or header placeholders. The loops below append 64
        // more, giving 67 in total, one for each column of the table.
        string values = "(" + prefix + "mac," + prefix + "date_time," + prefix + "version";

        DatabaseOperation.Parameters.AddWithValue(prefix + "mac", toParameterText(m8_x_struct_data.MAC_Address));
        // The timestamp is sent as text to the second, so any fractional seconds are dropped. Two
        // readings within the same second produce the same primary key.
        DatabaseOperation.Parameters.AddWithValue(prefix + "date_time", m8_x_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        DatabaseOperation.Parameters.AddWithValue(prefix + "version", toParameterText(m8_x_struct_data.Version));
        for (int g = 0; g < group_names.Length; g++)
        {
            // Each group array must have at least 8 entries; otherwise, indexing throws an
            // IndexOutOfRangeException, which none of the callers catch.
            for (int j = 0; j < 8; j++)
            {
                string name = prefix + group_names[g] + "_" + (j + 1).ToString();
                values += "," + name;
                DatabaseOperation.Parameters.AddWithValue(name, toParameterText(groups[g][j]));
            }
        }
        // For row 0 the result looks like
        // "(@r0_mac,@r0_date_time,@r0_version,@r0_zone_description_1,...,@r0_zone_status_8)", and
        // the caller appends it after the keyword VALUE.
        return values + ")";
    }

    //添加M8_x记录
    public byte addM8TablexData(int table_num, M8TablexClass m8_x_struct_data)
    {
        // Status codes: 0 means exactly one row was inserted, 1 means no connection or null data,
        // 2 means a different affected count, and 3 means a MySQL error such as a duplicate (mac,
        // date_time).
        byte result = 1;    //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (m8_x_struct_data != null)
        {
            // The command is created before its text because buildM8TablexValues adds its
            // parameters to this same command while the text is being built.
            DatabaseOperation = new MySqlCommand("", DatabaseConnection);
            // MySQL accepts VALUE as a synonym for VALUES. The single row is built with index 0,
            // so its parameters are named @r0_...
            DatabaseOperation.CommandText = "insert into m8_" + table_num.ToString() + "_table " +
                            "(mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                            "voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8," +
                            "current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8," +
                            "power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8," +
                            "power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8," +
                            "control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8," +
                            "fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8," +
                            "zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8) value" +
                            buildM8TablexValues(DatabaseOperation, 0, m8_x_struct_data);
            try
            {
                if (DatabaseOperation.ExecuteNonQuery() == 1)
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

    //批量添加M8_x记录
    public byte addM8TablexData(int table_num, ref M8TablexClass[] m8_x_struct_array_data)
    {
        // Uses the same status codes as the single-row insert, but success requires the affected
        // count to equal the array length.
        byte result = 1;    //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (m8_x_struct_array_data != null)
        {
            // All rows go into one multi-row insert statement on a single command, so the whole
            // batch costs one round trip.
            DatabaseOperation = new MySqlCommand("", DatabaseConnection);
            string CmdText = "insert into m8_" + table_num.ToString() + "_table " +
                        "(mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                        "voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8," +
                        "current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8," +
                        "power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8," +
                        "power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8," +
                        "control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8," +
                        "fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8," +
                        "zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8) value";
            // Each element adds 67 parameters with its own @rI_ prefix. A null element throws
            // inside buildM8TablexValues before anything is sent.
            for (int i = 0; i < m8_x_struct_array_data.Length; i++)
            {
                // A comma separates the tuples, giving "value (row0),(row1),...". An empty array
                // leaves nothing after the keyword, so the statement fails with a MySQL syntax
                // error and the method returns 3.
                if (i > 0)
                {
                    CmdText += ",";
                }
                CmdText += buildM8TablexValues(DatabaseOperation, i, m8_x_struct_array_data[i]);
            }

            DatabaseOperation.CommandText = CmdText;
            try
            {
                // If any row is rejected, for example because of a duplicate key, the statement
                // raises a MySqlException and the method returns 3 rather than 2.
                if (DatabaseOperation.ExecuteNonQuery() == m8_x_struct_array_data.Length)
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

    //限制同一设备数量下，添加M8_x记录
    public byte addM8TablexData(int table_num, string restrict_mac, uint restrict_number, M8TablexClass m8_x_struct_data)
    {
        //临时区
        M8TablexClass[] m8_x_struct_array_data = new M8TablexClass[restrict_number * 2];
        // deleteCount first holds the number of stored rows read for restrict_mac, and then the
        // number of oldest rows to delete.
        uint deleteCount;

        // The query fills existing elements rather than creating them, so every slot needs an
        // object first. The buffer holds up to twice the limit, so the count read here never
        // exceeds 2 × restrict_number.
        for (int i = 0; i < restrict_number * 2; i++)
        {
            m8_x_struct_array_data[i] = new M8TablexClass();
        }
        // The query orders rows by date_time ascending, so index 0 is the oldest reading for this
        // device.
        deleteCount = (uint)queryM8TablexData(table_num, restrict_mac, ref m8_x_struct_array_data);
        // When the device already has at least the limit, it deletes (count − limit + 1) of the
        // oldest rows. For example, with a limit of 5 and 7 stored rows, 3 are deleted, 4 remain,
        // and the insert brings the total back to 5. A limit of 0 gives an empty buffer and a
        // count of 0, so nothing is deleted.
        if (deleteCount >= restrict_number && deleteCount > 0)
        {
            deleteCount -= restrict_number;
            deleteCount += 1;

            for (int i = 0; i < deleteCount; i++)
            {
                // Each row is deleted by its primary key (mac plus the second-precision
                // date_time). The return values are not checked, so failed deletes do not stop the
                // insert.
                deleteM8TablexData(table_num, m8_x_struct_array_data[i].MAC_Address, m8_x_struct_array_data[i].DateTime);
            }
        }

        // The result comes only from the single-row insert. The new row is stored under its own
        // MAC_Address, which is not compared with restrict_mac.
        return addM8TablexData(table_num, m8_x_struct_data);
    }

    //删除某一设备的M8_x记录
    public int deleteM8TablexData(int table_num, string mac)
    {
        // Returns the number of rows deleted. A return of 0 covers no match as well as a missing
        // connection, a null or empty mac, and a MySQL error, so callers cannot tell these cases
        // apart.
        int result = 0;     //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null or empty mac is rejected so the statement can never run without a device filter.
        if (mac != null)
        {
            if (mac != "")
            {
                // The mac is passed as a parameter, while the table number is concatenated as an
                // integer, so only digits enter the table name.
                DatabaseOperation = new MySqlCommand("delete from m8_" + table_num.ToString() + "_table where mac = @mac",
                                DatabaseConnection);
                DatabaseOperation.Parameters.AddWithValue("@mac", mac);
                try
                {
                    result = DatabaseOperation.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    result = 0;
                }
            }
        }
        return result;
    }

    //删除某一时间点的某一设备的M8_x记录
    public int deleteM8TablexData(int table_num, string mac, DateTime datatime)
    {
        // The mac and the timestamp together form the primary key, so at most one row matches and
        // the result is 0 or 1.
        int result = 0;     //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (mac != null)
        {
            if (mac != "")
            {
                DatabaseOperation = new MySqlCommand("delete from m8_" + table_num.ToString() + "_table where mac = @mac and date_time = @date_time"
                                , DatabaseConnection);
                DatabaseOperation.Parameters.AddWithValue("@mac", mac);
                // The timestamp is formatted to the second, just as it is on insert, so it matches
                // the stored value exactly.
                DatabaseOperation.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                try
                {
                    result = DatabaseOperation.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    result = 0;
                }
            }
        }
        return result;
    }

    //删除某一设备某一时间之前（不含）的M8_x记录
    public int deleteM8TablexData(int table_num, DateTime datatime, string mac)
    {
        // The parameter order (DateTime, string) is what separates this overload from the
        // exact-time delete above, which takes (string, DateTime). Swapping the argument order
        // switches between an exact match and a range delete.
        int result = 0;     //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Unlike the two other deletes, this one returns early; the result is still 0 for a null
        // or empty mac.
        if (mac == null)
        {
            return result;
        }
        if (mac == "")
        {
            return result;
        }

        // The comparison is strict, so a row stamped exactly at datatime is kept. For example, a
        // cutoff of 12:00:00 removes 11:59:59 but not 12:00:00.
        DatabaseOperation = new MySqlCommand("delete from m8_" + table_num.ToString() + "_table where date_time < @date_time and mac = @mac"
                        , DatabaseConnection);
        DatabaseOperation.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        DatabaseOperation.Parameters.AddWithValue("@mac", mac);
        try
        {
            result = DatabaseOperation.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }
        return result;
    }

    //查询M8_x记录
    public int queryM8TablexData(int table_num, string mac, ref M8TablexClass[] m8_x_struct_class_array)
    {
        // Fills the caller's array in ascending time order and returns how many elements were
        // filled. Rows beyond the array length are read but discarded, so the return value is
        // capped at Length.
        int result = 0;     //非法
        MySqlCommand DatabaseOperation;

        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Unlike the deletes, an empty mac is not rejected here; the query simply matches rows
        // whose mac is an empty string.
        if (mac != null)
        {
            DatabaseOperation = new MySqlCommand("select mac, date_time, version, " +
                            "zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                            "voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8," +
                            "current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8," +
                            "power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8," +
                            "power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8," +
                            "control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8," +
                            "fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8," +
                            "zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8" +
                            " from m8_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC", DatabaseConnection);
            DatabaseOperation.Parameters.AddWithValue("@mac", mac);
            try
            {
                MySqlDataReader reader;

                reader = DatabaseOperation.ExecuteReader();
                // Every array element, along with its eight-entry group arrays, must already
                // exist, because this loop only assigns into them. Elements past the returned
                // count keep whatever they held before.
                while (reader.Read())
                {
                    if (result < m8_x_struct_class_array.Length)
                    {
                        // Columns are read by position, so the order in the select list must stay
                        // aligned with these indexes: 0 to 2 are the header columns, and each
                        // group of eight then starts at 3, 11, 19, 27, 35, 43, 51 and 59. A NULL
                        // in any column makes GetString throw an exception that is not a
                        // MySqlException.
                        m8_x_struct_class_array[result].MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        m8_x_struct_class_array[result].DateTime = reader.GetDateTime(1);
                        m8_x_struct_class_array[result].Version = reader.GetString(2);
                        m8_x_struct_class_array[result].ZoneDescription[0] = reader.GetString(3);
                        m8_x_struct_class_array[result].ZoneDescription[1] = reader.GetString(4);
                        m8_x_struct_class_array[result].ZoneDescription[2] = reader.GetString(5);
                        m8_x_struct_class_array[result].ZoneDescription[3] = reader.GetString(6);
                        m8_x_struct_class_array[result].ZoneDescription[4] = reader.GetString(7);
                        m8_x_struct_class_array[result].ZoneDescription[5] = reader.GetString(8);
                        m8_x_struct_class_array[result].ZoneDescription[6] = reader.GetString(9);
                        m8_x_struct_class_array[result].ZoneDescription[7] = reader.GetString(10);
                        m8_x_struct_class_array[result].Voltage[0] = reader.GetString(11);
                        m8_x_struct_class_array[result].Voltage[1] = reader.GetString(12);
                        m8_x_struct_class_array[result].Voltage[2] = reader.GetString(13);
                        m8_x_struct_class_array[result].Voltage[3] = reader.GetString(14);
                        m8_x_struct_class_array[result].Voltage[4] = reader.GetString(15);
                        m8_x_struct_class_array[result].Voltage[5] = reader.GetString(16);
                        m8_x_struct_class_array[result].Voltage[6] = reader.GetString(17);
                        m8_x_struct_class_array[result].Voltage[7] = reader.GetString(18);
                        m8_x_struct_class_array[result].Current[0] = reader.GetString(19);
                        m8_x_struct_class_array[result].Current[1] = reader.GetString(20);
                        m8_x_struct_class_array[result].Current[2] = reader.GetString(21);
                        m8_x_struct_class_array[result].Current[3] = reader.GetString(22);
                        m8_x_struct_class_array[result].Current[4] = reader.GetString(23);
                        m8_x_struct_class_array[result].Current[5] = reader.GetString(24);
                        m8_x_struct_class_array[result].Current[6] = reader.GetString(25);
                        m8_x_struct_class_array[result].Current[7] = reader.GetString(26);
                        m8_x_struct_class_array[result].Power[0] = reader.GetString(27);
                        m8_x_struct_class_array[result].Power[1] = reader.GetString(28);
                        m8_x_struct_class_array[result].Power[2] = reader.GetString(29);
                        m8_x_struct_class_array[result].Power[3] = reader.GetString(30);
                        m8_x_struct_class_array[result].Power[4] = reader.GetString(31);
                        m8_x_struct_class_array[result].Power[5] = reader.GetString(32);
                        m8_x_struct_class_array[result].Power[6] = reader.GetString(33);
                        m8_x_struct_class_array[result].Power[7] = reader.GetString(34);
                        m8_x_struct_class_array[result].PowerReady[0] = reader.GetString(35);
                        m8_x_struct_class_array[result].PowerReady[1] = reader.GetString(36);
                        m8_x_struct_class_array[result].PowerReady[2] = reader.GetString(37);
                        m8_x_struct_class_array[result].PowerReady[3] = reader.GetString(38);
                        m8_x_struct_class_array[result].PowerReady[4] = reader.GetString(39);
                        m8_x_struct_class_array[result].PowerReady[5] = reader.GetString(40);
                        m8_x_struct_class_array[result].PowerReady[6] = reader.GetString(41);
                        m8_x_struct_class_array[result].PowerReady[7] = reader.GetString(42);
                        m8_x_struct_class_array[result].ControlInput[0] = reader.GetString(43);
                        m8_x_struct_class_array[result].ControlInput[1] = reader.GetString(44);
                        m8_x_struct_class_array[result].ControlInput[2] = reader.GetString(45);
                        m8_x_struct_class_array[result].ControlInput[3] = reader.GetString(46);
                        m8_x_struct_class_array[result].ControlInput[4] = reader.GetString(47);
                        m8_x_struct_class_array[result].ControlInput[5] = reader.GetString(48);
                        m8_x_struct_class_array[result].ControlInput[6] = reader.GetString(49);
                        m8_x_struct_class_array[result].ControlInput[7] = reader.GetString(50);
                        m8_x_struct_class_array[result].FAI_State[0] = reader.GetString(51);
                        m8_x_struct_class_array[result].FAI_State[1] = reader.GetString(52);
                        m8_x_struct_class_array[result].FAI_State[2] = reader.GetString(53);
                        m8_x_struct_class_array[result].FAI_State[3] = reader.GetString(54);
                        m8_x_struct_class_array[result].FAI_State[4] = reader.GetString(55);
                        m8_x_struct_class_array[result].FAI_State[5] = reader.GetString(56);
                        m8_x_struct_class_array[result].FAI_State[6] = reader.GetString(57);
                        m8_x_struct_class_array[result].FAI_State[7] = reader.GetString(58);
                        m8_x_struct_class_array[result].ZoneStatus[0] = reader.GetString(59);
                        m8_x_struct_class_array[result].ZoneStatus[1] = reader.GetString(60);
                        m8_x_struct_class_array[result].ZoneStatus[2] = reader.GetString(61);
                        m8_x_struct_class_array[result].ZoneStatus[3] = reader.GetString(62);
                        m8_x_struct_class_array[result].ZoneStatus[4] = reader.GetString(63);
                        m8_x_struct_class_array[result].ZoneStatus[5] = reader.GetString(64);
                        m8_x_struct_class_array[result].ZoneStatus[6] = reader.GetString(65);
                        m8_x_struct_class_array[result].ZoneStatus[7] = reader.GetString(66);
                        // result doubles as the count and as the next slot to fill, and it only
                        // advances when a row has been stored.
                        result++;
                    }
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                // On a MySQL error the count resets to 0, although elements filled before the
                // error remain overwritten in the caller's array.
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }
}

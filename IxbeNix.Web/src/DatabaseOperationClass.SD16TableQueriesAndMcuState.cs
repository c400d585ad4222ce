/*
 * Reads SD16 status rows and maintains the MCU state table in MySQL, all through the shared
 * DatabaseConnection field of this partial class. Every method first checks that connection. When
 * it is null or closed, the method returns its failure value at once, and a closed connection is
 * also set to null, so later calls keep failing until the field is assigned again. The four SD16
 * readers build the same 104-column select against a numbered sd16_N_table and copy each row into
 * the arrays of an SD16TablexClass. The MCU methods create, truncate, probe, insert, delete,
 * update and read mcu_state_table, whose key is the pair mac and date_time. A MySqlException is
 * logged through printfDatabaseErrorDiary and turned into a status code or a zero count.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Windows.Forms;

public partial class DatabaseOperationClass
{
    //=============以下是SD16TablexClass 数据类的函数============================
    //
    //SD16状态表的查询操作，参数依次是表格编号、MAC地址、开始时间、结束时间、导出数据的List集合
    //返回值是查询的记录行数
    public int querySD16TablexData(int table_num, string mac, ref List<SD16TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
    {
        // ret is both the row counter and the result, so every early return below gives 0.
        int ret = 0;
        SD16TablexClass struct_class = null;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            // Dropping a closed connection by setting the shared field to null makes this and
            // every other method in the class return early until the field is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null mac skips the query and returns 0 with the list untouched; an empty string is
        // still queried.
        if (mac != null)
        {
            // The column order in this select fixes the reader indexes used below: 8 fixed columns
            // at indexes 0-7, then six groups of 16 numbered columns, 104 columns in all.
            string MySQLcommand = "select ";

            MySQLcommand += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //ZoneDescription 区域描述
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_description_" + (i + 1).ToString();

            //Voltage 灯盘电压
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", voltage_" + (i + 1).ToString();

            //Current 灯盘电流
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", current_" + (i + 1).ToString();

            //Power 灯盘功率
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", power_" + (i + 1).ToString();

            //FAI_State 灯盘电源状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", fai_state_" + (i + 1).ToString();

            //ZoneStatus 灯盘灯光状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_status_" + (i + 1).ToString();

            //指标查询MySQLcommand语句
            MySQLcommand += " from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            // Only mac is bound as a parameter. The table number and both times are written into
            // the SQL text, the times as whole-second literals, so fractional seconds are dropped.
            // between includes both ends: with start 08:00:00 and end 09:00:00, a row stamped
            // exactly 09:00:00 is returned.
            MySqlCommand cmd = new MySqlCommand(MySQLcommand, DatabaseConnection);
            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            // counter walks the reader column index across the six 16-column groups.
            int counter = 0;
            // Declared outside the try so the finally block can still close the reader when a read
            // throws.
            MySqlDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();

                // Each row becomes a new SD16TablexClass appended to the caller's list. Entries
                // already in the list are kept, and ret counts only the rows added here.
                while (reader.Read())
                {
                    //申请一行SD16TablexClass结构体数据缓存
                    struct_class = new SD16TablexClass();

                    //赋值
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);

                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);

                    //ZoneDescription 区域描述
                    counter = 8;
                    // The groups follow the select order. zone_description_n is column 7+n,
                    // voltage_n is 23+n, current_n is 39+n, power_n is 55+n, fai_state_n is 71+n
                    // and zone_status_n is 87+n. For example, voltage_3 is column 26 and
                    // zone_status_16 is the last column, 103.
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneDescription[i] = reader.GetString(counter++);

                    //Voltage 灯盘电压
                    for (int i = 0; i < 16; i++)
                        struct_class.Voltage[i] = reader.GetString(counter++);

                    //Current 灯盘电流
                    for (int i = 0; i < 16; i++)
                        struct_class.Current[i] = reader.GetString(counter++);

                    //Power 灯盘功率
                    for (int i = 0; i < 16; i++)
                        struct_class.Power[i] = reader.GetString(counter++);

                    //FAI_State 灯盘电源状态
                    for (int i = 0; i < 16; i++)
                        struct_class.FAI_State[i] = reader.GetString(counter++);

                    //ZoneStatus 灯盘灯光状态
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneStatus[i] = reader.GetString(counter++);

                    // The row is appended only after all 104 columns are read, so a row that fails
                    // partway is not added.
                    struct_class_list.Add(struct_class);
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                // Rows appended before the exception stay in the list while 0 is returned, so the
                // list can hold more new entries than the count says.
                ret = 0;
            }
            finally
            {
                // The finally block runs for any exception, caught or not. It closes the reader
                // left open by an interrupted loop; after a normal pass the reader is already
                // closed.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
        }

        //返回值是数据的个数
        return ret;
    }

    //SD16状态表的查询操作，参数依次是表格编号、MAC地址、排序方式、导出数据的SD16TablexClass
    //参数排序方式只有ASC和DESC两种
    //返回值是查询的记录行数
    public int querySD16TablexData(int table_num, string mac, string sort, ref List<SD16TablexClass> struct_class_list)
    {
        // Same flow as the time-range overload, but it returns every row for mac in the requested
        // order.
        int ret = 0;
        SD16TablexClass struct_class = null;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // sort is appended to the SQL text, so only the exact strings ASC and DESC pass. Any other
        // value, including lower case or null, returns 0 before a query is built.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return ret;
        }

        if (mac != null)
        {
            string MySQLcommand = "select ";

            MySQLcommand += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //ZoneDescription 区域描述
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_description_" + (i + 1).ToString();

            //Voltage 灯盘电压
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", voltage_" + (i + 1).ToString();

            //Current 灯盘电流
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", current_" + (i + 1).ToString();

            //Power 灯盘功率
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", power_" + (i + 1).ToString();

            //FAI_State 灯盘电源状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", fai_state_" + (i + 1).ToString();

            //ZoneStatus 灯盘灯光状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_status_" + (i + 1).ToString();

            //指标查询MySQLcommand语句
            MySQLcommand += " from sd16_" + table_num.ToString() + "_table where mac = @MAC order by date_time " + sort;

            // There is no time filter: all rows for mac in the numbered table are read, ordered by
            // date_time in the given direction.
            MySqlCommand cmd = new MySqlCommand(MySQLcommand, DatabaseConnection);
            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int counter = 0;
            MySqlDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();

                // Rows are appended to the caller's list as in the range overload. A
                // MySqlException returns 0 but keeps the rows already added.
                while (reader.Read())
                {
                    //申请一行SD16TablexClass结构体数据缓存
                    struct_class = new SD16TablexClass();

                    //赋值
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);

                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);

                    //ZoneDescription 区域描述
                    counter = 8;
                    // Same layout as the range overload: indexes 8-103 in six groups of 16,
                    // advanced by counter.
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneDescription[i] = reader.GetString(counter++);

                    //Voltage 灯盘电压
                    for (int i = 0; i < 16; i++)
                        struct_class.Voltage[i] = reader.GetString(counter++);

                    //Current 灯盘电流
                    for (int i = 0; i < 16; i++)
                        struct_class.Current[i] = reader.GetString(counter++);

                    //Power 灯盘功率
                    for (int i = 0; i < 16; i++)
                        struct_class.Power[i] = reader.GetString(counter++);

                    //FAI_State 灯盘电源状态
                    for (int i = 0; i < 16; i++)
                        struct_class.FAI_State[i] = reader.GetString(counter++);

                    //ZoneStatus 灯盘灯光状态
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneStatus[i] = reader.GetString(counter++);

                    struct_class_list.Add(struct_class);
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
        }

        //返回值是数据的个数
        return ret;
    }

    //SD16状态表的查询操作，参数依次是表格编号、MAC地址、日期时间、导出数据的SD16TablexClass
    //返回值是查询的记录行数
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, ref SD16TablexClass struct_class)
    {
        // Fills the caller's existing struct_class from a row whose date_time equals datatime. ret
        // ends as 1 when a row is found and 0 otherwise.
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // struct_class is written without a null check, so the caller must pass an instance with
        // its arrays in place. Only MySqlException is caught here.
        if (mac != null)
        {
            string MySQLcommand = "select ";

            MySQLcommand += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //ZoneDescription 区域描述
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_description_" + (i + 1).ToString();

            //Voltage 灯盘电压
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", voltage_" + (i + 1).ToString();

            //Current 灯盘电流
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", current_" + (i + 1).ToString();

            //Power 灯盘功率
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", power_" + (i + 1).ToString();

            //FAI_State 灯盘电源状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", fai_state_" + (i + 1).ToString();

            //ZoneStatus 灯盘灯光状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_status_" + (i + 1).ToString();

            //指标查询MySQLcommand语句
            MySQLcommand += " from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            // datatime is written as a whole-second literal, so the match works at one-second
            // resolution.
            MySqlCommand cmd = new MySqlCommand(MySQLcommand, DatabaseConnection);
            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int counter = 0;
            MySqlDataReader reader = null;
            try
            {
                // Only the first returned row is read; any further rows with the same mac and time
                // are ignored.
                reader = cmd.ExecuteReader();

                //读数据,且只读一个
                if (reader.Read())
                {
                    //赋值
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);

                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);

                    //ZoneDescription 区域描述
                    counter = 8;
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneDescription[i] = reader.GetString(counter++);

                    //Voltage 灯盘电压
                    for (int i = 0; i < 16; i++)
                        struct_class.Voltage[i] = reader.GetString(counter++);

                    //Current 灯盘电流
                    for (int i = 0; i < 16; i++)
                        struct_class.Current[i] = reader.GetString(counter++);

                    //Power 灯盘功率
                    for (int i = 0; i < 16; i++)
                        struct_class.Power[i] = reader.GetString(counter++);

                    //FAI_State 灯盘电源状态
                    for (int i = 0; i < 16; i++)
                        struct_class.FAI_State[i] = reader.GetString(counter++);

                    //ZoneStatus 灯盘灯光状态
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneStatus[i] = reader.GetString(counter++);

                    // When no row matches, struct_class keeps whatever values it held before the
                    // call.
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
        }

        //返回值是数据的个数
        return ret;
    }

    //SD16状态表的查询操作，参数依次是表格编号、MAC地址、排序方式、日期时间、导出数据的SD16TablexClass
    //输入参数排序方式只有ASC和DESC两种
    //返回值是查询的记录行数
    public int querySD16TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD16TablexClass struct_class)
    {
        // Like the exact-time overload, but with a checked sort direction. All matched rows share
        // one date_time, so the order by compares equal values.
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // Same check as the list overload: only ASC or DESC, case-sensitive. Anything else returns
        // 0 before a query.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return ret;
        }

        if (mac != null)
        {
            string MySQLcommand = "select ";

            MySQLcommand += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //ZoneDescription 区域描述
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_description_" + (i + 1).ToString();

            //Voltage 灯盘电压
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", voltage_" + (i + 1).ToString();

            //Current 灯盘电流
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", current_" + (i + 1).ToString();

            //Power 灯盘功率
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", power_" + (i + 1).ToString();

            //FAI_State 灯盘电源状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", fai_state_" + (i + 1).ToString();

            //ZoneStatus 灯盘灯光状态
            for (int i = 0; i < 16; i++)
                MySQLcommand += ", zone_status_" + (i + 1).ToString();

            //指标查询MySQLcommand语句
            MySQLcommand += " from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

            MySqlCommand cmd = new MySqlCommand(MySQLcommand, DatabaseConnection);
            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            int counter = 0;
            try
            {
                // The reader is local to the try block, and it is closed by the Close call after
                // the single read.
                MySqlDataReader reader = cmd.ExecuteReader();

                //读数据,且只读一个
                if (reader.Read())
                {
                    //赋值
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);
                    struct_class.Version = reader.GetString(2);
                    struct_class.State = reader.GetString(3);
                    struct_class.Temperature = reader.GetString(4);
                    struct_class.Humidity = reader.GetString(5);

                    struct_class.Event[0] = reader.GetString(6);
                    struct_class.Event[1] = reader.GetString(7);

                    //ZoneDescription 区域描述
                    counter = 8;
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneDescription[i] = reader.GetString(counter++);

                    //Voltage 灯盘电压
                    for (int i = 0; i < 16; i++)
                        struct_class.Voltage[i] = reader.GetString(counter++);

                    //Current 灯盘电流
                    for (int i = 0; i < 16; i++)
                        struct_class.Current[i] = reader.GetString(counter++);

                    //Power 灯盘功率
                    for (int i = 0; i < 16; i++)
                        struct_class.Power[i] = reader.GetString(counter++);

                    //FAI_State 灯盘电源状态
                    for (int i = 0; i < 16; i++)
                        struct_class.FAI_State[i] = reader.GetString(counter++);

                    //ZoneStatus 灯盘灯光状态
                    for (int i = 0; i < 16; i++)
                        struct_class.ZoneStatus[i] = reader.GetString(counter++);

                    // Returns 1 when a row was copied, otherwise 0 with struct_class unchanged.
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
        }

        //返回值是数据的个数
        return ret;
    }

    //=============以下是 MCU_StateTable 表格的函数============================
    //
    //MCU状态表的创建
    //返回0，创建成功
    //返回1，数据库连接失败
    //返回2，数据库状态表已经存在
    public byte createMCU_StateTable()
    {
        // ret starts at 1, so both connection checks report 1.
        byte ret = 1;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // The composite primary key (mac, date_time) allows one row per device per second.
        // addMCU_State and modifyMCU_State depend on it, and a repeated pair fails there with a
        // MySqlException.
        MySqlCommand cmd = new MySqlCommand("create table mcu_state_table(mac varchar(50), date_time datetime, version varchar(50), state1 varchar(1024), state2 varchar(1024), state3 varchar(1024), primary key(mac, date_time))", DatabaseConnection);
        try
        {
            // A create table statement reports no affected rows, so success yields 0.
            ret = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            // Any MySqlException maps to 2. An existing table is one such case, but other server
            // errors give the same code.
            ret = 2;
        }

        return ret;
    }

    //清空MCU状态表
    //返回0，清空成功
    //返回1，数据库连接失败
    //返回2，数据库状态表不存在
    public byte truncateMCU_StateTable()
    {
        byte ret = 1;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // truncate removes every row but keeps the table definition; success reports 0 affected
        // rows, which becomes the return value.
        MySqlCommand cmd = new MySqlCommand("truncate table mcu_state_table", DatabaseConnection);
        try
        {
            ret = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            // Every MySqlException, such as a missing table, becomes 2.
            ret = 2;
        }

        return ret;
    }

    //判断MCU状态表是否存在
    //返回0，查找成功
    //返回1，数据库连接失败
    //返回2，数据库状态表不存在
    public byte isMCU_StateTable()
    {
        byte ret = 1;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // In a like pattern the underscore matches any single character, so the returned name is
        // compared exactly further down.
        MySqlCommand cmd = new MySqlCommand("show tables like 'mcu_state_table'", DatabaseConnection);
        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();

            //读数据且只读一条记录
            if (reader.Read() == true)
            {
                //如果数据库咩有数据那么记录为空，之前是空指针异常，必须时记录集为空，因此加入非空判断
                if (!reader.IsDBNull(0))
                {
                    // Only the exact name sets 0. If no table matches, no row is read and ret
                    // keeps its starting value 1, the same value as a connection failure; 2 comes
                    // only from a MySqlException.
                    if (reader.GetString(0) == "mcu_state_table")
                        ret = 0;
                }
            }

            reader.Close();		//关闭本次查询的连接
        }
        //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            ret = 2;
        }

        return ret;
    }

    //MCU状态表的添加数据，参数依次是MCU状态的class
    //返回0，添加成功
    //返回1，数据库连接失败
    //返回2，数据库状态添加失败
    //返回3，数据库连接异常失败
    public byte addMCU_State(MCU_StateClass datas)
    {
        // ret starts at 1, which is also returned when datas is null, so callers see one code for
        // both cases.
        byte ret = 1;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (datas != null)
        {
            // State[0], State[1] and State[2] go to state1, state2 and state3. Every value,
            // including the DateTime, is bound as a parameter rather than written into the text.
            MySqlCommand cmd = new MySqlCommand("insert into mcu_state_table (mac, date_time, version, state1, state2, state3) value(@MAC_Address,@DateTime,@Version,@State1,@State2,@State3)", DatabaseConnection);

            cmd.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
            cmd.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
            cmd.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
            cmd.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value = datas.State[0];
            cmd.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value = datas.State[1];
            cmd.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value = datas.State[2];

            try
            {
                // A one-row insert affects exactly 1 row on success; any other count gives 2. A
                // repeated (mac, date_time) pair violates the primary key, arrives as a
                // MySqlException and gives 3.
                if (cmd.ExecuteNonQuery() == 1)
                    ret = 0;
                else
                    ret = 2;
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 3;
            }
        }

        return ret;
    }

    //MCU状态表的删除数据，参数是MAC地址
    //返回删除的行数
    public int deleteMCU_State(string mac)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // Only the empty string is rejected without a query. The result counts every row for that
        // mac across all times.
        if (mac != "")
        {
            MySqlCommand cmd = new MySqlCommand("delete from mcu_state_table where mac = @MAC", DatabaseConnection);

            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

            try
            {
                ret = cmd.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
        }

        return ret;
    }

    //MCU状态表的删除数据，参数是日期时间
    //返回删除的行数
    //输入参数是准备删除的日期时间
    public int deleteMCU_State(DateTime datatime)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // Deletes the rows of every mac stamped at this second. The time goes into the text as a
        // whole-second literal.
        MySqlCommand cmd = new MySqlCommand("delete from mcu_state_table where date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
        try
        {
            ret = cmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            ret = 0;
        }

        return ret;
    }

    //MCU状态表的删除数据，参数依次是MAC地址、日期时间
    //返回删除的行数
    public int deleteMCU_State(string mac, DateTime datatime)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // Both null and empty mac return 0 without a query. Because (mac, date_time) is the
        // primary key, at most one row matches, so the result is 0 or 1.
        if (mac != null)
        {
            if (mac != "")
            {
                MySqlCommand cmd = new MySqlCommand("delete from mcu_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
                cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    ret = cmd.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());

                    ret = 0;
                }
            }
        }

        return ret;
    }

    //MCU状态表的删除数据，参数依次是日期时间、MAC地址
    //删除该MAC地址在该日期时间之前的数据
    //返回删除的行数
    public int deleteMCU_State(DateTime datatime, string mac)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        if (mac != null)
        {
            if (mac != "")
            {
                // The comparison is strictly less-than, so a row stamped exactly at datatime is
                // kept. For example, with datatime 12:00:00 the row at 11:59:59 is deleted and the
                // row at 12:00:00 stays.
                MySqlCommand cmd = new MySqlCommand("delete from mcu_state_table where  date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @MAC", DatabaseConnection);
                cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
                try
                {
                    ret = cmd.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());

                    ret = 0;
                }
            }
        }

        return ret;
    }

    //MCU状态表的更改数据，参数依次是MAC地址、日期时间、MCU状态的class
    //返回更改的行数
    public int modifyMCU_State(string mac, DateTime datatime, MCU_StateClass datas)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null datas returns 0 without a query; mac is not checked here.
        if (datas != null)
        {
            try
            {
                // The where clause finds the row by its old key (mac, datatime), and the set
                // clause may give it a new key from datas. Moving it onto a pair that already
                // exists violates the primary key and returns 0 through the catch.
                MySqlCommand cmd = new MySqlCommand("update mcu_state_table set mac = @MAC_Address, date_time = @DateTime, version = @Version, state1 = @State1, state2 = @State2, state3 = @State3 where mac = @MAC_Address0 and date_time = @DateTime0", DatabaseConnection);
                cmd.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = datas.MAC_Address;
                cmd.Parameters.Add("@DateTime", MySqlDbType.DateTime).Value = datas.DateTime;
                cmd.Parameters.Add("@Version", MySqlDbType.VarChar, 50).Value = datas.Version;
                cmd.Parameters.Add("@State1", MySqlDbType.VarChar, 1024).Value = datas.State[0];
                cmd.Parameters.Add("@State2", MySqlDbType.VarChar, 1024).Value = datas.State[1];
                cmd.Parameters.Add("@State3", MySqlDbType.VarChar, 1024).Value = datas.State[2];

                cmd.Parameters.Add("@MAC_Address0", MySqlDbType.VarChar, 50).Value = mac;
                cmd.Parameters.Add("@DateTime0", MySqlDbType.DateTime).Value = datatime;

                // The old key names at most one row, so the count is 0 or 1.
                ret = cmd.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
        }

        return ret;
    }

    //MCU状态表的查询操作，参数依次是MAC地址、日期时间、导出数据的class
    //返回值是查询的记录行数
    public int queryMCU_State(string mac, DateTime datatime, ref MCU_StateClass datas)
    {
        int ret = 0;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // datas must be non-null; only the fields read from a matched row are overwritten.
        if (datas != null)
        {
            MySqlCommand cmd = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            // A null mac is bound as an empty string and then searched for like any other value.
            cmd.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac ?? "";
            try
            {
                MySqlDataReader reader = cmd.ExecuteReader();

                //读数据,且只读一个
                if (reader.Read())
                {
                    //赋值
                    datas.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    datas.DateTime = reader.GetDateTime(1);

                    // mac and date_time are primary key columns and so cannot be NULL. The other
                    // three columns can be, and a NULL leaves the matching field of datas at its
                    // previous value.
                    if (!reader.IsDBNull(2))
                        datas.Version = reader.GetString(2);

                    if (!reader.IsDBNull(3))
                        datas.State[0] = reader.GetString(3);

                    if (!reader.IsDBNull(4))
                        datas.State[1] = reader.GetString(4);

                    if (!reader.IsDBNull(5))
                        datas.State[2] = reader.GetString(5);

                    // ret is 1 for a found row, otherwise 0 with datas untouched.
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
        }

        return ret;
    }

    //MCU状态表的查询操作，参数依次是导出数据的List
    //返回值是查询的记录行数
    public int queryMCU_State(ref List<MCU_StateClass> struct_class_list)
    {
        int ret = 0;
        MCU_StateClass struct_class = null;

        //数据库连接
        if (DatabaseConnection == null)
            return ret;

        //数据库连接状态判断
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        // A null list returns 0 without a query.
        if (struct_class_list != null)
        {
            // There is no where or order by, so every row of the table comes back in the server's
            // order.
            MySqlCommand cmd = new MySqlCommand("select mac, date_time, version, state1, state2, state3 from mcu_state_table", DatabaseConnection);
            try
            {
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    //申请mcu_state结构体数据缓存
                    struct_class = new MCU_StateClass();

                    //赋值
                    struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    struct_class.DateTime = reader.GetDateTime(1);

                    // A NULL version or state column leaves the new instance's own initial value
                    // in place.
                    if (!reader.IsDBNull(2))
                        struct_class.Version = reader.GetString(2);

                    if (!reader.IsDBNull(3))
                        struct_class.State[0] = reader.GetString(3);

                    if (!reader.IsDBNull(4))
                        struct_class.State[1] = reader.GetString(4);

                    if (!reader.IsDBNull(5))
                        struct_class.State[2] = reader.GetString(5);

                    // Each row is a new MCU_StateClass appended to the existing list. A
                    // MySqlException gives 0 but keeps the rows already appended.
                    struct_class_list.Add(struct_class);
                    ret++;
                }

                reader.Close();		//关闭本次查询的连接
            }
            //如果发生异常(异常有数据库连接异常、数据查询异常、数据读异常等等)
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());

                ret = 0;
            }
        }

        return ret;
    }
}

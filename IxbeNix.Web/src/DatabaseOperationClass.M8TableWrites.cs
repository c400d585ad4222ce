/*
 * Reads and writes device rows in MySQL through the class's shared DatabaseConnection field,
 * working on tables named fp{n}_table and m8_{n}_table, where the number comes from the caller's
 * table_num. Every method first checks that shared connection: a null field ends the call with a
 * default result, and a closed one is closed and set to null before the call ends the same way.
 * For the M8 tables the methods create the table, check that it exists, insert one record, delete
 * by MAC, by MAC and time or by MAC before a time, and read every row for a MAC in ascending time
 * order. A capped insert combines these: it reads the existing rows for a MAC, deletes the oldest
 * ones over the limit, then calls the single-record insert. MySqlException failures are logged
 * through printfDatabaseErrorDiary and turned into return codes. Timestamps are always sent as
 * second-precision text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

/* 数据库指令类 */
public partial class DatabaseOperationClass
{
    /* 查询Fire Panel-x指定_MAC地址_指定时间的数据 */
    public int queryFPxData(int table_num, string mac, DateTime datatime, ref FPxClass fpx_struct_class)
    {
        // Despite the name, the result is a found flag: 0 when there is no connection, mac is
        // null, no row matches or a MySqlException is caught, and 1 only after a matching row has
        // been copied into fpx_struct_class.
        int query_lenth = 0;                                                        /* 查询长度 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            // A null connection field means no command can be built, so the method returns 0
            // without touching fpx_struct_class.
            return query_lenth;
        }

        // A closed connection is closed once more and the shared field is set to null, so this
        // call and every later call in this class stop at the null check above instead of issuing
        // commands on it.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_lenth;
        }

        /* 查询命令 */
        if (mac != null)
        {
            // The table name is spliced from table_num, so 3 gives fp3_table, while mac and the
            // time are bound as parameters. Because both key values are matched with equality, the
            // ORDER BY only decides which matching row Read sees first, and only that first row is
            // copied. A null mac skips the query and leaves the result at 0, but an empty string
            // is still sent to the server.
            MySqlCommand query_command = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + Convert.ToString(table_num) + "_table where mac = @mac and date_time = @date_time order by date_time ASC", DatabaseConnection);
            query_command.Parameters.AddWithValue("@mac", mac);
            // The time is sent as "yyyy-MM-dd HH:mm:ss" text, so any fractional seconds in
            // datatime are dropped and the stored value has to match to the whole second.
            query_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            // The catch below handles only MySqlException; any other exception type raised while
            // executing or reading reaches the caller.
            try
            {
                MySqlDataReader query_command_return = query_command.ExecuteReader();

                /* 执行命令 */
                if (query_command_return.Read())
                {
                    // Each ordinal is a position in the select list: 0 is mac, 1 date_time, 2
                    // model_number, and so on up to 22 for battery_install_time. Adding or
                    // reordering a column means changing the select text and these indexes
                    // together. The fields of the caller's object are overwritten in place, so
                    // fpx_struct_class must already refer to an instance.
                    fpx_struct_class.MAC_Address = query_command_return.GetString(0);
                    query_command_return.GetDateTime(1);
                    fpx_struct_class.DateTime = query_command_return.GetDateTime(1);
                    fpx_struct_class.ModelNumber = query_command_return.GetString(2);
                    fpx_struct_class.Version = query_command_return.GetString(3);
                    fpx_struct_class.SystemFaultStatus = query_command_return.GetString(4);
                    fpx_struct_class.SystemFaultDetail = query_command_return.GetString(5);
                    fpx_struct_class.ACFaultStatus = query_command_return.GetString(6);
                    fpx_struct_class.FAIStatus = query_command_return.GetString(7);
                    fpx_struct_class.OutputLatchingOnFAI = query_command_return.GetString(8);
                    fpx_struct_class.OutputVoltage = query_command_return.GetString(9);
                    fpx_struct_class.OutputCurrent = query_command_return.GetString(10);
                    fpx_struct_class.InputAC_Voltage = query_command_return.GetString(11);
                    fpx_struct_class.BatteryVoltage = query_command_return.GetString(12);
                    fpx_struct_class.BatteryChargeCurrent = query_command_return.GetString(13);
                    fpx_struct_class.TotalPowerUpTime = query_command_return.GetString(14);
                    fpx_struct_class.AC_FaultTotal = query_command_return.GetString(15);
                    fpx_struct_class.SystemFaultTotal = query_command_return.GetString(16);
                    fpx_struct_class.BatteryElectricQuantity = query_command_return.GetString(17);
                    fpx_struct_class.BatteryRuntimeTestTotal = query_command_return.GetString(18);
                    fpx_struct_class.BatteryRuntimeTestFailedTotal = query_command_return.GetString(19);
                    fpx_struct_class.RequiredBatteryRuntime = query_command_return.GetString(20);
                    fpx_struct_class.RequiredActualStandby = query_command_return.GetString(21);
                    fpx_struct_class.BatteryInstallTime = query_command_return.GetString(22);

                    // The flag is set only after all 23 columns have been copied, so a result of 1
                    // means every field listed above holds the row's values.
                    query_lenth = 1;
                }

                // Closing the reader releases the connection, because MySql.Data does not allow
                // another command to run on a connection while a reader on it is still open.
                query_command_return.Close();
            }
            catch (MySqlException error)
            {
                // The full exception text is logged and the result is forced to 0, so to the
                // caller a failed query looks the same as a missing row.
                printfDatabaseErrorDiary(error.ToString());
                query_lenth = 0;
            }
        }

        return query_lenth;
    }

    /* 查询Fire Panel-x指定_MAC地址_指定时间的数据_排序 */
    public int queryFPxData(int table_num, string mac, DateTime datatime, string sort, ref FPxClass fpx_struct_class)
    {
        // Returns the same 0 or 1 found flag as the overload without sort; the two differ only in
        // the ordering keyword placed in the SQL.
        int query_lenth = 0;                                                        /* 查询长度 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return query_lenth;
        }

        // Same closed-connection handling as the other overload: closing and clearing the shared
        // field makes later calls stop at the null check.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_lenth;
        }

        /* 排序方式 */
        switch (sort)
        {
            // sort is appended to the SQL text as it is, so only the exact strings "ASC" and
            // "DESC" are accepted. The match is case-sensitive: "asc", an empty string or null
            // return 0 before any command is built.
            case "ASC":
            case "DESC":
                break;
            default:
                return query_lenth;
        }

        /* 查询命令 */
        if (mac != null)
        {
            // For example, table_num 2 with sort "DESC" ends the text with "from fp2_table where
            // mac = @mac and date_time = @date_time order by date_time DESC". As in the other
            // overload, the equality on both columns leaves ordering to decide only which matching
            // row is read first.
            MySqlCommand query_command = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + Convert.ToString(table_num) + "_table where mac = @mac and date_time = @date_time order by date_time " + sort, DatabaseConnection);
            query_command.Parameters.AddWithValue("@mac", mac);
            // The time is formatted to whole seconds here as well, so the stored date_time must
            // match to the second.
            query_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                // The reader is read at most once below, so any further matching rows are ignored.
                MySqlDataReader query_command_return = query_command.ExecuteReader();

                /* 执行命令 */
                if (query_command_return.Read())
                {
                    // The column ordinals map to fields exactly as in the overload without sort;
                    // keep the two mappings in step whenever a column changes.
                    fpx_struct_class.MAC_Address = query_command_return.GetString(0);
                    query_command_return.GetDateTime(1);
                    fpx_struct_class.DateTime = query_command_return.GetDateTime(1);
                    fpx_struct_class.ModelNumber = query_command_return.GetString(2);
                    fpx_struct_class.Version = query_command_return.GetString(3);
                    fpx_struct_class.SystemFaultStatus = query_command_return.GetString(4);
                    fpx_struct_class.SystemFaultDetail = query_command_return.GetString(5);
                    fpx_struct_class.ACFaultStatus = query_command_return.GetString(6);
                    fpx_struct_class.FAIStatus = query_command_return.GetString(7);
                    fpx_struct_class.OutputLatchingOnFAI = query_command_return.GetString(8);
                    fpx_struct_class.OutputVoltage = query_command_return.GetString(9);
                    fpx_struct_class.OutputCurrent = query_command_return.GetString(10);
                    fpx_struct_class.InputAC_Voltage = query_command_return.GetString(11);
                    fpx_struct_class.BatteryVoltage = query_command_return.GetString(12);
                    fpx_struct_class.BatteryChargeCurrent = query_command_return.GetString(13);
                    fpx_struct_class.TotalPowerUpTime = query_command_return.GetString(14);
                    fpx_struct_class.AC_FaultTotal = query_command_return.GetString(15);
                    fpx_struct_class.SystemFaultTotal = query_command_return.GetString(16);
                    fpx_struct_class.BatteryElectricQuantity = query_command_return.GetString(17);
                    fpx_struct_class.BatteryRuntimeTestTotal = query_command_return.GetString(18);
                    fpx_struct_class.BatteryRuntimeTestFailedTotal = query_command_return.GetString(19);
                    fpx_struct_class.RequiredBatteryRuntime = query_command_return.GetString(20);
                    fpx_struct_class.RequiredActualStandby = query_command_return.GetString(21);
                    fpx_struct_class.BatteryInstallTime = query_command_return.GetString(22);

                    query_lenth = 1;
                }

                // The reader is closed before returning so the shared connection can run the next
                // command.
                query_command_return.Close();
            }
            catch (MySqlException error)
            {
                // A MySqlException is logged and reported as 0, the same value as a missing row.
                printfDatabaseErrorDiary(error.ToString());
                query_lenth = 0;
            }
        }

        return query_lenth;
    }

    /* 建立M8类产品x号数据表 */
    public byte createM8TablexDataTable(int table_num)
    {
        // Return code 1 means no usable connection and 2 a MySqlException, which includes the
        // server rejecting a table name that already exists. Otherwise the code is the
        // affected-row count returned by the driver, cast to byte.
        byte return_num = 1;                                                        /* 返回码 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            // With no connection the method returns 1 without building the CREATE statement.
            return return_num;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            // The closed connection is closed and cleared so later calls in this class see a null
            // field.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        /* 建表命令 */
        MySqlCommand create_table_command = new MySqlCommand( "create table m8_" + Convert.ToString(table_num) + "_table(" +
                                                              "mac varchar(50), " +
                                                              "date_time datetime, " +
                                                              "version varchar(50), " +
                                                              "zone_description_1 varchar(50), " +
                                                              "zone_description_2 varchar(50), " +
                                                              "zone_description_3 varchar(50), " +
                                                              "zone_description_4 varchar(50)," +
                                                              "zone_description_5 varchar(50), " +
                                                              "zone_description_6 varchar(50), " +
                                                              "zone_description_7 varchar(50), " +
                                                              "zone_description_8 varchar(50)," +
                                                              "voltage_1 varchar(50), " +
                                                              "voltage_2 varchar(50), " +
                                                              "voltage_3 varchar(50), " +
                                                              "voltage_4 varchar(50)," +
                                                              "voltage_5 varchar(50), " +
                                                              "voltage_6 varchar(50), " +
                                                              "voltage_7 varchar(50), " +
                                                              "voltage_8 varchar(50)," +
                                                              "current_1 varchar(50), " +
                                                              "current_2 varchar(50), " +
                                                              "current_3 varchar(50), " +
                                                              "current_4 varchar(50)," +
                                                              "current_5 varchar(50), " +
                                                              "current_6 varchar(50), " +
                                                              "current_7 varchar(50), " +
                                                              "current_8 varchar(50)," +
                                                              "power_1 varchar(50), " +
                                                              "power_2 varchar(50), " +
                                                              "power_3 varchar(50), " +
                                                              "power_4 varchar(50)," +
                                                              "power_5 varchar(50), " +
                                                              "power_6 varchar(50), " +
                                                              "power_7 varchar(50), " +
                                                              "power_8 varchar(50)," +
                                                              "power_ready_1 varchar(50), " +
                                                              "power_ready_2 varchar(50), " +
                                                              "power_ready_3 varchar(50), " +
                                                              "power_ready_4 varchar(50)," +
                                                              "power_ready_5 varchar(50), " +
                                                              "power_ready_6 varchar(50), " +
                                                              "power_ready_7 varchar(50), " +
                                                              "power_ready_8 varchar(50)," +
                                                              "control_input_1 varchar(50), " +
                                                              "control_input_2 varchar(50), " +
                                                              "control_input_3 varchar(50), " +
                                                              "control_input_4 varchar(50)," +
                                                              "control_input_5 varchar(50), " +
                                                              "control_input_6 varchar(50), " +
                                                              "control_input_7 varchar(50), " +
                                                              "control_input_8 varchar(50)," +
                                                              "fai_state_1 varchar(20), " +
                                                              "fai_state_2 varchar(20), " +
                                                              "fai_state_3 varchar(20), " +
                                                              "fai_state_4 varchar(20)," +
                                                              "fai_state_5 varchar(20), " +
                                                              "fai_state_6 varchar(20), " +
                                                              "fai_state_7 varchar(20), " +
                                                              "fai_state_8 varchar(20)," +
                                                              "zone_status_1 varchar(50), " +
                                                              "zone_status_2 varchar(50), " +
                                                              "zone_status_3 varchar(50), " +
                                                              "zone_status_4 varchar(50)," +
                                                              "zone_status_5 varchar(50), " +
                                                              "zone_status_6 varchar(50), " +
                                                              "zone_status_7 varchar(50), " +
                                                              "zone_status_8 varchar(50), " +
                                                              "primary key(mac, date_time))", DatabaseConnection);

        /* 执行命令 */
        try
        {
            // The statement built above creates m8_{table_num}_table with 67 columns. These are
            // mac, date_time and version, followed by eight numbered columns for each of
            // zone_description, voltage, current, power, power_ready, control_input, fai_state (20
            // characters) and zone_status (50 characters). The composite primary key (mac,
            // date_time) allows only one row per MAC for each whole second. The insert and query
            // methods below list these columns in the same order.
            return_num = (byte)create_table_command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // Any MySqlException, a duplicate table name included, is logged and reported as 2.
            return_num = 2;                                                 /* 数据库错误 */
        }

        return return_num;
    }

    /* 确认M8类产品x号数据表是否存在 */
    public byte isM8TablexDataTable(int table_num)
    {
        // Return codes: 0 when the exact table name is found, 1 when there is no connection or the
        // name is not found, and 2 on a MySqlException.
        byte return_num = 1;                                                        /* 返回码 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return return_num;
        }

        // As elsewhere, a closed connection is closed and cleared, and the method reports 1.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        /* 查询命令 */
        MySqlCommand query_command = new MySqlCommand("show tables like 'm8_" + Convert.ToString(table_num) + "_table'", DatabaseConnection);

        // The table number is placed inside a LIKE pattern, where '_' matches any single
        // character. For table 1 the pattern 'm8_1_table' would also match a name such as
        // m8x1xtable, which is why the returned name is compared exactly below.
        try
        {
            MySqlDataReader query_command_return = query_command.ExecuteReader();

            /* 执行命令 */
            if (query_command_return.Read())
            {
                // Only the first name returned is checked. A NULL value or a name that differs
                // from "m8_" + number + "_table" leaves the code at 1.
                if ((query_command_return.IsDBNull(0) == false) && (query_command_return.GetString(0) == "m8_" + Convert.ToString(table_num) + "_table"))
                {
                    return_num = 0;
                }
            }

            // The reader is closed whether or not a row was found, freeing the connection for the
            // next command.
            query_command_return.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // A failed SHOW TABLES is logged and reported as 2, which is distinct from "not found"
            // (1).
            return_num = 2;                                                 /* 数据库错误 */
        }

        return return_num;
    }

    /* 添加M8类产品x号数据表数据条目 */
    public byte addM8TablexData(int table_num, M8TablexClass m8_x_struct_data)
    {
        // Return codes: 1 for no connection or a null record, 0 when exactly one row was inserted,
        // 2 when the server reports any other count, and 3 on a MySqlException such as a duplicate
        // (mac, date_time) key.
        byte return_num = 1;                                                        /* 返回码 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            // The no-connection exit and the null-record exit both return 1, so a caller cannot
            // tell them apart from the code.
            return return_num;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_num;
        }

        /* 添加命令 */
        if (m8_x_struct_data != null)
        {
            // The column list and the @-parameters follow the table schema order and must stay
            // paired one to one. MySQL accepts VALUE as a synonym for VALUES. table_num picks the
            // target table, so 4 writes to m8_4_table.
            MySqlCommand insert_command = new MySqlCommand("insert into m8_" + Convert.ToString(table_num) + "_table (" +        /* MySql添加命令 */
                                                      "mac, " +
                                                      "date_time, " +
                                                      "version, " +
                                                      "zone_description_1, " +
                                                      "zone_description_2, " +
                                                      "zone_description_3, " +
                                                      "zone_description_4, " +
                                                      "zone_description_5, " +
                                                      "zone_description_6, " +
                                                      "zone_description_7, " +
                                                      "zone_description_8, " +
                                                      "voltage_1, " +
                                                      "voltage_2, " +
                                                      "voltage_3, " +
                                                      "voltage_4, " +
                                                      "voltage_5, " +
                                                      "voltage_6, " +
                                                      "voltage_7, " +
                                                      "voltage_8, " +
                                                      "current_1, " +
                                                      "current_2, " +
                                                      "current_3, " +
                                                      "current_4, " +
                                                      "current_5, " +
                                                      "current_6, " +
                                                      "current_7, " +
                                                      "current_8, " +
                                                      "power_1, " +
                                                      "power_2, " +
                                                      "power_3, " +
                                                      "power_4, " +
                                                      "power_5, " +
                                                      "power_6, " +
                                                      "power_7, " +
                                                      "power_8, " +
                                                      "power_ready_1, " +
                                                      "power_ready_2, " +
                                                      "power_ready_3, " +
                                                      "power_ready_4, " +
                                                      "power_ready_5, " +
                                                      "power_ready_6, " +
                                                      "power_ready_7, " +
                                                      "power_ready_8, " +
                                                      "control_input_1, " +
                                                      "control_input_2, " +
                                                      "control_input_3, " +
                                                      "control_input_4, " +
                                                      "control_input_5, " +
                                                      "control_input_6, " +
                                                      "control_input_7, " +
                                                      "control_input_8, " +
                                                      "fai_state_1, " +
                                                      "fai_state_2, " +
                                                      "fai_state_3, " +
                                                      "fai_state_4, " +
                                                      "fai_state_5, " +
                                                      "fai_state_6, " +
                                                      "fai_state_7, " +
                                                      "fai_state_8, " +
                                                      "zone_status_1, " +
                                                      "zone_status_2, " +
                                                      "zone_status_3, " +
                                                      "zone_status_4, " +
                                                      "zone_status_5, " +
                                                      "zone_status_6, " +
                                                      "zone_status_7, " +
                                                      "zone_status_8) " +
                                                      "value" +
                                                      "(" +
                                                      "@mac, " +
                                                      "@date_time, " +
                                                      "@version, " +
                                                      "@zone_description_1, " +
                                                      "@zone_description_2, " +
                                                      "@zone_description_3, " +
                                                      "@zone_description_4, " +
                                                      "@zone_description_5, " +
                                                      "@zone_description_6, " +
                                                      "@zone_description_7, " +
                                                      "@zone_description_8, " +
                                                      "@voltage_1, " +
                                                      "@voltage_2, " +
                                                      "@voltage_3, " +
                                                      "@voltage_4, " +
                                                      "@voltage_5, " +
                                                      "@voltage_6, " +
                                                      "@voltage_7, " +
                                                      "@voltage_8, " +
                                                      "@current_1, " +
                                                      "@current_2, " +
                                                      "@current_3, " +
                                                      "@current_4, " +
                                                      "@current_5, " +
                                                      "@current_6, " +
                                                      "@current_7, " +
                                                      "@current_8, " +
                                                      "@power_1, " +
                                                      "@power_2, " +
                                                      "@power_3, " +
                                                      "@power_4, " +
                                                      "@power_5, " +
                                                      "@power_6, " +
                                                      "@power_7, " +
                                                      "@power_8, " +
                                                      "@power_ready_1, " +
                                                      "@power_ready_2, " +
                                                      "@power_ready_3, " +
                                                      "@power_ready_4, " +
                                                      "@power_ready_5, " +
                                                      "@power_ready_6, " +
                                                      "@power_ready_7, " +
                                                      "@power_ready_8, " +
                                                      "@control_input_1, " +
                                                      "@control_input_2, " +
                                                      "@control_input_3, " +
                                                      "@control_input_4, " +
                                                      "@control_input_5, " +
                                                      "@control_input_6, " +
                                                      "@control_input_7, " +
                                                      "@control_input_8, " +
                                                      "@fai_state_1, " +
                                                      "@fai_state_2, " +
                                                      "@fai_state_3, " +
                                                      "@fai_state_4, " +
                                                      "@fai_state_5, " +
                                                      "@fai_state_6, " +
                                                      "@fai_state_7, " +
                                                      "@fai_state_8, " +
                                                      "@zone_status_1, " +
                                                      "@zone_status_2, " +
                                                      "@zone_status_3, " +
                                                      "@zone_status_4, " +
                                                      "@zone_status_5, " +
                                                      "@zone_status_6, " +
                                                      "@zone_status_7, " +
                                                      "@zone_status_8)", DatabaseConnection);

            /* 命令参数 */
            insert_command.Parameters.AddWithValue("@mac", Convert.ToString(m8_x_struct_data.MAC_Address) ?? "");
            // date_time is sent as second-precision text. Two records for the same MAC within the
            // same second therefore share a primary key, and the second insert fails with code 3.
            insert_command.Parameters.AddWithValue("@date_time", m8_x_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // Each value is converted to text and a null ends up as an empty string through the
            // coalesce, so none of the text parameters is bound as null.
            insert_command.Parameters.AddWithValue("@version", Convert.ToString(m8_x_struct_data.Version) ?? "");

            // The loop binds the remaining 64 parameters, eight for each of the eight column
            // groups. Each array on the record must therefore hold at least eight elements.
            for (int vary = 0; vary < 8; vary++)
            {
                // The suffix is one-based: when vary is 0 the suffix is "1", so element 0 of each
                // array goes to the column ending in _1 and element 7 to the one ending in _8.
                string number = Convert.ToString(vary + 1);

                insert_command.Parameters.AddWithValue("@zone_description_" + number, Convert.ToString(m8_x_struct_data.ZoneDescription[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@voltage_" + number, Convert.ToString(m8_x_struct_data.Voltage[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@current_" + number, Convert.ToString(m8_x_struct_data.Current[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@power_" + number, Convert.ToString(m8_x_struct_data.Power[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@power_ready_" + number, Convert.ToString(m8_x_struct_data.PowerReady[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@control_input_" + number, Convert.ToString(m8_x_struct_data.ControlInput[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@fai_state_" + number, Convert.ToString(m8_x_struct_data.FAI_State[vary]) ?? "");
                insert_command.Parameters.AddWithValue("@zone_status_" + number, Convert.ToString(m8_x_struct_data.ZoneStatus[vary]) ?? "");
            }

            /* 执行命令 */
            try
            {
                // A single-row INSERT reports one affected row on success. Any other count is
                // treated as a failed add (2), as distinct from a thrown MySqlException (3).
                if (insert_command.ExecuteNonQuery() == 1)
                {
                    return_num = 0;                                                     /* 添加成功 */
                }
                else
                {
                    return_num = 2;                                                     /* 添加失败 */
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // The exception is logged first, so the duplicate-key or schema error text is kept
                // even though the caller only receives 3.
                return_num = 3;                                                 /* 数据库错误 */
            }
        }

        return return_num;
    }

    /* 添加M8类产品x号数据表数据条目_限制长度 */
    public byte addM8TablexData(int table_num, string restrict_mac, uint restrict_number, M8TablexClass m8_x_struct_data)
    {
        // The final code is the one returned by the single-record insert (0, 1, 2 or 3). The
        // deletions made beforehand do not change it.
        byte return_num = 1;                                                                /* 返回码 */

        // This buffer for the existing rows of restrict_mac holds twice restrict_number slots.
        // Each slot is filled with a new instance before the array is passed by ref to the array
        // overload of queryM8TablexData.
        M8TablexClass[] m8_x_struct_data_ = new M8TablexClass[restrict_number * 2];         /* 搜索到的数据 */

        /* 构建搜索后存储结构数组 */
        for (int vary = 0; vary < restrict_number * 2; vary++)
        {
            m8_x_struct_data_[vary] = new M8TablexClass();
        }

        // The count returned by that query is cast to uint. It serves both as the number of rows
        // held for this MAC and as the starting point for how many rows to remove.
        uint index = (uint)queryM8TablexData(table_num, restrict_mac, ref m8_x_struct_data_);       /* 查询指定MAC地址的数据 */

        /* 判断是否需要删除数据库中的数据 */
        if (index >= restrict_number && index > 0)
        {
            // Rows are removed only when the count has reached the limit, and count − limit + 1 of
            // them leaves exactly one free place for the new row. For example, with
            // restrict_number 5 and a count of 7, index becomes 3. Three entries are deleted and 7
            // − 3 + 1 = 5 rows remain after the insert.
            index -= restrict_number;
            index++;

            /* 从数据库中删除数据 */
            for (int vary = 0; vary < index; vary++)
            {
                // Entries are taken from the front of the array, and each one is removed through
                // the exact MAC-and-time delete. Which rows go therefore depends on the order in
                // which the query fills the array.
                deleteM8TablexData(table_num, m8_x_struct_data_[vary].MAC_Address, m8_x_struct_data_[vary].DateTime);
            }
        }

        // The insert runs whether no deletion was needed or some deletions removed nothing, so the
        // table can still exceed the limit when deletes fail.
        return_num = addM8TablexData(table_num, m8_x_struct_data);        /* 添加最新添加的数据 */

        return return_num;
    }

    /* 删除M8类产品x号数据表中指定_MAC地址_的所有数据 */
    public int deleteM8TablexData(int table_num, string mac)
    {
        // The result is the number of rows deleted. It is 0 for no connection, a null or empty
        // mac, no matching rows or a MySqlException, and the caller cannot tell these cases apart
        // by the value alone.
        int delete_lenth = 0;                                                       /* 删除长度 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return delete_lenth;
        }

        // A closed connection is closed and cleared, and the method reports that nothing was
        // deleted.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_lenth;
        }

        /* 删除命令 */
        if ((mac != null) && (mac != ""))
        {
            // Only the MAC is matched, so every row for that device is removed regardless of its
            // timestamp.
            MySqlCommand delete_command = new MySqlCommand("delete from m8_" + Convert.ToString(table_num) + "_table where mac = @mac", DatabaseConnection);
            delete_command.Parameters.AddWithValue("@mac", mac);

            /* 执行命令 */
            try
            {
                // The affected-row count reported by the server becomes the result directly.
                delete_lenth = delete_command.ExecuteNonQuery();

            }
            catch (MySqlException error)
            {
                // Errors are logged, and the count is forced to 0 even if the server had already
                // removed some rows.
                printfDatabaseErrorDiary(error.ToString());
                delete_lenth = 0;
            }
        }

        return delete_lenth;
    }

    /* 删除M8类产品x号数据表中指定_MAC地址_、_时间_的数据 */
    public int deleteM8TablexData(int table_num, string mac, DateTime datatime)
    {
        // Returns the number of rows deleted, with 0 for every failure path as in the MAC-only
        // overload.
        int delete_lenth = 0;                                                       /* 删除长度 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return delete_lenth;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_lenth;
        }

        /* 删除命令 */
        if ((mac != null) && (mac != ""))
        {
            // Because (mac, date_time) is the primary key, this delete removes at most one row.
            // The time is compared after it has been formatted to whole seconds.
            MySqlCommand delete_command = new MySqlCommand("delete from m8_" + Convert.ToString(table_num) + "_table where mac = @mac and date_time = @date_time", DatabaseConnection);
            delete_command.Parameters.AddWithValue("@mac", mac);
            delete_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            /* 执行命令 */
            try
            {
                // A result of 0 here can also mean the timestamp did not match to the second,
                // which can happen when the caller's DateTime carries milliseconds that the stored
                // value lacks.
                delete_lenth = delete_command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                delete_lenth = 0;
            }
        }

        return delete_lenth;
    }

    /* 删除M8类产品x号数据表中指定_时间_之前、指定_MAC地址_的所有数据 */
    public int deleteM8TablexData(int table_num, DateTime datatime, string mac)
    {
        // Only the argument order (DateTime, string) selects this overload over the (string,
        // DateTime) one. Swapping the arguments turns an exact-time delete into a delete of every
        // older row.
        int delete_lenth = 0;                                                       /* 删除长度 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return delete_lenth;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_lenth;
        }

        /* 删除命令 */
        if ((mac != null) && (mac != ""))
        {
            // The comparison is strictly less than, so a row stamped exactly at datatime is kept.
            // Only rows for this MAC are affected.
            MySqlCommand delete_command = new MySqlCommand("delete from m8_" + Convert.ToString(table_num) + "_table where date_time < @date_time and mac = @mac", DatabaseConnection);
            delete_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            delete_command.Parameters.AddWithValue("@mac", mac);

            /* 执行命令 */
            try
            {
                // The result is the number of older rows removed, which can be any count from 0
                // up.
                delete_lenth = delete_command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                delete_lenth = 0;
            }
        }

        return delete_lenth;
    }

    /* 查询M8类产品x号数据库指定_MAC地址_的数据 */
    public int queryM8TablexData(int table_num, string mac, ref List<M8TablexClass> m8_x_struct_class_list)
    {
        // The result is the number of rows appended to the caller's list during this call, or 0
        // when there is no connection, mac is null or a MySqlException is caught.
        int query_lenth = 0;                                                        /* 查询长度 */
        // Holds the record being filled for the current row; each loop pass replaces it with a new
        // instance.
        M8TablexClass m8_x_struct_class = null;                                     /* 记录数据暂存类 */

        /* 测试数据库连接 */
        if (DatabaseConnection == null)
        {                                                                           /* 数据库连接不存在 */
            return query_lenth;
        }

        // A closed connection is closed and cleared, and the list is left untouched.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {                                                                           /* 数据库连接被关闭 */
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_lenth;
        }

        /* 查询命令 */
        if (mac != null)
        {
            // Rows come back oldest first because of the ascending date_time order. A null mac
            // skips the query, but an empty string is still sent to the server.
            MySqlCommand query_command = new MySqlCommand("select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8 from m8_" + Convert.ToString(table_num) + "_table where mac = @mac order by date_time ASC", DatabaseConnection);
            query_command.Parameters.AddWithValue("@mac", mac);

            /* 执行命令 */
            try
            {
                // The reader is read to the end, one M8TablexClass per row.
                MySqlDataReader query_command_return = query_command.ExecuteReader();

                /* 从数据库拷贝数据至数据结构 */
                while (query_command_return.Read())
                {
                    // Each row gets its own instance, so list entries never share arrays. The
                    // instance's arrays must already have eight slots for the indexed writes
                    // below.
                    m8_x_struct_class = new M8TablexClass();

                    // Ordinal mapping: 0 is mac, 1 date_time and 2 version, followed by blocks of
                    // eight: 3–10 ZoneDescription, 11–18 Voltage, 19–26 Current, 27–34 Power,
                    // 35–42 PowerReady, 43–50 ControlInput, 51–58 FAI_State and 59–66 ZoneStatus.
                    // For example, Power[2] is read from ordinal 27 + 2 = 29, the power_3 column.
                    m8_x_struct_class.MAC_Address = query_command_return.GetString(0);
                    query_command_return.GetDateTime(1);
                    m8_x_struct_class.DateTime = query_command_return.GetDateTime(1);
                    m8_x_struct_class.Version = query_command_return.GetString(2);
                    m8_x_struct_class.ZoneDescription[0] = query_command_return.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = query_command_return.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = query_command_return.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = query_command_return.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = query_command_return.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = query_command_return.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = query_command_return.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = query_command_return.GetString(10);
                    m8_x_struct_class.Voltage[0] = query_command_return.GetString(11);
                    m8_x_struct_class.Voltage[1] = query_command_return.GetString(12);
                    m8_x_struct_class.Voltage[2] = query_command_return.GetString(13);
                    m8_x_struct_class.Voltage[3] = query_command_return.GetString(14);
                    m8_x_struct_class.Voltage[4] = query_command_return.GetString(15);
                    m8_x_struct_class.Voltage[5] = query_command_return.GetString(16);
                    m8_x_struct_class.Voltage[6] = query_command_return.GetString(17);
                    m8_x_struct_class.Voltage[7] = query_command_return.GetString(18);
                    m8_x_struct_class.Current[0] = query_command_return.GetString(19);
                    m8_x_struct_class.Current[1] = query_command_return.GetString(20);
                    m8_x_struct_class.Current[2] = query_command_return.GetString(21);
                    m8_x_struct_class.Current[3] = query_command_return.GetString(22);
                    m8_x_struct_class.Current[4] = query_command_return.GetString(23);
                    m8_x_struct_class.Current[5] = query_command_return.GetString(24);
                    m8_x_struct_class.Current[6] = query_command_return.GetString(25);
                    m8_x_struct_class.Current[7] = query_command_return.GetString(26);
                    m8_x_struct_class.Power[0] = query_command_return.GetString(27);
                    m8_x_struct_class.Power[1] = query_command_return.GetString(28);
                    m8_x_struct_class.Power[2] = query_command_return.GetString(29);
                    m8_x_struct_class.Power[3] = query_command_return.GetString(30);
                    m8_x_struct_class.Power[4] = query_command_return.GetString(31);
                    m8_x_struct_class.Power[5] = query_command_return.GetString(32);
                    m8_x_struct_class.Power[6] = query_command_return.GetString(33);
                    m8_x_struct_class.Power[7] = query_command_return.GetString(34);
                    m8_x_struct_class.PowerReady[0] = query_command_return.GetString(35);
                    m8_x_struct_class.PowerReady[1] = query_command_return.GetString(36);
                    m8_x_struct_class.PowerReady[2] = query_command_return.GetString(37);
                    m8_x_struct_class.PowerReady[3] = query_command_return.GetString(38);
                    m8_x_struct_class.PowerReady[4] = query_command_return.GetString(39);
                    m8_x_struct_class.PowerReady[5] = query_command_return.GetString(40);
                    m8_x_struct_class.PowerReady[6] = query_command_return.GetString(41);
                    m8_x_struct_class.PowerReady[7] = query_command_return.GetString(42);
                    m8_x_struct_class.ControlInput[0] = query_command_return.GetString(43);
                    m8_x_struct_class.ControlInput[1] = query_command_return.GetString(44);
                    m8_x_struct_class.ControlInput[2] = query_command_return.GetString(45);
                    m8_x_struct_class.ControlInput[3] = query_command_return.GetString(46);
                    m8_x_struct_class.ControlInput[4] = query_command_return.GetString(47);
                    m8_x_struct_class.ControlInput[5] = query_command_return.GetString(48);
                    m8_x_struct_class.ControlInput[6] = query_command_return.GetString(49);
                    m8_x_struct_class.ControlInput[7] = query_command_return.GetString(50);
                    m8_x_struct_class.FAI_State[0] = query_command_return.GetString(51);
                    m8_x_struct_class.FAI_State[1] = query_command_return.GetString(52);
                    m8_x_struct_class.FAI_State[2] = query_command_return.GetString(53);
                    m8_x_struct_class.FAI_State[3] = query_command_return.GetString(54);
                    m8_x_struct_class.FAI_State[4] = query_command_return.GetString(55);
                    m8_x_struct_class.FAI_State[5] = query_command_return.GetString(56);
                    m8_x_struct_class.FAI_State[6] = query_command_return.GetString(57);
                    m8_x_struct_class.FAI_State[7] = query_command_return.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = query_command_return.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = query_command_return.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = query_command_return.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = query_command_return.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = query_command_return.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = query_command_return.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = query_command_return.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = query_command_return.GetString(66);

                    /* 将数据添加至搜索到的数据数组 */
                    m8_x_struct_class_list.Add(m8_x_struct_class);

                    // Entries are appended to whatever the caller's list already holds, because
                    // the list is never cleared here. The returned count covers only the rows
                    // added in this call.
                    query_lenth++;
                }

                // Closing the reader frees the shared connection, which callers such as the capped
                // insert need for the delete commands they run next.
                query_command_return.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // On a MySqlException the count is reset to 0, but any entries appended before the
                // error stay in the caller's list.
                query_lenth = 0;
            }
        }

        return query_lenth;
    }
}

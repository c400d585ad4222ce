/* 檔名: DatabaseOperationClass.cs
 * 描述: 用於對數據庫操作的類，由此對所有數據進行存儲和讀取
 */
using System;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

public partial class DatabaseOperationClass
{
    /// <summary> 
    /// 查詢訊息
    /// </summary> 
    /// <param name="table_num">資料表名稱</param> 
    /// <param name="mac">MAC位置</param> 
    /// <param name="sort">日期排列順序</param> 
    /// <param name="fpx_struct_class_list">儲存對應條件的資料集，每個集合為一個資料表中一筆資料</param>  
    public int queryFPxData(int table_num, string mac, string sort, ref List<FPxClass> fpx_struct_class_list)
    {
        // The return value counts only the rows this call appended to the caller's list. It stays
        // 0 when there is no usable connection, the sort word is rejected, the MAC is null or the
        // query fails.
        int count = 0;
        FPxClass fpx_structure_class_data = null;


        // A null connection means none was opened or an earlier call discarded it, so the query is
        // skipped and 0 is returned.
        if (null == DatabaseConnection)
        {
            return count;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // A connection found in the Closed state is closed and dropped here. Every later call
            // on this class then takes the null branch above and returns at once until a new
            // connection is assigned.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }
        else
        {
            // The sort word is pasted straight into the ORDER BY clause, so only the exact
            // upper-case strings "ASC" and "DESC" get through. Anything else, including "asc" or
            // null, returns 0 before a command is built.
            switch (sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return count;
            }

            // A null MAC skips the query and returns 0. An empty string is still queried and
            // simply matches rows stored with an empty MAC.
            if (null != mac)
            {
                // The table name is built as "fp" plus the number plus "_table", so table_num 3
                // reads fp3_table. The 23 selected columns are read back by position below, so
                // their order here must match the reader indexes 0 to 22.
                MySqlCommand sql_command = new MySqlCommand("select mac, date_time, model_number, version, "
                + "system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, "
                + "output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, "
                + "ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, "
                + "required_battery_runtime, required_actual_standby, battery_install_time "
                + "from fp" + table_num +
                "_table where mac = @mac order by date_time " + sort, this.DatabaseConnection);
                // The MAC is bound as a parameter rather than concatenated, so its text is never
                // parsed as SQL.
                sql_command.Parameters.AddWithValue("@mac", mac);
                try
                {
                    // Each row is read in the loop below and placed into a new FPxClass, so each
                    // list entry is a separate object.
                    MySqlDataReader data_reader = sql_command.ExecuteReader();

                    // GetString throws on a NULL column, so every one of these columns must hold a
                    // value for a row to be read without error.
                    while (data_reader.Read())
                    {
                        fpx_structure_class_data = new FPxClass();
                        // Reader indexes follow the select list: 0 is mac, 1 is date_time, and 2
                        // through 22 are the status and measurement columns, all read back as
                        // strings.
                        fpx_structure_class_data.MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        fpx_structure_class_data.DateTime = data_reader.GetDateTime(1);
                        fpx_structure_class_data.ModelNumber = data_reader.GetString(2);
                        fpx_structure_class_data.Version = data_reader.GetString(3);
                        fpx_structure_class_data.SystemFaultStatus = data_reader.GetString(4);
                        fpx_structure_class_data.SystemFaultDetail = data_reader.GetString(5);
                        fpx_structure_class_data.ACFaultStatus = data_reader.GetString(6);
                        fpx_structure_class_data.FAIStatus = data_reader.GetString(7);
                        fpx_structure_class_data.OutputLatchingOnFAI = data_reader.GetString(8);
                        fpx_structure_class_data.OutputVoltage = data_reader.GetString(9);
                        fpx_structure_class_data.OutputCurrent = data_reader.GetString(10);
                        fpx_structure_class_data.InputAC_Voltage = data_reader.GetString(11);
                        fpx_structure_class_data.BatteryVoltage = data_reader.GetString(12);
                        fpx_structure_class_data.BatteryChargeCurrent = data_reader.GetString(13);
                        fpx_structure_class_data.TotalPowerUpTime = data_reader.GetString(14);
                        fpx_structure_class_data.AC_FaultTotal = data_reader.GetString(15);
                        fpx_structure_class_data.SystemFaultTotal = data_reader.GetString(16);
                        fpx_structure_class_data.BatteryElectricQuantity = data_reader.GetString(17);
                        fpx_structure_class_data.BatteryRuntimeTestTotal= data_reader.GetString(18);
                        fpx_structure_class_data.BatteryRuntimeTestFailedTotal = data_reader.GetString(19);
                        fpx_structure_class_data.RequiredBatteryRuntime = data_reader.GetString(20);
                        fpx_structure_class_data.RequiredActualStandby = data_reader.GetString(21);
                        fpx_structure_class_data.BatteryInstallTime = data_reader.GetString(22);
                        // Rows are appended to the caller's list without clearing it first, so
                        // repeated calls accumulate entries.
                        fpx_struct_class_list.Add(fpx_structure_class_data);
                        count++;
                    }
                    // The reader is closed before returning because MySqlConnection allows only
                    // one open reader at a time, and a later command on this connection would fail
                    // otherwise.
                    data_reader.Close();
                }
                catch(MySqlException e)
                {
                    // On a MySQL error the exception text is written to the error log and the
                    // count is reset to 0. Any rows already appended in this call stay in the
                    // list.
                    this.printfDatabaseErrorDiary(e.ToString());
                    count = 0;
                }
            }

            // With "DESC" the list holds the newest record first. With "ASC" it holds the oldest
            // first.
            return count;
        }
    }
    
    /// <summary> 
    /// 查詢訊息
    /// </summary> 
    /// <param name="table_num">資料表名稱</param> 
    /// <param name="mac">MAC位置</param> 
    /// <param name="datatime">日期</param> 
    /// <param name="fpx_struct_class">儲存對應條件的資料</param>  
    public int queryFPxData(int table_num, string mac, DateTime datatime, ref FPxClass fpx_struct_class)
    {
        // Returns 1 when a record with this MAC and exact timestamp was copied into the caller's
        // object, and 0 otherwise. On 0 the object is left as it was.
        int count = 0;

        if (null == DatabaseConnection)
        {
            return count;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }
        else
        {
            // Same rules as the list overload: a null MAC or an unusable connection returns 0
            // without running a query.
            if (null != mac)
            {
                // The ORDER BY is fixed to ASC here. Only the first returned row is used.
                MySqlCommand sql_command = new MySqlCommand("select mac, date_time, model_number, version, "
                + "system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, "
                + "output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, "
                + "ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, "
                + "required_battery_runtime, required_actual_standby, "
                + "battery_install_time "
                + "from fp" + table_num +
                "_table where mac = @mac and date_time = @date_time order by date_time ASC", this.DatabaseConnection);
                sql_command.Parameters.AddWithValue("@mac", mac);
                // The timestamp is sent as text with whole seconds, so a DateTime carrying
                // milliseconds still matches a row stored at that second. For example,
                // 12:00:05.700 is sent as 12:00:05.
                sql_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                try
                {
                    MySqlDataReader data_reader = sql_command.ExecuteReader();

                    // Only the first row is read, and its fields are written into the existing
                    // object passed by ref rather than into a new instance.
                    if (data_reader.Read())
                    {
                        fpx_struct_class.MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        fpx_struct_class.DateTime = data_reader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = data_reader.GetString(2);
                        fpx_struct_class.Version = data_reader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = data_reader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = data_reader.GetString(5);
                        fpx_struct_class.ACFaultStatus = data_reader.GetString(6);
                        fpx_struct_class.FAIStatus = data_reader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = data_reader.GetString(8);
                        fpx_struct_class.OutputVoltage = data_reader.GetString(9);
                        fpx_struct_class.OutputCurrent = data_reader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = data_reader.GetString(11);
                        fpx_struct_class.BatteryVoltage = data_reader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = data_reader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = data_reader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = data_reader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = data_reader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = data_reader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = data_reader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = data_reader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = data_reader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = data_reader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = data_reader.GetString(22);
                        // Set only after every column has been copied, so a GetString failure part
                        // way leaves count at 0 but the object partly filled.
                        count = 1;
                    }
                    data_reader.Close();
                }
                catch (MySqlException e)
                {
                    // A MySQL error is logged and reported as 0, the same value as "not found".
                    this.printfDatabaseErrorDiary(e.ToString());
                    count = 0;
                }
            }

            return count;
        }
    }


    /// <summary> 
    /// 查詢訊息
    /// </summary> 
    /// <param name="table_num">資料表名稱</param> 
    /// <param name="mac">MAC位置</param> 
    /// <param name="datatime">日期</param> 
    /// <param name="sort">日期排列順序</param> 
    /// <param name="fpx_struct_class">儲存對應條件的資料</param>  
    public int queryFPxData(int table_num, string mac, DateTime datatime, string sort, ref FPxClass fpx_struct_class)
    {
        // Combines the exact-timestamp lookup with a caller-chosen sort word. It returns 1 when a
        // row was copied into fpx_struct_class and 0 otherwise.
        int count = 0;

        if (null == DatabaseConnection)
        {
            return count;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }
        else
        {
            // The sort word is checked before the MAC, so an invalid word returns 0 even when a
            // matching record exists.
            switch (sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return count;
            }

            if (null != mac)
            {
                // Because the WHERE clause fixes both mac and date_time, every returned row has
                // the same timestamp. The sort word therefore changes only which of those rows is
                // read first.
                MySqlCommand sql_command = new MySqlCommand("select mac, date_time, model_number, version, "
                + "system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, "
                + "output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, "
                + "ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, "
                + "required_battery_runtime, required_actual_standby, "
                + "battery_install_time "
                + "from fp" + table_num +
                "_table where mac = @mac and date_time = @date_time order by date_time " + sort, this.DatabaseConnection);
                sql_command.Parameters.AddWithValue("@mac", mac);
                // Seconds precision applies here as in the other timestamp lookups.
                sql_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                try
                {
                    MySqlDataReader data_reader = sql_command.ExecuteReader();

                    // Only the first row in the requested order is copied into the caller's
                    // object.
                    if (data_reader.Read())
                    {
                        fpx_struct_class.MAC_Address = data_reader.GetString(0);
                        data_reader.GetDateTime(1);
                        fpx_struct_class.DateTime = data_reader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = data_reader.GetString(2);
                        fpx_struct_class.Version = data_reader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = data_reader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = data_reader.GetString(5);
                        fpx_struct_class.ACFaultStatus = data_reader.GetString(6);
                        fpx_struct_class.FAIStatus = data_reader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = data_reader.GetString(8);
                        fpx_struct_class.OutputVoltage = data_reader.GetString(9);
                        fpx_struct_class.OutputCurrent = data_reader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = data_reader.GetString(11);
                        fpx_struct_class.BatteryVoltage = data_reader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = data_reader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = data_reader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = data_reader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = data_reader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = data_reader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = data_reader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = data_reader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = data_reader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = data_reader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = data_reader.GetString(22);
                        count = 1;
                    }
                    data_reader.Close();
                }
                catch (MySqlException e)
                {
                    this.printfDatabaseErrorDiary(e.ToString());
                    count = 0;
                }
            }

            return count;
        }
    }

    // m8 x data interface

    /// <summary> 
    /// 建立m8_x_table資料表
    /// </summary> 
    /// <param name="table_num">資料表名稱後綴編號</param> 
    public byte createM8TablexDataTable(int table_num)
    {
        // Return codes: 1 means no usable connection, 2 means the CREATE failed, and otherwise the
        // affected-row count from the server, cast to byte.
        byte p_ret = 1;

        if (null == DatabaseConnection)
        {
            return p_ret;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return p_ret;
        }
        else
        {
            // Creates m8_N_table with mac, date_time and version, followed by eight numbered
            // columns for each of eight groups. That gives 67 columns in all, the same count and
            // order used by the insert methods. The primary key (mac, date_time) allows one row
            // per MAC per second.
            MySqlCommand sql_command = new MySqlCommand("create table m8_"+ table_num + "_table(mac varchar(50), date_time datetime, "
                + "version varchar(50), "
                + "zone_description_1 varchar(50), zone_description_2 varchar(50), zone_description_3 varchar(50), zone_description_4 varchar(50),"
                + "zone_description_5 varchar(50), zone_description_6 varchar(50), zone_description_7 varchar(50), zone_description_8 varchar(50),"
                + "voltage_1 varchar(50), voltage_2 varchar(50), voltage_3 varchar(50), voltage_4 varchar(50),"
                + "voltage_5 varchar(50), voltage_6 varchar(50), voltage_7 varchar(50), voltage_8 varchar(50),"
                + "current_1 varchar(50), current_2 varchar(50), current_3 varchar(50), current_4 varchar(50),"
                + "current_5 varchar(50), current_6 varchar(50), current_7 varchar(50), current_8 varchar(50),"
                + "power_1 varchar(50), power_2 varchar(50), power_3 varchar(50), power_4 varchar(50),"
                + "power_5 varchar(50), power_6 varchar(50), power_7 varchar(50), power_8 varchar(50),"
                + "power_ready_1 varchar(50), power_ready_2 varchar(50), power_ready_3 varchar(50), power_ready_4 varchar(50),"
                + "power_ready_5 varchar(50), power_ready_6 varchar(50), power_ready_7 varchar(50), power_ready_8 varchar(50),"
                + "control_input_1 varchar(50), control_input_2 varchar(50), control_input_3 varchar(50), control_input_4 varchar(50),"
                + "control_input_5 varchar(50), control_input_6 varchar(50), control_input_7 varchar(50), control_input_8 varchar(50),"
                + "fai_state_1 varchar(20), fai_state_2 varchar(20), fai_state_3 varchar(20), fai_state_4 varchar(20),"
                + "fai_state_5 varchar(20), fai_state_6 varchar(20), fai_state_7 varchar(20), fai_state_8 varchar(20),"
                + "zone_status_1 varchar(50), zone_status_2 varchar(50), zone_status_3 varchar(50), zone_status_4 varchar(50),"
                + "zone_status_5 varchar(50), zone_status_6 varchar(50), zone_status_7 varchar(50), zone_status_8 varchar(50), "
                + "primary key(mac, date_time))", this.DatabaseConnection);
            try
            {
                // A CREATE TABLE normally reports zero affected rows, so a successful creation
                // comes back as 0.
                p_ret = (byte) sql_command.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {

                this.printfDatabaseErrorDiary(e.ToString());
                // Creating a table that already exists raises a MySqlException and lands here.
                // Calling isM8TablexDataTable first avoids that.
                p_ret = 2;
            }
        }
        return p_ret;
    }

    /// <summary> 
    /// 檢查是否有m8_x_table資料表
    /// </summary>
    /// <param name="table_num">資料表名稱後綴編號</param> 
    public byte isM8TablexDataTable(int table_num)
    {
        // Returns 0 when m8_N_table exists, 1 when it does not or there is no usable connection,
        // and 2 on a query error.
        byte p_ret = 1;

        if (null == DatabaseConnection)
        {
            return p_ret;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return p_ret;
        }
        else
        {
            // SHOW TABLES LIKE treats "_" as a one-character wildcard, so the pattern can match
            // names other than the exact table. The exact-name comparison below removes those.
            MySqlCommand sql_command = new MySqlCommand("show tables like 'm8_" + table_num + "_table'", this.DatabaseConnection);
            try
            {
                MySqlDataReader data_reader = sql_command.ExecuteReader();

                if (data_reader.Read())
                {
                    // Only the first listed name is compared. It must equal "m8_" + table_num +
                    // "_table" character for character to report that the table exists.
                    if ((false == data_reader.IsDBNull(0)) && (data_reader.GetString(0) == "m8_" + table_num + "_table"))
                        p_ret = 0;
                }
                data_reader.Close();
            }
            catch (MySqlException e)
            {
                this.printfDatabaseErrorDiary(e.ToString());
                // A server error gives 2, which lets callers tell a failed check apart from a
                // missing table (1).
                p_ret = 2;
            }

        }

        return p_ret;
    }
    
    // m8 data interface
    /// <summary> 
    /// 增加m8_x_table資料表中一個項目
    /// </summary> 
    /// <param name="table_num">資料表名稱後綴編號</param> 
    /// <param name="m8_x_struct_data">待增加項目</param> 
    public byte addM8TablexData(int table_num, M8TablexClass m8_x_struct_data)
    {
        // Return codes: 0 means exactly one row inserted, 1 means no usable connection or null
        // data, 2 means a different affected-row count, and 3 means a MySQL error.
        byte p_ret = 1;

        if (null == DatabaseConnection)
        {
            return p_ret;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return p_ret;
        }
        else
        {
            // A null item skips the insert and returns 1, the same code as a missing connection.
            if (null != m8_x_struct_data)
            {
                // The column list must stay in the same order as the values built by
                // appendM8TablexValueParameters. MySQL accepts "value" as a synonym for "values".
                MySqlCommand sql_command = new MySqlCommand("insert into m8_" + table_num + "_table (mac, date_time, version, "
                + "zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, "
                + "voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, "
                + "current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, "
                + "power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, "
                + "power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, "
                + "control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, "
                + "fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, "
                + "zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8) value"
                , this.DatabaseConnection);
                // Row index 0 gives parameter names @v0_0 through @v0_66. The helper adds those
                // parameters to this command and returns the "(...)" list that completes the
                // statement.
                sql_command.CommandText += this.appendM8TablexValueParameters(sql_command, m8_x_struct_data, 0);
                try
                {
                    // Inserting a row whose mac and second-precision date_time already exist
                    // violates the primary key. That raises an exception, so the result is 3
                    // rather than 2.
                    if (sql_command.ExecuteNonQuery() == 1)
                        p_ret = 0;
                    else
                        p_ret = 2;
                }
                catch (MySqlException e)
                {
                    this.printfDatabaseErrorDiary(e.ToString());
                    // The error text is logged before returning 3.
                    p_ret = 3;
                }
            }
            return p_ret;
        }
    }

    /// <summary> 
    /// 增加m8_x_table資料表中多個項目
    /// </summary> 
    /// <param name="table_num">資料表名稱後綴編號</param> 
    /// <param name="m8_x_struct_array_data">待增加項目</param> 
    public byte addM8TablexData(int table_num, ref M8TablexClass[] m8_x_struct_array_data)
    {
        // Inserts all items with one multi-row INSERT. It uses the same return codes as the
        // single-row overload, but success requires the affected-row count to equal the array
        // length.
        byte p_ret = 1;

        if (null == DatabaseConnection)
        {
            return p_ret;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return p_ret;
        }
        else
        {
            // Only a null array is rejected here. The ref is not reassigned, and the array
            // elements are only read.
            if ((null != m8_x_struct_array_data))
            {
                // The statement prefix is kept as a string while value lists are appended, and is
                // assigned to the command once complete.
                string open_sql_command = "insert into m8_" + table_num + "_table (mac, date_time, version, "
                + "zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, "
                + "voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, "
                + "current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, "
                + "power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, "
                + "power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, "
                + "control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, "
                + "fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, "
                + "zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8) value";
                // One command object collects the parameters for every row, which is why the
                // helper gets a distinct row index each time.
                MySqlCommand sql_command = new MySqlCommand("", this.DatabaseConnection);
                
                // A comma separates each value list from the previous one, producing for example
                // "value(@v0_0,...),(@v1_0,...)" for two items.
                for (int i= 0; i< m8_x_struct_array_data.Length; i++)
                {
                    if (0 < i)
                        open_sql_command += ",";
                    // Passing i makes parameter names unique per row. Item 2's fifth value is
                    // bound as @v2_4, so rows never overwrite each other's parameters.
                    open_sql_command += this.appendM8TablexValueParameters(sql_command, m8_x_struct_array_data[i], i);
                }
                // CommandText is set only after the loop; the parameters were already attached to
                // the same command inside it.
                sql_command.CommandText = open_sql_command;
              
                try
                {
                    // The multi-row insert runs as one statement, so a duplicate key in any item
                    // raises an error (3) instead of a partial count.
                    if (sql_command.ExecuteNonQuery() == m8_x_struct_array_data.Length)
                    {
                        p_ret = 0;
                    }
                    else
                    {
                        p_ret = 2;
                    }
                }
                catch (MySqlException e)
                {
                    this.printfDatabaseErrorDiary(e.ToString());
                    p_ret = 3;
                }
            }
            return p_ret;
        }
    }

    /// <summary> 
    /// 將m8_x_table一個項目的值加入指令參數，並傳回對應的值列表字串
    /// </summary> 
    /// <param name="sql_command">待加入參數的指令</param> 
    /// <param name="m8_x_struct_data">項目</param> 
    /// <param name="row">項目序號</param> 
    private string appendM8TablexValueParameters(MySqlCommand sql_command, M8TablexClass m8_x_struct_data, int row)
    {
        // Collects the 67 values in column order: mac, date_time, version, then eight values for
        // each of the eight groups. It then binds each value as a named parameter on the given
        // command.
        List<string> values = new List<string>();

        // Prefixing "" turns the value into a string, and a null becomes an empty string, so a
        // null field is stored as '' rather than NULL.
        values.Add("" + m8_x_struct_data.MAC_Address);
        // The timestamp is formatted to whole seconds, matching how the lookups and deletes send
        // date_time.
        values.Add(m8_x_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        values.Add("" + m8_x_struct_data.Version);
        // Each of the eight per-zone arrays must have at least eight elements, or indexing throws
        // IndexOutOfRangeException before any SQL runs.
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.ZoneDescription[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.Voltage[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.Current[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.Power[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.PowerReady[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.ControlInput[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.FAI_State[i]);
        for (int i = 0; i < 8; i++)
            values.Add("" + m8_x_struct_data.ZoneStatus[i]);

        // Builds "(@vR_0,@vR_1,...,@vR_66)" while adding each parameter, so placeholders and bound
        // values stay paired by index.
        string value_sql = "(";
        for (int i = 0; i < values.Count; i++)
        {
            // The name combines the row index and the value index. For row 1, value 10 it is
            // @v1_10, which avoids clashes across rows sharing one command.
            string parameter_name = "@v" + row + "_" + i;
            if (0 < i)
                value_sql += ",";
            value_sql += parameter_name;
            // Values are bound as strings. The server converts the date_time text into the
            // datetime column.
            sql_command.Parameters.AddWithValue(parameter_name, values[i]);
        }
        return value_sql + ")";
    }

    /// <summary> 
    /// 增加m8_x_table資料表中一個項目(允許資料並對於單一MAC有幾筆)
    /// </summary> 
    /// <param name="table_num">資料表名稱後綴編號</param> 
    /// <param name="restrict_mac">MAC位置</param> 
    /// <param name="restrict_number">儲存筆數限制</param> 
    /// <param name="m8_x_struct_data">待增加項目</param> 
    public byte addM8TablexData(int table_num, string restrict_mac, uint restrict_number, M8TablexClass m8_x_struct_data)
    {
        // Keeps at most restrict_number records for restrict_mac by deleting the earliest entries
        // of the queried array before inserting the new item. The result is the code from the
        // single-row addM8TablexData.
        byte p_ret = 1;
        // The buffer holds twice the limit, and each slot is pre-filled with an empty
        // M8TablexClass before it is handed to queryM8TablexData by ref.
        M8TablexClass[] m8_x_array_data = new M8TablexClass[restrict_number * 2];
        uint m8_x_query_num;

        for (int i = 0; i < (restrict_number * 2); i++)
        {
            m8_x_array_data[i] = new M8TablexClass();
        }

        // The returned count is cast to uint and used to decide how many stored records to delete.
        m8_x_query_num = (uint) queryM8TablexData(table_num, restrict_mac, ref m8_x_array_data);

        // Pruning happens only when the stored count has reached the limit. Below the limit the
        // item is simply inserted.
        if (restrict_number <= m8_x_query_num && m8_x_query_num > 0)
        {
            // Deletes count − limit + 1 records so the insert brings the total back to the limit.
            // For example, a limit of 5 with 7 stored deletes 3, leaves 4, and the insert makes 5.
            m8_x_query_num -= restrict_number;
            m8_x_query_num++;
            for (int i = 0; i < m8_x_query_num; i++)
            {
                this.deleteM8TablexData(table_num, m8_x_array_data[i].MAC_Address, m8_x_array_data[i].DateTime);
            }
        }
        // The insert runs even if some of the deletes removed nothing, and only its result code is
        // returned.
        p_ret = this.addM8TablexData(table_num, m8_x_struct_data);

        return p_ret;
    }

    /// <summary> 
    /// 刪除m8_x_table資料表中符合指定MAC位置的項目
    /// </summary>  
    /// <param name="table_num">資料表名稱後綴編號</param> 
    /// <param name="mac">MAC位置</param> 
    public int deleteM8TablexData(int table_num, string mac)
    {
        // Returns the number of rows deleted. It is 0 for no usable connection, a null or empty
        // MAC, no match, or a MySQL error.
        int count = 0;
		
        if (null == DatabaseConnection)
        {
            return count;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }
        else
        {
            // An empty MAC is refused here, unlike the FPx queries, so rows stored with an empty
            // MAC cannot be removed through this method.
            if ((null != mac) && (mac != ""))
            {
                // Removes every record for the MAC in m8_N_table, whatever its timestamp.
                MySqlCommand sql_command = new MySqlCommand("delete from m8_" + table_num + "_table where mac = @mac", this.DatabaseConnection);
                sql_command.Parameters.AddWithValue("@mac", mac);
                try
                {
                    // ExecuteNonQuery gives the number of rows removed.
                    count = sql_command.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    this.printfDatabaseErrorDiary(e.ToString());
                    count = 0;
                }
            }

            return count;
        }
    }

    /// <summary> 
    /// 刪除m8_x_table資料表中符合指定MAC位置和日期的項目
    /// </summary> 
    /// <param name="table_num">資料表名稱後綴編號</param> 
    /// <param name="mac">MAC位置</param> 
    /// <param name="datatime">日期</param> 
    public int deleteM8TablexData(int table_num, string mac, DateTime datatime)
    {
        // Deletes the single record keyed by this MAC and second-precision timestamp and returns
        // the number removed, normally 0 or 1.
        int count = 0;

        if (null == DatabaseConnection)
        {
            return count;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }
        else
        {
            // The same null and empty MAC check as the MAC-only delete applies.
            if ((null != mac) && (mac != ""))
            {
                MySqlCommand sql_command = new MySqlCommand("delete from m8_" + table_num + "_table where mac = @mac and date_time = @date_time", this.DatabaseConnection);
                sql_command.Parameters.AddWithValue("@mac", mac);
                // The timestamp is sent with whole seconds. That matches the values written by the
                // insert helper, so a DateTime read back from a stored row finds its record.
                sql_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                try
                {
                    count = sql_command.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    this.printfDatabaseErrorDiary(e.ToString());
                    count = 0;
                }
            }

            return count;
        }
    }
}

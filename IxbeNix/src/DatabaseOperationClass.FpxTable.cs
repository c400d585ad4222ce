/*
 * Stores, trims, deletes and reads rows of monitoring data for a device in MySQL tables named "fp"
 * plus a number plus "_table", so that 7 selects fp7_table. Every public method first checks the
 * shared DatabaseConnection field. If the connection is Closed, the method closes it and sets the
 * field to null, so later calls stop at the null check until something assigns it again. Inserts
 * go through addFPxParameters, which binds the 23 column values as named parameters and returns
 * the matching placeholder tuple. The limited-add overload chains three steps: queryFPxData finds
 * the oldest rows, deleteFPxData removes enough of them, and addFPxData inserts the new row.
 * Readers fill either a caller-supplied array of existing objects, up to its length, or a
 * caller-supplied list that is appended to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass{

    /// <summary>
    /// 增加FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="fpx_struct_data">FPx數據</param>
    /// <returns>
    /// 返回值0:成功
    /// 返回值1:sql連線物件未初始化、sql連線被關閉或數據為空值
    /// 返回值2:數據未完整加入
    /// 返回值3:sql命令錯誤，參考MySql.Data.MySqlClient.MySqlException
    /// </returns>
    public byte addFPxData(int table_num, FPxClass fpx_struct_data)
    {
        // Starting at 1 means every early return below reports code 1 without assigning it again.
        byte rval = 1;  //返回值
        if (DatabaseConnection == null)
        {
            return rval;
        }
        // Only the Closed state is handled here; any other connection state goes on to the
        // command.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // Dropping the reference makes this and every other method in the class return at the
            // null check until the field is set again.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rval;
        }
        if (fpx_struct_data == null)
        {
            return rval;
        }
        // The command object is created before its text because addFPxParameters attaches the
        // parameters to this same instance.
        MySqlCommand sql = new MySqlCommand();
        // The tuple for the single row uses suffix "0", so the placeholders are @mac0 through
        // @battery_install_time0. MySQL accepts VALUE as a synonym for VALUES.
        sql.CommandText = "insert into fp" + table_num.ToString() + "_table (mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time) value" + addFPxParameters(sql, "0", fpx_struct_data);
        sql.Connection = DatabaseConnection;
        try
        {
            // ExecuteNonQuery returns the number of affected rows, and a one-row insert counts as
            // complete only when that number is 1.
            if (sql.ExecuteNonQuery() == 1)
            {
                rval = 0;
            }
            else
            {
                rval = 2;
            }
        }
        catch (MySqlException ex)
        {
            // Only MySqlException is caught, logged and mapped to 3; any other exception type
            // reaches the caller.
            printfDatabaseErrorDiary(ex.ToString());
            rval = 3;
        }
        return rval;
    }

    /// <summary>
    /// 增加FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="fpx_struct_data_array">FPx數據</param>
    /// <returns>
    /// 返回值0:成功
    /// 返回值1:sql連線物件未初始化、sql連線被關閉或數據為空值
    /// 返回值2:數據未完整加入
    /// 返回值3:sql命令錯誤，參考MySql.Data.MySqlClient.MySqlException
    /// </returns>
    public byte addFPxData(int table_num, ref FPxClass[] fpx_struct_data_array)
    {
        // Code 1 also covers a null array, because the array branch below never changes rval.
        byte rval = 1;  //返回值
        if (DatabaseConnection == null)
        {
            return rval;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rval;
        }
        else
        {
            // A null array skips the whole insert and returns the initial 1.
            if (fpx_struct_data_array != null)
            {
                // One command carries the parameters for every row, so each row needs its own
                // parameter names.
                MySqlCommand sql = new MySqlCommand();
                string sql_text = "insert into fp" + table_num.ToString() + "_table (mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time) value";
                // The loop index is used as the suffix: three rows give
                // (@mac0,…),(@mac1,…),(@mac2,…), sent as one multi-row insert statement.
                for (int i = 0; i<fpx_struct_data_array.Length;i++)
                {
                    // A comma goes before every tuple except the first, so the rows form a single
                    // comma-separated VALUE list.
                    if (i > 0)
                    {
                        sql_text += ",";
                    }
                    sql_text += addFPxParameters(sql, i.ToString(), fpx_struct_data_array[i]);
                }
                sql.CommandText = sql_text;
                sql.Connection = DatabaseConnection;
                try
                {
                    // Success requires the affected-row count to equal the array length; inserting
                    // 2 of 3 rows returns 2.
                    if (sql.ExecuteNonQuery() == fpx_struct_data_array.Length)
                    {
                        rval = 0;
                    }
                    else
                    {
                        rval = 2;
                    }
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    rval = 3;
                }
            }
            return rval;
        }
    }

    /// <summary>
    /// 加入一筆數據的參數，並返回對應的values文字
    /// </summary>
    /// <param name="sql">sql命令</param>
    /// <param name="suffix">參數名稱後綴</param>
    /// <param name="fpx_data">FPx數據</param>
    /// <returns>values文字</returns>
    private static string addFPxParameters(MySqlCommand sql, string suffix, FPxClass fpx_data)
    {
        // The names at each position must line up with the column list in the insert statements
        // and with the same position in values. Both arrays hold 23 entries, and the loop relies
        // on them having equal length.
        string[] names = { "mac", "date_time", "model_number", "version", "system_fault_status", "system_fault_detail", "ac_fault_satus", "fai_status", "output_latching_on_fai", "output_voltage", "output_current", "input_ac_voltage", "battery_voltage", "battary_charge_current", "total_power_up_time", "ac_fault_total", "system_fault_total", "battery_electric_quantity_state", "battery_runtime_test_total", "battery_runtime_test_failed_total", "required_battery_runtime", "required_actual_standby", "battery_install_time" };
        // The timestamp is bound as a "yyyy-MM-dd HH:mm:ss" string, so fractions of a second are
        // dropped. A row stored at 10:00:00.750 is kept as 10:00:00.
        object[] values = { fpx_data.MAC_Address, fpx_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"), fpx_data.ModelNumber, fpx_data.Version, fpx_data.SystemFaultStatus, fpx_data.SystemFaultDetail, fpx_data.ACFaultStatus, fpx_data.FAIStatus, fpx_data.OutputLatchingOnFAI, fpx_data.OutputVoltage, fpx_data.OutputCurrent, fpx_data.InputAC_Voltage, fpx_data.BatteryVoltage, fpx_data.BatteryChargeCurrent, fpx_data.TotalPowerUpTime, fpx_data.AC_FaultTotal, fpx_data.SystemFaultTotal, fpx_data.BatteryElectricQuantity, fpx_data.BatteryRuntimeTestTotal, fpx_data.BatteryRuntimeTestFailedTotal, fpx_data.RequiredBatteryRuntime, fpx_data.RequiredActualStandby, fpx_data.BatteryInstallTime };
        string text = "(";
        // Each step adds one placeholder to the text and registers one parameter with the
        // identical name, so text and parameters can never disagree.
        for (int i = 0; i < names.Length; i++)
        {
            if (i > 0)
            {
                text += ",";
            }
            text += "@" + names[i] + suffix;
            // A null value is bound as an empty string, so no field is ever sent as a database
            // NULL.
            sql.Parameters.AddWithValue("@" + names[i] + suffix, values[i] ?? "");
        }
        // With suffix "0" the result reads "(@mac0,@date_time0,…,@battery_install_time0)", and the
        // callers append it after "value".
        return text + ")";
    }

    /// <summary>
    /// 增加FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="restrict_mac">MAC地址，null:關閉檢查</param>
    /// <param name="restrict_number">允許存在</param>
    /// <param name="fpx_struct_data">FPx數據</param>
    /// <returns>
    /// 返回值0:成功
    /// 返回值1:sql連線物件未初始化、sql連線被關閉或數據為空值
    /// 返回值2:數據未完整加入
    /// 返回值3:sql命令錯誤，參考MySql.Data.MySqlClient.MySqlException
    /// </returns>
    public byte addFPxData(int table_num, string restrict_mac, uint restrict_number, FPxClass fpx_struct_data)
    {
        // The initial 1 is always replaced by the result of the single-row insert at the end.
        byte rval = 1;  //返回值
        // The buffer holds twice the limit, and every slot is filled with a new object because
        // queryFPxData writes into existing elements. A limit of 0 gives an empty buffer, so the
        // query counts nothing and no rows are trimmed.
        FPxClass[] fpx_data = new FPxClass[restrict_number*2];
        for(int i = 0; i < restrict_number * 2; i++)
        {
            fpx_data[i] = new FPxClass();
        }
        // The query sorts ascending, so index 0 is the oldest row for this MAC. Its count never
        // exceeds the buffer length, and a null restrict_mac yields 0.
        uint find_number = (uint)queryFPxData(table_num, restrict_mac, ref fpx_data);

        // The trim runs when the stored rows have already reached the limit. Enough of the oldest
        // rows are removed so that, after the insert, the count equals the limit.
        if (restrict_number > 0 && find_number >= restrict_number)    //保留數量超出限制範圍
        {
            // Worked example: with limit 5 and 7 rows found, 7 − 5 + 1 = 3 oldest rows are
            // deleted, 4 remain, and the insert brings the total back to 5.
            find_number -= restrict_number;
            find_number++;
            for (int i = 0; i < find_number; i++)
            {
                // Each deletion matches MAC plus the timestamp to the second, so any other row
                // sharing that second goes too. The delete counts are ignored.
                deleteFPxData(table_num, fpx_data[i].MAC_Address, fpx_data[i].DateTime);
            }
        }
        // The insert runs whether or not the trim happened or succeeded, and its code is what this
        // overload returns.
        rval = addFPxData(table_num, fpx_struct_data);
        return rval;
    }

    /// <summary>
    /// 移除FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <returns>
    /// 移除幾筆數據，sql連線內部錯誤、sql連線物件未初始化或sql連線被關閉為0
    /// </returns>
    public int deleteFPxData(int table_num, string mac)
    {
        // Here 0 means both "nothing deleted" and "could not run", so callers cannot tell the two
        // apart.
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return rval;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rval;
        }
        // A null mac deletes nothing and returns 0; no statement is sent.
        if (mac != null)
        {
            // Every row for this MAC in the numbered table is removed, whatever its timestamp.
            MySqlCommand sql = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where mac = @mac", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);
            try
            {
                // The result is the affected-row count reported by the server.
                rval = sql.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                rval = 0;
            }
        }
        return rval;
    }

    /// <summary>
    /// 移除指定時間的FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="datatime">數據時間</param>
    /// <returns>
    /// 移除幾筆數據，sql連線內部錯誤、sql連線物件未初始化或sql連線被關閉為0
    /// </returns>
    public int deleteFPxData(int table_num, string mac, DateTime datatime)
    {
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return rval;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rval;
        }
        if (mac != null)
        {
            // Both MAC and time must match. The time is compared at one-second precision because
            // it is bound as a formatted string.
            MySqlCommand sql = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where mac = @mac and date_time = @date_time", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);
            // Uses the same "yyyy-MM-dd HH:mm:ss" format that the inserts store, so a DateTime
            // read back from a row matches its own row.
            sql.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                rval = sql.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                rval = 0;
            }
        }
        return rval;
    }

    /// <summary>
    /// 移除某個時間以前的數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="datatime">時間，往前推算</param>
    /// <param name="mac">MAC地址</param>
    /// <returns>
    /// 移除幾筆數據，sql連線內部錯誤、sql連線物件未初始化、sql連線被關閉或MAC地址為空為0
    /// </returns>
    public int deleteFPxData(int table_num, DateTime datatime, string mac)
    {
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return rval;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return rval;
        }
        // This overload also rejects an empty string, while the other deletes only reject null.
        if (mac == null || mac == "")
        {
            return rval;
        }
        // The comparison is strict: a row stamped exactly at datatime is kept, and only earlier
        // rows for this MAC are deleted.
        MySqlCommand sql = new MySqlCommand("delete from fp" + table_num.ToString() + "_table where date_time < @date_time and mac = @mac", DatabaseConnection);
        sql.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        sql.Parameters.AddWithValue("@mac", mac);
        try
        {
            rval = sql.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            rval = 0;
        }
        return rval;
    }

    /// <summary>
    /// 查詢FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="fpx_struct_class_array">用來輸出的陣列</param>
    /// <returns>
    /// 找出幾筆數據，內部錯誤為0，sql連線物件未初始化0，sql連線被關閉0
    /// </returns>
    public int queryFPxData(int table_num, string mac, ref FPxClass[] fpx_struct_class_array)
    {
        // The return value doubles as the next free slot index while rows are copied into the
        // array.
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }
        // A null mac returns 0 before any query runs, and the array is left untouched.
        if (mac == null)
        {
            return rval;
        }
        // The ascending order puts the oldest row in slot 0, which the limited-add overload relies
        // on when it picks rows to delete.
        MySqlCommand sql = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time ASC", DatabaseConnection);
        sql.Parameters.AddWithValue("@mac", mac);
        try
        {
            using (MySqlDataReader reader = sql.ExecuteReader())
            {
            while (reader.Read())
            {
                // Rows beyond the array's capacity are still read but discarded, so the return
                // value never exceeds the array length. The array must be non-null and each slot
                // it fills must already hold an object.
                if (rval < fpx_struct_class_array.Length)
                {
                    // Column indexes 0–22 follow the order of the select list, so adding or moving
                    // a column means changing both places.
                    fpx_struct_class_array[rval].MAC_Address = reader.GetString(0);
                    fpx_struct_class_array[rval].DateTime = reader.GetDateTime(1);
                    fpx_struct_class_array[rval].ModelNumber = reader.GetString(2);
                    fpx_struct_class_array[rval].Version = reader.GetString(3);
                    fpx_struct_class_array[rval].SystemFaultStatus = reader.GetString(4);
                    fpx_struct_class_array[rval].SystemFaultDetail = reader.GetString(5);
                    fpx_struct_class_array[rval].ACFaultStatus = reader.GetString(6);
                    fpx_struct_class_array[rval].FAIStatus = reader.GetString(7);
                    fpx_struct_class_array[rval].OutputLatchingOnFAI = reader.GetString(8);
                    fpx_struct_class_array[rval].OutputVoltage = reader.GetString(9);
                    fpx_struct_class_array[rval].OutputCurrent = reader.GetString(10);
                    fpx_struct_class_array[rval].InputAC_Voltage = reader.GetString(11);
                    fpx_struct_class_array[rval].BatteryVoltage = reader.GetString(12);
                    fpx_struct_class_array[rval].BatteryChargeCurrent = reader.GetString(13);
                    fpx_struct_class_array[rval].TotalPowerUpTime = reader.GetString(14);
                    fpx_struct_class_array[rval].AC_FaultTotal = reader.GetString(15);
                    fpx_struct_class_array[rval].SystemFaultTotal = reader.GetString(16);
                    fpx_struct_class_array[rval].BatteryElectricQuantity = reader.GetString(17);
                    fpx_struct_class_array[rval].BatteryRuntimeTestTotal = reader.GetString(18);
                    fpx_struct_class_array[rval].BatteryRuntimeTestFailedTotal = reader.GetString(19);
                    fpx_struct_class_array[rval].RequiredBatteryRuntime = reader.GetString(20);
                    fpx_struct_class_array[rval].RequiredActualStandby = reader.GetString(21);
                    fpx_struct_class_array[rval].BatteryInstallTime = reader.GetString(22);
                    rval++;
                }
            }
            reader.Close();
            }
        }
        catch (MySqlException ex)
        {
            // On error the result is 0, but slots filled before the failure keep their new values.
            printfDatabaseErrorDiary(ex.ToString());
            rval = 0;
        }
        return rval;
    }

    /// <summary>
    /// 查詢FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="fpx_struct_class_list">用來輸出的列表</param>
    /// <returns>
    /// 找出幾筆數據，內部錯誤為0，sql連線物件未初始化0，sql連線被關閉0
    /// </returns>
    public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list)
    {
        int rval = 0;  //返回值
        // A new object is made for each row, so every list entry is a distinct instance.
        FPxClass temp_fpx_class = null;
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }
        if (mac == null)
        {
            // A null mac returns 0 and leaves the list unchanged.
            return rval;
        }
        MySqlCommand sql = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time ASC", DatabaseConnection);
        sql.Parameters.AddWithValue("@mac", mac);
        try
        {
            using (MySqlDataReader reader = sql.ExecuteReader())
            {
            while (reader.Read())
            {
                temp_fpx_class = new FPxClass();
                temp_fpx_class.MAC_Address = reader.GetString(0);
                temp_fpx_class.DateTime = reader.GetDateTime(1);
                temp_fpx_class.ModelNumber = reader.GetString(2);
                temp_fpx_class.Version = reader.GetString(3);
                temp_fpx_class.SystemFaultStatus = reader.GetString(4);
                temp_fpx_class.SystemFaultDetail = reader.GetString(5);
                temp_fpx_class.ACFaultStatus = reader.GetString(6);
                temp_fpx_class.FAIStatus = reader.GetString(7);
                temp_fpx_class.OutputLatchingOnFAI = reader.GetString(8);
                temp_fpx_class.OutputVoltage = reader.GetString(9);
                temp_fpx_class.OutputCurrent = reader.GetString(10);
                temp_fpx_class.InputAC_Voltage = reader.GetString(11);
                temp_fpx_class.BatteryVoltage = reader.GetString(12);
                temp_fpx_class.BatteryChargeCurrent = reader.GetString(13);
                temp_fpx_class.TotalPowerUpTime = reader.GetString(14);
                temp_fpx_class.AC_FaultTotal = reader.GetString(15);
                temp_fpx_class.SystemFaultTotal = reader.GetString(16);
                temp_fpx_class.BatteryElectricQuantity = reader.GetString(17);
                temp_fpx_class.BatteryRuntimeTestTotal = reader.GetString(18);
                temp_fpx_class.BatteryRuntimeTestFailedTotal = reader.GetString(19);
                temp_fpx_class.RequiredBatteryRuntime = reader.GetString(20);
                temp_fpx_class.RequiredActualStandby = reader.GetString(21);
                temp_fpx_class.BatteryInstallTime = reader.GetString(22);
                // Rows are appended: existing list content is kept, and the return value counts
                // only the rows added by this call.
                fpx_struct_class_list.Add(temp_fpx_class);
                rval++;
            }
            reader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Returning 0 does not remove entries that were already added before the exception.
            rval = 0;
        }
        return rval;
    }

    /// <summary>
    /// 查詢FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="fpx_struct_class_array">用來輸出的陣列</param>
    /// <param name="start_time">開始搜尋時間</param>
    /// <param name="end_time">結束搜尋時間</param>
    /// <returns>
    /// 找出幾筆數據，內部錯誤為0，sql連線物件未初始化0，sql連線被關閉0
    /// </returns>
    public int queryFPxData(int table_num, string mac, ref FPxClass[] fpx_struct_class_array, DateTime start_time, DateTime end_time)
    {
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }
        if (mac == null)
        {
            return rval;
        }
        // MySQL BETWEEN includes both ends, so rows stamped exactly at start_time or end_time are
        // returned.
        MySqlCommand sql = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
        sql.Parameters.AddWithValue("@mac", mac);
        // Both bounds are bound as second-precision strings, so a bound of 10:00:00.900 acts as
        // 10:00:00.
        sql.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
        sql.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            using (MySqlDataReader reader = sql.ExecuteReader())
            {
            while (reader.Read())
            {
                // As in the other array overloads, rows past the array length are skipped and only
                // the first ones in time order are kept.
                if (rval < fpx_struct_class_array.Length)
                {
                    fpx_struct_class_array[rval].MAC_Address = reader.GetString(0);
                    fpx_struct_class_array[rval].DateTime = reader.GetDateTime(1);
                    fpx_struct_class_array[rval].ModelNumber = reader.GetString(2);
                    fpx_struct_class_array[rval].Version = reader.GetString(3);
                    fpx_struct_class_array[rval].SystemFaultStatus = reader.GetString(4);
                    fpx_struct_class_array[rval].SystemFaultDetail = reader.GetString(5);
                    fpx_struct_class_array[rval].ACFaultStatus = reader.GetString(6);
                    fpx_struct_class_array[rval].FAIStatus = reader.GetString(7);
                    fpx_struct_class_array[rval].OutputLatchingOnFAI = reader.GetString(8);
                    fpx_struct_class_array[rval].OutputVoltage = reader.GetString(9);
                    fpx_struct_class_array[rval].OutputCurrent = reader.GetString(10);
                    fpx_struct_class_array[rval].InputAC_Voltage = reader.GetString(11);
                    fpx_struct_class_array[rval].BatteryVoltage = reader.GetString(12);
                    fpx_struct_class_array[rval].BatteryChargeCurrent = reader.GetString(13);
                    fpx_struct_class_array[rval].TotalPowerUpTime = reader.GetString(14);
                    fpx_struct_class_array[rval].AC_FaultTotal = reader.GetString(15);
                    fpx_struct_class_array[rval].SystemFaultTotal = reader.GetString(16);
                    fpx_struct_class_array[rval].BatteryElectricQuantity = reader.GetString(17);
                    fpx_struct_class_array[rval].BatteryRuntimeTestTotal = reader.GetString(18);
                    fpx_struct_class_array[rval].BatteryRuntimeTestFailedTotal = reader.GetString(19);
                    fpx_struct_class_array[rval].RequiredBatteryRuntime = reader.GetString(20);
                    fpx_struct_class_array[rval].RequiredActualStandby = reader.GetString(21);
                    fpx_struct_class_array[rval].BatteryInstallTime = reader.GetString(22);
                    rval++;
                }
            }
            reader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // The 0 on failure hides any slots that were already written.
            rval = 0;
        }
        return rval;
    }

    /// <summary>
    /// 查詢FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="fpx_struct_class_list">用來輸出的列表</param>
    /// <param name="start_time">開始搜尋時間</param>
    /// <param name="end_time">結束搜尋時間</param>
    /// <returns>
    /// 找出幾筆數據，內部錯誤為0，sql連線物件未初始化0，sql連線被關閉0
    /// </returns>
    public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list, DateTime start_time, DateTime end_time)
    {
        int rval = 0;  //返回值
        // Each matching row gets its own new object, created inside the loop.
        FPxClass temp_fpx_class = null;
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }
        if (mac == null)
        {
            return rval;
        }
        MySqlCommand sql = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
        sql.Parameters.AddWithValue("@mac", mac);
        // The range bounds use the same text format as the stored timestamps.
        sql.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
        sql.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            using (MySqlDataReader reader = sql.ExecuteReader())
            {
            while (reader.Read())
            {
                temp_fpx_class = new FPxClass();
                temp_fpx_class.MAC_Address = reader.GetString(0);
                temp_fpx_class.DateTime = reader.GetDateTime(1);
                temp_fpx_class.ModelNumber = reader.GetString(2);
                temp_fpx_class.Version = reader.GetString(3);
                temp_fpx_class.SystemFaultStatus = reader.GetString(4);
                temp_fpx_class.SystemFaultDetail = reader.GetString(5);
                temp_fpx_class.ACFaultStatus = reader.GetString(6);
                temp_fpx_class.FAIStatus = reader.GetString(7);
                temp_fpx_class.OutputLatchingOnFAI = reader.GetString(8);
                temp_fpx_class.OutputVoltage = reader.GetString(9);
                temp_fpx_class.OutputCurrent = reader.GetString(10);
                temp_fpx_class.InputAC_Voltage = reader.GetString(11);
                temp_fpx_class.BatteryVoltage = reader.GetString(12);
                temp_fpx_class.BatteryChargeCurrent = reader.GetString(13);
                temp_fpx_class.TotalPowerUpTime = reader.GetString(14);
                temp_fpx_class.AC_FaultTotal = reader.GetString(15);
                temp_fpx_class.SystemFaultTotal = reader.GetString(16);
                temp_fpx_class.BatteryElectricQuantity = reader.GetString(17);
                temp_fpx_class.BatteryRuntimeTestTotal = reader.GetString(18);
                temp_fpx_class.BatteryRuntimeTestFailedTotal = reader.GetString(19);
                temp_fpx_class.RequiredBatteryRuntime = reader.GetString(20);
                temp_fpx_class.RequiredActualStandby = reader.GetString(21);
                temp_fpx_class.BatteryInstallTime = reader.GetString(22);
                // New rows are added after whatever the list already held.
                fpx_struct_class_list.Add(temp_fpx_class);
                rval++;
            }
            reader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Entries appended before the failure stay in the list even though 0 is returned.
            rval = 0;
        }
        return rval;
    }

    
    /// <summary>
    /// 查詢FPx數據
    /// </summary>
    /// <param name="table_num">標號(0-99)</param>
    /// <param name="mac">MAC地址，null關閉檢查</param>
    /// <param name="sort">排序方式，ASC從小往大排，DESC從大往小排</param>
    /// <param name="fpx_struct_class_array">用來輸出的陣列</param>
    /// <returns>
    /// 找出幾筆數據，內部錯誤為0，sql連線物件未初始化0，sql連線被關閉0
    /// </returns>
    public int queryFPxData(int table_num, string mac, string sort, ref FPxClass[] fpx_struct_class_array)
    {
        int rval = 0;  //返回值
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }
        // The sort direction is joined into the statement text, because ORDER BY direction cannot
        // be a parameter. Only the exact strings "ASC" and "DESC" get through; "asc" or null
        // returns 0. This check runs before the MAC check.
        switch (sort)
        {
          case "ASC":
            case "DESC":
                break;
            default:
                return 0;    
        }
        if (mac == null)
        {
            return rval;
        }
        // With "DESC", slot 0 receives the newest row for this MAC instead of the oldest.
        MySqlCommand sql = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort , DatabaseConnection);
        sql.Parameters.AddWithValue("@mac", mac);
        try
        {
            using (MySqlDataReader reader = sql.ExecuteReader())
            {
            while (reader.Read())
            {
                // Combined with the cap, a three-slot array and "DESC" receive the three newest
                // rows, while "ASC" gives the three oldest.
                if (rval < fpx_struct_class_array.Length)
                {
                    fpx_struct_class_array[rval].MAC_Address = reader.GetString(0);
                    fpx_struct_class_array[rval].DateTime = reader.GetDateTime(1);
                    
                    fpx_struct_class_array[rval].ModelNumber = reader.GetString(2);
                    fpx_struct_class_array[rval].Version = reader.GetString(3);
                    fpx_struct_class_array[rval].SystemFaultStatus = reader.GetString(4);
                    fpx_struct_class_array[rval].SystemFaultDetail = reader.GetString(5);
                    fpx_struct_class_array[rval].ACFaultStatus = reader.GetString(6);
                    fpx_struct_class_array[rval].FAIStatus = reader.GetString(7);
                    fpx_struct_class_array[rval].OutputLatchingOnFAI = reader.GetString(8);
                    fpx_struct_class_array[rval].OutputVoltage = reader.GetString(9);
                    fpx_struct_class_array[rval].OutputCurrent = reader.GetString(10);
                    fpx_struct_class_array[rval].InputAC_Voltage = reader.GetString(11);
                    fpx_struct_class_array[rval].BatteryVoltage = reader.GetString(12);
                    fpx_struct_class_array[rval].BatteryChargeCurrent = reader.GetString(13);
                    fpx_struct_class_array[rval].TotalPowerUpTime = reader.GetString(14);
                    fpx_struct_class_array[rval].AC_FaultTotal = reader.GetString(15);
                    fpx_struct_class_array[rval].SystemFaultTotal = reader.GetString(16);
                    fpx_struct_class_array[rval].BatteryElectricQuantity = reader.GetString(17);
                    fpx_struct_class_array[rval].BatteryRuntimeTestTotal = reader.GetString(18);
                    fpx_struct_class_array[rval].BatteryRuntimeTestFailedTotal = reader.GetString(19);
                    fpx_struct_class_array[rval].RequiredBatteryRuntime = reader.GetString(20);
                    fpx_struct_class_array[rval].RequiredActualStandby = reader.GetString(21);
                    fpx_struct_class_array[rval].BatteryInstallTime = reader.GetString(22);
                    rval++;
                }
            }
            reader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Any failure during the read resets the count to 0, but slots already overwritten
            // keep their data.
            rval = 0;
        }
        return rval;
    }
}

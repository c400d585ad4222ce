/*
 * Reads rows from a MySQL table named "fp" plus a table number plus "_table", selects them by a
 * MAC value, and copies the 23 selected columns into FPxClass objects. Overloads add an optional
 * time window, a sort direction or an exact timestamp, and return their rows through a
 * caller-supplied list, a pre-filled array or a single object. Each one first checks the shared
 * DatabaseConnection field, which is assumed to be opened elsewhere, and sets it to null when the
 * connection is found closed, so later calls stop at the null check. Each returns the number of
 * rows copied, with 0 for every rejected input and for any MySqlException.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;

    public partial class DatabaseOperationClass
    {
        //數據查詢
        public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list)
        {
            // ret counts rows appended by this call only, so it is the value the caller gets back
            // on success.
            int ret = 0;
            FPxClass fpx_struct_class = null;
            // Other connection states, such as Open, go on to the query. Only null and Closed stop
            // here.
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // The field is set to null after Close, so this call and every later one return 0
                // at the null check until something assigns a new connection.
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            // A null mac skips the query entirely, so the method returns 0 and leaves the list
            // unchanged.
            if (mac != null)
            {
                // The table name is built from table_num, so table_num 3 reads fp3_table. The
                // column order in this select fixes the reader indexes 0 to 22 used below, so
                // adding or moving a column means renumbering every GetString call. Rows come back
                // oldest first.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time ASC", DatabaseConnection);
                // The MAC value is bound as the @mac parameter rather than written into the SQL
                // text.
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    // The using block disposes the reader when the loop ends or when an exception
                    // leaves it, which frees the connection for the next command.
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    while (dataReader.Read())
                    {
                        // A new object is created for every row, so each list entry is a separate
                        // instance and not one shared object that keeps being overwritten.
                        fpx_struct_class = new FPxClass();
                        // Every column is read with GetString except date_time at index 1, so the
                        // values land in the object as text in whatever form the server returns
                        // them.
                        fpx_struct_class.MAC_Address = dataReader.GetString(0);
                        dataReader.GetDateTime(1);
                        fpx_struct_class.DateTime = dataReader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = dataReader.GetString(2);
                        fpx_struct_class.Version = dataReader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = dataReader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = dataReader.GetString(5);
                        fpx_struct_class.ACFaultStatus = dataReader.GetString(6);
                        fpx_struct_class.FAIStatus = dataReader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = dataReader.GetString(8);
                        fpx_struct_class.OutputVoltage = dataReader.GetString(9);
                        fpx_struct_class.OutputCurrent = dataReader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = dataReader.GetString(11);
                        fpx_struct_class.BatteryVoltage = dataReader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = dataReader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = dataReader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = dataReader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = dataReader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = dataReader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = dataReader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = dataReader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = dataReader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = dataReader.GetString(22);
                        // Rows are appended, and the list is never cleared. If the list held 5
                        // entries and 3 rows match, it ends with 8 entries and the method returns
                        // 3.
                        fpx_struct_class_list.Add(fpx_struct_class);
                        // ret counts rows appended, so it is the value the caller gets back on
                        // success.
                        ret++;
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    // Only MySqlException is caught. Any other exception raised while reading a
                    // row goes to the caller.
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    // Entries appended before the exception stay in the list even though the count
                    // is reset to 0, so callers cannot rely on the list length matching the return
                    // value after an error.
                    ret = 0;
                }
            }
            // Returns 0 for a null connection, a closed connection, a null mac, no matching rows
            // or a caught MySqlException, so 0 alone does not tell the caller which case happened.
            return ret;
        }
        //數據查詢 經過排序
        public int queryFPxData(int table_num, string mac, ref FPxClass[] fpx_struct_class_array, DateTime start_time, DateTime end_time)
        {
            // ret is both the return value and the index of the next array slot to fill.
            int ret = 0;
            // Same connection guard as the first overload: null returns 0, and Closed is closed
            // again, cleared to null and returns 0.
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            if (mac != null)
            {
                // The time window is written into the SQL text as yyyy-MM-dd HH:mm:ss, so
                // fractional seconds are dropped. A start of 10:15:30.750 becomes 10:15:30. MySQL
                // BETWEEN includes both ends, so with a window of 08:00:00 to 09:00:00 on the same
                // day, a row stamped exactly 09:00:00 is returned. A start later than the end
                // matches nothing.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                // Only the MAC is a bound parameter. The table number and the two times are
                // already part of the command text above.
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    while (dataReader.Read())
                    {
                        // Rows past the end of the array are still read from the server but
                        // dropped. With an array of length 10 and 25 matching rows, slots 0 to 9
                        // are filled and the method returns 10.
                        if (ret < fpx_struct_class_array.Length)
                        {
                            // The existing element at index ret is written to and no new object is
                            // created, so every slot up to the array length must already hold an
                            // FPxClass instance.
                            fpx_struct_class_array[ret].MAC_Address = dataReader.GetString(0);
                            dataReader.GetDateTime(1);
                            fpx_struct_class_array[ret].DateTime = dataReader.GetDateTime(1);
                            fpx_struct_class_array[ret].ModelNumber = dataReader.GetString(2);
                            fpx_struct_class_array[ret].Version = dataReader.GetString(3);
                            fpx_struct_class_array[ret].SystemFaultStatus = dataReader.GetString(4);
                            fpx_struct_class_array[ret].SystemFaultDetail = dataReader.GetString(5);
                            fpx_struct_class_array[ret].ACFaultStatus = dataReader.GetString(6);
                            fpx_struct_class_array[ret].FAIStatus = dataReader.GetString(7);
                            fpx_struct_class_array[ret].OutputLatchingOnFAI = dataReader.GetString(8);
                            fpx_struct_class_array[ret].OutputVoltage = dataReader.GetString(9);
                            fpx_struct_class_array[ret].OutputCurrent = dataReader.GetString(10);
                            fpx_struct_class_array[ret].InputAC_Voltage = dataReader.GetString(11);
                            fpx_struct_class_array[ret].BatteryVoltage = dataReader.GetString(12);
                            fpx_struct_class_array[ret].BatteryChargeCurrent = dataReader.GetString(13);
                            fpx_struct_class_array[ret].TotalPowerUpTime = dataReader.GetString(14);
                            fpx_struct_class_array[ret].AC_FaultTotal = dataReader.GetString(15);
                            fpx_struct_class_array[ret].SystemFaultTotal = dataReader.GetString(16);
                            fpx_struct_class_array[ret].BatteryElectricQuantity = dataReader.GetString(17);
                            fpx_struct_class_array[ret].BatteryRuntimeTestTotal = dataReader.GetString(18);
                            fpx_struct_class_array[ret].BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                            fpx_struct_class_array[ret].RequiredBatteryRuntime = dataReader.GetString(20);
                            fpx_struct_class_array[ret].RequiredActualStandby = dataReader.GetString(21);
                            fpx_struct_class_array[ret].BatteryInstallTime = dataReader.GetString(22);
                            // ret grows only when a slot is filled, so it never exceeds the array
                            // length. Slots from ret onward keep whatever they held before the
                            // call.
                            ret++;
                        }
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    // Only MySqlException is logged here. Slots already overwritten before the
                    // error keep their new values while the method returns 0.
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    ret = 0;
                }
            }
            // The caller learns how many leading slots hold rows from this query only through this
            // value.
            return ret;
        }
        public int queryFPxData(int table_num, string mac, ref List<FPxClass> fpx_struct_class_list, DateTime start_time, DateTime end_time)
        {
            // Each row becomes a new FPxClass appended to the caller's list, and ret counts them.
            int ret = 0;
            FPxClass fpx_struct_class = null;
            // Same connection guard as the first overload: null returns 0, and Closed is closed
            // again, cleared to null and returns 0.
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            if (mac != null)
            {
                // Same time window as the array overload: both times are formatted to whole
                // seconds, written into the text, and both ends are included. Results come back
                // oldest first.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    while (dataReader.Read())
                    {
                        // A new object is created for every row, as in the first overload, so the
                        // list never holds the same instance twice.
                        fpx_struct_class = new FPxClass();
                        fpx_struct_class.MAC_Address = dataReader.GetString(0);
                        dataReader.GetDateTime(1);
                        fpx_struct_class.DateTime = dataReader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = dataReader.GetString(2);
                        fpx_struct_class.Version = dataReader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = dataReader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = dataReader.GetString(5);
                        fpx_struct_class.ACFaultStatus = dataReader.GetString(6);
                        fpx_struct_class.FAIStatus = dataReader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = dataReader.GetString(8);
                        fpx_struct_class.OutputVoltage = dataReader.GetString(9);
                        fpx_struct_class.OutputCurrent = dataReader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = dataReader.GetString(11);
                        fpx_struct_class.BatteryVoltage = dataReader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = dataReader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = dataReader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = dataReader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = dataReader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = dataReader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = dataReader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = dataReader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = dataReader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = dataReader.GetString(22);
                        // Appends to the existing list contents without clearing them, so repeated
                        // calls with the same list keep adding to it.
                        fpx_struct_class_list.Add(fpx_struct_class);
                        ret++;
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    // On a MySqlException the count becomes 0, but entries already appended stay
                    // in the list.
                    ret = 0;
                }
            }
            return ret;
        }
        public int queryFPxData(int table_num, string mac, string sort, ref FPxClass[] fpx_struct_class_array)
        {
            // ret serves as the slot index and as the return value.
            int ret = 0;
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            // The sort text goes straight into the ORDER BY clause, so only the exact strings ASC
            // and DESC are accepted. The check is case-sensitive: "asc" or null returns 0 before
            // any query runs.
            if (sort != "ASC" && sort != "DESC")
            {
                return ret;
            }
            if (mac != null)
            {
                // Same select as the first overload without a time window. DESC returns newest
                // first, so with DESC and an array of length 1 the single slot gets the latest row
                // for this MAC.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    while (dataReader.Read())
                    {
                        // Only the first Length rows in the chosen order are kept. The rest are
                        // read and discarded.
                        if (ret < fpx_struct_class_array.Length)
                        {
                            // As in the other array overload, each slot up to the array length
                            // must already hold an object, because fields are assigned on it in
                            // place.
                            fpx_struct_class_array[ret].MAC_Address = dataReader.GetString(0);
                            dataReader.GetDateTime(1);
                            fpx_struct_class_array[ret].DateTime = dataReader.GetDateTime(1);
                            fpx_struct_class_array[ret].ModelNumber = dataReader.GetString(2);
                            fpx_struct_class_array[ret].Version = dataReader.GetString(3);
                            fpx_struct_class_array[ret].SystemFaultStatus = dataReader.GetString(4);
                            fpx_struct_class_array[ret].SystemFaultDetail = dataReader.GetString(5);
                            fpx_struct_class_array[ret].ACFaultStatus = dataReader.GetString(6);
                            fpx_struct_class_array[ret].FAIStatus = dataReader.GetString(7);
                            fpx_struct_class_array[ret].OutputLatchingOnFAI = dataReader.GetString(8);
                            fpx_struct_class_array[ret].OutputVoltage = dataReader.GetString(9);
                            fpx_struct_class_array[ret].OutputCurrent = dataReader.GetString(10);
                            fpx_struct_class_array[ret].InputAC_Voltage = dataReader.GetString(11);
                            fpx_struct_class_array[ret].BatteryVoltage = dataReader.GetString(12);
                            fpx_struct_class_array[ret].BatteryChargeCurrent = dataReader.GetString(13);
                            fpx_struct_class_array[ret].TotalPowerUpTime = dataReader.GetString(14);
                            fpx_struct_class_array[ret].AC_FaultTotal = dataReader.GetString(15);
                            fpx_struct_class_array[ret].SystemFaultTotal = dataReader.GetString(16);
                            fpx_struct_class_array[ret].BatteryElectricQuantity = dataReader.GetString(17);
                            fpx_struct_class_array[ret].BatteryRuntimeTestTotal = dataReader.GetString(18);
                            fpx_struct_class_array[ret].BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                            fpx_struct_class_array[ret].RequiredBatteryRuntime = dataReader.GetString(20);
                            fpx_struct_class_array[ret].RequiredActualStandby = dataReader.GetString(21);
                            fpx_struct_class_array[ret].BatteryInstallTime = dataReader.GetString(22);
                            // After the loop, ret is the number of leading slots overwritten, and
                            // it is at most the array length.
                            ret++;
                        }
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    // Slots written before the exception keep their new values while the count is
                    // reset to 0.
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    ret = 0;
                }
            }
            return ret;
        }
        public int queryFPxData(int table_num, string mac, string sort, ref List<FPxClass> fpx_struct_class_list)
        {
            // Each row becomes a new FPxClass appended to the caller's list, and ret counts them.
            int ret = 0;
            FPxClass fpx_struct_class = null;
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            // Same case-sensitive ASC/DESC check as the array overload. Any other value returns 0
            // and leaves the list untouched.
            if (sort != "ASC" && sort != "DESC")
            {
                return ret;
            }
            if (mac != null)
            {
                // The list receives every matching row, with no length limit, in the requested
                // date_time order.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    while (dataReader.Read())
                    {
                        fpx_struct_class = new FPxClass();
                        fpx_struct_class.MAC_Address = dataReader.GetString(0);
                        dataReader.GetDateTime(1);
                        fpx_struct_class.DateTime = dataReader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = dataReader.GetString(2);
                        fpx_struct_class.Version = dataReader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = dataReader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = dataReader.GetString(5);
                        fpx_struct_class.ACFaultStatus = dataReader.GetString(6);
                        fpx_struct_class.FAIStatus = dataReader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = dataReader.GetString(8);
                        fpx_struct_class.OutputVoltage = dataReader.GetString(9);
                        fpx_struct_class.OutputCurrent = dataReader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = dataReader.GetString(11);
                        fpx_struct_class.BatteryVoltage = dataReader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = dataReader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = dataReader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = dataReader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = dataReader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = dataReader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = dataReader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = dataReader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = dataReader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = dataReader.GetString(22);
                        // Appends in query order, so when the list was empty beforehand, index 0
                        // is the oldest row for ASC and the newest for DESC.
                        fpx_struct_class_list.Add(fpx_struct_class);
                        ret++;
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    // Entries appended before the exception stay in the list while the method
                    // reports 0.
                    ret = 0;
                }
            }
            return ret;
        }
        public int queryFPxData(int table_num, string mac, DateTime datatime, ref FPxClass fpx_struct_class)
        {
            // The result is only ever 0 or 1, because at most one row is copied.
            int ret = 0;
            // Same connection guard as the first overload: null returns 0, and Closed is closed
            // again, cleared to null and returns 0.
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            if (mac != null)
            {
                // Matches one exact timestamp, formatted to whole seconds, so a DateTime of
                // 10:15:30.750 looks up rows stamped exactly 10:15:30.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'order by date_time ASC", DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    // Only the first row is read. If more than one row has this MAC and timestamp,
                    // the first one the server returns is copied and the others are ignored.
                    if (dataReader.Read())
                    {
                        // Fields are written onto the object passed in, so the caller must supply
                        // a non-null FPxClass. When no row matches, the object keeps its earlier
                        // values and the method returns 0.
                        fpx_struct_class.MAC_Address = dataReader.GetString(0);
                        dataReader.GetDateTime(1);
                        fpx_struct_class.DateTime = dataReader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = dataReader.GetString(2);
                        fpx_struct_class.Version = dataReader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = dataReader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = dataReader.GetString(5);
                        fpx_struct_class.ACFaultStatus = dataReader.GetString(6);
                        fpx_struct_class.FAIStatus = dataReader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = dataReader.GetString(8);
                        fpx_struct_class.OutputVoltage = dataReader.GetString(9);
                        fpx_struct_class.OutputCurrent = dataReader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = dataReader.GetString(11);
                        fpx_struct_class.BatteryVoltage = dataReader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = dataReader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = dataReader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = dataReader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = dataReader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = dataReader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = dataReader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = dataReader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = dataReader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = dataReader.GetString(22);
                        // Set only after all 23 fields have been copied, so a return of 1 means
                        // the object was fully filled from one row.
                        ret = 1;
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    // If the error happens partway through copying, the fields already assigned
                    // keep their new values while the method returns 0.
                    ret = 0;
                }
            }
            // A return of 0 covers no connection, a closed connection, a null mac, no matching row
            // and a caught MySqlException alike.
            return ret;
        }
        public int queryFPxData(int table_num, string mac, DateTime datatime, string sort, ref FPxClass fpx_struct_class)
        {
            // The result is only ever 0 or 1, as in the exact-timestamp overload without a sort.
            int ret = 0;
            if (DatabaseConnection == null) { return ret; }
            else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;//將連接關閉後再 DatabaseConnection = null;
                return ret;
            }
            // Same case-sensitive check as the other sorted overloads: anything other than ASC or
            // DESC returns 0 and leaves the object unchanged.
            if (sort != "ASC" && sort != "DESC")
            {
                return ret;
            }
            if (mac != null)
            {
                // Same exact-timestamp match as the previous overload, with the validated sort
                // text appended to the ORDER BY clause.
                MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, model_number, version, system_fault_status, system_fault_detail, ac_fault_satus, fai_status, output_latching_on_fai, output_voltage, output_current, input_ac_voltage, battery_voltage, battary_charge_current, total_power_up_time, ac_fault_total, system_fault_total, battery_electric_quantity_state, battery_runtime_test_total, battery_runtime_test_failed_total, required_battery_runtime, required_actual_standby, battery_install_time from fp" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'order by date_time " + sort, DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue("@mac", mac);
                try
                {
                    using (MySqlDataReader dataReader = DatabaseCommand.ExecuteReader())
                    {
                    // Only the first returned row is copied, so when more than one row has this
                    // MAC and timestamp, the sort text and the server's ordering decide which one
                    // the caller receives.
                    if (dataReader.Read())
                    {
                        // Assigns fields on the caller's object in place, so it must not be null.
                        // With no matching row, its earlier values are left as they were.
                        fpx_struct_class.MAC_Address = dataReader.GetString(0);
                        dataReader.GetDateTime(1);
                        fpx_struct_class.DateTime = dataReader.GetDateTime(1);
                        fpx_struct_class.ModelNumber = dataReader.GetString(2);
                        fpx_struct_class.Version = dataReader.GetString(3);
                        fpx_struct_class.SystemFaultStatus = dataReader.GetString(4);
                        fpx_struct_class.SystemFaultDetail = dataReader.GetString(5);
                        fpx_struct_class.ACFaultStatus = dataReader.GetString(6);
                        fpx_struct_class.FAIStatus = dataReader.GetString(7);
                        fpx_struct_class.OutputLatchingOnFAI = dataReader.GetString(8);
                        fpx_struct_class.OutputVoltage = dataReader.GetString(9);
                        fpx_struct_class.OutputCurrent = dataReader.GetString(10);
                        fpx_struct_class.InputAC_Voltage = dataReader.GetString(11);
                        fpx_struct_class.BatteryVoltage = dataReader.GetString(12);
                        fpx_struct_class.BatteryChargeCurrent = dataReader.GetString(13);
                        fpx_struct_class.TotalPowerUpTime = dataReader.GetString(14);
                        fpx_struct_class.AC_FaultTotal = dataReader.GetString(15);
                        fpx_struct_class.SystemFaultTotal = dataReader.GetString(16);
                        fpx_struct_class.BatteryElectricQuantity = dataReader.GetString(17);
                        fpx_struct_class.BatteryRuntimeTestTotal = dataReader.GetString(18);
                        fpx_struct_class.BatteryRuntimeTestFailedTotal = dataReader.GetString(19);
                        fpx_struct_class.RequiredBatteryRuntime = dataReader.GetString(20);
                        fpx_struct_class.RequiredActualStandby = dataReader.GetString(21);
                        fpx_struct_class.BatteryInstallTime = dataReader.GetString(22);
                        // Marks a complete copy of one row. Otherwise the result stays 0.
                        ret = 1;
                    }
                    dataReader.Close();
                    }
                }
                catch (MySqlException mySqlException)
                {
                    // As above, fields copied before the exception stay on the object even though
                    // 0 is returned.
                    printfDatabaseErrorDiary(mySqlException.ToString());
                    ret = 0;
                }
            }
            return ret;
        }
    }


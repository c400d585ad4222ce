/*
 * Reads and writes three groups of MySQL tables through the shared DatabaseConnection field:
 * equipment_upgrade_table is only read (by group, by MAC, or by one allowed column), six
 * per-device data tables get age-based deletes for one MAC, and prompt_upgrade_table gets full
 * management (create, existence check, insert, update, delete, truncate and reads). Every method
 * first checks the shared connection. If the connection is null it returns its failure value, and
 * if it is closed it also drops the field so later calls stop early. Each method then builds a
 * parameterized command and catches MySqlException, sending the text to printfDatabaseErrorDiary
 * and turning it into a failure code. Int methods return a row count where 0 means nothing done,
 * while byte methods use 0 for success, 1 for not done and 2 for a database error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.ServiceProcess;
using MySql.Data.MySqlClient;
using MSMCommon.Model;


    public partial class DatabaseOperationClass
    {
        /*设备升级表数据管理
         */
        //查询设备升级数据，返回表中符合存储条件的记录总数
        //升级参数无效；升级设备表有效
        //返回值 :0:未查询到数据 >0:查询到的记录数
        public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list, string group_name)
        {
            // Counts the rows appended to the caller's list during this call, not the final size
            // of the list.
            int query_result = 0;
            EquipmentUpgradeClass temp_code_equipment_upgrade_information = null;

            // With no connection there is nothing to query, so the method returns 0, the same
            // value as "no rows found".
            if (DatabaseConnection == null)
                return query_result;

            // A closed connection is treated as lost: the field is set to null so that this and
            // every other method here return early at the null check until a new connection is
            // assigned.
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }

            // The reader ordinals 0–9 below follow the order of this select list, so adding,
            // removing or reordering a column here means renumbering every Get call in the loop.
            string sql = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where group_name = @group_name";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
            // A null group name is sent as an empty string, so it matches only rows whose
            // group_name is empty rather than failing.
            command.Parameters.AddWithValue("@group_name", group_name ?? "");

            try
            {
                // The connection holds one open reader at a time, so this reader has to be closed
                // before any other command runs on the shared connection.
                MySqlDataReader query_data = command.ExecuteReader();
                while (query_data.Read())
                {
                    // A fresh object per row keeps list entries independent; reusing one instance
                    // would leave every entry pointing at the last row.
                    temp_code_equipment_upgrade_information = new EquipmentUpgradeClass();

                    // NULL columns are skipped, so the matching property keeps whatever default
                    // EquipmentUpgradeClass gives it instead of causing a cast failure.
                    if (!query_data.IsDBNull(0))
                        temp_code_equipment_upgrade_information.MAC = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        temp_code_equipment_upgrade_information.SupportUpgradeSign = query_data.GetByte(1);

                    if (!query_data.IsDBNull(2))
                        temp_code_equipment_upgrade_information.UpgradeSign = query_data.GetByte(2);

                    if (!query_data.IsDBNull(3))
                        temp_code_equipment_upgrade_information.UpgradeStatus = query_data.GetByte(3);

                    if (!query_data.IsDBNull(4))
                        temp_code_equipment_upgrade_information.FilePath = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        temp_code_equipment_upgrade_information.Version = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        temp_code_equipment_upgrade_information.CurrentOperationStatus = query_data.GetByte(6);

                    if (!query_data.IsDBNull(7))
                        temp_code_equipment_upgrade_information.OperationType = query_data.GetByte(7);

                    if (!query_data.IsDBNull(8))
                        temp_code_equipment_upgrade_information.DeviceType = query_data.GetByte(8);

                    if (!query_data.IsDBNull(9))
                        temp_code_equipment_upgrade_information.GroupName = query_data.GetString(9);

                    // Rows are appended to the list, which is never cleared here, so a caller
                    // reusing a list across calls accumulates results. The list must already
                    // exist.
                    equipment_upgrade_information_list.Add(temp_code_equipment_upgrade_information);
                    query_result++;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // On a database error the count is reset to 0, but any rows appended before the
                // failure stay in the caller's list.
                query_result = 0;
            }

            return query_result;
        }

        //查询设备升级数据
        //返回值 :0:未查询到数据 1:查询到数据
        public int queryEquipmentUpgradeData(string mac, ref EquipmentUpgradeClass equipment_upgrade_information)
        {
            // Returns 1 when at least one row matched and 0 otherwise; the data goes into the
            // object the caller passes by ref, which must already exist because the method never
            // creates it.
            int query_result = 0;

            if (DatabaseConnection == null)
                return query_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }

            // An empty MAC returns at once. A null MAC passes this check and is sent as an empty
            // string below.
            if (mac == "")
                return query_result;

            string sql = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where mac = @mac";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
            command.Parameters.AddWithValue("@mac", mac ?? "");

            try
            {
                MySqlDataReader query_data = command.ExecuteReader();
                // If several rows share the MAC, each overwrites the previous row's non-NULL
                // values. The object ends up with the last row's values, plus any earlier values
                // that a later row left as NULL.
                while (query_data.Read())
                {
                    if (!query_data.IsDBNull(0))
                        equipment_upgrade_information.MAC = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        equipment_upgrade_information.SupportUpgradeSign = query_data.GetByte(1);

                    if (!query_data.IsDBNull(2))
                        equipment_upgrade_information.UpgradeSign = query_data.GetByte(2);

                    if (!query_data.IsDBNull(3))
                        equipment_upgrade_information.UpgradeStatus = query_data.GetByte(3);

                    if (!query_data.IsDBNull(4))
                        equipment_upgrade_information.FilePath = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        equipment_upgrade_information.Version = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        equipment_upgrade_information.CurrentOperationStatus = query_data.GetByte(6);

                    if (!query_data.IsDBNull(7))
                        equipment_upgrade_information.OperationType = query_data.GetByte(7);

                    if (!query_data.IsDBNull(8))
                        equipment_upgrade_information.DeviceType = query_data.GetByte(8);

                    if (!query_data.IsDBNull(9))
                        equipment_upgrade_information.GroupName = query_data.GetString(9);


                    // Set to 1 on every row, not incremented, so the caller learns only that
                    // something matched, never how many rows did.
                    query_result = 1;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                query_result = 0;
            }

            return query_result;
        }

        //查询设备升级数据，返回表中符合存储条件的记录总数
        //升级参数无效；升级设备表有效
        //返回值 :0:未查询到数据 >0:查询到的记录数
        //query_property：查询属性  query_condition：查询的属性的值
        public int queryEquipmentUpgradeData(string query_property, string query_condition, ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
        {
            int query_result = 0;
            EquipmentUpgradeClass temp_code_equipment_upgrade_information = null;
            MySqlCommand command = null;

            if (DatabaseConnection == null)
                return query_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }

            // Only the column names listed in the cases can be pasted into the SQL text; any other
            // property, including null, returns 0 without running a query.
            switch (query_property)
            {
                case "mac":
                case "file_path":
                case "version":
                case "group_name":
                    // The text columns are compared against the value as a string parameter, with
                    // null turned into an empty string.
                    string sql = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where " + query_property + " = @query_condition";
                    command = new MySqlCommand(sql, DatabaseConnection);
                    command.Parameters.AddWithValue("@query_condition", query_condition ?? "");
                    break;
                case "support_upgrade_sign":
                case "upgrade_sign":
                case "upgrade_status":
                    // sql is declared in the first case section, and that scope covers the whole
                    // switch block, so here it is only assigned.
                    sql = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where " + query_property + " = @query_condition";
                    command = new MySqlCommand(sql, DatabaseConnection);
                    // The flag columns get the condition string as given, without the empty-string
                    // substitution used for the text columns; MySQL then compares the string
                    // against the numeric column.
                    command.Parameters.AddWithValue("@query_condition", query_condition);
                    break;

                default:
                    // Unknown property names leave command unset and return 0, so the try block
                    // below is never reached with a null command.
                    return query_result;
            }

            try
            {
                // Each matched row becomes a new EquipmentUpgradeClass appended to the caller's
                // list, using the same ordinal mapping as the group query.
                MySqlDataReader query_data = command.ExecuteReader();
                while (query_data.Read())
                {
                    temp_code_equipment_upgrade_information = new EquipmentUpgradeClass();

                    if (!query_data.IsDBNull(0))
                        temp_code_equipment_upgrade_information.MAC = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        temp_code_equipment_upgrade_information.SupportUpgradeSign = query_data.GetByte(1);

                    if (!query_data.IsDBNull(2))
                        temp_code_equipment_upgrade_information.UpgradeSign = query_data.GetByte(2);

                    if (!query_data.IsDBNull(3))
                        temp_code_equipment_upgrade_information.UpgradeStatus = query_data.GetByte(3);

                    if (!query_data.IsDBNull(4))
                        temp_code_equipment_upgrade_information.FilePath = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        temp_code_equipment_upgrade_information.Version = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        temp_code_equipment_upgrade_information.CurrentOperationStatus = query_data.GetByte(6);

                    if (!query_data.IsDBNull(7))
                        temp_code_equipment_upgrade_information.OperationType = query_data.GetByte(7);

                    if (!query_data.IsDBNull(8))
                        temp_code_equipment_upgrade_information.DeviceType = query_data.GetByte(8);

                    if (!query_data.IsDBNull(9))
                        temp_code_equipment_upgrade_information.GroupName = query_data.GetString(9);

                    // Appends to the caller's existing list without clearing it; the return value
                    // counts only this call's rows.
                    equipment_upgrade_information_list.Add(temp_code_equipment_upgrade_information);
                    query_result++;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                query_result = 0;
            }

            return query_result;
        }





        /*mcu表数据管理
         * */
        //条件删除设备数据
        //返回值:0：删除数据失败 >=1:删除数据成功
        public int deleteDeviceTableData(string table_name, DateTime datatime, string mac)
        {
            // Holds the number of rows the delete removed; 0 covers both "nothing matched" and any
            // rejected input or error.
            int delete_result = 0;
            if (DatabaseConnection == null)
                return delete_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_result;
            }

            // The table name is pasted into the SQL text, so only these six names are accepted;
            // any other name returns 0 without touching the database.
            if (table_name != "mcu_table" && table_name != "fp1_table" && table_name != "fp2_table" && table_name != "m8_1_table" && table_name != "m8_2_table" && table_name != "m8_3_table")
                return delete_result;

            // A MAC is required so the delete is always limited to one device's rows and never
            // clears a whole table.
            if (mac == null || mac == "")
                return delete_result;

            // The comparison is strictly less-than, so rows stamped exactly at the given time are
            // kept.
            string sql = "delete from " + table_name + " where date_time < @date_time and mac = @mac";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
            // The cutoff is sent as text with a four-digit year and a 24-hour clock to whole
            // seconds, so any fractional seconds in the DateTime are dropped before comparison.
            command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            command.Parameters.AddWithValue("@mac", mac);

            try
            {
                // ExecuteNonQuery returns the affected-row count, which becomes the result
                // directly.
                delete_result = command.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                delete_result = 0;
            }

            return delete_result;
        }













        /*
         *升级提示表数据管理
         */
        //创建升级提示表
        //返回值:0：创建成功  1:创建失败 2:创建异常
        public byte createPromptUpgradeTable()
        {
            // Starts at 1, so a missing or closed connection reports "not created" rather than an
            // error.
            byte is_create = 1;

            if (DatabaseConnection == null)
                return is_create;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return is_create;
            }
            // device_name is the primary key, so the table holds at most one row per device name.
            // If the table already exists the server raises an error, which lands in the catch and
            // yields 2; isPromptUpgradeTable can tell these cases apart beforehand.
            string sql = "create table prompt_upgrade_table(device_name varchar(32), firmware_path_1 varchar(150), firmware_path_2 varchar(150), firmware_path_3 varchar(150), latest_version varchar(64), release_date varchar(32), improvements varchar(512), download_version varchar(64), fimware_down_state int, fimware_down_flag int, fimware_down_path varchar(150), fimware1_crc varchar(32), fimware2_crc varchar(32), fimware3_crc varchar(32), primary key(device_name))";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
            try
            {
                // MySQL reports zero affected rows for a table creation, so a successful create
                // yields 0, which matches the documented success code.
                is_create = (byte)command.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                is_create = 2;
            }

            return is_create;

        }


        //查询升级提示表是否存在
        //返回值:0：存在  1:不存在  2：未知状态
        public byte isPromptUpgradeTable()
        {
            // Defaults to 1 ("does not exist") for a missing or closed connection, which callers
            // cannot tell apart from a real absence.
            byte table_state = 1;
            if (DatabaseConnection == null)
                return table_state;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return table_state;
            }




            // In a LIKE pattern each underscore matches any single character, so other table names
            // could be returned. That is why the name is compared exactly below before reporting
            // 0.
            string sql = "show tables like 'prompt_upgrade_table'";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);

            try
            {
                MySqlDataReader query_data = command.ExecuteReader();
                // Only the first returned row is examined; the method reports 0 only if that row's
                // name equals the table name exactly.
                if (query_data.Read())
                {
                    if (!query_data.IsDBNull(0))
                        if (query_data.GetString(0) == "prompt_upgrade_table")
                        {
                            table_state = 0;
                        }

                }
                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                table_state = 2;
            }

            return table_state;
        }



        //添加升级提示数据库记录
        //返回值 0：添加升级提示数据记录成功 1：添加升级提示数据记录失败 2：添加升级提示数据记录异常
        public byte addPromptUpgradeRecording(PromptUpgradeClass prompt_upgrade_class)
        {
            // Starts at 1 so that a missing connection or a null record reports "not added".
            byte add_result = 1;

            if (DatabaseConnection == null)
                return add_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return add_result;
            }


            // A null record skips the insert and returns 1.
            if (prompt_upgrade_class != null)
            {
                string sql = "insert into prompt_upgrade_table(device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc) values(@device_name, @firmware_path_1, @firmware_path_2, @firmware_path_3, @latest_version, @release_date, @improvements, @download_version, @fimware_down_state, @fimware_down_flag, @fimware_down_path, @fimware1_crc, @fimware2_crc, @fimware3_crc)";
                MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
                // Null string properties are stored as empty strings, so a later read gets "" for
                // these columns instead of leaving the property at its default.
                command.Parameters.AddWithValue("@device_name", prompt_upgrade_class.DeviceName ?? "");
                command.Parameters.AddWithValue("@firmware_path_1", prompt_upgrade_class.FirmwarePath1 ?? "");
                command.Parameters.AddWithValue("@firmware_path_2", prompt_upgrade_class.FirmwarePath2 ?? "");
                command.Parameters.AddWithValue("@firmware_path_3", prompt_upgrade_class.FirmwarePath3 ?? "");
                command.Parameters.AddWithValue("@latest_version", prompt_upgrade_class.LatestVersion ?? "");
                command.Parameters.AddWithValue("@release_date", prompt_upgrade_class.ReleaseDate ?? "");
                command.Parameters.AddWithValue("@improvements", prompt_upgrade_class.Improvements ?? "");
                command.Parameters.AddWithValue("@download_version", prompt_upgrade_class.DownloadVersion ?? "");
                // The two integer state fields go in as their values; they need no null
                // substitution.
                command.Parameters.AddWithValue("@fimware_down_state", prompt_upgrade_class.FimwareDownState);
                command.Parameters.AddWithValue("@fimware_down_flag", prompt_upgrade_class.FimwareDownFlag);
                command.Parameters.AddWithValue("@fimware_down_path", prompt_upgrade_class.FimwareDownPath ?? "");
                command.Parameters.AddWithValue("@fimware1_crc", prompt_upgrade_class.Fimware1CRC ?? "");
                command.Parameters.AddWithValue("@fimware2_crc", prompt_upgrade_class.Fimware2CRC ?? "");
                command.Parameters.AddWithValue("@fimware3_crc", prompt_upgrade_class.Fimware3CRC ?? "");

                try
                {
                    // Success requires exactly one inserted row; any other count keeps the result
                    // at 1.
                    if (command.ExecuteNonQuery() == 1)
                    {
                        add_result = 0;
                    }
                }
                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());
                    // Inserting a device name that already exists violates the primary key, which
                    // the server reports as an exception, so a duplicate gives 2, not 1.
                    add_result = 2;
                }
            }

            return add_result;
        }

        //删除升级提示表数据
        //返回值:0：删除数据失败 >=1:删除数据成功
        public int deletePromptUpgradeData(string device_name)
        {
            // Holds the affected-row count; because device_name is the primary key this is 0 or 1.
            int delete_result = 0;
            if (DatabaseConnection == null)
                return delete_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_result;
            }

            // A null or empty name skips the delete and returns 0, so this overload never removes
            // rows with an empty device_name.
            if (device_name != null && device_name != "")
            {
                string sql = "delete from prompt_upgrade_table where device_name = @device_name";
                MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
                command.Parameters.AddWithValue("@device_name", device_name);

                try
                {
                    // 0 here can mean the name was not present as well as a failed delete.
                    delete_result = command.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());
                    delete_result = 0;
                }
            }

            return delete_result;
        }

        //清空升级提示表数据
        //返回值：执行结果，异常时为0
        public int deletePromptUpgradeData()
        {
            // Holds the value returned by TRUNCATE, or 0 after a database error.
            int delete_result = 0;
            if (DatabaseConnection == null)
                return delete_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_result;
            }

            // TRUNCATE removes every row but keeps the table, so isPromptUpgradeTable still
            // reports it as present afterwards.
            string sql = "truncate table prompt_upgrade_table";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);

            try
            {
                // For TRUNCATE the server does not report the number of rows removed, so this
                // value is not a row count and 0 does not by itself mean failure.
                delete_result = command.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                delete_result = 0;
            }

            return delete_result;
        }

        //修改设备升级记录
        //返回值:0：修改数据失败 >=1:修改数据成功
        public int modifyPromptUpgradeData(string device_name, PromptUpgradeClass prompt_upgrade_class)
        {
            // Holds the affected-row count; 0 covers a missing row, rejected input and errors.
            int modify_result = 0;
            if (DatabaseConnection == null)
                return modify_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return modify_result;
            }

            // Only null is rejected; an empty device_name goes ahead and targets a row whose name
            // is empty.
            if (device_name != null && prompt_upgrade_class != null)
            {
                // device_name is written as well, so the row can be renamed. The WHERE clause uses
                // the separate @where_device_name parameter, which keeps the old name for locating
                // the row. Renaming onto a name that already exists breaks the primary key and
                // ends in the catch with 0.
                string sql = "update prompt_upgrade_table set device_name = @device_name, firmware_path_1 = @firmware_path_1, firmware_path_2 = @firmware_path_2, firmware_path_3 = @firmware_path_3, latest_version = @latest_version, release_date = @release_date, improvements = @improvements, download_version = @download_version, fimware_down_state = @fimware_down_state, fimware_down_flag = @fimware_down_flag, fimware_down_path = @fimware_down_path, fimware1_crc = @fimware1_crc, fimware2_crc = @fimware2_crc, fimware3_crc = @fimware3_crc where device_name = @where_device_name";

                MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
                command.Parameters.AddWithValue("@device_name", prompt_upgrade_class.DeviceName ?? "");
                command.Parameters.AddWithValue("@firmware_path_1", prompt_upgrade_class.FirmwarePath1 ?? "");
                command.Parameters.AddWithValue("@firmware_path_2", prompt_upgrade_class.FirmwarePath2 ?? "");
                command.Parameters.AddWithValue("@firmware_path_3", prompt_upgrade_class.FirmwarePath3 ?? "");
                command.Parameters.AddWithValue("@latest_version", prompt_upgrade_class.LatestVersion ?? "");
                command.Parameters.AddWithValue("@release_date", prompt_upgrade_class.ReleaseDate ?? "");
                command.Parameters.AddWithValue("@improvements", prompt_upgrade_class.Improvements ?? "");
                command.Parameters.AddWithValue("@download_version", prompt_upgrade_class.DownloadVersion ?? "");
                command.Parameters.AddWithValue("@fimware_down_state", prompt_upgrade_class.FimwareDownState);
                command.Parameters.AddWithValue("@fimware_down_flag", prompt_upgrade_class.FimwareDownFlag);
                command.Parameters.AddWithValue("@fimware_down_path", prompt_upgrade_class.FimwareDownPath ?? "");
                command.Parameters.AddWithValue("@fimware1_crc", prompt_upgrade_class.Fimware1CRC ?? "");
                command.Parameters.AddWithValue("@fimware2_crc", prompt_upgrade_class.Fimware2CRC ?? "");
                command.Parameters.AddWithValue("@fimware3_crc", prompt_upgrade_class.Fimware3CRC ?? "");
                // Ties the WHERE clause to the method argument, not to the record's DeviceName, so
                // the two may differ when renaming.
                command.Parameters.AddWithValue("@where_device_name", device_name);

                try
                {
                    // 0 when no row carries the given name.
                    modify_result = command.ExecuteNonQuery();
                }
                catch (MySqlException e)
                {
                    printfDatabaseErrorDiary(e.ToString());
                    modify_result = 0;
                }
            }

            return modify_result;
        }

        //查询升级提示数据
        //返回值 :0:未查询到数据 1:查询到数据
        public int queryPromptUpgradeData(string device_name, ref PromptUpgradeClass prompt_upgrade_information)
        {
            // Returns 1 if the device row was found and 0 otherwise; the values go into the
            // caller's existing object, which this method does not create.
            int query_result = 0;

            if (DatabaseConnection == null)
                return query_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }

            // An empty name returns at once; a null name passes and is sent as an empty string,
            // matching only a row stored with an empty name.
            if (device_name == "")
                return query_result;

            string sql = "select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where device_name = @device_name";
            MySqlCommand command = new MySqlCommand(sql, DatabaseConnection);
            // Because device_name is the primary key, at most one row can match, so the loop below
            // runs at most once.
            command.Parameters.AddWithValue("@device_name", device_name ?? "");

            try
            {
                MySqlDataReader query_data = command.ExecuteReader();
                // NULL columns are skipped, leaving the caller's existing property values in place
                // rather than clearing them.
                while (query_data.Read())
                {
                    if (!query_data.IsDBNull(0))
                        prompt_upgrade_information.DeviceName = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        prompt_upgrade_information.FirmwarePath1 = query_data.GetString(1);

                    if (!query_data.IsDBNull(2))
                        prompt_upgrade_information.FirmwarePath2 = query_data.GetString(2);

                    if (!query_data.IsDBNull(3))
                        prompt_upgrade_information.FirmwarePath3 = query_data.GetString(3);

                    if (!query_data.IsDBNull(4))
                        prompt_upgrade_information.LatestVersion = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        prompt_upgrade_information.ReleaseDate = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        prompt_upgrade_information.Improvements = query_data.GetString(6);

                    if (!query_data.IsDBNull(7))
                        prompt_upgrade_information.DownloadVersion = query_data.GetString(7);

                    // The two state columns are int in the table definition, so they are read with
                    // GetInt32; the rest are varchar and read as strings.
                    if (!query_data.IsDBNull(8))
                        prompt_upgrade_information.FimwareDownState = query_data.GetInt32(8);

                    if (!query_data.IsDBNull(9))
                        prompt_upgrade_information.FimwareDownFlag = query_data.GetInt32(9);

                    if (!query_data.IsDBNull(10))
                        prompt_upgrade_information.FimwareDownPath = query_data.GetString(10);

                    if (!query_data.IsDBNull(11))
                        prompt_upgrade_information.Fimware1CRC = query_data.GetString(11);

                    if (!query_data.IsDBNull(12))
                        prompt_upgrade_information.Fimware2CRC = query_data.GetString(12);

                    if (!query_data.IsDBNull(13))
                        prompt_upgrade_information.Fimware3CRC = query_data.GetString(13);


                    // Marks that the row was found; the ordinals 0–13 follow the select list
                    // above.
                    query_result = 1;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                query_result = 0;
            }

            return query_result;
        }

        //查询升级提示表数据，返回表中符合存储条件的记录总数
        //升级参数无效；升级提示表有效
        //返回值 :0:未查询到数据 >0:查询到的记录数
        public int queryPromptUpgradeData(ref List<PromptUpgradeClass> prompt_upgrade_information_list)
        {
            // Counts the rows appended during this call; the list passed in is not cleared first.
            int query_result = 0;
            PromptUpgradeClass temp_code_equipment_upgrade_information = null;
            MySqlCommand command = null;

            if (DatabaseConnection == null)
                return query_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }


            // No WHERE clause: every row of prompt_upgrade_table is read, in whatever order the
            // server returns them.
            string sql = "select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table";
            command = new MySqlCommand(sql, DatabaseConnection);


            try
            {
                MySqlDataReader query_data = command.ExecuteReader();
                while (query_data.Read())
                {


                    // A new object per row keeps each list entry separate.
                    temp_code_equipment_upgrade_information = new PromptUpgradeClass();

                    if (!query_data.IsDBNull(0))
                        temp_code_equipment_upgrade_information.DeviceName = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        temp_code_equipment_upgrade_information.FirmwarePath1 = query_data.GetString(1);

                    if (!query_data.IsDBNull(2))
                        temp_code_equipment_upgrade_information.FirmwarePath2 = query_data.GetString(2);

                    if (!query_data.IsDBNull(3))
                        temp_code_equipment_upgrade_information.FirmwarePath3 = query_data.GetString(3);

                    if (!query_data.IsDBNull(4))
                        temp_code_equipment_upgrade_information.LatestVersion = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        temp_code_equipment_upgrade_information.ReleaseDate = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        temp_code_equipment_upgrade_information.Improvements = query_data.GetString(6);

                    if (!query_data.IsDBNull(7))
                        temp_code_equipment_upgrade_information.DownloadVersion = query_data.GetString(7);

                    if (!query_data.IsDBNull(8))
                        temp_code_equipment_upgrade_information.FimwareDownState = query_data.GetInt32(8);

                    if (!query_data.IsDBNull(9))
                        temp_code_equipment_upgrade_information.FimwareDownFlag = query_data.GetInt32(9);

                    if (!query_data.IsDBNull(10))
                        temp_code_equipment_upgrade_information.FimwareDownPath = query_data.GetString(10);

                    if (!query_data.IsDBNull(11))
                        temp_code_equipment_upgrade_information.Fimware1CRC = query_data.GetString(11);

                    if (!query_data.IsDBNull(12))
                        temp_code_equipment_upgrade_information.Fimware2CRC = query_data.GetString(12);

                    if (!query_data.IsDBNull(13))
                        temp_code_equipment_upgrade_information.Fimware3CRC = query_data.GetString(13);




                    // The caller's list must already exist; rows are appended after anything it
                    // already holds.
                    prompt_upgrade_information_list.Add(temp_code_equipment_upgrade_information);
                    query_result++;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // After a database error the count becomes 0, though rows appended before the
                // failure remain in the list.
                query_result = 0;
            }

            return query_result;
        }


        //查询升级提示表数据，返回表中符合存储条件的记录总数
        //升级参数无效；升级提示表有效
        //返回值 :0:未查询到数据 >0:查询到的记录数
        //query_property：查询属性  query_condition：查询的属性的值
        public int queryPromptUpgradeData(string query_property, string query_condition, ref List<PromptUpgradeClass> prompt_upgrade_information_list)
        {
            // Counts the rows appended during this call for the chosen column and value.
            int query_result = 0;
            PromptUpgradeClass temp_code_equipment_upgrade_information = null;
            MySqlCommand command = null;

            if (DatabaseConnection == null)
                return query_result;

            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return query_result;
            }

            // Only these column names are pasted into the SQL text; anything else, null included,
            // returns 0 without a query.
            switch (query_property)
            {
                case "device_name":
                case "firmware_path_1":
                case "firmware_path_2":
                case "firmware_path_3":
                case "latest_version":
                case "release_date":
                case "improvements":
                case "download_version":
                case "fimware_down_path":
                case "fimware1_crc":
                case "fimware2_crc":
                case "fimware3_crc":
                    string sql = "select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where " + query_property + " = @query_condition";
                    command = new MySqlCommand(sql, DatabaseConnection);
                    command.Parameters.AddWithValue("@query_condition", query_condition ?? "");
                    break;
                // The integer state columns get the condition string without null substitution,
                // and MySQL compares that string against the int column.
                case "fimware_down_state":
                case "fimware_down_flag":
                    sql = "select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where " + query_property + " = @query_condition";
                    command = new MySqlCommand(sql, DatabaseConnection);
                    command.Parameters.AddWithValue("@query_condition", query_condition);
                    break;
                default:
                    // Leaves command unset and returns before the try block, so ExecuteReader
                    // never runs on a null command.
                    return query_result;
            }

            try
            {
                MySqlDataReader query_data = command.ExecuteReader();
                while (query_data.Read())
                {
                    temp_code_equipment_upgrade_information = new PromptUpgradeClass();

                    if (!query_data.IsDBNull(0))
                        temp_code_equipment_upgrade_information.DeviceName = query_data.GetString(0);

                    if (!query_data.IsDBNull(1))
                        temp_code_equipment_upgrade_information.FirmwarePath1 = query_data.GetString(1);

                    if (!query_data.IsDBNull(2))
                        temp_code_equipment_upgrade_information.FirmwarePath2 = query_data.GetString(2);

                    if (!query_data.IsDBNull(3))
                        temp_code_equipment_upgrade_information.FirmwarePath3 = query_data.GetString(3);

                    if (!query_data.IsDBNull(4))
                        temp_code_equipment_upgrade_information.LatestVersion = query_data.GetString(4);

                    if (!query_data.IsDBNull(5))
                        temp_code_equipment_upgrade_information.ReleaseDate = query_data.GetString(5);

                    if (!query_data.IsDBNull(6))
                        temp_code_equipment_upgrade_information.Improvements = query_data.GetString(6);

                    if (!query_data.IsDBNull(7))
                        temp_code_equipment_upgrade_information.DownloadVersion = query_data.GetString(7);

                    if (!query_data.IsDBNull(8))
                        temp_code_equipment_upgrade_information.FimwareDownState = query_data.GetInt32(8);

                    if (!query_data.IsDBNull(9))
                        temp_code_equipment_upgrade_information.FimwareDownFlag = query_data.GetInt32(9);

                    if (!query_data.IsDBNull(10))
                        temp_code_equipment_upgrade_information.FimwareDownPath = query_data.GetString(10);

                    if (!query_data.IsDBNull(11))
                        temp_code_equipment_upgrade_information.Fimware1CRC = query_data.GetString(11);

                    if (!query_data.IsDBNull(12))
                        temp_code_equipment_upgrade_information.Fimware2CRC = query_data.GetString(12);

                    if (!query_data.IsDBNull(13))
                        temp_code_equipment_upgrade_information.Fimware3CRC = query_data.GetString(13);


                    // Appends to the caller's existing list; the return value counts only the rows
                    // added now.
                    prompt_upgrade_information_list.Add(temp_code_equipment_upgrade_information);
                    query_result++;
                }

                query_data.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // A database error resets the count to 0 even if some rows were already appended.
                query_result = 0;
            }

            return query_result;
        }

    }

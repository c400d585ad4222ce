/*
 * Stores firmware-upgrade state per device MAC in equipment_upgrade_table and per-device-name
 * prompt data in prompt_upgrade_table, and trims rows older than a given time from a fixed set of
 * per-device tables. Every method first checks the shared DatabaseConnection field. If it is null
 * or Closed, the method returns its failure value; in the Closed case it also sets the field to
 * null, so every method here then returns early until the field is assigned again. Each method
 * builds one MySqlCommand on that connection, binds string values as parameters and writes numeric
 * fields straight into the SQL text, then reports a MySqlException through
 * printfDatabaseErrorDiary instead of rethrowing it. Insert and create methods return a byte
 * status code. Delete, modify and query methods return a row count, where 0 covers both "nothing
 * matched" and "error". The query overloads fill a list or object supplied by the caller.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

/// <summary>
/// 数据库操作类定义
/// </summary>
public partial class DatabaseOperationClass
{
    /// <summary>
    /// 添加设备升级记录
    /// </summary>
    /// <param name="equipment_upgrade_class">设备升级数据类</param>
    /// <returns>返回操作结果 0：成功 1：数据库无连接 2：写入数据失败</returns>
    public byte addEquipmentUpgradeRecording(EquipmentUpgradeClass equipment_upgrade_class)
    {
        // Starts at 1, the no-connection code, so every early return below (null connection,
        // closed connection, null record) reports 1. It becomes 0 only when exactly one row is
        // inserted, and 2 when MySQL throws.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        // A Closed connection is dropped: Close is called and the field is nulled, so this and
        // every later call take the null branch above until the connection is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // A null record also yields 1, the same code as a missing connection.
        if (equipment_upgrade_class == null)
            return result;

        // The column order must match the values order. The four strings (mac, file_path, version,
        // group_name) go in as parameters, while the six numeric fields are spliced into the text
        // through ToString; for example, an UpgradeStatus of 2 becomes the literal 2 in the values
        // list.
        string SqlCmd = "insert into equipment_upgrade_table(mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name) values( "

            + "@mac,"
            + equipment_upgrade_class.SupportUpgradeSign.ToString() + ","
            + equipment_upgrade_class.UpgradeSign.ToString() + ","
            + equipment_upgrade_class.UpgradeStatus.ToString() + ","

            + "@file_path" + ","
            + "@version" + ","

            + equipment_upgrade_class.CurrentOperationStatus.ToString() + ","
            + equipment_upgrade_class.OperationType.ToString() + ","
            + equipment_upgrade_class.DeviceType.ToString() + ","

            + "@group_name" + ")";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // Null strings are bound as "", so rows inserted here never hold SQL NULL in these four
        // columns, and the queries below read them back as empty strings.
        sql_cmd.Parameters.AddWithValue("@mac", equipment_upgrade_class.MAC ?? "");
        sql_cmd.Parameters.AddWithValue("@file_path", equipment_upgrade_class.FilePath ?? "");
        sql_cmd.Parameters.AddWithValue("@version", equipment_upgrade_class.Version ?? "");
        sql_cmd.Parameters.AddWithValue("@group_name", equipment_upgrade_class.GroupName ?? "");
        try
        {
            // Success requires an affected-row count of exactly 1; any other count leaves result
            // at 1.
            if (sql_cmd.ExecuteNonQuery() == 1)
            {
                result = 0;     //成功
            }
        }
        catch (MySqlException ex)
        {
            // Exception.ToString includes the message and stack trace, which go to the error log;
            // the method then returns 2 instead of rethrowing.
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// 删除设备升级数据
    /// </summary>
    /// <param name="mac">设备MAC地址</param>
    /// <returns>返回影响行数 0：失败</returns>
    public int deleteEquipmentUpgradeData(string mac)
    {
        // This is also the return value: the affected-row count on success, or 0 on any guard
        // failure or MySqlException. It is also 0 when no row had that MAC.
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Null or empty MACs are rejected before any query, so rows stored with an empty mac
        // (which inserts produce from a null MAC) are never deleted through this overload. The
        // parameterless overload removes all rows, including those.
        if (mac == null || mac == "")
            return query_rows;

        // Deletes every row with that MAC, so if several rows share it they all go at once and the
        // count includes each of them.
        string SqlCmd = "delete from equipment_upgrade_table where mac = @mac";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        sql_cmd.Parameters.AddWithValue("@mac", mac);

        try
        {
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 删除设备升级数据
    /// </summary>
    /// <returns>返回影响行数 0：失败</returns>
    public int deleteEquipmentUpgradeData()
    {
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // TRUNCATE removes every row of equipment_upgrade_table, whatever its MAC or group.
        string SqlCmd = "truncate table equipment_upgrade_table";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        try
        {
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 修改设备升级数据
    /// </summary>
    /// <param name="mac">原MAC地址</param>
    /// <param name="equipment_upgrade_class">设备升级数据类</param>
    /// <returns>返回影响行数 0：失败</returns>
    public int modifyEquipmentUpgradeData(string mac, EquipmentUpgradeClass equipment_upgrade_class)
    {
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Only null is rejected here; an empty old MAC is allowed and matches rows whose mac is
        // empty.
        if (mac == null || equipment_upgrade_class == null)
            return query_rows;

        // Every column is overwritten, including mac itself, so a record can move to a new MAC.
        // Rows are located by @old_mac (the mac argument) and given @mac from the object. Numeric
        // columns are spliced in as text, and strings are bound as parameters.
        string SqlCmd = "update equipment_upgrade_table set "
            + "mac = @mac, "

            + "support_upgrade_sign = " + equipment_upgrade_class.SupportUpgradeSign.ToString() + ", "
            + "upgrade_sign = " + equipment_upgrade_class.UpgradeSign.ToString() + ", "
            + "upgrade_status = " + equipment_upgrade_class.UpgradeStatus.ToString() + ", "

            + "file_path = @file_path, "
            + "version = @version, "

            + "current_operation_status = " + equipment_upgrade_class.CurrentOperationStatus.ToString() + ", "
            + "operation_type = " + equipment_upgrade_class.OperationType.ToString() + ", "
            + "device_type = " + equipment_upgrade_class.DeviceType.ToString() + ", "
            + "group_name = @group_name where "

            + "mac = @old_mac";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // A null property writes "" rather than leaving the column unchanged; for example, a null
        // FilePath sets file_path to an empty string.
        sql_cmd.Parameters.AddWithValue("@mac", equipment_upgrade_class.MAC ?? "");
        sql_cmd.Parameters.AddWithValue("@file_path", equipment_upgrade_class.FilePath ?? "");
        sql_cmd.Parameters.AddWithValue("@version", equipment_upgrade_class.Version ?? "");
        sql_cmd.Parameters.AddWithValue("@group_name", equipment_upgrade_class.GroupName ?? "");
        // The argument, not the object's MAC, selects the rows; passing the same value in both
        // keeps the key as it is.
        sql_cmd.Parameters.AddWithValue("@old_mac", mac);
        try
        {
            // Returns the row count MySQL reports for the update, which is 0 when no row had the
            // old MAC.
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 查询设备升级数据
    /// </summary>
    /// <param name="equipment_upgrade_information_list">设备升级数据类列表</param>
    /// <returns>返回查询数据的行数 0：失败</returns>
    public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
    {
        // Rows are counted as they are appended. The list is not cleared first, so existing
        // entries stay, and the count covers only the rows this call added.
        int query_rows = 0;       //数据库查询返回行数，初值为0
        EquipmentUpgradeClass equipment_upgrade_class = null;

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // The select list fixes the ordinals the reader uses below: 0 mac, 1 to 3 the sign and
        // status bytes, 4 file_path, 5 version, 6 to 8 the operation and device bytes, 9
        // group_name. Reordering these columns means changing every index in the loop.
        string SqlCmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, "
            + "file_path, version, "
            + "current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);

        try
        {
            // Only one open reader is allowed per MySQL connection, so this reader must be closed,
            // as done after the loop, before the shared connection can run another command.
            MySqlDataReader data_reader = sql_cmd.ExecuteReader();
            while (data_reader.Read())
            {
                equipment_upgrade_class = new EquipmentUpgradeClass();

                // Each column is checked for NULL before its typed getter is called. A fresh
                // object is made per row, so a NULL column leaves that property at the object's
                // default value.
                if (data_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_class.MAC = data_reader.GetString(0);
                }
                if (data_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_class.SupportUpgradeSign = data_reader.GetByte(1);
                }
                if (data_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_class.UpgradeSign = data_reader.GetByte(2);
                }
                if (data_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_class.UpgradeStatus = data_reader.GetByte(3);
                }
                if (data_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_class.FilePath = data_reader.GetString(4);
                }
                if (data_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_class.Version = data_reader.GetString(5);
                }
                if (data_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_class.CurrentOperationStatus = data_reader.GetByte(6);
                }
                if (data_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_class.OperationType = data_reader.GetByte(7);
                }
                if (data_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_class.DeviceType = data_reader.GetByte(8);
                }
                if (data_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_class.GroupName = data_reader.GetString(9);
                }

                equipment_upgrade_information_list.Add(equipment_upgrade_class);
                query_rows++;
            }

            data_reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // On an exception the count is reset to 0, but any objects appended before the failure
            // stay in the list.
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 查询设备升级数据
    /// </summary>
    /// <param name="equipment_upgrade_information_list">设备升级数据类列表</param>
    /// <param name="group_name">群组名</param>
    /// <returns>返回查询数据的行数 0：失败</returns>
    public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list, string group_name)
    {
        int query_rows = 0;       //数据库查询返回行数，初值为0
        EquipmentUpgradeClass equipment_upgrade_class = null;

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Same column list and ordinals as the unfiltered query, restricted to one group.
        string SqlCmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, "
            + "file_path, version, "
            + "current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table "
            + "where group_name = @group_name";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // A null group name is bound as "", so it returns rows whose group_name is empty (as
        // stored for a null GroupName), not rows where the column is NULL.
        sql_cmd.Parameters.AddWithValue("@group_name", group_name ?? "");

        try
        {
            MySqlDataReader data_reader = sql_cmd.ExecuteReader();
            while (data_reader.Read())
            {
                equipment_upgrade_class = new EquipmentUpgradeClass();

                if (data_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_class.MAC = data_reader.GetString(0);
                }
                if (data_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_class.SupportUpgradeSign = data_reader.GetByte(1);
                }
                if (data_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_class.UpgradeSign = data_reader.GetByte(2);
                }
                if (data_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_class.UpgradeStatus = data_reader.GetByte(3);
                }
                if (data_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_class.FilePath = data_reader.GetString(4);
                }
                if (data_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_class.Version = data_reader.GetString(5);
                }
                if (data_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_class.CurrentOperationStatus = data_reader.GetByte(6);
                }
                if (data_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_class.OperationType = data_reader.GetByte(7);
                }
                if (data_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_class.DeviceType = data_reader.GetByte(8);
                }
                if (data_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_class.GroupName = data_reader.GetString(9);
                }

                equipment_upgrade_information_list.Add(equipment_upgrade_class);
                query_rows++;
            }

            data_reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 查询设备升级数据
    /// </summary>
    /// <param name="mac">MAC地址</param>
    /// <param name="equipment_upgrade_information">设备升级信息</param>
    /// <returns>返回查询数据的行数 0：查空或失败 1：查找成功</returns>
    public int queryEquipmentUpgradeData(string mac, ref EquipmentUpgradeClass equipment_upgrade_information)
    {
        // Becomes 1 once any row is read; it is not the number of matching rows.
        int query_rows = 0;

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Only the empty string is rejected here. A null mac passes this check and is bound as ""
        // below, so it looks up rows with an empty mac.
        if (mac == "")
            return query_rows;

        string SqlCmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, "
            + "file_path, version, "
            + "current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table "
            + "where mac = @mac";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        sql_cmd.Parameters.AddWithValue("@mac", mac ?? "");

        try
        {
            MySqlDataReader data_reader = sql_cmd.ExecuteReader();
            // The caller's object is overwritten in place for each matching row, so with several
            // rows the last one read wins. NULL columns leave the caller's existing values
            // untouched.
            while (data_reader.Read())
            {
                if (data_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_information.MAC = data_reader.GetString(0);
                }
                if (data_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_information.SupportUpgradeSign = data_reader.GetByte(1);
                }
                if (data_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_information.UpgradeSign = data_reader.GetByte(2);
                }
                if (data_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_information.UpgradeStatus = data_reader.GetByte(3);
                }
                if (data_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_information.FilePath = data_reader.GetString(4);
                }
                if (data_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_information.Version = data_reader.GetString(5);
                }
                if (data_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_information.CurrentOperationStatus = data_reader.GetByte(6);
                }
                if (data_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_information.OperationType = data_reader.GetByte(7);
                }
                if (data_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_information.DeviceType = data_reader.GetByte(8);
                }
                if (data_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_information.GroupName = data_reader.GetString(9);
                }

                query_rows = 1;
            }

            // Closing the reader frees the shared connection for the next command.
            data_reader.Close();

        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 按字段条件查询设备升级数据
    /// </summary>
    /// <param name="query_property">查询条件字段</param>
    /// <param name="query_condition">查询条件</param>
    /// <param name="equipment_upgrade_information_list">设备升级信息列表</param>
    /// <returns>返回查询数据的行数 0：查空或失败</returns>
    public int queryEquipmentUpgradeData(string query_property, string query_condition, ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
    {
        int query_rows = 0;       //数据库查询返回行数，初值为0

        EquipmentUpgradeClass equipment_upgrade_class = null;

        // Stays null on the default branch, which returns before the command is used.
        MySqlCommand sql_cmd = null;

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // query_property is concatenated into the WHERE clause, so only the seven column names
        // listed in the cases are accepted. Any other value, including null, reaches default and
        // returns 0 without querying.
        switch (query_property)
        {
            case "mac":
            case "file_path":
            case "version":
            case "group_name":
                {
                    // For example, "version" produces "where version = @query_condition", with the
                    // condition itself bound as a parameter.
                    string SqlCmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, "
                        + "file_path, version, "
                        + "current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table "
                        + "where " + query_property + " = @query_condition";
                    sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
                }
                break;
            // The numeric columns build the same text as the string columns. The condition is
            // still bound as a string, and MySQL converts it when comparing, so "1" against
            // upgrade_sign matches rows holding 1.
            case "support_upgrade_sign":
            case "upgrade_sign":
            case "upgrade_status":
            {
                    string SqlCmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, "
                        + "file_path, version, "
                        + "current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table "
                        + "where " + query_property + " = @query_condition";
                    sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
            }
            break;
            default:
                return query_rows;
        }

        // A null condition is bound as "", which matches rows whose string column is empty.
        sql_cmd.Parameters.AddWithValue("@query_condition", query_condition ?? "");

        try
        {
            MySqlDataReader data_reader = sql_cmd.ExecuteReader();
            while (data_reader.Read())
            {
                equipment_upgrade_class = new EquipmentUpgradeClass();

                if (data_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_class.MAC = data_reader.GetString(0);
                }
                if (data_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_class.SupportUpgradeSign = data_reader.GetByte(1);
                }
                if (data_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_class.UpgradeSign = data_reader.GetByte(2);
                }
                if (data_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_class.UpgradeStatus = data_reader.GetByte(3);
                }
                if (data_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_class.FilePath = data_reader.GetString(4);
                }
                if (data_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_class.Version = data_reader.GetString(5);
                }
                if (data_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_class.CurrentOperationStatus = data_reader.GetByte(6);
                }
                if (data_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_class.OperationType = data_reader.GetByte(7);
                }
                if (data_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_class.DeviceType = data_reader.GetByte(8);
                }
                if (data_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_class.GroupName = data_reader.GetString(9);
                }

                equipment_upgrade_information_list.Add(equipment_upgrade_class);
                // Rows are appended to the caller's list, which is not cleared, so the return
                // value counts only the rows added by this call.
                query_rows++;
            }

            data_reader.Close();

        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 删除表数据
    /// </summary>
    /// <param name="table_name">表名称</param>
    /// <param name="datatime">时间</param>
    /// <param name="mac">MAC地址</param>
    /// <returns>返回删除数据的行数 0：失败</returns>
    public int deleteDeviceTableData(string table_name, DateTime datatime, string mac)
    {
        int query_rows = 0;       //数据库查询返回行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // The table name is concatenated into the statement, so only these six names are accepted.
        // Any other value returns 0 before the MAC is even checked.
        switch (table_name)
        {
            case "mcu_table":
            case "fp1_table":
            case "fp2_table":
            case "m8_1_table":
            case "m8_2_table":
            case "m8_3_table":
                break;
            default:
                return query_rows;
        }

        // A MAC is required, so this method never deletes across every device of a table.
        if (mac == null || mac == "")
            return query_rows;

        // Removes one device's rows whose date_time is strictly earlier than datatime. datatime is
        // written as a quoted literal in yyyy-MM-dd HH:mm:ss form (24-hour clock, whole seconds),
        // so a row stamped exactly at that second is kept.
        string SqlCmd = "delete from " + table_name + " where date_time < " + "'" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'" + " and mac = @mac";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // Only the MAC is bound as a parameter; the table name and time are already part of the
        // text.
        sql_cmd.Parameters.AddWithValue("@mac", mac);

        try
        {
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 创建弹窗升级表
    /// </summary>
    /// <returns>返回状态 0：成功 1：数据库无连接 2：失败</returns>
    public byte createPromptUpgradeTable()
    {
        // Starts at 1 so the guard returns mean "no connection". After execution it holds
        // ExecuteNonQuery's count cast to byte, or 2 on a MySqlException, which MySQL raises, for
        // example, when the table already exists. isPromptUpgradeTable can be called first to
        // check for that.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // device_name is the primary key. Inserting a name that is already present fails with
        // status 2, so modifyPromptUpgradeData is the way to change an existing row. The column
        // names, including the fimware spelling, must match those used in the insert and update
        // statements below.
        string SqlCmd = "create table prompt_upgrade_table(device_name varchar(32), "

            + "firmware_path_1 varchar(150), firmware_path_2 varchar(150), firmware_path_3 varchar(150), "

            + "latest_version varchar(64), release_date varchar(32), improvements varchar(512), download_version varchar(64), "

            + "fimware_down_state int, fimware_down_flag int, "

            + "fimware_down_path varchar(150), fimware1_crc varchar(32), fimware2_crc varchar(32), fimware3_crc varchar(32), "

            + "primary key(device_name)" + ")";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        try
        {
            // The status is the row count cast to byte, not a fixed code.
            result = (byte)sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// 判断弹窗升级表是否存在
    /// </summary>
    /// <returns>返回判断结果 0：表已存在 1：表不存在 2：查询失败</returns>
    public byte isPromptUpgradeTable()
    {
        // Defaults to 1, meaning "not found". A missing or closed connection also returns 1, so on
        // its own 1 does not prove the table is absent.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // SHOW TABLES returns one row holding the table name when a match exists, and no rows
        // otherwise.
        string SqlCmd = "show tables like 'prompt_upgrade_table'";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        try
        {
            MySqlDataReader data_reader = sql_cmd.ExecuteReader();
            if (data_reader.Read())
            {
                if (data_reader.IsDBNull(0) == false)
                {
                    // In LIKE the underscore matches any single character, so the returned name is
                    // compared exactly to make sure only prompt_upgrade_table itself counts as
                    // existing.
                    if (data_reader.GetString(0) == "prompt_upgrade_table")
                        result = 0;
                }
            }

            data_reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // A failed query gives 2, which callers can distinguish from "table absent" (1).
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// 添加弹窗升级数据
    /// </summary>
    /// <param name="prompt_upgrade_class">软件升级类</param>
    /// <returns>返回状态 0：成功 1：数据库无连接 2失败</returns>
    public byte addPromptUpgradeRecording(PromptUpgradeClass prompt_upgrade_class)
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null record returns 1, the same code as a missing connection.
        if (prompt_upgrade_class == null)
            return result;

        // Fourteen columns in the same order as the values: twelve strings bound as parameters,
        // plus FimwareDownState and FimwareDownFlag, which are int columns spliced into the text
        // via ToString.
        string SqlCmd = "insert into prompt_upgrade_table(device_name, "
            + "firmware_path_1, firmware_path_2, firmware_path_3, "
            + "latest_version, release_date, improvements, download_version, "
            + "fimware_down_state, fimware_down_flag, "
            + "fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc) values( "

            + "@device_name" + ","

            + "@firmware_path_1" + ","
            + "@firmware_path_2" + ","
            + "@firmware_path_3" + ","

            + "@latest_version" + ","
            + "@release_date" + ","
            + "@improvements" + ","
            + "@download_version" + ","

            + prompt_upgrade_class.FimwareDownState.ToString() + ","
            + prompt_upgrade_class.FimwareDownFlag.ToString() + ","

            + "@fimware_down_path" + ","
            + "@fimware1_crc" + ","
            + "@fimware2_crc" + ","
            + "@fimware3_crc" + ")";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // A null DeviceName is stored as "". Because device_name is the key, only one such
        // empty-named row can exist, and a second insert like it fails.
        sql_cmd.Parameters.AddWithValue("@device_name", prompt_upgrade_class.DeviceName ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_1", prompt_upgrade_class.FirmwarePath1 ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_2", prompt_upgrade_class.FirmwarePath2 ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_3", prompt_upgrade_class.FirmwarePath3 ?? "");
        sql_cmd.Parameters.AddWithValue("@latest_version", prompt_upgrade_class.LatestVersion ?? "");
        sql_cmd.Parameters.AddWithValue("@release_date", prompt_upgrade_class.ReleaseDate ?? "");
        sql_cmd.Parameters.AddWithValue("@improvements", prompt_upgrade_class.Improvements ?? "");
        sql_cmd.Parameters.AddWithValue("@download_version", prompt_upgrade_class.DownloadVersion ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware_down_path", prompt_upgrade_class.FimwareDownPath ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware1_crc", prompt_upgrade_class.Fimware1CRC ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware2_crc", prompt_upgrade_class.Fimware2CRC ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware3_crc", prompt_upgrade_class.Fimware3CRC ?? "");
        try
        {
            // Success requires exactly one inserted row; a duplicate device_name raises a
            // MySqlException and gives 2.
            if (sql_cmd.ExecuteNonQuery() == 1)
            {
                result = 0;     //成功
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// 删除弹窗升级数据
    /// </summary>
    /// <param name="device_name">设备名</param>
    /// <returns>返回影响行数 0：失败</returns>
    public int deletePromptUpgradeData(string device_name)
    {
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Null or empty names are rejected, so a row keyed "" can only be removed by the
        // parameterless overload, which truncates the table.
        if (device_name == null || device_name == "")
            return query_rows;

        string SqlCmd = "delete from prompt_upgrade_table where device_name = @device_name";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        sql_cmd.Parameters.AddWithValue("@device_name", device_name);

        try
        {
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 删除弹窗升级数据
    /// </summary>
    /// <returns>返回影响行数 0：失败</returns>
    public int deletePromptUpgradeData()
    {
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Clears every prompt row, whatever its device name.
        string SqlCmd = "truncate table prompt_upgrade_table";
        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        try
        {
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

    /// <summary>
    /// 修改弹窗升级数据
    /// </summary>
    /// <param name="device_name">原设备名</param>
    /// <param name="prompt_upgrade_class">软件升级类</param>
    /// <returns>返回影响行数 0：失败</returns>
    public int modifyPromptUpgradeData(string device_name, PromptUpgradeClass prompt_upgrade_class)
    {
        int query_rows = 0;       //数据库查询返回受影响行数，初值为0

        if (DatabaseConnection == null)
            return query_rows;
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return query_rows;
        }

        // Only null is rejected; an empty old name selects the row whose key is "".
        if (device_name == null || prompt_upgrade_class == null)
            return query_rows;

        string SqlCmd = "update prompt_upgrade_table set ";

        // The key column is rewritten too. @old_device_name locates the row and @device_name
        // supplies the new key, so renaming to a name another row already uses violates the
        // primary key, raises a MySqlException and returns 0.
        SqlCmd += ""

            + "device_name = @device_name" + ", "

            + "firmware_path_1 = @firmware_path_1" + ", "
            + "firmware_path_2 = @firmware_path_2" + ", "
            + "firmware_path_3 = @firmware_path_3" + ", "

            + "latest_version = @latest_version" + ", "
            + "release_date = @release_date" + ", "
            + "improvements = @improvements" + ", "
            + "download_version = @download_version" + ", "

            + "fimware_down_state = " + prompt_upgrade_class.FimwareDownState.ToString() + ", "
            + "fimware_down_flag = " + prompt_upgrade_class.FimwareDownFlag.ToString() + ", "

            + "fimware_down_path = @fimware_down_path" + ", "
            + "fimware1_crc = @fimware1_crc" + ", "
            + "fimware2_crc = @fimware2_crc" + ", "
            + "fimware3_crc = @fimware3_crc"

            + " where device_name = @old_device_name";

        MySqlCommand sql_cmd = new MySqlCommand(SqlCmd, DatabaseConnection);
        // Null properties overwrite their columns with "" rather than keeping the stored value.
        sql_cmd.Parameters.AddWithValue("@device_name", prompt_upgrade_class.DeviceName ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_1", prompt_upgrade_class.FirmwarePath1 ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_2", prompt_upgrade_class.FirmwarePath2 ?? "");
        sql_cmd.Parameters.AddWithValue("@firmware_path_3", prompt_upgrade_class.FirmwarePath3 ?? "");
        sql_cmd.Parameters.AddWithValue("@latest_version", prompt_upgrade_class.LatestVersion ?? "");
        sql_cmd.Parameters.AddWithValue("@release_date", prompt_upgrade_class.ReleaseDate ?? "");
        sql_cmd.Parameters.AddWithValue("@improvements", prompt_upgrade_class.Improvements ?? "");
        sql_cmd.Parameters.AddWithValue("@download_version", prompt_upgrade_class.DownloadVersion ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware_down_path", prompt_upgrade_class.FimwareDownPath ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware1_crc", prompt_upgrade_class.Fimware1CRC ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware2_crc", prompt_upgrade_class.Fimware2CRC ?? "");
        sql_cmd.Parameters.AddWithValue("@fimware3_crc", prompt_upgrade_class.Fimware3CRC ?? "");
        sql_cmd.Parameters.AddWithValue("@old_device_name", device_name);
        try
        {
            // At most one row can match, because device_name is the primary key.
            query_rows = sql_cmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            query_rows = 0;
        }

        return query_rows;
    }

}

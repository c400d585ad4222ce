/*
 * Stores and reads firmware-upgrade data in MySQL through the shared DatabaseConnection field of
 * this partial class. The tables covered are equipment upgrade records, a prompt-upgrade table
 * keyed by device name, six per-device data tables that are pruned by date, and a multi-client
 * table. Every method checks the connection first: a null field makes it return its failure value,
 * and a Closed state makes it close the connection and null the field, so later calls fail fast
 * until the field is assigned again. Values are always bound as command parameters; table and
 * column names are concatenated into the SQL only after matching a fixed list. Int methods return
 * row counts with 0 for nothing or failure, while byte methods return 0 for success, 1 when
 * nothing ran, and 2 or 3 on errors. A MySqlException is logged through printfDatabaseErrorDiary
 * and turned into a return code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Fills the caller's existing EquipmentUpgradeClass from the row whose mac matches, and
    /// returns 1 if at least one row was read or 0 otherwise. The caller must pass an instance,
    /// because properties are set on it directly. NULL columns leave the matching property at
    /// whatever value it already held. If several rows match, each one overwrites the previous, so
    /// the last row read wins.
    /// </summary>
    public int queryEquipmentUpgradeData(string mac, ref EquipmentUpgradeClass equipment_upgrade_information)
    {
        int result = 0;

        // With no connection object nothing can run, so the method returns 0 and leaves the output
        // object untouched.
        if (DatabaseConnection == null)
        {
            return result;
        }

        // A Closed connection is closed again and the field is set to null. This call and every
        // later call in this class that checks the field then takes the null branch until the
        // field is reassigned.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        // An empty mac returns 0 before any SQL is built.
        if (mac == "")
        {
            return result;
        }

        // The column order in this select fixes the reader indexes 0 to 9 used below, so adding or
        // moving a column means changing every GetString/GetByte index.
        string query_sql_string = @"select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where mac = @mac";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
        query_sql_command.Parameters.AddWithValue("@mac", mac);

        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            while (query_sql_reader.Read())
            {
                // Each column is tested with IsDBNull first because the typed getters cannot read
                // a NULL value.
                if (query_sql_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_information.MAC = query_sql_reader.GetString(0);
                }

                if (query_sql_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_information.SupportUpgradeSign = query_sql_reader.GetByte(1);
                }

                if (query_sql_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_information.UpgradeSign = query_sql_reader.GetByte(2);
                }

                if (query_sql_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_information.UpgradeStatus = query_sql_reader.GetByte(3);
                }

                if (query_sql_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_information.FilePath = query_sql_reader.GetString(4);
                }

                if (query_sql_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_information.Version = query_sql_reader.GetString(5);
                }

                if (query_sql_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_information.CurrentOperationStatus = query_sql_reader.GetByte(6);
                }

                if (query_sql_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_information.OperationType = query_sql_reader.GetByte(7);
                }

                if (query_sql_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_information.DeviceType = query_sql_reader.GetByte(8);
                }

                if (query_sql_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_information.GroupName = query_sql_reader.GetString(9);
                }

                // This is set inside the loop, so the result becomes 1 as soon as any row is read
                // and stays 0 when nothing matches.
                result = 1;
            }

            // The reader is closed before the method returns; MySQL Connector allows only one open
            // reader per connection, so later commands on this connection depend on it.
            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            // Only MySqlException is caught. The error text is logged and 0 is returned, even if
            // some properties of the output object were already assigned.
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Appends one new EquipmentUpgradeClass per matching row to the caller's list and returns how
    /// many were appended. The list is not cleared first, so entries from earlier calls remain, and
    /// the caller must supply a non-null list.
    /// </summary>
    public int queryEquipmentUpgradeData(string query_property, string query_condition, ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
    {
        int result = 0;
        EquipmentUpgradeClass equipment_upgrade_information = null;

        string query_sql_string, query_condition_property;
        MySqlCommand query_sql_command = null;
        
        if (DatabaseConnection == null)
        {
            return result;
        }

        // This is the same closed-connection handling as the single-record lookup: the field is
        // nulled so that later calls stop at the null check.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        query_condition_property = query_property;
        // The column name goes straight into the SQL text, so only the names listed here are
        // accepted. Any other value, null included, falls to default and returns 0 without
        // querying.
        switch (query_condition_property)
        {
            case "mac":
            case "file_path":
            case "version":
            case "group_name":
            // For example, query_property "group_name" with query_condition "A" produces "...
            // where group_name = @query_condition" with "A" bound as the parameter.
            query_sql_string = @"select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where " + query_condition_property + " = @query_condition";
            query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
            break;

            case "support_upgrade_sign":
            case "upgrade_sign":
            case "upgrade_status":
            // The flag and status columns get the same statement text. The condition is still
            // bound as a string, and MySQL converts it when comparing it with a numeric column, so
            // "1" matches a stored 1.
            query_sql_string = @"select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where " + query_condition_property + " = @query_condition";
            query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
            break;

            default:
            return result;
        }

        // query_sql_command is non-null here because every switch case that reaches this line has
        // assigned it.
        query_sql_command.Parameters.AddWithValue("@query_condition", query_condition);

        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            while (query_sql_reader.Read())
            {
                // A fresh object is created per row, so list entries never share state, and a NULL
                // column leaves that object's default value.
                equipment_upgrade_information = new EquipmentUpgradeClass();
                
                if (query_sql_reader.IsDBNull(0) == false)
                {
                    equipment_upgrade_information.MAC = query_sql_reader.GetString(0);
                }

                if (query_sql_reader.IsDBNull(1) == false)
                {
                    equipment_upgrade_information.SupportUpgradeSign = query_sql_reader.GetByte(1);
                }

                if (query_sql_reader.IsDBNull(2) == false)
                {
                    equipment_upgrade_information.UpgradeSign = query_sql_reader.GetByte(2);
                }

                if (query_sql_reader.IsDBNull(3) == false)
                {
                    equipment_upgrade_information.UpgradeStatus = query_sql_reader.GetByte(3);
                }

                if (query_sql_reader.IsDBNull(4) == false)
                {
                    equipment_upgrade_information.FilePath = query_sql_reader.GetString(4);
                }

                if (query_sql_reader.IsDBNull(5) == false)
                {
                    equipment_upgrade_information.Version = query_sql_reader.GetString(5);
                }

                if (query_sql_reader.IsDBNull(6) == false)
                {
                    equipment_upgrade_information.CurrentOperationStatus = query_sql_reader.GetByte(6);
                }

                if (query_sql_reader.IsDBNull(7) == false)
                {
                    equipment_upgrade_information.OperationType = query_sql_reader.GetByte(7);
                }

                if (query_sql_reader.IsDBNull(8) == false)
                {
                    equipment_upgrade_information.DeviceType = query_sql_reader.GetByte(8);
                }

                if (query_sql_reader.IsDBNull(9) == false)
                {
                    equipment_upgrade_information.GroupName = query_sql_reader.GetString(9);
                }

                equipment_upgrade_information_list.Add(equipment_upgrade_information);
                // The count rises in step with the list additions, so on success it equals the
                // number of rows added by this call.
                result++;
            }

            query_sql_reader.Close();
        }
        catch(MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            // On an exception the count resets to 0, but rows already appended stay in the list,
            // so the return value and the growth of the list can differ.
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Deletes the rows for one mac whose date_time is earlier than datatime, in one of six fixed
    /// tables. Returns the number of rows deleted, or 0 when the connection, table name or mac is
    /// rejected or the command fails.
    /// </summary>
    public int deleteDeviceTableData(string table_name, DateTime datatime, string mac)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        // table_name is concatenated into the SQL, so only these six names get past this point;
        // any other name returns 0.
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
            return result;
        }

        // Both null and empty mac values are rejected here before the command is built.
        if ((mac == null) || (mac == ""))
        {
            return result;
        }

        // The strict "<" keeps any row stamped exactly at the cutoff time.
        string query_sql_string = "delete from " + table_name + " where date_time < @date_time and mac = @mac";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
        // The cutoff is sent as text in year-month-day hour:minute:second form with a 24-hour
        // clock, so 2 p.m. appears as 14:00:00.
        query_sql_command.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        query_sql_command.Parameters.AddWithValue("@mac", mac);

        try
        {
            result = query_sql_command.ExecuteNonQuery();
        }
        catch (MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Creates prompt_upgrade_table with device_name as the primary key, so each device name can
    /// hold only one row. Returns the ExecuteNonQuery count cast to byte, 1 when the connection is
    /// missing or closed, and 2 when MySQL rejects the statement, for example because the table
    /// already exists.
    /// </summary>
    public byte createPromptUpgradeTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }
        
        // The column names spelled "fimware" here must match the insert, update and select
        // statements below character for character.
        string query_sql_string = "create table prompt_upgrade_table(device_name varchar(32), firmware_path_1 varchar(150), firmware_path_2 varchar(150), firmware_path_3 varchar(150), latest_version varchar(64), release_date varchar(32), improvements varchar(512), download_version varchar(64), fimware_down_state int, fimware_down_flag int, fimware_down_path varchar(150), fimware1_crc varchar(32), fimware2_crc varchar(32), fimware3_crc varchar(32), primary key(device_name))";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

        try
        {
            // MySQL normally reports 0 affected rows for CREATE TABLE, so a successful create
            // usually returns 0, the same success value that isPromptUpgradeTable uses.
            result = (byte)query_sql_command.ExecuteNonQuery();
        }
        catch (MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Returns 0 when prompt_upgrade_table exists, 1 when it does not or the connection is
    /// unusable, and 2 on a MySQL error.
    /// </summary>
    public byte isPromptUpgradeTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }
        
        // In a LIKE pattern "_" matches any single character, so SHOW TABLES could list a table
        // with a slightly different name; the exact string comparison below filters that out. Only
        // the first listed row is examined.
        string query_sql_string = "show tables like 'prompt_upgrade_table'";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
        
        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            if ((query_sql_reader.Read()) && (query_sql_reader.IsDBNull(0) == false))
            {
                if (query_sql_reader.GetString(0) == "prompt_upgrade_table")
                {
                    result = 0;
                }
            }

            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Inserts one row built from all fourteen properties of prompt_upgrade_class. Returns 0 when
    /// exactly one row was inserted, and 1 when the connection is unusable, the argument is null or
    /// another count comes back. Returns 2 on a MySQL error, such as a device_name already stored,
    /// which the primary key rejects.
    /// </summary>
    public byte addPromptUpgradeRecording(PromptUpgradeClass prompt_upgrade_class)
    {
        byte result = 1;

        //检验数据库连接是否被断开
        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        if (prompt_upgrade_class != null)
        {
            // The column list and the placeholder list must keep the same count of fourteen; each
            // placeholder is then filled by name through the Parameters calls below.
            string query_sql_string = @"insert into prompt_upgrade_table("
                + "device_name, "
                + "firmware_path_1, "
                + "firmware_path_2, "
                + "firmware_path_3, "
                + "latest_version, "
                + "release_date, "
                + "improvements, "
                + "download_version, "
                + "fimware_down_state, "
                + "fimware_down_flag, "
                + "fimware_down_path, "
                + "fimware1_crc, "
                + "fimware2_crc, "
                + "fimware3_crc) values("
                + "@DeviceName,"
                + "@FirmwarePath1,"
                + "@FirmwarePath2,"
                + "@FirmwarePath3,"
                + "@LatestVersion,"
                + "@ReleaseDate,"
                + "@Improvements,"
                + "@DownloadVersion,"
                + "@FimwareDownState,"
                + "@FimwareDownFlag,"
                + "@FimwareDownPath,"
                + "@Fimware1CRC,"
                + "@Fimware2CRC,"
                + "@Fimware3CRC)";

            MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

            // AddWithValue takes the MySQL parameter type from each property's runtime value
            // rather than from the table definition.
            query_sql_command.Parameters.AddWithValue("@DeviceName", prompt_upgrade_class.DeviceName);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath1", prompt_upgrade_class.FirmwarePath1);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath2", prompt_upgrade_class.FirmwarePath2);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath3", prompt_upgrade_class.FirmwarePath3);
            query_sql_command.Parameters.AddWithValue("@LatestVersion", prompt_upgrade_class.LatestVersion);
            query_sql_command.Parameters.AddWithValue("@ReleaseDate", prompt_upgrade_class.ReleaseDate);
            query_sql_command.Parameters.AddWithValue("@Improvements", prompt_upgrade_class.Improvements);
            query_sql_command.Parameters.AddWithValue("@DownloadVersion", prompt_upgrade_class.DownloadVersion);
            query_sql_command.Parameters.AddWithValue("@FimwareDownState", prompt_upgrade_class.FimwareDownState);
            query_sql_command.Parameters.AddWithValue("@FimwareDownFlag", prompt_upgrade_class.FimwareDownFlag);
            query_sql_command.Parameters.AddWithValue("@FimwareDownPath", prompt_upgrade_class.FimwareDownPath);
            query_sql_command.Parameters.AddWithValue("@Fimware1CRC", prompt_upgrade_class.Fimware1CRC);
            query_sql_command.Parameters.AddWithValue("@Fimware2CRC", prompt_upgrade_class.Fimware2CRC);
            query_sql_command.Parameters.AddWithValue("@Fimware3CRC", prompt_upgrade_class.Fimware3CRC);

            try
            {
                // Success is an affected count of exactly 1; any other count leaves the result at
                // 1.
                if (query_sql_command.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
            }

            catch (MySqlException mySqlError)
            {
                //添加记录错误
                printfDatabaseErrorDiary(mySqlError.ToString());

                result = 2;
            }
        }

        return result;
    }

    /// <summary>
    /// Removes the row for one device_name and returns the number deleted, which is 0 or 1 because
    /// device_name is the primary key. A null or empty name skips the command and returns 0.
    /// </summary>
    public int deletePromptUpgradeData(string device_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        if ((device_name != null) && (device_name != ""))
        {
            string query_sql_string = "delete from prompt_upgrade_table where device_name = @device_name";
            MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
            query_sql_command.Parameters.AddWithValue("@device_name", device_name);

            try
            {
                result = query_sql_command.ExecuteNonQuery();
            }
            catch (MySqlException mySqlError)
            {
                //添加记录错误
                printfDatabaseErrorDiary(mySqlError.ToString());

                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Empties all of prompt_upgrade_table with TRUNCATE rather than a row-by-row delete.
    /// </summary>
    public int deletePromptUpgradeData()
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        string query_sql_string = "truncate table prompt_upgrade_table";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

        try
        {
            // MySQL generally reports 0 affected rows for TRUNCATE, so a return of 0 here does not
            // by itself tell success apart from the early failure returns.
            result = query_sql_command.ExecuteNonQuery();
        }
        catch (MySqlException mySqlError)
        {
            //添加记录错误
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Overwrites all fourteen columns of the row currently keyed by device_name with the values in
    /// prompt_upgrade_class, including device_name itself, so a row can be renamed. Returns the
    /// affected-row count. Returns 0 when either argument is null, the connection is unusable, or
    /// MySQL raises an error, for example when a rename would reuse a device_name another row
    /// already holds.
    /// </summary>
    public int modifyPromptUpgradeData(string device_name, PromptUpgradeClass prompt_upgrade_class)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        // Only null is rejected here; an empty device_name still runs the update and matches only
        // a row whose key is empty.
        if ((device_name != null) && (prompt_upgrade_class != null))
        {
            string query_sql_string = "update prompt_upgrade_table set "
                + "device_name = @DeviceName, "
                + "firmware_path_1 = @FirmwarePath1, "
                + "firmware_path_2 = @FirmwarePath2, "
                + "firmware_path_3 = @FirmwarePath3, "
                + "latest_version = @LatestVersion, "
                + "release_date = @ReleaseDate, "
                + "improvements = @Improvements, "
                + "download_version = @DownloadVersion, "
                + "fimware_down_state = @FimwareDownState, "
                + "fimware_down_flag = @FimwareDownFlag, "
                + "fimware_down_path = @FimwareDownPath, "
                + "fimware1_crc = @Fimware1CRC, "
                + "fimware2_crc = @Fimware2CRC, "
                + "fimware3_crc = @Fimware3CRC "
                + "where device_name = @query_device_name";

            MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

            query_sql_command.Parameters.AddWithValue("@DeviceName", prompt_upgrade_class.DeviceName);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath1", prompt_upgrade_class.FirmwarePath1);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath2", prompt_upgrade_class.FirmwarePath2);
            query_sql_command.Parameters.AddWithValue("@FirmwarePath3", prompt_upgrade_class.FirmwarePath3);
            query_sql_command.Parameters.AddWithValue("@LatestVersion", prompt_upgrade_class.LatestVersion);
            query_sql_command.Parameters.AddWithValue("@ReleaseDate", prompt_upgrade_class.ReleaseDate);
            query_sql_command.Parameters.AddWithValue("@Improvements", prompt_upgrade_class.Improvements);
            query_sql_command.Parameters.AddWithValue("@DownloadVersion", prompt_upgrade_class.DownloadVersion);
            query_sql_command.Parameters.AddWithValue("@FimwareDownState", prompt_upgrade_class.FimwareDownState);
            query_sql_command.Parameters.AddWithValue("@FimwareDownFlag", prompt_upgrade_class.FimwareDownFlag);
            query_sql_command.Parameters.AddWithValue("@FimwareDownPath", prompt_upgrade_class.FimwareDownPath);
            query_sql_command.Parameters.AddWithValue("@Fimware1CRC", prompt_upgrade_class.Fimware1CRC);
            query_sql_command.Parameters.AddWithValue("@Fimware2CRC", prompt_upgrade_class.Fimware2CRC);
            query_sql_command.Parameters.AddWithValue("@Fimware3CRC", prompt_upgrade_class.Fimware3CRC);
            // The lookup key and the new @DeviceName are separate parameters. For example,
            // device_name "A" with prompt_upgrade_class.DeviceName "B" moves the row from key A to
            // key B.
            query_sql_command.Parameters.AddWithValue("@query_device_name", device_name);

            try
            {
                result = query_sql_command.ExecuteNonQuery();
            }
            catch (MySqlException mySqlError)
            {
                //添加记录错误
                printfDatabaseErrorDiary(mySqlError.ToString());

                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Copies the row for device_name into the caller's existing PromptUpgradeClass and returns 1
    /// if found or 0 otherwise; at most one row can match because device_name is the primary key.
    /// NULL columns leave the matching property unchanged, so a reused object can keep values from
    /// an earlier lookup.
    /// </summary>
    public int queryPromptUpgradeData(string device_name, ref PromptUpgradeClass prompt_upgrade_information)
    {
        int result = 0;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        // An empty name returns 0 before any SQL is built.
        if (device_name == "")
        {
            return result;
        }

        // The reader indexes 0 to 13 below follow this column order, which is the same in the
        // other two prompt-upgrade queries.
        string query_sql_string = @"select device_name, 
            firmware_path_1, 
            firmware_path_2, 
            firmware_path_3, 
            latest_version, 
            release_date, 
            improvements, 
            download_version, 
            fimware_down_state, 
            fimware_down_flag, 
            fimware_down_path, 
            fimware1_crc, 
            fimware2_crc, 
            fimware3_crc 
            from prompt_upgrade_table where device_name = @device_name";

        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
        query_sql_command.Parameters.AddWithValue("@device_name", device_name);

        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            while (query_sql_reader.Read())
            {
                if (query_sql_reader.IsDBNull(0) == false)
                {
                    prompt_upgrade_information.DeviceName = query_sql_reader.GetString(0);
                }

                if (query_sql_reader.IsDBNull(1) == false)
                {
                    prompt_upgrade_information.FirmwarePath1 = query_sql_reader.GetString(1);
                }  
              
                if (query_sql_reader.IsDBNull(2) == false)
                {
                    prompt_upgrade_information.FirmwarePath2 = query_sql_reader.GetString(2);
                }               

                if (query_sql_reader.IsDBNull(3) == false)
                {
                    prompt_upgrade_information.FirmwarePath3 = query_sql_reader.GetString(3);
                }               

                if (query_sql_reader.IsDBNull(4) == false)
                {
                    prompt_upgrade_information.LatestVersion = query_sql_reader.GetString(4);
                }

                if (query_sql_reader.IsDBNull(5) == false)
                {
                    prompt_upgrade_information.ReleaseDate = query_sql_reader.GetString(5);
                }

                if (query_sql_reader.IsDBNull(6) == false)
                {
                    prompt_upgrade_information.Improvements = query_sql_reader.GetString(6);
                }

                if (query_sql_reader.IsDBNull(7) == false)
                {
                    prompt_upgrade_information.DownloadVersion = query_sql_reader.GetString(7);
                }

                if (query_sql_reader.IsDBNull(8) == false)
                {
                    // fimware_down_state and fimware_down_flag are int columns read with GetInt32;
                    // every other column in this table is varchar and read with GetString.
                    prompt_upgrade_information.FimwareDownState = query_sql_reader.GetInt32(8);
                }

                if (query_sql_reader.IsDBNull(9) == false)
                {
                    prompt_upgrade_information.FimwareDownFlag = query_sql_reader.GetInt32(9);
                }

                if (query_sql_reader.IsDBNull(10) == false)
                {
                    prompt_upgrade_information.FimwareDownPath = query_sql_reader.GetString(10);
                }

                if (query_sql_reader.IsDBNull(11) == false)
                {
                    prompt_upgrade_information.Fimware1CRC = query_sql_reader.GetString(11);
                }

                if (query_sql_reader.IsDBNull(12) == false)
                {
                    prompt_upgrade_information.Fimware2CRC = query_sql_reader.GetString(12);
                }

                if (query_sql_reader.IsDBNull(13) == false)
                {
                    prompt_upgrade_information.Fimware3CRC = query_sql_reader.GetString(13);
                }

                result = 1;
            }

            // The reader is closed only on the success path, after every row has been copied.
            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            //添加记录错误
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Appends a new PromptUpgradeClass for every row in the table to the caller's list and returns
    /// how many were added. The list is not cleared first. With no ORDER BY, the row order is
    /// whatever MySQL returns.
    /// </summary>
    public int queryPromptUpgradeData(ref List<PromptUpgradeClass> prompt_upgrade_information_list)
    {
        int result = 0;
        PromptUpgradeClass prompt_upgrade_information = null;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        string query_sql_string = @"select device_name, 
            firmware_path_1, 
            firmware_path_2, 
            firmware_path_3, 
            latest_version, 
            release_date, 
            improvements, 
            download_version, 
            fimware_down_state, 
            fimware_down_flag, 
            fimware_down_path, 
            fimware1_crc, 
            fimware2_crc, 
            fimware3_crc from prompt_upgrade_table";

        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            while (query_sql_reader.Read())
            {
                // A fresh object per row keeps values from one row out of the next list entry.
                prompt_upgrade_information = new PromptUpgradeClass();

                if (query_sql_reader.IsDBNull(0) == false)
                {
                    prompt_upgrade_information.DeviceName = query_sql_reader.GetString(0);
                }

                if (query_sql_reader.IsDBNull(1) == false)
                {
                    prompt_upgrade_information.FirmwarePath1 = query_sql_reader.GetString(1);
                }

                if (query_sql_reader.IsDBNull(2) == false)
                {
                    prompt_upgrade_information.FirmwarePath2 = query_sql_reader.GetString(2);
                }

                if (query_sql_reader.IsDBNull(3) == false)
                {
                    prompt_upgrade_information.FirmwarePath3 = query_sql_reader.GetString(3);
                }

                if (query_sql_reader.IsDBNull(4) == false)
                {
                    prompt_upgrade_information.LatestVersion = query_sql_reader.GetString(4);
                }

                if (query_sql_reader.IsDBNull(5) == false)
                {
                    prompt_upgrade_information.ReleaseDate = query_sql_reader.GetString(5);
                }

                if (query_sql_reader.IsDBNull(6) == false)
                {
                    prompt_upgrade_information.Improvements = query_sql_reader.GetString(6);
                }

                if (query_sql_reader.IsDBNull(7) == false)
                {
                    prompt_upgrade_information.DownloadVersion = query_sql_reader.GetString(7);
                }

                if (query_sql_reader.IsDBNull(8) == false)
                {
                    prompt_upgrade_information.FimwareDownState = query_sql_reader.GetInt32(8);
                }

                if (query_sql_reader.IsDBNull(9) == false)
                {
                    prompt_upgrade_information.FimwareDownFlag = query_sql_reader.GetInt32(9);
                }

                if (query_sql_reader.IsDBNull(10) == false)
                {
                    prompt_upgrade_information.FimwareDownPath = query_sql_reader.GetString(10);
                }

                if (query_sql_reader.IsDBNull(11) == false)
                {
                    prompt_upgrade_information.Fimware1CRC = query_sql_reader.GetString(11);
                }

                if (query_sql_reader.IsDBNull(12) == false)
                {
                    prompt_upgrade_information.Fimware2CRC = query_sql_reader.GetString(12);
                }

                if (query_sql_reader.IsDBNull(13) == false)
                {
                    prompt_upgrade_information.Fimware3CRC = query_sql_reader.GetString(13);
                }

                prompt_upgrade_information_list.Add(prompt_upgrade_information);
                result++;
            }

            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            //添加记录错误
            printfDatabaseErrorDiary(mySqlError.ToString());

            // Rows appended before the error stay in the caller's list even though 0 is returned.
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Appends the rows whose named column equals query_condition to the caller's list and returns
    /// the count appended; like the other list methods, it never clears the list.
    /// </summary>
    public int queryPromptUpgradeData(string query_property, string query_condition, ref List<PromptUpgradeClass> prompt_upgrade_information_list)
    {
        int result = 0;
        PromptUpgradeClass prompt_upgrade_information = null;

        string query_sql_string, query_condition_property;
        MySqlCommand query_sql_command = null;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }

        query_condition_property = query_property;
        // Only these fourteen column names can reach the SQL text: twelve varchar columns first,
        // then the two int columns. Anything else, null included, returns 0 without querying.
        switch (query_condition_property)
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
            query_sql_string = @"select device_name, 
                firmware_path_1, 
                firmware_path_2, 
                firmware_path_3, 
                latest_version, 
                release_date, 
                improvements, 
                download_version, 
                fimware_down_state, 
                fimware_down_flag, 
                fimware_down_path, 
                fimware1_crc, 
                fimware2_crc, 
                fimware3_crc from prompt_upgrade_table where " + query_condition_property + " = @query_condition";

            query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
            break;

            case "fimware_down_state":
            case "fimware_down_flag":
            // The SQL text is the same as in the varchar case. The condition is still bound as a
            // string and MySQL converts it for the int comparison, so "1" matches a
            // fimware_down_flag of 1.
            query_sql_string = @"select device_name, 
                firmware_path_1, 
                firmware_path_2, 
                firmware_path_3, 
                latest_version, 
                release_date, 
                improvements, 
                download_version, 
                fimware_down_state, 
                fimware_down_flag, 
                fimware_down_path, 
                fimware1_crc, 
                fimware2_crc, 
                fimware3_crc from prompt_upgrade_table where " + query_condition_property + " = @query_condition";

            query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
            break;

            default:
            return result;
        }

        // By the time this line runs, query_sql_command has been set by one of the two matching
        // cases.
        query_sql_command.Parameters.AddWithValue("@query_condition", query_condition);

        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            while (query_sql_reader.Read())
            {
                prompt_upgrade_information = new PromptUpgradeClass();

                if (query_sql_reader.IsDBNull(0) == false)
                {
                    prompt_upgrade_information.DeviceName = query_sql_reader.GetString(0);
                }

                if (query_sql_reader.IsDBNull(1) == false)
                {
                    prompt_upgrade_information.FirmwarePath1 = query_sql_reader.GetString(1);
                }

                if (query_sql_reader.IsDBNull(2) == false)
                {
                    prompt_upgrade_information.FirmwarePath2 = query_sql_reader.GetString(2);
                }

                if (query_sql_reader.IsDBNull(3) == false)
                {
                    prompt_upgrade_information.FirmwarePath3 = query_sql_reader.GetString(3);
                }

                if (query_sql_reader.IsDBNull(4) == false)
                {
                    prompt_upgrade_information.LatestVersion = query_sql_reader.GetString(4);
                }

                if (query_sql_reader.IsDBNull(5) == false)
                {
                    prompt_upgrade_information.ReleaseDate = query_sql_reader.GetString(5);
                }

                if (query_sql_reader.IsDBNull(6) == false)
                {
                    prompt_upgrade_information.Improvements = query_sql_reader.GetString(6);
                }

                if (query_sql_reader.IsDBNull(7) == false)
                {
                    prompt_upgrade_information.DownloadVersion = query_sql_reader.GetString(7);
                }

                if (query_sql_reader.IsDBNull(8) == false)
                {
                    prompt_upgrade_information.FimwareDownState = query_sql_reader.GetInt32(8);
                }

                if (query_sql_reader.IsDBNull(9) == false)
                {
                    prompt_upgrade_information.FimwareDownFlag = query_sql_reader.GetInt32(9);
                }

                if (query_sql_reader.IsDBNull(10) == false)
                {
                    prompt_upgrade_information.FimwareDownPath = query_sql_reader.GetString(10);
                }

                if (query_sql_reader.IsDBNull(11) == false)
                {
                    prompt_upgrade_information.Fimware1CRC = query_sql_reader.GetString(11);
                }

                if (query_sql_reader.IsDBNull(12) == false)
                {
                    prompt_upgrade_information.Fimware2CRC = query_sql_reader.GetString(12);
                }

                if (query_sql_reader.IsDBNull(13) == false)
                {
                    prompt_upgrade_information.Fimware3CRC = query_sql_reader.GetString(13);
                }

                prompt_upgrade_information_list.Add(prompt_upgrade_information);
                result++;
            }

            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            //添加记录错误
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Creates multi_client_table keyed by user_name, with an int select_type and two wide varchar
    /// columns for MAC groups. The return codes match createPromptUpgradeTable: the ExecuteNonQuery
    /// count, 1 for an unusable connection, and 2 for a MySQL error.
    /// </summary>
    public byte createMultiClientTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }
        
        // Because user_name is the primary key, addMultiClientData returns 3 for a name that is
        // already stored.
        string query_sql_string = "create table multi_client_table(user_name varchar(64), select_type int, mac_group_1 varchar(32730), mac_group_2 varchar(32730), primary key(user_name))";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

        try
        {
            result = (byte)query_sql_command.ExecuteNonQuery();
        }
        catch (MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Returns 0 when multi_client_table exists, 1 when it does not or the connection is unusable,
    /// and 2 on a MySQL error.
    /// </summary>
    public byte isMultiClientTable()
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }
        
        // The underscores are LIKE wildcards here too, which is why the exact name comparison
        // below is needed.
        string query_sql_string = "show tables like 'multi_client_table'";
        MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);
        
        try
        {
            MySqlDataReader query_sql_reader = query_sql_command.ExecuteReader();

            if ((query_sql_reader.Read()) && (query_sql_reader.IsDBNull(0) == false))
            {
                if (query_sql_reader.GetString(0) == "multi_client_table")
                {
                    result = 0;
                }
            }

            query_sql_reader.Close();
        }
        catch (MySqlException mySqlError)
        {
            printfDatabaseErrorDiary(mySqlError.ToString());

            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Inserts one multi_client_table row and returns 0 when exactly one row was inserted. Returns
    /// 1 for an unusable connection or a null argument, 2 for any other affected count, and 3 for a
    /// MySQL error such as a duplicate user_name.
    /// </summary>
    public byte addMultiClientData(MultiClientClass multi_client_data)
    {
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result;
        }
        
        if (multi_client_data != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES in an insert.
            string query_sql_string = @"insert into `multi_client_table` (`user_name`, select_type, `mac_group_1`, `mac_group_2`) value(@UserName,@SelectType,@Mac_Group1,@Mac_Group2)";

            MySqlCommand query_sql_command = new MySqlCommand(query_sql_string, DatabaseConnection);

            // Unlike the AddWithValue calls above, these parameters carry explicit types and sizes
            // that match the table definition: 64 for user_name, Int32 for select_type, and 32730
            // for each MAC group.
            query_sql_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_data.UserName;
            query_sql_command.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_data.SelectType;
            query_sql_command.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group1;
            query_sql_command.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group2;
            
            try
            {
                // Unlike addPromptUpgradeRecording, a count other than 1 gets its own code, 2,
                // instead of staying at 1.
                if (query_sql_command.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
                else
                {
                    result = 2;
                }
            }

            catch (MySqlException mySqlError)
            {
                printfDatabaseErrorDiary(mySqlError.ToString());

                result = 3;
            }
        }

        return result;
    }
}

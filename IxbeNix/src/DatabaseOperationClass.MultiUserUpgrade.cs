/*
 * Runs the SQL for two MySQL tables over the shared DatabaseConnection field. It reads user home
 * settings from multi_user_home_table, and it creates, checks, inserts, updates, deletes and reads
 * per-device firmware download records in multi_user_upgrade_table, which is keyed by user name
 * plus device name. Every method first checks the connection: a null connection, or a closed one
 * (which is then dropped by nulling the field), ends the call with its failure value before any
 * SQL runs. Row values move between the database and MultiUserHomeClass or MultiUserUpgradeClass
 * objects, either filled in place through a ref argument or appended to a caller's list. A
 * MySqlException is logged through printfDatabaseErrorDiary and turned into the method's failure
 * value rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    //根据用户名查询用户信息
    public int queryMultiUserHome(string user_name, ref MultiUserHomeClass multi_user_home_struct_data)
    {
        // Counts the rows copied into the caller's object. It stays 0 when no row matches, when
        // the user name is null or when the query fails, so callers cannot tell those cases apart.
        int n_result = 0;

        // DatabaseConnection is the connection field shared by every method of the class; with no
        // connection the call ends before any command is built.
        if(DatabaseConnection == null)
        {
            return n_result;
        }

        // A closed connection is closed again and dropped by nulling the shared field. This call
        // and every later call on the instance then stop at the null check above until the field
        // is assigned a new connection.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        if (user_name != null)
        {
            try
            {
                // Selects the thirteen home columns in a fixed order. The ordinals read below
                // depend on this order, so a column added or moved here must be matched in the
                // getters.
                MySqlCommand DatabaseCmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table where user_name = @UserName", DatabaseConnection);
                // The name is bound as a parameter sized to 64 characters rather than joined into
                // the SQL text.
                DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                using (MySqlDataReader DatabaseCmdReader = DatabaseCmd.ExecuteReader())
                {
                // Only the first matching row is read, so the result is 0 or 1. The caller's
                // object must already exist, because fields are written into it and no new
                // instance is created.
                if (DatabaseCmdReader.Read() == true)
                {
                    // The typed getters throw on a NULL column value, and that exception is not a
                    // MySqlException, so this method relies on every selected column of the
                    // matched row being non-NULL.
                    multi_user_home_struct_data.UserName = DatabaseCmdReader.GetString(0);
                    multi_user_home_struct_data.Altert = DatabaseCmdReader.GetInt32(1);
                    multi_user_home_struct_data.CenterID = DatabaseCmdReader.GetString(2);
                    multi_user_home_struct_data.CenterName = DatabaseCmdReader.GetString(3);
                    multi_user_home_struct_data.AudioPath = DatabaseCmdReader.GetString(4);
                    multi_user_home_struct_data.HomeColum = DatabaseCmdReader.GetInt32(5);
                    multi_user_home_struct_data.EnableSound = DatabaseCmdReader.GetByte(6);
                    multi_user_home_struct_data.SortStatus = DatabaseCmdReader.GetString(7);
                    multi_user_home_struct_data.SortFlag = DatabaseCmdReader.GetString(8);
                    multi_user_home_struct_data.BatchUpgradeStatus = DatabaseCmdReader.GetString(9);
                    multi_user_home_struct_data.UpFirmwareVersion = DatabaseCmdReader.GetString(10);
                    multi_user_home_struct_data.UpFirmwareType = DatabaseCmdReader.GetString(11);
                    multi_user_home_struct_data.UpFirmwareIndex = DatabaseCmdReader.GetInt32(12);
                    n_result++;
                }
                // The reader is closed before leaving because a MySQL connection allows only one
                // open reader at a time, and the next command on the shared connection needs it
                // free; the using block disposes it as well.
                DatabaseCmdReader.Close();
                }
            }
            catch (MySqlException ex)
            {
                // The full exception text goes to the error log and the count is reset to 0, even
                // if the caller's object was already partly filled.
                printfDatabaseErrorDiary(ex.ToString());
                n_result = 0;
            }
        }
        return n_result;
    }

    //查询所有用户信息
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list, string attributes, string arrange_strings)
    {
        // Returns the number of rows appended to the caller's list. The list is not cleared first,
        // so new rows are added after any it already holds.
        int n_result = 0;
        MultiUserHomeClass multi_user_home_struct_data = null;

        // The sort column is joined into the SQL text, where it cannot be bound as a parameter, so
        // only these thirteen exact column names are let through. The switch is case-sensitive:
        // "Center_ID", an empty string or null falls to default and returns 0 without touching the
        // database.
        switch (attributes)
        {
            case "user_name":
            case "altert":
            case "center_id":
            case "center_name":
            case "audio_path":
            case "home_colum":
            case "enable_sound":
            case "sort_status":
            case "sort_flag":
            case "batch_upgrade_status":
            case "up_firmware_version":
            case "up_firmware_type":
            case "up_firmware_index":
                break;
            default:
                return n_result;
        }

        // The sort direction is checked the same way. Only all-upper or all-lower ASC and DESC
        // pass, so "Desc" returns 0.
        switch (arrange_strings)
        {
            case "ASC":
            case "DESC":
            case "asc":
            case "desc":
                break;
            default:
                return n_result;
        }

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        // With attributes "center_id" and arrange_strings "desc", the text ends in "order by
        // center_id desc". Both parts have passed the whitelists above, which limits this
        // concatenation to known words.
        MySqlCommand DatabaseCmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table order by " + attributes + " " + arrange_strings, DatabaseConnection);
        try
        {
            using (MySqlDataReader DatabaseCmdReader = DatabaseCmd.ExecuteReader())
            {
            while (DatabaseCmdReader.Read() == true)
            {
                // A new object is made for each row, so each list entry is a separate instance and
                // not one object overwritten row after row.
                multi_user_home_struct_data = new MultiUserHomeClass();

                multi_user_home_struct_data.UserName = DatabaseCmdReader.GetString(0);
                multi_user_home_struct_data.Altert = DatabaseCmdReader.GetInt32(1);
                multi_user_home_struct_data.CenterID = DatabaseCmdReader.GetString(2);
                multi_user_home_struct_data.CenterName = DatabaseCmdReader.GetString(3);
                multi_user_home_struct_data.AudioPath = DatabaseCmdReader.GetString(4);
                multi_user_home_struct_data.HomeColum = DatabaseCmdReader.GetInt32(5);
                multi_user_home_struct_data.EnableSound = DatabaseCmdReader.GetByte(6);
                multi_user_home_struct_data.SortStatus = DatabaseCmdReader.GetString(7);
                multi_user_home_struct_data.SortFlag = DatabaseCmdReader.GetString(8);
                multi_user_home_struct_data.BatchUpgradeStatus = DatabaseCmdReader.GetString(9);
                multi_user_home_struct_data.UpFirmwareVersion = DatabaseCmdReader.GetString(10);
                multi_user_home_struct_data.UpFirmwareType = DatabaseCmdReader.GetString(11);
                multi_user_home_struct_data.UpFirmwareIndex = DatabaseCmdReader.GetInt32(12);

                // If a later row raises a MySqlException, rows already appended stay in the list
                // while the method returns 0.
                multi_user_home_list.Add(multi_user_home_struct_data);
                n_result++;
            }
            DatabaseCmdReader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            n_result = 0;
        }

        return n_result;
    }



    //创建multi_user_upgrade表格
    //返回值：1代表创建失败！0创建成功！2重复创建
    public byte createMultiUserUpgradeTable()
    {
        // Starts at 1, the no-connection result. Per the header, 0 means created and 2 means the
        // create failed, including when the table already exists.
        byte result_value = 1;

        if (DatabaseConnection == null)
        {
            return result_value;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result_value;
        }

        // Defines the upgrade table with a composite primary key of user name and device name, so
        // each user holds at most one row per device. The varchar widths here match the sizes
        // given to the parameters in the insert and update methods.
        MySqlCommand DatabaseCmd1 = new MySqlCommand("create table multi_user_upgrade_table(user_name varchar(64), device_name varchar(32), firmware_download_flag int, firmware_download_state int, download_version varchar(64), download_path varchar(150), latest_version varchar(64), firmware1_crc varchar(32), firmware2_crc varchar(32), firmware3_crc varchar(32), primary key(user_name, device_name))", DatabaseConnection);

        try
        {
            // The affected-row count of the CREATE TABLE is cast to byte and returned. The
            // header's 0 for success relies on that count being zero for this statement.
            result_value = (byte)DatabaseCmd1.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Every MySqlException maps to 2, so an existing table and any other server error give
            // the same code; only the logged text tells them apart.
            result_value = 2;
        }
        return result_value;
    }

    //查询multi_user_upgrade表格
    public byte isMultiUserUpgradeTable()
    {
        // Returns 0 when the table exists, 1 when it does not or there is no usable connection,
        // and 2 when the query throws.
        byte result_value = 1;

        if (DatabaseConnection == null)
        {
            return result_value;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result_value;
        }

        // SHOW TABLES LIKE returns matching table names in a single column, and no row when the
        // table is missing.
        MySqlCommand DatabaseCmd1 = new MySqlCommand("show tables like 'multi_user_upgrade_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseReader1 = DatabaseCmd1.ExecuteReader();
            if (DatabaseReader1.Read() == true)
            {
                // In a LIKE pattern each underscore matches any single character, so a table named
                // multiXuserXupgradeXtable would also be listed. The exact string comparison keeps
                // only the real table name.
                if ((DatabaseReader1.IsDBNull(0) != true) && (DatabaseReader1.GetString(0) == "multi_user_upgrade_table"))
                {
                    result_value = 0;
                }
            }
            // Closed here so the shared connection is free for the next command.
            DatabaseReader1.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result_value = 2;
        }
        return result_value;
    }

    /// <summary>
    /// Inserts one upgrade record. Returns 0 when exactly one row was inserted, 1 for a null record
    /// or no usable connection, 2 for any other affected-row count, and 3 when the server raises an
    /// error, such as a second row for the same user and device breaking the primary key.
    /// </summary>
    public byte addMultiUserUpgrade(MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        byte result_value = 1;

        if (DatabaseConnection == null)
        {
            return result_value;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return result_value;
        }

        if (multi_user_upgrade_struct_data != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES. The ten placeholders follow the order
            // of the column list.
            MySqlCommand DatabaseCmd = new MySqlCommand("insert into multi_user_upgrade_table (user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc) value(@UserName,@DeviceName,@FirmwareDownloadFlag,@FirmwareDownloadState,@DownloadVersion,@DownloadPath,@LatestVersion,@Firmware1_CRC,@Firmware2_CRC,@Firmware3_CRC)", DatabaseConnection);
            // Parameter sizes repeat the column widths from the create statement: 64 for the user
            // name and versions, 32 for the device name and the three CRC strings, and 150 for the
            // download path.
            DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
            DatabaseCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
            DatabaseCmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
            DatabaseCmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
            DatabaseCmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
            DatabaseCmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
            DatabaseCmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
            DatabaseCmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
            DatabaseCmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
            DatabaseCmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
            try
            {
                if (DatabaseCmd.ExecuteNonQuery() == 1)
                {
                    result_value = 0;
                }
                else
                {
                    result_value = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result_value = 3;
            }
        }
        return result_value;
    }

    //删除主控设备升级信息
    //返回值：删除的行数，0为失败
    public int deleteMultiUserUpgrade(string user_name)
    {
        int n_result = 0;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        // An empty name returns 0 without a command. Any other name removes every device row of
        // that user in one statement, and the return value is the number of rows removed, so 0
        // also results when the user had no rows.
        if (user_name != "")
        {
            MySqlCommand DatabaseCmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName", DatabaseConnection);
            DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                n_result = DatabaseCmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                n_result = 0;
            }
        }

        return n_result;
    }

    //删除主控设备升级信息
    //返回值：删除的行数，0为失败
    public int deleteMultiUserUpgrade(string user_name, string device_name)
    {
        // Unlike the single-name overload, neither argument is checked before the command is
        // built.
        int n_result = 0;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }
        
        // Because user name and device name form the primary key, this removes at most one row, so
        // the result is 0 or 1.
        MySqlCommand DatabaseCmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName", DatabaseConnection);
        DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        DatabaseCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;
        try
        {
            n_result = DatabaseCmd.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            n_result = 0;
        }

        return n_result;
    }

    //修改设备升级信息
    //返回值：0为失败，设备升级表格的行数成功
    public int modifyMultiUserUpgrade(string user_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // Overwrites the given user's row for the record's device with the values in the record.
        // It returns the row count from ExecuteNonQuery, or 0 on null input, no connection or error.
        int n_result = 0;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        // Both the old user name and the new record must be present; otherwise 0 is returned
        // without a command.
        if ((user_name != null) && (multi_user_upgrade_struct_data != null))
        {
            try
            {
                // The row is found by the user name and the record's device name; the user name
                // is rewritten too, so the record can move to another user.
                MySqlCommand DatabaseCmd = new MySqlCommand("update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName", DatabaseConnection);
                DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                // @DeviceName appears in both the SET list and the WHERE clause, so this overload
                // cannot change a device name. It finds the row whose device matches the record
                // and writes the same name back.
                DatabaseCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                DatabaseCmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                DatabaseCmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                DatabaseCmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                DatabaseCmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                DatabaseCmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                DatabaseCmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                DatabaseCmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                DatabaseCmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                // @UserName0 carries the old name used to find the row. @UserName carries the new
                // value written into them.
                DatabaseCmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                // With the composite key at most one row matches. Moving a record to a user that
                // already has a row for this device breaks the primary key, which raises a
                // MySqlException and gives 0.
                n_result = DatabaseCmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                n_result = 0;
            }            
        }

        return n_result;
    }

    //修改设备升级信息
    //返回值：0为失败，设备升级表格的行数成功
    public int modifyMultiUserUpgrade(string user_name, string device_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // Works like the overload above, but the row is found by separate old user and device
        // names, so both the user and the device of a record can be renamed in one update.
        int n_result = 0;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        // Only the record is checked for null; the old names go to the command without a check.
        if (multi_user_upgrade_struct_data != null)
        {
            try
            {
                MySqlCommand DatabaseCmd = new MySqlCommand("update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName0", DatabaseConnection);
                DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                DatabaseCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                DatabaseCmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                DatabaseCmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                DatabaseCmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                DatabaseCmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                DatabaseCmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                DatabaseCmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                DatabaseCmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                DatabaseCmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                DatabaseCmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                // @UserName0 and @DeviceName0 hold the key of the existing row, while @UserName
                // and @DeviceName hold the values written into it. For example, old names "u1" and
                // "d1" with a record naming "u1" and "d2" move that row to device d2. If u1
                // already has a d2 row, the primary key rejects the update and 0 is returned.
                DatabaseCmd.Parameters.Add("@DeviceName0", MySqlDbType.VarChar, 32).Value = device_name;
                n_result = DatabaseCmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                n_result = 0;
            }
        }

        return n_result;
    }

    //查询所有设备升级信息
    //返回值：查询到的行数，0为失败或无结果
    public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        // Returns how many rows were appended. The list is not cleared first, and rows already
        // appended stay in it if a later row raises a MySqlException.
        int n_result = 0;
        MultiUserUpgradeClass multi_user_upgrade_struct_data = null;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        // There is no WHERE clause and no ORDER BY, so every record is read in whatever order the
        // server returns them.
        MySqlCommand DatabaseCmd = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table", DatabaseConnection);
        try
        {
            using (MySqlDataReader DatabaseCmdReader = DatabaseCmd.ExecuteReader())
            {
            while (DatabaseCmdReader.Read() == true)
            {
                multi_user_upgrade_struct_data = new MultiUserUpgradeClass();

                // Nullable columns are checked for NULL before reading, because the typed getters
                // throw on NULL and only MySqlException is caught below. The table definition leaves every
                // column except the key nullable.
                multi_user_upgrade_struct_data.UserName = DatabaseCmdReader.GetString(0);
                // The two key columns are read without a NULL check because columns in a MySQL
                // primary key are always NOT NULL.
                multi_user_upgrade_struct_data.DeviceName = DatabaseCmdReader.GetString(1);
                multi_user_upgrade_struct_data.FirmwareDownloadFlag = DatabaseCmdReader.IsDBNull(2) ? 0 : DatabaseCmdReader.GetInt32(2);
                multi_user_upgrade_struct_data.FirmwareDownloadState = DatabaseCmdReader.IsDBNull(3) ? 0 : DatabaseCmdReader.GetInt32(3);
                multi_user_upgrade_struct_data.DownloadVersion = DatabaseCmdReader.IsDBNull(4) ? null : DatabaseCmdReader.GetString(4);
                multi_user_upgrade_struct_data.DownloadPath = DatabaseCmdReader.IsDBNull(5) ? null : DatabaseCmdReader.GetString(5);
                multi_user_upgrade_struct_data.LatestVersion = DatabaseCmdReader.IsDBNull(6) ? null : DatabaseCmdReader.GetString(6);
                multi_user_upgrade_struct_data.Firmware1_CRC = DatabaseCmdReader.IsDBNull(7) ? null : DatabaseCmdReader.GetString(7);
                multi_user_upgrade_struct_data.Firmware2_CRC = DatabaseCmdReader.IsDBNull(8) ? null : DatabaseCmdReader.GetString(8);
                multi_user_upgrade_struct_data.Firmware3_CRC = DatabaseCmdReader.IsDBNull(9) ? null : DatabaseCmdReader.GetString(9);

                multi_user_upgrade_list.Add(multi_user_upgrade_struct_data);
                n_result++;
            }
            DatabaseCmdReader.Close();
            }
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            n_result = 0;
        }

        return n_result;
    }

    //查询用户名的所有设备升级信息
    //返回值：查询到的行数，0为失败或无结果
    public int queryMultiUserUpgrade(string user_name, ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        // Returns the number of rows appended for the one user, which can be several, one per
        // device.
        int n_result = 0;
        MultiUserUpgradeClass multi_user_upgrade_struct_data = null;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }

        MySqlCommand DatabaseCmd = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName", DatabaseConnection);
        DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        try
        {
            // Unlike the all-records overload, this reads each column with the typed getters and
            // no IsDBNull checks, so it relies on every column of the user's rows being non-NULL.
            // The reader is closed after the loop and not in a using block.
            MySqlDataReader DatabaseCmdReader = DatabaseCmd.ExecuteReader();
            while (DatabaseCmdReader.Read() == true)
            {
                multi_user_upgrade_struct_data = new MultiUserUpgradeClass();

                multi_user_upgrade_struct_data.UserName = DatabaseCmdReader.GetString(0);
                multi_user_upgrade_struct_data.DeviceName = DatabaseCmdReader.GetString(1);
                multi_user_upgrade_struct_data.FirmwareDownloadFlag = DatabaseCmdReader.GetInt32(2);
                multi_user_upgrade_struct_data.FirmwareDownloadState = DatabaseCmdReader.GetInt32(3);
                multi_user_upgrade_struct_data.DownloadVersion = DatabaseCmdReader.GetString(4);
                multi_user_upgrade_struct_data.DownloadPath = DatabaseCmdReader.GetString(5);
                multi_user_upgrade_struct_data.LatestVersion = DatabaseCmdReader.GetString(6);
                multi_user_upgrade_struct_data.Firmware1_CRC = DatabaseCmdReader.GetString(7);
                multi_user_upgrade_struct_data.Firmware2_CRC = DatabaseCmdReader.GetString(8);
                multi_user_upgrade_struct_data.Firmware3_CRC = DatabaseCmdReader.GetString(9);

                multi_user_upgrade_list.Add(multi_user_upgrade_struct_data);
                n_result++;
            }
            DatabaseCmdReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            n_result = 0;
        }

        return n_result;
    }

    //查询用户名和设备名的设备升级信息
    //返回值：查询到的行数，0为失败或无结果
    public int queryMultiUserUpgrade(string user_name, string device_name, ref MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // Returns 1 when the user's row for that device was found and 0 otherwise; because of the
        // primary key, the loop below runs at most once.
        int n_result = 0;

        if (DatabaseConnection == null)
        {
            return n_result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return n_result;
        }
        
        MySqlCommand DatabaseCmd = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName", DatabaseConnection);
        DatabaseCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        DatabaseCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;
        try
        {
            MySqlDataReader DatabaseCmdReader = DatabaseCmd.ExecuteReader();
            while (DatabaseCmdReader.Read() == true)
            {
                // Values are written into the caller's existing object, which must not be null.
                // When no row matches, the object is left as it was, so the return value, not the
                // object, tells whether data was found.
                multi_user_upgrade_struct_data.UserName = DatabaseCmdReader.GetString(0);
                multi_user_upgrade_struct_data.DeviceName = DatabaseCmdReader.GetString(1);
                multi_user_upgrade_struct_data.FirmwareDownloadFlag = DatabaseCmdReader.GetInt32(2);
                multi_user_upgrade_struct_data.FirmwareDownloadState = DatabaseCmdReader.GetInt32(3);
                multi_user_upgrade_struct_data.DownloadVersion = DatabaseCmdReader.GetString(4);
                multi_user_upgrade_struct_data.DownloadPath = DatabaseCmdReader.GetString(5);
                multi_user_upgrade_struct_data.LatestVersion = DatabaseCmdReader.GetString(6);
                multi_user_upgrade_struct_data.Firmware1_CRC = DatabaseCmdReader.GetString(7);
                multi_user_upgrade_struct_data.Firmware2_CRC = DatabaseCmdReader.GetString(8);
                multi_user_upgrade_struct_data.Firmware3_CRC = DatabaseCmdReader.GetString(9);

                n_result++;
            }
            DatabaseCmdReader.Close();
        }
        catch (MySqlException ex)
        {
            // The error is logged and the count is forced to 0, so an error and a missing row give
            // the same result.
            printfDatabaseErrorDiary(ex.ToString());
            n_result = 0;
        }

        return n_result;
    }
}

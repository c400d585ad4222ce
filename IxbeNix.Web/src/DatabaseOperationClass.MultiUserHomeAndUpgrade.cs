using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Web;
using MySql.Data.MySqlClient;

/*
This class contains database operation methods.
*/

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Returns 0 on success, 1 when there is no open connection or the data is null, 2 when the
    /// insert did not affect exactly one row, and 3 when the database throws.
    /// </summary>
    public Byte addMultiUserHome(MultiUserHomeClass multi_user_home_struct_data)
    {
        Byte result = 1; // must connect database first.

        if (DatabaseConnection == null)
            return result;
        // A closed connection is dropped and set to null, so every later call stops at the null
        // check until a new connection is assigned.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (multi_user_home_struct_data != null)
        {
            MySqlCommand MySqlCmd = new MySqlCommand("insert into multi_user_home_table (user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index) value(@UserName,@Altert,@CenterID,@CenterName,@AudioPath,@HomeColum,@EnableSound,@SortStatus,@SortFlag,@BatchUpgradeStatus,@UpFirmwareVersion,@UpFirmwareType,@UpFirmwareIndex)", DatabaseConnection);

            // assign @UserName parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
            // assign @Altert parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
            // assign @CenterID parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
            // assign @CenterName parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
            // assign @AudioPath parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
            // assign @HomeColum parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
            // assign @EnableSound parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
            // assign @SortStatus parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
            // assign @SortFlag parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
            // assign @BatchUpgradeStatus parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
            // assign @UpFirmwareVersion parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
            // assign @UpFirmwareType parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
            // assign @UpFirmwareIndex parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;

            try
            {
                // Any row count other than 1 is treated as failure.
                if (MySqlCmd.ExecuteNonQuery() == 1)
                    result = 0;     // successful
                else
                    result = 2;     // insert data error.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                // The full exception text goes to the error diary, and the caller only sees code
                // 3.
                result = 3;
            }
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// Returns the number of deleted rows. A return of 0 covers no connection, an empty name, no
    /// match and a database error alike.
    /// </summary>
    public int deleteMultiUserHome(string user_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Only the empty string is excluded. A null name still reaches the command.
        if (user_name != "")
        {
            MySqlCommand MySqlCmd = new MySqlCommand("delete from multi_user_home_table where user_name = @UserName", DatabaseConnection);

            // assign @UserName parameter value of multi_user_home_table.
            MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                result = MySqlCmd.ExecuteNonQuery();    // if return 1, must be have one record deleted. result represent that how many data will be deleted.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 0;
            }
        }

        return result;      // return n: n > 0 successful.
    }

    /// <summary>
    /// Returns the number of rows updated. A value greater than 0 means success.
    /// </summary>
    public int modifyMultiUserHome(string user_name, MultiUserHomeClass multi_user_home_struct_data)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (user_name != null && multi_user_home_struct_data != null)
        {
            try
            {
                // @UserName sets the new name and @UserName0 finds the old one, so a record can be
                // renamed. Passing the same name in both keeps the key unchanged.
                MySqlCommand MySqlCmd = new MySqlCommand("update multi_user_home_table set user_name = @UserName, altert = @Altert, center_id = @CenterID, center_name = @CenterName, audio_path = @AudioPath, home_colum = @HomeColum, enable_sound = @EnableSound, sort_status = @SortStatus, sort_flag = @SortFlag, batch_upgrade_status = @BatchUpgradeStatus, up_firmware_version = @UpFirmwareVersion, up_firmware_type = @UpFirmwareType, up_firmware_index = @UpFirmwareIndex where user_name = @UserName0", DatabaseConnection);

                // assign @UserName parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
                // assign @Altert parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
                // assign @CenterID parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
                // assign @CenterName parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
                // assign @AudioPath parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
                // assign @HomeColum parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
                // assign @EnableSound parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
                // assign @SortStatus parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
                // assign @SortFlag parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
                // assign @BatchUpgradeStatus parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
                // assign @UpFirmwareVersion parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
                // assign @UpFirmwareType parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
                // assign @UpFirmwareIndex parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;
                // assign @UserName0 parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                // The result is the number of rows changed. It is 0 when no row has the old name
                // or when the database fails, so the caller cannot tell these apart.
                result = MySqlCmd.ExecuteNonQuery();            // return number of rows effect.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 0;
            }
        }

        return result;              // return n: n > 0 successful.
    }

    /// <summary>
    /// Rows are appended to the list the caller passes in. The list is not cleared, and the result
    /// counts only the rows added by this call.
    /// </summary>
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list)
    {
        int result = 0;
        MultiUserHomeClass multi_user_home_struct_data = null;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        MySqlCommand MySqlCmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table", DatabaseConnection);

        MySqlDataReader MySqlDataRd = null;
        try
        {
            // One connection can have only one open reader. It must be closed before another
            // command runs on the same connection.
            MySqlDataRd = MySqlCmd.ExecuteReader();
            while (MySqlDataRd.Read())
            {
                multi_user_home_struct_data = new MultiUserHomeClass();

                // get one user data: user name, altert, center id, center name, audio path, home colum, enable sound, sort status, sort flag, batch upgrade status, upgrade firmware type and firmware index.
                multi_user_home_struct_data.UserName = MySqlDataRd.GetString(0);
                // The reads go by column position, so they must follow the order of the select
                // list.
                multi_user_home_struct_data.Altert = MySqlDataRd.GetInt32(1);
                multi_user_home_struct_data.CenterID = MySqlDataRd.GetString(2);
                multi_user_home_struct_data.CenterName = MySqlDataRd.GetString(3);
                multi_user_home_struct_data.AudioPath = MySqlDataRd.GetString(4);
                multi_user_home_struct_data.HomeColum = MySqlDataRd.GetInt32(5);
                // The enable_sound column is read as an unsigned byte, matching the UByte
                // parameter used when writing it.
                multi_user_home_struct_data.EnableSound = MySqlDataRd.GetByte(6);
                multi_user_home_struct_data.SortStatus = MySqlDataRd.GetString(7);
                multi_user_home_struct_data.SortFlag = MySqlDataRd.GetString(8);
                multi_user_home_struct_data.BatchUpgradeStatus = MySqlDataRd.GetString(9);
                multi_user_home_struct_data.UpFirmwareVersion = MySqlDataRd.GetString(10);
                multi_user_home_struct_data.UpFirmwareType = MySqlDataRd.GetString(11);
                multi_user_home_struct_data.UpFirmwareIndex = MySqlDataRd.GetInt32(12);

                // add record in multi_user_home_list list.
                multi_user_home_list.Add(multi_user_home_struct_data);

                result++;       // query one record.
            }

            MySqlDataRd.Close();
        }
        catch (MySqlException database_error)
        {
            printfDatabaseErrorDiary(database_error.ToString());
            // Rows read before an error stay in the list even though the result is reset to 0.
            result = 0;
        }
        finally
        {
            if (MySqlDataRd != null)
                MySqlDataRd.Close();
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// The caller must pass an object that is not null, because its fields are filled in place.
    /// When no row matches, the object keeps its old values and 0 is returned.
    /// </summary>
    public int queryMultiUserHome(string user_name, ref MultiUserHomeClass multi_user_home_struct_data)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (user_name != null)
        {
            MySqlDataReader MySqlDataRd = null;
            try
            {
                MySqlCommand MySqlCmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table where user_name = @UserName", DatabaseConnection);

                // assign @UserName parameter value of multi_user_home_table.
                MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

                MySqlDataRd = MySqlCmd.ExecuteReader();
                // Only the first matching row is read, so the result is at most 1.
                if (MySqlDataRd.Read())
                {
                    // get one user data: user name, altert, center id, center name, audio path, home colum, enable sound, sort status, sort flag, batch upgrade status, upgrade firmware type and firmware index.
                    multi_user_home_struct_data.UserName = MySqlDataRd.GetString(0);
                    multi_user_home_struct_data.Altert = MySqlDataRd.GetInt32(1);
                    multi_user_home_struct_data.CenterID = MySqlDataRd.GetString(2);
                    multi_user_home_struct_data.CenterName = MySqlDataRd.GetString(3);
                    multi_user_home_struct_data.AudioPath = MySqlDataRd.GetString(4);
                    multi_user_home_struct_data.HomeColum = MySqlDataRd.GetInt32(5);
                    multi_user_home_struct_data.EnableSound = MySqlDataRd.GetByte(6);
                    multi_user_home_struct_data.SortStatus = MySqlDataRd.GetString(7);
                    multi_user_home_struct_data.SortFlag = MySqlDataRd.GetString(8);
                    multi_user_home_struct_data.BatchUpgradeStatus = MySqlDataRd.GetString(9);
                    multi_user_home_struct_data.UpFirmwareVersion = MySqlDataRd.GetString(10);
                    multi_user_home_struct_data.UpFirmwareType = MySqlDataRd.GetString(11);
                    multi_user_home_struct_data.UpFirmwareIndex = MySqlDataRd.GetInt32(12);
                    result++;       // query one record.
                }

                MySqlDataRd.Close();
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 0;
            }
            finally
            {
                if (MySqlDataRd != null)
                    MySqlDataRd.Close();
            }
        }

        return result;   // return n: n > 0 successful.
    }

    /// <summary>
    /// Same as the unfiltered query, but ordered by one column in the requested direction.
    /// </summary>
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list, string attributes, string arrange_strings)
    {
        int result = 0;
        MultiUserHomeClass multi_user_home_struct_data = null;

        // Any value not in this list returns 0 before the connection is touched, so a bad sort
        // column looks the same as an empty table.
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
                return result;
        }

        // Mixed case such as "Asc" is not accepted and also returns 0.
        switch (arrange_strings)
        {
            case "ASC":
            case "DESC":
            case "asc":
            case "desc":
                break;
            default:
                return result;
        }

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A column name and a sort direction cannot be passed as command parameters, so both are
        // joined into the text. The two switches above limit them to the listed column names and
        // to ASC or DESC in all upper or all lower case.
        MySqlCommand MySqlCmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table order by " + attributes + " " + arrange_strings, DatabaseConnection);
        MySqlDataReader MySqlDataRd = null;

        try
        {
            MySqlDataRd = MySqlCmd.ExecuteReader();
            while (MySqlDataRd.Read())
            {
                multi_user_home_struct_data = new MultiUserHomeClass();

                // get one user data: user name, altert, center id, center name, audio path, home colum, enable sound, sort status, sort flag, batch upgrade status, upgrade firmware type and firmware index.
                multi_user_home_struct_data.UserName = MySqlDataRd.GetString(0);
                multi_user_home_struct_data.Altert = MySqlDataRd.GetInt32(1);
                multi_user_home_struct_data.CenterID = MySqlDataRd.GetString(2);
                multi_user_home_struct_data.CenterName = MySqlDataRd.GetString(3);
                multi_user_home_struct_data.AudioPath = MySqlDataRd.GetString(4);
                multi_user_home_struct_data.HomeColum = MySqlDataRd.GetInt32(5);
                multi_user_home_struct_data.EnableSound = MySqlDataRd.GetByte(6);
                multi_user_home_struct_data.SortStatus = MySqlDataRd.GetString(7);
                multi_user_home_struct_data.SortFlag = MySqlDataRd.GetString(8);
                multi_user_home_struct_data.BatchUpgradeStatus = MySqlDataRd.GetString(9);
                multi_user_home_struct_data.UpFirmwareVersion = MySqlDataRd.GetString(10);
                multi_user_home_struct_data.UpFirmwareType = MySqlDataRd.GetString(11);
                multi_user_home_struct_data.UpFirmwareIndex = MySqlDataRd.GetInt32(12);

                // add record in multi_user_home_list list.
                multi_user_home_list.Add(multi_user_home_struct_data);

                result++;       // query one record.
            }

            MySqlDataRd.Close();
        }
        catch (MySqlException database_error)
        {
            printfDatabaseErrorDiary(database_error.ToString());
            result = 0;
        }
        finally
        {
            if (MySqlDataRd != null)
                MySqlDataRd.Close();
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// Returns 1 when there is no connection, so a caller that treats any value other than 2 as
    /// success must check the connection first.
    /// </summary>
    public Byte createMultiUserUpgradeTable()
    {
        Byte result = 1;      // must connect database first.

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The primary key is the pair of user name and device name, so one user can have one row
        // per device.
        MySqlCommand MySqlCmd = new MySqlCommand("create table multi_user_upgrade_table(user_name varchar(64), device_name varchar(32), firmware_download_flag int, firmware_download_state int, download_version varchar(64), download_path varchar(150), latest_version varchar(64), firmware1_crc varchar(32), firmware2_crc varchar(32), firmware3_crc varchar(32), primary key(user_name, device_name))", DatabaseConnection);

        try
        {
            // For a create table statement the affected row count is normally 0, so success shows
            // as 0.
            result = (Byte)MySqlCmd.ExecuteNonQuery();      // return number of affect rows.
        }
        catch (MySqlException database_error)
        {
            printfDatabaseErrorDiary(database_error.ToString());
            // Creating a table that already exists throws, so this also returns 2. Check with
            // isMultiUserUpgradeTable first.
            result = 2;
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// Returns 0 when the table exists, 1 when there is no connection or no such table, and 2 on a
    /// database error.
    /// </summary>
    public Byte isMultiUserUpgradeTable()
    {
        Byte result = 1;      // must connect database first.

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // In LIKE the underscore matches any single character, so the exact name is compared again
        // below.
        MySqlCommand MySqlCmd = new MySqlCommand("show tables like 'multi_user_upgrade_table'", DatabaseConnection);

        try
        {
            MySqlDataReader MySqlDataRd = MySqlCmd.ExecuteReader();
            // True only when a row is returned and its first column is exactly the table name.
            // Otherwise the result stays 1, which is the same code as no connection.
            if (MySqlDataRd.Read() && !MySqlDataRd.IsDBNull(0) && MySqlDataRd.GetString(0) == "multi_user_upgrade_table")
                result = 0;         // table exist.
            MySqlDataRd.Close();
        }
        catch (MySqlException database_error)
        {
            printfDatabaseErrorDiary(database_error.ToString());
            result = 2;         // error happen.
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// Uses the same codes as addMultiUserHome. A duplicate pair of user name and device name
    /// throws on the primary key and returns 3.
    /// </summary>
    public Byte addMultiUserUpgrade(MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        Byte result = 1;                // must connect database first.

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null record skips the insert and keeps result 1.
        if (multi_user_upgrade_struct_data != null)
        {
            MySqlCommand MySqlCmd = new MySqlCommand("insert into multi_user_upgrade_table (user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc) value(@UserName,@DeviceName,@FirmwareDownloadFlag,@FirmwareDownloadState,@DownloadVersion,@DownloadPath,@LatestVersion,@Firmware1_CRC,@Firmware2_CRC,@Firmware3_CRC)", DatabaseConnection);

            // assign @UserName parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
            // assign @DeviceName parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
            // assign @FirmwareDownloadFlag parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
            // assign @FirmwareDownloadState parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
            // assign @DownloadVersion parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
            // assign @DownloadPath parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
            // assign @LatestVersion parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
            // assign @Firmware1_CRC parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
            // assign @Firmware2_CRC parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
            // assign @Firmware3_CRC parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;

            try
            {
                if (MySqlCmd.ExecuteNonQuery() == 1)
                    result = 0;             // successful
                else
                    result = 2;             // insert data error.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 3;
            }
        }

        return result;      // return n: n >= 0 successful.
    }

    /// <summary>
    /// Removes every device row of the user, unlike the two-argument overload, which removes one
    /// device.
    /// </summary>
    public int deleteMultiUserUpgrade(string user_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (user_name != "")
        {
            MySqlCommand MySqlCmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName", DatabaseConnection);

            // assign @UserName parameter value of multi_user_upgrade_table.
            MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                result = MySqlCmd.ExecuteNonQuery();    // if return n, must be have n records deleted. result represent that how many data will be deleted.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 0;
            }
        }

        return result;      // return n: n > 0 successful.
    }

    public int deleteMultiUserUpgrade(string user_name, string device_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // There is no empty-name check here. Both values go to the command as given, and only a
        // row matching both is removed.
        MySqlCommand MySqlCmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName", DatabaseConnection);

        // assign @UserName parameter value of multi_user_upgrade_table.
        MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        // assign @DeviceName parameter value of multi_user_upgrade_table.
        MySqlCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;

        try
        {
            result = MySqlCmd.ExecuteNonQuery();    // if return n, must be have n records deleted. result represent that how many data will be deleted.
        }
        catch (MySqlException database_error)
        {
            printfDatabaseErrorDiary(database_error.ToString());
            result = 0;
        }

        return result;      // return n: n > 0 successful.
    }

    /// <summary>
    /// Returns the number of rows updated. A value greater than 0 means success.
    /// </summary>
    public int modifyMultiUserUpgrade(string user_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null name or record returns 0 without touching the table.
        if (user_name != null && multi_user_upgrade_struct_data != null)
        {
            try
            {
                // The match uses the user name and the record's device name, so only that device's
                // row gets the flags, versions and CRC values.
                MySqlCommand MySqlCmd = new MySqlCommand("update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName", DatabaseConnection);

                // assign @UserName parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                // assign @DeviceName parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                // assign @FirmwareDownloadFlag parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                // assign @FirmwareDownloadState parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                // assign @DownloadVersion parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                // assign @DownloadPath parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                // assign @LatestVersion parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                // assign @Firmware1_CRC parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                // assign @Firmware2_CRC parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                // assign @Firmware3_CRC parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                // assign @UserName0 parameter value of multi_user_upgrade_table.
                MySqlCmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                // The result is the number of rows changed. It is 0 on no match or on error.
                result = MySqlCmd.ExecuteNonQuery();            // return number of rows effect.
            }
            catch (MySqlException database_error)
            {
                printfDatabaseErrorDiary(database_error.ToString());
                result = 0;
            }
        }

        return result;          // return n: n > 0 successful.
    }
}

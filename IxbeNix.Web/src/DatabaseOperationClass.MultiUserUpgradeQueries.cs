/*
 * Reads and updates rows of multi_user_upgrade_table over the DatabaseConnection shared by this
 * partial class. Each row holds a user and device name, a firmware download flag and state,
 * download and latest version strings, a download path and three CRC strings. Every method first
 * checks the connection. If it is null, or present but Closed, the method returns 0 without
 * running SQL. In the Closed case it also sets the field to null, so later calls on this instance
 * take the null branch until the field is assigned again. Values are bound as typed parameters,
 * and a MySqlException is logged through printfDatabaseErrorDiary and reported as 0.
 */
using System;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.DirectoryServices;
using System.Management;

public partial class DatabaseOperationClass
{
    #region multi_user_upgrade_table
    /// <summary>
    /// Updates every row whose user_name and device_name equal the two arguments, writing all ten
    /// columns from the object, including the two name columns themselves. Returns the affected-row
    /// count from ExecuteNonQuery. It returns 0 for a null or closed connection, null data, no
    /// matching row or a MySqlException, so a caller cannot tell these cases apart.
    /// </summary>
    public int modifyMultiUserUpgrade(string user_name, string device_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        int result = 0;

        if (DatabaseConnection != null)
        {
            // A connection that exists but reports Closed is closed again and discarded, so this
            // instance runs no further SQL until DatabaseConnection is set again.
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return result;
            }
        }
        else
        {
            return result;
        }
        // With null data the method never touches the database and falls through to return 0.
        if (multi_user_upgrade_struct_data != null)
        {
            try
            {
                // Two sets of name parameters are needed. @UserName and @DeviceName carry the new
                // values from the object, and @UserName0 and @DeviceName0 locate the row. For
                // example, with user_name "u1", device_name "d1" and an object whose DeviceName is
                // "d2", the u1/d1 row becomes u1/d2. A later lookup with "d1" then finds nothing.
                string sql1 = "update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName0";
                MySqlCommand cmdsql1 = new MySqlCommand(sql1, this.DatabaseConnection);

                // The declared sizes are 64 for user name and versions, 32 for device name and
                // CRCs, and 150 for path. The same sizes recur in every query overload below, so a
                // column width change has to be carried to each.
                cmdsql1.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                cmdsql1.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                cmdsql1.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                cmdsql1.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                cmdsql1.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                cmdsql1.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                cmdsql1.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                cmdsql1.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                cmdsql1.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                cmdsql1.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                cmdsql1.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                cmdsql1.Parameters.Add("@DeviceName0", MySqlDbType.VarChar, 32).Value = device_name;

                // Only MySqlException is caught below; any other exception thrown here leaves the
                // method to the caller.
                result = cmdsql1.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                // The failure result is 0, the same value as a successful update that matched no
                // row.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Appends every row of the table to the caller's list and returns how many rows this call
    /// added. The list is never cleared or reassigned, so it must be non-null and may already hold
    /// earlier entries. A NullReferenceException from Add is not caught.
    /// </summary>
    public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        int result_count = 0;
        MultiUserUpgradeClass temp_tmulti_user_upgrade = null;

        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return result_count;
            }
        }
        else
        {
            return result_count;
        }
        {
            // There is no ORDER BY, so the order of appended entries is whatever the server
            // returns.
            string sql1 = "select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table";
            MySqlCommand cmdsql1 = new MySqlCommand(sql1, this.DatabaseConnection);
            try
            {
                // The reader is in a using block, so it is closed even if anything other than a
                // MySqlException is thrown. GetString and GetInt32 throw on SQL NULL, so every
                // selected column has to be non-null.
                using (MySqlDataReader rows = cmdsql1.ExecuteReader())
                {
                while (rows.Read())
                {
                    // A fresh object is created per row so each list entry is independent; reusing
                    // one instance would leave every entry pointing at the last row.
                    temp_tmulti_user_upgrade = new MultiUserUpgradeClass();
                    temp_tmulti_user_upgrade.UserName = rows.GetString(0);
                    temp_tmulti_user_upgrade.DeviceName = rows.GetString(1);
                    temp_tmulti_user_upgrade.FirmwareDownloadFlag = rows.GetInt32(2);
                    temp_tmulti_user_upgrade.FirmwareDownloadState = rows.GetInt32(3);
                    temp_tmulti_user_upgrade.DownloadVersion = rows.GetString(4);
                    temp_tmulti_user_upgrade.DownloadPath = rows.GetString(5);
                    temp_tmulti_user_upgrade.LatestVersion = rows.GetString(6);
                    temp_tmulti_user_upgrade.Firmware1_CRC = rows.GetString(7);
                    temp_tmulti_user_upgrade.Firmware2_CRC = rows.GetString(8);
                    temp_tmulti_user_upgrade.Firmware3_CRC = rows.GetString(9);

                    multi_user_upgrade_list.Add(temp_tmulti_user_upgrade);
                    result_count++;
                }
                rows.Close();
                }
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                // Rows read before the error stay in the list while the count is reset to 0. A
                // caller should not assume an empty list when 0 comes back.
                result_count = 0;
            }
        }
        return result_count;
    }
    /// <summary>
    /// Same as the overload above, but limited to rows whose user_name equals the argument, which
    /// gives every device of one user. It appends to the caller's list and returns the number of
    /// rows added.
    /// </summary>
    public int queryMultiUserUpgrade(string user_name, ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        int result_count = 0;
        MultiUserUpgradeClass temp_tmulti_user_upgrade = null;

        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return result_count;
            }
        }
        else
        {
            return result_count;
        }
        {
            // The column order in this select must match the GetString and GetInt32 indexes 0 to 9
            // used in the loop below.
            string sql1 = "select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName";
            MySqlCommand cmdsql1 = new MySqlCommand(sql1, this.DatabaseConnection);
            cmdsql1.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                using (MySqlDataReader rows = cmdsql1.ExecuteReader())
                {
                while (rows.Read())
                {
                    temp_tmulti_user_upgrade = new MultiUserUpgradeClass();
                    temp_tmulti_user_upgrade.UserName = rows.GetString(0);
                    temp_tmulti_user_upgrade.DeviceName = rows.GetString(1);
                    temp_tmulti_user_upgrade.FirmwareDownloadFlag = rows.GetInt32(2);
                    temp_tmulti_user_upgrade.FirmwareDownloadState = rows.GetInt32(3);
                    temp_tmulti_user_upgrade.DownloadVersion = rows.GetString(4);
                    temp_tmulti_user_upgrade.DownloadPath = rows.GetString(5);
                    temp_tmulti_user_upgrade.LatestVersion = rows.GetString(6);
                    temp_tmulti_user_upgrade.Firmware1_CRC = rows.GetString(7);
                    temp_tmulti_user_upgrade.Firmware2_CRC = rows.GetString(8);
                    temp_tmulti_user_upgrade.Firmware3_CRC = rows.GetString(9);

                    multi_user_upgrade_list.Add(temp_tmulti_user_upgrade);
                    result_count++;
                }
                rows.Close();
                }
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                result_count = 0;
            }
        }
        return result_count;
    }
    /// <summary>
    /// Fills a caller-supplied object with the row for one user and device; the method never
    /// allocates the object, so it must be non-null. When no row matches, the object is left
    /// untouched and 0 is returned.
    /// </summary>
    public int queryMultiUserUpgrade(string user_name, string device_name, ref MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        int result_count = 0;

        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return result_count;
            }
        }
        else
        {
            return result_count;
        }
        {
            string sql1 = "select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName";
            MySqlCommand cmdsql1 = new MySqlCommand(sql1, this.DatabaseConnection);
            cmdsql1.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            cmdsql1.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;

            try
            {
                using (MySqlDataReader rows = cmdsql1.ExecuteReader())
                {
                // Each matching row overwrites the same object, so the last row read wins, while
                // the count still includes every match. For example, two matching rows give a
                // return of 2, and the object holds the second row.
                while (rows.Read())
                {
                    multi_user_upgrade_struct_data.UserName = rows.GetString(0);
                    multi_user_upgrade_struct_data.DeviceName = rows.GetString(1);
                    multi_user_upgrade_struct_data.FirmwareDownloadFlag = rows.GetInt32(2);
                    multi_user_upgrade_struct_data.FirmwareDownloadState = rows.GetInt32(3);
                    multi_user_upgrade_struct_data.DownloadVersion = rows.GetString(4);
                    multi_user_upgrade_struct_data.DownloadPath = rows.GetString(5);
                    multi_user_upgrade_struct_data.LatestVersion = rows.GetString(6);
                    multi_user_upgrade_struct_data.Firmware1_CRC = rows.GetString(7);
                    multi_user_upgrade_struct_data.Firmware2_CRC = rows.GetString(8);
                    multi_user_upgrade_struct_data.Firmware3_CRC = rows.GetString(9);

                    result_count++;
                }
                rows.Close();
                }
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                // On an error in the middle of reading, the object may already hold some or all
                // fields of a row even though 0 is returned.
                result_count = 0;
            }
        }
        return result_count;
    }
    /// <summary>
    /// Generic filter: attribute_name must be exactly one of the ten column names, lower case, and
    /// query_data is the value as text. Matching rows are appended to the caller's list, and the
    /// number added is returned. Any other attribute_name returns 0 with no database access.
    /// </summary>
    public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list, string attribute_name, string query_data)
    {
        int result_count = 0;
        MultiUserUpgradeClass temp_tmulti_user_upgrade = null;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return result_count;
            }
        }
        else
        {
            return result_count;
        }
        // The column name is concatenated into the SQL text because a column name cannot be a
        // parameter. This switch limits it to the known columns before any SQL is built.
        switch (attribute_name)
        {
            case "user_name":
            case "device_name":
            case "firmware_download_flag":
            case "firmware_download_state":
            case "download_version":
            case "download_path":
            case "latest_version":
            case "firmware1_crc":
            case "firmware2_crc":
            case "firmware3_crc":
                {
                    string sql1 = "select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where " + attribute_name + " = @Data";
                    MySqlCommand cmdsql1 = new MySqlCommand(sql1, this.DatabaseConnection);
                    // The parameter type and size are chosen per column so the comparison uses the
                    // column's own type. The default branch cannot be reached because the outer
                    // switch already restricts attribute_name.
                    switch (attribute_name)
                    {
                        case "user_name":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                            break;
                        case "device_name":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
                            break;
                        case "firmware_download_flag":
                        case "firmware_download_state":
                            // For the two integer columns the text is converted first. "3" becomes
                            // 3, while non-numeric text throws FormatException and out-of-range
                            // text throws OverflowException. Both are thrown outside the try and
                            // are not MySqlException, so they reach the caller, and a null string
                            // converts to 0.
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.Int32).Value = Convert.ToInt32(query_data);
                            break;
                        case "download_version":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                            break;
                        case "download_path":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 150).Value = query_data;
                            break;
                        case "latest_version":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                            break;
                        case "firmware1_crc":
                        case "firmware2_crc":
                        case "firmware3_crc":
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
                            break;
                        default:
                            cmdsql1.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                            break;
                    }
                    try
                    {
                        // The row-reading loop is the same as in the other list overloads: a new
                        // object per row, appended without clearing the list, with partial results
                        // kept on error.
                        using (MySqlDataReader rows = cmdsql1.ExecuteReader())
                        {
                        while (rows.Read())
                        {
                            temp_tmulti_user_upgrade = new MultiUserUpgradeClass();
                            temp_tmulti_user_upgrade.UserName = rows.GetString(0);
                            temp_tmulti_user_upgrade.DeviceName = rows.GetString(1);
                            temp_tmulti_user_upgrade.FirmwareDownloadFlag = rows.GetInt32(2);
                            temp_tmulti_user_upgrade.FirmwareDownloadState = rows.GetInt32(3);
                            temp_tmulti_user_upgrade.DownloadVersion = rows.GetString(4);
                            temp_tmulti_user_upgrade.DownloadPath = rows.GetString(5);
                            temp_tmulti_user_upgrade.LatestVersion = rows.GetString(6);
                            temp_tmulti_user_upgrade.Firmware1_CRC = rows.GetString(7);
                            temp_tmulti_user_upgrade.Firmware2_CRC = rows.GetString(8);
                            temp_tmulti_user_upgrade.Firmware3_CRC = rows.GetString(9);

                            multi_user_upgrade_list.Add(temp_tmulti_user_upgrade);
                            result_count++;
                        }
                        rows.Close();
                        }
                    }
                    catch (MySqlException ex)
                    {
                        this.printfDatabaseErrorDiary(ex.ToString());
                        // As in the other list overloads, entries already appended remain in the
                        // list after the count is reset.
                        result_count = 0;
                    }
                    break;
                }
            // An unrecognised attribute name, including a differently cased column name, ends up
            // here and the method returns 0 with the list unchanged.
            default:
                {
                    break;
                }
        }
        return result_count;
    }
    #endregion
}

/*
 * Reads and rewrites rows of multi_user_upgrade_table, and reads single device parameter values
 * from per-device tables, all over the DatabaseConnection shared by this partial class. Every
 * method first checks that connection. A null connection returns 0 at once, and a closed one is
 * closed again and set to null, so later calls on this instance also take the null exit until
 * something reassigns it. Each method then runs one parameterized MySQL command and maps the rows
 * column by column into MultiUserUpgradeClass objects or a string. It returns an affected-row or
 * read-row count. A MySqlException is logged through printfDatabaseErrorDiary and turned into a 0
 * result, while any other exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;
using MSMCommon.Model;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Overwrites every column, user_name included, of the row whose user_name equals the
    /// argument and whose device_name is the record's. Returns the count from ExecuteNonQuery,
    /// or 0 when the connection is missing or closed, an argument is null, or MySQL reports an
    /// error.
    /// </summary>
    public int modifyMultiUserUpgrade(string user_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        int result_data = 0;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Dropping the reference means that every later call on this object returns 0 from the
            // null check above, instead of issuing commands on a connection known to be closed;
            // the same two steps recur in each method of this file.
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }
        // Both arguments are checked only for null. An empty user_name still runs the update,
        // which then matches only a row whose user_name is empty.
        if ((user_name != null) && (multi_user_upgrade_struct_data != null))
        {
            try
            {
                /* 创建数据库命令对象 */
                MySqlCommand update_multi_user_upgrade_table_command = new MySqlCommand("update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName", this.DatabaseConnection);
                // The WHERE clause reuses this same @DeviceName parameter as the SET clause, so
                // this overload can only touch a row whose device name already equals the
                // record's, and it can never change device_name; the three-argument overload takes
                // the old device name separately for that.
                update_multi_user_upgrade_table_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                update_multi_user_upgrade_table_command.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                update_multi_user_upgrade_table_command.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                update_multi_user_upgrade_table_command.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                update_multi_user_upgrade_table_command.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                update_multi_user_upgrade_table_command.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                update_multi_user_upgrade_table_command.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                // @UserName0 is the lookup key taken from the argument, while @UserName is the new
                // value taken from the record, so differing values rename the row: argument "a"
                // with record UserName "b" moves the matching row's user_name from "a" to "b".
                update_multi_user_upgrade_table_command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                /* 返回受影响行数 */
                result_data = update_multi_user_upgrade_table_command.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                // The method then reports 0, the same value as an update that matched no row, so a
                // caller cannot tell an error from a missing row by the return value alone; only
                // the diary shows the difference.
                printfDatabaseErrorDiary(err.ToString());
                result_data = 0;
            }
        }

        /* 结果 */
        return result_data;
    }

    /* 修改远程升级表相关信息 */
    /* user_name为用户登录名，device_name为产品名称，multi_user_upgrade_struct_data为远程升级结构体，内含数据发生改变，故需主动查询修改 */
    public int modifyMultiUserUpgrade(string user_name, string device_name, MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // The row is located by the separate user_name and device_name arguments, bound as
        // @UserName0 and @DeviceName0, so both key columns can be rewritten from the record in one
        // statement.
        int result_data = 0;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }
        // Only the record is null-checked here; the two key arguments are bound as given, and a
        // null record skips the update and returns 0.
        if (multi_user_upgrade_struct_data != null)
        {
            try
            {
                /* 创建数据库命令对象 */
                MySqlCommand update_multi_user_upgrade_table_command = new MySqlCommand("update multi_user_upgrade_table set user_name = @UserName, device_name = @DeviceName, firmware_download_flag = @FirmwareDownloadFlag, firmware_download_state = @FirmwareDownloadState, download_version = @DownloadVersion, download_path = @DownloadPath, latest_version = @LatestVersion, firmware1_crc = @Firmware1_CRC, firmware2_crc = @Firmware2_CRC, firmware3_crc = @Firmware3_CRC where user_name = @UserName0 and device_name = @DeviceName0", this.DatabaseConnection);
                update_multi_user_upgrade_table_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
                update_multi_user_upgrade_table_command.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
                update_multi_user_upgrade_table_command.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
                update_multi_user_upgrade_table_command.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
                update_multi_user_upgrade_table_command.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
                update_multi_user_upgrade_table_command.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
                update_multi_user_upgrade_table_command.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
                update_multi_user_upgrade_table_command.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
                update_multi_user_upgrade_table_command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                // Example: user_name "u1", device_name "d1" and a record whose DeviceName is "d2"
                // move the (u1, d1) row to the record's user name and "d2"; if no (u1, d1) row
                // exists, nothing is changed.
                update_multi_user_upgrade_table_command.Parameters.Add("@DeviceName0", MySqlDbType.VarChar, 32).Value = device_name;
                /* 返回受影响行数 */
                result_data = update_multi_user_upgrade_table_command.ExecuteNonQuery();
            }
            catch (MySqlException err)
            {
                printfDatabaseErrorDiary(err.ToString());
                result_data = 0;
            }
        }

        /* 结果 */
        return result_data;
    }

    /* 查询整张Multi_User_Upgrade表信息 */
    /* 成功返回查询的数据总数 */
    /* 失败返回0 */
    public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        // Counts only the rows appended in this call. The list is not cleared first, so entries
        // from earlier calls stay ahead of the new ones, and it must be non-null or the first Add
        // throws outside the MySqlException catch.
        int result_data = 0;
        MultiUserUpgradeClass multi_user_upgrade_data = null;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null) 
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed) 
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }
        /* 创建数据库命令对象 */
        MySqlCommand get_multi_user_upgrade_table_command = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table", this.DatabaseConnection);

        // Declared before the try so that the finally block can still close a reader that was
        // opened before an exception was thrown.
        MySqlDataReader data_reader = null;
        try
        {
            /* 执行数据查询 */
            data_reader = get_multi_user_upgrade_table_command.ExecuteReader();
            /* 逐行遍历 */
            while (data_reader.Read())
            {
                // A new object is made for each row; reusing one instance would leave every list
                // entry pointing at the same object, holding the last row's values.
                multi_user_upgrade_data = new MultiUserUpgradeClass();

                /* 获取具体数据 */
                multi_user_upgrade_data.UserName = data_reader.GetString(0);
                // Ordinals 0 to 9 follow the order of the select list above, so reordering or
                // extending that list requires changing these indexes, here and in the other query
                // overloads.
                multi_user_upgrade_data.DeviceName = data_reader.GetString(1);
                multi_user_upgrade_data.FirmwareDownloadFlag = data_reader.GetInt32(2);
                multi_user_upgrade_data.FirmwareDownloadState = data_reader.GetInt32(3);
                multi_user_upgrade_data.DownloadVersion = data_reader.GetString(4);
                multi_user_upgrade_data.DownloadPath = data_reader.GetString(5);
                multi_user_upgrade_data.LatestVersion = data_reader.GetString(6);
                multi_user_upgrade_data.Firmware1_CRC = data_reader.GetString(7);
                multi_user_upgrade_data.Firmware2_CRC = data_reader.GetString(8);
                multi_user_upgrade_data.Firmware3_CRC = data_reader.GetString(9);

                /* 添加到列表 */
                multi_user_upgrade_list.Add(multi_user_upgrade_data);

                /* 计数查询个数 */
                result_data++;
            }

            /* 释放 */
            data_reader.Close();
        }
        catch (MySqlException err)
        {
            // The count becomes 0, but any rows already appended before the error stay in the
            // caller's list, so the list length can exceed the returned value.
            printfDatabaseErrorDiary(err.ToString());
            result_data = 0;
        }
        finally
        {
            // This also runs when an exception other than MySqlException escapes, so the reader is
            // released on every exit path before the connection is used again.
            if (data_reader != null)
            {
                data_reader.Close();
            }
        }

        /* 结果 */
        return result_data;
    }

    /* 查询Multi_User_Upgrade表对应用户信息 */
    /* 成功返回查询的数据总数 */
    /* 失败返回0 */
    public int queryMultiUserUpgrade(string user_name, ref List<MultiUserUpgradeClass> multi_user_upgrade_list)
    {
        // Uses the same row mapping and list handling as the whole-table query, narrowed to one
        // user name, so a user with several rows gets one appended entry per matching row.
        int result_data = 0;
        MultiUserUpgradeClass multi_user_upgrade_data = null;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }
        /* 创建数据库命令对象 */
        MySqlCommand get_multi_user_upgrade_table_command = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName", this.DatabaseConnection);
        // The user name is bound as a parameter value rather than written into the SQL text, so
        // its content cannot change the statement.
        get_multi_user_upgrade_table_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

        MySqlDataReader data_reader = null;
        try
        {
            /* 执行数据查询 */
            data_reader = get_multi_user_upgrade_table_command.ExecuteReader();
            /* 逐行遍历 */
            while (data_reader.Read())
            {
                multi_user_upgrade_data = new MultiUserUpgradeClass();

                /* 获取具体数据 */
                multi_user_upgrade_data.UserName = data_reader.GetString(0);
                multi_user_upgrade_data.DeviceName = data_reader.GetString(1);
                multi_user_upgrade_data.FirmwareDownloadFlag = data_reader.GetInt32(2);
                multi_user_upgrade_data.FirmwareDownloadState = data_reader.GetInt32(3);
                multi_user_upgrade_data.DownloadVersion = data_reader.GetString(4);
                multi_user_upgrade_data.DownloadPath = data_reader.GetString(5);
                multi_user_upgrade_data.LatestVersion = data_reader.GetString(6);
                multi_user_upgrade_data.Firmware1_CRC = data_reader.GetString(7);
                multi_user_upgrade_data.Firmware2_CRC = data_reader.GetString(8);
                multi_user_upgrade_data.Firmware3_CRC = data_reader.GetString(9);

                /* 添加到列表 */
                multi_user_upgrade_list.Add(multi_user_upgrade_data);

                /* 计数查询个数 */
                result_data++;
            }

            /* 释放 */
            data_reader.Close();
        }
        catch (MySqlException err)
        {
            // As in the whole-table query, entries appended before the error remain in the list
            // while 0 is returned.
            printfDatabaseErrorDiary(err.ToString());
            result_data = 0;
        }
        finally
        {
            if (data_reader != null)
            {
                data_reader.Close();
            }
        }

        /* 结果 */
        return result_data;
    }
    /* 查询Multi_User_Upgrade每行信息 */
    /* 成功返回查询的数据总数 */
    /* 失败返回0 */
    public int queryMultiUserUpgrade(string user_name, string device_name, ref MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // Fills the caller's object instead of building a list, so the object passed by ref must
        // already exist. If no row matches, it keeps its earlier values and 0 is returned.
        int result_data = 0;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }
        /* 创建数据库命令对象 */
        MySqlCommand get_multi_user_upgrade_table_command = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName", this.DatabaseConnection);
        get_multi_user_upgrade_table_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        // The pair (user_name, device_name) is the lookup key, the same pair that the modify
        // overloads use in their WHERE clauses.
        get_multi_user_upgrade_table_command.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;

        MySqlDataReader data_reader = null;
        try
        {
            /* 执行数据查询 */
            data_reader = get_multi_user_upgrade_table_command.ExecuteReader();
            /* 逐行遍历 */
            while (data_reader.Read())
            {
                /* 获取具体数据 */
                multi_user_upgrade_struct_data.UserName = data_reader.GetString(0);
                // With more than one match, each row overwrites the fields set from the previous
                // one, so the last row read wins and the return value is greater than 1.
                multi_user_upgrade_struct_data.DeviceName = data_reader.GetString(1);
                multi_user_upgrade_struct_data.FirmwareDownloadFlag = data_reader.GetInt32(2);
                multi_user_upgrade_struct_data.FirmwareDownloadState = data_reader.GetInt32(3);
                multi_user_upgrade_struct_data.DownloadVersion = data_reader.GetString(4);
                multi_user_upgrade_struct_data.DownloadPath = data_reader.GetString(5);
                multi_user_upgrade_struct_data.LatestVersion = data_reader.GetString(6);
                multi_user_upgrade_struct_data.Firmware1_CRC = data_reader.GetString(7);
                multi_user_upgrade_struct_data.Firmware2_CRC = data_reader.GetString(8);
                multi_user_upgrade_struct_data.Firmware3_CRC = data_reader.GetString(9);

                /* 计数查询个数 */
                result_data++;
            }

            /* 释放 */
            data_reader.Close();
        }
        catch (MySqlException err)
        {
            // If the error comes mid-read, the object may already hold fields from a row that was
            // read even though 0 is returned.
            printfDatabaseErrorDiary(err.ToString());
            result_data = 0;
        }
        finally
        {
            if (data_reader != null)
            {
                data_reader.Close();
            }
        }

        /* 结果 */
        return result_data;
    }

    /* 查询Multi_User_Upgrade表对应条件信息 */
    /* 成功返回查询的数据总数 */
    /* 失败返回0 */
    public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list, string attribute_name, string query_data)
    {
        // attribute_name is concatenated into the SQL text, so it is first matched against the ten
        // column names. Any other name, null included, falls to the outer default, returns 0 and
        // leaves the list untouched.
        int result_data = 0;
        MultiUserUpgradeClass multi_user_upgrade_data = null;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }

        /* 属性名判断 */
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
                /* 创建数据库命令对象 */
                MySqlCommand get_multi_user_upgrade_table_command = new MySqlCommand("select user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc from multi_user_upgrade_table where " + attribute_name + " = @Data", this.DatabaseConnection);
                /* 查询数据类型判断 */
                /* user_name为varchar类型, device_name为varchar类型, firmware_download_flag为int类型, firmware_download_state为int类型, download_version为varchar类型, download_path为varchar类型, latest_version为varchar类型, firmware1_crc为varchar类型, firmware2_crc为varchar类型, firmware3_crc为varchar类型 */
                switch (attribute_name)
                {
                    // Type and size of @Data follow the chosen column, so the comparison runs
                    // against a value of that column's type.
                    case "user_name":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                        break;
                    case "device_name":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
                        break;
                    case "firmware_download_flag":
                    case "firmware_download_state":
                        // The two int columns need query_data parsed: "3" binds 3, a null string
                        // binds 0, and a non-numeric string throws FormatException before the try
                        // below, so that exception reaches the caller.
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.Int32).Value = Convert.ToInt32(query_data);
                        break;
                    case "download_version":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                        break;
                    case "download_path":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 150).Value = query_data;
                        break;
                    case "latest_version":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                        break;
                    case "firmware1_crc":
                    case "firmware2_crc":
                    case "firmware3_crc":
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
                        break;
                    default:
                        get_multi_user_upgrade_table_command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
                        break;
                }

                // From here the read loop matches the other list queries: a new object per row,
                // appended to the caller's list, and counted.
                MySqlDataReader data_reader = null;
                try
                {
                    /* 执行数据查询 */
                    data_reader = get_multi_user_upgrade_table_command.ExecuteReader();
                    /* 逐行遍历 */
                    while (data_reader.Read())
                    {
                        multi_user_upgrade_data = new MultiUserUpgradeClass();

                        /* 获取具体数据 */
                        multi_user_upgrade_data.UserName = data_reader.GetString(0);
                        multi_user_upgrade_data.DeviceName = data_reader.GetString(1);
                        multi_user_upgrade_data.FirmwareDownloadFlag = data_reader.GetInt32(2);
                        multi_user_upgrade_data.FirmwareDownloadState = data_reader.GetInt32(3);
                        multi_user_upgrade_data.DownloadVersion = data_reader.GetString(4);
                        multi_user_upgrade_data.DownloadPath = data_reader.GetString(5);
                        multi_user_upgrade_data.LatestVersion = data_reader.GetString(6);
                        multi_user_upgrade_data.Firmware1_CRC = data_reader.GetString(7);
                        multi_user_upgrade_data.Firmware2_CRC = data_reader.GetString(8);
                        multi_user_upgrade_data.Firmware3_CRC = data_reader.GetString(9);

                        /* 添加到列表 */
                        multi_user_upgrade_list.Add(multi_user_upgrade_data);

                        /* 计数查询个数 */
                        result_data++;
                    }

                    /* 释放 */
                    data_reader.Close();
                }
                catch (MySqlException err)
                {
                    // Rows appended before the error stay in the list while the count is reset to
                    // 0.
                    printfDatabaseErrorDiary(err.ToString());
                    result_data = 0;
                }
                finally
                {
                    if (data_reader != null)
                    {
                        data_reader.Close();
                    }
                }
            // Both the matched path and the no-row path fall through to the shared return of
            // result_data.
            break;

            default:
            break;
        }

        /* 结果 */
        return result_data;
    }

    /* 查询Device组态参数信息 */
    /* 成功返回查询的数据总数 */
    /* 失败返回0 */
    public int queryDeviceParameterDatas(string table_name, string param_name, string mac, DateTime time, ref string result_string)
    {
        // Returns the number of rows read and leaves the last value read in result_string as text.
        // When nothing is read, result_string keeps whatever the caller passed in.
        int result_data = 0;
        // Stays null until a table-and-column branch below builds it. Every path that gets past
        // the branches has assigned it, because each rejecting path returns early.
        MySqlCommand get_device_parameter_table_command = null;

        /* 数据库连接对象为空，结束 */
        if (this.DatabaseConnection == null)
        {
            /* 结果 */
            return result_data;
        }
        /* 数据库连接对象状态处于关闭状态 */
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            /* 结果 */
            return result_data;
        }

        /* 表名类型判断 */
        if (table_name.Contains("mc"))
        {
            // Table names are classified by substring, tested in the order mc, fp, m8, poe, pdu,
            // sd16, sd4, so a name holding several of these takes the first matching branch. A
            // name holding none returns 0, and table_name must be non-null for the first Contains.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "version":
                case "enclosure_temperature":
                case "external_temperature":
                case "current_sense1":
                case "current_sense2":
                case "adc1_reading":
                case "adc2_reading":
                case "external_event":
                case "control1":
                case "control2":
                case "system_version":
                case "current_sense3":
                case "current_sense4":
                case "group_name":
                    /* 创建数据库命令对象 */
                    get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
                break;

                // The mc, fp and m8 branches accept only their listed column names, and any other
                // name returns 0 before a command exists. Table and column names pass through
                // quoteDatabaseIdentifier before concatenation, while mac and time are bound as
                // parameters.
                default:
                    /* 结果 */
                    return result_data;
            }
        }
        else if (table_name.Contains("fp"))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "model_number":
                case "version":
                case "system_fault_status":
                case "system_fault_detail":
                case "ac_fault_satus":
                case "fai_status":
                case "output_latching_on_fai":
                case "output_voltage":
                case "output_current":
                case "input_ac_voltage":
                case "battery_voltage":
                case "battary_charge_current":
                case "total_power_up_time":
                case "ac_fault_total":
                case "system_fault_total":
                case "battery_electric_quantity_state":
                case "battery_runtime_test_total":
                case "battery_runtime_test_failed_total":
                case "required_battery_runtime":
                case "required_actual_standby":
                case "battery_install_time":
                    /* 创建数据库命令对象 */
                    get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
                break;

                default:
                    /* 结果 */
                    return result_data;
            }
        }
        else if (table_name.Contains("m8"))
        {
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "zone_description_1":
                case "zone_description_2":
                case "zone_description_3":
                case "zone_description_4":
                case "zone_description_5":
                case "zone_description_6":
                case "zone_description_7":
                case "zone_description_8":
                case "voltage_1":
                case "voltage_2":
                case "voltage_3":
                case "voltage_4":
                case "voltage_5":
                case "voltage_6":
                case "voltage_7":
                case "voltage_8":
                case "current_1":
                case "current_2":
                case "current_3":
                case "current_4":
                case "current_5":
                case "current_6":
                case "current_7":
                case "current_8":
                case "power_1":
                case "power_2":
                case "power_3":
                case "power_4":
                case "power_5":
                case "power_6":
                case "power_7":
                case "power_8":
                case "power_ready_1":
                case "power_ready_2":
                case "power_ready_3":
                case "power_ready_4":
                case "power_ready_5":
                case "power_ready_6":
                case "power_ready_7":
                case "power_ready_8":
                case "control_input_1":
                case "control_input_2":
                case "control_input_3":
                case "control_input_4":
                case "control_input_5":
                case "control_input_6":
                case "control_input_7":
                case "control_input_8":
                case "fai_state_1":
                case "fai_state_2":
                case "fai_state_3":
                case "fai_state_4":
                case "fai_state_5":
                case "fai_state_6":
                case "fai_state_7":
                case "fai_state_8":
                case "zone_status_1":
                case "zone_status_2":
                case "zone_status_3":
                case "zone_status_4":
                case "zone_status_5":
                case "zone_status_6":
                case "zone_status_7":
                case "zone_status_8":
                    /* 创建数据库命令对象 */
                    get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
                break;

                default:
                    /* 结果 */
                    return result_data;
            }
        }
        else if (table_name.Contains("poe"))
        {
            // Fixed names break out to the shared command build below the switch. Other names are
            // accepted when they contain one of the channel_ prefixes anywhere, so
            // "channel_voltage_5" passes while "channel_xyz" returns 0.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "battery_status":
                case "battery_voltage":
                case "ac_status":
                case "model":
                case "total_power":
                case "group_name":
                break;

                default:
                    /* 以下为不确定数据 */
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_signed_") && !param_name.Contains("channel_display_") && !param_name.Contains("channel_class_") && !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") && !param_name.Contains("channel_excontrol_") && !param_name.Contains("channel_voltage_") && !param_name.Contains("channel_current_") && !param_name.Contains("channel_power_") && !param_name.Contains("channel_fai_") && !param_name.Contains("channel_output_"))
                    {
                        /* 结果 */
                        return result_data;
                    }
                // A name that reaches here contains at least one accepted prefix; the numeric
                // suffix itself is not checked, so whether that column exists is left to the
                // query.
                break;
            }
            /* 创建数据库命令对象 */
            get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
        }
        else if (table_name.Contains("pdu"))
        {
            // The pdu branch keeps its own fixed names and channel_ prefixes, including
            // channel_activeenergy_, channel_pfactor_ and channel_cyclecount_, which the poe
            // branch does not accept.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "status":
                case "firmware_version":
                case "mcu_version":
                case "ac1":
                case "ac2":
                case "event1":
                case "event2":
                case "event3":
                case "event4":
                case "dc1":
                case "dc2":
                case "dc3":
                case "dc4":
                case "internal_temperature":
                case "external_temperature":
                case "humidity":
                case "group_name":
                break;

                default:
                    /* 以下为不确定数据 */
                    if (!param_name.Contains("channel_name_") && !param_name.Contains("channel_activeenergy_") && !param_name.Contains("channel_pfactor_") && !param_name.Contains("channel_priority_") && !param_name.Contains("channel_enable_") && !param_name.Contains("channel_voltage_") && !param_name.Contains("channel_current_") && !param_name.Contains("channel_power_") && !param_name.Contains("channel_cyclecount_") && !param_name.Contains("channel_output_"))
                    {
                        /* 结果 */
                        return result_data;
                    }
                break;
            }
            /* 创建数据库命令对象 */
            get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))
        {
            // Prefixes are matched by substring, so "voltage_" also admits names such as
            // "zone_voltage_x", and "power_" admits "power_ready_3".
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                break;

                default:
                    /* 以下为不确定数据 */
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") && !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                    {
                        /* 结果 */
                        return result_data;
                    }
                break;
            }
            /* 创建数据库命令对象 */
            get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))
        {
            // The sd4 branch accepts the same fixed names and prefixes as sd16, so a name holding
            // both substrings gives the same column checks either way.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "state":
                case "temperature":
                case "humidity":
                case "event1":
                case "event2":
                break;

                default:
                    /* 以下为不确定数据 */
                    if (!param_name.Contains("zone_description_") && !param_name.Contains("voltage_") && !param_name.Contains("current_") && !param_name.Contains("power_") && !param_name.Contains("fai_state_") && !param_name.Contains("zone_status_"))
                    {
                        /* 结果 */
                        return result_data;
                    }
                break;
            }
            /* 创建数据库命令对象 */
            get_device_parameter_table_command = new MySqlCommand("select " + quoteDatabaseIdentifier(param_name) + " from " + quoteDatabaseIdentifier(table_name) + " where mac = @Mac and date_time = @DateTime", this.DatabaseConnection);
        }
        else
        {
            /* 结果 */
            return result_data;
        }
        // AddWithValue lets the connector choose the parameter type from the value, a string for
        // mac here.
        get_device_parameter_table_command.Parameters.AddWithValue("@Mac", mac);
        // The format drops fractions of a second, so rows are compared against the time truncated
        // to whole seconds, and the result must equal date_time exactly to match.
        get_device_parameter_table_command.Parameters.AddWithValue("@DateTime", time.ToString("yyyy-MM-dd HH:mm:ss"));

        MySqlDataReader data_reader = null;
        try
        {
            /* 执行数据查询 */
            data_reader = get_device_parameter_table_command.ExecuteReader();
            /* 逐行遍历 */
            if (param_name != "date_time")
            {
                // Each non-null value overwrites result_string and is counted, while NULL values
                // are skipped and not counted. For example, rows "12", NULL, "15" leave "15" and
                // return 2.
                while (data_reader.Read())
                {
                    /* 判断是否为null */
                    if (!data_reader.IsDBNull(0))
                    {
                        result_string = data_reader.GetString(0);
                        /* 计数查询个数 */
                        result_data++;
                    }
                }
            }
            else
            {
                // date_time is read as a DateTime and reformatted with the same pattern used for
                // binding, so the caller gets text in the form it passed in.
                while (data_reader.Read())
                {
                    DateTime date_time = data_reader.GetDateTime(0);
                    result_string = date_time.ToString("yyyy-MM-dd HH:mm:ss");
                    /* 计数查询个数 */
                    result_data++;
                }
            }

            /* 释放 */
            data_reader.Close();
        }
        catch (MySqlException err)
        {
            // Rows read before the error may already have changed result_string even though 0 is
            // returned.
            printfDatabaseErrorDiary(err.ToString());
            result_data = 0;
        }
        finally
        {
            // Runs on every exit, including exceptions the catch above does not handle, so the
            // reader never stays open on the shared connection.
            if (data_reader != null)
            {
                data_reader.Close();
            }
        }

        /* 结果 */
        return result_data;
    }
}

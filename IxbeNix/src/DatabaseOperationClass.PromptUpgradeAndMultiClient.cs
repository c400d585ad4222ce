/*
 * Reads rows of prompt_upgrade_table into PromptUpgradeClass objects, creates, checks, inserts,
 * updates, deletes and reads multi_client_table rows held as MultiClientClass data, and creates
 * and checks numbered fp tables. Each method checks DatabaseConnection before running SQL: if the
 * field is null it returns its failure value, and if its State is Closed it closes it, sets the
 * field to null and returns. Caller values are bound as parameters. The only text concatenated
 * into SQL is a column name or sort direction that has first matched a fixed list, or an integer
 * table number. Readers map columns by position and skip NULL columns; on MySqlException each
 * method passes the exception text to printfDatabaseErrorDiary and returns a failure code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
	
// --------
// 功能：查询升级数据
// 参数：
// @device_name：设备名称
// @prompt_upgrade_information：被查询到的升级数据
// 返回值：成功，返回1；失败，返回0
// --------
public int queryPromptUpgradeData(string device_name, ref PromptUpgradeClass prompt_upgrade_information)
{
    // Stays 0 unless at least one row is read; a row whose columns are all NULL still counts as
    // found and sets it to 1.
    int query_ret = 0;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    // A connection whose State is Closed is closed again and dropped from the field, so this call
    // and every later call on the instance return at the null check above until DatabaseConnection
    // is assigned again.
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    // Only the empty string is rejected here; a null name goes on to be bound as the parameter
    // value.
    if(device_name == "")
    {
        return query_ret;
    }

     // The column order of this select list fixes the reader indexes 0 to 13 used below, so
     // adding, removing or reordering a column means renumbering every GetString and GetInt32
     // call. The name is bound as @DeviceName rather than written into the SQL text.
     MySqlCommand get_prompt_upgrade_data = new MySqlCommand("select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where device_name = @DeviceName", this.DatabaseConnection);
     get_prompt_upgrade_data.Parameters.AddWithValue("@DeviceName", device_name);

    try
    {
       MySqlDataReader temp_data = get_prompt_upgrade_data.ExecuteReader();
       // If several rows share the device name, each row overwrites the fields set by the one
       // before. The caller gets the last row read, mixed with earlier rows wherever the last row
       // has NULL columns.
       while(temp_data.Read())
       {
            // A NULL column leaves the caller's existing field value unchanged. The caller must
            // pass an existing object, and any values it already holds remain wherever data is
            // missing.
            if(!temp_data.IsDBNull(0))
            {
                prompt_upgrade_information.DeviceName = temp_data.GetString(0);  //设备名称
            }
            if(!temp_data.IsDBNull(1))
            {
                prompt_upgrade_information.FirmwarePath1 = temp_data.GetString(1);  //固件路径1
            }
            if(!temp_data.IsDBNull(2))
            {
                prompt_upgrade_information.FirmwarePath2 = temp_data.GetString(2);  //固件路径2
            }
            if(!temp_data.IsDBNull(3))
            {
                prompt_upgrade_information.FirmwarePath3 = temp_data.GetString(3);  //固件路径3
            }
            if(!temp_data.IsDBNull(4))
            {
                prompt_upgrade_information.LatestVersion = temp_data.GetString(4);  //最新版本号
            }
            if(!temp_data.IsDBNull(5))
            {
                prompt_upgrade_information.ReleaseDate = temp_data.GetString(5);  //发布日期
            }
            if(!temp_data.IsDBNull(6))
            {
                prompt_upgrade_information.Improvements = temp_data.GetString(6);  //升级内容
            }
            if(!temp_data.IsDBNull(7))
            {
                prompt_upgrade_information.DownloadVersion = temp_data.GetString(7);  //固件下载版本号
            }
            if(!temp_data.IsDBNull(8))
            {
                // Columns 8 and 9 are the only ones read as Int32; every other column is read as a
                // string.
                prompt_upgrade_information.FimwareDownState = temp_data.GetInt32(8);  //固件下载状态
            }
            if(!temp_data.IsDBNull(9))
            {
                prompt_upgrade_information.FimwareDownFlag = temp_data.GetInt32(9);  //固件下载标志
            }
            if(!temp_data.IsDBNull(10))
            {
                prompt_upgrade_information.FimwareDownPath = temp_data.GetString(10);  //固件下载路径
            }
            if(!temp_data.IsDBNull(11))
            {
                prompt_upgrade_information.Fimware1CRC = temp_data.GetString(11);  //固件1的CRC值
            }
            if(!temp_data.IsDBNull(12))
            {
                prompt_upgrade_information.Fimware2CRC = temp_data.GetString(12);  //固件2的CRC值
            }
            if(!temp_data.IsDBNull(13))
            {
                prompt_upgrade_information.Fimware3CRC = temp_data.GetString(13);  //固件3的CRC值
            }
            query_ret = 1;
       }
       // Closing the reader frees the connection for the next command, since MySQL Connector/NET
       // allows only one open reader per connection.
       temp_data.Close();
    }
    catch(MySqlException e)
    {
        // The result is forced back to 0 even if fields were already copied into the caller's
        // object before the error.
        printfDatabaseErrorDiary(e.ToString());
        query_ret = 0;
    }

    return query_ret;
}

// ---------
// 功能：查询升级数据
// 参数：
// @prompt_upgrade_information_list：被查询到的升级数据列表
// 返回值：成功，返回查询到的数据数量；失败，返回0
// ---------
public int queryPromptUpgradeData(ref List<PromptUpgradeClass> prompt_upgrade_information_list)
{
    // Counts the rows appended by this call. The list is not cleared first, so entries already in
    // it stay and are not counted.
    int query_ret = 0;
    PromptUpgradeClass temp_prompt_upgrade_information = null;
    MySqlCommand get_prompt_upgrade_data = null;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    // With no WHERE clause every row of prompt_upgrade_table is returned, and with no ORDER BY
    // they come in whatever order the server yields.
    get_prompt_upgrade_data = new MySqlCommand("select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table", this.DatabaseConnection);

    try
    {
       MySqlDataReader temp_data = get_prompt_upgrade_data.ExecuteReader();
       while(temp_data.Read())
       {
            // A fresh object per row, so a NULL column leaves that object's constructor default
            // rather than a value carried over from another row.
            temp_prompt_upgrade_information = new PromptUpgradeClass();
            if(!temp_data.IsDBNull(0))
            {
                temp_prompt_upgrade_information.DeviceName = temp_data.GetString(0);  //设备名称
            }
            if(!temp_data.IsDBNull(1))
            {
                temp_prompt_upgrade_information.FirmwarePath1 = temp_data.GetString(1);  //固件路径1
            }
            if(!temp_data.IsDBNull(2))
            {
                temp_prompt_upgrade_information.FirmwarePath2 = temp_data.GetString(2);  //固件路径2
            }
            if(!temp_data.IsDBNull(3))
            {
                temp_prompt_upgrade_information.FirmwarePath3 = temp_data.GetString(3);  //固件路径3
            }
            if(!temp_data.IsDBNull(4))
            {
                temp_prompt_upgrade_information.LatestVersion = temp_data.GetString(4);  //最新版本号
            }
            if(!temp_data.IsDBNull(5))
            {
                temp_prompt_upgrade_information.ReleaseDate = temp_data.GetString(5);  //发布日期
            }
            if(!temp_data.IsDBNull(6))
            {
                temp_prompt_upgrade_information.Improvements = temp_data.GetString(6);  //升级内容
            }
            if(!temp_data.IsDBNull(7))
            {
                temp_prompt_upgrade_information.DownloadVersion = temp_data.GetString(7);  //固件下载版本号
            }
            if(!temp_data.IsDBNull(8))
            {
                temp_prompt_upgrade_information.FimwareDownState = temp_data.GetInt32(8);  //固件下载状态
            }
            if(!temp_data.IsDBNull(9))
            {
                temp_prompt_upgrade_information.FimwareDownFlag = temp_data.GetInt32(9);  //固件下载标志
            }
            if(!temp_data.IsDBNull(10))
            {
                temp_prompt_upgrade_information.FimwareDownPath = temp_data.GetString(10);  //固件下载路径
            }
            if(!temp_data.IsDBNull(11))
            {
                temp_prompt_upgrade_information.Fimware1CRC = temp_data.GetString(11);  //固件1的CRC值
            }
            if(!temp_data.IsDBNull(12))
            {
                temp_prompt_upgrade_information.Fimware2CRC = temp_data.GetString(12);  //固件2的CRC值
            }
            if(!temp_data.IsDBNull(13))
            {
                temp_prompt_upgrade_information.Fimware3CRC = temp_data.GetString(13);  //固件3的CRC值
            }
            prompt_upgrade_information_list.Add(temp_prompt_upgrade_information);
            query_ret++;
       }
       temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        // After an error mid-read the count becomes 0, but the rows read before the error stay
        // appended to the caller's list.
        query_ret = 0;
    }

    return query_ret;
}

// -----------
// 功能：查询升级数据
// 参数：
// @query_property：查询的主条件（目前支持device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc的查询）
// @query_condition：查询的条件
// @prompt_upgrade_information_list：被查询到的升级数据列表
// 返回值：成功，返回查询到的数据数量；失败，返回0
// -----------
public int queryPromptUpgradeData(string query_property, string query_condition, ref List<PromptUpgradeClass> prompt_upgrade_information_list)
{
    int query_ret = 0;
    PromptUpgradeClass temp_prompt_upgrade_information = null;
    MySqlCommand get_prompt_upgrade_data = null;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    // query_property is written into the SQL text as a column name, so only the names in these
    // cases reach the command. Any other value, including null, returns 0 without running a query,
    // which is the same result as a query that matches nothing.
    switch(query_property)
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
            get_prompt_upgrade_data = new MySqlCommand("select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where " + query_property + " = @QueryCondition", this.DatabaseConnection);
            break;
        // Both case groups build the same command text. For these two integer columns the
        // condition is still bound below as a string value, and the server does the comparison.
        case "fimware_down_state":
        case "fimware_down_flag":
            get_prompt_upgrade_data = new MySqlCommand("select device_name, firmware_path_1, firmware_path_2, firmware_path_3, latest_version, release_date, improvements, download_version, fimware_down_state, fimware_down_flag, fimware_down_path, fimware1_crc, fimware2_crc, fimware3_crc from prompt_upgrade_table where " + query_property + " = @QueryCondition", this.DatabaseConnection);
            break;
        default:
            return query_ret;
    }
    // The condition value is always a parameter. For example, query_property "latest_version" with
    // query_condition "2.1" runs WHERE latest_version = @QueryCondition, with @QueryCondition
    // bound to "2.1".
    get_prompt_upgrade_data.Parameters.AddWithValue("@QueryCondition", query_condition);

    try
    {
       MySqlDataReader temp_data = get_prompt_upgrade_data.ExecuteReader();
       while(temp_data.Read())
       {
            temp_prompt_upgrade_information = new PromptUpgradeClass();
            if(!temp_data.IsDBNull(0))
            {
                temp_prompt_upgrade_information.DeviceName = temp_data.GetString(0);  //设备名称
            }
            if(!temp_data.IsDBNull(1))
            {
                temp_prompt_upgrade_information.FirmwarePath1 = temp_data.GetString(1);  //固件路径1
            }
            if(!temp_data.IsDBNull(2))
            {
                temp_prompt_upgrade_information.FirmwarePath2 = temp_data.GetString(2);  //固件路径2
            }
            if(!temp_data.IsDBNull(3))
            {
                temp_prompt_upgrade_information.FirmwarePath3 = temp_data.GetString(3);  //固件路径3
            }
            if(!temp_data.IsDBNull(4))
            {
                temp_prompt_upgrade_information.LatestVersion = temp_data.GetString(4);  //最新版本号
            }
            if(!temp_data.IsDBNull(5))
            {
                temp_prompt_upgrade_information.ReleaseDate = temp_data.GetString(5);  //发布日期
            }
            if(!temp_data.IsDBNull(6))
            {
                temp_prompt_upgrade_information.Improvements = temp_data.GetString(6);  //升级内容
            }
            if(!temp_data.IsDBNull(7))
            {
                temp_prompt_upgrade_information.DownloadVersion = temp_data.GetString(7);  //固件下载版本号
            }
            if(!temp_data.IsDBNull(8))
            {
                temp_prompt_upgrade_information.FimwareDownState = temp_data.GetInt32(8);  //固件下载状态
            }
            if(!temp_data.IsDBNull(9))
            {
                temp_prompt_upgrade_information.FimwareDownFlag = temp_data.GetInt32(9);  //固件下载标志
            }
            if(!temp_data.IsDBNull(10))
            {
                temp_prompt_upgrade_information.FimwareDownPath = temp_data.GetString(10);  //固件下载路径
            }
            if(!temp_data.IsDBNull(11))
            {
                temp_prompt_upgrade_information.Fimware1CRC = temp_data.GetString(11);  //固件1的CRC值
            }
            if(!temp_data.IsDBNull(12))
            {
                temp_prompt_upgrade_information.Fimware2CRC = temp_data.GetString(12);  //固件2的CRC值
            }
            if(!temp_data.IsDBNull(13))
            {
                temp_prompt_upgrade_information.Fimware3CRC = temp_data.GetString(13);  //固件3的CRC值
            }
            prompt_upgrade_information_list.Add(temp_prompt_upgrade_information);
            query_ret++;
       }
       temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        query_ret = 0;
    }

    return query_ret;
}

/// <summary>
/// Creates multi_client_table keyed by user_name. Returns 1 when there is no usable connection, 2
/// when the server rejects the statement (for example because the table already exists), and
/// otherwise the affected-row count from ExecuteNonQuery cast to byte.
/// </summary>
public byte createMultiClientTable()
{
    byte create_ret = 1;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return create_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return create_ret;
    }

    // Both mac_group columns are varchar(32730), and the insert and update methods below declare
    // their parameters with the same length.
    MySqlCommand C_DataTable = new MySqlCommand("create table multi_client_table(user_name varchar(64), select_type int, mac_group_1 varchar(32730), mac_group_2 varchar(32730), primary key(user_name))", this.DatabaseConnection);

    try
    {
        create_ret = (byte)C_DataTable.ExecuteNonQuery();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        create_ret = 2;
    }

    return create_ret;
}

// 返回1，说明没有这个表
public byte isMultiClientTable()
{
    // Result codes: 0 when the table exists, 1 when it does not or there is no usable connection,
    // 2 when the query throws a MySqlException.
    byte is_ret = 1;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return is_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return is_ret;
    }

    // In a LIKE pattern '_' matches any single character, so the server may list other names; the
    // exact string comparison below confirms the table itself.
    MySqlCommand is_data_table = new MySqlCommand("show tables like 'multi_client_table'", this.DatabaseConnection);

    try
    {
        MySqlDataReader temp_data = is_data_table.ExecuteReader();
        // Only the first listed row is examined.
        if(temp_data.Read())  //把光标指向第一条记录
        {
            if(!temp_data.IsDBNull(0))
            {
                if(temp_data.GetString(0) == "multi_client_table")
                {
                    is_ret = 0;
                }
            }
        }
        temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        is_ret = 2;
    }

    return is_ret;
}

// 有1个参数
public byte addMultiClientData(MultiClientClass multi_client_data)
{
    // Result codes: 0 when exactly one row was inserted, 1 when there is no usable connection or
    // multi_client_data is null, 2 when the insert reports any other row count, and 3 when it
    // throws. The throw case includes a user_name that already exists, because user_name is the
    // primary key of the table createMultiClientTable builds.
    byte add_ret = 1;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return add_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return add_ret;
    }

    if(multi_client_data != null)
    {
        try
        {
            // MySQL accepts VALUE as a synonym for VALUES. Each parameter gets an explicit type
            // and size that match the table's columns.
            MySqlCommand insert_data_2 = new MySqlCommand("insert into `multi_client_table` (`user_name`, select_type, `mac_group_1`, `mac_group_2`) value(@UserName,@SelectType,@Mac_Group1,@Mac_Group2)", this.DatabaseConnection);
            insert_data_2.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_data.UserName;
            insert_data_2.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_data.SelectType;
            insert_data_2.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group1;
            insert_data_2.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_data.Mac_Group2;
            if(insert_data_2.ExecuteNonQuery() == 1)
            {
                add_ret = 0;
            }
            else
            {
                add_ret = 2;
            }
        }
        catch(MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            add_ret = 3;
        }
    }

    return add_ret;
}

// 有1个参数
public int deleteMultiClientData(string user_name)
{
    // Returns the number of rows deleted. It is 0 when there is no connection, the name is null or
    // empty, nothing matched, or the delete threw. With user_name as the primary key the count is
    // at most 1.
    int del_count = 0;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return del_count;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return del_count;
    }

    if(user_name != null && user_name != "")
    {
        try
        {
            MySqlCommand del_data = new MySqlCommand("delete from multi_client_table where user_name = @UserName", this.DatabaseConnection);
            del_data.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            del_count = del_data.ExecuteNonQuery();
        }
        catch(MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            del_count = 0;
        }
    }

    return del_count;
}

// 有2个参数
public int modifyMultiClientData(string user_name, MultiClientClass multi_client_struct_data)
{
    // Returns the affected-row count from the update, or 0 when there is no connection, an
    // argument is null, or the update throws.
    int modify_ret = 0;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return modify_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return modify_ret;
    }

    if(user_name != null && multi_client_struct_data != null)
    {
        try
        {
            // @UserName0 holds the current key that finds the row, while @UserName carries the new
            // value, so the update can rename a user. Renaming to a user_name that already exists
            // violates the primary key and returns 0 through the catch.
            MySqlCommand modify_data = new MySqlCommand("update multi_client_table set user_name = @UserName, select_type = @SelectType, mac_group_1 = @Mac_Group1, mac_group_2 = @Mac_Group2 where user_name = @UserName0", this.DatabaseConnection);
            modify_data.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_client_struct_data.UserName;
            modify_data.Parameters.Add("@SelectType", MySqlDbType.Int32).Value = multi_client_struct_data.SelectType;
            modify_data.Parameters.Add("@Mac_Group1", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group1;
            modify_data.Parameters.Add("@Mac_Group2", MySqlDbType.VarChar, 32730).Value = multi_client_struct_data.Mac_Group2;
            modify_data.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

            modify_ret = modify_data.ExecuteNonQuery();
        }
        catch(MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            modify_ret = 0;
        }
    }

    return modify_ret;
}

// 有1个参数
public int queryMultiClientData(ref MultiClientClass[] multi_client_struct_data_arrary)
{
    // Fills caller-allocated array slots in row order and returns how many were filled; the array
    // is never grown.
    int query_ret = 0;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    MySqlCommand get_user_data = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table", this.DatabaseConnection);

    try
    {
        MySqlDataReader temp_data = get_user_data.ExecuteReader();
        while(temp_data.Read())
        {
            // Once the array is full the loop stops: with a 3-slot array and 5 rows the result is
            // 3, and rows 4 and 5 are never read. Each slot must already hold an object, because
            // fields are assigned on it directly.
            if(query_ret < multi_client_struct_data_arrary.Length)
            {
                // Like the list overloads, NULL columns leave the slot's existing values in place.
                if(!temp_data.IsDBNull(0)) multi_client_struct_data_arrary[query_ret].UserName = temp_data.GetString(0);  //UserName
                if(!temp_data.IsDBNull(1)) multi_client_struct_data_arrary[query_ret].SelectType = temp_data.GetInt32(1);  //SelectType
                if(!temp_data.IsDBNull(2)) multi_client_struct_data_arrary[query_ret].Mac_Group1 = temp_data.GetString(2);  //Mac_Group1
                if(!temp_data.IsDBNull(3)) multi_client_struct_data_arrary[query_ret].Mac_Group2 = temp_data.GetString(3);  //Mac_Group2
                query_ret++;
            }
            else
            {
                break;
            }
        }
        temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        query_ret = 0;
    }

    return query_ret;
}

// 有2个参数
public int queryMultiClientData(string user_name, ref MultiClientClass multi_client_struct_data)
{
    // Returns 1 when a row for user_name was found and copied into the caller's object, otherwise
    // 0.
    int query_ret = 0;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    // Unlike deleteMultiClientData, an empty name is not rejected here; it is bound and looked up
    // like any other value.
    if(user_name != null)
    {
        try
        {
            MySqlCommand get_user_data = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table where user_name = @UserName", this.DatabaseConnection);
            get_user_data.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            MySqlDataReader temp_data = get_user_data.ExecuteReader();
            // Only the first row is read; with user_name as the primary key there is at most one.
            if(temp_data.Read())
            {
                if(!temp_data.IsDBNull(0)) multi_client_struct_data.UserName = temp_data.GetString(0);  //UserName
                if(!temp_data.IsDBNull(1)) multi_client_struct_data.SelectType = temp_data.GetInt32(1);  //SelectType
                if(!temp_data.IsDBNull(2)) multi_client_struct_data.Mac_Group1 = temp_data.GetString(2);  //Mac_Group1
                if(!temp_data.IsDBNull(3)) multi_client_struct_data.Mac_Group2 = temp_data.GetString(3);  //Mac_Group2
                query_ret++;
            }
            temp_data.Close();
        }
        catch(MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            query_ret = 0;
        }
    }

    return query_ret;
}

/// <summary>
/// Appends one new MultiClientClass per row of multi_client_table to the caller's list without
/// clearing it. Returns the number appended by this call, or 0 when there is no connection or the
/// read throws; rows appended before an error stay in the list.
/// </summary>
public int queryMultiClientData(ref List<MultiClientClass> multi_client_list)
{
    int query_ret = 0;
    MultiClientClass temp_multi_client_data = null;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    MySqlCommand get_user_data = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table", this.DatabaseConnection);

    try
    {
        MySqlDataReader temp_data = get_user_data.ExecuteReader();
        while(temp_data.Read())
        {
            temp_multi_client_data = new MultiClientClass();
            if(!temp_data.IsDBNull(0))
            {
                temp_multi_client_data.UserName = temp_data.GetString(0);  // UserName
            }
            if(!temp_data.IsDBNull(1))
            {
                temp_multi_client_data.SelectType = temp_data.GetInt32(1);  // SelectType
            }
            if(!temp_data.IsDBNull(2))
            {
                temp_multi_client_data.Mac_Group1 = temp_data.GetString(2);  // Mac_Group1
            }
            if(!temp_data.IsDBNull(3))
            {
                temp_multi_client_data.Mac_Group2 = temp_data.GetString(3);  // Mac_Group2
            }
            multi_client_list.Add(temp_multi_client_data);
            query_ret++;
        }
        temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        query_ret = 0;
    }

    return query_ret;
}

/// <summary>
/// Works like the previous overload, except the rows come back sorted by one chosen column in the
/// chosen direction.
/// </summary>
public int queryMultiClientData(ref List<MultiClientClass> multi_client_list, string attributes, string arrange_strings)
{
    int query_ret = 0;
    MultiClientClass temp_multi_client_data = null;

    // Both arguments are concatenated into the ORDER BY clause, so each is checked against a fixed
    // list before the connection is even looked at. For example, ("select_type", "desc") yields
    // order by select_type desc, while "Desc" or "name" returns 0 with nothing read.
    switch(attributes)
    {
        case "user_name":
        case "select_type":
        case "mac_group_1":
        case "mac_group_2":
            break;
        default:
            return query_ret;
    }
    switch(arrange_strings)
    {
        case "ASC":
        case "DESC":
        case "asc":
        case "desc":
            break;
        default:
            return query_ret;
    }

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return query_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return query_ret;
    }

    MySqlCommand get_user_data = new MySqlCommand("select user_name, select_type, mac_group_1, mac_group_2 from multi_client_table order by " + attributes + " " + arrange_strings, this.DatabaseConnection);

    try
    {
        MySqlDataReader temp_data = get_user_data.ExecuteReader();
        while(temp_data.Read())
        {
            temp_multi_client_data = new MultiClientClass();
            if(!temp_data.IsDBNull(0))
            {
                temp_multi_client_data.UserName = temp_data.GetString(0);  // UserName
            }
            if(!temp_data.IsDBNull(1))
            {
                temp_multi_client_data.SelectType = temp_data.GetInt32(1);  // SelectType
            }
            if(!temp_data.IsDBNull(2))
            {
                temp_multi_client_data.Mac_Group1 = temp_data.GetString(2);  // Mac_Group1
            }
            if(!temp_data.IsDBNull(3))
            {
                temp_multi_client_data.Mac_Group2 = temp_data.GetString(3);  // Mac_Group2
            }
            multi_client_list.Add(temp_multi_client_data);
            query_ret++;
        }
        temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        query_ret = 0;
    }

    return query_ret;
}

/// <summary>
/// Creates a table whose name comes from the number, for example table_num 3 gives fp3_table. The
/// table has text columns plus a composite primary key of mac and date_time, so each mac can hold
/// one row per timestamp. Return codes match createMultiClientTable: 1 for no usable connection, 2
/// on MySqlException, otherwise the cast ExecuteNonQuery result.
/// </summary>
public byte createFPxDataTable(int table_num)
{
    byte create_ret = 1;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return create_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return create_ret;
    }

    // table_num is an int, so only its decimal text enters the statement.
    MySqlCommand C_DataTable = new MySqlCommand("create table fp" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, model_number varchar(50), version varchar(50), system_fault_status varchar(50), system_fault_detail varchar(50), ac_fault_satus varchar(20), fai_status varchar(20), output_latching_on_fai varchar(50), output_voltage varchar(50), output_current varchar(50), input_ac_voltage varchar(50), battery_voltage varchar(50), battary_charge_current varchar(50), total_power_up_time varchar(50), ac_fault_total varchar(20), system_fault_total varchar(20), battery_electric_quantity_state varchar(50), battery_runtime_test_total varchar(20), battery_runtime_test_failed_total varchar(20), required_battery_runtime varchar(50), required_actual_standby varchar(50), battery_install_time varchar(50), primary key(mac, date_time))", this.DatabaseConnection);

    try
    {
        create_ret = (byte)C_DataTable.ExecuteNonQuery();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        create_ret = 2;
    }

    return create_ret;
}

// 返回1，说明没有这个表
public byte isFPxDataTable(int table_num)
{
    // Same codes as isMultiClientTable: 0 present, 1 absent or no usable connection, 2 on error.
    byte is_ret = 1;

    if(this.DatabaseConnection == null) //没有连接数据库
    {
        return is_ret;
    }
    if(this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
    {
        this.DatabaseConnection.Close();
        this.DatabaseConnection = null;
        return is_ret;
    }

    MySqlCommand is_data_table = new MySqlCommand("show tables like 'fp" + table_num.ToString() + "_table'", this.DatabaseConnection);

    try
    {
        MySqlDataReader temp_data = is_data_table.ExecuteReader();
        if(temp_data.Read())  //把光标指向第一条记录
        {
            if(!temp_data.IsDBNull(0))
            {
                // The name is rebuilt the same way as in the SHOW TABLES pattern, so table_num 3
                // is compared against fp3_table. The exact match also rules out other names that
                // the '_' wildcard lets through.
                if(temp_data.GetString(0) == "fp" + table_num.ToString() + "_table")
                {
                    is_ret = 0;
                }
            }
        }
        temp_data.Close();
    }
    catch(MySqlException e)
    {
        printfDatabaseErrorDiary(e.ToString());
        is_ret = 2;
    }

    return is_ret;
}
	
}

/*
 * Reads and writes two MySQL tables through the shared DatabaseConnection field:
 * multi_user_home_table, whose rows these queries look up by user_name, and
 * multi_user_upgrade_table, whose rows are keyed by user name plus device name. Every method first
 * checks that field. A null connection returns the method's failure value, and a connection in the
 * Closed state is closed again and the field set to null, so each later call here returns early
 * until the field is assigned again. Database errors are logged through printfDatabaseErrorDiary
 * rather than thrown. Byte-returning methods give status codes where 0 is success, while
 * int-returning methods give a row count where 0 covers both no rows and failure.
 */
using Microsoft.VisualBasic.ApplicationServices;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Text;
using Process = System.Diagnostics.Process;
using MSMCommon.Model;

/// <summary>
/// 数据库基础操作类
/// </summary>
public partial class DatabaseOperationClass
{
    /// <summary>
    /// 判断是否存在mult_user_home_table数据表
    /// time:2025-10-17
    /// </summary>
    /// <returns></returns>
    public byte isMultiUserHomeTable()
    {
        //实现功能：判断mult_user_home_table数据表是否存在
        byte retval = 1;   //错误！
        // Status codes: 1 is the starting value and covers a missing connection as well as a query
        // that ran but found no such table, 0 means the table exists, and 2 means the query threw
        // a MySqlException.
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // A Closed connection is closed again and the field is cleared, so from here on every
            // method in this class stops at its null check until the field is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        //执行SQL语句：show tables like 'mult_user_home_table'  
        MySqlCommand cmd = new MySqlCommand("show tables like 'multi_user_home_table'", DatabaseConnection);
        try
        {
            //执行SQL查询，返回查询结果数据集
            MySqlDataReader datareader = cmd.ExecuteReader();
            //向下读取mysql_data_reader条记录,可能不存在作用大
            if (datareader.Read())
            {
                // SHOW TABLES LIKE treats the underscore as a one-character wildcard, so the
                // pattern can match other names; the exact string comparison below means only the
                // exact table name yields 0. Only the first returned row is examined.
                if (!datareader.IsDBNull(0))
                {
                    if (datareader.GetString(0) == "multi_user_home_table")
                    {
                        retval = 0;          //已经存在的
                    }
                }
            }
            //断开
            datareader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Code 2 separates a failed query from the missing-connection and missing-table cases,
            // which both stay at 1.
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 2;    //不能执行mysql数据库
        }
        //返回正常
        return retval;
    }

    /// <summary>
    /// 添加新用户数据
    /// time:2025-10
    /// </summary>
    /// <param name="multi_user_home_struct_data"></param>
    /// <returns></returns>
    public byte addMultiUserHome(MultiUserHomeClass multi_user_home_struct_data)
    {
        // Status codes: 1 for a missing connection or a null record, 0 when exactly one row was
        // inserted, 2 when the server reports any other row count, and 3 when the insert throws a
        // MySqlException.
        byte retval = 1;   //错误！
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        // A null record skips the insert and falls through to return 1, the same code as a missing
        // connection, so the caller cannot tell these two cases apart from the result.
        if (multi_user_home_struct_data != null)
        {
            //创建insert请求（sql）
            MySqlCommand cmd = new MySqlCommand("insert into multi_user_home_table (user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index) value(@UserName,@Altert,@CenterID,@CenterName,@AudioPath,@HomeColum,@EnableSound,@SortStatus,@SortFlag,@BatchUpgradeStatus,@UpFirmwareVersion,@UpFirmwareType,@UpFirmwareIndex)", DatabaseConnection);
            // Values are bound as named parameters, so they travel apart from the SQL text and
            // quotes inside a user name cannot change the statement. MySQL accepts VALUE as a
            // synonym for VALUES. The declared sizes, such as 64 for the user name, are the
            // lengths of the parameter declarations.
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
            cmd.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
            cmd.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
            cmd.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
            cmd.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
            cmd.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
            // EnableSound is sent as an unsigned byte; the query methods read it back with
            // GetByte, so both sides must agree on this column holding a value that fits in one
            // byte.
            cmd.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
            cmd.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
            cmd.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
            cmd.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
            cmd.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
            cmd.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
            // Parameters are matched to placeholders by name, not by the order of Add, so each of
            // the 13 names must match its placeholder in the statement text exactly.
            cmd.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;
            //执行sql添加操作
            try
            {
                // ExecuteNonQuery returns the affected row count, and a single-row insert that
                // succeeds reports 1, which is the only count mapped to success.
                if (cmd.ExecuteNonQuery() == 1)
                {
                    retval = 0;     //执行添加成功！
                }
                else
                {
                    retval = 2;       //不能执行添加成功！
                }
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                // Any MySqlException, for example a constraint violation or a value the column
                // rejects, is logged and reported as 3.
                retval = 3;   //既不能执行又不能登录！
            }
        }
        return retval;
    }//添加新用户

    /// <summary>
    /// 删除用户数据
    /// time:2025-10
    /// </summary>
    /// <param name="user_name"></param>
    /// <returns></returns>
    public int deleteMultiUserHome(string user_name)
    {
        // Returns the number of rows deleted. The same 0 is returned for a missing connection, an
        // empty name, no matching row, or a logged error.
        int retval = 0;
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        // Only the empty string is screened out here.
        if (user_name != "")
        {
            //构造sql字符串－－－优先选择
            MySqlCommand cmd = new MySqlCommand("delete from multi_user_home_table where user_name = @UserName", DatabaseConnection);
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            try
            {
                // Every row with this user_name is removed, so two rows sharing the name give a
                // return of 2.
                retval = cmd.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                retval = 0;   //不能连接
            }
        }
        return retval;
    }//删除用户数据

    /// <summary>
    /// 修改用户数据
    /// time:2025-10
    /// </summary>
    /// <param name="user_name"></param>
    /// <param name="multi_user_home_struct_data"></param>
    /// <returns></returns>
    public int modifyMultiUserHome(string user_name, MultiUserHomeClass multi_user_home_struct_data)
    {
        // Returns the server's affected-row count for the update. It returns 0 when the connection
        // is missing, either argument is null, no row matches, or the statement fails.
        int retval = 0;
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        if (user_name != null && multi_user_home_struct_data != null)
        {
            try
            {
                // @UserName0 selects the existing row by its current name while @UserName writes
                // the new name, so passing different values renames the row and passing the same
                // value keeps it. All 13 columns are overwritten, so the caller must supply a
                // complete record, for example one first filled by the single-name
                // queryMultiUserHome overload.
                MySqlCommand cmd = new MySqlCommand("update multi_user_home_table set user_name = @UserName, altert = @Altert, center_id = @CenterID, center_name = @CenterName, audio_path = @AudioPath, home_colum = @HomeColum, enable_sound = @EnableSound, sort_status = @SortStatus, sort_flag = @SortFlag, batch_upgrade_status = @BatchUpgradeStatus, up_firmware_version = @UpFirmwareVersion, up_firmware_type = @UpFirmwareType, up_firmware_index = @UpFirmwareIndex where user_name = @UserName0", DatabaseConnection);
                cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
                cmd.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
                cmd.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
                cmd.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
                cmd.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
                cmd.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
                cmd.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
                cmd.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
                cmd.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
                cmd.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
                cmd.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
                cmd.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
                cmd.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;
                // This is the lookup key; a name that matches no row makes the update change
                // nothing and return 0.
                cmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                retval = cmd.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                retval = 0;  //不能执行mysql数据库
            }
        }
        return retval;
    }//修改数据

    /// <summary>
    /// 查询多用户基本数据（多个数据库记录,这里是数组）
    /// time:2025-10
    /// </summary>
    /// <param name="multi_user_home_struct_data_arrary"></param>
    /// <returns></returns>
    public int queryMultiUserHome(ref MultiUserHomeClass[] multi_user_home_struct_data_arrary)
    {
        // Fills a caller-allocated array in place and returns how many elements were filled. The
        // array and each element in it must already exist, because fields are assigned on the
        // existing objects and no new ones are created.
        int retval = 0;   //query success!
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;    //没有连接好
        }
        // The column order in this select fixes the reader ordinals 0 to 12 used below, so adding
        // or reordering a column means updating every typed getter index. With no ORDER BY, row
        // order is whatever the server returns.
        MySqlCommand mycqlcmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table", DatabaseConnection);
        try
        {
            MySqlDataReader datareader = mycqlcmd.ExecuteReader();
            while (datareader.Read())
            {
                // The array length caps the rows copied: with an array of 5 and a table of 8 rows,
                // 5 elements are filled, the loop stops, and 5 is returned. Elements beyond the
                // returned count keep their earlier contents.
                if (retval >= multi_user_home_struct_data_arrary.Length)  //数据大于获取的数据数量，则不在继续
                    break;
                // Each column is read with a typed getter and no IsDBNull check, so stored values
                // are expected to be non-NULL and of matching types: integers for altert,
                // home_colum and up_firmware_index, and a byte for enable_sound.
                multi_user_home_struct_data_arrary[retval].UserName = datareader.GetString(0);
                multi_user_home_struct_data_arrary[retval].Altert = datareader.GetInt32(1);
                multi_user_home_struct_data_arrary[retval].CenterID = datareader.GetString(2);
                multi_user_home_struct_data_arrary[retval].CenterName = datareader.GetString(3);
                multi_user_home_struct_data_arrary[retval].AudioPath = datareader.GetString(4);
                multi_user_home_struct_data_arrary[retval].HomeColum = datareader.GetInt32(5);
                multi_user_home_struct_data_arrary[retval].EnableSound = datareader.GetByte(6);
                multi_user_home_struct_data_arrary[retval].SortStatus = datareader.GetString(7);
                multi_user_home_struct_data_arrary[retval].SortFlag = datareader.GetString(8);
                multi_user_home_struct_data_arrary[retval].BatchUpgradeStatus = datareader.GetString(9);
                multi_user_home_struct_data_arrary[retval].UpFirmwareVersion = datareader.GetString(10);
                multi_user_home_struct_data_arrary[retval].UpFirmwareType = datareader.GetString(11);
                multi_user_home_struct_data_arrary[retval].UpFirmwareIndex = datareader.GetInt32(12);
                retval++;
            }
            datareader.Close();//通过返回数组长度来查给数组长度
        }
        catch (MySqlException mysql_exception)
        {
            // If the error comes after some rows were copied, those elements stay changed even
            // though 0 is returned.
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 0;   //不能执行
        }
        return retval;
    }//查找多条用户数据，存入数组

    /// <summary>
    /// 从用户表查询多个的数据
    /// time:2025-10
    /// </summary>
    /// <param name="multi_user_home_list"></param>
    /// <returns></returns>
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list)
    {
        // Appends rows to the caller's list without clearing it, and returns only the number added
        // by this call. A list that already holds 3 items, read against a table of 4 rows, ends
        // with 7 items and a return of 4. The list must not be null.
        int retval = 0;   //query success!
        MultiUserHomeClass multi_user_home_struct_data = null;
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;    //没有连接好
        }
        MySqlCommand mycqlcmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table", DatabaseConnection);
        try
        {
            MySqlDataReader datareader = mycqlcmd.ExecuteReader();
            while (datareader.Read())
            {
                // A fresh object per row keeps list entries independent; reusing one instance
                // would leave every entry pointing at the last row read.
                multi_user_home_struct_data = new MultiUserHomeClass();
                multi_user_home_struct_data.UserName = datareader.GetString(0);
                multi_user_home_struct_data.Altert = datareader.GetInt32(1);
                multi_user_home_struct_data.CenterID = datareader.GetString(2);
                multi_user_home_struct_data.CenterName = datareader.GetString(3);
                multi_user_home_struct_data.AudioPath = datareader.GetString(4);
                multi_user_home_struct_data.HomeColum = datareader.GetInt32(5);
                multi_user_home_struct_data.EnableSound = datareader.GetByte(6);
                multi_user_home_struct_data.SortStatus = datareader.GetString(7);
                multi_user_home_struct_data.SortFlag = datareader.GetString(8);
                multi_user_home_struct_data.BatchUpgradeStatus = datareader.GetString(9);
                multi_user_home_struct_data.UpFirmwareVersion = datareader.GetString(10);
                multi_user_home_struct_data.UpFirmwareType = datareader.GetString(11);
                multi_user_home_struct_data.UpFirmwareIndex = datareader.GetInt32(12);
                multi_user_home_list.Add(multi_user_home_struct_data);
                retval++;
            }
            datareader.Close();//通过返回数组长度来查给数组长度
        }
        catch (MySqlException mysql_exception)
        {
            // Rows appended before the error remain in the list while the method still returns 0.
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 0;   //不能执行
        }
        return retval;
    }//查找多条用户数据，存入列表

    /// <summary>
    /// 指定查询用户名
    /// time:2025-10
    /// </summary>
    /// <param name="user_name"></param>
    /// <param name="multi_user_home_struct_data"></param>
    /// <returns></returns>
    public int queryMultiUserHome(string user_name, ref MultiUserHomeClass multi_user_home_struct_data)
    {
        // Fills the caller's existing object in place, because the ref parameter is never
        // reassigned, so that object must not be null. Returns 1 when a row was found and 0
        // otherwise. On 0 the object keeps whatever values it held before.
        int retval = 0;
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;    //没有连接好
        }
        if (user_name != null)
        {
            try
            {
                //构造sql字符串－－－优先选择
                MySqlCommand mycqlcmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table where user_name = @UserName", DatabaseConnection);
                mycqlcmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
                MySqlDataReader datareader = mycqlcmd.ExecuteReader();
                // Only the first matching row is copied. Any further rows with the same user_name
                // are left unread when the reader is closed.
                if (datareader.Read())
                {
                    multi_user_home_struct_data.UserName = datareader.GetString(0);
                    multi_user_home_struct_data.Altert = datareader.GetInt32(1);
                    multi_user_home_struct_data.CenterID = datareader.GetString(2);
                    multi_user_home_struct_data.CenterName = datareader.GetString(3);
                    multi_user_home_struct_data.AudioPath = datareader.GetString(4);
                    multi_user_home_struct_data.HomeColum = datareader.GetInt32(5);
                    multi_user_home_struct_data.EnableSound = datareader.GetByte(6);
                    multi_user_home_struct_data.SortStatus = datareader.GetString(7);
                    multi_user_home_struct_data.SortFlag = datareader.GetString(8);
                    multi_user_home_struct_data.BatchUpgradeStatus = datareader.GetString(9);
                    multi_user_home_struct_data.UpFirmwareVersion = datareader.GetString(10);
                    multi_user_home_struct_data.UpFirmwareType = datareader.GetString(11);
                    multi_user_home_struct_data.UpFirmwareIndex = datareader.GetInt32(12);
                    retval++;
                }
                datareader.Close();
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                retval = 0;   //不能执行
            }
        }
        return retval;        //query success!
    }//获取指定的用户名

    /// <summary>
    ///  按用户列表特别方式排序查询用户数据
    /// </summary>
    /// <param name="multi_user_home_list"></param>
    /// <param name="attributes"></param>
    /// <param name="arrange_strings"></param>
    /// <returns></returns>
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list, string attributes, string arrange_strings)
    {
        // Returns the number of rows appended to the caller's list in the requested order, or 0
        // when the arguments are rejected, the connection is missing, or the query fails.
        int retval = 0;   //query success!
        MultiUserHomeClass multi_user_home_struct_data = null;
        // The switch accepts only the 13 listed column names. Any other value, including null,
        // goes to the default branch and returns 0 without touching the connection or the list.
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
                // Only these four exact spellings of the sort direction pass; a value such as
                // "Asc" returns 0. These checks come before the connection checks, so rejected
                // arguments leave DatabaseConnection untouched.
                if (arrange_strings != "ASC" && arrange_strings != "DESC" && arrange_strings != "asc" && arrange_strings != "desc")   //排序方式是否正确，不正确就退出
                    return retval;
                if (DatabaseConnection == null)
                    return retval;        //不能执行mysql数据库
                //是否已经连接数据库
                if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
                {
                    DatabaseConnection.Close();
                    DatabaseConnection = null;
                    return retval;
                }
                // A column name and sort keyword cannot be bound as parameters, so they are joined
                // into the SQL text, and only the values already checked above reach this point.
                // For example, "home_colum" with "desc" produces "... order by home_colum desc".
                // Rows that tie on the sort column come back in no set order.
                MySqlCommand mycqlcmd = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag, batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table order by " + attributes + " " + arrange_strings, DatabaseConnection);
                try
                {
                    MySqlDataReader datareader = mycqlcmd.ExecuteReader();
                    while (datareader.Read())
                    {
                        multi_user_home_struct_data = new MultiUserHomeClass();
                        multi_user_home_struct_data.UserName = datareader.GetString(0);
                        multi_user_home_struct_data.Altert = datareader.GetInt32(1);
                        multi_user_home_struct_data.CenterID = datareader.GetString(2);
                        multi_user_home_struct_data.CenterName = datareader.GetString(3);
                        multi_user_home_struct_data.AudioPath = datareader.GetString(4);
                        multi_user_home_struct_data.HomeColum = datareader.GetInt32(5);
                        multi_user_home_struct_data.EnableSound = datareader.GetByte(6);
                        multi_user_home_struct_data.SortStatus = datareader.GetString(7);
                        multi_user_home_struct_data.SortFlag = datareader.GetString(8);
                        multi_user_home_struct_data.BatchUpgradeStatus = datareader.GetString(9);
                        multi_user_home_struct_data.UpFirmwareVersion = datareader.GetString(10);
                        multi_user_home_struct_data.UpFirmwareType = datareader.GetString(11);
                        multi_user_home_struct_data.UpFirmwareIndex = datareader.GetInt32(12);
                        // As in the unsorted list overload, rows are appended and the caller's
                        // list is not cleared first.
                        multi_user_home_list.Add(multi_user_home_struct_data);
                        retval++;
                    }
                    datareader.Close();//通过返回数组长度来查给数组长度
                }
                catch (MySqlException mysql_exception)
                {
                    printfDatabaseErrorDiary(mysql_exception.ToString());
                    retval = 0;   //不能执行
                }
                break;
            // Unlisted column names end here, and the method returns the initial 0.
            default: break;
        }
        return retval;
    }//查找多条用户数据，存入列表，有排序

    /// <summary>
    /// 建立用户升级表
    /// </summary>
    /// <returns></returns>
    public byte createMultiUserUpgradeTable()
    {
        //实现功能：新建mult_user_upgrade_table数据表
        byte retval = 1;   //错误！
        // Returns the ExecuteNonQuery count cast to byte. A successful CREATE TABLE reports 0
        // affected rows, so success gives 0. A missing connection gives 1, and a MySqlException,
        // such as the table already existing, gives 2. isMultiUserUpgradeTable can be used to
        // decide whether this call is needed.
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        //执行SQL新建语句  
        MySqlCommand cmd = new MySqlCommand("create table multi_user_upgrade_table(user_name varchar(64), device_name varchar(32), firmware_download_flag int, firmware_download_state int, download_version varchar(64), download_path varchar(150), latest_version varchar(64), firmware1_crc varchar(32), firmware2_crc varchar(32), firmware3_crc varchar(32), primary key(user_name, device_name))", DatabaseConnection);
        // The composite primary key on (user_name, device_name) allows one user to own several
        // rows, one per device, but never two rows for the same user and device pair.
        try
        {
            retval = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exception)
        {
            // Calling this when the table already exists lands here and returns 2, after logging
            // the server error.
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 2;       //不能执行添加成功！
        }
        //返回正常
        return retval;
    }//建立mult_user_upgrade_table

    /// <summary>
    /// 判断是否存在mult_user_upgrade_table数据表
    /// </summary>
    /// <returns></returns>
    public byte isMultiUserUpgradeTable()
    {
        //实现功能：判断mult_user_upgrade_table数据表是否存在
        byte retval = 1;   //错误！
        // Uses the same codes as isMultiUserHomeTable: 0 when the table exists, 1 for a missing
        // connection or no matching table, and 2 on a MySqlException.
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        //执行SQL语句：show tables like 'mult_user_upgrade_table'  
        MySqlCommand cmd = new MySqlCommand("show tables like 'multi_user_upgrade_table'", DatabaseConnection);
        try
        {
            //执行SQL查询，返回查询结果数据集
            MySqlDataReader datareader = cmd.ExecuteReader();
            //向下读取mysql_data_reader条记录,可能不存在作用大
            if (datareader.Read())
            {
                if (!datareader.IsDBNull(0))
                {
                    // The exact comparison guards against the underscore wildcard in the LIKE
                    // pattern matching a differently named table.
                    if (datareader.GetString(0) == "multi_user_upgrade_table")
                    {
                        retval = 0;          //已经存在的
                    }
                }
            }
            //断开
            datareader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 2;    //不能执行mysql数据库
        }
        //返回正常
        return retval;
    }

    /// <summary>
    /// 添加新用户升级数据
    /// </summary>
    /// <param name="multi_user_upgrade_struct_data"></param>
    /// <returns></returns>
    public byte addMultiUserUpgrade(MultiUserUpgradeClass multi_user_upgrade_struct_data)
    {
        // Status codes: 1 for a missing connection or a null record, 0 for one inserted row, 2 for
        // any other row count, and 3 for a MySqlException.
        byte retval = 1;   //错误！
        if (DatabaseConnection == null)
            return retval;        //不能执行mysql数据库
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        // A null record skips the insert and returns 1, indistinguishable from a missing
        // connection.
        if (multi_user_upgrade_struct_data != null)
        {
            //创建insert请求（sql）
            MySqlCommand cmd = new MySqlCommand("insert into multi_user_upgrade_table (user_name, device_name, firmware_download_flag, firmware_download_state, download_version, download_path, latest_version, firmware1_crc, firmware2_crc, firmware3_crc) value(@UserName,@DeviceName,@FirmwareDownloadFlag,@FirmwareDownloadState,@DownloadVersion,@DownloadPath,@LatestVersion,@Firmware1_CRC,@Firmware2_CRC,@Firmware3_CRC)", DatabaseConnection);
            // The declared sizes follow the column lengths in createMultiUserUpgradeTable: 64 for
            // user name, download version and latest version, 32 for device name and each CRC, and
            // 150 for the download path.
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.UserName;
            cmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.DeviceName;
            cmd.Parameters.Add("@FirmwareDownloadFlag", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadFlag;
            cmd.Parameters.Add("@FirmwareDownloadState", MySqlDbType.Int32).Value = multi_user_upgrade_struct_data.FirmwareDownloadState;
            cmd.Parameters.Add("@DownloadVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.DownloadVersion;
            cmd.Parameters.Add("@DownloadPath", MySqlDbType.VarChar, 150).Value = multi_user_upgrade_struct_data.DownloadPath;
            cmd.Parameters.Add("@LatestVersion", MySqlDbType.VarChar, 64).Value = multi_user_upgrade_struct_data.LatestVersion;
            cmd.Parameters.Add("@Firmware1_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware1_CRC;
            cmd.Parameters.Add("@Firmware2_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware2_CRC;
            cmd.Parameters.Add("@Firmware3_CRC", MySqlDbType.VarChar, 32).Value = multi_user_upgrade_struct_data.Firmware3_CRC;
            //执行sql添加操作
            try
            {
                // A successful single-row insert reports exactly 1 affected row, which is the only
                // count that maps to 0.
                if (cmd.ExecuteNonQuery() == 1)
                {
                    retval = 0;     //执行添加成功！
                }
                else
                {
                    retval = 2;       //不能执行添加成功！
                }
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                // Inserting a user and device pair that already exists violates the composite
                // primary key, so the server raises a MySqlException and the method returns 3.
                retval = 3;   //既不能执行又不能登录！
            }
        }
        return retval;
    }//添加新用户升级数据

    /// <summary>
    /// 删除用户升级数据
    /// </summary>
    /// <param name="user_name"></param>
    /// <returns></returns>
    public int deleteMultiUserUpgrade(string user_name)
    {
        // Removes every device row belonging to the user and returns how many went, so a user with
        // 3 devices gives 3. The same 0 is returned for a missing connection, an empty name, no
        // match, or an error.
        int retval = 0;
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        // Only the empty string is screened out here.
        if (user_name != "")
        {
            //构造sql字符串－－－优先选择
            MySqlCommand cmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName", DatabaseConnection);
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            try
            {
                retval = cmd.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exception)
            {
                printfDatabaseErrorDiary(mysql_exception.ToString());
                retval = 0;   //不能连接
            }
        }
        return retval;
    }//删除用户升级数据

    /// <summary>
    /// 删除指定设备的用户升级数据
    /// </summary>
    /// <param name="user_name"></param>
    /// <param name="device_name"></param>
    /// <returns></returns>
    public int deleteMultiUserUpgrade(string user_name, string device_name)
    {
        // Unlike the single-argument overload, there is no empty-name check here. Because
        // (user_name, device_name) is the primary key, at most one row matches, so the result is 1
        // when a row was removed and 0 for no match, a missing connection, or a logged error.
        int retval = 0;
        if (DatabaseConnection == null)
            return retval;
        //是否已经连接数据库
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return retval;
        }
        //构造sql字符串－－－优先选择
        MySqlCommand cmd = new MySqlCommand("delete from multi_user_upgrade_table where user_name = @UserName and device_name = @DeviceName", DatabaseConnection);
        // Both parameters are bound by name, and the row is removed only when both values match
        // the same row.
        cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        cmd.Parameters.Add("@DeviceName", MySqlDbType.VarChar, 32).Value = device_name;
        try
        {
            retval = cmd.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exception)
        {
            printfDatabaseErrorDiary(mysql_exception.ToString());
            retval = 0;   //不能连接
        }
        return retval;
    }//删除指定设备的用户升级数据
}

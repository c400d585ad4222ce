/*
 * Manages a MySQL session held in DatabaseConnection, which every instance method here shares. The
 * methods drop and describe tables, check for, create, refill and read a few small settings
 * tables, read the server version and connection limit, and set global server variables. Each
 * instance method checks that connection first and returns a failure code without running SQL if
 * it is unusable. A caught MySqlException is written through printfDatabaseErrorDiary and turned
 * into a return code rather than rethrown. A table is usually checked with its is...Table method,
 * created with create...Table if absent, then written with add... and read with query...; the
 * static isMySQL touches only the Windows registry.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using MSM;

/// <summary>
/// 数据库操作类
/// </summary>
public partial class DatabaseOperationClass
{
    /// <summary>
    /// 删除数据库中的一个表
    /// </summary>
    /// <param name="table_name">表名</param>
    /// <returns>
    /// 0:成功 1:失败
    /// </returns>
    public int deleteTable(string table_name)
    {
        MySqlCommand myCommand;
        MySqlDataReader myReader;

        // A null connection returns 1 at once; no command is built and nothing reaches the server.
        if (DatabaseConnection == null)
        {
            return 1;
        }
        // A connection found Closed is closed again and the field is set to null, so this and
        // every later call in the class takes the null branch until the field is assigned a new
        // connection.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }
        // The name is joined into the SQL text exactly as given, so it must already be a valid
        // identifier, backticks included if it needs them.
        myCommand = new MySqlCommand("drop table " + table_name, DatabaseConnection);

        try
        {
            // DROP TABLE returns no rows; the reader is closed straight away because the
            // connection cannot run its next command while a reader is still open on it.
            myReader = myCommand.ExecuteReader();
            myReader.Close();
        }
        catch (MySqlException e)
        {
            // Any server error, such as dropping a table that does not exist, is logged and
            // reported as 1.
            printfDatabaseErrorDiary(e.ToString());
            return 1;
        }


        return 0;
    }

    /// <summary>
    /// 查询一个表的所有字段类型信息
    /// </summary>
    /// <param name="table_name">表名</param>
    /// <param name="table_field_type_list">保存一个表所有字段类型信息的数组</param>
    /// <returns>
    /// >0:成功找到字段数量
    /// 0:失败
    /// </returns>
    public int queryTableFieldTypeInformation(string table_name, ref List<TableFieldTypeClass> table_field_type_list)
    {
        // i counts rows read and is also the return value, so the early returns below yield 0, the
        // failure code.
        int i = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;
        TableFieldTypeClass table_field_type;

        if (DatabaseConnection == null)
        {
            return i;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return i;
        }
        // MySQL DESC returns one row per column of the table, with six columns (Field, Type, Null,
        // Key, Default, Extra) that are copied below in that order.
        myCommand = new MySqlCommand("desc " + table_name, DatabaseConnection);


        try
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                // A new object for each row; a NULL column, such as Default on a column that has
                // none, leaves that property at whatever TableFieldTypeClass sets by default.
                table_field_type = new TableFieldTypeClass();
                if (!myReader.IsDBNull(0))
                {
                    //第一个字段,字段名
                    table_field_type.FieldName = myReader.GetString(0);
                }
                if (!myReader.IsDBNull(1))
                {
                    //第二个字段,字段类型
                    table_field_type.FieldType = myReader.GetString(1);
                }
                if (!myReader.IsDBNull(2))
                {
                    //第三个字段,是否为空
                    table_field_type.FieldNullFlag = myReader.GetString(2);
                }
                if (!myReader.IsDBNull(3))
                {
                    //第四个字段,键状态
                    table_field_type.FieldKeyStatus = myReader.GetString(3);
                }
                if (!myReader.IsDBNull(4))
                {
                    //第五个字段,默认值
                    table_field_type.FieldDefaultValue = myReader.GetString(4);
                }
                if (!myReader.IsDBNull(5))
                {
                    //第六个字段,其它信息
                    table_field_type.FiledOtherInformation = myReader.GetString(5);
                }
                //一个表有多个字段
                table_field_type_list.Add(table_field_type);
                // The list is not cleared first, so rows are appended to what the caller passed
                // in; with 2 entries already present and a 3-column table the list ends with 5 and
                // the method returns 3.
                i++;
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            // A failure partway through still returns 0, but entries added before it stay in the
            // caller's list.
            i = 0;
        }

        return i;
    }

    /// <summary>
    /// Array overload of the method above: it writes into the existing elements, so the array must
    /// be sized in advance and every element must be non-null. Rows beyond the array's length are
    /// skipped but still counted, so a 4-slot array and a 6-column table fill slots 0 to 3 and
    /// return 6.
    /// </summary>
    public int queryTableFieldTypeInformation(string table_name, ref TableFieldTypeClass[] table_field_type_array)
    {
        int i = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return i;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return i;
        }
        myCommand = new MySqlCommand("desc " + table_name, DatabaseConnection);
        
        try
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                // Keeps writes inside the array; rows past its end are read but not stored.
                if (i < table_field_type_array.Length)
                {
                    if (!myReader.IsDBNull(0))
                    {
                        //第一个字段,字段名
                        table_field_type_array[i].FieldName = myReader.GetString(0);
                    }
                    if (!myReader.IsDBNull(1))
                    {
                        //第二个字段,字段类型
                        table_field_type_array[i].FieldType = myReader.GetString(1);
                    }
                    if (!myReader.IsDBNull(2))
                    {
                        //第三个字段,是否为空
                        table_field_type_array[i].FieldNullFlag = myReader.GetString(2);
                    }
                    if (!myReader.IsDBNull(3))
                    {
                        //第四个字段,键状态
                        table_field_type_array[i].FieldKeyStatus = myReader.GetString(3);
                    }
                    if (!myReader.IsDBNull(4))
                    {
                        //第五个字段,默认值
                        table_field_type_array[i].FieldDefaultValue = myReader.GetString(4);
                    }
                    if (!myReader.IsDBNull(5))
                    {
                        //第六个字段,其它信息
                        table_field_type_array[i].FiledOtherInformation = myReader.GetString(5);
                    }
                }

                // Counted outside the bounds check, so the return reports the table's column count
                // rather than the number of slots filled.
                i++;
            }
            myReader.Close();
        }
        catch(MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            // Slots written before the error keep their values even though 0 is returned.
            i = 0;
        }

        return i;
    }

    /// <summary>
    /// 判断用户表中是否包含某一条字段类型
    /// </summary>
    /// <param name="field_type_name">字段类型</param>
    /// <returns>
    /// true:包含 false:不包含
    /// </returns>
    public bool isTableFieldType(string table_name, string field_type_name)
    {
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return false;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return false;
        }
        // The name is matched against the first DESC column, the column name, and not against the
        // Type column.
        myCommand = new MySqlCommand("desc " + table_name, DatabaseConnection);

        try
        {
            myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                //字段名
                if (!myReader.IsDBNull(0) && myReader.GetString(0) == field_type_name)
                {
                    // Closed before the early return so the connection is free for the next
                    // command.
                    myReader.Close();
                    return true;
                }
            }
            myReader.Close();
        }
        catch(MySqlException e)
        {
            // A server error falls through to false, which looks the same to the caller as "column
            // not present".
            printfDatabaseErrorDiary(e.ToString());
        }

        return false;
    }

    /// <summary>
    /// 查询Mysql数据库的版本号
    /// </summary>
    /// <param name="mysql_version">保存Mysql数据库的版本号</param>
    /// <returns>
    /// 1:成功 0:失败
    /// </returns>
    public int queryMySQLVersion(ref string mysql_version)
    {
        MySqlCommand myCommand;
        MySqlDataReader myReader;

        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }

        // A null argument skips the query entirely, yet the method still returns 1 and the
        // argument stays null.
        if (mysql_version != null)
        {
            myCommand = new MySqlCommand("select version()", DatabaseConnection);
            try
            {
                myReader = myCommand.ExecuteReader();
                // Only the first row is read; if it is missing or NULL, the caller's string is
                // left as it was and 1 is still returned.
                if (myReader.Read())
                {
                    //第一个字段,版本号
                    if (!myReader.IsDBNull(0))
                    { mysql_version = myReader.GetString(0); }
                }
                myReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                return 0;
            }
        }

        // 1 is returned after a successful read, after a read that found nothing, and when the
        // query was skipped for a null argument.
        return 1;
    }

    /// <summary>
    /// 判断是否安装了MySQL
    /// </summary>
    /// <returns>
    /// true:是 false:否
    /// </returns>
    static public bool isMySQL()
    {
        bool return_value = false;
        // Static and independent of DatabaseConnection; it only looks at registry keys on the
        // local machine.
        Microsoft.Win32.RegistryKey rkLocalMachine = null;
        Microsoft.Win32.RegistryKey rksoftware = null;
        //打开注册表进行判断
        try
        {
            // Any exception while opening a key, for example from lack of access, is swallowed by
            // the catch below, and false is returned.
            rkLocalMachine = Microsoft.Win32.Registry.LocalMachine;
            // Keys are probed under the local machine hive from 5.6 down to 5.0, and the first
            // one that opens ends the search. Only whether any of them opens matters; no value
            // inside the key is read.
            if (rksoftware == null)
            {
                string stmysqlString = "SOFTWARE\\MySQL AB\\MySQL Server 5.6";
                rksoftware = rkLocalMachine.OpenSubKey(stmysqlString);
            }
            if (rksoftware == null)
            {
                string stmysqlString = "SOFTWARE\\MySQL AB\\MySQL Server 5.5";
                rksoftware = rkLocalMachine.OpenSubKey(stmysqlString);
            }
            if (rksoftware == null)
            {
                string stmysqlString = "SOFTWARE\\MySQL AB\\MySQL Server 5.4";
                rksoftware = rkLocalMachine.OpenSubKey(stmysqlString);
            }
            if (rksoftware == null)
            {
                string stmysqlString = "SOFTWARE\\MySQL AB\\MySQL Server 5.1";
                rksoftware = rkLocalMachine.OpenSubKey(stmysqlString);
            }
            if (rksoftware == null)
            {
                string stmysqlString = "SOFTWARE\\MySQL AB\\MySQL Server 5.0";
                rksoftware = rkLocalMachine.OpenSubKey(stmysqlString);
            }

            if (rksoftware != null)
            {
                return_value = true;
            }

        }
        catch (Exception)
        {//异常
        }

        // False when no probed key opened or when an exception was caught.
        return return_value;
    }

    /// <summary>
    /// 创建开放时间段数据表
    /// </summary>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte createRangeTimeTable()
    {
        // 1 is kept for the early returns; after the CREATE runs it is replaced by the statement's
        // result or by 2.
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        if (DatabaseConnection != null)
        {
            // Start and end times are stored as text and the table has no key, so nothing in the
            // schema limits it to one row; the truncate in addRangeTimeTable is what keeps it to
            // one.
            myCommand = new MySqlCommand("create table range_time_table(start_time varchar(50), end_time varchar(50), enable_sound_flag int)", DatabaseConnection);
            try
            {
                // CREATE TABLE reports 0 affected rows, so success yields the documented 0; an
                // existing table makes the server raise an error, which gives 2.
                return_value = (byte)myCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                return_value = 2;
            }
        }

        return return_value;
    }

    /// <summary>
    /// 查询开放时间段表是否存在
    /// </summary>
    /// <returns>
    /// 0:存在 1:条件不符合或不存在 2:失败
    /// </returns>
    public byte isRangeTimeTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // In SHOW TABLES LIKE, '_' matches any single character, so the pattern also accepts
        // look-alike names; comparing the first row's text exactly below confirms it is this
        // table.
        myCommand = new MySqlCommand("show tables like 'range_time_table'", DatabaseConnection);
        try
        {
            myReader = myCommand.ExecuteReader();
            // No row leaves 1, the same code as a missing connection, so callers cannot tell
            // "absent" from "not connected".
            if (myReader.Read())
            {
                if (!myReader.IsDBNull(0) && myReader.GetString(0) == "range_time_table")
                {
                    return_value = 0;
                }
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 将一组开放时间段信息添加到数据库
    /// </summary>
    /// <param name="range_time_struct">开放时间段</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte addRangeTimeTable(RangeTimeClass range_time_struct)
    {
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null argument returns 1 and leaves the table unchanged.
        if (range_time_struct != null)
        {
            //删除原有的列表
            myCommand = new MySqlCommand("truncate table range_time_table", DatabaseConnection);
            // A failed truncate is only logged and the insert still runs, so the old row can
            // remain next to the new one.
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
            }

            // The two times go in as VarChar(50) parameters, with null replaced by an empty
            // string; the flag's ToString() text is written into the statement itself.
            myCommand = new MySqlCommand("insert into range_time_table (start_time, end_time, enable_sound_flag) values(@StartTime, @EndTime, " + range_time_struct.EnableSoundFlag.ToString() + ")",
                                                             DatabaseConnection);
            //开始时间
            myCommand.Parameters.Add("@StartTime", MySqlDbType.VarChar, 50).Value = range_time_struct.StartTime ?? string.Empty;
            //结束时间
            myCommand.Parameters.Add("@EndTime", MySqlDbType.VarChar, 50).Value = range_time_struct.EndTime ?? string.Empty;
            try
            {
                // 0 only when the server reports exactly one inserted row; any other count leaves
                // 1.
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                return_value = 2;
            }
        }

        return return_value;
    }

    /// <summary>
    /// 查询开放时间段信息
    /// </summary>
    /// <param name="range_time_struct">保存开放时间段的数组</param>
    /// <returns>
    /// >0:成功 0:失败
    /// </returns>
    public int queryRangeTimeTable(ref RangeTimeClass range_time_struct)
    {
        int count = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return count;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // The caller supplies the object to fill; a null one returns 0 without running the query.
        if (range_time_struct != null)
        {

            myCommand = new MySqlCommand("select start_time, end_time, enable_sound_flag from range_time_table", DatabaseConnection);
            try
            {
                myReader = myCommand.ExecuteReader();
                // Each row overwrites the same fields, so with several rows the object holds the
                // last one and count tells how many were read. A NULL time or a non-int flag
                // throws from GetString or the cast; those are not MySqlException, so they pass
                // out of this method.
                while (myReader.Read())
                {
                    //开始时间
                    range_time_struct.StartTime = myReader.GetString(0);
                    //结束时间
                    range_time_struct.EndTime = myReader.GetString(1);
                    //启用声音标志
                    range_time_struct.EnableSoundFlag = (int)myReader.GetValue(2);
                    count++;
                }
                myReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // Fields already set from earlier rows stay set even though 0 is returned.
                count = 0;
            }
        }
        return count;
    }

    /// <summary>
    /// 创建控制中心信息表
    /// </summary>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte createControlCenterInformationTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Two text columns and no key; addControlCenterInformation keeps the table to one row by
        // truncating before each insert.
        myCommand = new MySqlCommand("create table control_center_information_table(control_center_id varchar(50), control_center_name varchar(200))", DatabaseConnection);
        try
        {
            // As with the other create methods, success gives 0 affected rows and an existing
            // table gives 2 through the catch.
            return_value = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 查询控制中心信息表是否存在
    /// </summary>
    /// <returns>
    /// 0:存在 1:条件不符合或不存在 2:失败
    /// </returns>
    public byte isControlCenterInformationTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;
        MySqlDataReader myReader;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Same existence check as the opening-hours table: a LIKE pattern, then an exact
        // comparison on the first row.
        myCommand = new MySqlCommand("show tables like 'control_center_information_table'", DatabaseConnection);
        try
        {
            myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                if (!myReader.IsDBNull(0) && myReader.GetString(0) == "control_center_information_table")
                {
                    return_value = 0;
                }
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 将一组控制中心信息添加到数据库
    /// </summary>
    /// <param name="control_center_struct">控制中心信息</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte addControlCenterInformation(ControlCenterClass control_center_struct)
    {
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null argument returns 1 and skips both the truncate and the insert.
        if (control_center_struct != null)
        {
            //删除原有的列表
            myCommand = new MySqlCommand("truncate table control_center_information_table", DatabaseConnection);
            // As with the opening hours, a failed truncate is only logged and the insert is still
            // attempted.
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
            }
            try
            {
                // Here the properties go into the parameters as they are, with no empty-string
                // fallback as in the opening-hours insert.
                string sqlStatement = "insert into `control_center_information_table` (`control_center_id`, `control_center_name`) values(@ControlCenterID, @ControlCenterName)";
                myCommand = new MySqlCommand(sqlStatement, DatabaseConnection);
                //控制中心编号
                myCommand.Parameters.Add("@ControlCenterID", MySqlDbType.VarChar, 50).Value = control_center_struct.ControlCenterID;
                //控制中心名
                myCommand.Parameters.Add("@ControlCenterName", MySqlDbType.VarChar, 200).Value = control_center_struct.ControlCenterName;
                // Exactly one inserted row gives 0; any other count leaves 1.
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                return_value = 2;
            }
        }

        return return_value;
    }

    /// <summary>
    /// 查询控制中心信息
    /// </summary>
    /// <param name="control_center_struct">控制中心信息</param>
    /// <returns>
    /// >0:成功 0:失败
    /// </returns>
    public int queryControlCenterInformation(ref ControlCenterClass control_center_struct)
    {
        int count = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return count;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        if (control_center_struct != null)
        {

            myCommand = new MySqlCommand("select control_center_id, control_center_name from control_center_information_table", DatabaseConnection);
            try
            {
                // As with the opening hours, each row overwrites the same object, so count above 1
                // means several rows were present. A NULL throws, and the reader is closed all the same.
                using (myReader = myCommand.ExecuteReader())
                while (myReader.Read())
                {
                    //控制中心编号
                    control_center_struct.ControlCenterID = myReader.GetString(0);
                    //控制中心名
                    control_center_struct.ControlCenterName = myReader.GetString(1);
                    count++;
                }
                myReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // Fields filled before the error keep their values even though 0 is returned.
                count = 0;
            }
        }
        return count;
    }

    /// <summary>
    /// 创建全局启用自动关机表
    /// </summary>
    /// <returns>
    /// 0:成功 1:条件不符合 >1:失败
    /// </returns>
    public byte createAlertEnableTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // One int column and no key; addAlertEnable truncates before each insert so the table
        // holds a single row.
        myCommand = new MySqlCommand("create table alert_enable_table(alert_sbit int)", DatabaseConnection);
        try
        {
            // Success reports 0 affected rows; an existing table or any other server error gives
            // 2.
            return_value = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 查询全局启用自动关机表是否存在
    /// </summary>
    /// <returns>
    /// 0:存在 1:条件不符合或不存在 2:失败
    /// </returns>
    public byte isAlertEnableTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;
        MySqlDataReader myReader;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Same existence check as the other settings tables.
        myCommand = new MySqlCommand("show tables like 'alert_enable_table'", DatabaseConnection);
        try
        {
            myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                if (!myReader.IsDBNull(0) && myReader.GetString(0) == "alert_enable_table")
                {
                    return_value = 0;
                }
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 将一组全局启用自动关机信息添加到数据库
    /// </summary>
    /// <param name="alert_enable_struct">全局启用自动关机</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte addAlertEnable(AlertEnableClass alert_enable_struct)
    {
        byte return_value = 1;
        MySqlCommand myCommand;
        // Used only for the version-table bookkeeping below, before the alert table is touched.
        VersionStructClass version_struct = new VersionStructClass();

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        //查询数据库中是否有版本信息表
        if (isVersionTable() != 0)
        {
            //创建
            createVersionTable();
            // Any non-zero result from isVersionTable (absent, no connection or an error) leads
            // here: the table is created and MySqlVersionNumber is written. The results of these
            // calls are not checked.
            version_struct.Version = MySqlVersionNumber;
            addVersionData(version_struct);
        }
        else
        {
            // The stored version is read and rewritten only if it differs from MySqlVersionNumber.
            // On both paths, what the version calls return never changes this method's result.
            queryVersionData(ref version_struct);
            if (version_struct.Version != MySqlVersionNumber)
            {
                version_struct.Version = MySqlVersionNumber;
                addVersionData(version_struct);
            }
        }

        // A null argument returns 1 after the version bookkeeping has already run.
        if (alert_enable_struct != null)
        {
            //删除原有的列表
            myCommand = new MySqlCommand("truncate table alert_enable_table", DatabaseConnection);
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
            }

            // Same truncate-then-insert as the other settings tables; AlertSbit's ToString() text
            // is written into the statement.
            myCommand = new MySqlCommand("insert into alert_enable_table (alert_sbit) values( " + alert_enable_struct.AlertSbit.ToString() + ")",
                                                             DatabaseConnection);
            try
            {
                // 0 only for exactly one inserted row.
                if (myCommand.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                return_value = 2;
            }
        }

        return return_value;
    }

    /// <summary>
    /// 查询全局启用自动关机信息
    /// </summary>
    /// <param name="alert_enable_struct">全局启用自动关机</param>
    /// <returns>
    /// >0:成功 0:失败
    /// </returns>
    public int queryAlertEnable(ref AlertEnableClass alert_enable_struct)
    {
        int count = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;
        VersionStructClass version_struct = new VersionStructClass();

        if (DatabaseConnection == null)
        {
            return count;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        //查询数据库中是否有版本信息表
        if (isVersionTable() != 0)
        {
            //创建
            createVersionTable();
            // The same version bookkeeping as in addAlertEnable runs here too, so even a read can
            // create or write the version table.
            version_struct.Version = MySqlVersionNumber;
            addVersionData(version_struct);
        }
        else
        {
            queryVersionData(ref version_struct);
            if (version_struct.Version != MySqlVersionNumber)
            {
                version_struct.Version = MySqlVersionNumber;
                addVersionData(version_struct);
            }
        }

        if (alert_enable_struct != null)
        {

            myCommand = new MySqlCommand("select alert_sbit from alert_enable_table", DatabaseConnection);
            try
            {
                myReader = myCommand.ExecuteReader();
                // Each row overwrites AlertSbit, so the last row wins and count is the number of
                // rows. A NULL or non-int value makes the cast throw an exception that is not
                // caught here.
                while (myReader.Read())
                {
                    //全局启用自动关机
                    alert_enable_struct.AlertSbit = (int)myReader.GetValue(0);
                    count++;
                }
                myReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // A value set from an earlier row is kept even though 0 is returned.
                count = 0;
            }
        }
        return count;
    }

    /// <summary>
    /// 查询最大连接数
    /// </summary>
    /// <returns>
    /// >0:成功找到 0:失败
    /// </returns>
    public int queryMysqlMaxConnections()
    {
        int max_connection = 0;
        MySqlCommand myCommand;
        MySqlDataReader myReader;


        if (DatabaseConnection == null)
        {
            return max_connection;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return max_connection;
        }

        // The pattern can match more than one variable, since max_user_connections also contains
        // the text, and only the first row returned is read.
        myCommand = new MySqlCommand("show variables like '%max_connections%'", DatabaseConnection);
        try
        {
            myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                //第二个字段,最大连接数
                if (!myReader.IsDBNull(1))
                {
                    // The value is the second column of SHOW VARIABLES; TryParse sets 0 on
                    // failure, so unparsable text reads as failure.
                    int.TryParse(myReader.GetString(1), out max_connection);
                }
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            // An error leaves max_connection at 0, the failure code.
            printfDatabaseErrorDiary(e.ToString());
        }

        return max_connection;
    }

    /// <summary>
    /// 修改最大连接数
    /// </summary>
    /// <param name="max_connections">保存最大连接数</param>
    /// <returns>
    /// >0:成功 0:失败
    /// </returns>
    public int modifyMysqlMaxConnections(int max_connections)
    {
        MySqlCommand myCommand;
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }

        // SET GLOBAL needs administrative privilege on the server; without it a MySqlException is
        // raised and 0 is returned.
        myCommand = new MySqlCommand("set GLOBAL max_connections = " + max_connections.ToString(), DatabaseConnection);
        try
        {
            // On success the requested number is returned as given, not read back, so calling with
            // 500 returns 500. Passing 0 also returns 0, which looks like a failure;
            // queryMysqlMaxConnections shows the value the server actually holds.
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            max_connections = 0;
            printfDatabaseErrorDiary(e.ToString());
        }
        return max_connections;
    }

    /// <summary>
    /// 修改缓冲区大小
    /// </summary>
    /// <param name="buffer_name">要修改的缓冲区名</param>
    /// <param name="set_size">大小</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:参数错误 3:不支持的操作 4:失败
    /// </returns>
    public byte modifyMysqlBufferSize(string buffer_name, ulong set_size)
    {
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }
        // ulong cannot be negative, so this rejects only 0, with code 2.
        if (set_size < 1)
        {
            return 2;
        }
        // key_buffer_size is the only name accepted; any other name returns 3 before any SQL is
        // built. This makes it the only name that can reach the statement text below.
        switch (buffer_name)
        {
            case "key_buffer_size":
                break;
            default:
                return 3;
        }
        // The size is in bytes, so 16777216 produces "set global key_buffer_size = 16777216".
        myCommand = new MySqlCommand("set global " + buffer_name + " = " + set_size.ToString(), DatabaseConnection);
        try
        {
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            // Any server error, privilege included, gives 4.
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// 修改数据库自动断开未使用的连接时间
    /// </summary>
    /// <param name="wait_timeout">自动断开未使用的连接时间</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:参数错误 3:失败
    /// </returns>
    public byte modifyMysqlWaitTimeout(ulong wait_timeout)
    {
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }
        // Only 0 is rejected; the value is in seconds.
        if (wait_timeout < 1)
        {
            return 2;
        }

        // The global value applies to connections opened afterwards; sessions that are already
        // open, including this one, keep the timeout they started with.
        myCommand = new MySqlCommand("set global wait_timeout = " + wait_timeout.ToString(), DatabaseConnection);
        try
        {
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// 修改每次事务提交时,存储日志方式
    /// </summary>
    /// <param name="operation">方式</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:参数错误 3:失败
    /// </returns>
    public byte modifyMysqlInnodbFlushLogAtTrxCommit(byte operation)
    {
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return 1;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        // byte is unsigned, so this lets through exactly 0, 1 and 2, the three values the server
        // defines for this setting.
        if (operation > 2)
        {
            return 2;
        }
        // Applies server-wide as soon as the statement succeeds; a server error, privilege
        // included, gives 3.
        myCommand = new MySqlCommand("set global innodb_flush_log_at_trx_commit = " + operation.ToString(), DatabaseConnection);
        try
        {
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// 修改自动扩展日志文件大小
    /// </summary>
    /// <param name="operation_value">大小单位为M</param>
    /// <returns>
    /// 0:成功 1:条件不符合 2:参数错误 3:失败
    /// </returns>
    public byte modifyMysqlInnodbAutoextendIncrement(ushort operation_value)
    {
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return 1;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        // Values 0 to 1000 pass this check, and the number is in megabytes, so 64 sets a 64 MB
        // step; whether the server accepts a given value in that range is left to the server.
        if (operation_value > 1000)
        {
            return 2;
        }
        myCommand = new MySqlCommand("set global innodb_autoextend_increment = " + operation_value.ToString(), DatabaseConnection);
        try
        {
            myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return 3;
        }

        return 0;
    }

    /// <summary>
    /// 创建设备升级信息表
    /// </summary>
    /// <returns>
    /// 0:成功 1:条件不符合 2:失败
    /// </returns>
    public byte createEquipmentUpgradeTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // mac is NOT NULL and the primary key, so the table holds one row per device address and
        // inserting an existing mac fails on the server. The remaining columns are small tinyint
        // codes plus text for path, version and group.
        myCommand = new MySqlCommand("create table equipment_upgrade_table(mac varchar(50) not null, support_upgrade_sign tinyint, upgrade_sign tinyint, upgrade_status tinyint, file_path varchar(100), version varchar(50), current_operation_status tinyint, operation_type tinyint, device_type tinyint, group_name varchar(10), primary key(mac))", DatabaseConnection);
        try
        {
            // Success reports 0 affected rows; an existing table or any other server error gives
            // 2.
            return_value = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// 查询设备升级信息表是否存在
    /// </summary>
    /// <returns>
    /// 0:存在 1:条件不符合或不存在 2:失败
    /// </returns>
    public byte isEquipmentUpgradeTable()
    {
        byte return_value = 1;
        MySqlCommand myCommand;
        MySqlDataReader myReader;

        if (DatabaseConnection == null)
        {
            return return_value;
        }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Same existence check as the other tables: a LIKE pattern, then an exact comparison on
        // the first row.
        myCommand = new MySqlCommand("show tables like 'equipment_upgrade_table'", DatabaseConnection);
        try
        {
            myReader = myCommand.ExecuteReader();
            if (myReader.Read())
            {
                if (!myReader.IsDBNull(0) && myReader.GetString(0) == "equipment_upgrade_table")
                {
                    return_value = 0;
                }
            }
            myReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            // A server error gives 2, which sets it apart from 1, the code for "absent or not
            // connected".
            return_value = 2;
        }

        return return_value;
    }
}

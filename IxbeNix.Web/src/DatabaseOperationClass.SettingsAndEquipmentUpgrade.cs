/*
 * Wraps the MySQL tables and server settings the application uses in methods that all share the
 * DatabaseConnection field. It covers a range time table read, the control center and alert enable
 * tables (each kept to one row), tuning of MySQL global variables, and an equipment upgrade table
 * keyed by MAC. Every method checks the connection first: a null field returns the failure value,
 * and a closed connection is closed, set to null and then returns the failure value.
 * MySqlException is caught, passed to printfDatabaseErrorDiary and turned into a return code or
 * count rather than rethrown. The alert enable methods make sure the version table holds
 * MySqlVersionNumber before they touch their own table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;
using MSM;

public partial class DatabaseOperationClass
{
    #region  通用数据库操作函数

    //函数名：queryRangeTimeTable
    //日期：2010 - 08 - 14
    //功能：查询数据库的起止时段表
    //输入参数：range_time_struct - 起止时段
    //返回值：查询的数据个数，正整数为成功，0为失败或无查询的数据
    public int queryRangeTimeTable(ref RangeTimeClass range_time_struct)
    {
        // Stays 0 unless rows are read. Every row overwrites the same object, so three rows leave
        // the third row's values in range_time_struct and return 3.
        int querydata_num = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            // Returns 0 for no connection, the same value as an empty table or a failed query, so
            // the count alone cannot tell these cases apart.
            return querydata_num;
        }
        // A closed connection is dropped: the field becomes null, so this method and every other
        // one here returns at the null check until other code assigns a new connection.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return querydata_num;
        }

        //判断结构体是否有效
        if (range_time_struct == null)
        {
            // A null target returns 0 without running the query. Because the parameter is ref, the
            // caller's object is filled in place and never replaced.
            return querydata_num;
        }

        //构造查询的SQL字符串
        string strcmdtexts = "select start_time, end_time, enable_sound_flag from range_time_table";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // Column 2 is unboxed straight to int, so the server must return it as a 32-bit integer.
        // Columns 0 and 1 are read with GetString and no IsDBNull check, so they are expected to
        // be non-NULL.
        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //循环读出查询的每一结果
            while (sqldr.Read())
            {
                //赋值起始时间
                range_time_struct.StartTime = sqldr.GetString(0);
                //赋值结束时间
                range_time_struct.EndTime = sqldr.GetString(1);
                //赋值启用警铃标志
                range_time_struct.EnableSoundFlag = (int)sqldr.GetValue(2);
                //查询记录数加1
                ++querydata_num;
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // An error in the middle of the loop resets the count to 0 even if the struct already
            // took values from earlier rows. Callers then see failure while the struct may be
            // partly updated.
            querydata_num = 0;
        }

        return querydata_num;
    }


    #endregion

    #region 通信中心信息表操作函数

    //函数名：createControlCenterInformationTable
    //日期：2010 - 07 - 28
    //功能：在数据库中创建通信中心信息表
    //输入参数：
    //返回值：0为创建成功，1为数据库连接对象无效，2为创建表失败
    public byte createControlCenterInformationTable()
    {
        //声明返回值
        byte ret_val = 1;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造创建通信中心信息表的SQL字符串
        string strcmdtexts = "create table control_center_information_table(control_center_id varchar(50), control_center_name varchar(200))";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // ExecuteNonQuery gives the affected-row count, which MySQL reports as 0 for CREATE TABLE,
        // so a successful create produces the success code 0. If the table already exists, a
        // MySqlException is raised and the method returns 2.
        try
        {
            //执行SQL语句
            ret_val = (byte)sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：isControlCenterInformationTable
    //日期：2010 - 07 - 28
    //功能：检查数据库中是否已经存在通信中心信息表
    //输入参数：
    //返回值：0为通信中心信息表存在，其他值为有错误
    public byte isControlCenterInformationTable()
    {
        //声明返回值
        byte ret_val = 1;


        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造查询数据库是否已经存在通信中心信息表的SQL字符串
        string strcmdtexts = "show tables like 'control_center_information_table'";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);

        // ret_val stays 1 when no row comes back, so 1 means either an unusable connection or a
        // missing table. Only a MySqlException gives 2.
        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //判断数据读取器是否读到记录
            if (sqldr.Read())
            {
                if (sqldr.IsDBNull(0) == false)
                {
                    // In SHOW TABLES LIKE each underscore is a one-character wildcard, so the name
                    // is compared exactly to reject look-alike tables. Only the first returned row
                    // is examined.
                    if (sqldr.GetString(0) == "control_center_information_table")
                    {
                        // 0 means the table exists, so callers test for 0, not for a true value.
                        ret_val = 0;
                    }
                }
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // A query error gives 2, which keeps it apart from 1, the code for a missing table.
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：addControlCenterInformation
    //日期：2010 - 07 - 28
    //功能：向数据库的通信中心信息表中添加数据
    //输入参数：control_center_struct - 控制中心结构体
    //返回值：0为成功，1为数据库连接对象无效，2为有错误
    public byte addControlCenterInformation(ControlCenterClass control_center_struct)
    {
        //声明返回值
        byte ret_val = 1;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //判断结构体是否有效
        if (control_center_struct == null)
        {
            // A null struct returns 1, the same code as an invalid connection.
            return ret_val;
        }

        //清空已有记录
        string strcmdtexts = "truncate table control_center_information_table";
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // The table is emptied first so that it holds only the row inserted next. A failed
        // truncate is only logged and the insert still runs, which can leave an earlier row beside
        // the new one.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
        }

        //构造添加数据到数据库的通信中心信息表中的SQL字符串
        strcmdtexts = "insert into `control_center_information_table` (`control_center_id`, `control_center_name`) values(@ControlCenterID, @ControlCenterName)";
        //构造执行SQL语句的对象
        sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        try
        {
            //声明参数
            sqlcmd.Parameters.Add("@ControlCenterID", MySqlDbType.VarChar, 50).Value = control_center_struct.ControlCenterID;
            sqlcmd.Parameters.Add("@ControlCenterName", MySqlDbType.VarChar, 200).Value = control_center_struct.ControlCenterName;
            //执行SQL语句
            if(sqlcmd.ExecuteNonQuery() == 1)
            {
                // Only exactly one inserted row counts as success; any other count leaves ret_val
                // at 1.
                ret_val = 0;
            }
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        // Returns 0 only after a one-row insert. A truncate failure on its own does not change the
        // code.
        return ret_val;
    }


    //函数名：queryControlCenterInformation
    //日期：2010 - 08 - 05
    //功能：查询数据库通信中心信息表
    //输入参数：control_center_struct - 控制中心结构体
    //返回值：查询的数据个数，正整数为成功，0为失败或无查询的数据
    public int queryControlCenterInformation(ref ControlCenterClass control_center_struct)
    {
        // Fills a single object, so with several rows the last one wins.
        // addControlCenterInformation normally keeps the table to one row.
        int querydata_num = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return querydata_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return querydata_num;
        }

        //判断结构体是否有效
        if (control_center_struct == null)
        {
            // A null target returns 0 before any SQL runs.
            return querydata_num;
        }

        //构造查询的SQL字符串
        string strcmdtexts = "select control_center_id, control_center_name from control_center_information_table";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // The using declaration disposes the reader when the try block ends, even if a read
        // throws. On the normal path the explicit Close runs before that.
        try
        {
            //执行SQL语句并返回相应的数据读取器
            using MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //循环读出查询的每一结果
            while (sqldr.Read())
            {
                //赋值控制中心ID
                control_center_struct.ControlCenterID = sqldr.GetString(0);
                //赋值控制中心名
                control_center_struct.ControlCenterName = sqldr.GetString(1);
                //查询记录数加1
                ++querydata_num;
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // A failure reports 0 rows, but the struct may already hold values from rows read
            // before the error.
            querydata_num = 0;
        }

        return querydata_num;
    }

    #endregion

    #region  报警使能表函数

    //函数名：createAlertEnableTable
    //日期：2011 - 09 - 23
    //功能：在数据库中创建报警使能表
    //输入参数：
    //返回值：0为创建成功，1为数据库连接对象无效，2为创建表失败
    public byte createAlertEnableTable()
    {
        //声明返回值
        byte ret_val = 1;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造创建报警使能表的SQL字符串
        string strcmdtexts = "create table alert_enable_table(alert_sbit int,id int, primary key(id))";


        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // Like the other create methods, success relies on CREATE TABLE reporting 0 affected rows.
        // id is the primary key of the table.
        try
        {
            //执行SQL语句
            ret_val = (byte)sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：isAlertEnableTable
    //日期：2011 - 09 - 23
    //功能：检查数据库中是否已经存在报警使能表
    //输入参数：
    //返回值：0为报警使能表存在，1为数据库连接对象无效，2为有错误
    public byte isAlertEnableTable()
    {
        //声明返回值
        byte ret_val = 1;


        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造查询数据库是否已经存在报警使能表的SQL字符串
        string strcmdtexts = "show tables like 'alert_enable_table'";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);

        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //判断数据读取器是否读到记录
            if (sqldr.Read())
            {
                if (sqldr.IsDBNull(0) == false)
                {
                    // The name is compared exactly because each underscore in the LIKE pattern
                    // matches any character.
                    if (sqldr.GetString(0) == "alert_enable_table")
                    {
                        // 0 is set only when the first returned row names this exact table.
                        ret_val = 0;
                    }
                }
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：addAlertEnable
    //日期：2011 - 09 - 23
    //功能：向数据库的报警使能表中添加数据
    //输入参数：alert_enable_struct - 报警使能结构体
    //返回值：0为成功，1为数据库连接对象无效，2为有错误
    public byte addAlertEnable(AlertEnableClass alert_enable_struct)
    {
        //声明返回值
        byte ret_val = 1;
        //声明数据库连接版本结构体
        VersionStructClass version_struct = new VersionStructClass();

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //检查是否有版本表
        if (isVersionTable() != 0)
        {
            //没有新版本表，则需建立版本表，并添加版本数据
            createVersionTable();
            // A nonzero isVersionTable result leads to createVersionTable and addVersionData with
            // MySqlVersionNumber. The results of both calls are ignored, so trouble here does not
            // stop the alert enable write.
            version_struct.Version = MySqlVersionNumber;
            addVersionData(version_struct);
        }
        else
        {
            //有新版本表，则需检查版本是否正确
            queryVersionData(ref version_struct);
            // A stored version that differs from MySqlVersionNumber is replaced through
            // addVersionData with the current number.
            if (version_struct.Version != MySqlVersionNumber)
            {
                //版本不正确，则需修改版本
                version_struct.Version = MySqlVersionNumber;
                addVersionData(version_struct);
            }
        }

        //判断结构体是否有效
        if (alert_enable_struct == null)
        {
            // This null check runs after the version step, so even a call with a null struct
            // creates or updates the version table before it returns 1.
            return ret_val;
        }

        //清空已有记录
        string strcmdtexts = "truncate table alert_enable_table";
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // Truncating before the insert keeps one row in the table. A truncate error is logged and
        // the insert is still tried.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
        }

        //构造添加数据到数据库的报警使能表中的SQL字符串
        strcmdtexts = "insert into alert_enable_table (alert_sbit,id) values( " + alert_enable_struct.AlertSbit + "," +
             alert_enable_struct.ID + ")";
        //构造执行SQL语句的对象
        sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // Both values are written into the SQL text as their ToString forms. For example,
        // AlertSbit 5 and ID 1 give "values( 5,1)". Exactly one inserted row sets 0; an exception
        // sets 2.
        try
        {
            //执行SQL语句
            if (sqlcmd.ExecuteNonQuery() == 1)
            {
                ret_val = 0;
            }
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        // Returns 0 on success, 1 for an invalid connection, a null struct or an insert that did
        // not add exactly one row, and 2 on an insert exception.
        return ret_val;
    }


    //函数名：queryAlertEnable
    //日期：2011 - 09 - 23
    //功能：查询数据库报警使能表
    //输入参数：alert_enable_struct - 报警使能结构体
    //返回值：查询的数据个数，正整数为成功，0为失败或无查询的数据
    public int queryAlertEnable(ref AlertEnableClass alert_enable_struct)
    {
        // Stays 0 on every early return and on failure; otherwise it counts all rows read.
        int querydata_num = 0;
        //声明数据库连接版本结构体
        VersionStructClass version_struct = new VersionStructClass();

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return querydata_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return querydata_num;
        }

        //检查是否有版本表
        if (isVersionTable() != 0)
        {
            //没有新版本表，则需建立版本表，并添加版本数据
            createVersionTable();
            // Repeats the version check from addAlertEnable, so a read call can also create or
            // rewrite the version table.
            version_struct.Version = MySqlVersionNumber;
            addVersionData(version_struct);
        }
        else
        {
            //有新版本表，则需检查版本是否正确
            queryVersionData(ref version_struct);
            if (version_struct.Version != MySqlVersionNumber)
            {
                //版本不正确，则需修改版本
                version_struct.Version = MySqlVersionNumber;
                addVersionData(version_struct);
            }
        }

        //判断结构体是否有效
        if (alert_enable_struct == null)
        {
            // The null check comes after the version step, so the version table can be written
            // even when 0 is returned here.
            return querydata_num;
        }

        //构造查询的SQL字符串
        string strcmdtexts = "select alert_sbit,id from alert_enable_table";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //循环读出查询的每一结果
            while (sqldr.Read())
            {
                // Both columns are unboxed to int, so they must be non-NULL 32-bit integers. Each
                // row overwrites the same object while the count tallies all rows.
                alert_enable_struct.AlertSbit = (int)sqldr.GetValue(0);
                alert_enable_struct.ID = (int)sqldr.GetValue(1);
                //查询记录数加1
                ++querydata_num;
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            querydata_num = 0;
        }

        // Returns the number of rows read; when there are several, the struct holds the last one.
        return querydata_num;
    }

    #endregion

    #region MySQL调参函数
    //函数名：queryMysqlMaxConnections
    //日期：2017 - 01 - 05
    //功能：查询数据库最大连接数
    //输入参数：
    //返回值：最大连接数，0为失败
    public int queryMysqlMaxConnections()
    {
        // Stays 0 on any failure: no connection, no row, a NULL value, unparsable text or a
        // MySqlException.
        int max_connections = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return max_connections;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return max_connections;
        }

        //构造查询MySQL的连接数的SQL字符串
        string strcmdtexts = "show variables like '%max_connections%'";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);

        // SHOW VARIABLES returns the variable name in column 0 and its value in column 1. The
        // pattern can match more than one variable name, and only the first row returned is used.
        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();

            //获取对应的值
            if (sqldr.Read())
            {
                if (sqldr.IsDBNull(1) == false)
                {
                    // TryParse writes 0 when parsing fails, so non-numeric text also ends as 0.
                    // For example, the text 500 yields 500.
                    int.TryParse(sqldr.GetString(1), out max_connections);
                }
            }

            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
        }

        // A MySqlException is logged and leaves max_connections at 0, because it is thrown before
        // TryParse writes a value.
        return max_connections;
    }


    //函数名：modifyMysqlMaxConnections
    //日期：2017 - 01 - 05
    //功能：修改MySQL最大连接数
    //输入参数：max_connections - 最大连接数
    //返回值：返回修改成功的最大连接数，0为失败
    public int modifyMysqlMaxConnections(int max_connections)
    {
        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return 0;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }

        //构造修改MySQL的最大连接数的SQL字符串
        string strcmdtexts = "set GLOBAL max_connections = " + max_connections.ToString();
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // The affected-row count is ignored; success simply means no exception was raised. For
        // example, 500 sends "set GLOBAL max_connections = 500" and returns 500.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            // Any rejection by the server, such as a user without the privilege SET GLOBAL needs,
            // returns 0. This means 0 is both the failure signal and the value returned if 0
            // itself was requested.
            max_connections = 0;
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
        }

        // On success the requested value is returned; it is not read back from the server.
        return max_connections;
    }


    //函数名：modifyMysqlBufferSize
    //日期：2018 - 07 - 26
    //功能：修改MySQL Buffer大小参数
    //输入参数：buffer_name - 需要修改参数的名称
    //set_size - 需要设置的大小，单位为字节
    //返回值：0为修改成功，1为数据库连接对象无效，2为设置结构体异常，3为Mysql设置结构体异常，4为设置失败
    public byte modifyMysqlBufferSize(string buffer_name, ulong set_size)
    {
        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        //判断参数
        if (set_size < 1)
        {
            // A size of 0 is rejected with 2 before any SQL is built.
            return 2;
        }
        // The switch admits only key_buffer_size, so the name later joined into the SQL text is
        // always that literal. Any other name, null included, falls to default and returns 3.
        switch (buffer_name)
        {
            case "key_buffer_size":
                break;
            default:
                return 3;
        }

        //构造修改MySQL的Buffer大小的SQL字符串
        string strcmdtexts = "set global " + buffer_name + " = " + set_size.ToString();
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // For example, key_buffer_size with 16777216 sends "set global key_buffer_size =
        // 16777216". The method returns 0 if the server accepts it and 4 if it throws.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            return 4;
        }

        // 0 means the server accepted the statement; the new size is not read back.
        return 0;
    }


    //函数名：modifyMysqlWaitTimeout
    //日期：2018 - 07 - 26
    //功能：修改MySQL连接超时参数
    //输入参数：wait_timeout - 需要设置的时间，单位为秒
    //返回值：0为修改成功，1为数据库连接对象无效，2为设置结构体异常，3为设置失败
    public byte modifyMysqlWaitTimeout(ulong wait_timeout)
    {
        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        //判断参数
        if (wait_timeout < 1)
        {
            // 0 seconds is refused with 2. Any other ulong is passed on, and range limits are left
            // to the server.
            return 2;
        }

        //构造修改MySQL的连接超时的SQL字符串
        string strcmdtexts = "set global wait_timeout = " + wait_timeout.ToString();
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // For example, 600 sends "set global wait_timeout = 600" and returns 0 unless a
        // MySqlException occurs, which returns 3.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            return 3;
        }

        return 0;
    }

    //函数名：modifyMysqlInnodbFlushLogAtTrxCommit
    //日期：2018 - 10 - 08
    //功能：修改MySQL日志写入模式参数
    //输入参数：operation - 需要设置的操作码
    //返回值：0为修改成功，1为数据库连接对象无效，2为设置结构体异常，3为设置失败
    public byte modifyMysqlInnodbFlushLogAtTrxCommit(byte operation)
    {
        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        //判断参数
        if (operation > 2)
        {
            // Only 0, 1 and 2 reach the server; these are the values
            // innodb_flush_log_at_trx_commit accepts. The byte type rules out negatives, and 3 or
            // more returns 2.
            return 2;
        }

        //构造修改MySQL的日志写入模式的SQL字符串
        string strcmdtexts = "set global innodb_flush_log_at_trx_commit = " + operation.ToString();
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // A rejection by the server, including a missing privilege for SET GLOBAL, surfaces as a
        // MySqlException and returns 3.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            return 3;
        }

        return 0;
    }

    //函数名：modifyMysqlInnodbAutoextendIncrement
    //日期：2018 - 10 - 08
    //功能：修改MySQL的innodb自动扩展表空间大小参数
    //输入参数：operation_value - 需要设置的操作参数
    //返回值：0为修改成功，1为数据库连接对象无效，2为设置结构体异常，3为设置失败
    public byte modifyMysqlInnodbAutoextendIncrement(ushort operation_value)
    {
        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return 1;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 1;
        }

        //判断参数
        if (operation_value > 1000)
        {
            // Values above 1000 return 2 without contacting the server. ushort rules out
            // negatives, and anything from 0 to 1000 is sent as it is.
            return 2;
        }

        //构造修改MySQL的innodb自动扩展表空间大小的SQL字符串
        string strcmdtexts = "set global innodb_autoextend_increment = " + operation_value.ToString();
        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // For example, 64 sends "set global innodb_autoextend_increment = 64" and returns 0 on
        // success or 3 on a MySqlException.
        try
        {
            //执行SQL语句
            sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            return 3;
        }

        return 0;
    }

    #endregion

    #region 设备升级操作函数

    //函数名：createEquipmentUpgradeTable
    //日期：2016-07-15
    //功能：在数据库中创建设备升级表
    //输入参数：
    //返回值：0为创建成功，1为数据库连接对象无效，2为创建表失败
    public byte createEquipmentUpgradeTable()
    {
        //声明返回值
        byte ret_val = 1;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造创建设备升级表的SQL字符串
        string strcmdtexts = "create table equipment_upgrade_table(mac varchar(50) not null, support_upgrade_sign tinyint, upgrade_sign tinyint, upgrade_status tinyint, file_path varchar(100), version varchar(50), current_operation_status tinyint, operation_type tinyint, device_type tinyint, group_name varchar(10), primary key(mac))";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // mac is NOT NULL and the primary key, so each device has at most one row. Success again
        // relies on CREATE TABLE reporting 0 affected rows, and an existing table yields 2.
        try
        {
            //执行SQL语句
            ret_val = (byte)sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：isEquipmentUpgradeTable
    //日期：2016-07-15
    //功能：检查数据库中是否已经存在设备升级表
    //输入参数：
    //返回值：0为设备升级表存在，1为数据库连接对象无效，2为有错误
    public byte isEquipmentUpgradeTable()
    {
        //声明返回值
        byte ret_val = 1;


        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //构造查询数据库是否已经存在设备升级表的SQL字符串
        string strcmdtexts = "show tables like 'equipment_upgrade_table'";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);

        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //判断数据读取器是否读到记录
            if (sqldr.Read())
            {
                if (sqldr.IsDBNull(0) == false)
                {
                    // The name is compared exactly, since each underscore in the LIKE pattern
                    // matches any single character.
                    if (sqldr.GetString(0) == "equipment_upgrade_table")
                    {
                        ret_val = 0;
                    }
                }
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // 2 marks a query error, 1 a missing table or an invalid connection.
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：addEquipmentUpgradeRecording
    //日期：2016-07-15
    //功能：向数据库的设备升级表中添加记录
    //输入参数：equipment_upgrade_class - 设备升级结构体
    //返回值：0为成功，1为数据库连接对象无效，2为有错误
    public byte addEquipmentUpgradeRecording(EquipmentUpgradeClass equipment_upgrade_class)
    {
        //声明返回值
        byte ret_val = 1;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return ret_val;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret_val;
        }

        //判断结构体是否有效
        if (equipment_upgrade_class == null)
        {
            // A null record returns 1, the same code as an invalid connection.
            return ret_val;
        }

        //构造添加数据到数据库的设备升级表中的SQL字符串
        string strcmdtexts = "insert into equipment_upgrade_table(mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name) values(@MAC, @SupportUpgradeSign, @UpgradeSign, @UpgradeStatus, @FilePath, @Version, @CurrentOperationStatus, @OperationType, @DeviceType, @GroupName)";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // A MAC that already has a row violates the primary key; the exception is caught and the
        // method returns 2. Only a one-row insert returns 0.
        try
        {
            //声明参数
            sqlcmd.Parameters.AddWithValue("@MAC", equipment_upgrade_class.MAC ?? "");
            sqlcmd.Parameters.AddWithValue("@SupportUpgradeSign", equipment_upgrade_class.SupportUpgradeSign);
            sqlcmd.Parameters.AddWithValue("@UpgradeSign", equipment_upgrade_class.UpgradeSign);
            sqlcmd.Parameters.AddWithValue("@UpgradeStatus", equipment_upgrade_class.UpgradeStatus);
            sqlcmd.Parameters.AddWithValue("@FilePath", equipment_upgrade_class.FilePath ?? "");
            sqlcmd.Parameters.AddWithValue("@Version", equipment_upgrade_class.Version ?? "");
            sqlcmd.Parameters.AddWithValue("@CurrentOperationStatus", equipment_upgrade_class.CurrentOperationStatus);
            sqlcmd.Parameters.AddWithValue("@OperationType", equipment_upgrade_class.OperationType);
            sqlcmd.Parameters.AddWithValue("@DeviceType", equipment_upgrade_class.DeviceType);
            sqlcmd.Parameters.AddWithValue("@GroupName", equipment_upgrade_class.GroupName ?? "");
            //执行SQL语句
            if (sqlcmd.ExecuteNonQuery() == 1)
            {
                ret_val = 0;
            }
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            ret_val = 2;
        }

        return ret_val;
    }


    //函数名：deleteEquipmentUpgradeData
    //日期：2016-07-15
    //功能：删除数据库的已有设备升级表项
    //输入参数：mac - 通信装置MAC地址
    //返回值：删除的数据个数，正整数为成功，0为失败或无删除的数据
    public int deleteEquipmentUpgradeData(string mac)
    {
        //声明返回值
        int delete_num = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            // Returns 0 for no connection, the same value as "nothing deleted".
            return delete_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        //检验mac地址是否有效
        if (string.ReferenceEquals(mac, null) == false && mac != "")
        {
            //构造创建删除已有数据的SQL字符串
            string strcmdtexts = "delete from equipment_upgrade_table where mac = @MAC";

            //构造执行SQL语句的对象
            MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
            // A null or empty mac skips the delete and returns 0. Otherwise the result is the
            // number of rows removed, at most 1 because mac is the primary key.
            try
            {
                //声明参数
                sqlcmd.Parameters.AddWithValue("@MAC", mac);
                //执行SQL语句
                delete_num = sqlcmd.ExecuteNonQuery();
            }
            catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
            {
                //将异常信息写入文件
                printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
                delete_num = 0;
            }
        }

        // 0 covers an invalid connection, an empty or null mac, no matching row and an exception
        // alike.
        return delete_num;
    }


    //函数名：deleteEquipmentUpgradeData
    //日期：2016-07-15
    //功能：删除数据库的已有设备升级表项
    //输入参数：
    //返回值：删除的数据个数，正整数为成功，0为失败或无删除的数据
    public int deleteEquipmentUpgradeData()
    {
        //声明返回值
        int delete_num = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return delete_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        //构造创建删除已有数据的SQL字符串
        string strcmdtexts = "truncate table equipment_upgrade_table";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        // TRUNCATE empties the whole table regardless of MAC. The return value is whatever count
        // the server reports for that statement.
        try
        {
            //执行SQL语句
            delete_num = sqlcmd.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            delete_num = 0;
        }

        return delete_num;
    }


    //函数名：modifyEquipmentUpgradeData
    //日期：2016-07-15
    //功能：修改设备升级表数据
    //输入参数：mac - 要修改的MAC地址，equipment_upgrade_class - 设备升级结构体
    //返回值：修改成功数据的数量，正整数为成功，0为失败
    public int modifyEquipmentUpgradeData(string mac, EquipmentUpgradeClass equipment_upgrade_class)
    {
        //声明返回值
        int modify_num = 0;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            // Returns 0 for no connection, the same value as "nothing updated".
            return modify_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return modify_num;
        }

        //判断参数是否有效
        if (mac != null && equipment_upgrade_class != null)
        {
            //构造修改数据到数据库的设备升级表中的SQL字符串
            string strcmdtexts = "update equipment_upgrade_table set mac = @MAC, support_upgrade_sign = @SupportUpgradeSign" +
                ", upgrade_sign = @UpgradeSign, upgrade_status = @UpgradeStatus, file_path = @FilePath" +
                ", version = @Version, current_operation_status = @CurrentOperationStatus" +
                ", operation_type = @OperationType, device_type = @DeviceType" +
                ", group_name = @GroupName where mac = @OldMAC";

            //构造执行SQL语句的对象
            MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
            // Both mac and the record must be non-null, or 0 is returned without running SQL. An
            // empty mac string is still sent and matches only a row whose mac is empty.
            try
            {
                //声明参数
                sqlcmd.Parameters.AddWithValue("@MAC", equipment_upgrade_class.MAC ?? "");
                sqlcmd.Parameters.AddWithValue("@SupportUpgradeSign", equipment_upgrade_class.SupportUpgradeSign);
                sqlcmd.Parameters.AddWithValue("@UpgradeSign", equipment_upgrade_class.UpgradeSign);
                sqlcmd.Parameters.AddWithValue("@UpgradeStatus", equipment_upgrade_class.UpgradeStatus);
                sqlcmd.Parameters.AddWithValue("@FilePath", equipment_upgrade_class.FilePath ?? "");
                sqlcmd.Parameters.AddWithValue("@Version", equipment_upgrade_class.Version ?? "");
                sqlcmd.Parameters.AddWithValue("@CurrentOperationStatus", equipment_upgrade_class.CurrentOperationStatus);
                sqlcmd.Parameters.AddWithValue("@OperationType", equipment_upgrade_class.OperationType);
                sqlcmd.Parameters.AddWithValue("@DeviceType", equipment_upgrade_class.DeviceType);
                sqlcmd.Parameters.AddWithValue("@GroupName", equipment_upgrade_class.GroupName ?? "");
                // Although @OldMAC is added last, the order does not matter because parameters are
                // matched by name.
                sqlcmd.Parameters.AddWithValue("@OldMAC", mac);
                //执行SQL语句
                modify_num = sqlcmd.ExecuteNonQuery();
            }
            catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
            {
                //将异常信息写入文件
                printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
                modify_num = 0;
            }
        }

        // Returns the number of rows the update reported, or 0 for null input, no match or an
        // error.
        return modify_num;
    }


    //函数名：queryEquipmentUpgradeData
    //日期：2016-07-15
    //功能：查询数据库设备升级表
    //输入参数：equipment_upgrade_information_list - 设备升级记录链
    //返回值：查询的数据个数，正整数为成功，0为失败或无查询的数据
    public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
    {
        // Counts rows appended during this call. The list is added to, not cleared, so existing
        // entries stay, and the caller must pass a non-null list.
        int querydata_num = 0;
        // Holds the object for the current row. It is set to null after each Add, so the next row
        // gets a fresh instance and no two list entries share an object.
        EquipmentUpgradeClass equipment_upgrade_class = null;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return querydata_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return querydata_num;
        }

        //构造查询的SQL字符串
        string strcmdtexts = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        try
        {
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //循环读出查询的每一结果
            while (sqldr.Read())
            {
                // Because of the reset at the end of the loop, this creates a new object for every
                // row.
                if (equipment_upgrade_class == null)
                {
                    equipment_upgrade_class = new EquipmentUpgradeClass();
                }

                // Columns that are NULL are skipped, so those properties keep whatever value a new
                // EquipmentUpgradeClass starts with.
                if (sqldr.IsDBNull(0) == false)
                {
                    //赋值MAC地址
                    equipment_upgrade_class.MAC = sqldr.GetString(0);
                }
                if (sqldr.IsDBNull(1) == false)
                {
                    //赋值是否支持升级标志
                    equipment_upgrade_class.SupportUpgradeSign = sqldr.GetByte(1);
                }
                if (sqldr.IsDBNull(2) == false)
                {
                    //赋值是否进行升级标志
                    equipment_upgrade_class.UpgradeSign = sqldr.GetByte(2);
                }
                if (sqldr.IsDBNull(3) == false)
                {
                    //赋值升级状态
                    equipment_upgrade_class.UpgradeStatus = sqldr.GetByte(3);
                }
                if (sqldr.IsDBNull(4) == false)
                {
                    //赋值升级文件路径
                    equipment_upgrade_class.FilePath = sqldr.GetString(4);
                }
                if (sqldr.IsDBNull(5) == false)
                {
                    //赋值升级文件版本
                    equipment_upgrade_class.Version = sqldr.GetString(5);
                }
                if (sqldr.IsDBNull(6) == false)
                {
                    //赋值当前操作状态信息
                    equipment_upgrade_class.CurrentOperationStatus = sqldr.GetByte(6);
                }
                if (sqldr.IsDBNull(7) == false)
                {
                    //赋值操作类型
                    equipment_upgrade_class.OperationType = sqldr.GetByte(7);
                }
                if (sqldr.IsDBNull(8) == false)
                {
                    //赋值设备类型
                    equipment_upgrade_class.DeviceType = sqldr.GetByte(8);
                }
                if (sqldr.IsDBNull(9) == false)
                {
                    //赋值组别
                    equipment_upgrade_class.GroupName = sqldr.GetString(9);
                }

                //添加到链表
                equipment_upgrade_information_list.Add(equipment_upgrade_class);

                //清空引用
                equipment_upgrade_class = null;

                //查询记录数加1
                ++querydata_num;
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // On an exception the count becomes 0, yet rows appended before the error remain in
            // the list.
            querydata_num = 0;
        }

        return querydata_num;
    }


    //函数名：queryEquipmentUpgradeData
    //日期：2018-12-06
    //功能：查询数据库设备升级表
    //输入参数：equipment_upgrade_information_list - 设备升级记录链，group_name - 组别
    //返回值：查询的数据个数，正整数为成功，0为失败或无查询的数据
    public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list, string group_name)
    {
        // Uses the same row mapping and appending rules as the unfiltered overload, limited to
        // rows whose group_name equals the argument.
        int querydata_num = 0;
        EquipmentUpgradeClass equipment_upgrade_class = null;

        //检验数据库连接对象是否有效
        if (DatabaseConnection == null)
        {
            return querydata_num;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return querydata_num;
        }

        //构造查询的SQL字符串
        string strcmdtexts = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table where group_name = @GroupName";

        //构造执行SQL语句的对象
        MySqlCommand sqlcmd = new MySqlCommand(strcmdtexts, DatabaseConnection);
        try
        {
            //声明参数
            sqlcmd.Parameters.AddWithValue("@GroupName", group_name ?? "");
            //执行SQL语句并返回相应的数据读取器
            MySqlDataReader sqldr = sqlcmd.ExecuteReader();
            //循环读出查询的每一结果
            while (sqldr.Read())
            {
                if (equipment_upgrade_class == null)
                {
                    equipment_upgrade_class = new EquipmentUpgradeClass();
                }

                if (sqldr.IsDBNull(0) == false)
                {
                    //赋值MAC地址
                    equipment_upgrade_class.MAC = sqldr.GetString(0);
                }
                if (sqldr.IsDBNull(1) == false)
                {
                    //赋值是否支持升级标志
                    equipment_upgrade_class.SupportUpgradeSign = sqldr.GetByte(1);
                }
                if (sqldr.IsDBNull(2) == false)
                {
                    //赋值是否进行升级标志
                    equipment_upgrade_class.UpgradeSign = sqldr.GetByte(2);
                }
                if (sqldr.IsDBNull(3) == false)
                {
                    //赋值升级状态
                    equipment_upgrade_class.UpgradeStatus = sqldr.GetByte(3);
                }
                if (sqldr.IsDBNull(4) == false)
                {
                    //赋值升级文件路径
                    equipment_upgrade_class.FilePath = sqldr.GetString(4);
                }
                if (sqldr.IsDBNull(5) == false)
                {
                    //赋值升级文件版本
                    equipment_upgrade_class.Version = sqldr.GetString(5);
                }
                if (sqldr.IsDBNull(6) == false)
                {
                    //赋值当前操作状态信息
                    equipment_upgrade_class.CurrentOperationStatus = sqldr.GetByte(6);
                }
                if (sqldr.IsDBNull(7) == false)
                {
                    //赋值操作类型
                    equipment_upgrade_class.OperationType = sqldr.GetByte(7);
                }
                if (sqldr.IsDBNull(8) == false)
                {
                    //赋值设备类型
                    equipment_upgrade_class.DeviceType = sqldr.GetByte(8);
                }
                if (sqldr.IsDBNull(9) == false)
                {
                    //赋值组别
                    equipment_upgrade_class.GroupName = sqldr.GetString(9);
                }

                //添加到链表
                equipment_upgrade_information_list.Add(equipment_upgrade_class);

                //清空引用
                equipment_upgrade_class = null;

                //查询记录数加1
                ++querydata_num;
            }
            //关闭数据读取器
            sqldr.Close();
        }
        catch (MySql.Data.MySqlClient.MySqlException MySqlSQLExcep)
        {
            //将异常信息写入文件
            printfDatabaseErrorDiary(MySqlSQLExcep.ToString());
            // As in the unfiltered overload, the count drops to 0 while rows added before the
            // error stay in the caller's list.
            querydata_num = 0;
        }

        // Returns the number of rows appended, 0 when the group has no rows or the connection is
        // unusable.
        return querydata_num;
    }

    #endregion
}

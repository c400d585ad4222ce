/*
 * Keeps a few one-row settings tables, a per-device upgrade table keyed by MAC, and several global
 * MySQL server variables, all through the shared DatabaseConnection field. Each method first
 * checks that connection. If it is null, the method returns its failure value at once. If its
 * state is Closed, it is closed and the field set to null, so later calls also fail fast until the
 * field is assigned again. The settings tables follow an is/create/add/query pattern: a caller can
 * test for a table, create it when missing, then write it with the add method, which truncates
 * before inserting so the query method can copy that single row into the caller's object. Only
 * MySqlException is caught; it is written to printfDatabaseErrorDiary and turned into a status
 * code, while other exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Text;
using MySql;
using MySql.Data.MySqlClient;
using MSMCommon.Model;
using MSM;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Reports whether range_time_table exists: 0 when it does, 1 when it does not or there is no
    /// usable connection, and 2 when the query throws a MySqlException.
    /// </summary>
    public byte isRangeTimeTable()
    {
        // In LIKE the underscore matches any single character, so the pattern alone could match
        // another name; the exact string comparison below is what confirms the table.
        string cmd = "show tables like 'range_time_table'";
        byte result = 1;

        if (DatabaseConnection == null)
        {
            return result;
        }
        // A connection found Closed is discarded rather than reopened; with the field null, every
        // method in this class returns its failure value until DatabaseConnection is assigned
        // again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            // SHOW TABLES returns one row per matching name; an empty result leaves result at 1,
            // meaning the table is absent.
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    string value = reader.GetString(0);
                    if (value == "range_time_table")
                    {
                        result = 0;
                    }
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Replaces the stored range time with one row built from range_time_struct. Returns 0 when the
    /// insert affects exactly one row, 1 for no connection or a null argument (nothing is changed
    /// then), and 2 when the insert throws.
    /// </summary>
    public byte addRangeTimeTable(RangeTimeClass range_time_struct)
    {
        MySqlCommand cmdDatabase;
        string cmd = "truncate table range_time_table";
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
        if (range_time_struct != null)
        {
            // Truncating first keeps the table at one row, which suits queryRangeTimeTable's
            // last-row-wins loop. A failed truncate is only logged and the insert still runs, so
            // the table could then hold more than one row.
            cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            try
            {
                cmdDatabase.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
            }

            cmd = "insert into range_time_table (start_time, end_time, enable_sound_flag) " + "values(@StartTime, @EndTime, @EnableSoundFlag)";
            cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            // Null times are stored as empty strings rather than NULL; queryRangeTimeTable reads
            // these columns with GetString, which needs a non-NULL value.
            cmdDatabase.Parameters.AddWithValue("@StartTime", range_time_struct.StartTime ?? "");
            cmdDatabase.Parameters.AddWithValue("@EndTime", range_time_struct.EndTime ?? "");
            cmdDatabase.Parameters.AddWithValue("@EnableSoundFlag", range_time_struct.EnableSoundFlag);
            try
            {
                // Success requires exactly one affected row; any other count leaves result at 1
                // even though no exception occurred.
                if (cmdDatabase.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }
        }
        return result;
    }
    /*******************************************
                  DB返回值详细说明
       Return 0--没有符合条件的记录
       Return N--符合条件的记录数量
    *******************************************/
    public int queryRangeTimeTable(ref RangeTimeClass range_time_struct)
    {
        // Copies every row into the same range_time_struct, so the object ends up holding the last
        // row while the return value counts them all; for example two rows give 2 and the second
        // row's values. Because the object is filled in place, a null argument returns 0 without a
        // query.
        string cmd = "select start_time, end_time, enable_sound_flag from range_time_table";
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
        if (range_time_struct != null)
        {
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

            try
            {
                MySqlDataReader reader = cmdDatabase.ExecuteReader();
                while (reader.Read())
                {
                    range_time_struct.StartTime = reader.GetString(0);
                    range_time_struct.EndTime = reader.GetString(1);
                    // The cast unboxes, so it succeeds only when the driver hands back a boxed
                    // Int32 for enable_sound_flag; any other type raises InvalidCastException,
                    // which the MySqlException handler does not catch.
                    range_time_struct.EnableSoundFlag = (int)reader.GetValue(2);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On a server error the count drops to 0, though fields already copied into
                // range_time_struct keep their new values.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Creates the control-centre table with an ID of up to 50 and a name of up to 200 characters.
    /// On success the result is the server's affected-row count cast to byte. A value of 1 means no
    /// connection, and 2 means a MySqlException, including the one raised when the table already
    /// exists.
    /// </summary>
    public byte createControlCenterInformationTable()
    {
        string cmd = "create table control_center_information_table(control_center_id varchar(50), control_center_name varchar(200))";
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

        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            result = (byte)cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Same existence test as isRangeTimeTable: 0 when present, 1 when absent or there is no
    /// connection, 2 on a server error.
    /// </summary>
    public byte isControlCenterInformationTable()
    {
        string cmd = "show tables like 'control_center_information_table'";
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
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    string value = reader.GetString(0);
                    if (value == "control_center_information_table")
                    {
                        result = 0;
                    }
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Overwrites the single control-centre row. Returns 0 when exactly one row is inserted, 1 for
    /// no connection or a null argument, and 2 when the insert throws. As with the range table, a
    /// failed truncate is logged and the insert still goes ahead.
    /// </summary>
    public byte addControlCenterInformation(ControlCenterClass control_center_struct)
    {
        MySqlCommand cmdDatabase;
        string cmd = "truncate table control_center_information_table";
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
        if (control_center_struct != null)
        {
            cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            try
            {
                cmdDatabase.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
            }

            try
            {
                cmd = "insert into `control_center_information_table` (`control_center_id`, `control_center_name`) " + "values(@ControlCenterID, @ControlCenterName)";
                cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
                // Typed parameters with sizes 50 and 200 match the column widths declared in
                // createControlCenterInformationTable.
                cmdDatabase.Parameters.Add("@ControlCenterID", MySqlDbType.VarChar, 50).Value = control_center_struct.ControlCenterID;
                cmdDatabase.Parameters.Add("@ControlCenterName", MySqlDbType.VarChar, 200).Value = control_center_struct.ControlCenterName;

                if (cmdDatabase.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }
        }
        return result;
    }
    /// <summary>
    /// Fills control_center_struct from the table and returns how many rows were read. With one row
    /// that is 1; with none it is 0 and the object keeps its previous values.
    /// </summary>
    public int queryControlCenterInformation(ref ControlCenterClass control_center_struct)
    {
        string cmd = "select control_center_id, control_center_name from control_center_information_table";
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
        if (control_center_struct != null)
        {
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

            try
            {
                using MySqlDataReader reader = cmdDatabase.ExecuteReader();
                while (reader.Read())
                {
                    // GetString is read without an IsDBNull check, so a NULL in either column ends
                    // the loop with an exception; the reader is closed all the same.
                    control_center_struct.ControlCenterID = reader.GetString(0);
                    control_center_struct.ControlCenterName = reader.GetString(1);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // A server error resets the count to 0 even if some rows were already copied into
                // the object.
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Creates alert_enable_table with one int column, alert_sbit; its return codes match the other
    /// create methods.
    /// </summary>
    public byte createAlertEnableTable()
    {
        string cmd = "create table alert_enable_table(alert_sbit int)";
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

        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            result = (byte)cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Existence test for alert_enable_table: 0 when present, 1 when absent or there is no
    /// connection, 2 on error.
    /// </summary>
    public byte isAlertEnableTable()
    {
        string cmd = "show tables like 'alert_enable_table'";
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
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    string value = reader.GetString(0);
                    if (value == "alert_enable_table")
                    {
                        result = 0;
                    }
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }
    /// <summary>
    /// Before the alert table is touched, the version table is created or brought to
    /// MySqlVersionNumber. This happens even when alert_enable_struct is null, in which case the
    /// method still returns 1.
    /// </summary>
    public byte addAlertEnable(AlertEnableClass alert_enable_struct)
    {
        MySqlCommand cmdDatabase;
        string cmd = "truncate table alert_enable_table";
        byte result = 1;
        VersionStructClass version_struct = new VersionStructClass();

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

        // A non-zero answer from isVersionTable covers both a missing table and a query error; in
        // both cases the table is created and the current version written.
        if (isVersionTable() != 0)
        {
            createVersionTable();

            version_struct.Version = MySqlVersionNumber;

            addVersionData(version_struct);
        }
        else
        {
            // When the stored version differs from MySqlVersionNumber, the current number is
            // written through addVersionData; an equal version writes nothing.
            queryVersionData(ref version_struct);

            if (version_struct.Version != MySqlVersionNumber)
            {
                version_struct.Version = MySqlVersionNumber;
                addVersionData(version_struct);
            }
        }

        if (alert_enable_struct != null)
        {
            cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            try
            {
                cmdDatabase.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
            }

            // AlertSbit is joined into the SQL text rather than passed as a parameter; for example
            // a value of 5 gives "insert into alert_enable_table (alert_sbit) values( 5)".
            cmd = "insert into alert_enable_table (alert_sbit) " + "values( " + alert_enable_struct.AlertSbit + ")";
            cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            try
            {
                if (cmdDatabase.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }
        }

        return result;
    }
    /// <summary>
    /// Reads alert_sbit into alert_enable_struct after the same version-table step as
    /// addAlertEnable. Returns the number of rows read and keeps the last row's value. Returns 0
    /// when there is no connection, no row, a null argument or a server error.
    /// </summary>
    public int queryAlertEnable(ref AlertEnableClass alert_enable_struct)
    {
        string cmd = "select alert_sbit from alert_enable_table";
        int result = 0;

        VersionStructClass version_struct = new VersionStructClass();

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

        if (isVersionTable() != 0)
        {
            createVersionTable();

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
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);

            try
            {
                MySqlDataReader reader = cmdDatabase.ExecuteReader();
                while (reader.Read())
                {
                    // This unboxing cast needs the column to come back as Int32, which matches the
                    // int type createAlertEnableTable gives alert_sbit.
                    alert_enable_struct.AlertSbit = (int)reader.GetValue(0);
                    result++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the server's max_connections as an int, or 0 when there is no connection, no row, an
    /// unparsable value or a server error, so 0 stands for an unknown value.
    /// </summary>
    public int queryMysqlMaxConnections()
    {
        // The pattern can match more than one variable name; only the first row returned is read.
        string cmd = "show variables like '%max_connections%'";
        int max_connections = 0;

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

        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            if (reader.Read())
            {
                // SHOW VARIABLES rows hold the name in column 0 and the value in column 1, so the
                // value is read from index 1 as text and parsed; a failed TryParse leaves 0.
                if (!reader.IsDBNull(1))
                {
                    int.TryParse(reader.GetString(1), out max_connections);
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
        }

        return max_connections;
    }

    /// <summary>
    /// Sets the global max_connections and returns the value sent on success. For example 500
    /// builds "set GLOBAL max_connections = 500" and returns 500. It returns 0 for no connection or
    /// a server error, so a request for 0 and a failure look the same to the caller.
    /// </summary>
    public int modifyMysqlMaxConnections(int max_connections)
    {
        string cmd;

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

        cmd = "set GLOBAL max_connections = " + max_connections.ToString();
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            max_connections = 0;
            printfDatabaseErrorDiary(ex.ToString());
        }

        return max_connections;
    }

    /// <summary>
    /// Sets one global buffer variable. Returns 0 on success, 1 for no connection, 2 for a size of
    /// 0, 3 for any name other than key_buffer_size, and 4 when the server rejects the statement.
    /// </summary>
    public byte modifyMysqlBufferSize(string buffer_name, ulong set_size)
    {
        string cmd;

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

        if (set_size < 1)
        {
            return 2;
        }

        // The name is joined into the SQL text, and this check lets only the literal
        // key_buffer_size reach it; for example ("key_buffer_size", 16777216) builds "set global
        // key_buffer_size = 16777216".
        if (buffer_name != "key_buffer_size")
        {
            return 3;
        }

        cmd = "set global " + buffer_name + " = " + set_size.ToString();
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return 4;
        }

        return 0;
    }

    /// <summary>
    /// Sets the global wait_timeout in seconds. Returns 0 on success, 1 for no connection, 2 for a
    /// value of 0, and 3 when the server rejects the statement.
    /// </summary>
    public byte modifyMysqlWaitTimeout(ulong wait_timeout)
    {
        string cmd;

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

        if (wait_timeout < 1)
        {
            return 2;
        }

        // A global change applies to sessions opened afterwards; the session already on
        // DatabaseConnection keeps its own value.
        cmd = "set global wait_timeout = " + wait_timeout.ToString();
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return 3;
        }

        return 0;
    }

    //0:将日志缓冲区中的日志刷新到日志文件，并刷新内存缓冲池脏块到数据文件，并刷新日志文件
    //1:将日志缓冲区中的日志刷新到日志文件，间隔一秒钟刷新一次内存缓冲池脏块到数据文件，并刷新日志文件（服务器默认，性能/数据安全折衷）
    //2:将日志缓冲区中的日志刷新到日志文件（速度最快，安全性较差）
    public byte modifyMysqlInnodbFlushLogAtTrxCommit(byte operation)
    {
        string cmd;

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

        // Only 0, 1 and 2 pass. The byte type already rules out negatives, so any value above 2
        // returns 2 without contacting the server; otherwise 0 means success, 1 no connection and
        // 3 a server error.
        if (operation > 2)
        {
            return 2;
        }

        cmd = "set global innodb_flush_log_at_trx_commit = " + operation.ToString();
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return 3;
        }

        return 0;
    }

    //自动扩展表空间的块大小（单位：MB）
    public byte modifyMysqlInnodbAutoextendIncrement(ushort operation_value)
    {
        string cmd;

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

        // Values above 1000 return 2 before any SQL is sent, while 0 passes this check and is left
        // to the server. As in the other modify methods, 0 means success, 1 no connection and 3 a
        // server error.
        if (operation_value > 1000)
        {
            return 2;
        }

        cmd = "set global innodb_autoextend_increment = " + operation_value.ToString();
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return 3;
        }

        return 0;
    }


    /*****************************  Equipment Update  *****************************************************************/

    public byte createEquipmentUpgradeTable()
    {
        // mac is the primary key, so each device appears once; inserting a MAC that already exists
        // fails on the server. The flag and status columns are tinyint, which
        // queryEquipmentUpgradeData reads back with GetByte.
        string cmd = "create table equipment_upgrade_table(mac varchar(50) not null, support_upgrade_sign tinyint, upgrade_sign tinyint, " +
             "upgrade_status tinyint, file_path varchar(100), version varchar(50), current_operation_status tinyint, operation_type tinyint, device_type tinyint, group_name varchar(10), primary key(mac))";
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

        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            result = (byte)cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Existence test for equipment_upgrade_table: 0 when present, 1 when absent or there is no
    /// connection, 2 on a server error.
    /// </summary>
    public byte isEquipmentUpgradeTable()
    {
        string cmd = "show tables like 'equipment_upgrade_table'";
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

        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    string value = reader.GetString(0);
                    if (value == "equipment_upgrade_table")
                    {
                        result = 0;
                    }
                }
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Inserts one upgrade row. Returns 0 when one row is inserted, 1 for no connection or a null
    /// argument, and 2 on a server error such as a duplicate MAC.
    /// </summary>
    public byte addEquipmentUpgradeRecording(EquipmentUpgradeClass equipment_upgrade_class)
    {
        string cmd;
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
        if (equipment_upgrade_class != null)
        {
            cmd = "insert into equipment_upgrade_table(mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name) values(" +
                "@MAC, @SupportUpgradeSign, @UpgradeSign, @UpgradeStatus, @FilePath, @Version, @CurrentOperationStatus, @OperationType, @DeviceType, @GroupName)";
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            // A null MAC is stored as an empty string, so the primary key allows at most one
            // device row with an empty MAC.
            cmdDatabase.Parameters.AddWithValue("@MAC", equipment_upgrade_class.MAC ?? "");
            cmdDatabase.Parameters.AddWithValue("@SupportUpgradeSign", equipment_upgrade_class.SupportUpgradeSign);
            cmdDatabase.Parameters.AddWithValue("@UpgradeSign", equipment_upgrade_class.UpgradeSign);
            cmdDatabase.Parameters.AddWithValue("@UpgradeStatus", equipment_upgrade_class.UpgradeStatus);
            cmdDatabase.Parameters.AddWithValue("@FilePath", equipment_upgrade_class.FilePath ?? "");
            cmdDatabase.Parameters.AddWithValue("@Version", equipment_upgrade_class.Version ?? "");
            cmdDatabase.Parameters.AddWithValue("@CurrentOperationStatus", equipment_upgrade_class.CurrentOperationStatus);
            cmdDatabase.Parameters.AddWithValue("@OperationType", equipment_upgrade_class.OperationType);
            cmdDatabase.Parameters.AddWithValue("@DeviceType", equipment_upgrade_class.DeviceType);
            cmdDatabase.Parameters.AddWithValue("@GroupName", equipment_upgrade_class.GroupName ?? "");
            try
            {
                if (cmdDatabase.ExecuteNonQuery() == 1)
                {
                    result = 0;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }
        }
        return result;
    }

    /// <summary>
    /// Deletes the row for one MAC and returns the number deleted, which the primary key limits to
    /// 0 or 1. A null or empty MAC returns 0 without a query, so a row stored with an empty MAC can
    /// only be removed by the truncating overload.
    /// </summary>
    public int deleteEquipmentUpgradeData(string mac)
    {
        string cmd;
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

        if (mac != null && mac != "")
        {
            cmd = "delete from equipment_upgrade_table where mac = @MAC";
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            cmdDatabase.Parameters.AddWithValue("@MAC", mac);
            try
            {
                result = cmdDatabase.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Clears the whole table with TRUNCATE. It returns the count the server reports for that
    /// statement rather than a tally of removed rows, and 0 for no connection or an error.
    /// </summary>
    public int deleteEquipmentUpgradeData()
    {
        string cmd;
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

        cmd = "truncate table equipment_upgrade_table";
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            result = cmdDatabase.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Updates the row whose mac equals the mac argument with every field of
    /// equipment_upgrade_class, including its MAC, so the key itself can change; mac "A" with a
    /// class whose MAC is "B" moves the row to "B". Returns the server's row count, or 0 for no
    /// connection, null arguments or an error such as a new MAC that already exists.
    /// </summary>
    public int modifyEquipmentUpgradeData(string mac, EquipmentUpgradeClass equipment_upgrade_class)
    {
        string cmd;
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

        // Unlike the single-row delete, an empty mac is accepted here and matches the row stored
        // with an empty MAC.
        if (mac != null && equipment_upgrade_class != null)
        {
            cmd = "update equipment_upgrade_table set mac = @NewMAC, support_upgrade_sign = @SupportUpgradeSign, upgrade_sign = @UpgradeSign, upgrade_status = @UpgradeStatus" +
                ", file_path = @FilePath, version = @Version, current_operation_status = @CurrentOperationStatus" +
                ", operation_type = @OperationType, device_type = @DeviceType" +
                ", group_name = @GroupName where mac = @MAC";
            MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
            cmdDatabase.Parameters.AddWithValue("@NewMAC", equipment_upgrade_class.MAC ?? "");
            cmdDatabase.Parameters.AddWithValue("@SupportUpgradeSign", equipment_upgrade_class.SupportUpgradeSign);
            cmdDatabase.Parameters.AddWithValue("@UpgradeSign", equipment_upgrade_class.UpgradeSign);
            cmdDatabase.Parameters.AddWithValue("@UpgradeStatus", equipment_upgrade_class.UpgradeStatus);
            cmdDatabase.Parameters.AddWithValue("@FilePath", equipment_upgrade_class.FilePath ?? "");
            cmdDatabase.Parameters.AddWithValue("@Version", equipment_upgrade_class.Version ?? "");
            cmdDatabase.Parameters.AddWithValue("@CurrentOperationStatus", equipment_upgrade_class.CurrentOperationStatus);
            cmdDatabase.Parameters.AddWithValue("@OperationType", equipment_upgrade_class.OperationType);
            cmdDatabase.Parameters.AddWithValue("@DeviceType", equipment_upgrade_class.DeviceType);
            cmdDatabase.Parameters.AddWithValue("@GroupName", equipment_upgrade_class.GroupName ?? "");
            // @MAC selects the existing row, while @NewMAC carries the value written into the mac
            // column.
            cmdDatabase.Parameters.AddWithValue("@MAC", mac);
            try
            {
                result = cmdDatabase.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Appends one EquipmentUpgradeClass per row to the caller's list without clearing it first,
    /// and returns the number appended in this call. The list must not be null, since Add on null
    /// throws an exception that is not caught here.
    /// </summary>
    public int queryEquipmentUpgradeData(ref List<EquipmentUpgradeClass> equipment_upgrade_information_list)
    {
        string cmd;
        int result = 0;
        EquipmentUpgradeClass equipment_upgrade_class = null;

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

        cmd = "select mac, support_upgrade_sign, upgrade_sign, upgrade_status, file_path, version, current_operation_status, operation_type, device_type, group_name from equipment_upgrade_table";
        MySqlCommand cmdDatabase = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            MySqlDataReader reader = cmdDatabase.ExecuteReader();
            while (reader.Read())
            {
                // A new object is made for each row; a NULL column is skipped, so that field keeps
                // whatever value the constructor gives it.
                equipment_upgrade_class = new EquipmentUpgradeClass();
                if (!reader.IsDBNull(0))
                {
                    equipment_upgrade_class.MAC = reader.GetString(0);
                }
                if (!reader.IsDBNull(1))
                {
                    equipment_upgrade_class.SupportUpgradeSign = reader.GetByte(1);
                }
                if (!reader.IsDBNull(2))
                {
                    equipment_upgrade_class.UpgradeSign = reader.GetByte(2);
                }
                if (!reader.IsDBNull(3))
                {
                    equipment_upgrade_class.UpgradeStatus = reader.GetByte(3);
                }
                if (!reader.IsDBNull(4))
                {
                    equipment_upgrade_class.FilePath = reader.GetString(4);
                }
                if (!reader.IsDBNull(5))
                {
                    equipment_upgrade_class.Version = reader.GetString(5);
                }
                if (!reader.IsDBNull(6))
                {
                    equipment_upgrade_class.CurrentOperationStatus = reader.GetByte(6);
                }
                if (!reader.IsDBNull(7))
                {
                    equipment_upgrade_class.OperationType = reader.GetByte(7);
                }
                if (!reader.IsDBNull(8))
                {
                    equipment_upgrade_class.DeviceType = reader.GetByte(8);
                }
                if (!reader.IsDBNull(9))
                {
                    equipment_upgrade_class.GroupName = reader.GetString(9);
                }

                equipment_upgrade_information_list.Add(equipment_upgrade_class);
                result++;
            }
            reader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Rows appended before the error stay in the list while the return value becomes 0, so
            // the count and the list's growth can differ.
            result = 0;
        }

        return result;
    }
}

/*
 * Reads and writes two MySQL tables through the shared DatabaseConnection field: user_lock_table,
 * one row per user with an error count, lock time, flag and period, and poe_table, one row per
 * device sample keyed by MAC address and timestamp with ten fixed fields, twelve fields for each
 * of 32 channels and a group name. Every public method first checks that connection; if it is
 * closed, the method drops it and returns its failure value. The poe_table SQL strings are built
 * by loops that must list the columns in the same order, because the readers address columns by
 * index. The capped insert queries a device's rows oldest first, deletes the oldest and then calls
 * the plain insert.
 */
using System.DirectoryServices;
using MySql.Data.MySqlClient;
using Novell.Directory.Ldap;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Text;

public partial class DatabaseOperationClass
{
    #region ユーザロック//
    /// <summary>
    /// Inserts one lock row and reports the result as a code: 0 when exactly one row was inserted,
    /// 1 when there is no open connection or datas is null, 2 when the insert affected some other
    /// number of rows, 3 when MySQL raised an error (the error text is first written by
    /// printfDatabaseErrorDiary).
    /// </summary>
    public byte addUserLock(UserLockClass datas)
    {
        byte return_value = 1;
        if (DatabaseConnection == null) { return return_value; }
        // A connection object that exists but is closed is closed again and cleared from the
        // shared field, so this and every later call in this class returns at the null check until
        // the field is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (datas != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES, so this insert is valid MySQL syntax.
            MySqlCommand cmd = new MySqlCommand("insert into user_lock_table (user_name, error_count, lock_date_time, lock_flag, lock_period) value(@UserName,@ErrorCount,@LockDateTime,@LockFlag,@LockPeriod)", DatabaseConnection);
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
            cmd.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
            cmd.Parameters.Add("@LockDateTime", MySqlDbType.Datetime).Value = datas.LockDateTime;
            cmd.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
            cmd.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;
            try
            {
                int count = cmd.ExecuteNonQuery();
                // Any count other than 1 is reported as 2, kept apart from the exception code 3 so
                // callers can tell "no row written" from "server error".
                if (count == 1)
                {
                    return_value = 0;
                }
                else { return_value = 2; }
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 3;
            }
        }
        return return_value;
    }
    /// <summary>
    /// Deletes every lock row for the given user and returns the number of rows removed; 0 means no
    /// connection, an empty name, no matching row or a MySQL error, and these cases cannot be told
    /// apart from the return value.
    /// </summary>
    public int deleteUserLock(string user_name)
    {
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        // Only the empty string skips the delete; any other value, including one that matches no
        // row, still runs the statement and yields 0.
        if (user_name != "")
        {
            MySqlCommand cmd = new MySqlCommand("delete from user_lock_table where user_name = @UserName", DatabaseConnection);
            cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            try
            {
                int count = cmd.ExecuteNonQuery();
                return_value = count;
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    /// <summary>
    /// Overwrites the lock row currently stored under user_name with all five fields of datas and
    /// returns the affected row count, or 0 on no connection, null arguments or a MySQL error.
    /// </summary>
    public int modifyUserLock(string user_name, UserLockClass datas)
    {
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (user_name != null && datas != null)
        {
            try
            {
                // The WHERE clause uses the old name in @UserName0 while SET writes
                // datas.UserName, so this one call can also rename the row; passing the same name
                // in both places updates it in place.
                MySqlCommand cmd = new MySqlCommand("update user_lock_table set user_name = @UserName, error_count = @ErrorCount, lock_date_time = @LockDateTime, lock_flag = @LockFlag, lock_period = @LockPeriod where user_name = @UserName0", DatabaseConnection);
                cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
                cmd.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
                cmd.Parameters.Add("@LockDateTime", MySqlDbType.Datetime).Value = datas.LockDateTime;
                cmd.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
                cmd.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;
                cmd.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                int count = cmd.ExecuteNonQuery();
                return_value = count;
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    /// <summary>
    /// Reads every lock row and returns how many were read, or 0 when there is no connection or a
    /// MySQL error occurs.
    /// </summary>
    public int queryUserLock(ref List<UserLockClass> datas_list)
    {
        int return_value = 0;
        UserLockClass user_lock_data = null;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        MySqlCommand cmd = new MySqlCommand("select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table", DatabaseConnection);
        try
        {
            MySqlDataReader datas = cmd.ExecuteReader();
            while (datas.Read())
            {
                // A fresh object is created for each row so that the list entries do not share one
                // instance.
                user_lock_data = new UserLockClass();
                user_lock_data.UserName = datas.GetString(0);
                user_lock_data.ErrorCount = datas.GetInt32(1);
                var lockDateTime = datas.GetDateTime(2);
                user_lock_data.LockDateTime = datas.GetDateTime(2);
                user_lock_data.LockFlag = datas.GetByte(3);
                user_lock_data.LockPeriod = datas.GetInt32(4);
                // Rows are appended to whatever the caller's list already holds; it is never
                // cleared here, so the return value counts only rows added by this call.
                datas_list.Add(user_lock_data);
                return_value += 1;
            }
            datas.Close();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            // After an error the method returns 0, yet rows appended before the failure stay in
            // the caller's list.
            return_value = 0;
        }
        return return_value;
    }
    /// <summary>
    /// Copies the lock row for user_name into the caller's datas object and returns the number of
    /// matching rows; with no match datas is left unchanged and 0 is returned.
    /// </summary>
    public int queryUserLock(string user_name, ref UserLockClass datas)
    {
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        MySqlCommand cmd = new MySqlCommand("select user_name, error_count, lock_date_time, lock_flag, lock_period from user_lock_table where user_name = @UserName", DatabaseConnection);
        cmd.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
        try
        {
            MySqlDataReader user_data = cmd.ExecuteReader();
            // Each matching row overwrites the same object, so with several rows the last one read
            // wins while the return value still counts them all; datas must be non-null whenever a
            // row is found.
            while (user_data.Read())
            {
                datas.UserName = user_data.GetString(0);
                datas.ErrorCount = user_data.GetInt32(1);
                var lockDateTime = user_data.GetDateTime(2);
                datas.LockDateTime = user_data.GetDateTime(2);
                datas.LockFlag = user_data.GetByte(3);
                datas.LockPeriod = user_data.GetInt32(4);
                return_value += 1;
            }
            user_data.Close();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            return_value = 0;
        }
        return return_value;
    }
    #endregion
    #region マイクロコントロールユニット//
    // ---------------------------------------------------------------------------
    // 関数名       : createPOE_Table
    // 引数         : なし
    // 返り値       : byte
    // 詳細説明     : POEテーブルの作成
    // ---------------------------------------------------------------------------
    public byte createPOE_Table()
    {
        byte return_value = 1;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        // The table has ten fixed columns, then 32 groups of twelve channel columns, then
        // group_name: 10 + 32 × 12 + 1 = 395 columns in total, which fixes the reader index 394
        // used for group_name in the query methods.
        string query_string = "create table poe_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), battery_status varchar(16), battery_voltage varchar(16), ac_status varchar(16), model varchar(32), total_power varchar(16)";
        // The twelve suffixes and their order here must match the insert and select builders
        // below, since the readers read channel i's k-th field from column 10 + i × 12 + k.
        for (int i = 0; i < 32; ++i)
        {
            query_string += ", channel_name_" + i.ToString() + " varchar(32)";
            query_string += ", channel_signed_" + i.ToString() + " varchar(8)";
            query_string += ", channel_display_" + i.ToString() + " varchar(8)";
            query_string += ", channel_class_" + i.ToString() + " varchar(8)";
            query_string += ", channel_priority_" + i.ToString() + " varchar(8)";
            query_string += ", channel_enable_" + i.ToString() + " varchar(8)";
            query_string += ", channel_excontrol_" + i.ToString() + " varchar(8)";
            query_string += ", channel_voltage_" + i.ToString() + " varchar(8)";
            query_string += ", channel_current_" + i.ToString() + " varchar(8)";
            query_string += ", channel_power_" + i.ToString() + " varchar(16)";
            query_string += ", channel_fai_" + i.ToString() + " varchar(16)";
            query_string += ", channel_output_" + i.ToString() + " varchar(16)";
        }
        // The key (mac, date_time) allows only one sample per device per timestamp, so a second
        // insert with the same MAC and the same second fails.
        query_string += ", group_name varchar(10), primary key(mac, date_time))";
        MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
        try
        {
            // The row count is cast to byte; a successful CREATE TABLE reports no affected rows,
            // so success normally returns 0.
            return_value = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            // MySQL rejects CREATE TABLE for a table that already exists, so calling this when the
            // table is present gives 2; isPOE_Table can be checked first.
            return_value = 2;
        }
        return return_value;
    }
    // ---------------------------------------------------------------------------
    // 関数名       : isPOE_Table
    // 引数         : なし
    // 返り値       : byte
    // 詳細説明     : POEテーブルが存在するかを判定する
    // ---------------------------------------------------------------------------
    public byte isPOE_Table()
    {
        // Returns 0 when poe_table exists, 1 when it does not or there is no open connection, and
        // 2 on a MySQL error.
        byte return_value = 1;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        // In a LIKE pattern the underscore matches any single character, so this can also list
        // tables whose names differ at that position.
        MySqlCommand cmd = new MySqlCommand("show tables like 'poe_table'", DatabaseConnection);
        try
        {
            MySqlDataReader datas = cmd.ExecuteReader();

            if (datas.Read())
            {
                // The exact string compare on the first column accepts only the name poe_table
                // itself and ignores any wildcard match.
                if (datas.IsDBNull(0) == false)
                {
                    //数値はコラムのindex
                    if (datas.GetString(0) == "poe_table") { return_value = 0; }
                }
            }
            datas.Close();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            return_value = 2;
        }
        return return_value;
    }
    // ---------------------------------------------------------------------------
    // 関数名       : addPOE_TablexData
    // 引数         : poe_data 追加するデータ
    // 返り値       : byte
    // 詳細説明     : POEテーブルにデータ追加
    // ---------------------------------------------------------------------------
    public byte addPOE_TablexData(POE_Class poe_data)
    {
        // Inserts one device sample; returns 0 when exactly one row was written, 1 when there is
        // no connection or poe_data is null, 2 for another row count, and 3 on a MySQL error such
        // as a duplicate (mac, date_time) key.
        byte return_value = 1;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (poe_data != null)
        {
            // The column list and the parameter list that follows are built by parallel loops in
            // the same order; adding or moving a field means changing both loops, the parameter
            // loop and the create and select builders.
            string query_string = "insert into poe_table(mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_signed_" + i.ToString();
                query_string += ", channel_display_" + i.ToString();
                query_string += ", channel_class_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_excontrol_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_fai_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            query_string += ", group_name) value(@MAC_Address";
            query_string += ", @DateTime";
            query_string += ", @Status";
            query_string += ", @FirmwareVersion";
            query_string += ", @MCU_Version";
            query_string += ", @BatteryStatus";
            query_string += ", @BatteryVoltage";
            query_string += ", @AC_Status";
            query_string += ", @Model";
            query_string += ", @TotalPower";
            for (int i = 0; i < 32; ++i)
            {
                query_string += ", @ChannelName" + i.ToString();
                query_string += ", @ChannelSigned" + i.ToString();
                query_string += ", @ChannelDisplay" + i.ToString();
                query_string += ", @ChannelClass" + i.ToString();
                query_string += ", @ChannelPriority" + i.ToString();
                query_string += ", @ChannelEnable" + i.ToString();
                query_string += ", @ChannelExcontrol" + i.ToString();
                query_string += ", @ChannelVoltage" + i.ToString();
                query_string += ", @ChannelCurrent" + i.ToString();
                query_string += ", @ChannelPower" + i.ToString();
                query_string += ", @ChannelFAI" + i.ToString();
                query_string += ", @ChannelOutput" + i.ToString();
            }
            query_string += ", @GroupName";
            query_string += ")";
            MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
            // ToSqlText turns null fields into empty strings, so every column is written as text
            // and never as NULL.
            cmd.Parameters.AddWithValue("@MAC_Address", ToSqlText(poe_data.MAC_Address));
            // The timestamp is sent at whole-second precision, so two samples for one MAC within
            // the same second collide on the primary key; the delete by exact time uses the same
            // format to find this row again.
            cmd.Parameters.AddWithValue("@DateTime", poe_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@Status", ToSqlText(poe_data.Status));
            cmd.Parameters.AddWithValue("@FirmwareVersion", ToSqlText(poe_data.FirmwareVersion));
            cmd.Parameters.AddWithValue("@MCU_Version", ToSqlText(poe_data.MCU_Version));
            cmd.Parameters.AddWithValue("@BatteryStatus", ToSqlText(poe_data.BatteryStatus));
            cmd.Parameters.AddWithValue("@BatteryVoltage", ToSqlText(poe_data.BatteryVoltage));
            cmd.Parameters.AddWithValue("@AC_Status", ToSqlText(poe_data.AC_Status));
            cmd.Parameters.AddWithValue("@Model", ToSqlText(poe_data.Model));
            cmd.Parameters.AddWithValue("@TotalPower", ToSqlText(poe_data.TotalPower));
            // Each channel array of poe_data must hold at least 32 elements; a shorter one throws
            // IndexOutOfRangeException, which the MySqlException handler below does not catch.
            for (int i = 0; i < 32; ++i)
            {
                cmd.Parameters.AddWithValue("@ChannelName" + i.ToString(), ToSqlText(poe_data.ChannelName[i]));
                cmd.Parameters.AddWithValue("@ChannelSigned" + i.ToString(), ToSqlText(poe_data.ChannelSigned[i]));
                cmd.Parameters.AddWithValue("@ChannelDisplay" + i.ToString(), ToSqlText(poe_data.ChannelDisplay[i]));
                cmd.Parameters.AddWithValue("@ChannelClass" + i.ToString(), ToSqlText(poe_data.ChannelClass[i]));
                cmd.Parameters.AddWithValue("@ChannelPriority" + i.ToString(), ToSqlText(poe_data.ChannelPriority[i]));
                cmd.Parameters.AddWithValue("@ChannelEnable" + i.ToString(), ToSqlText(poe_data.ChannelEnable[i]));
                cmd.Parameters.AddWithValue("@ChannelExcontrol" + i.ToString(), ToSqlText(poe_data.ChannelExcontrol[i]));
                cmd.Parameters.AddWithValue("@ChannelVoltage" + i.ToString(), ToSqlText(poe_data.ChannelVoltage[i]));
                cmd.Parameters.AddWithValue("@ChannelCurrent" + i.ToString(), ToSqlText(poe_data.ChannelCurrent[i]));
                cmd.Parameters.AddWithValue("@ChannelPower" + i.ToString(), ToSqlText(poe_data.ChannelPower[i]));
                cmd.Parameters.AddWithValue("@ChannelFAI" + i.ToString(), ToSqlText(poe_data.ChannelFAI[i]));
                cmd.Parameters.AddWithValue("@ChannelOutput" + i.ToString(), ToSqlText(poe_data.ChannelOutput[i]));
            }
            cmd.Parameters.AddWithValue("@GroupName", ToSqlText(poe_data.GroupName));
            try
            {
                if (cmd.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
                else { return_value = 2; }
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 3;
            }
        }
        return return_value;
    }
    // ---------------------------------------------------------------------------
    // 関数名       : addPOE_TablexData(string restrict_mac, uint restrict_number, POE_Class poe_data)
    // 引数         : restrict_mac 制限対象のmacアドレス
    //                restrict_number 制限数
    //                poe_data 追加するデータ
    // 返り値       : byte 
    // 詳細説明     : POEデータ追加し、保存数を制限する
    // ---------------------------------------------------------------------------
    public byte addPOE_TablexData(string restrict_mac, uint restrict_number, POE_Class poe_data)
    {
        // Inserts poe_data after trimming the rows stored for restrict_mac so that, counting the
        // new row, at most restrict_number remain; the result is the inner insert's code.
        byte return_value = 1;
        List<POE_Class> poe_struct_class_list = new List<POE_Class>();
        // The query returns rows ordered by date_time ascending, so the front of the list holds
        // the oldest samples; if the query fails it reports 0 and nothing is deleted.
        uint datas_number = (uint)queryPOE_TablexData(restrict_mac, ref poe_struct_class_list);
        if (datas_number >= restrict_number)
        {
            //1個は新規追加の分
            datas_number -= restrict_number;
            // Example: with restrict_number 10 and 12 stored rows, 12 − 10 + 1 = 3 rows are
            // deleted, leaving 9, and the insert brings the total to 10. With restrict_number 0
            // every stored row is deleted before the insert.
            datas_number += 1;
            // The bound on the list count keeps the index in range, and each row is removed by its
            // exact (mac, date_time) key; the delete results are not checked.
            for (int i = 0; i < datas_number && i < poe_struct_class_list.Count; ++i)
            {
                deletePOE_TablexData(poe_struct_class_list[i].MAC_Address, poe_struct_class_list[i].DateTime);
            }
        }
        poe_struct_class_list.Clear();
        // The trim applies to rows stored under restrict_mac, while the new row carries whatever
        // MAC poe_data holds; the code does not compare the two.
        return_value = addPOE_TablexData(poe_data);
        return return_value;
    }
    // ---------------------------------------------------------------------------
    // 関数名       : deletePOE_TablexData
    // 引数         : mac 削除対象のmacアドレス
    // 返り値       : int
    // 詳細説明     : MAC一致データ削除
    // ---------------------------------------------------------------------------
    public int deletePOE_TablexData(string mac)
    {
        // Deletes every sample stored for the given MAC and returns the number removed; 0 covers
        // no connection, a null or empty MAC, no match and a MySQL error.
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (mac != null && mac != "")
        {
            MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @MAC", DatabaseConnection);
            cmd.Parameters.AddWithValue("@MAC", mac);
            try
            {
                return_value = cmd.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    public int deletePOE_TablexData(string mac, DateTime datatime)
    {
        // Deletes the single sample with this MAC and timestamp and returns the rows removed, at
        // most 1 because (mac, date_time) is the primary key.
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (mac == null || mac == "") { return return_value; }
        // ---------------------------------------------------------------------------
        // 関数名       : deletePOE_TablexData
        // 引数         : mac 削除対象のmacアドレス
        // 引数         : datatime 削除対象DateTime
        // 返り値       : int
        // 詳細説明     : MACとDateTime一致データ削除
        // ---------------------------------------------------------------------------
        MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @MAC and date_time = @DateTime", DatabaseConnection);
        cmd.Parameters.AddWithValue("@MAC", mac);
        // The timestamp is formatted exactly as addPOE_TablexData stores it, so a DateTime read
        // back from the table matches its row even when it carries fractional seconds.
        cmd.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            return_value = cmd.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            return_value = 0;
        }
        return return_value;
    }
    public int deletePOE_TablexData(DateTime datatime, string mac)
    {
        // This overload differs from the previous one only in parameter order, yet it deletes a
        // range rather than one row, so swapping the arguments changes which rows are removed.
        int return_value = 0;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (mac == null || mac == "") { return return_value; }
        // ---------------------------------------------------------------------------
        // 関数名       : deletePOE_TablexData
        // 引数         : datatime 削除対象DateTime
        // 引数         : mac 削除対象のmacアドレス
        // 返り値       : int
        // 詳細説明     : DateTimeより前かつMACでデータ削除
        // ---------------------------------------------------------------------------
        MySqlCommand cmd = new MySqlCommand("delete from poe_table where mac = @MAC and date_time < @DateTime", DatabaseConnection);
        // The comparison is strict: with datatime 12:00:00, a row stamped exactly 12:00:00 is kept
        // and every earlier row for that MAC is removed. The return value is the number of rows
        // deleted.
        cmd.Parameters.AddWithValue("@MAC", mac);
        cmd.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            return_value = cmd.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exc)
        {
            printfDatabaseErrorDiary(mysql_exc.ToString());
            return_value = 0;
        }
        return return_value;
    }
    // ---------------------------------------------------------------------------
    // 関数名       : queryPOE_TablexData
    // 引数         : mac
    // 引数         : poe_struct_class_list
    // 返り値       : int
    // 詳細説明     : POEデータの検索
    // ---------------------------------------------------------------------------
    public int queryPOE_TablexData(string mac, ref List<POE_Class> poe_struct_class_list)
    {
        // Appends every sample for the given MAC, oldest first, to the caller's list and returns
        // how many were added; 0 for no connection, a null MAC or a MySQL error.
        int return_value = 0;
        POE_Class poe_struct_class = null;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        if (mac != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_signed_" + i.ToString();
                query_string += ", channel_display_" + i.ToString();
                query_string += ", channel_class_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_excontrol_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_fai_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // The ascending order by date_time is what lets the capped insert treat the first
            // entries as the oldest.
            query_string += ", group_name from poe_table where mac = @MAC order by date_time ASC";
            MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
            cmd.Parameters.AddWithValue("@MAC", mac);
            try
            {
                MySqlDataReader datas = cmd.ExecuteReader();
                while (datas.Read())
                {
                    // A new POE_Class is created per row; its channel arrays must already exist
                    // with at least 32 slots, since the loop below writes into them by index.
                    poe_struct_class = new POE_Class();
                    poe_struct_class.MAC_Address = datas.GetString(0);
                    var dateTime = datas.GetDateTime(1);
                    poe_struct_class.DateTime = datas.GetDateTime(1);
                    poe_struct_class.Status = datas.GetString(2);
                    poe_struct_class.FirmwareVersion = datas.GetString(3);
                    poe_struct_class.MCU_Version = datas.GetString(4);
                    poe_struct_class.BatteryStatus = datas.GetString(5);
                    poe_struct_class.BatteryVoltage = datas.GetString(6);
                    poe_struct_class.AC_Status = datas.GetString(7);
                    poe_struct_class.Model = datas.GetString(8);
                    poe_struct_class.TotalPower = datas.GetString(9);
                    // Column index for channel i, field k (0 to 11) is 10 + i × 12 + k; for
                    // example channel 31's output field is 10 + 372 + 11 = 393, the last channel
                    // column.
                    for (int i = 0; i < 32; ++i)
                    {
                        poe_struct_class.ChannelName[i] = datas.GetString(10 + i * 12);
                        poe_struct_class.ChannelSigned[i] = datas.GetString(11 + i * 12);
                        poe_struct_class.ChannelDisplay[i] = datas.GetString(12 + i * 12);
                        poe_struct_class.ChannelClass[i] = datas.GetString(13 + i * 12);
                        poe_struct_class.ChannelPriority[i] = datas.GetString(14 + i * 12);
                        poe_struct_class.ChannelEnable[i] = datas.GetString(15 + i * 12);
                        poe_struct_class.ChannelExcontrol[i] = datas.GetString(16 + i * 12);
                        poe_struct_class.ChannelVoltage[i] = datas.GetString(17 + i * 12);
                        poe_struct_class.ChannelCurrent[i] = datas.GetString(18 + i * 12);
                        poe_struct_class.ChannelPower[i] = datas.GetString(19 + i * 12);
                        poe_struct_class.ChannelFAI[i] = datas.GetString(20 + i * 12);
                        poe_struct_class.ChannelOutput[i] = datas.GetString(21 + i * 12);
                    }
                    // Only group_name is checked for NULL; when it is NULL, GroupName keeps
                    // whatever value a new POE_Class starts with. The other columns are read with
                    // GetString without a NULL check.
                    if (datas.IsDBNull(394) == false)
                    {
                        poe_struct_class.GroupName = datas.GetString(394);
                    }
                    // The list is not cleared first, so results accumulate across calls with the
                    // same list.
                    poe_struct_class_list.Add(poe_struct_class);
                    return_value += 1;
                }
                datas.Close();
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    public int queryPOE_TablexData(ref List<POE_Class> poe_struct_class_list, string group_name)
    {
        // Same read as the MAC query but filtered by group name: appends matching samples oldest
        // first and returns how many were added.
        int return_value = 0;
        POE_Class poe_struct_class = null;
        if (DatabaseConnection == null) { return return_value; }
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }
        // Only null skips the query; an empty group name still runs and matches rows whose group
        // was stored as an empty string, which addPOE_TablexData writes when GroupName is null.
        if (group_name != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_signed_" + i.ToString();
                query_string += ", channel_display_" + i.ToString();
                query_string += ", channel_class_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_excontrol_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_fai_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // The select column order must match the index mapping below, which is the same as in
            // the MAC query.
            query_string += ", group_name from poe_table where group_name = @GroupName order by date_time ASC";
            MySqlCommand cmd = new MySqlCommand(query_string, DatabaseConnection);
            cmd.Parameters.AddWithValue("@GroupName", group_name);
            try
            {
                MySqlDataReader datas = cmd.ExecuteReader();
                while (datas.Read())
                {
                    poe_struct_class = new POE_Class();
                    poe_struct_class.MAC_Address = datas.GetString(0);
                    var dateTime = datas.GetDateTime(1);
                    poe_struct_class.DateTime = datas.GetDateTime(1);
                    poe_struct_class.Status = datas.GetString(2);
                    poe_struct_class.FirmwareVersion = datas.GetString(3);
                    poe_struct_class.MCU_Version = datas.GetString(4);
                    poe_struct_class.BatteryStatus = datas.GetString(5);
                    poe_struct_class.BatteryVoltage = datas.GetString(6);
                    poe_struct_class.AC_Status = datas.GetString(7);
                    poe_struct_class.Model = datas.GetString(8);
                    poe_struct_class.TotalPower = datas.GetString(9);
                    for (int i = 0; i < 32; ++i)
                    {
                        poe_struct_class.ChannelName[i] = datas.GetString(10 + i * 12);
                        poe_struct_class.ChannelSigned[i] = datas.GetString(11 + i * 12);
                        poe_struct_class.ChannelDisplay[i] = datas.GetString(12 + i * 12);
                        poe_struct_class.ChannelClass[i] = datas.GetString(13 + i * 12);
                        poe_struct_class.ChannelPriority[i] = datas.GetString(14 + i * 12);
                        poe_struct_class.ChannelEnable[i] = datas.GetString(15 + i * 12);
                        poe_struct_class.ChannelExcontrol[i] = datas.GetString(16 + i * 12);
                        poe_struct_class.ChannelVoltage[i] = datas.GetString(17 + i * 12);
                        poe_struct_class.ChannelCurrent[i] = datas.GetString(18 + i * 12);
                        poe_struct_class.ChannelPower[i] = datas.GetString(19 + i * 12);
                        poe_struct_class.ChannelFAI[i] = datas.GetString(20 + i * 12);
                        poe_struct_class.ChannelOutput[i] = datas.GetString(21 + i * 12);
                    }
                    if (datas.IsDBNull(394) == false)
                    {
                        poe_struct_class.GroupName = datas.GetString(394);
                    }
                    poe_struct_class_list.Add(poe_struct_class);
                    return_value += 1;
                }
                datas.Close();
            }
            catch (MySqlException mysql_exc)
            {
                printfDatabaseErrorDiary(mysql_exc.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    // 値をSQLパラメータ用の文字列に変換する(nullは空文字)
    private static string ToSqlText(object value)
    {
        // Any non-null value is passed through its own ToString, so the text written depends on
        // that type's conversion.
        return value == null ? "" : value.ToString();
    }
    #endregion
};

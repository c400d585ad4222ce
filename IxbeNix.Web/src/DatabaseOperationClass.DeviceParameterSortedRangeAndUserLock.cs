/*
 * Reads one column of device history for a MAC address and a time window, and manages
 * user_lock_table, which keeps an error count and lock state for each user. All methods use the
 * MySQL connection held in DatabaseConnection. Each method checks that connection first: if it is
 * null, the method returns its failure code. If it is Closed, the method closes it, sets it to
 * null and returns, so later calls stop at the null check until the connection is assigned again.
 * The device query puts column and table names into the SQL text only after they pass a character
 * pattern and a per-device allow-list, and it binds the MAC and the time bounds as parameters. The
 * lock-table methods return byte or int codes and send MySqlException text to
 * printfDatabaseErrorDiary; createUserLockTable returns 2 when the table already exists, so
 * isUserLockTable lets a caller test first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.DirectoryServices;
using System.Management;
using System.Data;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using iTextSharp.text;
using iTextSharp.text.pdf;

//*** HTML報表用的DLL(Start) ***
using FarPoint.Web.Spread;
using FarPoint.Excel;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    //database operation function
    //query device parameter datas method (start)
    public int queryDeviceParameterDatas(string table_name, string param_name, string mac,
        DateTime start_time, DateTime end_time, string sort, ref List<string> result_string_list)
    {
        // The returned count is also the status. Each row appended to result_string_list adds one,
        // and every early return or MySqlException gives 0, so a caller cannot tell an empty time
        // window from a rejected table, column or sort. The list is appended to and never cleared,
        // so entries already in it stay.
        int reCode = 0;
        MySqlCommand command = null;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        // A connection in the Closed state is dropped by setting DatabaseConnection to null. From
        // then on, every method in this class returns at its null check until the connection is
        // assigned again.
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }
        // sort is joined into the ORDER BY clause, so only the exact upper-case strings ASC and
        // DESC pass; "asc", "Desc" or null returns 0.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return reCode;
        }

        //only plain identifiers are accepted for table and column names
        if ((null != table_name && !Regex.IsMatch(table_name, "^[A-Za-z0-9_$.]+$"))
            || (null != param_name && !Regex.IsMatch(param_name, "^[A-Za-z0-9_$.]+$")))
            return reCode;

        // The device type is chosen by substring, tested in this order: mc, fp, m8, poe, pdu,
        // sd16, sd4, b150, nib. The first match wins, so a table name containing both "mc" and
        // "pdu" is treated as a control box. A name that contains none of them returns 0.
        if (table_name.Contains("mc"))  //control box type
        {
            // Exact allow-list of control box columns. Any other name returns 0 before any SQL is
            // built, and together with the pattern check this limits what can be joined into the
            // statement.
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
                    break;
                default:
                    return reCode;
            }
            // Column and table names cannot be bound as parameters, so they are joined into the
            // text. mac and both time bounds stay as placeholders and are bound after the branch
            // chain. Rows come back ordered by date_time in the requested direction.
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("fp"))  //fire panel
        {
            // Fire panel columns are matched by exact, case-sensitive comparison, so a name must
            // equal one of these strings character for character.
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
                    break;
                default:
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("m8"))  //M8 type
        {
            // The M8 families (zone_description, voltage, current, power, power_ready,
            // control_input, fai_state, zone_status) are listed one by one for suffixes 1 to 8, so
            // a suffix such as _9 returns 0.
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
                    break;
                default:
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("poe"))  //RACK PDU POE
        {
            // Fixed PoE columns are matched exactly; per-channel columns fall through to the
            // default branch.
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
                    // Channel columns carry a numeric suffix, so they are accepted by substring
                    // instead of being listed one by one. Any suffix passes, for example
                    // channel_power_12, as long as the whole name already matched the identifier
                    // pattern. Contains is used rather than StartsWith, so the prefix may appear
                    // anywhere in the name.
                    if (param_name.Contains("channel_name_")
                        || param_name.Contains("channel_signed_")
                        || param_name.Contains("channel_display_")
                        || param_name.Contains("channel_class_")
                        || param_name.Contains("channel_priority_")
                        || param_name.Contains("channel_enable_")
                        || param_name.Contains("channel_excontrol_")
                        || param_name.Contains("channel_voltage_")
                        || param_name.Contains("channel_current_")
                        || param_name.Contains("channel_power_")
                        || param_name.Contains("channel_fai_")
                        || param_name.Contains("channel_output_")
                        )
                    {
                        //because param_name including "_x", so don't return, allow it continue.
                        break;
                    }
                    // A name that is neither a fixed column nor contains one of the channel
                    // prefixes ends the call with 0.
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        //query for PDU Rack
        //It is used to display pdu data.
        else if (table_name.Contains("pdu"))  //RACK PDU POE
        {
            // The PDU branch is reached only when the table name contains none of mc, fp, m8 or
            // poe. Its fixed list adds AC, event, DC, temperature and humidity readings to the
            // common columns.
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
                    // The accepted channel families differ from the PoE set: activeenergy, pfactor
                    // and cyclecount are accepted here, while signed, display, class, excontrol
                    // and fai are not.
                    if (param_name.Contains("channel_name_")
                        || param_name.Contains("channel_activeenergy_") 
                        || param_name.Contains("channel_pfactor_")

                        || param_name.Contains("channel_priority_")
                        || param_name.Contains("channel_enable_")
                        || param_name.Contains("channel_voltage_")
                        || param_name.Contains("channel_current_")
                        || param_name.Contains("channel_power_")
                        || param_name.Contains("channel_cyclecount_")
                        || param_name.Contains("channel_output_")
                        )
                    {
                        //because param_name including "_x", so don't return, allow it continue.
                        break;
                    }
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("sd16"))  //swtich device 16
        {
            // Fixed names are matched exactly and suffixed families by substring. Any name
            // containing "voltage_", "current_" or "power_" passes, for example input_voltage_2 as
            // well as voltage_2.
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
                    if (param_name.Contains("zone_description_")
                        || param_name.Contains("voltage_")
                        || param_name.Contains("current_")
                        || param_name.Contains("power_")
                        || param_name.Contains("fai_state_")
                        || param_name.Contains("zone_status_")
                        )
                    {
                        //because param_name including "_x", so don't return, allow it continue.
                        break;
                    }
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("sd4"))  //swtich device 4
        {
            // Same accepted names as the sd16 branch. It is reached only when the table name
            // contains none of the substrings tested before it.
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
                    if (param_name.Contains("zone_description_")
                        || param_name.Contains("voltage_")
                        || param_name.Contains("current_")
                        || param_name.Contains("power_")
                        || param_name.Contains("fai_state_")
                        || param_name.Contains("zone_status_")
                        )
                    {
                        //because param_name including "_x", so don't return, allow it continue.
                        break;
                    }
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("b150"))  //55150 battery device
        {
            // b150 columns have no numeric suffix, so only the exact names listed here pass.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "input_voltage":
                case "input_current":
                case "input_power":
                case "output_voltage":
                case "output_current":
                case "output_power":
                case "fai_state":
                case "zone_status":
                    break;
                default:
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else if (table_name.Contains("nib"))
        {
            // nib column names are mixed case and compared case-sensitively, so "event" or
            // "humidity" is rejected.
            switch (param_name)
            {
                case "mac":
                case "date_time":
                case "version":
                case "Event":
                case "EnclosureTemperature":
                case "ExternalTemperature":
                case "Humidity":
                case "ADC1":
                case "ADC2":
                case "ADC3":
                    break;
                default:
                    return reCode;
            }
            command = new MySqlCommand("select " + param_name + " from " + table_name +
    " where mac = @Mac and date_time between @StartTime and @EndTime order by date_time " + sort, this.DatabaseConnection);
        }
        else
            return reCode;

        // A null mac is bound as an empty string, so the query then matches only rows whose mac is
        // the empty string.
        command.Parameters.Add("@Mac", MySqlDbType.VarChar).Value = mac ?? "";
        // Both bounds are sent as text in year-month-day, 24-hour form with seconds. BETWEEN
        // includes both ends, so a row stamped exactly at end_time is returned.
        command.Parameters.Add("@StartTime", MySqlDbType.VarChar).Value = start_time.ToString("yyyy-MM-dd HH:mm:ss");
        command.Parameters.Add("@EndTime", MySqlDbType.VarChar).Value = end_time.ToString("yyyy-MM-dd HH:mm:ss");

        //processing common MySQL query
        try
        {
            // Only column 0 is read, because the statement selects a single column.
            MySqlDataReader MyDataReader = command.ExecuteReader();
            while (MyDataReader.Read())
            {
                // date_time values are read as DateTime and reformatted with the same pattern used
                // for the bounds, so date strings in the list share that layout.
                if ("date_time" == param_name)
                {
                    MyDataReader.GetDateTime(0);
                    result_string_list.Add(MyDataReader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
                    reCode++;
                }
                else
                {
                    // NULL cells are skipped without counting, so the returned count can be lower
                    // than the number of rows the query matched.
                    if (false == MyDataReader.IsDBNull(0))
                    {
                        result_string_list.Add(MyDataReader.GetString(0));
                        reCode++;
                    }
                }
            }
            // Closing the reader frees the connection for the next command on it.
            MyDataReader.Close();
        }
        catch (MySqlException ex)
        {
            // Only MySqlException is caught here; other exception types reach the caller. reCode
            // is reset to 0, but strings appended before the failure remain in result_string_list.
            this.printfDatabaseErrorDiary(ex.ToString());
            reCode = 0;
        }
        return reCode;
    }
    //query device parameter datas method (end)
    //create, truncate and lcok the user file database table method (start)
    public byte createUserLockTable()
    {
        // Returns 1 when the connection is null or Closed and 2 on MySqlException, for example
        // when user_lock_table already exists. Otherwise it returns the ExecuteNonQuery count cast
        // to byte.
        byte reCode = 1;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        // user_name is the primary key, so the table holds at most one lock record per user, and a
        // second addUserLock for the same name fails with 3.
        MySqlCommand command = new MySqlCommand("create table user_lock_table(user_name varchar(64), error_count int, lock_date_time datetime, lock_flag tinyint, lock_period int, primary key(user_name))", this.DatabaseConnection);
        try
        {
            reCode = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            this.printfDatabaseErrorDiary(ex.ToString());
            reCode = 2;
        }
        return reCode;
    }

    public byte truncateUserLockTable()
    {
        // Same code scheme as createUserLockTable: 1 for an unusable connection, 2 on
        // MySqlException such as a missing table, otherwise the byte cast of the ExecuteNonQuery
        // result. TRUNCATE removes every lock record at once.
        byte reCode = 1;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        MySqlCommand command = new MySqlCommand("truncate table user_lock_table", this.DatabaseConnection);
        try
        {
            reCode = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            this.printfDatabaseErrorDiary(ex.ToString());
            reCode = 2;
        }
        return reCode;
    }

    public byte isUserLockTable()
    {
        // Returns 0 only when the table exists, 1 when it is absent or the connection is unusable,
        // and 2 on MySqlException.
        byte reCode = 1;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        MySqlCommand command = new MySqlCommand("show tables like 'user_lock_table'", this.DatabaseConnection);
        try
        {
            MySqlDataReader MyDataReader = command.ExecuteReader();
            if (MyDataReader.Read())
            {
                // In LIKE, the underscore matches any single character, so the pattern could also
                // list a table with a different character in those places. The exact string
                // comparison accepts only user_lock_table, and only the first listed row is
                // examined.
                if (false == MyDataReader.IsDBNull(0) && MyDataReader.GetString(0) == "user_lock_table")
                {
                    reCode = 0;
                }
            }
            MyDataReader.Close();
        }
        catch (MySqlException ex)
        {
            this.printfDatabaseErrorDiary(ex.ToString());
            reCode = 2;
        }
        return reCode;
    }
    //create, truncate and lcok the user file database table method (end)
    //adding, deleting and modifying the user lock database table method (start)
    public byte addUserLock(UserLockClass datas)
    {
        // Returns 1 when the connection is unusable or datas is null, 0 when exactly one row is
        // inserted, and 2 for any other count. It returns 3 on MySqlException, which includes
        // inserting a user_name that already has a row.
        byte reCode = 1;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        if (null != datas)
        {
            MySqlCommand command = new MySqlCommand("insert into user_lock_table (user_name, error_count, lock_date_time, lock_flag, lock_period) value(@UserName,@ErrorCount,@LockDateTime,@LockFlag,@LockPeriod)", this.DatabaseConnection); 
            // The 64-character VarChar matches the user_name column width declared in
            // createUserLockTable.
            command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
            command.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
            command.Parameters.Add("@LockDateTime", MySqlDbType.DateTime).Value = datas.LockDateTime;
            // LockFlag is bound as a single byte to fit the tinyint lock_flag column.
            command.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
            command.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;
            try
            {
                if (command.ExecuteNonQuery() == 1)
                    reCode = 0;
                else
                    reCode = 2;
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                reCode = 3;
            }
        }
        return reCode;
    }

    public int deleteUserLock(string user_name)
    {
        // Returns the number of rows deleted, at most 1 because user_name is the primary key. It
        // returns 0 for an unusable connection, an empty name, no matching row or a
        // MySqlException.
        int reCode = 0;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        // Only the empty string is screened out here; any other value is bound and sent.
        if ("" != user_name)
        {
            MySqlCommand command = new MySqlCommand("delete from user_lock_table where user_name = @UserName", this.DatabaseConnection);
            command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;
            try
            {
                reCode = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                reCode = 0;
            }
        }
        return reCode;
    }

    public int modifyUserLock(string user_name, UserLockClass datas)
    {
        // Returns the count reported for the update, or 0 for an unusable connection, a null
        // user_name or datas, or a MySqlException.
        int reCode = 0;
        //check connection
        if (null == this.DatabaseConnection)
            return reCode;
        if (System.Data.ConnectionState.Closed == this.DatabaseConnection.State)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return reCode;
        }

        if ((null != user_name) && (null != datas))
        {
            try
            {
                // @UserName0 selects the existing row, while datas.UserName is written as the new
                // value, so a different name in datas renames the record. Renaming onto a name
                // that already has a row breaks the primary key, raises MySqlException and returns
                // 0.
                MySqlCommand command = new MySqlCommand("update user_lock_table set user_name = @UserName, error_count = @ErrorCount, lock_date_time = @LockDateTime, lock_flag = @LockFlag, lock_period = @LockPeriod where user_name = @UserName0", this.DatabaseConnection);
                command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = datas.UserName;
                command.Parameters.Add("@ErrorCount", MySqlDbType.Int32).Value = datas.ErrorCount;
                command.Parameters.Add("@LockDateTime", MySqlDbType.DateTime).Value = datas.LockDateTime;
                command.Parameters.Add("@LockFlag", MySqlDbType.Byte).Value = datas.LockFlag;
                command.Parameters.Add("@LockPeriod", MySqlDbType.Int32).Value = datas.LockPeriod;
                command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;
                reCode = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                reCode = 0;
            }
        }
        return reCode;
    }
    //adding, deleting and modifying the user lock database table method (end)
}

using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Looks up one row in the per-number table m8_&lt;table_num&gt;_table whose mac and date_time
    /// match exactly and copies its 67 columns into the caller's M8TablexClass. Returns 1 when a
    /// row was copied, and 0 when none matched, the arguments were rejected, the connection was
    /// unusable or the query raised a MySqlException. The arrays on m8_x_struct_class
    /// (ZoneDescription, Voltage and the rest) must already exist with at least eight slots,
    /// because the code only writes into them.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, DateTime datatime, string sort, ref M8TablexClass m8_x_struct_class)
    {
        // Serves as the result: it stays 0 on every early exit and is set to 1 only after a full
        // row has been copied.
        int query_count = 0;

        // With no connection there is nothing to query, and the caller sees the same 0 as for "no
        // matching row".
        if (DatabaseConnection == null)
        {
            return query_count;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // Closing the already-closed connection and dropping the reference makes every later
            // call in this class take the null branch above instead of issuing a command on a dead
            // connection.
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_count;
        }

        // The sort direction is pasted straight into the SQL text rather than bound as a
        // parameter, so only these two exact upper-case keywords are let through; "asc" or an
        // empty string returns 0 without touching the database.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return query_count;
        }

        // A null MAC skips the query and returns 0; an empty string is still sent and matches only
        // rows whose mac is empty.
        if (mac != null)
        {
            // -20150223, 添加power ready
            MySqlCommand DatabaseCommand = new MySqlCommand("select mac, date_time, version" +
                                                     ", zone_description_1" +
                                                     ", zone_description_2" +
                                                     ", zone_description_3" +
                                                     ", zone_description_4" +
                                                     ", zone_description_5" +
                                                     ", zone_description_6" +
                                                     ", zone_description_7" +
                                                     ", zone_description_8" +
                                                     ", voltage_1" +
                                                     ", voltage_2" +
                                                     ", voltage_3" +
                                                     ", voltage_4" +
                                                     ", voltage_5" +
                                                     ", voltage_6" +
                                                     ", voltage_7" +
                                                     ", voltage_8" +
                                                     ", current_1" +
                                                     ", current_2" +
                                                     ", current_3" +
                                                     ", current_4" +
                                                     ", current_5" +
                                                     ", current_6" +
                                                     ", current_7" +
                                                     ", current_8" +
                                                     ", power_1" +
                                                     ", power_2" +
                                                     ", power_3" +
                                                     ", power_4" +
                                                     ", power_5" +
                                                     ", power_6" +
                                                     ", power_7" +
                                                     ", power_8" +
                                                     ", power_ready_1" +
                                                     ", power_ready_2" +
                                                     ", power_ready_3" +
                                                     ", power_ready_4" +
                                                     ", power_ready_5" +
                                                     ", power_ready_6" +
                                                     ", power_ready_7" +
                                                     ", power_ready_8" +
                                                     ", control_input_1" +
                                                     ", control_input_2" +
                                                     ", control_input_3" +
                                                     ", control_input_4" +
                                                     ", control_input_5" +
                                                     ", control_input_6" +
                                                     ", control_input_7" +
                                                     ", control_input_8" +
                                                     ", fai_state_1" +
                                                     ", fai_state_2" +
                                                     ", fai_state_3" +
                                                     ", fai_state_4" +
                                                     ", fai_state_5" +
                                                     ", fai_state_6" +
                                                     ", fai_state_7" +
                                                     ", fai_state_8" +
                                                     ", zone_status_1" +
                                                     ", zone_status_2" +
                                                     ", zone_status_3" +
                                                     ", zone_status_4" +
                                                     ", zone_status_5" +
                                                     ", zone_status_6" +
                                                     ", zone_status_7" +
                                                     ", zone_status_8" +
                                         " from m8_" + table_num + "_table " +
                                         "where mac = @MAC and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'" +
                                         "order by date_time " + sort, DatabaseConnection);

            // The MAC is bound as @MAC, while the table number and the timestamp are written into
            // the SQL text: table_num 3 gives "from m8_3_table", and the DateTime is formatted as
            // year-month-day with a 24-hour clock to whole seconds, so fractional seconds on
            // datatime are dropped before comparison. Because date_time must equal that single
            // instant, the order by clause only decides which row comes first when several rows
            // share the same MAC and second.
            DatabaseCommand.Parameters.AddWithValue("@MAC", mac);

            try
            {
                // The using block disposes the reader even if a read below throws, so the
                // connection is not left holding an open reader for its next command.
                using (MySqlDataReader DatabaseTableReader = DatabaseCommand.ExecuteReader())
                {

                // Only the first row in the requested sort order is read; any further matches are
                // ignored, so the result is never more than 1.
                if (DatabaseTableReader.Read() == true)
                {
                    // Column indexes follow the select list: three leading columns (mac,
                    // date_time, version), then eight groups of eight. Channel i of group g sits
                    // at column 3 + 8·g + i; PowerReady is group 4, so PowerReady[0] is 3 + 32 + 0
                    // = 35, and ZoneStatus, group 7, puts ZoneStatus[7] at 3 + 56 + 7 = 66.
                    m8_x_struct_class.MAC_Address = DatabaseTableReader.GetString(0);
                    DatabaseTableReader.GetDateTime(1);
                    m8_x_struct_class.DateTime = DatabaseTableReader.GetDateTime(1);
                    m8_x_struct_class.Version = DatabaseTableReader.GetString(2);

                    // Every channel value, voltage, current and power included, is read with
                    // GetString, so the object keeps the text form and each of these columns must
                    // hold a non-NULL value for the read to succeed.
                    m8_x_struct_class.ZoneDescription[0] = DatabaseTableReader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = DatabaseTableReader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = DatabaseTableReader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = DatabaseTableReader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = DatabaseTableReader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = DatabaseTableReader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = DatabaseTableReader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = DatabaseTableReader.GetString(10);

                    m8_x_struct_class.Voltage[0] = DatabaseTableReader.GetString(11);
                    m8_x_struct_class.Voltage[1] = DatabaseTableReader.GetString(12);
                    m8_x_struct_class.Voltage[2] = DatabaseTableReader.GetString(13);
                    m8_x_struct_class.Voltage[3] = DatabaseTableReader.GetString(14);
                    m8_x_struct_class.Voltage[4] = DatabaseTableReader.GetString(15);
                    m8_x_struct_class.Voltage[5] = DatabaseTableReader.GetString(16);
                    m8_x_struct_class.Voltage[6] = DatabaseTableReader.GetString(17);
                    m8_x_struct_class.Voltage[7] = DatabaseTableReader.GetString(18);

                    m8_x_struct_class.Current[0] = DatabaseTableReader.GetString(19);
                    m8_x_struct_class.Current[1] = DatabaseTableReader.GetString(20);
                    m8_x_struct_class.Current[2] = DatabaseTableReader.GetString(21);
                    m8_x_struct_class.Current[3] = DatabaseTableReader.GetString(22);
                    m8_x_struct_class.Current[4] = DatabaseTableReader.GetString(23);
                    m8_x_struct_class.Current[5] = DatabaseTableReader.GetString(24);
                    m8_x_struct_class.Current[6] = DatabaseTableReader.GetString(25);
                    m8_x_struct_class.Current[7] = DatabaseTableReader.GetString(26);

                    m8_x_struct_class.Power[0] = DatabaseTableReader.GetString(27);
                    m8_x_struct_class.Power[1] = DatabaseTableReader.GetString(28);
                    m8_x_struct_class.Power[2] = DatabaseTableReader.GetString(29);
                    m8_x_struct_class.Power[3] = DatabaseTableReader.GetString(30);
                    m8_x_struct_class.Power[4] = DatabaseTableReader.GetString(31);
                    m8_x_struct_class.Power[5] = DatabaseTableReader.GetString(32);
                    m8_x_struct_class.Power[6] = DatabaseTableReader.GetString(33);
                    m8_x_struct_class.Power[7] = DatabaseTableReader.GetString(34);

                    // -20150223, 添加power ready
                    m8_x_struct_class.PowerReady[0] = DatabaseTableReader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = DatabaseTableReader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = DatabaseTableReader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = DatabaseTableReader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = DatabaseTableReader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = DatabaseTableReader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = DatabaseTableReader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = DatabaseTableReader.GetString(42);

                    m8_x_struct_class.ControlInput[0] = DatabaseTableReader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = DatabaseTableReader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = DatabaseTableReader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = DatabaseTableReader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = DatabaseTableReader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = DatabaseTableReader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = DatabaseTableReader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = DatabaseTableReader.GetString(50);

                    m8_x_struct_class.FAI_State[0] = DatabaseTableReader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = DatabaseTableReader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = DatabaseTableReader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = DatabaseTableReader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = DatabaseTableReader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = DatabaseTableReader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = DatabaseTableReader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = DatabaseTableReader.GetString(58);

                    m8_x_struct_class.ZoneStatus[0] = DatabaseTableReader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = DatabaseTableReader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = DatabaseTableReader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = DatabaseTableReader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = DatabaseTableReader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = DatabaseTableReader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = DatabaseTableReader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = DatabaseTableReader.GetString(66);

                    // Set only after the last column, index 66, has been copied; if a
                    // MySqlException is raised part way, arrays already written in the caller's
                    // object keep their new values while the catch resets the count to 0.
                    query_count = 1;
                }

                DatabaseTableReader.Close();
                }
            }
            catch (MySqlException error)
            {
                // Logs the full exception text and reports 0, the same value as "not found", so
                // the return value alone does not tell an error from a missing row.
                printfDatabaseErrorDiary(error.ToString());
                query_count = 0;
            }
        }

        return query_count;
    }

    /// <summary>
    /// Issues CREATE TABLE for multi_user_configure_table, keyed by user_name, with every other
    /// column stored as varchar, including login_count, tls, smtp_port and authentication. Returns
    /// 1 without a usable connection, 2 when the server rejects the statement (an existing table,
    /// for instance), and otherwise the row count reported by ExecuteNonQuery cast to byte.
    /// </summary>
    public byte createMultiUserConfigureTable()
    {
        // 1 is the "no connection" result and is replaced only once the command has run.
        byte return_value = 1;

        if (DatabaseConnection == null)
        {
            return return_value;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return return_value;
        }

        // These varchar widths are the sizes the add and modify methods give their parameters (64
        // for user_name, 150 for the path, 512 for the password, 50 for the server and addresses,
        // 20 for the short fields), so a width change has to be made in all three places.
        MySqlCommand DatabaseCommand = new MySqlCommand("create table multi_user_configure_table(" +
                                                            "user_name               varchar(64), " +
                                                            "login_record_path       varchar(150), " +
                                                            "login_count             varchar(20), " +
                                                            "send_smtp_server        varchar(50), " +
                                                            "send_email              varchar(50), " +
                                                            "send_email_password     varchar(512), " +
                                                            "tls                     varchar(20), " +
                                                            "smtp_port               varchar(20), " +
                                                            "authentication          varchar(20), " +
                                                            "receive_email_address1  varchar(50), " +
                                                            "receive_email_address2  varchar(50), " +
                                                            "receive_email_address3  varchar(50), " +
                                                            "receive_email_address4  varchar(50), " +
                                                            "primary key(user_name))", DatabaseConnection);

        try
        {
            return_value = (byte) DatabaseCommand.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // 2 marks a server-side failure such as a table that already exists; the message is
            // logged before the code is returned.
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// Reports whether multi_user_configure_table exists: 0 when SHOW TABLES lists exactly that
    /// name, 1 when it does not or there is no usable connection, 2 when the query raises a
    /// MySqlException.
    /// </summary>
    public byte isMultiUserConfigureTable()
    {
        byte return_value = 1;

        if (DatabaseConnection == null)
        {
            return return_value;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return return_value;
        }

        // In a LIKE pattern each underscore matches any single character, so this can also list
        // tables whose names differ only at the underscore positions.
        MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'multi_user_configure_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseTableReader = DatabaseCommand.ExecuteReader();

            // -20160913, 沒有該資料表
            if (DatabaseTableReader.Read())
            {
                // The exact string comparison filters out such near matches, and the IsDBNull test
                // keeps GetString from being called on a NULL cell; only the first listed row is
                // examined.
                if ((DatabaseTableReader.IsDBNull(0) == false) && (DatabaseTableReader.GetString(0) == "multi_user_configure_table"))
                {
                    return_value = 0;
                }
            }

            // The reader here is not in a using block, so this Close is what frees the connection
            // for its next command, since a MySqlConnection serves one open reader at a time.
            DatabaseTableReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// Inserts one configuration row built from all thirteen properties of the passed object.
    /// Returns 0 when exactly one row was inserted, 1 for a null argument or unusable connection, 2
    /// when the server reports any other row count, and 3 when a MySqlException is raised, which
    /// includes inserting a user_name that already exists because user_name is the primary key.
    /// </summary>
    public byte addMultiUserConfigure(MultiUserConfigureClass multi_user_configure_struct_data)
    {
        byte return_value = 1;

        if (DatabaseConnection == null)
        {
            return return_value;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return return_value;
        }

        // A null object leaves return_value at 1, the same code as a missing connection.
        if (multi_user_configure_struct_data != null)
        {
            // MySQL accepts the singular VALUE keyword as a synonym for VALUES, so this single-row
            // insert is valid as written.
            MySqlCommand DatabaseCommand = new MySqlCommand("insert into multi_user_configure_table (" +
                                                                "user_name, " +
                                                                "login_record_path, " +
                                                                "login_count, " +
                                                                "send_smtp_server, " +
                                                                "send_email, " +
                                                                "send_email_password, " +
                                                                "tls, " +
                                                                "smtp_port, " +
                                                                "authentication, " +
                                                                "receive_email_address1, " +
                                                                "receive_email_address2, " +
                                                                "receive_email_address3, " +
                                                                "receive_email_address4) " +
                                                            "value(" +
                                                                 "@UserName," +
                                                                 "@LoginRecordPath," +
                                                                 "@LoginCnt," +
                                                                 "@SendSMTP_Server," +
                                                                 "@SendEmail," +
                                                                 "@SendEmailPassword," +
                                                                 "@TLS," +
                                                                 "@SMTP_Port," +
                                                                 "@Authentication," +
                                                                 "@ReceiveEmailAddress1," +
                                                                 "@ReceiveEmailAddress2," +
                                                                 "@ReceiveEmailAddress3," +
                                                                 "@ReceiveEmailAddress4)", DatabaseConnection);

            // Each value is bound as a typed VarChar parameter whose size matches its column width
            // in createMultiUserConfigureTable; because values travel as parameters, quotes inside
            // a password or path are passed as data rather than becoming part of the SQL text.
            DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
            DatabaseCommand.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
            DatabaseCommand.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
            DatabaseCommand.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
            DatabaseCommand.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
            DatabaseCommand.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
            DatabaseCommand.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
            DatabaseCommand.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
            DatabaseCommand.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
            DatabaseCommand.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
            DatabaseCommand.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
            DatabaseCommand.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
            DatabaseCommand.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;

            try
            {
                // A single-row insert should affect exactly one row; any other count is reported
                // as 2 rather than treated as success.
                if (DatabaseCommand.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
                else
                {
                    return_value = 2;
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // 3 separates a thrown error, such as a duplicate user_name or a missing table,
                // from the unexpected-count case above.
                return_value = 3;
            }
        }

        return return_value;
    }

    /// <summary>
    /// Deletes the configuration row whose user_name equals the argument and returns the number of
    /// rows removed: 1 when it existed, and 0 when it did not, when the name is empty, when there
    /// is no usable connection or when a MySqlException is raised.
    /// </summary>
    public int deleteMultiUserConfigure(string user_name)
    {
        int delete_row = 0;

        if (DatabaseConnection == null)
        {
            return delete_row;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return delete_row;
        }

        // An empty name returns 0 without sending any command.
        if (user_name != "")
        {
            MySqlCommand DatabaseCommand = new MySqlCommand("delete from multi_user_configure_table " +
                                                            "where user_name = @UserName", DatabaseConnection);

            // The name is bound as a parameter sized to the 64-character key column, and because
            // user_name is the primary key at most one row can match.
            DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                // ExecuteNonQuery returns the affected-row count, so this keyed delete yields 0 or
                // 1.
                delete_row = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                delete_row = 0;
            }
        }

        return delete_row;
    }

    /// <summary>
    /// Rewrites every column of the row currently keyed by user_name with the values in the passed
    /// object and returns the affected-row count, which is 0 when no row matches, either argument
    /// is null, the connection is unusable or a MySqlException is raised.
    /// </summary>
    public int modifyMultiUserConfigure(string user_name, MultiUserConfigureClass multi_user_configure_struct_data)
    {
        int modify_row = 0;

        if (DatabaseConnection == null)
        {
            return modify_row;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return modify_row;
        }

        // Both the current key and the new data are required; with either one null nothing is sent
        // and 0 is returned.
        if (user_name != null && multi_user_configure_struct_data != null)
        {
            try
            {
                // Two user-name parameters are used: @UserName0 selects the row by its current key
                // and @UserName writes the new value, so a different UserName in the object
                // renames the row. Renaming onto a name that already exists violates the primary
                // key, raises a MySqlException and is reported as 0.
                MySqlCommand DatabaseCommand = new MySqlCommand("update multi_user_configure_table " +
                                                                "set user_name = @UserName                        , " +
                                                                "login_record_path = @LoginRecordPath             , " +
                                                                "login_count = @LoginCnt                          , " +
                                                                "send_smtp_server = @SendSMTP_Server                 , " +
                                                                "send_email = @SendEmail                          , " +
                                                                "send_email_password = @SendEmailPassword               , " +
                                                                "tls = @TLS                           , " +
                                                                "smtp_port = @SMTP_Port                    , " +
                                                                "authentication = @Authentication                  , " +
                                                                "receive_email_address1 = @ReceiveEmailAddress1          , " +
                                                                "receive_email_address2 = @ReceiveEmailAddress2          , " +
                                                                "receive_email_address3 = @ReceiveEmailAddress3          , " +
                                                                "receive_email_address4 = @ReceiveEmailAddress4 " +
                                                                "where user_name = @UserName0", DatabaseConnection);

                // Parameter names and sizes mirror addMultiUserConfigure, so both methods write
                // the same columns with the same limits.
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
                DatabaseCommand.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
                DatabaseCommand.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
                DatabaseCommand.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
                DatabaseCommand.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
                DatabaseCommand.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
                DatabaseCommand.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
                DatabaseCommand.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
                DatabaseCommand.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
                DatabaseCommand.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
                DatabaseCommand.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
                DatabaseCommand.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
                DatabaseCommand.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;

                // Added last but matched by name, so its position in the parameter list does not
                // matter; it carries the caller's current key, not the object's UserName.
                DatabaseCommand.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                modify_row = DatabaseCommand.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                modify_row = 0;
            }
        }

        return modify_row;
    }

    /// <summary>
    /// Reads every row of multi_user_configure_table, appends one new MultiUserConfigureClass per
    /// row to the caller's list and returns how many were appended; 0 means an empty table, an
    /// unusable connection or a MySqlException.
    /// </summary>
    public int queryMultiUserConfigure(ref List<MultiUserConfigureClass> multi_user_configure_list)
    {
        int query_count = 0;

        // Replaced by a fresh object on every row, so each list entry is a separate instance
        // rather than one object overwritten repeatedly.
        MultiUserConfigureClass multi_user_configure_struct_data = null;

        if (DatabaseConnection == null)
        {
            return query_count;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_count;
        }

        // With no WHERE or ORDER BY clause the rows come back in whatever order the server returns
        // them; the column order here fixes the GetString indexes below, user_name at 0 through
        // receive_email_address4 at 12.
        MySqlCommand DatabaseCommand = new MySqlCommand("select user_name  , " +
                                                        "login_record_path, " +
                                                        "login_count       , " +
                                                        "send_smtp_server     , " +
                                                        "send_email        , " +
                                                        "send_email_password     , " +
                                                        "tls               , " +
                                                        "smtp_port         , " +
                                                        "authentication    , " +
                                                        "receive_email_address1          , " +
                                                        "receive_email_address2          , " +
                                                        "receive_email_address3          , " +
                                                        "receive_email_address4 " +
                                                        "from multi_user_configure_table", DatabaseConnection);

        try
        {
            using (MySqlDataReader DatabaseTableReader = DatabaseCommand.ExecuteReader())
            {

            // The list is only appended to, never cleared, so calling this twice with the same
            // list doubles its contents; the list must be non-null before the call.
            while (DatabaseTableReader.Read() == true)
            {
                multi_user_configure_struct_data = new MultiUserConfigureClass();

                multi_user_configure_struct_data.UserName = DatabaseTableReader.GetString(0);
                multi_user_configure_struct_data.LoginRecordPath = DatabaseTableReader.GetString(1);
                multi_user_configure_struct_data.LoginCnt = DatabaseTableReader.GetString(2);
                multi_user_configure_struct_data.SendSMTP_Server = DatabaseTableReader.GetString(3);
                multi_user_configure_struct_data.SendEmail = DatabaseTableReader.GetString(4);
                multi_user_configure_struct_data.SendEmailPassword = DatabaseTableReader.GetString(5);
                multi_user_configure_struct_data.TLS = DatabaseTableReader.GetString(6);
                multi_user_configure_struct_data.SMTP_Port = DatabaseTableReader.GetString(7);
                multi_user_configure_struct_data.Authentication = DatabaseTableReader.GetString(8);
                multi_user_configure_struct_data.ReceiveEmailAddress1 = DatabaseTableReader.GetString(9);
                multi_user_configure_struct_data.ReceiveEmailAddress2 = DatabaseTableReader.GetString(10);
                multi_user_configure_struct_data.ReceiveEmailAddress3 = DatabaseTableReader.GetString(11);
                multi_user_configure_struct_data.ReceiveEmailAddress4 = DatabaseTableReader.GetString(12);

                multi_user_configure_list.Add(multi_user_configure_struct_data);

                query_count++;
            }

            DatabaseTableReader.Close();
            }
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // Entries added before an error stay in the list even though the count is reset to 0,
            // so after a failure the return value and the list length can differ.
            query_count = 0;
        }

        return query_count;
    }

    /// <summary>
    /// Fills the caller's existing MultiUserConfigureClass from the row whose user_name equals the
    /// argument and returns 1 when found, and 0 when not found, when user_name is null, when the
    /// connection is unusable or when a MySqlException is raised. The passed object must be
    /// non-null, because its properties are assigned directly and no new instance is created.
    /// </summary>
    public int queryMultiUserConfigure(string user_name, ref MultiUserConfigureClass multi_user_configure_struct_data)
    {
        int query_count = 0;

        if (DatabaseConnection == null)
        {
            return query_count;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return query_count;
        }

        // A null name returns 0 without querying; an empty string is still sent and matches only a
        // row whose key is empty.
        if (user_name != null)
        {
            try
            {
                MySqlCommand DatabaseCommand = new MySqlCommand("select user_name  , " +
                                                                "login_record_path, " +
                                                                "login_count       , " +
                                                                "send_smtp_server     , " +
                                                                "send_email        , " +
                                                                "send_email_password     , " +
                                                                "tls               , " +
                                                                "smtp_port         , " +
                                                                "authentication    , " +
                                                                "receive_email_address1          , " +
                                                                "receive_email_address2          , " +
                                                                "receive_email_address3          , " +
                                                                "receive_email_address4 " +
                                                                "from multi_user_configure_table" +
                                                                " where user_name = @UserName", DatabaseConnection);

                // As in the delete and modify methods, the name is bound as a 64-character VarChar
                // matching the key column.
                DatabaseCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

                using (MySqlDataReader DatabaseTableReader = DatabaseCommand.ExecuteReader())
                {

                // Since user_name is the primary key at most one row can match, so a single Read
                // is enough; when nothing matches, the caller's object is left exactly as it was
                // passed in.
                if (DatabaseTableReader.Read() == true)
                {
                    multi_user_configure_struct_data.UserName = DatabaseTableReader.GetString(0);
                    multi_user_configure_struct_data.LoginRecordPath = DatabaseTableReader.GetString(1);
                    multi_user_configure_struct_data.LoginCnt = DatabaseTableReader.GetString(2);
                    multi_user_configure_struct_data.SendSMTP_Server = DatabaseTableReader.GetString(3);
                    multi_user_configure_struct_data.SendEmail = DatabaseTableReader.GetString(4);
                    multi_user_configure_struct_data.SendEmailPassword = DatabaseTableReader.GetString(5);
                    multi_user_configure_struct_data.TLS = DatabaseTableReader.GetString(6);
                    multi_user_configure_struct_data.SMTP_Port = DatabaseTableReader.GetString(7);
                    multi_user_configure_struct_data.Authentication = DatabaseTableReader.GetString(8);
                    multi_user_configure_struct_data.ReceiveEmailAddress1 = DatabaseTableReader.GetString(9);
                    multi_user_configure_struct_data.ReceiveEmailAddress2 = DatabaseTableReader.GetString(10);
                    multi_user_configure_struct_data.ReceiveEmailAddress3 = DatabaseTableReader.GetString(11);
                    multi_user_configure_struct_data.ReceiveEmailAddress4 = DatabaseTableReader.GetString(12);

                    // Goes from 0 to 1; with the key constraint it can never pass 1.
                    query_count++;
                }

                DatabaseTableReader.Close();
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                query_count = 0;
            }
        }

        return query_count;
    }

    /// <summary>
    /// Issues CREATE TABLE for multi_user_home_table, one row per user_name as primary key, mixing
    /// int, tinyint and varchar columns of up to 500 characters for audio_path and the firmware
    /// fields. Results follow createMultiUserConfigureTable: 1 without a usable connection, 2 on a
    /// MySqlException such as an existing table, otherwise the reported row count cast to byte.
    /// </summary>
    public byte createMultiUserHomeTable()
    {
        byte return_value = 1;

        if (DatabaseConnection == null)
        {
            return return_value;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return return_value;
        }

        // Column names such as altert and home_colum are the names the table is created with, so
        // any statement against this table must spell them exactly this way.
        MySqlCommand DatabaseCommand = new MySqlCommand("create table multi_user_home_table(" +
                                                            "user_name             varchar(64), " +
                                                            "altert                int, " +
                                                            "center_id             varchar(150), " +
                                                            "center_name           varchar(150), " +
                                                            "audio_path            varchar(500), " +
                                                            "home_colum            int, " +
                                                            "enable_sound          tinyint, " +
                                                            "sort_status           varchar(50), " +
                                                            "sort_flag             varchar(20), " +
                                                            "batch_upgrade_status  varchar(20), " +
                                                            "up_firmware_version   varchar(500), " +
                                                            "up_firmware_type      varchar(500), " +
                                                            "up_firmware_index     int, " +
                                                            "primary key(user_name))", DatabaseConnection);

        try
        {
            return_value = (byte) DatabaseCommand.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// The same existence check as isMultiUserConfigureTable, applied to multi_user_home_table: 0
    /// when present, 1 when absent or without a usable connection, 2 on a MySqlException.
    /// </summary>
    public byte isMultiUserHomeTable()
    {
        byte return_value = 1;

        if (DatabaseConnection == null)
        {
            return return_value;
        }

        // -20150117, 斷線
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return return_value;
        }

        MySqlCommand DatabaseCommand = new MySqlCommand("show tables like 'multi_user_home_table'", DatabaseConnection);

        try
        {
            MySqlDataReader DatabaseTableReader = DatabaseCommand.ExecuteReader();

            // -20160913, 沒有該資料表
            if (DatabaseTableReader.Read())
            {
                // The exact-name comparison rejects tables that match the LIKE pattern only
                // through its underscore wildcards, such as a name with another character in an
                // underscore's place.
                if ((DatabaseTableReader.IsDBNull(0) == false) && (DatabaseTableReader.GetString(0) == "multi_user_home_table"))
                {
                    return_value = 0;
                }
            }

            DatabaseTableReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // Logs and reports 2, distinct from the 1 for an absent table, so a caller deciding
            // whether to create the table can tell a failed check from a missing table.
            return_value = 2;
        }

        return return_value;
    }
}

/*
 * Reads one M8 measurement row from a numbered MySQL table and manages the
 * multi_user_configure_table, all through the shared DatabaseConnection field. Every method checks
 * that connection first. If it is null, the method returns its failure value. If it is closed, the
 * method sets the field to null so that later calls stop at the null check. The two record queries
 * match 67 columns on MAC and exact timestamp and copy the first row into an object the caller
 * supplies, returning 1 or 0. The configuration methods create, probe, insert into and delete from
 * the table, report results as small numeric codes, and send MySqlException text to
 * printfDatabaseErrorDiary instead of throwing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data;
using Novell.Directory.Ldap;
using System.DirectoryServices;
using System.Security;
using System.Web.Security;
using System.Security.Cryptography;

// 資料庫操作類別
public partial class DatabaseOperationClass
{
    /// <summary>
    /// Fills m8_x_struct_class with the first row whose mac and date_time equal the arguments, and
    /// returns 1 if a row was read and 0 otherwise. A 0 can mean no connection, a null mac, no
    /// matching row or a MySqlException, and the caller cannot tell these apart. The ref object is
    /// written in place, not replaced. Its eight-slot arrays (ZoneDescription, Voltage, Current,
    /// Power, PowerReady, ControlInput, FAI_State, ZoneStatus) must already exist with at least 8
    /// elements. When no row matches, the object is left untouched.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, DateTime datatime, ref M8TablexClass m8_x_struct_class)
    {
        int dataCount = 0; // 資料筆數清0

        // No connection means nothing can be queried, so the zero count is returned straight away.
        if (DatabaseConnection == null)
            return dataCount;

        // A closed connection is discarded by nulling the shared field. Until the field is
        // assigned again, this method and the other methods here return at the null check above.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return dataCount;
        }

        // A null mac skips the query and falls through to return 0. The table name cannot be a SQL
        // parameter, so it is built from table_num: for example, 3 gives m8_3_table and -1 gives
        // m8_-1_table.
        if(mac != null) // 裝置MAC位址不為null
        {
            // 資料庫資料表欄位
            // 1.mac 2.date_time 3.version 4.zone_description_1 
            // 5.zone_description_2 6.zone_description_3 7.zone_description_4 8.zone_description_5 
            // 9.zone_description_6 10.zone_description_7 11.zone_description_8 12.voltage_1 
            // 13.voltage_2 14.voltage_3 15.voltage_4 16.voltage_5 
            // 17.voltage_6 18.voltage_7 19.voltage_8 20.current_1 
            // 21.current_2 22.current_3 23.current_4 24.current_5
            // 25.current_6 26.current_7 27.current_8 28.power_1 
            // 29.power_2 30.power_3 31.power_4 32.power_5 
            // 33.power_6 34.power_7 35.power_8 36.power_ready_1
            // 37.power_ready_2 38.power_ready_3 39.power_ready_4 40.power_ready_5
            // 41.power_ready_6 42.power_ready_7 43.power_ready_8 44.control_input_1 
            // 45.control_input_2 46.control_input_3 47.control_input_4 48.control_input_5 
            // 49.control_input_6 50.control_input_7 51.control_input_8 52.fai_state_1 
            // 53.fai_state_2 54.fai_state_3 55.fai_state_4 56.fai_state_5
            // 57.fai_state_6 58.fai_state_7 59.fai_state_8 60.zone_status_1
            // 61.zone_status_2 62.zone_status_3 63.zone_status_4 64.zone_status_5
            // 65.zone_status_6 66.zone_status_7 67.zone_status_8

            MySqlCommand myCommand = new MySqlCommand(
                "select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4," +
                " zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                " voltage_1, voltage_2, voltage_3, voltage_4, voltage_5," +
                " voltage_6, voltage_7, voltage_8, current_1, current_2," +
                " current_3, current_4, current_5, current_6, current_7," +
                " current_8, power_1, power_2, power_3, power_4," +
                " power_5, power_6, power_7, power_8, power_ready_1," +
                " power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6," +
                " power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3," +
                " control_input_4, control_input_5, control_input_6, control_input_7, control_input_8," +
                " fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5," +
                " fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2," +
                " zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7," +
                " zone_status_8 from m8_" + table_num.ToString()+"_table where mac = @Mac and date_time = @DateTime " +
                "order by date_time ASC", DatabaseConnection);

            // Binding mac as a parameter keeps its text out of the SQL string; only the integer
            // table number is concatenated.
            myCommand.Parameters.Add("@Mac", MySqlDbType.VarChar).Value = mac;
            // The timestamp is bound as text with second precision, so fractional seconds are
            // dropped: two DateTime values that differ only in milliseconds select the same row.
            myCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");

            MySqlDataReader myReader = null;
            // Only MySqlException is caught here; any other exception thrown while reading
            // propagates to the caller after the finally block closes the reader.
            try
            {
                myReader = myCommand.ExecuteReader();
                // The where clause fixes date_time, so every matched row has the same date_time
                // and the order by does not decide which of several matches comes first. Only the
                // first row is consumed.
                if (myReader.Read() != false)
                {
                    // Ordinals follow the select list: 0 is mac, 1 is date_time, 2 is version, and
                    // then each block of eight columns fills one array in order. For example,
                    // voltage_1 to voltage_8 at 11 to 18 go to Voltage[0] to Voltage[7].
                    m8_x_struct_class.MAC_Address = myReader.GetString(0);
                    myReader.GetDateTime(1);
                    // Apart from date_time, every field is read with GetString. Fields are written
                    // one at a time, so if a read throws partway through, the object holds a mix
                    // of new and earlier values.
                    m8_x_struct_class.DateTime = myReader.GetDateTime(1);
                    m8_x_struct_class.Version = myReader.GetString(2);
                    // The description block runs from ordinal 3 to 10. Adding or reordering a
                    // column in the select string shifts every ordinal after it, so these indexes
                    // must be updated together with the query.
                    m8_x_struct_class.ZoneDescription[0] = myReader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = myReader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = myReader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = myReader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = myReader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = myReader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = myReader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = myReader.GetString(10);
                    m8_x_struct_class.Voltage[0] = myReader.GetString(11);
                    m8_x_struct_class.Voltage[1] = myReader.GetString(12);
                    m8_x_struct_class.Voltage[2] = myReader.GetString(13);
                    m8_x_struct_class.Voltage[3] = myReader.GetString(14);
                    m8_x_struct_class.Voltage[4] = myReader.GetString(15);
                    m8_x_struct_class.Voltage[5] = myReader.GetString(16);
                    m8_x_struct_class.Voltage[6] = myReader.GetString(17);
                    m8_x_struct_class.Voltage[7] = myReader.GetString(18);
                    m8_x_struct_class.Current[0] = myReader.GetString(19);
                    m8_x_struct_class.Current[1] = myReader.GetString(20);
                    m8_x_struct_class.Current[2] = myReader.GetString(21);
                    m8_x_struct_class.Current[3] = myReader.GetString(22);
                    m8_x_struct_class.Current[4] = myReader.GetString(23);
                    m8_x_struct_class.Current[5] = myReader.GetString(24);
                    m8_x_struct_class.Current[6] = myReader.GetString(25);
                    m8_x_struct_class.Current[7] = myReader.GetString(26);
                    m8_x_struct_class.Power[0] = myReader.GetString(27);
                    m8_x_struct_class.Power[1] = myReader.GetString(28);
                    m8_x_struct_class.Power[2] = myReader.GetString(29);
                    m8_x_struct_class.Power[3] = myReader.GetString(30);
                    m8_x_struct_class.Power[4] = myReader.GetString(31);
                    m8_x_struct_class.Power[5] = myReader.GetString(32);
                    m8_x_struct_class.Power[6] = myReader.GetString(33);
                    m8_x_struct_class.Power[7] = myReader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = myReader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = myReader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = myReader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = myReader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = myReader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = myReader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = myReader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = myReader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = myReader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = myReader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = myReader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = myReader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = myReader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = myReader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = myReader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = myReader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = myReader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = myReader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = myReader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = myReader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = myReader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = myReader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = myReader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = myReader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = myReader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = myReader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = myReader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = myReader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = myReader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = myReader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = myReader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = myReader.GetString(66);

                    // A value of 1 marks a row as copied; since only one Read is made, the count
                    // never goes above 1.
                    dataCount = 1;
                }
                // The reader is closed here on success, and the finally block closes it on the
                // exception path too, so the connection is free for the next command.
                myReader.Close();
            }
            catch (MySqlException ex)
            {
                // The error text goes to the diary and the count drops to 0, so a failed query
                // looks the same to the caller as no match.
                printfDatabaseErrorDiary(ex.ToString());
                dataCount = 0;
            }
            finally
            {
                if (myReader != null)
                    myReader.Close();
            }
        }
        // The result is 0 or 1 on every path through this method.
        return dataCount;
    }

    /// <summary>
    /// Same lookup as the overload above, except that the order by direction comes from sort. It
    /// returns 1 when a row is copied into m8_x_struct_class and 0 on every failure, including a
    /// rejected sort value.
    /// </summary>
    public int queryM8TablexData(int table_num, string mac, DateTime datatime, string sort, ref M8TablexClass m8_x_struct_class)
    {
        int dataCount = 0; // 資料筆數清0

        if (DatabaseConnection == null)
            return dataCount;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return dataCount;
        }

        // 資料排序,ASC是遞增,DESC是遞減
        switch (sort)
        {
            // sort is concatenated straight into the SQL text, so only these two exact,
            // case-sensitive strings are let through: "asc" or "Desc" would return 0.
            case "ASC":
            case "DESC":
                break;
            // A null sort also lands here, because a switch on a null string matches no case label
            // and takes the default branch.
            default:
                return dataCount;
        }

        // A null mac skips the query and returns 0, exactly as in the first overload.
        if (mac != null) // 裝置MAC位址不為null
        {
            // 資料庫資料表欄位
            // 1.mac 2.date_time 3.version 4.zone_description_1 
            // 5.zone_description_2 6.zone_description_3 7.zone_description_4 8.zone_description_5 
            // 9.zone_description_6 10.zone_description_7 11.zone_description_8 12.voltage_1 
            // 13.voltage_2 14.voltage_3 15.voltage_4 16.voltage_5 
            // 17.voltage_6 18.voltage_7 19.voltage_8 20.current_1 
            // 21.current_2 22.current_3 23.current_4 24.current_5
            // 25.current_6 26.current_7 27.current_8 28.power_1 
            // 29.power_2 30.power_3 31.power_4 32.power_5 
            // 33.power_6 34.power_7 35.power_8 36.power_ready_1
            // 37.power_ready_2 38.power_ready_3 39.power_ready_4 40.power_ready_5
            // 41.power_ready_6 42.power_ready_7 43.power_ready_8 44.control_input_1 
            // 45.control_input_2 46.control_input_3 47.control_input_4 48.control_input_5 
            // 49.control_input_6 50.control_input_7 51.control_input_8 52.fai_state_1 
            // 53.fai_state_2 54.fai_state_3 55.fai_state_4 56.fai_state_5
            // 57.fai_state_6 58.fai_state_7 59.fai_state_8 60.zone_status_1
            // 61.zone_status_2 62.zone_status_3 63.zone_status_4 64.zone_status_5
            // 65.zone_status_6 66.zone_status_7 67.zone_status_8

            MySqlCommand myCommand = new MySqlCommand(
                "select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4," +
                " zone_description_5, zone_description_6, zone_description_7, zone_description_8," +
                " voltage_1, voltage_2, voltage_3, voltage_4, voltage_5," +
                " voltage_6, voltage_7, voltage_8, current_1, current_2," +
                " current_3, current_4, current_5, current_6, current_7," +
                " current_8, power_1, power_2, power_3, power_4," +
                " power_5, power_6, power_7, power_8, power_ready_1," +
                " power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6," +
                " power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3," +
                " control_input_4, control_input_5, control_input_6, control_input_7, control_input_8," +
                " fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5," +
                " fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2," +
                " zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7," +
                " zone_status_8 from m8_" + table_num.ToString() + "_table where mac = @Mac and date_time = @DateTime " +
                "order by date_time " + sort, DatabaseConnection);

            myCommand.Parameters.Add("@Mac", MySqlDbType.VarChar).Value = mac;
            // Same second-precision text form as the first overload, so both overloads match a
            // given DateTime against the same stored rows.
            myCommand.Parameters.Add("@DateTime", MySqlDbType.VarChar).Value = datatime.ToString("yyyy-MM-dd HH:mm:ss");

            MySqlDataReader myReader = null;
            try
            {
                myReader = myCommand.ExecuteReader();
                // With date_time pinned by the where clause, ASC and DESC both sort rows that have
                // the same date_time, so the direction does not pick between duplicates.
                if (myReader.Read() != false)
                {
                    // The ordinal layout is identical to the first overload. Both select strings
                    // and both read blocks must stay in step with each other.
                    m8_x_struct_class.MAC_Address = myReader.GetString(0);
                    myReader.GetDateTime(1);
                    m8_x_struct_class.DateTime = myReader.GetDateTime(1);
                    m8_x_struct_class.Version = myReader.GetString(2);
                    m8_x_struct_class.ZoneDescription[0] = myReader.GetString(3);
                    m8_x_struct_class.ZoneDescription[1] = myReader.GetString(4);
                    m8_x_struct_class.ZoneDescription[2] = myReader.GetString(5);
                    m8_x_struct_class.ZoneDescription[3] = myReader.GetString(6);
                    m8_x_struct_class.ZoneDescription[4] = myReader.GetString(7);
                    m8_x_struct_class.ZoneDescription[5] = myReader.GetString(8);
                    m8_x_struct_class.ZoneDescription[6] = myReader.GetString(9);
                    m8_x_struct_class.ZoneDescription[7] = myReader.GetString(10);
                    m8_x_struct_class.Voltage[0] = myReader.GetString(11);
                    m8_x_struct_class.Voltage[1] = myReader.GetString(12);
                    m8_x_struct_class.Voltage[2] = myReader.GetString(13);
                    m8_x_struct_class.Voltage[3] = myReader.GetString(14);
                    m8_x_struct_class.Voltage[4] = myReader.GetString(15);
                    m8_x_struct_class.Voltage[5] = myReader.GetString(16);
                    m8_x_struct_class.Voltage[6] = myReader.GetString(17);
                    m8_x_struct_class.Voltage[7] = myReader.GetString(18);
                    m8_x_struct_class.Current[0] = myReader.GetString(19);
                    m8_x_struct_class.Current[1] = myReader.GetString(20);
                    m8_x_struct_class.Current[2] = myReader.GetString(21);
                    m8_x_struct_class.Current[3] = myReader.GetString(22);
                    m8_x_struct_class.Current[4] = myReader.GetString(23);
                    m8_x_struct_class.Current[5] = myReader.GetString(24);
                    m8_x_struct_class.Current[6] = myReader.GetString(25);
                    m8_x_struct_class.Current[7] = myReader.GetString(26);
                    m8_x_struct_class.Power[0] = myReader.GetString(27);
                    m8_x_struct_class.Power[1] = myReader.GetString(28);
                    m8_x_struct_class.Power[2] = myReader.GetString(29);
                    m8_x_struct_class.Power[3] = myReader.GetString(30);
                    m8_x_struct_class.Power[4] = myReader.GetString(31);
                    m8_x_struct_class.Power[5] = myReader.GetString(32);
                    m8_x_struct_class.Power[6] = myReader.GetString(33);
                    m8_x_struct_class.Power[7] = myReader.GetString(34);
                    m8_x_struct_class.PowerReady[0] = myReader.GetString(35);
                    m8_x_struct_class.PowerReady[1] = myReader.GetString(36);
                    m8_x_struct_class.PowerReady[2] = myReader.GetString(37);
                    m8_x_struct_class.PowerReady[3] = myReader.GetString(38);
                    m8_x_struct_class.PowerReady[4] = myReader.GetString(39);
                    m8_x_struct_class.PowerReady[5] = myReader.GetString(40);
                    m8_x_struct_class.PowerReady[6] = myReader.GetString(41);
                    m8_x_struct_class.PowerReady[7] = myReader.GetString(42);
                    m8_x_struct_class.ControlInput[0] = myReader.GetString(43);
                    m8_x_struct_class.ControlInput[1] = myReader.GetString(44);
                    m8_x_struct_class.ControlInput[2] = myReader.GetString(45);
                    m8_x_struct_class.ControlInput[3] = myReader.GetString(46);
                    m8_x_struct_class.ControlInput[4] = myReader.GetString(47);
                    m8_x_struct_class.ControlInput[5] = myReader.GetString(48);
                    m8_x_struct_class.ControlInput[6] = myReader.GetString(49);
                    m8_x_struct_class.ControlInput[7] = myReader.GetString(50);
                    m8_x_struct_class.FAI_State[0] = myReader.GetString(51);
                    m8_x_struct_class.FAI_State[1] = myReader.GetString(52);
                    m8_x_struct_class.FAI_State[2] = myReader.GetString(53);
                    m8_x_struct_class.FAI_State[3] = myReader.GetString(54);
                    m8_x_struct_class.FAI_State[4] = myReader.GetString(55);
                    m8_x_struct_class.FAI_State[5] = myReader.GetString(56);
                    m8_x_struct_class.FAI_State[6] = myReader.GetString(57);
                    m8_x_struct_class.FAI_State[7] = myReader.GetString(58);
                    m8_x_struct_class.ZoneStatus[0] = myReader.GetString(59);
                    m8_x_struct_class.ZoneStatus[1] = myReader.GetString(60);
                    m8_x_struct_class.ZoneStatus[2] = myReader.GetString(61);
                    m8_x_struct_class.ZoneStatus[3] = myReader.GetString(62);
                    m8_x_struct_class.ZoneStatus[4] = myReader.GetString(63);
                    m8_x_struct_class.ZoneStatus[5] = myReader.GetString(64);
                    m8_x_struct_class.ZoneStatus[6] = myReader.GetString(65);
                    m8_x_struct_class.ZoneStatus[7] = myReader.GetString(66);

                    // A row was copied, so the count becomes 1.
                    dataCount = 1;
                }
                myReader.Close();
            }
            catch (MySqlException ex)
            {
                // Errors are logged and reported as 0, indistinguishable from no match.
                printfDatabaseErrorDiary(ex.ToString());
                dataCount = 0;
            }
            finally
            {
                // Closing again in finally releases the reader when an exception skipped the close
                // above.
                if (myReader != null)
                    myReader.Close();
            }
        }
        // Either 0 or 1 is returned, as in the first overload.
        return dataCount;
    }
    #region 多人登入帳號設定表 multi_user_configure_Table 所有方法程式碼
    // 建立多人登入帳號設定表
    public byte createMultiUserConfigureTable()
    {
        // Result codes: 1 for a missing or closed connection, 2 for a MySqlException such as the
        // table already existing, and otherwise the affected-row count from ExecuteNonQuery cast
        // to byte.
        byte results = 1;

        if (DatabaseConnection == null)
            return results;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return results;
        }

        // 使用者名稱為主鍵,每一個使用者名稱都是唯一的
        MySqlCommand myCommand = new MySqlCommand(
            "create table multi_user_configure_table(user_name varchar(64), login_record_path varchar(150), " +
            "login_count varchar(20), send_smtp_server varchar(50), send_email varchar(50), " +
            "send_email_password varchar(512), tls varchar(20), smtp_port varchar(20), authentication varchar(20), " +
            "receive_email_address1 varchar(50), receive_email_address2 varchar(50), receive_email_address3 varchar(50), " +
            "receive_email_address4 varchar(50), primary key(user_name))", DatabaseConnection);

        try
        {
            // The command creates a table where every column is varchar, including login_count and
            // smtp_port, so callers store and read those values as text. user_name is the primary
            // key, so a second row with the same name is rejected by MySQL.
            results = (byte)myCommand.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            // Code 2 separates a failed create from the connection failure code 1.
            printfDatabaseErrorDiary(ex.ToString());
            results = 2;
        }
        return results;
    }
    //檢查多人登入帳號設定表是否存在
    public byte isMultiUserConfigureTable()
    {
        // Returns 0 when the table exists, 1 when it is not found or there is no usable
        // connection, and 2 on a MySqlException.
        byte results = 1;

        if (DatabaseConnection == null)
            return results;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return results;
        }

        //檢查多人登入帳號設定表是否存在
        MySqlCommand myCommand = new MySqlCommand("show tables like 'multi_user_configure_table'", DatabaseConnection);
        // In a LIKE pattern the underscore is a single-character wildcard, so this can list other
        // table names too. The exact string comparison below guards against that.
        try
        {
            MySqlDataReader myReader = myCommand.ExecuteReader();
            if (myReader.Read() != false)
            {
                if (!myReader.IsDBNull(0))
                {
                    // Only an exact name match sets success. Any other first row, or no row at
                    // all, leaves the result at 1.
                    if (myReader.GetString(0) == "multi_user_configure_table")
                        results = 0;
                }
            }
            myReader.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // When ExecuteReader or Read throws, code 2 is returned instead of the not-found code
            // 1.
            results = 2;
        }
        return results;
    }
    // 新增多人登入帳號設定
    public byte addMultiUserConfigure(MultiUserConfigureClass multi_user_configure_struct_data)
    {
        // Result codes: 0 when exactly one row is inserted, 1 for no connection or null data, 2
        // for any other affected-row count, and 3 for a MySqlException, which includes inserting a
        // user_name that already exists under the primary key.
        byte results = 1;

        if (DatabaseConnection == null)
            return results;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return results;
        }

        // A null argument skips the insert and returns code 1, the same code as a missing
        // connection.
        if (multi_user_configure_struct_data != null)
        {
            // 準備新增列語法
            MySqlCommand myCommand = new MySqlCommand(
                "insert into multi_user_configure_table (user_name, login_record_path, login_count, " +
                "send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, " +
                "receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4) " +
                "value(@UserName,@LoginRecordPath,@LoginCnt,@SendSMTP_Server,@SendEmail,@SendEmailPassword," +
                "@TLS,@SMTP_Port,@Authentication,@ReceiveEmailAddress1,@ReceiveEmailAddress2,@ReceiveEmailAddress3,@ReceiveEmailAddress4)",
                DatabaseConnection);

            // Each parameter size matches the width of its column in the create statement, for
            // example 64 for user_name and 512 for send_email_password. Widening a column means
            // changing both places.
            myCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
            myCommand.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
            myCommand.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
            myCommand.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
            myCommand.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
            myCommand.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
            myCommand.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
            myCommand.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
            myCommand.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
            myCommand.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
            myCommand.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
            myCommand.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
            myCommand.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;

            try
            {
                // A single-row insert reports one affected row on success, so any other count is
                // treated as a failed write.
                if (myCommand.ExecuteNonQuery() == 1) // 寫入成功
                    results = 0;
                else                                  // 寫入失敗
                    results = 2;
            }
            catch (MySqlException ex)
            {
                // Code 3 keeps database errors apart from the unexpected-count code 2.
                printfDatabaseErrorDiary(ex.ToString());
                results = 3;
            }
        }
        return results;
    }
    // 刪除多人登入帳號設定
    public int deleteMultiUserConfigure(string user_name)
    {
        // Returns the number of deleted rows. Because user_name is the primary key, this is 0 or
        // 1. An empty name, a missing connection and a MySqlException also give 0.
        int numbers_columns = 0; // 刪除的列設為0

        if (DatabaseConnection == null)
            return numbers_columns;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return numbers_columns;
        }

        // 使用者名稱不等於""
        if (user_name != "")
        {
            //準備刪除指定列語法
            MySqlCommand myCommand = new MySqlCommand("delete from multi_user_configure_table where user_name = @UserName", DatabaseConnection);

            // Only the empty string is stopped by the check above; a null user_name still reaches
            // this binding.
            myCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                // ExecuteNonQuery returns the affected-row count, which is passed back unchanged
                // as the deleted-row count.
                numbers_columns = myCommand.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                // A failed delete is logged and reported as 0, the same value as deleting a name
                // that did not exist.
                printfDatabaseErrorDiary(ex.ToString());
                numbers_columns = 0;
            }
        }
        return numbers_columns;
    }
    #endregion
}

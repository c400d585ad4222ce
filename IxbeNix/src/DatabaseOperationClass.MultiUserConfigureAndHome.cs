/*
 * Reads and writes two MySQL tables through the shared DatabaseConnection field: per-user
 * configuration rows in multi_user_configure_table and per-user home-page rows in
 * multi_user_home_table. The configuration table gets an update and three kinds of read; the home
 * table gets create, an existence check, insert, delete, update and two kinds of read. Every
 * method opens with the same connection guard: it returns early when the field is null, and when
 * the connection reports Closed it closes it and sets the field to null so later calls take the
 * null branch. Values are bound as typed parameters and rows are mapped back by column ordinal, so
 * each select list must stay in the order the reader calls expect. Only MySqlException is caught;
 * its text goes to printfDatabaseErrorDiary and becomes a failure value, 0 for the int methods and
 * a status code of 0 to 3 for the byte methods.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;


public partial class DatabaseOperationClass
{
    /*
    說明：修改個人化組態方法
    輸入：
    1.(user_name)：使用者名稱
    2.(multi_user_configure_struct_data)：需要修改的個人化組態
    回傳：成功傳回1(正常)：失敗傳回0(錯誤)
    */
    public int modifyMultiUserConfigure(string user_name, MultiUserConfigureClass multi_user_configure_struct_data)
    {
        // Stays 0 for every early exit (no connection, closed connection, null argument) and for a
        // caught database error. A caller therefore cannot tell these apart from an update that
        // matched no row.
        int return_value = 0;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            // Nulling the field after closing means every method in this file sees
            // DatabaseConnection == null and returns at once until the field is assigned again.
            // The closed-connection case and the no-connection case return the same value.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Both the lookup name and the new values must be non-null. Otherwise no command is built
        // and 0 is returned.
        if (user_name != null && multi_user_configure_struct_data != null)
        {
            try
            {
                // The SET list also rewrites user_name from the object, while the WHERE clause
                // uses the separate @UserName0 key, so one call can rename a row. With user_name
                // "a" and UserName "b", the row keyed "a" ends up keyed "b"; passing the same name
                // in both keeps the key.
                MySqlCommand MySQL_command = new MySqlCommand("update multi_user_configure_table set user_name = @UserName, login_record_path = @LoginRecordPath, login_count = @LoginCnt, send_smtp_server = @SendSMTP_Server" +
                    ", send_email = @SendEmail, send_email_password = @SendEmailPassword, tls = @TLS, smtp_port = @SMTP_Port, authentication = @Authentication, receive_email_address1 = @ReceiveEmailAddress1, receive_email_address2 = @ReceiveEmailAddress2, receive_email_address3 = @ReceiveEmailAddress3" +
                    ", receive_email_address4 = @ReceiveEmailAddress4 where user_name = @UserName0", DatabaseConnection);
                MySQL_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
                MySQL_command.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
                // LoginCnt and SMTP_Port are bound as VarChar text here. The query methods below
                // read them back with GetString, so they travel as strings in both directions.
                MySQL_command.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
                MySQL_command.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
                MySQL_command.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
                MySQL_command.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
                MySQL_command.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
                MySQL_command.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
                MySQL_command.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
                MySQL_command.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
                MySQL_command.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
                MySQL_command.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
                MySQL_command.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;
                MySQL_command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                // The count reported by ExecuteNonQuery is returned as is. It is 0 when no row has
                // user_name equal to the key.
                return_value = MySQL_command.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者組態表中指定的數據行數錯誤
            {
                // ToString on an exception gives its type, message and stack trace, so the logged
                // text carries more than the message alone.
                printfDatabaseErrorDiary(MySQL_error.ToString());

                return_value = 0;
            }
        }

        return return_value;
    }

    /*
    說明：查詢個人化組態方法(By Array)
    輸入：
    1.ref (multi_user_configure_struct_data_arrary)：欲取得的個人化組態資料
    回傳：成功傳回資料筆數數量：失敗傳回0
    */
    public int queryMultiUserConfigure(ref MultiUserConfigureClass[] multi_user_configure_struct_data_arrary)
    {
        // Serves both as the next array index to fill and as the count returned at the end.
        int return_value = 0;   //將查詢資料庫多使用者組態表中指定的數據行數量備份，作為後續回傳用

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // The column order here fixes ordinals 0 to 12 used by the GetString calls below. All
        // three configuration queries share this list, so adding or reordering a column means
        // renumbering the reads in each of them.
        MySqlCommand MySQL_command = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table", DatabaseConnection);

        try
        {
            MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();
            while (MySQL_data_reader.Read())
            {
                // The caller's array length caps the result. With a length-3 array and 5 rows,
                // rows 1 to 3 fill indexes 0 to 2, the fourth Read reaches the break, and 3 is
                // returned. A zero-length array returns 0 without filling anything. There is no
                // ORDER BY, so the server's return order decides which rows land in the array.
                if (return_value < multi_user_configure_struct_data_arrary.Length)
                {
                    // Fields are set on the element already in the slot; no new object is created
                    // here. Each slot up to the returned count must therefore already hold an
                    // instance.
                    multi_user_configure_struct_data_arrary[return_value].UserName = MySQL_data_reader.GetString(0);
                    multi_user_configure_struct_data_arrary[return_value].LoginRecordPath = MySQL_data_reader.GetString(1);
                    multi_user_configure_struct_data_arrary[return_value].LoginCnt = MySQL_data_reader.GetString(2);
                    multi_user_configure_struct_data_arrary[return_value].SendSMTP_Server = MySQL_data_reader.GetString(3);
                    multi_user_configure_struct_data_arrary[return_value].SendEmail = MySQL_data_reader.GetString(4);
                    multi_user_configure_struct_data_arrary[return_value].SendEmailPassword = MySQL_data_reader.GetString(5);
                    multi_user_configure_struct_data_arrary[return_value].TLS = MySQL_data_reader.GetString(6);
                    multi_user_configure_struct_data_arrary[return_value].SMTP_Port = MySQL_data_reader.GetString(7);
                    multi_user_configure_struct_data_arrary[return_value].Authentication = MySQL_data_reader.GetString(8);
                    multi_user_configure_struct_data_arrary[return_value].ReceiveEmailAddress1 = MySQL_data_reader.GetString(9);
                    multi_user_configure_struct_data_arrary[return_value].ReceiveEmailAddress2 = MySQL_data_reader.GetString(10);
                    multi_user_configure_struct_data_arrary[return_value].ReceiveEmailAddress3 = MySQL_data_reader.GetString(11);
                    multi_user_configure_struct_data_arrary[return_value].ReceiveEmailAddress4 = MySQL_data_reader.GetString(12);
                    return_value += 1;
                }
                else    //傳入使用者宣告陣列的數量已經不夠大
                    break;
            }
            // Closing the reader frees the connection for the next command, because a
            // MySqlConnection allows only one open data reader at a time.
            MySQL_data_reader.Close();
        }
        catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者組態表中指定的數據行數錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            // If an error occurs partway through, the slots already filled keep their new values
            // even though 0 is returned.
            return_value = 0;
        }

        return return_value;

    }

    /*
    說明：查詢個人化組態方法(By List)
    輸入：
    1.ref (multi_user_configure_list)：欲取得的個人化組態資料
    回傳：成功傳回資料筆數數量：失敗傳回0
    */
    public int queryMultiUserConfigure(ref List<MultiUserConfigureClass> multi_user_configure_list)
    {
        // Counts only the rows appended during this call. Entries already in the list are neither
        // counted nor removed.
        int return_value = 0;   //將查詢資料庫多使用者組態表中指定的數據行數量備份，作為後續回傳用
        MultiUserConfigureClass multi_user_configure_struct_data = null;
        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand MySQL_command = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table", DatabaseConnection);

        try
        {
            MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();
            while (MySQL_data_reader.Read())
            {
                // A fresh object per row matters. Reusing a single instance would leave every list
                // entry pointing at the last row read.
                multi_user_configure_struct_data = new MultiUserConfigureClass();
                multi_user_configure_struct_data.UserName = MySQL_data_reader.GetString(0);
                multi_user_configure_struct_data.LoginRecordPath = MySQL_data_reader.GetString(1);
                multi_user_configure_struct_data.LoginCnt = MySQL_data_reader.GetString(2);
                multi_user_configure_struct_data.SendSMTP_Server = MySQL_data_reader.GetString(3);
                multi_user_configure_struct_data.SendEmail = MySQL_data_reader.GetString(4);
                multi_user_configure_struct_data.SendEmailPassword = MySQL_data_reader.GetString(5);
                multi_user_configure_struct_data.TLS = MySQL_data_reader.GetString(6);
                multi_user_configure_struct_data.SMTP_Port = MySQL_data_reader.GetString(7);
                multi_user_configure_struct_data.Authentication = MySQL_data_reader.GetString(8);
                multi_user_configure_struct_data.ReceiveEmailAddress1 = MySQL_data_reader.GetString(9);
                multi_user_configure_struct_data.ReceiveEmailAddress2 = MySQL_data_reader.GetString(10);
                multi_user_configure_struct_data.ReceiveEmailAddress3 = MySQL_data_reader.GetString(11);
                multi_user_configure_struct_data.ReceiveEmailAddress4 = MySQL_data_reader.GetString(12);
                // Appends after any existing entries. Calling twice on the same list without
                // clearing it leaves two copies of each row.
                multi_user_configure_list.Add(multi_user_configure_struct_data);
                return_value += 1;
            }
            MySQL_data_reader.Close();
        }
        catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者組態表中指定的數據行數錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            // Rows appended before the error stay in the list while 0 is returned, so the list's
            // length and the return value can differ.
            return_value = 0;
        }

        return return_value;
    }

    /*
    說明：查詢個人化組態方法(By User Name)
    輸入：
    1.(user_name)：使用者名稱
    2.ref (multi_user_configure_struct_data)：欲取得的個人化組態資料
    回傳：成功傳回1：失敗傳回0
    */
    public int queryMultiUserConfigure(string user_name, ref MultiUserConfigureClass multi_user_configure_struct_data)
    {
        // Ends as 1 when a matching row is read and 0 otherwise.
        int return_value = 0;   //將查詢資料庫多使用者組態表中指定的數據行數量備份，作為後續回傳用

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null name returns 0 without running a query, and the target object is left untouched.
        if (user_name != null)
        {
            try
            {
                // Uses the same column list and ordinals as the two full-table reads above,
                // narrowed to one user name.
                MySqlCommand MySQL_command = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table where user_name = @UserName", DatabaseConnection);
                MySQL_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

                MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();
                // Only the first matching row is read. If none matches, the object keeps its
                // previous values and 0 is returned.
                if (MySQL_data_reader.Read())
                {
                    // Writes into the object the caller passed in, so it must be non-null; the ref
                    // variable itself is never reassigned here.
                    multi_user_configure_struct_data.UserName = MySQL_data_reader.GetString(0);
                    multi_user_configure_struct_data.LoginRecordPath = MySQL_data_reader.GetString(1);
                    multi_user_configure_struct_data.LoginCnt = MySQL_data_reader.GetString(2);
                    multi_user_configure_struct_data.SendSMTP_Server = MySQL_data_reader.GetString(3);
                    multi_user_configure_struct_data.SendEmail = MySQL_data_reader.GetString(4);
                    multi_user_configure_struct_data.SendEmailPassword = MySQL_data_reader.GetString(5);
                    multi_user_configure_struct_data.TLS = MySQL_data_reader.GetString(6);
                    multi_user_configure_struct_data.SMTP_Port = MySQL_data_reader.GetString(7);
                    multi_user_configure_struct_data.Authentication = MySQL_data_reader.GetString(8);
                    multi_user_configure_struct_data.ReceiveEmailAddress1 = MySQL_data_reader.GetString(9);
                    multi_user_configure_struct_data.ReceiveEmailAddress2 = MySQL_data_reader.GetString(10);
                    multi_user_configure_struct_data.ReceiveEmailAddress3 = MySQL_data_reader.GetString(11);
                    multi_user_configure_struct_data.ReceiveEmailAddress4 = MySQL_data_reader.GetString(12);
                    return_value += 1;
                }
                MySQL_data_reader.Close();
            }
            catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者組態表中指定的數據行數錯誤
            {
                printfDatabaseErrorDiary(MySQL_error.ToString());

                return_value = 0;
            }
        }

        return return_value;
    }

    /*
    說明：建立多使用者主頁組態資料表
    輸入：無
    回傳：錯誤代碼(0：正確 1：與資料庫沒有建立或連線 2：執行資料庫指令錯誤)
    */
    public byte createMultiUserHomeTable()
    {
        // Starts at 1, the no-connection code, which both guard exits return unchanged.
        byte return_value = 1;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // user_name is the primary key, so inserting a name already present fails, as does an
        // update that renames a row to a name in use. The VarChar sizes here match the parameter
        // sizes used by the insert and update below. There is no IF NOT EXISTS, so running this
        // while the table exists raises a MySqlException and yields 2; isMultiUserHomeTable
        // reports whether the table is present.
        MySqlCommand MySQL_command = new MySqlCommand("create table multi_user_home_table(user_name varchar(64), altert int, center_id varchar(150), center_name varchar(150), audio_path varchar(500), home_colum int, " +
            "enable_sound tinyint, sort_status varchar(50), sort_flag varchar(20), batch_upgrade_status varchar(20), up_firmware_version varchar(500), up_firmware_type varchar(500), up_firmware_index int, primary key(user_name))", DatabaseConnection);

        try
        {
            // The ExecuteNonQuery count is cast straight to the byte result rather than mapped to
            // a fixed success code.
            return_value = (byte)MySQL_command.ExecuteNonQuery();
        }
        catch (MySqlException MySQL_error)  //發生建立資料庫錯誤的錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            // Returning 2 separates a rejected statement from the no-connection code 1.
            return_value = 2;
        }

        return return_value;
    }

    /*
    說明：檢查多使用者主頁組態資料表是否存在
    輸入：無
    回傳：資料表存在回傳0：資料表不存在或與資料庫沒有建立或連線回傳1：執行資料庫指令錯誤回傳2
    */
    public byte isMultiUserHomeTable()
    {
        // 1 covers both no connection and table not found, so a caller cannot tell those two apart
        // from this value alone.
        byte return_value = 1;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // In LIKE, an underscore matches any single character, so this pattern can also match
        // other table names. The exact string comparison below decides the result.
        MySqlCommand MySQL_command = new MySqlCommand("show tables like 'multi_user_home_table'", DatabaseConnection);

        try
        {
            MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();

            // Three conditions must all hold: Read must return a row, its first column must be
            // non-null, and that text must equal the table name exactly. An empty result set gives
            // 1.
            if (MySQL_data_reader.Read() == true && MySQL_data_reader.IsDBNull(0) == false && MySQL_data_reader.GetString(0) == "multi_user_home_table")
                return_value = 0;
            else    //表格不存在
                return_value = 1;

            MySQL_data_reader.Close();
        }
        catch (MySqlException MySQL_error)  //發生進行查詢資料庫錯誤的錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            return_value = 2;
        }

        return return_value;
    }

    /*
    說明：新增多使用者主頁方法
    輸入：
    1.(multi_user_home_struct_data)：多使用者主頁結構資料
    回傳：錯誤代碼(0：正確 1：與資料庫沒有建立或連線 2：執行資料庫指令錯誤 3：發生新增註冊檔資料錯誤)
    */
    public byte addMultiUserHome(MultiUserHomeClass multi_user_home_struct_data)
    {
        // 1 is also returned when the object is null, since the insert is then skipped. That
        // matches the no-connection code.
        byte return_value = 1;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        if (multi_user_home_struct_data != null)
        {
            // MySQL accepts VALUE as well as VALUES in an insert. The thirteen columns and
            // placeholders line up by position with the parameters added next.
            MySqlCommand MySQL_command = new MySqlCommand("insert into multi_user_home_table (user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag" +
                ", batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index) value(@UserName,@Altert,@CenterID,@CenterName,@AudioPath,@HomeColum,@EnableSound,@SortStatus,@SortFlag,@BatchUpgradeStatus,@UpFirmwareVersion,@UpFirmwareType,@UpFirmwareIndex)", DatabaseConnection);
            MySQL_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
            MySQL_command.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
            MySQL_command.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
            MySQL_command.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
            MySQL_command.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
            MySQL_command.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
            // EnableSound is bound as an unsigned byte for the tinyint column. The home readers
            // take it back with GetByte.
            MySQL_command.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
            MySQL_command.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
            MySQL_command.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
            MySQL_command.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
            MySQL_command.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
            MySQL_command.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
            MySQL_command.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;
            try
            {
                // Exactly one inserted row gives 0, and any other count gives 2. A duplicate
                // user_name breaks the primary key and surfaces as a MySqlException, which gives
                // 3.
                if (MySQL_command.ExecuteNonQuery() == 1)
                    return_value = 0;
                else
                    return_value = 2;
            }
            catch (MySqlException MySQL_error)  //發生進行新增註冊檔資料錯誤的錯誤
            {
                printfDatabaseErrorDiary(MySQL_error.ToString());

                return_value = 3;
            }
        }

        return return_value;
    }

    /*
    說明：刪除多使用者主頁方法
    輸入：
    1.(user_name)：使用者名稱
    回傳：成功傳回刪除的註冊檔資料筆數數量(1)：失敗傳回0
    */
    public int deleteMultiUserHome(string user_name)
    {
        int return_value = 0;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Only the empty string is screened out here: an empty name returns 0 without touching the
        // table.
        if (user_name != "")
        {
            MySqlCommand MySQL_command = new MySqlCommand("delete from multi_user_home_table where user_name = @UserName", DatabaseConnection);
            MySQL_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

            try
            {
                // Returns the number of rows deleted. Because user_name is the primary key, this
                // is 1 or 0, and 0 also stands for a caught error.
                return_value = MySQL_command.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_error)  //發生進行刪除資料錯誤的錯誤
            {
                printfDatabaseErrorDiary(MySQL_error.ToString());

                return_value = 0;
            }
        }

        return return_value;
    }

    /*
    說明：修改多使用者主頁方法
    輸入：
    1.(user_name)：使用者名稱
    2.(multi_user_home_struct_data)：需要修改的多使用者主頁
    回傳：成功傳回1(正常)：失敗傳回0(錯誤)
    */
    public int modifyMultiUserHome(string user_name, MultiUserHomeClass multi_user_home_struct_data)
    {
        // Follows the same conventions as modifyMultiUserConfigure: 0 for any early exit or error,
        // otherwise the reported row count.
        int return_value = 0;

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        if (user_name != null && multi_user_home_struct_data != null)
        {
            try
            {
                // As in the configuration update, user_name is rewritten from the object while
                // @UserName0 selects the row. Renaming to a name another row already holds
                // violates the primary key and comes back as 0 through the catch.
                MySqlCommand MySQL_command = new MySqlCommand("update multi_user_home_table set user_name = @UserName, altert = @Altert, center_id = @CenterID, center_name = @CenterName, audio_path = @AudioPath, home_colum = @HomeColum, enable_sound = @EnableSound" +
                    ", sort_status = @SortStatus, sort_flag = @SortFlag, batch_upgrade_status = @BatchUpgradeStatus, up_firmware_version = @UpFirmwareVersion, up_firmware_type = @UpFirmwareType, up_firmware_index = @UpFirmwareIndex where user_name = @UserName0", DatabaseConnection);
                MySQL_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_home_struct_data.UserName;
                MySQL_command.Parameters.Add("@Altert", MySqlDbType.Int32).Value = multi_user_home_struct_data.Altert;
                MySQL_command.Parameters.Add("@CenterID", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterID;
                MySQL_command.Parameters.Add("@CenterName", MySqlDbType.VarChar, 150).Value = multi_user_home_struct_data.CenterName;
                MySQL_command.Parameters.Add("@AudioPath", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.AudioPath;
                MySQL_command.Parameters.Add("@HomeColum", MySqlDbType.Int32).Value = multi_user_home_struct_data.HomeColum;
                MySQL_command.Parameters.Add("@EnableSound", MySqlDbType.UByte).Value = multi_user_home_struct_data.EnableSound;
                MySQL_command.Parameters.Add("@SortStatus", MySqlDbType.VarChar, 50).Value = multi_user_home_struct_data.SortStatus;
                MySQL_command.Parameters.Add("@SortFlag", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.SortFlag;
                MySQL_command.Parameters.Add("@BatchUpgradeStatus", MySqlDbType.VarChar, 20).Value = multi_user_home_struct_data.BatchUpgradeStatus;
                MySQL_command.Parameters.Add("@UpFirmwareVersion", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareVersion;
                MySQL_command.Parameters.Add("@UpFirmwareType", MySqlDbType.VarChar, 500).Value = multi_user_home_struct_data.UpFirmwareType;
                MySQL_command.Parameters.Add("@UpFirmwareIndex", MySqlDbType.Int32).Value = multi_user_home_struct_data.UpFirmwareIndex;
                MySQL_command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

                return_value = MySQL_command.ExecuteNonQuery();
            }
            catch (MySqlException MySQL_error)  //發生進行修改資料庫多使用者主頁表錯誤
            {
                printfDatabaseErrorDiary(MySQL_error.ToString());

                return_value = 0;
            }
        }

        return return_value;
    }

    /*
    說明：查詢多使用者主頁方法(By Array)
    輸入：
    1.ref (multi_user_home_struct_data_arrary)：欲取得的多使用者主頁資料
    回傳：成功傳回資料筆數數量：失敗傳回0
    */
    public int queryMultiUserHome(ref MultiUserHomeClass[] multi_user_home_struct_data_arrary)
    {
        // Serves both as the next array index to fill and as the count returned.
        int return_value = 0;   //將查詢資料庫多使用者主頁表中指定的數據行數量備份，作為後續回傳用

        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // Ordinals 0 to 12 follow this select list. Columns 1, 5 and 12 are read with GetInt32 and
        // column 6 with GetByte, matching the int and tinyint columns in the create statement, so
        // changing a column's type means changing its getter too.
        MySqlCommand MySQL_command = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag" +
            ", batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table", DatabaseConnection);

        try
        {
            MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();

            while (MySQL_data_reader.Read())
            {
                // Applies the same cap as the configuration array read: a length-2 array against 4
                // rows returns 2 and leaves the remaining rows unread.
                if (return_value < multi_user_home_struct_data_arrary.Length)
                {
                    // Slots must already hold MultiUserHomeClass instances, because only their
                    // fields are assigned here.
                    multi_user_home_struct_data_arrary[return_value].UserName = MySQL_data_reader.GetString(0);
                    multi_user_home_struct_data_arrary[return_value].Altert = MySQL_data_reader.GetInt32(1);
                    multi_user_home_struct_data_arrary[return_value].CenterID = MySQL_data_reader.GetString(2);
                    multi_user_home_struct_data_arrary[return_value].CenterName = MySQL_data_reader.GetString(3);
                    multi_user_home_struct_data_arrary[return_value].AudioPath = MySQL_data_reader.GetString(4);
                    multi_user_home_struct_data_arrary[return_value].HomeColum = MySQL_data_reader.GetInt32(5);
                    multi_user_home_struct_data_arrary[return_value].EnableSound = MySQL_data_reader.GetByte(6);
                    multi_user_home_struct_data_arrary[return_value].SortStatus = MySQL_data_reader.GetString(7);
                    multi_user_home_struct_data_arrary[return_value].SortFlag = MySQL_data_reader.GetString(8);
                    multi_user_home_struct_data_arrary[return_value].BatchUpgradeStatus = MySQL_data_reader.GetString(9);
                    multi_user_home_struct_data_arrary[return_value].UpFirmwareVersion = MySQL_data_reader.GetString(10);
                    multi_user_home_struct_data_arrary[return_value].UpFirmwareType = MySQL_data_reader.GetString(11);
                    multi_user_home_struct_data_arrary[return_value].UpFirmwareIndex = MySQL_data_reader.GetInt32(12);
                    return_value += 1;
                }
                else    //傳入使用者宣告陣列的數量已經不夠大
                    break;
            }
            MySQL_data_reader.Close();
        }
        catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者主頁表中指定的數據行數錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            // Slots filled before the error keep their new values while 0 is returned.
            return_value = 0;
        }

        return return_value;
    }

    /*
    說明：查詢多使用者主頁方法(By List)
    輸入：
    1.ref (multi_user_home_list)：欲取得的多使用者主頁資料
    回傳：成功傳回資料筆數數量：失敗傳回0
    */
    public int queryMultiUserHome(ref List<MultiUserHomeClass> multi_user_home_list)
    {
        // Counts only the rows appended in this call; existing list entries are kept and not
        // counted.
        int return_value = 0;   //將查詢資料庫多使用者主頁表中指定的數據行數量備份，作為後續回傳用
        MultiUserHomeClass multi_user_home_struct_data = null;
        if (DatabaseConnection == null) //資料庫沒有連線
            return return_value;
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed) //資料庫的連線曾經斷線，設定成斷開連線(原本就執行完程式會自動斷線，這邊在此處將他斷線，確保斷開資料庫連線，並讓後續判斷是屬於沒到連線或是已斷線)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand MySQL_command = new MySqlCommand("select user_name, altert, center_id, center_name, audio_path, home_colum, enable_sound, sort_status, sort_flag" +
            ", batch_upgrade_status, up_firmware_version, up_firmware_type, up_firmware_index from multi_user_home_table", DatabaseConnection);

        try
        {
            MySqlDataReader MySQL_data_reader = MySQL_command.ExecuteReader();

            while (MySQL_data_reader.Read())
            {
                // A new instance per row keeps each list entry independent of the ones before it.
                multi_user_home_struct_data = new MultiUserHomeClass();
                multi_user_home_struct_data.UserName = MySQL_data_reader.GetString(0);
                multi_user_home_struct_data.Altert = MySQL_data_reader.GetInt32(1);
                multi_user_home_struct_data.CenterID = MySQL_data_reader.GetString(2);
                multi_user_home_struct_data.CenterName = MySQL_data_reader.GetString(3);
                multi_user_home_struct_data.AudioPath = MySQL_data_reader.GetString(4);
                multi_user_home_struct_data.HomeColum = MySQL_data_reader.GetInt32(5);
                multi_user_home_struct_data.EnableSound = MySQL_data_reader.GetByte(6);
                multi_user_home_struct_data.SortStatus = MySQL_data_reader.GetString(7);
                multi_user_home_struct_data.SortFlag = MySQL_data_reader.GetString(8);
                multi_user_home_struct_data.BatchUpgradeStatus = MySQL_data_reader.GetString(9);
                multi_user_home_struct_data.UpFirmwareVersion = MySQL_data_reader.GetString(10);
                multi_user_home_struct_data.UpFirmwareType = MySQL_data_reader.GetString(11);
                multi_user_home_struct_data.UpFirmwareIndex = MySQL_data_reader.GetInt32(12);
                // Appends after whatever the list already holds; nothing here clears it first.
                multi_user_home_list.Add(multi_user_home_struct_data);
                return_value += 1;
            }
            MySQL_data_reader.Close();
        }
        catch (MySqlException MySQL_error)  //發生進行查詢資料庫多使用者主頁表中指定的數據行數錯誤
        {
            printfDatabaseErrorDiary(MySQL_error.ToString());

            // Entries appended before the error remain in the list even though 0 is returned.
            return_value = 0;
        }

        return return_value;
    }
}

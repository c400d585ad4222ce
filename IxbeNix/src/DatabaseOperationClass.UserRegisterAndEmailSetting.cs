/*
 * Stores two kinds of settings in MySQL through the shared DatabaseConnection: user registration
 * rows (MAC, user name, password, verify password, authorization) in nl4_user_register_table, and
 * SMTP sender and receiver settings in email_setting_table. It also provides helpers that add or
 * drop a column or primary key on any named table. Every method first checks the shared
 * connection: a null connection returns the failure code at once, and a connection found Closed is
 * closed again and set to null, so later calls keep failing fast until the connection is recreated
 * elsewhere. Database errors are caught as MySqlException, logged through printfDatabaseErrorDiary
 * and turned into a return code instead of being rethrown. The existence, insert and schema
 * methods return 0x00 on success and a higher code for each failure step; the query, delete and
 * modify methods return a row count with zero for every failure; deleteEmailSettingData returns 1
 * for success.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.DirectoryServices;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;
using Novell.Directory.Ldap;

public partial class DatabaseOperationClass
{
    //判斷NL4授權註冊資料表是否存在
    public byte isNL4UserRegisterTable()
    {
        // Return codes: 0x00 when the table exists, 0x01 when there is no usable connection or the
        // table is absent, 0x02 when the query throws.
        byte result_value = 0x01;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // Calling Close on an ADO.NET connection that is already closed does not throw.
            // Clearing the field sends every later call in this class down the null check above
            // until the connection is recreated.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //sql 命令(查詢 NL4 授權註冊資料表名稱)
        MySqlCommand nl4_user_register_table_query = new MySqlCommand("show tables like 'nl4_user_register_table'", DatabaseConnection);
        //查詢資料庫
        try
        {
            MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
            // In a LIKE pattern an underscore matches any single character, so a name such as
            // nl4xuser_register_table would also be listed. The exact string comparison confirms
            // the name before 0x00 is reported, and only the first listed row is examined.
            if ((nl4_user_register_table_reader.Read() == true) && (!nl4_user_register_table_reader.IsDBNull(0x00)) && 
                (nl4_user_register_table_reader.GetString(0x00) == "nl4_user_register_table"))
                result_value = 0x00;
            // Closing the reader frees the connection for the next command, because the connector
            // allows only one open reader per connection.
            nl4_user_register_table_reader.Close();
        }
        catch (MySqlException nl4_user_register_table_exception)
        {
            printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
            result_value = 0x02;
        }
        return result_value;
    }

    //寫入一筆NL4授權註冊資料
    public byte addNL4UserRegisterData(NL4UserRegisterClass nl4_user_register_struct_data)
    {
        // Return codes: 0x00 when exactly one row is inserted, 0x01 when there is no usable
        // connection or the record is null, 0x02 when the server reports a row count other than
        // one, 0x03 when the insert throws.
        byte result_value = 0x01;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if(nl4_user_register_struct_data!=null)
        {
            // MySQL accepts VALUE as a synonym for VALUES. The values are bound as parameters
            // instead of being placed in the SQL text. The VarChar sizes, 50 for the MAC, name and
            // authorization and 512 for the two password fields, set the size of each parameter.
            MySqlCommand nl4_user_register_table_insert = new MySqlCommand("insert into `nl4_user_register_table` (`mac`, `user_name`, `password`, `verify_password`, `authorization`) value(@MAC_Address,@UserName,@Password,@VerifyPassword,@Authorization)", DatabaseConnection);
            nl4_user_register_table_insert.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
            nl4_user_register_table_insert.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
            nl4_user_register_table_insert.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
            nl4_user_register_table_insert.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
            nl4_user_register_table_insert.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
            //寫入資料
            try
            {
                // ExecuteNonQuery returns the affected row count, so a successful single-row
                // insert yields 1.
                if (nl4_user_register_table_insert.ExecuteNonQuery() == 0x01)
                    result_value = 0x00;
                else
                    result_value = 0x02;
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x03;
            }
        }
        return result_value;
    }

    //刪除一筆NL4授權註冊資料
    public int deleteNL4UserRegisterData(string user_name)
    {
        // Returns the number of deleted rows. A result of 0 covers no connection, a null or empty
        // name, no matching row and a caught error alike, and the caller cannot tell these cases
        // apart.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if((user_name != null)&&(user_name != ""))
        {
            // The BINARY operator makes the match byte-exact, so "Alice" does not remove the row
            // for "alice" even under a case-insensitive collation. Every row with that exact name
            // is removed, not only the first.
            MySqlCommand nl4_user_register_table_delete = new MySqlCommand("delete from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);
            nl4_user_register_table_delete.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;
            //刪除資料
            try
            {
                result_value = nl4_user_register_table_delete.ExecuteNonQuery();
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x00;
            }
        }
        return result_value;
    }

    //修改一筆NL4授權註冊資料
    public int modifyNL4UserRegisterData(string user_name, NL4UserRegisterClass nl4_user_register_struct_data)
    {
        // Returns the row count the update reports. Zero stands for no connection, a null
        // argument, no row for user_name or a caught error.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if ((user_name != null) && (nl4_user_register_struct_data != null))
        {
            // @UserName0 selects the existing row by its current name, and @UserName writes the
            // new value, so one call can rename a user. Passing the same name in the record keeps
            // it unchanged. All five columns are overwritten from the record.
            MySqlCommand nl4_user_register_table_update = new MySqlCommand("update nl4_user_register_table set mac = @MAC_Address, user_name = @UserName, password = @Password, verify_password = @VerifyPassword, authorization = @Authorization where binary user_name = @UserName0", DatabaseConnection);
            nl4_user_register_table_update.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
            nl4_user_register_table_update.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
            nl4_user_register_table_update.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
            nl4_user_register_table_update.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
            nl4_user_register_table_update.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
            nl4_user_register_table_update.Parameters.Add("@UserName0", MySqlDbType.VarChar, 50).Value = user_name;
            //修改資料
            try
            {
                result_value = nl4_user_register_table_update.ExecuteNonQuery();
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x00;
            }
        }
        return result_value;
    }

    // Copies the current row (mac, user_name, password, verify_password, authorization) into data.
    // A NULL column leaves that field as it was.
    private static void readNL4UserRegister(MySqlDataReader reader, NL4UserRegisterClass data)
    {
        // Column indexes 0 to 4 follow the select order used by every registration query in this
        // class, so a change to a select must keep that order. For example, if a row has a NULL
        // verify_password, the object keeps whatever VerifyPassword it already held, which can be
        // a value from an earlier fill of the same object.
        if (!reader.IsDBNull(0x00))
            data.MAC_Address = reader.GetString(0x00);
        if (!reader.IsDBNull(0x01))
            data.UserName = reader.GetString(0x01);
        if (!reader.IsDBNull(0x02))
            data.Password = reader.GetString(0x02);
        if (!reader.IsDBNull(0x03))
            data.VerifyPassword = reader.GetString(0x03);
        if (!reader.IsDBNull(0x04))
            data.Authorization = reader.GetString(0x04);
    }

    //查詢全部NL4授權註冊資料
    public int queryNL4UserRegisterData(ref NL4UserRegisterClass[] nl4_user_register_struct_data_array)
    {
        // Fills the caller's pre-allocated elements in place and creates no objects, so each
        // element up to the array's length must already be non-null. Returns the number of
        // elements filled. For example, an array of length 3 read against 5 rows fills indexes 0
        // to 2, stops reading and returns 3. Which rows come first is up to the server, because
        // the select has no ORDER BY.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        MySqlCommand nl4_user_register_table_query = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table", DatabaseConnection);
        //查詢資料庫
        try
        {
            MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
            while (nl4_user_register_table_reader.Read())
            {
                //判斷陣列索引編號是否超出陣列大小
                if (result_value < nl4_user_register_struct_data_array.Length)
                {
                    // result_value serves both as the next array index and as the running count of
                    // filled elements.
                    readNL4UserRegister(nl4_user_register_table_reader, nl4_user_register_struct_data_array[result_value]);
                    result_value++;
                }
                else
                    break;
            }
            nl4_user_register_table_reader.Close();
        }
        catch (MySqlException nl4_user_register_table_exception)
        {
            printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
            // After an error the count is reset to 0, but any elements already overwritten keep
            // their new values.
            result_value = 0x00;
        }
        return result_value;
    }

    //查詢單筆NL4授權註冊資料
    public int queryNL4UserRegisterData(string user_name, ref NL4UserRegisterClass nl4_user_register_struct_data)
    {
        // Returns 1 when a row was copied into the record and 0 otherwise, and only the first
        // matching row is read. The compiler picks this overload instead of the MAC overload by
        // the type of the ref argument: a single record here, an array there. The record must be
        // non-null if the row has any non-NULL column.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if(user_name!=null)
        {
            // BINARY gives the same case- and byte-exact name match used by the delete and modify
            // methods.
            MySqlCommand nl4_user_register_table_query = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);
            nl4_user_register_table_query.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;
            //查詢資料庫
            try
            {
                MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
                if (nl4_user_register_table_reader.Read())
                {
                    readNL4UserRegister(nl4_user_register_table_reader, nl4_user_register_struct_data);
                    result_value++;
                }
                nl4_user_register_table_reader.Close();
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x00;
            }
        }
        return result_value;
    }

    //查詢多筆NL4授權註冊資料(同MAC)
    public int queryNL4UserRegisterData(string mac, ref NL4UserRegisterClass[] nl4_user_register_struct_data_array)
    {
        // Uses the same filling rule as the full-table array overload but keeps only rows whose
        // mac equals the argument. Unlike the user-name lookups, the mac comparison has no BINARY,
        // so it follows the column's collation. A null mac returns 0 without querying.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if (mac != null)
        {
            MySqlCommand nl4_user_register_table_query = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where mac = @MAC", DatabaseConnection);
            nl4_user_register_table_query.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            //查詢資料庫
            try
            {
                MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
                while (nl4_user_register_table_reader.Read())
                {
                    //判斷陣列索引編號是否超出陣列大小
                    if (result_value < nl4_user_register_struct_data_array.Length)
                    {
                        readNL4UserRegister(nl4_user_register_table_reader, nl4_user_register_struct_data_array[result_value]);
                        result_value++;
                    }
                    else
                        break;
                }
                nl4_user_register_table_reader.Close();
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x00;
            }
        }
        return result_value;
    }

    //查詢全部NL4授權註冊資料
    public int queryNL4UserRegisterData(ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        // Appends a new object for each row to the caller's list without clearing it first, so the
        // list must be non-null and its earlier contents remain. The return value counts only the
        // rows added by this call. For example, a list holding 2 items read against a 3-row table
        // ends with 5 items, and the method returns 3.
        int result_value = 0x00;
        NL4UserRegisterClass nl4_user_register_struct_data = null;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        MySqlCommand nl4_user_register_table_query = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table", DatabaseConnection);
        //查詢資料庫
        try
        {
            MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
            while (nl4_user_register_table_reader.Read())
            {
                //產生NL4授權註冊資料結構空間
                nl4_user_register_struct_data = new NL4UserRegisterClass();
                readNL4UserRegister(nl4_user_register_table_reader, nl4_user_register_struct_data);
                nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);
                result_value++;
            }
            nl4_user_register_table_reader.Close();
        }
        catch (MySqlException nl4_user_register_table_exception)
        {
            printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
            // Items added before the error stay in the list even though 0 is returned.
            result_value = 0x00;
        }
        return result_value;
    }

    //查詢多筆NL4授權註冊資料(同MAC)
    public int queryNL4UserRegisterData(string mac, ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        // Works like the full-table list overload but keeps only rows whose mac matches, with the
        // same append-without-clear behaviour. A null mac returns 0 and leaves the list untouched.
        int result_value = 0x00;
        NL4UserRegisterClass nl4_user_register_struct_data = null;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if (mac != null)
        {
            MySqlCommand nl4_user_register_table_query = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where mac = @MAC", DatabaseConnection);
            nl4_user_register_table_query.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;
            //查詢資料庫
            try
            {
                MySqlDataReader nl4_user_register_table_reader = nl4_user_register_table_query.ExecuteReader();
                while (nl4_user_register_table_reader.Read())
                {
                    //產生NL4授權註冊資料結構空間
                    nl4_user_register_struct_data = new NL4UserRegisterClass();
                    readNL4UserRegister(nl4_user_register_table_reader, nl4_user_register_struct_data);
                    nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);
                    result_value++;
                }
                nl4_user_register_table_reader.Close();
            }
            catch (MySqlException nl4_user_register_table_exception)
            {
                printfDatabaseErrorDiary(nl4_user_register_table_exception.ToString());
                result_value = 0x00;
            }
        }
        return result_value;
    }

    //建立電子郵件對象之資料表
    public byte createEmailSettingTable()
    {
        // Every column is varchar, including smtp_port and send_period, so numeric settings are
        // stored and read back as strings, and the table has no key. On success the result is the
        // affected-row count cast to byte; a CREATE TABLE reports 0 rows, so success normally
        // gives 0x00. The method returns 0x01 when there is no usable connection and 0x02 when the
        // statement throws, which includes the case where the table already exists.
        byte result_value = 0x01;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        MySqlCommand email_setting_table_create = new MySqlCommand("create table email_setting_table"
            + "(send_smtp_server varchar(50), send_email varchar(50), send_email_password varchar(512), tls varchar(20), smtp_port varchar(20), authentication varchar(20), send_period varchar(20)"
            + ", receive_email_address1 varchar(50), receive_email_address2 varchar(50), receive_email_address3 varchar(50), receive_email_address4 varchar(50))", DatabaseConnection);
        //建立資料表
        try
        {
            result_value = (byte)email_setting_table_create.ExecuteNonQuery();
        }
        catch (MySqlException email_setting_table_exception)
        {
            printfDatabaseErrorDiary(email_setting_table_exception.ToString());
            result_value = 0x02;
        }
        return result_value;
    }

    //判斷電子郵件對象紀錄表是否存在
    public byte isEmailSettingTable()
    {
        // Performs the same existence check as for the registration table: 0x00 when present, 0x01
        // when absent or when there is no connection, 0x02 on error. The exact-name comparison
        // again guards against LIKE treating underscores as wildcards.
        byte result_value = 0x01;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //sql 命令(查詢 電子郵件對象紀錄表名稱)
        MySqlCommand email_setting_table_query = new MySqlCommand("show tables like 'email_setting_table'", DatabaseConnection);
        //查詢資料庫
        try
        {
            MySqlDataReader email_setting_table_reader = email_setting_table_query.ExecuteReader();
            if ((email_setting_table_reader.Read() == true) && (!email_setting_table_reader.IsDBNull(0x00)) && (email_setting_table_reader.GetString(0x00) == "email_setting_table"))
                result_value = 0x00;
            email_setting_table_reader.Close();
        }
        catch (MySqlException email_setting_table_exception)
        {
            printfDatabaseErrorDiary(email_setting_table_exception.ToString());
            result_value = 0x02;
        }
        return result_value;
    }

    //寫入電子郵件對象資訊
    public byte addEmailSettingData(EmailSettingsClass email_setting_struct_data)
    {
        // Uses the same codes as the registration insert: 0x00 when one row is written, 0x01 when
        // there is no connection or the settings are null, 0x02 for an unexpected row count, 0x03
        // on error. Nothing here removes earlier rows, so a second call leaves two settings rows,
        // and queryEmailSettingData reads only the first one returned.
        byte result_value = 0x01;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        if (email_setting_struct_data != null)
        {
            // Each placeholder's position in the VALUE list pairs it with the column at the same
            // position in the column list. The Parameters.Add calls below bind by name, so their
            // order does not matter.
            MySqlCommand email_setting_table_insert = new MySqlCommand("insert into `email_setting_table` (`send_smtp_server`, `send_email`, `send_email_password`, `tls`, `smtp_port`, `authentication`, `send_period`"
                            + ", `receive_email_address1`, `receive_email_address2`, `receive_email_address3`, `receive_email_address4`) value"
                            + "(@SenderSMTP_Server, @SenderEmail, @SenderEmailPassword, @TLS, @SMTP_Port, @Authentication, @SendPeriod"
                            + ", @ReceiveEmailAddress1, @ReceiveEmailAddress2, @ReceiveEmailAddress3, @ReceiveEmailAddress4)", DatabaseConnection);
            email_setting_table_insert.Parameters.Add("@SenderSMTP_Server", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.SenderSMTP_Server;
            email_setting_table_insert.Parameters.Add("@SenderEmail", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.SenderEmail;
            email_setting_table_insert.Parameters.Add("@SenderEmailPassword", MySqlDbType.VarChar, 512).Value = email_setting_struct_data.SenderEmailPassword;
            email_setting_table_insert.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.TLS;
            email_setting_table_insert.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.SMTP_Port;
            email_setting_table_insert.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.Authentication;
            email_setting_table_insert.Parameters.Add("@SendPeriod", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.SendPeriod;
            email_setting_table_insert.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress1;
            email_setting_table_insert.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress2;
            email_setting_table_insert.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress3;
            email_setting_table_insert.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress4;
            //寫入資料
            try
            {
                // A successful single-row insert reports exactly 1 affected row.
                if (email_setting_table_insert.ExecuteNonQuery() == 0x01)
                    result_value = 0x00;
                else
                    result_value = 0x02;
            }
            catch (MySqlException email_setting_table_exception)
            {
                printfDatabaseErrorDiary(email_setting_table_exception.ToString());
                result_value = 0x03;
            }
        }
        return result_value;
    }

    //清除所有電子郵件設定資訊
    public int deleteEmailSettingData()
    {
        // Unlike the other delete methods, this returns 1 for success and 0 for failure or no
        // connection, not a row count. TRUNCATE empties the whole table, so the count from
        // ExecuteNonQuery is ignored.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        MySqlCommand email_setting_table_delete = new MySqlCommand("truncate table email_setting_table", DatabaseConnection);
        //刪除資料
        try
        {
            email_setting_table_delete.ExecuteNonQuery();
            result_value = 0x01;
        }
        catch (MySqlException email_setting_table_exception)
        {
            printfDatabaseErrorDiary(email_setting_table_exception.ToString());
            result_value = 0x00;
        }
        return result_value;
    }

    //查詢電子郵件設定資訊
    public int queryEmailSettingData(ref EmailSettingsClass email_setting_struct_data)
    {
        // Returns 1 if a row was read and 0 otherwise. Only the first returned row is used; with
        // no ORDER BY and no key, the server decides which row that is when several exist. A NULL
        // column leaves the matching property of the passed object unchanged, so any values set
        // beforehand survive.
        int result_value = 0x00;
        if (DatabaseConnection == null)
            return result_value;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result_value;
        }
        //設定Sql查詢指令
        MySqlCommand email_setting_table_query = new MySqlCommand("select send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, send_period, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from email_setting_table", DatabaseConnection);
        //查詢資料庫
        try
        {
            MySqlDataReader email_setting_table_reader = email_setting_table_query.ExecuteReader();
            if (email_setting_table_reader.Read())
            {
                // Indexes 0x00 to 0x0A follow the column order of the select above, so adding a
                // setting means updating the select and these indexes together.
                if (!email_setting_table_reader.IsDBNull(0x00))
                    email_setting_struct_data.SenderSMTP_Server     = email_setting_table_reader.GetString(0x00);
                if (!email_setting_table_reader.IsDBNull(0x01))
                    email_setting_struct_data.SenderEmail           = email_setting_table_reader.GetString(0x01);
                if (!email_setting_table_reader.IsDBNull(0x02))
                    email_setting_struct_data.SenderEmailPassword   = email_setting_table_reader.GetString(0x02);
                if (!email_setting_table_reader.IsDBNull(0x03))
                    email_setting_struct_data.TLS                   = email_setting_table_reader.GetString(0x03);
                if (!email_setting_table_reader.IsDBNull(0x04))
                    email_setting_struct_data.SMTP_Port             = email_setting_table_reader.GetString(0x04);
                if (!email_setting_table_reader.IsDBNull(0x05))
                    email_setting_struct_data.Authentication        = email_setting_table_reader.GetString(0x05);
                if (!email_setting_table_reader.IsDBNull(0x06))
                    email_setting_struct_data.SendPeriod            = email_setting_table_reader.GetString(0x06);
                if (!email_setting_table_reader.IsDBNull(0x07))
                    email_setting_struct_data.ReceiveEmailAddress1  = email_setting_table_reader.GetString(0x07);
                if (!email_setting_table_reader.IsDBNull(0x08))
                    email_setting_struct_data.ReceiveEmailAddress2  = email_setting_table_reader.GetString(0x08);
                if (!email_setting_table_reader.IsDBNull(0x09))
                    email_setting_struct_data.ReceiveEmailAddress3  = email_setting_table_reader.GetString(0x09);
                if (!email_setting_table_reader.IsDBNull(0x0A))
                    email_setting_struct_data.ReceiveEmailAddress4  = email_setting_table_reader.GetString(0x0A);
                result_value++;
            }
            email_setting_table_reader.Close();
        }
        catch (MySqlException email_setting_table_exception)
        {
            printfDatabaseErrorDiary(email_setting_table_exception.ToString());
            result_value = 0x00;
        }
        return result_value;
    }

    //新增接收端欄位資料型別(table_name, field_name, field_type)
    public int addTableFieldTypeInformation(string table_name, string field_name, string field_type)
    {
        // Returns 0x00 when the column was added, 0x01 when there is no usable connection, and
        // 0x02 when the ALTER fails. The table, column and type strings are joined into the
        // statement as given; for example ("t", "c", "varchar(20)") runs "alter table t add column
        // c varchar(20)". Callers must therefore pass valid identifiers and a valid column type.
        if (DatabaseConnection == null)
            return 0x01;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0x01;
        }
        //sql 命令(新增欄位)
        MySqlCommand database_add_field = new MySqlCommand("alter table " + table_name + " add column " + field_name + " " + field_type, DatabaseConnection);
        //新增欄位
        try
        {
            //取得資料讀取器
            MySqlDataReader database_add_field_pointer = database_add_field.ExecuteReader();
            //關閉資料讀取器
            database_add_field_pointer.Close();
        }
        catch (MySqlException add_field_exception)
        {
            printfDatabaseErrorDiary(add_field_exception.ToString());
            return 0x02;
        }
        return 0x00;
    }

    //新增接收端欄位資料型別(table_name, field_name, field_type, key_field)
    public int addTableFieldTypeInformation(string table_name, string field_name, string field_type, string key_field)
    {
        // Adds the column and then sets key_field as the primary key in two separate statements.
        // Code 0x02 means the column was not added. Code 0x03 means the column was added but the
        // key failed, and the new column stays in the table. key_field need not be the column that
        // was just added.
        if (DatabaseConnection == null)
            return 0x01;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0x01;
        }
        //sql 命令(新增欄位)
        MySqlCommand database_add_field = new MySqlCommand("alter table " + table_name + " add column " + field_name + " " + field_type, DatabaseConnection);
        //新增欄位
        try
        {
            //取得資料讀取器
            MySqlDataReader database_add_field_pointer = database_add_field.ExecuteReader();
            //關閉資料讀取器
            database_add_field_pointer.Close();
        }
        catch (MySqlException add_field_exception)
        {
            printfDatabaseErrorDiary(add_field_exception.ToString());
            return 0x02;
        }
        //sql 命令(新增主要鍵)
        database_add_field = new MySqlCommand("alter table " + table_name + " add primary key(" + key_field + ")", DatabaseConnection);
        //新增主要鍵
        try
        {
            //取得資料讀取器
            MySqlDataReader database_add_field_pointer = database_add_field.ExecuteReader();
            //關閉資料讀取器
            database_add_field_pointer.Close();
        }
        catch (MySqlException add_field_exception)
        {
            // This second ALTER fails when the table already has a primary key or when key_field
            // names a column that does not exist.
            printfDatabaseErrorDiary(add_field_exception.ToString());
            return 0x03;
        }
        return 0x00;
    }

    //新增接收端欄位主要鍵(table_name, key_field)
    public int addTableFieldPrimaryKeyInformation(string table_name, string key_field)
    {
        // Returns 0x00 on success, 0x01 when there is no usable connection, and 0x02 when the
        // ALTER fails, for example because the table already has a primary key. key_field is
        // placed inside the parentheses as given, so "a,b" produces a composite key on columns a
        // and b.
        if (DatabaseConnection == null)
            return 0x01;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0x01;
        }
        //sql 命令(新增主要鍵)
        MySqlCommand database_add_field = new MySqlCommand("alter table " + table_name + " add primary key(" + key_field + ")", DatabaseConnection);
        //新增主要鍵
        try
        {
            //取得資料讀取器
            MySqlDataReader database_add_field_pointer = database_add_field.ExecuteReader();
            //關閉資料讀取器
            database_add_field_pointer.Close();
        }
        catch (MySqlException add_field_exception)
        {
            printfDatabaseErrorDiary(add_field_exception.ToString());
            return 0x02;
        }
        return 0x00;
    }

    //刪除接收端欄位
    public int deleteTableFieldTypeInformation(string table_name, string field_name)
    {
        // Returns 0x00 when the column was dropped and also when table_name is null or empty, in
        // which case nothing runs. It returns 0x01 both for no usable connection and for a failed
        // drop, so the result does not tell these two apart. field_name is not checked and goes
        // into the statement as given.
        if (DatabaseConnection == null)
            return 0x01;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0x01;
        }
        //判斷是否有資料
        if((table_name!=null)&&(table_name!=""))
        {
            //sql 命令(刪除欄位)
            MySqlCommand database_drop_field = new MySqlCommand("alter table " + table_name + " drop column " + field_name, DatabaseConnection);
            //刪除欄位
            try
            {
                // ExecuteNonQuery runs the ALTER without leaving a reader open, the same end state
                // the other schema helpers reach by opening a reader and closing it at once.
                database_drop_field.ExecuteNonQuery();
            }
            catch (MySqlException drop_field_exception)
            {
                printfDatabaseErrorDiary(drop_field_exception.ToString());
                return 0x01;
            }
        }
        return 0x00;
    }

    //刪除接收端欄位主要鍵
    public int deleteTableFieldPrimaryKeyInformation(string table_name)
    {
        // Returns 0x00 when the key was dropped and 0x01 otherwise, including when the table has
        // no primary key and the ALTER throws.
        if (DatabaseConnection == null)
            return 0x01;
        //判斷目前SQL資料庫連線狀態
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0x01;
        }
        //sql 命令(刪除主要鍵)
        MySqlCommand database_drop_field = new MySqlCommand("alter table " + table_name + " drop primary key", DatabaseConnection);
        //刪除主要鍵
        try
        {
            //取得資料讀取器
            MySqlDataReader database_drop_field_pointer = database_drop_field.ExecuteReader();
            //關閉資料讀取器
            database_drop_field_pointer.Close();
        }
        catch (MySqlException drop_field_exception)
        {
            // The error is logged before the generic failure code is returned, so the log is the
            // only place that records which failure occurred.
            printfDatabaseErrorDiary(drop_field_exception.ToString());
            return 0x01;
        }
        return 0x00;
    }
}

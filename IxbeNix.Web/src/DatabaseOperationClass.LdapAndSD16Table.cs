/*
 * Reads and writes MySQL data over the shared DatabaseConnection for three kinds of record: group
 * management rows, LDAP server settings in ldap_table, and per-device history in numbered tables
 * named sd16_<n>_table. Each method that uses the connection directly checks it first, and returns
 * its failure value when the connection is missing or closed. Queries either fill an object the
 * caller passes in or append to a caller's list, and return how many rows they read. The byte
 * methods return 1 when no command runs, a higher code when a command fails, and usually 0 on
 * success. Each MySqlException is caught and logged through printfDatabaseErrorDiary, while other
 * exceptions reach the caller. The capped SD16 insert deletes old rows through the delete methods
 * before it calls the plain insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;

    /// <summary>
    /// 封裝一些對數據庫常用的操作
    /// </summary>
    public partial class DatabaseOperationClass
    {
        /// <summary>
        /// 根據組群管理的 id 和 user 讀取組群管理
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="user">user</param>
        /// <param name="datas">GroupManageClass 結構</param>
        /// <returns>操作執行的代碼</returns>
        public int queryGroupManage(int id, string user, ref GroupManageClass datas)
        {
            // Returns the number of matching rows, or 0 when the connection is unusable or the
            // query throws a MySqlException; datas is filled in place, so it must already
            // reference an object whenever a row matches.
            int ret = 0;

            // Connection guard used by each method that touches the connection: a null
            // DatabaseConnection returns the failure value at once, and a connection found Closed
            // is closed again and the field set to null, so this call and later ones keep
            // returning the failure value until DatabaseConnection is assigned again.
            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // Both id and user must match; the values go in as parameters, with user bound as a
            // string of up to 64 characters.
            MySqlCommand command = new MySqlCommand("select id, name, description, user from" + " group_manage_table" + " where id = @ID" + " and user = @User", DatabaseConnection);
            command.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;
            command.Parameters.Add("@User", MySqlDbType.String, 64).Value = user;

            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each row overwrites the same datas object, so if several rows match, the
                    // caller sees the last one read while ret counts them all, e.g. two rows give
                    // ret 2 and the second row's values.
                    datas.ID = reader.GetInt32(0);
                    datas.Name = reader.GetString(1);
                    datas.Description = reader.GetString(2);
                    // Only the user column is checked for NULL; when it is NULL, datas.User keeps
                    // whatever value it had before the call, while name and description are read
                    // with GetString directly.
                    if (!reader.IsDBNull(3))
                        datas.User = reader.GetString(3);
                    ret++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // An error resets the count to 0, so a caller cannot tell a failed query from one
                // that found no rows.
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// 根據指定的配置信息配置表的用戶名讀取對應的組群管理記錄
        /// </summary>
        /// <param name="user">user</param>
        /// <param name="datas_list">GroupManageClass 結構的列表</param>
        /// <returns>操作執行的返回碼</returns>
        public int queryGroupManage(string user, ref List<GroupManageClass> datas_list)
        {
            // Returns every group record owned by user, appended to datas_list without clearing
            // it; the return value counts only this call's rows, e.g. a list holding 3 entries
            // plus 2 matches ends with 5 entries and ret 2.
            int ret = 0;
            GroupManageClass datas = null;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("select id, name, description, user from" + " group_manage_table" + " where user = @User", DatabaseConnection);
            command.Parameters.Add("@User", MySqlDbType.String, 64).Value = user;

            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each row gets a fresh GroupManageClass, which keeps the list entries
                    // independent; reusing one object would make every entry show the last row.
                    datas = new GroupManageClass();
                    datas.ID = reader.GetInt32(0);
                    datas.Name = reader.GetString(1);
                    datas.Description = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        datas.User = reader.GetString(3);
                    datas_list.Add(datas);
                    ret++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Rows added before the exception stay in datas_list even though ret is reset to
                // 0.
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// 根據指定的配置信息配置表的指定參數的值讀取對應的組群管理記錄
        /// </summary>
        /// <param name="parameter">參數名稱</param>
        /// <param name="value">值 (注意類型)</param>
        /// <param name="datas_list">GroupManageClass 結構的列表</param>
        /// <returns>操作執行的返回碼</returns>
        public int queryGroupManage(string parameter, string value, ref List<GroupManageClass> datas_list)
        {
            // Looks up group records by one column chosen at run time; matches are appended to
            // datas_list and counted the same way as in the user overload.
            int ret = 0;
            GroupManageClass datas = null;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // Only the four column names pass, and any other parameter returns 0 before a command
            // is built; this is what allows parameter to be placed directly into the SQL text
            // below while value still goes in as @Value.
            switch (parameter)
            {
                case "id":
                case "name":
                case "description":
                case "user":
                    break;
                default:
                    return ret;
            }

            MySqlCommand command = new MySqlCommand("select id, name, description, user from" + " group_manage_table" + " where " + parameter + " = @Value", DatabaseConnection);
            switch (parameter)
            {
                case "id":
                    // For id, value is converted with int.Parse outside the try block, so a
                    // non-numeric value such as "abc" raises a FormatException to the caller
                    // instead of returning 0.
                    command.Parameters.Add("@Value", MySqlDbType.Int32).Value = int.Parse(value);
                    break;
                case "name":
                    // Name is bound with a size of 10, and description and user with 64, the same
                    // size the other overloads use for user.
                    command.Parameters.Add("@Value", MySqlDbType.String, 10).Value = value;
                    break;
                case "description":
                case "user":
                    command.Parameters.Add("@Value", MySqlDbType.String, 64).Value = value;
                    break;
            }

            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    datas = new GroupManageClass();
                    datas.ID = reader.GetInt32(0);
                    datas.Name = reader.GetString(1);
                    datas.Description = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        datas.User = reader.GetString(3);
                    datas_list.Add(datas);
                    ret++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// 清空指定的資料表
        /// </summary>
        /// <param name="table_name">資料表名稱</param>
        /// <returns>操作執行的返回碼</returns>
        public byte truncateTable(string table_name)
        {
            // Returns 1 when the connection is unusable or the name is rejected, 2 after a
            // MySqlException, and otherwise the server's affected-row count cast to byte.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // A table name cannot be sent as a parameter, so it is limited to letters, digits,
            // underscore and dot before it is concatenated: "sd16_3_table" or "db.log" pass, while
            // null, "a b" or "t;x" return 1 without touching the database.
            if (table_name == null || !Regex.IsMatch(table_name, "^[A-Za-z0-9_.]+$"))
                return ret;

            MySqlCommand command = new MySqlCommand("truncate table " + table_name, DatabaseConnection);

            try
            {
                ret = (byte)command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }

            return ret;
        }

        /// <summary>
        /// 創建LDAP配置表
        /// </summary>
        /// <returns>操作執行的返回碼</returns>
        public byte createLDAP_Table()
        {
            // Creates ldap_table with server_name as its primary key; calling it while the table
            // already exists fails on the server, which lands in the catch and returns 2.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // 20180201 增加TLS參數
            MySqlCommand command = new MySqlCommand("create table ldap_table(" +
                "server_name varchar(128)," +
                " port varchar(16)," +
                " dcdc varchar(128)," +
                " ou varchar(512)," +
                " auth varchar(512)," +
                 " tls int," +
                " primary key(server_name))", DatabaseConnection);

            // Port is stored as text (varchar 16) and tls as an int, which is why LDAP_Class.Port
            // is bound and read as a string and TLS as an Int32 in the methods below.
            try
            {
                ret = (byte)command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }

            return ret;
        }

        /// <summary>
        /// 清空LDAP配置表
        /// </summary>
        /// <returns>操作執行的返回碼</returns>
        public byte truncateLDAP_Table()
        {
            // Empties ldap_table with the same return codes as truncateTable; the table name is
            // fixed, so no name check is needed.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("truncate table ldap_table", DatabaseConnection);

            try
            {
                ret = (byte)command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }

            return ret;
        }

        /// <summary>
        /// 判斷LDAP配置表是否存在
        /// </summary>
        /// <returns>操作執行的返回碼</returns>
        public byte isLDAP_Table()
        {
            // Returns 0 when ldap_table exists, 1 when it does not or the connection is unusable,
            // and 2 after a MySqlException.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("show tables like 'ldap_table'", DatabaseConnection);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    // In a LIKE pattern the underscore matches any single character, so a table
                    // such as ldapxtable would also be listed; comparing the returned name exactly
                    // keeps only ldap_table.
                    if (reader.GetString(0) == "ldap_table")
                        ret = 0;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }
            return ret;
        }

        /// <summary>
        /// 增加LDAP資料
        /// 不判斷資料內容的合法性
        /// </summary>
        /// <param name="datas">LDAP_Class結構</param>
        /// <returns>操作執行的返回碼</returns>
        public byte addLDAP(LDAP_Class datas)
        {
            // Returns 1 for an unusable connection or null datas, 0 when exactly one row was
            // inserted, 2 for any other row count, and 3 after a MySqlException, which includes
            // inserting a server_name already in the table because it is the primary key.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (datas != null)
            {
                MySqlCommand command = new MySqlCommand("insert into" +
                    " ldap_table" +
                    " (server_name, port, dcdc, ou, auth, tls)" +
                    " value(@ServerName,@Port,@DCDC,@OU,@Auth,@TLS)", DatabaseConnection);
                // The sizes match the column widths in createLDAP_Table, and TLS goes in as an
                // Int32 to match the int column.
                command.Parameters.Add("@ServerName", MySqlDbType.String, 128).Value = datas.ServerName;
                command.Parameters.Add("@Port", MySqlDbType.String, 16).Value = datas.Port;
                command.Parameters.Add("@DCDC", MySqlDbType.String, 128).Value = datas.DCDC;
                command.Parameters.Add("@OU", MySqlDbType.String, 512).Value = datas.OU;
                command.Parameters.Add("@Auth", MySqlDbType.String, 512).Value = datas.Auth;
                command.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;
                try
                {
                    // ExecuteNonQuery reports 1 for a single inserted row, and that is the only
                    // outcome reported as success.
                    if (command.ExecuteNonQuery() == 1)
                        ret = 0;
                    else
                        ret = 2;
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    ret = 3;
                }
            }
            return ret;
        }

        /// <summary>
        /// 根據LDAP伺服器名稱刪除對應整筆記錄
        /// </summary>
        /// <param name="server_name">LDAP伺服器名稱</param>
        /// <returns>操作執行的返回碼</returns>
        public int deleteLDAP(string server_name)
        {
            // Returns the number of deleted rows, or 0 when the connection is unusable,
            // server_name is empty or a MySqlException occurs.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // An empty name runs nothing, and the where clause below is added under the same
            // condition, so every delete run here carries it; since server_name is the primary
            // key, at most one row is removed.
            if (server_name != "")
            {
                string select_command = "delete from ldap_table";
                
                if (server_name != "")
                    select_command += " where server_name = @ServerName";

                MySqlCommand command = new MySqlCommand(select_command, DatabaseConnection);

                if (server_name != "")
                    command.Parameters.Add("@ServerName", MySqlDbType.String, 128).Value = server_name;

                try
                {
                    ret = command.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// 修改LDAP資料資料
        /// </summary>
        /// <param name="server_name"></param>
        /// <param name="datas">LDAP_Class結構</param>
        /// <returns>操作執行的返回碼</returns>
        public int modifyLDAP(string server_name, LDAP_Class datas)
        {
            // Updates the row keyed by server_name with every field of datas, including its
            // ServerName, so a record can be renamed; returns the server's affected-row count, or
            // 0 when the connection is unusable, server_name is empty, datas is null or a
            // MySqlException occurs.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (server_name != "")
            {
                // 會對帳號進行比對, 所以不用判斷更改的資料是否合法, 只要在控制項上進行限制. 而且只是修改
                if (datas != null)
                {
                    try
                    {
                        MySqlCommand command = new MySqlCommand("update ldap_table" +
                                " set server_name = @ServerName" +
                                "," + " port = @Port" +
                                "," + " dcdc = @DCDC" +
                                "," + " ou = @OU" +
                                "," + " auth = @Auth" +
                                "," + " tls = @TLS" +
                                 " where server_name = @ServerName0", DatabaseConnection);

                        command.Parameters.Add("@ServerName", MySqlDbType.String, 128).Value = datas.ServerName;
                        command.Parameters.Add("@Port", MySqlDbType.String, 16).Value = datas.Port;
                        command.Parameters.Add("@DCDC", MySqlDbType.String, 128).Value = datas.DCDC;
                        command.Parameters.Add("@OU", MySqlDbType.String, 512).Value = datas.OU;
                        command.Parameters.Add("@Auth", MySqlDbType.String, 512).Value = datas.Auth;
                        command.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;
                        // @ServerName0 holds the old key and @ServerName the new one; renaming to
                        // a name another row already uses breaks the primary key, which ends in
                        // the catch with 0.
                        command.Parameters.Add("@ServerName0", MySqlDbType.String, 128).Value = server_name;

                        ret = command.ExecuteNonQuery();
                    }
                    catch (MySqlException ex)
                    {
                        printfDatabaseErrorDiary(ex.ToString());
                        ret = 0;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 讀取LDAP列表
        /// </summary>
        /// <param name="datas_list">LDAP_Class結構列表</param>
        /// <returns>操作執行的返回碼</returns>
        public int queryLDAP(ref List<LDAP_Class> datas_list)
        {
            // Appends every ldap_table row to datas_list and returns how many were added; the list
            // is not cleared first.
            int ret = 0;
            LDAP_Class datas = null;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("select" +
                        " server_name, port, dcdc, ou, auth, tls" +
                        " from ldap_table", DatabaseConnection);

            // reader is declared outside the try so that the finally block can close it even when
            // reading throws, which frees the connection for the next command, since a MySql
            // connection allows only one open reader at a time.
            MySqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    datas = new LDAP_Class();
                    datas.ServerName = reader.GetString(0);
                    datas.Port = reader.GetString(1);
                    datas.DCDC = reader.GetString(2);
                    datas.OU = reader.GetString(3);
                    datas.Auth = reader.GetString(4);
                    datas.TLS = reader.GetInt32(5);
                    // Each row becomes its own LDAP_Class before it is added, so the list entries
                    // do not share state.
                    datas_list.Add(datas);
                    ret++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return ret;
        }

        /// <summary>
        /// 根據LDAP伺服器名稱讀取對應的LDAP記錄
        /// </summary>
        /// <param name="server_name">LDAP伺服器名稱</param>
        /// <param name="datas">LDAP_Class結構</param>
        /// <returns>操作執行的返回碼</returns>
        public int queryLDAP(string server_name, ref LDAP_Class datas)
        {
            // Looks up one LDAP record by server_name and copies it into datas, which must already
            // reference an object; because server_name is the primary key, the count is 1 when the
            // record is found and 0 otherwise.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("select" +
                        " server_name, port, dcdc, ou, auth, tls" +
                         " from ldap_table" +
                         " where server_name = @ServerName"
                        , DatabaseConnection);
            command.Parameters.Add("@ServerName", MySqlDbType.String, 128).Value = server_name;

            MySqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                // The loop writes into the caller's datas object instead of a new one, and the
                // finally block below closes the reader if reading throws.
                while (reader.Read())
                {
                    datas.ServerName = reader.GetString(0);
                    datas.Port = reader.GetString(1);
                    datas.DCDC = reader.GetString(2);
                    datas.OU = reader.GetString(3);
                    datas.Auth = reader.GetString(4);
                    datas.TLS = reader.GetInt32(5);
                    ret++;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 0;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return ret;
        }

        /// <summary>
        /// 創建SD16設備的數據表
        /// </summary>
        /// <param name="table_num">SD16設備的數據表編號</param>
        /// <returns>操作執行的返回碼</returns>
        public byte createSD16TablexDataTable(int table_num)
        {
            // Creates sd16_<table_num>_table, e.g. table_num 3 gives sd16_3_table; returns 1 for
            // an unusable connection, 2 after a MySqlException such as the table already existing,
            // and otherwise the server's affected-row count.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            // The eight fixed columns come first, then six groups of 16 numbered columns, for 8 +
            // 6 × 16 = 104 columns; addSD16TablexData and querySD16TablexData build their column
            // lists in this same order.
            string query_command = "create table sd16_" + table_num.ToString() + "_table" +
                "(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
            query_command += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";

            // Column suffixes run from 1 to 16 while the loop index runs from 0 to 15, so i = 0
            // yields zone_description_1.
            for (int i = 0; i < 16; i++)
            {
                query_command += ", zone_description_" + (i + 1).ToString() + " varchar(16)";
            }

            for (int i = 0; i < 16; i++)
            {
                query_command += ", voltage_" + (i + 1).ToString() + " varchar(16)";
            }

            for (int i = 0; i < 16; i++)
            {
                query_command += ", current_" + (i + 1).ToString() + " varchar(16)";
            }

            for (int i = 0; i < 16; i++)
            {
                query_command += ", power_" + (i + 1).ToString() + " varchar(16)";
            }

            for (int i = 0; i < 16; i++)
            {
                query_command += ", fai_state_" + (i + 1).ToString() + " varchar(16)";
            }

            for (int i = 0; i < 16; i++)
            {
                query_command += ", zone_status_" + (i + 1).ToString() + " varchar(16)";
            }

            // The composite key (mac, date_time) allows one record per device per second, because
            // the datetime column and the formatted parameters both stop at whole seconds.
            query_command += ", primary key(mac, date_time))";

            MySqlCommand command = new MySqlCommand(query_command, DatabaseConnection);
            try
            {
                ret = (byte)command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }
            return ret;
        }

        /// <summary>
        /// 判斷SD16設備的數據表是否存在
        /// </summary>
        /// <param name="table_num">SD16設備的數據表編號</param>
        /// <returns>操作執行的返回碼</returns>
        public byte isSD16TablexDataTable(int table_num)
        {
            // Returns 0 when sd16_<table_num>_table exists, 1 when it does not or the connection
            // is unusable, and 2 after a MySqlException.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            MySqlCommand command = new MySqlCommand("show tables like 'sd16_" + table_num.ToString() + "_table'", DatabaseConnection);
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    // The exact comparison is needed because underscores in the LIKE pattern match
                    // any character, so for table_num 1 a table named sd16x1xtable would also
                    // match the pattern.
                    if (reader.GetString(0) == "sd16_" + table_num.ToString() + "_table")
                        ret = 0;
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                ret = 2;
            }
            return ret;
        }

        /// <summary>
        /// 增加SD16TablexClass資料
        /// 不判斷資料內容的合法性
        /// 一個小時只會增加一次
        /// </summary>
        /// <param name="table_num">SD16設備的數據表編號</param>
        /// <param name="struct_data">SD16TablexClass結構</param>
        /// <returns>操作執行的返回碼</returns>
        public byte addSD16TablexData(int table_num, SD16TablexClass struct_data)
        {
            // Inserts one record into sd16_<table_num>_table; returns 1 for an unusable connection
            // or null struct_data, 0 when one row was inserted, 2 for any other row count, and 3
            // after a MySqlException, such as a second record for the same MAC and second.
            byte ret = 1;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (struct_data != null)
            {
                // The column list and the value list are built by parallel loops in the same group
                // order, so the Nth column receives the Nth placeholder; adding or reordering a
                // group means changing both lists, the parameter loops below,
                // createSD16TablexDataTable and the index-based reads in querySD16TablexData.
                string query_command = "insert into " + "sd16_" + table_num.ToString() + "_table ";
                query_command += "(";
                query_command += "mac, date_time, version, state, temperature, humidity, event1, event2";

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", zone_description_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", voltage_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", current_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", power_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", fai_state_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ", zone_status_" + (i + 1).ToString();
                }

                query_command += ")";

                query_command += " value(";
                query_command += "@MAC";
                query_command += ",@DateTime";
                query_command += ",@Version";
                query_command += ",@State";
                query_command += ",@Temperature";
                query_command += ",@Humidity";
                query_command += ",@Event1";
                query_command += ",@Event2";

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@ZoneDescription" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@Voltage" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@Current" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@Power" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@FAIState" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    query_command += ",@ZoneStatus" + (i + 1).ToString();
                }

                query_command += ")";

                MySqlCommand command = new MySqlCommand(query_command, DatabaseConnection);
                command.Parameters.AddWithValue("@MAC", struct_data.MAC_Address ?? "");
                // The time is sent as text in whole seconds, e.g. 14:05:07.900 becomes "...
                // 14:05:07", which is also the form the key-based delete uses to find the row
                // again.
                command.Parameters.AddWithValue("@DateTime", struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                command.Parameters.AddWithValue("@Version", struct_data.Version ?? "");
                command.Parameters.AddWithValue("@State", struct_data.State ?? "");
                command.Parameters.AddWithValue("@Temperature", struct_data.Temperature ?? "");
                command.Parameters.AddWithValue("@Humidity", struct_data.Humidity ?? "");
                // Null strings are stored as empty strings; Event must hold at least 2 entries and
                // each zone array at least 16, otherwise indexing throws outside the try block.
                command.Parameters.AddWithValue("@Event1", struct_data.Event[0] ?? "");
                command.Parameters.AddWithValue("@Event2", struct_data.Event[1] ?? "");

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@ZoneDescription" + (i + 1).ToString(), struct_data.ZoneDescription[i] ?? "");
                }

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@Voltage" + (i + 1).ToString(), struct_data.Voltage[i] ?? "");
                }

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@Current" + (i + 1).ToString(), struct_data.Current[i] ?? "");
                }

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@Power" + (i + 1).ToString(), struct_data.Power[i] ?? "");
                }

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@FAIState" + (i + 1).ToString(), struct_data.FAI_State[i] ?? "");
                }

                for (int i = 0; i < 16; i++)
                {
                    command.Parameters.AddWithValue("@ZoneStatus" + (i + 1).ToString(), struct_data.ZoneStatus[i] ?? "");
                }

                try
                {
                    if (command.ExecuteNonQuery() == 1)
                        ret = 0;
                    else
                        ret = 2;
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // This catch only runs after the command was sent, so code 3 means the server
                    // or driver rejected the insert, while code 1 means nothing was sent.
                    ret = 3;
                }
            }
            return ret;
        }

        /// <summary>
        /// 增加SD16TablexClass資料
        /// 不判斷資料內容的合法性
        /// 一個小時只會增加一次
        /// 限制增加資料大小
        /// </summary>
        /// <param name="restrict_number">限制的筆數</param>
        /// <returns>操作執行的返回碼</returns>
        public byte addSD16TablexData(int table_num, string restrict_mac, uint restrict_number,  SD16TablexClass struct_data)
        {
            // Limits how many rows are kept for restrict_mac before inserting: it reads the
            // current count, deletes rows by their MAC and time key until restrict_number − 1
            // remain, then inserts struct_data through the overload above and returns that
            // overload's code.
            byte ret = 1;

            // The buffer holds restrict_number × 2 entries built in advance, e.g. 20 for a cap of
            // 10, so the query fills existing objects instead of allocating them.
            SD16TablexClass[] struct_datas = new SD16TablexClass[restrict_number * 2];
            for (int i = 0; i < restrict_number * 2; i++)
                struct_datas[i] = new SD16TablexClass();

            // The buffer is passed by ref, and the query's return value is used as the number of
            // records found for restrict_mac.
            uint record_number = (uint)querySD16TablexData(table_num, restrict_mac, ref struct_datas);
            if (record_number >= restrict_number && record_number > 0)
            {
                // Example with restrict_number 10 and 12 stored records: 12 − 10 + 1 = 3, so
                // entries 0, 1 and 2 are deleted, leaving 9, and the insert brings the count back
                // to 10; with 9 stored records nothing is deleted.
                record_number -= restrict_number;
                record_number++;
                for (int i = 0; i < record_number; i++)
                    deleteSD16TablexData(table_num, struct_datas[i].MAC_Address, struct_datas[i].DateTime);
            }

            // The insert runs whether or not the deletions succeeded, and its code is what the
            // caller receives.
            ret = addSD16TablexData(table_num, struct_data);

            return ret;
        }

        /// <summary>
        /// 根據相關參數刪除SD16quire設備的數據, 只有根據主鍵才能刪除
        /// 若批次刪除資料, 則可以不使用主鍵進行參數的傳遞
        /// 但同時必須指定: mac, ...
        /// </summary>
        /// <param name="mac">MAC地址</param>
        /// <returns>返回被刪除的記錄數</returns>
        public int deleteSD16TablexData(int table_num, string mac)
        {
            // Deletes every record of one device from sd16_<table_num>_table and returns how many
            // were removed; a null or empty mac deletes nothing and returns 0.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (mac != null && mac != "")
            {
                string select_command = "delete from sd16_" + table_num.ToString() + "_table where mac = @MAC";

                MySqlCommand command = new MySqlCommand(select_command, DatabaseConnection);
                command.Parameters.AddWithValue("@MAC", mac);

                try
                {
                    // A failed delete also returns 0, the same value as a device with no rows.
                    ret = command.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// 根據相關參數刪除SD16quire設備的數據, 只有根據主鍵才能刪除
        /// 若批次刪除資料, 則可以不使用主鍵進行參數的傳遞
        /// 但同時必須指定: mac, ...
        /// </summary>
        /// <param name="mac">MAC地址</param>
        /// <param name="datatime">DateTime</param>
        /// <returns>返回被刪除的記錄數</returns>
        public int deleteSD16TablexData(int table_num, string mac, DateTime datatime)
        {
            // Deletes the single record keyed by mac and datatime; at most one row can match
            // because (mac, date_time) is the primary key.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (mac != null && mac != "")
            {
                string select_command = "delete from sd16_" + table_num.ToString() + "_table where mac = @MAC" +
                    " and date_time = @DateTime";

                MySqlCommand command = new MySqlCommand(select_command, DatabaseConnection);
                command.Parameters.AddWithValue("@MAC", mac);
                // The time is compared as text in whole seconds, so a datatime that carries
                // milliseconds still matches the row addSD16TablexData stored for that second.
                command.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    ret = command.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// 根據設備的MAC和日期時間刪除超過這個日期時間的記錄釋放日誌數據中多餘的記錄
        /// </summary>
        /// <param name="mac">MAC地址</param>
        /// <param name="datatime">DateTime</param>
        /// <returns>操作執行的返回碼</returns>
        public int deleteSD16TablexData(int table_num, DateTime datatime, string mac)
        {
            // The parameter order (time, then mac) is what separates this overload from the one
            // above; it removes all of the device's records strictly older than datatime, so a
            // record at exactly that second is kept.
            int ret = 0;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (mac != null && mac != "")
            {
                string select_command = "delete from sd16_" + table_num.ToString() + "_table" +
                    " where date_time < @DateTime" +
                    " and mac = @MAC";

                MySqlCommand command = new MySqlCommand(select_command, DatabaseConnection);
                command.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                command.Parameters.AddWithValue("@MAC", mac);

                try
                {
                    ret = command.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    ret = 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// 根據相關參數讀取相應的資料
        /// </summary>
        /// <param name="mac">MAC地址</param>
        /// <param name="struct_class_list">SD16TablexClass結構列表</param>
        /// <returns>操作執行的返回碼</returns>
        public int querySD16TablexData(int table_num, string mac, ref List<SD16TablexClass> struct_class_list)
        {
            // Appends the records of one device to struct_class_list and returns how many were
            // added; a null mac runs no query and returns 0, while an empty mac is queried like
            // any other value.
            int ret = 0;

            SD16TablexClass struct_class = null;

            if (DatabaseConnection == null)
                return ret;
            else
                if (DatabaseConnection.State == ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return ret;
            }

            if (mac != null)
            {
                string select_command = "select ";
                select_command += "mac, date_time, version, state, temperature, humidity, event1, event2";

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", zone_description_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", voltage_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", current_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", power_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", fai_state_" + (i + 1).ToString();
                }

                for (int i = 0; i < 16; i++)
                {
                    select_command += ", zone_status_" + (i + 1).ToString();
                }

                // Ordering by date_time ascending puts the oldest record first in the list.
                select_command += " from sd16_" + table_num.ToString() + "_table where mac = @MAC order by date_time ASC";

                MySqlCommand command = new MySqlCommand(select_command, DatabaseConnection);
                command.Parameters.AddWithValue("@MAC", mac);
                // 20181218 修正索引值錯誤
                int j = 0;   // 避免在邏輯執行的時候出現不在要求範圍內的情況
                try
                {
                    MySqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        struct_class = new SD16TablexClass();
                        struct_class.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);  // 20171028 用於在部分的MyQSL版本中實現數據庫兼容性問題
                        struct_class.DateTime = reader.GetDateTime(1);
                        struct_class.Version = reader.GetString(2);
                        struct_class.State = reader.GetString(3);
                        struct_class.Temperature = reader.GetString(4);
                        struct_class.Humidity = reader.GetString(5);
                        struct_class.Event[0] = reader.GetString(6);
                        struct_class.Event[1] = reader.GetString(7);
                        // j tracks the column index across the six groups: ZoneDescription reads
                        // columns 8 to 23, Voltage 24 to 39, Current 40 to 55, Power 56 to 71,
                        // FAI_State 72 to 87 and ZoneStatus 88 to 103, the last of the 104
                        // selected columns.
                        j = 8;
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.ZoneDescription[i] = reader.GetString(j++);
                        }
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.Voltage[i] = reader.GetString(j++);
                        }
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.Current[i] = reader.GetString(j++);
                        }
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.Power[i] = reader.GetString(j++);
                        }
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.FAI_State[i] = reader.GetString(j++);
                        }
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class.ZoneStatus[i] = reader.GetString(j++);
                        }
                        // Each row gets its own SD16TablexClass, and the code relies on a new
                        // instance already having the Event and zone arrays that are written by
                        // index above.
                        struct_class_list.Add(struct_class);
                        ret++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // Records appended before the error stay in the list, although the return
                    // value becomes 0.
                    ret = 0;
                }
            }
            return ret;
        }
    }

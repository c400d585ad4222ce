/*
 * Reads and writes three groups of MySQL tables over the shared DatabaseConnection:
 * group_manage_table rows, ldap_table server entries, and numbered sd16_N_table sample tables,
 * plus a general truncate. Each method first checks the connection. A null connection returns the
 * failure value at once; a closed one is also closed, set to null and reported the same way.
 * Values are bound as named parameters, and each MySqlException goes to printfDatabaseErrorDiary
 * and becomes a return value instead of being rethrown. Int methods return row counts with 0 for
 * failure, while byte methods return status codes that differ per method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Data;
using MSMCommon.Model;

public partial class DatabaseOperationClass
{
    // group manage

    public int modifyGroupManage(string name, GroupManageClass datas)
    {
        // Returns the number of rows the update changed; 0 covers no connection, an empty name,
        // null datas, no matching row and a MySQL error alike.
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        // A closed connection is closed again and dropped, so this call and every later one on
        // this class stop at the null check above until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // name is the group's current name used to find the row, while datas carries all the new
        // values, so the same call can also rename the group.
        if (name != "" && datas != null)
        {
            // Every column, id included, is overwritten from datas, and @Name0 selects the row by
            // its old name; for example name "ops" with datas.Name "ops2" renames that row to
            // "ops2".
            string statment = "update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where name = @Name0";
            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            cmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
            // Name is bound as VarChar(10), and Description and User as VarChar(64); the other
            // group statements in this class use the same sizes.
            cmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
            cmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
            cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
            cmd.Parameters.Add("@Name0", MySqlDbType.VarChar, 10).Value = name;

            try
            {
                // ExecuteNonQuery yields the affected-row count, which is returned unchanged.
                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Same full-row update as the name overload, but the target row must match both its current id
    /// and its current user, and datas may change either of them.
    /// </summary>
    public int modifyGroupManage(int id, string user, GroupManageClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (datas != null)
        {
            string statment = "update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0 and user = @User0";
            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            cmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
            cmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
            cmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
            cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
            // @ID0 and @User0 hold the old key values, while @ID and @User hold the new ones from
            // datas.
            cmd.Parameters.Add("@ID0", MySqlDbType.Int32).Value = id;
            cmd.Parameters.Add("@User0", MySqlDbType.VarChar, 64).Value = user;

            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds one GroupManageClass per row of group_manage_table to datas_list without clearing it
    /// first, and returns how many rows this call added. The list must already exist because Add is
    /// called on it.
    /// </summary>
    public int queryGroupManage(ref List<GroupManageClass> datas_list)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        GroupManageClass struct_data = null;

        string statment = "select id, name, description, user from group_manage_table";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            // A MySQL connection serves one open reader at a time, so the Close after the loop
            // frees it for the next command.
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                struct_data = new GroupManageClass();

                struct_data.ID = reader.GetInt32(0);
                struct_data.Name = reader.GetString(1);
                struct_data.Description = reader.GetString(2);
                // Only the user column is tested for NULL. If it is NULL, User keeps whatever
                // value a new GroupManageClass gives it, while id, name and description are read
                // as non-null values.
                if (!reader.IsDBNull(3))
                    struct_data.User = reader.GetString(3);

                datas_list.Add(struct_data);
                // The count includes only the rows appended in this call, not rows already in the
                // list.
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            // Rows appended before the error remain in datas_list even though the returned count
            // drops to 0.
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Fills the caller's existing datas object, which must not be null, from rows that match both
    /// id and user. If several rows match, each one overwrites the previous values, so the last row
    /// wins and the return value counts all of them. With 0 rows, datas is left unchanged.
    /// </summary>
    public int queryGroupManage(int id, string user, ref GroupManageClass datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string statment = "select id, name, description, user from group_manage_table where id = @ID and user = @User";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        cmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;
        cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                datas.ID = reader.GetInt32(0);
                datas.Name = reader.GetString(1);
                datas.Description = reader.GetString(2);
                // A NULL user column leaves datas.User at whatever value it held before the call.
                if (!reader.IsDBNull(3))
                    datas.User = reader.GetString(3);
                
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Adds only the rows owned by the given user. It follows the same appending and counting rules
    /// as the unfiltered overload.
    /// </summary>
    public int queryGroupManage(string user, ref List<GroupManageClass> datas_list)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        GroupManageClass struct_data = null;

        string statment = "select id, name, description, user from group_manage_table where user = @User";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        cmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                struct_data = new GroupManageClass();

                struct_data.ID = reader.GetInt32(0);
                struct_data.Name = reader.GetString(1);
                struct_data.Description = reader.GetString(2);
                if (!reader.IsDBNull(3))
                    struct_data.User = reader.GetString(3);

                datas_list.Add(struct_data);
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Filters on one column chosen at run time: parameter names the column and value gives its
    /// comparison value as text.
    /// </summary>
    public int queryGroupManage(string parameter, string value, ref List<GroupManageClass> datas_list)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The column name is placed directly into the SQL text, so only these four literal names
        // are accepted. Any other string returns 0 before a command is built.
        if (!(parameter == "id" || parameter == "name" || parameter == "description" || parameter == "user"))
            return result;

        GroupManageClass struct_data = null;

        // For example, parameter "user" produces "... where user = @Value", and the value itself
        // is still bound as a parameter.
        string statment = "select id, name, description, user from group_manage_table where " + parameter + " = @Value";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        switch (parameter)
        {
            case "id":
                // The id column compares integers, so value must be a decimal number here.
                // int.Parse runs before the try block, so a non-numeric value reaches the caller
                // as a FormatException instead of a 0 result.
                cmd.Parameters.Add("@Value", MySqlDbType.Int32).Value = int.Parse(value);
                break;

            case "name":
                cmd.Parameters.Add("@Value", MySqlDbType.VarChar, 10).Value = value;
                break;

            case "description":
            case "user":
                cmd.Parameters.Add("@Value", MySqlDbType.VarChar, 64).Value = value;
                break;

            default:
                return result;
        }

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                struct_data = new GroupManageClass();

                struct_data.ID = reader.GetInt32(0);
                struct_data.Name = reader.GetString(1);
                struct_data.Description = reader.GetString(2);
                if (!reader.IsDBNull(3))
                    struct_data.User = reader.GetString(3);

                datas_list.Add(struct_data);
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 0;
        }
        return result;
    }

    // data table manipulation
    public byte truncateTable(string table_name)
    {
        // Status codes: 1 means no usable connection, 2 means an invalid name or a MySQL error,
        // and otherwise the value is the byte cast of the count ExecuteNonQuery reports.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The name is concatenated into the statement, so it must be a single identifier of
        // letters, digits, underscores or dollar signs, optionally preceded by a schema name and a
        // dot. For example, "db1.ldap_table" passes, while "ldap table" returns 2.
        if (string.IsNullOrEmpty(table_name) || !Regex.IsMatch(table_name, "^[A-Za-z0-9_$]+(\\.[A-Za-z0-9_$]+)?$"))
            return 2;

        string statment = "truncate table " + table_name;
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    // ldap table
    public byte createLDAP_Table()
    {
        // Returns 1 without a usable connection, 2 when MySQL rejects the statement (for instance
        // when ldap_table already exists), and otherwise the byte cast of the ExecuteNonQuery
        // count. isLDAP_Table reports whether the table is already there.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // server_name is the primary key, so each server appears at most once. port is stored as
        // text and tls as an int.
        string statment = "create table ldap_table(server_name varchar(128), port varchar(16), dcdc varchar(128), ou varchar(512), auth varchar(512), tls int, primary key(server_name))";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    public byte truncateLDAP_Table()
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The table name is fixed here, so this method skips the pattern check that truncateTable
        // applies to its argument.
        string statment = "truncate table ldap_table";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when ldap_table exists, 1 when it is absent or there is no usable connection, and
    /// 2 on a MySQL error.
    /// </summary>
    public byte isLDAP_Table()
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // In a LIKE pattern the underscore matches any single character, so 'ldap_table' could
        // also match other names. The exact string comparison below confirms the real table.
        string statment = "show tables like 'ldap_table'";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            // Only the first returned row is examined.
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    if (reader.GetString(0) == "ldap_table")
                        result = 0;
                }
            }
            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when exactly one row was inserted, 1 for no connection or null datas, 2 for any
    /// other affected count, and 3 on a MySQL error such as a duplicate server_name.
    /// </summary>
    public byte addLDAP(LDAP_Class datas)
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (datas != null)
        {
            // MySQL accepts VALUE as a synonym for VALUES in an insert.
            string statment = "insert into ldap_table (server_name, port, dcdc, ou, auth, tls) value(@ServerName,@Port,@DCDC,@OU,@Auth,@TLS)";
            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            // Parameter widths repeat the column sizes from createLDAP_Table: 128 for server_name
            // and dcdc, 16 for port, and 512 for ou and auth.
            cmd.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = datas.ServerName;
            cmd.Parameters.Add("@Port", MySqlDbType.VarChar, 16).Value = datas.Port;
            cmd.Parameters.Add("@DCDC", MySqlDbType.VarChar, 128).Value = datas.DCDC;
            cmd.Parameters.Add("@OU", MySqlDbType.VarChar, 512).Value = datas.OU;
            cmd.Parameters.Add("@Auth", MySqlDbType.VarChar, 512).Value = datas.Auth;
            cmd.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;

            try
            {
                if (cmd.ExecuteNonQuery() == 1)
                    result = 0;
                else
                    result = 2;
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 3;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the number of rows deleted, which is 0 or 1 because server_name is the primary key.
    /// An empty name, no connection and a MySQL error also return 0, so the count alone does not
    /// tell these cases apart.
    /// </summary>
    public int deleteLDAP(string server_name)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (server_name != "")
        {
            string statment = "delete from ldap_table where server_name = @ServerName";
            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            cmd.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = server_name;

            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 0;
            }
        }
        
        return result;
    }

    /// <summary>
    /// Rewrites every column of the row whose current server_name matches. datas.ServerName may
    /// differ, which renames the entry. A rename onto a server_name that already exists breaks the
    /// primary key, is logged, and returns 0.
    /// </summary>
    public int modifyLDAP(string server_name, LDAP_Class datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (server_name != "" && datas != null)
        {
            // @ServerName0 holds the old key that selects the row, while @ServerName holds the new
            // key written into it.
            string statment = "update ldap_table set server_name = @ServerName, port = @Port, dcdc = @DCDC, ou = @OU, auth = @Auth, tls = @TLS where server_name = @ServerName0";
            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            cmd.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = datas.ServerName;
            cmd.Parameters.Add("@Port", MySqlDbType.VarChar, 16).Value = datas.Port;
            cmd.Parameters.Add("@DCDC", MySqlDbType.VarChar, 128).Value = datas.DCDC;
            cmd.Parameters.Add("@OU", MySqlDbType.VarChar, 512).Value = datas.OU;
            cmd.Parameters.Add("@Auth", MySqlDbType.VarChar, 512).Value = datas.Auth;
            cmd.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;
            cmd.Parameters.Add("@ServerName0", MySqlDbType.VarChar, 128).Value = server_name;

            try
            {
                result = cmd.ExecuteNonQuery();
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds every ldap_table row to datas_list and returns how many this call added. No column is
    /// tested for NULL, so all six are expected to hold values.
    /// </summary>
    public int queryLDAP(ref List<LDAP_Class> datas_list)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        LDAP_Class struct_data = null;

        string statment = "select server_name, port, dcdc, ou, auth, tls from ldap_table";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                struct_data = new LDAP_Class();

                struct_data.ServerName = reader.GetString(0);
                struct_data.Port = reader.GetString(1);
                struct_data.DCDC = reader.GetString(2);
                struct_data.OU = reader.GetString(3);
                struct_data.Auth = reader.GetString(4);
                struct_data.TLS = reader.GetInt32(5);

                datas_list.Add(struct_data);
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Copies the matching row into the caller's datas, which must not be null. Because server_name
    /// is the primary key, at most one row matches, so the result is 1 when found and 0 otherwise,
    /// with datas unchanged in the 0 case.
    /// </summary>
    public int queryLDAP(string server_name, ref LDAP_Class datas)
    {
        int result = 0;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string statment = "select server_name, port, dcdc, ou, auth, tls from ldap_table where server_name = @ServerName";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        cmd.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = server_name;

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                datas.ServerName = reader.GetString(0);
                datas.Port = reader.GetString(1);
                datas.DCDC = reader.GetString(2);
                datas.OU = reader.GetString(3);
                datas.Auth = reader.GetString(4);
                datas.TLS = reader.GetInt32(5);
                
                result++;
            }

            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 0;
        }
        return result;
    }

    // sd16 table
    public byte createSD16TablexDataTable(int table_num)
    {
        // Creates the table named from table_num, for example 3 gives sd16_3_table. Codes: 1 for
        // no connection, 2 for a MySQL error such as an existing table, and otherwise the byte
        // cast of the ExecuteNonQuery count.
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Eight fixed columns come first, then six groups of 16 numbered columns, for 8 + 6 × 16 =
        // 104 columns in all. Every measured value is stored as text.
        string statment = "create table sd16_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
        statment += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";

        // Each loop appends suffixes 1 to 16, for example zone_description_1 through
        // zone_description_16. addSD16TablexData must emit the same names in the same order.
        for (int i = 0; i < 16; i++)
            statment += ", zone_description_" + (i + 1).ToString() + " varchar(16)";
        
        for (int i = 0; i < 16; i++)
            statment += ", voltage_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 16; i++)
            statment += ", current_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 16; i++)
            statment += ", power_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 16; i++)
            statment += ", fai_state_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 16; i++)
            statment += ", zone_status_" + (i + 1).ToString() + " varchar(16)";

        // The key (mac, date_time) allows only one row per device for each stored timestamp.
        statment += ", primary key(mac, date_time))";

        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            result = (byte)cmd.ExecuteNonQuery();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when sd16_N_table exists, 1 when it is absent or there is no usable connection,
    /// and 2 on a MySQL error.
    /// </summary>
    public byte isSD16TablexDataTable(int table_num)
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;
        
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        string statment = "show tables like 'sd16_" + table_num.ToString() + "_table'";
        MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

        try
        {
            MySqlDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                if (!reader.IsDBNull(0))
                {
                    // The underscores in the LIKE pattern match any character, so this exact
                    // comparison is what confirms the table; for table_num 7 it expects
                    // "sd16_7_table".
                    if (reader.GetString(0) == "sd16_" + table_num.ToString() + "_table")
                        result = 0;
                }
            }
            reader.Close();
        }
        catch (MySqlException me)
        {
            printfDatabaseErrorDiary(me.ToString());
            result = 2;
        }
        return result;
    }

    /// <summary>
    /// Inserts one sample into sd16_N_table. Codes: 0 when one row was inserted, 1 for no
    /// connection or null data, 2 for any other affected count, and 3 for a MySQL error such as a
    /// missing table or a duplicate (mac, date_time).
    /// </summary>
    public byte addSD16TablexData(int table_num, SD16TablexClass struct_data)
    {
        byte result = 1;

        if (DatabaseConnection == null)
            return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (struct_data != null)
        {
            // The column list is built by the same loops as in createSD16TablexDataTable, so its
            // 104 names follow the table's column order.
            string statment = "insert into sd16_" + table_num.ToString() + "_table ";
            statment += "(";
            statment += "mac, date_time, version, state, temperature, humidity, event1, event2";
            for (int i = 0; i < 16; i++)
                statment += ", zone_description_" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ", voltage_" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ", current_" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ", power_" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ", fai_state_" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ", zone_status_" + (i + 1).ToString();
            statment += ")";

            // Placeholders are named differently from the columns, for example @Voltage1 for
            // voltage_1, and only their positions tie the two lists together, 104 entries each.
            statment += " value(";
            statment += "@MAC";
            statment += ",@DateTime";
            statment += ",@Version";
            statment += ",@State";
            statment += ",@Temperature";
            statment += ",@Humidity";
            statment += ",@Event1";
            statment += ",@Event2";
            for (int i = 0; i < 16; i++)
                statment += ",@ZoneDescription" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ",@Voltage" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ",@Current" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ",@Power" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ",@FAI_State" + (i + 1).ToString();
            for (int i = 0; i < 16; i++)
                statment += ",@ZoneStatus" + (i + 1).ToString();
            statment += ")";

            MySqlCommand cmd = new MySqlCommand(statment, DatabaseConnection);

            // Prefixing with "" converts each value to a string and turns a null into an empty
            // string, matching the varchar columns.
            cmd.Parameters.AddWithValue("@MAC", "" + struct_data.MAC_Address);
            // The timestamp is sent as text in MySQL datetime layout, which drops fractional
            // seconds. Two samples from the same MAC within one second therefore share a key, and
            // the second insert returns 3.
            cmd.Parameters.AddWithValue("@DateTime", struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@Version", "" + struct_data.Version);
            cmd.Parameters.AddWithValue("@State", "" + struct_data.State);
            cmd.Parameters.AddWithValue("@Temperature", "" + struct_data.Temperature);
            cmd.Parameters.AddWithValue("@Humidity", "" + struct_data.Humidity);
            // Event must hold at least two entries and every per-zone array at least 16. Otherwise
            // indexing throws here, before the try block, so the exception reaches the caller.
            cmd.Parameters.AddWithValue("@Event1", "" + struct_data.Event[0]);
            cmd.Parameters.AddWithValue("@Event2", "" + struct_data.Event[1]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@ZoneDescription" + (i + 1).ToString(), "" + struct_data.ZoneDescription[i]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@Voltage" + (i + 1).ToString(), "" + struct_data.Voltage[i]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@Current" + (i + 1).ToString(), "" + struct_data.Current[i]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@Power" + (i + 1).ToString(), "" + struct_data.Power[i]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@FAI_State" + (i + 1).ToString(), "" + struct_data.FAI_State[i]);
            for (int i = 0; i < 16; i++)
                cmd.Parameters.AddWithValue("@ZoneStatus" + (i + 1).ToString(), "" + struct_data.ZoneStatus[i]);

            try
            {
                // The insert names one row, so any affected count other than 1 is reported as 2.
                if (cmd.ExecuteNonQuery() == 1)
                    result = 0;
                else
                    result = 2;
            }
            catch (MySqlException me)
            {
                printfDatabaseErrorDiary(me.ToString());
                result = 3;
            }
        }

        return result;
    }
}

/*
 * Runs MySQL statements over the shared DatabaseConnection field: it reads and updates user
 * registration rows, creates, fills, clears and reads the email settings and range time tables,
 * and adds, drops and describes columns, keys and whole tables. Every instance method starts with
 * the same guard on the field. A null field returns the method's failure value. A field found in
 * the Closed state is closed and set to null, so each later call on this object stops at the null
 * check until the field is assigned again. Only MySqlException is caught; it is logged through
 * printfDatabaseErrorDiary and turned into a return code, and other exceptions reach the caller.
 * The byte methods and the schema methods use 0 for success, while the query, modify and
 * delete-data methods return a count, or 1 for success and 0 for failure.
 */
using System;
using System.Web;
using System.Net;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
	/// <summary>
	/// Rewrites all five columns of the row whose user name equals user_name. The new UserName in
	/// the data can differ from user_name, so a rename takes one call. The binary comparison makes
	/// the match byte-exact, so names that differ only in case count as different. Returns the
	/// affected row count reported by the server, or 0 when either argument is null, when there is
	/// no connection or after a database error.
	/// </summary>
	public int modifyNL4UserRegisterData(string user_name, NL4UserRegisterClass nl4_user_register_struct_data)
    {
        int modify_result = 0;

        if (DatabaseConnection == null)
            return (modify_result);

        // A connection that has dropped to Closed is discarded here, not reopened. From then on
        // the field is null, and this and every other method returns its failure value at the null
        // check until the field is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (modify_result);
        }

        if ((user_name != null) && (nl4_user_register_struct_data != null))
        {
            try
            {
                // @UserName0 holds the name used to find the row and @UserName holds the value to
                // store; both are needed because the row may be renamed by the same statement.
                MySqlCommand command_statement = new MySqlCommand("update nl4_user_register_table set mac = @MAC_Address, user_name = @UserName, password = @Password, verify_password = @VerifyPassword, authorization = @Authorization where binary user_name = @UserName0", DatabaseConnection);
                command_statement.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
                command_statement.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
                command_statement.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
                command_statement.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
                command_statement.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
                command_statement.Parameters.Add("@UserName0", MySqlDbType.VarChar, 50).Value = user_name;

                modify_result = command_statement.ExecuteNonQuery();
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                // The count is reset to 0, so a failed update returns the same value as one that
                // matched no row.
                modify_result = 0;
            }
        }

        return (modify_result);
    }

    /// <summary>
    /// Fills the caller's object from the first row whose user name matches user_name byte for
    /// byte, and returns 1 when a row was read or 0 otherwise. The object passed in must already
    /// exist, since its properties are set in place; when no row matches it is left untouched. A
    /// null user_name skips the query and returns 0.
    /// </summary>
    public int queryNL4UserRegisterData(string user_name, ref NL4UserRegisterClass nl4_user_register_struct_data)
    {
        int query_result = 0;

        if (DatabaseConnection == null)
            return (query_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (query_result);
        }

        if (user_name != null)
        {
            try
            {
                MySqlCommand command_statement = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);
                command_statement.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;

                using MySqlDataReader command_reader = command_statement.ExecuteReader();
                if (command_reader.Read())
                {
                    // Unlike the by-MAC overload there is no IsDBNull check here, so these five
                    // columns are expected to be non-null for rows read this way; a NULL throws,
                    // and the reader is closed all the same.
                    nl4_user_register_struct_data.MAC_Address = command_reader.GetString(0);
                    nl4_user_register_struct_data.UserName = command_reader.GetString(1);
                    nl4_user_register_struct_data.Password = command_reader.GetString(2);
                    nl4_user_register_struct_data.VerifyPassword = command_reader.GetString(3);
                    nl4_user_register_struct_data.Authorization = command_reader.GetString(4);

                    query_result++;
                }
                // A MySqlConnection allows only one open reader at a time, so ending the reader
                // here frees the shared connection for the next command; the using declaration
                // disposes it again at the end of the try block.
                command_reader.Close();
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                query_result = 0;
            }
        }

        return (query_result);
    }

    /// <summary>
    /// Appends one object per row of the whole registration table to the caller's list and returns
    /// how many were appended. The list is not cleared first, so earlier entries stay ahead of the
    /// new ones, and it must not be null. If a database error occurs partway, the rows already
    /// appended stay in the list even though the method returns 0.
    /// </summary>
    public int queryNL4UserRegisterData(ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        int query_result = 0;

        NL4UserRegisterClass nl4_user_register_struct_data = null;

        if (DatabaseConnection == null)
            return (query_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (query_result);
        }

        MySqlCommand command_statement = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table", DatabaseConnection);

        try
        {
            MySqlDataReader command_reader = command_statement.ExecuteReader();
            while (command_reader.Read())
            {
                // A new object is needed for each row because the list stores references; reusing
                // one object would leave every entry showing the last row.
                nl4_user_register_struct_data = new NL4UserRegisterClass();

                nl4_user_register_struct_data.MAC_Address = command_reader.IsDBNull(0) ? null : command_reader.GetString(0);
                nl4_user_register_struct_data.UserName = command_reader.IsDBNull(1) ? null : command_reader.GetString(1);
                nl4_user_register_struct_data.Password = command_reader.IsDBNull(2) ? null : command_reader.GetString(2);
                nl4_user_register_struct_data.VerifyPassword = command_reader.IsDBNull(3) ? null : command_reader.GetString(3);
                nl4_user_register_struct_data.Authorization = command_reader.IsDBNull(4) ? null : command_reader.GetString(4);

                nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);

                query_result++;
            }
            command_reader.Close();
        }
        catch (MySqlException SQLException)
        {
            printfDatabaseErrorDiary(SQLException.ToString());

            query_result = 0;
        }

        return (query_result);
    }

    /// <summary>
    /// Appends every row whose mac equals the given value and returns the number appended. The
    /// comparison follows the column's collation, not the byte-exact match of the user-name
    /// lookups. A NULL column leaves the property at whatever the NL4UserRegisterClass constructor
    /// set, not null as in the overload that reads all rows. A null mac returns 0 without querying,
    /// and entries appended before a database error stay in the list.
    /// </summary>
    public int queryNL4UserRegisterData(string mac, ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        int query_result = 0;

        NL4UserRegisterClass nl4_user_register_struct_data = null;

        if (DatabaseConnection == null)
            return (query_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (query_result);
        }

        if (mac != null)
        {
            try
            {
                MySqlCommand command_statement = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where mac = @MAC", DatabaseConnection);
                command_statement.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

                MySqlDataReader command_reader = command_statement.ExecuteReader();
                while (command_reader.Read())
                {
                    nl4_user_register_struct_data = new NL4UserRegisterClass();

                    if (!command_reader.IsDBNull(0))
                        nl4_user_register_struct_data.MAC_Address = command_reader.GetString(0);

                    if (!command_reader.IsDBNull(1))
                        nl4_user_register_struct_data.UserName = command_reader.GetString(1);

                    if (!command_reader.IsDBNull(2))
                        nl4_user_register_struct_data.Password = command_reader.GetString(2);

                    if (!command_reader.IsDBNull(3))
                        nl4_user_register_struct_data.VerifyPassword = command_reader.GetString(3);

                    if (!command_reader.IsDBNull(4))
                        nl4_user_register_struct_data.Authorization = command_reader.GetString(4);

                    nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);

                    query_result++;
                }
                command_reader.Close();
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                query_result = 0;
            }
        }

        return (query_result);
    }

    /// <summary>
    /// Creates the eleven-column email settings table with every column stored as text, including
    /// port and period. Returns 1 with no connection and 2 on a database error, such as a table
    /// that already exists. On success the result is the create statement's affected-row count cast
    /// to byte; the server reports 0 for a table creation, so 0 means created. Checking
    /// isEmailSettingTable first keeps a call off the error path.
    /// </summary>
    public byte createEmailSettingTable()
    {
        byte create_result = 1;

        if (DatabaseConnection == null)
            return (create_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (create_result);
        }

        MySqlCommand command_statement = new MySqlCommand("create table email_setting_table(send_smtp_server varchar(50), send_email varchar(50), send_email_password varchar(512), tls varchar(20), smtp_port varchar(20), authentication varchar(20), send_period varchar(20), receive_email_address1 varchar(50), receive_email_address2 varchar(50), receive_email_address3 varchar(50), receive_email_address4 varchar(50))", DatabaseConnection);
        
		try
		{
			create_result = (byte)command_statement.ExecuteNonQuery();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			create_result = 2;
		}

        return (create_result);
    }

    /// <summary>
    /// Returns 0 when the table exists, 1 when it does not or there is no connection, and 2 on a
    /// database error.
    /// </summary>
    public byte isEmailSettingTable()
    {
        byte select_table_name_result = 1;

        if (DatabaseConnection == null)
            return (select_table_name_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (select_table_name_result);
        }

        MySqlCommand command_statement = new MySqlCommand("show tables like 'email_setting_table'", DatabaseConnection);

        try
        {
            MySqlDataReader command_reader = command_statement.ExecuteReader();

            // In a LIKE pattern the underscore matches any single character, so a table named
            // emailXsetting_table would also be listed. The exact string comparison below keeps
            // such a name from counting. Only the first returned row is checked.
            if (command_reader.Read())
            {
                if (!command_reader.IsDBNull(0))
                {
                    if (command_reader.GetString(0) == "email_setting_table")
                        select_table_name_result = 0;
                }
            }
            command_reader.Close();
        }
        catch (MySqlException SQLException)
        {
            printfDatabaseErrorDiary(SQLException.ToString());

            select_table_name_result = 2;
        }

        return (select_table_name_result);
    }

    /// <summary>
    /// Inserts one settings row from the given object, with every field bound as a parameter.
    /// Returns 0 when exactly one row was inserted, 1 with no connection or null data, 2 when the
    /// server reports another row count and 3 on a database error. Earlier rows are not removed and
    /// queryEmailSettingData reads only one row, so replacing the settings takes
    /// deleteEmailSettingData before this call, or a reader may still see an older row.
    /// </summary>
    public byte addEmailSettingData(EmailSettingsClass email_setting_struct_data)
    {
        byte add_result = 1;

        if (DatabaseConnection == null)
            return (add_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (add_result);
        }

        if (email_setting_struct_data != null)
        {
            // MySQL accepts value as a synonym for values, so this single-row insert form is
            // valid.
            MySqlCommand command_statement = new MySqlCommand("insert into `email_setting_table` (`send_smtp_server`, `send_email`, `send_email_password`, `tls`, `smtp_port`, `authentication`, `send_period`, `receive_email_address1`, `receive_email_address2`, `receive_email_address3`, `receive_email_address4`) value(@SenderSMTP_Server, @SenderEmail, @SenderEmailPassword, @TLS, @SMTP_Port, @Authentication, @SendPeriod, @ReceiveEmailAddress1, @ReceiveEmailAddress2, @ReceiveEmailAddress3, @ReceiveEmailAddress4)", DatabaseConnection);

            try
            {
                command_statement.Parameters.Add("@SenderSMTP_Server", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.SenderSMTP_Server;
                command_statement.Parameters.Add("@SenderEmail", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.SenderEmail;
                command_statement.Parameters.Add("@SenderEmailPassword", MySqlDbType.VarChar, 512).Value = email_setting_struct_data.SenderEmailPassword;
                command_statement.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.TLS;
                command_statement.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.SMTP_Port;
                command_statement.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.Authentication;
                command_statement.Parameters.Add("@SendPeriod", MySqlDbType.VarChar, 20).Value = email_setting_struct_data.SendPeriod;
                command_statement.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress1;
                command_statement.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress2;
                command_statement.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress3;
                command_statement.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = email_setting_struct_data.ReceiveEmailAddress4;

                if (command_statement.ExecuteNonQuery() == 1)
                    add_result = 0;
                else
                    add_result = 2;
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                add_result = 3;
            }
        }

        return (add_result);
    }

    /// <summary>
    /// Empties the whole settings table with truncate. Returns 1 on success and 0 with no
    /// connection or on a database error, the opposite sense of the 0-means-success codes of the
    /// create and add methods.
    /// </summary>
    public int deleteEmailSettingData()
    {
        int delete_result = 0;

        if (DatabaseConnection == null)
            return (delete_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (delete_result);
        }

        MySqlCommand command_statement = new MySqlCommand("truncate table email_setting_table", DatabaseConnection);
        try
        {
            // The statement's own row count is ignored; success is judged only by the absence of
            // an exception.
            command_statement.ExecuteNonQuery();

            delete_result = 1;
        }
        catch (MySqlException SQLException)
        {
            printfDatabaseErrorDiary(SQLException.ToString());

            delete_result = 0;
        }

        return (delete_result);
    }

    /// <summary>
    /// Reads only the first settings row. Returns 1 if a row was found and 0 for an empty table, no
    /// connection or an error. A NULL column is read as null.
    /// </summary>
    public int queryEmailSettingData(ref EmailSettingsClass email_setting_struct_data)
    {
        int query_result = 0;

        if (DatabaseConnection == null)
            return (query_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (query_result);
        }

        // The object passed in must exist, because its properties are assigned in place; on an
        // empty table it is left as it was.
        MySqlCommand command_statement = new MySqlCommand("select send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, send_period, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from email_setting_table", DatabaseConnection);

        try
        {
            MySqlDataReader command_reader = command_statement.ExecuteReader();
            // The query has no order by, so when several rows exist, the one read is whichever the
            // server returns first.
            if (command_reader.Read())
            {
                email_setting_struct_data.SenderSMTP_Server = command_reader.IsDBNull(0) ? null : command_reader.GetString(0);
                email_setting_struct_data.SenderEmail = command_reader.IsDBNull(1) ? null : command_reader.GetString(1);
                email_setting_struct_data.SenderEmailPassword = command_reader.IsDBNull(2) ? null : command_reader.GetString(2);

                email_setting_struct_data.TLS = command_reader.IsDBNull(3) ? null : command_reader.GetString(3);
                email_setting_struct_data.SMTP_Port = command_reader.IsDBNull(4) ? null : command_reader.GetString(4);
                email_setting_struct_data.Authentication = command_reader.IsDBNull(5) ? null : command_reader.GetString(5);

                email_setting_struct_data.SendPeriod = command_reader.IsDBNull(6) ? null : command_reader.GetString(6);

                email_setting_struct_data.ReceiveEmailAddress1 = command_reader.IsDBNull(7) ? null : command_reader.GetString(7);
                email_setting_struct_data.ReceiveEmailAddress2 = command_reader.IsDBNull(8) ? null : command_reader.GetString(8);
                email_setting_struct_data.ReceiveEmailAddress3 = command_reader.IsDBNull(9) ? null : command_reader.GetString(9);
                email_setting_struct_data.ReceiveEmailAddress4 = command_reader.IsDBNull(10) ? null : command_reader.GetString(10);

                query_result++;
            }
            command_reader.Close();
        }
        catch (MySqlException SQLException)
        {
            printfDatabaseErrorDiary(SQLException.ToString());

            query_result = 0;
        }

        return (query_result);
    }

    /// <summary>
    /// Adds one column by splicing the three strings into an alter table statement. For example,
    /// table_name t, field_name note and field_type varchar(50) give alter table t add column note
    /// varchar(50). Returns 0 on success, 1 with no connection and 2 on a database error.
    /// </summary>
    public int addTableFieldTypeInformation(string table_name, string field_name, string field_type)
	{
		if (DatabaseConnection == null)
			return (1);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (1);
		}

		MySqlCommand command_statement = new MySqlCommand("alter table " + table_name + " add column " + field_name + " " + field_type, DatabaseConnection);

		try
		{
			// The statement returns no rows, but it still runs through a reader. Closing the
			// reader at once releases the connection, because a MySqlConnection allows one open
			// reader at a time.
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			return (2);
		}

		return (0);
	}

	/// <summary>
	/// Adds the column, then makes key_field the primary key in a second alter statement. MySQL
	/// commits each schema change on its own, so a return of 3 means the column was added but the
	/// key was not. A return of 2 means the column step failed and the key was never tried.
	/// Example: t, id, int and key_field id give alter table t add column id int, then alter table
	/// t add primary key(id).
	/// </summary>
	public int addTableFieldTypeInformation(string table_name, string field_name, string field_type, string key_field)
	{
		if (DatabaseConnection == null)
			return (1);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (1);
		}

		MySqlCommand command_statement = new MySqlCommand("alter table " + table_name + " add column " + field_name + " " + field_type, DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			return (2);
		}

		command_statement = new MySqlCommand("alter table " + table_name + " add primary key(" + key_field + ")", DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			return (3);
		}

		return (0);
	}

	/// <summary>
	/// Makes key_field the table's primary key. key_field goes inside the parentheses as written,
	/// so a list such as a, b gives a composite key. Returns 0 on success, 1 with no connection and
	/// 2 on a database error, which includes a table that already has a primary key.
	/// </summary>
	public int addTableFieldPrimaryKeyInformation(string table_name, string key_field)
	{
		if (DatabaseConnection == null)
			return (1);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (1);
		}

		MySqlCommand command_statement = new MySqlCommand("alter table " + table_name + " add primary key(" + key_field + ")", DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			return (2);
		}

		return (0);
	}

	/// <summary>
	/// Drops field_name from the table. A null or empty table_name skips the statement and still
	/// returns 0, the same value as a successful drop. A database error returns 1, the same value
	/// as no connection.
	/// </summary>
	public int deleteTableFieldTypeInformation(string table_name, string field_name)
	{
		if (DatabaseConnection == null)
			return (1);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (1);
		}

		if ((table_name != null) && (table_name != ""))
		{
			MySqlCommand command_statement = new MySqlCommand("alter table " + table_name + " drop column " + field_name, DatabaseConnection);

			try
			{
				command_statement.ExecuteNonQuery();
			}
			catch (MySqlException SQLException)
			{
                printfDatabaseErrorDiary(SQLException.ToString());

				return (1);
			}
		}

		return (0);
	}

    /// <summary>
    /// Removes the table's primary key and keeps its columns. Returns 0 on success and 1 both with
    /// no connection and on a database error, such as a table without a primary key.
    /// </summary>
    public int deleteTableFieldPrimaryKeyInformation(string table_name)
    {
        if (DatabaseConnection == null)
            return (1);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (1);
        }

        MySqlCommand command_statement = new MySqlCommand("alter table " + table_name + " drop primary key", DatabaseConnection);

        try
        {
            MySqlDataReader command_reader = command_statement.ExecuteReader();

            command_reader.Close();
        }
        catch (MySqlException SQLException)
        {
            printfDatabaseErrorDiary(SQLException.ToString());

            return (1);
        }

        return (0);
    }

    /// <summary>
    /// Drops the whole table with its data. Returns 0 on success and 1 with no connection or on a
    /// database error, such as a missing table.
    /// </summary>
    public int deleteTable(string table_name)
	{
		if (DatabaseConnection == null)
			return (1);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (1);
		}

		MySqlCommand command_statement = new MySqlCommand("drop table " + table_name, DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			return (1);
		}

		return (0);
	}

    /// <summary>
    /// Runs desc on the table and appends one entry per column, returning how many were appended.
    /// desc gives six values per row (name, type, null flag, key, default and extra), copied in
    /// that order into the six properties. For example, a primary-key column gives FieldNullFlag NO
    /// and FieldKeyStatus PRI. The list is not cleared, must not be null, and keeps entries added
    /// before a database error even though the result is then 0.
    /// </summary>
    public int queryTableFieldTypeInformation(string table_name, ref List<TableFieldTypeClass> table_field_type_list)
	{
		int query_result = 0;

		if (DatabaseConnection == null)
			return (query_result);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (query_result);
		}

		MySqlCommand command_statement = new MySqlCommand("desc " + table_name, DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();
			while (command_reader.Read())
			{
				TableFieldTypeClass table_field_type = new TableFieldTypeClass();

                if (!command_reader.IsDBNull(0))
				    table_field_type.FieldName = command_reader.GetString(0);

                if (!command_reader.IsDBNull(1))
                    table_field_type.FieldType = command_reader.GetString(1);

                if (!command_reader.IsDBNull(2))
				    table_field_type.FieldNullFlag = command_reader.GetString(2);

                if (!command_reader.IsDBNull(3))
                    table_field_type.FieldKeyStatus = command_reader.GetString(3);

                // Default and extra are often NULL; a NULL leaves the property as the constructor
                // set it instead of null.
                if (!command_reader.IsDBNull(4))
				    table_field_type.FieldDefaultValue = command_reader.GetString(4);

                if (!command_reader.IsDBNull(5))
				    table_field_type.FiledOtherInformation = command_reader.GetString(5);

				table_field_type_list.Add(table_field_type);

				query_result++;
			}
			
			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			query_result = 0;
		}

		return (query_result);
	}

	/// <summary>
	/// Compares field_type_name with the first desc value of each row, which holds the column's
	/// name, using an exact, case-sensitive string comparison. Returns true on the first match and
	/// false when no column matches, when there is no connection or after a logged database error.
	/// </summary>
	public bool isTableFieldType(string table_name, string field_type_name)
	{
		if (DatabaseConnection == null)
			return (false);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (false);
		}

		MySqlCommand command_statement = new MySqlCommand("desc " + table_name, DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();
			while (command_reader.Read())
			{
				if (!command_reader.IsDBNull(0))
				{
					if (command_reader.GetString(0) == field_type_name)
					{
						// The reader is closed before the early return so the shared connection is
						// not left with an open reader.
						command_reader.Close();
						return (true);
					}
				}
			}

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());
		}

		return (false);
	}

	/// <summary>
	/// Reads the server version into mysql_version and returns 1, or returns 0 with no connection
	/// or on a database error. A null mysql_version skips the query and still returns 1 with the
	/// value left null, so a caller must pass a non-null string to get a result. A NULL version
	/// from the server leaves the passed value unchanged.
	/// </summary>
	public int queryMySQLVersion(ref string mysql_version)
	{
		if (DatabaseConnection == null)
			return (0);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (0);
		}

		if (mysql_version != null)
		{
			MySqlCommand command_statement = new MySqlCommand("select version()", DatabaseConnection);

			try
			{
				MySqlDataReader command_reader = command_statement.ExecuteReader();
				if (command_reader.Read())
				{
					if (!command_reader.IsDBNull(0))
						mysql_version = command_reader.GetString(0);
				}

				command_reader.Close();
			}
			catch (MySqlException SQLException)
			{
                printfDatabaseErrorDiary(SQLException.ToString());

				return (0);
			}
		}

		return (1);
	}

	/// <summary>
	/// Looks for server keys under HKEY_LOCAL_MACHINE from the newest listed version down and stops
	/// at the first one found. Any exception, such as denied registry access, yields false. No
	/// database connection is needed, so this can run before connecting.
	/// </summary>
	public static bool isMySQL()
	{
		bool isMySQL_query = false;
		Microsoft.Win32.RegistryKey RegistryKey_local_machine = null;
        Microsoft.Win32.RegistryKey RegistryKey_SubKey = null;

		try
		{
			RegistryKey_local_machine = Microsoft.Win32.Registry.LocalMachine;

			// The sub key starts null, so this first test always runs. Each later test runs only
			// while no earlier key has been found, which sets the search order.
			if (RegistryKey_SubKey == null)
			{
				string key_MySQL_5_6 = "SOFTWARE\\MySQL AB\\MySQL Server 5.6";

				RegistryKey_SubKey = RegistryKey_local_machine.OpenSubKey(key_MySQL_5_6);
			}

			if (RegistryKey_SubKey == null)
			{
				string key_MySQL_5_5 = "SOFTWARE\\MySQL AB\\MySQL Server 5.5";

				RegistryKey_SubKey = RegistryKey_local_machine.OpenSubKey(key_MySQL_5_5);
			}

			if (RegistryKey_SubKey == null)
			{
				string key_MySQL_5_4 = "SOFTWARE\\MySQL AB\\MySQL Server 5.4";

				RegistryKey_SubKey = RegistryKey_local_machine.OpenSubKey(key_MySQL_5_4);
			}

			if (RegistryKey_SubKey == null)
			{
				string key_MySQL_5_1 = "SOFTWARE\\MySQL AB\\MySQL Server 5.1";

				RegistryKey_SubKey = RegistryKey_local_machine.OpenSubKey(key_MySQL_5_1);
			}

			if (RegistryKey_SubKey == null)
			{
				string key_MySQL_5_0 = "SOFTWARE\\MySQL AB\\MySQL Server 5.0";

				RegistryKey_SubKey = RegistryKey_local_machine.OpenSubKey(key_MySQL_5_0);
			}

			// Only the key's presence matters; none of its values are read.
			if (RegistryKey_SubKey != null)
			{
				isMySQL_query = true;
			}
		}
		catch (System.Exception)
		{
		}
    
		return (isMySQL_query);
	}

    /// <summary>
    /// Creates the three-column range time table, with start and end stored as text and the sound
    /// flag as an int. The codes match createEmailSettingTable: 1 with no connection, 2 on a
    /// database error such as an existing table, and otherwise the create statement's row count as
    /// a byte, which is 0 on success.
    /// </summary>
    public byte createRangeTimeTable()
    {
        byte create_result = 1;

        if (DatabaseConnection == null)
            return (create_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (create_result);
        }

        if (DatabaseConnection != null)
        {
            MySqlCommand command_statement = new MySqlCommand("create table range_time_table(start_time varchar(50), end_time varchar(50), enable_sound_flag int)", DatabaseConnection);

            try
            {
                create_result = (byte)command_statement.ExecuteNonQuery();
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                create_result = 2;
            }
        }

        return (create_result);
    }

    /// <summary>
    /// Returns 0 when the table exists, 1 when it does not or there is no connection, and 2 on a
    /// database error. The exact comparison below handles the LIKE underscore wildcard in the same
    /// way as isEmailSettingTable.
    /// </summary>
    public byte isRangeTimeTable()
	{
		byte select_table_name_result = 1;

		if (DatabaseConnection == null)
			return (select_table_name_result);

		if (DatabaseConnection.State == ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;

			return (select_table_name_result);
		}

		MySqlCommand command_statement = new MySqlCommand("show tables like 'range_time_table'", DatabaseConnection);

		try
		{
			MySqlDataReader command_reader = command_statement.ExecuteReader();

			if (command_reader.Read())
			{
				if (!command_reader.IsDBNull(0))
				{
					if (command_reader.GetString(0) == "range_time_table")
						select_table_name_result = 0;
				}
			}

			command_reader.Close();
		}
		catch (MySqlException SQLException)
		{
            printfDatabaseErrorDiary(SQLException.ToString());

			select_table_name_result = 2;
		}

		return (select_table_name_result);
	}

    /// <summary>
    /// Replaces the table's contents with one row: it truncates the table, then inserts the given
    /// range. Returns 0 when one row was inserted and 2 on an insert error. It returns 1 with no
    /// connection, with null input or for any other row count. A failed truncate is only logged and
    /// the insert still runs, so old rows can then remain beside the new one.
    /// </summary>
    public byte addRangeTimeTable(RangeTimeClass range_time_struct)
    {
        byte add_result = 1;

        if (DatabaseConnection == null)
            return (add_result);

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;

            return (add_result);
        }

        if (range_time_struct != null)
        {
            MySqlCommand command_statement = new MySqlCommand("truncate table range_time_table", DatabaseConnection);
            try
            {
                command_statement.ExecuteNonQuery();
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());
            }

            command_statement = new MySqlCommand("insert into range_time_table (start_time, end_time, enable_sound_flag) values(@StartTime, @EndTime, @EnableSoundFlag)", DatabaseConnection);
            try
            {
                command_statement.Parameters.Add("@StartTime", MySqlDbType.VarChar, 50).Value = range_time_struct.StartTime;
                command_statement.Parameters.Add("@EndTime", MySqlDbType.VarChar, 50).Value = range_time_struct.EndTime;
                // AddWithValue takes the parameter's database type from the value's runtime type,
                // unlike the two string parameters above, whose type and size are set explicitly.
                command_statement.Parameters.AddWithValue("@EnableSoundFlag", range_time_struct.EnableSoundFlag);

                if (command_statement.ExecuteNonQuery() == 1)
                    add_result = 0;
            }
            catch (MySqlException SQLException)
            {
                printfDatabaseErrorDiary(SQLException.ToString());

                add_result = 2;
            }
        }

        return (add_result);
    }
}

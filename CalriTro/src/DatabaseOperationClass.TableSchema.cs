using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Microsoft.Win32;

// Database operation class
public partial class DatabaseOperationClass
{
    /**
     * Queries the NL4 user registration data with the specified username and retrieves it into a NL4UserRegisterClass.
     * @param user_name The username to query.
     * @param nl4_user_register_struct_data Reference to NL4UserRegisterClass to store the query result.
     * @return The number of queried records (0 if no data is found or an error occurs).
     */
    public int queryNL4UserRegisterData(string user_name, ref NL4UserRegisterClass nl4_user_register_struct_data)
    {
        int query_user_name_data_amount = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_user_name_data_amount;
        }

        // Check if the database connection is closed
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            // A closed connection is also dropped to null, so every later call on this instance
            // stops at the null check above until a new connection is assigned. The same two
            // guards open every method in this class.
            return query_user_name_data_amount;
        }

        // Verify that the incoming user_name is not null
        if (user_name != null)
        {
            // Only MySqlException is caught here. Any other exception thrown while reading leaves
            // this method and reaches the caller.
            try
            {
                // Construct the SQL query statement using parameters
                MySqlCommand sql_command =
                new("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);

                // Add parameter to prevent SQL injection
                sql_command.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;

                // Execute the query and get the data reader
                using MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

                // Read data
                if (sql_parameter_reader.Read())
                {
                    // Assign values to the NL4UserRegisterClass fields
                    if (!sql_parameter_reader.IsDBNull(0)) nl4_user_register_struct_data.MAC_Address    = sql_parameter_reader.GetString(0);
                    // The "binary" keyword in the query makes the user name match byte for byte,
                    // so case and trailing characters count. Only the first matching row is read,
                    // so the result is always 0 or 1.
                    if (!sql_parameter_reader.IsDBNull(1)) nl4_user_register_struct_data.UserName       = sql_parameter_reader.GetString(1);
                    if (!sql_parameter_reader.IsDBNull(2)) nl4_user_register_struct_data.Password       = sql_parameter_reader.GetString(2);
                    if (!sql_parameter_reader.IsDBNull(3)) nl4_user_register_struct_data.VerifyPassword = sql_parameter_reader.GetString(3);
                    if (!sql_parameter_reader.IsDBNull(4)) nl4_user_register_struct_data.Authorization  = sql_parameter_reader.GetString(4);

                    // Increment the query record count
                    query_user_name_data_amount += 1;
                }
                
                // Close the data reader and release resources
                sql_parameter_reader.Close();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error logs
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                // Reset the query record count
                query_user_name_data_amount = 0;
            }
        }
        return query_user_name_data_amount;
    }

    /**
     * Queries the NL4UserRegisterClass data records by MAC address and stores the results in the NL4UserRegisterClass array.
     * @param mac The MAC address to query.
     * @param nl4_user_register_struct_data_array Reference to the NL4UserRegisterClass array to store the query results.
     * @return Number of queried records (0 if no data is found or an error occurs).
     */
    public int queryNL4UserRegisterData(string mac, ref NL4UserRegisterClass[] nl4_user_register_struct_data_array)
    {
        int query_data_amount = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check if the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        // Check if the provided MAC address is not null
        if (mac != null)
        {
            try
            {
                // Build SQL query with parameterized MAC address to prevent SQL injection
                MySqlCommand sql_command =
                    new("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where mac = @MAC", DatabaseConnection);

                // Add parameter for MAC address
                sql_command.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac;

                // Execute the query and get the data reader
                MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

                // Read data
                while (sql_parameter_reader.Read())
                {
                    // The caller must size the array and fill every slot with an object
                    // beforehand, because fields are written into existing elements and no new
                    // ones are made. Once the array is full the loop stops, so the returned count
                    // never exceeds its length. Any extra rows are dropped. Debug.Fail only shows
                    // in debug builds.
                    if (query_data_amount >= nl4_user_register_struct_data_array.Length)
                    {
                        Debug.Fail("Array bounds exceeded.");
                        Debug.Flush();
                        break;
                    }
                    else
                    {
                        // Assign values to the NL4UserRegisterClass struct fields
                        if (!sql_parameter_reader.IsDBNull(0))
                        {
                            // A NULL column leaves that field of the existing element as it was,
                            // so values from an earlier use of the array can remain.
                            nl4_user_register_struct_data_array[query_data_amount].MAC_Address = sql_parameter_reader.GetString(0);
                        }
                        if (!sql_parameter_reader.IsDBNull(1))
                        {
                            nl4_user_register_struct_data_array[query_data_amount].UserName = sql_parameter_reader.GetString(1);
                        }
                        if (!sql_parameter_reader.IsDBNull(2))
                        {
                            nl4_user_register_struct_data_array[query_data_amount].Password = sql_parameter_reader.GetString(2);
                        }
                        if (!sql_parameter_reader.IsDBNull(3))
                        {
                            nl4_user_register_struct_data_array[query_data_amount].VerifyPassword = sql_parameter_reader.GetString(3);
                        }
                        if (!sql_parameter_reader.IsDBNull(4))
                        {
                            nl4_user_register_struct_data_array[query_data_amount].Authorization = sql_parameter_reader.GetString(4);
                        }

                        // Increment the number of queried records
                        query_data_amount += 1;
                    }
                }

                // Close the data reader and free resources
                sql_parameter_reader.Close();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                // Reset the query record count
                query_data_amount = 0;
            }
        }
        return query_data_amount;
    }

    /**
     * Queries all NL4UserRegisterClass data records and stores the results in a list.
     * @param nl4_user_register_struct_data_list Reference to the List<NL4UserRegisterClass> to store the query results.
     * @return The number of queried records (0 if no data is found or an error occurs).
     */
    public int queryNL4UserRegisterData(ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        int query_data_amount = 0;
        // A new object is made for every row, so each list entry is separate.
        NL4UserRegisterClass? nl4_user_register_struct_data = null;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check if the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        // Construct the SQL query
        MySqlCommand sql_command =
            new("select mac, user_name, password, verify_password, authorization from nl4_user_register_table", DatabaseConnection);

        // The list is added to, not cleared first. The count covers only rows added by this call.
        // If an exception occurs partway, rows already added stay in the list even though 0 is
        // returned.
        try
        {
            // Execute the query and get the data reader
            using MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

            // Read data
            while (sql_parameter_reader.Read())
            {
                // Initialize struct object
                nl4_user_register_struct_data = new NL4UserRegisterClass();

                if (!sql_parameter_reader.IsDBNull(0)) nl4_user_register_struct_data.MAC_Address    = sql_parameter_reader.GetString(0);
                if (!sql_parameter_reader.IsDBNull(1)) nl4_user_register_struct_data.UserName       = sql_parameter_reader.GetString(1);
                if (!sql_parameter_reader.IsDBNull(2)) nl4_user_register_struct_data.Password       = sql_parameter_reader.GetString(2);
                if (!sql_parameter_reader.IsDBNull(3)) nl4_user_register_struct_data.VerifyPassword = sql_parameter_reader.GetString(3);
                if (!sql_parameter_reader.IsDBNull(4)) nl4_user_register_struct_data.Authorization  = sql_parameter_reader.GetString(4);

                // Add to the list
                nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);

                // Increment the number of queried records
                query_data_amount += 1;
            }

            // Close the data reader and free resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // Reset the query record count
            query_data_amount = 0;
        }
        return query_data_amount;
    }

    /**
     * Queries the NL4UserRegisterClass data records by MAC address and stores the results in a list.
     * @param mac The MAC address to query.
     * @param nl4_user_register_struct_data_list Reference to the List<NL4UserRegisterClass> to store the query results.
     * @return The number of queried records (0 if no data is found or an error occurs).
     */
    public int queryNL4UserRegisterData(string mac, ref List<NL4UserRegisterClass> nl4_user_register_struct_data_list)
    {
        int query_data_amount = 0;
        // A new object is made for every row, so each list entry is separate. The list is added
        // to, not cleared first.
        NL4UserRegisterClass? nl4_user_register_struct_data = null;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check if the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        // Check if the provided MAC address is not null
        if (mac != null)
        {
            try
            {
                // Build SQL query with parameterized MAC address to prevent SQL injection
                MySqlCommand sql_command =
                    new("select mac, user_name, password, verify_password, authorization from nl4_user_register_table where mac = @MAC", DatabaseConnection);

                // Add parameter for MAC address
                sql_command.Parameters.Add("@MAC", MySqlDbType.VarChar, 50).Value = mac; 

                // Execute the query and get the data reader
                MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

                // Read data
                while (sql_parameter_reader.Read())
                {
                    // Initialize struct object
                    nl4_user_register_struct_data = new NL4UserRegisterClass();

                    // Assign values to the NL4UserRegisterClass struct fields
                    if (!sql_parameter_reader.IsDBNull(0))
                    {
                        // A NULL column leaves that field at the new object's default value.
                        nl4_user_register_struct_data.MAC_Address = sql_parameter_reader.GetString(0);
                    }
                    if (!sql_parameter_reader.IsDBNull(1))
                    {
                        nl4_user_register_struct_data.UserName = sql_parameter_reader.GetString(1);
                    }
                    if (!sql_parameter_reader.IsDBNull(2))
                    {
                        nl4_user_register_struct_data.Password = sql_parameter_reader.GetString(2);
                    }
                    if (!sql_parameter_reader.IsDBNull(3))
                    {
                        nl4_user_register_struct_data.VerifyPassword = sql_parameter_reader.GetString(3);
                    }
                    if (!sql_parameter_reader.IsDBNull(4))
                    {
                        nl4_user_register_struct_data.Authorization = sql_parameter_reader.GetString(4);
                    }

                    // Add to the list
                    nl4_user_register_struct_data_list.Add(nl4_user_register_struct_data);

                    // Increment the number of queried records
                    query_data_amount += 1;
                }

                // Close the data reader and free resources
                sql_parameter_reader.Close();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                // Reset the query record count
                query_data_amount = 0;
            }
        }
        return query_data_amount;
    }

    /**
     * Create a new table named "email_setting_table" in the MySQL database based on predefined fields.
     * @return Byte value indicating the error code (0 for success, non-zero for failure).
     */
    public byte createEmailSettingTable()
    {
        // Return codes are 1 for no usable connection and 2 for a database error. This includes
        // the case where the table already exists.
        byte error_code = 1;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return error_code;
        }

        // Check whether the database connection is in an off state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return error_code;
        }

        // Create SQL commands
        MySqlCommand sql_command = new 
        ("create table email_setting_table(send_smtp_server varchar(50), send_email varchar(50), send_email_password varchar(512), " +
                                          "tls varchar(20), smtp_port varchar(20), authentication varchar(20), send_period varchar(20), receive_email_address1 varchar(50), receive_email_address2 varchar(50), receive_email_address3 varchar(50), receive_email_address4 varchar(50))",
                                          this.DatabaseConnection);
        try
        {
            // This is the affected-row count from MySQL cast to byte. CREATE TABLE reports 0 rows,
            // so success gives 0.
            error_code = (byte)sql_command.ExecuteNonQuery();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            error_code = 2;
        }

        return error_code;
    }

    /**
     * Check whether the database has created the email setting table named email_setting_table.
     * @return byte return value: 0 indicates that the table exists, 1 that it does not, 2 a database command error.
     */
    public byte isEmailSettingTable()
    {
        // Stays 1 when there is no usable connection or when no matching table is found.
        byte error_code = 1;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return error_code;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return error_code;
        }

        // Execute the query statement to check whether the email setting table exists in the database
        MySqlCommand sql_command = new("show tables like 'email_setting_table'", DatabaseConnection);
        try
        {
            // Execute the query and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            if (sql_parameter_reader.Read())
            {
                if (!sql_parameter_reader.IsDBNull(0))
                {
                    // This is an ordinal, case-sensitive comparison with the table name.
                    if (sql_parameter_reader.GetString(0) == "email_setting_table")
                    {
                        error_code = 0;
                    }
                }
            }
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            error_code = 2;
        }
        return error_code;
    }

    /**
     * Adds an email setting record to the email_setting_table using the provided parameters.
     * @param email_setting_struct_data The EmailSettingsClass object containing the email setting values.
     * @return A byte value representing the error code, with 0 indicating success and non-zero indicating failure.
     */
    public byte addEmailSettingData(EmailSettingsClass email_setting_struct_data)
    {
        // Return codes are 1 for no usable connection or null data, 2 for any row count other than
        // one, and 3 for a database error.
        byte error_code = 1;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return error_code;
        }

        // Check if the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return error_code;
        }

        // Check if the incoming email_setting_struct_data is not null
        if (email_setting_struct_data != null)
        {
            // Build SQL addition command
            MySqlCommand sql_command = new
                ("insert into `email_setting_table` (`send_smtp_server`, `send_email`, `send_email_password`, `tls`, `smtp_port`, `authentication`, `send_period`, `receive_email_address1`, `receive_email_address2`, `receive_email_address3`, `receive_email_address4`) value(@SenderSMTP_Server, @SenderEmail, @SenderEmailPassword, @TLS, @SMTP_Port, @Authentication, @SendPeriod, @ReceiveEmailAddress1, @ReceiveEmailAddress2, @ReceiveEmailAddress3, @ReceiveEmailAddress4)",
                this.DatabaseConnection);
            try
            {
                // Add parameters and reduce the risk of SQL injection attacks
                sql_command.Parameters.Add("@SenderSMTP_Server",    MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.SenderSMTP_Server;
                sql_command.Parameters.Add("@SenderEmail",          MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.SenderEmail;
                // The parameter sizes match the column widths declared in createEmailSettingTable,
                // for example 512 for the password.
                sql_command.Parameters.Add("@SenderEmailPassword",  MySqlDbType.VarChar, 512).Value = email_setting_struct_data.SenderEmailPassword;
                sql_command.Parameters.Add("@TLS",                  MySqlDbType.VarChar, 20).Value  = email_setting_struct_data.TLS;
                sql_command.Parameters.Add("@SMTP_Port",            MySqlDbType.VarChar, 20).Value  = email_setting_struct_data.SMTP_Port;
                sql_command.Parameters.Add("@Authentication",       MySqlDbType.VarChar, 20).Value  = email_setting_struct_data.Authentication;
                sql_command.Parameters.Add("@SendPeriod",           MySqlDbType.VarChar, 20).Value  = email_setting_struct_data.SendPeriod;
                sql_command.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.ReceiveEmailAddress1;
                sql_command.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.ReceiveEmailAddress2;
                sql_command.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.ReceiveEmailAddress3;
                sql_command.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value  = email_setting_struct_data.ReceiveEmailAddress4;

                // A single-row insert must report exactly one affected row to count as success.
                if (sql_command.ExecuteNonQuery() == 1)
                {
                    error_code = 0;
                }
                else
                {
                    error_code = 2;
                }
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                error_code = 3;
            }
        }
        return error_code;
    }

    /**
     * Deletes email settings data from the email_setting_table.
     * @return 1 if the table was emptied, otherwise 0.
     */
    public int deleteEmailSettingData()
    {
        // The meaning is reversed from the create and add methods: here 1 means success and 0
        // means failure or no connection.
        int error_code = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return error_code;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return error_code;
        }

        // Construct the SQL delete command
        MySqlCommand sql_command = new("truncate table email_setting_table", DatabaseConnection);
        try
        {
            // TRUNCATE removes every row, so the table is empty afterwards and the affected-row
            // count is not used.
            sql_command.ExecuteNonQuery();
            error_code = 1;
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            error_code = 0;
        }
        return error_code;
    }

    /**
     * Queries the email settings data from the email_setting_table and populates the provided EmailSettingsClass object.
     * @param email_setting_struct_data Reference to an EmailSettingsClass object to store the queried data.
     * @return The number of records queried (0 indicates no data).
     */
    public int queryEmailSettingData(ref EmailSettingsClass email_setting_struct_data)
    {
        int query_data_amount = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        // Build SQL query
        MySqlCommand sql_command = new("select send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, send_period, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from email_setting_table", DatabaseConnection);
        try
        {
            // Execute the query and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            // Only the first row is read. With more than one row stored, the others are ignored,
            // so emptying the table before adding keeps a single row.
            if (sql_parameter_reader.Read())
            {
                email_setting_struct_data.SenderSMTP_Server = sql_parameter_reader.GetString(0);
                email_setting_struct_data.SenderEmail = sql_parameter_reader.GetString(1);
                email_setting_struct_data.SenderEmailPassword = sql_parameter_reader.GetString(2);
                email_setting_struct_data.TLS = sql_parameter_reader.GetString(3);
                email_setting_struct_data.SMTP_Port = sql_parameter_reader.GetString(4);
                email_setting_struct_data.Authentication = sql_parameter_reader.GetString(5);
                email_setting_struct_data.SendPeriod = sql_parameter_reader.GetString(6);
                email_setting_struct_data.ReceiveEmailAddress1 = sql_parameter_reader.GetString(7);
                email_setting_struct_data.ReceiveEmailAddress2 = sql_parameter_reader.GetString(8);
                email_setting_struct_data.ReceiveEmailAddress3 = sql_parameter_reader.GetString(9);
                email_setting_struct_data.ReceiveEmailAddress4 = sql_parameter_reader.GetString(10);

                // Increment the query record count
                query_data_amount += 1;
            }

            // Close the data reader and free resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // Reset the query record count
            query_data_amount = 0;
        }
        return query_data_amount;
    }

    // Wraps a table or column name in backquotes so that it is only used as an identifier
    private static string quoteDatabaseIdentifier(string identifier_name)
    {
        // Each backquote inside the name is doubled, and the result is wrapped in backquotes. For
        // example, a`b becomes `a``b`. A null name becomes an empty quoted identifier.
        return "`" + (identifier_name ?? "").Replace("`", "``") + "`";
    }

    /**
     * Add a new field and its type to the specified table in the database.
     * @param table_name The name of the table to which the field will be added.
     * @param field_name The name of the field to be added.
     * @param field_type The type of the field to be added.
     * @return An integer representing the success or failure of the operation (0 for success, non-zero for failure).
     */
    public int addTableFieldTypeInformation(string table_name, string field_name, string field_type)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return 1;
        }

        // field_type is added as written, so it can carry a type plus modifiers, such as
        // "varchar(50) not null".
        MySqlCommand sql_command = new
            ("alter table " + quoteDatabaseIdentifier(table_name) + " add column " + quoteDatabaseIdentifier(field_name) + " " + field_type, DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // 1 means no usable connection and 2 means the ALTER failed.
            return 2;
        }
        // All operations are completed and 0 is returned.
        return 0;
    }

    /**
     * Add a new field and its type to the specified table in the database, and set a primary key field.
     * @param table_name The name of the table.
     * @param field_name The name of the field to be added.
     * @param field_type The type of the field to be added.
     * @param key_field The field to be set as the primary key.
     * @return 0 indicates successful operation, other non-zero values indicate corresponding error codes.
     */
    public int addTableFieldTypeInformation(string table_name, string field_name, string field_type, string key_field)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;
            return 1;
        }

        // Add new field type command
        MySqlCommand sql_command = new
            ("alter table " + quoteDatabaseIdentifier(table_name) + " add column " + quoteDatabaseIdentifier(field_name) + " " + field_type, DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            
            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            return 2;
        }

        // Modify new field constraint command
        sql_command = new
            ("alter table " + quoteDatabaseIdentifier(table_name) + " add primary key(" + key_field + ")", DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            
            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // When 3 is returned, the column added by the first statement stays in the table.
            return 3;
        }

        // All operations are completed and 0 is returned.
        return 0;
    }

    /**
     * Add a primary key constraint to the specified table for a given field.
     * @param table_name The name of the table.
     * @param key_field The field to be set as the primary key.
     * @return 0 indicates successful operation, other non-zero values indicate corresponding error codes.
     */
    public int addTableFieldPrimaryKeyInformation(string table_name, string key_field)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;
            return 1;
        }

        // Add new field constraints command
        MySqlCommand sql_command = new
            ("alter table " + quoteDatabaseIdentifier(table_name) + " add primary key(" + key_field + ")", DatabaseConnection);
        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            
            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            return 2;
        }
        // All operations are completed and 0 is returned.
        return 0;
    }

    /**
     * Remove a column from a table in the database.
     * @param table_name The name of the table from which the column will be removed.
     * @param field_name The name of the column to be removed.
     * @return An integer indicating the status of the operation. Returns 1 if there was an issue (e.g., database connection error, MySQL exception), or 0 otherwise.
     */
    public int deleteTableFieldTypeInformation(string table_name, string field_name)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;
            return 1;
        }

        // Check if the table name is not null or empty.
        if ((table_name != null) &&
            (table_name != ""))
        {
            // Added delete column command
            MySqlCommand sql_command = new("alter table " + quoteDatabaseIdentifier(table_name) + " drop column " + quoteDatabaseIdentifier(field_name), DatabaseConnection);

            try
            {
                // Execute the command
                sql_command.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                return 1;
            }
        }

        // All operations are completed and 0 is returned.
        return 0;
    }

    /**
     * Remove primary key constraint from the specified table.
     * @param table_name The name of the table.
     * @return An integer indicating the success or failure of the operation.
     */
    public int deleteTableFieldPrimaryKeyInformation(string table_name)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;
            return 1;
        }

        // Remove the SQL statement of the primary key constraint
        MySqlCommand sql_command = new("alter table " + quoteDatabaseIdentifier(table_name) + " drop primary key", DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            
            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            return 1;
        }
        return 0;
    }

    /**
     * Delete the specified table from the database.
     * @param table_name The name of the table to be deleted.
     * @return An integer value representing the success or failure of the operation. A returned value of 1 indicates an error, while 0 signifies successful deletion.
     */
    public int deleteTable(string table_name)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 1;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;
            return 1;
        }

        // Drop the SQL statement of the table
        MySqlCommand sql_command = new("drop table " + quoteDatabaseIdentifier(table_name), DatabaseConnection);

        try
        {
            // Execute the statement and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            return 1;
        }
        return 0;
    }
    /**
     * Query the specified table structure information from the database.
     * @param table_name The name of the table to be queried.
     * @param table_field_type_list Reference to the List<TableFieldTypeClass> to store the query result.
     * @return The number of queried records (0 if no data is found or an error occurs).
     */
    public int queryTableFieldTypeInformation(string table_name, ref List<TableFieldTypeClass> table_field_type_list)
    {
        int query_data_amount = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        TableFieldTypeClass table_field_type_struct_data;

        // Describe the structure of the table
        MySqlCommand sql_command = new("desc " + quoteDatabaseIdentifier(table_name), DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

            // Read data
            while (sql_parameter_reader.Read())
            {
                // Initialize struct object
                table_field_type_struct_data = new TableFieldTypeClass();

                // Assign values to the TableFieldTypeClass struct fields
                if (!sql_parameter_reader.IsDBNull(0))
                {
                    table_field_type_struct_data.FieldName = sql_parameter_reader.GetString(0);
                }
                if (!sql_parameter_reader.IsDBNull(1))
                {
                    table_field_type_struct_data.FieldType = sql_parameter_reader.GetString(1);
                }
                if (!sql_parameter_reader.IsDBNull(2))
                {
                    table_field_type_struct_data.FieldNullFlag = sql_parameter_reader.GetString(2);
                }
                if (!sql_parameter_reader.IsDBNull(3))
                {
                    table_field_type_struct_data.FieldKeyStatus = sql_parameter_reader.GetString(3);
                }
                if (!sql_parameter_reader.IsDBNull(4))
                {
                    table_field_type_struct_data.FieldDefaultValue = sql_parameter_reader.GetString(4);
                }
                if (!sql_parameter_reader.IsDBNull(5))
                {
                    table_field_type_struct_data.FiledOtherInformation = sql_parameter_reader.GetString(5);
                }

                // Add to the list
                table_field_type_list.Add(table_field_type_struct_data);

                // Increment the number of queried records
                query_data_amount += 1;
            }

            // Close the data reader and free resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // Reset the query record count
            query_data_amount = 0;
        }
        return query_data_amount;
    }

    /**
     * Queries the specified table structure information from the database.
     * @param table_name The name of the table to be queried.
     * @param table_field_type_array Reference to the TableFieldTypeClass array to store the query result.
     * @return The number of queried records (0 if no data is found or an error occurs).
     */
    public int queryTableFieldTypeInformation(string table_name, ref TableFieldTypeClass[] table_field_type_array)
    {
        int query_data_amount = 0;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return query_data_amount;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return query_data_amount;
        }

        // Describe the structure of the table
        MySqlCommand sql_command = new("desc " + quoteDatabaseIdentifier(table_name), DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();

            // Read data
            while (sql_parameter_reader.Read())
            {
                // The count keeps going past the array length, so a return value larger than the
                // array shows how many columns did not fit. Slots must already hold objects.
                if (query_data_amount < table_field_type_array.Length)
                {
                    // Assign values to the TableFieldTypeClass struct fields
                    if (!sql_parameter_reader.IsDBNull(0))
                    {
                        table_field_type_array[query_data_amount].FieldName = sql_parameter_reader.GetString(0);
                    }
                    if (!sql_parameter_reader.IsDBNull(1))
                    {
                        table_field_type_array[query_data_amount].FieldType = sql_parameter_reader.GetString(1);
                    }
                    if (!sql_parameter_reader.IsDBNull(2))
                    {
                        table_field_type_array[query_data_amount].FieldNullFlag = sql_parameter_reader.GetString(2);
                    }
                    if (!sql_parameter_reader.IsDBNull(3))
                    {
                        table_field_type_array[query_data_amount].FieldKeyStatus = sql_parameter_reader.GetString(3);
                    }
                    if (!sql_parameter_reader.IsDBNull(4))
                    {
                        table_field_type_array[query_data_amount].FieldDefaultValue = sql_parameter_reader.GetString(4);
                    }
                    if (!sql_parameter_reader.IsDBNull(5))
                    {
                        table_field_type_array[query_data_amount].FiledOtherInformation = sql_parameter_reader.GetString(5);
                    }
                }

                // Increment the number of queried records
                query_data_amount += 1;
            }

            // Close the data reader and free resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
            // Reset the query record count
            query_data_amount = 0;
        }
        return query_data_amount;
    }

    /**
     * Determines if a table has a specified field type.
     * @param table_name The name of the table to be checked.
     * @param field_type_name The name of the field type to be checked for in the table.
     * @return True if the table has the specified field type, otherwise false.
     */
    public bool isTableFieldType(string table_name, string field_type_name)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return false;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;

            return false;
        }
        MySqlCommand sql_command = new("desc " + quoteDatabaseIdentifier(table_name), DatabaseConnection);

        try
        {
            // Execute the command and get the data reader
            MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
            while (sql_parameter_reader.Read())
            {
                if (!sql_parameter_reader.IsDBNull(0))
                {
                    // Column 0 of DESC is the column name, so this checks for a column with that
                    // exact, case-sensitive name. It does not check the column's type.
                    if (sql_parameter_reader.GetString(0) == field_type_name)
                    {
                        // Close the data reader and release resources
                        sql_parameter_reader.Close();
                        return true;
                    }
                }
            }

            // Close the data reader and release resources
            sql_parameter_reader.Close();
        }
        catch (MySqlException mysql_exception)
        {
            // Output database error log
            this.printfDatabaseErrorDiary(mysql_exception.ToString());
        }

        // Table name or field name does not match and False is returned.
        return false;
    }

    /**
     * Queries the MySQL version information from the database and stores it in a string.
     * @param  mysql_version mysql version string variable
     * @return 1 for success and 0 for failure
     */
    public int queryMySQLVersion(ref string mysql_version)
    {
        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return 0;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set the connection instance to null to indicate that it is not initialized.
            this.DatabaseConnection = null;
            return 0;
        }

        // Check if the provided MySQL version is not null
        if (mysql_version != null)
        {
            // Construct SQL query statements
            MySqlCommand sql_command = new("select version()", DatabaseConnection);

            try
            {
                // Execute the command and get the data reader
                MySqlDataReader sql_parameter_reader = sql_command.ExecuteReader();
                if (sql_parameter_reader.Read())
                {
                    if (!sql_parameter_reader.IsDBNull(0))
                    {
                        mysql_version = sql_parameter_reader.GetString(0);
                    }
                }

                // Close the data reader and release resources
                sql_parameter_reader.Close();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                return 0;
            }
        }

        // Return query success.
        return 1;
    }

    /**
     * Checks whether the computer has installed MySQL.
     * @return If installed, returns true; otherwise, returns false.
     */
    public static bool isMySQL()
    {
        // Only HKEY_LOCAL_MACHINE is searched, under the listed server keys from 5.6 down to 5.0.
        // The first key found stops the search. Any exception results in false.
        bool is_mysql = false;
        RegistryKey? registry_key_0 = null;
        RegistryKey? registry_key_1 = null;

        try
        {
            // Open registry key
            registry_key_0 = Registry.LocalMachine;

            if (registry_key_1 == null)
            {
                // Check MySQL version 5.6
                String registry_key_1_5_5 = @"SOFTWARE\MySQL AB\MySQL Server 5.6";
                registry_key_1 = registry_key_0.OpenSubKey(registry_key_1_5_5, false);
            }

            if (registry_key_1 == null)
            {
                // Check MySQL version 5.5
                String registry_key_1_5_5 = @"SOFTWARE\MySQL AB\MySQL Server 5.5";
                registry_key_1 = registry_key_0.OpenSubKey(registry_key_1_5_5, false);
            }

            if (registry_key_1 == null)
            {
                // Check MySQL version 5.4
                String registry_key_1_5_4 = @"SOFTWARE\MySQL AB\MySQL Server 5.4";
                registry_key_1 = registry_key_0.OpenSubKey(registry_key_1_5_4, false);
            }

            if (registry_key_1 == null)
            {
                // Check MySQL version 5.1
                String registry_key_1_5_1 = @"SOFTWARE\MySQL AB\MySQL Server 5.1";
                registry_key_1 = registry_key_0.OpenSubKey(registry_key_1_5_1, false);
            }

            if (registry_key_1 == null)
            {
                // Check MySQL version 5.0
                String registry_key_1_5_0 = @"SOFTWARE\MySQL AB\MySQL Server 5.0";
                registry_key_1 = registry_key_0.OpenSubKey(registry_key_1_5_0, false);
            }

            // The key only needs to exist. None of its values are read.
            if (registry_key_1 != null)
            {
                is_mysql = true;
            }
        }
        catch (System.Exception)
        {

        }
        return is_mysql;
    }

    /// <summary>
    /// Creates range_time_table. Return codes are 0 for success, 1 for no usable connection and 2
    /// for a database error, such as the table already existing.
    /// </summary>
    public byte createRangeTimeTable()
    {
        byte error_code = 1;

        // Check database connection status
        if (this.DatabaseConnection == null)
        {
            return error_code;
        }

        // Check whether the database connection is in a closed state
        if (this.DatabaseConnection.State == ConnectionState.Closed)
        {
            // Close the database connection and release resources
            this.DatabaseConnection.Close();
            // Set connection instance to null to indicate it is uninitialized
            this.DatabaseConnection = null;

            return error_code;
        }

        if (this.DatabaseConnection != null)
        {
            // Construct the SQL create command
            MySqlCommand sql_command = new
                ("create table range_time_table(start_time varchar(50), end_time varchar(50), enable_sound_flag int)",
                DatabaseConnection);
            try
            {
                // Execute the query and return the error code
                error_code = (byte)sql_command.ExecuteNonQuery();
            }
            catch (MySqlException mysql_exception)
            {
                // Output database error log
                this.printfDatabaseErrorDiary(mysql_exception.ToString());
                error_code = 2;
            }
        }
        return error_code;
    }
}

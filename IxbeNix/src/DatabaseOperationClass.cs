/*
 * Manages one shared MySQL connection to the nl4_database schema and runs create, drop, query and
 * update statements on two tables: a version table and nl4_table, which holds one row per device.
 * The connectionDatabase overloads open the shared DatabaseConnection. Every table method checks
 * that connection first, treats null or Closed as offline, and resets a Closed one to null.
 * createDatabase and deleteDatabase open their own short-lived connection and then close the
 * shared one, so callers must reconnect after them. NL4StructClass values reach SQL only through
 * addNL4Parameters, and each MySqlException is passed to printfDatabaseErrorDiary and turned into
 * a return code.
 */
using MySql.Data.MySqlClient;
using System;
using System.Windows.Forms;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Shared by every table method, and null means there is no session. connectionDatabase fills
    /// it. closeDatabase, every createDatabase and deleteDatabase overload, and any check that
    /// finds it Closed set it back to null.
    /// </summary>
    private MySqlConnection DatabaseConnection = null;//--数据库连接--//
    private int MySqlVersionNumber = 85;//--MySQL版本数字--//

    /// <summary>
    /// Opens nothing, so every table method returns its offline code until a connectionDatabase
    /// call succeeds.
    /// </summary>
    public DatabaseOperationClass() { }

    //本地日记操作//
    private void printfDatabaseErrorDiary(string error_information) { }

    //参数添加//
    private static void addParameter(MySqlCommand command, string name, object value)
    {
        // A null value is sent as an empty string rather than SQL NULL. A null field is therefore
        // stored as '', and in the where clauses of deleteNL4Data and modifyNL4Data it matches
        // only a stored ''.
        command.Parameters.AddWithValue(name, value ?? "");
    }
    private static void addNL4Parameters(MySqlCommand command, string prefix, NL4StructClass nl4_struct_data)
    {
        addParameter(command, prefix + "vpn_ip", nl4_struct_data.VPN_Address);
        addParameter(command, prefix + "wan_ip", nl4_struct_data.WAN_Address);
        addParameter(command, prefix + "mac", nl4_struct_data.MAC_Address);
        addParameter(command, prefix + "port", nl4_struct_data.Port);
        addParameter(command, prefix + "http_status", nl4_struct_data.HttpStatus);
        addParameter(command, prefix + "ipv4", nl4_struct_data.IPv4);
        addParameter(command, prefix + "client_id", nl4_struct_data.ClientId);
        addParameter(command, prefix + "site_id", nl4_struct_data.SiteId);
        addParameter(command, prefix + "status", nl4_struct_data.Status);
        addParameter(command, prefix + "fai", nl4_struct_data.FAI);
        addParameter(command, prefix + "nl4_version", nl4_struct_data.NL4Verision);
        addParameter(command, prefix + "nl4_connect_status", nl4_struct_data.NL4ConnectStatus);
        addParameter(command, prefix + "hash_key", nl4_struct_data.HashKey);
        addParameter(command, prefix + "https_port", nl4_struct_data.S_Port);
        addParameter(command, prefix + "execution_status", nl4_struct_data.NL4ExecutionStatus);
        // Times are bound as text to whole seconds, and the datetime columns also store no
        // fractions. Rows written through this method therefore compare equal in the delete and
        // modify where clauses.
        addParameter(command, prefix + "connect_time", nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"));
        addParameter(command, prefix + "offline_time", nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss"));
        addParameter(command, prefix + "flash_state", nl4_struct_data.FlashState);
        addParameter(command, prefix + "device_state", nl4_struct_data.DeviceExpirationState);
        addParameter(command, prefix + "device_type", nl4_struct_data.DeviceType);
        addParameter(command, prefix + "group_name", nl4_struct_data.GroupName);
        addParameter(command, prefix + "iframe", nl4_struct_data.Iframe);
    }

    //数据库创建//
    public byte createDatabase(string userid, string password)
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建数据库错误//
        // Connects to the local server with SSL off and no database named, using a connection kept
        // apart from DatabaseConnection.
        MySqlConnection connection = new MySqlConnection("server = localhost; SslMode=disabled ; userid = " + userid + "; password = " + password);
        MySqlCommand command = new MySqlCommand("create database nl4_database", connection);
        try
        {
            connection.Open();
            // The statement has no if-not-exists, so it throws when nl4_database already exists,
            // and a second call returns 2.
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // Code 2 covers both a failed Open and a failed create statement, so the caller cannot
            // tell them apart.
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        // The shared connection is closed even on success, so connectionDatabase must be called
        // again. Until then, every table method returns its offline code.
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public byte createDatabase(string server_address, string userid, string password)
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建数据库错误//
        // Same steps as the two-argument overload but against server_address, with SSL still
        // disabled.
        MySqlConnection connection = new MySqlConnection("server = " + server_address + "; SslMode=disabled ; userid = " + userid + "; password = " + password);
        MySqlCommand command = new MySqlCommand("create database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建数据库错误//
        // ssl_mode is placed into the connection string unchanged as the SslMode value, so it must
        // be a value the connector accepts.
        MySqlConnection connection = new MySqlConnection("server = " + server_address + "; userid = " +
            userid + "; password = " + password + "; SslMode = " + ssl_mode);
        MySqlCommand command = new MySqlCommand("create database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode,
        string certificate_file, string certificate_password)
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建数据库错误//
        // Adds a client certificate file and its password to the ssl_mode variant; the rest of the
        // flow matches the other overloads.
        MySqlConnection connection = new MySqlConnection("server = " + server_address + "; userid = " +
            userid + "; password = " + password + "; SslMode = " + ssl_mode + "; CertificateFile = " +
            certificate_file + "; CertificatePassword = " + certificate_password);
        MySqlCommand command = new MySqlCommand("create database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public bool connectionDatabase(string userid, string password)
    {
        try
        {
            // An existing connection object is kept and true is returned, even if the arguments
            // differ or the connection has closed since. closeDatabase, or isDatabaseConnect
            // finding it Closed, is needed before a fresh open can happen.
            if (DatabaseConnection == null)
            {//-如果datebase_connection 不存在则产生新连接
                // Unlike createDatabase, this connection string names nl4_database, so Open fails
                // and false is returned if the schema has not been created yet.
                DatabaseConnection = new MySqlConnection("server = localhost; SslMode=disabled ; userid = " + userid +
                    "; password = " + password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException ex)
        {
            // Clearing the field lets the next call try a new open instead of keeping a connection
            // object that never opened.
            DatabaseConnection = null;
            printfDatabaseErrorDiary(ex.ToString());
            return false;
        }
        return true;
    }
    public bool connectionDatabase(string server_address, string userid, string password)
    {
        try
        {
            if (DatabaseConnection == null)
            {//-如果datebase_connection 不存在则产生新连接
                // Same as the localhost overload but with a given server; SSL stays disabled.
                DatabaseConnection = new MySqlConnection("server = " + server_address +
                    ";  SslMode=disabled ; userid = " + userid +
                    "; password = " + password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException ex)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(ex.ToString());
            return false;
        }
        return true;
    }
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        try
        {
            if (DatabaseConnection == null)
            {//-如果datebase_connection 不存在则产生新连接
                // ssl_mode is passed through unchecked as SslMode; the reuse and reset rules match
                // the other overloads.
                DatabaseConnection = new MySqlConnection("server = " + server_address + "; userid = " +
                    userid + "; password = " + password + "; SslMode = " + ssl_mode +
                    "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException ex)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(ex.ToString());
            return false;
        }
        return true;
    }
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode,
        string certificate_file, string certificate_password)
    {
        try
        {
            if (DatabaseConnection == null)
            {//-如果datebase_connection 不存在则产生新连接
                // Also carries the client certificate file and its password, alongside the schema
                // name.
                DatabaseConnection = new MySqlConnection("server = " + server_address + "; userid = " +
                    userid + "; password = " + password + "; SslMode = " + ssl_mode + "; CertificateFile = " +
                    certificate_file + "; CertificatePassword = " + certificate_password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException ex)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(ex.ToString());
            return false;
        }
        return true;
    }

    //数据库删除//
    public byte deleteDatabase(string userid, string password)
    {
        byte return_value = 1;//0代表成功，1代表掉线，2代表操作出现错误//
        // Drops nl4_database with every table in it, through its own connection. If the schema
        // does not exist, the drop throws and 2 is returned.
        MySqlConnection connection = new MySqlConnection("server = localhost; SslMode=disabled ; userid = " + userid + "; password = " + password);
        MySqlCommand command = new MySqlCommand("drop database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public byte deleteDatabase(string server_address, string userid, string password)
    {
        byte return_value = 1;//0代表成功，1代表掉线，2代表操作出现错误//
        // Same as the localhost overload but against server_address, with SSL disabled.
        MySqlConnection connection = new MySqlConnection("server = " + server_address + "; SslMode=disabled ; userid = " + userid + "; password = " + password);
        MySqlCommand command = new MySqlCommand("drop database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }
    public byte deleteDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        byte return_value = 1;//0代表成功，1代表掉线，2代表操作出现错误//
        // ssl_mode goes into SslMode unchanged, as in the matching createDatabase overload.
        MySqlConnection connection = new MySqlConnection("server = " + server_address + "; userid = " +
            userid + "; password = " + password + "; SslMode = " + ssl_mode);
        MySqlCommand command = new MySqlCommand("drop database nl4_database", connection);
        try
        {
            connection.Open();
            command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        connection.Close();//-关闭临时链接
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
        return return_value;
    }

    //数据库检测函数//
    public bool isDatabaseConnect()
    {
        if (DatabaseConnection == null)
        {
            return false;//--没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return false;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        return true;
    }
    public void closeDatabase()
    {
        // Calling this when the field is already null does nothing.
        if (DatabaseConnection != null)
        {//-如果datebase_connection 已连接则关闭datebase_connection
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
    }

    //版本操作类//
    public byte createVersionTable()
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建版本表错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // This guard recurs in every table method: a Closed connection is discarded so the
            // next connectionDatabase call opens a new one instead of reusing it.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // Plain create table with no if-not-exists, so calling it when the table exists throws and
        // gives 2. isVersionTable can be checked first.
        MySqlCommand command = new MySqlCommand("create table version(table_version int, nl4_version varchar(50), soft_version varchar(50))"
            , DatabaseConnection);
        try
        {
            // The affected-row count is cast to byte. Success yields 0 only because a create
            // statement reports no affected rows, which happens to match the success code.
            return_value = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        return return_value;
    }
    public byte isVersionTable()
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表查找表存在错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // At most one name comes back. If no row is returned because the table is absent, the
        // result stays 1, the same code as offline.
        MySqlCommand command = new MySqlCommand("show tables like 'version'", DatabaseConnection);
        try
        {
            MySqlDataReader result = command.ExecuteReader();
            if (result.Read())
            {
                if (!result.IsDBNull(0))
                {
                    // Code 0 is set only for an exact name match, and a null first column also
                    // leaves 1.
                    if (result.GetString(0) == "version")
                    {
                        return_value = 0;
                    }
                }
            }
            result.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        return return_value;
    }
    public byte addVersionData(VersionStructClass version_struct)
    {
        byte return_value = 1;//1代表掉线；0代表链接成功，2代表插入版本表错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // A null argument skips all work and returns 1, the same code as offline.
        if (version_struct != null)
        {
            // Emptying the table first keeps it at one row, which queryVersionData relies on. A
            // failed truncate is only reported and the insert still runs, so the table could end
            // up with an extra row.
            MySqlCommand cmd = new MySqlCommand("truncate table version" , DatabaseConnection);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
            }
            cmd = new MySqlCommand("insert into version (table_version, nl4_version, soft_version) values( " +
                "@table_version, @nl4_version, @soft_version)", DatabaseConnection);
            addParameter(cmd, "@table_version", version_struct.Version);
            addParameter(cmd, "@nl4_version", version_struct.NL4Version);
            addParameter(cmd, "@soft_version", version_struct.SoftVersion);
            try
            {
                // Any count other than exactly one inserted row leaves the result at 1.
                if (cmd.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 2;
            }
        }
        return return_value;
    }
    public int deleteVersionData()
    {
        int return_value = 0;//--删除数据数目--//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        MySqlCommand command = new MySqlCommand("truncate table version", DatabaseConnection);
        try
        {
            command.ExecuteNonQuery();
            // Returns 1 as a success flag after truncating, not the number of rows removed; 0
            // means offline or an error.
            return_value = 1;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
        }
        return return_value;
    }
    public int modifyVersionData(VersionStructClass version_struct)
    {
        int return_value = 0;
        // Replacing works the same as adding because addVersionData truncates first. Its code 0
        // becomes 1 here, and every other code (offline, null argument or error) becomes 0.
        if (addVersionData(version_struct) == 0)
        {
            return_value = 1;
        }
        return return_value;
    }
    /// <summary>
    /// The ref object is filled in place rather than replaced, and a null argument returns 0
    /// without a query. Every row is read and later rows overwrite earlier fields. The result is
    /// the row count: 1 after a normal addVersionData, but 2 if a truncate had failed before an
    /// insert, and then the fields hold whichever row was read last.
    /// </summary>
    public int queryVersionData(ref VersionStructClass version_struct)
    {
        int return_value = 0;//--查找到的数据数目--//
        if (DatabaseConnection == null)
        {
            return 0;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        if (version_struct != null)
        {
            MySqlCommand command = new MySqlCommand("select table_version, nl4_version, soft_version from version"
                , DatabaseConnection);
            try
            {
                MySqlDataReader result = command.ExecuteReader();
                while (result.Read())
                {
                    // The unboxing cast needs table_version to come back as a 32-bit int, which
                    // the int column supplies.
                    version_struct.Version = (int)(result.GetValue(0));//-版本-//
                    version_struct.NL4Version = result.GetString(1);//-NL4软件版本-//
                    version_struct.SoftVersion = result.GetString(2);//-服务器软件版本-//
                    return_value++;
                }
                result.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // An error during the read resets the count to 0, though fields already assigned
                // from earlier rows keep their new values.
                return_value = 0;
            }
        }
        return return_value;
    }

    //NL4数据表操作类//
    public byte createNL4DataTable()
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表创建NL4数据库错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // The 22 columns use the same names that addNL4Parameters binds. mac is the primary key,
        // so there is at most one row per MAC address and it cannot be NULL; a null MAC from the
        // struct is stored as ''. group_name holds at most 10 characters.
        string cmd = "create table nl4_table(" +
            "vpn_ip varchar(50), " +
            "wan_ip varchar(50), " +
            "mac varchar(50), " +
            "port int, " +
            "http_status int, " +
            "ipv4 varchar(50), " +
            "client_id varchar(50), " +
            "site_id varchar(50), " +
            "status int, " +
            "fai int, " +
            "nl4_version varchar(50), " +
            "nl4_connect_status varchar(50), " +
            "hash_key varchar(50), " +
            "https_port int, " +
            "execution_status int, " +
            "connect_time datetime, " +
            "offline_time datetime, " +
            "flash_state tinyint, " +
            "device_state int, " +
            "device_type tinyint, " +
            "group_name varchar(10)," +
            "iframe tinyint, " +
            "primary key(mac)" +
            ")";
        MySqlCommand command = new MySqlCommand(cmd, DatabaseConnection);
        try
        {
            // As in createVersionTable, the success code 0 relies on the create statement
            // reporting zero affected rows.
            return_value = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        return return_value;
    }
    public byte truncateNL4DataTable()
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表清除NL4数据库错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // Removes every row, the same work as deleteNL4Data(). This one reports through byte
        // codes, with the affected-row count cast to byte.
        MySqlCommand command = new MySqlCommand("truncate table nl4_table", DatabaseConnection);
        try
        {
            return_value = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        return return_value;
    }
    public byte isNL4DataTable()
    {
        byte return_value = 1;//1代表掉线，0代表链接成功，2代表查找表存在错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // In a LIKE pattern the underscore matches any single character, so another table name
        // could match. The exact string check below keeps only nl4_table.
        MySqlCommand cmd = new MySqlCommand("show tables like 'nl4_table'", DatabaseConnection);
        try
        {
            MySqlDataReader result = cmd.ExecuteReader();
            if (result.Read())
            {
                if (!result.IsDBNull(0))
                {
                    if (result.GetString(0) == "nl4_table")
                    {
                        return_value = 0;
                    }
                }
            }
            result.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 2;
        }
        return return_value;
    }
    public byte addNL4Data(NL4StructClass nl4_struct_data)
    {
        byte return_value = 1;//1代表掉线，0代表插入成功，2代表插入行数不对，3代表插入NL4数据库错误//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // Null data returns 1, the offline code, without touching the table.
        if (nl4_struct_data != null)
        {
            // MySQL accepts value as well as values in an insert. Every placeholder uses the "@"
            // prefix that addNL4Parameters is given below.
            string cmd = "insert into nl4_table " +
                        "(vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, " +
                        "site_id, status, fai, nl4_version, nl4_connect_status, " +
                        "hash_key, https_port, execution_status, " +
                        "connect_time, offline_time, " +
                        "flash_state, device_state, device_type, group_name, iframe) " +
                        "value(@vpn_ip, @wan_ip, @mac, @port, @http_status, @ipv4, @client_id, " +
                        "@site_id, @status, @fai, @nl4_version, @nl4_connect_status, " +
                        "@hash_key, @https_port, @execution_status, " +
                        "@connect_time, @offline_time, " +
                        "@flash_state, @device_state, @device_type, @group_name, @iframe)";
            MySqlCommand command = new MySqlCommand(cmd, DatabaseConnection);
            addNL4Parameters(command, "@", nl4_struct_data);
            try
            {
                // Inserting a mac that already exists violates the primary key and throws, giving
                // 3, not 2. Code 2 is only for an unexpected row count.
                if (command.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
                else
                {
                    return_value = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 3;
            }
        }
        return return_value;
    }
    public int deleteNL4Data()
    {
        int return_value = 0;
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // Returns 1 as a success flag, not a row count, unlike the other two deleteNL4Data
        // overloads, which return the number of rows deleted.
        MySqlCommand command = new MySqlCommand("truncate table nl4_table", DatabaseConnection);
        try
        {
            command.ExecuteNonQuery();
            return_value = 1;
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_value = 0;
        }
        return return_value;
    }
    public int deleteNL4Data(string mac)
    {
        int return_value = 0;//--删除数据数目--//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        if (mac != null)
        {
            // mac is the primary key, so the result is 0 or 1. A null mac returns 0 without a
            // query, while an empty string matches a row stored with an empty mac.
            MySqlCommand command = new MySqlCommand("delete from nl4_table where mac = @mac", DatabaseConnection);
            addParameter(command, "@mac", mac);
            try
            {
                return_value = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    public int deleteNL4Data(NL4StructClass nl4_struct_data)
    {
        int return_value = 0;//--删除数据数目--//
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        if (nl4_struct_data != null)
        {
            // Every column must equal the passed row, so a row with any field changed since it was
            // read is not deleted and 0 comes back. A column holding SQL NULL never matches with
            // '=', so such a row cannot be removed through this overload.
            string cmd = "delete from nl4_table where vpn_ip = @vpn_ip and " +
                "wan_ip = @wan_ip and mac = @mac and port = @port and http_status = @http_status and " +
                "ipv4 = @ipv4 and client_id = @client_id and site_id = @site_id and status = @status and " +
                "fai = @fai and nl4_version = @nl4_version and nl4_connect_status = @nl4_connect_status and " +
                "hash_key = @hash_key and https_port = @https_port and execution_status = @execution_status and " +
                "connect_time = @connect_time and offline_time = @offline_time and flash_state = @flash_state and " +
                "device_state = @device_state and device_type = @device_type and group_name = @group_name and " +
                "iframe = @iframe";
            MySqlCommand command = new MySqlCommand(cmd, DatabaseConnection);
            addNL4Parameters(command, "@", nl4_struct_data);
            try
            {
                // Returns the number of rows deleted, which the mac primary key limits to 0 or 1.
                return_value = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
    public int modifyNL4Data(NL4StructClass old_nl4_struct_data, NL4StructClass new_nl4_struct_data)
    {
        int return_value = 0;
        if (DatabaseConnection == null)
        {
            return return_value;//--还没有连接--//
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;//--打开数据库错误，关闭数据库重置数据库连接对象--//
        }
        // If either argument is null, 0 is returned without touching the table.
        if ((old_nl4_struct_data != null) && (new_nl4_struct_data != null))
        {
            // iframe is matched in the where clause and set like every other column. Every old
            // column must equal the stored row, so a row changed since
            // it was read gives 0.
            string cmd = "update nl4_table set vpn_ip = @new_vpn_ip, wan_ip = @new_wan_ip, mac = @new_mac, " +
                "port = @new_port, http_status = @new_http_status, ipv4 = @new_ipv4, client_id = @new_client_id, " +
                "site_id = @new_site_id, status = @new_status, fai = @new_fai, nl4_version = @new_nl4_version, " +
                "nl4_connect_status = @new_nl4_connect_status, hash_key = @new_hash_key, https_port = @new_https_port, " +
                "execution_status = @new_execution_status, connect_time = @new_connect_time, offline_time = @new_offline_time, " +
                "flash_state = @new_flash_state, device_state = @new_device_state, device_type = @new_device_type, " +
                "group_name = @new_group_name, iframe = @new_iframe where vpn_ip = @old_vpn_ip and wan_ip = @old_wan_ip and mac = @old_mac and " +
                "port = @old_port and http_status = @old_http_status and ipv4 = @old_ipv4 and client_id = @old_client_id and " +
                "site_id = @old_site_id and status = @old_status and fai = @old_fai and nl4_version = @old_nl4_version and " +
                "nl4_connect_status = @old_nl4_connect_status and hash_key = @old_hash_key and https_port = @old_https_port and " +
                "execution_status = @old_execution_status and connect_time = @old_connect_time and offline_time = @old_offline_time and " +
                "flash_state = @old_flash_state and device_state = @old_device_state and device_type = @old_device_type and " +
                "group_name = @old_group_name and iframe = @old_iframe";
            MySqlCommand command = new MySqlCommand(cmd, DatabaseConnection);
            // Two full parameter sets are bound, told apart only by the @new_ and @old_ prefixes.
            // The argument given to each call decides which row is matched and which values are
            // written.
            addNL4Parameters(command, "@new_", new_nl4_struct_data);
            addNL4Parameters(command, "@old_", old_nl4_struct_data);
            try
            {
                // Returns rows affected, at most 1 because mac is the key in the where clause.
                // Changing mac to one another row already uses breaks the primary key and throws,
                // which also gives 0, the same as no match.
                return_value = command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 0;
            }
        }
        return return_value;
    }
}

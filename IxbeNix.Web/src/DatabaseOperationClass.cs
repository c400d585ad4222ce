/*
 * Wraps a MySQL server for the nl4_database schema: creating and dropping that database, holding
 * one shared connection to it, and creating, checking, filling, querying and changing the version
 * table and nl4_table. The connect methods open DatabaseConnection once, and later calls reuse it.
 * Each table method first checks that field and gives up with its starting result if it is null or
 * in the Closed state, so connectionDatabase must be called before any table work. createDatabase
 * and deleteDatabase use their own short-lived connection and then close and clear the shared one,
 * so the caller must reconnect afterwards. Row data for nl4_table is bound through one helper that
 * maps NL4StructClass fields to named parameters, so insert, delete and update share the same
 * column mapping. Return codes mix DEFINE constants, the literals 2 and 3, and raw row counts, and
 * they differ from method to method.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using System.Security.Cryptography;


public partial class DatabaseOperationClass
{
    /// <summary>
    /// Shared connection used by every table method; null means not connected. connectionDatabase
    /// only builds one when this is null. closeDatabase, isDatabaseConnect, the table-method guards
    /// and the create/delete database methods set it back to null, so the next connect builds a
    /// fresh object.
    /// </summary>
    private MySqlConnection DatabaseConnection = null;
    private int MySqlVersionNumber = 90;

    public DatabaseOperationClass()
    {

    }

    /*##################################################*
    * Function : void printfDatabaseErrorDiary
    * Module :
    * Description
    * - DB Error Diary 함수.
    * Input Parameter
    * 1. error_information - Error 내용
    * Return
    * 1. (void)
    *##################################################*/
    private void printfDatabaseErrorDiary(string error_information)
    {
    }

    /* 쿼리 파라미터에 넣을 문자열 값 (null 은 빈 문자열) */
    private static string toSqlText(object value)
    {
        // A null value becomes an empty string rather than a null parameter, so text columns
        // written through this helper hold '' instead of NULL. Any other value is bound as its
        // ToString() text.
        return (value == null) ? "" : value.ToString();
    }

    /* NL4 데이터 구조체의 값을 쿼리 파라미터로 추가하는 함수 */
    private void addNL4DataParameters(MySqlCommand command, string prefix, NL4StructClass nl4_struct_data)
    {
        // Binds all 22 nl4_table columns as parameters named prefix plus column name; for example,
        // prefix "@new_" gives "@new_vpn_ip". The prefix lets modifyNL4Data put the new and old
        // values of a row on the same command without name clashes. Text fields go through
        // toSqlText, and numeric fields are bound as their own values.
        command.Parameters.AddWithValue(prefix + "vpn_ip", toSqlText(nl4_struct_data.VPN_Address));
        command.Parameters.AddWithValue(prefix + "wan_ip", toSqlText(nl4_struct_data.WAN_Address));
        command.Parameters.AddWithValue(prefix + "mac", toSqlText(nl4_struct_data.MAC_Address));
        command.Parameters.AddWithValue(prefix + "port", nl4_struct_data.Port);
        command.Parameters.AddWithValue(prefix + "http_status", nl4_struct_data.HttpStatus);
        command.Parameters.AddWithValue(prefix + "ipv4", toSqlText(nl4_struct_data.IPv4));
        command.Parameters.AddWithValue(prefix + "client_id", toSqlText(nl4_struct_data.ClientId));
        command.Parameters.AddWithValue(prefix + "site_id", toSqlText(nl4_struct_data.SiteId));
        command.Parameters.AddWithValue(prefix + "status", nl4_struct_data.Status);
        command.Parameters.AddWithValue(prefix + "fai", nl4_struct_data.FAI);
        command.Parameters.AddWithValue(prefix + "nl4_version", toSqlText(nl4_struct_data.NL4Verision));
        command.Parameters.AddWithValue(prefix + "nl4_connect_status", toSqlText(nl4_struct_data.NL4ConnectStatus));
        command.Parameters.AddWithValue(prefix + "hash_key", toSqlText(nl4_struct_data.HashKey));
        command.Parameters.AddWithValue(prefix + "https_port", nl4_struct_data.S_Port);
        command.Parameters.AddWithValue(prefix + "execution_status", nl4_struct_data.NL4ExecutionStatus);
        // Times are bound as text with whole-second resolution, which matches the datetime columns
        // of nl4_table (created without fractional seconds). This keeps the equality tests in
        // deleteNL4Data and modifyNL4Data comparing at the same resolution.
        command.Parameters.AddWithValue(prefix + "connect_time", nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"));
        command.Parameters.AddWithValue(prefix + "offline_time", nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss"));
        command.Parameters.AddWithValue(prefix + "flash_state", nl4_struct_data.FlashState);
        command.Parameters.AddWithValue(prefix + "device_state", nl4_struct_data.DeviceExpirationState);
        command.Parameters.AddWithValue(prefix + "device_type", nl4_struct_data.DeviceType);
        command.Parameters.AddWithValue(prefix + "group_name", toSqlText(nl4_struct_data.GroupName));
        command.Parameters.AddWithValue(prefix + "iframe", nl4_struct_data.Iframe);
    }

    /* 데이터베이스 생성 */
    /* localhost 등의 서버 주소 지정없이 바로 api 서버에서 생성할경우, 사용. */
    public byte createDatabase(string userid, string password)
    {
        // Ends as DEFINE.OK if either attempt runs the statement, or 3 if both throw
        // MySqlException. Exceptions of other types are not caught and propagate to the caller.
        byte result = DEFINE.ERROR;
        // The first attempt requires TLS to the local server. No database is named in the
        // connection string because the one being created may not exist yet.
        MySqlConnection create_database_connector = new MySqlConnection("server = localhost; SslMode=Required ; userid = " + userid + "; password = " + password);
        MySqlCommand create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

        try
        {
            create_database_connector.Open();
            create_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            // Retries once with the same credentials but without the SslMode key, so the driver's
            // default SSL handling applies. The retry also runs when the connection opened but the
            // statement failed; for example, if nl4_database already exists, both attempts throw
            // and the result is 3.
            create_database_connector = new MySqlConnection("server = localhost; userid = " + userid + "; password = " + password);
            create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

            try
            {
                create_database_connector.Open();
                create_database_command.ExecuteNonQuery();

                result = DEFINE.OK;
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());

                result = 3;
            }
        }

        // Closes whichever connector object is current. The shared DatabaseConnection is also
        // closed and cleared, so table methods need a new connectionDatabase call after this.
        create_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /* 데이터베이스 생성 */
    /* 서버 주소값만을 지정하여 바로 데이터 베이스를 초기화 할 경우, 사용. */
    public byte createDatabase(string server_address, string userid, string password)
    {
        // Same flow as the localhost overload, with the server taken from server_address. It tries
        // SslMode=Required first, retries without it on MySqlException, returns DEFINE.OK or 3,
        // and closes and clears the shared connection at the end.
        byte result = DEFINE.ERROR;
        MySqlConnection create_database_connector = new MySqlConnection("server = " + server_address + "; SslMode=Required ; userid = " + userid + "; password = " + password);
        MySqlCommand create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

        try
        {
            create_database_connector.Open();
            create_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            create_database_connector = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password);
            create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

            try
            {
                create_database_connector.Open();
                create_database_command.ExecuteNonQuery();

                result = DEFINE.OK;
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());

                result = 3;
            }
        }

        create_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /* 데이터베이스 생성 */
    /* 서버주소, SSL 모드에 대해서 데이터 베이스를 초기화 하는 경우, 사용. */
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        // With an explicit ssl_mode there is no retry: one attempt, returning DEFINE.OK on success
        // or 2 on MySqlException. The ssl_mode text is placed into the connection string as given,
        // so it must be a value the driver accepts for SslMode.
        byte result = DEFINE.ERROR;
        MySqlConnection create_database_connector = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password + "; SslMode = " + ssl_mode);
        MySqlCommand create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

        try
        {
            create_database_connector.Open();
            create_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            result = 2;
        }

        // Cleanup matches the other overloads: the shared connection is cleared whether or not the
        // statement succeeded.
        create_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /// <summary>
    /// Like the ssl_mode overload, this makes a single attempt with no fallback and returns
    /// DEFINE.OK or 2. It also passes a client certificate file and its password through the
    /// connection string.
    /// </summary>
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode, string certificate_file, string certificate_password)
    {
        byte result = DEFINE.ERROR;
        MySqlConnection create_database_connector = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password + "; SslMode = " + ssl_mode + "; CertificateFile = " + certificate_file + "; CertificatePassword = " + certificate_password);
        MySqlCommand create_database_command = new MySqlCommand("create database nl4_database", create_database_connector);

        try
        {
            create_database_connector.Open();
            create_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            result = 2;
        }

        create_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }


    /* 데이터베이스 연결 */
    public bool connectionDatabase(string userid, string password)
    {
        // Returns true without any check when DatabaseConnection already exists, even if that
        // connection was opened for another server or user. A caller that needs a different target
        // must call closeDatabase first.
        try
        {
            if (DatabaseConnection == null)
            {
                // Naming nl4_database here lets the unqualified table names in later statements
                // resolve to that schema. This first try requires TLS.
                DatabaseConnection = new MySqlConnection("server = localhost; SslMode=Required ; userid = " + userid + "; password = " + password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException e)
        {
            // The failed object is discarded before the retry, which is why the inner null check
            // passes. The retry drops SslMode=Required but keeps the database name.
            DatabaseConnection = null;
            printfDatabaseErrorDiary(e.ToString());
           try
            {
                if (DatabaseConnection == null)
                {
                    DatabaseConnection = new MySqlConnection("server = localhost; userid = " + userid + "; password = " + password + "; database = nl4_database");
                    DatabaseConnection.Open();
                }
            }
            catch (MySqlException error)
            {
                DatabaseConnection = null;
                printfDatabaseErrorDiary(error.ToString());
                return false;
            }
        }

        // True means DatabaseConnection is non-null and was opened by this call or an earlier one.
        // It says nothing about the connection's current state, which isDatabaseConnect checks.
        return true;
    }

    /* 데이터베이스 연결 */
    /* 몇몇 함수들은 서버 주소를 반환 하기 때문에, 이런 함수들의 결과로 얻은 서버 주소값이 들어오면 서버의 주소를 정의된 값 대신 사용하여 데이터 베이스 연결을 시도 한다. */
    public bool connectionDatabase(string server_address, string userid, string password)
    {
        // Same as the localhost overload, but the server comes from server_address; it keeps the
        // TLS-required first attempt and the plain retry.
        try
        {
            if (DatabaseConnection == null)
            {
                DatabaseConnection = new MySqlConnection("server = " + server_address + ";  SslMode=Required ; userid = " + userid + "; password = " + password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException e)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(e.ToString());
            try
            {
                if (DatabaseConnection == null)
                {
                    DatabaseConnection = new MySqlConnection("server = " + server_address + ";  userid = " + userid + "; password = " + password + "; database = nl4_database");
                    DatabaseConnection.Open();
                }
            }
            catch (MySqlException error)
            {
                DatabaseConnection = null;
                printfDatabaseErrorDiary(error.ToString());
                return false;
            }
        }

        return true;
    }


    /* 데이터베이스 연결 */
    /* 서버 주소, ssl 모드를 지정하여 연결. */
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        // Single attempt with the caller's SslMode. On MySqlException the field is cleared and
        // false is returned, with no retry.
        try
        {
            if (DatabaseConnection == null)
            {
                DatabaseConnection = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password + "; SslMode = " + ssl_mode + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException e)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(e.ToString());
            return false;
        }

        return true;
    }

    /* 서버 주소, ssl 모드, 인증서 파일, 인증서 비밀번호를 지정하여 연결 */
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode, string certificate_file, string certificate_password)
    {
        // Adds a client certificate and its password to the single attempt; failure handling
        // matches the ssl_mode overload.
        try
        {
            if (DatabaseConnection == null)
            {
                DatabaseConnection = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password + "; SslMode = " + ssl_mode + "; CertificateFile = " + certificate_file + "; CertificatePassword = " + certificate_password + "; database = nl4_database");
                DatabaseConnection.Open();
            }
        }
        catch (MySqlException e)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(e.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Drops nl4_database with all its tables, using the same two-attempt pattern as
    /// createDatabase: SslMode=Required first, then no SslMode, returning DEFINE.OK or 3. Dropping
    /// a database that does not exist throws, so both attempts fail and 3 is returned.
    /// </summary>
    public byte deleteDatabase(string userid, string password)
    {
        byte result = DEFINE.ERROR;
        MySqlConnection drop_database_connector = new MySqlConnection("server = localhost; SslMode=Required ; userid = " + userid + "; password = " + password);
        MySqlCommand drop_database_command = new MySqlCommand("drop database nl4_database", drop_database_connector);

        try
        {
            drop_database_connector.Open();
            drop_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            drop_database_connector = new MySqlConnection("server = localhost; userid = " + userid + "; password = " + password);
            drop_database_command = new MySqlCommand("drop database nl4_database", drop_database_connector);

            try
            {
                drop_database_connector.Open();
                drop_database_command.ExecuteNonQuery();

                result = DEFINE.OK;
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());

                result = 3;
            }
        }

        // The shared connection is closed and cleared because it points at the database that was
        // just dropped.
        drop_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /// <summary>
    /// Remote-server variant of the two-attempt drop, with the same result codes and the same
    /// cleanup of both connections.
    /// </summary>
    public byte deleteDatabase(string server_address, string userid, string password)
    {
        byte result = DEFINE.ERROR;
        MySqlConnection drop_database_connector = new MySqlConnection("server = " + server_address + "; SslMode=Required ; userid = " + userid + "; password = " + password);
        MySqlCommand drop_database_command = new MySqlCommand("drop database nl4_database", drop_database_connector);

        try
        {
            drop_database_connector.Open();
            drop_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());

            drop_database_connector = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password);
            drop_database_command = new MySqlCommand("drop database nl4_database", drop_database_connector);

            try
            {
                drop_database_connector.Open();
                drop_database_command.ExecuteNonQuery();

                result = DEFINE.OK;
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());

                result = 3;
            }
        }

        drop_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /// <summary>
    /// Single drop attempt with the caller's SslMode. It returns DEFINE.OK or 2 and clears the
    /// shared connection either way.
    /// </summary>
    public byte deleteDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        byte result = DEFINE.ERROR;
        MySqlConnection drop_database_connector = new MySqlConnection("server = " + server_address + "; userid = " + userid + "; password = " + password + "; SslMode = " + ssl_mode);
        MySqlCommand drop_database_command = new MySqlCommand("drop database nl4_database", drop_database_connector);

        try
        {
            drop_database_connector.Open();
            drop_database_command.ExecuteNonQuery();

            result = DEFINE.OK;
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            result = 2;
        }

        drop_database_connector.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return result;
    }

    /* 데이터베이스 연결 상태 확인 */
    /* MySqlConnection 클래스의 .State 를 선언하였고 true /  false (연결/끊김)을 반환한다 */
    public bool isDatabaseConnect()
    {
        if (DatabaseConnection == null)
        {
            return false;   /* 커넥션이 NULL 이면 false */
        }

        // Only the Closed state counts as disconnected; any other state returns true. A closed
        // connection is released so the next connectionDatabase call builds a new object instead
        // of returning true for the stale one.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return false;
        }

        return true;
    }

    /* 데이터베이스 종료 */
    public void closeDatabase()
    {
        // Does nothing when there is no connection. Afterwards, connectionDatabase will build and
        // open a new one.
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
    }





    /*###################################################################################*
    *#####################################################################################*
    *######################################## VERSION ####################################*
    *#####################################################################################*
    *#####################################################################################*/

    /* 버전 관련 테이블 생성하는 테이블 */
    public byte createVersionTable()
    {
        // Starts at DEFINE.ERROR, which is returned unchanged when the connection guard below
        // fails.
        byte result = DEFINE.ERROR;

        /* 데이터베이스가 연결되어 있어야만 처리한다. */
        if (DatabaseConnection == null)
        {
            return result;
        }

        // The same guard as isDatabaseConnect is repeated in each table method: a Closed
        // connection is released, and the method returns its starting value.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The table is keyed on id; addVersionData empties it before each insert, so it normally
        // holds a single row.
        MySqlCommand create_version_table_command = new MySqlCommand("create table version(table_version int,id int, nl4_version varchar(50), soft_version varchar(50), primary key(id))", DatabaseConnection);
        try
        {
            // On success the result is the driver's affected-row count cast to byte, not a DEFINE
            // code. The value 2 marks a MySqlException, such as when the table already exists.
            result = (byte)create_version_table_command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }

        return result;
    }

    /* 버전 테이블 여부를 확인하는 함수 */
    public byte isVersionTable()
    {
        byte result = DEFINE.ERROR;
        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The LIKE pattern has no wildcard characters, so only a table named exactly version can
        // be listed. When that table is absent the reader yields no rows and the result stays
        // DEFINE.ERROR.
        MySqlCommand isVersionTableCommand = new MySqlCommand("show tables like 'version'", DatabaseConnection);

        try
        {
            MySqlDataReader isTable = isVersionTableCommand.ExecuteReader();

            // Returns DEFINE.OK only when a non-null first column equals the table name; a query
            // error returns 2.
            if ((isTable.Read()) && (isTable.IsDBNull(0) != true))
            {
                if (isTable.GetString(0) == "version")
                     result = DEFINE.OK;     /* 버전 테이블 생성됨. */
            }
            isTable.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }

        return result;
    }

    /* 버전 관련 테이블에 데이터 입력 */
    public byte addVersionData(VersionStructClass version_struct)
    {
        byte result = DEFINE.ERROR;
        string insert_sql;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null struct returns DEFINE.ERROR without touching the table.
        if (version_struct != null)
        {
            // The table is emptied before the insert so it keeps a single row, which makes this
            // method a replace as well as an add. A failed truncate is passed to
            // printfDatabaseErrorDiary, and the insert is still attempted.
            query = new MySqlCommand("truncate table version", DatabaseConnection);
            try
            {
                query.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
            }

            insert_sql = "insert into version (table_version,id, nl4_version, soft_version) values( @table_version, @id, @nl4_version, @soft_version)";

            // Because the truncate has already run, an insert that fails here leaves the table
            // with no rows.
            query = new MySqlCommand(insert_sql, DatabaseConnection);
            query.Parameters.AddWithValue("@table_version", version_struct.Version);
            query.Parameters.AddWithValue("@id", version_struct.ID);
            query.Parameters.AddWithValue("@nl4_version", toSqlText(version_struct.NL4Version));
            query.Parameters.AddWithValue("@soft_version", toSqlText(version_struct.SoftVersion));
            try
            {
                // Returns DEFINE.OK only when exactly one row is inserted; any other count keeps
                // DEFINE.ERROR. A MySqlException, such as a duplicate id after a failed truncate,
                // gives 2.
                if (query.ExecuteNonQuery() == 1)
                {
                    result = DEFINE.OK;
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = 2;
            }
        }

        return result;
    }

    /* 버전 관련 테이블 내용 삭제 */
    public int deleteVersionData()
    {
        // Starts at DEFINE.OK, which is also returned when there is no usable connection. A
        // successful truncate gives DEFINE.TRUE, and a MySqlException leaves DEFINE.OK.
        int result = DEFINE.OK;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        query = new MySqlCommand("truncate table version", DatabaseConnection);
        try
        {
            query.ExecuteNonQuery();
            result = DEFINE.TRUE;
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
        }

        return result;
    }

    /* 버전 관련 테이블 내용 수정 */
    public int modifyVersionData(VersionStructClass version_struct)
    {
        int result = DEFINE.OK;

        // There is no separate update statement: addVersionData truncates and re-inserts,
        // replacing the whole row. Its DEFINE.OK becomes DEFINE.TRUE, and every other code,
        // including 2, becomes DEFINE.OK.
        if (addVersionData(version_struct) == DEFINE.OK) result = DEFINE.TRUE;

        return result;
    }

    /* 버전 관련 테이블 내용 조회 */
    public int queryVersionData(ref VersionStructClass version_struct)
    {
        // result doubles as a row counter: it starts at DEFINE.FALSE and gains one for each row
        // read. With a connection and a non-null struct it ends at DEFINE.FALSE plus the number of
        // rows, or is reset to DEFINE.FALSE after a MySqlException.
        int result = DEFINE.FALSE;
        // The column order here differs from the table definition. The reader indexes below follow
        // this select list, so id is at index 3.
        string select_sql = "select table_version, nl4_version, soft_version,id from version";
        MySqlCommand query;   

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (version_struct != null)
        {
            query = new MySqlCommand(select_sql, DatabaseConnection);

            try
            {
                MySqlDataReader read_out = query.ExecuteReader();
                // Each row overwrites the same struct, so if several rows exist the last one read
                // wins. With no rows, the struct keeps the values it came in with.
                while (read_out.Read())
                {
                    // The casts match the int columns of the version table, and GetString reads
                    // its varchar columns.
                    version_struct.Version = (int)read_out.GetValue(0);
                    version_struct.NL4Version = read_out.GetString(1);
                    version_struct.SoftVersion = read_out.GetString(2);
                    version_struct.ID = (int)read_out.GetValue(3);
                    result++;
                }
                read_out.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = DEFINE.FALSE;
            }
        }

        return result;
    }











    /*############################################################################################################*
    *##############################################################################################################*
    *#################################################### NL4 ####################################################*
    *##############################################################################################################*
    *##############################################################################################################*/

    /* NL4 관련 데이터 테이블을 생성하는 함수 */
    public byte createNL4DataTable()
    {
        byte result = DEFINE.ERROR;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Column names and order must stay in step with addNL4DataParameters and the SQL in
        // addNL4Data, deleteNL4Data and modifyNL4Data. mac is the primary key, so each MAC address
        // appears at most once and inserting a second row with the same mac fails. group_name
        // holds at most 10 characters.
        MySqlCommand create_table_command = new MySqlCommand("create table nl4_table(vpn_ip varchar(50), wan_ip varchar(50), mac varchar(50), port int, http_status int, ipv4 varchar(50), client_id varchar(50), site_id varchar(50), status int, fai int, nl4_version varchar(50), nl4_connect_status varchar(50), hash_key varchar(50), https_port int, execution_status int, connect_time datetime, offline_time datetime, flash_state tinyint, device_state int, device_type tinyint, group_name varchar(10),iframe tinyint, primary key(mac))", DatabaseConnection);

        try
        {
            // On success this is the affected-row count cast to byte; 2 marks a MySqlException,
            // such as when the table already exists.
            result = (byte)create_table_command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
           result = 2;
        }

        return result;
    }

    /* NL4 관련 데이터 테이블의 내용을 초기화 하는 함수 (주의) */
    public byte truncateNL4DataTable()
    {
        byte result = DEFINE.ERROR;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Removes every row with the same statement as deleteNL4Data(), but reports byte codes:
        // the driver's count on success, 2 on error, and DEFINE.ERROR without a connection.
        MySqlCommand truncate_table_command = new MySqlCommand("truncate table nl4_table", DatabaseConnection);

        try
        {
            result = (byte)truncate_table_command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }

        return result;
    }


    /* NL4 데이터 테이블의 여부를 확인하는 함수 */
    public byte isNL4DataTable()
    {
        byte result = DEFINE.ERROR;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // In LIKE the underscore matches any single character, so this pattern could also list a
        // name such as nl4xtable. The exact string comparison below keeps only nl4_table.
        MySqlCommand isTableCommand = new MySqlCommand("show tables like 'nl4_table'", DatabaseConnection);

        try
        {
            MySqlDataReader isTable = isTableCommand.ExecuteReader();

            if ((isTable.Read()) && (isTable.IsDBNull(0) != true))
            {
                if (isTable.GetString(0) == "nl4_table")
                    result = DEFINE.OK;    /* NL4 테이블 생성됨. */
            }
            isTable.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            result = 2;
        }

        return result;
    }


    /* NL4 테이블에 내용을 추가 하는 함수 */
    public byte addNL4Data(NL4StructClass nl4_struct_data)
    {
        byte result = DEFINE.ERROR;
        string insert_sql;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (nl4_struct_data != null)
        {
            // MySQL accepts VALUE as a synonym of VALUES. The parameter names come from
            // addNL4DataParameters with prefix "@", so any column added to one must be added to
            // the other.
            insert_sql = "insert into nl4_table (vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name, iframe) value(@vpn_ip, @wan_ip, @mac, @port, @http_status, @ipv4, @client_id, @site_id"
                + ", @status, @fai, @nl4_version, @nl4_connect_status, @hash_key, @https_port, @execution_status, @connect_time, @offline_time, "
                + "@flash_state, @device_state, @device_type, @group_name, @iframe)";

            query = new MySqlCommand(insert_sql, DatabaseConnection);
            addNL4DataParameters(query, "@", nl4_struct_data);
            try
            {
                // Result codes: DEFINE.OK for one inserted row, 2 for any other count, and 3 for a
                // MySqlException, for example a mac that already exists. DEFINE.ERROR comes back
                // with no connection or a null struct.
                if (query.ExecuteNonQuery() == 1)
                {
                    result = DEFINE.OK;
                }
                else
                {
                    result = 2;
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = 3;
            }
        }

        return result;
    }

    /* NL4 테이블의 모든 데이터 삭제 */
    public int deleteNL4Data()
    {
        // Starts at DEFINE.OK, which is returned unchanged when there is no usable connection. It
        // becomes DEFINE.TRUE after the truncate, or DEFINE.FALSE on MySqlException.
        int result = DEFINE.OK;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        query = new MySqlCommand("truncate table nl4_table", DatabaseConnection);
        try
        {
            query.ExecuteNonQuery();
            result = DEFINE.TRUE;
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            result = DEFINE.FALSE;
        }

        return result;
    }

    /* NL4 테이블의 MAC 주소가 일치하는 데이터 삭제 */
    public int deleteNL4Data(string mac)
    {
        int result = DEFINE.OK;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null mac or a missing connection returns the starting DEFINE.OK, and a query error
        // returns DEFINE.FALSE.
        if (mac != null)
        {
            query = new MySqlCommand("delete from nl4_table where mac = @mac", DatabaseConnection);
            query.Parameters.AddWithValue("@mac", mac);
            try
            {
                // The deleted row count is returned directly; because mac is the primary key it is
                // 0 or 1.
                result = query.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = DEFINE.FALSE;
            }
        }

        return result;
    }


    /* NL4 테이블의 NL4 데이터 구조체와 일치하는 데이터 삭제 */
    public int deleteNL4Data(NL4StructClass nl4_struct_data)
    {
        int result = DEFINE.OK;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (nl4_struct_data != null)
        {
            // Deletes only a row that equals the struct in all 22 columns; one differing field,
            // such as a changed status, matches nothing and returns 0. Rows written by addNL4Data
            // hold '' for null text fields, and toSqlText turns null fields here into '' too, so
            // those rows still match.
            query = new MySqlCommand("delete from nl4_table where vpn_ip = @vpn_ip and wan_ip = @wan_ip and mac = @mac and port = @port and http_status = @http_status and ipv4 = @ipv4 and client_id = @client_id and site_id = @site_id and status = @status and fai = @fai and nl4_version = @nl4_version and nl4_connect_status = @nl4_connect_status and hash_key = @hash_key and https_port = @https_port and execution_status = @execution_status"
                + " and connect_time = @connect_time and offline_time = @offline_time and flash_state = @flash_state and device_state = @device_state and device_type = @device_type and group_name = @group_name and iframe = @iframe", DatabaseConnection);
            addNL4DataParameters(query, "@", nl4_struct_data);

            try
            {
                // The return value is the deleted row count, at most 1 because mac is the key.
                // With no connection or a null struct, DEFINE.OK is returned instead.
                result = query.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = DEFINE.FALSE;
            }
        }

        return result;
    }


    /* NL4 테이블의 특정 NL4 데이터 구조체를 수정하는 함수 */
    public int modifyNL4Data(NL4StructClass old_nl4_struct_data, NL4StructClass new_nl4_struct_data)
    {
        int result = DEFINE.OK;
        MySqlCommand query;

        if (DatabaseConnection == null)
        {
            return result;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Both structs are required; if either is null, the starting DEFINE.OK is returned and
        // nothing runs.
        if ((old_nl4_struct_data != null) && (new_nl4_struct_data != null))
        {
            // The where clause is the same all-column match as deleteNL4Data(NL4StructClass), so
            // old_nl4_struct_data must equal the stored row exactly. The set clause rewrites every
            // column, including mac.
            query = new MySqlCommand("update nl4_table set vpn_ip = @new_vpn_ip, wan_ip = @new_wan_ip, mac = @new_mac, port = @new_port, http_status = @new_http_status, ipv4 = @new_ipv4, client_id = @new_client_id, site_id = @new_site_id, status = @new_status, fai = @new_fai, nl4_version = @new_nl4_version, nl4_connect_status = @new_nl4_connect_status, hash_key = @new_hash_key, https_port = @new_https_port, execution_status = @new_execution_status, connect_time = @new_connect_time"
                + ", offline_time = @new_offline_time, flash_state = "
                + "@new_flash_state, device_state = @new_device_state, device_type = @new_device_type, group_name = @new_group_name, iframe = @new_iframe where vpn_ip = "
                + "@old_vpn_ip and wan_ip = @old_wan_ip and mac = "
                + "@old_mac and port = @old_port and http_status = "
                + "@old_http_status and ipv4 = @old_ipv4 and client_id = "
                + "@old_client_id and site_id = @old_site_id and status = @old_status"
                + " and fai = @old_fai and nl4_version = @old_nl4_version and nl4_connect_status = @old_nl4_connect_status"
                + " and hash_key = @old_hash_key and https_port = @old_https_port"
                + " and execution_status = @old_execution_status and connect_time = @old_connect_time and offline_time = @old_offline_time and flash_state = @old_flash_state and device_state = @old_device_state and device_type = @old_device_type"
                + " and group_name = @old_group_name and iframe = @old_iframe", DatabaseConnection);
            // Both parameter sets live on one command, and the @new_ and @old_ prefixes keep the
            // 44 names distinct. The order of these two calls does not matter because the
            // parameters are bound by name.
            addNL4DataParameters(query, "@new_", new_nl4_struct_data);
            addNL4DataParameters(query, "@old_", old_nl4_struct_data);

            try
            {
                // Returns the number of updated rows: 0 when the old values match no row, and at
                // most 1 since mac is the key. Changing mac to one already held by another row
                // raises a duplicate-key error and gives DEFINE.FALSE.
                result = query.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                result = DEFINE.FALSE;
            }
        }

        return result;
    }
}

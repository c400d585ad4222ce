using System;
using System.Linq;
using System.Text;
using System.Data;
using MySql.Data.MySqlClient;
using MSMCommon.Model;

/// <summary>
/// 데이터베이스 서버(MySQL 5.0 이상)를 설치하고 IxveLiaer 4 Database 및 테이블들을 
/// 생성하는 클래스
/// </summary>
public partial class DatabaseOperationClass
{
    /// <summary>
    /// MySQL Database 연결을 하기 위해서
    /// </summary>
    private MySqlConnection DatabaseConnection;

    /// <summary>
    /// MySQL 버전 (Database 서버 버전)
    /// </summary>
    private int MySqlVersionNumber = 85;


    /// <summary>
    /// DatabaseOperationClass 생성자
    /// </summary>
    public DatabaseOperationClass()
    {
    }

    /// <summary>
    /// Database 에러 정보를 기록하기 위한 Log를 출력하는 함수
    /// </summary>
    /// <param name="error_information">에러 정보</param>
    private void printfDatabaseErrorDiary(string error_information)
    {
    }

    /// <summary>
    /// 쿼리 매개변수에 사용할 문자열 값을 만드는 함수 (null은 빈 문자열)
    /// </summary>
    /// <param name="value">변환할 값</param>
    private static string toQueryText(object value)
    {
        // A null property is stored as "" and not as SQL NULL. The delete and update that match
        // every column convert the same way, so a null field still matches a row written by this
        // class, since "" = "" is true where NULL = NULL is not.
        return value == null ? "" : value.ToString();
    }

    /// <summary>
    /// MySQL 서버 연결 문자열을 만드는 함수 (null인 선택 항목은 생략)
    /// </summary>
    private static string buildConnectionString(string server_address, string userid, string password, string ssl_mode,
                                                string certificate_file, string certificate_password, string database)
    {
        // The builder quotes each value, so a password containing ';' or '=' cannot add or
        // override other connection keys.
        MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
        builder["server"] = server_address ?? "";
        builder["userid"] = userid ?? "";
        builder["password"] = password ?? "";
        // Keys left out here keep the MySql.Data defaults rather than being set to empty text.
        if (ssl_mode != null)
            builder["SslMode"] = ssl_mode;
        if (certificate_file != null)
            builder["CertificateFile"] = certificate_file;
        if (certificate_password != null)
            builder["CertificatePassword"] = certificate_password;
        if (database != null)
            builder["database"] = database;
        return builder.ConnectionString;
    }

    /// <summary>
    /// NL4 데이터를 쿼리 매개변수로 추가하는 함수
    /// </summary>
    /// <param name="command">매개변수를 추가할 MySqlCommand</param>
    /// <param name="prefix">매개변수 이름 앞에 붙일 문자열</param>
    /// <param name="nl4_struct_data">NL4 정보를 포함하는 NL4StructClass</param>
    private static void addNL4Parameters(MySqlCommand command, string prefix, NL4StructClass nl4_struct_data)
    {
        // The parameter names must match the placeholders in the SQL text. The prefix lets one
        // command hold two full sets, for example "@new_mac" and "@old_mac", so an update can
        // carry both the new values and the match values.
        command.Parameters.AddWithValue("@" + prefix + "vpn_ip", toQueryText(nl4_struct_data.VPN_Address));
        command.Parameters.AddWithValue("@" + prefix + "wan_ip", toQueryText(nl4_struct_data.WAN_Address));
        command.Parameters.AddWithValue("@" + prefix + "mac", toQueryText(nl4_struct_data.MAC_Address));
        // Numeric fields go in as their own values and are not converted by toQueryText.
        command.Parameters.AddWithValue("@" + prefix + "port", nl4_struct_data.Port);
        command.Parameters.AddWithValue("@" + prefix + "http_status", nl4_struct_data.HttpStatus);
        command.Parameters.AddWithValue("@" + prefix + "ipv4", toQueryText(nl4_struct_data.IPv4));
        command.Parameters.AddWithValue("@" + prefix + "client_id", toQueryText(nl4_struct_data.ClientId));
        command.Parameters.AddWithValue("@" + prefix + "site_id", toQueryText(nl4_struct_data.SiteId));
        command.Parameters.AddWithValue("@" + prefix + "status", nl4_struct_data.Status);
        command.Parameters.AddWithValue("@" + prefix + "fai", nl4_struct_data.FAI);
        command.Parameters.AddWithValue("@" + prefix + "nl4_version", toQueryText(nl4_struct_data.NL4Verision));
        command.Parameters.AddWithValue("@" + prefix + "nl4_connect_status", toQueryText(nl4_struct_data.NL4ConnectStatus));
        command.Parameters.AddWithValue("@" + prefix + "hash_key", toQueryText(nl4_struct_data.HashKey));
        command.Parameters.AddWithValue("@" + prefix + "https_port", nl4_struct_data.S_Port);
        command.Parameters.AddWithValue("@" + prefix + "execution_status", nl4_struct_data.NL4ExecutionStatus);
        // Times are sent as text to whole seconds, e.g. 2.5 s past the minute becomes ":02".
        // Matching on connect_time or offline_time therefore compares at second precision, the
        // same precision a datetime column keeps.
        command.Parameters.AddWithValue("@" + prefix + "connect_time", nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"));
        command.Parameters.AddWithValue("@" + prefix + "offline_time", nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss"));
        command.Parameters.AddWithValue("@" + prefix + "flash_state", nl4_struct_data.FlashState);
        command.Parameters.AddWithValue("@" + prefix + "device_state", nl4_struct_data.DeviceExpirationState);
        command.Parameters.AddWithValue("@" + prefix + "device_type", nl4_struct_data.DeviceType);
        command.Parameters.AddWithValue("@" + prefix + "group_name", toQueryText(nl4_struct_data.GroupName));
        command.Parameters.AddWithValue("@" + prefix + "iframe", nl4_struct_data.Iframe);
    }

    /*######################### IxveLiaer Database 함수 ##########################*/

    /// <summary>
    /// MySQL 서버에 IxveLiaer Database를 설치하는 함수. 
    /// </summary>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <returns>
    /// 1 = Database 연결 실패. 2 = Database 생성 실패.
    /// 0 = Database 생성 성공.
    /// </returns>
    public byte createDatabase(string userid, string password)
    {
        // Only a MySqlException is caught, and it maps to 2 whether Open failed or the statement
        // failed. A database that already exists therefore also returns 2.
        byte return_value = 1;
        MySqlConnection database_connection =
        new MySqlConnection(buildConnectionString("localhost", userid, password, "disabled", null, null, null));

        MySqlCommand create_database_command =
            new MySqlCommand("create database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            create_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        // This also closes and clears the shared connection used by the table methods. After
        // creating the database the caller must call connectionDatabase again before using any
        // table.
        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// MySQL 서버에 IxveLiaer Database를 설치하는 함수. 
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <returns>
    /// 1 = Database 연결 실패. 2 = Database 생성 실패.
    /// 0 = Database 생성 성공.
    /// </returns>
    public byte createDatabase(string server_address, string userid, string password)
    {
        byte return_value = 1;
        MySqlConnection database_connection =
            new MySqlConnection(buildConnectionString(server_address, userid, password, "Preferred", null, null, null));

        MySqlCommand create_database_command =
            new MySqlCommand("create database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            create_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        // This also closes and clears the shared connection, so a connectionDatabase call is
        // needed before further table work.
        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// MySQL 서버에 IxveLiaer Database를 설치하는 함수. 
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <param name="ssl_mode">SSL CA Certificate 설치 여부</param>
    /// <returns>
    /// 1 = Database 연결 실패. 2 = Database 생성 실패.
    /// 0 = Database 생성 성공.
    /// </returns>
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        byte return_value = 1;
        MySqlConnection database_connection =
            new MySqlConnection(buildConnectionString(server_address, userid, password, ssl_mode, null, null, null));

        MySqlCommand create_database_command =
            new MySqlCommand("create database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            create_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        // This also closes and clears the shared connection, so a connectionDatabase call is
        // needed before further table work.
        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// MySQL 서버에 IxveLiaer Database를 설치하는 함수. 
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <param name="ssl_mode">SSL CA Certificate 설치 여부</param>
    /// <param name="certificate_file">CA Certificate 파일 경로</param>
    /// <param name="certificate_password">CA Certificate 파일 비밀번호</param>
    /// <returns>
    /// 1 = Database 연결 실패. 2 = Database 생성 실패.
    /// 0 = Database 생성 성공.
    /// </returns>
    public byte createDatabase(string server_address, string userid, string password, string ssl_mode,
                               string certificate_file, string certificate_password)
    {
        byte return_value = 1;
        MySqlConnection database_connection = new MySqlConnection(buildConnectionString(server_address, userid, password, ssl_mode,
                                                                  certificate_file, certificate_password, null));

        MySqlCommand create_database_command =
            new MySqlCommand("create database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            create_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        // This also closes and clears the shared connection, so a connectionDatabase call is
        // needed before further table work.
        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 접속 유무를 출력하는 함수
    /// </summary>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    public bool connectionDatabase(string userid, string password)
    {
        try
        {
            // When a connection is already held, the arguments are ignored and true is returned
            // without opening anything. To switch server or user, call closeDatabase first.
            if (DatabaseConnection == null)
            {
                DatabaseConnection =
                    new MySqlConnection(buildConnectionString("localhost", userid, password, "disabled", null, null,
                                        "nl4_database"));

                DatabaseConnection.Open();
            }
        }
        catch (MySqlException MySqlDatabaseException)
        {
            // The field is cleared so the next call builds a fresh connection instead of reusing a
            // failed one.
            DatabaseConnection = null;
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 접속 유무를 출력하는 함수
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    public bool connectionDatabase(string server_address, string userid, string password)
    {
        try
        {
            // When a connection is already held, the arguments are ignored and true is returned.
            if (DatabaseConnection == null)
            {
                DatabaseConnection =
                    new MySqlConnection(buildConnectionString(server_address, userid, password, "Preferred", null, null,
                                        "nl4_database"));

                DatabaseConnection.Open();
            }
        }
        catch (MySqlException MySqlDatabaseException)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 접속 유무를 출력하는 함수
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <param name="ssl_mode">SSL CA Certificate 설치 여부</param>
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        try
        {
            // When a connection is already held, the arguments are ignored and true is returned.
            if (DatabaseConnection == null)
            {
                DatabaseConnection =
                    new MySqlConnection(buildConnectionString(server_address, userid, password, ssl_mode, null, null,
                                        "nl4_database"));

                DatabaseConnection.Open();
            }
        }
        catch (MySqlException MySqlDatabaseException)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 접속 유무를 출력하는 함수
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <param name="ssl_mode">SSL CA Certificate 설치 여부</param>
    /// <param name="certificate_file">CA Certificate 파일 경로</param>
    /// <param name="certificate_password">CA Certificate 파일 비밀번호</param>
    public bool connectionDatabase(string server_address, string userid, string password, string ssl_mode,
                                   string certificate_file,
                                   string certificate_password)
    {
        try
        {
            // When a connection is already held, the arguments are ignored and true is returned.
            if (DatabaseConnection == null)
            {
                DatabaseConnection = new MySqlConnection(buildConnectionString(server_address, userid, password, ssl_mode,
                                                         certificate_file, certificate_password,
                                                         "nl4_database"));

                DatabaseConnection.Open();
            }
        }
        catch (MySqlException MySqlDatabaseException)
        {
            DatabaseConnection = null;
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// MySQL 서버에 설치된 IxveLiaer Database를 제거하는 함수
    /// </summary>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <returns>
    /// 2 = Database 연결 또는 삭제 실패.
    /// 0 = Database 삭제 성공.
    /// </returns>
    public byte deleteDatabase(string userid, string password)
    {
        byte return_value = 1;
        MySqlConnection database_connection =
        new MySqlConnection(buildConnectionString("localhost", userid, password, "disabled", null, null, null));

        MySqlCommand drop_database_command =
            new MySqlCommand("drop database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            drop_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        // As with create, the shared connection is dropped too. Once the database is gone, a
        // reconnect naming nl4_database fails until it is created again.
        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// MySQL 서버에 설치된 IxveLiaer Database를 제거하는 함수
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <returns>
    /// 2 = Database 연결 또는 삭제 실패.
    /// 0 = Database 삭제 성공.
    /// </returns>
    public byte deleteDatabase(string server_address, string userid, string password)
    {
        byte return_value = 1;
        MySqlConnection database_connection =
            new MySqlConnection(buildConnectionString(server_address, userid, password, "Preferred", null, null, null));

        MySqlCommand drop_database_command =
            new MySqlCommand("drop database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            drop_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// MySQL 서버에 설치된 IxveLiaer Database를 제거하는 함수
    /// </summary>
    /// <param name="server_address">MySQL 서버 IP Address</param>
    /// <param name="userid">MySQL 서버에 설치된 Database의 User Id</param>
    /// <param name="password">MySQL 서버에 설치된 Database의 User Password</param>
    /// <param name="ssl_mode">SSL CA Certificate 설치 여부</param>
    /// <returns>
    /// 2 = Database 연결 또는 삭제 실패.
    /// 0 = Database 삭제 성공.
    /// </returns>
    public byte deleteDatabase(string server_address, string userid, string password, string ssl_mode)
    {
        byte return_value = 1;
        MySqlConnection database_connection =
            new MySqlConnection(buildConnectionString(server_address, userid, password, ssl_mode, null, null, null));

        MySqlCommand drop_database_command =
            new MySqlCommand("drop database nl4_database", database_connection);

        try
        {
            database_connection.Open();
            drop_database_command.ExecuteNonQuery();
            return_value = 0;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        database_connection.Close();
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 접속 유무를 출력하는 함수
    /// </summary>
    public bool isDatabaseConnect()
    {
        // Only the Closed state counts as lost. Other states, such as Open or Connecting, return
        // true.
        if (DatabaseConnection == null)
            return false;

        // A closed connection is released and forgotten, so the next connectionDatabase call opens
        // a new one.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// IxveLiaer를 통해 생성된 Database 닫는 함수
    /// </summary>
    public void closeDatabase()
    {
        if (DatabaseConnection != null)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
        }
    }
    /*#############################################################################*/


    /*################# IxveLiaer Version Table Database 함수 #####################*/
    /// <summary>
    /// 버전 정보를 저장하기 위한 버전 테이블을 생성하는 함수
    /// </summary>
    /// <returns>
    /// 1 = version 테이블 생성 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = version 테이블 생성 성공.
    /// </returns>
    public byte createVersionTable()
    {
        byte return_value = 1;
        // With no usable connection this returns 1, the same code as a failed create, not 2.
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand version_table_create_command = new MySqlCommand(
            // ###### MySQL ######
            "create table version(table_version int, nl4_version varchar(50), soft_version varchar(50))"
            // ##################
            , DatabaseConnection
            );

        try
        {
            // For create table MySQL reports 0 affected rows, so success gives 0. Any failure
            // raised by the server gives 2.
            return_value = (byte)(version_table_create_command.ExecuteNonQuery());
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 version 테이블이 있는지 확인 하는 함수
    /// </summary>
    /// <returns>
    /// 1 = version 테이블 확인 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = version 테이블 확인 성공.
    /// </returns>
    public byte isVersionTable()
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand version_table_create_command = new MySqlCommand(
            // ##### MySQL #####
            "show tables like 'version'"
            // #################
            , DatabaseConnection
            );

        try
        {
            // The pattern in "show tables like" treats '_' as a wildcard, so the exact name
            // comparison below is what makes the result certain.
            MySqlDataReader MySqlDatabaseReader = version_table_create_command.ExecuteReader();

            if (MySqlDatabaseReader.Read() == true)
            {
                if (MySqlDatabaseReader.IsDBNull(0) != true)
                {
                    // Only the first row is checked. An exact match there gives 0, and anything
                    // else leaves 1.
                    if (MySqlDatabaseReader.GetString(0) == "version")
                        return_value = 0;
                }
            }

            MySqlDatabaseReader.Close();
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 버전 관련 데이터를 추가하는 함수
    /// </summary>
    /// <param name="version_struct">버전 정보를 포함하는 VersionStructClass</param>
    /// <returns>
    /// 1 = 버전 데이터 추가 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = 버전 데이터 추가 성공.
    /// </returns>
    public byte addVersionData(VersionStructClass version_struct)
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null argument does nothing and returns 1.
        if (version_struct != null)
        {
            // 버전데이터 테이블에 값을 추가하기 전에 테이블을 비운다.
            MySqlCommand MySqlDeleteCommand = new MySqlCommand("truncate table version", DatabaseConnection);
            try
            {
                MySqlDeleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            }

            MySqlDeleteCommand =
              new MySqlCommand("insert into version (table_version, nl4_version, soft_version) values( " +
                          "@table_version, @nl4_version, @soft_version)",
                          DatabaseConnection);
            MySqlDeleteCommand.Parameters.AddWithValue("@table_version", version_struct.Version);
            MySqlDeleteCommand.Parameters.AddWithValue("@nl4_version", toQueryText(version_struct.NL4Version));
            MySqlDeleteCommand.Parameters.AddWithValue("@soft_version", toQueryText(version_struct.SoftVersion));

            try
            {
                // Success requires exactly one inserted row. Any other count leaves the result at
                // 1.
                if (MySqlDeleteCommand.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 2;
            }
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 버전 관련 데이터를 제거하는 함수
    /// </summary>
    /// <returns>
    /// 0 = 버전 데이터가 삭제되지 않은 상태.
    /// 1 = 버전 데이터가 삭제된 상태.
    /// </returns>
    public int deleteVersionData()
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // truncate reports 0 rows, so success is taken from the absence of an exception and not
        // from the returned count.
        MySqlCommand MySqlDeleteCommand = new MySqlCommand("truncate table version", DatabaseConnection);
        try
        {
            MySqlDeleteCommand.ExecuteNonQuery();
            return_value = 1;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 버전 관련 데이터를 수정하는 함수
    /// </summary>
    /// <param name="version_struct">버전 정보를 포함하는 VersionStructClass</param>
    /// <returns>
    /// 0 = 버전 데이터가 수정되지 않은 상태.
    /// 1 = 버전 데이터가 수정된 상태.
    /// </returns>
    public int modifyVersionData(VersionStructClass version_struct)
    {
        int return_value = 0;

        // A modify is a full replace through addVersionData, which truncates and inserts, so no
        // separate update statement exists. Any non-zero code from add becomes 0 here.
        if (addVersionData(version_struct) == 0)
            return_value = 1;

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 버전 관련 데이터를 쿼리하는 함수
    /// </summary>
    /// <param name="version_struct">버전 정보를 포함하는 VersionStructClass</param>
    /// <returns>
    /// 0 = 버전 데이터가 없는 상태.
    /// 1 = 버전 데이터가 있음.
    /// </returns>
    public int queryVersionData(ref VersionStructClass version_struct)
    {
        int query_num = 0;
        if (DatabaseConnection == null)
            return 0;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return 0;
        }

        // With a null argument nothing is queried and 0 is returned, even when rows exist.
        if (version_struct != null)
        {
            MySqlCommand MySqlSelectCommand =
                new MySqlCommand("select table_version, nl4_version, soft_version from version",
                DatabaseConnection);

            try
            {
                MySqlDataReader MySqlDatabaseReader = MySqlSelectCommand.ExecuteReader();

                // Every row overwrites the same object, so the last row read wins. The return
                // value is the number of rows, which is 1 when the table was kept to a single row
                // by addVersionData.
                while (MySqlDatabaseReader.Read() == true)
                {
                    // The unboxing cast needs the stored value to be a boxed int, which the int
                    // column table_version supplies. An InvalidCastException is not caught here.
                    version_struct.Version = (int)MySqlDatabaseReader.GetValue(0);
                    version_struct.NL4Version = MySqlDatabaseReader.GetString(1);
                    version_struct.SoftVersion = MySqlDatabaseReader.GetString(2);
                    query_num++;
                }
                MySqlDatabaseReader.Close();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                query_num = 0;
            }
        }

        return query_num;
    }
    /*###########################################################################*/


    /*##################### NL4 Database 구조 관련 함수 #########################*/
    /// <summary>
    /// NL4 데이터를 저장하기 위한 NL4 테이블을 생성하는 함수
    /// </summary>
    /// <returns>
    /// 1 = NL4 테이블 생성 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = NL4 테이블 생성 성공.
    /// </returns>
    public byte createNL4DataTable()
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // mac is the primary key, so a second insert with the same MAC raises a MySqlException.
        // group_name holds at most 10 characters.
        MySqlCommand version_table_create_command = new MySqlCommand(
            // ################ MySQL ##############
            "create table nl4_table(vpn_ip varchar(50), wan_ip varchar(50), mac varchar(50), " +
            "port int, http_status int, ipv4 varchar(50), " +
            "client_id varchar(50), site_id varchar(50), status int, fai int, nl4_version varchar(50), " +
            "nl4_connect_status varchar(50), hash_key varchar(50), https_port int, execution_status int, connect_time datetime, offline_time datetime, " +
            "flash_state tinyint, device_state int, device_type tinyint, group_name varchar(10),iframe tinyint, primary key(mac))"
            // #####################################
            , DatabaseConnection
            );

        try
        {
            // As with the version table, a successful create reports 0 rows and returns 0.
            return_value = (byte)(version_table_create_command.ExecuteNonQuery());
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// NL4 테이블을 제거하는 함수
    /// </summary>
    /// <returns>
    /// 1 = NL4 테이블 제거 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = NL4 테이블 제거 성공.
    /// </returns>
    public byte truncateNL4DataTable()
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand MySqlTruncateTableCommand =
            new MySqlCommand("truncate table nl4_table", DatabaseConnection);

        try
        {
            // truncate reports 0 rows, so success returns 0 and a server error returns 2.
            return_value = (byte)MySqlTruncateTableCommand.ExecuteNonQuery();
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        return return_value;
    }
    /// <summary>
    /// IxveLiaer Database에 NL4 테이블이 있는지 확인 하는 함수
    /// </summary>
    /// <returns>
    /// 1 = NL4 테이블 확인 실패.
    /// 2 = 데이터베이스 연결 실패.
    /// 0 = NL4 테이블 확인 성공.
    /// </returns>
    public byte isNL4DataTable()
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // The '_' in 'nl4_table' is a wildcard in the LIKE pattern. The exact string comparison
        // below rules out other names that the pattern would also match.
        MySqlCommand version_table_create_command = new MySqlCommand(
            // ###### MySQL #####
            "show tables like 'nl4_table'"
            //######################
            , DatabaseConnection
            );

        try
        {
            MySqlDataReader MySqlDatabaseReader = version_table_create_command.ExecuteReader();

            if (MySqlDatabaseReader.Read() == true)
            {
                if (MySqlDatabaseReader.IsDBNull(0) != true)
                {
                    if (MySqlDatabaseReader.GetString(0) == "nl4_table")
                        return_value = 0;
                }
            }

            MySqlDatabaseReader.Close();
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 2;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 NL4 데이터를 추가하는 함수
    /// </summary>
    /// <param name="nl4_struct_data">NL4 정보를 포함하는 NL4StructClass</param>
    /// <returns>
    /// 1 = NL4 데이터 추가 실패.
    /// 2 = NL4 데이터가 정확하지 않음.
    /// 3 = 데이터베이스 연결 실패.
    /// 0 = NL4 데이터 추가 성공.
    /// </returns>
    public byte addNL4Data(NL4StructClass nl4_struct_data)
    {
        byte return_value = 1;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null record skips the insert and returns 1.
        if (nl4_struct_data != null)
        {
            MySqlCommand version_table_create_command = new MySqlCommand(
                // ###################### MySQL #######################
                "insert into nl4_table (vpn_ip, wan_ip, mac, " +
                "port, http_status, ipv4, " +
                "client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, " +
                "group_name, iframe) value(@vpn_ip, @wan_ip, @mac, " +
                "@port, @http_status, @ipv4, " +
                "@client_id, @site_id, @status, @fai, " +
                "@nl4_version, @nl4_connect_status, @hash_key, @https_port, @execution_status, @connect_time, @offline_time, @flash_state, @device_state, @device_type, " +
                "@group_name, @iframe)"
                // #######################################################
                , DatabaseConnection
                );
            // An empty prefix makes the names match the unprefixed placeholders such as @vpn_ip.
            addNL4Parameters(version_table_create_command, "", nl4_struct_data);

            try
            {
                // One new row is expected. A duplicate MAC raises an exception and ends as 3, not
                // 2.
                if (version_table_create_command.ExecuteNonQuery() == 1)
                {
                    return_value = 0;
                }
                else
                {
                    return_value = 2;
                }
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 3;
            }
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 NL4 데이터를 제거하는 함수
    /// </summary>
    /// <returns>
    /// 0 = NL4 데이터가 삭제되지 않은 상태.
    /// 1 = NL4 데이터가 삭제된 상태.
    /// </returns>
    public int deleteNL4Data()
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        MySqlCommand DeleteCommand = new MySqlCommand("truncate table nl4_table", DatabaseConnection);
        try
        {
            // truncate reports no row count, so 1 means only that no exception was raised, whether
            // the table held rows or not.
            DeleteCommand.ExecuteNonQuery();
            return_value = 1;
        }
        catch (MySqlException MySqlDatabaseException)
        {
            printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
            return_value = 0;
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 NL4 데이터를 제거하는 함수
    /// </summary>
    /// <param name="mac">MAC 주소</param>
    /// <returns>
    /// 0 = NL4 데이터가 삭제되지 않은 상태.
    /// 1 = NL4 데이터가 삭제된 상태.
    /// </returns>
    public int deleteNL4Data(string mac)
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // A null MAC deletes nothing and returns 0.
        if (mac != null)
        {
            MySqlCommand DeleteCommand =
                new MySqlCommand("delete from nl4_table where mac = @mac",
                DatabaseConnection);
            DeleteCommand.Parameters.AddWithValue("@mac", mac);

            try
            {
                // The affected-row count is returned directly. Because mac is the primary key it
                // is only 0 or 1.
                return_value = DeleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 0;
            }
        }

        return return_value;
    }

    /// <summary>
    /// Ixveliaer Database에 NL4 데이터를 제거하는 함수
    /// </summary>
    /// <param name="nl4_struct_data">NL4 정보를 포함하는 Nl4StructClass</param>
    /// <returns>
    /// 0 = NL4 데이터가 삭제되지 않은 상태.
    /// 1 = NL4 데이터가 삭제된 상태.
    /// </returns>
    public int deleteNL4Data(NL4StructClass nl4_struct_data)
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        if (nl4_struct_data != null)
        {
            // A row is removed only when every column equals the given record, so a record whose
            // fields differ in any column, even a connect time one second apart, matches no row
            // and returns 0.
            MySqlCommand DeleteCommand = new MySqlCommand(
            // ##################### MySQL #####################
            "delete from nl4_table where vpn_ip = @vpn_ip" +
            " and wan_ip = @wan_ip " +
            "and mac = @mac and port = @port" +
            " and http_status = @http_status and ipv4 = @ipv4" +
            " and client_id = @client_id and site_id = @site_id" +
            " and status = @status and fai = @fai" +
            " and nl4_version = @nl4_version and nl4_connect_status = @nl4_connect_status" +
            " and hash_key = @hash_key" +
            " and https_port = @https_port" +
            " and execution_status = @execution_status" +
            " and connect_time = @connect_time" +
            " and offline_time = @offline_time" +
            " and flash_state = @flash_state and device_state = @device_state" +
            " and device_type = @device_type and group_name = @group_name" +
            " and iframe = @iframe"
            // #################################################
            , DatabaseConnection
            );
            // Values pass through the same conversions as addNL4Data: null text becomes "" and
            // times are formatted to seconds. This makes the comparison line up with what was
            // stored.
            addNL4Parameters(DeleteCommand, "", nl4_struct_data);

            try
            {
                return_value = DeleteCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 0;
            }
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 NL4 데이터를 수정하는 함수
    /// </summary>
    /// <param name="old_nl4_struct_data">수정할 NL4 구조체 정보를 포함하는 NL4StructClass</param>
    /// <param name="new_nl4_struct_data">수정된 NL4 구조체 정보를 포함하는 NL4StructClass</param>
    /// <returns>
    /// 0 = NL4 데이터가 수정되지 않은 상태.
    /// 1 = NL4 데이터가 수정된 상태.
    /// </returns>
    public int modifyNL4Data(NL4StructClass old_nl4_struct_data, NL4StructClass new_nl4_struct_data)
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // If either record is null, no update runs and 0 is returned.
        if (old_nl4_struct_data != null && new_nl4_struct_data != null)
        {
            MySqlCommand UpdateCommand = new MySqlCommand(
            // ############### MySQL ##############            
            "update nl4_table set vpn_ip = @new_vpn_ip" +
            ", wan_ip = @new_wan_ip, mac = @new_mac" +
            ", port = @new_port, http_status = @new_http_status" +
            ", ipv4 = @new_ipv4, client_id = @new_client_id" +
            ", site_id = @new_site_id, status = @new_status" +
            ", fai = @new_fai, nl4_version = @new_nl4_version, nl4_connect_status = @new_nl4_connect_status" +
            ", hash_key = @new_hash_key" +
            ", https_port = @new_https_port, execution_status = @new_execution_status" +
            ", connect_time = @new_connect_time" +
            ", offline_time = @new_offline_time" +
            ", flash_state = @new_flash_state, device_state = @new_device_state, device_type = @new_device_type, group_name = @new_group_name" +
            // ####################################
            ", iframe = @new_iframe" +
            " where vpn_ip = @old_vpn_ip and wan_ip = @old_wan_ip " +
            "and mac = @old_mac and port = @old_port" +
            " and http_status = @old_http_status and ipv4 = @old_ipv4" +
            " and client_id = @old_client_id and site_id = @old_site_id" +
            " and status = @old_status and fai = @old_fai" +
            " and nl4_version = @old_nl4_version and nl4_connect_status = @old_nl4_connect_status" +
            " and hash_key = @old_hash_key" +
            " and https_port = @old_https_port and execution_status = @old_execution_status" +
            " and connect_time = @old_connect_time" +
            " and offline_time = @old_offline_time" +
            " and flash_state = @old_flash_state and device_state = @old_device_state and device_type = @old_device_type and group_name = @old_group_name" +
            " and iframe = @old_iframe"
            , DatabaseConnection
            );
            // The two sets use distinct prefixes, so the order in which they are added does not
            // matter. Each placeholder is bound by its name.
            addNL4Parameters(UpdateCommand, "new_", new_nl4_struct_data);
            addNL4Parameters(UpdateCommand, "old_", old_nl4_struct_data);

            try
            {
                // The changed-row count is returned. A new MAC already held by another row breaks
                // the primary key and raises an exception, which ends as 0.
                return_value = UpdateCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 0;
            }
        }

        return return_value;
    }

    /// <summary>
    /// IxveLiaer Database에 NL4 데이터를 수정하는 함수
    /// </summary>
    /// <param name="mac">수정할 MAC 주소</param>
    /// <param name="new_nl4_struct_data">수정된 NL4 구조체 정보를 포함하는 NL4StructClass</param>
    /// <returns>
    /// 0 = NL4 데이터가 수정되지 않은 상태.
    /// 1 = NL4 데이터가 수정된 상태.
    /// </returns>
    public int modifyNL4Data(string mac, NL4StructClass new_nl4_struct_data)
    {
        int return_value = 0;
        if (DatabaseConnection == null)
            return return_value;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // If the MAC or the record is null, no update runs and 0 is returned.
        if (mac != null && new_nl4_struct_data != null)
        {
            MySqlCommand UpdateCommand = new MySqlCommand(
          // ############### MySQL ##############            
          "update nl4_table set vpn_ip = @new_vpn_ip" +
          ", wan_ip = @new_wan_ip, mac = @new_mac" +
          ", port = @new_port, http_status = @new_http_status" +
          ", ipv4 = @new_ipv4, client_id = @new_client_id" +
          ", site_id = @new_site_id, status = @new_status" +
          ", fai = @new_fai, nl4_version = @new_nl4_version, nl4_connect_status = @new_nl4_connect_status" +
          ", hash_key = @new_hash_key" +
          ", https_port = @new_https_port, execution_status = @new_execution_status" +
          ", connect_time = @new_connect_time" +
          ", offline_time = @new_offline_time" +
          ", flash_state = @new_flash_state, device_state = @new_device_state, device_type = @new_device_type, group_name = @new_group_name" +
          // ####################################
          ", iframe = @new_iframe" +
          " where mac = @target_mac"
          , DatabaseConnection
          );
            addNL4Parameters(UpdateCommand, "new_", new_nl4_struct_data);
            // @target_mac is bound separately from @new_mac, so this update can also change the
            // key of the row it finds. For example, the row with MAC A can be rewritten to carry
            // MAC B.
            UpdateCommand.Parameters.AddWithValue("@target_mac", mac);

            try
            {
                // At most one row can change, since the match is on the primary key. A MAC that is
                // not present gives 0.
                return_value = UpdateCommand.ExecuteNonQuery();
            }
            catch (MySqlException MySqlDatabaseException)
            {
                printfDatabaseErrorDiary(MySqlDatabaseException.ToString());
                return_value = 0;
            }
        }

        return return_value;
    }

    /*###########################################################################*/
}

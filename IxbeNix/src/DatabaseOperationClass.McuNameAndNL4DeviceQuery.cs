/*
 * Stores two kinds of device records in MySQL through the shared DatabaseConnection: a set of
 * fifteen text labels per MAC in mcu_name_table, and a status snapshot per MAC in
 * nl4_device_query_table, made of a timestamp and five numeric status fields. It also creates a
 * table for user registrations. For the first two tables there is a create method, an existence
 * check, and insert, delete, update and select methods; each builds a parameterised command and
 * copies reader columns into objects the caller supplies. Every method returns early when
 * DatabaseConnection is null, and when it finds the connection closed it clears the field, so
 * later calls also return early until the connection is set again elsewhere. A MySqlException is
 * handed to printfDatabaseErrorDiary and turned into a return code; byte methods use status codes
 * where 0 means success, and Int32 methods return a row count where 0 covers not found, bad input
 * and failure alike.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using MySql.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    // 创建微控制器参数结构体数据表
    public byte createMicroControlUnitNameDataTable()
    {
        // Starts at 1, the code for a missing or closed connection. On success it becomes the
        // driver's affected-row count, which is normally 0 for a CREATE TABLE.
        byte result = 1;

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        // A closed connection is closed again and the shared field set to null. This method and
        // every later one in the class then stop at the null check instead of reusing a dead
        // connection, so reopening has to happen outside these methods.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // mac is the primary key, so the table holds at most one label set per device, and the
        // server rejects a second insert with the same mac. Every column other than the key is a
        // nullable varchar(50); the readers below check only the last two for NULL. Running this
        // when the table already exists throws and yields 2, so checking with
        // isMicroControlUnitNameDataTable first avoids that path.
        MySqlCommand createSQL = new MySqlCommand("create table mcu_name_table(mac varchar(50), status_name varchar(50), version_name varchar(50), enclosure_temperature_name varchar(50), external_temperature varchar(50), current_sensor1_name varchar(50), current_sensor2_name varchar(50), adc1_name varchar(50), adc2_name varchar(50), external_event_name varchar(50), control1_name varchar(50), control2_name varchar(50), system_version varchar(50), current_sensor3_name varchar(50), current_sensor4_name varchar(50),primary key(mac))", DatabaseConnection);

        try {
            // The affected-row count is cast to byte; any MySqlException, including one for a
            // table that already exists, gives 2 instead.
            result = (byte)createSQL.ExecuteNonQuery();
        }
        catch (MySqlException et) {
            // The full exception text, server message included, goes to printfDatabaseErrorDiary,
            // and nothing is rethrown.
            printfDatabaseErrorDiary(et.ToString());
            result = 2; // 数据表创建失败
        }        

        return result;
    }

    // 检测微控制器参数结构体数据表是否存在
    public byte isMicroControlUnitNameDataTable()
    {
        // Codes: 0 means the table is present, 1 means it is absent or there is no connection, 2
        // means the lookup itself threw.
        byte result = 1; // 数据表不存在

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // SHOW TABLES LIKE treats _ as a single-character wildcard, so this pattern would also
        // match a name such as mcuXname_table; the exact string comparison below rejects such
        // matches.
        MySqlCommand createSQL = new MySqlCommand("show tables like 'mcu_name_table'", DatabaseConnection);

        try {
            // Only the first returned row is checked; its column 0 holds the table name.
            MySqlDataReader msdr = createSQL.ExecuteReader();
            if (msdr.Read()) {
                if ((!msdr.IsDBNull(0)) && (msdr.GetString(0) == "mcu_name_table")) { // 判断数据表是否存在
                    result = 0; // 数据表已存在
                }                    
            }
            msdr.Close();
        }
        catch (MySqlException et) {
            printfDatabaseErrorDiary(et.ToString());
            result = 2; // 数据表查询失败
        }        

        return result;
    }

    // 增加微控制器参数结构体名称信息
    public byte addMicroControlUnitNameData(MicroControlUnitNameClass mcu_name_struct_data)
    {
        // Codes: 0 means inserted, 1 means no connection or a null argument, 2 means the server
        // reported a row count other than 1, and 3 means the command threw.
        byte result = 1; // 增加一行数据失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // A null record skips the insert and leaves the result at 1, the same code a missing
        // connection gives.
        if (mcu_name_struct_data != null)
        {
            // Uses MySQL's VALUE keyword, a synonym of VALUES. Parameters bind by name, so the
            // order of the calls below does not have to follow the column list.
            MySqlCommand createSQL = new MySqlCommand("insert into mcu_name_table (mac, status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, current_sensor3_name, current_sensor4_name) value(@mac, @status_name, @version_name, @enclosure_temperature_name, @external_temperature, @current_sensor1_name, @current_sensor2_name, @adc1_name, @adc2_name, @external_event_name, @control1_name, @control2_name, @system_version, @current_sensor3_name, @current_sensor4_name)", DatabaseConnection);
            // A null string property is stored as an empty string, not SQL NULL. For example, a
            // record whose MAC_Address is null is stored under the key '', and a second such
            // insert collides with it on the primary key.
            createSQL.Parameters.AddWithValue("@mac", mcu_name_struct_data.MAC_Address ?? "");
            createSQL.Parameters.AddWithValue("@status_name", mcu_name_struct_data.StatusName ?? "");
            createSQL.Parameters.AddWithValue("@version_name", mcu_name_struct_data.VersionName ?? "");
            createSQL.Parameters.AddWithValue("@enclosure_temperature_name", mcu_name_struct_data.EnclosureTemperatureName ?? "");
            // The external_temperature column is filled from ExternalTemperatureName; the update
            // and both selects use the same pairing.
            createSQL.Parameters.AddWithValue("@external_temperature", mcu_name_struct_data.ExternalTemperatureName ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor1_name", mcu_name_struct_data.CurrentSensor1Name ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor2_name", mcu_name_struct_data.CurrentSensor2Name ?? "");
            createSQL.Parameters.AddWithValue("@adc1_name", mcu_name_struct_data.ADC1Name ?? "");
            createSQL.Parameters.AddWithValue("@adc2_name", mcu_name_struct_data.ADC2Name ?? "");
            createSQL.Parameters.AddWithValue("@external_event_name", mcu_name_struct_data.ExternalEventName ?? "");
            createSQL.Parameters.AddWithValue("@control1_name", mcu_name_struct_data.Control1Name ?? "");
            createSQL.Parameters.AddWithValue("@control2_name", mcu_name_struct_data.Control2Name ?? "");
            createSQL.Parameters.AddWithValue("@system_version", mcu_name_struct_data.SystemVersion ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor3_name", mcu_name_struct_data.CurrentSensor3Name ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor4_name", mcu_name_struct_data.CurrentSensor4Name ?? "");
            try              
            {
                // A duplicate mac never reaches the else branch: the server rejects it with an
                // error, and the catch turns that into 3.
                if (createSQL.ExecuteNonQuery() == 1) { 
                    result = 0; // 增加一行数据成功
                }
                else {
                    result = 2; // 增加一行数据失败
                }
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 3; // 执行特定命令失败
            }
        }        

        return result;
    }

    // 删除微控制器参数结构体名称信息
    public Int32 deleteMicroControlUnitNameData(string mac)
    {
        // Returns the number of deleted rows; 0 stands for bad input, no connection, no matching
        // row or an exception alike.
        Int32 result = 0; // 删除行数失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Null and empty keys are refused before any command is built, so a row stored under '' by
        // the insert cannot be removed through this method.
        if ((mac != null) && (mac != ""))
        {
            MySqlCommand createSQL = new MySqlCommand("delete from mcu_name_table where mac = @mac", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", mac);
            try              
            {
                // Because mac is the primary key, the count is 0 or 1.
                result = createSQL.ExecuteNonQuery();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 删除行数失败
            }
        }        

        return result;
    }

    // 修改微控制器参数结构体名称信息
    public Int32 modifyMicroControlUnitNameData(string mac, MicroControlUnitNameClass mcu_name_struct_data)
    {
        // Returns the row count the update reports; 0 also covers null input, no connection and
        // exceptions.
        Int32 result = 0; // 修改行数失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // An empty mac is accepted here, unlike in delete, and targets the row stored under ''.
        if ((mac != null) && (mcu_name_struct_data != null))
        {
            // The row is found by the old key @mac while @new_mac rewrites the key itself, so a
            // record can be moved to a different MAC. If the new MAC already belongs to another
            // row, the server refuses the change and the catch returns 0.
            MySqlCommand createSQL = new MySqlCommand("update mcu_name_table set mac = @new_mac, status_name = @status_name, version_name = @version_name, enclosure_temperature_name = @enclosure_temperature_name, external_temperature = @external_temperature, current_sensor1_name = @current_sensor1_name, current_sensor2_name = @current_sensor2_name, adc1_name = @adc1_name, adc2_name = @adc2_name, external_event_name = @external_event_name, control1_name = @control1_name, control2_name = @control2_name, system_version = @system_version, current_sensor3_name = @current_sensor3_name, current_sensor4_name = @current_sensor4_name where mac = @mac", DatabaseConnection);
            // Null properties become '' as in the insert, so a record with a null MAC_Address
            // rewrites the key to ''. Every label column is overwritten, so the record must carry
            // the current values of any fields that should stay.
            createSQL.Parameters.AddWithValue("@new_mac", mcu_name_struct_data.MAC_Address ?? "");
            createSQL.Parameters.AddWithValue("@status_name", mcu_name_struct_data.StatusName ?? "");
            createSQL.Parameters.AddWithValue("@version_name", mcu_name_struct_data.VersionName ?? "");
            createSQL.Parameters.AddWithValue("@enclosure_temperature_name", mcu_name_struct_data.EnclosureTemperatureName ?? "");
            createSQL.Parameters.AddWithValue("@external_temperature", mcu_name_struct_data.ExternalTemperatureName ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor1_name", mcu_name_struct_data.CurrentSensor1Name ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor2_name", mcu_name_struct_data.CurrentSensor2Name ?? "");
            createSQL.Parameters.AddWithValue("@adc1_name", mcu_name_struct_data.ADC1Name ?? "");
            createSQL.Parameters.AddWithValue("@adc2_name", mcu_name_struct_data.ADC2Name ?? "");
            createSQL.Parameters.AddWithValue("@external_event_name", mcu_name_struct_data.ExternalEventName ?? "");
            createSQL.Parameters.AddWithValue("@control1_name", mcu_name_struct_data.Control1Name ?? "");
            createSQL.Parameters.AddWithValue("@control2_name", mcu_name_struct_data.Control2Name ?? "");
            createSQL.Parameters.AddWithValue("@system_version", mcu_name_struct_data.SystemVersion ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor3_name", mcu_name_struct_data.CurrentSensor3Name ?? "");
            createSQL.Parameters.AddWithValue("@current_sensor4_name", mcu_name_struct_data.CurrentSensor4Name ?? "");
            // @mac is added last but matched by name to the WHERE clause, not by position.
            createSQL.Parameters.AddWithValue("@mac", mac);
            try              
            {
                result = createSQL.ExecuteNonQuery();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 修改行数失败
            }
        }        

        return result;
    }

    // 查询微控制器参数结构体名称信息
    public Int32 queryMicroControlUnitNameData(string mac, ref MicroControlUnitNameClass mcu_name_struct_class)
    {
        // Starts at 0 and becomes 1 only when a row is read; the key is unique, so at most one row
        // comes back.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The object passed in is filled in place, so it must be non-null. Only the fields for
        // columns that are read get overwritten; a null mac skips the query and returns 0.
        if (mac != null)
        {
            MySqlCommand createSQL = new MySqlCommand("select mac, status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, current_sensor3_name, current_sensor4_name from mcu_name_table where mac = @mac", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", mac);
            try
            {
                MySqlDataReader msdr = createSQL.ExecuteReader();
                if (msdr.Read()) {
                    // Columns 0 to 12 are read with GetString and no NULL check. This relies on
                    // the insert and update above storing '' instead of NULL in them.
                    mcu_name_struct_class.MAC_Address = msdr.GetString(0);
                    mcu_name_struct_class.StatusName = msdr.GetString(1);
                    mcu_name_struct_class.VersionName = msdr.GetString(2);
                    mcu_name_struct_class.EnclosureTemperatureName = msdr.GetString(3);
                    mcu_name_struct_class.ExternalTemperatureName = msdr.GetString(4);
                    mcu_name_struct_class.CurrentSensor1Name = msdr.GetString(5);
                    mcu_name_struct_class.CurrentSensor2Name = msdr.GetString(6);
                    mcu_name_struct_class.ADC1Name = msdr.GetString(7);
                    mcu_name_struct_class.ADC2Name = msdr.GetString(8);
                    mcu_name_struct_class.ExternalEventName = msdr.GetString(9);
                    mcu_name_struct_class.Control1Name = msdr.GetString(10);
                    mcu_name_struct_class.Control2Name = msdr.GetString(11);
                    mcu_name_struct_class.SystemVersion = msdr.GetString(12);

                    // For the two trailing columns, a NULL leaves the caller's existing values
                    // untouched instead of clearing them.
                    if (!msdr.IsDBNull(13)) {
                        mcu_name_struct_class.CurrentSensor3Name = msdr.GetString(13);
                    }

                    if (!msdr.IsDBNull(14)) {
                        mcu_name_struct_class.CurrentSensor4Name = msdr.GetString(14);
                    }

                    result++;
                }
                msdr.Close();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 查询失败
            }
        }       

        return result;
    }

    // 查询全部微控制器参数结构体名称信息
    public Int32 queryMicroControlUnitNameData(ref MicroControlUnitNameClass[] mcu_name_struct_class_array)
    {
        // Returns how many array slots were filled.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The array and every element in it must already exist, because rows are copied into the
        // existing objects. A null array skips the query and returns 0.
        if (mcu_name_struct_class_array != null)
        {
            MySqlCommand createSQL = new MySqlCommand("select mac, status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, current_sensor3_name, current_sensor4_name from mcu_name_table", DatabaseConnection);
            try
            {
                MySqlDataReader msdr = createSQL.ExecuteReader();
                while (msdr.Read())
                {
                    // When there are more rows than slots, the loop stops at the first extra row.
                    // For example, a three-element array against five rows fills slots 0 to 2 and
                    // returns 3, with nothing to show that rows were left unread.
                    if (result < mcu_name_struct_class_array.Length) {
                        mcu_name_struct_class_array[result].MAC_Address = msdr.GetString(0);
                        mcu_name_struct_class_array[result].StatusName = msdr.GetString(1);
                        mcu_name_struct_class_array[result].VersionName = msdr.GetString(2);
                        mcu_name_struct_class_array[result].EnclosureTemperatureName = msdr.GetString(3);
                        mcu_name_struct_class_array[result].ExternalTemperatureName = msdr.GetString(4);
                        mcu_name_struct_class_array[result].CurrentSensor1Name = msdr.GetString(5);
                        mcu_name_struct_class_array[result].CurrentSensor2Name = msdr.GetString(6);
                        mcu_name_struct_class_array[result].ADC1Name = msdr.GetString(7);
                        mcu_name_struct_class_array[result].ADC2Name = msdr.GetString(8);
                        mcu_name_struct_class_array[result].ExternalEventName = msdr.GetString(9);
                        mcu_name_struct_class_array[result].Control1Name = msdr.GetString(10);
                        mcu_name_struct_class_array[result].Control2Name = msdr.GetString(11);
                        mcu_name_struct_class_array[result].SystemVersion = msdr.GetString(12);

                        // As in the single-row query, a NULL in these columns keeps whatever the
                        // slot's object held before.
                        if (!msdr.IsDBNull(13))
                        {
                            mcu_name_struct_class_array[result].CurrentSensor3Name = msdr.GetString(13);
                        }

                        if (!msdr.IsDBNull(14))
                        {
                            mcu_name_struct_class_array[result].CurrentSensor4Name = msdr.GetString(14);
                        }

                        result++;
                    }
                    else {
                        break;
                    }                    
                }
                msdr.Close();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 查询失败
            }
        }        

        return result;
    }

    // 创建nl4设备查询结构体数据表
    public byte createNL4DeviceQueryTable()
    {
        // Same codes as the label table's create method: 1 for no connection, 2 when the command
        // throws, otherwise the affected-row count.
        byte result = 1;

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // mac is again the primary key, so this table keeps one status snapshot per device, not a
        // history. A second insert for the same MAC fails, and the time-range query returns at
        // most one row per device. date_time is a datetime and the five status columns are bigint.
        MySqlCommand createSQL = new MySqlCommand("create table nl4_device_query_table(mac varchar(50), date_time datetime, fp_status bigint, m8_status bigint, channel_status bigint, sd16_status bigint, sd4_status bigint, primary key(mac))", DatabaseConnection);

        try {
            result = (byte)createSQL.ExecuteNonQuery();
        }
        catch (MySqlException et) {
            printfDatabaseErrorDiary(et.ToString());
            result = 2; // 数据表创建失败
        }        

        return result;
    }

    // 检测nl4设备查询结构体数据表是否存在
    public byte isNL4DeviceQueryTable()
    {
        byte result = 1; // 数据表不存在

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // As with the label table, _ in the LIKE pattern is a wildcard, and the exact comparison
        // below is what confirms the name.
        MySqlCommand createSQL = new MySqlCommand("show tables like 'nl4_device_query_table'", DatabaseConnection);

        try {
            MySqlDataReader msdr = createSQL.ExecuteReader();
            if (msdr.Read()) {
                if ((!msdr.IsDBNull(0)) && (msdr.GetString(0) == "nl4_device_query_table")) { // 判断数据表是否存在
                    result = 0; // 数据表已存在
                }                    
            }
            msdr.Close();
        }
        catch (MySqlException et) {
            printfDatabaseErrorDiary(et.ToString());
            result = 2; // 数据表查询失败
        }        

        return result;
    }

    // 增加nl4设备查询数据
    public byte addNL4DeviceQueryData(NL4DeviceQueryClass nl4_device_query_struct_data)
    {
        // Codes match addMicroControlUnitNameData: 0 inserted, 1 no connection or null record, 2
        // unexpected row count, 3 exception.
        byte result = 1; // 增加一行数据失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        if (nl4_device_query_struct_data != null)
        {
            MySqlCommand createSQL = new MySqlCommand("insert into nl4_device_query_table (mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status) value(@mac, @date_time, @fp_status, @m8_status, @channel_status, @sd16_status, @sd4_status)", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", nl4_device_query_struct_data.MAC_Address ?? "");
            // The timestamp is sent as text to whole seconds, dropping any fraction. The select
            // methods format their date parameters the same way, so stored and queried values line
            // up.
            createSQL.Parameters.AddWithValue("@date_time", nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            createSQL.Parameters.AddWithValue("@fp_status", nl4_device_query_struct_data.FP_Status);
            createSQL.Parameters.AddWithValue("@m8_status", nl4_device_query_struct_data.M8Status);
            createSQL.Parameters.AddWithValue("@channel_status", nl4_device_query_struct_data.ChannelStatus);
            createSQL.Parameters.AddWithValue("@sd16_status", nl4_device_query_struct_data.SD16Status);
            createSQL.Parameters.AddWithValue("@sd4_status", nl4_device_query_struct_data.SD4Status);
            try              
            {
                // As with the label table, a MAC that already has a row raises a server error, and
                // the catch reports it as 3.
                if (createSQL.ExecuteNonQuery() == 1) { 
                    result = 0; // 增加一行数据成功
                }
                else {
                    result = 2; // 增加一行数据失败
                }
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 3; // 执行特定命令失败
            }
        }       

        return result;
    }

    // 删除nl4设备查询数据
    public Int32 deleteNL4DeviceQueryData(string mac)
    {
        // Returns the count of deleted rows, which is 0 or 1 since mac is the key; every failure
        // path also gives 0.
        Int32 result = 0; // 删除行数失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // Null and empty keys are refused without querying, matching
        // deleteMicroControlUnitNameData.
        if ((mac != null) && (mac != ""))
        {
            MySqlCommand createSQL = new MySqlCommand("delete from nl4_device_query_table where mac = @mac", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", mac);
            try              
            {
                result = createSQL.ExecuteNonQuery();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 删除行数失败
            }
        }        

        return result;
    }

    // 修改nl4设备查询数据
    public Int32 modifyNL4DeviceQueryData(string mac, NL4DeviceQueryClass new_nl4_device_query_struct_data)
    {
        // Returns the row count the update reports; null input, no connection and exceptions all
        // give 0.
        Int32 result = 0; // 修改行数失败

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // An empty mac passes this check and targets the row stored under ''.
        if ((mac != null) && (new_nl4_device_query_struct_data != null))
        {
            // Besides moving the key from @mac to @new_mac, the update rewrites date_time and all
            // five status columns together. A record meant to change only some fields must
            // therefore carry the current values of the rest.
            MySqlCommand createSQL = new MySqlCommand("update nl4_device_query_table set mac = @new_mac, date_time = @date_time, fp_status = @fp_status, m8_status = @m8_status, channel_status = @channel_status, sd16_status = @sd16_status, sd4_status = @sd4_status where mac = @mac", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@new_mac", new_nl4_device_query_struct_data.MAC_Address ?? "");
            // Formatted to whole seconds, like the insert, so a later exact-time lookup with the
            // same DateTime finds this row.
            createSQL.Parameters.AddWithValue("@date_time", new_nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            createSQL.Parameters.AddWithValue("@fp_status", new_nl4_device_query_struct_data.FP_Status);
            createSQL.Parameters.AddWithValue("@m8_status", new_nl4_device_query_struct_data.M8Status);
            createSQL.Parameters.AddWithValue("@channel_status", new_nl4_device_query_struct_data.ChannelStatus);
            createSQL.Parameters.AddWithValue("@sd16_status", new_nl4_device_query_struct_data.SD16Status);
            createSQL.Parameters.AddWithValue("@sd4_status", new_nl4_device_query_struct_data.SD4Status);
            createSQL.Parameters.AddWithValue("@mac", mac);
            try              
            {
                result = createSQL.ExecuteNonQuery();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 修改行数失败
            }
        }        

        return result;
    }

    // 查询全部nl4设备查询数据
    public Int32 queryNL4DeviceQueryData(ref NL4DeviceQueryClass[] nl4_device_query_struct_class_array)
    {
        // The array has no null guard here, so the caller must pass one whose elements all already
        // exist; rows are written into those objects.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        
        // There is no ORDER BY, so rows arrive in whatever order the server returns them.
        MySqlCommand createSQL = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table", DatabaseConnection);
        try
        {
            MySqlDataReader msdr = createSQL.ExecuteReader();
            while (msdr.Read())
            {
                // Once the array is full, the loop reads the remaining rows and skips them instead
                // of ending, so the count never exceeds the array length. For example, two slots
                // against four rows returns 2.
                if (result < nl4_device_query_struct_class_array.Length)
                {
                    nl4_device_query_struct_class_array[result].MAC_Address = msdr.GetString(0);
                    // date_time is read without a NULL check. Each status column is read as an
                    // unsigned 32-bit value and, when NULL, leaves the slot's previous value in
                    // place.
                    nl4_device_query_struct_class_array[result].DateTime = msdr.GetDateTime(1);
                    if (!msdr.IsDBNull(2))
                    {
                        nl4_device_query_struct_class_array[result].FP_Status = msdr.GetUInt32(2);
                    }
                    if (!msdr.IsDBNull(3))
                    {
                        nl4_device_query_struct_class_array[result].M8Status = msdr.GetUInt32(3);
                    }
                    if (!msdr.IsDBNull(4))
                    {
                        nl4_device_query_struct_class_array[result].ChannelStatus = msdr.GetUInt32(4);
                    }
                    if (!msdr.IsDBNull(5))
                    {
                        nl4_device_query_struct_class_array[result].SD16Status = msdr.GetUInt32(5);
                    }
                    if (!msdr.IsDBNull(6))
                    {
                        nl4_device_query_struct_class_array[result].SD4Status = msdr.GetUInt32(6);
                    }
                    result++;
                }
            }
            msdr.Close();
        }
        catch (MySqlException et)
        {
            printfDatabaseErrorDiary(et.ToString());
            result = 0; // 查询失败
        }        

        return result;
    }
    // 查询特定时间区间的nl4设备查询数据
    public Int32 queryNL4DeviceQueryData(ref NL4DeviceQueryClass[] nl4_device_query_struct_class_array, DateTime start_time, DateTime end_time)
    {
        // Same filling rules as the unfiltered overload: a non-null array of existing objects, and
        // a count capped at its length.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        
        // BETWEEN includes both ends, and rows come back oldest first. If start_time is later than
        // end_time, no row matches and 0 is returned.
        MySqlCommand createSQL = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
        // Both bounds are cut to whole seconds. For example, an end time of 10:00:00.9 becomes
        // 10:00:00, and a row stamped 10:00:00 is still included.
        createSQL.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
        createSQL.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            MySqlDataReader msdr = createSQL.ExecuteReader();
            while (msdr.Read())
            {
                // Extra rows past the end of the array are read and skipped, as in the unfiltered
                // overload.
                if (result < nl4_device_query_struct_class_array.Length)
                {
                    nl4_device_query_struct_class_array[result].MAC_Address = msdr.GetString(0);
                    // NULL status columns keep the slot's prior values; date_time is read
                    // unchecked.
                    nl4_device_query_struct_class_array[result].DateTime = msdr.GetDateTime(1);
                    if (!msdr.IsDBNull(2))
                    {
                        nl4_device_query_struct_class_array[result].FP_Status = msdr.GetUInt32(2);
                    }
                    if (!msdr.IsDBNull(3))
                    {
                        nl4_device_query_struct_class_array[result].M8Status = msdr.GetUInt32(3);
                    }
                    if (!msdr.IsDBNull(4))
                    {
                        nl4_device_query_struct_class_array[result].ChannelStatus = msdr.GetUInt32(4);
                    }
                    if (!msdr.IsDBNull(5))
                    {
                        nl4_device_query_struct_class_array[result].SD16Status = msdr.GetUInt32(5);
                    }
                    if (!msdr.IsDBNull(6))
                    {
                        nl4_device_query_struct_class_array[result].SD4Status = msdr.GetUInt32(6);
                    }
                    result++;
                }
            }
            msdr.Close();
        }
        catch (MySqlException et)
        {
            printfDatabaseErrorDiary(et.ToString());
            result = 0; // 查询失败
        }        

        return result;
    }
    // 查询特定mac地址的nl4设备查询数据
    public Int32 queryNL4DeviceQueryData(string mac, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        // Returns 1 when the MAC has a row and 0 otherwise, including on failure.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        
        // Only null is refused; an empty mac is queried and can match a row stored under ''.
        if (mac != null)
        {
            // With mac as the primary key, at most one row can match, so the ORDER BY does not
            // change which row is read.
            MySqlCommand createSQL = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where mac = @mac order by date_time ASC", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", mac);
            try
            {
                MySqlDataReader msdr = createSQL.ExecuteReader();
                if (msdr.Read())
                {
                    // The caller's object is filled in place and must be non-null; NULL status
                    // columns leave its earlier values unchanged.
                    nl4_device_query_struct_class.MAC_Address = msdr.GetString(0);
                    nl4_device_query_struct_class.DateTime = msdr.GetDateTime(1);
                    if (!msdr.IsDBNull(2))
                    {
                        nl4_device_query_struct_class.FP_Status = msdr.GetUInt32(2);
                    }
                    if (!msdr.IsDBNull(3))
                    {
                        nl4_device_query_struct_class.M8Status = msdr.GetUInt32(3);
                    }
                    if (!msdr.IsDBNull(4))
                    {
                        nl4_device_query_struct_class.ChannelStatus = msdr.GetUInt32(4);
                    }
                    if (!msdr.IsDBNull(5))
                    {
                        nl4_device_query_struct_class.SD16Status = msdr.GetUInt32(5);
                    }
                    if (!msdr.IsDBNull(6))
                    {
                        nl4_device_query_struct_class.SD4Status = msdr.GetUInt32(6);
                    }
                    result++;
                }
                msdr.Close();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 查询失败
            }
        }        

        return result;        
    }
    // 查询特定mac地址和时刻的nl4设备查询数据
    public Int32 queryNL4DeviceQueryData(string mac, DateTime datatime, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        // Returns 1 only when a row matches both the MAC and the exact second; otherwise 0.
        Int32 result = 0; // 查询到的行数

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        
        if (mac != null)
        {
            // Both conditions must hold, so a MAC whose stored snapshot has a different timestamp
            // gives 0 even though the row exists.
            MySqlCommand createSQL = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where mac = @mac and date_time = @date_time order by date_time ASC", DatabaseConnection);
            createSQL.Parameters.AddWithValue("@mac", mac);
            // Cut to whole seconds like the insert, so a DateTime carrying milliseconds still
            // matches a row written from the same value.
            createSQL.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader msdr = createSQL.ExecuteReader();
                if (msdr.Read())
                {
                    // Fields are copied into the caller's existing object as in the MAC-only
                    // lookup, with NULL status columns left untouched.
                    nl4_device_query_struct_class.MAC_Address = msdr.GetString(0);
                    nl4_device_query_struct_class.DateTime = msdr.GetDateTime(1);
                    if (!msdr.IsDBNull(2))
                    {
                        nl4_device_query_struct_class.FP_Status = msdr.GetUInt32(2);
                    }
                    if (!msdr.IsDBNull(3))
                    {
                        nl4_device_query_struct_class.M8Status = msdr.GetUInt32(3);
                    }
                    if (!msdr.IsDBNull(4))
                    {
                        nl4_device_query_struct_class.ChannelStatus = msdr.GetUInt32(4);
                    }
                    if (!msdr.IsDBNull(5))
                    {
                        nl4_device_query_struct_class.SD16Status = msdr.GetUInt32(5);
                    }
                    if (!msdr.IsDBNull(6))
                    {
                        nl4_device_query_struct_class.SD4Status = msdr.GetUInt32(6);
                    }
                    result++;
                }
                msdr.Close();
            }
            catch (MySqlException et)
            {
                printfDatabaseErrorDiary(et.ToString());
                result = 0; // 查询失败
            }
        }        

        return result;        
    }

    // 创建nl4用户注册消息结构体数据表
    public byte createNL4UserRegisterTable()
    {
        // Same codes as the other create methods: 1 for no connection, 2 when the command throws.
        byte result = 1;

        if (DatabaseConnection == null)
        {// 检测数据库是否连接成功
            return result;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }

        // The key here is user_name, unlike the two device tables, so several users may share one
        // mac but each user name can appear only once. The two password columns are varchar(512);
        // the others are varchar(50).
        MySqlCommand createSQL = new MySqlCommand("create table nl4_user_register_table(mac varchar(50), user_name varchar(50), password varchar(512), verify_password varchar(512), authorization varchar(50), primary key(user_name))", DatabaseConnection);

        try {
            // Success normally yields 0 as the affected-row count of a CREATE TABLE; an existing
            // table throws and gives 2.
            result = (byte)createSQL.ExecuteNonQuery();
        }
        catch (MySqlException et) {
            printfDatabaseErrorDiary(et.ToString());
            result = 2; // 数据表创建失败
        }        

        return result;
    }
}

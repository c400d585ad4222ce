/*
 * Stores and reads rows in three MySQL tables through the shared DatabaseConnection field: label
 * rows per device in mcu_name_table, one status snapshot per device in nl4_device_query_table, and
 * user registration rows in nl4_user_register_table. Every method runs the same guard first. With
 * no connection it returns its default code, and with a Closed connection it also sets the field
 * to null, so later calls on this instance skip all database work until the field is assigned
 * again. Device rows are keyed by a MAC address string and user rows by user_name. All values go
 * in as bound parameters, and each MySqlException is passed to printfDatabaseErrorDiary and turned
 * into a return code instead of propagating.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    //set microcontrol unit name table data
    public byte addMicroControlUnitNameData(MicroControlUnitNameClass mcu_name_struct_data)
    {
        // Result codes: 1 means nothing ran (no connection, a closed connection or a null
        // argument), 0 means the insert reported exactly one row, 2 means it reported any other
        // count, and 3 means MySQL threw.
        byte device_count = 1;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // A connection found in the Closed state is closed again and dropped. Because the
                // field is now null, every later method on this instance takes the outer null
                // branch and returns its default until the field is reassigned. Only Closed is
                // tested here, so a connection in any other state goes on to run the command.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define insert data transact-SQL instance
            if (mcu_name_struct_data != null)
            {
                // The column list and the VALUE list are matched by position. The fifth column,
                // external_temperature, takes @ExternalTemperatureName, so any column added or
                // moved here must move in both lists. MySQL accepts VALUE as a synonym for VALUES.
                MySqlCommand mySqlCommand = new MySqlCommand("insert into mcu_name_table (mac, " +
                "status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, " +
                "current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, " +
                 "current_sensor3_name, current_sensor4_name) " +
                "value(@MAC_Address,@StatusName,@VersionName,@EnclosureTemperatureName,@ExternalTemperatureName," +
                "@CurrentSensor1Name,@CurrentSensor2Name,@ADC1Name,@ADC2Name,@ExternalEventName,@Control1Name," +
                "@Control2Name,@SystemVersion,@CurrentSensor3Name,@CurrentSensor4Name)", DatabaseConnection);
                // Each null string property is sent as an empty string, so this method never
                // writes NULL into these columns. A struct with only MAC_Address set inserts one
                // row with fourteen empty label columns.
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mcu_name_struct_data.MAC_Address ?? "");
                mySqlCommand.Parameters.AddWithValue("@StatusName", mcu_name_struct_data.StatusName ?? "");
                mySqlCommand.Parameters.AddWithValue("@VersionName", mcu_name_struct_data.VersionName ?? "");
                mySqlCommand.Parameters.AddWithValue("@EnclosureTemperatureName", mcu_name_struct_data.EnclosureTemperatureName ?? "");
                // The property ExternalTemperatureName feeds the column external_temperature. The
                // update and query methods below use the same pairing, so the property and the
                // column stay in step even though their names differ.
                mySqlCommand.Parameters.AddWithValue("@ExternalTemperatureName", mcu_name_struct_data.ExternalTemperatureName ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor1Name", mcu_name_struct_data.CurrentSensor1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor2Name", mcu_name_struct_data.CurrentSensor2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ADC1Name", mcu_name_struct_data.ADC1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ADC2Name", mcu_name_struct_data.ADC2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ExternalEventName", mcu_name_struct_data.ExternalEventName ?? "");
                mySqlCommand.Parameters.AddWithValue("@Control1Name", mcu_name_struct_data.Control1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@Control2Name", mcu_name_struct_data.Control2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@SystemVersion", mcu_name_struct_data.SystemVersion ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor3Name", mcu_name_struct_data.CurrentSensor3Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor4Name", mcu_name_struct_data.CurrentSensor4Name ?? "");
                //insert data into database mcu_name_table
                try
                {
                    // ExecuteNonQuery returns the number of affected rows. A single-row insert
                    // reports 1, and that maps to the success code 0.
                    if (mySqlCommand.ExecuteNonQuery() == 1)
                    {
                        device_count = 0;
                    }
                    else
                    {
                        device_count = 2;
                    }
                }
                catch (MySqlException ex)
                {
                    //printf database error diary
                    printfDatabaseErrorDiary(ex.ToString());
                    // Any MySqlException from the insert is logged and reported as 3.
                    device_count = 3;
                    return device_count;
                }
            }
        }
        return device_count;
    }
    //delete microcontrol unit name table data
    public int deleteMicroControlUnitNameData(string mac)
    {
        // Returns the number of rows removed. A 0 covers no connection, a null or empty mac, no
        // matching row and a MySQL error alike, so the result alone cannot tell these cases apart.
        int delete_data_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same closed-connection handling as in the insert: the field is cleared, and
                // later calls on this instance return their defaults.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_data_count;
            }
            //define delete data transact-SQL instance
            if (mac != null && mac != "")
            {
                // Every row whose mac equals the argument is removed. If several rows share one
                // mac, all of them go and the returned count includes each one.
                MySqlCommand mySqlCommand = new MySqlCommand("delete from mcu_name_table where mac = @MAC_Address", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mac);
                //define delete data command string
                try
                {
                    // The affected-row count becomes the result directly, so 0 here means no row
                    // matched.
                    delete_data_count = mySqlCommand.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    delete_data_count = 0;
                }
            }
        }
        // Because the catch resets the count to 0, callers see a MySQL failure the same way as a
        // missing row.
        return delete_data_count;
    }
    //modify microcontrol unit name table data
    public int modifyMicroControlUnitNameData(string mac, MicroControlUnitNameClass mcu_name_struct_data)
    {
        // Returns the row count the update reports, or 0 for no connection, a null argument, no
        // match or an error. Unlike the delete, an empty mac string is accepted and matched
        // literally.
        int modify_data_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // The connection is dropped here exactly as in the methods above.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return modify_data_count;
            }
            //define modify data transact-SQL instance
            if (mac != null && mcu_name_struct_data != null)
            {
                // The SET list rewrites every column, mac included, while @Mac picks the row.
                // Passing mac "AA" with MAC_Address "BB" moves that row to key "BB". A null
                // MAC_Address moves it to the empty string, because of the fallback below.
                MySqlCommand mySqlCommand = new MySqlCommand("update mcu_name_table set mac = @MAC_Address" +
                    ", status_name = @StatusName, version_name = @VersionName" +
                    ", enclosure_temperature_name = @EnclosureTemperatureName, external_temperature = @ExternalTemperatureName" +
                    ", current_sensor1_name = @CurrentSensor1Name, current_sensor2_name = @CurrentSensor2Name" +
                    ", adc1_name = @ADC1Name, adc2_name = @ADC2Name" +
                    ", external_event_name = @ExternalEventName, control1_name = @Control1Name" +
                    ", control2_name = @Control2Name, system_version = @SystemVersion" +
                    ", current_sensor3_name = @CurrentSensor3Name, current_sensor4_name = @CurrentSensor4Name" +
                    " where mac = @Mac", DatabaseConnection);
                // The same empty-string fallback as in the insert applies, so an update clears any
                // label whose property is null.
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mcu_name_struct_data.MAC_Address ?? "");
                mySqlCommand.Parameters.AddWithValue("@StatusName", mcu_name_struct_data.StatusName ?? "");
                mySqlCommand.Parameters.AddWithValue("@VersionName", mcu_name_struct_data.VersionName ?? "");
                mySqlCommand.Parameters.AddWithValue("@EnclosureTemperatureName", mcu_name_struct_data.EnclosureTemperatureName ?? "");
                mySqlCommand.Parameters.AddWithValue("@ExternalTemperatureName", mcu_name_struct_data.ExternalTemperatureName ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor1Name", mcu_name_struct_data.CurrentSensor1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor2Name", mcu_name_struct_data.CurrentSensor2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ADC1Name", mcu_name_struct_data.ADC1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ADC2Name", mcu_name_struct_data.ADC2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@ExternalEventName", mcu_name_struct_data.ExternalEventName ?? "");
                mySqlCommand.Parameters.AddWithValue("@Control1Name", mcu_name_struct_data.Control1Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@Control2Name", mcu_name_struct_data.Control2Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@SystemVersion", mcu_name_struct_data.SystemVersion ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor3Name", mcu_name_struct_data.CurrentSensor3Name ?? "");
                mySqlCommand.Parameters.AddWithValue("@CurrentSensor4Name", mcu_name_struct_data.CurrentSensor4Name ?? "");
                // @Mac is bound apart from @MAC_Address so the lookup key and the new stored key
                // can differ.
                mySqlCommand.Parameters.AddWithValue("@Mac", mac);
                //define modify data command string
                try
                {
                    // The count comes from the server's report for this update and is returned as
                    // is, with no check that it equals 1.
                    modify_data_count = mySqlCommand.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    modify_data_count = 0;
                }
            }
        }
        return modify_data_count;
    }
    //query microcontrol unit name table data
    public int queryMicroControlUnitNameData(string mac, ref MicroControlUnitNameClass mcu_name_struct_class)
    {
        // Returns 1 when a row for mac was found and copied into the caller's object, and 0
        // otherwise. The caller must pass a non-null object, because its properties are assigned
        // directly when a row is found.
        int device_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // A closed connection is dropped before any query runs, and the result stays 0.
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define query data SQL instance
            if (mac != null)
            {
                // The columns are selected in a fixed order that the ordinal reads below depend
                // on. Changing this list means renumbering every GetString index.
                MySqlCommand mySqlCommand = new MySqlCommand("select mac, " +
                    "status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, " +
                    "current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, " +
                    "current_sensor3_name, current_sensor4_name from mcu_name_table where mac = @MAC_Address", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mac);
                //query data from database mcu_name_table
                try
                {
                    MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
                    //query data
                    if (mySqlDataReader.Read() == true)
                    {
                        // Only the first row is read, even if several rows share the mac. Columns
                        // 0 to 12 are read without a NULL check, unlike columns 13 and 14.
                        mcu_name_struct_class.MAC_Address = mySqlDataReader.GetString(0);
                        mcu_name_struct_class.StatusName = mySqlDataReader.GetString(1);
                        mcu_name_struct_class.VersionName = mySqlDataReader.GetString(2);
                        mcu_name_struct_class.EnclosureTemperatureName = mySqlDataReader.GetString(3);
                        mcu_name_struct_class.ExternalTemperatureName = mySqlDataReader.GetString(4);
                        mcu_name_struct_class.CurrentSensor1Name = mySqlDataReader.GetString(5);
                        mcu_name_struct_class.CurrentSensor2Name = mySqlDataReader.GetString(6);
                        mcu_name_struct_class.ADC1Name = mySqlDataReader.GetString(7);
                        mcu_name_struct_class.ADC2Name = mySqlDataReader.GetString(8);
                        mcu_name_struct_class.ExternalEventName = mySqlDataReader.GetString(9);
                        mcu_name_struct_class.Control1Name = mySqlDataReader.GetString(10);
                        mcu_name_struct_class.Control2Name = mySqlDataReader.GetString(11);
                        mcu_name_struct_class.SystemVersion = mySqlDataReader.GetString(12);
                        // When either of the two later sensor labels is NULL, the property is left
                        // untouched. An object reused across devices therefore keeps whatever
                        // those two properties held before.
                        if (!mySqlDataReader.IsDBNull(13)) mcu_name_struct_class.CurrentSensor3Name = mySqlDataReader.GetString(13);
                        if (!mySqlDataReader.IsDBNull(14)) mcu_name_struct_class.CurrentSensor4Name = mySqlDataReader.GetString(14);
                        // device_count becomes 1 only on the path where a row was copied.
                        device_count = device_count + 1;
                    }
                    // The reader is closed on the normal path before the method returns.
                    mySqlDataReader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    device_count = 0;
                }
            }
        }
        // A 0 means no row, no connection or an error, and in each of these cases the object
        // passed in may still hold its earlier values.
        return device_count;
    }
    //create nl4_device_query_table data table
    public byte createNL4DeviceQueryTable()
    {
        // Result codes: 1 when there is no usable connection, 2 when MySQL throws (for example
        // when the table already exists), and otherwise the affected-row count cast to byte.
        byte nl4_device_query_table = 1;//0 => success
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                // A closed connection is dropped, and the method returns 1 without trying the
                // create.
                return nl4_device_query_table;
            }
            //define create data table transact-SQL instance
            MySqlCommand mySqlCommand = new MySqlCommand("create table nl4_device_query_table(mac varchar(50), date_time datetime, fp_status bigint, m8_status bigint, channel_status bigint, sd16_status bigint, sd4_status bigint,b150_status bigint,nib_status bigint,sd8_status bigint, dev_fp_status varchar(512), dev_m8_status varchar(512), dev_channel_status varchar(512), dev_sd16_status varchar(512), dev_sd4_status varchar(512),dev_b150_status varchar(512),dev_nib_status varchar(512),dev_sd8_status varchar(512),dev_portbit bigint, primary key(mac))", DatabaseConnection);
            //create data table command string
            try
            {
                // mac is the primary key, so the table holds one row per device. Eight bigint
                // status columns pair with eight varchar(512) detail columns, plus dev_portbit. A
                // create statement that succeeds reports zero affected rows, so the cast yields 0.
                nl4_device_query_table = (byte)mySqlCommand.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                //printf database error diary
                printfDatabaseErrorDiary(ex.ToString());
                // A create that fails, including a second create of an existing table, is logged
                // and reported as 2.
                nl4_device_query_table = 2;
            }
        }
        return nl4_device_query_table;//0 => success
    }
    //is nl4_device_query_table data table
    public byte isNL4DeviceQueryTable()
    {
        // Returns 0 when the table exists, 1 when it is absent or there is no usable connection,
        // and 2 on a MySQL error. A caller can therefore run the create method when this returns
        // 1.
        byte has_nl4_device_query_table = 1;//0 => success
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return has_nl4_device_query_table;
            }
            //define show data tables transact-SQL instance
            MySqlCommand mySqlCommand = new MySqlCommand("show tables like 'nl4_device_query_table'", DatabaseConnection);
            //show data table command string
            try
            {
                // SHOW TABLES LIKE treats each underscore in the pattern as a wildcard for one
                // character, so a table named nl4-device-query-table would also be listed.
                // Comparing the returned name exactly keeps only the real table.
                MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
                if (mySqlDataReader.Read() && !mySqlDataReader.IsDBNull(0) && mySqlDataReader.GetString(0) == "nl4_device_query_table")
                {
                    has_nl4_device_query_table = 0;
                }
                // The reader is closed before returning, because the shared connection cannot run
                // another command while a reader is open on it.
                mySqlDataReader.Close();
            }
            catch (MySqlException ex)
            {
                //printf database error diary
                printfDatabaseErrorDiary(ex.ToString());
                // A MySQL error gives 2, which is distinct from 1, the table-absent result.
                has_nl4_device_query_table = 2;
            }
        }
        return has_nl4_device_query_table;//0 => success
    }
    //add NL4DeviceQueryClass data
    public byte addNL4DeviceQueryData(NL4DeviceQueryClass nl4_device_query_struct_data)
    {
        // Uses the same result codes as the MCU label insert: 1 when nothing ran, 0 for one row, 2
        // for another count and 3 for a MySQL error.
        byte device_count = 1;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define insert data transact-SQL instance
            if (nl4_device_query_struct_data != null)
            {
                // In a table built by createNL4DeviceQueryTable, mac is the primary key. Inserting
                // a second snapshot for an existing mac therefore raises a MySqlException and
                // returns 3. Replacing an existing snapshot goes through modifyNL4DeviceQueryData
                // instead.
                MySqlCommand mySqlCommand = new MySqlCommand("insert into nl4_device_query_table (mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status, b150_status, nib_status, sd8_status, dev_fp_status, dev_m8_status, dev_channel_status, dev_sd16_status, dev_sd4_status, dev_b150_status, dev_nib_status, dev_sd8_status,dev_portbit) " +
                    "value(@MAC_Address,@DateTime,@FP_Status,@M8Status,@ChannelStatus,@SD16Status,@SD4Status,@B150Status,@NIBStatus,@SD8Status,@Dev_FP_Status,@Dev_M8Status,@Dev_ChannelStatus,@Dev_SD16Status,@Dev_SD4Status,@Dev_B150Status,@Dev_NIBStatus,@Dev_SD8Status,@Dev_PortBit)", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", nl4_device_query_struct_data.MAC_Address ?? "");
                // The time is sent as text to whole seconds, so a value of 12:30:45.600 is stored
                // as 12:30:45. The timed query formats its argument the same way, so the two can
                // compare equal.
                mySqlCommand.Parameters.AddWithValue("@DateTime", nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // The numeric status values are bound as they are, with no fallback. Only the
                // string detail fields below fall back to an empty string when null.
                mySqlCommand.Parameters.AddWithValue("@FP_Status", nl4_device_query_struct_data.FP_Status);
                mySqlCommand.Parameters.AddWithValue("@M8Status", nl4_device_query_struct_data.M8Status);
                mySqlCommand.Parameters.AddWithValue("@ChannelStatus", nl4_device_query_struct_data.ChannelStatus);
                mySqlCommand.Parameters.AddWithValue("@SD16Status", nl4_device_query_struct_data.SD16Status);
                mySqlCommand.Parameters.AddWithValue("@SD4Status", nl4_device_query_struct_data.SD4Status);
                mySqlCommand.Parameters.AddWithValue("@B150Status", nl4_device_query_struct_data.B150Status);
                mySqlCommand.Parameters.AddWithValue("@NIBStatus", nl4_device_query_struct_data.NIBStatus);
                mySqlCommand.Parameters.AddWithValue("@SD8Status", nl4_device_query_struct_data.SD8Status);
                // A null detail string is stored as empty text rather than NULL. The query methods
                // then read it back as an empty string, not as an unchanged property.
                mySqlCommand.Parameters.AddWithValue("@Dev_FP_Status", nl4_device_query_struct_data.Dev_FP_Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_M8Status", nl4_device_query_struct_data.Dev_M8Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_ChannelStatus", nl4_device_query_struct_data.Dev_ChannelStatus ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD16Status", nl4_device_query_struct_data.Dev_SD16Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD4Status", nl4_device_query_struct_data.Dev_SD4Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_B150Status", nl4_device_query_struct_data.Dev_B150Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_NIBStatus", nl4_device_query_struct_data.Dev_NIBStatus ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD8Status", nl4_device_query_struct_data.Dev_SD8Status ?? "");
                // dev_portbit is bound as a plain numeric value, like the eight status fields.
                mySqlCommand.Parameters.AddWithValue("@Dev_PortBit", nl4_device_query_struct_data.Dev_PortBit);
                //insert data into database nl4_device_query table
                try
                {
                    // Exactly one inserted row maps to 0. Any other reported count maps to 2.
                    if (mySqlCommand.ExecuteNonQuery() == 1)
                    {
                        device_count = 0;
                    }
                    else
                    {
                        device_count = 2;
                    }
                }
                catch (MySqlException ex)
                {
                    //printf database error diary
                    printfDatabaseErrorDiary(ex.ToString());
                    // Duplicate-key failures land here along with every other MySqlException.
                    device_count = 3;
                }
            }
        }
        return device_count;
    }
    //delete NL4DeviceQueryClass data
    public int deleteNL4DeviceQueryData(string mac)
    {
        // Returns the number of snapshot rows removed. A null or empty mac, a closed or missing
        // connection, and an error all give 0.
        int delete_data_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_data_count;
            }
            //define delete data transact-SQL instance
            if (mac != null && mac != "")
            {
                // With mac as the primary key, this removes at most one row, so a successful
                // delete returns 1.
                MySqlCommand mySqlCommand = new MySqlCommand("delete from nl4_device_query_table where mac = @MAC_Address", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mac);
                //delete data from nl4_device_query_table
                try
                {
                    // The server's affected-row count is returned unchanged.
                    delete_data_count = mySqlCommand.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    delete_data_count = 0;
                }
            }
        }
        return delete_data_count;
    }
    //modify NL4DeviceQueryClass data
    public int modifyNL4DeviceQueryData(string mac, NL4DeviceQueryClass new_nl4_device_query_struct_data)
    {
        // Returns the row count the update reports, or 0 when nothing ran or MySQL threw.
        int modify_data_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return modify_data_count;
            }
            //define modify data transact-SQL instance
            if (mac != null && new_nl4_device_query_struct_data != null)
            {
                // Every column is rewritten, mac included, and @Mac selects the row. Supplying a
                // new MAC_Address re-keys the snapshot. If that new key already belongs to another
                // row, the primary key rejects the update, and the catch returns 0.
                MySqlCommand mySqlCommand = new MySqlCommand("update nl4_device_query_table set mac = @MAC_Address, date_time = @DateTime, fp_status = @FP_Status, m8_status = @M8Status, channel_status = @ChannelStatus, sd16_status = @SD16Status, sd4_status = @SD4Status, b150_status = @B150Status, nib_status = @NIBStatus, sd8_status = @SD8Status, dev_fp_status = @Dev_FP_Status, dev_m8_status = @Dev_M8Status, dev_channel_status = @Dev_ChannelStatus, dev_sd16_status = @Dev_SD16Status, dev_sd4_status = @Dev_SD4Status, dev_b150_status = @Dev_B150Status, dev_nib_status = @Dev_NIBStatus, dev_sd8_status = @Dev_SD8Status, dev_portbit = @Dev_PortBit where mac = @Mac", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", new_nl4_device_query_struct_data.MAC_Address ?? "");
                // The time is truncated to whole seconds here too, matching what the insert
                // stores.
                mySqlCommand.Parameters.AddWithValue("@DateTime", new_nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                mySqlCommand.Parameters.AddWithValue("@FP_Status", new_nl4_device_query_struct_data.FP_Status);
                mySqlCommand.Parameters.AddWithValue("@M8Status", new_nl4_device_query_struct_data.M8Status);
                mySqlCommand.Parameters.AddWithValue("@ChannelStatus", new_nl4_device_query_struct_data.ChannelStatus);
                mySqlCommand.Parameters.AddWithValue("@SD16Status", new_nl4_device_query_struct_data.SD16Status);
                mySqlCommand.Parameters.AddWithValue("@SD4Status", new_nl4_device_query_struct_data.SD4Status);
                mySqlCommand.Parameters.AddWithValue("@B150Status", new_nl4_device_query_struct_data.B150Status);
                mySqlCommand.Parameters.AddWithValue("@NIBStatus", new_nl4_device_query_struct_data.NIBStatus);
                mySqlCommand.Parameters.AddWithValue("@SD8Status", new_nl4_device_query_struct_data.SD8Status);
                mySqlCommand.Parameters.AddWithValue("@Dev_FP_Status", new_nl4_device_query_struct_data.Dev_FP_Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_M8Status", new_nl4_device_query_struct_data.Dev_M8Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_ChannelStatus", new_nl4_device_query_struct_data.Dev_ChannelStatus ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD16Status", new_nl4_device_query_struct_data.Dev_SD16Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD4Status", new_nl4_device_query_struct_data.Dev_SD4Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_B150Status", new_nl4_device_query_struct_data.Dev_B150Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_NIBStatus", new_nl4_device_query_struct_data.Dev_NIBStatus ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_SD8Status", new_nl4_device_query_struct_data.Dev_SD8Status ?? "");
                mySqlCommand.Parameters.AddWithValue("@Dev_PortBit", new_nl4_device_query_struct_data.Dev_PortBit);
                // The original key is bound last and used only in the WHERE clause.
                mySqlCommand.Parameters.AddWithValue("@Mac", mac);
                //modify data from nl4_device_query_table
                try
                {
                    modify_data_count = mySqlCommand.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    modify_data_count = 0;
                }
            }
        }
        return modify_data_count;
    }
    //query NL4DeviceQueryClass data
    public int queryNL4DeviceQueryData(string mac, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        // Returns 1 when a snapshot for mac was copied into the caller's object, and 0 otherwise.
        // Ordering by date_time ascending would put the earliest snapshot first if several rows
        // matched, but with mac as the primary key at most one can.
        int device_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define query data transact-SQL instance
            if (mac != null)
            {
                // Columns are selected in the order the ordinal reads below expect: mac at 0,
                // date_time at 1, the eight status values at 2 to 9, the eight detail strings at
                // 10 to 17, and dev_portbit at 18.
                MySqlCommand mySqlCommand = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status, b150_status, nib_status, sd8_status, dev_fp_status, dev_m8_status, dev_channel_status, dev_sd16_status, dev_sd4_status, dev_b150_status, dev_nib_status, dev_sd8_status,dev_portbit from nl4_device_query_table where mac = @MAC_Address order by date_time ASC", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mac);
                //query data from database nl4_device_query_table
                try
                {
                    MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
                    //query data
                    if (mySqlDataReader.Read() == true)
                    {
                        // mac and date_time are read without a NULL check. Every later column
                        // leaves the caller's property unchanged when it is NULL.
                        nl4_device_query_struct_class.MAC_Address = mySqlDataReader.GetString(0);
                        mySqlDataReader.GetDateTime(1);
                        nl4_device_query_struct_class.DateTime = mySqlDataReader.GetDateTime(1);
                        // The bigint status columns are read through GetUInt32, so each property
                        // receives an unsigned 32-bit value.
                        if (!mySqlDataReader.IsDBNull(2)) nl4_device_query_struct_class.FP_Status = mySqlDataReader.GetUInt32(2);
                        if (!mySqlDataReader.IsDBNull(3)) nl4_device_query_struct_class.M8Status = mySqlDataReader.GetUInt32(3);
                        if (!mySqlDataReader.IsDBNull(4)) nl4_device_query_struct_class.ChannelStatus = mySqlDataReader.GetUInt32(4);
                        if (!mySqlDataReader.IsDBNull(5)) nl4_device_query_struct_class.SD16Status = mySqlDataReader.GetUInt32(5);
                        if (!mySqlDataReader.IsDBNull(6)) nl4_device_query_struct_class.SD4Status = mySqlDataReader.GetUInt32(6);
                        if (!mySqlDataReader.IsDBNull(7)) nl4_device_query_struct_class.B150Status = mySqlDataReader.GetUInt32(7);
                        if (!mySqlDataReader.IsDBNull(8)) nl4_device_query_struct_class.NIBStatus = mySqlDataReader.GetUInt32(8);
                        if (!mySqlDataReader.IsDBNull(9)) nl4_device_query_struct_class.SD8Status = mySqlDataReader.GetUInt32(9);
                        // Detail strings stored by this file's insert and update are never NULL,
                        // since those methods send an empty string in place of null.
                        if (!mySqlDataReader.IsDBNull(10)) nl4_device_query_struct_class.Dev_FP_Status = mySqlDataReader.GetString(10);
                        if (!mySqlDataReader.IsDBNull(11)) nl4_device_query_struct_class.Dev_M8Status = mySqlDataReader.GetString(11);
                        if (!mySqlDataReader.IsDBNull(12)) nl4_device_query_struct_class.Dev_ChannelStatus = mySqlDataReader.GetString(12);
                        if (!mySqlDataReader.IsDBNull(13)) nl4_device_query_struct_class.Dev_SD16Status = mySqlDataReader.GetString(13);
                        if (!mySqlDataReader.IsDBNull(14)) nl4_device_query_struct_class.Dev_SD4Status = mySqlDataReader.GetString(14);
                        if (!mySqlDataReader.IsDBNull(15)) nl4_device_query_struct_class.Dev_B150Status = mySqlDataReader.GetString(15);
                        if (!mySqlDataReader.IsDBNull(16)) nl4_device_query_struct_class.Dev_NIBStatus = mySqlDataReader.GetString(16);
                        if (!mySqlDataReader.IsDBNull(17)) nl4_device_query_struct_class.Dev_SD8Status = mySqlDataReader.GetString(17);
                        if (!mySqlDataReader.IsDBNull(18)) nl4_device_query_struct_class.Dev_PortBit = mySqlDataReader.GetUInt32(18);
                        // The count rises to 1 only after every column of the first row has been
                        // copied.
                        device_count = device_count + 1;
                    }
                    // The reader is closed before return so the shared connection is free for the
                    // next command.
                    mySqlDataReader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    device_count = 0;
                }
            }
        }
        return device_count;
    }
    //query NL4DeviceQueryClass data
    public int queryNL4DeviceQueryData(string mac, DateTime datatime, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        // Works like the one-argument lookup, but the row must also match datatime. The argument
        // is formatted to whole seconds as the insert formats it, so a query for 12:30:45.900
        // matches a row stored at 12:30:45.
        int device_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define query data transact-SQL instance
            if (mac != null)
            {
                MySqlCommand mySqlCommand = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status, b150_status, nib_status, sd8_status, dev_fp_status, dev_m8_status, dev_channel_status, dev_sd16_status, dev_sd4_status, dev_b150_status, dev_nib_status, dev_sd8_status,dev_portbit from nl4_device_query_table where mac = @MAC_Address and date_time = @DateTime order by date_time ASC", DatabaseConnection);
                mySqlCommand.Parameters.AddWithValue("@MAC_Address", mac);
                // The time is bound as formatted text, so it compares against the stored value at
                // whole-second precision.
                mySqlCommand.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                //query data from database nl4_device_query_table
                try
                {
                    MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
                    //query data
                    if (mySqlDataReader.Read() == true)
                    {
                        // The fields are copied exactly as in the one-argument lookup, and NULL
                        // columns after date_time leave the caller's values in place.
                        nl4_device_query_struct_class.MAC_Address = mySqlDataReader.GetString(0);
                        mySqlDataReader.GetDateTime(1);
                        nl4_device_query_struct_class.DateTime = mySqlDataReader.GetDateTime(1);
                        if (!mySqlDataReader.IsDBNull(2)) nl4_device_query_struct_class.FP_Status = mySqlDataReader.GetUInt32(2);
                        if (!mySqlDataReader.IsDBNull(3)) nl4_device_query_struct_class.M8Status = mySqlDataReader.GetUInt32(3);
                        if (!mySqlDataReader.IsDBNull(4)) nl4_device_query_struct_class.ChannelStatus = mySqlDataReader.GetUInt32(4);
                        if (!mySqlDataReader.IsDBNull(5)) nl4_device_query_struct_class.SD16Status = mySqlDataReader.GetUInt32(5);
                        if (!mySqlDataReader.IsDBNull(6)) nl4_device_query_struct_class.SD4Status = mySqlDataReader.GetUInt32(6);
                        if (!mySqlDataReader.IsDBNull(7)) nl4_device_query_struct_class.B150Status = mySqlDataReader.GetUInt32(7);
                        if (!mySqlDataReader.IsDBNull(8)) nl4_device_query_struct_class.NIBStatus = mySqlDataReader.GetUInt32(8);
                        if (!mySqlDataReader.IsDBNull(9)) nl4_device_query_struct_class.SD8Status = mySqlDataReader.GetUInt32(9);
                        if (!mySqlDataReader.IsDBNull(10)) nl4_device_query_struct_class.Dev_FP_Status = mySqlDataReader.GetString(10);
                        if (!mySqlDataReader.IsDBNull(11)) nl4_device_query_struct_class.Dev_M8Status = mySqlDataReader.GetString(11);
                        if (!mySqlDataReader.IsDBNull(12)) nl4_device_query_struct_class.Dev_ChannelStatus = mySqlDataReader.GetString(12);
                        if (!mySqlDataReader.IsDBNull(13)) nl4_device_query_struct_class.Dev_SD16Status = mySqlDataReader.GetString(13);
                        if (!mySqlDataReader.IsDBNull(14)) nl4_device_query_struct_class.Dev_SD4Status = mySqlDataReader.GetString(14);
                        if (!mySqlDataReader.IsDBNull(15)) nl4_device_query_struct_class.Dev_B150Status = mySqlDataReader.GetString(15);
                        if (!mySqlDataReader.IsDBNull(16)) nl4_device_query_struct_class.Dev_NIBStatus = mySqlDataReader.GetString(16);
                        if (!mySqlDataReader.IsDBNull(17)) nl4_device_query_struct_class.Dev_SD8Status = mySqlDataReader.GetString(17);
                        if (!mySqlDataReader.IsDBNull(18)) nl4_device_query_struct_class.Dev_PortBit = mySqlDataReader.GetUInt32(18);
                        // A 1 here means both the mac and the exact timestamp matched.
                        device_count = device_count + 1;
                    }
                    mySqlDataReader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    device_count = 0;
                }
            }
        }
        // A 0 means no snapshot at that time, no usable connection or a MySQL error.
        return device_count;
    }
    //create nl4_user_register_table data table
    public byte createNL4UserRegisterTable()
    {
        // Uses the same codes as the device table create: 1 when there is no usable connection, 2
        // when MySQL throws, and otherwise the cast affected-row count, which is 0 on success.
        byte nl4_user_register_table = 1;//0 => success
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return nl4_user_register_table;
            }
            //define create data table transact-SQL instance
            MySqlCommand mySqlCommand = new MySqlCommand("create table nl4_user_register_table(mac varchar(50), user_name varchar(50), password varchar(512), verify_password varchar(512), authorization varchar(50), primary key(user_name))", DatabaseConnection);
            //create data table command string
            try
            {
                // user_name is the primary key, so each user name can be registered only once. mac
                // and authorization are varchar(50), and the two password columns are
                // varchar(512).
                nl4_user_register_table = (byte)mySqlCommand.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                //printf database error diary
                printfDatabaseErrorDiary(ex.ToString());
                // Trying to create an existing table ends here with 2.
                nl4_user_register_table = 2;
            }
        }
        return nl4_user_register_table;//0 => success
    }
    //is nl4_user_register_table data table
    public byte isNL4UserRegisterTable()
    {
        // Returns 0 when the table exists, 1 when it is absent or there is no usable connection,
        // and 2 on a MySQL error.
        byte has_nl4_user_register_table = 1;//0 => success
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return has_nl4_user_register_table;
            }
            //define show data tables transact-SQL instance
            MySqlCommand mySqlCommand = new MySqlCommand("show tables like 'nl4_user_register_table'", DatabaseConnection);
            //show data table command string
            try
            {
                MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
                // The exact comparison matters because the underscores in the LIKE pattern match
                // any single character.
                if (mySqlDataReader.Read() && !mySqlDataReader.IsDBNull(0) && mySqlDataReader.GetString(0) == "nl4_user_register_table")
                {
                    has_nl4_user_register_table = 0;
                }
                // The reader is closed so later commands on the shared connection can run.
                mySqlDataReader.Close();
            }
            catch (MySqlException ex)
            {
                //printf database error diary
                printfDatabaseErrorDiary(ex.ToString());
                has_nl4_user_register_table = 2;
            }
        }
        return has_nl4_user_register_table;//0 => success
    }
    //addNL4UserRegisterData
    public byte addNL4UserRegisterData(NL4UserRegisterClass nl4_user_register_struct_data)
    {
        // Uses the same result codes as the other add methods: 1 when nothing ran, 0 for one
        // inserted row, 2 for another count and 3 for a MySQL error.
        byte device_count = 1;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return device_count;
            }
            //define insert data transact-SQL instance
            if (nl4_user_register_struct_data != null)
            {
                // In this method the try also covers building the command and binding its
                // parameters, not only the execution.
                try
                {
                    MySqlCommand mySqlCommand = new MySqlCommand("insert into `nl4_user_register_table` " +
                       "(`mac`, `user_name`, `password`, `verify_password`, `authorization`) " +
                       "value(@MAC_Address,@UserName,@Password,@VerifyPassword,@Authorization)", DatabaseConnection);
                    // The parameters are typed VarChar, with sizes equal to the widths declared in
                    // createNL4UserRegisterTable. Unlike the other add methods, null properties
                    // are bound as they are, with no empty-string fallback.
                    mySqlCommand.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
                    mySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
                    mySqlCommand.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
                    mySqlCommand.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
                    mySqlCommand.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
                    // A user_name that is already registered breaks the primary key and raises a
                    // MySqlException. The result is then 3, not 2.
                    if (mySqlCommand.ExecuteNonQuery() == 1)
                    {
                        device_count = 0;
                    }
                    else
                    {
                        device_count = 2;
                    }
                }
                catch (MySqlException ex)
                {
                    //printf database error diary
                    printfDatabaseErrorDiary(ex.ToString());
                    device_count = 3;
                }
            }
        }
        return device_count;
    }
    //delete NL4UserRegisterData
    public int deleteNL4UserRegisterData(string user_name)
    {
        // Returns the number of user rows removed. A 0 covers a null or empty user_name, no usable
        // connection, no match and a MySQL error.
        int delete_data_count = 0;
        //define mysql database access instance
        if (DatabaseConnection != null)
        {
            //check if mysql database already connected
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return delete_data_count;
            }
            //define delete data transact-SQL instance
            if (user_name != null && user_name != "")
            {
                try
                {
                    // binary forces a byte-by-byte, case-sensitive comparison, so deleting "Admin"
                    // leaves a row named "admin" in place. The mac-keyed deletes above compare
                    // without this operator.
                    MySqlCommand mySqlCommand = new MySqlCommand("delete from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);
                    mySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;
                    // With user_name as the primary key, at most one row matches, so a successful
                    // delete returns 1.
                    delete_data_count = mySqlCommand.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    delete_data_count = 0;
                }
            }
        }
        // Any failure inside the try was logged and reset to 0, so callers see it the same way as
        // a user name that was not found.
        return delete_data_count;
    }
}

/*
 * Reads and writes three MySQL tables: per-device display names (mcu_name_table), per-device
 * status snapshots (nl4_device_query_table) and user registrations (nl4_user_register_table).
 * Every method first checks the shared DatabaseConnection field and returns its failure value when
 * the field is null; if the connection is found Closed, it is closed and cleared so that later
 * calls also stop at the null check. Query methods copy rows into objects or arrays the caller has
 * already allocated and return the number of rows copied. The byte-returning methods use 0 for
 * success and 1 for no connection or no argument; any other value is a failure code, except that
 * the create methods return the statement's own affected-row count. Each method catches
 * MySqlException, passes its text to printfDatabaseErrorDiary and returns 0 or a nonzero error
 * code.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public partial class DatabaseOperationClass
{
    /*  -------------------------------设备名称构造体表格操作--------------------------------  */
    /*  -------------------------------MicroControlUnitNameClass--------------------------------  */
    /*  -------------------------------BEGIN--------------------------------  */
    public int queryMicroControlUnitNameData(string mac, ref MicroControlUnitNameClass mcu_name_struct_class)
    {
        // The result is 1 when a matching row was copied into the object and 0 in every other
        // case: no connection, null mac, no match, or a server error.
        int data_num = 0;
        // A null field means no connection is usable, so nothing is sent to the server.
        if (DatabaseConnection == null)//指针为空
            return data_num;
        // A connection that has dropped to Closed is not reopened here: clearing the field makes
        // this call and later ones return 0 at the null check until the field is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        
        // A null mac skips the query and returns 0. An empty string is still queried.
        if (mac != null)
        {
            // The fifteen columns are read by ordinal 0 to 14 in the order they are listed here.
            // Inserting or reordering a column in this text shifts every index used below.
            MySqlCommand command = new MySqlCommand("select mac, status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, current_sensor3_name, current_sensor4_name from mcu_name_table where mac = @MAC_Address", DatabaseConnection);
            // The mac travels as a bound parameter, so its characters are sent as a value and are
            // not spliced into the statement text.
            command.Parameters.AddWithValue("@MAC_Address", mac);
            try
            {
                MySqlDataReader myReader = command.ExecuteReader();
                // Only the first matching row is copied. Any further rows for the same mac are
                // ignored.
                if (myReader.Read())
                {
                    // Columns 0 to 12 are read with GetString and no null test, so they must hold
                    // non-NULL values for the row to be copied.
                    mcu_name_struct_class.MAC_Address = myReader.GetString(0);
                    mcu_name_struct_class.StatusName = myReader.GetString(1);
                    mcu_name_struct_class.VersionName = myReader.GetString(2);
                    mcu_name_struct_class.EnclosureTemperatureName = myReader.GetString(3);
                    mcu_name_struct_class.ExternalTemperatureName = myReader.GetString(4);
                    mcu_name_struct_class.CurrentSensor1Name = myReader.GetString(5);
                    mcu_name_struct_class.CurrentSensor2Name = myReader.GetString(6);
                    mcu_name_struct_class.ADC1Name = myReader.GetString(7);
                    mcu_name_struct_class.ADC2Name = myReader.GetString(8);
                    mcu_name_struct_class.ExternalEventName = myReader.GetString(9);
                    mcu_name_struct_class.Control1Name = myReader.GetString(10);
                    mcu_name_struct_class.Control2Name = myReader.GetString(11);
                    mcu_name_struct_class.SystemVersion = myReader.GetString(12);
                    // Sensor 3 and 4 names may be NULL. In that case the object keeps whatever
                    // values it already had for those two fields.
                    if (myReader.IsDBNull(13) == false)
                        mcu_name_struct_class.CurrentSensor3Name = myReader.GetString(13);
                    if (myReader.IsDBNull(14) == false)
                        mcu_name_struct_class.CurrentSensor4Name = myReader.GetString(14);

                    data_num++;
                }
                // The reader must be closed before the next command can run on the same
                // connection, because MySQL Connector/NET allows only one open reader per
                // connection.
                myReader.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // Any fields assigned before the failure remain set in the caller's object, even
                // though the count reports 0.
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Copies rows of mcu_name_table into the caller's array in the order the server returns them,
    /// stopping when the array is full. The elements must already be non-null objects. The result
    /// is the number of elements filled.
    /// </summary>
    public int queryMicroControlUnitNameData(ref MicroControlUnitNameClass[] mcu_name_struct_class_array)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }


        // A null array returns 0 without running the query.
        if (mcu_name_struct_class_array != null)
        {
            // The statement has no where or order clause, so which rows land in which slots
            // depends on the server's row order.
            MySqlCommand command = new MySqlCommand("select mac, status_name, version_name, enclosure_temperature_name, external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, adc2_name, external_event_name, control1_name, control2_name, system_version, current_sensor3_name, current_sensor4_name from mcu_name_table", DatabaseConnection);
            try
            {
                MySqlDataReader myReader = command.ExecuteReader();
                while (myReader.Read())
                {
                    // Reading stops once the array is full. For example, with 10 rows and an array
                    // of length 4, elements 0 to 3 are filled, 4 is returned and the remaining
                    // rows are never read.
                    if (data_num >= mcu_name_struct_class_array.Length)
                        break;

                    mcu_name_struct_class_array[data_num].MAC_Address = myReader.GetString(0);
                    mcu_name_struct_class_array[data_num].StatusName = myReader.GetString(1);
                    mcu_name_struct_class_array[data_num].VersionName = myReader.GetString(2);
                    mcu_name_struct_class_array[data_num].EnclosureTemperatureName = myReader.GetString(3);
                    mcu_name_struct_class_array[data_num].ExternalTemperatureName = myReader.GetString(4);
                    mcu_name_struct_class_array[data_num].CurrentSensor1Name = myReader.GetString(5);
                    mcu_name_struct_class_array[data_num].CurrentSensor2Name = myReader.GetString(6);
                    mcu_name_struct_class_array[data_num].ADC1Name = myReader.GetString(7);
                    mcu_name_struct_class_array[data_num].ADC2Name = myReader.GetString(8);
                    mcu_name_struct_class_array[data_num].ExternalEventName = myReader.GetString(9);
                    mcu_name_struct_class_array[data_num].Control1Name = myReader.GetString(10);
                    mcu_name_struct_class_array[data_num].Control2Name = myReader.GetString(11);
                    mcu_name_struct_class_array[data_num].SystemVersion = myReader.GetString(12);
                    if (myReader.IsDBNull(13) == false)
                        mcu_name_struct_class_array[data_num].CurrentSensor3Name = myReader.GetString(13);
                    if (myReader.IsDBNull(14) == false)
                        mcu_name_struct_class_array[data_num].CurrentSensor4Name = myReader.GetString(14);

                    // data_num is both the index of the next free slot and the running count.
                    data_num++;
                }

                myReader.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // An error partway through the loop resets the count to 0, although earlier
                // elements have already been overwritten.
                data_num = 0;
            }
        }

        return data_num;
    }
    /*  -------------------------------END--------------------------------  */



    /*  -------------------------------NL4DeviceQueryClass--------------------------------  */
    /*  -------------------------------BEGIN--------------------------------  */
    public byte createNL4DeviceQueryTable()
    {
        // Returns 1 when there is no connection and 2 on a server error, which includes the case
        // where the table already exists. Otherwise it returns the statement's affected-row count
        // cast to byte.
        byte return_v = 1;

        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        // mac is the primary key, so the table holds at most one status row per mac. The five
        // status columns are 64-bit integers.
        MySqlCommand command = new MySqlCommand("create table nl4_device_query_table(mac varchar(50), date_time datetime, fp_status bigint, m8_status bigint, channel_status bigint, sd16_status bigint, sd4_status bigint, primary key(mac))", DatabaseConnection);
        try
        {
            return_v = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // Because creating an existing table fails, isNL4DeviceQueryTable can be used
            // beforehand to tell "exists" apart from a real error.
            return_v = 2;
        }

        return return_v;
    }


    public byte isNL4DeviceQueryTable()
    {
        // Returns 0 when the table exists, 1 when it is absent or there is no connection, and 2 on
        // a server error.
        byte return_v = 1;

        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        // In a LIKE pattern the underscore matches any single character, so the exact string
        // comparison below is what confirms the table name.
        MySqlCommand command = new MySqlCommand("show tables like 'nl4_device_query_table'", DatabaseConnection);
        try
        {
            MySqlDataReader myReader = command.ExecuteReader();
            // The order of the && tests matters: Read must succeed before the column is
            // null-tested, and the null test must pass before GetString is called.
            if ((myReader.Read() == true) && (myReader.IsDBNull(0) == false) && (myReader.GetString(0) == "nl4_device_query_table"))
            {
                return_v = 0;
            }
            myReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_v = 2;
        }

        return return_v;
    }


    public byte addNL4DeviceQueryData(NL4DeviceQueryClass nl4_device_query_struct_data)
    {
        // Returns 0 when exactly one row was inserted, 2 for any other row count, 3 on a server
        // error, and 1 for a null argument or no connection.
        byte return_v = 1;
        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        if (nl4_device_query_struct_data != null)
        {
            // The time is written as text at whole-second precision, so fractional seconds are
            // dropped. The status numbers are written as decimal text, and only the mac is a bound
            // parameter.
            MySqlCommand command = new MySqlCommand("insert into nl4_device_query_table (mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status) value(@MAC_Address,'" +
                                                     nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'," +
                                                     nl4_device_query_struct_data.FP_Status.ToString() + "," + nl4_device_query_struct_data.M8Status.ToString() + "," + nl4_device_query_struct_data.ChannelStatus.ToString() + "," + nl4_device_query_struct_data.SD16Status.ToString() + "," + nl4_device_query_struct_data.SD4Status.ToString() + ")", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC_Address", nl4_device_query_struct_data.MAC_Address);
            try
            {
                // Because mac is the primary key, inserting a mac that is already present raises a
                // duplicate-key error and returns 3. Existing rows go through
                // modifyNL4DeviceQueryData.
                if (command.ExecuteNonQuery() == 1)
                {
                    return_v = 0;
                }
                else
                {
                    return_v = 2;
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_v = 3;
            }
        }

        return return_v;
    }


    public int deleteNL4DeviceQueryData(string mac)
    {
        // The result is the number of rows removed. Since mac is the primary key this is 0 or 1,
        // and it is also 0 for bad input, no connection or an error.
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        // Both a null and an empty mac skip the delete and return 0.
        if ((mac != null) && (mac != ""))
        {
            MySqlCommand command = new MySqlCommand("delete from nl4_device_query_table where mac = @MAC_Address", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC_Address", mac);
            try
            {
                data_num = command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Overwrites every column of the row whose key equals mac, including the key itself, with the
    /// values in the new object. It returns the row count the server reports, or 0 on bad input, no
    /// connection or an error.
    /// </summary>
    public int modifyNL4DeviceQueryData(string mac, NL4DeviceQueryClass new_nl4_device_query_struct_data)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        if ((mac != null) && (new_nl4_device_query_struct_data != null))
        {
            // Two separate parameters are needed: @MAC_Address is the new key and @MAC_Address0
            // locates the existing row. For example, mac "A" with new data whose MAC_Address is
            // "B" renames row A to B; if B already exists, the duplicate key raises an error and
            // the method returns 0.
            MySqlCommand command = new MySqlCommand("update nl4_device_query_table set mac = @MAC_Address, " +
                                                    "date_time = '" + new_nl4_device_query_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "', " +
                                                    "fp_status = " + new_nl4_device_query_struct_data.FP_Status.ToString() + ", " +
                                                    "m8_status = " + new_nl4_device_query_struct_data.M8Status.ToString() + ", " +
                                                    "channel_status = " + new_nl4_device_query_struct_data.ChannelStatus.ToString() + ", " +
                                                    "sd16_status = " + new_nl4_device_query_struct_data.SD16Status.ToString() + ", " +
                                                    "sd4_status = " + new_nl4_device_query_struct_data.SD4Status.ToString() + " where mac = @MAC_Address0", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC_Address", new_nl4_device_query_struct_data.MAC_Address);
            command.Parameters.AddWithValue("@MAC_Address0", mac);
            try
            {
                data_num = command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Copies rows of the status table into the caller's array. The array and each element it fills
    /// must be non-null; only MySqlException is caught, so a null element fails with an exception
    /// instead of returning a count.
    /// </summary>
    public int queryNL4DeviceQueryData(ref NL4DeviceQueryClass[] nl4_device_query_struct_class_array)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        // There is no where or order clause, so the slot order follows whatever order the server
        // returns.
        MySqlCommand command = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table", DatabaseConnection);
        try
        {
            MySqlDataReader myReader = command.ExecuteReader();
            while (myReader.Read())
            {
                // Unlike the name-table array query, the loop does not break when the array is
                // full: extra rows are read and discarded, and the count stops at the array
                // length.
                if (data_num < nl4_device_query_struct_class_array.Length)
                {
                    nl4_device_query_struct_class_array[data_num].MAC_Address = myReader.GetString(0);
                    DateTime datetime = myReader.GetDateTime(1);
                    // date_time is read without a null test, so every row is expected to carry a
                    // time.
                    nl4_device_query_struct_class_array[data_num].DateTime = myReader.GetDateTime(1);
                    // A NULL status column leaves that field unchanged, so an array reused across
                    // calls can keep a value from an earlier call in that field.
                    if (myReader.IsDBNull(2) == false)
                        nl4_device_query_struct_class_array[data_num].FP_Status = myReader.GetUInt32(2);
                    if (myReader.IsDBNull(3) == false)
                        nl4_device_query_struct_class_array[data_num].M8Status = myReader.GetUInt32(3);
                    if (myReader.IsDBNull(4) == false)
                        nl4_device_query_struct_class_array[data_num].ChannelStatus = myReader.GetUInt32(4);
                    if (myReader.IsDBNull(5) == false)
                        nl4_device_query_struct_class_array[data_num].SD16Status = myReader.GetUInt32(5);
                    if (myReader.IsDBNull(6) == false)
                        nl4_device_query_struct_class_array[data_num].SD4Status = myReader.GetUInt32(6);

                    data_num++;
                }
            }

            myReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            data_num = 0;
        }

        return data_num;
    }


    /// <summary>
    /// Same copy as the unfiltered query, but limited to rows whose time falls within the given
    /// range and sorted oldest first.
    /// </summary>
    public int queryNL4DeviceQueryData(ref NL4DeviceQueryClass[] nl4_device_query_struct_class_array, DateTime start_time, DateTime end_time)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        // BETWEEN includes both bounds, and both times are cut to whole seconds. For example, a
        // start of 08:00:00 and an end of 09:00:00 on the same day include rows stamped exactly
        // 08:00:00 and 09:00:00 but not 09:00:01. A start later than the end matches nothing and
        // returns 0.
        MySqlCommand command = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
        try
        {
            MySqlDataReader myReader = command.ExecuteReader();
            while (myReader.Read())
            {
                // Because the rows arrive in ascending time order, an array that is too small
                // keeps the earliest rows in the range.
                if (data_num < nl4_device_query_struct_class_array.Length)
                {
                    nl4_device_query_struct_class_array[data_num].MAC_Address = myReader.GetString(0);
                    DateTime datetime = myReader.GetDateTime(1);
                    nl4_device_query_struct_class_array[data_num].DateTime = myReader.GetDateTime(1);
                    if (myReader.IsDBNull(2) == false)
                        nl4_device_query_struct_class_array[data_num].FP_Status = myReader.GetUInt32(2);
                    if (myReader.IsDBNull(3) == false)
                        nl4_device_query_struct_class_array[data_num].M8Status = myReader.GetUInt32(3);
                    if (myReader.IsDBNull(4) == false)
                        nl4_device_query_struct_class_array[data_num].ChannelStatus = myReader.GetUInt32(4);
                    if (myReader.IsDBNull(5) == false)
                        nl4_device_query_struct_class_array[data_num].SD16Status = myReader.GetUInt32(5);
                    if (myReader.IsDBNull(6) == false)
                        nl4_device_query_struct_class_array[data_num].SD4Status = myReader.GetUInt32(6);

                    // Counts only rows that were actually stored, never the total number matched.
                    data_num++;
                }
            }

            myReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            data_num = 0;
        }

        return data_num;
    }


    /// <summary>
    /// Fills one caller-owned, non-null object with the row for mac and returns 1, or returns 0
    /// when there is no row, the mac is null, there is no connection or an error occurred.
    /// </summary>
    public int queryNL4DeviceQueryData(string mac, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }


        if (mac != null)
        {
            // Since mac is the primary key, at most one row can match, so the ordering only
            // matters if the key changes.
            MySqlCommand command = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where mac = @MAC_Address order by date_time ASC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC_Address", mac);
            try
            {
                MySqlDataReader myReader = command.ExecuteReader();
                // Only the first row is read, so a second matching row could never overwrite the
                // first.
                if (myReader.Read())
                {
                    nl4_device_query_struct_class.MAC_Address = myReader.GetString(0);
                    DateTime datetime = myReader.GetDateTime(1);
                    nl4_device_query_struct_class.DateTime = myReader.GetDateTime(1);
                    if (myReader.IsDBNull(2) == false)
                        nl4_device_query_struct_class.FP_Status = myReader.GetUInt32(2);
                    if (myReader.IsDBNull(3) == false)
                        nl4_device_query_struct_class.M8Status = myReader.GetUInt32(3);
                    if (myReader.IsDBNull(4) == false)
                        nl4_device_query_struct_class.ChannelStatus = myReader.GetUInt32(4);
                    if (myReader.IsDBNull(5) == false)
                        nl4_device_query_struct_class.SD16Status = myReader.GetUInt32(5);
                    if (myReader.IsDBNull(6) == false)
                        nl4_device_query_struct_class.SD4Status = myReader.GetUInt32(6);

                    // A NULL status column leaves the matching field of the object unchanged, as
                    // in the array queries.
                    data_num++;
                }
                myReader.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Like the single-mac lookup, but the stored time must also equal datatime to the second.
    /// </summary>
    public int queryNL4DeviceQueryData(string mac, DateTime datatime, ref NL4DeviceQueryClass nl4_device_query_struct_class)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        if (mac != null)
        {
            // The time is compared as text at second precision, so a datatime of 10:15:30.700
            // matches a row stored at 10:15:30, because the format drops the fraction.
            MySqlCommand command = new MySqlCommand("select mac, date_time, fp_status, m8_status, channel_status, sd16_status, sd4_status from nl4_device_query_table where mac = @MAC_Address and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC", DatabaseConnection);
            command.Parameters.AddWithValue("@MAC_Address", mac);
            try
            {
                MySqlDataReader myReader = command.ExecuteReader();
                // Returns 1 only when a row with both the same mac and the same time exists;
                // otherwise the object is left untouched and 0 is returned.
                if (myReader.Read())
                {
                    nl4_device_query_struct_class.MAC_Address = myReader.GetString(0);
                    DateTime datetimevalue = myReader.GetDateTime(1);
                    nl4_device_query_struct_class.DateTime = myReader.GetDateTime(1);
                    if (myReader.IsDBNull(2) == false)
                        nl4_device_query_struct_class.FP_Status = myReader.GetUInt32(2);
                    if (myReader.IsDBNull(3) == false)
                        nl4_device_query_struct_class.M8Status = myReader.GetUInt32(3);
                    if (myReader.IsDBNull(4) == false)
                        nl4_device_query_struct_class.ChannelStatus = myReader.GetUInt32(4);
                    if (myReader.IsDBNull(5) == false)
                        nl4_device_query_struct_class.SD16Status = myReader.GetUInt32(5);
                    if (myReader.IsDBNull(6) == false)
                        nl4_device_query_struct_class.SD4Status = myReader.GetUInt32(6);

                    data_num++;
                }
                myReader.Close();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }
    /*  -------------------------------END--------------------------------  */



    /*  -------------------------------构造体NL4UserRegisterClass--------------------------------  */
    /*  -------------------------------BEGIN--------------------------------  */
    public byte createNL4UserRegisterTable()
    {
        // The return codes are the same as in createNL4DeviceQueryTable: 1 means no connection, 2
        // a server error such as the table already existing, and otherwise the affected-row count
        // cast to byte.
        byte return_v = 1;

        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        // user_name is the primary key, so each name has one row, while several users may share a
        // mac. The widths 50 and 512 match the parameter sizes used by the add and modify methods.
        MySqlCommand command = new MySqlCommand("create table nl4_user_register_table(mac varchar(50), user_name varchar(50), password varchar(512), verify_password varchar(512), authorization varchar(50), primary key(user_name))", DatabaseConnection);
        try
        {
            return_v = (byte)command.ExecuteNonQuery();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_v = 2;
        }

        return return_v;
    }


    public byte isNL4UserRegisterTable()
    {
        // Returns 0 when the table exists, 1 when it is absent or there is no connection, and 2 on
        // a server error. The exact name comparison is needed because of the LIKE wildcard, as in
        // isNL4DeviceQueryTable.
        byte return_v = 1;

        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        MySqlCommand command = new MySqlCommand("show tables like 'nl4_user_register_table'", DatabaseConnection);
        try
        {
            MySqlDataReader myReader = command.ExecuteReader();
            if ((myReader.Read() == true) && (myReader.IsDBNull(0) == false) && (myReader.GetString(0) == "nl4_user_register_table"))
            {
                return_v = 0;
            }
            myReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            return_v = 2;
        }

        return return_v;
    }


    public byte addNL4UserRegisterData(NL4UserRegisterClass nl4_user_register_struct_data)
    {
        // Returns 0 when exactly one row was inserted, 2 for any other count, 3 on a server error,
        // and 1 for a null argument or no connection.
        byte return_v = 1;
        if (DatabaseConnection == null)
            return return_v;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_v;
        }

        if (nl4_user_register_struct_data != null)
        {
            try
            {
                // Building the command inside the try means errors raised while binding parameters
                // are also logged and mapped to 3.
                MySqlCommand command = new MySqlCommand("insert into `nl4_user_register_table` (`mac`, `user_name`, `password`, `verify_password`, `authorization`) value(@MAC_Address,@UserName,@Password,@VerifyPassword,@Authorization)", DatabaseConnection);
                // Each value is bound with a VarChar type and a size that mirrors the column
                // widths in createNL4UserRegisterTable.
                command.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
                command.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
                command.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
                command.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
                command.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
                // A user_name that already exists violates the primary key, so it ends in the
                // catch and returns 3, not 2.
                if (command.ExecuteNonQuery() == 1)
                {
                    return_v = 0;
                }
                else
                {
                    return_v = 2;
                }
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                return_v = 3;
            }
        }

        return return_v;
    }


    public int deleteNL4UserRegisterData(string user_name)
    {
        // The result is the number of rows removed, so 0 or 1 because user_name is the key.
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        // Both a null and an empty name skip the delete and return 0.
        if ((user_name != null)  &&  (user_name != ""))
        {
            try
            {
                // The binary keyword makes the comparison byte-exact and case-sensitive. "Admin"
                // does not remove "admin", even where the column collation alone would treat them
                // as equal.
                MySqlCommand command = new MySqlCommand("delete from nl4_user_register_table where binary user_name = @UserName", DatabaseConnection);
                command.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = user_name;
                data_num = command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Replaces every column of the user whose name matches exactly, and can rename the user
    /// through the new object's UserName. It returns the row count the server reports, or 0 on bad
    /// input, no connection or an error.
    /// </summary>
    public int modifyNL4UserRegisterData(string user_name, NL4UserRegisterClass nl4_user_register_struct_data)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        if ((user_name != null) && (nl4_user_register_struct_data != null))
        {
            try
            {
                // @UserName0 finds the current row by a byte-exact name match, and @UserName
                // supplies the new name. Renaming to a name that is already taken violates the
                // primary key, so the method returns 0. All values are stored as passed in.
                MySqlCommand command = new MySqlCommand("update nl4_user_register_table set mac = @MAC_Address, user_name = @UserName, password = @Password, verify_password = @VerifyPassword, authorization = @Authorization where binary user_name = @UserName0", DatabaseConnection);
                command.Parameters.Add("@MAC_Address", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.MAC_Address;
                command.Parameters.Add("@UserName", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.UserName;
                command.Parameters.Add("@Password", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.Password;
                command.Parameters.Add("@VerifyPassword", MySqlDbType.VarChar, 512).Value = nl4_user_register_struct_data.VerifyPassword;
                command.Parameters.Add("@Authorization", MySqlDbType.VarChar, 50).Value = nl4_user_register_struct_data.Authorization;
                command.Parameters.Add("@UserName0", MySqlDbType.VarChar, 50).Value = user_name;
                data_num = command.ExecuteNonQuery();
            }
            catch (MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                data_num = 0;
            }
        }

        return data_num;
    }


    /// <summary>
    /// Copies user rows into the caller's array, whose elements must already be non-null, and
    /// returns how many were filled.
    /// </summary>
    public int queryNL4UserRegisterData(ref NL4UserRegisterClass[] nl4_user_register_struct_data_array)
    {
        int data_num = 0;
        if (DatabaseConnection == null)//指针为空
            return data_num;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return data_num;
        }

        // There is no where or order clause, so the rows arrive in whatever order the server
        // returns them.
        MySqlCommand command = new MySqlCommand("select mac, user_name, password, verify_password, authorization from nl4_user_register_table", DatabaseConnection);
        try
        {
            MySqlDataReader myReader = command.ExecuteReader();
            while (myReader.Read())
            {
                // The loop stops reading as soon as the array is full. For example, with 3 users
                // and an array of length 2, elements 0 and 1 are filled and 2 is returned.
                if (data_num >= nl4_user_register_struct_data_array.Length)
                    break;

                // All five columns are read with GetString and no null test, so each must hold a
                // non-NULL value.
                nl4_user_register_struct_data_array[data_num].MAC_Address = myReader.GetString(0);
                nl4_user_register_struct_data_array[data_num].UserName = myReader.GetString(1);
                nl4_user_register_struct_data_array[data_num].Password = myReader.GetString(2);
                nl4_user_register_struct_data_array[data_num].VerifyPassword = myReader.GetString(3);
                nl4_user_register_struct_data_array[data_num].Authorization = myReader.GetString(4);

                data_num++;
            }

            myReader.Close();
        }
        catch (MySqlException error)
        {
            printfDatabaseErrorDiary(error.ToString());
            // An error partway through the loop returns 0, even though earlier elements were
            // already overwritten.
            data_num = 0;
        }

        return data_num;
    }
    /*  -------------------------------END--------------------------------  */
}

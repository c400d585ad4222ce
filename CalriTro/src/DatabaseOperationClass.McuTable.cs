/*
 * Stores, trims and reads back rows of device readings in the MySQL table mcu_table, using the
 * connection shared by the partial class. Each method that talks to the database first checks that
 * connection: if it is null the method returns its failure value, and if it is Closed the method
 * also clears the reference so later calls take the null path. Inserts build a parameterised
 * statement whose value tuples come from microControlUnitValues and whose parameters come from
 * addMicroControlUnitParameters, both keyed by the same suffix. The capped insert chains a query,
 * deletions of the oldest rows and a single insert. Queries select the same 17 columns in one
 * fixed order sorted by date_time, then either fill caller-supplied objects in an array or append
 * new objects to a list, and a MySqlException is logged and turned into a return value.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;

public partial class DatabaseOperationClass
{
    private void addMicroControlUnitParameters(MySqlCommand DatabaseCommand,
        MicroControlUnitClass mcu_struct_data, String suffix)
    {
        // A null string field is sent as an empty string, so these inserts write "" rather than
        // NULL for every text column.
        DatabaseCommand.Parameters.AddWithValue(@"@mac" + suffix, mcu_struct_data.MAC_Address ?? "");
        // The time is sent as text with whole seconds only, so any fractional part of DateTime is
        // dropped before storage; the delete and range queries below format times the same way.
        DatabaseCommand.Parameters.AddWithValue(@"@date_time" + suffix,
            mcu_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        DatabaseCommand.Parameters.AddWithValue(@"@status" + suffix, mcu_struct_data.Status ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@version" + suffix, mcu_struct_data.Version ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@enclosure_temperature" + suffix,
            mcu_struct_data.EnclosureTemperature ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@external_temperature" + suffix,
            mcu_struct_data.ExternalTemperature ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@current_sense1" + suffix, mcu_struct_data.CurrentSense1 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@current_sense2" + suffix, mcu_struct_data.CurrentSense2 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@adc1_reading" + suffix, mcu_struct_data.ADC1Reading ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@adc2_reading" + suffix, mcu_struct_data.ADC2Reading ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@external_event" + suffix, mcu_struct_data.ExternalEvent ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@control1" + suffix, mcu_struct_data.Control1 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@control2" + suffix, mcu_struct_data.Control2 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@system_version" + suffix, mcu_struct_data.SystemVersion ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@current_sense3" + suffix, mcu_struct_data.CurrentSense3 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@current_sense4" + suffix, mcu_struct_data.CurrentSense4 ?? "");
        DatabaseCommand.Parameters.AddWithValue(@"@group_name" + suffix, mcu_struct_data.GroupName ?? "");
    }

    /// <summary>
    /// Returns one parenthesised value tuple whose placeholder order matches the column list in
    /// both insert statements; changing either order without the other would put values in the
    /// wrong columns.
    /// </summary>
    private String microControlUnitValues(String suffix)
    {
        // With suffix "" this gives "(@mac, @date_time, ..., @group_name)"; with suffix "0" it
        // gives "(@mac0, @date_time0, ..., @group_name0)".
        return @"(@mac" + suffix + @", @date_time" + suffix + @", @status" + suffix + @", @version" + suffix
            + @", @enclosure_temperature" + suffix + @", @external_temperature" + suffix
            + @", @current_sense1" + suffix + @", @current_sense2" + suffix + @", @adc1_reading" + suffix
            + @", @adc2_reading" + suffix + @", @external_event" + suffix + @", @control1" + suffix
            + @", @control2" + suffix + @", @system_version" + suffix + @", @current_sense3" + suffix
            + @", @current_sense4" + suffix + @", @group_name" + suffix + @")";
    }

    /// <summary>
    /// Reports whether mcu_table exists: 0 when it does, 1 when it does not or no open connection
    /// is available, and 2 when MySQL raised an error while checking.
    /// </summary>
    public Byte isMicroControlUnitDataTable()
    {
        Byte DataTableRequestResult = 1;
        if (DatabaseConnection != null)
        {
            // A connection in Closed state is treated like no connection: it is closed again,
            // dropped, and the method reports 1 without querying.
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataTableRequestResult;
            }

            // In a LIKE pattern the underscore matches any single character, so this can also list
            // other similarly named tables; the exact string comparison below is what confirms the
            // name.
            MySqlCommand DatabaseCommand = new MySqlCommand(@"show tables like 'mcu_table'", DatabaseConnection);
            try
            {
                //  查询数据库命令
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                // Only the first returned row is checked, and a NULL or differently spelled name
                // leaves the result at 1.
                if (ReadData.Read() && !ReadData.IsDBNull(0) && ReadData.GetString(0) == "mcu_table")
                {
                    DataTableRequestResult = 0;
                }
                // The reader is closed here on the normal path before the method returns.
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                // The error text goes to printfDatabaseErrorDiary and the result becomes 2, which
                // callers can tell apart from a plain "not found" (1).
                DataTableRequestResult = 2;
            }
        }
        return DataTableRequestResult;
    }

    /// <summary>
    /// Inserts one record. Returns 0 when exactly one row was written, 1 when there is no open
    /// connection or the record is null, 2 when a different number of rows was affected, and 3 when
    /// MySQL raised an error.
    /// </summary>
    public Byte addMicroControlUnitData(MicroControlUnitClass mcu_struct_data)
    {
        Byte DataAddResult = 1;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataAddResult;
            }

            if (mcu_struct_data != null)
            {
                // The column list here and the tuple from microControlUnitValues("") must list the
                // same 17 names in the same order.
                MySqlCommand DatabaseCommand = new MySqlCommand(@"insert into mcu_table "
                    + @"(mac, date_time, status, version, enclosure_temperature, external_temperature, "
                    + @"current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, "
                    + @"control2, system_version, current_sense3, current_sense4, group_name) value"
                    + microControlUnitValues(""), DatabaseConnection);
                // The empty suffix matches the unsuffixed placeholders of the tuple built just
                // above.
                addMicroControlUnitParameters(DatabaseCommand, mcu_struct_data, "");
                try
                {
                    // A single-row insert is expected to affect exactly one row; any other count
                    // is reported as 2.
                    if (DatabaseCommand.ExecuteNonQuery() == 1)
                    {
                        DataAddResult = 0;
                    }
                    else
                    {
                        DataAddResult = 2;
                    }
                }
                catch (MySqlException exception)
                {
                    printfDatabaseErrorDiary(exception.ToString());
                    // A MySqlException is logged and reported as 3; other exception types are not
                    // caught here.
                    DataAddResult = 3;
                }
            }
        }
        return DataAddResult;
    }

    /// <summary>
    /// Inserts every element of the array in one multi-row statement, so all of them go to the
    /// server in a single command. The return codes match the single-record overload, with success
    /// meaning the affected row count equals the array length; elements are read as given and the
    /// caller's array is not replaced.
    /// </summary>
    public Byte addMicroControlUnitData(ref MicroControlUnitClass[] mcu_struct_array_data)
    {
        Byte DataAddResult = 1;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataAddResult;
            }

            if (mcu_struct_array_data != null)
            {
                // The column list is written once; one value tuple per element is appended after
                // it.
                String Command = @"insert into mcu_table "
                    + @"(mac, date_time, status, version, enclosure_temperature, external_temperature, "
                    + @"current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, "
                    + @"control2, system_version, current_sense3, current_sense4, group_name) value";
                // For three elements the loop produces "value(@mac0, ...),(@mac1, ...),(@mac2,
                // ...)", with a comma placed before every tuple except the first.
                for(int index = 0; index < mcu_struct_array_data.Length; index++)
                {
                    if (index > 0)
                    {
                        Command += @",";
                    }
                    // The element index is the suffix, which keeps each element's placeholder
                    // names distinct within the statement.
                    Command += microControlUnitValues(index.ToString());
                }
                MySqlCommand DatabaseCommand = new MySqlCommand(Command, DatabaseConnection);
                // Parameters are bound in a second pass with the same index suffixes used to build
                // the text, so placeholder and value pairs line up element by element.
                for (int index = 0; index < mcu_struct_array_data.Length; index++)
                {
                    addMicroControlUnitParameters(DatabaseCommand, mcu_struct_array_data[index], index.ToString());
                }
                try
                {
                    // Success needs one affected row per element; for example, five elements must
                    // report 5, otherwise the result is 2.
                    if (DatabaseCommand.ExecuteNonQuery() == mcu_struct_array_data.Length)
                    {
                        DataAddResult = 0;
                    }
                    else
                    {
                        DataAddResult = 2;
                    }
                }
                catch (MySqlException exception)
                {
                    printfDatabaseErrorDiary(exception.ToString());
                    DataAddResult = 3;
                }
            }
        }
        return DataAddResult;
    }

    /// <summary>
    /// Keeps at most restrict_number rows for restrict_mac, then inserts mcu_struct_data and
    /// returns that insert's code. Rows are counted by restrict_mac, not by the MAC inside
    /// mcu_struct_data, so the two should normally be the same device.
    /// </summary>
    public Byte addMicroControlUnitData(String restrict_mac, UInt32 restrict_number,
        MicroControlUnitClass mcu_struct_data)
    {
        // The working array holds twice the limit, and each slot gets an object because the array
        // query writes into existing elements. Because of this cap, no more than 2 ×
        // restrict_number rows are seen when counting.
        MicroControlUnitClass[] mcu_array = new MicroControlUnitClass[restrict_number * 2];
        for (int index = 0; index < restrict_number * 2; index++)
        {
            mcu_array[index] = new MicroControlUnitClass();
        }
        // The query orders by date_time ascending, so index 0 holds the oldest row.
        UInt32 total_number = (UInt32)queryMicroControlUnitData(restrict_mac, ref mcu_array);
        // Trimming happens only when the stored count has reached the limit. Example with
        // restrict_number 5: 7 stored rows give 7 − 5 + 1 = 3 deletions, leaving 4, and the insert
        // brings the total back to 5. With 12 stored rows, only 10 fit the array, so 6 are deleted
        // and 6 remain before the insert. A limit of 0 gives an empty array and a count of 0, so
        // nothing is deleted.
        if (total_number >= restrict_number && total_number > 0)
        {
            //  当前设备中有大于restrict_number条的数据，表示该设备已经超过限制了
            total_number = total_number - restrict_number + 1;
            //  删除total_number个数据，从索引0开始
            for (int index = 0; index < total_number; index++)
            {
                // Each delete matches both MAC and time to the second, so every stored row that
                // shares that MAC and second is removed in one call, not just one row.
                deleteMicroControlUnitData(mcu_array[index].MAC_Address, mcu_array[index].DateTime);
            }
        }
        //  添加新数据
        return addMicroControlUnitData(mcu_struct_data);
    }

    /// <summary>
    /// Deletes every row for one MAC and returns the number of rows removed. A result of 0 can mean
    /// no match, no open connection, a null or empty MAC, or a logged MySQL error.
    /// </summary>
    public int deleteMicroControlUnitData(String mac)
    {
        int DataDeleteResult = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataDeleteResult;
            }

            // A null or empty MAC returns 0 without running the delete, so an empty string never
            // reaches the where clause here.
            if (mac != null && mac != "")
            {
                MySqlCommand DatabaseCommand = new MySqlCommand(@"delete from mcu_table where mac = @mac",
                    DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
                try
                {
                    // The affected-row count from the server is returned directly as the result.
                    DataDeleteResult = DatabaseCommand.ExecuteNonQuery();
                }
                catch (MySqlException exception)
                {
                    printfDatabaseErrorDiary(exception.ToString());
                    DataDeleteResult = 0;
                }
            }
        }
        return DataDeleteResult;
    }

    /// <summary>
    /// Deletes the rows of one MAC whose date_time equals the given time once both are formatted to
    /// whole seconds, and returns how many were removed; 0 covers the same failure cases as the
    /// MAC-only overload.
    /// </summary>
    public int deleteMicroControlUnitData(String mac, DateTime datatime)
    {
        int DataDeleteResult = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataDeleteResult;
            }

            if (mac != null && mac != "")
            {
                // This is an equality match, so a stored time that differs in any second from the
                // formatted value is not deleted.
                MySqlCommand DatabaseCommand = new MySqlCommand(@"delete from mcu_table where mac = @mac"
                    + @" and date_time = @date_time", DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
                // The time is formatted the same way as on insert, which is what lets this
                // equality test match a row stored through addMicroControlUnitParameters.
                DatabaseCommand.Parameters.AddWithValue(@"@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                try
                {
                    DataDeleteResult = DatabaseCommand.ExecuteNonQuery();
                }
                catch (MySqlException exception)
                {
                    printfDatabaseErrorDiary(exception.ToString());
                    DataDeleteResult = 0;
                }
            }
        }
        return DataDeleteResult;
    }

    /// <summary>
    /// Has the same parameter types as the exact-time overload in swapped order; this one removes
    /// every row of the MAC strictly older than the given time and returns the count removed.
    /// </summary>
    public int deleteMicroControlUnitData(DateTime datatime, String mac)
    {
        int DataDeleteResult = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return DataDeleteResult;
            }

            if (mac != null && mac != "")
            {
                // The comparison is strict, so a row stamped at exactly datatime is kept; for
                // example, a cut-off of 12:00:00 removes 11:59:59 but not 12:00:00.
                MySqlCommand DatabaseCommand = new MySqlCommand(@"delete from mcu_table where date_time < @date_time"
                    + @" and mac = @mac", DatabaseConnection);
                DatabaseCommand.Parameters.AddWithValue(@"@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
                try
                {
                    DataDeleteResult = DatabaseCommand.ExecuteNonQuery();
                }
                catch (MySqlException exception)
                {
                    printfDatabaseErrorDiary(exception.ToString());
                    DataDeleteResult = 0;
                }
            }
        }
        return DataDeleteResult;
    }

    /// <summary>
    /// Fills the caller's array with the MAC's rows, oldest first, and returns how many elements
    /// were filled. Every slot must already hold an object, because fields are written into
    /// existing elements, and rows beyond the array length are read but dropped.
    /// </summary>
    public int queryMicroControlUnitData(String mac, ref MicroControlUnitClass[] mcu_struct_class_array)
    {
        int queryIndex = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        // A null MAC returns 0 without querying; an empty string is still sent as the filter.
        if (mac != null)
        {
            // The column order here fixes the reader ordinals 0 to 16 used below; inserting or
            // moving a column shifts every index after it.
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, "
                + @"status, version, enclosure_temperature, external_temperature, current_sense1, "
                + @"current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, "
                + @"system_version, current_sense3, current_sense4, group_name from mcu_table "
                + @"where mac = @mac order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    // Rows past the array capacity are still read from the reader but skipped, so
                    // the count never exceeds the array length.
                    if (queryIndex < mcu_struct_class_array.Length)
                    {
                        // Only ordinals 14 to 16 are checked for NULL below; ordinals 0 to 13 are
                        // read directly and are expected to hold values.
                        mcu_struct_class_array[queryIndex].MAC_Address = ReadData.GetString(0);
                        ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].DateTime = ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].Status = ReadData.GetString(2);
                        mcu_struct_class_array[queryIndex].Version = ReadData.GetString(3);
                        mcu_struct_class_array[queryIndex].EnclosureTemperature = ReadData.GetString(4);
                        mcu_struct_class_array[queryIndex].ExternalTemperature = ReadData.GetString(5);
                        mcu_struct_class_array[queryIndex].CurrentSense1 = ReadData.GetString(6);
                        mcu_struct_class_array[queryIndex].CurrentSense2 = ReadData.GetString(7);
                        mcu_struct_class_array[queryIndex].ADC1Reading = ReadData.GetString(8);
                        mcu_struct_class_array[queryIndex].ADC2Reading = ReadData.GetString(9);
                        mcu_struct_class_array[queryIndex].ExternalEvent = ReadData.GetString(10);
                        mcu_struct_class_array[queryIndex].Control1 = ReadData.GetString(11);
                        mcu_struct_class_array[queryIndex].Control2 = ReadData.GetString(12);
                        mcu_struct_class_array[queryIndex].SystemVersion = ReadData.GetString(13);
                        // When these columns are NULL the element keeps whatever value it already
                        // had, so a reused array element can carry a value from an earlier row or
                        // call.
                        if (!ReadData.IsDBNull(14))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense3 = ReadData.GetString(14);
                        }
                        if (!ReadData.IsDBNull(15))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense4 = ReadData.GetString(15);
                        }
                        if (!ReadData.IsDBNull(16))
                        {
                            mcu_struct_class_array[queryIndex].GroupName = ReadData.GetString(16);
                        }
                        // The count advances only for rows actually stored, and the final value is
                        // returned as the number filled.
                        queryIndex++;
                    }
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                // On a logged error the count is reset to 0 even if some elements were already
                // written before the failure.
                queryIndex = 0;
            }
        }
        return queryIndex;
    }

    /// <summary>
    /// Appends one new object per row for the MAC, oldest first, and returns the number appended in
    /// this call. The list is not cleared first, so earlier items stay ahead of the new ones.
    /// </summary>
    public int queryMicroControlUnitData(String mac, ref List<MicroControlUnitClass>
        mcu_struct_class_list)
    {
        int queryIndex = 0;
        MicroControlUnitClass mcu_struct_class = null;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        // A null MAC returns 0 without querying; an empty string is sent as the filter.
        if (mac != null)
        {
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, "
                + @"status, version, enclosure_temperature, external_temperature, current_sense1, "
                + @"current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, "
                + @"system_version, current_sense3, current_sense4, group_name from mcu_table "
                + @"where mac = @mac order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    // Each row gets a fresh object, so NULL optional columns below leave that
                    // object's default values rather than data from another row.
                    mcu_struct_class = new MicroControlUnitClass();
                    mcu_struct_class.MAC_Address = ReadData.GetString(0);
                    ReadData.GetDateTime(1);
                    mcu_struct_class.DateTime = ReadData.GetDateTime(1);
                    mcu_struct_class.Status = ReadData.GetString(2);
                    mcu_struct_class.Version = ReadData.GetString(3);
                    mcu_struct_class.EnclosureTemperature = ReadData.GetString(4);
                    mcu_struct_class.ExternalTemperature = ReadData.GetString(5);
                    mcu_struct_class.CurrentSense1 = ReadData.GetString(6);
                    mcu_struct_class.CurrentSense2 = ReadData.GetString(7);
                    mcu_struct_class.ADC1Reading = ReadData.GetString(8);
                    mcu_struct_class.ADC2Reading = ReadData.GetString(9);
                    mcu_struct_class.ExternalEvent = ReadData.GetString(10);
                    mcu_struct_class.Control1 = ReadData.GetString(11);
                    mcu_struct_class.Control2 = ReadData.GetString(12);
                    mcu_struct_class.SystemVersion = ReadData.GetString(13);
                    // Columns 14 to 16 are the only ones checked for NULL; they are assigned only
                    // when present.
                    if (!ReadData.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = ReadData.GetString(14);
                    }
                    if (!ReadData.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = ReadData.GetString(15);
                    }
                    if (!ReadData.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = ReadData.GetString(16);
                    }
                    // Objects are added as each row is read, so if an error interrupts the loop
                    // the rows already added stay in the list.
                    mcu_struct_class_list.Add(mcu_struct_class);
                    queryIndex++;
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                // The return value becomes 0 on a logged error even though the list may already
                // have grown during this call.
                queryIndex = 0;
            }
        }
        return queryIndex;
    }

    /// <summary>
    /// Appends the rows whose group_name equals the given name, oldest first, and returns the count
    /// appended in this call. The list comes first in the parameter list, which gives this overload
    /// a signature distinct from the MAC and list overload.
    /// </summary>
    public int queryMicroControlUnitData(ref List<MicroControlUnitClass> mcu_struct_class_list,
        String group_name)
    {
        int queryIndex = 0;
        MicroControlUnitClass mcu_struct_class = null;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        // A null group name returns 0 without querying.
        if (group_name != null)
        {
            // Rows written through the insert methods with a null group get "" in this column, so
            // they match only an empty group name, never a null one.
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, "
                + @"status, version, enclosure_temperature, external_temperature, current_sense1, "
                + @"current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, "
                + @"system_version, current_sense3, current_sense4, group_name from mcu_table "
                + @"where group_name = @group_name order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@group_name", group_name);
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    mcu_struct_class = new MicroControlUnitClass();
                    mcu_struct_class.MAC_Address = ReadData.GetString(0);
                    ReadData.GetDateTime(1);
                    mcu_struct_class.DateTime = ReadData.GetDateTime(1);
                    mcu_struct_class.Status = ReadData.GetString(2);
                    mcu_struct_class.Version = ReadData.GetString(3);
                    mcu_struct_class.EnclosureTemperature = ReadData.GetString(4);
                    mcu_struct_class.ExternalTemperature = ReadData.GetString(5);
                    mcu_struct_class.CurrentSense1 = ReadData.GetString(6);
                    mcu_struct_class.CurrentSense2 = ReadData.GetString(7);
                    mcu_struct_class.ADC1Reading = ReadData.GetString(8);
                    mcu_struct_class.ADC2Reading = ReadData.GetString(9);
                    mcu_struct_class.ExternalEvent = ReadData.GetString(10);
                    mcu_struct_class.Control1 = ReadData.GetString(11);
                    mcu_struct_class.Control2 = ReadData.GetString(12);
                    mcu_struct_class.SystemVersion = ReadData.GetString(13);
                    if (!ReadData.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = ReadData.GetString(14);
                    }
                    if (!ReadData.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = ReadData.GetString(15);
                    }
                    if (!ReadData.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = ReadData.GetString(16);
                    }
                    mcu_struct_class_list.Add(mcu_struct_class);
                    queryIndex++;
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                queryIndex = 0;
            }
        }
        return queryIndex;
    }

    /// <summary>
    /// Fills the caller's pre-made array with the MAC's rows whose date_time falls in the inclusive
    /// range from start_time to end_time, oldest first, and returns the count filled. Overflowing
    /// rows are dropped as in the unbounded array overload.
    /// </summary>
    public int queryMicroControlUnitData(String mac, ref MicroControlUnitClass[] mcu_struct_class_array,
        DateTime start_time, DateTime end_time)
    {
        int queryIndex = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        if (mac != null)
        {
            // BETWEEN includes both ends; a start later than the end matches no rows, so the
            // result is 0.
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, status, version, "
                + @"enclosure_temperature, external_temperature, current_sense1, current_sense2, "
                + @"adc1_reading, adc2_reading, external_event, control1, control2, system_version, "
                + @"current_sense3, current_sense4, group_name from mcu_table where mac = @mac "
                + @"and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
            // Both bounds are cut to whole seconds, so a row stamped at exactly end_time to the
            // second is included.
            DatabaseCommand.Parameters.AddWithValue(@"@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseCommand.Parameters.AddWithValue(@"@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    // Capacity check as in the other array overload: rows beyond the array length
                    // are skipped and not counted.
                    if (queryIndex < mcu_struct_class_array.Length)
                    {
                        mcu_struct_class_array[queryIndex].MAC_Address = ReadData.GetString(0);
                        ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].DateTime = ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].Status = ReadData.GetString(2);
                        mcu_struct_class_array[queryIndex].Version = ReadData.GetString(3);
                        mcu_struct_class_array[queryIndex].EnclosureTemperature = ReadData.GetString(4);
                        mcu_struct_class_array[queryIndex].ExternalTemperature = ReadData.GetString(5);
                        mcu_struct_class_array[queryIndex].CurrentSense1 = ReadData.GetString(6);
                        mcu_struct_class_array[queryIndex].CurrentSense2 = ReadData.GetString(7);
                        mcu_struct_class_array[queryIndex].ADC1Reading = ReadData.GetString(8);
                        mcu_struct_class_array[queryIndex].ADC2Reading = ReadData.GetString(9);
                        mcu_struct_class_array[queryIndex].ExternalEvent = ReadData.GetString(10);
                        mcu_struct_class_array[queryIndex].Control1 = ReadData.GetString(11);
                        mcu_struct_class_array[queryIndex].Control2 = ReadData.GetString(12);
                        mcu_struct_class_array[queryIndex].SystemVersion = ReadData.GetString(13);
                        if (!ReadData.IsDBNull(14))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense3 = ReadData.GetString(14);
                        }
                        if (!ReadData.IsDBNull(15))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense4 = ReadData.GetString(15);
                        }
                        if (!ReadData.IsDBNull(16))
                        {
                            mcu_struct_class_array[queryIndex].GroupName = ReadData.GetString(16);
                        }
                        queryIndex++;
                    }
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                queryIndex = 0;
            }
        }
        return queryIndex;
    }

    /// <summary>
    /// Appends new objects for the MAC's rows within the inclusive time range, oldest first, and
    /// returns the count appended in this call without clearing the list.
    /// </summary>
    public int queryMicroControlUnitData(String mac, ref List<MicroControlUnitClass>
        mcu_struct_class_list, DateTime start_time, DateTime end_time)
    {
        int queryIndex = 0;
        MicroControlUnitClass mcu_struct_class = null;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        // A null MAC returns 0 without querying.
        if (mac != null)
        {
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, status, version, "
                + @"enclosure_temperature, external_temperature, current_sense1, current_sense2, "
                + @"adc1_reading, adc2_reading, external_event, control1, control2, system_version, "
                + @"current_sense3, current_sense4, group_name from mcu_table where mac = @mac "
                + @"and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
            DatabaseCommand.Parameters.AddWithValue(@"@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseCommand.Parameters.AddWithValue(@"@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    mcu_struct_class = new MicroControlUnitClass();
                    mcu_struct_class.MAC_Address = ReadData.GetString(0);
                    ReadData.GetDateTime(1);
                    mcu_struct_class.DateTime = ReadData.GetDateTime(1);
                    mcu_struct_class.Status = ReadData.GetString(2);
                    mcu_struct_class.Version = ReadData.GetString(3);
                    mcu_struct_class.EnclosureTemperature = ReadData.GetString(4);
                    mcu_struct_class.ExternalTemperature = ReadData.GetString(5);
                    mcu_struct_class.CurrentSense1 = ReadData.GetString(6);
                    mcu_struct_class.CurrentSense2 = ReadData.GetString(7);
                    mcu_struct_class.ADC1Reading = ReadData.GetString(8);
                    mcu_struct_class.ADC2Reading = ReadData.GetString(9);
                    mcu_struct_class.ExternalEvent = ReadData.GetString(10);
                    mcu_struct_class.Control1 = ReadData.GetString(11);
                    mcu_struct_class.Control2 = ReadData.GetString(12);
                    mcu_struct_class.SystemVersion = ReadData.GetString(13);
                    if (!ReadData.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = ReadData.GetString(14);
                    }
                    if (!ReadData.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = ReadData.GetString(15);
                    }
                    if (!ReadData.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = ReadData.GetString(16);
                    }
                    // Each row is appended as soon as it is read, so a mid-read error leaves a
                    // partial tail in the list while the method returns 0.
                    mcu_struct_class_list.Add(mcu_struct_class);
                    queryIndex++;
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                queryIndex = 0;
            }
        }
        return queryIndex;
    }

    /// <summary>
    /// Like the ranged array overload, but the caller chooses the order of the results. Only the
    /// exact strings "ASC" or "DESC" are accepted; anything else, including a lower-case value or
    /// null, returns 0 before any query is run.
    /// </summary>
    public int queryMicroControlUnitData(String mac, ref MicroControlUnitClass[] mcu_struct_class_array,
        DateTime start_time, DateTime end_time, String sort)
    {
        int queryIndex = 0;
        if (DatabaseConnection != null)
        {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return queryIndex;
            }
        }
        else
        {
            return queryIndex;
        }

        // The sort word is joined into the SQL text instead of bound as a parameter, so this check
        // limits that text to one of the two keywords.
        if (sort != "ASC" && sort != "DESC")
        {
            return queryIndex;
        }

        if (mac != null)
        {
            // With "DESC" the newest rows come first, so an array shorter than the match count
            // keeps the latest rows instead of the oldest.
            MySqlCommand DatabaseCommand = new MySqlCommand(@"select mac, date_time, status, version, "
                + @"enclosure_temperature, external_temperature, current_sense1, current_sense2, "
                + @"adc1_reading, adc2_reading, external_event, control1, control2, system_version, "
                + @"current_sense3, current_sense4, group_name from mcu_table where mac = @mac "
                + @"and date_time between @start_time and @end_time order by date_time " + sort, DatabaseConnection);
            DatabaseCommand.Parameters.AddWithValue(@"@mac", mac);
            DatabaseCommand.Parameters.AddWithValue(@"@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseCommand.Parameters.AddWithValue(@"@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                MySqlDataReader ReadData = DatabaseCommand.ExecuteReader();
                while (ReadData.Read())
                {
                    // Rows that do not fit in the array are skipped, so which rows survive depends
                    // on the chosen sort direction.
                    if (queryIndex < mcu_struct_class_array.Length)
                    {
                        mcu_struct_class_array[queryIndex].MAC_Address = ReadData.GetString(0);
                        ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].DateTime = ReadData.GetDateTime(1);
                        mcu_struct_class_array[queryIndex].Status = ReadData.GetString(2);
                        mcu_struct_class_array[queryIndex].Version = ReadData.GetString(3);
                        mcu_struct_class_array[queryIndex].EnclosureTemperature = ReadData.GetString(4);
                        mcu_struct_class_array[queryIndex].ExternalTemperature = ReadData.GetString(5);
                        mcu_struct_class_array[queryIndex].CurrentSense1 = ReadData.GetString(6);
                        mcu_struct_class_array[queryIndex].CurrentSense2 = ReadData.GetString(7);
                        mcu_struct_class_array[queryIndex].ADC1Reading = ReadData.GetString(8);
                        mcu_struct_class_array[queryIndex].ADC2Reading = ReadData.GetString(9);
                        mcu_struct_class_array[queryIndex].ExternalEvent = ReadData.GetString(10);
                        mcu_struct_class_array[queryIndex].Control1 = ReadData.GetString(11);
                        mcu_struct_class_array[queryIndex].Control2 = ReadData.GetString(12);
                        mcu_struct_class_array[queryIndex].SystemVersion = ReadData.GetString(13);
                        if (!ReadData.IsDBNull(14))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense3 = ReadData.GetString(14);
                        }
                        if (!ReadData.IsDBNull(15))
                        {
                            mcu_struct_class_array[queryIndex].CurrentSense4 = ReadData.GetString(15);
                        }
                        if (!ReadData.IsDBNull(16))
                        {
                            mcu_struct_class_array[queryIndex].GroupName = ReadData.GetString(16);
                        }
                        queryIndex++;
                    }
                }
                ReadData.Close();
            }
            catch (MySqlException exception)
            {
                printfDatabaseErrorDiary(exception.ToString());
                // A logged MySQL error makes the result 0 even if some array elements were already
                // overwritten.
                queryIndex = 0;
            }
        }
        return queryIndex;
    }
}

/*
 * Reads timestamped device rows for one mac from mcu_table into a caller's list, pre-sized array
 * or single object, or finds a row's position by time, and creates, checks, inserts, deletes and
 * updates rows of mcu_name_table, keyed by mac. Every method first tests the shared
 * DatabaseConnection: null returns the failure code, while Closed makes the method close it and
 * null the field, so later calls stop at the null test until it is assigned again. On
 * MySqlException each method logs the text through printfDatabaseErrorDiary and returns a failure
 * code instead of throwing. Name rows can only be added, deleted or modified once the table
 * exists, which the check and create methods handle.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


public partial class DatabaseOperationClass
    {
        ///////////////////////////////////////// 所有數據表
        // MicroControlUnitClass
        // 返回值：0數據庫異常
        // > 0：搜索到的數量
        public int queryMicroControlUnitData(  // 查詢所有MicroControlUnit的數據
            string mac,   // 要查詢的設備
            ref List<MicroControlUnitClass> mcu_struct_class_list,   // 以結構體類組保存
            DateTime start_time,  // 開始時間
            DateTime end_time,    // 結束時間
            string sort   // ASC順序，DESC倒序　通過日期排序
            )   // 以結構體類保存
        {
            // Appends every mcu_table row for mac whose date_time lies between start_time and
            // end_time, both ends included by BETWEEN, to the caller's list in date order, and
            // returns how many rows this call added. The list is not cleared first, so earlier
            // contents stay in front. A result of 0 covers no connection, a sort other than ASC or
            // DESC, a null mac, no matching rows and a database error alike.
            int return_value = 0;
            MicroControlUnitClass record_data = null;

            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }

            // sort is pasted into the SQL text because an ORDER BY direction cannot be a
            // parameter, so only the exact, case-sensitive strings ASC and DESC get through; asc
            // or an empty string returns 0 before any query runs.
            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_value;
            }


            // A null mac skips the query and returns 0, but an empty string is still sent and
            // simply matches rows whose mac is empty.
            if (mac != null)
            {
                // The column order in this select fixes the reader indexes 0 to 16 used below, so
                // adding or moving a column means renumbering every GetString and IsDBNull call.
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time between @start_time" +
                    " and @end_time " + "order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);
                // Both bounds are sent as second-precision text, so any milliseconds are dropped:
                // a start time of 08:00:00.750 is sent as 08:00:00, and a row stored at 08:00:00
                // is then included.
                cmd.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // A fresh object per row means no values carry over between rows. Columns
                        // 0 to 13 are read as strings with no null test, so they must hold values
                        // in every matching row, while 14 to 16 may be NULL and then leave the new
                        // object's defaults.
                        record_data = new MicroControlUnitClass();
                        record_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        record_data.DateTime = reader.GetDateTime(1);
                        record_data.Status = reader.GetString(2);
                        record_data.Version = reader.GetString(3);
                        record_data.EnclosureTemperature = reader.GetString(4);
                        record_data.ExternalTemperature = reader.GetString(5);
                        record_data.CurrentSense1 = reader.GetString(6);
                        record_data.CurrentSense2 = reader.GetString(7);
                        record_data.ADC1Reading = reader.GetString(8);
                        record_data.ADC2Reading = reader.GetString(9);
                        record_data.ExternalEvent = reader.GetString(10);
                        record_data.Control1 = reader.GetString(11);
                        record_data.Control2 = reader.GetString(12);
                        record_data.SystemVersion = reader.GetString(13);
                        if (!reader.IsDBNull(14))  // current sense 3
                        {
                            record_data.CurrentSense3 = reader.GetString(14);
                        }
                        if (!reader.IsDBNull(15))  // current sense 4
                        {
                            record_data.CurrentSense4 = reader.GetString(15);
                        }
                        if (!reader.IsDBNull(16))
                        {
                            record_data.GroupName = reader.GetString(16);
                        }
                        // Rows are added as they are read, so if an error ends the loop early the
                        // list keeps the rows already added even though the method then returns 0.
                        mcu_struct_class_list.Add(record_data);
                        return_value++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 0;
                }
            }
            return return_value;
        }


        /// <summary>
        /// Writes rows for mac, in date order, into the existing elements of the caller's array
        /// from index 0 upward, and returns how many were written, never more than the array's
        /// Length. The array is neither resized nor replaced, so each element must already be an
        /// object; with a 3-element array and 5 rows, rows 0 to 2 are stored, the last two are read
        /// and ignored, and 3 is returned.
        /// </summary>
        public int queryMicroControlUnitData(       // 查詢MAC位置
           string mac,   // 要查詢的設備
           string sort,   // ASC順序，DESC倒序　通過日期排序
           ref MicroControlUnitClass[] mcu_struct_class_array
           )   // 以結構體類保存
        {
            int return_value = 0;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }
            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_value;
            }


            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read() == true)
                    {
                        // Once return_value reaches Length the loop keeps reading but stores
                        // nothing more, which runs the result to its end before reader.Close.
                        if (return_value < mcu_struct_class_array.Length)
                        {
                            mcu_struct_class_array[return_value].MAC_Address = reader.GetString(0);
                            reader.GetDateTime(1);
                            mcu_struct_class_array[return_value].DateTime = reader.GetDateTime(1);
                            mcu_struct_class_array[return_value].Status = reader.GetString(2);
                            mcu_struct_class_array[return_value].Version = reader.GetString(3);
                            mcu_struct_class_array[return_value].EnclosureTemperature = reader.GetString(4);
                            mcu_struct_class_array[return_value].ExternalTemperature = reader.GetString(5);
                            mcu_struct_class_array[return_value].CurrentSense1 = reader.GetString(6);
                            mcu_struct_class_array[return_value].CurrentSense2 = reader.GetString(7);
                            mcu_struct_class_array[return_value].ADC1Reading = reader.GetString(8);
                            mcu_struct_class_array[return_value].ADC2Reading = reader.GetString(9);
                            mcu_struct_class_array[return_value].ExternalEvent = reader.GetString(10);
                            mcu_struct_class_array[return_value].Control1 = reader.GetString(11);
                            mcu_struct_class_array[return_value].Control2 = reader.GetString(12);
                            mcu_struct_class_array[return_value].SystemVersion = reader.GetString(13);

                            // Elements are reused, so when one of these columns is NULL the
                            // element keeps whatever value it already held for that property
                            // instead of being cleared.
                            if (!reader.IsDBNull(14))  // current sense 3
                            {
                                mcu_struct_class_array[return_value].CurrentSense3 = reader.GetString(14);
                            }
                            if (!reader.IsDBNull(15))  // current sense 4
                            {
                                mcu_struct_class_array[return_value].CurrentSense4 = reader.GetString(15);
                            }
                            if (!reader.IsDBNull(16))
                            {
                                mcu_struct_class_array[return_value].GroupName = reader.GetString(16);
                            }
                            return_value++;
                        }
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // Elements filled before the error stay filled although 0 is returned.
                    return_value = 0;
                }
            }
            return return_value;
        }


        /// <summary>
        /// Appends every mcu_table row for mac, with no time limit, to the caller's list in date
        /// order and returns how many rows this call added. It matches the time-range overload
        /// apart from the missing BETWEEN filter, and 0 likewise covers no connection, bad sort,
        /// null mac, no rows and errors.
        /// </summary>
        public int queryMicroControlUnitData(        // 查詢MAC位置
           string mac,   // 要查詢的設備
           string sort,   // ASC順序，DESC倒序　通過日期排序
           ref List<MicroControlUnitClass> mcu_struct_class_list
           )   // 以結構體類保存
        {
            int return_value = 0;
            MicroControlUnitClass record_data = null;

            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }

            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_value;
            }


            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        record_data = new MicroControlUnitClass();
                        record_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        record_data.DateTime = reader.GetDateTime(1);
                        record_data.Status = reader.GetString(2);
                        record_data.Version = reader.GetString(3);
                        record_data.EnclosureTemperature = reader.GetString(4);
                        record_data.ExternalTemperature = reader.GetString(5);
                        record_data.CurrentSense1 = reader.GetString(6);
                        record_data.CurrentSense2 = reader.GetString(7);
                        record_data.ADC1Reading = reader.GetString(8);
                        record_data.ADC2Reading = reader.GetString(9);
                        record_data.ExternalEvent = reader.GetString(10);
                        record_data.Control1 = reader.GetString(11);
                        record_data.Control2 = reader.GetString(12);
                        record_data.SystemVersion = reader.GetString(13);

                        if (!reader.IsDBNull(14))  // current sense 3
                        {
                            record_data.CurrentSense3 = reader.GetString(14);
                        }
                        if (!reader.IsDBNull(15))  // current sense 4
                        {
                            record_data.CurrentSense4 = reader.GetString(15);
                        }
                        if (!reader.IsDBNull(16))
                        {
                            record_data.GroupName = reader.GetString(16);
                        }
                        // The list is appended to, not cleared, and after an error it keeps the
                        // rows added so far while the method returns 0.
                        mcu_struct_class_list.Add(record_data);
                        return_value++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 0;
                }
            }
            return return_value;
        }



        /// <summary>
        /// Returns the zero-based position of the first row whose time equals find_time, counted
        /// among all rows for mac sorted by date_time in the given direction. It returns -1 when
        /// nothing matches, the connection is missing, sort is invalid, mac is null or a database
        /// error occurs. No row data is kept; only the position is worked out.
        /// </summary>
        public int queryMicroControlUnitData(
            string mac,   // 要查詢的設備
            string sort,   // ASC順序，DESC倒序　通過日期排序
            DateTime find_time
            )   // 以結構體類保存
        {
            int return_value = 0;
            // return_value counts rows read so far and becomes the answer only on a match;
            // return_row stays -1 otherwise.
            int return_row = -1;

            // 數據庫開始執行
            if (DatabaseConnection == null)
            {
                return return_row;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_row;
            }

            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_row;
            }


            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        reader.GetDateTime(1);
                        // DateTime equality compares ticks, so find_time must match to the tick,
                        // milliseconds included. With rows at 08:00:00, 08:00:05 and 08:00:10,
                        // finding 08:00:10 gives 2 under ASC and 0 under DESC.
                        if (reader.GetDateTime(1) == find_time)
                        {
                            return_row = return_value;
                            // Stopping at the first match means a later row with the same time is
                            // never reached; the reader is still closed below.
                            break;
                        }
                        return_value++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    // return_row is not reset here, so an error yields -1 unless a match was
                    // already recorded.
                    printfDatabaseErrorDiary(ex.ToString());
                }
            }
            return return_row;
        }


        /// <summary>
        /// Appends every row for mac to the caller's list in date order and returns how many rows
        /// this call added. It also sets subscript to the position, among those rows, of the row
        /// whose date_time equals find_time, or -1 if none does. Because the list is not cleared,
        /// the matching item sits at subscript plus the list's earlier Count: with 4 items already
        /// present and subscript 2, it is list item 6.
        /// </summary>
        public int queryMicroControlUnitData(   // 查詢所有MicroControlUnit的數據
            string mac,   // 要查詢的設備
            string sort,   // ASC順序，DESC倒序　通過日期排序
            ref List<MicroControlUnitClass> mcu_struct_class_list,   // 以結構體類保存
            DateTime find_time, // 要查找的時間，時間精度何時結束就查找到何處結束
            ref int subscript  // 找到時間的索引大小，沒有找到為-1
            )   // 以結構體類保存
        {
            int return_value = 0;
            MicroControlUnitClass record_data = null;
            // Setting -1 before the connection and sort tests makes every early return report not
            // found.
            subscript = -1;

            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }


            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_value;
            }


            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        record_data = new MicroControlUnitClass();
                        record_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        record_data.DateTime = reader.GetDateTime(1);
                        record_data.Status = reader.GetString(2);
                        record_data.Version = reader.GetString(3);
                        record_data.EnclosureTemperature = reader.GetString(4);
                        record_data.ExternalTemperature = reader.GetString(5);
                        record_data.CurrentSense1 = reader.GetString(6);
                        record_data.CurrentSense2 = reader.GetString(7);
                        record_data.ADC1Reading = reader.GetString(8);
                        record_data.ADC2Reading = reader.GetString(9);
                        record_data.ExternalEvent = reader.GetString(10);
                        record_data.Control1 = reader.GetString(11);
                        record_data.Control2 = reader.GetString(12);
                        record_data.SystemVersion = reader.GetString(13);

                        if (!reader.IsDBNull(14))  // current sense 3
                        {
                            record_data.CurrentSense3 = reader.GetString(14);
                        }
                        if (!reader.IsDBNull(15))  // current sense 4
                        {
                            record_data.CurrentSense4 = reader.GetString(15);
                        }
                        if (!reader.IsDBNull(16))
                        {
                            record_data.GroupName = reader.GetString(16);
                        }

                        // The loop does not stop on a match, so when several rows share the time,
                        // subscript ends at the last of them; equality is tick-exact, as in the
                        // position-only overload.
                        if (find_time == record_data.DateTime)
                        {
                            subscript = return_value;
                        }
                        mcu_struct_class_list.Add(record_data);
                        return_value++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // subscript is not reset here, so after an error it may still hold a position
                    // from rows read before the failure while the count reports 0.
                    return_value = 0;
                }
            }
            return return_value;
        }


        /// <summary>
        /// Copies the first mcu_table row whose mac and date_time both equal the arguments into the
        /// caller's object and returns 1. It returns 0 when no row matches, the connection is
        /// missing, mac is null or a database error occurs. The object is filled in place and must
        /// already exist; when no row is found it is left untouched. Unlike the overload after it,
        /// this one takes no sort argument and has no sort check.
        /// </summary>
        public int queryMicroControlUnitData(   // 獲取對應時間下的MCU數據
            string mac,   // 要查詢的設備
            DateTime datatime,  // 查找哪個時間下的數據，精確到秒
            ref MicroControlUnitClass mcu_struct_class   // 以結構體類保存
            )   // 以結構體類保存
        {
            int return_value = 0;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }



            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time = @date_time"
                    + " " + "order by date_time ASC", DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);
                // The time is sent as second-precision text, so milliseconds in datatime are
                // dropped and the lookup is by whole second.
                cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    // Only the first row is read; any further rows with the same mac and time are
                    // left unread and discarded by reader.Close.
                    if (reader.Read())
                    {
                        mcu_struct_class.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        mcu_struct_class.DateTime = reader.GetDateTime(1);
                        mcu_struct_class.Status = reader.GetString(2);
                        mcu_struct_class.Version = reader.GetString(3);
                        mcu_struct_class.EnclosureTemperature = reader.GetString(4);
                        mcu_struct_class.ExternalTemperature = reader.GetString(5);
                        mcu_struct_class.CurrentSense1 = reader.GetString(6);
                        mcu_struct_class.CurrentSense2 = reader.GetString(7);
                        mcu_struct_class.ADC1Reading = reader.GetString(8);
                        mcu_struct_class.ADC2Reading = reader.GetString(9);
                        mcu_struct_class.ExternalEvent = reader.GetString(10);
                        mcu_struct_class.Control1 = reader.GetString(11);
                        mcu_struct_class.Control2 = reader.GetString(12);
                        mcu_struct_class.SystemVersion = reader.GetString(13);

                        // The object is reused, so a NULL in columns 14 to 16 leaves the property
                        // holding its previous value instead of clearing it.
                        if (!reader.IsDBNull(14))  // current sense 3
                        {
                            mcu_struct_class.CurrentSense3 = reader.GetString(14);
                        }
                        if (!reader.IsDBNull(15))  // current sense 4
                        {
                            mcu_struct_class.CurrentSense4 = reader.GetString(15);
                        }
                        if (!reader.IsDBNull(16))
                        {
                            mcu_struct_class.GroupName = reader.GetString(16);
                        }
                        return_value = 1;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 0;
                }
            }
            return return_value;
        }
        /// <summary>
        /// Does the same exact-time lookup as the overload above, but sort must be ASC or DESC and
        /// sets the ORDER BY direction. Since every row returned shares one date_time, the
        /// direction does not change which time is copied. Returns 1 when a row was copied and 0
        /// otherwise, with the object untouched when nothing matches.
        /// </summary>
        public int queryMicroControlUnitData(   // 獲取對應時間下的MCU數據
          string mac,   // 要查詢的設備
          DateTime datatime,  // 查找哪個時間下的數據，精確到秒
          string sort,   // ASC順序，DESC倒序　通過日期排序
          ref MicroControlUnitClass mcu_struct_class   // 以結構體類保存
          )   // 以結構體類保存
        {
            int return_value = 0;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }


            // An invalid sort returns 0 before any query, the same code as a missing row, so
            // callers cannot tell the two apart.
            if (sort != "ASC" && sort != "DESC")
            { // 順序不正確
                return return_value;
            }


            if (mac != null)
            {
                MySqlCommand cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, " +
                    "current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, " +
                    "current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time = @date_time"
                    + " " + "order by date_time " + sort, DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);
                cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    MySqlDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        mcu_struct_class.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        mcu_struct_class.DateTime = reader.GetDateTime(1);
                        mcu_struct_class.Status = reader.GetString(2);
                        mcu_struct_class.Version = reader.GetString(3);
                        mcu_struct_class.EnclosureTemperature = reader.GetString(4);
                        mcu_struct_class.ExternalTemperature = reader.GetString(5);
                        mcu_struct_class.CurrentSense1 = reader.GetString(6);
                        mcu_struct_class.CurrentSense2 = reader.GetString(7);
                        mcu_struct_class.ADC1Reading = reader.GetString(8);
                        mcu_struct_class.ADC2Reading = reader.GetString(9);
                        mcu_struct_class.ExternalEvent = reader.GetString(10);
                        mcu_struct_class.Control1 = reader.GetString(11);
                        mcu_struct_class.Control2 = reader.GetString(12);
                        mcu_struct_class.SystemVersion = reader.GetString(13);
                        if (!reader.IsDBNull(14))  // current sense 3
                        {
                            mcu_struct_class.CurrentSense3 = reader.GetString(14);
                        }
                        if (!reader.IsDBNull(15))  // current sense 4
                        {
                            mcu_struct_class.CurrentSense4 = reader.GetString(15);
                        }
                        if (!reader.IsDBNull(16))
                        {
                            mcu_struct_class.GroupName = reader.GetString(16);
                        }
                        return_value = 1;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 0;
                }
            }
            return return_value;
        }











        ////////////////////////////// MCU_NAME_TABLE 數據表  => MCU常顯數據名字
        // 創建數據表
        public byte createMicroControlUnitNameDataTable()
        {
            // Creates mcu_name_table with mac as a varchar(50) primary key and fourteen other
            // varchar(50) columns. Returns 1 when there is no connection, and 2 on a
            // MySqlException, which includes the table already existing. Otherwise it returns the
            // affected-row count the server reports for the statement, cast to byte.
            byte return_value = 1;

            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }
            // Column names here must match the insert and update statements exactly, including
            // external_temperature and system_version, which lack the _name suffix the others
            // carry; renaming one means changing all three statements.
            MySqlCommand cmd = new MySqlCommand("create table mcu_name_table" +
                "(mac varchar(50), " +
                "status_name varchar(50), " +
                "version_name varchar(50), " +
                "enclosure_temperature_name varchar(50), " +
                "external_temperature varchar(50), " +
                "current_sensor1_name varchar(50), " +
                "current_sensor2_name varchar(50), " +
                "adc1_name varchar(50), " +
                "adc2_name varchar(50), " +
                "external_event_name varchar(50), " +
                "control1_name varchar(50), " +
                "control2_name varchar(50), " +
                "system_version varchar(50), " +
                "current_sensor3_name varchar(50), " +
                "current_sensor4_name varchar(50)," +
                "primary key(mac))", DatabaseConnection);
            try
            {
                return_value = (byte)cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 2;
            }
            return return_value;
        }
        /// <summary>
        /// Returns 0 when mcu_name_table exists, 1 when it does not or there is no connection, and
        /// 2 on a database error.
        /// </summary>
        public byte isMicroControlUnitNameDataTable()
        {
            byte return_value = 1;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }

            // In LIKE the underscore matches any single character, so a differently named table
            // such as mcuXname_table could also be listed; the exact string compare below is what
            // confirms the real name.
            MySqlCommand cmd = new MySqlCommand("show tables like 'mcu_name_table'", DatabaseConnection);
            try
            {
                MySqlDataReader reader = cmd.ExecuteReader();

                // Only the first listed table is inspected.
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        if (reader.GetString(0) == "mcu_name_table")
                        {
                            return_value = 0;
                        }
                    }
                }
                reader.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_value = 2;
            }
            return return_value;
        }
        // 增
        public byte addMicroControlUnitNameData(MicroControlUnitNameClass mcu_name_struct_data)
        {
            // Inserts one row built from the object's properties. Returns 0 when exactly one row
            // was inserted, 1 when there is no connection or the object is null, 2 when the
            // affected count is not 1, and 3 on a MySqlException. Since mac is the primary key,
            // inserting an existing mac fails at the server and comes back as 3.
            byte return_value = 1;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }


            if (mcu_name_struct_data != null)
            {
                MySqlCommand cmd = new MySqlCommand("insert into mcu_name_table " +
                    "(mac, status_name, version_name, enclosure_temperature_name, " +
                    "external_temperature, current_sensor1_name, current_sensor2_name, adc1_name, " +
                    "adc2_name, external_event_name, control1_name, control2_name, " +
                    "system_version, current_sensor3_name, current_sensor4_name) value(@mac, @status_name, @version_name, " +
                    "@enclosure_temperature_name, @external_temperature, @current_sensor1_name, @current_sensor2_name, " +
                    "@adc1_name, @adc2_name, @external_event_name, @control1_name, @control2_name, " +
                    "@system_version, @current_sensor3_name, @current_sensor4_name)", DatabaseConnection);
                // Each parameter is bound by name to its placeholder, so ExternalTemperatureName
                // is what fills the external_temperature column.
                cmd.Parameters.AddWithValue("@mac", mcu_name_struct_data.MAC_Address);
                cmd.Parameters.AddWithValue("@status_name", mcu_name_struct_data.StatusName);
                cmd.Parameters.AddWithValue("@version_name", mcu_name_struct_data.VersionName);
                cmd.Parameters.AddWithValue("@enclosure_temperature_name", mcu_name_struct_data.EnclosureTemperatureName);
                cmd.Parameters.AddWithValue("@external_temperature", mcu_name_struct_data.ExternalTemperatureName);
                cmd.Parameters.AddWithValue("@current_sensor1_name", mcu_name_struct_data.CurrentSensor1Name);
                cmd.Parameters.AddWithValue("@current_sensor2_name", mcu_name_struct_data.CurrentSensor2Name);
                cmd.Parameters.AddWithValue("@adc1_name", mcu_name_struct_data.ADC1Name);
                cmd.Parameters.AddWithValue("@adc2_name", mcu_name_struct_data.ADC2Name);
                cmd.Parameters.AddWithValue("@external_event_name", mcu_name_struct_data.ExternalEventName);
                cmd.Parameters.AddWithValue("@control1_name", mcu_name_struct_data.Control1Name);
                cmd.Parameters.AddWithValue("@control2_name", mcu_name_struct_data.Control2Name);
                cmd.Parameters.AddWithValue("@system_version", mcu_name_struct_data.SystemVersion);
                cmd.Parameters.AddWithValue("@current_sensor3_name", mcu_name_struct_data.CurrentSensor3Name);
                cmd.Parameters.AddWithValue("@current_sensor4_name", mcu_name_struct_data.CurrentSensor4Name);
                try
                {
                    if (cmd.ExecuteNonQuery() == 1) // 壓入成功返回１
                    {
                        return_value = 0;
                    }
                    else // 只壓入了幾組數據，　沒有壓入一組
                    {
                        return_value = 2;
                    }
                }
                // 此錯誤排除重複壓入的錯誤
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 3;
                }
            }
            return return_value;
        }
        // 刪
        public int deleteMicroControlUnitNameData(
            string mac
            )
        {
            // Deletes the row for mac and returns the number of rows removed, at most 1 because
            // mac is the primary key. A result of 0 covers no connection, a null or empty mac, no
            // such row and a database error alike.
            int return_value = 0;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }

            if (mac != null && mac != "")
            {
                MySqlCommand cmd = new MySqlCommand("delete from mcu_name_table where mac = @mac", DatabaseConnection);
                cmd.Parameters.AddWithValue("@mac", mac);
                try
                {
                    return_value = cmd.ExecuteNonQuery();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    return_value = 0;
                }
            }
            return return_value;
        }
        // 改
        public int modifyMicroControlUnitNameData(
           string mac,   // 修改這個設備
           MicroControlUnitNameClass mcu_name_struct_data
           )
        {
            // Rewrites every column of the row whose mac equals the mac argument, including the
            // key itself: @new_mac takes the object's MAC_Address while @mac still selects the old
            // row, so one call can move the row to a new mac. Returns the affected-row count from
            // the server, and 0 as well for no connection, null arguments or an error.
            int return_value = 0;
            if (DatabaseConnection == null)
            {
                return return_value;
            }
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return return_value;
            }


            if (mac != null && mcu_name_struct_data != null)
            {
                MySqlCommand cmd = new MySqlCommand("update mcu_name_table set mac = @new_mac" +
                    ", status_name = @status_name, version_name = @version_name" +
                    ", enclosure_temperature_name = @enclosure_temperature_name, external_temperature = @external_temperature" +
                    ", current_sensor1_name = @current_sensor1_name, current_sensor2_name = @current_sensor2_name" +
                    ", adc1_name = @adc1_name, adc2_name = @adc2_name, external_event_name = @external_event_name" +
                    ", control1_name = @control1_name, control2_name = @control2_name, system_version = @system_version" +
                    ", current_sensor3_name = @current_sensor3_name, current_sensor4_name = @current_sensor4_name" +
                    " where mac = @mac", DatabaseConnection);
                cmd.Parameters.AddWithValue("@new_mac", mcu_name_struct_data.MAC_Address);
                cmd.Parameters.AddWithValue("@status_name", mcu_name_struct_data.StatusName);
                cmd.Parameters.AddWithValue("@version_name", mcu_name_struct_data.VersionName);
                cmd.Parameters.AddWithValue("@enclosure_temperature_name", mcu_name_struct_data.EnclosureTemperatureName);
                cmd.Parameters.AddWithValue("@external_temperature", mcu_name_struct_data.ExternalTemperatureName);
                cmd.Parameters.AddWithValue("@current_sensor1_name", mcu_name_struct_data.CurrentSensor1Name);
                cmd.Parameters.AddWithValue("@current_sensor2_name", mcu_name_struct_data.CurrentSensor2Name);
                cmd.Parameters.AddWithValue("@adc1_name", mcu_name_struct_data.ADC1Name);
                cmd.Parameters.AddWithValue("@adc2_name", mcu_name_struct_data.ADC2Name);
                cmd.Parameters.AddWithValue("@external_event_name", mcu_name_struct_data.ExternalEventName);
                cmd.Parameters.AddWithValue("@control1_name", mcu_name_struct_data.Control1Name);
                cmd.Parameters.AddWithValue("@control2_name", mcu_name_struct_data.Control2Name);
                cmd.Parameters.AddWithValue("@system_version", mcu_name_struct_data.SystemVersion);
                cmd.Parameters.AddWithValue("@current_sensor3_name", mcu_name_struct_data.CurrentSensor3Name);
                cmd.Parameters.AddWithValue("@current_sensor4_name", mcu_name_struct_data.CurrentSensor4Name);
                // @mac is the old key, used only in the WHERE clause. If the new MAC_Address
                // already belongs to another row, the primary key rejects the update and the
                // method returns 0 after logging.
                cmd.Parameters.AddWithValue("@mac", mac);
                try
                {
                    return_value = cmd.ExecuteNonQuery();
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

/*
 * Reads logged PDU records for one MAC address from the MySQL table pdu_table and maps each row
 * into PDU_Class objects, and also creates numbered sd4 tables. The six queryPDU_TablexData
 * overloads differ only in what they select and where the results go: a time window into a list,
 * the full history into a list, the row position of a given time, a list plus a position, one row
 * at an exact time, or a caller-sized array. Each one first checks the shared DatabaseConnection
 * field, setting it to null when its state is Closed. It then rejects any sort other than "ASC" or
 * "DESC", builds the same 99-column select list, and reads the columns by position. A
 * MySqlException is written out through printfDatabaseErrorDiary, and in every overload that
 * returns a count the count becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Policy;
using MySql.Data.MySqlClient;
using System.Data;
using System.Diagnostics.Eventing.Reader;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Appends every row for mac whose date_time lies in the window to the caller's list, ordered
    /// by date_time in the given direction, and returns how many rows it appended. The list is not
    /// cleared first, so entries already in it stay ahead of the new ones. Returns 0 when the
    /// connection is missing or closed, when sort is not exactly "ASC" or "DESC", or when mac is
    /// null.
    /// </summary>
    public int queryPDU_TablexData(string mac,ref List<PDU_Class> pdu_struct_class_list,DateTime start_time,DateTime end_time,string sort)
    {
        // result is both the return value and the count of rows added. The catch block resets it
        // to 0, so a failed read returns 0 even though rows added before the failure remain in the
        // list.
        int result = 0;
        PDU_Class temp_PDU_class = null;
        //检查数据库句柄
        if(DatabaseConnection == null)
        {
            return result;
        }
        // A connection whose State is Closed is closed again and the field is set to null. This
        // call and every later call in this file then return early at the null check until
        // something assigns the field again.
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        //sort
        if(sort != "ASC" && sort != "DESC")
        {
            return result;
        }
        //查询内容
        if(mac != null)
        {
            // The column order here fixes the reader indexes used below: mac is 0, date_time is 1,
            // status through humidity are 2 to 17, the 80 channel columns are 18 to 97, and
            // group_name is last at 98.
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            // Each pass adds ten columns for channel i in a fixed order, so channel i's block
            // starts at index 18 + i * 10. For example, channel_name_3 is at 48 and
            // channel_output_3 is at 57. Adding or reordering a column here shifts every index
            // read later.
            for(int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            // BETWEEN includes both ends. Both times are written into the SQL as literal strings
            // in yyyy-MM-dd HH:mm:ss form, so fractions of a second are dropped: a start_time of
            // 10:00:00.900 is sent as 10:00:00. Only mac is passed as a bound parameter.
            data_base_string += ", group_name from pdu_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader DataBaseReader = null;
            //数据读取
            try
            {
                //执行查询
                DataBaseReader = DataBaseCommand.ExecuteReader();
                //逐条解析
                while (DataBaseReader.Read())
                {
                    //缓存数据载入临时结构体
                    temp_PDU_class = new PDU_Class();
                    // Columns 0 through 97 are read with GetString and GetDateTime without a null
                    // test. Only group_name at index 98 is tested for DBNull below.
                    temp_PDU_class.MAC_Address = DataBaseReader.GetString(0);
                    DateTime time_buff = DataBaseReader.GetDateTime(1);
                    // DateTime holds the row's timestamp as the reader returns it. The lookup
                    // overloads below compare this same value with find_time.
                    temp_PDU_class.DateTime = DataBaseReader.GetDateTime(1);
                    temp_PDU_class.Status = DataBaseReader.GetString(2);
                    temp_PDU_class.FirmwareVersion = DataBaseReader.GetString(3);
                    temp_PDU_class.MCU_Version = DataBaseReader.GetString(4);
                    // AC, Event and DC are written in place at indexes 0–1, 0–3 and 0–3. A new
                    // PDU_Class must therefore already hold arrays at least that long.
                    temp_PDU_class.AC[0] = DataBaseReader.GetString(5);
                    temp_PDU_class.AC[1] = DataBaseReader.GetString(6);
                    temp_PDU_class.Event[0] = DataBaseReader.GetString(7);
                    temp_PDU_class.Event[1] = DataBaseReader.GetString(8);
                    temp_PDU_class.Event[2] = DataBaseReader.GetString(9);
                    temp_PDU_class.Event[3] = DataBaseReader.GetString(10);
                    temp_PDU_class.DC[0] = DataBaseReader.GetString(11);
                    temp_PDU_class.DC[1] = DataBaseReader.GetString(12);
                    temp_PDU_class.DC[2] = DataBaseReader.GetString(13);
                    temp_PDU_class.DC[3] = DataBaseReader.GetString(14);
                    temp_PDU_class.InternalTemperature = DataBaseReader.GetString(15);
                    temp_PDU_class.ExternalTemperature = DataBaseReader.GetString(16);
                    temp_PDU_class.Humidity = DataBaseReader.GetString(17);
                    // Mirrors the select loop: offset 18 + i * 10 + k reads field k of channel i.
                    // For i = 7 it reads indexes 88 to 97, the last channel columns before
                    // group_name.
                    for(int i = 0; i < 8; i++)
                    {
                        temp_PDU_class.ChannelName[i] = DataBaseReader.GetString(18 + i * 10);
                        temp_PDU_class.ChannelActiveEnergy[i] = DataBaseReader.GetString(19 + i * 10);
                        temp_PDU_class.ChannelPFactor[i] = DataBaseReader.GetString(20 + i * 10);
                        temp_PDU_class.ChannelPriority[i] = DataBaseReader.GetString(21 + i * 10);
                        temp_PDU_class.ChannelEnable[i] = DataBaseReader.GetString(22 + i * 10);
                        temp_PDU_class.ChannelVoltage[i] = DataBaseReader.GetString(23 + i * 10);
                        temp_PDU_class.ChannelCurrent[i] = DataBaseReader.GetString(24 + i * 10);
                        temp_PDU_class.ChannelPower[i] = DataBaseReader.GetString(25 + i * 10);
                        temp_PDU_class.ChannelCycleCount[i] = DataBaseReader.GetString(26 + i * 10);
                        temp_PDU_class.ChannelOutput[i] = DataBaseReader.GetString(27 + i * 10);
                    }
                    // 8 * 10 + 18 is 98, the group_name column. When that column is NULL,
                    // GroupName keeps whatever value a new PDU_Class starts with.
                    if(DataBaseReader.IsDBNull(8 * 10 + 18) == false)
                    {
                        temp_PDU_class.GroupName = DataBaseReader.GetString(8 * 10 + 18);
                    }
                    //数据输入
                    pdu_struct_class_list.Add(temp_PDU_class);
                    // result rises only after the Add, so while the loop runs it equals the number
                    // of rows this call has appended.
                    result++;
                }
                // Closing the reader frees the connection for the next command, because a MySQL
                // connection allows only one open data reader at a time.
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                // Only MySqlException is caught and logged. Any other exception type leaves the
                // method after the finally block has run.
                this.printfDatabaseErrorDiary(error.ToString());
                result = 0;
            }
            finally
            {
                // This closes the reader when an exception was thrown after ExecuteReader had
                // returned it.
                if (DataBaseReader != null)
                {
                    DataBaseReader.Close();
                }
            }
        }

        // Returns the appended count, or 0 for any early exit or logged database error.
        return result;
    }
    /*
    先根据MAC地址及排序方式查询到整个表，并将全部内容读取至指定的内存中。
    异常：返回0
    正常：返回读取的信息数量
    */
    public int queryPDU_TablexData(string mac,string sort,ref List<PDU_Class> pdu_struct_class_list)
    {
        // The same rule applies here: the method returns 0 on early exits and after a logged
        // MySqlException, even if some rows were already appended.
        int result = 0;
        PDU_Class temp_PDU_class = null;
        //检查数据库句柄
        if(DatabaseConnection == null)
        {
            return result;
        }
        // Same closed-connection handling as the time-window overload: the field is set to null
        // and 0 is returned.
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        //sort
        if(sort != "ASC" && sort != "DESC")
        {
            // Rejects any sort except the two exact upper-case keywords, because the value is
            // concatenated into the SQL text.
            return result;
        }
        //查询内容
        if(mac != null)
        {
            // Uses the identical 99-column layout. The index arithmetic below depends on it
            // matching the other overloads.
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for(int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            // With no time condition, the ORDER BY direction alone decides whether the oldest row
            // (ASC) or the newest row (DESC) is the first one appended.
            data_base_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader DataBaseReader = null;
            //数据读取
            try
            {
                //执行查询
                DataBaseReader = DataBaseCommand.ExecuteReader();
                //逐条解析
                while (DataBaseReader.Read())
                {
                    //缓存数据载入临时结构体
                    temp_PDU_class = new PDU_Class();
                    // The field mapping matches the time-window overload. Any change to the column
                    // list or to PDU_Class has to be made in every overload that reads these
                    // indexes.
                    temp_PDU_class.MAC_Address = DataBaseReader.GetString(0);
                    DateTime time_buff = DataBaseReader.GetDateTime(1);
                    temp_PDU_class.DateTime = DataBaseReader.GetDateTime(1);
                    temp_PDU_class.Status = DataBaseReader.GetString(2);
                    temp_PDU_class.FirmwareVersion = DataBaseReader.GetString(3);
                    temp_PDU_class.MCU_Version = DataBaseReader.GetString(4);
                    temp_PDU_class.AC[0] = DataBaseReader.GetString(5);
                    temp_PDU_class.AC[1] = DataBaseReader.GetString(6);
                    temp_PDU_class.Event[0] = DataBaseReader.GetString(7);
                    temp_PDU_class.Event[1] = DataBaseReader.GetString(8);
                    temp_PDU_class.Event[2] = DataBaseReader.GetString(9);
                    temp_PDU_class.Event[3] = DataBaseReader.GetString(10);
                    temp_PDU_class.DC[0] = DataBaseReader.GetString(11);
                    temp_PDU_class.DC[1] = DataBaseReader.GetString(12);
                    temp_PDU_class.DC[2] = DataBaseReader.GetString(13);
                    temp_PDU_class.DC[3] = DataBaseReader.GetString(14);
                    temp_PDU_class.InternalTemperature = DataBaseReader.GetString(15);
                    temp_PDU_class.ExternalTemperature = DataBaseReader.GetString(16);
                    temp_PDU_class.Humidity = DataBaseReader.GetString(17);
                    // Channel i's block again starts at 18 + i * 10, with ten fields per channel.
                    for(int i = 0; i < 8; i++)
                    {
                        temp_PDU_class.ChannelName[i] = DataBaseReader.GetString(18 + i * 10);
                        temp_PDU_class.ChannelActiveEnergy[i] = DataBaseReader.GetString(19 + i * 10);
                        temp_PDU_class.ChannelPFactor[i] = DataBaseReader.GetString(20 + i * 10);
                        temp_PDU_class.ChannelPriority[i] = DataBaseReader.GetString(21 + i * 10);
                        temp_PDU_class.ChannelEnable[i] = DataBaseReader.GetString(22 + i * 10);
                        temp_PDU_class.ChannelVoltage[i] = DataBaseReader.GetString(23 + i * 10);
                        temp_PDU_class.ChannelCurrent[i] = DataBaseReader.GetString(24 + i * 10);
                        temp_PDU_class.ChannelPower[i] = DataBaseReader.GetString(25 + i * 10);
                        temp_PDU_class.ChannelCycleCount[i] = DataBaseReader.GetString(26 + i * 10);
                        temp_PDU_class.ChannelOutput[i] = DataBaseReader.GetString(27 + i * 10);
                    }
                    // Index 98 is group_name. A NULL value leaves GroupName at its initial value.
                    if (DataBaseReader.IsDBNull(8 * 10 + 18) == false)
                    {
                        temp_PDU_class.GroupName = DataBaseReader.GetString(8 * 10 + 18);
                    }
                    //数据输入
                    pdu_struct_class_list.Add(temp_PDU_class);
                    // Counts the row only after it has been added to the list.
                    result++;
                }
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                // The error text is logged, and the count becomes 0 while any rows already
                // appended stay in the list.
                this.printfDatabaseErrorDiary(error.ToString());
                result = 0;
            }
            finally
            {
                // Closes a reader that was still open when an exception was thrown.
                if (DataBaseReader != null)
                {
                    DataBaseReader.Close();
                }
            }
        }

        return result;
    }
    /*
    先根据MAC地址及排序方式查询到整个表，根据时间逐条检查。
    异常：返回-1
    正常：返回与时间对应的线性表位置
    */
    public int queryPDU_TablexData(string mac,string sort,DateTime find_time)
    {
        // result counts the rows scanned before a match. subscript stays -1 unless a match is
        // found.
        int result = 0;
        int subscript = -1;
        //检查数据库句柄
        if(DatabaseConnection == null)
        {
            return subscript;
        }
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return subscript;
        }
        //sort
        if(sort != "ASC" && sort != "DESC")
        {
            return subscript;
        }
        //查询内容
        if(mac != null)
        {
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for(int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            // Same select list as the other overloads, although only date_time at index 1 is read
            // here.
            data_base_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            //数据读取
            try
            {
                //执行查询
                MySqlDataReader DataBaseReader = DataBaseCommand.ExecuteReader();
                //逐条解析
                while (DataBaseReader.Read())
                {
                    //检查指定时间
                    DateTime time = DataBaseReader.GetDateTime(1);
                    // DateTime equality compares ticks, so find_time must match the returned value
                    // exactly. A find_time carrying milliseconds will not match a value read back
                    // at whole seconds.
                    if (time == find_time)
                    {
                        // The first match wins because break ends the scan. With duplicate
                        // timestamps, the earliest position in the chosen order is returned.
                        subscript = result;
                        break;
                    }
                    // result rises only for rows that do not match, so on a match it equals the
                    // number of rows that came before it.
                    result++;
                }
                // break jumps here, so the reader is closed after a match as well as after the
                // last row.
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                // A MySqlException is logged and the method returns whatever subscript held at
                // that point.
                this.printfDatabaseErrorDiary(error.ToString());
            }
        }

        // -1 means the time was not found or no query was run. Any other value is a zero-based row
        // position.
        return subscript;
    }
    /*
    先根据MAC地址及排序方式查询到整个表，并将全部内容读取至指定的内存中。
    异常：返回0
    正常：返回读取的信息数量，与时间对应的线性表位置
    */
    public int queryPDU_TablexData(string mac,string sort,ref List<PDU_Class> pdu_struct_class_list,DateTime find_time, ref int subscript)
    {
        int result = 0;
        PDU_Class temp_PDU_class = null;
        // subscript is reset to -1 before any check, so callers see -1 on every early return and
        // whenever no row matches.
        subscript = -1;
        //检查数据库句柄
        if (DatabaseConnection == null)
        {
            return result;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        //sort
        if(sort != "ASC" && sort != "DESC")
        {
            // Invalid sort returns 0 with subscript already set to -1.
            return result;
        }
        //查询内容
        if(mac != null)
        {
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for(int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            // Same 99-column query as the whole-history overload, so indexes 0 to 98 line up.
            data_base_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader DataBaseReader = null;
            //数据读取
            try
            {
                //执行查询
                DataBaseReader = DataBaseCommand.ExecuteReader();
                //逐条解析
                while (DataBaseReader.Read())
                {
                    //缓存数据载入临时结构体
                    temp_PDU_class = new PDU_Class();
                    // Same positional mapping as the other list overloads.
                    temp_PDU_class.MAC_Address = DataBaseReader.GetString(0);
                    DateTime time_buff = DataBaseReader.GetDateTime(1);
                    temp_PDU_class.DateTime = DataBaseReader.GetDateTime(1);
                    temp_PDU_class.Status = DataBaseReader.GetString(2);
                    temp_PDU_class.FirmwareVersion = DataBaseReader.GetString(3);
                    temp_PDU_class.MCU_Version = DataBaseReader.GetString(4);
                    temp_PDU_class.AC[0] = DataBaseReader.GetString(5);
                    temp_PDU_class.AC[1] = DataBaseReader.GetString(6);
                    temp_PDU_class.Event[0] = DataBaseReader.GetString(7);
                    temp_PDU_class.Event[1] = DataBaseReader.GetString(8);
                    temp_PDU_class.Event[2] = DataBaseReader.GetString(9);
                    temp_PDU_class.Event[3] = DataBaseReader.GetString(10);
                    temp_PDU_class.DC[0] = DataBaseReader.GetString(11);
                    temp_PDU_class.DC[1] = DataBaseReader.GetString(12);
                    temp_PDU_class.DC[2] = DataBaseReader.GetString(13);
                    temp_PDU_class.DC[3] = DataBaseReader.GetString(14);
                    temp_PDU_class.InternalTemperature = DataBaseReader.GetString(15);
                    temp_PDU_class.ExternalTemperature = DataBaseReader.GetString(16);
                    temp_PDU_class.Humidity = DataBaseReader.GetString(17);
                    for(int i = 0; i < 8; i++)
                    {
                        temp_PDU_class.ChannelName[i] = DataBaseReader.GetString(18 + i * 10);
                        temp_PDU_class.ChannelActiveEnergy[i] = DataBaseReader.GetString(19 + i * 10);
                        temp_PDU_class.ChannelPFactor[i] = DataBaseReader.GetString(20 + i * 10);
                        temp_PDU_class.ChannelPriority[i] = DataBaseReader.GetString(21 + i * 10);
                        temp_PDU_class.ChannelEnable[i] = DataBaseReader.GetString(22 + i * 10);
                        temp_PDU_class.ChannelVoltage[i] = DataBaseReader.GetString(23 + i * 10);
                        temp_PDU_class.ChannelCurrent[i] = DataBaseReader.GetString(24 + i * 10);
                        temp_PDU_class.ChannelPower[i] = DataBaseReader.GetString(25 + i * 10);
                        temp_PDU_class.ChannelCycleCount[i] = DataBaseReader.GetString(26 + i * 10);
                        temp_PDU_class.ChannelOutput[i] = DataBaseReader.GetString(27 + i * 10);
                    }
                    if (DataBaseReader.IsDBNull(8 * 10 + 18) == false)
                    {
                        temp_PDU_class.GroupName = DataBaseReader.GetString(8 * 10 + 18);
                    }
                    //检查时间
                    if (find_time == temp_PDU_class.DateTime)
                    {
                        // subscript counts from the first row of this call, not from the start of
                        // the list. If the list already held 2 items and the match is the fourth
                        // row read (result 3), the matching object sits at list index 5.
                        subscript = result;
                    }
                    //数据输入
                    pdu_struct_class_list.Add(temp_PDU_class);
                    // Raised after the Add, so it is the index the next row will take among this
                    // call's rows.
                    result++;
                }
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                this.printfDatabaseErrorDiary(error.ToString());
                // On a logged error the count becomes 0, but subscript and any rows already
                // appended keep the values they had.
                result = 0;
            }
            finally
            {
                if (DataBaseReader != null)
                {
                    DataBaseReader.Close();
                }
            }
        }



        // Returns the number of rows appended; the match position goes back through subscript.
        return result;
    }
    /*
    只根据MAC地址及时间查询，返回查询到的数据信息，放置于lPDU_Class中。
    异常：返回0
    正常：返回读取的信息数量
    */
    public int queryPDU_TablexData(string mac,DateTime datatime, ref PDU_Class lPDU_Class)
    {
        // result can only become 0 or 1 in this overload.
        int result = 0;
        //检查数据库句柄
        if(DatabaseConnection == null)
        {
            return result;
        }
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        //查询内容
        if (mac != null)
        {
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            // The time is formatted to whole seconds and embedded as a literal, while mac is bound
            // as a parameter. There is no ORDER BY, so if several rows share the mac and time, the
            // server decides which one comes first.
            data_base_string += ", group_name from pdu_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            //数据读取
            try
            {
                MySqlDataReader DataBaseReader = DataBaseCommand.ExecuteReader();

                // An if is used rather than a while, so only the first row is read. Any remaining
                // rows are discarded when the reader is closed.
                if (DataBaseReader.Read())
                {
                    // A new PDU_Class replaces the caller's reference only when a row exists. With
                    // no row, lPDU_Class keeps whatever object or null the caller passed in.
                    lPDU_Class = new PDU_Class();
                    lPDU_Class.MAC_Address = DataBaseReader.GetString(0);
                    DateTime time_buff = DataBaseReader.GetDateTime(1);
                    lPDU_Class.DateTime = DataBaseReader.GetDateTime(1);
                    lPDU_Class.Status = DataBaseReader.GetString(2);
                    lPDU_Class.FirmwareVersion = DataBaseReader.GetString(3);
                    lPDU_Class.MCU_Version = DataBaseReader.GetString(4);
                    lPDU_Class.AC[0] = DataBaseReader.GetString(5);
                    lPDU_Class.AC[1] = DataBaseReader.GetString(6);
                    lPDU_Class.Event[0] = DataBaseReader.GetString(7);
                    lPDU_Class.Event[1] = DataBaseReader.GetString(8);
                    lPDU_Class.Event[2] = DataBaseReader.GetString(9);
                    lPDU_Class.Event[3] = DataBaseReader.GetString(10);
                    lPDU_Class.DC[0] = DataBaseReader.GetString(11);
                    lPDU_Class.DC[1] = DataBaseReader.GetString(12);
                    lPDU_Class.DC[2] = DataBaseReader.GetString(13);
                    lPDU_Class.DC[3] = DataBaseReader.GetString(14);
                    lPDU_Class.InternalTemperature = DataBaseReader.GetString(15);
                    lPDU_Class.ExternalTemperature = DataBaseReader.GetString(16);
                    lPDU_Class.Humidity = DataBaseReader.GetString(17);
                    for (int i = 0; i < 8; i++)
                    {
                        // Channel i's ten fields start at 18 + i * 10, matching the select loop
                        // above.
                        lPDU_Class.ChannelName[i] = DataBaseReader.GetString(18 + i * 10);
                        lPDU_Class.ChannelActiveEnergy[i] = DataBaseReader.GetString(19 + i * 10);
                        lPDU_Class.ChannelPFactor[i] = DataBaseReader.GetString(20 + i * 10);
                        lPDU_Class.ChannelPriority[i] = DataBaseReader.GetString(21 + i * 10);
                        lPDU_Class.ChannelEnable[i] = DataBaseReader.GetString(22 + i * 10);
                        lPDU_Class.ChannelVoltage[i] = DataBaseReader.GetString(23 + i * 10);
                        lPDU_Class.ChannelCurrent[i] = DataBaseReader.GetString(24 + i * 10);
                        lPDU_Class.ChannelPower[i] = DataBaseReader.GetString(25 + i * 10);
                        lPDU_Class.ChannelCycleCount[i] = DataBaseReader.GetString(26 + i * 10);
                        lPDU_Class.ChannelOutput[i] = DataBaseReader.GetString(27 + i * 10);
                    }
                    // Index 98 is group_name, read only when it is not NULL.
                    if(DataBaseReader.IsDBNull(8 * 10 + 18) == false)
                    {
                        lPDU_Class.GroupName = DataBaseReader.GetString(8 * 10 + 18);
                    }
                    // Marks that one row was found and copied.
                    result++;
                }
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                // Logs the error and returns 0. If the failure happened after the new object was
                // assigned, the caller's reference already points to that partly filled object.
                this.printfDatabaseErrorDiary(error.ToString());
                result = 0;
            }
        }

        return result;
    }
    /*
    只根据MAC地址及排序方式查询，并将查询到的内容按时间排序全部读取至数组中
    异常：返回0
    正常：返回读取的信息数量
    */
    public int queryPDU_TablexData(string mac, string sort, ref PDU_Class[] pdu_struct_class_array)
    {
        // result is both the returned count and the index of the next array slot to write.
        int result = 0;
        //检查数据库句柄
        if (DatabaseConnection == null)
        {
            return result;
        }
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        //sort
        if(sort != "ASC" && sort != "DESC")
        {
            return result;
        }
        //查询内容
        if(mac != null)
        {
            string data_base_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                data_base_string += ", channel_name_" + i.ToString();
                data_base_string += ", channel_activeenergy_" + i.ToString();
                data_base_string += ", channel_pfactor_" + i.ToString();
                data_base_string += ", channel_priority_" + i.ToString();
                data_base_string += ", channel_enable_" + i.ToString();
                data_base_string += ", channel_voltage_" + i.ToString();
                data_base_string += ", channel_current_" + i.ToString();
                data_base_string += ", channel_power_" + i.ToString();
                data_base_string += ", channel_cyclecount_" + i.ToString();
                data_base_string += ", channel_output_" + i.ToString();
            }
            data_base_string += ", group_name from pdu_table where mac = @mac order by date_time " + sort;
            MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);
            DataBaseCommand.Parameters.AddWithValue("@mac", mac);
            //数据读取
            try
            {
                MySqlDataReader DataBaseReader = DataBaseCommand.ExecuteReader();

                while (DataBaseReader.Read())
                {
                    // The capacity check runs after Read. With an array of 5 and 8 matching rows,
                    // the sixth Read succeeds, the check ends the loop and 5 is returned; the
                    // remaining rows are dropped when the reader closes. A zero-length array
                    // returns 0 even when rows exist.
                    if (result >= pdu_struct_class_array.Length)
                    {
                        break;
                    }
                    // Writes into the existing element's properties. Elements past the returned
                    // count keep their previous contents, so callers should read only the first
                    // result entries.
                    pdu_struct_class_array[result].MAC_Address = DataBaseReader.GetString(0);
                    DateTime time_buff = DataBaseReader.GetDateTime(1);
                    pdu_struct_class_array[result].DateTime = DataBaseReader.GetDateTime(1);
                    pdu_struct_class_array[result].Status = DataBaseReader.GetString(2);
                    pdu_struct_class_array[result].FirmwareVersion = DataBaseReader.GetString(3);
                    pdu_struct_class_array[result].MCU_Version = DataBaseReader.GetString(4);
                    pdu_struct_class_array[result].AC[0] = DataBaseReader.GetString(5);
                    pdu_struct_class_array[result].AC[1] = DataBaseReader.GetString(6);
                    pdu_struct_class_array[result].Event[0] = DataBaseReader.GetString(7);
                    pdu_struct_class_array[result].Event[1] = DataBaseReader.GetString(8);
                    pdu_struct_class_array[result].Event[2] = DataBaseReader.GetString(9);
                    pdu_struct_class_array[result].Event[3] = DataBaseReader.GetString(10);
                    pdu_struct_class_array[result].DC[0] = DataBaseReader.GetString(11);
                    pdu_struct_class_array[result].DC[1] = DataBaseReader.GetString(12);
                    pdu_struct_class_array[result].DC[2] = DataBaseReader.GetString(13);
                    pdu_struct_class_array[result].DC[3] = DataBaseReader.GetString(14);
                    pdu_struct_class_array[result].InternalTemperature = DataBaseReader.GetString(15);
                    pdu_struct_class_array[result].ExternalTemperature = DataBaseReader.GetString(16);
                    pdu_struct_class_array[result].Humidity = DataBaseReader.GetString(17);
                    // Same per-channel offsets as the list overloads: channel i occupies indexes
                    // 18 + i * 10 through 27 + i * 10.
                    for (int i = 0; i < 8; i++)
                    {
                        pdu_struct_class_array[result].ChannelName[i] = DataBaseReader.GetString(18 + i * 10);
                        pdu_struct_class_array[result].ChannelActiveEnergy[i] = DataBaseReader.GetString(19 + i * 10);
                        pdu_struct_class_array[result].ChannelPFactor[i] = DataBaseReader.GetString(20 + i * 10);
                        pdu_struct_class_array[result].ChannelPriority[i] = DataBaseReader.GetString(21 + i * 10);
                        pdu_struct_class_array[result].ChannelEnable[i] = DataBaseReader.GetString(22 + i * 10);
                        pdu_struct_class_array[result].ChannelVoltage[i] = DataBaseReader.GetString(23 + i * 10);
                        pdu_struct_class_array[result].ChannelCurrent[i] = DataBaseReader.GetString(24 + i * 10);
                        pdu_struct_class_array[result].ChannelPower[i] = DataBaseReader.GetString(25 + i * 10);
                        pdu_struct_class_array[result].ChannelCycleCount[i] = DataBaseReader.GetString(26 + i * 10);
                        pdu_struct_class_array[result].ChannelOutput[i] = DataBaseReader.GetString(27 + i * 10);
                    }
                    // GroupName is assigned only when group_name is not NULL, so an element reused
                    // from an earlier fill can keep its old group name.
                    if (DataBaseReader.IsDBNull(8 * 10 + 18) == false)
                    {
                        pdu_struct_class_array[result].GroupName = DataBaseReader.GetString(8 * 10 + 18);
                    }
                    // Moves on to the next slot. After the last row, this equals the number of
                    // elements filled.
                    result++;
                }
                DataBaseReader.Close();
            }
            catch (MySqlException error)
            {
                // Logs the error and returns 0, although elements written before the error keep
                // their new values.
                this.printfDatabaseErrorDiary(error.ToString());
                result = 0;
            }
        }

        return result;
    }
    /// <summary>
    /// Creates table sd4_&lt;table_num&gt;_table with 32 columns: mac and date_time together form
    /// the primary key, and the rest are varchar fields. Returns 1 when the connection is missing
    /// or closed, 2 when MySQL rejects the statement, and otherwise the affected-row count from
    /// ExecuteNonQuery cast to byte.
    /// </summary>
    public byte createSD4TablexDataTable(int table_num)
    {
        // 1 is loaded first as the code for the early returns, kept distinct from the 2 set on a
        // database error.
        byte result = 1;
        //检查数据库句柄
        if(DatabaseConnection == null)
        {
            return result;
        }
        if(DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return result;
        }
        // The table name is built from the integer, so table_num 3 gives sd4_3_table. The eight
        // fixed columns come first, in this order.
        string data_base_string = "create table sd4_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
        data_base_string += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";
        // Each of the six loops adds four columns numbered 1 to 4, unlike the 0-based channel
        // columns of pdu_table. That runs from zone_description_1 to zone_status_4, giving 24
        // columns plus the 8 fixed ones.
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", zone_description_" + (i+1).ToString() + " varchar(16)";
        }
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", voltage_" + (i+1).ToString() + " varchar(16)";
        }
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", current_" + (i+1).ToString() + " varchar(16)";
        }
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", power_" + (i+1).ToString() + " varchar(16)";
        }
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", fai_state_" + (i+1).ToString() + " varchar(16)";
        }
        for(int i = 0; i < 4; i++)
        {
            data_base_string += ", zone_status_" + (i+1).ToString() + " varchar(16)";
        }
        // The composite key allows one row per mac per date_time value. A second insert with the
        // same pair is refused by MySQL as a duplicate key.
        data_base_string += ", primary key(mac, date_time))";
        MySqlCommand DataBaseCommand = new MySqlCommand(data_base_string, DatabaseConnection);                       
        //执行创建
        try
        {
            // For a CREATE TABLE statement, MySQL normally reports 0 affected rows, so a
            // successful creation usually returns 0.
            result = (byte)DataBaseCommand.ExecuteNonQuery();
        }
        catch(MySqlException error)
        {
            this.printfDatabaseErrorDiary(error.ToString());
            // 2 marks a failure reported by MySQL, such as a table of that name already existing.
            // The full exception text goes to printfDatabaseErrorDiary.
            result = 2;
        }
        
        // Return codes: 0 normally means created, 1 means no usable connection, and 2 means MySQL
        // raised an error.
        return result;
    }
}

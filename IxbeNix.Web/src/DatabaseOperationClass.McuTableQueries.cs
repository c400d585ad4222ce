/*
 * Reads MCU telemetry rows from mcu_table into MicroControlUnitClass objects through overloads of
 * queryMicroControlUnitData, which filter by mac, by group name, by a date_time range or by an
 * exact date_time, in ascending or caller-chosen order. It also creates mcu_name_table and checks
 * whether it exists. Every method shares the DatabaseConnection field and checks it first: a null
 * connection returns at once, and a closed one is closed and set to null, so later calls stop at
 * the null check. A MySqlException is written out through printfDatabaseErrorDiary and turned into
 * a return code, not rethrown. The list overloads append to the caller's list and never clear it.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Web.Configuration;
using System.Net.Sockets;
using System.Security.Cryptography; 
using System.Text;
using System.Security;
using System.IO.Ports;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using MySql.Data;
using MySql.Data.MySqlClient;


public partial class DatabaseOperationClass
{
    //查询数据库中所有的MCU数据 可筛选单个MCU的数据 --DESC降序 ASC升序
    public int queryMicroControlUnitData(string mac, ref System.Collections.Generic.List <MicroControlUnitClass> mcu_struct_class_list)
    {
        // Counts the rows turned into objects and is the return value; 0 covers no connection, a
        // null mac, no matching rows and a MySqlException alike, so callers cannot tell these
        // apart from the number alone.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        if (DatabaseConnection == null)
        {            
            return queryNumber;
        }        
        // A closed connection is dropped by setting the field to null, so this call and every
        // later call on this instance return 0 at the null check until DatabaseConnection is
        // assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }      
        // With a null mac no query runs, the list is left as it was, and 0 is returned.
        if(mac != null)
        {       
            // The column order fixes the reader indexes used below: 0 is mac, 1 is date_time, 13
            // is system_version, and 14 to 16 are current_sense3, current_sense4 and group_name.
            // ASC puts the oldest reading first in the list.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time ASC", DatabaseConnection);
            // mac is bound as a parameter, so its value is sent apart from the SQL text and is not
            // parsed as SQL.
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    // A new object is made for each row, so the list entries are separate
                    // instances and changing one does not change another.
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    // Only columns 14 to 16 are checked for NULL; when one is NULL the property
                    // keeps whatever value a new MicroControlUnitClass starts with. Columns 0 to
                    // 13 are read with GetString and GetDateTime directly.
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }                    
                    // Rows are appended, not replacing earlier contents: a list that already holds
                    // 3 entries and a query that yields 4 rows leave 7 entries, and the method
                    // returns 4.
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // The count is reset to 0 on error, but rows added before the exception stay in
                // the list, so after an error the list can hold more new entries than the returned
                // number.
                queryNumber = 0;
            }
            finally
            {
                // The finally block closes the reader on the exception path as well, so the
                // connection is not left with an open reader blocking its next command.
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }

    //查询数据库中组名下的MCU数据 并据此生成结构体list
    public int queryMicroControlUnitData(ref System.Collections.Generic.List<MicroControlUnitClass> mcu_struct_class_list, string group_name)
    {
        // Same steps as the mac overload, but filtered on group_name; the argument order (list
        // first, string second) is what picks this overload over the one taking a mac.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        // A null group_name skips the query and returns 0; an empty string still runs it and
        // matches only rows whose group_name is empty.
        if (group_name != null)
        {
            // All MCUs in the group come back interleaved in one list, ordered only by date_time,
            // so entries for different macs alternate as their timestamps do.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where group_name = @group_name order by date_time ASC", DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@group_name", group_name);
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }                  
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }

    

    //查询数据库中所有的MCU 在时间段内的数据 可筛选单个MCU的数据 --DESC降序 ASC升序
    public int queryMicroControlUnitData(string mac, ref System.Collections.Generic.List<MicroControlUnitClass> mcu_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Same row mapping as the mac overload, limited to readings from start_time to end_time
        // and always ascending.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        if (mac != null)
        {
            // BETWEEN includes both ends, so a row stamped exactly at start_time or end_time is
            // returned; with start_time later than end_time no row matches and 0 is returned.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            // The bounds are sent as text to the second, so fractions are dropped: a time of
            // 08:30:15.750 is sent as 08:30:15, and a row at 08:30:15.500 would then fall after an
            // end bound written that way.
            sqlQuery.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            sqlQuery.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }                  
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }

    //查询数据库中所有的MCU 在时间段内的数据 可筛选单个MCU的数据 --DESC降序 ASC升序
    public int queryMicroControlUnitData(string mac, ref System.Collections.Generic.List<MicroControlUnitClass> mcu_struct_class_list, DateTime start_time, DateTime end_time, string sort)
    {
        // Same as the time-range overload, but the caller picks the order with sort.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        // sort must be exactly "ASC" or "DESC"; the comparison is case-sensitive, so "asc", null
        // or any other text returns 0 without querying and leaves the list untouched.
        switch(sort)       
        {
            case "ASC":
                break;
            case "DESC":
                break;
            default:
                return queryNumber;                
        }
        if (mac != null)
        {
            // sort is joined into the SQL text rather than bound, because ORDER BY direction
            // cannot be a parameter; the switch above limits it to the two keywords before this
            // line is reached.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time between @start_time and @end_time order by date_time " + sort, DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            // Both bounds use the same second-level text format as the ascending overload, so the
            // same inclusive, fraction-dropping rules apply.
            sqlQuery.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            sqlQuery.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }                  
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }

    //查询数据库中单个MCU数据 并据此生成结构体list --ASC DESC筛选
    public int queryMicroControlUnitData(string mac, string sort, ref System.Collections.Generic.List<MicroControlUnitClass> mcu_struct_class_list)
    {
        // Returns every row for one mac, with no time filter, in the order named by sort; the
        // string-then-list argument order tells it apart from the overload that takes only a mac
        // and a list.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        // The same exact-match check on "ASC" or "DESC" as the range overload; anything else
        // returns 0.
        switch (sort)
        {
            case "ASC":
                break;
            case "DESC":
                break;
            default:
                return queryNumber;
        }
        if (mac != null)
        {
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }                   
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }


    //查询数据目标MCU 在时间基础上的所在行列数 首行为0 未找到返回-1 --ASC DESC筛选
    public int queryMicroControlUnitData(string mac, string sort, System.DateTime find_time)
    {
        // Returns the zero-based position of the first row for this mac whose date_time equals
        // find_time, counted in the chosen sort order, or -1 when nothing matches, sort is invalid
        // or the connection is closed. queryNumber here counts rows passed over, not rows
        // returned.
        int queryNumber = 0;
        int subscript = -1;
        if (DatabaseConnection == null)
        {          
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return subscript;
        }
        switch (sort)
        {
            case "ASC":
                break;
            case "DESC":
                break;
            default:
                return subscript;
        }
        if (mac != null)
        {
            // The full column list is fetched, but only date_time is read from each row.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    // The timestamp is read as a DateTime so it can be compared directly with
                    // find_time.
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    // The comparison is exact DateTime equality, so find_time must match to the
                    // tick: with rows at 10:00:00, 10:05:00 and 10:10:00 in ASC order, a find_time
                    // of 10:05:00 gives 1, while 10:05:00.5 gives -1.
                    if (find_time == curTime)
                    {
                        subscript = queryNumber;
                        // Stopping at the first match means duplicate timestamps report the
                        // earliest position in the chosen order; in DESC order the same three rows
                        // would give 1 again because the middle row stays in the middle.
                        break;
                    }
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                // On a MySqlException subscript is not reset, so it stays -1 unless a match was
                // already recorded.
                printfDatabaseErrorDiary(e.ToString());                
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return subscript;
    }
    //查询数据库中单个MCU数据 并据此生成结构体list --ASC DESC筛选 可得到目标时间下标
    public int queryMicroControlUnitData(string mac, string sort, ref System.Collections.Generic.List<MicroControlUnitClass> mcu_struct_class_list, System.DateTime find_time, ref int subscript)
    {
        // Combines the sorted full-history list with the position search: returns the number of
        // rows appended and writes the position of find_time through subscript.
        int queryNumber = 0;
        MicroControlUnitClass everyMcuStruct = null;
        // subscript is set to -1 before any guard, so every early return (no connection, closed
        // connection, bad sort, null mac) reports -1 to the caller.
        subscript = -1;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        switch (sort)
        {
            case "ASC":
                break;
            case "DESC":
                break;
            default:
                return queryNumber;
        }
        if (mac != null)
        {
            // Same sorted query as the list overload without a time filter; sort has already been
            // limited to ASC or DESC.
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac order by date_time " + sort, DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                while (sqlDataReader.Read())
                {
                    everyMcuStruct = new MicroControlUnitClass();
                    everyMcuStruct.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.DateTime = sqlDataReader.GetDateTime(1);
                    everyMcuStruct.Status = sqlDataReader.GetString(2);
                    everyMcuStruct.Version = sqlDataReader.GetString(3);
                    everyMcuStruct.EnclosureTemperature = sqlDataReader.GetString(4);
                    everyMcuStruct.ExternalTemperature = sqlDataReader.GetString(5);
                    everyMcuStruct.CurrentSense1 = sqlDataReader.GetString(6);
                    everyMcuStruct.CurrentSense2 = sqlDataReader.GetString(7);
                    everyMcuStruct.ADC1Reading = sqlDataReader.GetString(8);
                    everyMcuStruct.ADC2Reading = sqlDataReader.GetString(9);
                    everyMcuStruct.ExternalEvent = sqlDataReader.GetString(10);
                    everyMcuStruct.Control1 = sqlDataReader.GetString(11);
                    everyMcuStruct.Control2 = sqlDataReader.GetString(12);
                    everyMcuStruct.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        everyMcuStruct.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        everyMcuStruct.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        everyMcuStruct.GroupName = sqlDataReader.GetString(16);
                    }
                    // Unlike the position-only overload there is no break, so every row is still
                    // added, and when several rows share find_time the last one seen wins: matches
                    // at positions 2 and 3 leave subscript at 3.
                    if(find_time == everyMcuStruct.DateTime)
                    {                        
                        // queryNumber is read before it is incremented, so the position is
                        // zero-based and also the index of this entry among the rows added by this
                        // call; it equals the list index only if the list was empty on entry.
                        subscript = queryNumber;
                    }
                    mcu_struct_class_list.Add(everyMcuStruct);
                    queryNumber++;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // The count is reset on error, but subscript keeps any position already found and
                // the list keeps rows already added.
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }

    //查询数据库中与条件相符的 单个MCU数据 返回用结构体存储
    public int queryMicroControlUnitData(string mac, System.DateTime datatime, ref MicroControlUnitClass mcu_struct_class)
    {
        // Fills the caller's single object from the row for this mac at exactly this timestamp;
        // returns 1 when a row was read and 0 otherwise.
        int queryNumber = 0;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        if (mac != null)
        {
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time = @date_time order by date_time ASC", DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            // The timestamp is sent as text to the second, so a datatime with a fraction still
            // matches a row stored at the whole second it falls in when the column holds no
            // fractions.
            sqlQuery.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            MySqlDataReader sqlDataReader = null;
            try
            {
                sqlDataReader = sqlQuery.ExecuteReader();
                // Only the first row is used; if several rows share the same mac and date_time the
                // rest are ignored, and since they all share that date_time the ORDER BY does not
                // decide which one comes first.
                if (sqlDataReader.Read())
                {                    
                    // The values are written into the object the caller passed in, not a new one;
                    // when columns 14 to 16 are NULL, those properties keep whatever the caller's
                    // object held before the call.
                    mcu_struct_class.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    mcu_struct_class.DateTime = sqlDataReader.GetDateTime(1);
                    mcu_struct_class.Status = sqlDataReader.GetString(2);
                    mcu_struct_class.Version = sqlDataReader.GetString(3);
                    mcu_struct_class.EnclosureTemperature = sqlDataReader.GetString(4);
                    mcu_struct_class.ExternalTemperature = sqlDataReader.GetString(5);
                    mcu_struct_class.CurrentSense1 = sqlDataReader.GetString(6);
                    mcu_struct_class.CurrentSense2 = sqlDataReader.GetString(7);
                    mcu_struct_class.ADC1Reading = sqlDataReader.GetString(8);
                    mcu_struct_class.ADC2Reading = sqlDataReader.GetString(9);
                    mcu_struct_class.ExternalEvent = sqlDataReader.GetString(10);
                    mcu_struct_class.Control1 = sqlDataReader.GetString(11);
                    mcu_struct_class.Control2 = sqlDataReader.GetString(12);
                    mcu_struct_class.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = sqlDataReader.GetString(16);
                    }                    
                    // 1 means the object was filled from a row; 0 means it was left unchanged,
                    // whether no row matched or the query failed before reading.
                    queryNumber = 1;
                }
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
            finally
            {
                if (sqlDataReader != null)
                {
                    sqlDataReader.Close();
                }
            }
        }
        return queryNumber;
    }
    //查询数据库中与条件相符的 单个MCU数据 返回用结构体存储
    public int queryMicroControlUnitData(string mac, System.DateTime datatime, string sort, ref MicroControlUnitClass mcu_struct_class)
    {
        // Same exact-timestamp lookup as the previous overload, with a sort argument that must be
        // ASC or DESC; since every matching row has the same date_time, the direction does not
        // change which stored values are read.
        int queryNumber = 0;
        if (DatabaseConnection == null)
        {
            return queryNumber;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return queryNumber;
        }
        // An invalid sort returns 0 before the query, leaving the caller's object unchanged.
        switch (sort)
        {
            case "ASC":
                break;
            case "DESC":
                break;
            default:
                return queryNumber;
        }
        if (mac != null)
        {
            MySqlCommand sqlQuery = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where mac = @mac and date_time = @date_time order by date_time " + sort, DatabaseConnection);
            sqlQuery.Parameters.AddWithValue("@mac", mac);
            sqlQuery.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                // The reader is declared inside the try here, so it is closed only on the success
                // path; there is no finally block in this overload.
                MySqlDataReader sqlDataReader = sqlQuery.ExecuteReader();
                if (sqlDataReader.Read())
                {
                    mcu_struct_class.MAC_Address = sqlDataReader.GetString(0);
                    DateTime curTime = sqlDataReader.GetDateTime(1);
                    mcu_struct_class.DateTime = sqlDataReader.GetDateTime(1);
                    mcu_struct_class.Status = sqlDataReader.GetString(2);
                    mcu_struct_class.Version = sqlDataReader.GetString(3);
                    mcu_struct_class.EnclosureTemperature = sqlDataReader.GetString(4);
                    mcu_struct_class.ExternalTemperature = sqlDataReader.GetString(5);
                    mcu_struct_class.CurrentSense1 = sqlDataReader.GetString(6);
                    mcu_struct_class.CurrentSense2 = sqlDataReader.GetString(7);
                    mcu_struct_class.ADC1Reading = sqlDataReader.GetString(8);
                    mcu_struct_class.ADC2Reading = sqlDataReader.GetString(9);
                    mcu_struct_class.ExternalEvent = sqlDataReader.GetString(10);
                    mcu_struct_class.Control1 = sqlDataReader.GetString(11);
                    mcu_struct_class.Control2 = sqlDataReader.GetString(12);
                    mcu_struct_class.SystemVersion = sqlDataReader.GetString(13);
                    if (!sqlDataReader.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = sqlDataReader.GetString(14);
                    }
                    if (!sqlDataReader.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = sqlDataReader.GetString(15);
                    }
                    if (!sqlDataReader.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = sqlDataReader.GetString(16);
                    }
                    queryNumber = 1;
                }
                // Closing the reader frees the connection for its next command, since a MySQL
                // connection can hold only one open reader at a time.
                sqlDataReader.Close();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                queryNumber = 0;
            }
        }
        return queryNumber;
    }

    //创建存储MCU名称的数据表
    public byte createMicroControlUnitNameDataTable()
    {       
        // Return codes: 0 when the CREATE TABLE ran, 1 when there is no usable connection, 2 when
        // the server raised an error, for example because the table already exists.
        byte error = 1;
        if (DatabaseConnection == null)
        {           
            return error;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return error;
        }
        // mac is the primary key, so the name table can hold at most one row per MCU; every name
        // column is varchar(50).
        MySqlCommand sqlQuery = new MySqlCommand("create table mcu_name_table(mac varchar(50), status_name varchar(50), version_name varchar(50), enclosure_temperature_name varchar(50), external_temperature varchar(50), current_sensor1_name varchar(50), current_sensor2_name varchar(50), adc1_name varchar(50), adc2_name varchar(50), external_event_name varchar(50), control1_name varchar(50), control2_name varchar(50), system_version varchar(50), current_sensor3_name varchar(50), current_sensor4_name varchar(50),primary key(mac))", DatabaseConnection);
        try
        {
            // The affected-row count is cast to byte; a CREATE TABLE reports zero affected rows,
            // so success gives 0.
            error = (byte)sqlQuery.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());            
            // 2 marks a server error so callers can tell it apart from a missing connection, which
            // stays 1.
            error = 2;
        }
        return error;
    }
    //是否存在MCU名称数据表
    public byte isMicroControlUnitNameDataTable()
    {
        // Return codes: 0 when mcu_name_table exists, 1 when it does not or there is no usable
        // connection, 2 when the query raised a MySqlException.
        byte IsNameExist = 1;
        if (DatabaseConnection == null)
        {           
            return IsNameExist;
        }
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return IsNameExist;
        }
        // SHOW TABLES LIKE returns matching table names in column 0; in a LIKE pattern the
        // underscore matches any single character, so names differing only at those positions
        // would also be listed.
        MySqlCommand sqlQuery = new MySqlCommand("show tables like 'mcu_name_table'", DatabaseConnection);
        try
        {
            MySqlDataReader sqlDataReader = sqlQuery.ExecuteReader();
            if (sqlDataReader.Read())
            {
                if (!sqlDataReader.IsDBNull(0))
                {
                    // The exact string comparison requires the name to be mcu_name_table itself,
                    // not just a name matched by the LIKE pattern, before 0 is returned.
                    if (sqlDataReader.GetString(0) == "mcu_name_table")
                        IsNameExist = 0;
                }
            }
            // The reader is closed only on the success path; on an exception the method returns 2
            // without a finally block.
            sqlDataReader.Close();
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());            
            // Any MySqlException turns into 2, which callers can tell apart from 1 for a missing
            // table.
            IsNameExist = 2;
        }
        return IsNameExist;
    }
       
}

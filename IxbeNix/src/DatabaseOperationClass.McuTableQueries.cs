/*
 * Reads rows of mcu_table for one mac value through the shared MySQL connection DatabaseConnection
 * and copies the seventeen selected columns into MicroControlUnitClass objects. Each overload runs
 * the same guards first: it returns at once if the connection is null, and if the connection is
 * closed it sets the field to null so later calls stop at the null check. Overloads that take a
 * sort string also reject anything but ASC or DESC. The overloads differ in filter (a time range,
 * one exact time, or every row) and in where results go: a list that grows, a caller's array
 * filled in place, a single ref object, or just a position. A MySqlException is written with
 * printfDatabaseErrorDiary and is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.IO.Ports;
using System.Data;
using System.Data.SqlClient;

//LDAP
using System.DirectoryServices;

using System.Net.Sockets;
using Microsoft.Win32;
using System.ServiceProcess;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;


using Microsoft.VisualBasic;

using System.Web;
using System.Security.Cryptography;

using MySql.Data.MySqlClient;

using Novell.Directory.Ldap;

// -------------------------------------------------------------------   
// Database Operation Class Module
// -------------------------------------------------------------------  


public partial class DatabaseOperationClass 
{
    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, ref List<MicroControlUnitClass> mcu_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Number of rows this call adds to the list. The list is appended to, not cleared, so this
        // can differ from the list's Count.
        int count = 0;
        MicroControlUnitClass mcu = null;

        // DatabaseConnection is shared by every overload here. When it is null, 0 comes back and
        // the list is not touched.
        if (DatabaseConnection == null)
        {
            return count;
        }

        // A connection that exists but is closed is dropped: the field is set to null, so every
        // overload here returns at the null check until the field is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // A null mac returns 0 without querying. An empty string is sent as a normal parameter
        // value.
        if (mac != null)
        {
            // The mac goes in as a parameter, but both bounds are written into the SQL text as
            // whole seconds, so fractional seconds of start_time and end_time are dropped. BETWEEN
            // includes both ends, so a row stored exactly at end_time is returned. Rows come back
            // oldest first.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss")
                        + "' order by date_time ASC"
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                // Each row gets a new object, so no two list entries share state.
                while (r.Read())
                {
                    mcu = new MicroControlUnitClass();
                    mcu.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu.DateTime = r.GetDateTime(1);
                    mcu.Status = r.GetString(2);
                    mcu.Version = r.GetString(3);
                    mcu.EnclosureTemperature = r.GetString(4);
                    mcu.ExternalTemperature = r.GetString(5);
                    mcu.CurrentSense1 = r.GetString(6);
                    mcu.CurrentSense2 = r.GetString(7);
                    mcu.ADC1Reading = r.GetString(8);
                    mcu.ADC2Reading = r.GetString(9);
                    mcu.ExternalEvent = r.GetString(10);
                    mcu.Control1 = r.GetString(11);
                    mcu.Control2 = r.GetString(12);
                    mcu.SystemVersion = r.GetString(13);
                    // Only the last three columns are null-checked. When one is null, the property
                    // keeps the value a new MicroControlUnitClass gives it.
                    if (!r.IsDBNull(14))
                    {
                        mcu.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu.GroupName = r.GetString(16);
                    }
                    mcu_struct_class_list.Add(mcu);
                    count += 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                // The result is forced to 0, but objects added before the failure stay in the
                // list. A 0 result therefore does not mean the list is unchanged.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, ref MicroControlUnitClass[] mcu_struct_class_array, DateTime start_time, DateTime end_time, string sort)
    {
        // Number of array slots filled, starting at index 0. Slots from this index onward are not
        // written.
        int count = 0;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // sort is spliced into the ORDER BY clause as text, so only the exact strings ASC and DESC
        // pass. Anything else, including lower-case asc, returns 0 before any SQL is built.
        switch( sort )
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            // Same range filter as the list overloads. The accepted sort word decides whether slot
            // 0 gets the oldest or the newest row in the range.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss")
                        + "' order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                while (r.Read())
                {
                    // The array is filled in place and never resized. With a length of 3 and 5
                    // matching rows, rows 4 and 5 are still read but discarded, and 3 is returned.
                    // Each slot must already hold an object: a null slot throws
                    // NullReferenceException, which the MySqlException handler does not catch.
                    if (count < mcu_struct_class_array.Length)
                    {
                        mcu_struct_class_array[count].MAC_Address = r.GetString(0);
                        r.GetDateTime(1);
                        mcu_struct_class_array[count].DateTime = r.GetDateTime(1);
                        mcu_struct_class_array[count].Status = r.GetString(2);
                        mcu_struct_class_array[count].Version = r.GetString(3);
                        mcu_struct_class_array[count].EnclosureTemperature = r.GetString(4);
                        mcu_struct_class_array[count].ExternalTemperature = r.GetString(5);
                        mcu_struct_class_array[count].CurrentSense1 = r.GetString(6);
                        mcu_struct_class_array[count].CurrentSense2 = r.GetString(7);
                        mcu_struct_class_array[count].ADC1Reading = r.GetString(8);
                        mcu_struct_class_array[count].ADC2Reading = r.GetString(9);
                        mcu_struct_class_array[count].ExternalEvent = r.GetString(10);
                        mcu_struct_class_array[count].Control1 = r.GetString(11);
                        mcu_struct_class_array[count].Control2 = r.GetString(12);
                        mcu_struct_class_array[count].SystemVersion = r.GetString(13);
                        // When one of these three columns is null, the slot keeps whatever it held
                        // before this call. A reused array can therefore carry an older
                        // CurrentSense3, CurrentSense4 or GroupName into a new row.
                        if (!r.IsDBNull(14))
                        {
                            mcu_struct_class_array[count].CurrentSense3 = r.GetString(14);
                        }
                        if (!r.IsDBNull(15))
                        {
                            mcu_struct_class_array[count].CurrentSense4 = r.GetString(15);
                        }
                        if (!r.IsDBNull(16))
                        {
                            mcu_struct_class_array[count].GroupName = r.GetString(16);
                        }
                        count += 1;
                    }
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                // Slots written before the failure keep their new values even though 0 is
                // returned.
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, ref List<MicroControlUnitClass> mcu_struct_class_list, DateTime start_time, DateTime end_time, string sort)
    {
        int count = 0;
        MicroControlUnitClass mcu = null;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // Same ASC/DESC check as the array overload. With DESC, the newest row in the range is
        // appended first.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss")
                        + "' order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                // Rows are appended after any items already in the list, in the order the server
                // returns them.
                while (r.Read())
                {
                    mcu = new MicroControlUnitClass();
                    mcu.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu.DateTime = r.GetDateTime(1);
                    mcu.Status = r.GetString(2);
                    mcu.Version = r.GetString(3);
                    mcu.EnclosureTemperature = r.GetString(4);
                    mcu.ExternalTemperature = r.GetString(5);
                    mcu.CurrentSense1 = r.GetString(6);
                    mcu.CurrentSense2 = r.GetString(7);
                    mcu.ADC1Reading = r.GetString(8);
                    mcu.ADC2Reading = r.GetString(9);
                    mcu.ExternalEvent = r.GetString(10);
                    mcu.Control1 = r.GetString(11);
                    mcu.Control2 = r.GetString(12);
                    mcu.SystemVersion = r.GetString(13);
                    if (!r.IsDBNull(14))
                    {
                        mcu.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu.GroupName = r.GetString(16);
                    }
                    mcu_struct_class_list.Add(mcu);
                    count += 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Objects appended before the failure remain in the list even though the count
                // reports 0.
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, string sort, ref MicroControlUnitClass[] mcu_struct_class_array)
    {
        int count = 0;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // sort is validated before the mac check, so a bad sort returns 0 even when mac is null.
        switch( sort )
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            // There is no time filter: every row for this mac is fetched, and the reader walks all
            // of them even after the array is full.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac" 
                        + " order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                while (r.Read())
                {
                    // Extra rows are skipped rather than ending the loop, so the result is the
                    // smaller of the array length and the number of rows for this mac.
                    if (count < mcu_struct_class_array.Length)
                    {
                        mcu_struct_class_array[count].MAC_Address = r.GetString(0);
                        r.GetDateTime(1);
                        mcu_struct_class_array[count].DateTime = r.GetDateTime(1);
                        mcu_struct_class_array[count].Status = r.GetString(2);
                        mcu_struct_class_array[count].Version = r.GetString(3);
                        mcu_struct_class_array[count].EnclosureTemperature = r.GetString(4);
                        mcu_struct_class_array[count].ExternalTemperature = r.GetString(5);
                        mcu_struct_class_array[count].CurrentSense1 = r.GetString(6);
                        mcu_struct_class_array[count].CurrentSense2 = r.GetString(7);
                        mcu_struct_class_array[count].ADC1Reading = r.GetString(8);
                        mcu_struct_class_array[count].ADC2Reading = r.GetString(9);
                        mcu_struct_class_array[count].ExternalEvent = r.GetString(10);
                        mcu_struct_class_array[count].Control1 = r.GetString(11);
                        mcu_struct_class_array[count].Control2 = r.GetString(12);
                        mcu_struct_class_array[count].SystemVersion = r.GetString(13);
                        // As in the range overload, a null in one of these columns leaves the
                        // slot's earlier value in place.
                        if (!r.IsDBNull(14))
                        {
                            mcu_struct_class_array[count].CurrentSense3 = r.GetString(14);
                        }
                        if (!r.IsDBNull(15))
                        {
                            mcu_struct_class_array[count].CurrentSense4 = r.GetString(15);
                        }
                        if (!r.IsDBNull(16))
                        {
                            mcu_struct_class_array[count].GroupName = r.GetString(16);
                        }
                        count += 1;
                    }
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, string sort, ref List<MicroControlUnitClass> mcu_struct_class_list)
    {
        int count = 0;
        MicroControlUnitClass mcu = null;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            // Returns the whole history of one mac in the chosen order. Each row becomes a new
            // object appended to the list.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac"
                        + " order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                while (r.Read())
                {
                    mcu = new MicroControlUnitClass();
                    mcu.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu.DateTime = r.GetDateTime(1);
                    mcu.Status = r.GetString(2);
                    mcu.Version = r.GetString(3);
                    mcu.EnclosureTemperature = r.GetString(4);
                    mcu.ExternalTemperature = r.GetString(5);
                    mcu.CurrentSense1 = r.GetString(6);
                    mcu.CurrentSense2 = r.GetString(7);
                    mcu.ADC1Reading = r.GetString(8);
                    mcu.ADC2Reading = r.GetString(9);
                    mcu.ExternalEvent = r.GetString(10);
                    mcu.Control1 = r.GetString(11);
                    mcu.Control2 = r.GetString(12);
                    mcu.SystemVersion = r.GetString(13);
                    if (!r.IsDBNull(14))
                    {
                        mcu.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu.GroupName = r.GetString(16);
                    }
                    // count tracks only the rows appended here, not the list's final size.
                    mcu_struct_class_list.Add(mcu);
                    count += 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, string sort, DateTime find_time)
    {
        int count = 0;    //record count
        // Zero-based position of the matching row, counted in the order the rows arrive from the
        // server.
        int ret = -1;    //subscript
        
        if (DatabaseConnection == null)
        {
            // This exit returns -1, as do a closed connection, a bad sort, a null mac, no match
            // or a failed query.
            return ret;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return ret;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return ret;
        }

        if (mac != null)
        {
            // All columns are selected, but only date_time is inspected. The position depends on
            // sort: with 5 rows of distinct times, a match at position 1 under ASC is at position
            // 3 under DESC.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac"
                        + " order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                while (r.Read())
                {
                    r.GetDateTime(1);
                    // The match is exact DateTime equality, down to the tick. A find_time carrying
                    // a fraction of a second finds nothing if the stored times are whole seconds.
                    // The loop stops at the first match, so duplicate times yield the earliest
                    // position in the chosen order.
                    if (r.GetDateTime(1) == find_time)
                    {
                        ret = count;
                        break;
                    }
                    // count only increases for rows that did not match, so it equals the position
                    // of the current row when the test succeeds.
                    count += 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                // ret is not reset here, so the method returns whatever ret held when the failure
                // happened.
                printfDatabaseErrorDiary(ex.ToString());
            }
        }

        return ret;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, string sort, ref List<MicroControlUnitClass> mcu_struct_class_list, DateTime find_time, ref int subscript)
    {
        int count = 0;
        MicroControlUnitClass mcu = null;
        // subscript is set before any guard, so every early exit also reports no match, while
        // count returns 0.
        subscript = -1;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            // Reads the full history for this mac, as the list overload without a time does, but
            // also records where find_time occurs.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac"
                        + " order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                while (r.Read())
                {
                    mcu = new MicroControlUnitClass();
                    mcu.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu.DateTime = r.GetDateTime(1);
                    mcu.Status = r.GetString(2);
                    mcu.Version = r.GetString(3);
                    mcu.EnclosureTemperature = r.GetString(4);
                    mcu.ExternalTemperature = r.GetString(5);
                    mcu.CurrentSense1 = r.GetString(6);
                    mcu.CurrentSense2 = r.GetString(7);
                    mcu.ADC1Reading = r.GetString(8);
                    mcu.ADC2Reading = r.GetString(9);
                    mcu.ExternalEvent = r.GetString(10);
                    mcu.Control1 = r.GetString(11);
                    mcu.Control2 = r.GetString(12);
                    mcu.SystemVersion = r.GetString(13);
                    if (!r.IsDBNull(14))
                    {
                        mcu.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu.GroupName = r.GetString(16);
                    }
                    // Unlike the position-only overload, this does not stop at a match: every row
                    // is still added, and with duplicate times the last match wins. subscript
                    // counts rows added by this call, not list indexes. If the list already held 2
                    // items and the third row matches, subscript is 2, while that object sits at
                    // list index 4.
                    if (find_time == mcu.DateTime)
                    {
                        subscript = count;
                    }
                    mcu_struct_class_list.Add(mcu);
                    count += 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // count becomes 0, but subscript keeps any match already recorded and the appended
                // objects stay in the list.
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, DateTime datatime, ref MicroControlUnitClass mcu_struct_class)
    {
        // Set to 1 when a row is found and copied, otherwise 0. At most one match is ever
        // reported.
        int count = 0;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        if (mac != null)
        {
            // Looks up one exact second for this mac. The time is formatted to whole seconds, so
            // any fraction in datatime is ignored in the comparison.
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac"
                        + " and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")
                        + "'order by date_time ASC"
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                // Only the first returned row is read. Further rows with the same mac and time are
                // ignored.
                if (r.Read())
                {
                    // mcu_struct_class is filled field by field, so the caller must pass an
                    // existing object. When no row matches, it is left exactly as passed in.
                    mcu_struct_class.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu_struct_class.DateTime = r.GetDateTime(1);
                    mcu_struct_class.Status = r.GetString(2);
                    mcu_struct_class.Version = r.GetString(3);
                    mcu_struct_class.EnclosureTemperature = r.GetString(4);
                    mcu_struct_class.ExternalTemperature = r.GetString(5);
                    mcu_struct_class.CurrentSense1 = r.GetString(6);
                    mcu_struct_class.CurrentSense2 = r.GetString(7);
                    mcu_struct_class.ADC1Reading = r.GetString(8);
                    mcu_struct_class.ADC2Reading = r.GetString(9);
                    mcu_struct_class.ExternalEvent = r.GetString(10);
                    mcu_struct_class.Control1 = r.GetString(11);
                    mcu_struct_class.Control2 = r.GetString(12);
                    mcu_struct_class.SystemVersion = r.GetString(13);
                    // A null in one of these columns leaves the caller's earlier value in that
                    // property, so a reused object can mix data from two rows.
                    if (!r.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = r.GetString(16);
                    }
                    count = 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Query Micro Control Unit Information
    /// </summary> 
    public int queryMicroControlUnitData(string mac, DateTime datatime, string sort, ref MicroControlUnitClass mcu_struct_class)
    {
        int count = 0;

        if (DatabaseConnection == null)
        {
            return count;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return count;
        }

        // sort is checked as in the other overloads. Since the WHERE clause fixes date_time to one
        // value, ordering on it cannot separate rows, and the server decides which duplicate comes
        // first.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;
            default:
                return count;
        }

        if (mac != null)
        {
            MySqlCommand s = new MySqlCommand(
                    "select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2,"
                        + "adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name from mcu_table where "
                        + "mac = @mac"
                        + " and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")
                        + "'order by date_time " + sort
                    , DatabaseConnection);
            s.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader r = s.ExecuteReader();

                // Same single-row read as the overload without sort: at most one row is copied,
                // and count becomes 1 only if a row was read.
                if (r.Read())
                {
                    mcu_struct_class.MAC_Address = r.GetString(0);
                    r.GetDateTime(1);
                    mcu_struct_class.DateTime = r.GetDateTime(1);
                    mcu_struct_class.Status = r.GetString(2);
                    mcu_struct_class.Version = r.GetString(3);
                    mcu_struct_class.EnclosureTemperature = r.GetString(4);
                    mcu_struct_class.ExternalTemperature = r.GetString(5);
                    mcu_struct_class.CurrentSense1 = r.GetString(6);
                    mcu_struct_class.CurrentSense2 = r.GetString(7);
                    mcu_struct_class.ADC1Reading = r.GetString(8);
                    mcu_struct_class.ADC2Reading = r.GetString(9);
                    mcu_struct_class.ExternalEvent = r.GetString(10);
                    mcu_struct_class.Control1 = r.GetString(11);
                    mcu_struct_class.Control2 = r.GetString(12);
                    mcu_struct_class.SystemVersion = r.GetString(13);
                    if (!r.IsDBNull(14))
                    {
                        mcu_struct_class.CurrentSense3 = r.GetString(14);
                    }
                    if (!r.IsDBNull(15))
                    {
                        mcu_struct_class.CurrentSense4 = r.GetString(15);
                    }
                    if (!r.IsDBNull(16))
                    {
                        mcu_struct_class.GroupName = r.GetString(16);
                    }
                    count = 1;
                }
                r.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // Fields copied before the failure keep their new values in the caller's object,
                // even though 0 is returned.
                count = 0;
            }
        }

        return count;
    }
}

/*
 * Reads rows of the MySQL table pdu_table through the shared DatabaseConnection. Five overloads
 * turn the rows into PDU_Class objects appended to a caller's list, and one finds the position of
 * a timestamp instead. All six follow one path: check the connection, build the same 99-column
 * select list, bind the filter (mac, group_name, or mac plus a date_time range) as parameters, and
 * order by date_time. Each row is then read by fixed column index. A closed connection is released
 * and the field set to null, so every later call returns early until DatabaseConnection is
 * assigned again. MySQL errors are logged through printfDatabaseErrorDiary, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

public partial class DatabaseOperationClass
{
    /*
     * >0 : 건수
     *  0 : 정보 없음
     */
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list)
    {
        // Returns how many rows this call appended to pdu_struct_class_list. It returns 0 when
        // there is no connection, the connection is closed, mac is null, no row matches or MySQL
        // raises an error. The list is only added to, never cleared, so entries already in it stay
        // ahead of the new ones, and the list must not be null.
        int count = 0;
        PDU_Class pdu_struct_class = null;

        // A null connection means none is open or an earlier call dropped it, so nothing is
        // queried.
        if (DatabaseConnection == null) { return count; }

        // A closed connection is released and the shared field nulled. This call and every later
        // call in this class then stop at the null check above until DatabaseConnection is
        // assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return count; }

        // A null mac skips the query and the method returns 0. An empty or unknown mac still runs
        // the query and simply matches no rows.
        if (mac != null)
        {
            // These 18 columns are fixed and land at reader ordinals 0 to 17. Their order must
            // match the GetString and GetDateTime indexes used below.
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            // Appends ten columns for each of the eight channels in a fixed order, filling
            // ordinals 18 to 97, with channel n starting at 18 + 10n. For example, channel 3
            // places channel_voltage_3 at 18 + 30 + 5 = 53.
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // group_name comes last, at ordinal 98 (18 fixed plus 80 channel columns). mac is
            // bound as a parameter rather than spliced into the text, and rows come back oldest
            // first.
            query += ", group_name from pdu_table where mac = @mac order by date_time ASC";

            // The command runs on the shared connection, and the Close after the read loop
            // releases the reader so later commands on that connection can run.
            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            DatabaseConnectionCommand.Parameters.AddWithValue("@mac", mac);
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    // Each row gets its own new PDU_Class, so list entries share no state between
                    // rows.
                    pdu_struct_class = new PDU_Class();

                    // Columns are read by position, not by name. Adding, removing or reordering a
                    // column in the select list shifts every index after it.
                    pdu_struct_class.MAC_Address = DatabaseConnectionReader.GetString(0);
                    DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.DateTime = DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.Status = DatabaseConnectionReader.GetString(2);
                    pdu_struct_class.FirmwareVersion = DatabaseConnectionReader.GetString(3);
                    pdu_struct_class.MCU_Version = DatabaseConnectionReader.GetString(4);
                    // AC, Event and DC are indexed from 0, so PDU_Class must provide arrays of at
                    // least 2, 4 and 4 elements. Values are kept as strings exactly as stored.
                    pdu_struct_class.AC[0] = DatabaseConnectionReader.GetString(5);
                    pdu_struct_class.AC[1] = DatabaseConnectionReader.GetString(6);
                    pdu_struct_class.Event[0] = DatabaseConnectionReader.GetString(7);
                    pdu_struct_class.Event[1] = DatabaseConnectionReader.GetString(8);
                    pdu_struct_class.Event[2] = DatabaseConnectionReader.GetString(9);
                    pdu_struct_class.Event[3] = DatabaseConnectionReader.GetString(10);
                    pdu_struct_class.DC[0] = DatabaseConnectionReader.GetString(11);
                    pdu_struct_class.DC[1] = DatabaseConnectionReader.GetString(12);
                    pdu_struct_class.DC[2] = DatabaseConnectionReader.GetString(13);
                    pdu_struct_class.DC[3] = DatabaseConnectionReader.GetString(14);
                    pdu_struct_class.InternalTemperature = DatabaseConnectionReader.GetString(15);
                    pdu_struct_class.ExternalTemperature = DatabaseConnectionReader.GetString(16);
                    pdu_struct_class.Humidity = DatabaseConnectionReader.GetString(17);
                    // Mirrors the query loop: field k of channel n (k from 0 to 9) is read at 18 +
                    // k + 10n. Channel 7's output is therefore at 27 + 70 = 97, the last channel
                    // ordinal. Every channel array must hold at least 8 entries.
                    for (int count2 = 0; count2 < 8; count2++)
                    {
                        pdu_struct_class.ChannelName[count2] = DatabaseConnectionReader.GetString(18 + (count2 * 10));
                        pdu_struct_class.ChannelActiveEnergy[count2] = DatabaseConnectionReader.GetString(19 + (count2 * 10));
                        pdu_struct_class.ChannelPFactor[count2] = DatabaseConnectionReader.GetString(20 + (count2 * 10));
                        pdu_struct_class.ChannelPriority[count2] = DatabaseConnectionReader.GetString(21 + (count2 * 10));
                        pdu_struct_class.ChannelEnable[count2] = DatabaseConnectionReader.GetString(22 + (count2 * 10));
                        pdu_struct_class.ChannelVoltage[count2] = DatabaseConnectionReader.GetString(23 + (count2 * 10));
                        pdu_struct_class.ChannelCurrent[count2] = DatabaseConnectionReader.GetString(24 + (count2 * 10));
                        pdu_struct_class.ChannelPower[count2] = DatabaseConnectionReader.GetString(25 + (count2 * 10));
                        pdu_struct_class.ChannelCycleCount[count2] = DatabaseConnectionReader.GetString(26 + (count2 * 10));
                        pdu_struct_class.ChannelOutput[count2] = DatabaseConnectionReader.GetString(27 + (count2 * 10));
                    }
                    // Only group_name is checked for NULL here. When it is NULL, GroupName keeps
                    // whatever value a new PDU_Class starts with.
                    if (DatabaseConnectionReader.IsDBNull(98) == false) { pdu_struct_class.GroupName = DatabaseConnectionReader.GetString(98); }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    // count tracks the rows added in this call, not the total length of the list.
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                // A MySQL error is logged and the method returns 0, but rows appended before the
                // error stay in the list. A result of 0 therefore does not mean the list is
                // unchanged. Exceptions of other types are not caught here.
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        return count;
    }

    /*
     * >0 : 건수
     *  0 : 정보 없음
     */
    public int queryPDU_TablexData(ref List<PDU_Class> pdu_struct_class_list, string group_name)
    {
        // Same flow as the mac overload, but it selects every row whose group_name equals the
        // given name. Rows from different mac addresses therefore come back interleaved in
        // date_time order. The list comes first in the parameter order, which is what separates
        // this overload from the (string, ref list) one.
        int count = 0;
        PDU_Class pdu_struct_class = null;

        if (DatabaseConnection == null) { return count; }

        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return count; }

        // A null group_name returns 0 without querying. Rows whose group_name column is NULL never
        // satisfy the equality filter in SQL.
        if (group_name != null)
        {
            // Same select list as the mac overload, so the same ordinals apply: 0 to 17 fixed, 18
            // to 97 channels, 98 group_name.
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // Only the WHERE clause differs from the mac overload. Ordering is still oldest first.
            query += ", group_name from pdu_table where group_name = @group_name order by date_time ASC";

            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            // The group name is bound as @group_name, so the SQL text stays fixed whatever the
            // caller passes.
            DatabaseConnectionCommand.Parameters.AddWithValue("@group_name", group_name);
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = DatabaseConnectionReader.GetString(0);
                    DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.DateTime = DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.Status = DatabaseConnectionReader.GetString(2);
                    pdu_struct_class.FirmwareVersion = DatabaseConnectionReader.GetString(3);
                    pdu_struct_class.MCU_Version = DatabaseConnectionReader.GetString(4);
                    pdu_struct_class.AC[0] = DatabaseConnectionReader.GetString(5);
                    pdu_struct_class.AC[1] = DatabaseConnectionReader.GetString(6);
                    pdu_struct_class.Event[0] = DatabaseConnectionReader.GetString(7);
                    pdu_struct_class.Event[1] = DatabaseConnectionReader.GetString(8);
                    pdu_struct_class.Event[2] = DatabaseConnectionReader.GetString(9);
                    pdu_struct_class.Event[3] = DatabaseConnectionReader.GetString(10);
                    pdu_struct_class.DC[0] = DatabaseConnectionReader.GetString(11);
                    pdu_struct_class.DC[1] = DatabaseConnectionReader.GetString(12);
                    pdu_struct_class.DC[2] = DatabaseConnectionReader.GetString(13);
                    pdu_struct_class.DC[3] = DatabaseConnectionReader.GetString(14);
                    pdu_struct_class.InternalTemperature = DatabaseConnectionReader.GetString(15);
                    pdu_struct_class.ExternalTemperature = DatabaseConnectionReader.GetString(16);
                    pdu_struct_class.Humidity = DatabaseConnectionReader.GetString(17);
                    for (int count2 = 0; count2 < 8; count2++)
                    {
                        pdu_struct_class.ChannelName[count2] = DatabaseConnectionReader.GetString(18 + (count2 * 10));
                        pdu_struct_class.ChannelActiveEnergy[count2] = DatabaseConnectionReader.GetString(19 + (count2 * 10));
                        pdu_struct_class.ChannelPFactor[count2] = DatabaseConnectionReader.GetString(20 + (count2 * 10));
                        pdu_struct_class.ChannelPriority[count2] = DatabaseConnectionReader.GetString(21 + (count2 * 10));
                        pdu_struct_class.ChannelEnable[count2] = DatabaseConnectionReader.GetString(22 + (count2 * 10));
                        pdu_struct_class.ChannelVoltage[count2] = DatabaseConnectionReader.GetString(23 + (count2 * 10));
                        pdu_struct_class.ChannelCurrent[count2] = DatabaseConnectionReader.GetString(24 + (count2 * 10));
                        pdu_struct_class.ChannelPower[count2] = DatabaseConnectionReader.GetString(25 + (count2 * 10));
                        pdu_struct_class.ChannelCycleCount[count2] = DatabaseConnectionReader.GetString(26 + (count2 * 10));
                        pdu_struct_class.ChannelOutput[count2] = DatabaseConnectionReader.GetString(27 + (count2 * 10));
                    }
                    if (DatabaseConnectionReader.IsDBNull(98) == false) { pdu_struct_class.GroupName = DatabaseConnectionReader.GetString(98); }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // As in the mac overload, rows appended before a MySQL error remain in the list
                // while 0 is returned.
                count = 0;
            }
        }

        return count;
    }

    /*
     * DB 지정 기간의 PDU 정보를 가져온다.
     *
     * >0 : 건수
     *  0 : 정보 없음
     *
     */
    public int queryPDU_TablexData(
        string mac,
        ref List<PDU_Class> pdu_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Returns the rows for one mac whose date_time lies within start_time and end_time, oldest
        // first. The counting and failure rules match the mac-only overload.
        int count = 0;
        PDU_Class pdu_struct_class = null;

        if (DatabaseConnection == null) { return count; }

        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return count; }

        if (mac != null)
        {
            // Same 99-column list as above, and the reads below depend on that exact order.
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // SQL BETWEEN includes both ends, so a row stamped exactly at end_time is returned. If
            // start_time is later than end_time, the range is empty and 0 comes back without an
            // error.
            query += ", group_name from pdu_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC";

            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            DatabaseConnectionCommand.Parameters.AddWithValue("@mac", mac);
            // Both bounds are sent as text in yyyy-MM-dd HH:mm:ss form, so fractional seconds are
            // dropped: an end_time of 10:00:05.900 is sent as 10:00:05. HH is the 24-hour clock,
            // and the DateTime is formatted as given, with no time-zone conversion.
            DatabaseConnectionCommand.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseConnectionCommand.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = DatabaseConnectionReader.GetString(0);
                    DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.DateTime = DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.Status = DatabaseConnectionReader.GetString(2);
                    pdu_struct_class.FirmwareVersion = DatabaseConnectionReader.GetString(3);
                    pdu_struct_class.MCU_Version = DatabaseConnectionReader.GetString(4);
                    pdu_struct_class.AC[0] = DatabaseConnectionReader.GetString(5);
                    pdu_struct_class.AC[1] = DatabaseConnectionReader.GetString(6);
                    pdu_struct_class.Event[0] = DatabaseConnectionReader.GetString(7);
                    pdu_struct_class.Event[1] = DatabaseConnectionReader.GetString(8);
                    pdu_struct_class.Event[2] = DatabaseConnectionReader.GetString(9);
                    pdu_struct_class.Event[3] = DatabaseConnectionReader.GetString(10);
                    pdu_struct_class.DC[0] = DatabaseConnectionReader.GetString(11);
                    pdu_struct_class.DC[1] = DatabaseConnectionReader.GetString(12);
                    pdu_struct_class.DC[2] = DatabaseConnectionReader.GetString(13);
                    pdu_struct_class.DC[3] = DatabaseConnectionReader.GetString(14);
                    pdu_struct_class.InternalTemperature = DatabaseConnectionReader.GetString(15);
                    pdu_struct_class.ExternalTemperature = DatabaseConnectionReader.GetString(16);
                    pdu_struct_class.Humidity = DatabaseConnectionReader.GetString(17);
                    for (int count2 = 0; count2 < 8; count2++)
                    {
                        pdu_struct_class.ChannelName[count2] = DatabaseConnectionReader.GetString(18 + (count2 * 10));
                        pdu_struct_class.ChannelActiveEnergy[count2] = DatabaseConnectionReader.GetString(19 + (count2 * 10));
                        pdu_struct_class.ChannelPFactor[count2] = DatabaseConnectionReader.GetString(20 + (count2 * 10));
                        pdu_struct_class.ChannelPriority[count2] = DatabaseConnectionReader.GetString(21 + (count2 * 10));
                        pdu_struct_class.ChannelEnable[count2] = DatabaseConnectionReader.GetString(22 + (count2 * 10));
                        pdu_struct_class.ChannelVoltage[count2] = DatabaseConnectionReader.GetString(23 + (count2 * 10));
                        pdu_struct_class.ChannelCurrent[count2] = DatabaseConnectionReader.GetString(24 + (count2 * 10));
                        pdu_struct_class.ChannelPower[count2] = DatabaseConnectionReader.GetString(25 + (count2 * 10));
                        pdu_struct_class.ChannelCycleCount[count2] = DatabaseConnectionReader.GetString(26 + (count2 * 10));
                        pdu_struct_class.ChannelOutput[count2] = DatabaseConnectionReader.GetString(27 + (count2 * 10));
                    }
                    if (DatabaseConnectionReader.IsDBNull(98) == false) { pdu_struct_class.GroupName = DatabaseConnectionReader.GetString(98); }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // Rows appended before a MySQL error stay in the list although 0 is returned.
                count = 0;
            }
        }

        return count;
    }

    /*
     * >0 : 건수
     *  0 : 정보 없음
     */
    public int queryPDU_TablexData(
        string mac,
        ref List<PDU_Class> pdu_struct_class_list, DateTime start_time, DateTime end_time, string sort)
    {
        // Same as the range overload, except the caller chooses the direction of the date_time
        // ordering. An invalid sort makes the method return 0 before any query is built.
        int count = 0;
        PDU_Class pdu_struct_class = null;

        if (DatabaseConnection == null) { return count; }
        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return count; }

        // Only the exact, case-sensitive strings ASC and DESC get past this switch; anything else,
        // including asc, null or a padded string, returns 0. This limits the text later
        // concatenated into ORDER BY to those two keywords, because a sort direction cannot be
        // bound as a parameter.
        switch (sort)
        {
        case "ASC":
        break;
        case "DESC":
        break;
        default:
            return count;
        }

        if (mac != null)
        {
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // sort is appended directly after date_time. With DESC the newest row comes first in
            // the list.
            query += ", group_name from pdu_table where mac = @mac and date_time between @start_time and @end_time order by date_time " + sort;

            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            DatabaseConnectionCommand.Parameters.AddWithValue("@mac", mac);
            // The bounds are cut to whole seconds and included at both ends, as in the unsorted
            // range overload.
            DatabaseConnectionCommand.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseConnectionCommand.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = DatabaseConnectionReader.GetString(0);
                    DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.DateTime = DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.Status = DatabaseConnectionReader.GetString(2);
                    pdu_struct_class.FirmwareVersion = DatabaseConnectionReader.GetString(3);
                    pdu_struct_class.MCU_Version = DatabaseConnectionReader.GetString(4);
                    pdu_struct_class.AC[0] = DatabaseConnectionReader.GetString(5);
                    pdu_struct_class.AC[1] = DatabaseConnectionReader.GetString(6);
                    pdu_struct_class.Event[0] = DatabaseConnectionReader.GetString(7);
                    pdu_struct_class.Event[1] = DatabaseConnectionReader.GetString(8);
                    pdu_struct_class.Event[2] = DatabaseConnectionReader.GetString(9);
                    pdu_struct_class.Event[3] = DatabaseConnectionReader.GetString(10);
                    pdu_struct_class.DC[0] = DatabaseConnectionReader.GetString(11);
                    pdu_struct_class.DC[1] = DatabaseConnectionReader.GetString(12);
                    pdu_struct_class.DC[2] = DatabaseConnectionReader.GetString(13);
                    pdu_struct_class.DC[3] = DatabaseConnectionReader.GetString(14);
                    pdu_struct_class.InternalTemperature = DatabaseConnectionReader.GetString(15);
                    pdu_struct_class.ExternalTemperature = DatabaseConnectionReader.GetString(16);
                    pdu_struct_class.Humidity = DatabaseConnectionReader.GetString(17);
                    for (int count2 = 0; count2 < 8; count2++)
                    {
                        pdu_struct_class.ChannelName[count2] = DatabaseConnectionReader.GetString(18 + (count2 * 10));
                        pdu_struct_class.ChannelActiveEnergy[count2] = DatabaseConnectionReader.GetString(19 + (count2 * 10));
                        pdu_struct_class.ChannelPFactor[count2] = DatabaseConnectionReader.GetString(20 + (count2 * 10));
                        pdu_struct_class.ChannelPriority[count2] = DatabaseConnectionReader.GetString(21 + (count2 * 10));
                        pdu_struct_class.ChannelEnable[count2] = DatabaseConnectionReader.GetString(22 + (count2 * 10));
                        pdu_struct_class.ChannelVoltage[count2] = DatabaseConnectionReader.GetString(23 + (count2 * 10));
                        pdu_struct_class.ChannelCurrent[count2] = DatabaseConnectionReader.GetString(24 + (count2 * 10));
                        pdu_struct_class.ChannelPower[count2] = DatabaseConnectionReader.GetString(25 + (count2 * 10));
                        pdu_struct_class.ChannelCycleCount[count2] = DatabaseConnectionReader.GetString(26 + (count2 * 10));
                        pdu_struct_class.ChannelOutput[count2] = DatabaseConnectionReader.GetString(27 + (count2 * 10));
                    }
                    if (DatabaseConnectionReader.IsDBNull(98) == false) { pdu_struct_class.GroupName = DatabaseConnectionReader.GetString(98); }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // Rows appended before a MySQL error remain in the list although 0 is returned.
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Appends every row for one mac to pdu_struct_class_list in the requested date_time direction.
    /// Here sort comes before the ref list in the parameter order. It returns the number of rows
    /// added, or 0 when the connection is missing or closed, sort is not exactly ASC or DESC, mac
    /// is null, nothing matches, or MySQL fails.
    /// </summary>
    public int queryPDU_TablexData(
        string mac,
        string sort, ref List<PDU_Class> pdu_struct_class_list)
    {
        int count = 0;
        PDU_Class pdu_struct_class = null;

        if (DatabaseConnection == null) { return count; }
        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return count; }

        // The sort check runs after the connection check, so a closed connection is still released
        // even when sort is invalid.
        switch (sort)
        {
        case "ASC":
        break;
        case "DESC":
        break;
        default:
            return count;
        }

        if (mac != null)
        {
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // There is no date range, so this reads the mac's full history; DESC puts the newest
            // row first.
            query += ", group_name from pdu_table where mac = @mac order by date_time " + sort;

            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            DatabaseConnectionCommand.Parameters.AddWithValue("@mac", mac);
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = DatabaseConnectionReader.GetString(0);
                    DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.DateTime = DatabaseConnectionReader.GetDateTime(1);
                    pdu_struct_class.Status = DatabaseConnectionReader.GetString(2);
                    pdu_struct_class.FirmwareVersion = DatabaseConnectionReader.GetString(3);
                    pdu_struct_class.MCU_Version = DatabaseConnectionReader.GetString(4);
                    pdu_struct_class.AC[0] = DatabaseConnectionReader.GetString(5);
                    pdu_struct_class.AC[1] = DatabaseConnectionReader.GetString(6);
                    pdu_struct_class.Event[0] = DatabaseConnectionReader.GetString(7);
                    pdu_struct_class.Event[1] = DatabaseConnectionReader.GetString(8);
                    pdu_struct_class.Event[2] = DatabaseConnectionReader.GetString(9);
                    pdu_struct_class.Event[3] = DatabaseConnectionReader.GetString(10);
                    pdu_struct_class.DC[0] = DatabaseConnectionReader.GetString(11);
                    pdu_struct_class.DC[1] = DatabaseConnectionReader.GetString(12);
                    pdu_struct_class.DC[2] = DatabaseConnectionReader.GetString(13);
                    pdu_struct_class.DC[3] = DatabaseConnectionReader.GetString(14);
                    pdu_struct_class.InternalTemperature = DatabaseConnectionReader.GetString(15);
                    pdu_struct_class.ExternalTemperature = DatabaseConnectionReader.GetString(16);
                    pdu_struct_class.Humidity = DatabaseConnectionReader.GetString(17);
                    for (int count2 = 0; count2 < 8; count2++)
                    {
                        pdu_struct_class.ChannelName[count2] = DatabaseConnectionReader.GetString(18 + (count2 * 10));
                        pdu_struct_class.ChannelActiveEnergy[count2] = DatabaseConnectionReader.GetString(19 + (count2 * 10));
                        pdu_struct_class.ChannelPFactor[count2] = DatabaseConnectionReader.GetString(20 + (count2 * 10));
                        pdu_struct_class.ChannelPriority[count2] = DatabaseConnectionReader.GetString(21 + (count2 * 10));
                        pdu_struct_class.ChannelEnable[count2] = DatabaseConnectionReader.GetString(22 + (count2 * 10));
                        pdu_struct_class.ChannelVoltage[count2] = DatabaseConnectionReader.GetString(23 + (count2 * 10));
                        pdu_struct_class.ChannelCurrent[count2] = DatabaseConnectionReader.GetString(24 + (count2 * 10));
                        pdu_struct_class.ChannelPower[count2] = DatabaseConnectionReader.GetString(25 + (count2 * 10));
                        pdu_struct_class.ChannelCycleCount[count2] = DatabaseConnectionReader.GetString(26 + (count2 * 10));
                        pdu_struct_class.ChannelOutput[count2] = DatabaseConnectionReader.GetString(27 + (count2 * 10));
                    }
                    if (DatabaseConnectionReader.IsDBNull(98) == false) { pdu_struct_class.GroupName = DatabaseConnectionReader.GetString(98); }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                printfDatabaseErrorDiary(error.ToString());
                // A failed query still leaves any rows appended so far in the caller's list.
                count = 0;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the zero-based index of the first of one mac's rows whose date_time equals
    /// find_time, with rows ordered by sort. It returns -1 when no row matches, there is no usable
    /// connection, sort is invalid, mac is null, or a MySQL error occurs before a match. No
    /// PDU_Class objects are built. For rows at t0 &lt; t1 &lt; t2, finding t0 gives 0 with ASC and
    /// 2 with DESC.
    /// </summary>
    public int queryPDU_TablexData(
        string mac,
        string sort, DateTime find_time)
    {
        int count = 0;
        // position stays -1 unless a match is found, which is why the early returns use it rather
        // than count. count is only the index of the row being examined.
        int position = -1;

        if (DatabaseConnection == null) { return position; }
        if (DatabaseConnection.State == ConnectionState.Closed)
        { DatabaseConnection.Close(); DatabaseConnection = null; return position; }

        // Same ASC and DESC check as the other sorted overloads, but a rejected value gives -1
        // instead of 0.
        switch (sort)
        {
        case "ASC":
        break;
        case "DESC":
        break;
        default:
            return position;
        }

        if (mac != null)
        {
            string query = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int count2 = 0; count2 < 8; count2++)
            {
                query += ", channel_name_" + count2.ToString();
                query += ", channel_activeenergy_" + count2.ToString();
                query += ", channel_pfactor_" + count2.ToString();
                query += ", channel_priority_" + count2.ToString();
                query += ", channel_enable_" + count2.ToString();
                query += ", channel_voltage_" + count2.ToString();
                query += ", channel_current_" + count2.ToString();
                query += ", channel_power_" + count2.ToString();
                query += ", channel_cyclecount_" + count2.ToString();
                query += ", channel_output_" + count2.ToString();
            }
            // Only ordinal 1, date_time, is read from each row below. mac is bound as a parameter
            // and sort is one of the two allowed keywords.
            query += ", group_name from pdu_table where mac = @mac order by date_time " + sort;

            var DatabaseConnectionCommand = new MySql.Data.MySqlClient.MySqlCommand(query, DatabaseConnection);
            DatabaseConnectionCommand.Parameters.AddWithValue("@mac", mac);
            try
            {
                var DatabaseConnectionReader = DatabaseConnectionCommand.ExecuteReader();
                while (DatabaseConnectionReader.Read())
                {
                    DatabaseConnectionReader.GetDateTime(1);
                    // DateTime equality compares ticks and ignores Kind, so find_time must carry
                    // the same fractional part the reader returns; a one-millisecond difference
                    // never matches. Trace with ASC, rows at t0, t1, t2 and find_time t1: t0 fails
                    // and count becomes 1, then t1 matches and position is set to 1.
                    if (DatabaseConnectionReader.GetDateTime(1) == find_time)
                    {
                        position = count;
                        // Stops at the first match, so when several rows share one date_time, the
                        // earliest index in the chosen order is returned.
                        break;
                    }
                    count++;
                }
                DatabaseConnectionReader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException error)
            {
                // position is not reset here, so a match found before the error is still returned.
                // Otherwise the result stays -1.
                printfDatabaseErrorDiary(error.ToString());
            }
        }

        return position;
    }
}

/*
 * Reads PDU readings and checks or creates per-number SD4 tables through the shared
 * DatabaseConnection. The queryPDU_TablexData overloads build one 99-column SELECT on pdu_table
 * for a single mac and copy each row into PDU_Class objects by column position. Depending on the
 * overload, they filter by time window, sort order or exact timestamp, or locate a timestamp's
 * position in the ordered rows. Every method first checks the connection; if it is null or closed,
 * it drops the reference to null and returns a fixed code, so a caller has to reopen
 * DatabaseConnection before calling again. MySqlExceptions are passed to printfDatabaseErrorDiary
 * and turned into a return code rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Management;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
    /// <summary>
    /// Appends every pdu_table row for mac whose date_time lies between start_time and end_time,
    /// oldest first, to pdu_struct_class_list and returns how many rows were appended. The list is
    /// not cleared first, so earlier entries stay in front of the new ones.
    /// </summary>
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list, DateTime start_time, DateTime end_time)
    {
        // Serves as both the row counter and the return value, so it stays 0 when the connection
        // is unusable or mac is null.
        int number = 0;
        PDU_Class pdu_struct_class = null;

        // A closed connection is closed again and then discarded. After this, DatabaseConnection
        // is null and every method in this class returns early until it is assigned again.
        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        // A null mac skips the query entirely and returns 0 without touching the list.
        if (mac != null)
        {
            // The first 18 selected columns map to reader ordinals 0 to 17. The read loop below
            // depends on this exact order, so any column added or moved here must also be changed
            // in every reader block.
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            // Adds ten columns per channel for channels 0 to 7, which gives ordinals 18 to 97 in
            // blocks of ten. That places group_name at ordinal 98.
            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }

            // The bounds are written into the SQL as second-precision literals, so sub-second
            // parts of start_time and end_time are dropped. BETWEEN includes both ends. For
            // example, 10:00:00 to 10:05:00 returns a row stamped exactly 10:05:00.
            selectStr += ", group_name from pdu_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            // Only mac goes in as a bound parameter; the date bounds are part of the SQL text
            // itself.
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                // Each Read advances one row in date_time order. A fresh PDU_Class is built per
                // row, so list entries never share an instance.
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                while (sqlDR.Read())
                {       			                    
					pdu_struct_class = new PDU_Class();
					
                    pdu_struct_class.MAC_Address = sqlDR.GetString(0);
                    sqlDR.GetDateTime(1);
                    pdu_struct_class.DateTime = sqlDR.GetDateTime(1);
                    pdu_struct_class.Status = sqlDR.GetString(2);
                    pdu_struct_class.FirmwareVersion = sqlDR.GetString(3);
                    pdu_struct_class.MCU_Version = sqlDR.GetString(4);
                    pdu_struct_class.AC[0] = sqlDR.GetString(5);
                    pdu_struct_class.AC[1] = sqlDR.GetString(6);
                    pdu_struct_class.Event[0] = sqlDR.GetString(7);
                    pdu_struct_class.Event[1] = sqlDR.GetString(8);
                    pdu_struct_class.Event[2] = sqlDR.GetString(9);
                    pdu_struct_class.Event[3] = sqlDR.GetString(10);
                    pdu_struct_class.DC[0] = sqlDR.GetString(11);
                    pdu_struct_class.DC[1] = sqlDR.GetString(12);
                    pdu_struct_class.DC[2] = sqlDR.GetString(13);
                    pdu_struct_class.DC[3] = sqlDR.GetString(14);
                    pdu_struct_class.InternalTemperature = sqlDR.GetString(15);
                    pdu_struct_class.ExternalTemperature = sqlDR.GetString(16);
                    pdu_struct_class.Humidity = sqlDR.GetString(17);
					
					for (int i = 0; i < 8; i++)
					{
                        // Channel i field k is at ordinal 18 + i*10 + k, which matches the column
                        // order built above. For example, channel 3 voltage (k = 5) is read from
                        // 18 + 30 + 5 = 53, that is channel_voltage_3.
                        pdu_struct_class.ChannelName[i] = sqlDR.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = sqlDR.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = sqlDR.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = sqlDR.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = sqlDR.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = sqlDR.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = sqlDR.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = sqlDR.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = sqlDR.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = sqlDR.GetString(27 + (i * 10));					
					}
					
                    // Of all the columns, only group_name is checked for NULL. When it is NULL,
                    // GroupName keeps whatever value PDU_Class gives it by default.
                    if (!sqlDR.IsDBNull(98))
                        pdu_struct_class.GroupName = sqlDR.GetString(98);

                    // The row is appended before the counter is incremented, so number always
                    // equals the count of entries this call added.
                    pdu_struct_class_list.Add(pdu_struct_class);
					
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                // The error is logged and the result is reported as 0. Any rows appended before
                // the exception remain in the list even though 0 is returned.
                printfDatabaseErrorDiary(ex.ToString());
                number = 0;
            }
        }

        return number;
    }

    /// <summary>
    /// Same window query as the overload above, except the caller chooses the date_time order. sort
    /// must be exactly "ASC" or "DESC", in upper case.
    /// </summary>
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list, DateTime start_time, DateTime end_time, string sort)
    {
        int number = 0;
        PDU_Class pdu_struct_class = null;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        // Any other sort value returns 0 before a command is built. This is the only check on
        // sort, and it controls what text is concatenated into the ORDER BY clause below.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;

            default:
                return number;
        }

        if (mac != null)
        {
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }

            // sort is appended as-is. The switch above limits it to the two keywords, so the
            // clause ends with either date_time ASC or date_time DESC.
            selectStr += ", group_name from pdu_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time " + sort;

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                while (sqlDR.Read())
                {
					pdu_struct_class = new PDU_Class();
					
                    pdu_struct_class.MAC_Address = sqlDR.GetString(0);
                    sqlDR.GetDateTime(1);
                    pdu_struct_class.DateTime = sqlDR.GetDateTime(1);
                    pdu_struct_class.Status = sqlDR.GetString(2);
                    pdu_struct_class.FirmwareVersion = sqlDR.GetString(3);
                    pdu_struct_class.MCU_Version = sqlDR.GetString(4);
                    pdu_struct_class.AC[0] = sqlDR.GetString(5);
                    pdu_struct_class.AC[1] = sqlDR.GetString(6);
                    pdu_struct_class.Event[0] = sqlDR.GetString(7);
                    pdu_struct_class.Event[1] = sqlDR.GetString(8);
                    pdu_struct_class.Event[2] = sqlDR.GetString(9);
                    pdu_struct_class.Event[3] = sqlDR.GetString(10);
                    pdu_struct_class.DC[0] = sqlDR.GetString(11);
                    pdu_struct_class.DC[1] = sqlDR.GetString(12);
                    pdu_struct_class.DC[2] = sqlDR.GetString(13);
                    pdu_struct_class.DC[3] = sqlDR.GetString(14);
                    pdu_struct_class.InternalTemperature = sqlDR.GetString(15);
                    pdu_struct_class.ExternalTemperature = sqlDR.GetString(16);
                    pdu_struct_class.Humidity = sqlDR.GetString(17);
					
					for (int i = 0; i < 8; i++)
					{
                        pdu_struct_class.ChannelName[i] = sqlDR.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = sqlDR.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = sqlDR.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = sqlDR.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = sqlDR.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = sqlDR.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = sqlDR.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = sqlDR.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = sqlDR.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = sqlDR.GetString(27 + (i * 10));					
					}
					
                    if (!sqlDR.IsDBNull(98))
                        pdu_struct_class.GroupName = sqlDR.GetString(98);

                    pdu_struct_class_list.Add(pdu_struct_class);
					
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                // As in the other list overloads, the return becomes 0, but rows already appended
                // stay in pdu_struct_class_list.
                printfDatabaseErrorDiary(ex.ToString());
                number = 0;
            }
        }

        return number;
    }

    /// <summary>
    /// Appends every stored row for mac, with no time filter, in the requested date_time order.
    /// Returns the count appended, or 0 for an unusable connection, a sort other than "ASC"/"DESC",
    /// a null mac or a MySqlException.
    /// </summary>
    public int queryPDU_TablexData(string mac, string sort, ref List<PDU_Class> pdu_struct_class_list)
    {
        int number = 0;
        PDU_Class pdu_struct_class = null;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;

            default:
                return number;
        }

        if (mac != null)
        {
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }

            // With no WHERE clause on date_time, all history for the mac is read, so the returned
            // list grows with the table.
            selectStr += ", group_name from pdu_table where mac = @mac order by date_time " + sort;

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                while (sqlDR.Read())
                {
					pdu_struct_class = new PDU_Class();
					
                    pdu_struct_class.MAC_Address = sqlDR.GetString(0);
                    sqlDR.GetDateTime(1);
                    pdu_struct_class.DateTime = sqlDR.GetDateTime(1);
                    pdu_struct_class.Status = sqlDR.GetString(2);
                    pdu_struct_class.FirmwareVersion = sqlDR.GetString(3);
                    pdu_struct_class.MCU_Version = sqlDR.GetString(4);
                    pdu_struct_class.AC[0] = sqlDR.GetString(5);
                    pdu_struct_class.AC[1] = sqlDR.GetString(6);
                    pdu_struct_class.Event[0] = sqlDR.GetString(7);
                    pdu_struct_class.Event[1] = sqlDR.GetString(8);
                    pdu_struct_class.Event[2] = sqlDR.GetString(9);
                    pdu_struct_class.Event[3] = sqlDR.GetString(10);
                    pdu_struct_class.DC[0] = sqlDR.GetString(11);
                    pdu_struct_class.DC[1] = sqlDR.GetString(12);
                    pdu_struct_class.DC[2] = sqlDR.GetString(13);
                    pdu_struct_class.DC[3] = sqlDR.GetString(14);
                    pdu_struct_class.InternalTemperature = sqlDR.GetString(15);
                    pdu_struct_class.ExternalTemperature = sqlDR.GetString(16);
                    pdu_struct_class.Humidity = sqlDR.GetString(17);
					
					for (int i = 0; i < 8; i++)
					{
                        pdu_struct_class.ChannelName[i] = sqlDR.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = sqlDR.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = sqlDR.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = sqlDR.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = sqlDR.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = sqlDR.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = sqlDR.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = sqlDR.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = sqlDR.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = sqlDR.GetString(27 + (i * 10));					
					}
					
                    if (!sqlDR.IsDBNull(98))
                        pdu_struct_class.GroupName = sqlDR.GetString(98);

                    pdu_struct_class_list.Add(pdu_struct_class);
					
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                number = 0;
            }
        }

        return number;
    }

    /// <summary>
    /// Returns the zero-based position of the first row for mac whose date_time equals find_time in
    /// the chosen order, or -1 if none matches. For example, with rows at 10:00, 10:05 and 10:10,
    /// finding 10:10 gives 2 for "ASC" and 0 for "DESC".
    /// </summary>
    public int queryPDU_TablexData(string mac, string sort, DateTime find_time)
    {		
		int number = 0;
        // -1 is the result for every failure path: an unusable connection, a bad sort, a null mac,
        // no matching row, or a MySqlException raised before a match.
        int index = -1;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return index;
        }

        // Here an invalid sort returns index, which is -1, not 0 as in the list overloads.
        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;

            default:
                return index;
        }

        if (mac != null)
        {
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }

            selectStr += ", group_name from pdu_table where mac = @mac order by date_time " + sort;

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                // Only ordinal 1 is read. The other 98 columns are selected but not copied into
                // any object.
                while (sqlDR.Read())
                {                    
                    sqlDR.GetDateTime(1);
                    // The comparison is exact DateTime equality on the stored value, so find_time
                    // must match to the precision stored in the column. The break stops at the
                    // first match, so if rows share a timestamp, the earliest position in the
                    // order wins.
                    if (sqlDR.GetDateTime(1) == find_time)
                    {
                        index = number;
                        break;
                    }
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                // number is not reset here. index stays -1 unless a match was already recorded
                // before the exception.
                printfDatabaseErrorDiary(ex.ToString());
            }
        }

        // The value is a position within this query's ordering, not a row count; callers must
        // compare it with -1, not 0.
        return index;

    }

    /// <summary>
    /// Combines the full ordered load with the position search. It appends every row for mac and
    /// sets subscript to the position of the row whose date_time equals find_time. The return value
    /// is the number of rows appended.
    /// </summary>
    public int queryPDU_TablexData(string mac, string sort, ref List<PDU_Class> pdu_struct_class_list, DateTime find_time, ref int subscript)
    {
        int number = 0;
        PDU_Class pdu_struct_class = null;   
        // subscript is reset before any early return, so a caller sees -1 whenever no match was
        // recorded, including for an unusable connection or a bad sort.
        subscript = -1;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        switch (sort)
        {
            case "ASC":
            case "DESC":
                break;

            default:
                return number;
        }

        if (mac != null)
        {
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }

            selectStr += ", group_name from pdu_table where mac = @mac order by date_time " + sort;

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                while (sqlDR.Read())
                {
					pdu_struct_class = new PDU_Class();
					
                    pdu_struct_class.MAC_Address = sqlDR.GetString(0);
                    sqlDR.GetDateTime(1);
                    pdu_struct_class.DateTime = sqlDR.GetDateTime(1);
                    pdu_struct_class.Status = sqlDR.GetString(2);
                    pdu_struct_class.FirmwareVersion = sqlDR.GetString(3);
                    pdu_struct_class.MCU_Version = sqlDR.GetString(4);
                    pdu_struct_class.AC[0] = sqlDR.GetString(5);
                    pdu_struct_class.AC[1] = sqlDR.GetString(6);
                    pdu_struct_class.Event[0] = sqlDR.GetString(7);
                    pdu_struct_class.Event[1] = sqlDR.GetString(8);
                    pdu_struct_class.Event[2] = sqlDR.GetString(9);
                    pdu_struct_class.Event[3] = sqlDR.GetString(10);
                    pdu_struct_class.DC[0] = sqlDR.GetString(11);
                    pdu_struct_class.DC[1] = sqlDR.GetString(12);
                    pdu_struct_class.DC[2] = sqlDR.GetString(13);
                    pdu_struct_class.DC[3] = sqlDR.GetString(14);
                    pdu_struct_class.InternalTemperature = sqlDR.GetString(15);
                    pdu_struct_class.ExternalTemperature = sqlDR.GetString(16);
                    pdu_struct_class.Humidity = sqlDR.GetString(17);
					
					for (int i = 0; i < 8; i++)
					{
                        pdu_struct_class.ChannelName[i] = sqlDR.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = sqlDR.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = sqlDR.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = sqlDR.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = sqlDR.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = sqlDR.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = sqlDR.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = sqlDR.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = sqlDR.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = sqlDR.GetString(27 + (i * 10));					
					}
					
                    if (!sqlDR.IsDBNull(98))
                        pdu_struct_class.GroupName = sqlDR.GetString(98);

                    // The match is tested on each row and never breaks out of the loop, so if
                    // timestamps repeat, subscript ends at the last matching row.
                    if (find_time == pdu_struct_class.DateTime)
                        subscript = number;

                    // subscript counts from 0 for rows added by this call. If the list already
                    // held n entries, the matched object sits at list index n + subscript.
                    pdu_struct_class_list.Add(pdu_struct_class);
					
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                // Only number is reset. subscript keeps any match found before the exception, even
                // though the call then reports 0 rows.
                printfDatabaseErrorDiary(ex.ToString());
                number = 0;
            }
        }

        return number;
    }

    /// <summary>
    /// Loads the single row for mac stamped exactly at datatime into lPDU_Class. Returns 1 if a row
    /// was found and 0 otherwise.
    /// </summary>
    public int queryPDU_TablexData(string mac, DateTime datatime, ref PDU_Class lPDU_Class)
    {
        int number = 0;
        
        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        if (mac != null)
        {
            string selectStr = @"select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";

            for (int i = 0; i < 8; i++)
            {
                selectStr += ", channel_name_" + i.ToString();
                selectStr += ", channel_activeenergy_" + i.ToString();
                selectStr += ", channel_pfactor_" + i.ToString();
                selectStr += ", channel_priority_" + i.ToString();
                selectStr += ", channel_enable_" + i.ToString();
                selectStr += ", channel_voltage_" + i.ToString();
                selectStr += ", channel_current_" + i.ToString();
                selectStr += ", channel_power_" + i.ToString();
                selectStr += ", channel_cyclecount_" + i.ToString();
                selectStr += ", channel_output_" + i.ToString();
            }
			
            // The timestamp is compared as a second-precision literal, so any fractional second in
            // datatime is ignored when matching.
            selectStr += ", group_name from pdu_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss")  + "'";

            MySqlCommand sqlCom = new MySqlCommand(selectStr, DatabaseConnection);
            sqlCom.Parameters.AddWithValue("@mac", mac);

            try
            {
                MySqlDataReader sqlDR = sqlCom.ExecuteReader();

                // Only the first returned row is read. If several rows share the timestamp, the
                // rest are ignored.
                if (sqlDR.Read())
                {
                    // lPDU_Class is replaced with a new object only when a row exists. When
                    // nothing matches, the caller's reference keeps its previous value, so the
                    // return value, not the reference, indicates success.
                    lPDU_Class = new PDU_Class();
                    lPDU_Class.MAC_Address = sqlDR.GetString(0);
                    sqlDR.GetDateTime(1);
                    lPDU_Class.DateTime = sqlDR.GetDateTime(1);
                    lPDU_Class.Status = sqlDR.GetString(2);
                    lPDU_Class.FirmwareVersion = sqlDR.GetString(3);
                    lPDU_Class.MCU_Version = sqlDR.GetString(4);
                    lPDU_Class.AC[0] = sqlDR.GetString(5);
                    lPDU_Class.AC[1] = sqlDR.GetString(6);
                    lPDU_Class.Event[0] = sqlDR.GetString(7);
                    lPDU_Class.Event[1] = sqlDR.GetString(8);
                    lPDU_Class.Event[2] = sqlDR.GetString(9);
                    lPDU_Class.Event[3] = sqlDR.GetString(10);
                    lPDU_Class.DC[0] = sqlDR.GetString(11);
                    lPDU_Class.DC[1] = sqlDR.GetString(12);
                    lPDU_Class.DC[2] = sqlDR.GetString(13);
                    lPDU_Class.DC[3] = sqlDR.GetString(14);
                    lPDU_Class.InternalTemperature = sqlDR.GetString(15);
                    lPDU_Class.ExternalTemperature = sqlDR.GetString(16);
                    lPDU_Class.Humidity = sqlDR.GetString(17);
					
					for (int i = 0; i < 8; i++)
					{
                        lPDU_Class.ChannelName[i] = sqlDR.GetString(18 + (i * 10));
                        lPDU_Class.ChannelActiveEnergy[i] = sqlDR.GetString(19 + (i * 10));
                        lPDU_Class.ChannelPFactor[i] = sqlDR.GetString(20 + (i * 10));
                        lPDU_Class.ChannelPriority[i] = sqlDR.GetString(21 + (i * 10));
                        lPDU_Class.ChannelEnable[i] = sqlDR.GetString(22 + (i * 10));
                        lPDU_Class.ChannelVoltage[i] = sqlDR.GetString(23 + (i * 10));
                        lPDU_Class.ChannelCurrent[i] = sqlDR.GetString(24 + (i * 10));
                        lPDU_Class.ChannelPower[i] = sqlDR.GetString(25 + (i * 10));
                        lPDU_Class.ChannelCycleCount[i] = sqlDR.GetString(26 + (i * 10));
                        lPDU_Class.ChannelOutput[i] = sqlDR.GetString(27 + (i * 10));					
					}
					
                    if (!sqlDR.IsDBNull(98))
                        lPDU_Class.GroupName = sqlDR.GetString(98);

                    // number can only reach 1 here, making the result a found (1) or not found (0)
                    // flag.
                    number++;
                }

                sqlDR.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                number = 0;
            }
        }

        return number;
    }

    /// <summary>
    /// Creates table sd4_&lt;table_num&gt;_table, for example sd4_3_table for 3. Returns 1 if the
    /// connection is unusable, 2 on a MySqlException, and otherwise the ExecuteNonQuery result cast
    /// to byte.
    /// </summary>
    public byte createSD4TablexDataTable(int table_num)
    {
        // Starts at 1 so that the early return reports the unusable-connection case.
        byte number = 1;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        // table_num is written straight into the table name. The base columns are mac, date_time,
        // version and state, followed by temperature, humidity, event1 and event2, all stored as
        // text.
        string createStr = "create table sd4_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
        createStr += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";
        // These six loops each add a group of four columns numbered 1 to 4, one-based, unlike the
        // zero-based channel columns that pdu_table is queried with.
        for (int i = 0; i < 4; i++)
            createStr += ", zone_description_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 4; i++)
            createStr += ", voltage_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 4; i++)
            createStr += ", current_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 4; i++)
            createStr += ", power_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 4; i++)
            createStr += ", fai_state_" + (i + 1).ToString() + " varchar(16)";

        for (int i = 0; i < 4; i++)
            createStr += ", zone_status_" + (i + 1).ToString() + " varchar(16)";

        // The composite key rejects a second row with the same mac and date_time, so each device
        // can have at most one reading per timestamp.
        createStr += ", primary key(mac, date_time))";

        MySqlCommand sqlCom = new MySqlCommand(createStr, DatabaseConnection);

        try
        {
            // The cast truncates to a byte. Values 1 and 2 are also used as the failure codes, so
            // callers reading this result must keep that in mind.
            number = (byte)sqlCom.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            // An existing table with the same name, or any other rejected CREATE, lands here and
            // returns 2.
            number = 2;
        }

        return number;
    }

    /// <summary>
    /// Reports whether sd4_&lt;table_num&gt;_table exists: 0 if it does, 1 if it does not or if the
    /// connection is unusable, and 2 on a MySqlException. A result of 1 alone therefore cannot tell
    /// a missing table from a missing connection.
    /// </summary>
    public byte isSD4TablexDataTable(int table_num)
    {
        byte number = 1;

        if ((DatabaseConnection == null) || (DatabaseConnection.State == ConnectionState.Closed))
        {
            if (DatabaseConnection != null)
                DatabaseConnection.Close();

            DatabaseConnection = null;
            return number;
        }

        string SQLStr;
        // SHOW TABLES LIKE treats the underscores in the pattern as single-character wildcards, so
        // the pattern can also match names that differ in those positions.
        SQLStr = @"show tables like 'sd4_" + table_num.ToString() + "_table'";

        MySqlCommand sqlCom = new MySqlCommand(SQLStr, DatabaseConnection);

        try
        {
            MySqlDataReader sqlDR = sqlCom.ExecuteReader();

            if (sqlDR.Read())
            {
                // The exact string comparison rejects any wildcard match that is not precisely the
                // requested table name. Only the first returned row is examined.
                if ((!sqlDR.IsDBNull(0)) && (sqlDR.GetString(0) == "sd4_" + table_num.ToString() + "_table"))
                {
                    number = 0;
                }
            }

            sqlDR.Close();
        }
        catch (MySqlException ex)
        {
            // A failed SHOW TABLES returns 2, which is separate from both the exists and the
            // not-found answers.
            printfDatabaseErrorDiary(ex.ToString());
            number = 2;
        }

        return number;
    }
} // Class DatabaseOperationClass

/*
 * Reads rows of poe_table into POE_Class objects and maintains group_manage_table, all through the
 * shared DatabaseConnection field of this partial class. Every method checks that field first: a
 * null connection makes the method return its failure value at once, and a Closed one is closed,
 * set to null and then treated the same way. All four poe_table lookups build the same 395-column
 * select list and read it back by column ordinal, so the SQL text and the reader ordinals must
 * always change together. The group methods create, truncate and detect the table, then insert,
 * delete, update and list its rows with typed parameters. Every method catches MySqlException,
 * writes it out with printfDatabaseErrorDiary and turns it into a return code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass {
    /* function */
    /* poe_table */
    public int queryPOE_TablexData(string mac, string sort, ref List<POE_Class> poe_struct_class_list) {
        // Appends every poe_table row for mac to the caller's list in date_time order and returns
        // how many rows this call appended. The list must be non-null, and entries already in it
        // are kept. The method returns 0 when there is no open connection, when sort is not ASC or
        // DESC, when mac is null, or when a MySqlException occurs.
        int count = 0;
        POE_Class poe_struct_class = null;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            // A connection in the Closed state is closed again and the shared field is set to
            // null, so this method and every other one in the class then stop at the null check
            // until the field is assigned again.
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        // sort is joined into the SQL text instead of being passed as a parameter, so only the
        // exact strings "ASC" and "DESC" get through; any other value, including lowercase "asc"
        // or null, falls to default and returns 0 without a query.
        switch (sort) {
            case "ASC":
            case "DESC": break;

            default: return count;
        }

        /* query database */
        if (mac != null) {
            // The reader below depends on the order of this list: ten fixed columns at ordinals 0
            // to 9, then twelve columns for each channel from 0 to 31, then group_name.
            string cmd = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            // Channel i takes ordinals 10 + i*12 through 21 + i*12; for i = 31 that is 382 to 393,
            // which puts group_name at 394. Adding, removing or reordering a column here shifts
            // every ordinal read later.
            for (int i = 0; i < 32; ++i) {
                cmd += ", channel_name_" + i;
                cmd += ", channel_signed_" + i;
                cmd += ", channel_display_" + i;
                cmd += ", channel_class_" + i;
                cmd += ", channel_priority_" + i;
                cmd += ", channel_enable_" + i;
                cmd += ", channel_excontrol_" + i;
                cmd += ", channel_voltage_" + i;
                cmd += ", channel_current_" + i;
                cmd += ", channel_power_" + i;
                cmd += ", channel_fai_" + i;
                cmd += ", channel_output_" + i;
            }
            // mac goes in through the @MAC parameter, while sort is appended as text, which is why
            // it was limited to two values above.
            cmd += ", group_name from poe_table where mac = @MAC order by date_time " + sort;
            MySqlCommand SqlCmd = new MySqlCommand(cmd, DatabaseConnection);
            SqlCmd.Parameters.AddWithValue("@MAC", mac);

            try {
                // The reader is closed when this block exits, also after an exception, so the
                // shared connection is freed.
                using (MySqlDataReader reader = SqlCmd.ExecuteReader()) {
                while (reader.Read()) {
                    // Each row gets a fresh POE_Class, so no field carries over from the previous
                    // row.
                    poe_struct_class = new POE_Class();
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    // The twelve channel arrays on POE_Class must each hold at least 32 entries.
                    // For example, j = 2 reads its voltage from ordinal 17 + 24 = 41 and its
                    // output from 21 + 24 = 45.
                    for (int j = 0; j < 32; ++j) {
                        poe_struct_class.ChannelName[j] = reader.GetString(10 + (j * 12));
                        poe_struct_class.ChannelSigned[j] = reader.GetString(11 + (j * 12));
                        poe_struct_class.ChannelDisplay[j] = reader.GetString(12 + (j * 12));
                        poe_struct_class.ChannelClass[j] = reader.GetString(13 + (j * 12));
                        poe_struct_class.ChannelPriority[j] = reader.GetString(14 + (j * 12));
                        poe_struct_class.ChannelEnable[j] = reader.GetString(15 + (j * 12));
                        poe_struct_class.ChannelExcontrol[j] = reader.GetString(16 + (j * 12));
                        poe_struct_class.ChannelVoltage[j] = reader.GetString(17 + (j * 12));
                        poe_struct_class.ChannelCurrent[j] = reader.GetString(18 + (j * 12));
                        poe_struct_class.ChannelPower[j] = reader.GetString(19 + (j * 12));
                        poe_struct_class.ChannelFAI[j] = reader.GetString(20 + (j * 12));
                        poe_struct_class.ChannelOutput[j] = reader.GetString(21 + (j * 12));
                    }
                    // When group_name is NULL, GroupName keeps the value a new POE_Class starts
                    // with.
                    if (!reader.IsDBNull(394)) {
                        poe_struct_class.GroupName = reader.GetString(394);
                    }
                    poe_struct_class_list.Add(poe_struct_class);
                    // count is the number of entries this call added, not the total size of the
                    // list.
                    ++count;
                }
                reader.Close();
                }
            }

            /* error exception */
            catch (MySqlException error) {
                // Only MySqlException is caught here; any other exception thrown while reading
                // goes up to the caller.
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    /// <summary>
    /// Walks the same ordered rows for mac without building objects and returns the zero-based
    /// position of the first row whose date_time equals find_time. For the same mac and sort, that
    /// position is the index the row gets in the list the first overload fills, starting from an
    /// empty list.
    /// </summary>
    public int queryPOE_TablexData(string mac, string sort, DateTime find_time) {
        int count = 0;
        // subscript starts at -1 and every early return hands back that value, so -1 covers both
        // "not found" and "not queried".
        int subscript = -1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return subscript;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return subscript;
            }
        }

        switch (sort) {
            case "ASC":
            case "DESC": break;

            default: return subscript;
        }

        /* query database */
        if (mac != null) {
            string cmd = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i) {
                cmd += ", channel_name_" + i;
                cmd += ", channel_signed_" + i;
                cmd += ", channel_display_" + i;
                cmd += ", channel_class_" + i;
                cmd += ", channel_priority_" + i;
                cmd += ", channel_enable_" + i;
                cmd += ", channel_excontrol_" + i;
                cmd += ", channel_voltage_" + i;
                cmd += ", channel_current_" + i;
                cmd += ", channel_power_" + i;
                cmd += ", channel_fai_" + i;
                cmd += ", channel_output_" + i;
            }
            cmd += ", group_name from poe_table where mac = @MAC order by date_time " + sort;
            MySqlCommand SqlCmd = new MySqlCommand(cmd, DatabaseConnection);
            SqlCmd.Parameters.AddWithValue("@MAC", mac);

            try {
                MySqlDataReader reader = SqlCmd.ExecuteReader();
                // Example: with rows at 10:00, 10:05 and 10:10 and find_time 10:10, ASC order
                // returns 2 and DESC order returns 0. The loop stops at the first match.
                while (reader.Read()) {

                    /* find */
                    reader.GetDateTime(1);
                    // This is DateTime equality, so find_time must match the value the reader
                    // returns down to the tick.
                    if (reader.GetDateTime(1) == find_time) {
                        subscript = count;
                        break;
                    }

                    // count goes up only for rows that did not match, so at a match it still holds
                    // that row's zero-based position.
                    ++count; // subscript inc
                }
                reader.Close();
            }

            /* error exception */
            catch (MySqlException error) {
                // subscript is not changed here, so after a database error the method returns the
                // value it held, normally -1.
                printfDatabaseErrorDiary(error.ToString());
            }
        }

        /* return */
        return subscript;
    }

    /// <summary>
    /// Combines the first two overloads. It appends every row for mac to the list, returns the
    /// number appended, and sets subscript to the position among those rows of the row whose
    /// date_time equals find_time.
    /// </summary>
    public int queryPOE_TablexData(string mac, string sort, ref List<POE_Class> poe_struct_class_list, DateTime find_time, ref int subscript) {
        int count = 0;
        POE_Class poe_struct_class = null;
        // subscript is reset before the connection checks, so every early return leaves it at -1
        // and callers never see a value left over from an earlier call.
        subscript = -1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        switch (sort) {
            case "ASC":
            case "DESC": break;

            default: return count;
        }

        /* query database */
        if (mac != null) {
            string cmd = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i) {
                cmd += ", channel_name_" + i;
                cmd += ", channel_signed_" + i;
                cmd += ", channel_display_" + i;
                cmd += ", channel_class_" + i;
                cmd += ", channel_priority_" + i;
                cmd += ", channel_enable_" + i;
                cmd += ", channel_excontrol_" + i;
                cmd += ", channel_voltage_" + i;
                cmd += ", channel_current_" + i;
                cmd += ", channel_power_" + i;
                cmd += ", channel_fai_" + i;
                cmd += ", channel_output_" + i;
            }
            cmd += ", group_name from poe_table where mac = @MAC order by date_time " + sort;
            MySqlCommand SqlCmd = new MySqlCommand(cmd, DatabaseConnection);
            SqlCmd.Parameters.AddWithValue("@MAC", mac);

            try {
                using (MySqlDataReader reader = SqlCmd.ExecuteReader()) {
                while (reader.Read()) {
                    poe_struct_class = new POE_Class();
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    for (int j = 0; j < 32; ++j) {
                        poe_struct_class.ChannelName[j] = reader.GetString(10 + (j * 12));
                        poe_struct_class.ChannelSigned[j] = reader.GetString(11 + (j * 12));
                        poe_struct_class.ChannelDisplay[j] = reader.GetString(12 + (j * 12));
                        poe_struct_class.ChannelClass[j] = reader.GetString(13 + (j * 12));
                        poe_struct_class.ChannelPriority[j] = reader.GetString(14 + (j * 12));
                        poe_struct_class.ChannelEnable[j] = reader.GetString(15 + (j * 12));
                        poe_struct_class.ChannelExcontrol[j] = reader.GetString(16 + (j * 12));
                        poe_struct_class.ChannelVoltage[j] = reader.GetString(17 + (j * 12));
                        poe_struct_class.ChannelCurrent[j] = reader.GetString(18 + (j * 12));
                        poe_struct_class.ChannelPower[j] = reader.GetString(19 + (j * 12));
                        poe_struct_class.ChannelFAI[j] = reader.GetString(20 + (j * 12));
                        poe_struct_class.ChannelOutput[j] = reader.GetString(21 + (j * 12));
                    }
                    if (!reader.IsDBNull(394)) {
                        poe_struct_class.GroupName = reader.GetString(394);
                    }

                    /* find */
                    if (find_time == poe_struct_class.DateTime) {
                        subscript = count;
                    }

                    poe_struct_class_list.Add(poe_struct_class);
                    ++count;
                }
                reader.Close();
                }
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    /// <summary>
    /// Fills the caller's POE_Class with the row that matches both mac and datatime. It returns 1
    /// when a row is found, and 0 when none matches, on any early return, or on a database error.
    /// The object must be non-null, and its fields are left untouched when nothing matches. There
    /// is no sort check because this query has no order by.
    /// </summary>
    public int queryPOE_TablexData(string mac, DateTime datatime, ref POE_Class poe_struct_class) {
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (mac != null) {
            string cmd = "select mac, date_time, status, firmware_version, mcu_version, battery_status, battery_voltage, ac_status, model, total_power";
            for (int i = 0; i < 32; ++i) {
                cmd += ", channel_name_" + i;
                cmd += ", channel_signed_" + i;
                cmd += ", channel_display_" + i;
                cmd += ", channel_class_" + i;
                cmd += ", channel_priority_" + i;
                cmd += ", channel_enable_" + i;
                cmd += ", channel_excontrol_" + i;
                cmd += ", channel_voltage_" + i;
                cmd += ", channel_current_" + i;
                cmd += ", channel_power_" + i;
                cmd += ", channel_fai_" + i;
                cmd += ", channel_output_" + i;
            }
            cmd += ", group_name from poe_table where mac = @MAC and date_time = @DateTime";
            MySqlCommand SqlCmd = new MySqlCommand(cmd, DatabaseConnection);
            SqlCmd.Parameters.AddWithValue("@MAC", mac);
            // The time is sent as text in whole seconds, so any fraction of a second in datatime
            // is dropped before the server compares; for example, 10:05:07.400 is sent as
            // 10:05:07.
            SqlCmd.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            try {
                using (MySqlDataReader reader = SqlCmd.ExecuteReader()) {
                // Only the first row is read; if several rows share mac and date_time, the one
                // returned depends on the order the server sends them, since no order is
                // requested.
                if (reader.Read()) {
                    poe_struct_class.MAC_Address = reader.GetString(0);
                    reader.GetDateTime(1);
                    poe_struct_class.DateTime = reader.GetDateTime(1);
                    poe_struct_class.Status = reader.GetString(2);
                    poe_struct_class.FirmwareVersion = reader.GetString(3);
                    poe_struct_class.MCU_Version = reader.GetString(4);
                    poe_struct_class.BatteryStatus = reader.GetString(5);
                    poe_struct_class.BatteryVoltage = reader.GetString(6);
                    poe_struct_class.AC_Status = reader.GetString(7);
                    poe_struct_class.Model = reader.GetString(8);
                    poe_struct_class.TotalPower = reader.GetString(9);
                    for (int j = 0; j < 32; ++j) {
                        poe_struct_class.ChannelName[j] = reader.GetString(10 + (j * 12));
                        poe_struct_class.ChannelSigned[j] = reader.GetString(11 + (j * 12));
                        poe_struct_class.ChannelDisplay[j] = reader.GetString(12 + (j * 12));
                        poe_struct_class.ChannelClass[j] = reader.GetString(13 + (j * 12));
                        poe_struct_class.ChannelPriority[j] = reader.GetString(14 + (j * 12));
                        poe_struct_class.ChannelEnable[j] = reader.GetString(15 + (j * 12));
                        poe_struct_class.ChannelExcontrol[j] = reader.GetString(16 + (j * 12));
                        poe_struct_class.ChannelVoltage[j] = reader.GetString(17 + (j * 12));
                        poe_struct_class.ChannelCurrent[j] = reader.GetString(18 + (j * 12));
                        poe_struct_class.ChannelPower[j] = reader.GetString(19 + (j * 12));
                        poe_struct_class.ChannelFAI[j] = reader.GetString(20 + (j * 12));
                        poe_struct_class.ChannelOutput[j] = reader.GetString(21 + (j * 12));
                    }
                    // A NULL group_name leaves the caller's previous GroupName in place, because
                    // only non-NULL values are written.
                    if (!reader.IsDBNull(394)) {
                        poe_struct_class.GroupName = reader.GetString(394);
                    }
                    ++count;
                }
                reader.Close();
                }
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    /* group_manage_table */
    public byte createGroupManageTable() {
        // Returns 1 when there is no open connection, 2 when the CREATE fails (including when the
        // table already exists), and otherwise the ExecuteNonQuery result cast to byte. The
        // primary key (id, user) lets each id appear once per user, and name holds at most 10
        // characters.
        byte status = 1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return status;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return status;
            }
        }

        /* query database */
        MySqlCommand SqlCmd = new MySqlCommand("create table group_manage_table(id int, name varchar(10), description varchar(64), user varchar(64), primary key(id, user))", DatabaseConnection);

        try {
            status = (byte)SqlCmd.ExecuteNonQuery();
        }

        /* error exception */
        catch (MySqlException error) {
            printfDatabaseErrorDiary(error.ToString());
            status = 2;
        }
        return status;
    }

    public byte truncateGroupManageTable() {
        // Removes all rows of group_manage_table. Like createGroupManageTable, it returns 1 with
        // no open connection, 2 on a database error, and otherwise the ExecuteNonQuery result cast
        // to byte.
        byte status = 1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return status;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return status;
            }
        }

        /* query database */
        MySqlCommand SqlCmd = new MySqlCommand("truncate table group_manage_table", DatabaseConnection);

        try {
            status = (byte)SqlCmd.ExecuteNonQuery();
        }

        /* error exception */
        catch (MySqlException error) {
            printfDatabaseErrorDiary(error.ToString());
            status = 2;
        }
        return status;
    }

    public byte isGroupManageTable() {
        // Returns 0 when group_manage_table is found, 1 when it is not found or no connection is
        // open, and 2 on a database error.
        byte status = 1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return status;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return status;
            }
        }

        /* query database */
        MySqlCommand SqlCmd = new MySqlCommand("show tables like 'group_manage_table'", DatabaseConnection);

        try {
            MySqlDataReader reader = SqlCmd.ExecuteReader();
            if (reader.Read()) {
                if (!reader.IsDBNull(0)) {
                    // In a LIKE pattern the underscore matches any single character, so the name
                    // must also match exactly before status is set to 0.
                    if (reader.GetString(0) == "group_manage_table")
                        status = 0;
                }
            }
            reader.Close();
        }

        /* error exception */
        catch (MySqlException error) {
            printfDatabaseErrorDiary(error.ToString());
            status = 2;
        }
        return status;
    }

    public byte addGroupManage(GroupManageClass datas) {
        // Inserts one row built from datas. It returns 0 when exactly one row was inserted, 2 for
        // any other affected count, 3 on a MySqlException such as a duplicate (id, user) pair, and
        // 1 when datas is null or no connection is open. These codes differ from those of the
        // create and truncate methods.
        byte status = 1;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return status;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return status;
            }
        }

        /* query database */
        if (datas != null) {
            MySqlCommand SqlCmd = new MySqlCommand("insert into group_manage_table (id, name, description, user) value(@ID,@Name,@Description,@User)", DatabaseConnection);
            // Each parameter is typed and sized to match the columns in createGroupManageTable: id
            // is int, name is varchar(10), and description and user are varchar(64).
            SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
            SqlCmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
            SqlCmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
            SqlCmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;

            try {
                if (SqlCmd.ExecuteNonQuery() == 1) {
                    status = 0;
                }
                else {
                    status = 2;
                }
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                status = 3;
            }
        }

        /* return */
        return status;
    }

    public int deleteGroupManage(int id) {
        // Deletes every row with this id for all users, since id alone is not the key, and returns
        // the number of rows removed. 0 also stands for no connection or a database error.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        MySqlCommand SqlCmd = new MySqlCommand("delete from group_manage_table where id = @ID", DatabaseConnection);
        SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;

        try {
            count = SqlCmd.ExecuteNonQuery();
        }

        /* error exception */
        catch (MySqlException error) {
            printfDatabaseErrorDiary(error.ToString());
            count = 0;
        }
        return count;
    }

    public int deleteGroupManage(string name) {
        // Deletes every row with the given name for all users and returns the number removed. An
        // empty name returns 0 without a query.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (name != "") {
            MySqlCommand SqlCmd = new MySqlCommand("delete from group_manage_table where name = @Name", DatabaseConnection);
            SqlCmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = name;

            try {
                count = SqlCmd.ExecuteNonQuery();
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    public int deleteGroupManage(int id, string user) {
        // Matches the full primary key (id, user), so at most one row is removed. An empty user
        // returns 0 without a query.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (user != "") {
            MySqlCommand SqlCmd = new MySqlCommand("delete from group_manage_table where id = @ID and user = @User", DatabaseConnection);
            SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = id;
            SqlCmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = user;

            try {
                count = SqlCmd.ExecuteNonQuery();
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    public int modifyGroupManage(int id, GroupManageClass datas) {
        // Rewrites all four columns of every row whose current id equals the id argument and
        // returns the number of rows the server reports as affected. It returns 0 for null datas,
        // no connection, or a database error.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (datas != null) {
            try {
                // Two id parameters let the key change: @ID0 selects rows by their current id and
                // @ID supplies the new one, so id 3 with datas.ID 7 moves the row from 3 to 7.
                // Because only id is matched, if two users share an id, setting both rows to one
                // user repeats an (id, user) pair, and the method returns 0 after the
                // MySqlException.
                MySqlCommand SqlCmd = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0", DatabaseConnection);
                SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
                SqlCmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
                SqlCmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
                SqlCmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
                SqlCmd.Parameters.Add("@ID0", MySqlDbType.Int32).Value = id;

                count = SqlCmd.ExecuteNonQuery();
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    public int modifyGroupManage(string name, GroupManageClass datas) {
        // Works like the id overload but selects rows by their current name through @Name0 and
        // changes every user's row with that name. An empty name returns 0 without a query.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (name != "" && datas != null) {
            try {
                MySqlCommand SqlCmd = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where name = @Name0", DatabaseConnection);
                SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
                SqlCmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
                SqlCmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
                SqlCmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
                SqlCmd.Parameters.Add("@Name0", MySqlDbType.VarChar, 10).Value = name;

                count = SqlCmd.ExecuteNonQuery();
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    public int modifyGroupManage(int id, string user, GroupManageClass datas) {
        // Selects the row by its full primary key through @ID0 and @User0, so at most one row is
        // rewritten. Unlike the matching delete overload, user is not checked for an empty string.
        int count = 0;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        if (datas != null) {
            try {
                MySqlCommand SqlCmd = new MySqlCommand("update group_manage_table set id = @ID, name = @Name, description = @Description, user = @User where id = @ID0 and user = @User0", DatabaseConnection);
                SqlCmd.Parameters.Add("@ID", MySqlDbType.Int32).Value = datas.ID;
                SqlCmd.Parameters.Add("@Name", MySqlDbType.VarChar, 10).Value = datas.Name;
                SqlCmd.Parameters.Add("@Description", MySqlDbType.VarChar, 64).Value = datas.Description;
                SqlCmd.Parameters.Add("@User", MySqlDbType.VarChar, 64).Value = datas.User;
                SqlCmd.Parameters.Add("@ID0", MySqlDbType.Int32).Value = id;
                SqlCmd.Parameters.Add("@User0", MySqlDbType.VarChar, 64).Value = user;

                count = SqlCmd.ExecuteNonQuery();
            }

            /* error exception */
            catch (MySqlException error) {
                printfDatabaseErrorDiary(error.ToString());
                count = 0;
            }
        }

        /* return */
        return count;
    }

    public int queryGroupManage(ref List<GroupManageClass> datas_list) {
        // Appends every group_manage_table row to the caller's non-null list and returns how many
        // were appended. No order by is used, so the rows come in whatever order the server
        // returns them.
        int count = 0;
        GroupManageClass datas = null;

        /* check datebase connect */
        if (DatabaseConnection == null) {
            return count;
        }

        else {
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed) {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return count;
            }
        }

        /* query database */
        MySqlCommand SqlCmd = new MySqlCommand("select id, name, description, user from group_manage_table", DatabaseConnection);

        try {
            using (MySqlDataReader reader = SqlCmd.ExecuteReader()) {
            while (reader.Read()) {
                datas = new GroupManageClass();

                datas.ID = reader.GetInt32(0);
                datas.Name = reader.GetString(1);
                datas.Description = reader.GetString(2);

                // User is the only column tested for NULL; id, name and description are read
                // directly, and a NULL in them is not handled here.
                if (!reader.IsDBNull(3)) {
                    datas.User = reader.GetString(3);
                }

                datas_list.Add(datas);
                ++count;
            }
            reader.Close();
            }
        }

        /* error exception */
        catch (MySqlException error) {
            printfDatabaseErrorDiary(error.ToString());
            // On a database error count is reset to 0, the same failure value returned when there
            // is no connection.
            count = 0;
        }

        /* return */
        return count;
    }
}

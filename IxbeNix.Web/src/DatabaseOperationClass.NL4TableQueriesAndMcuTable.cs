/*
 * Reads and writes device rows in nl4_table and creates, checks, fills and trims mcu_table, all
 * through MySQL commands on the shared DatabaseConnection field. Every method starts with the same
 * guard: a null connection returns the method's default code, and a Closed connection is closed,
 * set to null and also returns the default, so later calls stop at the null check until
 * DatabaseConnection is assigned again. The NL4 readers share one 22-column select and copy each
 * row into an NL4StructClass by column position. Writers bind string fields as parameters and put
 * numbers and seconds-precision timestamps straight into the SQL text. A MySqlException is logged
 * through printfDatabaseErrorDiary and turned into a return code.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

public partial class DatabaseOperationClass
{
    public int modifyNL4Data(string mac, NL4StructClass new_nl4_struct_data)
    {
        int result = 0;

        // A null connection means nothing is attempted; the caller only gets 0 and cannot tell
        // this apart from an update that matched no row.
        if (DatabaseConnection == null) return result;

        // Closing and then nulling a connection that is already closed leaves the shared field
        // null, so every later method in this class returns at its first check.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // Both the key and the data are required; with either one null the method skips SQL and
        // returns 0.
        if (mac != null && new_nl4_struct_data != null)
        {
            //寫入sql指令
            MySqlCommand sql = new MySqlCommand("update nl4_table set vpn_ip = @vpn_ip, wan_ip = @wan_ip" +
            ", mac = @new_mac, port = "+new_nl4_struct_data.Port+
            ", http_status = "+new_nl4_struct_data.HttpStatus+ ", ipv4 = @ipv4, client_id = @client_id, site_id = @site_id" +
            ", status = "+new_nl4_struct_data.Status+ ", fai = "+new_nl4_struct_data.FAI+", nl4_version = @nl4_version, nl4_connect_status = @nl4_connect_status" +
            ", hash_key = @hash_key, https_port = "+new_nl4_struct_data.S_Port+ ", execution_status = "+new_nl4_struct_data.NL4ExecutionStatus+
            ", connect_time = '"+ new_nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss") + "', offline_time = '"+ new_nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss") + "', flash_state = "+ new_nl4_struct_data.FlashState +
            ", device_state = " + new_nl4_struct_data.DeviceExpirationState + ", device_type = " + new_nl4_struct_data.DeviceType + ", group_name = @group_name, iframe = " + new_nl4_struct_data.Iframe + " where mac = @mac", DatabaseConnection);
            // String fields are bound with null replaced by an empty string, so a null in the
            // struct writes an empty string to the column, never SQL NULL. Port, HttpStatus,
            // Status, FAI, S_Port, NL4ExecutionStatus, FlashState, DeviceExpirationState,
            // DeviceType and Iframe are written into the command text as their string form, and
            // ConnectTime and OfflineTime are formatted to whole seconds, e.g. 2:05:07.900 PM
            // becomes 14:05:07.
            sql.Parameters.AddWithValue("@vpn_ip", new_nl4_struct_data.VPN_Address ?? "");
            sql.Parameters.AddWithValue("@wan_ip", new_nl4_struct_data.WAN_Address ?? "");
            sql.Parameters.AddWithValue("@new_mac", new_nl4_struct_data.MAC_Address ?? "");
            sql.Parameters.AddWithValue("@ipv4", new_nl4_struct_data.IPv4 ?? "");
            sql.Parameters.AddWithValue("@client_id", new_nl4_struct_data.ClientId ?? "");
            sql.Parameters.AddWithValue("@site_id", new_nl4_struct_data.SiteId ?? "");
            sql.Parameters.AddWithValue("@nl4_version", new_nl4_struct_data.NL4Verision ?? "");
            sql.Parameters.AddWithValue("@nl4_connect_status", new_nl4_struct_data.NL4ConnectStatus ?? "");
            sql.Parameters.AddWithValue("@hash_key", new_nl4_struct_data.HashKey ?? "");
            sql.Parameters.AddWithValue("@group_name", new_nl4_struct_data.GroupName ?? "");
            // @mac is the lookup key from the argument, kept apart from @new_mac, the value stored
            // in the mac column.
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                // ExecuteNonQuery returns the row count MySQL reports for the update; with mac as
                // the match key this is usually 0 or 1.
                result = sql.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());

                // Any MySQL failure is logged and reported as 0, the same value as "no row
                // matched".
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Has the same parameters as the other modifyNL4Data but in reverse order, and builds a nearly
    /// identical update. Its column list has no flash_state, so this overload leaves that column
    /// unchanged while writing every other field. Return values and null handling are the same: the
    /// affected-row count, or 0 on no connection, a null argument or a MySQL error.
    /// </summary>
    public int modifyNL4Data(NL4StructClass new_nl4_struct_data, string mac)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // The null checks and the empty-string replacement for string fields work as in the other
        // overload, so a null string field still overwrites the column with an empty string.
        if (mac != null && new_nl4_struct_data != null)
        {
            //寫入sql指令
            MySqlCommand sql = new MySqlCommand("update nl4_table set vpn_ip = @vpn_ip, wan_ip = @wan_ip" +
            ", mac = @new_mac, port = " + new_nl4_struct_data.Port +
            ", http_status = " + new_nl4_struct_data.HttpStatus + ", ipv4 = @ipv4, client_id = @client_id, site_id = @site_id" +
            ", status = " + new_nl4_struct_data.Status + ", fai = " + new_nl4_struct_data.FAI + ", nl4_version = @nl4_version, nl4_connect_status = @nl4_connect_status" +
            ", hash_key = @hash_key, https_port = " + new_nl4_struct_data.S_Port + ", execution_status = " + new_nl4_struct_data.NL4ExecutionStatus +
            ", connect_time = '" + new_nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss") + "', offline_time = '" + new_nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss") +
            "', device_state = " + new_nl4_struct_data.DeviceExpirationState + ", device_type = " + new_nl4_struct_data.DeviceType + ", group_name = @group_name, iframe = " + new_nl4_struct_data.Iframe + " where mac = @mac", DatabaseConnection);
            sql.Parameters.AddWithValue("@vpn_ip", new_nl4_struct_data.VPN_Address ?? "");
            sql.Parameters.AddWithValue("@wan_ip", new_nl4_struct_data.WAN_Address ?? "");
            sql.Parameters.AddWithValue("@new_mac", new_nl4_struct_data.MAC_Address ?? "");
            sql.Parameters.AddWithValue("@ipv4", new_nl4_struct_data.IPv4 ?? "");
            sql.Parameters.AddWithValue("@client_id", new_nl4_struct_data.ClientId ?? "");
            sql.Parameters.AddWithValue("@site_id", new_nl4_struct_data.SiteId ?? "");
            sql.Parameters.AddWithValue("@nl4_version", new_nl4_struct_data.NL4Verision ?? "");
            sql.Parameters.AddWithValue("@nl4_connect_status", new_nl4_struct_data.NL4ConnectStatus ?? "");
            sql.Parameters.AddWithValue("@hash_key", new_nl4_struct_data.HashKey ?? "");
            sql.Parameters.AddWithValue("@group_name", new_nl4_struct_data.GroupName ?? "");
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = sql.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());

                result = 0;
            }
        }

        return result;

    }

    /// <summary>
    /// Looks up one device by mac and copies the columns into the object the caller passed in,
    /// which must not be null; no new object is created. The result is the number of matching rows
    /// read. If several rows share the mac, each one overwrites the same object in turn, so the
    /// last row wins and the result is more than 1.
    /// </summary>
    public int queryNL4Data(string mac, ref NL4StructClass nl4_struct_data)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // A null mac or a null target object means nothing is queried and 0 is returned, with the
        // object untouched.
        if (mac != null && nl4_struct_data != null)
        {
            MySqlCommand sql = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table where mac = @mac", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                // The using block disposes the reader even when a read throws, so the command's
                // connection is freed for the next query on the shared connection.
                using (MySql.Data.MySqlClient.MySqlDataReader data = sql.ExecuteReader())
                {
                while (data.Read())
                {
                    // Columns 0 to 12 are read with no DBNull check, so the table must hold
                    // non-NULL values there. The catch below handles only MySqlException, so a
                    // NULL in one of these columns ends the call with an exception rather than a
                    // return code.
                    nl4_struct_data.VPN_Address = data.GetString(0);
                    nl4_struct_data.WAN_Address = data.GetString(1);
                    nl4_struct_data.MAC_Address = data.GetString(2);
                    // Casting the boxed value straight to int only works when the provider returns
                    // these columns as 32-bit integers; another integer width would throw an
                    // InvalidCastException instead of converting.
                    nl4_struct_data.Port = (int)data.GetValue(3);
                    nl4_struct_data.HttpStatus = (int)data.GetValue(4);
                    nl4_struct_data.IPv4 = data.GetString(5);
                    nl4_struct_data.ClientId = data.GetString(6);
                    nl4_struct_data.SiteId = data.GetString(7);
                    nl4_struct_data.Status = (int)data.GetValue(8);
                    nl4_struct_data.FAI = (int)data.GetValue(9);
                    nl4_struct_data.NL4Verision = data.GetString(10);
                    nl4_struct_data.NL4ConnectStatus = data.GetString(11);
                    nl4_struct_data.HashKey = data.GetString(12);

                    // From column 13 on, each field is assigned only when the column is not NULL.
                    // Otherwise the field keeps whatever value the caller's object already held,
                    // so a reused object can carry stale values from an earlier row.
                    if (!data.IsDBNull(13))
                        nl4_struct_data.S_Port = (int)data.GetValue(13);

                    if (!data.IsDBNull(14))
                        nl4_struct_data.NL4ExecutionStatus = (int)data.GetValue(14);

                    if (!data.IsDBNull(15))
                    {
                        data.GetDateTime(15);
                        nl4_struct_data.ConnectTime = data.GetDateTime(15);
                    }
                    if (!data.IsDBNull(16))
                    {
                        data.GetDateTime(16);
                        nl4_struct_data.OfflineTime = data.GetDateTime(16);
                    }
                    // FlashState, DeviceType and Iframe are read with GetByte, so these columns
                    // have to fit in one byte.
                    if (!data.IsDBNull(17))
                        nl4_struct_data.FlashState = data.GetByte(17);
                    if (!data.IsDBNull(18))
                        nl4_struct_data.DeviceExpirationState = (int)data.GetValue(18);
                    if (!data.IsDBNull(19))
                        nl4_struct_data.DeviceType = data.GetByte(19);

                    if (!data.IsDBNull(20))
                        nl4_struct_data.GroupName = data.GetString(20);

                    if (!data.IsDBNull(21))
                        nl4_struct_data.Iframe = data.GetByte(21);

                    // The counter goes up once per returned row; with no match the loop never runs
                    // and the method returns 0.
                    result++;
                }

                data.Close();
                }
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                // On an error the count is reset to 0, but fields copied before the error stay in
                // the caller's object.
                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Reads every row of nl4_table, creating a new NL4StructClass for each and appending it to the
    /// caller's list. The list is not cleared first, so results add to existing entries. The return
    /// value counts only the rows added in this call, and a null list means no query and a return
    /// of 0.
    /// </summary>
    public int queryNL4Data(ref List<NL4StructClass> nl4_struct_list)
    {
        int result = 0;

        NL4StructClass nl4_struct_data = null;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        if (nl4_struct_list != null)
        {
            MySqlCommand sql = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name, iframe from nl4_table", DatabaseConnection);

            try
            {
                using (MySql.Data.MySqlClient.MySqlDataReader data = sql.ExecuteReader())
                {
                // The HasRows check always passes inside this loop, because Read has just returned
                // true for a row.
                while (data.Read())
                {
                    if(data.HasRows)
                    {
                        nl4_struct_data = new NL4StructClass();

                        nl4_struct_data.VPN_Address = data.GetString(0);
                        nl4_struct_data.WAN_Address = data.GetString(1);
                        nl4_struct_data.MAC_Address = data.GetString(2);
                        nl4_struct_data.Port = (int)data.GetValue(3);
                        nl4_struct_data.HttpStatus = (int)data.GetValue(4);
                        nl4_struct_data.IPv4 = data.GetString(5);
                        nl4_struct_data.ClientId = data.GetString(6);
                        nl4_struct_data.SiteId = data.GetString(7);
                        nl4_struct_data.Status = (int)data.GetValue(8);
                        nl4_struct_data.FAI = (int)data.GetValue(9);
                        nl4_struct_data.NL4Verision = data.GetString(10);
                        nl4_struct_data.NL4ConnectStatus = data.GetString(11);
                        nl4_struct_data.HashKey = data.GetString(12);

                        if (!data.IsDBNull(13))
                            nl4_struct_data.S_Port = (int)data.GetValue(13);

                        if (!data.IsDBNull(14))
                            nl4_struct_data.NL4ExecutionStatus = (int)data.GetValue(14);

                        if (!data.IsDBNull(15))
                        {
                            data.GetDateTime(15);
                            nl4_struct_data.ConnectTime = data.GetDateTime(15);
                        }
                        if (!data.IsDBNull(16))
                        {
                            data.GetDateTime(16);
                            nl4_struct_data.OfflineTime = data.GetDateTime(16);
                        }
                        if (!data.IsDBNull(17))
                            nl4_struct_data.FlashState = data.GetByte(17);
                        if (!data.IsDBNull(18))
                            nl4_struct_data.DeviceExpirationState = (int)data.GetValue(18);

                        if (!data.IsDBNull(19))
                            nl4_struct_data.DeviceType = data.GetByte(19);

                        if (!data.IsDBNull(20))
                            nl4_struct_data.GroupName = data.GetString(20);

                        if (!data.IsDBNull(21))
                            nl4_struct_data.Iframe = data.GetByte(21);

                        // Each row gets a fresh object, so unlike the single-mac lookup no value
                        // carries over from one row to the next.
                        nl4_struct_list.Add(nl4_struct_data);

                        result++;
                    }
                }

                data.Close();
                }
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                // Returning 0 after an error does not undo additions: rows appended before the
                // failure stay in the list.
                result = 0;
            }
        }

        return result;
    }
    //查詢該群組的資料
    public int queryNL4Data(ref List<NL4StructClass> nl4_struct_list, string group_name)
    {
        // Does the same as the full-table read, but only for rows whose group_name equals the
        // argument exactly. A null group_name returns 0 without querying, while an empty string is
        // a valid filter for rows with an empty group name.
        int result = 0;

        NL4StructClass nl4_struct_data = null;

        if (DatabaseConnection == null) return result;
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        if (nl4_struct_list != null && group_name != null)
        {
            MySqlCommand sql = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table where group_name = @group_name",DatabaseConnection);
            // The group name is bound as a parameter, so its text is compared as a value and never
            // parsed as SQL.
            sql.Parameters.AddWithValue("@group_name", group_name);

            try
            {
                using (MySql.Data.MySqlClient.MySqlDataReader data = sql.ExecuteReader())
                {
                while (data.Read())
                {
                    if (data.HasRows)
                    {
                        nl4_struct_data = new NL4StructClass();

                        nl4_struct_data.VPN_Address = data.GetString(0);
                        nl4_struct_data.WAN_Address = data.GetString(1);
                        nl4_struct_data.MAC_Address = data.GetString(2);
                        nl4_struct_data.Port = (int)data.GetValue(3);
                        nl4_struct_data.HttpStatus = (int)data.GetValue(4);
                        nl4_struct_data.IPv4 = data.GetString(5);
                        nl4_struct_data.ClientId = data.GetString(6);
                        nl4_struct_data.SiteId = data.GetString(7);
                        nl4_struct_data.Status = (int)data.GetValue(8);
                        nl4_struct_data.FAI = (int)data.GetValue(9);
                        nl4_struct_data.NL4Verision = data.GetString(10);
                        nl4_struct_data.NL4ConnectStatus = data.GetString(11);
                        nl4_struct_data.HashKey = data.GetString(12);

                        if (!data.IsDBNull(13))
                            nl4_struct_data.S_Port = (int)data.GetValue(13);

                        if (!data.IsDBNull(14))
                            nl4_struct_data.NL4ExecutionStatus = (int)data.GetValue(14);

                        if (!data.IsDBNull(15))
                        {
                            data.GetDateTime(15);
                            nl4_struct_data.ConnectTime = data.GetDateTime(15);
                        }
                        if (!data.IsDBNull(16))
                        {
                            data.GetDateTime(16);
                            nl4_struct_data.OfflineTime = data.GetDateTime(16);
                        }
                        if (!data.IsDBNull(17))
                            nl4_struct_data.FlashState = data.GetByte(17);
                        if (!data.IsDBNull(18))
                            nl4_struct_data.DeviceExpirationState = (int)data.GetValue(18);

                        if (!data.IsDBNull(19))
                            nl4_struct_data.DeviceType = data.GetByte(19);

                        if (!data.IsDBNull(20))
                            nl4_struct_data.GroupName = data.GetString(20);

                        if (!data.IsDBNull(21))
                            nl4_struct_data.Iframe = data.GetByte(21);

                        // Matching rows are appended after whatever the caller's list already
                        // holds; the return value counts only the rows from this call.
                        nl4_struct_list.Add(nl4_struct_data);

                        result++;
                    }
                }

                data.Close();
                }
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 0;
            }
        }

        return result;
    }
    //排序
    public int queryNL4Data(string parameter, string sort, ref List<NL4StructClass> nl4_struct_list)
    {
        // Reads every row ordered by one column and direction and appends them to the caller's
        // list. An unknown column or direction returns 0 before any SQL runs. For example,
        // ("site_id", "desc") produces "order by site_id desc".
        int result = 0;

        NL4StructClass nl4_struct_data = null;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // The column name is placed directly into the order by text, because a bound parameter
        // cannot name a column. This switch lets only these four names through; any other value,
        // including null, ends the call with 0.
        switch(parameter)
        {
            case "status":
            case "site_id":
            case "wan_ip":
            case "group_name":
                break;
            default:
                return result;
        }

        // The direction also goes into the SQL text as written, so only the exact lowercase
        // strings "asc" and "desc" are accepted; "ASC" or null returns 0.
        switch(sort)
        {
            case "asc":
            case "desc":
                break;
            default:
                return result;
        }

        // The list check comes after the validation, so a null list with valid sort arguments also
        // returns 0 without querying.
        if (nl4_struct_list != null)
        {
            MySqlCommand sql = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table order by "+parameter+" "+sort, DatabaseConnection);

            try
            {
                using (MySql.Data.MySqlClient.MySqlDataReader data = sql.ExecuteReader())
                {

                while (data.Read())
                {
                    if (data.HasRows)
                    {
                        nl4_struct_data = new NL4StructClass();

                        nl4_struct_data.VPN_Address = data.GetString(0);
                        nl4_struct_data.WAN_Address = data.GetString(1);
                        nl4_struct_data.MAC_Address = data.GetString(2);
                        nl4_struct_data.Port = (int)data.GetValue(3);
                        nl4_struct_data.HttpStatus = (int)data.GetValue(4);
                        nl4_struct_data.IPv4 = data.GetString(5);
                        nl4_struct_data.ClientId = data.GetString(6);
                        nl4_struct_data.SiteId = data.GetString(7);
                        nl4_struct_data.Status = (int)data.GetValue(8);
                        nl4_struct_data.FAI = (int)data.GetValue(9);
                        nl4_struct_data.NL4Verision = data.GetString(10);
                        nl4_struct_data.NL4ConnectStatus = data.GetString(11);
                        nl4_struct_data.HashKey = data.GetString(12);

                        if (!data.IsDBNull(13))
                            nl4_struct_data.S_Port = (int)data.GetValue(13);

                        if (!data.IsDBNull(14))
                            nl4_struct_data.NL4ExecutionStatus = (int)data.GetValue(14);

                        if (!data.IsDBNull(15))
                        {
                            data.GetDateTime(15);
                            nl4_struct_data.ConnectTime = data.GetDateTime(15);
                        }
                        if (!data.IsDBNull(16))
                        {
                            data.GetDateTime(16);
                            nl4_struct_data.OfflineTime = data.GetDateTime(16);
                        }
                        if (!data.IsDBNull(17))
                            nl4_struct_data.FlashState = data.GetByte(17);
                        if (!data.IsDBNull(18))
                            nl4_struct_data.DeviceExpirationState = (int)data.GetValue(18);

                        if (!data.IsDBNull(19))
                            nl4_struct_data.DeviceType = data.GetByte(19);

                        if (!data.IsDBNull(20))
                            nl4_struct_data.GroupName = data.GetString(20);

                        if (!data.IsDBNull(21))
                            nl4_struct_data.Iframe = data.GetByte(21);

                        // The sort order holds only among the rows from this call; entries already
                        // in the list stay ahead of them.
                        nl4_struct_list.Add(nl4_struct_data);

                        result++;

                    }
                }

                data.Close();
                }
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Creates mcu_table with the pair (mac, date_time) as its primary key, so each device can have
    /// at most one row per timestamp. It returns 1 when there is no usable connection and 2 when
    /// MySQL rejects the statement, for example because the table already exists.
    /// </summary>
    public byte createMicroControlUnitDataTable()
    {
        byte result = 1;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // Every reading column is varchar(50) except status at varchar(1000), and group_name is
        // limited to varchar(10); longer values passed by addMicroControlUnitData have to fit
        // these sizes.
        MySqlCommand sql = new MySqlCommand("create table mcu_table(mac varchar(50), date_time datetime, status varchar(1000), version varchar(50), enclosure_temperature varchar(50), external_temperature varchar(50), current_sense1 varchar(50), current_sense2 varchar(50), adc1_reading varchar(50), adc2_reading varchar(50), external_event varchar(50), control1 varchar(50), control2 varchar(50), system_version varchar(50), current_sense3 varchar(50), current_sense4 varchar(50), group_name varchar(10), primary key(mac, date_time))", DatabaseConnection);

        try
        {
            // The value is the row count from ExecuteNonQuery cast to byte; a create table
            // statement affects no rows, so success normally gives 0.
            result = (byte)sql.ExecuteNonQuery();
        }
        catch (MySqlException mysqlException)
        {
            printfDatabaseErrorDiary(mysqlException.ToString());

            result = 2;
        }

        return result;
    }

    /// <summary>
    /// Returns 0 when mcu_table exists, 1 when it does not or there is no usable connection, and 2
    /// on a MySQL error. Callers can use it to decide whether createMicroControlUnitDataTable is
    /// needed.
    /// </summary>
    public byte isMicroControlUnitDataTable()
    {
        byte result = 1;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // show tables like returns one row naming each matching table, or no rows; only the first
        // row is checked.
        MySqlCommand sql = new MySqlCommand("show tables like 'mcu_table'", DatabaseConnection);

        try
        {
            MySql.Data.MySqlClient.MySqlDataReader data = sql.ExecuteReader();

            if(data.Read())
            {
                if(!data.IsDBNull(0))
                {
                    // The name must equal "mcu_table" exactly. Because the like pattern's
                    // underscore matches any single character, a table with a similar name could
                    // also come back, and this comparison rejects it.
                    if (data.GetString(0) == "mcu_table")
                        result = 0;
                }
            }

            // The reader is closed by hand here and not by a using block, so an exception from
            // Read skips this line and leaves the closing to the reader's own cleanup.
            data.Close();
        }
        catch (MySqlException mysqlException)
        {
            printfDatabaseErrorDiary(mysqlException.ToString());

            result = 2;
        }

        return result;

    }

    /// <summary>
    /// Inserts one reading into mcu_table and returns 0 when exactly one row was written, 2 for any
    /// other row count, 3 on a MySQL error, and 1 when there is no usable connection or the
    /// argument is null.
    /// </summary>
    public byte addMicroControlUnitData(MicroControlUnitClass mcu_struct_data)
    {
        byte result = 1;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        if (mcu_struct_data != null)
        {
            // DateTime is put into the SQL text at seconds precision, so two readings for one mac
            // within the same second collide on the (mac, date_time) primary key, and the second
            // insert fails with code 3. MySQL accepts "value" as a synonym for "values".
            MySqlCommand sql = new MySqlCommand("insert into mcu_table (mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name) value(@mac,'" + mcu_struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss") + "',@status,@version," +
            "@enclosure_temperature,@external_temperature,@current_sense1,@current_sense2,@adc1_reading,@adc2_reading,@external_event,@control1,@control2,@system_version,@current_sense3,@current_sense4,@group_name)", DatabaseConnection);
            // Concatenating with "" turns each property into a string, with null becoming an empty
            // string, so every reading column is stored as text and never as SQL NULL.
            sql.Parameters.AddWithValue("@mac", mcu_struct_data.MAC_Address + "");
            sql.Parameters.AddWithValue("@status", mcu_struct_data.Status + "");
            sql.Parameters.AddWithValue("@version", mcu_struct_data.Version + "");
            sql.Parameters.AddWithValue("@enclosure_temperature", mcu_struct_data.EnclosureTemperature + "");
            sql.Parameters.AddWithValue("@external_temperature", mcu_struct_data.ExternalTemperature + "");
            sql.Parameters.AddWithValue("@current_sense1", mcu_struct_data.CurrentSense1 + "");
            sql.Parameters.AddWithValue("@current_sense2", mcu_struct_data.CurrentSense2 + "");
            sql.Parameters.AddWithValue("@adc1_reading", mcu_struct_data.ADC1Reading + "");
            sql.Parameters.AddWithValue("@adc2_reading", mcu_struct_data.ADC2Reading + "");
            sql.Parameters.AddWithValue("@external_event", mcu_struct_data.ExternalEvent + "");
            sql.Parameters.AddWithValue("@control1", mcu_struct_data.Control1 + "");
            sql.Parameters.AddWithValue("@control2", mcu_struct_data.Control2 + "");
            sql.Parameters.AddWithValue("@system_version", mcu_struct_data.SystemVersion + "");
            sql.Parameters.AddWithValue("@current_sense3", mcu_struct_data.CurrentSense3 + "");
            sql.Parameters.AddWithValue("@current_sense4", mcu_struct_data.CurrentSense4 + "");
            sql.Parameters.AddWithValue("@group_name", mcu_struct_data.GroupName + "");

            try
            {
                // A successful single-row insert reports exactly 1, which maps to 0; any other
                // count maps to 2.
                if (sql.ExecuteNonQuery() == 1)
                    result = 0;
                else
                    result = 2;
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 3;
            }
        }

        return result;
    }

    /// <summary>
    /// Inserts a reading while keeping a mac near a row limit. It first fetches up to twice the
    /// limit of that mac's records, deletes enough of the first entries so that one more row stays
    /// within the limit, then calls the plain insert and returns its code. The results of the
    /// deletes are not checked.
    /// </summary>
    public byte addMicroControlUnitData(string restrict_mac, uint restrict_number, MicroControlUnitClass mcu_struct_data)
    {
        byte result = 1;

        // The buffer holds twice the limit and every slot gets an empty object before it is handed
        // to queryMicroControlUnitData by reference.
        MicroControlUnitClass[] mcu_struct = new MicroControlUnitClass[restrict_number * 2];

        for (int i = 0; i < restrict_number * 2; i++)
            mcu_struct[i] = new MicroControlUnitClass();

        // The returned count decides how many entries from the front of the buffer are deleted; it
        // is cast to uint for the comparisons below.
        uint temp_num = (uint)queryMicroControlUnitData(restrict_mac, ref mcu_struct);

        // The temp_num > 0 check matters when restrict_number is 0: the buffer is then empty, the
        // count is 0, and without the check the formula would give 1 and index slot 0 of an empty
        // array.
        if (temp_num >= restrict_number && temp_num > 0)
        {
            // The formula removes just enough rows to leave room for one more. With a limit of 10,
            // a count of 10 deletes 1 entry and a count of 12 deletes 3; in both cases the insert
            // below brings the mac back to 10 rows.
            temp_num = (temp_num - restrict_number) + 1;

            for (int i = 0; i < temp_num; i++)
                deleteMicroControlUnitData(mcu_struct[i].MAC_Address, mcu_struct[i].DateTime);
        }

        // The insert runs whether or not any delete succeeded, so its code is the only result the
        // caller gets.
        result = addMicroControlUnitData(mcu_struct_data);

        return result;

    }

    /// <summary>
    /// Deletes every mcu_table row for one mac and returns the number removed. It returns 0 for a
    /// null or empty mac, no usable connection, or a MySQL error.
    /// </summary>
    public int deleteMicroControlUnitData(string mac)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        // An empty mac is rejected here as well as null, so a blank value can never delete rows
        // stored with an empty mac.
        if (mac != null && mac != "")
        {
            MySqlCommand sql = new MySqlCommand("delete from mcu_table where mac = @mac", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = sql.ExecuteNonQuery();
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 0;
            }
        }

        return result;

    }

    /// <summary>
    /// Deletes the single reading whose mac and date_time match exactly, which is one row at most
    /// under the table's primary key. The time is compared at whole seconds, the same precision the
    /// insert uses, so a DateTime that went through addMicroControlUnitData matches its stored row.
    /// </summary>
    public int deleteMicroControlUnitData(string mac, DateTime datatime)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        if (mac != null && mac != "")
        {
            // The timestamp is put into the SQL text as a formatted literal, while mac is bound as
            // a parameter.
            MySqlCommand sql = new MySqlCommand("delete from mcu_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = sql.ExecuteNonQuery();
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 0;
            }
        }

        return result;
    }

    /// <summary>
    /// Has the same parameter types as the exact-match delete but in reverse order, and deletes
    /// every reading for the mac that is strictly older than the given time. Swapping the argument
    /// order therefore changes an exact delete into a range delete. It returns the number of rows
    /// removed, or 0 for a null or empty mac, no usable connection, or a MySQL error.
    /// </summary>
    public int deleteMicroControlUnitData(DateTime datatime, string mac)
    {
        int result = 0;

        if (DatabaseConnection == null) return result;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();

            DatabaseConnection = null;

            return result;
        }

        if (mac != null && mac != "")
        {

            // The comparison is strict, so a reading stamped exactly at the given second is kept.
            // For example, a cutoff of 10:00:00 removes a reading from 09:59:59 and keeps one from
            // 10:00:00.
            MySqlCommand sql = new MySqlCommand("delete from mcu_table where date_time < '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' and mac = @mac", DatabaseConnection);
            sql.Parameters.AddWithValue("@mac", mac);

            try
            {
                result = sql.ExecuteNonQuery();
            }
            catch (MySqlException mysqlException)
            {
                printfDatabaseErrorDiary(mysqlException.ToString());

                result = 0;
            }
        }

        return result;
    }

}

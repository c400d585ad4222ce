/*
 * Reads and writes two groups of MySQL tables over the shared DatabaseConnection: one ldap_table
 * of server settings, and numbered per-table device logs named sd16_N_table, where each row holds
 * 8 fixed text fields plus six banks of 16 channel values. Every public method first checks the
 * connection. If it is null, the method returns its failure value. If it is closed, the method
 * closes it, clears the field and returns. LDAP rows are keyed by server_name. Device rows are
 * keyed by mac plus a timestamp rounded to whole seconds, and a capped insert uses the
 * ascending-time query and the exact-key delete to drop a device's oldest rows before adding a new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MySql.Data.MySqlClient;

// Database클래스 디비에 연결하고 데이터를 읽고 쓸 수 있도록 지원하는 함수구현
public partial class DatabaseOperationClass
{
    /// <summary>
    /// Deletes every ldap_table row whose server_name equals the argument and returns how many rows
    /// were removed. It returns 0 when there is no connection, when the name is empty, or when
    /// MySQL throws; the exception text goes to printfDatabaseErrorDiary.
    /// </summary>
    public int deleteLDAP(string server_name)
    {
        int delete_num = 0;

        if (DatabaseConnection == null)
        {
            return delete_num;
        }

        // A connection object that exists but reports Closed is closed again and dropped, so later
        // calls on this instance stop at the null check until the field is assigned again.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        // An empty name skips the command entirely, so the method can never issue an unfiltered
        // delete from an empty string.
        if (server_name != "")
        {
            MySqlCommand delete_command = new MySqlCommand("delete from ldap_table where server_name = @ServerName", DatabaseConnection);

            // The value is bound as a typed VarChar(128) parameter rather than pasted into the SQL
            // text.
            delete_command.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = server_name;


            try
            {
                delete_num = delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                delete_num = 0;
            }
        }

        return delete_num;
    }

    /// <summary>
    /// Overwrites all six columns of the ldap_table row currently named server_name with the fields
    /// of datas and returns the affected row count. It returns 0 when there is no connection, when
    /// server_name is empty, when datas is null, when no row matches, or when MySQL throws.
    /// </summary>
    public int modifyLDAP(string server_name, LDAP_Class datas)
    {
        int update_num = 0;

        if (DatabaseConnection == null)
        {
            return update_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return update_num;
        }

        if (server_name != "" && datas != null)
        {
            MySqlCommand update_command;
            try
            {
                // Two name parameters are used because the row is located by the old name
                // (@ServerName0) while server_name is set to datas.ServerName. A caller can
                // therefore rename an entry, for example from "a" to "b", in one statement.
                update_command = new MySqlCommand("update ldap_table set server_name = @ServerName, port = @Port, dcdc = @DCDC, ou = @OU, auth = @Auth, tls = @TLS where server_name = @ServerName0", DatabaseConnection);

                update_command.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = datas.ServerName;
                // Port is stored and bound as text (VarChar 16), not as a number. Only TLS below
                // is bound as Int32.
                update_command.Parameters.Add("@Port", MySqlDbType.VarChar, 16).Value = datas.Port;
                update_command.Parameters.Add("@DCDC", MySqlDbType.VarChar, 128).Value = datas.DCDC;
                update_command.Parameters.Add("@OU", MySqlDbType.VarChar, 512).Value = datas.OU;
                update_command.Parameters.Add("@Auth", MySqlDbType.VarChar, 512).Value = datas.Auth;
                update_command.Parameters.Add("@TLS", MySqlDbType.Int32).Value = datas.TLS;
                update_command.Parameters.Add("@ServerName0", MySqlDbType.VarChar, 128).Value = server_name;

                update_num = update_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                update_num = 0;
            }
        }

        return update_num;
    }

    /// <summary>
    /// Appends one LDAP_Class per ldap_table row to the caller's list and returns the number
    /// appended. The list is not cleared first, so repeated calls accumulate entries. If MySQL
    /// throws partway, the rows already added stay in the list even though the method returns 0.
    /// </summary>
    public int queryLDAP(ref List<LDAP_Class> datas_list)
    {
        int select_num = 0;

        LDAP_Class datas = null;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return select_num;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return select_num;
        }

        MySqlCommand select_command = new MySqlCommand("select server_name, port, dcdc, ou, auth, tls from ldap_table", DatabaseConnection);

        MySqlDataReader firewall_event = null;
        try
        {
            firewall_event = select_command.ExecuteReader();
            // Column ordinals 0 to 5 follow the order of the select list above. Changing that list
            // means renumbering these Get calls.
            while (firewall_event.Read())
            {
                datas = new LDAP_Class();

                //서버명
                datas.ServerName = firewall_event.GetString(0);
                datas.Port = firewall_event.GetString(1);
                datas.DCDC = firewall_event.GetString(2);
                datas.OU = firewall_event.GetString(3);
                datas.Auth = firewall_event.GetString(4);
                datas.TLS = firewall_event.GetInt32(5);

                datas_list.Add(datas);

                select_num++;
            }
            firewall_event.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            select_num = 0;
        }
        finally
        {
            // The reader is closed again in finally so that an exception thrown while reading does
            // not leave it open on the shared connection. This matters because the connection is
            // reused by the next command.
            if (firewall_event != null)
            {
                firewall_event.Close();
            }
        }

        return select_num;
    }

    /// <summary>
    /// Copies the ldap_table row named server_name into the caller-supplied datas object and
    /// returns the number of matching rows. datas must already be non-null whenever a row matches,
    /// because its fields are assigned directly. With no match, datas is left untouched and 0 is
    /// returned.
    /// </summary>
    public int queryLDAP(string server_name, ref LDAP_Class datas)
    {
        int select_num = 0;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return select_num;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return select_num;
        }

        MySqlCommand select_command = new MySqlCommand("select server_name, port, dcdc, ou, auth, tls from ldap_table where server_name = @ServerName", DatabaseConnection);
        select_command.Parameters.Add("@ServerName", MySqlDbType.VarChar, 128).Value = server_name;

        try
        {
            MySqlDataReader filter_event = select_command.ExecuteReader();
            // If several rows share the name, each overwrites the previous one, so datas ends with
            // the last row read and the count is greater than 1.
            while (filter_event.Read())
            {
                //서버명
                datas.ServerName = filter_event.GetString(0);
                datas.Port = filter_event.GetString(1);
                datas.DCDC = filter_event.GetString(2);
                datas.OU = filter_event.GetString(3);
                datas.Auth = filter_event.GetString(4);
                datas.TLS = filter_event.GetInt32(5);

                select_num++;
            }
            filter_event.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            select_num = 0;
        }

        return select_num;
    }

    /// <summary>
    /// Issues CREATE TABLE for sd16_{table_num}_table. It returns 1 without a usable connection, 2
    /// when MySQL throws (for example when the table already exists), and otherwise the
    /// ExecuteNonQuery result cast to byte.
    /// </summary>
    public byte createSD16TablexDataTable(int table_num)
    {
        byte return_result = 1;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return return_result;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_result;
        }

        // The table number is concatenated into the name as an int, so only digits reach the
        // identifier. For example, table_num 3 gives sd16_3_table.
        String query = "create table sd16_" + table_num.ToString() + "_table(mac varchar(50), date_time datetime, version varchar(50), state varchar(128)";
        query += ", temperature varchar(16), humidity varchar(16), event1 varchar(16), event2 varchar(16)";

        //zone_description
        for (int i = 0; i < 16; i++)
        {
            query += ", zone_description_" + (i + 1).ToString() + " varchar(16)";
        }

        //voltage
        for (int i = 0; i < 16; i++)
        {
            query += ", voltage_" + (i + 1).ToString() + " varchar(16)";
        }

        //current
        for (int i = 0; i < 16; i++)
        {
            query += ", current_" + (i + 1).ToString() + " varchar(16)";
        }

        //power
        for (int i = 0; i < 16; i++)
        {
            query += ", power_" + (i + 1).ToString() + " varchar(16)";
        }

        //fai_state
        for (int i = 0; i < 16; i++)
        {
            query += ", fai_state_" + (i + 1).ToString() + " varchar(16)";
        }

        //zone_status
        for (int i = 0; i < 16; i++)
        {
            query += ", zone_status_" + (i + 1).ToString() + " varchar(16)";
        }

        // The key is (mac, date_time), so one device can have only one row per stored timestamp.
        // Inserting a second row for the same mac within the same second fails with a duplicate
        // key.
        query += ", primary key(mac, date_time))";

        MySqlCommand create_command = new MySqlCommand(query, DatabaseConnection);

        try
        {
            return_result = (byte)create_command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_result = 2;
        }

        return return_result;
    }

    /// <summary>
    /// Reports whether sd16_{table_num}_table exists: 0 if it does, 1 if it does not or there is no
    /// connection, and 2 if MySQL throws.
    /// </summary>
    public byte isSD16TablexDataTable(int table_num)
    {
        byte return_result = 1;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return return_result;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_result;
        }

        // In a LIKE pattern the underscore matches any single character. That is why the returned
        // name is compared exactly below rather than trusting any returned row.
        MySqlCommand show_command = new MySqlCommand("show tables like 'sd16_" + table_num.ToString() + "_table'", DatabaseConnection);

        try
        {
            MySqlDataReader show = show_command.ExecuteReader();
            if (show.Read() == true)
            {
                if (show.IsDBNull(0) == false)
                {
                    // Only an exact match counts. A table whose name differs only where the
                    // pattern has an underscore would also be returned by LIKE, but it is rejected
                    // here.
                    if (show.GetString(0) == "sd16_" + table_num.ToString() + "_table")
                    {
                        return_result = 0;
                    }
                }
            }
            show.Close();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            return_result = 2;
        }

        return return_result;
    }

    /// <summary>
    /// Inserts one row into sd16_{table_num}_table. It returns 0 when exactly one row was written,
    /// 1 without a connection or with null data, 2 for any other affected count, and 3 when MySQL
    /// throws (for example a duplicate mac and second, or a missing table).
    /// </summary>
    public byte addSD16TablexData(int table_num, SD16TablexClass struct_data)
    {
        byte return_result = 1;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return return_result;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_result;
        }

        if (struct_data != null)
        {
            // The command is created with empty text so that parameters can be added while the SQL
            // string is still being built. The finished text is assigned just before execution.
            MySqlCommand add_command = new MySqlCommand("", DatabaseConnection);

            String query = "insert into sd16_" + table_num.ToString() + "_table ";

            query += "(";
            // The column list must match the 104 columns created by createSD16TablexDataTable in
            // name and order, because the values below are matched to it by position.
            query += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //zone_description
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_description_" + (i + 1).ToString();
            }

            //voltage
            for (int i = 0; i < 16; i++)
            {
                query += ", voltage_" + (i + 1).ToString();
            }

            //current
            for (int i = 0; i < 16; i++)
            {
                query += ", current_" + (i + 1).ToString();
            }

            //power
            for (int i = 0; i < 16; i++)
            {
                query += ", power_" + (i + 1).ToString();
            }

            //fai_state
            for (int i = 0; i < 16; i++)
            {
                query += ", fai_state_" + (i + 1).ToString();
            }

            //zone_status
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_status_" + (i + 1).ToString();
            }

            query += ")";

            // MySQL accepts VALUE as well as VALUES, so this single-row form is valid.
            query += " value(";
            query += "@MAC";
            // Null strings are replaced with "" before binding, so rows written here store empty
            // text rather than NULL in every text column.
            add_command.Parameters.AddWithValue("@MAC", struct_data.MAC_Address ?? "");
            query += ",@DateTime";
            // The timestamp is sent as text at whole-second precision. The delete methods format
            // their DateTime argument the same way, which lets them match the stored key exactly.
            add_command.Parameters.AddWithValue("@DateTime", struct_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            query += ",@Version";
            add_command.Parameters.AddWithValue("@Version", struct_data.Version ?? "");
            query += ",@State";
            add_command.Parameters.AddWithValue("@State", struct_data.State ?? "");
            query += ",@Temperature";
            add_command.Parameters.AddWithValue("@Temperature", struct_data.Temperature ?? "");
            query += ",@Humidity";
            add_command.Parameters.AddWithValue("@Humidity", struct_data.Humidity ?? "");
            query += ",@Event1";
            // Event must have at least two entries, and each of the six channel arrays must have
            // at least 16. Shorter arrays throw IndexOutOfRangeException, which the MySqlException
            // handler does not catch.
            add_command.Parameters.AddWithValue("@Event1", struct_data.Event[0] ?? "");
            query += ",@Event2";
            add_command.Parameters.AddWithValue("@Event2", struct_data.Event[1] ?? "");

            //zone_description
            for (int i = 0; i < 16; i++)
            {
                // Placeholder suffixes count from 0 while column names count from 1. For example,
                // @ZoneDescription0 fills zone_description_1, pairing by position in the two
                // lists.
                query += ",@ZoneDescription" + i.ToString();
                add_command.Parameters.AddWithValue("@ZoneDescription" + i.ToString(), struct_data.ZoneDescription[i] ?? "");
            }

            //voltage
            for (int i = 0; i < 16; i++)
            {
                query += ",@Voltage" + i.ToString();
                add_command.Parameters.AddWithValue("@Voltage" + i.ToString(), struct_data.Voltage[i] ?? "");
            }

            //current
            for (int i = 0; i < 16; i++)
            {
                query += ",@Current" + i.ToString();
                add_command.Parameters.AddWithValue("@Current" + i.ToString(), struct_data.Current[i] ?? "");
            }

            //power
            for (int i = 0; i < 16; i++)
            {
                query += ",@Power" + i.ToString();
                add_command.Parameters.AddWithValue("@Power" + i.ToString(), struct_data.Power[i] ?? "");
            }

            //fai_state
            for (int i = 0; i < 16; i++)
            {
                query += ",@FAIState" + i.ToString();
                add_command.Parameters.AddWithValue("@FAIState" + i.ToString(), struct_data.FAI_State[i] ?? "");
            }

            //zone_status
            for (int i = 0; i < 16; i++)
            {
                query += ",@ZoneStatus" + i.ToString();
                add_command.Parameters.AddWithValue("@ZoneStatus" + i.ToString(), struct_data.ZoneStatus[i] ?? "");
            }

            query += ")";

            add_command.CommandText = query;

            try
            {
                // A single-row insert should affect exactly one row, so any other count is
                // reported as 2 rather than success.
                if (add_command.ExecuteNonQuery() == 1)
                {
                    return_result = 0;
                }
                else
                {
                    return_result = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_result = 3;
            }
        }

        return return_result;
    }

    /// <summary>
    /// Inserts all elements of the array as one multi-row INSERT with the same 0/1/2/3 return codes
    /// as the single-row overload. Success (0) requires the affected count to equal the array
    /// length. Because it is a single statement, a duplicate key in any one row makes MySQL throw,
    /// and the method returns 3.
    /// </summary>
    public byte addSD16TablexData(int table_num, ref SD16TablexClass[] struct_arrary_data)
    {
        byte return_result = 1;

        //연결하지 않은 상태
        if (DatabaseConnection == null)
        {
            return return_result;
        }

        //연결이 끊겼을 경우
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_result;
        }

        if (struct_arrary_data != null)
        {
            MySqlCommand add_command = new MySqlCommand("", DatabaseConnection);

            String query = "insert into sd16_" + table_num.ToString() + "_table ";

            query += "(";
            query += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //zone_description
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_description_" + (i + 1).ToString();
            }

            //voltage
            for (int i = 0; i < 16; i++)
            {
                query += ", voltage_" + (i + 1).ToString();
            }

            //current
            for (int i = 0; i < 16; i++)
            {
                query += ", current_" + (i + 1).ToString();
            }

            //power
            for (int i = 0; i < 16; i++)
            {
                query += ", power_" + (i + 1).ToString();
            }

            //fai_state
            for (int i = 0; i < 16; i++)
            {
                query += ", fai_state_" + (i + 1).ToString();
            }

            //zone_status
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_status_" + (i + 1).ToString();
            }

            query += ")";

            query += " value";

            // Each element adds one parenthesised value tuple, with a comma before every tuple
            // after the first.
            for (int i = 0; i < struct_arrary_data.Length; i++)
            {
                if (i > 0)
                {
                    query += ",";
                }

                // A per-row prefix keeps parameter names unique across tuples. For example, row 2,
                // channel index 3 of voltage binds @r2_Voltage3, which fills voltage_4 in the
                // third tuple.
                String row = "@r" + i.ToString() + "_";

                query += "(" + row + "MAC";
                // Every element must be non-null, since its fields are read directly. Null strings
                // inside an element are stored as "" just as in the single-row insert.
                add_command.Parameters.AddWithValue(row + "MAC", struct_arrary_data[i].MAC_Address ?? "");
                query += "," + row + "DateTime";
                add_command.Parameters.AddWithValue(row + "DateTime", struct_arrary_data[i].DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                query += "," + row + "Version";
                add_command.Parameters.AddWithValue(row + "Version", struct_arrary_data[i].Version ?? "");
                query += "," + row + "State";
                add_command.Parameters.AddWithValue(row + "State", struct_arrary_data[i].State ?? "");
                query += "," + row + "Temperature";
                add_command.Parameters.AddWithValue(row + "Temperature", struct_arrary_data[i].Temperature ?? "");
                query += "," + row + "Humidity";
                add_command.Parameters.AddWithValue(row + "Humidity", struct_arrary_data[i].Humidity ?? "");
                query += "," + row + "Event1";
                add_command.Parameters.AddWithValue(row + "Event1", struct_arrary_data[i].Event[0] ?? "");
                query += "," + row + "Event2";
                add_command.Parameters.AddWithValue(row + "Event2", struct_arrary_data[i].Event[1] ?? "");

                //zone_description
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "ZoneDescription" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "ZoneDescription" + j.ToString(), struct_arrary_data[i].ZoneDescription[j] ?? "");
                }

                //voltage
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "Voltage" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "Voltage" + j.ToString(), struct_arrary_data[i].Voltage[j] ?? "");
                }

                //current
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "Current" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "Current" + j.ToString(), struct_arrary_data[i].Current[j] ?? "");
                }

                //power
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "Power" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "Power" + j.ToString(), struct_arrary_data[i].Power[j] ?? "");
                }

                //fai_state
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "FAIState" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "FAIState" + j.ToString(), struct_arrary_data[i].FAI_State[j] ?? "");
                }

                //zone_status
                for (int j = 0; j < 16; j++)
                {
                    query += "," + row + "ZoneStatus" + j.ToString();
                    add_command.Parameters.AddWithValue(row + "ZoneStatus" + j.ToString(), struct_arrary_data[i].ZoneStatus[j] ?? "");
                }

                query += ")";
            }

            add_command.CommandText = query;

            try
            {
                // A multi-row insert reports one affected row per tuple. With 5 elements, only an
                // affected count of 5 gives 0, and anything else gives 2.
                if (add_command.ExecuteNonQuery() == struct_arrary_data.Length)
                {
                    return_result = 0;
                }
                else
                {
                    return_result = 2;
                }
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                return_result = 3;
            }
        }

        return return_result;
    }

    /// <summary>
    /// Inserts struct_data after trimming older rows for restrict_mac, so that afterwards that
    /// device has at most restrict_number rows. It returns the result of the single-row insert.
    /// Because that insert uses struct_data's own MAC_Address, restrict_mac should be the same
    /// device for the cap to apply to the new row.
    /// </summary>
    public byte addSD16TablexData(int table_num, string restrict_mac, uint restrict_number, SD16TablexClass struct_data)
    {
        byte return_result = 1;

        // The buffer holds twice the limit. querySD16TablexData only fills as many rows as the
        // array holds, so at most restrict_number × 2 of the oldest rows are read and counted.
        SD16TablexClass[] struct_data_list = new SD16TablexClass[restrict_number * 2];
        for (int i = 0; i < (restrict_number * 2); i++)
        {
            struct_data_list[i] = new SD16TablexClass();
        }

        uint select_indx = 0;
        // The query fills the buffer oldest first (ascending date_time) and returns how many
        // elements it filled. On error it returns 0, which skips the trimming.
        select_indx = (uint)querySD16TablexData(table_num, restrict_mac, ref struct_data_list);

        // Trimming happens only when the stored count has reached the limit. With restrict_number
        // 0 the buffer is empty, the count is 0, and no row is deleted before the insert.
        if (select_indx >= restrict_number && select_indx > 0)
        {
            // Removing (count − limit + 1) rows leaves limit − 1 rows, so the row added below
            // brings the total back to the limit. For example, limit 5 with 7 stored deletes 3
            // rows, leaves 4, and the insert makes 5. With limit 5 and 15 stored, only 10 are
            // read, so 6 rows are deleted, leaving 9.
            select_indx -= restrict_number;
            select_indx += 1;

            for (int i = 0; i < select_indx; i++)
            {
                // Since index 0 is the oldest row, this loop removes the oldest rows first, each
                // by its exact mac and whole-second timestamp key.
                deleteSD16TablexData(table_num, struct_data_list[i].MAC_Address, struct_data_list[i].DateTime);
            }
        }

        return_result = addSD16TablexData(table_num, struct_data);

        return return_result;
    }

    /// <summary>
    /// Deletes every row for one mac in sd16_{table_num}_table and returns the number removed. It
    /// returns 0 when there is no connection, when mac is null or empty, or when MySQL throws.
    /// </summary>
    public int deleteSD16TablexData(int table_num, string mac)
    {
        int delete_num = 0;

        if (DatabaseConnection == null)
        {
            return delete_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        // The null and empty checks keep the delete from running with no mac to match.
        if (mac != null && mac != "")
        {
            MySqlCommand delete_command = new MySqlCommand("delete from sd16_" + table_num.ToString() + "_table where mac = @MAC", DatabaseConnection);
            delete_command.Parameters.AddWithValue("@MAC", mac);

            try
            {
                delete_num = delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                delete_num = 0;
            }
        }

        return delete_num;
    }

    /// <summary>
    /// Deletes the single row keyed by mac and datatime. The time is formatted to whole seconds
    /// exactly as the inserts store it, so a DateTime read back from the table matches its own row.
    /// The method returns the number removed, or 0 on a missing connection, null or empty mac, or
    /// exception.
    /// </summary>
    public int deleteSD16TablexData(int table_num, string mac, DateTime datatime)
    {
        int delete_num = 0;

        if (DatabaseConnection == null)
        {
            return delete_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        if (mac != null && mac != "")
        {
            MySqlCommand delete_command = new MySqlCommand("delete from sd16_" + table_num.ToString() + "_table where mac = @MAC and date_time = @DateTime", DatabaseConnection);
            delete_command.Parameters.AddWithValue("@MAC", mac);
            delete_command.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

            try
            {
                delete_num = delete_command.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                delete_num = 0;
            }
        }

        return delete_num;
    }

    /// <summary>
    /// Deletes all rows for mac whose date_time is strictly earlier than datatime and returns the
    /// number removed. The parameters come in the reverse order of the exact-key overload because
    /// both take an int, a string and a DateTime, and C# tells overloads apart only by parameter
    /// types.
    /// </summary>
    public int deleteSD16TablexData(int table_num, DateTime datatime, string mac)
    {
        int delete_num = 0;

        if (DatabaseConnection == null)
        {
            return delete_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return delete_num;
        }

        if (mac == null || mac == "")
        {
            return delete_num;
        }

        // The comparison is strict, so a row stamped exactly at datatime is kept. For example, a
        // cutoff of 12:00:00 removes 11:59:59 but not 12:00:00.
        MySqlCommand delete_command = new MySqlCommand("delete from sd16_" + table_num.ToString() + "_table where date_time < @DateTime and mac = @MAC", DatabaseConnection);
        delete_command.Parameters.AddWithValue("@DateTime", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        delete_command.Parameters.AddWithValue("@MAC", mac);


        try
        {
            delete_num = delete_command.ExecuteNonQuery();
        }
        catch (MySqlException ex)
        {
            printfDatabaseErrorDiary(ex.ToString());
            delete_num = 0;
        }

        return delete_num;
    }

    /// <summary>
    /// Fills the caller's pre-allocated array with the rows for mac, oldest first, and returns how
    /// many elements were filled. Every element, and the arrays inside it, must already exist,
    /// because only their fields are assigned. Rows beyond the array length are read but ignored,
    /// so the return value never exceeds the array length.
    /// </summary>
    public int querySD16TablexData(int table_num, string mac, ref SD16TablexClass[] struct_class_array)
    {
        int select_num = 0;

        if (DatabaseConnection == null)
        {
            return select_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return select_num;
        }

        // Only a null mac skips the query. An empty string still runs it and matches rows whose
        // mac is "".
        if (mac != null)
        {
            String query = "select ";
            query += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //zone_description
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_description_" + (i + 1).ToString();
            }

            //voltage
            for (int i = 0; i < 16; i++)
            {
                query += ", voltage_" + (i + 1).ToString();
            }

            //current
            for (int i = 0; i < 16; i++)
            {
                query += ", current_" + (i + 1).ToString();
            }

            //power
            for (int i = 0; i < 16; i++)
            {
                query += ", power_" + (i + 1).ToString();
            }

            //fai_state
            for (int i = 0; i < 16; i++)
            {
                query += ", fai_state_" + (i + 1).ToString();
            }

            //zone_status
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_status_" + (i + 1).ToString();
            }

            // Ordering by date_time ascending puts the oldest row at index 0. The capped insert
            // relies on this to delete the oldest rows.
            query += " from sd16_" + table_num.ToString() + "_table where mac = @MAC order by date_time ASC";

            MySqlCommand select_command = new MySqlCommand(query, DatabaseConnection);
            select_command.Parameters.AddWithValue("@MAC", mac);

            int select = 0;

            MySqlDataReader select_event = null;
            try
            {
                select_event = select_command.ExecuteReader();
                while (select_event.Read())
                {
                    // Rows that do not fit are still consumed by Read but are neither stored nor
                    // counted.
                    if (select_num < struct_class_array.Length)
                    {
                        //mac
                        struct_class_array[select_num].MAC_Address = select_event.GetString(0);

                        //date_time
                        select_event.GetDateTime(1);
                        struct_class_array[select_num].DateTime = select_event.GetDateTime(1);

                        //version
                        struct_class_array[select_num].Version = select_event.GetString(2);

                        //state
                        struct_class_array[select_num].State = select_event.GetString(3);

                        //temperature
                        struct_class_array[select_num].Temperature = select_event.GetString(4);

                        //humidity
                        struct_class_array[select_num].Humidity = select_event.GetString(5);

                        //event
                        struct_class_array[select_num].Event[0] = select_event.GetString(6);
                        struct_class_array[select_num].Event[1] = select_event.GetString(7);

                        // Channel values start at column 8 after the eight fixed fields, and
                        // select advances by one per value. zone_description uses columns 8 to 23,
                        // voltage 24 to 39, current 40 to 55, power 56 to 71, fai_state 72 to 87
                        // and zone_status 88 to 103.
                        select = 8;
                        //zone_description
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].ZoneDescription[i] = select_event.GetString(select++);
                        }

                        //voltage
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].Voltage[i] = select_event.GetString(select++);
                        }

                        //current
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].Current[i] = select_event.GetString(select++);
                        }

                        //power
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].Power[i] = select_event.GetString(select++);
                        }

                        //fai_state
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].FAI_State[i] = select_event.GetString(select++);
                        }

                        //zone_status
                        for (int i = 0; i < 16; i++)
                        {
                            struct_class_array[select_num].ZoneStatus[i] = select_event.GetString(select++);
                        }

                        // The count grows only for stored rows, so it is also the index of the
                        // next free element.
                        select_num++;
                    }
                }
                select_event.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                // On an exception the method returns 0, but elements filled before the error keep
                // their new values.
                select_num = 0;
            }
            finally
            {
                if (select_event != null)
                {
                    select_event.Close();
                }
            }
        }

        return select_num;
    }

    /// <summary>
    /// Reads the rows for mac oldest first and appends one new SD16TablexClass per row to the
    /// caller's list, returning the number appended. The list is not cleared, and there is no size
    /// cap as in the array overload. As in queryLDAP, rows added before a MySqlException remain in
    /// the list while 0 is returned.
    /// </summary>
    public int querySD16TablexData(int table_num, string mac, ref List<SD16TablexClass> struct_class_list)
    {
        int select_num = 0;

        SD16TablexClass struct_data = null;

        if (DatabaseConnection == null)
        {
            return select_num;
        }

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return select_num;
        }

        if (mac != null)
        {
            String query = "select ";
            query += "mac, date_time, version, state, temperature, humidity, event1, event2";

            //zone_description
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_description_" + (i + 1).ToString();
            }

            //voltage
            for (int i = 0; i < 16; i++)
            {
                query += ", voltage_" + (i + 1).ToString();
            }

            //current
            for (int i = 0; i < 16; i++)
            {
                query += ", current_" + (i + 1).ToString();
            }

            //power
            for (int i = 0; i < 16; i++)
            {
                query += ", power_" + (i + 1).ToString();
            }

            //fai_state
            for (int i = 0; i < 16; i++)
            {
                query += ", fai_state_" + (i + 1).ToString();
            }

            //zone_status
            for (int i = 0; i < 16; i++)
            {
                query += ", zone_status_" + (i + 1).ToString();
            }

            query += " from sd16_" + table_num.ToString() + "_table where mac = @MAC order by date_time ASC";

            MySqlCommand select_command = new MySqlCommand(query, DatabaseConnection);
            select_command.Parameters.AddWithValue("@MAC", mac);

            int select = 0;

            try
            {
                MySqlDataReader select_event = select_command.ExecuteReader();
                while (select_event.Read())
                {
                    // The Event and channel arrays are written by index straight after
                    // construction, so this relies on a new SD16TablexClass already holding those
                    // arrays at their required lengths.
                    struct_data = new SD16TablexClass();

                    //mac
                    struct_data.MAC_Address = select_event.GetString(0);

                    //date_time
                    select_event.GetDateTime(1);
                    struct_data.DateTime = select_event.GetDateTime(1);

                    //version
                    struct_data.Version = select_event.GetString(2);

                    //state
                    struct_data.State = select_event.GetString(3);

                    //temperature
                    struct_data.Temperature = select_event.GetString(4);

                    //humidity
                    struct_data.Humidity = select_event.GetString(5);

                    //event
                    struct_data.Event[0] = select_event.GetString(6);
                    struct_data.Event[1] = select_event.GetString(7);

                    // Column numbering for the six banks is the same as in the array overload:
                    // eight fixed columns, then 16 per bank in select-list order.
                    select = 8;
                    //zone_description
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.ZoneDescription[i] = select_event.GetString(select++);
                    }

                    //voltage
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.Voltage[i] = select_event.GetString(select++);
                    }

                    //current
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.Current[i] = select_event.GetString(select++);
                    }

                    //power
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.Power[i] = select_event.GetString(select++);
                    }

                    //fai_state
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.FAI_State[i] = select_event.GetString(select++);
                    }

                    //zone_status
                    for (int i = 0; i < 16; i++)
                    {
                        struct_data.ZoneStatus[i] = select_event.GetString(select++);
                    }

                    // Each row is a separate object, so later rows never overwrite entries already
                    // in the list.
                    struct_class_list.Add(struct_data);

                    select_num++;
                }
                select_event.Close();
            }
            catch (MySqlException ex)
            {
                printfDatabaseErrorDiary(ex.ToString());
                select_num = 0;
            }
        }

        return select_num;
    }
}

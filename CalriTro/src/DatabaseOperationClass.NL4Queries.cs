/*
 * Reads and writes rows of the MySQL table nl4_table through the shared DatabaseConnection, and
 * creates the table mcu_table. Every method checks that connection first: a null connection
 * returns the failure value, and a closed one is closed, set to null and also returns that value,
 * so each later call stops at the null check until the field is assigned again. The query
 * overloads all run the same 22-column SELECT and differ in their filter (mac, group_name or
 * none), in an optional ORDER BY, and in their target, which is one object, a preallocated array,
 * or a list that gets new objects. The nl4_table methods return a row count, or 0 after logging a
 * MySqlException through printfDatabaseErrorDiary, and the table creator returns a byte code.
 */
using System.Windows.Forms;
using System.Management;
using System.Text;

public partial class DatabaseOperationClass
{
    //-----------------------------------Function is to update NL4 table data---------------------//
    public int modifyNL4Data(NL4StructClass new_nl4_struct_data, string mac)
    {
        // Updates the nl4_table row whose mac equals the given mac. Returns the number of rows
        // MySQL reports as affected, or 0 when there is no connection, the connection is closed,
        // either argument is null, no row matches, or MySQL raises an error.
        int number = 0;

        // The null test must come before the State test below, because reading State on a null
        // connection would throw NullReferenceException instead of returning 0.
        if (DatabaseConnection is null == true)
        {
            return number;
        }

        // A closed connection is dropped and set to null, so later calls stop at the null check
        // and return 0 until DatabaseConnection is assigned again.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // If either argument is null, no command is built and number stays 0, which is the same
        // result as a mac that matches no row.
        if (mac is null == false && new_nl4_struct_data is null == false)
        {
            // The integer and date fields are written into the SQL text, and the string fields are
            // bound as parameters. Both times use "yyyy-MM-dd HH:mm:ss", so fractional seconds are
            // not stored.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("update nl4_table set vpn_ip = @vpn_ip, wan_ip = @wan_ip, mac = @new_mac, port = " + new_nl4_struct_data.Port.ToString() + ", http_status = " + new_nl4_struct_data.HttpStatus.ToString() + ", ipv4 = @ipv4, client_id = @client_id, site_id = @site_id, status = " + new_nl4_struct_data.Status.ToString() + ", fai = " + new_nl4_struct_data.FAI.ToString() + ", nl4_version = @nl4_version, nl4_connect_status = @nl4_connect_status, hash_key = @hash_key, https_port = " + new_nl4_struct_data.S_Port.ToString() + ", execution_status = " + new_nl4_struct_data.NL4ExecutionStatus.ToString() + ", connect_time = '" + new_nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss") + "', offline_time = '" + new_nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss") + "', device_state = " + new_nl4_struct_data.DeviceExpirationState.ToString() + ", device_type = " + new_nl4_struct_data.DeviceType.ToString() + ", group_name = @group_name, iframe = " + new_nl4_struct_data.Iframe.ToString() + " where mac = @mac", DatabaseConnection);
            // A null string field is stored as an empty string. A null property therefore blanks
            // its column instead of leaving the stored value as it was.
            MySqlCommand.Parameters.AddWithValue("@vpn_ip", new_nl4_struct_data.VPN_Address ?? string.Empty);
            // Every string column uses the same null-to-empty rule, so an NL4StructClass built
            // with only a few properties set will blank the other text columns of the row.
            MySqlCommand.Parameters.AddWithValue("@wan_ip", new_nl4_struct_data.WAN_Address ?? string.Empty);
            // @new_mac sets the stored mac, while @mac below selects the row. Passing a different
            // MAC_Address moves the record to a new key.
            MySqlCommand.Parameters.AddWithValue("@new_mac", new_nl4_struct_data.MAC_Address ?? string.Empty);
            MySqlCommand.Parameters.AddWithValue("@ipv4", new_nl4_struct_data.IPv4 ?? string.Empty);
            // client_id and site_id are bound as strings and read back with GetString by every
            // query overload, so both directions treat them as text.
            MySqlCommand.Parameters.AddWithValue("@client_id", new_nl4_struct_data.ClientId ?? string.Empty);
            MySqlCommand.Parameters.AddWithValue("@site_id", new_nl4_struct_data.SiteId ?? string.Empty);
            // NL4Verision feeds the nl4_version column, which the query overloads read back into
            // the same property from column 10.
            MySqlCommand.Parameters.AddWithValue("@nl4_version", new_nl4_struct_data.NL4Verision ?? string.Empty);
            MySqlCommand.Parameters.AddWithValue("@nl4_connect_status", new_nl4_struct_data.NL4ConnectStatus ?? string.Empty);
            MySqlCommand.Parameters.AddWithValue("@hash_key", new_nl4_struct_data.HashKey ?? string.Empty);
            // The value stored here is the value that the group_name overload of queryNL4Data
            // later compares exactly against its argument.
            MySqlCommand.Parameters.AddWithValue("@group_name", new_nl4_struct_data.GroupName ?? string.Empty);
            // This is the key of the row to update. It may differ from
            // new_nl4_struct_data.MAC_Address.
            MySqlCommand.Parameters.AddWithValue("@mac", mac);

            // The command has no explicit transaction, so the single UPDATE statement either
            // applies to the matching rows or raises the MySqlException handled below.
            try
            {
                // The method returns 0 both when no row has this mac and when the update fails.
                // Callers cannot tell those two cases apart from the result.
                number = MySqlCommand.ExecuteNonQuery();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                // ToString on an exception includes the message and the stack trace, so the diary
                // receives the full error text, not just the MySQL message.
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                number = 0;
            }
        }
        // On success this is the row count from ExecuteNonQuery; every early exit above and the
        // error path return 0.
        return number;
    }
    //-----------------------------------Function is to query NL4 table data---------------------//
    //-----Query NL4 table data with MAC of NL4 board and store NL4 data in data structure-------//
    public int queryNL4Data(string mac, ref NL4StructClass nl4_struct_data)
    {
        // number counts the rows copied into nl4_struct_data. It is 0 for no connection, a null
        // argument, no matching mac, or a MySQL error.
        int number = 0;

        // This repeats the connection guard of modifyNL4Data; the State test below would throw on
        // a null connection.
        if (DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // The ref parameter could let the method replace the caller's object, but only fields of
        // the object passed in are written, so a null object is rejected instead of being created.
        if (mac is null == false && nl4_struct_data is null == false)
        {
            // The column order here fixes the indexes 0 to 21 read below. Adding, removing or
            // reordering a column means updating every index in this method.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table where mac = @mac", DatabaseConnection);
            // The mac is bound as a parameter, so MySQL compares it using the column's collation;
            // whether case matters depends on how nl4_table defines mac.
            MySqlCommand.Parameters.AddWithValue("@mac", mac);

            // The reader is declared outside the try so that the finally block can reach it; it
            // stays null when ExecuteReader throws.
            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                // Connector/NET allows only one open reader per connection, so this reader must be
                // closed before any other command runs on DatabaseConnection.
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                // If several rows share the mac, each row overwrites the fields of the same
                // object. The last row wins, and number counts all of the rows.
                while (my_sql_data_reader.Read())
                {
                    // Columns 0 to 12 are read without a DBNull check, so a NULL in any of them
                    // throws here.
                    nl4_struct_data.VPN_Address = my_sql_data_reader.GetString(0);
                    nl4_struct_data.WAN_Address = my_sql_data_reader.GetString(1);
                    // MAC_Address is overwritten with the stored value. In a later modifyNL4Data
                    // call, that value becomes @new_mac, so the key stays unchanged unless the
                    // caller edits it.
                    nl4_struct_data.MAC_Address = my_sql_data_reader.GetString(2);
                    // The (int) unbox works only when the provider returns an Int32 for the
                    // column. Any other column type throws InvalidCastException, which the
                    // MySqlException handler below does not catch.
                    nl4_struct_data.Port = (int)my_sql_data_reader.GetValue(3);
                    // HttpStatus, Status and FAI use the same unboxing from GetValue as Port, so
                    // each of these columns must come back as a 32-bit integer.
                    nl4_struct_data.HttpStatus = (int)my_sql_data_reader.GetValue(4);
                    nl4_struct_data.IPv4 = my_sql_data_reader.GetString(5);
                    nl4_struct_data.ClientId = my_sql_data_reader.GetString(6);
                    nl4_struct_data.SiteId = my_sql_data_reader.GetString(7);
                    nl4_struct_data.Status = (int)my_sql_data_reader.GetValue(8);
                    nl4_struct_data.FAI = (int)my_sql_data_reader.GetValue(9);
                    nl4_struct_data.NL4Verision = my_sql_data_reader.GetString(10);
                    nl4_struct_data.NL4ConnectStatus = my_sql_data_reader.GetString(11);
                    nl4_struct_data.HashKey = my_sql_data_reader.GetString(12);

                    // Columns 13 to 21 are optional. When a column is NULL, the matching field
                    // keeps whatever value the object already held.
                    if (my_sql_data_reader.IsDBNull(13) == false)
                    {
                        // The https_port column feeds S_Port, and modifyNL4Data writes S_Port back
                        // to https_port.
                        nl4_struct_data.S_Port = (int)my_sql_data_reader.GetValue(13);
                    }

                    if (my_sql_data_reader.IsDBNull(14) == false)
                    {
                        // The execution_status column feeds NL4ExecutionStatus, the same pairing
                        // that modifyNL4Data uses when it writes the row.
                        nl4_struct_data.NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                    }

                    if (my_sql_data_reader.IsDBNull(15) == false)
                    {
                        my_sql_data_reader.GetDateTime(15);
                        // ConnectTime holds whatever DATETIME MySQL returns. When modifyNL4Data
                        // writes it back, it is formatted to whole seconds.
                        nl4_struct_data.ConnectTime = my_sql_data_reader.GetDateTime(15);
                    }

                    if (my_sql_data_reader.IsDBNull(16) == false)
                    {
                        my_sql_data_reader.GetDateTime(16);
                        nl4_struct_data.OfflineTime = my_sql_data_reader.GetDateTime(16);
                    }

                    if (my_sql_data_reader.IsDBNull(17) == false)
                    {
                        // flash_state is read with GetByte. modifyNL4Data's UPDATE never sets
                        // flash_state, so a change to FlashState on the object is not written back
                        // by that method.
                        nl4_struct_data.FlashState = my_sql_data_reader.GetByte(17);
                    }

                    if (my_sql_data_reader.IsDBNull(18) == false)
                    {
                        // The device_state column feeds DeviceExpirationState, which modifyNL4Data
                        // writes back to device_state.
                        nl4_struct_data.DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                    }

                    if (my_sql_data_reader.IsDBNull(19) == false)
                    {
                        // DeviceType is read as a single byte, and modifyNL4Data writes it back as
                        // the number's text inside the UPDATE.
                        nl4_struct_data.DeviceType = my_sql_data_reader.GetByte(19);
                    }

                    if (my_sql_data_reader.IsDBNull(20) == false)
                    {
                        // group_name may be NULL in the table. In that case GroupName keeps its
                        // earlier value instead of becoming an empty string.
                        nl4_struct_data.GroupName = my_sql_data_reader.GetString(20);
                    }

                    if (my_sql_data_reader.IsDBNull(21) == false)
                    {
                        // Iframe is the last selected column, index 21. Adding a column to the
                        // SELECT after it would give the new column index 22 without changing any
                        // earlier index.
                        nl4_struct_data.Iframe = my_sql_data_reader.GetByte(21);
                    }

                    // The count rises only after every field of the row has been copied. A row
                    // that throws partway through is therefore never counted.
                    number++;
                }
                // The finally block closes the reader again. A second Close on a data reader has
                // no further effect, so this early Close is harmless.
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                // The error is logged with the full exception text before the count is reset.
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // Fields already copied before the error stay in nl4_struct_data even though 0 is
                // returned.
                number = 0;
            }
            finally
            {
                // The reader is null here only when ExecuteReader itself threw, so nothing is
                // closed in that case.
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // Example: one matching row gives 1, a mac found in no row gives 0, and two rows with the
        // same mac give 2 with the second row's values in the object.
        return number;
    }
    //-----Query NL4 table data and store NL4 data in data structure array-------//
    public int queryNL4Data(ref NL4StructClass[] nl4_struct_array)
    {
        // number is both the next array index to fill and, at the end, the count of entries
        // filled.
        int number = 0;

        if(DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // A zero-length array passes this check. Every row is then read and skipped, and 0 is
        // returned.
        if (nl4_struct_array is null == false)
        {
            // With no WHERE and no ORDER BY, every row is returned in whatever order MySQL
            // produces, so which rows land in a short array is not fixed.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table", DatabaseConnection);

            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                // Rows are streamed one at a time, so the reader stays open on DatabaseConnection
                // until the loop ends and Close runs.
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                while (my_sql_data_reader.Read())
                {
                    // The array elements must already be constructed, because fields are assigned
                    // on the existing objects. Rows beyond the array length are still read but
                    // skipped, so the result never exceeds nl4_struct_array.Length. HasRows is
                    // always true once Read has succeeded.
                    if (my_sql_data_reader.HasRows == true && number < nl4_struct_array.Length)
                    {
                        // Example: with an array of length 3 and five rows, rows one to three fill
                        // indexes 0 to 2, rows four and five are read but skipped, and 3 is
                        // returned.
                        nl4_struct_array[number].VPN_Address = my_sql_data_reader.GetString(0);
                        nl4_struct_array[number].WAN_Address = my_sql_data_reader.GetString(1);
                        nl4_struct_array[number].MAC_Address = my_sql_data_reader.GetString(2);
                        nl4_struct_array[number].Port = (int)my_sql_data_reader.GetValue(3);
                        nl4_struct_array[number].HttpStatus = (int)my_sql_data_reader.GetValue(4);
                        nl4_struct_array[number].IPv4 = my_sql_data_reader.GetString(5);
                        nl4_struct_array[number].ClientId = my_sql_data_reader.GetString(6);
                        nl4_struct_array[number].SiteId = my_sql_data_reader.GetString(7);
                        nl4_struct_array[number].Status = (int)my_sql_data_reader.GetValue(8);
                        nl4_struct_array[number].FAI = (int)my_sql_data_reader.GetValue(9);
                        nl4_struct_array[number].NL4Verision = my_sql_data_reader.GetString(10);
                        nl4_struct_array[number].NL4ConnectStatus = my_sql_data_reader.GetString(11);
                        nl4_struct_array[number].HashKey = my_sql_data_reader.GetString(12);

                        // The array entries are existing objects, so a NULL optional column keeps
                        // the value that entry held before the call, which may come from a
                        // different row of an earlier query.
                        if (my_sql_data_reader.IsDBNull(13) == false)
                        {
                            nl4_struct_array[number].S_Port = (int)my_sql_data_reader.GetValue(13);
                        }

                        if(my_sql_data_reader.IsDBNull(14) == false)
                        {
                            nl4_struct_array[number].NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                        }

                        if (my_sql_data_reader.IsDBNull(15) == false)
                        {
                            my_sql_data_reader.GetDateTime(15);
                            nl4_struct_array[number].ConnectTime = my_sql_data_reader.GetDateTime(15);
                        }

                        if (my_sql_data_reader.IsDBNull(16) == false)
                        {
                            my_sql_data_reader.GetDateTime(16);
                            nl4_struct_array[number].OfflineTime = my_sql_data_reader.GetDateTime(16);
                        }

                        if (my_sql_data_reader.IsDBNull(17) == false)
                        {
                            nl4_struct_array[number].FlashState = my_sql_data_reader.GetByte(17);
                        }

                        if (my_sql_data_reader.IsDBNull(18) == false)
                        {
                            nl4_struct_array[number].DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                        }

                        if (my_sql_data_reader.IsDBNull(19) == false)
                        {
                            nl4_struct_array[number].DeviceType = my_sql_data_reader.GetByte(19);
                        }

                        if (my_sql_data_reader.IsDBNull(20) == false)
                        {
                            nl4_struct_array[number].GroupName = my_sql_data_reader.GetString(20);
                        }

                        if (my_sql_data_reader.IsDBNull(21) == false)
                        {
                            nl4_struct_array[number].Iframe = my_sql_data_reader.GetByte(21);
                        }

                        // Moving the index only after a full row has been copied keeps every
                        // filled entry complete, so index number is the next free slot.
                        number++;
                    }
                }
                // Closing the reader before returning frees DatabaseConnection for the next
                // command; the finally block repeats the Close.
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                // The exception text is logged, then the count is reset to 0.
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // On an error, entries filled before the failure keep their new values, but the
                // return value is 0.
                number = 0;
            }
            finally
            {
                // The reader is null only if ExecuteReader threw before returning one.
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // Entries at and after the returned count keep whatever they held before the call.
        return number;
    }
    //----Query NL4 table data and store NL4 data in data structure class list----//
    public int queryNL4Data(ref System.Collections.Generic.List<NL4StructClass> nl4_struct_list)
    {
        // number counts only the objects this call appends, not the final size of the list.
        int number = 0;
        // One variable is reused across iterations, but it is given a new object for each row
        // before it is added.
        NL4StructClass nl4_struct = null;

        if(DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // The list is not cleared first. Entries from earlier calls remain, and number counts only
        // this call's additions.
        if (nl4_struct_list is null == false)
        {
            // The query returns every row of nl4_table with no order, the same as the array
            // overload but with no limit on how many rows are kept.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name, iframe from nl4_table", DatabaseConnection);

            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                while (my_sql_data_reader.Read())
                {
                    // Read has already returned true, so this test always passes, and each row
                    // becomes one list entry.
                    if (my_sql_data_reader.HasRows == true)
                    {
                        // A fresh object is created for every row, so the list entries never share
                        // one instance.
                        nl4_struct = new NL4StructClass();

                        // The string columns 0 to 12 are copied in SELECT order, so the indexes
                        // must stay in step with the column list in the command text.
                        nl4_struct.VPN_Address = my_sql_data_reader.GetString(0);
                        nl4_struct.WAN_Address = my_sql_data_reader.GetString(1);
                        nl4_struct.MAC_Address = my_sql_data_reader.GetString(2);
                        nl4_struct.Port = (int)my_sql_data_reader.GetValue(3);
                        nl4_struct.HttpStatus = (int)my_sql_data_reader.GetValue(4);
                        nl4_struct.IPv4 = my_sql_data_reader.GetString(5);
                        nl4_struct.ClientId = my_sql_data_reader.GetString(6);
                        nl4_struct.SiteId = my_sql_data_reader.GetString(7);
                        nl4_struct.Status = (int)my_sql_data_reader.GetValue(8);
                        nl4_struct.FAI = (int)my_sql_data_reader.GetValue(9);
                        nl4_struct.NL4Verision = my_sql_data_reader.GetString(10);
                        nl4_struct.NL4ConnectStatus = my_sql_data_reader.GetString(11);
                        nl4_struct.HashKey = my_sql_data_reader.GetString(12);

                        // For a new object, a NULL optional column leaves the field at the value
                        // the NL4StructClass constructor gives it.
                        if (my_sql_data_reader.IsDBNull(13) == false)
                        {
                            nl4_struct.S_Port = (int)my_sql_data_reader.GetValue(13);
                        }

                        if (my_sql_data_reader.IsDBNull(14) == false)
                        {
                            nl4_struct.NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                        }

                        if (my_sql_data_reader.IsDBNull(15) == false)
                        {
                            my_sql_data_reader.GetDateTime(15);
                            nl4_struct.ConnectTime = my_sql_data_reader.GetDateTime(15);
                        }

                        if (my_sql_data_reader.IsDBNull(16) == false)
                        {
                            my_sql_data_reader.GetDateTime(16);
                            nl4_struct.OfflineTime = my_sql_data_reader.GetDateTime(16);
                        }

                        if (my_sql_data_reader.IsDBNull(17) == false)
                        {
                            nl4_struct.FlashState = my_sql_data_reader.GetByte(17);
                        }

                        if (my_sql_data_reader.IsDBNull(18) == false)
                        {
                            nl4_struct.DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                        }

                        if (my_sql_data_reader.IsDBNull(19) == false)
                        {
                            nl4_struct.DeviceType = my_sql_data_reader.GetByte(19);
                        }

                        if (my_sql_data_reader.IsDBNull(20) == false)
                        {
                            nl4_struct.GroupName = my_sql_data_reader.GetString(20);
                        }

                        if (my_sql_data_reader.IsDBNull(21) == false)
                        {
                            nl4_struct.Iframe = my_sql_data_reader.GetByte(21);
                        }

                        // The object is added only after all of its fields are set. A row that
                        // throws before this point is never appended.
                        nl4_struct_list.Add(nl4_struct);
                        // number rises together with each Add, so it equals the count of entries
                        // this call appended.
                        number++;
                    }
                }
                // The reader is closed at once so DatabaseConnection can run other commands; the
                // finally block closes it again.
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                // The full exception text is logged before the count is reset.
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // Entries appended before the error stay in the list, even though 0 is returned.
                number = 0;
            }
            finally
            {
                // The reader is null only when ExecuteReader failed.
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // Example: a list that already holds 2 entries, queried against 3 rows, ends with 5
        // entries and returns 3.
        return number;
    }
    //----Query NL4 table data and store NL4 data with parameters in data structure class list----//
    public int queryNL4Data(ref System.Collections.Generic.List<NL4StructClass> nl4_struct_list, string group_name)
    {
        // The count covers only rows whose group_name matches the argument.
        int number = 0;
        NL4StructClass nl4_struct = null;

        if (DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // A null group_name returns 0 without running a query, and a null list does the same.
        if (nl4_struct_list is null == false && group_name is null == false)
        {
            // Rows whose group_name is NULL never match the equality test, so no group_name value
            // can return them.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table where group_name = @group_name", DatabaseConnection);
            // Binding the group name as a parameter keeps quote characters in group_name from
            // changing the SQL text.
            MySqlCommand.Parameters.AddWithValue("@group_name", group_name);

            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                while (my_sql_data_reader.Read())
                {
                    // As in the other list overloads, this test is always true once Read succeeds,
                    // so every matching row is added.
                    if (my_sql_data_reader.HasRows == true)
                    {
                        nl4_struct = new NL4StructClass();

                        nl4_struct.VPN_Address = my_sql_data_reader.GetString(0);
                        nl4_struct.WAN_Address = my_sql_data_reader.GetString(1);
                        nl4_struct.MAC_Address = my_sql_data_reader.GetString(2);
                        nl4_struct.Port = (int)my_sql_data_reader.GetValue(3);
                        nl4_struct.HttpStatus = (int)my_sql_data_reader.GetValue(4);
                        nl4_struct.IPv4 = my_sql_data_reader.GetString(5);
                        nl4_struct.ClientId = my_sql_data_reader.GetString(6);
                        nl4_struct.SiteId = my_sql_data_reader.GetString(7);
                        nl4_struct.Status = (int)my_sql_data_reader.GetValue(8);
                        nl4_struct.FAI = (int)my_sql_data_reader.GetValue(9);
                        nl4_struct.NL4Verision = my_sql_data_reader.GetString(10);
                        nl4_struct.NL4ConnectStatus = my_sql_data_reader.GetString(11);
                        nl4_struct.HashKey = my_sql_data_reader.GetString(12);

                        if (my_sql_data_reader.IsDBNull(13) == false)
                        {
                            nl4_struct.S_Port = (int)my_sql_data_reader.GetValue(13);
                        }

                        if (my_sql_data_reader.IsDBNull(14) == false)
                        {
                            nl4_struct.NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                        }

                        if (my_sql_data_reader.IsDBNull(15) == false)
                        {
                            my_sql_data_reader.GetDateTime(15);
                            nl4_struct.ConnectTime = my_sql_data_reader.GetDateTime(15);
                        }

                        if (my_sql_data_reader.IsDBNull(16) == false)
                        {
                            my_sql_data_reader.GetDateTime(16);
                            nl4_struct.OfflineTime = my_sql_data_reader.GetDateTime(16);
                        }

                        if (my_sql_data_reader.IsDBNull(17) == false)
                        {
                            nl4_struct.FlashState = my_sql_data_reader.GetByte(17);
                        }

                        if (my_sql_data_reader.IsDBNull(18) == false)
                        {
                            nl4_struct.DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                        }

                        if (my_sql_data_reader.IsDBNull(19) == false)
                        {
                            nl4_struct.DeviceType = my_sql_data_reader.GetByte(19);
                        }

                        if (my_sql_data_reader.IsDBNull(20) == false)
                        {
                            // This field is copied even though the WHERE clause already fixes it,
                            // so each returned object carries the group name as it is stored.
                            nl4_struct.GroupName = my_sql_data_reader.GetString(20);
                        }

                        if (my_sql_data_reader.IsDBNull(21) == false)
                        {
                            nl4_struct.Iframe = my_sql_data_reader.GetByte(21);
                        }

                        // New matches are appended after any entries already in the list, so a
                        // caller that wants only this group must clear the list first.
                        nl4_struct_list.Add(nl4_struct);
                        number++;
                    }
                }
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // 0 is returned even if some objects have already been appended to the list.
                number = 0;
            }
            finally
            {
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // On success this equals the number of rows in nl4_table whose group_name matches exactly.
        return number;
    }
    //-----Query NL4 table data with parameters and store NL4 data in data structure array-------//
    public int queryNL4Data(string parameter, string sort, ref NL4StructClass[] nl4_struct_array)
    {
        // number is the next array index and the final count, as in the unsorted array overload.
        int number = 0;

        if (DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // Column names and sort direction cannot be bound as parameters. Only these four columns
        // are accepted, and any other value returns 0 before the query is built. The comparison is
        // case-sensitive, so "Status" is rejected.
        if (parameter != "status" && parameter != "site_id" && parameter != "wan_ip" && parameter != "group_name")
        {
            // Example: the parameter "mac" returns 0 here and nothing is queried.
            return number;
        }

        // Only lowercase "asc" or "desc" is accepted; "ASC" returns 0.
        if (sort != "asc" && sort != "desc")
        {
            // A null sort value also fails this check and returns 0.
            return number;
        }

        // A null array returns 0 only after both string checks have passed.
        if (nl4_struct_array is null == false)
        {
            // The ORDER BY text comes only from the values allowed by the two checks above.
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table order by " + parameter + " " + sort, DatabaseConnection);

            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                // Example: parameter "status" with sort "desc" ends the SQL with "order by status
                // desc". Rows with equal status come back in no fixed order.
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                while (my_sql_data_reader.Read())
                {
                    // As in the unsorted array overload, the array entries must already exist.
                    // Only the first Length rows of the sorted result are kept.
                    if (my_sql_data_reader.HasRows == true && number < nl4_struct_array.Length)
                    {
                        // The entries are filled in sorted order, so index 0 receives the first
                        // row of the ordered result.
                        nl4_struct_array[number].VPN_Address = my_sql_data_reader.GetString(0);
                        nl4_struct_array[number].WAN_Address = my_sql_data_reader.GetString(1);
                        nl4_struct_array[number].MAC_Address = my_sql_data_reader.GetString(2);
                        nl4_struct_array[number].Port = (int)my_sql_data_reader.GetValue(3);
                        nl4_struct_array[number].HttpStatus = (int)my_sql_data_reader.GetValue(4);
                        nl4_struct_array[number].IPv4 = my_sql_data_reader.GetString(5);
                        nl4_struct_array[number].ClientId = my_sql_data_reader.GetString(6);
                        nl4_struct_array[number].SiteId = my_sql_data_reader.GetString(7);
                        nl4_struct_array[number].Status = (int)my_sql_data_reader.GetValue(8);
                        nl4_struct_array[number].FAI = (int)my_sql_data_reader.GetValue(9);
                        nl4_struct_array[number].NL4Verision = my_sql_data_reader.GetString(10);
                        nl4_struct_array[number].NL4ConnectStatus = my_sql_data_reader.GetString(11);
                        nl4_struct_array[number].HashKey = my_sql_data_reader.GetString(12);

                        if (my_sql_data_reader.IsDBNull(13) == false)
                        {
                            nl4_struct_array[number].S_Port = (int)my_sql_data_reader.GetValue(13);
                        }

                        if (my_sql_data_reader.IsDBNull(14) == false)
                        {
                            nl4_struct_array[number].NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                        }

                        if (my_sql_data_reader.IsDBNull(15) == false)
                        {
                            my_sql_data_reader.GetDateTime(15);
                            nl4_struct_array[number].ConnectTime = my_sql_data_reader.GetDateTime(15);
                        }

                        if (my_sql_data_reader.IsDBNull(16) == false)
                        {
                            my_sql_data_reader.GetDateTime(16);
                            nl4_struct_array[number].OfflineTime = my_sql_data_reader.GetDateTime(16);
                        }

                        if (my_sql_data_reader.IsDBNull(17) == false)
                        {
                            nl4_struct_array[number].FlashState = my_sql_data_reader.GetByte(17);
                        }

                        if (my_sql_data_reader.IsDBNull(18) == false)
                        {
                            nl4_struct_array[number].DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                        }

                        if (my_sql_data_reader.IsDBNull(19) == false)
                        {
                            nl4_struct_array[number].DeviceType = my_sql_data_reader.GetByte(19);
                        }

                        if (my_sql_data_reader.IsDBNull(20) == false)
                        {
                            nl4_struct_array[number].GroupName = my_sql_data_reader.GetString(20);
                        }

                        if (my_sql_data_reader.IsDBNull(21) == false)
                        {
                            nl4_struct_array[number].Iframe = my_sql_data_reader.GetByte(21);
                        }

                        // The index moves only after the whole row has been copied.
                        number++;
                    }
                }
                // Closing the reader frees the connection; the finally block repeats the Close.
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // Entries filled before the error keep their new values, even though 0 is
                // returned.
                number = 0;
            }
            finally
            {
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // Entries at and after the returned count keep whatever they held before the call.
        return number;
    }
    //-----Query NL4 table data with parameters and store NL4 data in data structure class list-------//
    public int queryNL4Data(string parameter, string sort, ref System.Collections.Generic.List<NL4StructClass> nl4_struct_list)
    {
        // number counts only the objects this call appends.
        int number = 0;
        NL4StructClass nl4_struct = null;

        if (DatabaseConnection is null == true)
        {
            return number;
        }

        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return number;
        }

        // These are the same allowed columns as the array overload. Both lists must be changed
        // together so the two overloads accept the same values.
        if (parameter != "status" && parameter != "site_id" && parameter != "wan_ip" && parameter != "group_name")
        {
            return number;
        }

        if (sort != "asc" && sort != "desc")
        {
            return number;
        }

        // A null list returns 0 only after the column and sort checks have passed.
        if (nl4_struct_list is null == false)
        {
            MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table order by " + parameter + " " + sort, DatabaseConnection);

            MySql.Data.MySqlClient.MySqlDataReader my_sql_data_reader = null;
            try
            {
                // The rows arrive sorted by the chosen column, and they are appended in that order
                // after any existing list entries.
                my_sql_data_reader = MySqlCommand.ExecuteReader();

                while (my_sql_data_reader.Read())
                {
                    if (my_sql_data_reader.HasRows == true)
                    {
                        // A new object for each row means no list entry shares an instance with
                        // another.
                        nl4_struct = new NL4StructClass();

                        nl4_struct.VPN_Address = my_sql_data_reader.GetString(0);
                        nl4_struct.WAN_Address = my_sql_data_reader.GetString(1);
                        nl4_struct.MAC_Address = my_sql_data_reader.GetString(2);
                        nl4_struct.Port = (int)my_sql_data_reader.GetValue(3);
                        nl4_struct.HttpStatus = (int)my_sql_data_reader.GetValue(4);
                        nl4_struct.IPv4 = my_sql_data_reader.GetString(5);
                        nl4_struct.ClientId = my_sql_data_reader.GetString(6);
                        nl4_struct.SiteId = my_sql_data_reader.GetString(7);
                        nl4_struct.Status = (int)my_sql_data_reader.GetValue(8);
                        nl4_struct.FAI = (int)my_sql_data_reader.GetValue(9);
                        nl4_struct.NL4Verision = my_sql_data_reader.GetString(10);
                        nl4_struct.NL4ConnectStatus = my_sql_data_reader.GetString(11);
                        nl4_struct.HashKey = my_sql_data_reader.GetString(12);

                        if (my_sql_data_reader.IsDBNull(13) == false)
                        {
                            nl4_struct.S_Port = (int)my_sql_data_reader.GetValue(13);
                        }

                        if (my_sql_data_reader.IsDBNull(14) == false)
                        {
                            nl4_struct.NL4ExecutionStatus = (int)my_sql_data_reader.GetValue(14);
                        }

                        if (my_sql_data_reader.IsDBNull(15) == false)
                        {
                            my_sql_data_reader.GetDateTime(15);
                            nl4_struct.ConnectTime = my_sql_data_reader.GetDateTime(15);
                        }

                        if (my_sql_data_reader.IsDBNull(16) == false)
                        {
                            my_sql_data_reader.GetDateTime(16);
                            nl4_struct.OfflineTime = my_sql_data_reader.GetDateTime(16);
                        }

                        if (my_sql_data_reader.IsDBNull(17) == false)
                        {
                            nl4_struct.FlashState = my_sql_data_reader.GetByte(17);
                        }

                        if (my_sql_data_reader.IsDBNull(18) == false)
                        {
                            nl4_struct.DeviceExpirationState = (int)my_sql_data_reader.GetValue(18);
                        }

                        if (my_sql_data_reader.IsDBNull(19) == false)
                        {
                            nl4_struct.DeviceType = my_sql_data_reader.GetByte(19);
                        }

                        if (my_sql_data_reader.IsDBNull(20) == false)
                        {
                            nl4_struct.GroupName = my_sql_data_reader.GetString(20);
                        }

                        if (my_sql_data_reader.IsDBNull(21) == false)
                        {
                            nl4_struct.Iframe = my_sql_data_reader.GetByte(21);
                        }

                        // The object is added only once it is fully populated.
                        nl4_struct_list.Add(nl4_struct);
                        number++;
                    }
                }
                my_sql_data_reader.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
            {
                printfDatabaseErrorDiary(my_sql_exception.ToString());
                // Objects appended before the error stay in the list, even though 0 is returned.
                number = 0;
            }
            finally
            {
                if (my_sql_data_reader != null)
                {
                    my_sql_data_reader.Close();
                }
            }
        }
        // Example: with sort "asc" on wan_ip and four rows, four objects are appended in ascending
        // wan_ip order and 4 is returned.
        return number;
    }
    //-----------------------------------Function is to create MCU table data---------------------//
    public byte createMicroControlUnitDataTable()
    {
        // The starting value of 1 doubles as the no-connection result.
        byte return_value = 1;

        // A null connection returns 1 without any SQL being run.
        if (DatabaseConnection is null == true)
        {
            return return_value;
        }

        // A closed connection is closed, set to null and reported as 1, like the no-connection
        // case.
        if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return return_value;
        }

        // The primary key (mac, date_time) allows one reading per board per second, because
        // datetime here keeps no fractional seconds. A second insert for the same board in the
        // same second fails as a duplicate key. group_name is limited to 10 characters in this
        // table.
        MySql.Data.MySqlClient.MySqlCommand MySqlCommand = new MySql.Data.MySqlClient.MySqlCommand("create table mcu_table(mac varchar(50), date_time datetime, status varchar(1000), version varchar(50), enclosure_temperature varchar(50), external_temperature varchar(50), current_sense1 varchar(50), current_sense2 varchar(50), adc1_reading varchar(50), adc2_reading varchar(50), external_event varchar(50), control1 varchar(50), control2 varchar(50), system_version varchar(50), current_sense3 varchar(50), current_sense4 varchar(50), group_name varchar(10), primary key(mac, date_time))", DatabaseConnection);

        // No IF NOT EXISTS clause is used, so whether the table already exists is reported only
        // through the error path.
        try
        {
            // The cast to byte keeps only the low 8 bits. The 0 that CREATE TABLE normally yields
            // is preserved, and it differs from the 1 and 2 codes.
            return_value = (byte)MySqlCommand.ExecuteNonQuery();
        }
        catch (MySql.Data.MySqlClient.MySqlException my_sql_exception)
        {
            // The full exception text is logged before the result is set to 2.
            printfDatabaseErrorDiary(my_sql_exception.ToString());
            // 2 marks any MySQL error, including a table that already exists. Callers that run
            // this at every start should expect 2 after the first run.
            return_value = 2;
        }
        // 1 means there was no usable connection, 2 means MySQL raised an error, and any other
        // value is the low byte of the ExecuteNonQuery result.
        return return_value;
    }
}

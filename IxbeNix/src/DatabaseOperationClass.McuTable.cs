/*
 * Stores and reads timestamped controller readings in a MySQL table named mcu_table, and lists
 * rows of nl4_table in a chosen order, as partial members of DatabaseOperationClass that share its
 * DatabaseConnection field. Each method that runs SQL itself first checks that connection: if it
 * is null, or its state is Closed, the method returns its failure value without querying, and a
 * closed connection is also closed again and the field set to null. Inserts build their value
 * lists through appendMicroControlUnitValues, which binds one parameter per column. Reads map
 * columns by ordinal into MicroControlUnitClass or NL4StructClass objects. The capped add overload
 * chains queryMicroControlUnitData, deleteMicroControlUnitData and the single-row add to keep a
 * bounded history per MAC, and every caught MySqlException is logged through
 * printfDatabaseErrorDiary and turned into a status code or zero count.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using MySql.Data.MySqlClient;
using System.Data;

    public partial class DatabaseOperationClass
    {
        /// <summary>
        /// Appends one NL4StructClass per nl4_table row to nl4_struct_list, ordered by the given
        /// column and direction, and returns how many were appended. It returns 0 without querying
        /// when the connection is missing or closed, when parameter or sort is not one of the
        /// accepted values, or when the list is null. On a MySqlException the count is reset to 0,
        /// but entries already added before the failure stay in the list.
        /// </summary>
        public int queryNL4Data(string parameter, string sort, ref List<NL4StructClass> nl4_struct_list)
        {
            int count = 0;
            NL4StructClass temp = null;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return count;
            }

            // After this branch DatabaseConnection is null, so later calls stop at the null check
            // above until something assigns a new connection.
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return count;
            }

            //Argument Check

            switch (parameter)
            {
                // Only these four column names get past this switch; that is what allows parameter
                // to be concatenated straight into the ORDER BY clause below.
                case "status":
                    break;
                case "site_id":
                    break;
                case "wan_ip":
                    break;
                case "group_name":
                    break;

                // An unknown column name returns 0 before any SQL is built.
                default:
                    return count;
            }

            // Sort direction is limited the same way, to "asc" or "desc", because it is also
            // concatenated into the SQL text.
            switch (sort)
            {
                case "asc":
                    break;
                case "desc":
                    break;
                default:
                    return count;
            }

            if (nl4_struct_list != null)
            {
                // Column order in this select fixes the ordinals 0 to 21 used by the reader below;
                // adding or moving a column means renumbering every GetString, GetValue and
                // GetByte call.
                MySqlCommand query_cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe from nl4_table order by " + parameter + " " + sort + "", this.DatabaseConnection);
                try
                {
                    MySqlDataReader query_reader = query_cmd.ExecuteReader();
                    while (query_reader.Read())
                    {
                        // Read() has already returned true for this row, so this check does not
                        // skip any row that was read.
                        if (query_reader.HasRows == true)
                        {
                            temp = new NL4StructClass();
                            // Ordinals 0 to 12 are read without an IsDBNull check, so a NULL in
                            // any of those columns raises an exception rather than leaving the
                            // property unset.
                            temp.VPN_Address = query_reader.GetString(0);
                            temp.WAN_Address = query_reader.GetString(1);
                            temp.MAC_Address = query_reader.GetString(2);
                            // The (int) cast unboxes the value returned by GetValue, so ports,
                            // HTTP status, status and FAI must come back from the driver as Int32;
                            // any other numeric type fails the cast.
                            temp.Port = (int)query_reader.GetValue(3);
                            temp.HttpStatus = (int)query_reader.GetValue(4);
                            temp.IPv4 = query_reader.GetString(5);
                            temp.ClientId = query_reader.GetString(6);
                            temp.SiteId = query_reader.GetString(7);
                            temp.Status = (int)query_reader.GetValue(8);
                            temp.FAI = (int)query_reader.GetValue(9);
                            temp.NL4Verision = query_reader.GetString(10);
                            temp.NL4ConnectStatus = query_reader.GetString(11);
                            temp.HashKey = query_reader.GetString(12);
                            // Columns from https_port onward are optional: a NULL leaves the
                            // property at whatever value a new NL4StructClass starts with.
                            if (query_reader.IsDBNull(13) == false)
                            {
                                temp.S_Port = (int)query_reader.GetValue(13);
                            }
                            if (query_reader.IsDBNull(14) == false)
                            {
                                temp.NL4ExecutionStatus = (int)query_reader.GetValue(14);
                            }
                            if (query_reader.IsDBNull(15) == false)
                            {
                                query_reader.GetDateTime(15);
                            }
                            if (query_reader.IsDBNull(15) == false)
                            {
                                temp.ConnectTime = query_reader.GetDateTime(15);
                            }
                            if (query_reader.IsDBNull(16) == false)
                            {
                                query_reader.GetDateTime(16);
                            }
                            if (query_reader.IsDBNull(16) == false)
                            {
                                temp.OfflineTime = query_reader.GetDateTime(16);
                            }
                            // flash_state, device_type and iframe are read with GetByte, so they
                            // must fit a single byte, while device_state goes through the Int32
                            // unboxing cast like the columns above.
                            if (query_reader.IsDBNull(17) == false)
                            {
                                temp.FlashState = query_reader.GetByte(17);
                            }
                            if (query_reader.IsDBNull(18) == false)
                            {
                                temp.DeviceExpirationState = (int)query_reader.GetValue(18);
                            }
                            if (query_reader.IsDBNull(19) == false)
                            {
                                temp.DeviceType = query_reader.GetByte(19);
                            }
                            if (query_reader.IsDBNull(20) == false)
                            {
                                temp.GroupName = query_reader.GetString(20);
                            }
                            if (query_reader.IsDBNull(21) == false)
                            {
                                temp.Iframe = query_reader.GetByte(21);
                            }

                            // The object is added only after all columns were read, so a row that
                            // throws part-way is never appended.
                            nl4_struct_list.Add(temp);
                            count += 1;
                        }
                    }
                    query_reader.Close();
                }catch(MySqlException ex)
                {
                    // count is reset here, so a caller cannot tell from the return value how many
                    // entries were appended before the error.
                    this.printfDatabaseErrorDiary(ex.ToString());
                    count = 0;
                }
            }

            return count;
        }

        /// <summary>
        /// Creates mcu_table with mac plus date_time as the primary key, so each MAC can hold at
        /// most one reading per stored second. Returns 1 when there is no usable connection, 2 when
        /// the statement throws a MySqlException (for example, when the table already exists), and
        /// otherwise the affected-row count from ExecuteNonQuery cast to byte.
        /// </summary>
        public byte createMicroControlUnitDataTable()
        {
            byte result = 1;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // All reading columns are varchar, so temperatures, currents and ADC values are stored
            // and returned as text; group_name is capped at 10 characters.
            MySqlCommand query_cmd = new MySqlCommand("create table mcu_table" +
                                                     "(" +
                                                     "mac varchar(50), " +
                                                     "date_time datetime, " +
                                                     "status varchar(1000), " +
                                                     "version varchar(50), " +
                                                     "enclosure_temperature varchar(50), " +
                                                     "external_temperature varchar(50), " +
                                                     "current_sense1 varchar(50), " +
                                                     "current_sense2 varchar(50), " +
                                                     "adc1_reading varchar(50), " +
                                                     "adc2_reading varchar(50), " +
                                                     "external_event varchar(50), " +
                                                     "control1 varchar(50), " +
                                                     "control2 varchar(50), " +
                                                     "system_version varchar(50), " +
                                                     "current_sense3 varchar(50), " +
                                                     "current_sense4 varchar(50), " +
                                                     "group_name varchar(10), " +
                                                     "primary key(mac, date_time)" +
                                                     ")", DatabaseConnection);

            try
            {
                result = (byte)query_cmd.ExecuteNonQuery();
            }catch(MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }
            return result;
        }

        /// <summary>
        /// Reports whether mcu_table exists: 0 when it is found, 1 when it is not found or there is
        /// no usable connection, 2 on a MySqlException.
        /// </summary>
        public byte isMicroControlUnitDataTable()
        {
            byte result = 1;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // In the LIKE pattern each underscore matches any single character, which is why the
            // name read back is compared exactly below.
            MySqlCommand query_cmd = new MySqlCommand("show tables like 'mcu_table'", DatabaseConnection);

            try
            {
                MySqlDataReader query_reader = query_cmd.ExecuteReader();
                // Only the first returned row is examined; with no rows result stays 1.
                if (query_reader.Read())
                {

                    if (query_reader.IsDBNull(0) == false)
                    {
                        if(query_reader.GetString(0) == "mcu_table")
                        {
                            result = 0;
                        }
                    }
                }
                query_reader.Close();
            }catch(MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                result = 2;
            }

            return result;
        }

        private static string appendMicroControlUnitValues(MySqlCommand command, MicroControlUnitClass mcu_data, string suffix)
        {
            // The order of these names must match both the values array below and the column list
            // in the insert statements that call this method.
            string[] column_names = { "mac", "date_time", "status", "version", "enclosure_temperature", "external_temperature", "current_sense1", "current_sense2", "adc1_reading", "adc2_reading", "external_event", "control1", "control2", "system_version", "current_sense3", "current_sense4", "group_name" };
            string[] column_values = { mcu_data.MAC_Address,
                                       mcu_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                       mcu_data.Status,
                                       mcu_data.Version,
                                       mcu_data.EnclosureTemperature,
                                       mcu_data.ExternalTemperature,
                                       mcu_data.CurrentSense1,
                                       mcu_data.CurrentSense2,
                                       mcu_data.ADC1Reading,
                                       mcu_data.ADC2Reading,
                                       mcu_data.ExternalEvent,
                                       mcu_data.Control1,
                                       mcu_data.Control2,
                                       mcu_data.SystemVersion,
                                       mcu_data.CurrentSense3,
                                       mcu_data.CurrentSense4,
                                       mcu_data.GroupName };

            string values_string = "(";
            for (int i = 0; i < column_names.Length; i++)
            {
                if (i > 0)
                {
                    values_string += ",";
                }
                // The placeholder text and the parameter name are built from the same string, so
                // they always agree.
                string parameter_name = "@" + column_names[i] + suffix;
                values_string += parameter_name;
                command.Parameters.AddWithValue(parameter_name, column_values[i] ?? "");
            }
            return values_string + ")";
        }

        /// <summary>
        /// Inserts one reading and returns 0 when exactly one row was affected, 2 for any other
        /// affected count, 3 on a MySqlException, and 1 when the connection is unusable or
        /// mcu_struct_data is null.
        /// </summary>
        public byte addMicroControlUnitData(MicroControlUnitClass mcu_struct_data)
        {
            byte result = 1;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            if (mcu_struct_data != null)
            {
                // The command is created before its text because appendMicroControlUnitValues adds
                // the parameters to this same command object while the SQL string is being built.
                MySqlCommand insert_query_cmd = new MySqlCommand("", this.DatabaseConnection);
                // MySQL accepts VALUE as well as VALUES here; the column list must stay in step
                // with the names in appendMicroControlUnitValues.
                insert_query_cmd.CommandText = "insert into mcu_table (mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name) " +
                                               "value" + appendMicroControlUnitValues(insert_query_cmd, mcu_struct_data, "");
                try
                {
                    if (insert_query_cmd.ExecuteNonQuery() == 1)
                    {
                        result = 0;
                    }
                    else
                        result = 2;
                }catch(MySqlException ex)
                {
                    this.printfDatabaseErrorDiary(ex.ToString());
                    // A duplicate (mac, date_time) pair violates the primary key and ends up here
                    // with result 3.
                    result = 3;
                }
            }

            return result;
        }


        /// <summary>
        /// Inserts every element of the array with one multi-row INSERT statement and returns 0
        /// only when the affected-row count equals the array length, 2 for a different count, 3 on
        /// a MySqlException, and 1 when the connection is unusable or the array is null. Because it
        /// is one statement, a failing row such as a duplicate key causes a MySqlException rather
        /// than a partial count.
        /// </summary>
        public byte addMicroControlUnitData(ref MicroControlUnitClass[] mcu_struct_array_data)
        {
            byte result = 1;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            if (mcu_struct_array_data != null)
            {

                string mysql_string = "insert into mcu_table (mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name) value";
                // One command collects the parameters of all rows, which is why each row gets its
                // own suffix below.
                MySqlCommand insert_query_cmd = new MySqlCommand("", DatabaseConnection);

                for (int i = 0; i < mcu_struct_array_data.Length; i++)
                {
                    if (i > 0)
                    {
                        mysql_string += ",";
                    }

                    // Element i gets suffix "_i", so three readings bind @mac_0, @mac_1 and @mac_2
                    // on the same command without clashing.
                    mysql_string += appendMicroControlUnitValues(insert_query_cmd, mcu_struct_array_data[i], "_" + i);
                }


                // CommandText is assigned only once the full row list exists, after every
                // parameter has been added.
                insert_query_cmd.CommandText = mysql_string;
                try
                {
                    if (insert_query_cmd.ExecuteNonQuery() == mcu_struct_array_data.Length)
                    {
                        result = 0;
                    }
                    else
                        result = 2;
                }catch(MySqlException ex)
                {
                    this.printfDatabaseErrorDiary(ex.ToString());
                    result = 3;
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps at most restrict_number stored readings for restrict_mac after a new one is added.
        /// It loads the oldest readings first, deletes enough of them to leave restrict_number - 1,
        /// then inserts mcu_struct_data with the single-row overload and returns that call's status
        /// code. For example, with restrict_number 5 and 7 stored rows, 3 are deleted, leaving 4,
        /// and the insert makes 5.
        /// </summary>
        public byte addMicroControlUnitData(string restrict_mac,uint restrict_number,MicroControlUnitClass mcu_struct_data)
        {
            byte result = 1;
            // The buffer holds twice the limit; queryMicroControlUnitData fills at most this many
            // entries, so no more than this many stored rows are counted and at most
            // restrict_number + 1 are deleted per call.
            MicroControlUnitClass[] mcu_struct_array = new MicroControlUnitClass[restrict_number * 2];
           

            // Each entry must already be an object, because the array overload of
            // queryMicroControlUnitData writes into existing elements instead of creating them.
            for(int i = 0; i < restrict_number * 2; i++)
            {
                mcu_struct_array[i] = new MicroControlUnitClass();
            }

            // Rows come back ordered by date_time ascending, so index 0 onward are the oldest
            // readings, which are the ones deleted below.
            uint query_result = (uint)this.queryMicroControlUnitData(restrict_mac, ref mcu_struct_array);
         

            // With restrict_number 0 the buffer is empty, the query returns 0, and the > 0 test
            // skips deletion so the reading is simply added.
            if (query_result >= restrict_number && query_result > 0)
            {
                // Stored count minus the limit, plus one for the reading about to be inserted, is
                // the number of oldest rows to remove.
                query_result -= restrict_number;
                query_result += 1; //插入一筆新的資料
                for (int i=0; i< query_result; i++)
                {
                    // Each delete targets one exact (mac, date_time) key; its returned row count
                    // is not checked before the insert.
                    this.deleteMicroControlUnitData(mcu_struct_array[i].MAC_Address, mcu_struct_array[i].DateTime);
                }
            }
            result = this.addMicroControlUnitData(mcu_struct_data);

            return result;
        }

        /// <summary>
        /// Deletes every reading for one MAC and returns the number of rows removed, or 0 when mac
        /// is null or empty, the connection is unusable, or a MySqlException occurs.
        /// </summary>
        public int deleteMicroControlUnitData(string mac)
        {
            int result = 0;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // A null or empty mac returns 0 without running the delete.
            if (mac != null)
            {
                if (mac != "")
                {
                    MySqlCommand delete_cmd = new MySqlCommand("delete from mcu_table where mac = @mac", DatabaseConnection);
                    delete_cmd.Parameters.AddWithValue("@mac", mac);
                    try
                    {
                        result = delete_cmd.ExecuteNonQuery();
                    }catch(MySqlException ex)
                    {
                        this.printfDatabaseErrorDiary(ex.ToString());
                        result = 0;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Deletes the single reading with this MAC and timestamp and returns the rows removed,
        /// normally 0 or 1 because (mac, date_time) is the primary key.
        /// </summary>
        public int deleteMicroControlUnitData(string mac,DateTime datatime)
        {
            int result = 0;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            if (mac != null)
            {
                if (mac != "")
                {
                    MySqlCommand delete_cmd = new MySqlCommand("delete from mcu_table where mac = @mac and date_time = @date_time", DatabaseConnection);
                    delete_cmd.Parameters.AddWithValue("@mac", mac);
                    // The timestamp is formatted to whole seconds, matching how
                    // appendMicroControlUnitValues stores it, so a DateTime with a fractional
                    // second still finds the stored row.
                    delete_cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
                    try
                    {
                        result = delete_cmd.ExecuteNonQuery();
                    }catch(MySqlException ex)
                    {
                        this.printfDatabaseErrorDiary(ex.ToString());
                        result = 0;
                    }
                } 
            }

            return result;
        }



        /// <summary>
        /// Parameter order (DateTime first) is the only thing that separates this overload from the
        /// exact-match one above; this one removes every reading of the MAC strictly older than
        /// datatime and returns how many were removed.
        /// </summary>
        public int deleteMicroControlUnitData(DateTime datatime,string mac)
        {
            int result = 0;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // Null or empty mac returns 0 before any SQL is built, as in the other delete
            // overloads.
            if (mac == null)
                return result;
            if (mac == "")
                return result;


            // The strict < keeps a reading stamped exactly at datatime.
            MySqlCommand delete_cmd = new MySqlCommand("delete from mcu_table where date_time < @date_time and mac = @mac", DatabaseConnection);
            delete_cmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
            delete_cmd.Parameters.AddWithValue("@mac", mac);
            try
            {
                result = delete_cmd.ExecuteNonQuery();
            }catch(MySqlException ex)
            {
                this.printfDatabaseErrorDiary(ex.ToString());
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Copies the readings of one MAC, oldest first, into the existing elements of
        /// mcu_struct_class_array and returns how many elements were filled. Every element up to
        /// the array length must already be non-null. Rows beyond the array length are read but
        /// ignored, so the return value never exceeds the length.
        /// </summary>
        public int queryMicroControlUnitData(string mac,ref MicroControlUnitClass[] mcu_struct_class_array)
        {
            int result = 0;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // A null mac returns 0; an empty string is still queried.
            if (mac != null)
            {
                MySqlCommand query_cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name " +
                                                        "from mcu_table " +
                                                        "where mac = @mac order by date_time ASC", DatabaseConnection);
                query_cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader query_reader = query_cmd.ExecuteReader();
                    while (query_reader.Read())
                    {
                        // This bound makes the array length act as a cap instead of an overflow;
                        // the remaining rows are still read from the reader but not stored.
                        if (result < mcu_struct_class_array.Length)
                        {
                            // Ordinals 0 to 13 are read without an IsDBNull check, so a NULL in
                            // those columns raises an exception instead of being skipped.
                            mcu_struct_class_array[result].MAC_Address = query_reader.GetString(0);
                            query_reader.GetDateTime(1);
                            mcu_struct_class_array[result].DateTime = query_reader.GetDateTime(1);
                            mcu_struct_class_array[result].Status = query_reader.GetString(2);
                            mcu_struct_class_array[result].Version = query_reader.GetString(3);
                            mcu_struct_class_array[result].EnclosureTemperature = query_reader.GetString(4);
                            mcu_struct_class_array[result].ExternalTemperature = query_reader.GetString(5);
                            mcu_struct_class_array[result].CurrentSense1 = query_reader.GetString(6);
                            mcu_struct_class_array[result].CurrentSense2 = query_reader.GetString(7);
                            mcu_struct_class_array[result].ADC1Reading = query_reader.GetString(8);
                            mcu_struct_class_array[result].ADC2Reading = query_reader.GetString(9);
                            mcu_struct_class_array[result].ExternalEvent = query_reader.GetString(10);
                            mcu_struct_class_array[result].Control1 = query_reader.GetString(11);
                            mcu_struct_class_array[result].Control2 = query_reader.GetString(12);
                            mcu_struct_class_array[result].SystemVersion = query_reader.GetString(13);
                            // For NULL current_sense3, current_sense4 or group_name the element
                            // keeps whatever value it already had, which may come from an earlier
                            // use of the same array.
                            if (query_reader.IsDBNull(14) == false)
                            {
                                mcu_struct_class_array[result].CurrentSense3 = query_reader.GetString(14);
                            }
                            if(query_reader.IsDBNull(15) == false)
                            {
                                mcu_struct_class_array[result].CurrentSense4 = query_reader.GetString(15);
                            }
                            if (query_reader.IsDBNull(16) == false)
                            {
                                mcu_struct_class_array[result].GroupName = query_reader.GetString(16);
                            }
                            result++;
                        }
                    }
                    query_reader.Close();
                }
                catch (MySqlException ex)
                {
                    this.printfDatabaseErrorDiary(ex.ToString());
                    // result returns to 0 on error even though some elements may already have been
                    // overwritten.
                    result = 0;
                }
            }

            return result;
         }


        

        /// <summary>
        /// Appends a new MicroControlUnitClass for every stored reading of one MAC, oldest first,
        /// to mcu_struct_class_list and returns how many were appended. The list must be non-null;
        /// items already in it stay in place.
        /// </summary>
        public int queryMicroControlUnitData(string mac, ref List<MicroControlUnitClass> mcu_struct_class_list)
        {
            int result = 0;
            MicroControlUnitClass mcu_temp = null;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            // A null mac returns 0 without querying; an empty string is still sent as a filter.
            if (mac != null)
            {
                MySqlCommand query_cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name " +
                                                        "from mcu_table " +
                                                        "where mac = @mac order by date_time ASC", DatabaseConnection);
                query_cmd.Parameters.AddWithValue("@mac", mac);

                try
                {
                    MySqlDataReader query_reader = query_cmd.ExecuteReader();
                    while (query_reader.Read())
                    {
                        // A fresh object for each row means that NULL optional columns leave these
                        // properties at their default values instead of carrying data over from
                        // another row.
                        mcu_temp = new MicroControlUnitClass();
                        mcu_temp.MAC_Address = query_reader.GetString(0);
                        query_reader.GetDateTime(1);
                        mcu_temp.DateTime = query_reader.GetDateTime(1);
                        mcu_temp.Status = query_reader.GetString(2);
                        mcu_temp.Version = query_reader.GetString(3);
                        mcu_temp.EnclosureTemperature = query_reader.GetString(4);
                        mcu_temp.ExternalTemperature = query_reader.GetString(5);
                        mcu_temp.CurrentSense1 = query_reader.GetString(6);
                        mcu_temp.CurrentSense2 = query_reader.GetString(7);
                        mcu_temp.ADC1Reading = query_reader.GetString(8);
                        mcu_temp.ADC2Reading = query_reader.GetString(9);
                        mcu_temp.ExternalEvent = query_reader.GetString(10);
                        mcu_temp.Control1 = query_reader.GetString(11);
                        mcu_temp.Control2 = query_reader.GetString(12);
                        mcu_temp.SystemVersion = query_reader.GetString(13);
                        if (query_reader.IsDBNull(14) == false)
                        {
                            mcu_temp.CurrentSense3 = query_reader.GetString(14);
                        }
                        if (query_reader.IsDBNull(15) == false)
                        {
                            mcu_temp.CurrentSense4 = query_reader.GetString(15);
                        }
                        if (query_reader.IsDBNull(16) == false)
                        {
                            mcu_temp.GroupName = query_reader.GetString(16);
                        }

                        mcu_struct_class_list.Add(mcu_temp);
                        result++;
                    }
                    query_reader.Close();
                }
                catch (MySqlException ex)
                {
                    // Items appended before the exception remain in the list although the returned
                    // count is 0.
                    this.printfDatabaseErrorDiary(ex.ToString());
                    result = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Same mapping as the MAC overload above, but filtered by group_name; the parameter order
        /// (list first) is what separates the two overloads. Returns the number of readings
        /// appended, 0 for a null group_name, an unusable connection or an error.
        /// </summary>
        public int queryMicroControlUnitData(ref List<MicroControlUnitClass> mcu_struct_class_list,string group_name)
        {
            int result = 0;
            MicroControlUnitClass mcu_temp = null;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            if (group_name != null)
            {
                // Rows of every MAC in the group come back in a single list, ordered only by
                // date_time, so readings of different devices are interleaved.
                MySqlCommand query_cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name " +
                                                        "from mcu_table " +
                                                        "where group_name = @group_name order by date_time ASC", DatabaseConnection);
                query_cmd.Parameters.AddWithValue("@group_name", group_name);

                try
                {
                    MySqlDataReader query_reader = query_cmd.ExecuteReader();
                    while (query_reader.Read())
                    {
                        mcu_temp = new MicroControlUnitClass();
                        mcu_temp.MAC_Address = query_reader.GetString(0);
                        query_reader.GetDateTime(1);
                        mcu_temp.DateTime = query_reader.GetDateTime(1);
                        mcu_temp.Status = query_reader.GetString(2);
                        mcu_temp.Version = query_reader.GetString(3);
                        mcu_temp.EnclosureTemperature = query_reader.GetString(4);
                        mcu_temp.ExternalTemperature = query_reader.GetString(5);
                        mcu_temp.CurrentSense1 = query_reader.GetString(6);
                        mcu_temp.CurrentSense2 = query_reader.GetString(7);
                        mcu_temp.ADC1Reading = query_reader.GetString(8);
                        mcu_temp.ADC2Reading = query_reader.GetString(9);
                        mcu_temp.ExternalEvent = query_reader.GetString(10);
                        mcu_temp.Control1 = query_reader.GetString(11);
                        mcu_temp.Control2 = query_reader.GetString(12);
                        mcu_temp.SystemVersion = query_reader.GetString(13);
                        if (query_reader.IsDBNull(14) == false)
                        {
                            mcu_temp.CurrentSense3 = query_reader.GetString(14);
                        }
                        if (query_reader.IsDBNull(15) == false)
                        {
                            mcu_temp.CurrentSense4 = query_reader.GetString(15);
                        }
                        if (query_reader.IsDBNull(16) == false)
                        {
                            mcu_temp.GroupName = query_reader.GetString(16);
                        }

                        mcu_struct_class_list.Add(mcu_temp);
                        result++;
                    }
                    query_reader.Close();
                }
                catch (MySqlException ex)
                {
                    this.printfDatabaseErrorDiary(ex.ToString());
                    result = 0;
                }
            }

            return result;
        }



        /// <summary>
        /// Fills the existing array elements with one MAC's readings whose date_time falls between
        /// start_time and end_time, oldest first, and returns how many elements were filled.
        /// Elements must be non-null, and rows beyond the array length are ignored as in the array
        /// overload without a time range.
        /// </summary>
        public int queryMicroControlUnitData(string mac, ref MicroControlUnitClass[] mcu_struct_class_array, DateTime start_time, DateTime end_time)
        {
            int result = 0;

            //OverLoad Check
            if (this.DatabaseConnection == null)
            {
                return result;
            }

            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                this.DatabaseConnection.Close();
                this.DatabaseConnection = null;
                return result;
            }

            if (mac != null)
            {
                MySqlCommand query_cmd = new MySqlCommand("select mac, date_time, status, version, enclosure_temperature, external_temperature, current_sense1, current_sense2, adc1_reading, adc2_reading, external_event, control1, control2, system_version, current_sense3, current_sense4, group_name " +
                                                        "from mcu_table " +
                                                        "where mac = @mac and date_time between @start_time and @end_time order by date_time ASC", DatabaseConnection);
                query_cmd.Parameters.AddWithValue("@mac", mac);
                // Both bounds are sent at whole-second precision, the same format used when
                // readings are stored.
                query_cmd.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
                query_cmd.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));

                try
                {
                    MySqlDataReader query_reader = query_cmd.ExecuteReader();
                    while (query_reader.Read())
                    {
                        // The array length caps the number of rows copied; the count returned is
                        // the number filled, not the number of matching rows.
                        if (result < mcu_struct_class_array.Length)
                        {
                            mcu_struct_class_array[result].MAC_Address = query_reader.GetString(0);
                            query_reader.GetDateTime(1);
                            mcu_struct_class_array[result].DateTime = query_reader.GetDateTime(1);
                            mcu_struct_class_array[result].Status = query_reader.GetString(2);
                            mcu_struct_class_array[result].Version = query_reader.GetString(3);
                            mcu_struct_class_array[result].EnclosureTemperature = query_reader.GetString(4);
                            mcu_struct_class_array[result].ExternalTemperature = query_reader.GetString(5);
                            mcu_struct_class_array[result].CurrentSense1 = query_reader.GetString(6);
                            mcu_struct_class_array[result].CurrentSense2 = query_reader.GetString(7);
                            mcu_struct_class_array[result].ADC1Reading = query_reader.GetString(8);
                            mcu_struct_class_array[result].ADC2Reading = query_reader.GetString(9);
                            mcu_struct_class_array[result].ExternalEvent = query_reader.GetString(10);
                            mcu_struct_class_array[result].Control1 = query_reader.GetString(11);
                            mcu_struct_class_array[result].Control2 = query_reader.GetString(12);
                            mcu_struct_class_array[result].SystemVersion = query_reader.GetString(13);
                            if (query_reader.IsDBNull(14) == false)
                            {
                                mcu_struct_class_array[result].CurrentSense3 = query_reader.GetString(14);
                            }
                            if (query_reader.IsDBNull(15) == false)
                            {
                                mcu_struct_class_array[result].CurrentSense4 = query_reader.GetString(15);
                            }
                            // A NULL current_sense3, current_sense4 or group_name leaves the
                            // element's existing value in place.
                            if (query_reader.IsDBNull(16) == false)
                            {
                                mcu_struct_class_array[result].GroupName = query_reader.GetString(16);
                            }

                            result++;
                        }
                    }
                    query_reader.Close();
                }
                catch (MySqlException ex)
                {
                    // Elements already written before the exception keep their new values while
                    // the method returns 0.
                    this.printfDatabaseErrorDiary(ex.ToString());
                    result = 0;
                }
            }

            return result;
        }
    }

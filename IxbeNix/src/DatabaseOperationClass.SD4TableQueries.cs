/*
 * Reads rows for one device address from a MySQL table chosen by number and copies their 32
 * columns into SD4TablexClass objects. Every overload of querySD4TablexData follows the same path:
 * check the shared DatabaseConnection, build a select list in a fixed column order, bind the
 * address as @mac, then copy each row by column index. The overloads differ in where rows go (a
 * caller-allocated array, an appended list or one object) and in how rows are filtered and
 * ordered. Each returns how many rows it copied, and 0 when it has no usable connection, a null
 * mac, a rejected sort or a MySqlException. A connection found closed is set to null, so later
 * calls return 0 until the field is assigned again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Management;
using System.Text;
using MySql.Data.MySqlClient;
	public partial class DatabaseOperationClass
	{
		/// <summary>
		/// Fills a caller-supplied array with the device's rows, oldest first. Each element must
		/// already exist, with Event holding at least 2 slots and the four grouped arrays at least
		/// 4, because they are written by index. The array caps the result: with Length 10 and 25
		/// matching rows, elements 0 to 9 are filled and 10 is returned.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, ref SD4TablexClass[] struct_class_array)
		{
			// data_count is both the next array index to write and the value returned.
			int data_count = 0;
			// Without a connection the array is left as it was and 0 is returned.
			if (DatabaseConnection == null)
				return data_count;
			// A closed connection is closed again and the field is cleared, so this call and every
			// later one stop at the null check above.
			if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
			{
				DatabaseConnection.Close();
				DatabaseConnection = null;
				return data_count;
			}

			// A null mac skips the query entirely, so 0 comes back with nothing written.
			if (mac != null)
			{
				// The select order fixes the reader indexes used below: eight single columns at 0
				// to 7, then six groups of four. That makes 32 columns, 0 to 31, so adding or
				// moving a column here means changing the reads to match.
				string query = "select ";
				query += "mac, date_time, version, state, temperature, humidity, event1, event2";
				// Each loop adds four columns suffixed 1 to 4, and the groups come in the same
				// order the read loops consume them.
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_description_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", voltage_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", current_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", power_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", fai_state_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_status_" + (i + 1).ToString();
				}
				// The table name comes from table_num (3 gives sd4_3_table), while the address
				// goes in as the @mac parameter. Rows come oldest first.
				query += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
				MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
				command.Parameters.AddWithValue("@mac", mac);
				int next;
				try
				{
					// The reader keeps the connection busy until the Close after the loop, which
					// lets the next command run on it.
					MySqlDataReader reader = command.ExecuteReader();
					while (reader.Read())
					{
						// Rows beyond the array's length are still read but dropped, so the loop
						// runs to the end of the result set.
						if (data_count < struct_class_array.Length)
						{
							// Every value is taken by position in the select list, not by column
							// name.
							struct_class_array[data_count].MAC_Address = reader.GetString(0);
							reader.GetDateTime(1);
							struct_class_array[data_count].DateTime = reader.GetDateTime(1);
							struct_class_array[data_count].Version = reader.GetString(2);
							struct_class_array[data_count].State = reader.GetString(3);
							struct_class_array[data_count].Temperature = reader.GetString(4);
							struct_class_array[data_count].Humidity = reader.GetString(5);
							struct_class_array[data_count].Event[0] = reader.GetString(6);
							struct_class_array[data_count].Event[1] = reader.GetString(7);
							// next walks the 24 grouped columns in order. ZoneDescription takes 8
							// to 11, Voltage 12 to 15, Current 16 to 19, Power 20 to 23, FAI_State
							// 24 to 27 and ZoneStatus 28 to 31.
							next = 8;
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneDescription[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Voltage[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Current[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Power[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].FAI_State[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneStatus[j] = reader.GetString(next++);
							}
							// The count advances only for rows actually stored, so it never passes
							// the array's length.
							data_count++;
						}
					}
					reader.Close();
				}
				catch (MySqlException ex)
				{
					// The exception text goes to printfDatabaseErrorDiary and 0 is returned. Array
					// elements written before the failure keep their new values.
					printfDatabaseErrorDiary(ex.ToString());
					data_count = 0;
				}
			}
			return data_count;
		}
		/// <summary>
		/// Appends one new SD4TablexClass per row, oldest first, with no cap. The list must not be
		/// null, and entries it already holds are kept. The return value counts only the rows this
		/// call appended, not the list's total size.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list)
		{
            int data_count = 0;
			// The variable is reassigned for each row, so every list entry is a separate object.
			SD4TablexClass one_data = null;
            if (DatabaseConnection == null)
                return data_count;
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return data_count;
            }

            if (mac != null)
            {
                string query = "select ";
                query += "mac, date_time, version, state, temperature, humidity, event1, event2";
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_description_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", voltage_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", current_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", power_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", fai_state_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_status_" + (i + 1).ToString();
                }
                query += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time ASC";
                MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
                command.Parameters.AddWithValue("@mac", mac);
                int next;
                try
                {
                    MySqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
						// The new object's Event and grouped arrays are indexed directly, so the
						// type's own initialization must give them at least 2 and 4 slots.
						one_data = new SD4TablexClass();
                        one_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        one_data.DateTime = reader.GetDateTime(1);
                        one_data.Version = reader.GetString(2);
                        one_data.State = reader.GetString(3);
                        one_data.Temperature = reader.GetString(4);
                        one_data.Humidity = reader.GetString(5);
                        one_data.Event[0] = reader.GetString(6);
                        one_data.Event[1] = reader.GetString(7);
                        next = 8;
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneDescription[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Voltage[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Current[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Power[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.FAI_State[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneStatus[j] = reader.GetString(next++);
                        }
                        // An entry is added only after all 32 columns are copied, so a row that
                        // fails partway is never added.
                        struct_class_list.Add(one_data);
						data_count++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // The call returns 0 on failure, but rows appended before the exception stay
                    // in the list.
                    data_count = 0;
                }
            }
            return data_count;
        }
		/// <summary>
		/// Same as the first array overload, but only rows whose date_time lies between start_time
		/// and end_time are taken, still oldest first.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, ref SD4TablexClass[] struct_class_array, DateTime start_time, DateTime end_time)
		{
			int data_count = 0;
			if (DatabaseConnection == null)
				return data_count;
			if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
			{
				DatabaseConnection.Close();
				DatabaseConnection = null;
				return data_count;
			}

			if (mac != null)
			{
				string query = "select ";
				query += "mac, date_time, version, state, temperature, humidity, event1, event2";
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_description_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", voltage_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", current_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", power_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", fai_state_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_status_" + (i + 1).ToString();
				}
				// The bounds are written into the SQL as text in 24-hour yyyy-MM-dd HH:mm:ss form,
				// dropping fractional seconds. BETWEEN includes both ends, so an 08:00:00 to
				// 09:00:00 range keeps a row stamped exactly 09:00:00. A start later than the end
				// matches nothing.
				query += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
				MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
				command.Parameters.AddWithValue("@mac", mac);
				int next;
				try
				{
					MySqlDataReader reader = command.ExecuteReader();
					while (reader.Read())
					{
						// As in the first overload, matches beyond the array's length are skipped,
						// so a wide range fills only the earliest Length rows.
						if (data_count < struct_class_array.Length)
						{
							struct_class_array[data_count].MAC_Address = reader.GetString(0);
							reader.GetDateTime(1);
							struct_class_array[data_count].DateTime = reader.GetDateTime(1);
							struct_class_array[data_count].Version = reader.GetString(2);
							struct_class_array[data_count].State = reader.GetString(3);
							struct_class_array[data_count].Temperature = reader.GetString(4);
							struct_class_array[data_count].Humidity = reader.GetString(5);
							struct_class_array[data_count].Event[0] = reader.GetString(6);
							struct_class_array[data_count].Event[1] = reader.GetString(7);
							next = 8;
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneDescription[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Voltage[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Current[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Power[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].FAI_State[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneStatus[j] = reader.GetString(next++);
							}
							data_count++;
						}
					}
					reader.Close();
				}
				catch (MySqlException ex)
				{
					printfDatabaseErrorDiary(ex.ToString());
					data_count = 0;
				}
			}
			return data_count;
		}
		/// <summary>
		/// List form of the time-range query: it appends every row in the inclusive range, oldest
		/// first, and returns the number appended by this call.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, ref List<SD4TablexClass> struct_class_list, DateTime start_time, DateTime end_time)
		{
			int data_count = 0;
			// Holds the row object currently being filled, and a new one is made on each pass.
			SD4TablexClass one_data = null;
			if (DatabaseConnection == null)
				return data_count;
			if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
			{
				DatabaseConnection.Close();
				DatabaseConnection = null;
				return data_count;
			}

            if (mac != null)
            {
                string query = "select ";
                query += "mac, date_time, version, state, temperature, humidity, event1, event2";
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_description_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", voltage_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", current_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", power_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", fai_state_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_status_" + (i + 1).ToString();
                }
                // The range text is built exactly as in the array overload, so both overloads
                // select the same rows for the same bounds.
                query += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time between '" + start_time.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + end_time.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
                MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
                command.Parameters.AddWithValue("@mac", mac);
                int next;
                try
                {
                    MySqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // A new object for each row keeps list entries from sharing state.
                        one_data = new SD4TablexClass();
                        one_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        one_data.DateTime = reader.GetDateTime(1);
                        one_data.Version = reader.GetString(2);
                        one_data.State = reader.GetString(3);
                        one_data.Temperature = reader.GetString(4);
                        one_data.Humidity = reader.GetString(5);
                        one_data.Event[0] = reader.GetString(6);
                        one_data.Event[1] = reader.GetString(7);
                        next = 8;
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneDescription[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Voltage[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Current[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Power[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.FAI_State[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneStatus[j] = reader.GetString(next++);
                        }
                        // Rows are appended in order as they are read, and there is no limit on
                        // how many.
                        struct_class_list.Add(one_data);
                        data_count++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // On failure the call reports 0, while earlier appended rows remain in the
                    // list.
                    data_count = 0;
                }
            }
            return data_count;
        }

		/// <summary>
		/// Lets the caller choose the date_time order. Only the exact strings "ASC" and "DESC" are
		/// accepted, since sort is pasted into the SQL text. Anything else, including "asc" or
		/// null, returns 0 before the database is touched.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, string sort, ref SD4TablexClass[] struct_class_array)
		{
			int data_count = 0;
			if (DatabaseConnection == null)
				return data_count;
			if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
			{
				DatabaseConnection.Close();
				DatabaseConnection = null;
				return data_count;
			}

			// A null sort matches no case and falls to default, returning 0 like any other
			// rejected value.
			switch (sort)
			{
				case "ASC":
				case "DESC":
					break;
				default:
					return data_count;
			}

			if (mac != null)
			{
				string query = "select ";
				query += "mac, date_time, version, state, temperature, humidity, event1, event2";
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_description_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", voltage_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", current_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", power_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", fai_state_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_status_" + (i + 1).ToString();
				}
				// The sort decides which rows survive the array cap. With Length 5 and 20 matching
				// rows, DESC fills the five newest, newest first, and ASC fills the five oldest.
				query += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort.ToString();
				MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
				command.Parameters.AddWithValue("@mac", mac);
				int next;
				try
				{
					MySqlDataReader reader = command.ExecuteReader();
					while (reader.Read())
					{
						// Rows past capacity are discarded here, after ordering has already been
						// applied by the query.
						if (data_count < struct_class_array.Length)
						{
							struct_class_array[data_count].MAC_Address = reader.GetString(0);
							reader.GetDateTime(1);
							struct_class_array[data_count].DateTime = reader.GetDateTime(1);
							struct_class_array[data_count].Version = reader.GetString(2);
							struct_class_array[data_count].State = reader.GetString(3);
							struct_class_array[data_count].Temperature = reader.GetString(4);
							struct_class_array[data_count].Humidity = reader.GetString(5);
							struct_class_array[data_count].Event[0] = reader.GetString(6);
							struct_class_array[data_count].Event[1] = reader.GetString(7);
							next = 8;
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneDescription[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Voltage[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Current[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].Power[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].FAI_State[j] = reader.GetString(next++);
							}
							for (int j = 0; j < 4; j++)
							{
								struct_class_array[data_count].ZoneStatus[j] = reader.GetString(next++);
							}
							// The count reflects stored rows only, at most the array length.
							data_count++;
						}
					}
					reader.Close();
				}
				catch (MySqlException ex)
				{
					printfDatabaseErrorDiary(ex.ToString());
					data_count = 0;
				}
			}
			return data_count;
		}
		/// <summary>
		/// List form of the caller-ordered query: it validates sort the same way, then appends
		/// every row in the requested order.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, string sort, ref List<SD4TablexClass> struct_class_list)
		{
            int data_count = 0;
            SD4TablexClass one_data = null;
            if (DatabaseConnection == null)
                return data_count;
            if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                DatabaseConnection.Close();
                DatabaseConnection = null;
                return data_count;
            }

            // The check comes before the mac check, so a rejected sort returns 0 even when mac is
            // valid.
            switch (sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return data_count;
            }

            if (mac != null)
            {
                string query = "select ";
                query += "mac, date_time, version, state, temperature, humidity, event1, event2";
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_description_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", voltage_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", current_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", power_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", fai_state_" + (i + 1).ToString();
                }
                for (int i = 0; i < 4; i++)
                {
                    query += ", zone_status_" + (i + 1).ToString();
                }
                // Because sort is already limited to ASC or DESC, the order clause is one of
                // exactly two forms.
                query += " from sd4_" + table_num.ToString() + "_table where mac = @mac order by date_time " + sort.ToString();
                MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
                command.Parameters.AddWithValue("@mac", mac);
                int next;
                try
                {
                    MySqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
						// A new object for each row, filled from columns 0 to 31 like the other
						// overloads.
						one_data = new SD4TablexClass();
                        one_data.MAC_Address = reader.GetString(0);
                        reader.GetDateTime(1);
                        one_data.DateTime = reader.GetDateTime(1);
                        one_data.Version = reader.GetString(2);
                        one_data.State = reader.GetString(3);
                        one_data.Temperature = reader.GetString(4);
                        one_data.Humidity = reader.GetString(5);
                        one_data.Event[0] = reader.GetString(6);
                        one_data.Event[1] = reader.GetString(7);
                        next = 8;
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneDescription[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Voltage[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Current[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.Power[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.FAI_State[j] = reader.GetString(next++);
                        }
                        for (int j = 0; j < 4; j++)
                        {
                            one_data.ZoneStatus[j] = reader.GetString(next++);
                        }
                        // Entries keep the query's order, so with DESC the first one appended is
                        // the newest row.
                        struct_class_list.Add(one_data);
						data_count++;
                    }
                    reader.Close();
                }
                catch (MySqlException ex)
                {
                    printfDatabaseErrorDiary(ex.ToString());
                    // A failure gives 0, but entries already appended are not removed.
                    data_count = 0;
                }
            }
            return data_count;
        }
		/// <summary>
		/// Loads the one row whose date_time equals datatime to the second into the caller's object
		/// and returns 1, or returns 0 when no row matches. The object must be non-null with its
		/// arrays allocated, and it is left unchanged when nothing matches.
		/// </summary>
		public int querySD4TablexData(int table_num, string mac, DateTime datatime, ref SD4TablexClass struct_class)
		{
			int data_count = 0;
			if (DatabaseConnection == null)
				return data_count;
			if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
			{
				DatabaseConnection.Close();
				DatabaseConnection = null;
				return data_count;
			}

			if (mac != null)
			{
				string query = "select ";
				query += "mac, date_time, version, state, temperature, humidity, event1, event2";
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_description_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", voltage_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", current_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", power_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", fai_state_" + (i + 1).ToString();
				}
				for (int i = 0; i < 4; i++)
				{
					query += ", zone_status_" + (i + 1).ToString();
				}
				// The timestamp is compared as yyyy-MM-dd HH:mm:ss text, so any milliseconds in
				// datatime are ignored. The order clause cannot rank rows that share the same
				// date_time.
				query += " from sd4_" + table_num.ToString() + "_table where mac = @mac and date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "' order by date_time ASC";
				MySqlCommand command = new MySqlCommand(query, DatabaseConnection);
				command.Parameters.AddWithValue("@mac", mac);
				int next;
				try
				{
					MySqlDataReader reader = command.ExecuteReader();
					// Only the first row is read. If several rows share the timestamp, the rest
					// are ignored and which one is taken is not fixed by the query.
					if (reader.Read())
					{
						struct_class.MAC_Address = reader.GetString(0);
						reader.GetDateTime(1);
						struct_class.DateTime = reader.GetDateTime(1);
						struct_class.Version = reader.GetString(2);
						struct_class.State = reader.GetString(3);
						struct_class.Temperature = reader.GetString(4);
						struct_class.Humidity = reader.GetString(5);
						struct_class.Event[0] = reader.GetString(6);
						struct_class.Event[1] = reader.GetString(7);
						// The same column layout as the other overloads: grouped values start at
						// index 8 and end at 31.
						next = 8;
						for (int j = 0; j < 4; j++)
						{
							struct_class.ZoneDescription[j] = reader.GetString(next++);
						}
						for (int j = 0; j < 4; j++)
						{
							struct_class.Voltage[j] = reader.GetString(next++);
						}
						for (int j = 0; j < 4; j++)
						{
							struct_class.Current[j] = reader.GetString(next++);
						}
						for (int j = 0; j < 4; j++)
						{
							struct_class.Power[j] = reader.GetString(next++);
						}
						for (int j = 0; j < 4; j++)
						{
							struct_class.FAI_State[j] = reader.GetString(next++);
						}
						for (int j = 0; j < 4; j++)
						{
							struct_class.ZoneStatus[j] = reader.GetString(next++);
						}
						// The count can only reach 1 here, so callers can treat the result as
						// found or not found.
						data_count++;
					}
					reader.Close();
				}
				catch (MySqlException ex)
				{
					printfDatabaseErrorDiary(ex.ToString());
					// A MySqlException yields 0, but fields copied into struct_class before the
					// failure keep their new values.
					data_count = 0;
				}
			}
			return data_count;
		}
	}

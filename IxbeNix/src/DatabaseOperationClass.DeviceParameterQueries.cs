/*
 * Runs read-only MySQL queries over the shared DatabaseConnection, either for firmware-upgrade
 * rows or for a single column of a device parameter table. Each public method follows the same
 * sequence: validate the caller's names, check that the connection is usable, build the SQL text,
 * bind the caller's values as parameters, read the rows, and return how many were accepted. Every
 * method returns 0 when it rejects its input or finds the connection missing or closed, and also
 * when a MySqlException occurs. The three queryDeviceParameterDatas overloads differ only in their
 * WHERE clause (MAC and time, MAC only, time only) and in whether results overwrite one string or
 * are appended to a list. isPlainIdentifier is the first gate for the table and column names,
 * because those names are pasted into the SQL text rather than bound as parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

public partial class DatabaseOperationClass
{
	/*
	 * 根据以下查询数据进行升级表数据查询
		user_name
		device_name
		firmware_download_flag
		firmware_download_state
		download_version
		download_path
		latest_version
		firmware1_crc
		firmware2_crc
		firmware3_crc
	 */
	public int queryMultiUserUpgrade(ref List<MultiUserUpgradeClass> multi_user_upgrade_list, string attribute_name, string query_data)
	{
		// Counts the rows appended to the caller's list and is the return value; it stays 0 on
		// every early return.
		int retvalue = 0;
		MultiUserUpgradeClass upgrade_elem = null;

		// With no connection object, nothing is queried and the list is left unchanged.
		if (DatabaseConnection == null)
		{
			return retvalue;
		}

		// 数据库状态判断是否关闭
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			// A closed connection is released and the shared reference is cleared, so later calls
			// in this class stop at the null check above until DatabaseConnection is assigned
			// again.
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return retvalue;
		}

		// attribute_name is concatenated into the WHERE clause as a column name, so only these ten
		// column names are accepted; anything else returns 0 before any SQL is built.
		switch (attribute_name)
		{
			case "user_name":
			case "device_name":
			case "firmware_download_flag":
			case "firmware_download_state":
			case "download_version":
			case "download_path":
			case "latest_version":
			case "firmware1_crc":
			case "firmware2_crc":
			case "firmware3_crc":
				break;
			default:
				return retvalue;
		}

		// For attribute_name "device_name" the text ends in "where device_name = @Data"; the
		// column list is fixed, so the reader ordinals 0 to 9 below always map to the same fields.
		string sqlcommand = "select " +
			"user_name, " +
			"device_name, " +
			"firmware_download_flag, " +
			"firmware_download_state, " +
			"download_version, " +
			"download_path, " +
			"latest_version, " +
			"firmware1_crc, " +
			"firmware2_crc, " +
			"firmware3_crc " +
			"from multi_user_upgrade_table " +
			"where " + attribute_name + " = @Data";

		MySqlCommand command = new MySqlCommand(sqlcommand, DatabaseConnection);

		// The parameter type and size are chosen per column, for example VarChar 150 for
		// download_path and Int32 for the two flag/state columns; the default branch cannot be
		// reached after the whitelist above.
		switch(attribute_name)
		{
			case "user_name":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
				break;
			case "device_name":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
				break;
			case "firmware_download_flag":
			case "firmware_download_state":
				// The two integer columns require query_data to be numeric; "abc" makes
				// Convert.ToInt32 throw FormatException here, outside the try below, so the
				// MySqlException handler does not catch it.
				command.Parameters.Add("@Data", MySqlDbType.Int32).Value = Convert.ToInt32(query_data);
				break;
			case "download_version":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
				break;
			case "download_path":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 150).Value = query_data;
				break;
			case "latest_version":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
				break;
			case "firmware1_crc":
			case "firmware2_crc":
			case "firmware3_crc":
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 32).Value = query_data;
				break;
			default:
				command.Parameters.Add("@Data", MySqlDbType.VarChar, 64).Value = query_data;
				break;
		}

		// Declared outside the try so the finally block can close a reader that was opened before
		// an exception.
		MySqlDataReader reader = null;
		try
		{
			reader = command.ExecuteReader();

			// Each matching row becomes a new MultiUserUpgradeClass appended to the caller's list;
			// the list is not cleared first, so results accumulate across calls.
			while (reader.Read())
			{
				upgrade_elem = new MultiUserUpgradeClass();
				upgrade_elem.UserName = reader.GetString(0);
				upgrade_elem.DeviceName = reader.GetString(1);
				upgrade_elem.FirmwareDownloadFlag = reader.GetInt32(2);
				upgrade_elem.FirmwareDownloadState = reader.GetInt32(3);
				upgrade_elem.DownloadVersion = reader.GetString(4);
				upgrade_elem.DownloadPath = reader.GetString(5);
				upgrade_elem.LatestVersion = reader.GetString(6);
				upgrade_elem.Firmware1_CRC = reader.GetString(7);
				upgrade_elem.Firmware2_CRC = reader.GetString(8);
				upgrade_elem.Firmware3_CRC = reader.GetString(9);
				multi_user_upgrade_list.Add(upgrade_elem);
				retvalue++;
			}
			reader.Close();

		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			// The count is reset to 0, but any objects already added to the list before the
			// failure remain there.
			retvalue = 0;
		}
		finally
		{
			// Closing in finally also covers a failure part-way through reading, so an open reader
			// does not block the next command on the same connection.
			if (reader != null)
			{
				reader.Close();
			}
		}

		return retvalue;
	}

	/*
	 * 根据设备MAC和UTC时间进行参数条目的查询
	 */
	public int queryDeviceParameterDatas(string table_name, string param_name, string mac, DateTime time, ref string result_string)
	{
		// Counts the non-null values read; result_string changes only when this count is
		// incremented.
		int retvalue = 0;
		MySqlCommand command = null;

		// Table and column names are checked before anything else because both are concatenated
		// into the SQL text; null, empty, or names containing spaces or quotes return 0.
		if (!isPlainIdentifier(table_name) || !isPlainIdentifier(param_name))
		{
			return retvalue;
		}

		// No connection object means nothing is queried and result_string keeps its old value.
		if (DatabaseConnection == null)
		{
			return retvalue;
		}

		// 数据库状态判断是否关闭
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			// As in the other queries, a closed connection is dropped and the shared reference
			// nulled, so later calls return 0 at the null check.
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return retvalue;
		}

		// The device family is taken from a substring of table_name, tested in this order: mc, fp,
		// m8, poe, pdu, sd16, sd4. The first match wins, so "x_mc_pdu" uses the MC column list,
		// and a table matching none of them returns 0 at the final else.
		if (table_name.Contains("mc") == true)
		{
			// MC设备所有参数判断
			switch(param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "version":
				case "enclosure_temperature":
				case "external_temperature":
				case "current_sense1":
				case "current_sense2":
				case "adc1_reading":
				case "adc2_reading":
				case "external_event":
				case "control1":
				case "control2":
				case "system_version":
				case "current_sense3":
				case "current_sense4":
				case "group_name":
					break;
				default:
					return retvalue;
			}

			// param_name here has passed both the identifier check and the MC whitelist; MAC and
			// time are bound as parameters rather than concatenated.
			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("fp") == true)
		{
			// FP设备所有参数判断
			switch (param_name)
			{
				// FP column names are matched exactly as written, so a caller must pass the same
				// spelling, such as "ac_fault_satus".
				case "mac":
				case "date_time":
				case "model_number":
				case "version":
				case "system_fault_status":
				case "system_fault_detail":
				case "ac_fault_satus":
				case "fai_status":
				case "output_latching_on_fai":
				case "output_voltage":
				case "output_current":
				case "input_ac_voltage":
				case "battery_voltage":
				case "battary_charge_current":
				case "total_power_up_time":
				case "ac_fault_total":
				case "system_fault_total":
				case "battery_electric_quantity_state":
				case "battery_runtime_test_total":
				case "battery_runtime_test_failed_total":
				case "required_battery_runtime":
				case "required_actual_standby":
				case "battery_install_time":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("m8") == true)
		{
			// M8设备所有参数判断
			switch (param_name)
			{
				// M8 numbered columns are listed individually, so only suffixes 1 to 8 are
				// accepted; "voltage_9" returns 0.
				case "mac":
				case "date_time":
				case "version":
				case "zone_description_1":
				case "zone_description_2":
				case "zone_description_3":
				case "zone_description_4":
				case "zone_description_5":
				case "zone_description_6":
				case "zone_description_7":
				case "zone_description_8":
				case "voltage_1":
				case "voltage_2":
				case "voltage_3":
				case "voltage_4":
				case "voltage_5":
				case "voltage_6":
				case "voltage_7":
				case "voltage_8":
				case "current_1":
				case "current_2":
				case "current_3":
				case "current_4":
				case "current_5":
				case "current_6":
				case "current_7":
				case "current_8":
				case "power_1":
				case "power_2":
				case "power_3":
				case "power_4":
				case "power_5":
				case "power_6":
				case "power_7":
				case "power_8":
				case "power_ready_1":
				case "power_ready_2":
				case "power_ready_3":
				case "power_ready_4":
				case "power_ready_5":
				case "power_ready_6":
				case "power_ready_7":
				case "power_ready_8":
				case "control_input_1":
				case "control_input_2":
				case "control_input_3":
				case "control_input_4":
				case "control_input_5":
				case "control_input_6":
				case "control_input_7":
				case "control_input_8":
				case "fai_state_1":
				case "fai_state_2":
				case "fai_state_3":
				case "fai_state_4":
				case "fai_state_5":
				case "fai_state_6":
				case "fai_state_7":
				case "fai_state_8":
				case "zone_status_1":
				case "zone_status_2":
				case "zone_status_3":
				case "zone_status_4":
				case "zone_status_5":
				case "zone_status_6":
				case "zone_status_7":
				case "zone_status_8":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("poe") == true)
		{
			// POE设备所有参数判断
			switch (param_name)
			{
				// Fixed POE columns are accepted directly; per-channel columns are handled by the
				// substring test in the default branch.
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "battery_status":
				case "battery_voltage":
				case "ac_status":
				case "model":
				case "total_power":
				case "group_name":
					{
						break;
					}
				default:
					{
						// This is a Contains test, not a prefix test: "channel_power_3" passes,
						// and so does any identifier that has one of these fragments anywhere in
						// it, with any suffix.
						if ((param_name.Contains("channel_name_") == true) ||
							(param_name.Contains("channel_signed_") == true) ||
							(param_name.Contains("channel_display_") == true) ||
							(param_name.Contains("channel_class_") == true) ||
							(param_name.Contains("channel_priority_") == true) ||
							(param_name.Contains("channel_enable_") == true) ||
							(param_name.Contains("channel_excontrol_") == true) ||
							(param_name.Contains("channel_voltage_") == true) ||
							(param_name.Contains("channel_current_") == true) ||
							(param_name.Contains("channel_power_") == true) ||
							(param_name.Contains("channel_fai_") == true) ||
							(param_name.Contains("channel_output_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("pdu") == true)
		{
			// PDU设备所有参数判断
			switch (param_name)
			{
				// Fixed PDU columns are accepted here; the default branch admits the per-channel
				// families by substring.
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "ac1":
				case "ac2":
				case "event1":
				case "event2":
				case "event3":
				case "event4":
				case "dc1":
				case "dc2":
				case "dc3":
				case "dc4":
				case "internal_temperature":
				case "external_temperature":
				case "humidity":
				case "group_name":
					{
						break;
					}
				default:
					{
						// Same substring rule as POE but with PDU channel families;
						// "channel_cyclecount_2" passes, while "channel_fai_1" is rejected here
						// because it is not in this list.
						if ((param_name.Contains("channel_name_") == true) ||
							(param_name.Contains("channel_activeenergy_") == true) ||
							(param_name.Contains("channel_pfactor_") == true) ||
							(param_name.Contains("channel_priority_") == true) ||
							(param_name.Contains("channel_enable_") == true) ||
							(param_name.Contains("channel_voltage_") == true) ||
							(param_name.Contains("channel_current_") == true) ||
							(param_name.Contains("channel_power_") == true) ||
							(param_name.Contains("channel_cyclecount_") == true) ||
							(param_name.Contains("channel_output_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("sd16") == true)
		{
			// SD16设备所有参数判断
			switch (param_name)
			{
				// SD16 and SD4 accept the same fixed names and the same substring families.
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// The substrings are short, so "current_" also matches names such as
						// "channel_current_1", and "voltage_" matches any identifier that contains
						// it.
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("sd4") == true)
		{
			// SD4设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// Identical rules to the SD16 branch; it is reached only when the table
						// name does not also contain "sd16".
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac and date_time = @DateTime", DatabaseConnection);

		}
		else
		{
			return retvalue;
		}

		// The time is sent as text with second precision, so fractional seconds in the DateTime
		// are dropped and the match is on whole seconds.
		command.Parameters.AddWithValue("@Mac", mac);
		command.Parameters.AddWithValue("@DateTime", time.ToString("yyyy-MM-dd HH:mm:ss"));

		try
		{
			MySqlDataReader reader = command.ExecuteReader();

			while (reader.Read())
			{
				// The date_time column is read as a DateTime and reformatted to the same pattern
				// used for the parameter. Other columns are read as strings, and NULL values are
				// skipped without being counted.
				if(param_name != "date_time")
				{
					if (!reader.IsDBNull(0))
					{
						// Each accepted row overwrites result_string. If three rows match and the
						// second is NULL, the method returns 2 and result_string holds the third
						// row's value.
						result_string = reader.GetString(0);
						retvalue++;
					}
				}
				else
				{
					reader.GetDateTime(0);

					result_string = reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss");
					retvalue++;
				}
			}
			// The reader is closed here only on the success path; the catch below does not close
			// it.
			reader.Close();

		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			// Logs the error and reports failure as 0, although result_string may already hold a
			// value from rows read before the exception.
			retvalue = 0;
		}

		return retvalue;
	}

	/*
	 * 根据设备MAC查询参数条目
	 */
	public int queryDeviceParameterDatas(string table_name, string param_name, string mac, ref List<string> result_string_list)
	{
		// Counts the values appended to result_string_list; the list is not cleared, so the values
		// are added after whatever it already contains.
		int retvalue = 0;
		MySqlCommand command = null;

		// Same identifier gate as the other overloads, applied before any connection check.
		if (!isPlainIdentifier(table_name) || !isPlainIdentifier(param_name))
		{
			return retvalue;
		}

		if (DatabaseConnection == null)
		{
			return retvalue;
		}

		// 数据库状态判断是否关闭
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return retvalue;
		}

		// Same family dispatch and column whitelists as the MAC-and-time overload; only the WHERE
		// clause differs.
		if (table_name.Contains("mc") == true)
		{
			// MC设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "version":
				case "enclosure_temperature":
				case "external_temperature":
				case "current_sense1":
				case "current_sense2":
				case "adc1_reading":
				case "adc2_reading":
				case "external_event":
				case "control1":
				case "control2":
				case "system_version":
				case "current_sense3":
				case "current_sense4":
				case "group_name":
					break;
				default:
					return retvalue;
			}

			// Filters on MAC alone, so every row for that device is returned, one list entry per
			// non-null value.
			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);
		}
		else if (table_name.Contains("fp") == true)
		{
			// FP设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "model_number":
				case "version":
				case "system_fault_status":
				case "system_fault_detail":
				case "ac_fault_satus":
				case "fai_status":
				case "output_latching_on_fai":
				case "output_voltage":
				case "output_current":
				case "input_ac_voltage":
				case "battery_voltage":
				case "battary_charge_current":
				case "total_power_up_time":
				case "ac_fault_total":
				case "system_fault_total":
				case "battery_electric_quantity_state":
				case "battery_runtime_test_total":
				case "battery_runtime_test_failed_total":
				case "required_battery_runtime":
				case "required_actual_standby":
				case "battery_install_time":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);
		}
		else if (table_name.Contains("m8") == true)
		{
			// M8设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "zone_description_1":
				case "zone_description_2":
				case "zone_description_3":
				case "zone_description_4":
				case "zone_description_5":
				case "zone_description_6":
				case "zone_description_7":
				case "zone_description_8":
				case "voltage_1":
				case "voltage_2":
				case "voltage_3":
				case "voltage_4":
				case "voltage_5":
				case "voltage_6":
				case "voltage_7":
				case "voltage_8":
				case "current_1":
				case "current_2":
				case "current_3":
				case "current_4":
				case "current_5":
				case "current_6":
				case "current_7":
				case "current_8":
				case "power_1":
				case "power_2":
				case "power_3":
				case "power_4":
				case "power_5":
				case "power_6":
				case "power_7":
				case "power_8":
				case "power_ready_1":
				case "power_ready_2":
				case "power_ready_3":
				case "power_ready_4":
				case "power_ready_5":
				case "power_ready_6":
				case "power_ready_7":
				case "power_ready_8":
				case "control_input_1":
				case "control_input_2":
				case "control_input_3":
				case "control_input_4":
				case "control_input_5":
				case "control_input_6":
				case "control_input_7":
				case "control_input_8":
				case "fai_state_1":
				case "fai_state_2":
				case "fai_state_3":
				case "fai_state_4":
				case "fai_state_5":
				case "fai_state_6":
				case "fai_state_7":
				case "fai_state_8":
				case "zone_status_1":
				case "zone_status_2":
				case "zone_status_3":
				case "zone_status_4":
				case "zone_status_5":
				case "zone_status_6":
				case "zone_status_7":
				case "zone_status_8":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);
		}
		else if (table_name.Contains("poe") == true)
		{
			// POE设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "battery_status":
				case "battery_voltage":
				case "ac_status":
				case "model":
				case "total_power":
				case "group_name":
					{
						break;
					}
				default:
					{
						// Per-channel POE names are accepted by substring, the same as in the
						// other overloads.
						if ((param_name.Contains("channel_name_") == true) ||
							(param_name.Contains("channel_signed_") == true) ||
							(param_name.Contains("channel_display_") == true) ||
							(param_name.Contains("channel_class_") == true) ||
							(param_name.Contains("channel_priority_") == true) ||
							(param_name.Contains("channel_enable_") == true) ||
							(param_name.Contains("channel_excontrol_") == true) ||
							(param_name.Contains("channel_voltage_") == true) ||
							(param_name.Contains("channel_current_") == true) ||
							(param_name.Contains("channel_power_") == true) ||
							(param_name.Contains("channel_fai_") == true) ||
							(param_name.Contains("channel_output_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);

		}
		else if (table_name.Contains("pdu") == true)
		{
			// PDU设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "ac1":
				case "ac2":
				case "event1":
				case "event2":
				case "event3":
				case "event4":
				case "dc1":
				case "dc2":
				case "dc3":
				case "dc4":
				case "internal_temperature":
				case "external_temperature":
				case "humidity":
				case "group_name":
				{
					break;
				}
				default:
				{
					// PDU channel families are accepted by substring; any other name not listed
					// above returns 0.
					if ((param_name.Contains("channel_name_") == true) ||
						(param_name.Contains("channel_activeenergy_") == true) ||
						(param_name.Contains("channel_pfactor_") == true) ||
						(param_name.Contains("channel_priority_") == true) ||
						(param_name.Contains("channel_enable_") == true) ||
						(param_name.Contains("channel_voltage_") == true) ||
						(param_name.Contains("channel_current_") == true) ||
						(param_name.Contains("channel_power_") == true) ||
						(param_name.Contains("channel_cyclecount_") == true) ||
						(param_name.Contains("channel_output_") == true))
					{
						break;
					}

					return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);

		}
		else if (table_name.Contains("sd16") == true)
		{
			// SD16设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// SD16 accepts zone, voltage, current, power, fai_state and zone_status
						// columns by substring match.
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);

		}
		else if (table_name.Contains("sd4") == true)
		{
			// SD4设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// SD4 uses the same rules as SD16 and is reached only when "sd16" is
						// absent from the table name.
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where mac = @Mac", DatabaseConnection);

		}
		else
		{
			return retvalue;
		}

		// Only @Mac is bound here, because this overload's SQL has no time condition.
		command.Parameters.AddWithValue("@Mac", mac);

		try
		{
			MySqlDataReader reader = command.ExecuteReader();

			while (reader.Read())
			{
				// Non-null string values are appended, and date_time values are appended as
				// "yyyy-MM-dd HH:mm:ss" text, so list entries are always strings. A row with a
				// NULL non-date value adds nothing and is not counted.
				if (param_name != "date_time")
				{
					if (!reader.IsDBNull(0))
					{
						result_string_list.Add(reader.GetString(0));
						retvalue++;
					}
				}
				else
				{
					reader.GetDateTime(0);

					result_string_list.Add(reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
					retvalue++;
				}
			}
			reader.Close();

		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			// On error the return is 0, but entries added before the exception stay in the
			// caller's list.
			retvalue = 0;
		}

		return retvalue;
	}

	/*
	 * 根据UTC时间查询参数记录条目
	 */
	public int queryDeviceParameterDatas(string table_name, string param_name, DateTime time, ref List<string> result_string_list)
	{
		// Counts entries appended to result_string_list for rows recorded at the given time,
		// across all devices in the table.
		int retvalue = 0;
		MySqlCommand command = null;

		// Same identifier gate, so a bad table or column name returns 0 without touching the
		// connection.
		if (!isPlainIdentifier(table_name) || !isPlainIdentifier(param_name))
		{
			return retvalue;
		}

		if (DatabaseConnection == null)
		{
			return retvalue;
		}

		// 数据库状态判断是否关闭
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return retvalue;
		}

		// Family selection repeats the substring order used in the other overloads: mc, fp, m8,
		// poe, pdu, sd16, sd4.
		if (table_name.Contains("mc") == true)
		{
			// MC设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "version":
				case "enclosure_temperature":
				case "external_temperature":
				case "current_sense1":
				case "current_sense2":
				case "adc1_reading":
				case "adc2_reading":
				case "external_event":
				case "control1":
				case "control2":
				case "system_version":
				case "current_sense3":
				case "current_sense4":
				case "group_name":
					break;
				default:
					return retvalue;
			}

			// Filters on date_time only, so each device with a row at that second contributes one
			// value.
			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("fp") == true)
		{
			// FP设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "model_number":
				case "version":
				case "system_fault_status":
				case "system_fault_detail":
				case "ac_fault_satus":
				case "fai_status":
				case "output_latching_on_fai":
				case "output_voltage":
				case "output_current":
				case "input_ac_voltage":
				case "battery_voltage":
				case "battary_charge_current":
				case "total_power_up_time":
				case "ac_fault_total":
				case "system_fault_total":
				case "battery_electric_quantity_state":
				case "battery_runtime_test_total":
				case "battery_runtime_test_failed_total":
				case "required_battery_runtime":
				case "required_actual_standby":
				case "battery_install_time":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("m8") == true)
		{
			// M8设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "zone_description_1":
				case "zone_description_2":
				case "zone_description_3":
				case "zone_description_4":
				case "zone_description_5":
				case "zone_description_6":
				case "zone_description_7":
				case "zone_description_8":
				case "voltage_1":
				case "voltage_2":
				case "voltage_3":
				case "voltage_4":
				case "voltage_5":
				case "voltage_6":
				case "voltage_7":
				case "voltage_8":
				case "current_1":
				case "current_2":
				case "current_3":
				case "current_4":
				case "current_5":
				case "current_6":
				case "current_7":
				case "current_8":
				case "power_1":
				case "power_2":
				case "power_3":
				case "power_4":
				case "power_5":
				case "power_6":
				case "power_7":
				case "power_8":
				case "power_ready_1":
				case "power_ready_2":
				case "power_ready_3":
				case "power_ready_4":
				case "power_ready_5":
				case "power_ready_6":
				case "power_ready_7":
				case "power_ready_8":
				case "control_input_1":
				case "control_input_2":
				case "control_input_3":
				case "control_input_4":
				case "control_input_5":
				case "control_input_6":
				case "control_input_7":
				case "control_input_8":
				case "fai_state_1":
				case "fai_state_2":
				case "fai_state_3":
				case "fai_state_4":
				case "fai_state_5":
				case "fai_state_6":
				case "fai_state_7":
				case "fai_state_8":
				case "zone_status_1":
				case "zone_status_2":
				case "zone_status_3":
				case "zone_status_4":
				case "zone_status_5":
				case "zone_status_6":
				case "zone_status_7":
				case "zone_status_8":
					break;
				default:
					return retvalue;
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);
		}
		else if (table_name.Contains("poe") == true)
		{
			// POE设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "battery_status":
				case "battery_voltage":
				case "ac_status":
				case "model":
				case "total_power":
				case "group_name":
					{
						break;
					}
				default:
					{
						// POE channel columns are matched by substring, the same as in the other
						// overloads.
						if ((param_name.Contains("channel_name_") == true) ||
							(param_name.Contains("channel_signed_") == true) ||
							(param_name.Contains("channel_display_") == true) ||
							(param_name.Contains("channel_class_") == true) ||
							(param_name.Contains("channel_priority_") == true) ||
							(param_name.Contains("channel_enable_") == true) ||
							(param_name.Contains("channel_excontrol_") == true) ||
							(param_name.Contains("channel_voltage_") == true) ||
							(param_name.Contains("channel_current_") == true) ||
							(param_name.Contains("channel_power_") == true) ||
							(param_name.Contains("channel_fai_") == true) ||
							(param_name.Contains("channel_output_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("pdu") == true)
		{
			// PDU设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "status":
				case "firmware_version":
				case "mcu_version":
				case "ac1":
				case "ac2":
				case "event1":
				case "event2":
				case "event3":
				case "event4":
				case "dc1":
				case "dc2":
				case "dc3":
				case "dc4":
				case "internal_temperature":
				case "external_temperature":
				case "humidity":
				case "group_name":
					{
						break;
					}
				default:
					{
						// PDU channel columns are matched by substring, the same as in the other
						// overloads.
						if ((param_name.Contains("channel_name_") == true) ||
							(param_name.Contains("channel_activeenergy_") == true) ||
							(param_name.Contains("channel_pfactor_") == true) ||
							(param_name.Contains("channel_priority_") == true) ||
							(param_name.Contains("channel_enable_") == true) ||
							(param_name.Contains("channel_voltage_") == true) ||
							(param_name.Contains("channel_current_") == true) ||
							(param_name.Contains("channel_power_") == true) ||
							(param_name.Contains("channel_cyclecount_") == true) ||
							(param_name.Contains("channel_output_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("sd16") == true)
		{
			// SD16设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// SD16 families are matched by substring.
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);

		}
		else if (table_name.Contains("sd4") == true)
		{
			// SD4设备所有参数判断
			switch (param_name)
			{
				case "mac":
				case "date_time":
				case "version":
				case "state":
				case "temperature":
				case "humidity":
				case "event1":
				case "event2":
					{
						break;
					}
				default:
					{
						// SD4 families are matched by substring.
						if ((param_name.Contains("zone_description_") == true) ||
							(param_name.Contains("voltage_") == true) ||
							(param_name.Contains("current_") == true) ||
							(param_name.Contains("power_") == true) ||
							(param_name.Contains("fai_state_") == true) ||
							(param_name.Contains("zone_status_") == true))
						{
							break;
						}

						return retvalue;
					}
			}

			command = new MySqlCommand("select " + param_name + " from " + table_name + " where date_time = @DateTime", DatabaseConnection);

		}
		else
		{
			return retvalue;
		}

		// Only @DateTime is bound; it uses the same second-precision text format as the
		// MAC-and-time overload.
		command.Parameters.AddWithValue("@DateTime", time.ToString("yyyy-MM-dd HH:mm:ss"));

		try
		{
			MySqlDataReader reader = command.ExecuteReader();

			while (reader.Read())
			{
				// The same value handling as the MAC-only overload: date_time is reformatted, NULL
				// values in other columns are skipped and not counted.
				if (param_name != "date_time")
				{
					if (!reader.IsDBNull(0))
					{
						result_string_list.Add(reader.GetString(0));
						retvalue++;
					}
				}
				else
				{
					reader.GetDateTime(0);

					result_string_list.Add(reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss"));
					retvalue++;
				}
			}
			reader.Close();

		}
		catch (MySqlException ex)
		{
			printfDatabaseErrorDiary(ex.ToString());
			// Logs the error and reports failure as 0, leaving any entries already appended in the
			// list.
			retvalue = 0;
		}

		return retvalue;
	}

	/*
	 * 判断表名或字段名是否只由字母、数字、下划线、$和.组成
	 */
	private static bool isPlainIdentifier(string name)
	{
		// Null or empty names are rejected, so a missing table or column name never reaches the
		// SQL text.
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}

		foreach (char c in name)
		{
			// Letters and digits are tested with char.IsLetterOrDigit, so non-ASCII letters also
			// pass. "mc_table" and "db.mc_table" are accepted, while "mc table" or "x;y" make the
			// method return false at the first bad character.
			if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '.')
			{
				return false;
			}
		}

		// Reached only when every character is in the allowed set; the caller still applies the
		// per-family column whitelist afterwards.
		return true;
	}

}

/*
 * Reads and writes MySQL tables through the shared DatabaseConnection field of this partial class.
 * One method copies a single row from a numbered m8 table, chosen by MAC and exact timestamp, into
 * a caller-supplied object. The others create, detect, insert, update, delete and query rows of
 * multi_user_configure_table, and create multi_user_home_table. Every method starts with the same
 * guard: a null connection returns the failure value, and a Closed connection is closed, set to
 * null and also returns. MySqlException is logged through printfDatabaseErrorDiary and turned into
 * a return value instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using System.ServiceProcess;
using MySql.Data.MySqlClient;

using Microsoft.Win32.SafeHandles;

#pragma warning disable IDE0018
#pragma warning disable IDE0017
#pragma warning disable IDE1006
#pragma warning disable IDE1007

public partial class DatabaseOperationClass
{
	#region Function - M8 table

	/// <summary>
	/// 查询單一MAC位址資料
	/// </summary>
	/// <param name="mac"></param>
	/// <param name="m8_x_struct_class"></param>
	/// <returns></returns>
	public int queryM8TablexData(int table_num, string mac, DateTime datatime, string sort, ref M8TablexClass m8_x_struct_class)
	{
		// Return value is the number of rows copied into the caller's object, so it is only ever 0
		// or 1.
		int data_cnt = 0;

		if (DatabaseConnection == null)
		{
			return data_cnt;
		}

		// A Closed connection is discarded by setting the shared field to null. Every later call
		// on this instance then stops at the null check until a new connection is assigned.
		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return data_cnt;
		}

		// The sort text is appended straight into the SQL, so only the exact uppercase strings
		// pass. For example, "asc" or null returns 0 before any query runs.
		if ((sort == "ASC") || (sort == "DESC")) { }
		else
		{
			return data_cnt;
		}

		// A null MAC skips the query and returns 0.
		if (mac != null)
		{
			// The table name is built from table_num, so 3 gives m8_3_table. The MAC is bound as a
			// parameter, but the time is embedded as a literal with whole-second format, so
			// 2:05:09.700 PM becomes 14:05:09 and the match is to the second.
			MySqlCommand MySqlCommand = new MySqlCommand("select mac, date_time, version, zone_description_1, zone_description_2, zone_description_3, zone_description_4, zone_description_5, zone_description_6, zone_description_7, zone_description_8, voltage_1, voltage_2, voltage_3, voltage_4, voltage_5, voltage_6, voltage_7, voltage_8, current_1, current_2, current_3, current_4, current_5, current_6, current_7, current_8, power_1, power_2, power_3, power_4, power_5, power_6, power_7, power_8, power_ready_1, power_ready_2, power_ready_3, power_ready_4, power_ready_5, power_ready_6, power_ready_7, power_ready_8, control_input_1, control_input_2, control_input_3, control_input_4, control_input_5, control_input_6, control_input_7, control_input_8, fai_state_1, fai_state_2, fai_state_3, fai_state_4, fai_state_5, fai_state_6, fai_state_7, fai_state_8, zone_status_1, zone_status_2, zone_status_3, zone_status_4, zone_status_5, zone_status_6, zone_status_7, zone_status_8 from m8_" + table_num + "_table where " + "mac = @MAC" + " and " + "date_time = '" + datatime.ToString("yyyy-MM-dd HH:mm:ss") + "'" + "order by date_time " + sort, DatabaseConnection);
			MySqlCommand.Parameters.Add("@MAC", MySqlDbType.VarChar).Value = mac;
			MySqlDataReader MySqlDataReader = null;

			try
			{
				MySqlDataReader = MySqlCommand.ExecuteReader();

				// Only the first row is copied. If several rows share the MAC and time, the sort
				// direction decides which one is used.
				if (MySqlDataReader.Read())
				{
					// Reader indexes follow the select list: 0 is mac, 1 is date_time, 2 is
					// version, then eight columns per group (3–10, 11–18, and so on up to 59–66).
					// Each group maps to array slots 0–7, so the caller's arrays must already
					// exist with at least eight elements.
					m8_x_struct_class.MAC_Address = MySqlDataReader.GetString(0);
					MySqlDataReader.GetDateTime(1);
					m8_x_struct_class.DateTime = MySqlDataReader.GetDateTime(1);
					m8_x_struct_class.Version = MySqlDataReader.GetString(2);
					m8_x_struct_class.ZoneDescription[0] = MySqlDataReader.GetString(3);
					m8_x_struct_class.ZoneDescription[1] = MySqlDataReader.GetString(4);
					m8_x_struct_class.ZoneDescription[2] = MySqlDataReader.GetString(5);
					m8_x_struct_class.ZoneDescription[3] = MySqlDataReader.GetString(6);
					m8_x_struct_class.ZoneDescription[4] = MySqlDataReader.GetString(7);
					m8_x_struct_class.ZoneDescription[5] = MySqlDataReader.GetString(8);
					m8_x_struct_class.ZoneDescription[6] = MySqlDataReader.GetString(9);
					m8_x_struct_class.ZoneDescription[7] = MySqlDataReader.GetString(10);
					m8_x_struct_class.Voltage[0] = MySqlDataReader.GetString(11);
					m8_x_struct_class.Voltage[1] = MySqlDataReader.GetString(12);
					m8_x_struct_class.Voltage[2] = MySqlDataReader.GetString(13);
					m8_x_struct_class.Voltage[3] = MySqlDataReader.GetString(14);
					m8_x_struct_class.Voltage[4] = MySqlDataReader.GetString(15);
					m8_x_struct_class.Voltage[5] = MySqlDataReader.GetString(16);
					m8_x_struct_class.Voltage[6] = MySqlDataReader.GetString(17);
					m8_x_struct_class.Voltage[7] = MySqlDataReader.GetString(18);
					m8_x_struct_class.Current[0] = MySqlDataReader.GetString(19);
					m8_x_struct_class.Current[1] = MySqlDataReader.GetString(20);
					m8_x_struct_class.Current[2] = MySqlDataReader.GetString(21);
					m8_x_struct_class.Current[3] = MySqlDataReader.GetString(22);
					m8_x_struct_class.Current[4] = MySqlDataReader.GetString(23);
					m8_x_struct_class.Current[5] = MySqlDataReader.GetString(24);
					m8_x_struct_class.Current[6] = MySqlDataReader.GetString(25);
					m8_x_struct_class.Current[7] = MySqlDataReader.GetString(26);
					m8_x_struct_class.Power[0] = MySqlDataReader.GetString(27);
					m8_x_struct_class.Power[1] = MySqlDataReader.GetString(28);
					m8_x_struct_class.Power[2] = MySqlDataReader.GetString(29);
					m8_x_struct_class.Power[3] = MySqlDataReader.GetString(30);
					m8_x_struct_class.Power[4] = MySqlDataReader.GetString(31);
					m8_x_struct_class.Power[5] = MySqlDataReader.GetString(32);
					m8_x_struct_class.Power[6] = MySqlDataReader.GetString(33);
					m8_x_struct_class.Power[7] = MySqlDataReader.GetString(34);
					m8_x_struct_class.PowerReady[0] = MySqlDataReader.GetString(35);
					m8_x_struct_class.PowerReady[1] = MySqlDataReader.GetString(36);
					m8_x_struct_class.PowerReady[2] = MySqlDataReader.GetString(37);
					m8_x_struct_class.PowerReady[3] = MySqlDataReader.GetString(38);
					m8_x_struct_class.PowerReady[4] = MySqlDataReader.GetString(39);
					m8_x_struct_class.PowerReady[5] = MySqlDataReader.GetString(40);
					m8_x_struct_class.PowerReady[6] = MySqlDataReader.GetString(41);
					m8_x_struct_class.PowerReady[7] = MySqlDataReader.GetString(42);
					m8_x_struct_class.ControlInput[0] = MySqlDataReader.GetString(43);
					m8_x_struct_class.ControlInput[1] = MySqlDataReader.GetString(44);
					m8_x_struct_class.ControlInput[2] = MySqlDataReader.GetString(45);
					m8_x_struct_class.ControlInput[3] = MySqlDataReader.GetString(46);
					m8_x_struct_class.ControlInput[4] = MySqlDataReader.GetString(47);
					m8_x_struct_class.ControlInput[5] = MySqlDataReader.GetString(48);
					m8_x_struct_class.ControlInput[6] = MySqlDataReader.GetString(49);
					m8_x_struct_class.ControlInput[7] = MySqlDataReader.GetString(50);
					m8_x_struct_class.FAI_State[0] = MySqlDataReader.GetString(51);
					m8_x_struct_class.FAI_State[1] = MySqlDataReader.GetString(52);
					m8_x_struct_class.FAI_State[2] = MySqlDataReader.GetString(53);
					m8_x_struct_class.FAI_State[3] = MySqlDataReader.GetString(54);
					m8_x_struct_class.FAI_State[4] = MySqlDataReader.GetString(55);
					m8_x_struct_class.FAI_State[5] = MySqlDataReader.GetString(56);
					m8_x_struct_class.FAI_State[6] = MySqlDataReader.GetString(57);
					m8_x_struct_class.FAI_State[7] = MySqlDataReader.GetString(58);
					m8_x_struct_class.ZoneStatus[0] = MySqlDataReader.GetString(59);
					m8_x_struct_class.ZoneStatus[1] = MySqlDataReader.GetString(60);
					m8_x_struct_class.ZoneStatus[2] = MySqlDataReader.GetString(61);
					m8_x_struct_class.ZoneStatus[3] = MySqlDataReader.GetString(62);
					m8_x_struct_class.ZoneStatus[4] = MySqlDataReader.GetString(63);
					m8_x_struct_class.ZoneStatus[5] = MySqlDataReader.GetString(64);
					m8_x_struct_class.ZoneStatus[6] = MySqlDataReader.GetString(65);
					m8_x_struct_class.ZoneStatus[7] = MySqlDataReader.GetString(66);

					// Set only after every field has been assigned without error.
					data_cnt = 1;
				}

				// The explicit close handles the normal path; the finally block also covers an
				// exception thrown after ExecuteReader succeeded.
				MySqlDataReader.Close();
			}
			catch (MySqlException mySqlException)
			{
				// On error the result is forced to 0 even if some fields were already overwritten,
				// so callers must check the return value before using the object.
				printfDatabaseErrorDiary(mySqlException.ToString());
				data_cnt = 0;
			}
			finally
			{
				if (MySqlDataReader != null)
				{
					MySqlDataReader.Close();
				}
			}
		}

		return data_cnt;
	}

	#endregion

	#region Function - multi_user_configure_table

	/// <summary>
    /// 建立多人設定的資料表
    /// </summary>
    /// <returns></returns>
	public byte createMultiUserConfigureTable()
    {
		// 0x01 means there is no usable connection; any other value comes from the command or the
		// error path.
		byte ret_val = 0x01;

		if (DatabaseConnection == null)
		{
			return ret_val;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return ret_val;
		}

		// Every column is varchar, including counts and ports. user_name is the primary key, so
		// each user name can appear only once in the table.
		MySqlCommand MySqlCommand = new MySqlCommand("create table multi_user_configure_table(" +
			"user_name varchar(64), " +
			"login_record_path varchar(150), " +
			"login_count varchar(20), " +
			"send_smtp_server varchar(50), " +
			"send_email varchar(50), " +
			"send_email_password varchar(512), " +
			"tls varchar(20), " +
			"smtp_port varchar(20), " +
			"authentication varchar(20), " +
			"receive_email_address1 varchar(50), " +
			"receive_email_address2 varchar(50), " +
			"receive_email_address3 varchar(50), " +
			"receive_email_address4 varchar(50), " +
			"primary key(user_name)" +
			")", DatabaseConnection);

		// ExecuteNonQuery's int result is cast to byte in the default unchecked context. A result
		// of 0 stays 0x00, while -1 wraps to 0xFF, so success is not a single fixed code.
		try
		{
			// 回傳值: 對於 UPDATE、INSERT 及 DELETE 陳述式，傳回值是該命令所影響的資料列數。對於所有其他類型的陳述式，傳回值為 -1。
			ret_val = (byte)MySqlCommand.ExecuteNonQuery();
		}
		catch (MySqlException mySqlException)
		{
			printfDatabaseErrorDiary(mySqlException.ToString());
			// MySQL rejects CREATE TABLE without IF NOT EXISTS when the table already exists, so
			// that case also ends here as 0x02.
			ret_val = 0x02;
		}

		return ret_val;
	}

	/// <summary>
    /// 判斷是否為 multi_user_configure_table，0: true, 1 > false
    /// 建立資料表時須確認部分
    /// </summary>
    /// <returns></returns>
    public byte isMultiUserConfigureTable()
    {
		// Three outcomes: 0x00 means the table exists, 0x01 means it is absent or there is no
		// connection, and 0x02 means a MySQL error.
		byte ret_val = 0x01;

		if (DatabaseConnection == null)
		{
			return ret_val;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return ret_val;
		}

		// In LIKE, the underscore matches any single character, so other table names can match
		// this pattern. The exact string comparison below keeps only the real name.
		MySqlCommand MySqlCommand = new MySqlCommand("show tables like 'multi_user_configure_table'", DatabaseConnection);

		try
		{
			MySqlDataReader MySqlDataReader = MySqlCommand.ExecuteReader();

			// 如果有資料
			if (MySqlDataReader.Read())
			{
				// 如果 NULL
				if (!MySqlDataReader.IsDBNull(0))
				{
					if (MySqlDataReader.GetString(0) == "multi_user_configure_table")
					{
						// Reached only when the first returned row is non-null and equals the
						// table name exactly.
						ret_val = 0x00;
					}
				}
			}

			MySqlDataReader.Close();
		}
		catch (MySqlException mySqlException)
		{
			printfDatabaseErrorDiary(mySqlException.ToString());
			// An error is reported distinctly from "absent" so callers can avoid creating the
			// table after a failed check.
			ret_val = 0x02;
		}

		return ret_val;
    }

	/// <summary>
    /// 新增單一多人設定資料，成功回傳:0x00
    /// 
    /// 回傳 0x01 > 資料庫為空的
    /// 回傳 0x02 > SQL 沒有正常運作
    /// 回傳 0x03 > MySQLException 有誤
    /// </summary>
    /// <param name="multi_user_configure_struct_data"></param>
    /// <returns></returns>
    public byte addMultiUserConfigure(MultiUserConfigureClass multi_user_configure_struct_data)
    {
		// A null data object also returns 0x01, the same code as a missing connection.
		byte ret_val = 0x01;

		if (DatabaseConnection == null)
		{
			return ret_val;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return ret_val;
		}

		if (multi_user_configure_struct_data != null)
		{
			// Columns are listed in the same order as the table definition. Each value is bound by
			// name, so the parameter order below does not affect the result.
			MySqlCommand MySqlCommand = new MySqlCommand("insert into multi_user_configure_table " +
			"(user_name, " +
			"login_record_path, " +
			"login_count, " +
			"send_smtp_server, " +
			"send_email, " +
			"send_email_password, " +
			"tls, " +
			"smtp_port, " +
			"authentication, " +
			"receive_email_address1, " +
			"receive_email_address2, " +
			"receive_email_address3, " +
			"receive_email_address4) value(" +
			"@UserName," +
			"@LoginRecordPath," +
			"@LoginCnt," +
			"@SendSMTP_Server," +
			"@SendEmail," +
			"@SendEmailPassword," +
			"@TLS," +
			"@SMTP_Port," +
			"@Authentication," +
			"@ReceiveEmailAddress1," +
			"@ReceiveEmailAddress2," +
			"@ReceiveEmailAddress3," +
			"@ReceiveEmailAddress4" +
			")", DatabaseConnection);

			// Parameter sizes mirror the varchar widths in createMultiUserConfigureTable; for
			// example, the password is 512 and the e-mail addresses are 50.
			MySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
			MySqlCommand.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
			MySqlCommand.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
			MySqlCommand.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
			MySqlCommand.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
			MySqlCommand.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
			MySqlCommand.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
			MySqlCommand.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
			MySqlCommand.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
			MySqlCommand.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
			MySqlCommand.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
			MySqlCommand.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
			MySqlCommand.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;

			try
			{
				// 回傳值: 對於 UPDATE、INSERT 及 DELETE 陳述式，傳回值是該命令所影響的資料列數。對於所有其他類型的陳述式，傳回值為 -1。
				// 確保新增的資料有一筆，不重複才算正常
				if (MySqlCommand.ExecuteNonQuery() == 1)
				{
					// Exactly one inserted row counts as success; any other count returns 0x02.
					ret_val = 0x00;
				}
				else
				{
					ret_val = 0x02;
				}
			}
			catch (MySqlException mySqlException)
			{
				printfDatabaseErrorDiary(mySqlException.ToString());
				// A duplicate user_name violates the primary key and raises MySqlException, so
				// duplicates return 0x03 rather than 0x02.
				ret_val = 0x03;
			}
		}

		return ret_val;
	}

	/// <summary>
    /// 刪除單一多人設定資料，成功回傳 1 的數量
    /// </summary>
    /// <param name="user_name"></param>
    /// <returns></returns>
    public int deleteMultiUserConfigure(string user_name)
    {
		// Return value is the number of rows deleted. Because user_name is the primary key, it is
		// 0 when no such user exists and 1 when one is removed.
		int line = 0;

		if (DatabaseConnection == null)
		{
			return line;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return line;
		}

		// Only the empty string is rejected here. Any other name, even one that matches no row,
		// runs the delete and returns 0.
		if (user_name != "")
		{
			MySqlCommand MySqlCommand = new MySqlCommand("delete from multi_user_configure_table where user_name = @UserName", DatabaseConnection);
			MySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

			try
			{
				// 回傳值: 對於 UPDATE、INSERT 及 DELETE 陳述式，傳回值是該命令所影響的資料列數。對於所有其他類型的陳述式，傳回值為 -1。
				// 傳回值 1，表示 user_name 有這個人，將他刪除
				line = MySqlCommand.ExecuteNonQuery();
			}
			catch (MySqlException mySqlException)
			{
				printfDatabaseErrorDiary(mySqlException.ToString());
				// An error gives 0, the same value as "no such user", so callers cannot tell the
				// two apart.
				line = 0;
			}
		}

		return line;
	}

	/// <summary>
    /// 信件組態修改後，將資料儲存
    /// </summary>
    /// <param name="user_name"></param>
    /// <param name="multi_user_configure_struct_data"></param>
    /// <returns></returns>
    public int modifyMultiUserConfigure(string user_name, MultiUserConfigureClass multi_user_configure_struct_data)
    {
		// Return value is the number of rows updated, normally 0 or 1 because the WHERE clause
		// matches a primary key.
		int line = 0;

		if (DatabaseConnection == null)
		{
			return line;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return line;
		}

		// Both the lookup name and the data object must be non-null, otherwise 0 is returned
		// without a query.
		if (user_name != null && multi_user_configure_struct_data != null)
		{
			try
			{
				// The row is found by the old name (@UserName0), and user_name is also overwritten
				// with the object's UserName. For example, user_name "a" with UserName "b" renames
				// row a to b; if b already exists, the primary key error is caught and 0 is
				// returned.
				MySqlCommand MySqlCommand = new MySqlCommand("update multi_user_configure_table set " +
				"user_name = @UserName, " +
				"login_record_path = @LoginRecordPath, " +
				"login_count = @LoginCnt, " +
				"send_smtp_server = @SendSMTP_Server, " +
				"send_email = @SendEmail, " +
				"send_email_password = @SendEmailPassword, " +
				"tls = @TLS, " +
				"smtp_port = @SMTP_Port, " +
				"authentication = @Authentication, " +
				"receive_email_address1 = @ReceiveEmailAddress1, " +
				"receive_email_address2 = @ReceiveEmailAddress2, " +
				"receive_email_address3 = @ReceiveEmailAddress3, " +
				"receive_email_address4 = @ReceiveEmailAddress4 " +
				"where user_name = @UserName0", DatabaseConnection);

				// These bindings match the insert bindings in addMultiUserConfigure, so both
				// methods store each field in the same column with the same width.
				MySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = multi_user_configure_struct_data.UserName;
				MySqlCommand.Parameters.Add("@LoginRecordPath", MySqlDbType.VarChar, 150).Value = multi_user_configure_struct_data.LoginRecordPath;
				MySqlCommand.Parameters.Add("@LoginCnt", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.LoginCnt;
				MySqlCommand.Parameters.Add("@SendSMTP_Server", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendSMTP_Server;
				MySqlCommand.Parameters.Add("@SendEmail", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.SendEmail;
				MySqlCommand.Parameters.Add("@SendEmailPassword", MySqlDbType.VarChar, 512).Value = multi_user_configure_struct_data.SendEmailPassword;
				MySqlCommand.Parameters.Add("@TLS", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.TLS;
				MySqlCommand.Parameters.Add("@SMTP_Port", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.SMTP_Port;
				MySqlCommand.Parameters.Add("@Authentication", MySqlDbType.VarChar, 20).Value = multi_user_configure_struct_data.Authentication;
				MySqlCommand.Parameters.Add("@ReceiveEmailAddress1", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress1;
				MySqlCommand.Parameters.Add("@ReceiveEmailAddress2", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress2;
				MySqlCommand.Parameters.Add("@ReceiveEmailAddress3", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress3;
				MySqlCommand.Parameters.Add("@ReceiveEmailAddress4", MySqlDbType.VarChar, 50).Value = multi_user_configure_struct_data.ReceiveEmailAddress4;

				// Where
				MySqlCommand.Parameters.Add("@UserName0", MySqlDbType.VarChar, 64).Value = user_name;

				// 回傳值: 對於 UPDATE、INSERT 及 DELETE 陳述式，傳回值是該命令所影響的資料列數。對於所有其他類型的陳述式，傳回值為 -1。
				line = MySqlCommand.ExecuteNonQuery();
			}
			catch (MySqlException mySqlException)
			{
				printfDatabaseErrorDiary(mySqlException.ToString());
				// A failed update and an update that matched no row both return 0.
				line = 0;
			}
		}

		return line;
	}

	/// <summary>
    /// 查詢多人設定的信件配置資料
    /// </summary>
    /// <param name="multi_user_configure_struct_data_arrary"></param>
    /// <returns></returns>
    public int queryMultiUserConfigure(ref MultiUserConfigureClass[] multi_user_configure_struct_data_arrary)
    {
		// Return value is how many array slots were filled, starting at index 0.
		int data_cnt = 0;

		if (DatabaseConnection == null)
		{
			return data_cnt;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return data_cnt;
		}

		MySqlCommand MySqlCommand = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table", DatabaseConnection);

		MySqlDataReader MySqlDataReader = null;

		try
		{
			MySqlDataReader = MySqlCommand.ExecuteReader();

			while (MySqlDataReader.Read())
			{
				// Reading stops when the array is full and remaining rows are ignored. For
				// example, a 4-slot array with 6 rows in the table returns 4.
				if (data_cnt >= multi_user_configure_struct_data_arrary.Length)
				{
					break;
				}

				// Fields are written into the existing elements, so every slot up to the returned
				// count must already hold an object. Slots past the count keep their previous
				// values.
				multi_user_configure_struct_data_arrary[data_cnt].UserName = MySqlDataReader.GetString(0);
				multi_user_configure_struct_data_arrary[data_cnt].LoginRecordPath = MySqlDataReader.GetString(1);
				multi_user_configure_struct_data_arrary[data_cnt].LoginCnt = MySqlDataReader.GetString(2);
				multi_user_configure_struct_data_arrary[data_cnt].SendSMTP_Server = MySqlDataReader.GetString(3);
				multi_user_configure_struct_data_arrary[data_cnt].SendEmail = MySqlDataReader.GetString(4);
				multi_user_configure_struct_data_arrary[data_cnt].SendEmailPassword = MySqlDataReader.GetString(5);
				multi_user_configure_struct_data_arrary[data_cnt].TLS = MySqlDataReader.GetString(6);
				multi_user_configure_struct_data_arrary[data_cnt].SMTP_Port = MySqlDataReader.GetString(7);
				multi_user_configure_struct_data_arrary[data_cnt].Authentication = MySqlDataReader.GetString(8);
				multi_user_configure_struct_data_arrary[data_cnt].ReceiveEmailAddress1 = MySqlDataReader.GetString(9);
				multi_user_configure_struct_data_arrary[data_cnt].ReceiveEmailAddress2 = MySqlDataReader.GetString(10);
				multi_user_configure_struct_data_arrary[data_cnt].ReceiveEmailAddress3 = MySqlDataReader.GetString(11);
				multi_user_configure_struct_data_arrary[data_cnt].ReceiveEmailAddress4 = MySqlDataReader.GetString(12);

				data_cnt++;
			}

			MySqlDataReader.Close();
		}
		catch (MySqlException mySqlException)
		{
			printfDatabaseErrorDiary(mySqlException.ToString());
			// Slots filled before the error stay overwritten even though 0 is returned.
			data_cnt = 0;
		}
		finally
		{
			if (MySqlDataReader != null)
			{
				MySqlDataReader.Close();
			}
		}

		return data_cnt;
	}

	/// <summary>
    /// 查詢多人設定的信件配置資料
    /// </summary>
    /// <param name="multi_user_configure_list"></param>
    /// <returns></returns>
    public int queryMultiUserConfigure(ref List<MultiUserConfigureClass> multi_user_configure_list)
    {
		// Return value counts only the rows appended by this call, not the final size of the list.
		int data_cnt = 0;
		MultiUserConfigureClass MultiUserConfigureClass = null;

		if (DatabaseConnection == null)
		{
			return data_cnt;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return data_cnt;
		}

		MySqlCommand MySqlCommand = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table", DatabaseConnection);

		MySqlDataReader MySqlDataReader = null;

		try
		{
			MySqlDataReader = MySqlCommand.ExecuteReader();

			while (MySqlDataReader.Read())
			{
				// A new object per row keeps list entries independent of each other.
				MultiUserConfigureClass = new MultiUserConfigureClass();
				MultiUserConfigureClass.UserName = MySqlDataReader.GetString(0);
				MultiUserConfigureClass.LoginRecordPath = MySqlDataReader.GetString(1);
				MultiUserConfigureClass.LoginCnt = MySqlDataReader.GetString(2);
				MultiUserConfigureClass.SendSMTP_Server = MySqlDataReader.GetString(3);
				MultiUserConfigureClass.SendEmail = MySqlDataReader.GetString(4);
				MultiUserConfigureClass.SendEmailPassword = MySqlDataReader.GetString(5);
				MultiUserConfigureClass.TLS = MySqlDataReader.GetString(6);
				MultiUserConfigureClass.SMTP_Port = MySqlDataReader.GetString(7);
				MultiUserConfigureClass.Authentication = MySqlDataReader.GetString(8);
				MultiUserConfigureClass.ReceiveEmailAddress1 = MySqlDataReader.GetString(9);
				MultiUserConfigureClass.ReceiveEmailAddress2 = MySqlDataReader.GetString(10);
				MultiUserConfigureClass.ReceiveEmailAddress3 = MySqlDataReader.GetString(11);
				MultiUserConfigureClass.ReceiveEmailAddress4 = MySqlDataReader.GetString(12);

				// 加入
				multi_user_configure_list.Add(MultiUserConfigureClass);

				data_cnt++;
			}

			MySqlDataReader.Close();
		}
		catch (MySqlException mySqlException)
		{
			printfDatabaseErrorDiary(mySqlException.ToString());
			// Rows appended before the error stay in the list while 0 is returned, so the list may
			// hold more entries than the count says.
			data_cnt = 0;
		}
		finally
		{
			if (MySqlDataReader != null)
			{
				MySqlDataReader.Close();
			}
		}

		return data_cnt;
	}

	/// <summary>
	/// 查詢單一多人設定的信件配置資料
	/// </summary>
	/// <param name="user_name"></param>
	/// <param name="multi_user_configure_struct_data"></param>
	/// <returns></returns>
	public int queryMultiUserConfigure(string user_name, ref MultiUserConfigureClass multi_user_configure_struct_data)
	{
		// Return value is 1 when the named user was found and copied into the caller's object,
		// otherwise 0.
		int data_cnt = 0;

		if (DatabaseConnection == null)
		{
			return data_cnt;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return data_cnt;
		}

		// A null name returns 0 without a query. An empty name still runs the query and normally
		// matches nothing.
		if (user_name != null)
		{
			try
			{
				MySqlCommand MySqlCommand = new MySqlCommand("select user_name, login_record_path, login_count, send_smtp_server, send_email, send_email_password, tls, smtp_port, authentication, receive_email_address1, receive_email_address2, receive_email_address3, receive_email_address4 from multi_user_configure_table where user_name = @UserName", DatabaseConnection);

				MySqlCommand.Parameters.Add("@UserName", MySqlDbType.VarChar, 64).Value = user_name;

				MySqlDataReader MySqlDataReader = MySqlCommand.ExecuteReader();

				// The primary key on user_name allows at most one matching row, so a single Read
				// is enough.
				if (MySqlDataReader.Read())
				{
					multi_user_configure_struct_data.UserName = MySqlDataReader.GetString(0);
					multi_user_configure_struct_data.LoginRecordPath = MySqlDataReader.GetString(1);
					multi_user_configure_struct_data.LoginCnt = MySqlDataReader.GetString(2);
					multi_user_configure_struct_data.SendSMTP_Server = MySqlDataReader.GetString(3);
					multi_user_configure_struct_data.SendEmail = MySqlDataReader.GetString(4);
					multi_user_configure_struct_data.SendEmailPassword = MySqlDataReader.GetString(5);
					multi_user_configure_struct_data.TLS = MySqlDataReader.GetString(6);
					multi_user_configure_struct_data.SMTP_Port = MySqlDataReader.GetString(7);
					multi_user_configure_struct_data.Authentication = MySqlDataReader.GetString(8);
					multi_user_configure_struct_data.ReceiveEmailAddress1 = MySqlDataReader.GetString(9);
					multi_user_configure_struct_data.ReceiveEmailAddress2 = MySqlDataReader.GetString(10);
					multi_user_configure_struct_data.ReceiveEmailAddress3 = MySqlDataReader.GetString(11);
					multi_user_configure_struct_data.ReceiveEmailAddress4 = MySqlDataReader.GetString(12);

					// The caller's object is changed only when a row is found; on 0 it keeps its
					// previous contents.
					data_cnt = 1;
				}

				MySqlDataReader.Close();
			}
			catch (MySqlException mySqlException)
			{
				printfDatabaseErrorDiary(mySqlException.ToString());
				// Fields assigned before the error keep their new values even though 0 is
				// returned.
				data_cnt = 0;
			}
		}

		return data_cnt;
	}

    #endregion

    #region Function - multi_user_home_table

    /// <summary>
    /// 建立多人家頁的資料表
    /// </summary>
    /// <returns></returns>
    public byte createMultiUserHomeTable()
    {
		// Same return convention as createMultiUserConfigureTable: 0x01 for no connection, the
		// cast command result on success, and 0x02 on a MySQL error.
		byte result = 0x01;

		if (DatabaseConnection == null)
		{
			return result;
		}

		if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
		{
			DatabaseConnection.Close();
			DatabaseConnection = null;
			return result;
		}

		// user_name is the primary key, giving one home-page row per user. The last four columns
		// hold batch firmware-upgrade state alongside the display settings.
		MySqlCommand MySqlCommand = new MySqlCommand("create table multi_user_home_table(" +
			"user_name varchar(64), " +
			"altert int, " +
			"center_id varchar(150), " +
			"center_name varchar(150), " +
			"audio_path varchar(500), " +
			"home_colum int, " +
			"enable_sound tinyint, " +
			"sort_status varchar(50), " +
			"sort_flag varchar(20), " +

			// 批次工作
			"batch_upgrade_status varchar(20), " +
			"up_firmware_version varchar(500), " +
			"up_firmware_type varchar(500), " +
			"up_firmware_index int, " +

			"primary key(user_name)" +
			")", DatabaseConnection);

		// As in createMultiUserConfigureTable, the int result is cast to byte, so a -1 result
		// would become 0xFF.
		try
		{
			// 回傳值: 對於 UPDATE、INSERT 及 DELETE 陳述式，傳回值是該命令所影響的資料列數。對於所有其他類型的陳述式，傳回值為 -1。
			result = (byte)MySqlCommand.ExecuteNonQuery();
		}
		catch (MySqlException mySqlException)
		{
			printfDatabaseErrorDiary(mySqlException.ToString());
			// Also reached when the table already exists, because the statement has no IF NOT
			// EXISTS clause.
			result = 0x02;
		}

		return result;
	}

	#endregion
}

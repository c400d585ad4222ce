/*
 * Stores and reads per-device power readings and device control settings in MySQL through the
 * shared DatabaseConnection, creating, checking, inserting into, pruning and querying a table of
 * readings keyed by MAC and timestamp. Every public method starts with the same connection guard:
 * a Closed connection is closed and cleared, so later calls return early until a new connection is
 * assigned. The create, insert and select statements all use the same column order: 18 fixed
 * columns, then 10 per channel for 8 channels, then group_name. The readers depend on these
 * ordinal positions. Database errors are logged through printfDatabaseErrorDiary and turned into
 * return codes instead of being thrown.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

public partial class DatabaseOperationClass
{


    /// <summary> 資料庫操作函式方法 設備預控設定 </summary>
    #region 資料庫操作函式方法
    #region 取得 配置檔 device_control_configure_table 資料及數量
    public int queryDeviceControlConfigureData(ref DeviceControlConfigureClass[] class_data)
    {
        #region 函式傳出值
        // The result is the number of array slots filled. 0 means no rows, no connection, a null
        // array or a database error alike, so callers cannot tell these cases apart.
        int function_reval = 0;                 //函式傳出值 Table 數量, 0 為沒有查到或錯誤
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            // With no connection object, the method returns 0 and leaves class_data untouched.
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // Only the Closed state triggers this. Clearing the field makes every method in this
            // class return early from then on, until a new connection is assigned. Other states,
            // such as Open, fall through to the query.
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // A null array skips the query entirely and yields 0.
        if (class_data != null)
        {
            string query_string = "select mac";
            // Builds a 25-column select: mac, then state, control and configure for each of 8
            // channels. The ordinal reads below rely on exactly this order.
            for (int i = 0; i < 8; i++)
            {
                query_string += ", state_" + i.ToString();
                query_string += ", control_" + i.ToString();
                query_string += ", configure_" + i.ToString();
            }
            query_string += " from device_control_configure_table";


            //宣告 SQL 查詢語法物件
            MySqlCommand device_control_configure_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            try
            {
                //宣告資料讀取物件
                MySqlDataReader my_reader = device_control_configure_table_querycmd.ExecuteReader();

                //呼叫資料存取陣列的物件, 設備預控設定
                while (my_reader.Read())
                {
                    //確認陣列是否存滿
                    if (function_reval >= class_data.Length)
                    {
                        // Stops once every slot is filled, so the result never exceeds
                        // class_data.Length. Any remaining rows are left unread.
                        break;
                    }

                    // Each slot must already hold an object whose State, Control and Configure
                    // arrays have at least 8 entries. The method overwrites fields and never
                    // creates slot objects.
                    class_data[function_reval].MAC_Address = my_reader.GetString(0);

                    for (int i = 0; i < 8; i++)
                    {
                        // Channel i occupies ordinals 1+3i, 2+3i and 3+3i. For example, i = 2
                        // reads state from 7, control from 8 and configure from 9, and i = 7 reads
                        // 22, 23 and 24, the last column.
                        class_data[function_reval].State[i] = my_reader.GetInt32(1 + (i * 3));
                        class_data[function_reval].Control[i] = my_reader.GetInt32(2 + (i * 3));
                        // Configure is read as text, while state and control are read as Int32, so
                        // those two column groups must hold integer values.
                        class_data[function_reval].Configure[i] = my_reader.GetString(3 + (i * 3));
                    }

                    // The running count is also the index of the next slot to fill.
                    function_reval++;
                }

                //關閉資料讀取物件
                my_reader.Close();
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 0
                function_reval = 0;
                // Slots filled before the exception keep their new values, even though 0 is
                // returned.
                return function_reval;  //函式傳出值
            }
        }
        return function_reval;  //函式傳出值
    }
    #endregion
    #endregion

    /// <summary> 資料庫操作函式方法 紀錄數據 </summary>
    #region 資料庫操作函式方法
    #region 建立 PDU Table
    public byte createPDU_Table()
    {

        #region 函式傳出值
        // The initial 1 is also what callers get when there is no usable connection.
        byte function_reval = 1;                                                    //函式傳出值  0: 收到資料  1: 沒有找到  2:資料庫錯誤
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // The fixed part defines 18 columns, at ordinals 0 to 17, from mac through humidity. Every
        // select and insert in this class lists them in the same order.
        string query_string = "create table pdu_table(mac varchar(50), date_time datetime, status varchar(1000), firmware_version varchar(32), mcu_version varchar(32), ac1 varchar(16), ac2 varchar(16), event1 varchar(16), event2 varchar(16), event3 varchar(16), event4 varchar(16), dc1 varchar(8), dc2 varchar(8), dc3 varchar(8), dc4 varchar(8), internal_temperature varchar(8), external_temperature varchar(8), humidity varchar(8)";
        // Adds 10 columns per channel for 8 channels, giving 80 columns at ordinals 18 to 97.
        for (int i = 0; i < 8; i++)
        {
            query_string += ", channel_name_" + i.ToString() + " varchar(32)";
            query_string += ", channel_activeenergy_" + i.ToString() + " varchar(8)";
            query_string += ", channel_pfactor_" + i.ToString() + " varchar(8)";
            query_string += ", channel_priority_" + i.ToString() + " varchar(8)";
            query_string += ", channel_enable_" + i.ToString() + " varchar(8)";
            query_string += ", channel_voltage_" + i.ToString() + " varchar(8)";
            query_string += ", channel_current_" + i.ToString() + " varchar(8)";
            query_string += ", channel_power_" + i.ToString() + " varchar(8)";
            query_string += ", channel_cyclecount_" + i.ToString() + " varchar(8)";
            query_string += ", channel_output_" + i.ToString() + " varchar(16)";
        }
        // group_name becomes ordinal 98, for 99 columns in total. The composite primary key allows
        // only one row per MAC per timestamp.
        query_string += ", group_name varchar(10), primary key(mac, date_time))";

        //宣告 SQL 查詢語法物件
        MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
        try
        {
            // The affected-row count reported by the server becomes the return code directly. A
            // successful create affects no rows, so it returns 0.
            function_reval = (byte)pdu_table_querycmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            //紀錄錯誤訊息
            printfDatabaseErrorDiary(e.ToString());

            //函式傳出值 設為 2 表示錯誤
            function_reval = 2;
            // Creating the table when it already exists is a server error, so it also ends here
            // with 2. Callers can check isPDU_Table first.
            return function_reval;  //函式傳出值 PDU Table
        }
        return function_reval;
    }
    #endregion

    #region 是否存在 PDU Table
    /// <summary>
    /// Returns 0 when the table exists, 1 when it is absent or there is no connection, and 2 on a
    /// database error.
    /// </summary>
    public byte isPDU_Table()
    {

        #region 函式傳出值
        byte function_reval = 1;                                                    //函式傳出值  0: 收到資料  1: 沒有找到  2:資料庫錯誤
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // The SQL text is fixed, with no parameters.
        string query_string = "show tables like 'pdu_table'";
        MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
        try
        {
            MySqlDataReader my_reader = pdu_table_querycmd.ExecuteReader();
            // In a LIKE pattern the underscore matches any single character, so the exact string
            // comparison confirms the name itself. Only the first returned row is examined.
            if (my_reader.Read() && !my_reader.IsDBNull(0) && (my_reader.GetString(0) == "pdu_table"))
            {
                function_reval = 0;
            }
            // The reader is closed before returning so the shared connection can run later
            // commands.
            my_reader.Close();
        }
        catch (MySqlException e)
        {
            //紀錄錯誤訊息
            printfDatabaseErrorDiary(e.ToString());

            //函式傳出值 設為 2 表示錯誤
            function_reval = 2;
            return function_reval;  //函式傳出值 PDU Table
        }
        return function_reval;
    }
    #endregion

    #region 新增 PDU 資料至 PDU Table
    /// <summary>
    /// Inserts one reading. Returns 0 on success, 1 for no connection or null data, 2 when the
    /// insert affected a row count other than one, and 3 on a database error.
    /// </summary>
    public byte addPDU_TablexData(PDU_Class pdu_data)
    {

        #region 函式傳出值
        byte function_reval = 1;                                                    //函式傳出值  0: 成功新增  1: 沒有找到  2:資料庫錯誤 沒有影響到任何資料列 3:失敗新增
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // A null pdu_data returns 1, the same code as a missing connection.
        if (pdu_data != null)
        {
            // This column list and value_list below must stay in the same order, because values
            // bind by position through the @value_n placeholders.
            string query_string = "insert into pdu_table(mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }

            //寫入數值, 依欄位順序
            List<string> value_list = new List<string>();
            // string.Concat turns each field into a string, with a null field giving an empty
            // string. Missing values are therefore stored as empty text, not SQL NULL.
            value_list.Add(string.Concat(pdu_data.MAC_Address));
            // Formatting drops fractions of a second. Two inserts for the same MAC within one
            // second share a primary key, so the second fails and returns 3.
            value_list.Add(pdu_data.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            value_list.Add(string.Concat(pdu_data.Status));
            value_list.Add(string.Concat(pdu_data.FirmwareVersion));
            value_list.Add(string.Concat(pdu_data.MCU_Version));
            value_list.Add(string.Concat(pdu_data.AC[0]));
            value_list.Add(string.Concat(pdu_data.AC[1]));
            value_list.Add(string.Concat(pdu_data.Event[0]));
            value_list.Add(string.Concat(pdu_data.Event[1]));
            value_list.Add(string.Concat(pdu_data.Event[2]));
            value_list.Add(string.Concat(pdu_data.Event[3]));
            value_list.Add(string.Concat(pdu_data.DC[0]));
            value_list.Add(string.Concat(pdu_data.DC[1]));
            value_list.Add(string.Concat(pdu_data.DC[2]));
            value_list.Add(string.Concat(pdu_data.DC[3]));
            value_list.Add(string.Concat(pdu_data.InternalTemperature));
            value_list.Add(string.Concat(pdu_data.ExternalTemperature));
            value_list.Add(string.Concat(pdu_data.Humidity));
            // Appends 10 values per channel, in the same order as the column loop above.
            for (int i = 0; i < 8; i++)
            {
                value_list.Add(string.Concat(pdu_data.ChannelName[i]));
                value_list.Add(string.Concat(pdu_data.ChannelActiveEnergy[i]));
                value_list.Add(string.Concat(pdu_data.ChannelPFactor[i]));
                value_list.Add(string.Concat(pdu_data.ChannelPriority[i]));
                value_list.Add(string.Concat(pdu_data.ChannelEnable[i]));
                value_list.Add(string.Concat(pdu_data.ChannelVoltage[i]));
                value_list.Add(string.Concat(pdu_data.ChannelCurrent[i]));
                value_list.Add(string.Concat(pdu_data.ChannelPower[i]));
                value_list.Add(string.Concat(pdu_data.ChannelCycleCount[i]));
                value_list.Add(string.Concat(pdu_data.ChannelOutput[i]));
            }
            // The list now holds 18 + 80 + 1 = 99 values, matching the 99 columns.
            value_list.Add(string.Concat(pdu_data.GroupName));

            // MySQL accepts VALUE as a synonym for VALUES.
            query_string += ", group_name) value(";
            // Writes a placeholder per value, with a comma before all but the first. For example,
            // three values give "@value_0, @value_1, @value_2".
            for (int i = 0; i < value_list.Count; i++)
            {
                if (i > 0)
                {
                    query_string += ", ";
                }
                query_string += "@value_" + i.ToString();
            }
            query_string += ")";

            //宣告 SQL 查詢語法物件
            MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            // Each parameter name reuses its list index, so parameter n binds to value_list[n] and
            // to the nth column.
            for (int i = 0; i < value_list.Count; i++)
            {
                pdu_table_querycmd.Parameters.AddWithValue("@value_" + i.ToString(), value_list[i]);
            }
            try
            {
                //判斷實際是否真有影響到資料
                if (pdu_table_querycmd.ExecuteNonQuery() == 1)
                {
                    // Only exactly one affected row counts as a successful insert.
                    function_reval = 0; //函式傳出值 0 為成功新增
                }
                else
                {
                    // Any other affected-row count is reported as 2, without an exception.
                    function_reval = 2; //函式傳出值 2 表示錯誤 沒有影響到任何資料列
                }
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 3 表示錯誤
                function_reval = 3;
                // Server errors, including a duplicate (mac, date_time) key, end here with 3.
                return function_reval;  //函式傳出值 PDU Data
            }
        }
        return function_reval;  //函式傳出值
    }
    #region 限制資料數量 新增 PDU 資料至 PDU Table
    /// <summary>
    /// Caps the number of rows kept for restrict_mac before inserting, deleting the oldest rows
    /// first. The cap and the pruning apply to restrict_mac, which is never compared with
    /// pdu_data.MAC_Address.
    /// </summary>
    public byte addPDU_TablexData(string restrict_mac, uint restrict_number, PDU_Class pdu_data)
    {
        //首先查詢設備 Data 數量是否超過限制數量
        List<PDU_Class> device_pdu_data_list = new List<PDU_Class>();
        // The mac query returns rows ordered by date_time ascending, so the list starts with the
        // oldest readings. A failed query yields 0 and skips pruning.
        uint query_data_number = (uint)queryPDU_TablexData(restrict_mac, ref device_pdu_data_list);                    //查詢資料庫 PDU_Class 最新的設備Data

        // Pruning happens only when the stored count has reached the limit. For example, a limit
        // of 100 with 100 stored rows deletes 100 - 100 + 1 = 1 row.
        if (query_data_number >= restrict_number)
        {
            query_data_number = query_data_number - restrict_number;        //查詢資料數減去限制數量餘數
            // Deleting one extra row leaves restrict_number - 1 rows, so after the insert the
            // count equals the limit. For example, 105 rows with a limit of 100 deletes 6, leaving
            // 99 before the insert.
            query_data_number++;        //多刪除一筆資料, 避免超過限制數量
            // The Count bound keeps the index inside the list. For example, a limit of 0 with 5
            // rows asks for 6 deletions but performs 5.
            for (int i = 0; i < query_data_number && i < device_pdu_data_list.Count; i++)
            {
                //刪除設備 Data
                deletePDU_TablexData(device_pdu_data_list[i].MAC_Address, device_pdu_data_list[i].DateTime);
            }
        }
        // The list is local, so clearing it only releases the loaded rows early.
        device_pdu_data_list.Clear();
        // The caller gets the insert's return code only. Deletion outcomes do not affect it.
        return addPDU_TablexData(pdu_data);      //函式傳出值 PDU Data

    }
    #endregion

    #endregion

    #region 刪除 PDU_Table 指定設備 MAC 紀錄資料
    /// <summary>
    /// Deletes every row for the MAC and returns the affected-row count. A null or empty MAC, a
    /// missing connection or a database error all return 0.
    /// </summary>
    public int deletePDU_TablexData(string mac)
    {
        #region 函式傳出值
        int function_reval = 0;                                                    //函式傳出值  影響資料列
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // The guard keeps an empty MAC from running a delete that could only match rows with an
        // empty mac.
        if ((mac != null) && (mac != ""))
        {
            string query_string = "delete from pdu_table where mac = @mac";
            MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            pdu_table_querycmd.Parameters.AddWithValue("@mac", mac);
            try
            {
                // The server's affected-row count becomes the result, so deleting a MAC with no
                // rows returns 0.
                function_reval = pdu_table_querycmd.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 0
                function_reval = 0;
                return function_reval;  //函式傳出值 PDU Table
            }
        }
        return function_reval;
    }
    #endregion

    #region 刪除 PDU_Table 指定設備 MAC 及時間紀錄資料
    /// <summary>
    /// Deletes the single row whose key matches this MAC and timestamp, compared to the second.
    /// Returns the affected-row count, which is 0 on any failure.
    /// </summary>
    public int deletePDU_TablexData(string mac, System.DateTime datatime)
    {
        #region 函式傳出值
        int function_reval = 0;                                                    //函式傳出值  影響資料列
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // A null or empty MAC returns 0 before any command is built.
        if ((mac == null) || (mac == ""))
        {
            return function_reval;
        }

        MySqlCommand pdu_table_querycmd = new MySqlCommand("delete from pdu_table where mac = @mac and date_time = @date_time", this.DatabaseConnection);
        pdu_table_querycmd.Parameters.AddWithValue("@mac", mac);
        // The timestamp uses the same whole-second format as the insert, so a DateTime read back
        // from the table matches its stored row.
        pdu_table_querycmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            function_reval = pdu_table_querycmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            //紀錄錯誤訊息
            printfDatabaseErrorDiary(e.ToString());

            //函式傳出值 設為 0
            function_reval = 0;
            return function_reval;  //函式傳出值 PDU Table
        }
        return function_reval;
    }
    #endregion

    #region 刪除 PDU_Table 指定時間之前紀錄資料
    /// <summary>
    /// The (DateTime, string) parameter order distinguishes this overload from the (string,
    /// DateTime) one above. It deletes a MAC's rows strictly older than the given time.
    /// </summary>
    public int deletePDU_TablexData(System.DateTime datatime, string mac)
    {
        #region 函式傳出值
        int function_reval = 0;                                                    //函式傳出值  影響資料列
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        if ((mac == null) || (mac == ""))
        {
            return function_reval;
        }

        // The strict less-than keeps any row stamped at exactly the given second.
        MySqlCommand pdu_table_querycmd = new MySqlCommand("delete from pdu_table where mac = @mac and date_time < @date_time", this.DatabaseConnection);
        pdu_table_querycmd.Parameters.AddWithValue("@mac", mac);
        // Fractions of datatime are dropped. For example, 10:00:05.7 becomes 10:00:05, so a row at
        // 10:00:05 survives.
        pdu_table_querycmd.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));
        try
        {
            function_reval = pdu_table_querycmd.ExecuteNonQuery();
        }
        catch (MySqlException e)
        {
            //紀錄錯誤訊息
            printfDatabaseErrorDiary(e.ToString());

            //函式傳出值 設為 0
            function_reval = 0;
            return function_reval;  //函式傳出值 PDU Table
        }
        return function_reval;
    }
    #endregion

    #region 取得 PDU_Table 指定設備 MAC
    /// <summary>
    /// Appends the rows for one MAC, oldest first, to the caller's list without clearing it. The
    /// list must be non-null. The result counts only the rows added by this call.
    /// </summary>
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list)
    {
        #region 函式傳出值
        int function_reval = 0;                 //函式傳出值 Table 數量, 0 為沒有查到或錯誤
        #endregion

        #region 函式傳出輔助狀態值
        PDU_Class pdu_struct_class = null;
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // Only null is rejected here. An empty string is still queried and matches rows whose mac
        // is empty.
        if (mac != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // Ascending time order is what lets the limited insert overload delete the oldest rows
            // first.
            query_string += ", group_name from pdu_table where mac = @mac order by date_time ASC";


            //宣告 SQL 查詢語法物件
            MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            pdu_table_querycmd.Parameters.AddWithValue("@mac", mac);
            try
            {
                //宣告資料讀取物件
                MySqlDataReader my_reader = pdu_table_querycmd.ExecuteReader();

                //呼叫資料存取陣列的物件, PDU Class
                while (my_reader.Read())
                {
                    // A new object per row keeps list entries independent of each other.
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = my_reader.GetString(0);
                    my_reader.GetDateTime(1);
                    pdu_struct_class.DateTime = my_reader.GetDateTime(1);
                    pdu_struct_class.Status = my_reader.GetString(2);
                    pdu_struct_class.FirmwareVersion = my_reader.GetString(3);
                    pdu_struct_class.MCU_Version = my_reader.GetString(4);
                    pdu_struct_class.AC[0] = my_reader.GetString(5);
                    pdu_struct_class.AC[1] = my_reader.GetString(6);
                    pdu_struct_class.Event[0] = my_reader.GetString(7);
                    pdu_struct_class.Event[1] = my_reader.GetString(8);
                    pdu_struct_class.Event[2] = my_reader.GetString(9);
                    pdu_struct_class.Event[3] = my_reader.GetString(10);
                    pdu_struct_class.DC[0] = my_reader.GetString(11);
                    pdu_struct_class.DC[1] = my_reader.GetString(12);
                    pdu_struct_class.DC[2] = my_reader.GetString(13);
                    pdu_struct_class.DC[3] = my_reader.GetString(14);
                    pdu_struct_class.InternalTemperature = my_reader.GetString(15);
                    pdu_struct_class.ExternalTemperature = my_reader.GetString(16);
                    pdu_struct_class.Humidity = my_reader.GetString(17);
                    for(int i = 0; i < 8; i++)
                    {
                        // Field k of channel i is at ordinal 18 + 10i + k. For example, channel 3
                        // reads its name from 48 and its output from 57, and channel 7 ends at 97.
                        pdu_struct_class.ChannelName[i] = my_reader.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = my_reader.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = my_reader.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = my_reader.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = my_reader.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = my_reader.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = my_reader.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = my_reader.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = my_reader.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = my_reader.GetString(27 + (i * 10));
                    }
                    // Only group_name, at ordinal 98, is checked for NULL. Every other column is
                    // read assuming it holds a value.
                    if (!my_reader.IsDBNull(98))
                    {
                        pdu_struct_class.GroupName = my_reader.GetString(98);
                    }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    // The count rises with each appended row, so it equals the number of rows
                    // added in this call.
                    function_reval++;
                }

                //關閉資料讀取物件
                my_reader.Close();
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 0
                function_reval = 0;
                // Rows appended before the failure stay in the caller's list even though 0 is
                // returned.
                return function_reval;  //函式傳出值 PDU Data
            }
        }
        return function_reval;  //函式傳出值 PDU Data
    }
    #endregion

    #region 取得 PDU_Table 指定設備群組名稱
    /// <summary>
    /// Same row mapping as the mac query, but filtered by group. The (ref list, string) parameter
    /// order distinguishes it from the (string, ref list) mac overload.
    /// </summary>
    public int queryPDU_TablexData(ref List<PDU_Class> pdu_struct_class_list, string group_name)
    {
        #region 函式傳出值
        int function_reval = 0;                 //函式傳出值 Table 數量, 0 為沒有查到或錯誤
        #endregion

        #region 函式傳出輔助狀態值
        PDU_Class pdu_struct_class = null;
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // A null group name returns 0 without querying.
        if (group_name != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // Rows whose group_name is NULL never satisfy an equality test, so they are never
            // returned here.
            query_string += ", group_name from pdu_table where group_name = @group_name order by date_time ASC";


            //宣告 SQL 查詢語法物件
            MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            // The group name is bound as a parameter, not concatenated into the SQL text.
            pdu_table_querycmd.Parameters.AddWithValue("@group_name", group_name);
            try
            {
                //宣告資料讀取物件
                MySqlDataReader my_reader = pdu_table_querycmd.ExecuteReader();

                //呼叫資料存取陣列的物件, PDU Class
                while (my_reader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = my_reader.GetString(0);
                    my_reader.GetDateTime(1);
                    pdu_struct_class.DateTime = my_reader.GetDateTime(1);
                    pdu_struct_class.Status = my_reader.GetString(2);
                    pdu_struct_class.FirmwareVersion = my_reader.GetString(3);
                    pdu_struct_class.MCU_Version = my_reader.GetString(4);
                    pdu_struct_class.AC[0] = my_reader.GetString(5);
                    pdu_struct_class.AC[1] = my_reader.GetString(6);
                    pdu_struct_class.Event[0] = my_reader.GetString(7);
                    pdu_struct_class.Event[1] = my_reader.GetString(8);
                    pdu_struct_class.Event[2] = my_reader.GetString(9);
                    pdu_struct_class.Event[3] = my_reader.GetString(10);
                    pdu_struct_class.DC[0] = my_reader.GetString(11);
                    pdu_struct_class.DC[1] = my_reader.GetString(12);
                    pdu_struct_class.DC[2] = my_reader.GetString(13);
                    pdu_struct_class.DC[3] = my_reader.GetString(14);
                    pdu_struct_class.InternalTemperature = my_reader.GetString(15);
                    pdu_struct_class.ExternalTemperature = my_reader.GetString(16);
                    pdu_struct_class.Humidity = my_reader.GetString(17);
                    for (int i = 0; i < 8; i++)
                    {
                        pdu_struct_class.ChannelName[i] = my_reader.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = my_reader.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = my_reader.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = my_reader.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = my_reader.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = my_reader.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = my_reader.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = my_reader.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = my_reader.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = my_reader.GetString(27 + (i * 10));
                    }
                    // As in the mac query, a NULL group_name leaves GroupName at whatever
                    // PDU_Class sets by default.
                    if (!my_reader.IsDBNull(98))
                    {
                        pdu_struct_class.GroupName = my_reader.GetString(98);
                    }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    function_reval++;
                }

                //關閉資料讀取物件
                my_reader.Close();
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 0
                function_reval = 0;
                // Rows already appended before the failure remain in the list.
                return function_reval;  //函式傳出值 PDU Data
            }
        }
        return function_reval;  //函式傳出值 PDU Data
    }
    #endregion

    #region 取得 PDU_Table 指定時間區間內資料
    /// <summary>
    /// Appends a MAC's rows whose timestamps fall inside the range, with both ends included.
    /// Results are ordered oldest first. The list must be non-null and is not cleared.
    /// </summary>
    public int queryPDU_TablexData(string mac, ref List<PDU_Class> pdu_struct_class_list, System.DateTime start_time, System.DateTime end_time)
    {
        #region 函式傳出值
        int function_reval = 0;                 //函式傳出值 Table 數量, 0 為沒有查到或錯誤
        #endregion

        #region 函式傳出輔助狀態值
        PDU_Class pdu_struct_class = null;
        #endregion

        //檢查資料庫連線物件是否存在
        if (this.DatabaseConnection == null)
        {
            return function_reval;
        }

        //檢查資料庫是否狀態正常已連線
        if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            this.DatabaseConnection.Close();
            this.DatabaseConnection = null;
            return function_reval;
        }


        // Only a null MAC is rejected. The time bounds are not validated.
        if (mac != null)
        {
            string query_string = "select mac, date_time, status, firmware_version, mcu_version, ac1, ac2, event1, event2, event3, event4, dc1, dc2, dc3, dc4, internal_temperature ,external_temperature,humidity ";
            for (int i = 0; i < 8; i++)
            {
                query_string += ", channel_name_" + i.ToString();
                query_string += ", channel_activeenergy_" + i.ToString();
                query_string += ", channel_pfactor_" + i.ToString();
                query_string += ", channel_priority_" + i.ToString();
                query_string += ", channel_enable_" + i.ToString();
                query_string += ", channel_voltage_" + i.ToString();
                query_string += ", channel_current_" + i.ToString();
                query_string += ", channel_power_" + i.ToString();
                query_string += ", channel_cyclecount_" + i.ToString();
                query_string += ", channel_output_" + i.ToString();
            }
            // BETWEEN includes both bounds. If start_time is later than end_time, no row matches
            // and the result is 0.
            query_string += ", group_name from pdu_table where mac = @mac and date_time between @start_time and @end_time order by date_time ASC";


            //宣告 SQL 查詢語法物件
            MySqlCommand pdu_table_querycmd = new MySqlCommand(query_string, this.DatabaseConnection);
            pdu_table_querycmd.Parameters.AddWithValue("@mac", mac);
            // Both bounds are cut to whole seconds. For example, an end_time of 12:00:00.9 becomes
            // 12:00:00, so rows at 12:00:00 are still included.
            pdu_table_querycmd.Parameters.AddWithValue("@start_time", start_time.ToString("yyyy-MM-dd HH:mm:ss"));
            pdu_table_querycmd.Parameters.AddWithValue("@end_time", end_time.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                //宣告資料讀取物件
                MySqlDataReader my_reader = pdu_table_querycmd.ExecuteReader();

                //呼叫資料存取陣列的物件, PDU Class
                while (my_reader.Read())
                {
                    pdu_struct_class = new PDU_Class();

                    pdu_struct_class.MAC_Address = my_reader.GetString(0);
                    my_reader.GetDateTime(1);
                    pdu_struct_class.DateTime = my_reader.GetDateTime(1);
                    pdu_struct_class.Status = my_reader.GetString(2);
                    pdu_struct_class.FirmwareVersion = my_reader.GetString(3);
                    pdu_struct_class.MCU_Version = my_reader.GetString(4);
                    pdu_struct_class.AC[0] = my_reader.GetString(5);
                    pdu_struct_class.AC[1] = my_reader.GetString(6);
                    pdu_struct_class.Event[0] = my_reader.GetString(7);
                    pdu_struct_class.Event[1] = my_reader.GetString(8);
                    pdu_struct_class.Event[2] = my_reader.GetString(9);
                    pdu_struct_class.Event[3] = my_reader.GetString(10);
                    pdu_struct_class.DC[0] = my_reader.GetString(11);
                    pdu_struct_class.DC[1] = my_reader.GetString(12);
                    pdu_struct_class.DC[2] = my_reader.GetString(13);
                    pdu_struct_class.DC[3] = my_reader.GetString(14);
                    pdu_struct_class.InternalTemperature = my_reader.GetString(15);
                    pdu_struct_class.ExternalTemperature = my_reader.GetString(16);
                    pdu_struct_class.Humidity = my_reader.GetString(17);
                    for (int i = 0; i < 8; i++)
                    {
                        // Uses the same 18 + 10i + k ordinal layout as the other two queries, so
                        // all three must change together if the schema changes.
                        pdu_struct_class.ChannelName[i] = my_reader.GetString(18 + (i * 10));
                        pdu_struct_class.ChannelActiveEnergy[i] = my_reader.GetString(19 + (i * 10));
                        pdu_struct_class.ChannelPFactor[i] = my_reader.GetString(20 + (i * 10));
                        pdu_struct_class.ChannelPriority[i] = my_reader.GetString(21 + (i * 10));
                        pdu_struct_class.ChannelEnable[i] = my_reader.GetString(22 + (i * 10));
                        pdu_struct_class.ChannelVoltage[i] = my_reader.GetString(23 + (i * 10));
                        pdu_struct_class.ChannelCurrent[i] = my_reader.GetString(24 + (i * 10));
                        pdu_struct_class.ChannelPower[i] = my_reader.GetString(25 + (i * 10));
                        pdu_struct_class.ChannelCycleCount[i] = my_reader.GetString(26 + (i * 10));
                        pdu_struct_class.ChannelOutput[i] = my_reader.GetString(27 + (i * 10));
                    }
                    if (!my_reader.IsDBNull(98))
                    {
                        pdu_struct_class.GroupName = my_reader.GetString(98);
                    }
                    pdu_struct_class_list.Add(pdu_struct_class);
                    // The count matches the rows appended in this call, not the list's total size.
                    function_reval++;
                }

                //關閉資料讀取物件
                my_reader.Close();
            }
            catch (MySqlException e)
            {
                //紀錄錯誤訊息
                printfDatabaseErrorDiary(e.ToString());

                //函式傳出值 設為 0
                function_reval = 0;
                // Returns 0 on error, but any rows read before the exception stay in the list.
                return function_reval;  //函式傳出值 PDU Data
            }
        }
        return function_reval;  //函式傳出值 PDU Data
    }
    #endregion
    #endregion

}

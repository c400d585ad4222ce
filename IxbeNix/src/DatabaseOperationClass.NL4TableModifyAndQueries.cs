/*
 * Reads and rewrites rows of the MySQL table nl4_table for the partial DatabaseOperationClass. It
 * maps each row's columns to and from NL4StructClass objects, and the SELECTs read 22 columns by
 * position. Every method first checks the shared DatabaseConnection field. A null connection
 * returns 0, and a connection found in the Closed state is closed again and set to null. The two
 * modifyNL4Data overloads run one parameterized UPDATE keyed on the current MAC. The queryNL4Data
 * overloads run a SELECT and copy rows into a caller's object, a pre-filled array or a list. Each
 * method returns a count, and a MySqlException goes to printfDatabaseErrorDiary and turns that
 * count into 0.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

    /// <summary>
    /// 資料庫操作類別
    /// </summary>
    public partial class DatabaseOperationClass
    {
        /********************************************修改********************************************/

        /// <summary>
        /// 修改NL4資料
        /// </summary>
        /// <param name="mac">MAC位址</param>
        /// <param name="new_nl4_struct_data">新NL4結構資料</param>
        /// <returns>O(成功) X(失敗)</returns>
        public int modifyNL4Data(string mac, NL4StructClass new_nl4_struct_data)
        {
            // Starts at 0, which is also the failure value. Each early return below hands back
            // this 0, and on success it becomes the row count reported by ExecuteNonQuery. So a
            // rejected call and an UPDATE whose mac matched no row both return 0.
            int result = 0;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // A Closed connection is treated as unusable: it is closed once more and the
                // shared field is cleared. From then on the null check above makes each method
                // here return 0 at once, until DatabaseConnection is assigned again. Other states
                // fall through to the command.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if ((mac == null) || (new_nl4_struct_data == null)) { return result; }

            // 修改 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand(
                "update nl4_table set vpn_ip = @vpn_ip" +
                ", wan_ip = @wan_ip" +
                ", mac = @new_mac" +
                ", port = @port" +
                ", http_status = @http_status" +
                ", ipv4 = @ipv4" +
                ", client_id = @client_id" +
                ", site_id = @site_id" +
                ", status = @status" +
                ", fai = @fai" +
                ", nl4_version = @nl4_version" +
                ", nl4_connect_status = @nl4_connect_status" +
                ", hash_key = @hash_key" +
                ", https_port = @https_port" +
                ", execution_status = @execution_status" +
                ", connect_time = @connect_time" +
                ", offline_time = @offline_time" +
                ", flash_state = @flash_state" +
                ", device_state = @device_state" +
                ", device_type = @device_type" +
                ", group_name = @group_name" +
                ", iframe = @iframe" +
                " where mac = @mac", this.DatabaseConnection);
            // Each string field is coalesced with ?? to an empty string, so a null in the struct
            // is stored as '' rather than SQL NULL. Fields written without ?? are passed exactly
            // as the struct holds them.
            cmd.Parameters.AddWithValue("@vpn_ip", new_nl4_struct_data.VPN_Address ?? "");
            cmd.Parameters.AddWithValue("@wan_ip", new_nl4_struct_data.WAN_Address ?? "");
            // @new_mac and @mac are separate parameters. The WHERE clause finds the row by the mac
            // argument, while the SET writes the struct's MAC_Address, so one call can change the
            // key a device is stored under. Example: with mac = A and MAC_Address = B, the row is
            // found under A and left under B. A null MAC_Address writes ''.
            cmd.Parameters.AddWithValue("@new_mac", new_nl4_struct_data.MAC_Address ?? "");
            cmd.Parameters.AddWithValue("@port", new_nl4_struct_data.Port);
            cmd.Parameters.AddWithValue("@http_status", new_nl4_struct_data.HttpStatus);
            cmd.Parameters.AddWithValue("@ipv4", new_nl4_struct_data.IPv4 ?? "");
            cmd.Parameters.AddWithValue("@client_id", new_nl4_struct_data.ClientId ?? "");
            cmd.Parameters.AddWithValue("@site_id", new_nl4_struct_data.SiteId ?? "");
            cmd.Parameters.AddWithValue("@status", new_nl4_struct_data.Status);
            cmd.Parameters.AddWithValue("@fai", new_nl4_struct_data.FAI);
            cmd.Parameters.AddWithValue("@nl4_version", new_nl4_struct_data.NL4Verision ?? "");
            cmd.Parameters.AddWithValue("@nl4_connect_status", new_nl4_struct_data.NL4ConnectStatus ?? "");
            cmd.Parameters.AddWithValue("@hash_key", new_nl4_struct_data.HashKey ?? "");
            // S_Port is written to the https_port column; the query methods read that column back
            // at index 13, and only when it is not NULL.
            cmd.Parameters.AddWithValue("@https_port", new_nl4_struct_data.S_Port);
            cmd.Parameters.AddWithValue("@execution_status", new_nl4_struct_data.NL4ExecutionStatus);
            // Both times are sent as text in the pattern yyyy-MM-dd HH:mm:ss, so any fraction of a
            // second in ConnectTime or OfflineTime is dropped before the value reaches the server.
            cmd.Parameters.AddWithValue("@connect_time", new_nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@offline_time", new_nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // flash_state is only in this overload's SET list; the (NL4StructClass, string)
            // overload leaves that column as it was.
            cmd.Parameters.AddWithValue("@flash_state", new_nl4_struct_data.FlashState);
            cmd.Parameters.AddWithValue("@device_state", new_nl4_struct_data.DeviceExpirationState);
            cmd.Parameters.AddWithValue("@device_type", new_nl4_struct_data.DeviceType);
            cmd.Parameters.AddWithValue("@group_name", new_nl4_struct_data.GroupName ?? "");
            cmd.Parameters.AddWithValue("@iframe", new_nl4_struct_data.Iframe);
            // Bound last, @mac is the lookup key of the WHERE clause. The null check above keeps
            // it from being null, so the comparison is always against a real value.
            cmd.Parameters.AddWithValue("@mac", mac);

            // 理想執行
            try
            {
                // 執行修改
                result = cmd.ExecuteNonQuery();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳修改結果
            return result;
        }

        /// <summary>
        /// 修改NL4資料
        /// </summary>
        /// <param name="mac">MAC位址</param>
        /// <param name="new_nl4_struct_data">新NL4結構資料</param>
        /// <returns>O(成功) X(失敗)</returns>
        public int modifyNL4Data(NL4StructClass new_nl4_struct_data,string mac)
        {
            // Same result rules as the (string, NL4StructClass) overload: 0 for any rejected input
            // or MySqlException, otherwise the row count from ExecuteNonQuery.
            int result = 0;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same Closed-state handling as the other methods: the field is cleared, so later
                // calls stop at the null check.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if ((mac == null) || (new_nl4_struct_data == null)) { return result; }

            // 修改 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand(
                "update nl4_table set vpn_ip = @vpn_ip" +
                ", wan_ip = @wan_ip" +
                ", mac = @new_mac" +
                ", port = @port" +
                ", http_status = @http_status" +
                ", ipv4 = @ipv4" +
                ", client_id = @client_id" +
                ", site_id = @site_id" +
                ", status = @status" +
                ", fai = @fai" +
                ", nl4_version = @nl4_version" +
                ", nl4_connect_status = @nl4_connect_status" +
                ", hash_key = @hash_key" +
                ", https_port = @https_port" +
                ", execution_status = @execution_status" +
                ", connect_time = @connect_time" +
                ", offline_time = @offline_time" +
                ", device_state = @device_state" +
                ", device_type = @device_type" +
                ", group_name = @group_name" +
                ", iframe = @iframe" +
                " where mac = @mac", this.DatabaseConnection);
            // Binds the same values as the other modifyNL4Data overload except @flash_state, which
            // has no placeholder in this statement. The two overloads differ only in the argument
            // order and in that one column.
            cmd.Parameters.AddWithValue("@vpn_ip", new_nl4_struct_data.VPN_Address ?? "");
            cmd.Parameters.AddWithValue("@wan_ip", new_nl4_struct_data.WAN_Address ?? "");
            cmd.Parameters.AddWithValue("@new_mac", new_nl4_struct_data.MAC_Address ?? "");
            cmd.Parameters.AddWithValue("@port", new_nl4_struct_data.Port);
            cmd.Parameters.AddWithValue("@http_status", new_nl4_struct_data.HttpStatus);
            cmd.Parameters.AddWithValue("@ipv4", new_nl4_struct_data.IPv4 ?? "");
            cmd.Parameters.AddWithValue("@client_id", new_nl4_struct_data.ClientId ?? "");
            cmd.Parameters.AddWithValue("@site_id", new_nl4_struct_data.SiteId ?? "");
            cmd.Parameters.AddWithValue("@status", new_nl4_struct_data.Status);
            cmd.Parameters.AddWithValue("@fai", new_nl4_struct_data.FAI);
            cmd.Parameters.AddWithValue("@nl4_version", new_nl4_struct_data.NL4Verision ?? "");
            cmd.Parameters.AddWithValue("@nl4_connect_status", new_nl4_struct_data.NL4ConnectStatus ?? "");
            cmd.Parameters.AddWithValue("@hash_key", new_nl4_struct_data.HashKey ?? "");
            cmd.Parameters.AddWithValue("@https_port", new_nl4_struct_data.S_Port);
            cmd.Parameters.AddWithValue("@execution_status", new_nl4_struct_data.NL4ExecutionStatus);
            cmd.Parameters.AddWithValue("@connect_time", new_nl4_struct_data.ConnectTime.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@offline_time", new_nl4_struct_data.OfflineTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // DeviceExpirationState is written to device_state; the query methods read it back at
            // index 18 with an (int) unboxing cast.
            cmd.Parameters.AddWithValue("@device_state", new_nl4_struct_data.DeviceExpirationState);
            cmd.Parameters.AddWithValue("@device_type", new_nl4_struct_data.DeviceType);
            cmd.Parameters.AddWithValue("@group_name", new_nl4_struct_data.GroupName ?? "");
            cmd.Parameters.AddWithValue("@iframe", new_nl4_struct_data.Iframe);
            // The old key from the mac argument, not the struct's MAC_Address, decides which row
            // is changed.
            cmd.Parameters.AddWithValue("@mac", mac);


            // 理想執行
            try
            {
                // 執行修改
                result = cmd.ExecuteNonQuery();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳修改結果
            return result;
        }

        /********************************************查詢********************************************/

        /// <summary>
        /// 查詢NL4資料
        /// </summary>
        /// <param name="mac">MAC位址</param>
        /// <param name="nl4_struct_data">NL4結構資料</param>
        /// <returns>O(成功) X(失敗)</returns>
        public int queryNL4Data(string mac, ref NL4StructClass nl4_struct_data)
        {
            // Counts the rows read for this mac. The struct passed by ref is filled field by field
            // in place rather than replaced, so it must already exist (null is rejected below).
            int result = 0;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Clearing the field here means the caller's object is left untouched and 0 comes
                // back.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if ((mac == null) || (nl4_struct_data == null)) { return result; }

            // 讀取 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe " +
                "from nl4_table where mac = @mac", this.DatabaseConnection);
            // mac is bound as a parameter, so only rows whose mac column equals it as the server
            // compares strings are read. If none match, the loop never runs and the struct keeps
            // its old values.
            cmd.Parameters.AddWithValue("@mac", mac);

            // 理想執行
            try
            {
                // 讀取數據內容
                MySqlDataReader reader = cmd.ExecuteReader();

                // 持續讀取
                while (reader.Read())
                {
                    // 讀取 VPN 位址
                    nl4_struct_data.VPN_Address = reader.GetString(0);

                    // 讀取 廣域網路 位址
                    nl4_struct_data.WAN_Address = reader.GetString(1);

                    // 讀取 MAC 位址
                    nl4_struct_data.MAC_Address = reader.GetString(2);

                    // 讀取 通訊端口
                    nl4_struct_data.Port = (int)reader.GetValue(3);

                    // 讀取 Http 狀態
                    nl4_struct_data.HttpStatus = (int)reader.GetValue(4);

                    // 讀取 IPv4
                    nl4_struct_data.IPv4 = reader.GetString(5);

                    // 讀取 客戶端ID
                    nl4_struct_data.ClientId = reader.GetString(6);

                    // 讀取 站台ID
                    nl4_struct_data.SiteId = reader.GetString(7);

                    // 讀取 狀態
                    nl4_struct_data.Status = (int)reader.GetValue(8);

                    // 讀取 初次存取
                    nl4_struct_data.FAI = (int)reader.GetValue(9);

                    // 讀取 NL4版本
                    nl4_struct_data.NL4Verision = reader.GetString(10);

                    // 讀取 NL4通訊狀態
                    nl4_struct_data.NL4ConnectStatus = reader.GetString(11);

                    // 讀取 雜湊金鑰
                    nl4_struct_data.HashKey = reader.GetString(12);

                    // 讀取 加密通訊端口
                    if (!reader.IsDBNull(13)) { nl4_struct_data.S_Port = (int)reader.GetValue(13); }

                    // 讀取 NL4執行狀態
                    if (!reader.IsDBNull(14)) { nl4_struct_data.NL4ExecutionStatus = (int)reader.GetValue(14); }

                    // 讀取NL4通訊時間
                    if (!reader.IsDBNull(15) && (reader.GetDateTime(15) is DateTime))
                    {
                        // ConnectTime is set only when connect_time is not NULL; otherwise the
                        // value the struct already held stays. The same holds for every guarded
                        // column from 13 to 21.
                        nl4_struct_data.ConnectTime = reader.GetDateTime(15);
                    }

                    // 讀取NL4離線時間
                    if (!reader.IsDBNull(16) && (reader.GetDateTime(16) is DateTime))
                    {
                        // offline_time follows the same rule: a NULL leaves the struct's earlier
                        // OfflineTime in place.
                        nl4_struct_data.OfflineTime = reader.GetDateTime(16);
                    }

                    // 讀取閃爍燈號狀態
                    if (!reader.IsDBNull(17)) { nl4_struct_data.FlashState = reader.GetByte(17); }

                    // 讀取設備過期狀態
                    if (!reader.IsDBNull(18)) { nl4_struct_data.DeviceExpirationState = (int)reader.GetValue(18); }

                    // 讀取設備類型
                    if (!reader.IsDBNull(19)) { nl4_struct_data.DeviceType = reader.GetByte(19); }

                    // 讀取群組名稱
                    if (!reader.IsDBNull(20)) { nl4_struct_data.GroupName = reader.GetString(20); }

                    // 讀取Iframe
                    if (!reader.IsDBNull(21)) { nl4_struct_data.Iframe = reader.GetByte(21); }

                    // Counts every row read. If several rows share this mac, each later row
                    // overwrites the fields of the earlier one, so a result of 2 means the struct
                    // holds the second row's values. Columns 0 to 12 have no null check, and their
                    // numeric ones are unboxed with (int). Those columns are therefore expected to
                    // hold non-NULL strings and 32-bit integers.
                    result += 1;
                }

                // 結束讀取
                reader.Close();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳執行結果
            return result;
        }

        /// <summary>
        /// 查詢NL4資料
        /// </summary>
        /// <param name="nl4_struct_array">NL4結構陣列</param>
        /// <returns></returns>
        public int queryNL4Data(ref NL4StructClass[] nl4_struct_array)
        {
            // result is both the number of rows copied and the index of the next slot to fill.
            // Each slot is written through its existing reference, so the caller must fill the
            // array with NL4StructClass instances beforehand. The array itself is not resized or
            // replaced.
            int result = 0;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same Closed-state handling; the array is left as it was.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if (nl4_struct_array == null) { return result; }

            // 讀取 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe " +
                "from nl4_table", this.DatabaseConnection);

            // 理想執行
            try
            {
                // 讀取數據內容
                MySqlDataReader reader = cmd.ExecuteReader();

                // 持續讀取
                while (reader.Read())
                {
                    // 沒有異常且小於陣列長度
                    if (reader.HasRows && (result < nl4_struct_array.Length))
                    {
                        // 讀取 VPN 位址
                        nl4_struct_array[result].VPN_Address = reader.GetString(0);

                        // 讀取 廣域網路 位址
                        nl4_struct_array[result].WAN_Address = reader.GetString(1);

                        // 讀取 MAC 位址
                        nl4_struct_array[result].MAC_Address = reader.GetString(2);

                        // 讀取 通訊端口
                        nl4_struct_array[result].Port = (int)reader.GetValue(3);

                        // 讀取 Http 狀態
                        nl4_struct_array[result].HttpStatus = (int)reader.GetValue(4);

                        // 讀取 IPv4
                        nl4_struct_array[result].IPv4 = reader.GetString(5);

                        // 讀取 客戶端ID
                        nl4_struct_array[result].ClientId = reader.GetString(6);

                        // 讀取 站台ID
                        nl4_struct_array[result].SiteId = reader.GetString(7);

                        // 讀取 狀態
                        nl4_struct_array[result].Status = (int)reader.GetValue(8);

                        // 讀取 初次存取
                        nl4_struct_array[result].FAI = (int)reader.GetValue(9);

                        // 讀取 NL4版本
                        nl4_struct_array[result].NL4Verision = reader.GetString(10);

                        // 讀取 NL4通訊狀態
                        nl4_struct_array[result].NL4ConnectStatus = reader.GetString(11);

                        // 讀取 雜湊金鑰
                        nl4_struct_array[result].HashKey = reader.GetString(12);

                        // 讀取 加密通訊端口
                        if (!reader.IsDBNull(13)) { nl4_struct_array[result].S_Port = (int)reader.GetValue(13); }

                        // 讀取 NL4執行狀態
                        if (!reader.IsDBNull(14)) { nl4_struct_array[result].NL4ExecutionStatus = (int)reader.GetValue(14); }

                        // 讀取 NL4通訊時間
                        if (!reader.IsDBNull(15) && (reader.GetDateTime(15) is DateTime))
                        {
                            // A NULL connect_time leaves this slot's previous ConnectTime, so a
                            // reused array can keep values from an earlier call.
                            nl4_struct_array[result].ConnectTime = reader.GetDateTime(15);
                        }

                        // 讀取 NL4離線時間
                        if (!reader.IsDBNull(16) && (reader.GetDateTime(16) is DateTime))
                        {
                            // Same rule for offline_time: the slot keeps its earlier OfflineTime
                            // when the column is NULL.
                            nl4_struct_array[result].OfflineTime = reader.GetDateTime(16);
                        }

                        // 讀取閃爍燈號狀態
                        if (!reader.IsDBNull(17)) { nl4_struct_array[result].FlashState = reader.GetByte(17); }

                        // 讀取設備過期狀態
                        if (!reader.IsDBNull(18)) { nl4_struct_array[result].DeviceExpirationState = (int)reader.GetValue(18); }

                        // 讀取設備類型
                        if (!reader.IsDBNull(19)) { nl4_struct_array[result].DeviceType = reader.GetByte(19); }

                        // 讀取群組名稱
                        if (!reader.IsDBNull(20)) { nl4_struct_array[result].GroupName = reader.GetString(20); }

                        // 讀取Iframe
                        if (!reader.IsDBNull(21)) { nl4_struct_array[result].Iframe = reader.GetByte(21); }
                        
                        // result advances only after a full copy, so it stays the next free index.
                        // Once it reaches nl4_struct_array.Length, the if skips the rest, and the
                        // loop still reads the remaining rows without storing them. Example:
                        // length 3 with 5 table rows fills slots 0–2 and returns 3. With 2 rows it
                        // fills slots 0–1, returns 2 and leaves slot 2 untouched.
                        result += 1;
                    }
                }

                // 結束讀取
                reader.Close();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳執行結果
            return result;
        }

        /// <summary>
        /// 查詢NL4資料
        /// </summary>
        /// <param name="nl4_struct_list">NL4結構串列</param>
        /// <returns>O(成功) X(失敗)</returns>
        public int queryNL4Data(ref List<NL4StructClass> nl4_struct_list)
        {
            // Counts the entries appended during this call, not the list's final size.
            int result = 0;

            // Replaced by a new NL4StructClass for every row, so each list entry is a separate
            // object. Reusing one instance would make all entries the same reference holding the
            // last row.
            NL4StructClass temp = null;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same Closed-state handling; nothing is appended.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if (nl4_struct_list == null) { return result; }

            // 讀取 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name, iframe " +
                "from nl4_table", this.DatabaseConnection);

            // 理想執行
            try
            {
                // 讀取數據內容
                MySqlDataReader reader = cmd.ExecuteReader();

                // 持續讀取
                while (reader.Read())
                {
                    // 沒有異常
                    if (reader.HasRows)
                    {
                        // 新建一個NL4結構
                        temp = new NL4StructClass();

                        // 讀取 VPN 位址
                        temp.VPN_Address = reader.GetString(0);

                        // 讀取 廣域網路 位址
                        temp.WAN_Address = reader.GetString(1);

                        // 讀取 MAC 位址
                        temp.MAC_Address = reader.GetString(2);

                        // 讀取 通訊端口
                        temp.Port = (int)reader.GetValue(3);

                        // 讀取 Http 狀態
                        temp.HttpStatus = (int)reader.GetValue(4);

                        // 讀取 IPv4
                        temp.IPv4 = reader.GetString(5);

                        // 讀取 客戶端ID
                        temp.ClientId = reader.GetString(6);

                        // 讀取 站台ID
                        temp.SiteId = reader.GetString(7);

                        // 讀取 狀態
                        temp.Status = (int)reader.GetValue(8);

                        // 讀取 初次存取
                        temp.FAI = (int)reader.GetValue(9);

                        // 讀取 NL4版本
                        temp.NL4Verision = reader.GetString(10);

                        // 讀取 NL4通訊狀態
                        temp.NL4ConnectStatus = reader.GetString(11);

                        // 讀取 雜湊金鑰
                        temp.HashKey = reader.GetString(12);

                        // 讀取 加密通訊端口
                        if (!reader.IsDBNull(13)) { temp.S_Port = (int)reader.GetValue(13); }

                        // 讀取 NL4執行狀態
                        if (!reader.IsDBNull(14)) { temp.NL4ExecutionStatus = (int)reader.GetValue(14); }

                        // 讀取NL4通訊時間
                        if (!reader.IsDBNull(15) && (reader.GetDateTime(15) is DateTime))
                        {
                            // A NULL connect_time leaves ConnectTime at whatever a new
                            // NL4StructClass starts with.
                            temp.ConnectTime = reader.GetDateTime(15);
                        }

                        // 讀取NL4離線時間
                        if (!reader.IsDBNull(16) && (reader.GetDateTime(16) is DateTime))
                        {
                            // Likewise, OfflineTime keeps the value a new NL4StructClass starts
                            // with when offline_time is NULL.
                            temp.OfflineTime = reader.GetDateTime(16);
                        }

                        // 讀取閃爍燈號狀態
                        if (!reader.IsDBNull(17)) { temp.FlashState = reader.GetByte(17); }

                        // 讀取設備過期狀態
                        if (!reader.IsDBNull(18)) { temp.DeviceExpirationState = (int)reader.GetValue(18); }

                        // 讀取設備類型
                        if (!reader.IsDBNull(19)) { temp.DeviceType = reader.GetByte(19); }

                        // 讀取群組名稱
                        if (!reader.IsDBNull(20)) { temp.GroupName = reader.GetString(20); }

                        // 讀取Iframe
                        if (!reader.IsDBNull(21)) { temp.Iframe = reader.GetByte(21); }

                        // 新增一個NL4結構到陣列
                        nl4_struct_list.Add(temp);

                        // The list is not cleared first, so earlier entries stay ahead of these.
                        // Example: a list holding 2 items and a table of 3 rows ends with 5 items
                        // and a result of 3. If a MySqlException stops the loop midway, the rows
                        // already added stay in the list while the method returns 0.
                        result += 1;
                    }
                }

                // 結束讀取
                reader.Close();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳執行結果
            return result;
        }

        /// <summary>
        /// 查詢NL4資料
        /// </summary>
        /// <param name="nl4_struct_list">NL4結構陣列</param>
        /// <param name="group_name">群組名稱</param>
        /// <returns>O(成功) X(失敗)</returns>
        public int queryNL4Data(ref List<NL4StructClass> nl4_struct_list,string group_name)
        {
            // Counts only rows appended for the given group, not the list's final size.
            int result = 0;

            // As in the unfiltered list overload, each row gets its own new instance.
            NL4StructClass temp = null;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same Closed-state handling; nothing is appended.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 變數參數是否為有效的
            if ((nl4_struct_list == null) || (group_name == null)) { return result; }

            // 讀取 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe " +
                "from nl4_table where group_name = @group_name", this.DatabaseConnection);
            // group_name is bound as a parameter and null was rejected above. Because the WHERE
            // uses equality, rows whose group_name is NULL never match, even though such rows are
            // still read by the unfiltered overloads.
            cmd.Parameters.AddWithValue("@group_name", group_name);

            // 理想執行
            try
            {
                // 讀取數據內容
                MySqlDataReader reader = cmd.ExecuteReader();

                // 持續讀取
                while (reader.Read())
                {
                    // 沒有異常
                    if (reader.HasRows)
                    {
                        // 新建一個NL4結構
                        temp = new NL4StructClass();

                        // 讀取 VPN 位址
                        temp.VPN_Address = reader.GetString(0);

                        // 讀取 廣域網路 位址
                        temp.WAN_Address = reader.GetString(1);

                        // 讀取 MAC 位址
                        temp.MAC_Address = reader.GetString(2);

                        // 讀取 通訊端口
                        temp.Port = (int)reader.GetValue(3);

                        // 讀取 Http 狀態
                        temp.HttpStatus = (int)reader.GetValue(4);

                        // 讀取 IPv4
                        temp.IPv4 = reader.GetString(5);

                        // 讀取 客戶端ID
                        temp.ClientId = reader.GetString(6);

                        // 讀取 站台ID
                        temp.SiteId = reader.GetString(7);

                        // 讀取 狀態
                        temp.Status = (int)reader.GetValue(8);

                        // 讀取 初次存取
                        temp.FAI = (int)reader.GetValue(9);

                        // 讀取 NL4版本
                        temp.NL4Verision = reader.GetString(10);

                        // 讀取 NL4通訊狀態
                        temp.NL4ConnectStatus = reader.GetString(11);

                        // 讀取 雜湊金鑰
                        temp.HashKey = reader.GetString(12);

                        // 讀取 加密通訊端口
                        if (!reader.IsDBNull(13)) { temp.S_Port = (int)reader.GetValue(13); }

                        // 讀取 NL4執行狀態
                        if (!reader.IsDBNull(14)) { temp.NL4ExecutionStatus = (int)reader.GetValue(14); }

                        // 讀取NL4通訊時間
                        if (!reader.IsDBNull(15) && (reader.GetDateTime(15) is DateTime))
                        {
                            // The instance is new for each row, so a NULL connect_time leaves its
                            // starting value rather than an earlier row's.
                            temp.ConnectTime = reader.GetDateTime(15);
                        }

                        // 讀取NL4離線時間
                        if (!reader.IsDBNull(16) && (reader.GetDateTime(16) is DateTime))
                        {
                            // Same for offline_time: a NULL leaves the new instance's starting
                            // OfflineTime.
                            temp.OfflineTime = reader.GetDateTime(16);
                        }

                        // 讀取閃爍燈號狀態
                        if (!reader.IsDBNull(17)) { temp.FlashState = reader.GetByte(17); }

                        // 讀取設備過期狀態
                        if (!reader.IsDBNull(18)) { temp.DeviceExpirationState = (int)reader.GetValue(18); }

                        // 讀取設備類型
                        if (!reader.IsDBNull(19)) { temp.DeviceType = reader.GetByte(19); }

                        // 讀取群組名稱
                        if (!reader.IsDBNull(20)) { temp.GroupName = reader.GetString(20); }

                        // 讀取Iframe
                        if (!reader.IsDBNull(21)) { temp.Iframe = reader.GetByte(21); }

                        // 新增一個NL4結構到陣列
                        nl4_struct_list.Add(temp);

                        // result counts only this call's appends, and existing entries are kept
                        // ahead of them. With group 'g' matching 2 rows and a list of 4 items, the
                        // list ends with 6 and 2 is returned.
                        result += 1;
                    }
                }

                // 結束讀取
                reader.Close();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳執行結果
            return result;
        }

        /// <summary>
        /// 查詢NL4資料
        /// </summary>
        /// <param name="nl4_struct_array">NL4結構陣列</param>
        /// <param name="parameter">查詢參數</param>
        /// <param name="sort">排序方式</param>
        /// <returns></returns>
        public int queryNL4Data(string parameter, string sort, ref NL4StructClass[] nl4_struct_array)
        {
            // Returns the number of array slots filled, in the order set by the ORDER BY clause.
            // It returns 0 when parameter or sort is outside its allowed set or the array is null.
            int result = 0;

            // 資料庫連線物件是否為有效的
            if (this.DatabaseConnection == null) { return result; }

            // 資料庫連線物件已關閉
            if (this.DatabaseConnection.State == System.Data.ConnectionState.Closed)
            {
                // Same Closed-state handling; the array is left untouched.
                this.DatabaseConnection.Close(); this.DatabaseConnection = null; return result;
            }

            // 查詢參數是否有效
            switch (parameter)
            {
                // parameter becomes a column name inside ORDER BY, and a column name cannot be
                // bound like a @value, so it is concatenated into the SQL text. This switch lets
                // through only these four exact lower-case names. Anything else, including null or
                // 'Status', returns 0 before any SQL is built.
                case "status":
                case "site_id":
                case "wan_ip":
                case "group_name":
                    break;

                // 其他狀態
                default:
                    // Rejected names return before the array check, so a bad column name yields 0
                    // even with a valid array.
                    return result;
            }

            // 判斷排序字符串是否有效
            switch (sort)
            {
                // sort is also concatenated, so it is matched exactly and case-sensitively. Only
                // 'asc' and 'desc' pass; 'ASC', '' or null return 0 before any SQL is built.
                case "asc":
                case "desc":
                    break;

                // 其他字符串
                default:
                    // Rejected sort values return 0 with the array untouched.
                    return result;
            }

            // 變數參數是否為有效的
            if (nl4_struct_array == null) { return result; }

            // 讀取 NL4Table 表格內容
            MySqlCommand cmd = new MySqlCommand("select vpn_ip, wan_ip, mac, port, http_status, ipv4, client_id, site_id, status, fai, " +
                "nl4_version, nl4_connect_status, hash_key, https_port, execution_status, connect_time, offline_time, flash_state, device_state, device_type, group_name,iframe " +
                "from nl4_table order by " + parameter + " " + sort, this.DatabaseConnection);

            // 理想執行
            try
            {
                // 讀取數據內容
                MySqlDataReader reader = cmd.ExecuteReader();

                // 持續讀取
                while (reader.Read())
                {
                    // 沒有異常且小於陣列長度
                    if (reader.HasRows && (result < nl4_struct_array.Length))
                    {
                        // 讀取 VPN 位址
                        nl4_struct_array[result].VPN_Address = reader.GetString(0);

                        // 讀取 廣域網路 位址
                        nl4_struct_array[result].WAN_Address = reader.GetString(1);

                        // 讀取 MAC 位址
                        nl4_struct_array[result].MAC_Address = reader.GetString(2);

                        // 讀取 通訊端口
                        nl4_struct_array[result].Port = (int)reader.GetValue(3);

                        // 讀取 Http 狀態
                        nl4_struct_array[result].HttpStatus = (int)reader.GetValue(4);

                        // 讀取 IPv4
                        nl4_struct_array[result].IPv4 = reader.GetString(5);

                        // 讀取 客戶端ID
                        nl4_struct_array[result].ClientId = reader.GetString(6);

                        // 讀取 站台ID
                        nl4_struct_array[result].SiteId = reader.GetString(7);

                        // 讀取 狀態
                        nl4_struct_array[result].Status = (int)reader.GetValue(8);

                        // 讀取 初次存取
                        nl4_struct_array[result].FAI = (int)reader.GetValue(9);

                        // 讀取 NL4版本
                        nl4_struct_array[result].NL4Verision = reader.GetString(10);

                        // 讀取 NL4通訊狀態
                        nl4_struct_array[result].NL4ConnectStatus = reader.GetString(11);

                        // 讀取 雜湊金鑰
                        nl4_struct_array[result].HashKey = reader.GetString(12);

                        // 讀取 加密通訊端口
                        if (!reader.IsDBNull(13)) { nl4_struct_array[result].S_Port = (int)reader.GetValue(13); }

                        // 讀取 NL4執行狀態
                        if (!reader.IsDBNull(14)) { nl4_struct_array[result].NL4ExecutionStatus = (int)reader.GetValue(14); }

                        // 讀取 NL4通訊時間
                        if (!reader.IsDBNull(15) && (reader.GetDateTime(15) is DateTime))
                        {
                            // A NULL connect_time leaves this slot's earlier ConnectTime in place.
                            nl4_struct_array[result].ConnectTime = reader.GetDateTime(15);
                        }

                        // 讀取 NL4離線時間
                        if (!reader.IsDBNull(16) && (reader.GetDateTime(16) is DateTime))
                        {
                            // A NULL offline_time leaves this slot's earlier OfflineTime in place.
                            nl4_struct_array[result].OfflineTime = reader.GetDateTime(16);
                        }

                        // 讀取閃爍燈號狀態
                        if (!reader.IsDBNull(17)) { nl4_struct_array[result].FlashState = reader.GetByte(17); }

                        // 讀取設備過期狀態
                        if (!reader.IsDBNull(18)) { nl4_struct_array[result].DeviceExpirationState = (int)reader.GetValue(18); }

                        // 讀取設備類型
                        if (!reader.IsDBNull(19)) { nl4_struct_array[result].DeviceType = reader.GetByte(19); }

                        // 讀取群組名稱
                        if (!reader.IsDBNull(20)) { nl4_struct_array[result].GroupName = reader.GetString(20); }

                        // 讀取Iframe
                        if (!reader.IsDBNull(21)) { nl4_struct_array[result].Iframe = reader.GetByte(21); }

                        // Same slot logic as the unsorted array overload: rows past the array
                        // length are read and dropped. With length 2, parameter 'status' and sort
                        // 'desc', the first two rows of that ordering land in slots 0 and 1 and 2
                        // is returned.
                        result += 1;
                    }
                }

                // 結束讀取
                reader.Close();
            }
            // 執行錯誤
            catch (MySqlException e)
            {
                // 打印錯誤日記
                this.printfDatabaseErrorDiary(e.ToString()); result = 0;
            }

            // 回傳執行結果
            return result;
        }
    }

/*
 * Reads one SD4 status row, picked by device MAC and exact timestamp from a numbered sd4_N_table,
 * into an SD4TablexClass object. It checks the shared DatabaseConnection first. It then builds a
 * 32-column select whose column order must match the reader indices used to fill the object. It
 * returns 1 on a hit and 0 on a miss, a rejected argument or a MySqlException.
 */
using System;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;



public partial class DatabaseOperationClass
{//數據庫操作類

       /// <summary>
       /// The method writes into the object it is given. struct_class must already hold at least
       /// two Event slots and four slots in each zone array, as the SD4TablexClass constructor
       /// allocates.
       /// </summary>
       public int querySD4TablexData(int table_num, string mac, DateTime datatime, string sort, ref SD4TablexClass struct_class)
    {//查詢sd4x狀態表是否存在
        int i = 0;	//查詢成功標記		

        if (DatabaseConnection == null)	//是否已彈出數據庫
        {//否
            return i;
        }
        else if (DatabaseConnection.State == System.Data.ConnectionState.Closed)
        {
            // A connection object that exists but is Closed is closed again and set to null, so
            // later calls return 0 at the null check until DatabaseConnection is assigned again.
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return i;
        }
        else
        {
            // sort is pasted into the SQL text, so only the exact strings ASC and DESC get
            // through; any other value, null included, returns 0 without querying.
            switch (sort)
            {
                case "ASC":
                case "DESC":
                    break;
                default:
                    return i;
            }//switch

            if (mac != null)
            {//是
                //請求指令
                string s = "select ";		//客制化搜索指令
                s += "mac, date_time, version, state, temperature, humidity, event1, event2";

                for (int j = 0; j < 4; j++)
                {
                    s += ", zone_description_" + Convert.ToString(j + 1);
                }//for
                for (int j = 0; j < 4; j++)
                {
                    s += ", voltage_" + Convert.ToString(j + 1);
                }//for
                for (int j = 0; j < 4; j++)
                {
                    s += ", current_" + Convert.ToString(j + 1);
                }//for
                for (int j = 0; j < 4; j++)
                {
                    s += ", power_" + Convert.ToString(j + 1);
                }//for
                for (int j = 0; j < 4; j++)
                {
                    s += ", fai_state_" + Convert.ToString(j + 1);
                }//for
                for (int j = 0; j < 4; j++)
                {
                    s += ", zone_status_" + Convert.ToString(j + 1);
                }//for
                // For example, table_num 2 gives sd4_2_table.
                s += " from sd4_" + Convert.ToString(table_num) + "_table where mac = @mac and date_time = @date_time order by date_time " + sort;

                //建立數據庫指令
                MySqlCommand myCommandTt = new MySqlCommand(s, DatabaseConnection);
                myCommandTt.Parameters.AddWithValue("@mac", mac);
                // The timestamp is sent as text to whole seconds, so any fraction of a second in
                // datatime is dropped; 10:15:30.750 is sent as 10:15:30.
                myCommandTt.Parameters.AddWithValue("@date_time", datatime.ToString("yyyy-MM-dd HH:mm:ss"));

                int k = 0;
                MySqlDataReader dr = null;
                try
                {//偵測是否有異常
                    // 執行SQL語句，讀取資料
                    dr = myCommandTt.ExecuteReader();
                    //判斷是否有記錄
                    if (dr.Read())
                    {
                        struct_class.MAC_Address = dr.GetString(0);
                        dr.GetDateTime(1);
                        struct_class.DateTime = dr.GetDateTime(1);
                        struct_class.Version = dr.GetString(2);
                        struct_class.State = dr.GetString(3);
                        struct_class.Temperature = dr.GetString(4);
                        struct_class.Humidity = dr.GetString(5);
                        struct_class.Event[0] = dr.GetString(6);
                        struct_class.Event[1] = dr.GetString(7);
                        // Columns from 8 on come in six groups of four, in select order: 8-11 zone
                        // descriptions, 12-15 voltages, 16-19 currents, 20-23 power, 24-27 FAI
                        // state and 28-31 zone status. k ends at 32.
                        k = 8;	//索引值
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.ZoneDescription[j] = dr.GetString(k++);
                        }//for
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.Voltage[j] = dr.GetString(k++);
                        }//for
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.Current[j] = dr.GetString(k++);
                        }//for
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.Power[j] = dr.GetString(k++);
                        }//for
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.FAI_State[j] = dr.GetString(k++);
                        }//for
                        for (int j = 0; j < 4; j++)
                        {
                            struct_class.ZoneStatus[j] = dr.GetString(k++);
                        }//for
                        i++;
                    }//if
                    dr.Close();
                }//try
                catch (MySqlException ex)
                {//異常發生
                    // Fields already written into struct_class before the failure stay there, even
                    // though 0 is returned.
                    printfDatabaseErrorDiary(ex.ToString());
                    i = 0;
                }//catch
                finally
                {
                    // Closes the reader when an exception came after ExecuteReader succeeded but
                    // before the Close inside the try block.
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                }//finally
            }//if
        }
        return i;

    }//

}

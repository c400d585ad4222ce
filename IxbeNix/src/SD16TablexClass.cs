/*
 * Holds one SD16 status record: MAC, timestamp, version, state, temperature, humidity, two events
 * and six per-zone arrays.
 */
using System;

public class SD16TablexClass
{//智能烟感器16路状态表格
    public string MAC_Address;             //设备的MAC地址
    public DateTime DateTime;         //获取时的服务器时间设置
    public string Version;
    public string State;
    public string Temperature;
    public string Humidity;
    public string[] Event;
    public string[] ZoneDescription;
    public string[] Voltage;
    public string[] Current;
    public string[] Power;
    public string[] FAI_State;
    public string[] ZoneStatus;
    /// <summary>
    /// Each of the six zone arrays has 16 slots, against 4 in SD4TablexClass. Array elements start
    /// null, while the scalar strings start empty.
    /// </summary>
    public SD16TablexClass()
    {//構造函数
        MAC_Address = "";
        DateTime = new DateTime();
        Version = "";
        State = "";
        Temperature = "";
        Humidity = "";
        Event = new string[2];
        ZoneDescription = new string[16];
        Voltage = new string[16];
        Current = new string[16];
        Power = new string[16];
        FAI_State = new string[16];
        ZoneStatus = new string[16];
    }
}

/*
 * Holds one M8 status record: MAC, timestamp, version and eight per-zone string arrays.
 */
using System;

public class M8TablexClass
{//M8状态类
    public string MAC_Address;             //设备的MAC地址
    public DateTime DateTime;         //获取时的服务器时间设置
    public string Version;
    public string[] ZoneDescription;	//8
    public string[] Voltage;    //8
    public string[] Current;    //8 
    public string[] Power;	//8
    public string[] PowerReady;	//8
    public string[] ControlInput;	//8
    public string[] FAI_State;	//8
    public string[] ZoneStatus; //8

    /// <summary>
    /// Each zone array gets eight slots, one per zone, and the elements start as null rather than
    /// as empty strings, unlike the scalar strings.
    /// </summary>
    public M8TablexClass()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        Version = "";
        ZoneDescription = new string[8];
        Voltage = new string[8];
        Current = new string[8];
        Power = new string[8];
        PowerReady = new string[8];

        ControlInput = new string[8];
        FAI_State = new string[8];
        ZoneStatus = new string[8];
    }
}

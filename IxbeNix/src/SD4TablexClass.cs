/*
 * Holds one SD4 status row, which querySD4TablexData fills from columns 0 to 31 of an sd4 table.
 */
using System;

public class SD4TablexClass
{//SD烟感状态表格类
    public string MAC_Address;
    public DateTime DateTime;
    public string Version;
    public string State;
    public string Temperature;
    public string Humidity;
    public string[] Event;
    public string[] ZoneDescription;  //4
    public string[] Voltage;  //4
    public string[] Current;  //4 
    public string[] Power;	//4
    public string[] FAI_State;	//4
    public string[] ZoneStatus; //4

    /// <summary>
    /// These are the arrays querySD4TablexData writes into by index: Event needs 2 slots and each
    /// zone array needs 4. Shrinking any of them makes that read throw an index error.
    /// </summary>
    public SD4TablexClass()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        Version = "";	//8  00.00.00
        State = "";		//2
        Temperature = "";		//3
        Humidity = "";		//3

        Event = new string[2];
        ZoneDescription = new string[4];
        Voltage = new string[4];
        Current = new string[4];
        Power = new string[4];
        FAI_State = new string[4];
        ZoneStatus = new string[4];
    }
}

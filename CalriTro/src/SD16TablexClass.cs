/*
 * Same shape as SD4TablexClass, but each zone array has 16 entries instead of 4; Event stays at
 * two.
 */
using System;

public class SD16TablexClass
{
    public DateTime DateTime;
    public string MAC_Address = "", Version = "", State = "", Temperature = "", Humidity = "";
    public string[] Event = new string[2], ZoneDescription = new string[16], Voltage = new string[16];
    public string[] Current = new string[16], Power = new string[16], FAI_State = new string[16], ZoneStatus = new string[16];
}

/*
 * Holds one row of an sd4_<n>_table; querySD4TablexData fills the two Event entries and the
 * four-entry zone arrays by index.
 */
using System;

public class SD4TablexClass
{
    public DateTime DateTime;
    public string MAC_Address = "", Version = "", State = "", Temperature = "", Humidity = "";
    public string[] Event = new string[2], ZoneDescription = new string[4], Voltage = new string[4];
    public string[] Current = new string[4], Power = new string[4], FAI_State = new string[4], ZoneStatus = new string[4];
}

/*
 * Holds one timestamped M8 reading with eight entries per zone array, adding PowerReady and
 * ControlInput to the SD4-style zone fields.
 */
using System;

public class M8TablexClass
{
    public DateTime DateTime;
    public string MAC_Address = "", Version = "";
    public string[] ZoneDescription = new string[8], Voltage = new string[8], Current = new string[8], Power = new string[8];
    public string[] PowerReady = new string[8], ControlInput = new string[8], FAI_State = new string[8], ZoneStatus = new string[8];
}

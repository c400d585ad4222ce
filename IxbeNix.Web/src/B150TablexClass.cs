using System;

/// <summary>One record of a B150 module table (b150_x_table), as the database code reads and writes it.</summary>
public class B150TablexClass
{
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string Version = "";
    public string InputVoltage = "";
    public string InputCurrent = "";
    public string InputPower = "";
    public string OutputVoltage = "";
    public string OutputCurrent = "";
    public string OutputPower = "";
    public string FAI_State = "";
    public string ZoneStatus = "";
}

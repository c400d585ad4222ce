using System;

/// <summary>One record of an NIB module table (nib_x_table), as the database code reads and writes it.</summary>
public class NIBTablexClass
{
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string Version = "";
    public string Event = "";
    public string EnclosureTemperature = "";
    public string ExternalTemperature = "";
    public string Humidity = "";
    public string[] ADC = new string[3];
}

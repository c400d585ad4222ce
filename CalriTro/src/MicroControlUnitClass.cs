/*
 * Holds one timestamped microcontroller reading as strings: temperatures, four current senses, two
 * ADC readings, an external event, two controls and a group name; MicroControlUnitNameClass has a
 * matching field for each.
 */
using System;

public class MicroControlUnitClass
{
    public DateTime DateTime;
    public string MAC_Address = "", Status = "", Version = "", EnclosureTemperature = "", ExternalTemperature = "";
    public string CurrentSense1 = "", CurrentSense2 = "", ADC1Reading = "", ADC2Reading = "", ExternalEvent = "";
    public string Control1 = "", Control2 = "", SystemVersion = "", CurrentSense3 = "", CurrentSense4 = "";
    public string GroupName = "";
}

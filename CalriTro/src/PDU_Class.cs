/*
 * Holds one timestamped PDU reading: device status and versions, two AC and four DC values, four
 * events, temperatures, humidity and eight-slot per-channel arrays.
 */
using System;

public class PDU_Class
{
    public DateTime DateTime;
    public string MAC_Address = "", Status = "", FirmwareVersion = "", MCU_Version = "";
    /// <summary>
    /// Array sizes are fixed here: AC 2, DC 4, Event 4, and every Channel array 8; array entries
    /// start null, not empty like the scalar fields.
    /// </summary>
    public string[] AC = new string[2], DC = new string[4], Event = new string[4];
    public string InternalTemperature = "", ExternalTemperature = "", Humidity = "";
    public string[] ChannelName = new string[8], ChannelActiveEnergy = new string[8];
    public string[] ChannelPFactor = new string[8];
    public string[] ChannelPriority = new string[8];
    public string[] ChannelEnable = new string[8];
    public string[] ChannelVoltage = new string[8];
    public string[] ChannelCurrent = new string[8];
    public string[] ChannelPower = new string[8];
    public string[] ChannelCycleCount = new string[8];
    public string[] ChannelOutput = new string[8];
    public string GroupName = "";
}

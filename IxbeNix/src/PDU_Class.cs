/*
 * Holds one PDU status record: identity and version strings, fixed-size AC, DC and Event arrays,
 * temperatures, humidity, ten per-channel arrays and a group name.
 */
using System;


public class PDU_Class
{//PDU类
    public string MAC_Address;
    public DateTime DateTime;
    public string Status;
    public string FirmwareVersion;
    public string MCU_Version;
    public string[] AC;
    public string[] DC;
    public string[] Event;
    public string InternalTemperature;
    public string ExternalTemperature;
    public string Humidity;
    public string[] ChannelName;
    public string[] ChannelActiveEnergy;
    public string[] ChannelPFactor;
    public string[] ChannelPriority;
    public string[] ChannelEnable;
    public string[] ChannelVoltage;
    public string[] ChannelCurrent;
    public string[] ChannelPower;
    public string[] ChannelCycleCount;
    public string[] ChannelOutput;
    public string GroupName;

    public PDU_Class()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        Status = "";
        FirmwareVersion = "";
        MCU_Version = "";
        // These sizes set the slot counts a reader can index: two AC, four DC and four Event
        // slots, and eight slots in each of the ten channel arrays. Array elements start null,
        // while the scalar strings start empty.
        AC = new string[2];
        DC = new string[4];
        Event = new string[4];
        InternalTemperature = "";
        ExternalTemperature = "";
        Humidity = "";
        ChannelName = new string[8];
        ChannelActiveEnergy = new string[8];
        ChannelPFactor = new string[8];
        ChannelPriority = new string[8];
        ChannelEnable = new string[8];
        ChannelVoltage = new string[8];
        ChannelCurrent = new string[8];
        ChannelPower = new string[8];
        ChannelCycleCount = new string[8];
        ChannelOutput = new string[8];
        GroupName = "";
    }
}

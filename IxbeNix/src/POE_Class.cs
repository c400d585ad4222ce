/*
 * Holds one POE status record: identity, firmware and MCU versions, battery and AC state, model,
 * total power, twelve per-channel string arrays and a group name.
 */
using System;

public class POE_Class
{//POE类
    public string MAC_Address;
    public DateTime DateTime;
    public string Status;
    public string FirmwareVersion;
    public string MCU_Version;
    public string BatteryStatus;
    public string BatteryVoltage;
    public string AC_Status;

    public string Model;
    public string TotalPower;
    public string[] ChannelName;
    public string[] ChannelSigned;

    public string[] ChannelDisplay;
    public string[] ChannelClass;
    public string[] ChannelPriority;
    public string[] ChannelEnable;
    public string[] ChannelExcontrol;
    public string[] ChannelVoltage;
    public string[] ChannelCurrent;
    public string[] ChannelPower;
    public string[] ChannelFAI;
    public string[] ChannelOutput;
    public string GroupName;

    public POE_Class()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        Status = "";
        FirmwareVersion = "";
        MCU_Version = "";
        BatteryStatus = "";
        BatteryVoltage = "";
        AC_Status = "";
        Model = "";
        TotalPower = "";
        // Each of the twelve channel arrays has 32 slots, so channel indices run from 0 to 31.
        // Array elements start null, while the scalar strings start empty.
        ChannelName = new string[32];
        ChannelSigned = new string[32];
        ChannelDisplay = new string[32];
        ChannelClass = new string[32];
        ChannelPriority = new string[32];
        ChannelEnable = new string[32];
        ChannelExcontrol = new string[32];
        ChannelVoltage = new string[32];
        ChannelCurrent = new string[32];
        ChannelPower = new string[32];
        ChannelFAI = new string[32];
        ChannelOutput = new string[32];
        GroupName = "";
    }
}

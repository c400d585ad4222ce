/*
 * Holds one timestamped PoE reading: status, versions, battery and AC state, model, total power
 * and twelve per-channel arrays.
 */
using System;

public class POE_Class
{
    public DateTime DateTime;
    public string MAC_Address = "", Status = "", FirmwareVersion = "", MCU_Version = "", BatteryStatus = "";
    public string BatteryVoltage = "", AC_Status = "", Model = "", TotalPower = "";
    /// <summary>
    /// All twelve channel arrays are sized 32 and their entries start null, while the scalar
    /// strings start empty.
    /// </summary>
    public string[] ChannelName = new string[32];
    public string[] ChannelSigned = new string[32];
    public string[] ChannelDisplay = new string[32];
    public string[] ChannelClass = new string[32];
    public string[] ChannelPriority = new string[32];
    public string[] ChannelEnable = new string[32];
    public string[] ChannelExcontrol = new string[32];
    public string[] ChannelVoltage = new string[32];
    public string[] ChannelCurrent = new string[32];
    public string[] ChannelPower = new string[32];
    public string[] ChannelFAI = new string[32];
    public string[] ChannelOutput = new string[32];
    public string GroupName = "";
}

/*
 * Holds a device MAC, a timestamp and five unsigned status words for FP, M8, channel, SD16 and
 * SD4, all starting at 0.
 */
using System;

public class NL4DeviceQueryClass
{//NL4设备查询
    public string MAC_Address;
    public DateTime DateTime;
    public UInt32 FP_Status;
    public UInt32 M8Status;
    public UInt32 ChannelStatus;
    public UInt32 SD16Status;
    public UInt32 SD4Status;

    public NL4DeviceQueryClass()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        FP_Status = 0;
        M8Status = 0;
        ChannelStatus = 0;
        SD16Status = 0;
        SD4Status = 0;
    }
}

/*
 * Holds one timestamped set of five UInt32 status words for a MAC, each zero by default.
 */
using System;

public class NL4DeviceQueryClass
{
    public DateTime DateTime;
    public string MAC_Address = "";
    public UInt32 FP_Status, M8Status, ChannelStatus, SD16Status, SD4Status;
}

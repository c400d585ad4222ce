/*
 * Holds one device event record: MAC address, timestamp, site ID and fixed-size event-string
 * arrays.
 */
using System;

public class DeviceEventClass
{
    public string MAC_Address = "";
    public DateTime DateTime = new DateTime();
    public string SiteID = "";
    public string[] Event = new string[3];
    public string[] Dev_Event = new string[2];

    public DeviceEventClass()
    {
    }
}

/*
 * Holds one device event record: MAC, timestamp, site ID and a three-slot Event string array.
 */
using System;

public class DeviceEventClass
{//设备事件类
    public string MAC_Address = "";
    public DateTime DateTime;
    public string SiteID = "";
    public string[] Event;
    public DeviceEventClass()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        SiteID = "";
        Event = new string[3];

    }
}

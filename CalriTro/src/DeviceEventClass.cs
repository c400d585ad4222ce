/*
 * Holds one timestamped event record: MAC, site ID and three event strings.
 */
using System;

public class DeviceEventClass
{
    public DateTime DateTime;
    public String MAC_Address = "";
    public String[] Event = new String[3];
    public String SiteID = "";
}

/*
 * Holds a timestamped MAC and version with three state strings.
 */
using System;

public class MCU_StateClass
{
    public DateTime DateTime;
    public string MAC_Address = "", Version = "";
    public string[] State = new string[3];
}

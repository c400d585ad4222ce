/*
 * Holds an MCU MAC, a timestamp, a version and a three-slot State string array whose elements
 * start null.
 */
using System;

public class MCU_StateClass
{//MCU状态类
    public string MAC_Address;
    public DateTime DateTime;
    public string Version;
    public string[] State;

    public MCU_StateClass()
    {
        MAC_Address = "";
        DateTime = new DateTime();
        Version = "";
        State = new string[3];

    }
}

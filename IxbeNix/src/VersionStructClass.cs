/*
 * Holds the values of VersionTable's three columns plus an ID that is not in that table.
 */
using System;


public class VersionStructClass
{//此用于版本管理类
    public int Version;
    public string NL4Version;
    public string SoftVersion;
    public int ID;
    public VersionStructClass()
    {
        Version = 0;
        NL4Version = "";
        SoftVersion = "";
    }
}

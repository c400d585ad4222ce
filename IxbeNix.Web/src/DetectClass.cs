/*
 * Declares plain data-holder classes with only public fields and no methods or validation, so
 * filling, checking and storing them happens in the code that uses them. Every string field starts
 * as an empty string, so a new object has no null strings unless one is assigned later.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data.Common;

public class GroupManageClass
{
	/// <summary>
	/// ID is the only non-string field here and is 0 until set.
	/// </summary>
	public int ID;
    public string Name = "";
    public string Description="";
    public string User="";
}
public class MicroControlUnitNameClass
{
    public string MAC_Address = "";
    public string StatusName = "";
    public string VersionName = "";
    public string EnclosureTemperatureName = "";
    public string ExternalTemperatureName = "";
    public string CurrentSensor1Name = "";
    public string CurrentSensor2Name = "";
    public string ADC1Name = "";
    public string ADC2Name = "";
    public string ExternalEventName = "";
    public string Control1Name = "";
    public string Control2Name = "";
    public string SystemVersion="";
    public string CurrentSensor3Name = "";
    public string CurrentSensor4Name = "";
}
public class NL4DeviceQueryClass
{
    public string MAC_Address="";
    /// <summary>
    /// An unassigned DateTime holds DateTime.MinValue.
    /// </summary>
    public DateTime DateTime;
    public uint FP_Status;
    public uint M8Status;
    public uint ChannelStatus;
    public uint SD16Status;
    public uint SD4Status;
    public uint B150Status;
    public uint NIBStatus;
    public uint SD8Status;
    /// <summary>
    /// Eight uint status fields are mirrored by eight string fields with a Dev_ prefix, but nothing
    /// here keeps the pairs in step.
    /// </summary>
    public uint Dev_PortBit;
    public string Dev_FP_Status = "";
    public string Dev_M8Status = "";
    public string Dev_ChannelStatus = "";
    public string Dev_SD16Status = "";
    public string Dev_SD4Status = "";
    public string Dev_B150Status = "";
    public string Dev_NIBStatus = "";
    public string Dev_SD8Status = "";
}
public class EmailSettingsClass
{
    public string SenderSMTP_Server = "";
    public string SenderEmail = "";
    public string SenderEmailPassword = "";
    public string TLS = "";
    /// <summary>
    /// Port, TLS, authentication and send period are kept as text, so numeric or yes/no use needs
    /// parsing.
    /// </summary>
    public string SMTP_Port = "";
    public string Authentication = "";
    public string SendPeriod = "";
    public string ReceiveEmailAddress1 = "";
    public string ReceiveEmailAddress2 = "";
    public string ReceiveEmailAddress3 = "";
    public string ReceiveEmailAddress4 = "";
}
public class NL4UserRegisterClass
{
    public string MAC_Address = "";
    public string UserName = "";
    public string Password = "";
    /// <summary>
    /// Both password fields are stored side by side, and nothing here compares them.
    /// </summary>
    public string VerifyPassword = "";
    public string Authorization = "";
}

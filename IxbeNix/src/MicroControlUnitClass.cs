/*
 * Holds one MCU status record as strings plus a DateTime. Its 17 members line up in order with the
 * 17 columns of MCU_IxveliaTable, from mac to group_name.
 */
using System;


public class MicroControlUnitClass
{//MCU状态结构体
    public string MAC_Address;
    public DateTime DateTime;
    public string Status;
    public string Version;
    public string EnclosureTemperature;
    public string ExternalTemperature;
    public string CurrentSense1;
    public string CurrentSense2;
    public string ADC1Reading;
    public string ADC2Reading;
    public string ExternalEvent;
    public string Control1;
    public string Control2;
    public string SystemVersion;
    /// <summary>
    /// CurrentSense3 and CurrentSense4 match the current_sense3 and current_sense4 columns at
    /// indices 14 and 15.
    /// </summary>
    public string CurrentSense3;
    public string CurrentSense4;
    public string GroupName;
	//------------------------
	public MicroControlUnitClass()
    {//構造函数
        MAC_Address = "";
        // new DateTime() is DateTime.MinValue, midnight on 1 January of year 1; every string
        // starts empty.
        DateTime = new DateTime();
        Status = "";
        Version = "";
        EnclosureTemperature = "";
        ExternalTemperature = "";
        CurrentSense1 = "";
        CurrentSense2 = "";
        ADC1Reading = "";
        ADC2Reading = "";
        ExternalEvent = "";
        Control1 = "";
        Control2 = "";
        SystemVersion = "";
        CurrentSense3 = "";
        CurrentSense4 = "";
        GroupName = "";
    }
}

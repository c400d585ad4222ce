/*
 * Holds the display labels for one MCU's readings. Its 15 members follow, in order, the 15 columns
 * of MCU_IxveliaNameTable, from mac to current_sensor4_name.
 */
using System;

public class MicroControlUnitNameClass
{//MCU返回数据设置显示类
    public string MAC_Address;
    public string StatusName;
    public string VersionName;
    public string EnclosureTemperatureName;
    public string ExternalTemperatureName;
    public string CurrentSensor1Name;
    public string CurrentSensor2Name;
    public string ADC1Name;
    public string ADC2Name;
    public string ExternalEventName;
    public string Control1Name;
    public string Control2Name;
    public string SystemVersion;
    public string CurrentSensor3Name;
    public string CurrentSensor4Name;

    /// <summary>
    /// Every label starts with fixed English text, so a new object already has a readable name for
    /// each reading. Only MAC_Address starts empty, and SystemVersion defaults to "SystemVersion"
    /// with no space.
    /// </summary>
    public MicroControlUnitNameClass()
    {
        MAC_Address = "";
        StatusName = "Status";
        VersionName = "Version";
        EnclosureTemperatureName = "Enclosure Temperature";
        ExternalTemperatureName = "External Temperature";
        CurrentSensor1Name = "Current Sensor1";
        CurrentSensor2Name = "Current Sensor2";
        ADC1Name = "ADC1";
        ADC2Name = "ADC2";
        ExternalEventName = "External Event";
        Control1Name = "Control1";
        Control2Name = "Control2";
        SystemVersion = "SystemVersion";
        CurrentSensor3Name = "Current Sensor3";
        CurrentSensor4Name = "Current Sensor4";
    }
}

/// <summary>
/// Holds one string per MicroControlUnitClass reading field, in the same order and keyed by MAC;
/// SystemVersion keeps the same name in both classes.
/// </summary>
public class MicroControlUnitNameClass
{
    public string MAC_Address = "", StatusName = "", VersionName = "", EnclosureTemperatureName = "", ExternalTemperatureName = "";
    public string CurrentSensor1Name = "", CurrentSensor2Name = "", ADC1Name = "", ADC2Name = "", ExternalEventName = "";
    public string Control1Name = "", Control2Name = "", SystemVersion = "", CurrentSensor3Name = "", CurrentSensor4Name = "";
}

/*
 * Holds one timestamped FPx reading as text fields covering system, AC and FAI faults, output and
 * input voltages, battery charge, runtime tests and fault totals.
 */
using System;

public class FPxClass
{
    public DateTime DateTime;
    /// <summary>
    /// Every value, the numeric ones included, is stored as a string and starts empty.
    /// </summary>
    public string MAC_Address = "", ModelNumber = "", Version = "", SystemFaultStatus = "", SystemFaultDetail = "";
    public string ACFaultStatus = "", FAIStatus = "", OutputLatchingOnFAI = "", OutputVoltage = "", OutputCurrent = "";
    public string InputAC_Voltage = "", BatteryVoltage = "", BatteryChargeCurrent = "", TotalPowerUpTime = "", AC_FaultTotal = "";
    public string SystemFaultTotal = "", BatteryElectricQuantity = "", BatteryRuntimeTestTotal = "";
    public string BatteryRuntimeTestFailedTotal = "", RequiredBatteryRuntime = "", RequiredActualStandby = "", BatteryInstallTime = "";
}

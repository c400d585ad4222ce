/*
 * Holds one status record of a fire cabinet device, with one string per value plus a DateTime. Its
 * 23 members line up one to one, in the same order, with the 23 column names that FPXTable lists,
 * from mac and date_time through battery_install_time.
 */
using System;


public class FPxClass
{//消防柜/箱状态表类
    public string MAC_Address;
    /// <summary>
    /// new DateTime() gives DateTime.MinValue, which is midnight on 1 January of year 1.
    /// </summary>
    public DateTime DateTime;
    public string ModelNumber;
    public string Version;
    public string SystemFaultStatus;
    public string SystemFaultDetail;
    public string ACFaultStatus;
    public string FAIStatus;
    public string OutputLatchingOnFAI;
    public string OutputVoltage;
    public string OutputCurrent;
    public string InputAC_Voltage;
    public string BatteryVoltage;
    public string BatteryChargeCurrent;
    public string TotalPowerUpTime;



    /// <summary>
    /// AC_FaultTotal through BatteryInstallTime match FPXTable columns 15 to 22.
    /// </summary>
    public string AC_FaultTotal;

    public string SystemFaultTotal;

    public string BatteryElectricQuantity;




    public string BatteryRuntimeTestTotal;

    public string BatteryRuntimeTestFailedTotal;

	public string RequiredBatteryRuntime;
	public string RequiredActualStandby;
	public string BatteryInstallTime;
 
 
 

    /// <summary>
    /// Every string member starts empty rather than null.
    /// </summary>
    public FPxClass()
    {//构造函数
        MAC_Address = "";
        DateTime = new DateTime();
        ModelNumber = "";
        Version = "";
        SystemFaultStatus = "";
        SystemFaultDetail = "";
        ACFaultStatus = "";
        FAIStatus = "";
        OutputLatchingOnFAI = "";
        OutputVoltage = "";
        OutputCurrent = "";
        InputAC_Voltage = "";
        BatteryVoltage = "";
        BatteryChargeCurrent = "";
        TotalPowerUpTime = "";
        AC_FaultTotal = "";
        SystemFaultTotal = "";
        BatteryElectricQuantity = "";
        BatteryRuntimeTestTotal = "";
        BatteryRuntimeTestFailedTotal = "";
        RequiredBatteryRuntime = "";
        RequiredActualStandby = "";
        BatteryInstallTime = "";
    }
}

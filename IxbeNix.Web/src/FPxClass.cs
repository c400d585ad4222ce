/*
 * Holds one record of status and counter readings as public string fields that start empty rather
 * than null, plus a timestamp; nothing here validates or converts them, so callers set and read
 * fields directly and must parse numbers themselves.
 */
using System;

public class FPxClass
{
    public string MAC_Address = "";
    /// <summary>
    /// Starts at DateTime.MinValue until a reading sets it, so an unset time can be told from a
    /// real one.
    /// </summary>
    public DateTime DateTime = new DateTime();
    public string ModelNumber = "";
    public string Version = "";
    public string SystemFaultStatus = "";
    public string SystemFaultDetail = "";
    public string ACFaultStatus = "";
    public string FAIStatus = "";
    public string OutputLatchingOnFAI = "";
    public string OutputVoltage = "";
    public string OutputCurrent = "";
    public string InputAC_Voltage = "";
    public string BatteryVoltage = "";
    public string BatteryChargeCurrent = "";
    public string TotalPowerUpTime = "";//零售机启动总次数
    public string AC_FaultTotal = "";   //零售机交流电异常总次数
    public string SystemFaultTotal = ""; //零售机系统故障异常总次数
    public string BatteryElectricQuantity = "";  //电池电荷量，单位 AH 
    public string BatteryRuntimeTestTotal = "";//电池运行测试总次数
    public string BatteryRuntimeTestFailedTotal = "";//电池运行测试失败总次数
    public string RequiredBatteryRuntime = "";   //零售机供电电池要求运行时间，单位为分钟。如：30代表30分钟
    public string RequiredActualStandby = "";    //零售机供电电池实际待机时间，单位为小时。如：5代表5小时
    public string BatteryInstallTime = ""; //电池安装日期，为从机传输时的系统日期
}

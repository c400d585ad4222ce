/*
 * Holds upgrade bookkeeping for one device: its MAC, byte flags and status codes for upgrade
 * support, request and progress, the firmware file path and version, the device type and the group
 * name. Every field starts at zero or an empty string.
 */
using System;

public class EquipmentUpgradeClass
{//此用于设备升级类
    public string MAC;                  //设备的MAC
    public byte SupportUpgradeSign;     //设备支持升级标记
    public byte UpgradeSign;            //设备升级标记
    public byte UpgradeStatus;          //设备升级状态
    public string FilePath;             //升级文件路径
    public string Version;              //升级文件版本号

    public byte CurrentOperationStatus;     //当前的单设备升级操作码
    public byte OperationType;              //操作类型		0:bin文件升级
    public byte DeviceType;

    public string GroupName;
    public EquipmentUpgradeClass()
    {
        MAC = "";
        SupportUpgradeSign = 0;
        UpgradeSign = 0;
        UpgradeStatus = 0;
        FilePath = "";
        Version = "";
        CurrentOperationStatus = 0;
        OperationType = 0;
        DeviceType = 0;
        GroupName = "";
    }
}

/*
 * Holds one NL4 device's addresses, IDs, version, hash key and connection state, along with
 * connect and offline times and several int and byte status fields.
 */
using System;

public class NL4StructClass
{
    public string VPN_Address = "", WAN_Address = "", MAC_Address = "", IPv4 = "", ClientId = "", SiteId = "";
    public string NL4Verision = "", NL4ConnectStatus = "", HashKey = "";
    public string GroupName = "";
    public int Port;
    public int HttpStatus;
    public int Status;
    public int FAI;
    public int S_Port;
    public int NL4ExecutionStatus;
    public DateTime ConnectTime;
    public DateTime OfflineTime;
    public byte FlashState;
    public int DeviceExpirationState;
    public byte DeviceType;
    public byte Iframe;
}

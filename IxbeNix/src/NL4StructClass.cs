/*
 * Holds one NL4 record. Its 22 members follow, in order, the 22 columns that NL4Table lists, from
 * vpn_ip to iframe.
 */
using System;

public class NL4StructClass
{//NL4设置结构体
    public string VPN_Address;
    public string WAN_Address;
    public string MAC_Address;
    public int Port;
    public int HttpStatus;
    public string IPv4;

    public string ClientId;
    public string SiteId;
    public int Status;
    public int FAI;
    public string NL4Verision;
    public string NL4ConnectStatus;
    public string HashKey;

    /// <summary>
    /// S_Port sits at the https_port position and DeviceExpirationState at the device_state
    /// position of NL4Table.
    /// </summary>
    public int S_Port;
    public int NL4ExecutionStatus;
    /// <summary>
    /// ConnectTime and OfflineTime start as DateTime.MinValue and match the two datetime columns
    /// connect_time and offline_time.
    /// </summary>
    public DateTime ConnectTime;
    public DateTime OfflineTime;
	public byte FlashState;
		public int DeviceExpirationState;
		public byte DeviceType;
    public string GroupName;

	public  byte Iframe;		//internet frame
    public NL4StructClass()
    {
        VPN_Address = "";
        WAN_Address = "";
        MAC_Address = "";
        Port = 0;
        HttpStatus = 0;
        IPv4 = "";
        ClientId = "";
        SiteId = "";
        Status = 0;
        FAI = 0;
        NL4Verision = "";
        NL4ConnectStatus = "";
        HashKey = "";
        S_Port = 0;
        NL4ExecutionStatus = 0;
        ConnectTime = new DateTime();
        OfflineTime = new DateTime();
	    FlashState = 0;
DeviceExpirationState = 0;
DeviceType = 0;
	    GroupName="";

        Iframe = 0;
    }
}

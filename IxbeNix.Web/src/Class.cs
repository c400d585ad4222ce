using System;
using System.Runtime.InteropServices;
using System.Web;
using System.IO;
using System.IO.Ports;
using System.Web.Security;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Collections.Generic;
using System.Net;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Net.Mail;

using System.Data.Common;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using MySql.Data.MySqlClient;


public class FP2Class
{
    public string MAC_Address="";
    /// <summary>
    /// A new DateTime is DateTime.MinValue, so an unset record shows the earliest possible time
    /// rather than null.
    /// </summary>
    public DateTime DateTime=new DateTime();
    public string ModelNumber="";
    public string Version="";
    public string SystemFaultStatus="";
    public string SystemFaultDetail="";
    public string ACFaultStatus="";
    public string FAIStatus="";
    public string OutputLatchingOnFAI="";
    public string OutputVoltage="";
    public string OutputCurrent="";
    public string InputAC_Voltage="";
    public string BatteryVoltage="";
    public string BatteryChargeCurrent="";
    public string TotalPowerUpTime="";
    public string AC_FaultTotal="";
    public string SystemFaultTotal="";
    public string BatteryElectricQuantity="";
    public string BatteryRuntimeTestTotal="";
    public string BatteryRuntimeTestFailedTotal="";
    public string RequiredBatteryRuntime="";
    public string RequiredActualStandby="";
    public string BatteryInstallTime="";

};

public class DeviceControlConfigureClass
{
    public string MAC_Address="";
    /// <summary>
    /// Each array has eight slots; State and Control start at zero, but Configure entries stay null
    /// until assigned.
    /// </summary>
    public int[] State=new int[8];
    public int[] Control=new int[8];
    public string[] Configure=new string[8];
};
public class ADClass
{
  [DllImport("advapi32.dll",EntryPoint="LogonUser")]
    public static extern bool LogonUser(
        string lpszUsername, string lpszDomain, string lpszPassword,
        int dwLogonType, int dwLogonProvider,
        out int phToken);

  /// <summary>
  /// Returns true only when the prefix before the separator equals the full local DNS domain and
  /// the LDAP bind succeeds; names with no separator return false.
  /// </summary>
  public bool Check_User_by_Domain(string pusername,string ppassword,ref string pfullusername)
  {
    bool pflag=false;

    try
    {
      if(pusername.Length>0 && ppassword.Length>0)
      {
	// For example, "corp.local/jsmith" becomes "CORP.LOCAL\JSMITH", giving domain "CORP.LOCAL" and
	// account "JSMITH".
	string pdomainname=pusername.Trim().ToUpper();
	string pemployeeid=pusername.Trim().ToUpper();
	// 替換 pemployeeid
	pemployeeid=pemployeeid.Replace("/", "\\");
	// 尋找domain前置名稱
	int px=pemployeeid.IndexOf('\\');
	// Domain名稱
	if(px!=-1)
	{
	  pdomainname=pemployeeid.Substring(0,px);
	  pemployeeid=pemployeeid.Substring(px+1);
	  // Must run before the comparison below, because ldomain is empty until this call fills it.
	  Get_LocalDomain();
	  if(pdomainname==ldomain && ldomain!=".") 
	  {
	    // pfullusername is set as soon as the domain matches, even if the bind that follows fails.
	    pfullusername=pusername.Trim().ToUpper();
            DirectoryEntry de;
	    pflag=IsConnected(pdomainname, pemployeeid, ppassword, out de);
	  }
	}
      }
    }
    catch(Exception ex)
    {
      //寫入錯誤紀錄
      ErrorLog ppout=new ErrorLog();
      ppout.WriteLog(ex, "Ex90");
    }
    return pflag;
  }

  /// <summary>
  /// domain is assigned before the try, so the out value exists even when the bind fails.
  /// </summary>
  private bool IsConnected(string domainName, string userName, string userPwd,out DirectoryEntry domain)
  {
    domain = new DirectoryEntry();
    try
    {
      domain.Path = string.Format("LDAP://{0}", domainName);
      domain.Username = userName;
      domain.Password = userPwd;
      domain.AuthenticationType = AuthenticationTypes.Secure;
      // RefreshCache forces the actual authenticated bind; bad credentials or an unreachable
      // domain throw here and lead to false.
      domain.RefreshCache();
      return true;
    }
    catch (Exception ex)
    {
      //寫入錯誤紀錄
      ErrorLog ppout=new ErrorLog();
      ppout.WriteLog(ex, "Ex135");
      return false;
    }
  }


  public string ldomain="";
  public string lcomputer="";
  /// <summary>
  /// Derives the domain by stripping the host name and its dot from the fully qualified name, for
  /// example "PC01" and "PC01.CORP.LOCAL" give "CORP.LOCAL"; with no longer name it stores ".".
  /// </summary>
  public void Get_LocalDomain()
  {
    try
    {
      string plocalname = System.Net.Dns.GetHostName().ToUpper();
      string pdomain=System.Net.Dns.GetHostEntry("localhost").HostName.ToUpper();
      if(pdomain.Length>plocalname.Length)
	pdomain = pdomain.Remove(0, plocalname.Length+1);
      else
	pdomain=".";
      lcomputer=plocalname;
      ldomain = pdomain;
    }
    catch(Exception ex)
    {
      //寫入錯誤紀錄
      ErrorLog ppout=new ErrorLog();
      ppout.WriteLog(ex, "Ex193");
    }
  }

  public string lusername="";
  public string lpassword="";

  /// <summary>
  /// Accepts only logins whose prefix equals this computer's host name, upper-cased, such as
  /// "PC01\admin".
  /// </summary>
  public bool WindowsDirectoryLogin(string UserName, string Password, ref string pfullusername)
  {
    bool pflag=false;

    try
    {
      if(UserName.Length>0 && Password.Length>0)
      {
	string pemployeeid=UserName.Trim().ToUpper();
	string paccount=UserName.Trim().ToUpper();
	// 替換 paccount
	paccount=paccount.Replace("/", "\\");
	// 尋找domain前置名稱
	int px=paccount.IndexOf('\\');
	// Domain名稱
	if(px!=-1)
	{
	  pemployeeid=paccount.Substring(0,px);
	  paccount=paccount.Substring(px+1);
	  Get_LocalDomain();
	  if(pemployeeid==lcomputer) 
	  {
	    pfullusername=UserName.Trim().ToUpper();
	    // px is reused here to receive the logon token.
	    pflag=LogonUser(paccount,pemployeeid,Password,2,0,out px);
	  }
	}
      }
    }
    catch(Exception ex)
    {
      //寫入錯誤紀錄
      ErrorLog ppout=new ErrorLog();
      ppout.WriteLog(ex, "Ex259");
    }
    return pflag;    
  }
}

public class NL4StructClass
{
    public string VPN_Address="";
    public string WAN_Address="";
    public string MAC_Address="";
    public string IPv4="";
    public string ClientId="";
    public string SiteId="";
    public string NL4Verision="";
    public int Port;
    public byte FlashState;
    public byte DeviceType;
    public int HttpStatus;
    public int Status;
    public int FAI;
    public int S_Port;
    public int NL4ExecutionStatus;
    public string NL4ConnectStatus="";
    public int DeviceExpirationState;
    public byte Iframe;
    public string HashKey="";
    public DateTime ConnectTime=new DateTime();
    public DateTime OfflineTime=new DateTime();
    /// <summary>
    /// Numeric fields default to zero and the DateTime fields to DateTime.MinValue until filled.
    /// </summary>
    public string GroupName="";
}

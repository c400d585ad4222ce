/*
 * Declares plain data-holder classes whose public fields carry device readings, per-user settings,
 * table field descriptions and directory connection settings, plus one helper class that signs and
 * checks JSON Web Tokens with HMAC-SHA256. The holders have no behavior: string fields start as
 * empty strings so they can be read before being filled, while array elements and DateTime fields
 * start at their type defaults. Both token methods use the same algorithm, serializer and
 * Base64Url encoder, so a token from CreateJwtToken passes ValidateJwtToken only when the same
 * secret is given to both.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FarPoint.Web.Spread;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Web.UI.WebControls;
using System.Web;
using System.Windows.Forms;
using System.Web.Security;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Management;
using JWT;

public class MCU_StateClass
{
    public string MAC_Address = "";
    /// <summary>
    /// If never set, this holds DateTime.MinValue, the default value of the struct.
    /// </summary>
    public DateTime DateTime;
    public string Version = "";
    /// <summary>
    /// The three elements, indexes 0 to 2, are null rather than empty strings until assigned.
    /// </summary>
    public string[] State = new string[3];
}

public class JwtUtils
{
    public static string CreateJwtToken(IDictionary<string, object> payload, string secret, IDictionary<string, object> extraHeaders = null)
    {
        var algorithm = new JWT.Algorithms.HMACSHA256Algorithm();
        var serializer = new JWT.Serializers.JsonNetSerializer();
        var urlEncoder = new JWT.JwtBase64UrlEncoder();
        var encoder = new JWT.JwtEncoder(algorithm, serializer, urlEncoder);
        // The payload dictionary is serialized to JSON, signed with the secret as the HMAC key and
        // returned as the dot-separated header, payload and signature string.
        return JWT.JwtEncoderExtensions.Encode(encoder, (object)payload, secret);
    }

    /// <summary>
    /// Returns the decoded payload as a JSON string when the token checks out, or else one of three
    /// fixed words, so callers must compare the result with "expired", "invalid" and "error" before
    /// treating it as JSON.
    /// </summary>
    public static string ValidateJwtToken(string token, string secret)
    {
        try
        {
            IJsonSerializer serializer = new JWT.Serializers.JsonNetSerializer();
            // The UTC clock lets the validator compare the token's expiry claim with the current
            // time. An expired token throws TokenExpiredException, which is handled below.
            IDateTimeProvider provider = new JWT.UtcDateTimeProvider();
            IJwtValidator validator = new JWT.JwtValidator(serializer, provider);
            var urlEncoder = new JWT.JwtBase64UrlEncoder();
            var decoder = new JWT.JwtDecoder(serializer, validator, urlEncoder, new JWT.Algorithms.HMACSHA256Algorithm());

            // Passing true makes Decode verify the signature and claims instead of only decoding
            // the payload.
            return JWT.JwtDecoderExtensions.Decode(decoder, token, secret, true);
        }
        catch (JWT.Exceptions.TokenExpiredException)
        {
            // Expiry is reported apart from a bad signature, so callers can tell an outdated token
            // from a forged or mis-keyed one.
            return "expired";
        }
        catch (JWT.Exceptions.SignatureVerificationException)
        {
            return "invalid";
        }
        catch (Exception)
        {
            // Any other exception from decoding ends here instead of reaching the caller. This
            // handler has to stay after the two specific ones, or C# would reject them as
            // unreachable.
            return "error";
        }
    }
}

public class MultiUserUpgradeClass
{
    public string UserName = "";
    public string DeviceName = "";
    public int FirmwareDownloadFlag;
    public int FirmwareDownloadState;
    public string DownloadVersion = "";
    public string DownloadPath = "";
    public string LatestVersion = "";
    public string Firmware1_CRC = "";
    public string Firmware2_CRC = "";
    public string Firmware3_CRC = "";
}

public class MultiUserConfigureClass
{
    public string UserName = "";
    public string LoginRecordPath = "";
    public string LoginCnt = "";
    public string SendSMTP_Server = "";
    public string SendEmail = "";
    public string SendEmailPassword = "";
    public string TLS = "";
    public string SMTP_Port = "";
    public string Authentication = "";
    public string ReceiveEmailAddress1 = "";
    public string ReceiveEmailAddress2 = "";
    public string ReceiveEmailAddress3 = "";
    public string ReceiveEmailAddress4 = "";
}

public class M8Table2Class
{
    public string MAC_Address = "";
    public DateTime DateTime;
    public string Version = "";
    /// <summary>
    /// Each of the following arrays has eight elements, indexes 0 to 7, and every element is null
    /// until assigned.
    /// </summary>
    public string[] ZoneDescription = new string[8];
    public string[] Voltage = new string[8];
    public string[] Current = new string[8];
    public string[] Power = new string[8];
    public string[] PowerReady = new string[8];
    public string[] ControlInput = new string[8];
    public string[] FAI_State = new string[8];
    public string[] ZoneStatus = new string[8];
}

public class M8Table1Class
{
    /// <summary>
    /// Field for field, this has the same layout and defaults as M8Table2Class.
    /// </summary>
    public string MAC_Address = "";
    public DateTime DateTime;
    public string Version = "";
    public string[] ZoneDescription = new string[8];
    public string[] Voltage = new string[8];
    public string[] Current = new string[8];
    public string[] Power = new string[8];
    public string[] PowerReady = new string[8];
    public string[] ControlInput = new string[8];
    public string[] FAI_State = new string[8];
    public string[] ZoneStatus = new string[8];
}

public class TableFieldTypeClass
{
    public string FieldName = "";
    public string FieldType = "";
    public string FieldNullFlag = "";
    public string FieldKeyStatus = "";
    public string FieldDefaultValue = "";
    public string FiledOtherInformation = "";
}

public class FP4Class
{
    public string MAC_Address = "";
    public DateTime DateTime;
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
    public string TotalPowerUpTime = "";
    public string AC_FaultTotal = "";
    public string SystemFaultTotal = "";
    public string BatteryElectricQuantity = "";
    public string BatteryRuntimeTestTotal = "";
    public string BatteryRuntimeTestFailedTotal = "";
    public string RequiredBatteryRuntime = "";
    public string RequiredActualStandby = "";
    public string BatteryInstallTime = "";
}

public class LDAP_Class
{
    /// <summary>
    /// Held as an int, unlike the string TLS field in MultiUserConfigureClass.
    /// </summary>
    public int TLS;
    public string ServerName = "";
    public string Port = "";
    public string DCDC = "";
    public string OU = "";
    public string Auth = "";
}

/// <summary>MD5 of a text as lower-case hex, the same digest as the firmware check.</summary>
public class MD5Class
{
    public static string MDString(string message)
    {
        return FirmwareDecodeClass.MDString(message);
    }
}

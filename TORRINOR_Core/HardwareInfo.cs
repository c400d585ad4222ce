using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace TORRINOR_Core
{
    /// <summary>The machine's network cards, CPU and host name, as the licence and the settings need them.</summary>
    public class HardwareInfo
    {
        /// <summary>The MAC address (XX:XX:XX:XX:XX:XX) of the card that holds the given IP address, or "" when none does.</summary>
        public string GetMacAddress(string ip)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.ToString() == ip))
                {
                    return FormatMac(nic.GetPhysicalAddress());
                }
            }
            return "";
        }

        /// <summary>Fills the list with the MAC addresses of the cards that have one and returns how many there are.</summary>
        public int GetMacAddressList(ref string[] macList)
        {
            int count = 0;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = FormatMac(nic.GetPhysicalAddress());
                if (mac.Length == 0 || mac == "00:00:00:00:00:00" || count >= macList.Length)
                {
                    continue;
                }
                macList[count++] = mac;
            }
            return count;
        }

        /// <summary>The processor's family, model and stepping from /proc/cpuinfo, as sixteen hex digits.</summary>
        public string GetCpuID()
        {
            int family = 0, model = 0, stepping = 0;
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadLines("/proc/cpuinfo"))
                {
                    string[] pair = line.Split(':');
                    if (pair.Length != 2) continue;
                    string key = pair[0].Trim();
                    if (key == "processor" && pair[1].Trim() != "0") break;
                    int.TryParse(pair[1].Trim(), out int value);
                    if (key == "cpu family") family = value;
                    else if (key == "model") model = value;
                    else if (key == "stepping") stepping = value;
                }
            }
            return ((family << 8) | (model << 4) | stepping).ToString("X16");
        }

        public string GetHostName()
        {
            return Dns.GetHostName();
        }

        private static string FormatMac(PhysicalAddress address)
        {
            return string.Join(":", address.GetAddressBytes().Select(b => b.ToString("X2")));
        }
    }
}

// Stand-in for an NL4 controller (the device the CalriTro service serves). It connects to the
// service's port and sends what a device sends: its status line, a history upload and upgrade
// reports, each as a FileInfor header (4 type bytes, 128-byte file name, 4-byte little-endian
// length, 2048-byte status) followed by the payload; it prints each answer of the service, and
// answers a "reboot" command or a firmware file with an upgrade report as a device does.
// Usage: NL4Device.exe key=value ... (see Main for the keys and their defaults).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class NL4Device
{
    public const int HeadSize = 4 + 128 + 4 + 2048;

    // The status line in the field order that the service's AddIxvelia parses.
    public static string StatusLine(string site, string ip, string mac, string fai, string status, string version,
        string serviceDue, string type, string group)
    {
        return string.Join(",", new[] { site, ip, mac, fai, status, "", "0", "80", version, "", "", "", "", "",
            serviceDue, type, "", group, "", "", "0" });
    }

    // Sends one message and reads the answer: returns the command; file gets the firmware sent with it.
    public static string Send(NetworkStream stream, char kind, byte type, string status, byte[] payload,
        out string fileName, out byte[] file)
    {
        byte[] head = new byte[HeadSize];
        head[0] = (byte)kind;
        head[1] = type;
        BitConverter.GetBytes((uint)payload.Length).CopyTo(head, 132);
        Encoding.ASCII.GetBytes(status).CopyTo(head, 136);
        stream.Write(head, 0, head.Length);
        stream.Write(payload, 0, payload.Length);
        byte[] answer = Read(stream, HeadSize);
        fileName = Encoding.ASCII.GetString(answer, 4, 128).Split('\0')[0];
        file = Read(stream, (int)BitConverter.ToUInt32(answer, 132));
        return Encoding.ASCII.GetString(answer, 136, 2048).Split('\0')[0];
    }

    static byte[] Read(NetworkStream stream, int size)
    {
        byte[] buffer = new byte[size];
        for (int got = 0; got < size; )
        {
            int n = stream.Read(buffer, got, size - got);
            if (n <= 0)
                throw new IOException("connection closed by the service");
            got += n;
        }
        return buffer;
    }

    static int Main(string[] args)
    {
        Dictionary<string, string> o = new Dictionary<string, string>
        {
            { "host", "127.0.0.1" }, { "port", "9888" }, { "mac", "02:00:00:00:00:01" }, { "site", "Site-1" },
            { "ip", "192.168.0.10" }, { "type", "0" }, { "status", "0" }, { "fai", "0" }, { "servicedue", "0" },
            { "version", "1.0.0" }, { "group", "" }, { "history", "" }, { "count", "1" }, { "interval", "5" },
            // The upgrade report: DeviceType,GroupName,EnableUpdateFlag,CurrentOperationStatus,
            // OperationStatusCode,RebootStatus,EnableRebootFlag (sent after the first status).
            { "report", "" },
        };
        foreach (string a in args)
        {
            int eq = a.IndexOf('=');
            if (eq < 0 || !o.ContainsKey(a.Substring(0, eq)))
            {
                Console.Error.WriteLine("unknown argument " + a + "; keys: " + string.Join(" ", o.Keys));
                return 2;
            }
            o[a.Substring(0, eq)] = a.Substring(eq + 1);
        }
        byte type = Convert.ToByte(o["type"]);
        string group = o["group"];
        string report = o["report"].Length > 0 ? o["report"] : type + "," + group + ",1,0,0,0,1";
        string status = StatusLine(o["site"], o["ip"], o["mac"], o["fai"], o["status"], o["version"], o["servicedue"], o["type"], group);
        using (TcpClient client = new TcpClient(o["host"], Convert.ToInt32(o["port"])))
        {
            NetworkStream stream = client.GetStream();
            string fileName;
            byte[] file;
            for (int pass = 0; pass < Convert.ToInt32(o["count"]); pass++)
            {
                if (pass > 0)
                    Thread.Sleep(Convert.ToInt32(o["interval"]) * 1000);
                Console.WriteLine("sent status: " + status);
                string command = Send(stream, 'S', type, status, new byte[0], out fileName, out file);
                Console.WriteLine("answer: command='" + command + "' file='" + fileName + "' " + file.Length + " bytes");
                if (pass == 0 && o["history"].Length > 0)
                {
                    byte[] history = File.ReadAllBytes(o["history"]);
                    Send(stream, 'H', type, status, history, out fileName, out file);
                    Console.WriteLine("sent history upload: " + history.Length + " bytes");
                }
                if (command == "reboot")
                    report = type + "," + group + ",1,0,0,1,1";
                else if (fileName.Length > 0)
                {
                    File.WriteAllBytes(fileName, file);
                    report = type + "," + group + ",1,2," + 0x8000 + ",0,1";
                }
                else if (pass > 0)
                    continue;
                Send(stream, 'U', type, status, Encoding.ASCII.GetBytes(report), out fileName, out file);
                Console.WriteLine("sent upgrade report: " + report);
            }
        }
        return 0;
    }
}

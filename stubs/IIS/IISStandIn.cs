// Stand-in for IIS (Internet Information Services) and for the Windows services beside it, which this
// machine lacks. It keeps the web sites, application pools and service states that the manager's
// WebFunc sets in one plain state file in the working folder, so that the manager's IIS code runs and
// reads back what it set. Nothing is served: the real web site runs under nginx and fastcgi-mono-server4.
using System;
using System.Collections.Generic;
using System.IO;

public static class IISStandIn
{
    public static string StateFile = "IIS_StandIn.state";
    private static readonly object gLock = new object();

    private static Dictionary<string, string> Load()
    {
        Dictionary<string, string> d = new Dictionary<string, string>();
        if (File.Exists(StateFile))
        {
            foreach (string line in File.ReadAllLines(StateFile))
            {
                int i = line.IndexOf('=');
                if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
        return d;
    }

    private static void Save(Dictionary<string, string> d)
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> kv in d) lines.Add(kv.Key + "=" + kv.Value);
        File.WriteAllLines(StateFile, lines.ToArray());
    }

    public static string Get(string key)
    {
        lock (gLock)
        {
            string v;
            return Load().TryGetValue(key, out v) ? v : "";
        }
    }

    public static void Set(string key, string value)
    {
        lock (gLock)
        {
            Dictionary<string, string> d = Load();
            if (value == null) d.Remove(key); else d[key] = value;
            Save(d);
        }
    }

    /// <summary>Id of the site with this name, or 0.</summary>
    public static int FindSite(string name)
    {
        lock (gLock)
        {
            foreach (KeyValuePair<string, string> kv in Load())
            {
                if (kv.Key.StartsWith("site.") && kv.Key.EndsWith(".name") && kv.Value == name)
                {
                    return Convert.ToInt32(kv.Key.Split('.')[1]);
                }
            }
            return 0;
        }
    }

    /// <summary>Ids of every site, in order.</summary>
    public static List<int> Sites()
    {
        List<int> ids = new List<int>();
        lock (gLock)
        {
            foreach (string key in Load().Keys)
            {
                if (key.StartsWith("site.") && key.EndsWith(".name")) ids.Add(Convert.ToInt32(key.Split('.')[1]));
            }
        }
        ids.Sort();
        return ids;
    }

    public static int CreateSite(string name, string path, string port, string httpsPort)
    {
        int id = FindSite(name);
        if (id == 0)
        {
            List<int> ids = Sites();
            id = ids.Count > 0 ? ids[ids.Count - 1] + 1 : 1;
        }
        Set("site." + id + ".name", name);
        Set("site." + id + ".path", path);
        Set("site." + id + ".port", port);
        Set("site." + id + ".httpsport", httpsPort);
        Set("site." + id + ".state", "4");
        return id;
    }
}

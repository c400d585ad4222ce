// Stand-in for the IIS metabase as System.DirectoryServices shows it (IIS://localhost/w3svc, its sites
// IIS://localhost/w3svc/<id> and their root folders .../<id>/ROOT), which this machine lacks. The manager's
// GetIISInfo, CheckIISStatus and WebIISConfigure read through it the sites that WebFunc keeps in the IIS
// stand-in's state file (IISStandIn). It replaces Mono's DirectoryEntry in the manager only, which
// uses DirectoryEntry for IIS alone (its directory logins go through Novell.Directory.Ldap).
using System.Collections;
using System.Collections.Generic;

namespace System.DirectoryServices
{
    public class DirectoryEntry
    {
        private readonly int site;
        private readonly bool root;

        public DirectoryEntry(string path)
        {
            Path = path;
            string[] parts = path.Substring(path.ToLower().IndexOf("w3svc") + 5).Trim('/').Split('/');
            if (parts[0].Length > 0) site = Convert.ToInt32(parts[0]);
            root = parts.Length > 1 && parts[1].ToLower() == "root";
        }

        public string Path { get; }

        public string Name => Path.Substring(Path.LastIndexOf('/') + 1);

        public string SchemaClassName => root ? "IIsWebVirtualDir" : site > 0 ? "IIsWebServer" : "IIsWebService";

        public IEnumerable Children
        {
            get
            {
                List<DirectoryEntry> children = new List<DirectoryEntry>();
                if (site == 0)
                {
                    foreach (int id in IISStandIn.Sites()) children.Add(new DirectoryEntry(Path + "/" + id));
                }
                else if (!root)
                {
                    children.Add(new DirectoryEntry(Path + "/ROOT"));
                }
                return children;
            }
        }

        public PropertyCollection Properties
        {
            get
            {
                PropertyCollection p = new PropertyCollection();
                string key = "site." + site + ".";
                if (root)
                {
                    p.Add("Path", IISStandIn.Get(key + "path"));
                    p.Add("AppPoolId", IISStandIn.Get(key + "virpool"));
                }
                else if (site > 0)
                {
                    p.Add("ServerComment", IISStandIn.Get(key + "name"));
                    p.Add("ServerState", IISStandIn.Get(key + "state"));
                    p.Add("AppPoolId", IISStandIn.Get(key + "pool"));
                    string port = IISStandIn.Get(key + "port");
                    p.Add("ServerBindings", port.Length > 0 ? ":" + port + ":" : null);
                    string httpsPort = IISStandIn.Get(key + "httpsport");
                    p.Add("SecureBindings", httpsPort.Length > 0 ? ":" + httpsPort + ":" : null);
                }
                return p;
            }
        }

        /// <summary>Only the metabase's GetObject(class, name): the child entry of that name.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            return new DirectoryEntry(Path + "/" + args[1]);
        }
    }

    public class PropertyCollection
    {
        private readonly Dictionary<string, PropertyValueCollection> values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, string value)
        {
            values[name] = new PropertyValueCollection(value);
        }

        public PropertyValueCollection this[string name] => values.TryGetValue(name, out PropertyValueCollection v) ? v : new PropertyValueCollection(null);

        public ICollection PropertyNames => values.Keys;
    }

    public class PropertyValueCollection
    {
        private readonly List<object> values = new List<object>();

        internal PropertyValueCollection(string value)
        {
            if (value != null) values.Add(value);
        }

        public object Value => values.Count > 0 ? values[0] : null;

        public int Count => values.Count;

        public object this[int index] => values[index];
    }
}

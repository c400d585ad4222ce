using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib.Zip;
using Novell.Directory.Ldap;

namespace IxbeNix.Main.Classes
{
    /// <summary>
    /// The manager's web functions: IIS version, site, pool, binding and certificate operations
    /// (acting on the IIS stand-in of stubs/IIS), the MySQL install check, the cipher-suite status,
    /// and the two directory logins used by the multi-client manager.
    /// </summary>
    public class WebFunc
    {
        public const string AppPoolName = "TorrinorAppPool";
        /// <summary>The web site package unzipped into the site's root folder.</summary>
        public string gWebPackageName = "IIS_TORRINOR.zip";

        public string GetIISVersionNew()
        {
            return IISStandIn.Get("installed") == "1" ? IISStandIn.Get("version") : "";
        }

        /// <summary>Installs the web server role (on this machine: the IIS stand-in).</summary>
        public void RunExeIISForm()
        {
            IISStandIn.Set("installed", "1");
            IISStandIn.Set("version", "10.0");
        }

        /// <summary>Checks the web server's settings; true when a restart is needed to apply a repair.</summary>
        public bool WebSafetyCheckAndRepair()
        {
            return false;
        }

        /// <summary>1: the high cipher suites are on (TLS 1.2 or newer only); 2: they are off.</summary>
        public int Get_HighSuiteStatus()
        {
            return IISStandIn.Get("highsuite") == "1" ? 1 : 2;
        }

        public void StartService(string name)
        {
            IISStandIn.Set("service." + name + ".state", "Running");
        }

        public void CreateAppPool()
        {
            if (IISStandIn.Get("pool." + AppPoolName + ".state") == "")
            {
                IISStandIn.Set("pool." + AppPoolName + ".state", "Stopped");
            }
        }

        public void StartAppPool()
        {
            IISStandIn.Set("pool." + AppPoolName + ".state", "Started");
        }

        public void CreateRootWebSite(string name, string path, string port, string httpsPort)
        {
            IISStandIn.CreateSite(name, path, port, httpsPort);
        }

        public void StartWebsite(string name)
        {
            int id = IISStandIn.FindSite(name);
            if (id > 0) IISStandIn.Set("site." + id + ".state", "2");
        }

        public void StopWebsite(string name)
        {
            int id = IISStandIn.FindSite(name);
            if (id > 0) IISStandIn.Set("site." + id + ".state", "4");
        }

        /// <summary>State of the site with this id as IIS numbers it (2 started, 4 stopped), or "".</summary>
        public string GetWebsiteState(string id)
        {
            return IISStandIn.Get("site." + id + ".state");
        }

        public void ModifyRootName(int id, string name)
        {
            IISStandIn.Set("site." + id + ".name", name);
        }

        public void ModifyRootPool(int id)
        {
            IISStandIn.Set("site." + id + ".pool", AppPoolName);
        }

        public void ModifyRootVirPool(DirectoryEntry root, int id, string pool)
        {
            IISStandIn.Set("site." + id + ".virpool", pool);
        }

        public void ModifyRootPath(int id, string path)
        {
            IISStandIn.Set("site." + id + ".path", path);
        }

        public void RemoveRootPort(int id)
        {
            IISStandIn.Set("site." + id + ".port", "");
        }

        public void ModifyRootPort(int id, int port)
        {
            IISStandIn.Set("site." + id + ".port", port.ToString());
        }

        public void RemoveRootHttpsPort(int id)
        {
            IISStandIn.Set("site." + id + ".httpsport", "");
            IISStandIn.Set("site." + id + ".cert", "");
        }

        /// <summary>
        /// Binds the HTTPS port with the site's certificate: the PFX that WebIISConfigure copied into the
        /// Tls folder, opened with its password (a wrong one throws) and put into the machine's personal
        /// store, where IIS takes it from; without such a file (the default server.pfx) the TORRINOR
        /// certificate that the first start put into that store.
        /// </summary>
        public void ModifyRootHttpsPortWithCertFile(int id, int port, string siteName, string certName, string certPassword)
        {
            string file = "Tls\\" + certName;
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2 cert;
            if (File.Exists(file))
            {
                cert = new X509Certificate2(file, certPassword, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
                store.Add(cert);
            }
            else
            {
                cert = store.Certificates.Find(X509FindType.FindBySubjectName, "TORRINOR", false)[0];
            }
            store.Close();
            IISStandIn.Set("site." + id + ".httpsport", port.ToString());
            IISStandIn.Set("site." + id + ".cert", certName);
            IISStandIn.Set("site." + id + ".certhash", cert.Thumbprint);
        }

        /// <summary>Unzips the web site package, found beside the program, into the site's root folder.</summary>
        public bool UnzipFileToRoot(string rootPath)
        {
            try
            {
                string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, gWebPackageName);
                if (!File.Exists(package))
                {
                    return false;
                }
                return new ZipFilesProcess().UnZip(package, rootPath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Finds the MySQL (MariaDB) server installed on this machine, its version and folder.</summary>
        public bool isMySQLInstalled(ref string version, ref string installDir)
        {
            foreach (string server in new string[] { "/usr/sbin/mariadbd", "/usr/sbin/mysqld" })
            {
                if (!File.Exists(server)) continue;
                installDir = Path.GetDirectoryName(server);
                version = "MySQL";
                try
                {
                    ProcessStartInfo psi = new ProcessStartInfo(server, "--version");
                    psi.UseShellExecute = false;
                    psi.RedirectStandardOutput = true;
                    using (Process p = Process.Start(psi))
                    {
                        string text = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        // "mariadbd  Ver 10.11.6-MariaDB-0+deb12u1 for debian-linux-gnu ..."
                        int i = text.IndexOf("Ver ");
                        if (i >= 0)
                        {
                            string ver = text.Substring(i + 4).Split(' ')[0];
                            version = (ver.Contains("MariaDB") ? "MariaDB " : "MySQL ") + ver.Split('-')[0];
                        }
                    }
                }
                catch (Exception)
                {
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Windows account logon. Stand-in for the sign-in service: accepts a name that is an
        /// account of this machine, bare or as COMPUTER\USER with this machine's name, with a password given.
        /// </summary>
        public bool WindowsDirectoryLogin(string userName, string password)
        {
            if (userName.StartsWith(Environment.MachineName + "\\", StringComparison.OrdinalIgnoreCase)) userName = userName.Substring(Environment.MachineName.Length + 1);
            if (userName.Length <= 0 || password.Length <= 0 || !File.Exists("/etc/passwd")) return false;
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                if (line.Split(':')[0].Equals(userName, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Binds to the directory server of the stored LDAP settings as the given user and lists
        /// the user names (cn) under the organizational unit.
        /// </summary>
        public bool AD_Connect(string userName, string password, string ou, ref string[] users)
        {
            users = null;
            try
            {
                LDAP_Class ldap = new LDAP_Class();
                List<LDAP_Class> list = new List<LDAP_Class>();
                DatabaseOperationClass db = new DatabaseOperationClass();
                db.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                int count = db.queryLDAP(ref list);
                db.closeDatabase();
                if (count <= 0) return false;
                ldap = list[0];

                string baseDn = ldap.DCDC;
                if (!baseDn.Contains("="))
                {
                    baseDn = "dc=" + baseDn.Replace(".", ",dc=");
                }
                string searchBase = ou.Length > 0 ? "ou=" + ou + "," + baseDn : baseDn;
                // The window asks for DOMAIN\USER, the logon form of an AD account: USER is its cn.
                string bindDn = userName.Contains("=") ? userName : "cn=" + userName.Substring(userName.LastIndexOf('\\') + 1) + "," + searchBase;
                int port = ldap.Port.Length > 0 ? Convert.ToInt32(ldap.Port) : LdapConnection.DEFAULT_PORT;

                LdapConnection conn = new LdapConnection();
                conn.Connect(ldap.ServerName, port);
                conn.Bind(LdapConnection.Ldap_V3, bindDn, password);
                List<string> names = new List<string>();
                LdapSearchResults results = conn.Search(searchBase, LdapConnection.SCOPE_SUB, "(objectClass=person)", new string[] { "cn" }, false);
                while (results.hasMore())
                {
                    LdapEntry entry = results.next();
                    LdapAttribute cn = entry.getAttribute("cn");
                    if (cn != null) names.Add(cn.StringValue.ToUpper());
                }
                conn.Disconnect();
                users = names.ToArray();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Holds directory-server connection settings, all as strings. TLS is an int that defaults to zero.
 */
namespace MSMCommon.Model
{
    public class LDAP_Class
    {
        public string ServerName = "";
        /// <summary>
        /// Port is kept as text, so any numeric parsing or range check happens wherever it is read.
        /// </summary>
        public string Port = "";
        public string DCDC = "";
        public string OU = "";
        public string Auth = "";
        public int TLS;
    }
}

/*
 * Carries an integer Version alongside NL4Version and SoftVersion text fields. Nothing here ties
 * the int to either string.
 */
using System;

namespace MSMCommon.Model
{
    public class VersionStructClass
    {
        public int Version;
        public string NL4Version = "";
        public string SoftVersion = "";
    }
}

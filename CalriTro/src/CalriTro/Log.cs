/*
 * Holds a single static string, Log.loging, shared process-wide and initialised empty.
 */
using System;
using System.Security.Cryptography;
using System.ServiceProcess;
using MySql.Data.MySqlClient;

namespace CalriTro
{
    class Log
    {
        public static String loging = "";
    }
}

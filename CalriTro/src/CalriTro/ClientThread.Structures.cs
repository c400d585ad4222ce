/*
 * Declares data records nested in ClientThread: a file record laid out for marshalling to native
 * memory, a history entry pairing raw bytes with a status string, and a header status snapshot.
 */
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using Microsoft.VisualBasic;
using System.ServiceProcess;

namespace CalriTro
{
    partial class ClientThread
    {
        struct FileInfor
        {
            public byte
                cType0,
                cType1,
                cType2,
                cType3;
            /// <summary>
            /// Marshalled inline as a 128-element buffer rather than as a pointer, so its size
            /// shapes the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public char[] sFileName;
            public uint ulFileLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
            public char[] sStatus;
        }

        /// <summary>
        /// historyData is a reference, so copies of this struct share one byte array.
        /// </summary>
        public struct HistoryStructType
        {
            public byte[] historyData;
            public string strNLstatus;
        }

        public struct NLHeaderStatus
        {
            public byte DeviceType;
            public string GroupName;
            public bool EnableUpdateFlag;
            public byte CurrentOperationStatus;
            public int OperationStatusCode;
            public byte RebootStatus;
            public bool EnableRebootFlag;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;

namespace CalriTro
{
    internal partial class ClientThread
    {
        // One column of a history report: Para holds the rows of one block, Info the module
        // header rows and Ver the M8 version row.
        struct Ixvelia { public string[] Para; }
        struct FP { public string[] Para; }
        struct M8 { public string[] Para; public string[] Info; public string Ver; }
        struct SD { public string[] Para; public string[] Info; }

        public TcpClient client;
        public string strNLstatus = "";
        private int gIPCheckTimeCnt = 0;
        private string gIPold = "";
        private string gRemoteIPold = "";
        private string gDisableHTTPold = "";

        public ClientThread(TcpClient pclient)
        {
            client = pclient;
        }

        /// <summary>
        /// Serves one device connection. Each message is a FileInfor header: cType0 is 'S' for a
        /// status line, 'H' for a history upload or 'U' for an upgrade report, cType1 the device
        /// type, sStatus the device's status line, ulFileLen the length of the payload that
        /// follows (the history report, or the NLHeaderStatus fields separated by commas). Each
        /// message is answered with a FileInfor of type 'A': sStatus holds the command for the
        /// device, sFileName and ulFileLen the firmware file that follows the answer. A message
        /// whose MAC fails the hexadecimal check ends the connection unanswered.
        /// </summary>
        public void ReceiveThread()
        {
            string strMAC = "";
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[Marshal.SizeOf(typeof(FileInfor))];
                while (ReadFull(stream, head))
                {
                    FileInfor info = (FileInfor)FromBytes(head, typeof(FileInfor));
                    strNLstatus = new string(info.sStatus).Split('\0')[0];
                    byte[] data = new byte[info.ulFileLen];
                    if (!ReadFull(stream, data))
                        break;
                    string[] strSplit = strNLstatus.Split(',');
                    strMAC = strSplit.Length > 2 ? strSplit[2].Trim().ToUpper() : "";
                    string strCommand = "";
                    string strFilePath = "";
                    if (!IsMACHexadecimal(strMAC))
                    {
                        CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss")
                            + "]::{ refused ip = " + client.Client.RemoteEndPoint.ToString() + " with uncompletely mac , mac addr = " + strMAC + " }\r\n";
                        break;
                    }
                    else if (info.cType0 == 'S')
                    {
                        if (CheckIxveliaMac(strMAC, info.cType1))
                            AddIxvelia();
                        strCommand = CheckIxveliaCommandMac(strMAC);
                        strFilePath = CheckUpdateMac(strMAC);
                    }
                    else if (info.cType0 == 'H')
                    {
                        HistoryStructType history = new HistoryStructType();
                        history.historyData = data;
                        history.strNLstatus = strNLstatus;
                        AddHistoryDataToList(ref history, info.cType1);
                    }
                    else if (info.cType0 == 'U')
                    {
                        string[] f = System.Text.Encoding.Default.GetString(data).Split(',');
                        NLHeaderStatus header = new NLHeaderStatus();
                        header.DeviceType = Convert.ToByte(f[0]);
                        header.GroupName = f[1];
                        header.EnableUpdateFlag = f[2].Trim() == "1";
                        header.CurrentOperationStatus = Convert.ToByte(f[3]);
                        header.OperationStatusCode = Convert.ToInt32(f[4]);
                        header.RebootStatus = Convert.ToByte(f[5]);
                        header.EnableRebootFlag = f[6].Trim() == "1";
                        SetUpgradeTableHeaderMac(strMAC, header);
                    }
                    byte[] file = strFilePath.Length > 0 ? File.ReadAllBytes(strFilePath) : new byte[0];
                    FileInfor answer = new FileInfor();
                    answer.cType0 = (byte)'A';
                    answer.sFileName = ToChars(Path.GetFileName(strFilePath), 128);
                    answer.ulFileLen = (uint)file.Length;
                    answer.sStatus = ToChars(strCommand, 2048);
                    byte[] answerHead = ToBytes(answer);
                    stream.Write(answerHead, 0, answerHead.Length);
                    stream.Write(file, 0, file.Length);
                }
            }
            catch (Exception ex)
            {
                CalriTro.warning += "[" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " " + ex.Message + " Receive; }\r\n";
            }
            client.Close();
            lock (CalriTro.gClientList)
                CalriTro.gClientList.Remove(this);
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = stream.Read(buffer, got, buffer.Length - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }

        private static char[] ToChars(string text, int size)
        {
            char[] chars = new char[size];
            text.CopyTo(0, chars, 0, Math.Min(text.Length, size - 1));
            return chars;
        }

        private static object FromBytes(byte[] bytes, Type type)
        {
            IntPtr p = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, p, bytes.Length);
                return Marshal.PtrToStructure(p, type);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        private static byte[] ToBytes(object value)
        {
            byte[] bytes = new byte[Marshal.SizeOf(value)];
            IntPtr p = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                // The strings end at their first NUL; the rest of each field goes out as zeros.
                Marshal.Copy(bytes, 0, p, bytes.Length);
                Marshal.StructureToPtr(value, p, false);
                Marshal.Copy(p, bytes, 0, bytes.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
            return bytes;
        }

        private bool IsMACHexadecimal(string lMAC)
        {
            bool tRtn = false;
            string[] lmacstr = lMAC.Split(':');
            if (lmacstr.Length == 6)
            {
                for (int j = 0; j < 6; j++)
                {
                    tRtn = lmacstr[j].Length == 2;
                    foreach (char ch in lmacstr[j])
                    {
                        if (!((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'F')))
                            tRtn = false;
                    }
                    if (!tRtn)
                        break;
                }
            }
            return tRtn;
        }

        // True when the device's own web page answers at this address.
        private bool IsWebHttpConnect(string strURL)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
                request.Timeout = 3000;
                request.KeepAlive = false;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                return ex.Response != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads an NPR (device types 1, 3, 6, 7, 8) history upload into the POE table. The report
        /// has the layout of the NL report: a "Device name" row whose columns 2 on are the
        /// timestamps, then one row per field whose column 1 names a POE_Class field ("Status",
        /// "TotalPower", or "ChannelVoltage-3" for an element of a per-channel array) and whose
        /// columns 2 on hold the value at each timestamp.
        /// </summary>
        public void Read_NPR_HistoyRAM_ForSQL(Object pj)
        {
            Read_ModuleHistory_ForSQL((HistoryStructType)pj,
                db => { if (db.isPOE_Table() != 0) db.createPOE_Table(); },
                (mac, time) => new POE_Class { MAC_Address = mac, DateTime = time },
                // A timestamp already stored for this MAC is refused by the table's key.
                (db, poe) => db.addPOE_TablexData(poe));
        }

        /// <summary>
        /// Reads a PDU (device type 9) history upload into the PDU table; the layout is the NPR
        /// one, with PDU_Class field names ("AC-0", "Humidity", "ChannelPower-2").
        /// </summary>
        public void Read_PDU_HistoyRAM_ForSQL(Object pj)
        {
            Read_ModuleHistory_ForSQL((HistoryStructType)pj,
                db => { if (db.isPDU_Table() != 0) db.createPDU_Table(); },
                (mac, time) => new PDU_Class { MAC_Address = mac, DateTime = time },
                (db, pdu) => db.addPDU_TablexData(pdu));
        }

        // Stores one record a timestamp of an NPR or PDU report, its fields set from the report's rows.
        private void Read_ModuleHistory_ForSQL<T>(HistoryStructType s, Action<DatabaseOperationClass> ensureTable,
            Func<string, DateTime, T> newRecord, Action<DatabaseOperationClass, T> addRecord)
        {
            string strMAC = "";
            try
            {
                List<string[]> rows = new List<string[]>();
                DateTime[] times = ReadHistoryReport(s, ref strMAC, rows);
                if (times == null)
                    return;
                DatabaseOperationClass dataBaseStub = new DatabaseOperationClass();
                if (dataBaseStub.connectionDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword))
                {
                    ensureTable(dataBaseStub);
                    for (int j = 0; j < times.Length; j++)
                    {
                        T record = newRecord(strMAC, times[j]);
                        foreach (string[] row in rows)
                            SetHistoryField(record, row[1], row.Length > j + 2 ? row[j + 2] : "");
                        addRecord(dataBaseStub, record);
                    }
                }
                dataBaseStub.closeDatabase();
            }
            catch (Exception myException_)
            {
                CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " " + myException_.Message + " Ex29; }\r\n";
            }
        }

        // Splits a report into its timestamps and its field rows (at least two columns); null
        // when the header's MAC fails the hexadecimal check.
        private DateTime[] ReadHistoryReport(HistoryStructType s, ref string strMAC, List<string[]> rows)
        {
            string[] strNLstatusA = s.strNLstatus.Split(',');
            if (strNLstatusA.Length >= 5)
                strMAC = strNLstatusA[2].TrimEnd('\n').Trim().ToUpper();
            if (!IsMACHexadecimal(strMAC))
            {
                CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Counld not get mac address from uncompletely mac data  }\r\n";
                return null;
            }
            System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            List<DateTime> times = new List<DateTime>();
            String strLine;
            while ((strLine = ReadLine(ref s.historyData)) != null)
            {
                string[] cells = strLine.Split(',');
                if (cells[0].Contains("Device name"))
                {
                    for (int i = 2; i < cells.Length && cells[i].Trim().Length > 0; i++)
                        times.Add(DateTime.ParseExact(cells[i].Trim(), "ddd MMM d yyyy HH:mm:ss", provider));
                }
                else if (cells.Length >= 2 && strLine.Length >= 3)
                {
                    rows.Add(cells);
                }
            }
            return times.ToArray();
        }

        // Sets the field named by a report label: "Name" for a text field, "Name-3" for element 3
        // of an array field. Unknown labels are ignored.
        private static void SetHistoryField(object data, string label, string value)
        {
            string[] parts = label.Trim().Split('-');
            System.Reflection.FieldInfo field = data.GetType().GetField(parts[0]);
            if (field == null)
                return;
            if (field.FieldType == typeof(string))
                field.SetValue(data, value.Trim());
            else if (field.FieldType == typeof(string[]) && parts.Length > 1)
                ((string[])field.GetValue(data))[Convert.ToInt32(parts[1])] = value.Trim();
        }
    }
}

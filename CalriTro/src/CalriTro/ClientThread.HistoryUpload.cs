/*
 * Decodes one uploaded comma-separated history report and stores its readings in database tables
 * keyed by the device MAC address. A header status string supplies the MAC. The report body is
 * then read line by line, and each row is sent by its label into in-memory tables: the controller
 * block, up to 24 units each of the FP, M8, SD16 and SD4 kinds, and single site, trigger and owner
 * values. One timestamp row fixes which columns hold data. Afterwards a single database connection
 * creates any missing tables and inserts rows only for timestamps that the target table does not
 * yet hold for that MAC.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CalriTro
{
    internal partial class ClientThread
    {
        /// <summary>
        /// Entry point for one uploaded history report, run with a HistoryStructType boxed as an
        /// object. The report is a comma-separated table that arrives one row per line. Column 0 of
        /// each row is a label, column 1 holds the field name, and columns 2 onward hold one value
        /// per recorded timestamp. Only timestamps not already stored for this MAC are inserted.
        /// Every failure is appended to CalriTro.warning and never rethrown to the caller.
        /// </summary>
        public void Read_NL_HistoyRAM_ForSQL(Object pj)
        {            
            // This outer try catches anything the inner handlers let through, for example a failed
            // cast of pj. It logs the exception tagged EX28 without a MAC, because the MAC may not
            // have been read yet at that point.
            try
            {                
                // The cast throws InvalidCastException when pj holds anything other than a
                // HistoryStructType, and that exception lands in the EX28 catch. From here on the
                // header string and the historyData buffer are read only through this local s.
                HistoryStructType s = (HistoryStructType)pj;
                String strNLstatus = s.strNLstatus;
                // Clearing the parameter drops this method's own reference to the boxed argument,
                // so the rest of the method works only through s.
                pj = null;
                // strMAC is initialized so that the MAC check below always has a value to test,
                // even when the header parse throws before assigning it and the Ex31 handler
                // swallows the error.
                String strMAC = "";
                // strDeviceList gathers the labels of the row kinds seen, and it is used only for
                // the single log entry written after the read loop. It has no effect on what is
                // decoded or stored.
                String strDeviceList = "";                
                // The header status string is split on commas, and only field 2 is used, as the
                // MAC. For example, a header "a,b, ab12\n,d,e" splits into five fields, and field
                // 2 becomes "AB12" after the trimming and upper-casing below.
                String[] strNLstatusA = strNLstatus.Split(',');

                try
                {
                    // A header with fewer than five fields is treated as malformed. The field
                    // count is logged and the method returns before any decoding or database work,
                    // so fields 3 and 4 must exist even though they are not read.
                    if (strNLstatusA.Length >= 5)
                    {
                        strMAC = strNLstatusA[2];
                        // TrimEnd removes a trailing line break, and Trim then removes the
                        // remaining surrounding white space.
                        strMAC = strMAC.TrimEnd('\n');
                        strMAC = strMAC.Trim();
                        // Upper-casing means hex digits sent in either case yield one key, and
                        // this key is used for every query and insert that follows.
                        strMAC = strMAC.ToUpper();
                    }
                    else
                    {
                        // Every log entry has the form [MM/dd/yyyy HH:mm:ss]::{ message } followed
                        // by CRLF. It is appended to the static CalriTro.warning text and never
                        // thrown.
                        CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Head struct data format error : array length =  " + strNLstatusA.Length.ToString() + " }\r\n";
                        return;
                    }
                }
                catch (Exception myException_)
                {
                    // Errors while reading the header are logged as Ex31 and not rethrown. Control
                    // then reaches the MAC check with strMAC as the failing step left it.
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + myException_.Message + " Ex31; }\r\n";
                }

                // IsMACHexadecimal decides whether decoding goes ahead. A rejected MAC ends the
                // method with a log entry, and nothing is written to the database.
                if (!IsMACHexadecimal(strMAC))
                {
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Counld not get mac address from uncompletely mac data  }\r\n";
                    return;
                }

                // length is the number of report columns up to the first blank timestamp, and it
                // is set by the "Device name" row. It stays 0 when no such row arrives, and then
                // every per-timestamp loop below, which starts at column 2, runs zero times.
                int length = 0;
                // FP_Length[j] counts the rows stored for unit FP(j+1). The count is also the next
                // free Para slot, and later it is the "not found" sentinel for that unit's field
                // indexes.
                int[] FP_Length = new int[24];
                // M8_Length[j] counts the zone rows of unit M8-(j+1), whose labels contain
                // "M8-(j+1)-". The rows are cut into groups of eight when written.
                int[] M8_Length = new int[24];
                // SD16_Length and SD4_Length count zone rows, which are grouped six per zone when
                // written.
                int[] SD16_Length = new int[24];
                int[] SD4_Length = new int[24];
                // The info lengths count exact-label rows such as "SD16-3". Each of these rows
                // holds one summary field, for example version, humidity or temperature, and is
                // stored in Info.
                int[] SD16_InfoLength = new int[24];
                int[] SD4_InfoLength = new int[24];

                // Count of "Ixvelia" rows read so far. It also gives the row index each one is
                // stored at, offset by one.
                int IxveliaNumber = 0;
                // Becomes true once any "Ixvelia" row is seen. Only then are the controller tables
                // written.
                bool blnNLinfo = false;                                
                // These flags mark which of the 24 units of each kind appeared in the report. They
                // decide which per-unit tables are written, and at the end they form the presence
                // bitmasks.
                bool[] blnFP = new bool[24];
                bool[] blnM8 = new bool[24];
                bool[] blnSD16 = new bool[24];
                bool[] blnSD4 = new bool[24];
                // Site ID, trigger and owner each take column 1 of their row, and a later row with
                // the same label replaces an earlier value. They are stored together as one event
                // row, and only when the trigger is non-empty.
                String strSiteID = "";
                String strNLtrigger = "";
                String strNLowner = "";

                // Storage is transposed: the first index is the report column and Para is the row.
                // For example, NL_Data[3].Para[2] is column 3 of the second Ixvelia row. Column 1
                // holds the field labels, and columns from 2 hold the values for timestamp column
                // 2 and on. A report wider than 1024 columns, or with more rows than a Para array
                // holds, throws IndexOutOfRange and ends the decode through the Ex29 catch.
                Ixvelia[] NL_Data = new Ixvelia[1024];
                // FP_Data[j, c] holds column c of every row for unit FP(j+1), with the row order
                // as the Para index. This is the same transposed layout as NL_Data, so FP_Data[j,
                // 1] gathers that unit's field names.
                FP[,] FP_Data = new FP[24, 1024];
                // For M8, SD16 and SD4, Para holds zone rows. Info holds the SD summary rows, and
                // Ver holds the M8 version row.
                M8[,] M8_Data = new M8[24, 1024];
                SD[,] SD16_Data = new SD[24, 1024];
                SD[,] SD4_Data = new SD[24, 1024];
                // An en-US culture fixes the English day and month abbreviations that the
                // timestamp format expects, whatever the machine's regional settings are.
                System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                // The format reads: abbreviated weekday, abbreviated month, day without leading
                // zero, four-digit year and 24-hour time, all separated by spaces. ParseExact
                // throws FormatException on any non-matching timestamp, which ends the whole
                // decode through the Ex29 catch with nothing written.
                String format = "ddd MMM d yyyy HH:mm:ss";
                // NL_DateTime[c] is the timestamp of report column c. Only columns 2 to length-1
                // are filled and read, and entries 0 and 1 stay at their default value.
                DateTime[] NL_DateTime = new DateTime[1024];

                // Every slot is filled with an empty string before any row is read. A column or
                // row that the report leaves out is therefore read later as "", and the Trim and
                // Contains calls on it find nothing. This setup runs in full for every report,
                // whatever its size.
                for (int i = 0; i < 1024; i++)
                {
                    // The 48 slots allow Ixvelia rows at Para[1] to Para[47], because slot 0 is
                    // left unused.
                    NL_Data[i].Para = new string[48];
                    for (int j = 0; j < 48; j++)
                        NL_Data[i].Para[j] = "";

                    for (int j = 0; j < 24; j++)
                    {
                        // FP rows start at Para[0], so one FP unit can hold 48 rows.
                        FP_Data[j, i].Para = new string[48];
                        for (int k = 0; k < 48; k++)
                            FP_Data[j, i].Para[k] = "";

                        // With 128 slots, one M8 unit holds up to 16 complete zones of eight rows.
                        M8_Data[j, i].Para = new string[128];
                        for (int k = 0; k < 128; k++)
                            M8_Data[j, i].Para[k] = "";

                        M8_Data[j, i].Info = new string[12];
                        for (int k = 0; k < 12; k++)
                            M8_Data[j, i].Info[k] = "";

                        // For SD16 and SD4, 128 zone slots give at most 21 complete zones of six
                        // rows. The 12 Info slots bound the number of exact-label summary rows per
                        // unit.
                        SD16_Data[j, i].Para = new string[128];
                        for (int k = 0; k < 128; k++)
                            SD16_Data[j, i].Para[k] = "";

                        SD16_Data[j, i].Info = new string[12];
                        for (int k = 0; k < 12; k++)
                            SD16_Data[j, i].Info[k] = "";

                        SD4_Data[j, i].Para = new string[128];
                        for (int k = 0; k < 128; k++)
                            SD4_Data[j, i].Para[k] = "";

                        SD4_Data[j, i].Info = new string[12];
                        for (int k = 0; k < 12; k++)
                            SD4_Data[j, i].Info[k] = "";
                    }
                }

                // Each report starts from zero row counts and no units marked present.
                for (int i = 0; i < 24; i++)
                {
                    FP_Length[i] = 0;
                    M8_Length[i] = 0;
                    SD16_Length[i] = 0;
                    SD4_Length[i] = 0;
                    SD16_InfoLength[i] = 0;
                    SD4_InfoLength[i] = 0;
                    blnFP[i] = false;
                    blnM8[i] = false;
                    blnSD16[i] = false;
                    blnSD4[i] = false;
                }

                // This try covers decoding and all database work. Any exception escaping it ends
                // processing of this report with an Ex29 entry that includes the stack trace.
                try
                {

                    String strLine = "";
                    // The start entry and the end entry both carry the MAC, so the decode of one
                    // report can be followed through the log.
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " Start decode; }\r\n";
                    // The seven label forms are rebuilt for each unit number inside the row loop
                    // below.
                    String devicename_FP;
                    String devicename_M8;
                    String devicename_M8_Info;
                    String devicename_SD16;
                    String devicename_SD16_Info;
                    String devicename_SD4;
                    String devicename_SD4_Info;
                    // ReadLine takes the buffer by reference, so it can consume it as it goes, and
                    // the loop stops when it returns null. Lines shorter than three characters are
                    // skipped without being counted or stored.
                    while ((strLine = ReadLine(ref s.historyData)) != null)
                    {
                        if (strLine.Length >= 3)
                        {
                            // String.Split does no quote handling, so a comma inside a field
                            // shifts every later column. Column 0 selects the row kind through
                            // Contains, which means the label only has to include the marker text.
                            strNLstatusA = strLine.Split(',');
                            // The branches are tested in order and the first match wins. A label
                            // containing "Ixvelia" is therefore never treated as a device row,
                            // even if it also names one.
                            if (strNLstatusA[0].Contains("Ixvelia"))
                            {
                                blnNLinfo = true;
                                // The marker is removed and then appended again, so the logged
                                // device list shows "Ixvelia" once no matter how many Ixvelia rows
                                // arrive.
                                strDeviceList = strDeviceList.Replace(" Ixvelia", "");
                                strDeviceList = strDeviceList + " Ixvelia";
                                for (int i = 1; i < strNLstatusA.Length; i++)
                                {
                                    // Row n of the Ixvelia block is stored at Para[n]; the first
                                    // Ixvelia row goes to Para[1]. Column 0, the label itself, is
                                    // not stored. The trimmed field text is kept.
                                    NL_Data[i].Para[1 + IxveliaNumber] = strNLstatusA[i].Trim();
                                }
                                IxveliaNumber++;
                            }
                            else if (strNLstatusA[0].Contains("Device name"))
                            {
                                // The Device name row carries the timestamps, one per column from
                                // column 2 on, and column 1 is ignored. If several such rows
                                // arrive, the last one sets length and overwrites the timestamps.
                                strDeviceList = strDeviceList + " Device name";
                                // length starts as the full column count and is cut back at the
                                // first blank cell. For example, "Device name,x,T1,T2,," splits
                                // into six fields: T1 and T2 parse into columns 2 and 3, column 4
                                // is blank, length becomes 4, and the writes use columns 2 and 3.
                                length = strNLstatusA.Length;
                                for (int i = 2; i < strNLstatusA.Length; i++)
                                {
                                    // The cell is trimmed before the check, so a cell that holds
                                    // only spaces also ends the timestamp list.
                                    if (strNLstatusA[i].Trim().Length > 0)
                                    {
                                        NL_DateTime[i] = DateTime.ParseExact(strNLstatusA[i].Trim(), format, provider);
                                    }
                                    else
                                    {
                                        length = i;
                                        break;
                                    }
                                }
                            }
                            else if (strNLstatusA[0].Contains("Site ID"))
                            {
                                // Only column 1 is kept. A row with one field leaves the previous
                                // value in place.
                                strDeviceList = strDeviceList + " SiteID";
                                if (strNLstatusA.Length >= 2)
                                {
                                    strSiteID = strNLstatusA[1].Trim();
                                }
                            }
                            else if (strNLstatusA[0].Contains("Trigger"))
                            {
                                strDeviceList = strDeviceList + " Trigger";
                                if (strNLstatusA.Length >= 2)
                                {
                                    strNLtrigger = strNLstatusA[1].Trim();
                                }
                            }
                            else if (strNLstatusA[0].Contains("Owner"))
                            {
                                strDeviceList = strDeviceList + " Owner";
                                if (strNLstatusA.Length >= 2)
                                {
                                    strNLowner = strNLstatusA[1].Trim();
                                }
                            }
                            else
                            {
                                // Any other row is matched against unit numbers 1 to 24 in turn.
                                // The first unit and kind it fits takes the row, and break stops
                                // the search; a row that fits none is dropped.
                                for (int j = 0; j < 24; j++)
                                {
                                    devicename_FP = "FP" + (j + 1).ToString();
                                    devicename_M8 = "M8-" + (j + 1).ToString();
                                    devicename_M8_Info = "M8-" + (j + 1).ToString() + "-";
                                    devicename_SD16 = "SD16-" + (j + 1).ToString();
                                    devicename_SD16_Info = "SD16-" + (j + 1).ToString() + "-";
                                    devicename_SD4 = "SD4-" + (j + 1).ToString();
                                    devicename_SD4_Info = "SD4-" + (j + 1).ToString() + "-";
                                    // Contains together with equal length amounts to an exact
                                    // match. For the row "FP12", the text "FP1" is contained but
                                    // the lengths 4 and 3 differ, so the row is taken only at j =
                                    // 11, where "FP12" matches.
                                    if (strNLstatusA[0].Contains(devicename_FP) && (strNLstatusA[0].Length == devicename_FP.Length)) //'for FPX
                                    {
                                        // Removing and then appending keeps each FP unit listed
                                        // once in the logged device list.
                                        strDeviceList = strDeviceList.Replace(" FP" + (j + 1).ToString() + " ", "");
                                        strDeviceList = strDeviceList + " FP" + (j + 1).ToString() + " ";
                                        blnFP[j] = true;
                                        // Each FP row, from column 1 on, goes to
                                        // Para[FP_Length[j]], so the n-th row of that unit fills
                                        // slot n-1 in every column. The values are stored
                                        // untrimmed and trimmed when they are written.
                                        for (int i = 1; i < strNLstatusA.Length; i++)
                                        {
                                            FP_Data[j, i].Para[FP_Length[j]] = strNLstatusA[i];
                                        }
                                        FP_Length[j]++;
                                        break;
                                    }
                                    else if ((strNLstatusA[0].Contains(devicename_M8) && (strNLstatusA[0].Length == devicename_M8.Length)) || strNLstatusA[0].Contains(devicename_M8_Info)) //'for M8
                                    {
                                        // Either form marks the unit as present, so its table is
                                        // written even when only version rows or only zone rows
                                        // arrived.
                                        blnM8[j] = true;
                                        if (strNLstatusA[0].Contains(devicename_M8) && (strNLstatusA[0].Length == devicename_M8.Length))
                                        {
                                            strDeviceList = strDeviceList.Replace(" M8-" + (j + 1).ToString() + " ", " ");
                                            strDeviceList = strDeviceList + " M8-" + (j + 1).ToString() + " ";
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                // Ver keeps one value per column, and a second exact
                                                // M8 row overwrites the first.
                                                M8_Data[j, i].Ver = strNLstatusA[i];
                                            }
                                            break;
                                        }
                                        else if (strNLstatusA[0].Contains(devicename_M8_Info))
                                        {
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                // Zone rows are appended in arrival order, and the
                                                // write step later cuts them into consecutive groups
                                                // of eight, so the arrival order defines the zone
                                                // numbering.
                                                M8_Data[j, i].Para[M8_Length[j]] = strNLstatusA[i];
                                            }
                                            M8_Length[j]++;
                                        }
                                        break;
                                    }
                                    else if ((strNLstatusA[0].Contains(devicename_SD16) && (strNLstatusA[0].Length == devicename_SD16.Length)) || strNLstatusA[0].Contains(devicename_SD16_Info)) //'for SD16
                                    {
                                        // For SD16, the exact label "SD16-n" marks a summary row
                                        // stored in Info, and labels containing "SD16-n-" are zone
                                        // rows stored in Para. Either form marks the unit present.
                                        blnSD16[j] = true;
                                        if (strNLstatusA[0].Contains(devicename_SD16) && (strNLstatusA[0].Length == devicename_SD16.Length))
                                        {
                                            strDeviceList = strDeviceList.Replace(" SD16-" + (j + 1).ToString() + " ", "");
                                            strDeviceList = strDeviceList + " SD16-" + (j + 1).ToString() + " ";
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                // Each exact-label row takes the next Info slot in
                                                // every column. A thirteenth such row for one unit
                                                // would need Info[12], which throws and ends the
                                                // decode through Ex29.
                                                SD16_Data[j, i].Info[SD16_InfoLength[j]] = strNLstatusA[i];
                                            }
                                            SD16_InfoLength[j]++;
                                            break;
                                        }
                                        else if (strNLstatusA[0].Contains(devicename_SD16_Info))
                                        {
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                // Zone rows are appended in order and grouped six at
                                                // a time when written.
                                                SD16_Data[j, i].Para[SD16_Length[j]] = strNLstatusA[i];
                                            }
                                            SD16_Length[j]++;
                                        }
                                        break;
                                    }
                                    else if ((strNLstatusA[0].Contains(devicename_SD4) && (strNLstatusA[0].Length == devicename_SD4.Length)) || strNLstatusA[0].Contains(devicename_SD4_Info)) //'for SD4
                                    {
                                        // SD4 uses the same two-form layout as SD16. The
                                        // difference shows only when writing, where SD4 takes at
                                        // most four zones.
                                        blnSD4[j] = true;
                                        if (strNLstatusA[0].Contains(devicename_SD4) && (strNLstatusA[0].Length == devicename_SD4.Length))
                                        {
                                            strDeviceList = strDeviceList.Replace(" SD4-" + (j + 1).ToString() + " ", "");
                                            strDeviceList = strDeviceList + " SD4-" + (j + 1).ToString() + " ";
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                SD4_Data[j, i].Info[SD4_InfoLength[j]] = strNLstatusA[i];
                                            }
                                            SD4_InfoLength[j]++;
                                            break;
                                        }
                                        else if (strNLstatusA[0].Contains(devicename_SD4_Info))
                                        {
                                            for (int i = 1; i < strNLstatusA.Length; i++)
                                            {
                                                SD4_Data[j, i].Para[SD4_Length[j]] = strNLstatusA[i];
                                            }
                                            SD4_Length[j]++;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The collected device list is logged once, after the whole report has been
                    // read.
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + "  Device List = " + strDeviceList + " ; }\r\n";
                    // Replacing the buffer and clearing the status string drop s's references to
                    // the uploaded data before the database phase. Everything needed from here on
                    // is in the decoded arrays.
                    s.historyData = new byte[1];
                    s.strNLstatus = "";
                    // 把Ixvelia資料寫入DB
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " start write to SQL }\r\n";
                    // One connection serves every write below. When connectionDatabase returns
                    // false, all writes are skipped and code 0x0001 is logged; closeDatabase is
                    // reached on both paths.
                    DatabaseOperationClass dataBaseStub = new DatabaseOperationClass();
                    if (dataBaseStub.connectionDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword))
                    {
                        // Failures inside the writes are logged as EX30 with the MAC. Inserts that
                        // completed before the failure remain, later ones are skipped, and control
                        // still reaches closeDatabase.
                        try
                        {
                            // The controller tables are written only when the report contained
                            // Ixvelia rows.
                            if (blnNLinfo)
                            {
                                int statusIndex;
                                int versionIndex;
                                int enclosureTemperatureIndex;
                                int externalTemperatureIndex;
                                int currentSense1Index;
                                int currentSense2Index;
                                int currentSense3Index;
                                int currentSense4Index;
                                int ADC1Index;
                                int ADC2Index;
                                int externalEventIndex;
                                int control1Index;
                                int control2Index;
                                int systemVersionIndex;
                                int stateBitmapIndex;
                                int secondBitmapIndex;
                                int thirdBitmapIndex;
                                int fourIndex;
                                int fiveIndex;
                                int GroupIndex;
                                int sixIndex;
                                int sevenIndex;

                                // A nonzero result from each existence check leads to creating
                                // that table, so the inserts below go into tables that have just
                                // been checked.
                                if (dataBaseStub.isMicroControlUnitDataTable() != 0)
                                {
                                    dataBaseStub.createMicroControlUnitDataTable();
                                }

                                if (dataBaseStub.isMCU_StateTable() != 0)
                                {
                                    dataBaseStub.createMCU_StateTable();
                                }

                                // After this increment IxveliaNumber is one past the last stored
                                // row. That value serves as the "field not present" sentinel for
                                // every index below, and the scan runs over rows 1 to
                                // IxveliaNumber-1. For example, three Ixvelia rows are stored at
                                // Para[1..3], IxveliaNumber becomes 4, and a field that is not
                                // found keeps index 4.
                                IxveliaNumber++;
                                statusIndex = IxveliaNumber;
                                versionIndex = IxveliaNumber;
                                enclosureTemperatureIndex = IxveliaNumber;
                                externalTemperatureIndex = IxveliaNumber;
                                currentSense1Index = IxveliaNumber;
                                currentSense2Index = IxveliaNumber;
                                currentSense3Index = IxveliaNumber;
                                currentSense4Index = IxveliaNumber;
                                ADC1Index = IxveliaNumber;
                                ADC2Index = IxveliaNumber;
                                externalEventIndex = IxveliaNumber;
                                control1Index = IxveliaNumber;
                                control2Index = IxveliaNumber;
                                systemVersionIndex = IxveliaNumber;
                                stateBitmapIndex = IxveliaNumber;
                                secondBitmapIndex = IxveliaNumber;
                                thirdBitmapIndex = IxveliaNumber;
                                fourIndex = IxveliaNumber;
                                fiveIndex = IxveliaNumber;
                                GroupIndex = IxveliaNumber;
                                sixIndex = IxveliaNumber;
                                sevenIndex = IxveliaNumber;

                                // Labels are read from column 1 of each Ixvelia row. They match
                                // either by a lower-cased keyword or by a numeric code such as
                                // "01-" anywhere in the label. The first matching test claims the
                                // row, and a later row matching the same field replaces the
                                // earlier index.
                                for (int i = 1; i < IxveliaNumber; i++)
                                {
                                    if ((NL_Data[1].Para[i].ToLower().Contains("status")) || (NL_Data[1].Para[i].Contains("01-") == true)) { statusIndex = i; }
                                    else if (((NL_Data[1].Para[i].ToLower().Contains("version")) && !(NL_Data[1].Para[i].ToLower().Contains("system version"))) || (NL_Data[1].Para[i].Contains("02-") == true)) { versionIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("enclosure")) || (NL_Data[1].Para[i].Contains("03-") == true)) { enclosureTemperatureIndex = i; }
                                    else if (((NL_Data[1].Para[i].ToLower().Contains("external")) && !(NL_Data[1].Para[i].ToLower().Contains("event"))) || (NL_Data[1].Para[i].Contains("04-") == true)) { externalTemperatureIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("sense 1")) || (NL_Data[1].Para[i].ToLower().Contains("sense1")) || (NL_Data[1].Para[i].Contains("05-") == true)) { currentSense1Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("sense 2")) || (NL_Data[1].Para[i].ToLower().Contains("sense2")) || (NL_Data[1].Para[i].Contains("06-") == true)) { currentSense2Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("sense 3")) || (NL_Data[1].Para[i].ToLower().Contains("sense3")) || (NL_Data[1].Para[i].Contains("16-") == true)) { currentSense3Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("sense 4")) || (NL_Data[1].Para[i].ToLower().Contains("sense4")) || (NL_Data[1].Para[i].Contains("17-") == true)) { currentSense4Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("adc1")) || (NL_Data[1].Para[i].Contains("07-") == true)) { ADC1Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("adc2")) || (NL_Data[1].Para[i].Contains("08-") == true)) { ADC2Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("event")) || (NL_Data[1].Para[i].Contains("10-") == true)) { externalEventIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("cntrl1")) || (NL_Data[1].Para[i].Contains("12-") == true)) { control1Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("cntrl2")) || (NL_Data[1].Para[i].Contains("13-") == true)) { control2Index = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("system version")) || (NL_Data[1].Para[i].Contains("14-") == true)) { systemVersionIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("state bitmap")) || (NL_Data[1].Para[i].Contains("15-") == true)) { stateBitmapIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("second bitmap")) || (NL_Data[1].Para[i].Contains("18-") == true)) { secondBitmapIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("third bitmap")) || (NL_Data[1].Para[i].Contains("19-") == true)) { thirdBitmapIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("four bitmap")) || (NL_Data[1].Para[i].Contains("20-") == true)) { fourIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("five bitmap")) || (NL_Data[1].Para[i].Contains("21-") == true)) { fiveIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("groupname")) || (NL_Data[1].Para[i].Contains("22-") == true)) { GroupIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("six bitmap")) || (NL_Data[1].Para[i].Contains("23-") == true)) { sixIndex = i; }
                                    else if ((NL_Data[1].Para[i].ToLower().Contains("seven bitmap")) || (NL_Data[1].Para[i].Contains("24-") == true)) { sevenIndex = i; }
                                }

                                // The name row stores the display label of each field for this
                                // MAC, derived from the same column-1 labels the search loop
                                // matched.
                                MicroControlUnitNameClass microControlUnitNameStub = new MicroControlUnitNameClass();
                                microControlUnitNameStub.MAC_Address = strMAC;
                                // When a label starts with its code, the name is everything after
                                // the first dash. For example, "01-Status-A" splits into "01",
                                // "Status" and "A", giving "Status-A". A label found by keyword
                                // alone is taken whole, and a missing field gets a fixed English
                                // default. Each name block below follows this pattern.
                                if (statusIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[statusIndex].Split('-');
                                    if (strTemp[0].Contains("01"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                // The pieces are appended to the property's current
                                                // value, with dashes put back between them, so inner
                                                // dashes of the name survive the split.
                                                microControlUnitNameStub.StatusName += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.StatusName += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.StatusName = NL_Data[1].Para[statusIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.StatusName = "Status"; }

                                // Version takes its code-02 label. A label "Version" found by
                                // keyword has no dash, so it splits into one piece without "02"
                                // and is stored whole.
                                if (versionIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[versionIndex].Split('-');
                                    if (strTemp[0].Contains("02"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.VersionName += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.VersionName += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.VersionName = NL_Data[1].Para[versionIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.VersionName = "Version"; }

                                // A label found only by the word "enclosure", such as "Enclosure
                                // Temp", has no "03" in its first dash piece and is stored
                                // unchanged.
                                if (enclosureTemperatureIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[enclosureTemperatureIndex].Split('-');
                                    if (strTemp[0].Contains("03"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.EnclosureTemperatureName += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.EnclosureTemperatureName += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.EnclosureTemperatureName = NL_Data[1].Para[enclosureTemperatureIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.EnclosureTemperatureName = "Enclosure Temperature (Deg.C)"; }

                                // External temperature looks for code 04. An external-event label
                                // never reaches this block, because the search loop routed it
                                // elsewhere.
                                if (externalTemperatureIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[externalTemperatureIndex].Split('-');
                                    if (strTemp[0].Contains("04"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.ExternalTemperatureName += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.ExternalTemperatureName += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.ExternalTemperatureName = NL_Data[1].Para[externalTemperatureIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.ExternalTemperatureName = "External Temperature (Deg.C)"; }

                                // Current sense 1 looks for code 05. A label of just "05-" yields
                                // an empty name, since the only piece after the dash is empty.
                                if (currentSense1Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[currentSense1Index].Split('-');
                                    if (strTemp[0].Contains("05"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.CurrentSensor1Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.CurrentSensor1Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.CurrentSensor1Name = NL_Data[1].Para[currentSense1Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.CurrentSensor1Name = "Current Sense 1 (Amps)"; }

                                if (currentSense2Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[currentSense2Index].Split('-');
                                    if (strTemp[0].Contains("06"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.CurrentSensor2Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.CurrentSensor2Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.CurrentSensor2Name = NL_Data[1].Para[currentSense2Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.CurrentSensor2Name = "Current Sense 2 (Amps)"; }

                                // Current sense 3 looks for code 16, the same code the search loop
                                // used for it.
                                if (currentSense3Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[currentSense3Index].Split('-');
                                    if (strTemp[0].Contains("16"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.CurrentSensor3Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.CurrentSensor3Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.CurrentSensor3Name = NL_Data[1].Para[currentSense3Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.CurrentSensor3Name = "Current Sense 3 (Amps)"; }

                                // Current sense 4 looks for code 17, which matches its search
                                // code.
                                if (currentSense4Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[currentSense4Index].Split('-');
                                    if (strTemp[0].Contains("17"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.CurrentSensor4Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.CurrentSensor4Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.CurrentSensor4Name = NL_Data[1].Para[currentSense4Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.CurrentSensor4Name = "Current Sense 4 (Amps)"; }

                                if (ADC1Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[ADC1Index].Split('-');
                                    if (strTemp[0].Contains("07"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.ADC1Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.ADC1Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.ADC1Name = NL_Data[1].Para[ADC1Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.ADC1Name = "ADC1 Reading (Volts)"; }

                                if (ADC2Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[ADC2Index].Split('-');
                                    if (strTemp[0].Contains("08"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.ADC2Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.ADC2Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.ADC2Name = NL_Data[1].Para[ADC2Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.ADC2Name = "ADC2 Reading (Volts)"; }

                                // The external event name looks for code 10.
                                if (externalEventIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[externalEventIndex].Split('-');
                                    if (strTemp[0].Contains("10"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.ExternalEventName += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.ExternalEventName += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.ExternalEventName = NL_Data[1].Para[externalEventIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.ExternalEventName = "External Event"; }

                                // The two control names look for codes 12 and 13.
                                if (control1Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[control1Index].Split('-');
                                    if (strTemp[0].Contains("12"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.Control1Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.Control1Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.Control1Name = NL_Data[1].Para[control1Index];
                                    }
                                }
                                else
                                { microControlUnitNameStub.Control1Name = "CNTRL1"; }

                                if (control2Index != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[control2Index].Split('-');
                                    if (strTemp[0].Contains("13"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.Control2Name += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.Control2Name += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.Control2Name = NL_Data[1].Para[control2Index];
                                    }

                                }
                                else
                                { microControlUnitNameStub.Control2Name = "CNTRL2"; }

                                // The system version name looks for code 14. The same index is
                                // used below to fill both the controller row and the state row.
                                if (systemVersionIndex != IxveliaNumber)
                                {
                                    String[] strTemp = NL_Data[1].Para[systemVersionIndex].Split('-');
                                    if (strTemp[0].Contains("14"))
                                    {
                                        for (int j = 1; j < strTemp.Length; j++)
                                        {
                                            if (j == strTemp.Length - 1)
                                            {
                                                microControlUnitNameStub.SystemVersion += strTemp[j];
                                            }
                                            else
                                            {
                                                microControlUnitNameStub.SystemVersion += strTemp[j] + "-";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        microControlUnitNameStub.SystemVersion = NL_Data[1].Para[systemVersionIndex];
                                    }
                                }
                                else
                                { microControlUnitNameStub.SystemVersion = "System Version"; }

                                // The name table is checked and created here, after the names are
                                // built, not together with the data tables above.
                                if (dataBaseStub.isMicroControlUnitNameDataTable() != 0)
                                {
                                    dataBaseStub.createMicroControlUnitNameDataTable();
                                }

                                // A nonzero result from the insert leads to
                                // modifyMicroControlUnitNameData for strMAC, so a repeat upload
                                // updates the stored names instead of adding a second row.
                                if (dataBaseStub.addMicroControlUnitNameData(microControlUnitNameStub) != 0)
                                {
                                    dataBaseStub.modifyMicroControlUnitNameData(strMAC, microControlUnitNameStub);
                                }

                                // These two stubs are reused for every timestamp. Every field is
                                // reset before filling, so a value from one column does not carry
                                // into a later column where that field is absent.
                                MicroControlUnitClass microControlUnitStub = new MicroControlUnitClass();
                                MCU_StateClass mcu_stateStub = new MCU_StateClass();

                                // The array is prefilled with 1024 objects and passed by ref. The
                                // count that the query returns bounds the duplicate search.
                                MicroControlUnitClass[] microControlUnitStubA = new MicroControlUnitClass[1024];
                                int microControlUnitStubNumber = 0;
                                bool recordExist = false;
                                for (int i = 0; i < 1024; i++)
                                {
                                    microControlUnitStubA[i] = new MicroControlUnitClass();
                                }

                                // The stored rows are queried once, before the loop. Two columns
                                // of one report with the same timestamp are therefore both
                                // inserted, because neither is in the query result.
                                microControlUnitStubNumber = dataBaseStub.queryMicroControlUnitData(strMAC, ref microControlUnitStubA);

                                // There is one candidate row per timestamp column. Report column j
                                // is NL_Data[j], and each field's value is that column's entry at
                                // the field's row index.
                                for (int j = 2; j < length; j++)
                                {
                                    microControlUnitStub.MAC_Address = strMAC;
                                    microControlUnitStub.DateTime = NL_DateTime[j];
                                    mcu_stateStub.MAC_Address = strMAC;
                                    mcu_stateStub.DateTime = NL_DateTime[j];
                                    recordExist = false;
                                    // This is a linear duplicate check against the timestamps
                                    // already stored for this MAC. For example, with the times of
                                    // columns 2 and 3 already stored and length 5, only column 4
                                    // is inserted.
                                    for (int k = 0; k < microControlUnitStubNumber; k++)
                                    {
                                        if (microControlUnitStub.DateTime == microControlUnitStubA[k].DateTime)
                                        {
                                            recordExist = true;
                                            break;
                                        }
                                    }
                                    if (recordExist == false)
                                    {
                                        microControlUnitStub.Status = "";
                                        microControlUnitStub.Version = "";
                                        microControlUnitStub.EnclosureTemperature = "";
                                        microControlUnitStub.ExternalTemperature = "";
                                        microControlUnitStub.CurrentSense1 = "";
                                        microControlUnitStub.CurrentSense2 = "";
                                        microControlUnitStub.CurrentSense3 = "";
                                        microControlUnitStub.CurrentSense4 = "";
                                        microControlUnitStub.ADC1Reading = "";
                                        microControlUnitStub.ADC2Reading = "";
                                        microControlUnitStub.ExternalEvent = "";
                                        microControlUnitStub.Control1 = "";
                                        microControlUnitStub.Control2 = "";
                                        microControlUnitStub.SystemVersion = "";
                                        microControlUnitStub.GroupName = "";

                                        mcu_stateStub.Version = "";
                                        mcu_stateStub.State[0] = "";
                                        mcu_stateStub.State[1] = "";
                                        mcu_stateStub.State[2] = "";

                                        if (statusIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.Status = NL_Data[j].Para[statusIndex].Trim();
                                        }

                                        // A state bitmap row, when present, replaces the status
                                        // value. The further bitmaps are appended with no
                                        // separator, each one only if all earlier ones exist. For
                                        // example, state "0A" and second "1F" with no third give
                                        // "0A1F", and a fourth bitmap is then ignored even if
                                        // present.
                                        if (stateBitmapIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.Status = NL_Data[j].Para[stateBitmapIndex].Trim();
                                            if (secondBitmapIndex != IxveliaNumber)
                                            {
                                                microControlUnitStub.Status += NL_Data[j].Para[secondBitmapIndex].Trim();
                                                if (thirdBitmapIndex != IxveliaNumber)
                                                {
                                                    microControlUnitStub.Status += NL_Data[j].Para[thirdBitmapIndex].Trim();
                                                    if (fourIndex != IxveliaNumber)
                                                    {
                                                        microControlUnitStub.Status += NL_Data[j].Para[fourIndex].Trim();
                                                        if (fiveIndex != IxveliaNumber)
                                                        {
                                                            microControlUnitStub.Status += NL_Data[j].Para[fiveIndex].Trim();
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Each field below takes the value at its found row index,
                                        // and it stays "" when the field was not found.
                                        if (versionIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.Version = NL_Data[j].Para[versionIndex].Trim();
                                        }

                                        if (enclosureTemperatureIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.EnclosureTemperature = NL_Data[j].Para[enclosureTemperatureIndex].Trim();
                                        }

                                        if (externalTemperatureIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.ExternalTemperature = NL_Data[j].Para[externalTemperatureIndex].Trim();
                                        }

                                        if (currentSense1Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.CurrentSense1 = NL_Data[j].Para[currentSense1Index].Trim();
                                        }

                                        if (currentSense2Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.CurrentSense2 = NL_Data[j].Para[currentSense2Index].Trim();
                                        }

                                        if (currentSense3Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.CurrentSense3 = NL_Data[j].Para[currentSense3Index].Trim();
                                        }

                                        if (currentSense4Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.CurrentSense4 = NL_Data[j].Para[currentSense4Index].Trim();
                                        }

                                        if (ADC1Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.ADC1Reading = NL_Data[j].Para[ADC1Index].Trim();
                                        }

                                        if (ADC2Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.ADC2Reading = NL_Data[j].Para[ADC2Index].Trim();
                                        }

                                        if (externalEventIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.ExternalEvent = NL_Data[j].Para[externalEventIndex].Trim();
                                        }

                                        if (control1Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.Control1 = NL_Data[j].Para[control1Index].Trim();
                                        }

                                        if (control2Index != IxveliaNumber)
                                        {
                                            microControlUnitStub.Control2 = NL_Data[j].Para[control2Index].Trim();
                                        }

                                        if (systemVersionIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.SystemVersion = NL_Data[j].Para[systemVersionIndex].Trim();
                                        }

                                        // The group name goes only to the controller row.
                                        if (GroupIndex != IxveliaNumber)
                                        {
                                            microControlUnitStub.GroupName = NL_Data[j].Para[GroupIndex].Trim();
                                        }

                                        // The system version is written to both the controller row
                                        // and the state row.
                                        if (systemVersionIndex != IxveliaNumber)
                                        {
                                            mcu_stateStub.Version = NL_Data[j].Para[systemVersionIndex].Trim();
                                        }

                                        // The six and seven bitmaps go only to the state row, as
                                        // State[0] and State[1].
                                        if (sixIndex != IxveliaNumber)
                                        {
                                            mcu_stateStub.State[0] = NL_Data[j].Para[sixIndex].Trim();
                                        }

                                        if (sevenIndex != IxveliaNumber)
                                        {
                                            mcu_stateStub.State[1] = NL_Data[j].Para[sevenIndex].Trim();
                                        }

                                        // Both inserts for a column carry the same MAC and
                                        // timestamp, so the two tables gain matching entries for
                                        // every new timestamp.
                                        dataBaseStub.addMicroControlUnitData(microControlUnitStub);
                                        dataBaseStub.addMCU_State(mcu_stateStub);
                                    }
                                }

                            }

                            // A trigger value produces one event row stamped with the processing
                            // time, not with a report timestamp. An owner or site ID without a
                            // trigger is not stored.
                            if (strNLtrigger.Length > 0)
                            {
                                if (dataBaseStub.isDeviceEventTable() != 0)
                                {
                                    dataBaseStub.createDeviceEventTable();
                                }

                                DeviceEventClass deviceEventStub = new DeviceEventClass();
                                deviceEventStub.MAC_Address = strMAC;
                                deviceEventStub.DateTime = DateTime.Now;
                                deviceEventStub.SiteID = strSiteID;
                                deviceEventStub.Event[0] = strNLtrigger;
                                deviceEventStub.Event[1] = "";
                                deviceEventStub.Event[2] = strNLowner;

                                dataBaseStub.addDeviceEvent(deviceEventStub);
                                strNLtrigger = "";
                                strNLowner = "";
                            }
                            // Each unit number is handled for all four kinds in turn. The table
                            // number j+1 matches the label number, so unit FP3 uses table 3.
                            for (int j = 0; j < 24; j++)
                            {
                                if (blnFP[j])
                                {
                                    if (dataBaseStub.isFPxDataTable(j + 1) != 0)
                                    {
                                        dataBaseStub.createFPxDataTable(j + 1);
                                    }

                                    // FP_Length[j] serves as the not-found sentinel, because the
                                    // row indexes run from 0 to FP_Length[j]-1.
                                    int ModelNumberIndex = FP_Length[j];
                                    int VersionIndex = FP_Length[j];
                                    int SystemFaultStatusIndex = FP_Length[j];
                                    int SystemFaultDetailIndex = FP_Length[j];
                                    int ACFaultStatusIndex = FP_Length[j];
                                    int FAIStatusIndex = FP_Length[j];
                                    int OutputLatchingOnFAIIndex = FP_Length[j];
                                    int OutputVoltageIndex = FP_Length[j];
                                    int OutputCurrentIndex = FP_Length[j];
                                    int InputAC_VoltageIndex = FP_Length[j];
                                    int BatteryVoltageIndex = FP_Length[j];
                                    int BatteryChargeCurrentIndex = FP_Length[j];
                                    int TotalPowerUpTimeIndex = FP_Length[j];
                                    int BatteryInstallTimeIndex = FP_Length[j];
                                    int AC_FaultTotalIndex = FP_Length[j];
                                    int SystemFaultTotalIndex = FP_Length[j];
                                    int BatteryElectricQuantityIndex = FP_Length[j];
                                    int RequiredActualStandbyIndex = FP_Length[j];
                                    int BatteryRuntimeTestTotalIndex = FP_Length[j];
                                    int BatteryRuntimeTestFailedTotalIndex = FP_Length[j];
                                    int RequiredBatteryRuntimeIndex = FP_Length[j];

                                    // FP labels are matched case-sensitively, unlike the
                                    // controller block, and branch order decides overlaps. For
                                    // example, a label containing "Version" goes to VersionIndex
                                    // unless it also contains "Model number", which is tested
                                    // first.
                                    for (int i = 0; i < FP_Length[j]; i++)
                                    {
                                        if (FP_Data[j, 1].Para[i].Contains("Model number"))
                                        {
                                            ModelNumberIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Version"))
                                        {
                                            VersionIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("System fault status"))
                                        {
                                            SystemFaultStatusIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("System fault detail"))
                                        {
                                            SystemFaultDetailIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("AC fault status"))
                                        {
                                            ACFaultStatusIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("FAI status"))
                                        {
                                            FAIStatusIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Output latching on FAI"))
                                        {
                                            OutputLatchingOnFAIIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Output voltage(Volts)"))
                                        {
                                            OutputVoltageIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Output Current(Amps)"))
                                        {
                                            OutputCurrentIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Input AC Voltage(Volts)"))
                                        {
                                            InputAC_VoltageIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery voltage(Volts)"))
                                        {
                                            BatteryVoltageIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery charger current(Amps)"))
                                        {
                                            BatteryChargeCurrentIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Total power-up time(Hours)"))
                                        {
                                            TotalPowerUpTimeIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery installed time(Hours)"))
                                        {
                                            BatteryInstallTimeIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("# of AC faults detected"))
                                        {
                                            AC_FaultTotalIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("# of system faults detected"))
                                        {
                                            SystemFaultTotalIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery State of charge"))
                                        {
                                            BatteryElectricQuantityIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Actual Standby"))
                                        {
                                            // Because this test comes before "Required Standby", a
                                            // label containing both phrases is taken as the
                                            // actual-standby field.
                                            RequiredActualStandbyIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery Runtime Test Total"))
                                        {
                                            BatteryRuntimeTestTotalIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Battery Runtime Test Failed Total"))
                                        {
                                            BatteryRuntimeTestFailedTotalIndex = i;
                                        }
                                        else if (FP_Data[j, 1].Para[i].Contains("Required Standby"))
                                        {
                                            RequiredBatteryRuntimeIndex = i;
                                        }
                                    }

                                    FPxClass FPxStub = new FPxClass();
                                    FPxClass[] FPxStubA = new FPxClass[1024];
                                    int FPxStubNumber = 0;
                                    bool recordExist = false;

                                    for (int i = 0; i < 1024; i++)
                                    {
                                        FPxStubA[i] = new FPxClass();
                                    }
                                    // queryFPxData returns how many FP rows are stored for this
                                    // unit and MAC, and that count bounds the duplicate search
                                    // below.
                                    FPxStubNumber = dataBaseStub.queryFPxData(j + 1, strMAC, ref FPxStubA);
                                    // The values for timestamp column i sit at FP_Data[j, i], at
                                    // each field's row index. A unit row with fewer columns than
                                    // the timestamp row leaves the missing cells at "", and they
                                    // are stored as empty values.
                                    for (int i = 2; i < length; i++)
                                    {
                                        FPxStub.MAC_Address = strMAC;
                                        FPxStub.DateTime = NL_DateTime[i];

                                        recordExist = false;
                                        for (int k = 0; k < FPxStubNumber; k++)
                                        {
                                            if (FPxStub.DateTime == FPxStubA[k].DateTime)
                                            {
                                                recordExist = true;
                                                break;
                                            }
                                        }
                                        if (recordExist == false)
                                        {
                                            // The fields are reset for every new timestamp because
                                            // FPxStub is reused across columns.
                                            FPxStub.ModelNumber = "";
                                            FPxStub.Version = "";
                                            FPxStub.SystemFaultStatus = "";
                                            FPxStub.SystemFaultDetail = "";
                                            FPxStub.ACFaultStatus = "";
                                            FPxStub.FAIStatus = "";
                                            FPxStub.OutputLatchingOnFAI = "";
                                            FPxStub.OutputVoltage = "";
                                            FPxStub.OutputCurrent = "";
                                            FPxStub.InputAC_Voltage = "";
                                            FPxStub.BatteryVoltage = "";
                                            FPxStub.BatteryChargeCurrent = "";
                                            FPxStub.TotalPowerUpTime = "";
                                            FPxStub.BatteryInstallTime = "";
                                            FPxStub.AC_FaultTotal = "";
                                            FPxStub.SystemFaultTotal = "";
                                            FPxStub.BatteryElectricQuantity = "";
                                            FPxStub.RequiredActualStandby = "";
                                            FPxStub.BatteryRuntimeTestTotal = "";
                                            FPxStub.BatteryRuntimeTestFailedTotal = "";
                                            FPxStub.RequiredBatteryRuntime = "";

                                            if (ModelNumberIndex != FP_Length[j])
                                            {
                                                FPxStub.ModelNumber = FP_Data[j, i].Para[ModelNumberIndex].Trim();
                                            }

                                            if (VersionIndex != FP_Length[j])
                                            {
                                                FPxStub.Version = FP_Data[j, i].Para[VersionIndex].Trim();
                                            }

                                            if (SystemFaultStatusIndex != FP_Length[j])
                                            {
                                                FPxStub.SystemFaultStatus = FP_Data[j, i].Para[SystemFaultStatusIndex].Trim();
                                            }

                                            if (SystemFaultDetailIndex != FP_Length[j])
                                            {
                                                FPxStub.SystemFaultDetail = FP_Data[j, i].Para[SystemFaultDetailIndex].Trim();
                                            }

                                            if (ACFaultStatusIndex != FP_Length[j])
                                            {
                                                FPxStub.ACFaultStatus = FP_Data[j, i].Para[ACFaultStatusIndex].Trim();
                                            }

                                            if (FAIStatusIndex != FP_Length[j])
                                            {
                                                FPxStub.FAIStatus = FP_Data[j, i].Para[FAIStatusIndex].Trim();
                                            }

                                            if (OutputLatchingOnFAIIndex != FP_Length[j])
                                            {
                                                FPxStub.OutputLatchingOnFAI = FP_Data[j, i].Para[OutputLatchingOnFAIIndex].Trim();
                                            }

                                            if (OutputVoltageIndex != FP_Length[j])
                                            {
                                                FPxStub.OutputVoltage = FP_Data[j, i].Para[OutputVoltageIndex].Trim();
                                            }

                                            if (OutputCurrentIndex != FP_Length[j])
                                            {
                                                FPxStub.OutputCurrent = FP_Data[j, i].Para[OutputCurrentIndex].Trim();
                                            }

                                            if (InputAC_VoltageIndex != FP_Length[j])
                                            {
                                                FPxStub.InputAC_Voltage = FP_Data[j, i].Para[InputAC_VoltageIndex].Trim();
                                            }

                                            if (BatteryVoltageIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryVoltage = FP_Data[j, i].Para[BatteryVoltageIndex].Trim();
                                            }

                                            if (BatteryChargeCurrentIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryChargeCurrent = FP_Data[j, i].Para[BatteryChargeCurrentIndex].Trim();
                                            }

                                            if (TotalPowerUpTimeIndex != FP_Length[j])
                                            {
                                                FPxStub.TotalPowerUpTime = FP_Data[j, i].Para[TotalPowerUpTimeIndex].Trim();
                                            }

                                            if (BatteryInstallTimeIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryInstallTime = FP_Data[j, i].Para[BatteryInstallTimeIndex].Trim();
                                            }

                                            if (AC_FaultTotalIndex != FP_Length[j])
                                            {
                                                FPxStub.AC_FaultTotal = FP_Data[j, i].Para[AC_FaultTotalIndex].Trim();
                                            }

                                            if (SystemFaultTotalIndex != FP_Length[j])
                                            {
                                                FPxStub.SystemFaultTotal = FP_Data[j, i].Para[SystemFaultTotalIndex].Trim();
                                            }

                                            if (BatteryElectricQuantityIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryElectricQuantity = FP_Data[j, i].Para[BatteryElectricQuantityIndex].Trim();
                                            }

                                            if (RequiredActualStandbyIndex != FP_Length[j])
                                            {
                                                FPxStub.RequiredActualStandby = FP_Data[j, i].Para[RequiredActualStandbyIndex].Trim();
                                            }

                                            if (BatteryRuntimeTestTotalIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryRuntimeTestTotal = FP_Data[j, i].Para[BatteryRuntimeTestTotalIndex].Trim();
                                            }

                                            if (BatteryRuntimeTestFailedTotalIndex != FP_Length[j])
                                            {
                                                FPxStub.BatteryRuntimeTestFailedTotal = FP_Data[j, i].Para[BatteryRuntimeTestFailedTotalIndex].Trim();
                                            }

                                            if (RequiredBatteryRuntimeIndex != FP_Length[j])
                                            {
                                                FPxStub.RequiredBatteryRuntime = FP_Data[j, i].Para[RequiredBatteryRuntimeIndex].Trim();
                                            }

                                            // The unit number is passed, not j, so the table
                                            // number matches the FP label.
                                            dataBaseStub.addFPxData(j + 1, FPxStub);
                                        }
                                    }
                                }

                                if (blnM8[j])
                                {
                                    if (dataBaseStub.isM8TablexDataTable(j + 1) != 0)
                                    {
                                        dataBaseStub.createM8TablexDataTable(j + 1);
                                    }

                                    M8TablexClass M8Stub = new M8TablexClass();
                                    M8TablexClass[] M8StubA = new M8TablexClass[1024];
                                    int M8StubNumber = 0;
                                    bool recordExist = false;
                                    for (int i = 0; i < 1024; i++)
                                    {
                                        M8StubA[i] = new M8TablexClass();
                                    }
                                    // This is the same stored-timestamp lookup as for FP, done
                                    // once per M8 unit before its column loop.
                                    M8StubNumber = dataBaseStub.queryM8TablexData(j + 1, strMAC, ref M8StubA);
                                    for (int i = 2; i < length; i++)
                                    {
                                        M8Stub.MAC_Address = strMAC;
                                        M8Stub.DateTime = NL_DateTime[i];

                                        recordExist = false;
                                        for (int k = 0; k < M8StubNumber; k++)
                                        {
                                            if (M8Stub.DateTime == M8StubA[k].DateTime)
                                            {
                                                recordExist = true;
                                                break;
                                            }
                                        }

                                        if (recordExist == false)
                                        {
                                            // The version comes from the exact "M8-n" row for this
                                            // column. It is not trimmed, unlike the zone values.
                                            M8Stub.Version = M8_Data[j, i].Ver;
                                            // Zone rows are taken in groups of eight, and integer
                                            // division drops a partial group. For example, 17 zone
                                            // rows give two zones from rows 0 to 15, and row 16 is
                                            // ignored.
                                            for (int k = 0; k < (M8_Length[j]) / 8; k++)
                                            {
                                                M8Stub.ZoneDescription[k] = "";
                                                M8Stub.Voltage[k] = "";
                                                M8Stub.Current[k] = "";
                                                M8Stub.PowerReady[k] = "";
                                                M8Stub.Power[k] = "";
                                                M8Stub.ControlInput[k] = "";
                                                M8Stub.FAI_State[k] = "";
                                                M8Stub.ZoneStatus[k] = "";

                                                // Within a group, each row's column-1 label picks
                                                // the field, so the eight rows may come in any
                                                // order; only the group boundaries are fixed by
                                                // position.
                                                for (int l = 0; l < 8; l++)
                                                {
                                                    if (M8_Data[j, 1].Para[l + k * 8].Contains("ZoneDescription"))
                                                    {
                                                        M8Stub.ZoneDescription[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("Voltage(V)"))
                                                    {
                                                        M8Stub.Voltage[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("Current(A)"))
                                                    {
                                                        M8Stub.Current[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("Power"))
                                                    {
                                                        if (M8_Data[j, 1].Para[l + k * 8].Contains("PowerReady"))
                                                        {
                                                            M8Stub.PowerReady[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                        }
                                                        else
                                                        {
                                                            M8Stub.Power[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                        }
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("ControlInput"))
                                                    {
                                                        M8Stub.ControlInput[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("FAIState"))
                                                    {
                                                        M8Stub.FAI_State[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                    else if (M8_Data[j, 1].Para[l + k * 8].Contains("ZoneStatus"))
                                                    {
                                                        M8Stub.ZoneStatus[k] = M8_Data[j, i].Para[l + k * 8].Trim();
                                                    }
                                                }
                                            }

                                            dataBaseStub.addM8TablexData(j + 1, M8Stub);
                                        }
                                    }
                                }

                                if (blnSD16[j])
                                {
                                    if (dataBaseStub.isSD16TablexDataTable(j + 1) != 0)
                                    {
                                        dataBaseStub.createSD16TablexDataTable(j + 1);
                                    }

                                    SD16TablexClass SD16Stub = new SD16TablexClass();
                                    SD16TablexClass[] SD16StubA = new SD16TablexClass[1024];
                                    int SD16StubNumber = 0;
                                    bool recordExist = false;

                                    for (int i = 0; i < 1024; i++)
                                    {
                                        SD16StubA[i] = new SD16TablexClass();
                                    }
                                    // The stored SD16 rows for this unit and MAC are fetched once,
                                    // and their count bounds the duplicate search.
                                    SD16StubNumber = dataBaseStub.querySD16TablexData(j + 1, strMAC, ref SD16StubA);
                                    for (int i = 2; i < length; i++)
                                    {
                                        SD16Stub.MAC_Address = strMAC;
                                        SD16Stub.DateTime = NL_DateTime[i];

                                        recordExist = false;
                                        for (int k = 0; k < SD16StubNumber; k++)
                                        {
                                            if (SD16Stub.DateTime == SD16StubA[k].DateTime)
                                            {
                                                recordExist = true;
                                                break;
                                            }
                                        }

                                        if (recordExist == false)
                                        {
                                            // State is reset with the other fields; no branch
                                            // below assigns it, so it is written as "".
                                            SD16Stub.Version = "";
                                            SD16Stub.Temperature = "";
                                            SD16Stub.Humidity = "";
                                            SD16Stub.Event[0] = "";
                                            SD16Stub.Event[1] = "";
                                            SD16Stub.State = "";
                                            // Summary rows are matched by their column-1 label in
                                            // Info. Humidity is tested before Temperature, so a
                                            // label containing both counts as humidity.
                                            for (int k = 0; k < (SD16_InfoLength[j]); k++)
                                            {
                                                if (SD16_Data[j, 1].Info[k].Contains("Version"))
                                                {
                                                    SD16Stub.Version = SD16_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD16_Data[j, 1].Info[k].Contains("Humidity"))
                                                {
                                                    SD16Stub.Humidity = SD16_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD16_Data[j, 1].Info[k].Contains("Temperature"))
                                                {
                                                    SD16Stub.Temperature = SD16_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD16_Data[j, 1].Info[k].Contains("Event1"))
                                                {
                                                    SD16Stub.Event[0] = SD16_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD16_Data[j, 1].Info[k].Contains("Event2"))
                                                {
                                                    SD16Stub.Event[1] = SD16_Data[j, i].Info[k].Trim();
                                                }
                                            }


                                            // Each zone has six rows, with no PowerReady or
                                            // ControlInput fields. For example, 13 zone rows give
                                            // two zones from rows 0 to 11, and row 12 is ignored.
                                            for (int k = 0; k < (SD16_Length[j]) / 6; k++)
                                            {
                                                SD16Stub.ZoneDescription[k] = "";
                                                SD16Stub.Voltage[k] = "";
                                                SD16Stub.Current[k] = "";
                                                SD16Stub.Power[k] = "";
                                                SD16Stub.FAI_State[k] = "";
                                                SD16Stub.ZoneStatus[k] = "";

                                                for (int l = 0; l < 6; l++)
                                                {
                                                    if (SD16_Data[j, 1].Para[l + k * 6].Contains("ZoneDescription"))
                                                    {
                                                        SD16Stub.ZoneDescription[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD16_Data[j, 1].Para[l + k * 6].Contains("Voltage(V)"))
                                                    {
                                                        SD16Stub.Voltage[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD16_Data[j, 1].Para[l + k * 6].Contains("Current(A)"))
                                                    {
                                                        SD16Stub.Current[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD16_Data[j, 1].Para[l + k * 6].Contains("Power"))
                                                    {
                                                        SD16Stub.Power[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD16_Data[j, 1].Para[l + k * 6].Contains("FAIState"))
                                                    {
                                                        SD16Stub.FAI_State[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD16_Data[j, 1].Para[l + k * 6].Contains("ZoneStatus"))
                                                    {
                                                        SD16Stub.ZoneStatus[k] = SD16_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                }
                                            }
                                            dataBaseStub.addSD16TablexData(j + 1, SD16Stub);
                                        }
                                    }
                                }

                                if (blnSD4[j])
                                {
                                    if (dataBaseStub.isSD4TablexDataTable(j + 1) != 0)
                                    {
                                        dataBaseStub.createSD4TablexDataTable(j + 1);
                                    }

                                    SD4TablexClass SD4Stub = new SD4TablexClass();
                                    SD4TablexClass[] SD4StubA = new SD4TablexClass[1024];
                                    int SD4StubNumber = 0; bool recordExist = false;
                                    for (int i = 0; i < 1024; i++)
                                    {
                                        SD4StubA[i] = new SD4TablexClass();
                                    }

                                    // The stored SD4 rows are fetched once per unit, just as for
                                    // the other kinds.
                                    SD4StubNumber = dataBaseStub.querySD4TablexData(j + 1, strMAC, ref SD4StubA);
                                    for (int i = 2; i < length; i++)
                                    {
                                        SD4Stub.MAC_Address = strMAC;
                                        SD4Stub.DateTime = NL_DateTime[i];

                                        recordExist = false;
                                        for (int k = 0; k < SD4StubNumber; k++)
                                        {
                                            if (SD4Stub.DateTime == SD4StubA[k].DateTime)
                                            {
                                                recordExist = true;
                                                break;
                                            }
                                        }

                                        if (recordExist == false)
                                        {
                                            SD4Stub.Version = "";
                                            SD4Stub.Temperature = "";
                                            SD4Stub.Humidity = "";
                                            SD4Stub.Event[0] = "";
                                            SD4Stub.Event[1] = "";
                                            SD4Stub.State = "";
                                            for (int k = 0; k < (SD4_InfoLength[j]); k++)
                                            {
                                                if (SD4_Data[j, 1].Info[k].Contains("Version"))
                                                {
                                                    SD4Stub.Version = SD4_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD4_Data[j, 1].Info[k].Contains("Humidity"))
                                                {
                                                    SD4Stub.Humidity = SD4_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD4_Data[j, 1].Info[k].Contains("Temperature"))
                                                {
                                                    SD4Stub.Temperature = SD4_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD4_Data[j, 1].Info[k].Contains("Event1"))
                                                {
                                                    SD4Stub.Event[0] = SD4_Data[j, i].Info[k].Trim();
                                                }
                                                else if (SD4_Data[j, 1].Info[k].Contains("Event2"))
                                                {
                                                    SD4Stub.Event[1] = SD4_Data[j, i].Info[k].Trim();
                                                }
                                            }

                                            // SD4 stops at four zones whatever the row count. For
                                            // example, 30 zone rows give 30 / 6 = 5, capped at 4,
                                            // so rows 24 to 29 are not written.
                                            for (int k = 0; k < (SD4_Length[j]) / 6 && k < 4; k++)
                                            {
                                                SD4Stub.ZoneDescription[k] = "";
                                                SD4Stub.Voltage[k] = "";
                                                SD4Stub.Current[k] = "";
                                                SD4Stub.Power[k] = "";
                                                SD4Stub.FAI_State[k] = "";
                                                SD4Stub.ZoneStatus[k] = "";

                                                for (int l = 0; l < 6; l++)
                                                {
                                                    if (SD4_Data[j, 1].Para[l + k * 6].Contains("ZoneDescription"))
                                                    {
                                                        SD4Stub.ZoneDescription[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD4_Data[j, 1].Para[l + k * 6].Contains("Voltage(V)"))
                                                    {
                                                        SD4Stub.Voltage[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD4_Data[j, 1].Para[l + k * 6].Contains("Current(A)"))
                                                    {
                                                        SD4Stub.Current[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD4_Data[j, 1].Para[l + k * 6].Contains("Power"))
                                                    {
                                                        SD4Stub.Power[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD4_Data[j, 1].Para[l + k * 6].Contains("FAIState"))
                                                    {
                                                        SD4Stub.FAI_State[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                    else if (SD4_Data[j, 1].Para[l + k * 6].Contains("ZoneStatus"))
                                                    {
                                                        SD4Stub.ZoneStatus[k] = SD4_Data[j, i].Para[l + k * 6].Trim();
                                                    }
                                                }
                                            }
                                            dataBaseStub.addSD4TablexData(j + 1, SD4Stub);
                                        }
                                    }
                                }
                            }

                            // The presence table is written for every report that reaches this
                            // point, even one with no unit rows.
                            if (dataBaseStub.isNL4DeviceQueryTable() != 0)
                            {
                                dataBaseStub.createNL4DeviceQueryTable();
                            }
                            NL4DeviceQueryClass nl4DeviceQueryStub = new NL4DeviceQueryClass();
                            nl4DeviceQueryStub.MAC_Address = strMAC;
                            nl4DeviceQueryStub.DateTime = DateTime.Now;
                            nl4DeviceQueryStub.FP_Status = 0;
                            nl4DeviceQueryStub.M8Status = 0;
                            // ChannelStatus is always 0 from this path.
                            nl4DeviceQueryStub.ChannelStatus = 0;
                            nl4DeviceQueryStub.SD16Status = 0;
                            nl4DeviceQueryStub.SD4Status = 0;
                            // Bit k of each mask is set when unit k+1 of that kind appeared. For
                            // example, FP1 and FP3 present give 1 + 4 = 5. Each bit is added at
                            // most once, so the sum equals a bitwise OR, and 1 << 23 still fits
                            // before the cast.
                            for (int k = 0; k < 24; k++)
                            {
                                if (blnFP[k])
                                {
                                    nl4DeviceQueryStub.FP_Status += (uint)(1 << k);
                                }
                                if (blnM8[k])
                                {
                                    nl4DeviceQueryStub.M8Status += (uint)(1 << k);
                                }
                                if (blnSD16[k])
                                {
                                    nl4DeviceQueryStub.SD16Status += (uint)(1 << k);
                                }
                                if (blnSD4[k])
                                {
                                    nl4DeviceQueryStub.SD4Status += (uint)(1 << k);
                                }
                            }

                            // A nonzero result from the insert leads to modifyNL4DeviceQueryData
                            // for this MAC, so a repeat upload updates the entry instead of adding
                            // another.
                            if (dataBaseStub.addNL4DeviceQueryData(nl4DeviceQueryStub) != 0)
                            {
                                dataBaseStub.modifyNL4DeviceQueryData(nl4DeviceQueryStub.MAC_Address, nl4DeviceQueryStub);
                            }
                        }
                        catch (Exception myException_)
                        {
                            // The EX30 entry carries the MAC and the exception message, and
                            // processing continues to closeDatabase.
                            CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " " + myException_.Message + " EX30; }\r\n";
                        }
                    }
                    else
                    {
                        // 0x0001 is the fixed code logged when the connection fails, and nothing
                        // is written in that case.
                        CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x0001); }\r\n";
                    }

                    // This is reached after either branch above. An exception thrown earlier in
                    // the enclosing try, for example during decoding or the connection attempt,
                    // skips it.
                    dataBaseStub.closeDatabase();
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " end of write SQL  }\r\n";
                }
                catch (Exception myException_)
                {
                    // Ex29 is the only entry that also records the stack trace, which helps locate
                    // failures in the long decode and write sequence.
                    CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + strMAC + " " + myException_.Message + myException_.StackTrace +" Ex29; }\r\n";
                }
            }
            catch (Exception myException_)
            {
                // EX28 catches failures that occur before the inner tries, such as the cast of pj
                // or the header split, and records only the message.
                CalriTro.warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + myException_.Message + " EX28; }\r\n";
            }
        }
    }


}

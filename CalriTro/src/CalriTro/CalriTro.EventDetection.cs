/*
 * Turns changes in device status strings into readable event text, once per poll, for the device
 * slots held in gNLStatus. A first pass opens the database and makes sure its tables exist. For
 * each enabled slot it reads the newest status row, the matching MCU state and one queued device
 * event, and compares each hex string with the value kept from the previous poll, so that only
 * bits that became set land in per-slot byte matrices. The same pass counts the present modules of
 * each device from its query row, and these counts size the layouts of the second pass. The second
 * pass walks the flagged slots and maps every new bit to a message line, filling gEventTitle and
 * gEventBody. The EventState fields of gNLStatus carry the previous values from one call to the
 * next, and warning collects every error line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceProcess;
using System.Text;
using System.Management;
using System.Net.Sockets;
using System.Windows.Forms;

namespace CalriTro
{
    public partial class CalriTro : ServiceBase
    {
        /// <summary>
        /// For every slot with Flag == 1, this compares the latest status, the MCU state and any
        /// queued device event against the values kept in gNLStatus. It records only the bits that
        /// became set, then writes a title and a body per changed device into gEventTitle[i] and
        /// gEventBody[i]. Errors are appended to warning, and the outer catch keeps any exception
        /// from reaching the caller. The shown indexing needs gEventTitle and gEventBody to have at
        /// least 1024 entries, needs gLimitDeviceSum to be at most 1024, and needs every EventState
        /// field to be non-null.
        /// </summary>
        private void Read_ALLEventStatusFromSQL()
        {
            // Everything, including the large allocations and the whole formatting pass, sits
            // inside this try. If building the text for one slot throws, the pass stops at that
            // slot. That slot keeps whatever partial title and body it had reached, and every
            // later slot keeps the empty strings set by the reset loop below.
            try
            {
                // Rows are device slots and columns are decoded bytes, two hex characters per
                // byte. EventStatus1 comes from the latest status row and EventStatus2 from
                // State[0]. EventStatus4 comes from State[1], and EventStatus3 comes from the
                // consumed device event. The number in each name does not follow the number of its
                // source.
                byte[,] EventStatus1 = new byte[1024, 1024];
                // Each matrix is 1024 by 1024 bytes, so the four together take about four
                // megabytes on every call. For EventStatus2 the SD16 sections read at most 24
                // module bytes and then 24 × 16 output bytes, so the highest column they ever
                // touch is 24 + 384 - 1 = 407.
                byte[,] EventStatus2 = new byte[1024, 1024];
                // The reset grid reads EventStatus3 at fixed positions up to module 24, output 16,
                // which is byte 23 × 16 + 15 = 383. An event string therefore needs 768 hex
                // characters to reach the last cell, and a shorter string leaves the remaining
                // cells at 0, so they report nothing.
                byte[,] EventStatus3 = new byte[1024, 1024];
                // For EventStatus4 the SD4 sections read at most 24 module bytes and then 24 × 4
                // output bytes, so the highest column they ever touch is 24 + 96 - 1 = 119.
                byte[,] EventStatus4 = new byte[1024, 1024];
                // This is filled only from a consumed device event, and it is used only in manual
                // reset lines.
                string[] s_userID = new string[1024];
                // A value of 1 marks a slot whose title and body are rebuilt in the second pass.
                // Any change in any of the four sources sets it, even when no new bit results.
                byte[] clearEventFlag = new byte[1024];
                // 0 means no status table. 1 is the MCU table, 2 the POE table and 3 the PDU
                // table.
                byte[] deviceType = new byte[1024];
                // Each value is the number of contiguous present modules taken from one mask, at
                // most 32. It decides how many per-module bytes are decoded, and where later
                // fields sit.
                int[] fpsSum = new int[1024];
                // m8sSum is read by the MCU layout (eight bytes per module, in two groups), by the
                // POE layout (eight bytes per module, in one run) and by the reset grid, where it
                // decides whether the low nibble of a grid byte is reported for a module.
                int[] m8sSum = new int[1024];
                // sd16Sum sizes both SD16 sections and gates the high nibble of the reset grid.
                // Every loop that reads it also stops at 24, so a count of 25 to 32 behaves like
                // 24.
                int[] sd16Sum = new int[1024];
                // sd4Sum is read only by the two SD4 sections, which also stop at 24 modules.
                int[] sd4Sum = new int[1024];
                // channelSum is read only by the POE layout, for up to 32 channels, and by the PDU
                // layout, for up to 8. The MCU layout never reads it, so a channel mask on an MCU
                // device changes no output.
                int[] channelSum = new int[1024];
                // One instance is shared by all devices. State is read only when this device's
                // query returned rows, so values left over from an earlier device are never used.
                MCU_StateClass mcu_state = new MCU_StateClass();
                // i indexes device slots in the reset loop, in the scan and in the formatting
                // loop. Each of those loops sets it at its start, so no value carries from one
                // loop to the next.
                int i;
                // j is used only by the inner part of the reset loop.
                int j;
                // gEventTitle and gEventBody are fields, and the formatting pass appends to them
                // with += and tests the title length. Without this reset, text from the previous
                // poll would pile up and the old title would stay in place. The zeroed per-device
                // arrays are what keep slots that are not polled silent.
                for (i = 0; i < 1024; i++)
                {
                    // With four matrices this inner loop makes 4 × 1024 × 1024 byte stores,
                    // roughly four million, on every call, and all of them happen before any
                    // database work starts.
                    for (j = 0; j < 1024; j++)
                    {
                        EventStatus1[i, j] = 0;
                        EventStatus2[i, j] = 0;
                        EventStatus3[i, j] = 0;
                        EventStatus4[i, j] = 0;
                    }
                    // An empty string rather than null is needed here. The reset grid calls Length
                    // on s_userID for every flagged slot, and only a slot that consumes an event
                    // ever gets a different value.
                    s_userID[i] = "";
                    clearEventFlag[i] = 0;
                    deviceType[i] = 0;
                    // These two writes are the only place where the shared title and body are
                    // emptied. A slot that is not flagged in this poll therefore leaves the call
                    // with both equal to "", whatever it held after the previous poll.
                    gEventTitle[i] = "";
                    gEventBody[i] = "";
                    // The five counts grow only through ++ in the scan, so each one must start at
                    // 0 for the count to match the mask it came from.
                    fpsSum[i] = 0;
                    m8sSum[i] = 0;
                    sd16Sum[i] = 0;
                    sd4Sum[i] = 0;
                    channelSum[i] = 0;
                }
                // This try keeps database trouble apart from the formatting pass. If connecting,
                // checking tables or closing throws, the catch logs it, and the loop over
                // clearEventFlag still runs for the flags set before the failure.
                try
                {
                    // A new database object is made on every poll. It is closed before the
                    // formatting pass, which reads only the local arrays and needs no database
                    // access.
                    DatabaseOperationClass myDB = new DatabaseOperationClass();
                    // The server name, user name and password all come from class fields. Only a
                    // true result lets the scan run. On false no slot is flagged, every title and
                    // body stays empty, and a single fixed warning line is added.
                    if (myDB.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword) == true)
                    {
                        // Any exception here ends the device loop for this poll. Devices handled
                        // before it keep their flags and still get text in the second pass. So
                        // does a device that failed after its flag was set, with whatever bits it
                        // had decoded so far.
                        try
                        {
                            // A nonzero result is taken to mean the table is missing, and it is
                            // created. This runs on every poll, before any query below uses the
                            // tables.
                            if (myDB.isNL4DataTable() != 0)
                            {
                                // Each check-and-create pair runs before the device loop, so the
                                // queries below never meet a missing table. A create that throws
                                // goes to the catch of this try and skips the whole device scan
                                // for this poll.
                                myDB.createNL4DataTable();
                            }
                            // The MCU_State table supplies the two state strings that
                            // queryMCU_State returns in State[0] and State[1].
                            if (myDB.isMCU_StateTable() != 0)
                            {
                                myDB.createMCU_StateTable();
                            }
                            // The POE table holds the status rows of category 2 devices.
                            if (myDB.isPOE_Table() != 0)
                            {
                                myDB.createPOE_Table();
                            }
                            // The PDU table holds the status rows of category 3 devices.
                            if (myDB.isPDU_Table() != 0)
                            {
                                myDB.createPDU_Table();
                            }
                            // The device event table is the queue that queryDeviceEvent reads and
                            // deleteDeviceEvent drains, at most one row per device per poll.
                            if (myDB.isDeviceEventTable() != 0)
                            {
                                myDB.createDeviceEventTable();
                            }
                            // The NL4 device query table supplies the five module masks that
                            // become fpsSum, m8sSum, sd16Sum, sd4Sum and channelSum.
                            if (myDB.isNL4DeviceQueryTable() != 0)
                            {
                                myDB.createNL4DeviceQueryTable();
                            }
                            // retCount holds the row count of the most recent query and is shared
                            // by all four sources of a device. Its value after queryMCU_State is
                            // read twice, once for State[0] and once for State[1].
                            int retCount = 0;
                            // curState holds the string under comparison. It is set back to ""
                            // before each source, so a source that returns no rows compares as the
                            // empty string.
                            string curState = "";
                            // The timestamp starts at the time of this call. It is reset for each
                            // device before a status query may replace it with the time of the
                            // newest row.
                            DateTime matchingDateTimeFlag = DateTime.Now;
                            // gLimitDeviceSum must not exceed 1024, because deviceType and the
                            // other per-device arrays are that size. A larger value throws inside
                            // this try and ends the scan.
                            for (i = 0; i < gLimitDeviceSum; i++)
                            {
                                // Only slots with Flag == 1 are read. Other slots keep
                                // clearEventFlag at 0 and get no text.
                                if (gNLStatus[i].Flag == 1)
                                {
                                    // Category 2 reads the POE table. Types "0", "2", "4" and "5"
                                    // all give category 1 (the MCU table) through two branches,
                                    // and "9" gives category 3 (the PDU table). The same category
                                    // also picks the decode layout in the second pass.
                                    if ((gNLStatus[i].DeviceType == "1") || (gNLStatus[i].DeviceType == "3") || (gNLStatus[i].DeviceType == "6") || (gNLStatus[i].DeviceType == "7") || (gNLStatus[i].DeviceType == "8"))
                                    {
                                        // Type codes are matched as exact, case-sensitive strings.
                                        // A value such as "01" or " 1" matches none of these
                                        // branches and falls to category 0.
                                        deviceType[i] = 2;
                                    }
                                    else if ((gNLStatus[i].DeviceType == "0") || (gNLStatus[i].DeviceType == "2"))
                                    {
                                        deviceType[i] = 1;
                                    }
                                    else if ((gNLStatus[i].DeviceType == "4") || (gNLStatus[i].DeviceType == "5"))
                                    {
                                        deviceType[i] = 1;
                                    }
                                    else if ((gNLStatus[i].DeviceType == "9"))
                                    {
                                        deviceType[i] = 3;
                                    }
                                    else
                                    {
                                        // An unlisted type gets no status query. curState stays
                                        // "", so EventState1 never changes for this slot, but the
                                        // state and event checks below still run for it.
                                        deviceType[i] = 0;
                                    }
                                    // Both values are cleared at the top of every enabled slot. A
                                    // slot whose status query returns no row therefore starts its
                                    // comparison from "" and a count of zero.
                                    curState = "";
                                    retCount = 0;
                                    // These are reset per device, so a reading from the previous
                                    // slot cannot carry over.
                                    matchingDateTimeFlag = DateTime.Now;
                                    // Single-element arrays are passed by ref. Only element 0 of
                                    // the "DESC" query is used as the current reading.
                                    MicroControlUnitClass[] mcu = new MicroControlUnitClass[1];
                                    POE_Class[] poe = new POE_Class[1];
                                    PDU_Class[] pdu = new PDU_Class[1];
                                    // dev_event starts empty and is filled by queryDeviceEvent.
                                    // The loop further down indexes it with the count that call
                                    // returns.
                                    List<DeviceEventClass> dev_event = new List<DeviceEventClass>();
                                    // device_query is one object per slot. Its mask fields are
                                    // read only when queryNL4DeviceQueryData reports at least one
                                    // row.
                                    NL4DeviceQueryClass device_query = new NL4DeviceQueryClass();
                                    // Each element 0 starts as a fresh object. Its fields are read
                                    // only after the matching query reports at least one row.
                                    mcu[0] = new MicroControlUnitClass();
                                    poe[0] = new POE_Class();
                                    pdu[0] = new PDU_Class();
                                    // Only one of the three status tables is queried for each
                                    // slot, chosen by the category set above. Category 0 skips all
                                    // three, so its timestamp stays at the time of this call.
                                    if (deviceType[i] == 1)
                                    {
                                        // The array is passed by ref, so the call can hand back a
                                        // different array. Element 0 of whatever array comes back
                                        // is taken as the newest reading.
                                        retCount = myDB.queryMicroControlUnitData(gNLStatus[i].MAC, "DESC", ref mcu);
                                        // A count of zero or below leaves curState at "" and the
                                        // timestamp at the time of this call. The empty string
                                        // then takes part in the comparison below like any other
                                        // value.
                                        if (retCount > 0)
                                        {
                                            // The timestamp is kept so that the MCU_State query
                                            // below uses this same reading.
                                            curState = mcu[0].Status;
                                            matchingDateTimeFlag = mcu[0].DateTime;
                                        }
                                    }
                                    else if (deviceType[i] == 2)
                                    {
                                        // The POE branch follows the same pattern. Element 0 is
                                        // the newest row, and its Status and DateTime are used
                                        // only when rows were returned.
                                        retCount = myDB.queryPOE_TablexData(gNLStatus[i].MAC, "DESC", ref poe);
                                        if (retCount > 0)
                                        {
                                            // This Status string is decoded into EventStatus1 and
                                            // read later with the POE layout, which starts over at
                                            // byte 0.
                                            curState = poe[0].Status;
                                            matchingDateTimeFlag = poe[0].DateTime;
                                        }
                                    }
                                    else if (deviceType[i] == 3)
                                    {
                                        // The PDU branch follows the same pattern, reading Status
                                        // and DateTime from element 0. Its Status is read later
                                        // with the PDU layout.
                                        retCount = myDB.queryPDU_TablexData(gNLStatus[i].MAC, "DESC", ref pdu);
                                        if (retCount > 0)
                                        {
                                            curState = pdu[0].Status;
                                            matchingDateTimeFlag = pdu[0].DateTime;
                                        }
                                    }
                                    // An empty stored value is seeded with the current reading, so
                                    // the first poll for a slot gives a baseline and raises
                                    // nothing. A poll with no status row stores "" (see the
                                    // assignment after the decode below), so the next real reading
                                    // becomes a new silent baseline, and bits that appeared in
                                    // between are never reported.
                                    if (gNLStatus[i].EventState1.Length <= 0)
                                    {
                                        gNLStatus[i].EventState1 = curState;
                                    }
                                    // This is an ordinal string comparison. Any difference sets
                                    // the flag, even a case-only change such as "0a" to "0A". That
                                    // change yields no new bits but still produces a body with an
                                    // empty title.
                                    if (gNLStatus[i].EventState1 != curState)
                                    {
                                        clearEventFlag[i] = 1;
                                        // These arrays hold the character codes of the stored and
                                        // current strings. Null means that string was empty or of
                                        // odd length, and such a string gets the one-byte
                                        // placeholder below.
                                        byte[] oldEventState1Ascii = null;
                                        byte[] curEventState1Ascii = null;
                                        // Only a non-empty string of even length is decoded.
                                        // Anything else stands in as a single zero byte. So an
                                        // odd-length current value reports no bits, and an
                                        // odd-length previous value makes every set bit of the
                                        // current value count as new.
                                        if ((gNLStatus[i].EventState1.Length > 0) && ((gNLStatus[i].EventState1.Length % 2) == 0))
                                        {
                                            // Hex digits are one byte each in the default code
                                            // page, so byte indx matches character indx.
                                            oldEventState1Ascii = System.Text.Encoding.Default.GetBytes(gNLStatus[i].EventState1);
                                        }
                                        // The current reading follows the same length rule. A
                                        // non-empty, even-length string becomes one byte per hex
                                        // character.
                                        if ((curState.Length > 0) && ((curState.Length % 2) == 0))
                                        {
                                            curEventState1Ascii = System.Text.Encoding.Default.GetBytes(curState);
                                        }
                                        if (curEventState1Ascii == null)
                                        {
                                            // The placeholder makes the loop below run exactly
                                            // once. 0x00 is not a hex digit, so curV is 0 and chg
                                            // is 0, and column 0 is set to 0, which it already
                                            // was.
                                            curEventState1Ascii = new byte[1];
                                            curEventState1Ascii[0] = 0;
                                        }
                                        if (oldEventState1Ascii == null)
                                        {
                                            oldEventState1Ascii = new byte[1];
                                            oldEventState1Ascii[0] = 0;
                                        }
                                        // The loop follows the current value's length. Nibbles of
                                        // the previous value past that length are ignored. When
                                        // the previous value is shorter, its missing nibbles count
                                        // as 0, so every set bit there is new.
                                        for (int indx = 0; indx < curEventState1Ascii.Length; indx++)
                                        {
                                            // Both nibble values start at 0 for every character. A
                                            // character that matches none of the ranges below
                                            // therefore contributes nothing, whether it is current
                                            // or stored.
                                            byte curV = 0;
                                            byte oldV = 0;
                                            // Digits 0-9 and letters A-F or a-f map to 0 to 15.
                                            // Any other character counts as 0 and so can never
                                            // raise a bit.
                                            if (((curEventState1Ascii[indx] <= 0x39) && (curEventState1Ascii[indx] >= 0x30)))
                                            {
                                                // A digit has 0x30 subtracted from its code.
                                                // Example: '7' is 0x37 and gives 7.
                                                curV = (byte)(curEventState1Ascii[indx] - 0x30);
                                            }
                                            else if (((curEventState1Ascii[indx] <= 0x46) && (curEventState1Ascii[indx] >= 0x41)))
                                            {
                                                // An uppercase letter has 0x41 subtracted and 10
                                                // added. Example: 'C' is 0x43 and gives 12.
                                                curV = (byte)(curEventState1Ascii[indx] - 0x41 + 0x0a);
                                            }
                                            else if (((curEventState1Ascii[indx] <= 0x66) && (curEventState1Ascii[indx] >= 0x61)))
                                            {
                                                // A lowercase letter uses the same offset from 0x61.
                                                // Example: 'e' is 0x65 and gives 14.
                                                curV = (byte)(curEventState1Ascii[indx] - 0x61 + 0x0a);
                                            }
                                            // Example: with stored "0F" and current "0F10", the
                                            // first two characters are compared normally and give
                                            // nothing new. The third and fourth characters have no
                                            // stored counterpart, so "10" there sets 0x10 in
                                            // column 1.
                                            if (indx < oldEventState1Ascii.Length)
                                            {
                                                // The stored character goes through the same
                                                // mapping, so case does not change the bit test. 'a'
                                                // and 'A' both give 10, which leaves chg at 0.
                                                if (((oldEventState1Ascii[indx] <= 0x39) && (oldEventState1Ascii[indx] >= 0x30)))
                                                {
                                                    oldV = (byte)(oldEventState1Ascii[indx] - 0x30);
                                                }
                                                else if (((oldEventState1Ascii[indx] <= 0x46) && (oldEventState1Ascii[indx] >= 0x41)))
                                                {
                                                    oldV = (byte)(oldEventState1Ascii[indx] - 0x41 + 0x0a);
                                                }
                                                else if (((oldEventState1Ascii[indx] <= 0x66) && (oldEventState1Ascii[indx] >= 0x61)))
                                                {
                                                    oldV = (byte)(oldEventState1Ascii[indx] - 0x61 + 0x0a);
                                                }
                                            }
                                            byte chg = 0;
                                            // chg keeps only the bits that are set now and were
                                            // clear before, which is cur & ~old. Bits that stay
                                            // set, and bits that clear, give nothing. Example: old
                                            // nibble 'A' (1010) and current 'F' (1111) give (1010
                                            // ^ 1111) & 1111 = 0101, so only bits 0x04 and 0x01 of
                                            // that nibble count as new.
                                            chg = (byte)((oldV ^ curV) & curV);
                                            // Characters 2k and 2k+1 form byte k of the matrix
                                            // row. The even character sets the high nibble by
                                            // assignment and the odd one ORs in the low nibble, so
                                            // the even character must be handled first. Example:
                                            // changes '3' then 'C' give 0x30 and then 0x3C. Column
                                            // indx / 2 only goes up to 1023, so a status longer
                                            // than 2048 characters throws here, and the catch
                                            // below ends the scan for every later device.
                                            if ((indx % 2) == 1)
                                            {
                                                EventStatus1[i, indx / 2] |= chg;
                                            }
                                            else
                                            {
                                                // The bits of the even character are shifted into
                                                // 0x10 to 0x80. Bits 0x01 to 0x08 of a byte
                                                // therefore always come from the odd character after
                                                // it.
                                                EventStatus1[i, indx / 2] = (byte)(chg << 4);
                                            }
                                        }
                                        // The new value is stored only after decoding, because the
                                        // decode needs the previous value.
                                        gNLStatus[i].EventState1 = curState;
                                    }
                                    // These resets keep the status reading out of the module-mask
                                    // step. curState is not read again until the MCU state has
                                    // been fetched.
                                    curState = "";
                                    retCount = 0;
                                    // The module counts below come from this row. With no row they
                                    // stay 0, and every section sized by a count prints nothing
                                    // for this device.
                                    retCount = myDB.queryNL4DeviceQueryData(gNLStatus[i].MAC, ref device_query);
                                    curState = "";
                                    // Without a row every count stays 0. That also leaves the
                                    // reset grid silent for this slot, because each grid check
                                    // compares the module index with m8sSum or sd16Sum.
                                    if (retCount > 0)
                                    {
                                        // This counts the run of set bits from bit 0 and stops at
                                        // the first clear bit, so it measures present modules only
                                        // while they are contiguous. Example: 0x0B (1011) gives 2,
                                        // because bit 2 is clear. Bit 3 is not counted, and that
                                        // module's bytes are not decoded.
                                        for (int j6 = 0; j6 < 32; j6++)
                                        {
                                            // Example: a mask of 0x07 has bits 0, 1 and 2 set, so
                                            // fpsSum becomes 3 and FP1 to FP3 are decoded.
                                            if ((device_query.FP_Status & (1 << j6)) > 0)
                                            {
                                                fpsSum[i]++;
                                            }
                                            else
                                            {
                                                // Because of this break, a mask with bit 0 clear
                                                // counts nothing. Example: 0x0E gives 0 even though
                                                // three of its bits are set.
                                                break;
                                            }
                                        }
                                        for (int j6 = 0; j6 < 32; j6++)
                                        {
                                            // M8Status follows the same rule. Example: 0x01 gives
                                            // one module, which the MCU layout reads as eight
                                            // output bytes.
                                            if ((device_query.M8Status & (1 << j6)) > 0)
                                            {
                                                m8sSum[i]++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        for (int j6 = 0; j6 < 32; j6++)
                                        {
                                            // Each counted SD16 module adds one module byte and
                                            // sixteen output bytes to what the SD16 sections read
                                            // from EventStatus2.
                                            if ((device_query.SD16Status & (1 << j6)) > 0)
                                            {
                                                sd16Sum[i]++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        for (int j6 = 0; j6 < 32; j6++)
                                        {
                                            // Each counted SD4 module adds one module byte and
                                            // four output bytes to what the SD4 sections read from
                                            // EventStatus4.
                                            if ((device_query.SD4Status & (1 << j6)) > 0)
                                            {
                                                sd4Sum[i]++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        for (int j6 = 0; j6 < 32; j6++)
                                        {
                                            // Example: 0xFF gives eight channels, which is the
                                            // most the PDU layout reads. The POE layout would read
                                            // up to 32.
                                            if ((device_query.ChannelStatus & (1 << j6)) > 0)
                                            {
                                                channelSum[i]++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    curState = "";
                                    retCount = 0;
                                    // This passes the timestamp of the latest status row read
                                    // above. When this device had no status row, or its type has
                                    // no status table, it is the time of this poll.
                                    retCount = myDB.queryMCU_State(gNLStatus[i].MAC, matchingDateTimeFlag, ref mcu_state);
                                    curState = "";
                                    // A count of zero or below leaves curState at "". A stored
                                    // non-empty EventState2 then differs from it, so the slot is
                                    // flagged with no new bits, and EventState2 is stored as "".
                                    if (retCount > 0)
                                    {
                                        // State[0] is compared with EventState2, and its new bits
                                        // go into EventStatus2, which the SD16 section reads.
                                        curState = mcu_state.State[0];
                                    }
                                    if (gNLStatus[i].EventState2.Length <= 0)
                                    {
                                        // Every source uses the same seeding rule. The first value
                                        // seen for a slot becomes its baseline and raises nothing.
                                        gNLStatus[i].EventState2 = curState;
                                    }
                                    if (gNLStatus[i].EventState2 != curState)
                                    {
                                        // The State[0] decode repeats the status decode step for
                                        // step. Only the stored field and the target matrix
                                        // differ.
                                        clearEventFlag[i] = 1;
                                        byte[] oldEventState2Ascii = null;
                                        byte[] curEventState2Ascii = null;
                                        if ((gNLStatus[i].EventState2.Length > 0) && ((gNLStatus[i].EventState2.Length % 2) == 0))
                                        {
                                            oldEventState2Ascii = System.Text.Encoding.Default.GetBytes(gNLStatus[i].EventState2);
                                        }
                                        if ((curState.Length > 0) && ((curState.Length % 2) == 0))
                                        {
                                            curEventState2Ascii = System.Text.Encoding.Default.GetBytes(curState);
                                        }
                                        if (curEventState2Ascii == null)
                                        {
                                            curEventState2Ascii = new byte[1];
                                            curEventState2Ascii[0] = 0;
                                        }
                                        if (oldEventState2Ascii == null)
                                        {
                                            oldEventState2Ascii = new byte[1];
                                            oldEventState2Ascii[0] = 0;
                                        }
                                        // Example: stored "00" and new "10" give chg 1 at the even
                                        // character, so column 0 becomes 0x10. With sd16Sum of at
                                        // least 1, that is reported as "SD16-1 Humidity under
                                        // lower limit".
                                        for (int indx = 0; indx < curEventState2Ascii.Length; indx++)
                                        {
                                            byte curV = 0;
                                            byte oldV = 0;
                                            if (((curEventState2Ascii[indx] <= 0x39) && (curEventState2Ascii[indx] >= 0x30)))
                                            {
                                                curV = (byte)(curEventState2Ascii[indx] - 0x30);
                                            }
                                            else if (((curEventState2Ascii[indx] <= 0x46) && (curEventState2Ascii[indx] >= 0x41)))
                                            {
                                                curV = (byte)(curEventState2Ascii[indx] - 0x41 + 0x0a);
                                            }
                                            else if (((curEventState2Ascii[indx] <= 0x66) && (curEventState2Ascii[indx] >= 0x61)))
                                            {
                                                curV = (byte)(curEventState2Ascii[indx] - 0x61 + 0x0a);
                                            }
                                            if (indx < oldEventState2Ascii.Length)
                                            {
                                                if (((oldEventState2Ascii[indx] <= 0x39) && (oldEventState2Ascii[indx] >= 0x30)))
                                                {
                                                    oldV = (byte)(oldEventState2Ascii[indx] - 0x30);
                                                }
                                                else if (((oldEventState2Ascii[indx] <= 0x46) && (oldEventState2Ascii[indx] >= 0x41)))
                                                {
                                                    oldV = (byte)(oldEventState2Ascii[indx] - 0x41 + 0x0a);
                                                }
                                                else if (((oldEventState2Ascii[indx] <= 0x66) && (oldEventState2Ascii[indx] >= 0x61)))
                                                {
                                                    oldV = (byte)(oldEventState2Ascii[indx] - 0x61 + 0x0a);
                                                }
                                            }
                                            byte chg = 0;
                                            chg = (byte)((oldV ^ curV) & curV);
                                            if ((indx % 2) == 1)
                                            {
                                                EventStatus2[i, indx / 2] |= chg;
                                            }
                                            else
                                            {
                                                EventStatus2[i, indx / 2] = (byte)(chg << 4);
                                            }
                                        }
                                        // EventState2 is overwritten only when it differs. While
                                        // State[0] stays the same, the stored baseline stays the
                                        // same string from poll to poll.
                                        gNLStatus[i].EventState2 = curState;
                                    }
                                    curState = "";
                                    // This reuses retCount from the queryMCU_State call above, so
                                    // nothing may reassign it between that call and here.
                                    // Otherwise State[1] would be read on the result of a
                                    // different query.
                                    if (retCount > 0)
                                    {
                                        // State[1] is compared with EventState3, but its new bits
                                        // go into EventStatus4, which the SD4 section reads.
                                        curState = mcu_state.State[1];
                                    }
                                    if (gNLStatus[i].EventState3.Length <= 0)
                                    {
                                        gNLStatus[i].EventState3 = curState;
                                    }
                                    // A change here flags the slot even when State[1] becomes ""
                                    // because the state query returned no rows. That case decodes
                                    // to no bits.
                                    if (gNLStatus[i].EventState3 != curState)
                                    {
                                        clearEventFlag[i] = 1;
                                        byte[] oldEventState3Ascii = null;
                                        byte[] curEventState3Ascii = null;
                                        if ((gNLStatus[i].EventState3.Length > 0) && ((gNLStatus[i].EventState3.Length % 2) == 0))
                                        {
                                            oldEventState3Ascii = System.Text.Encoding.Default.GetBytes(gNLStatus[i].EventState3);
                                        }
                                        if ((curState.Length > 0) && ((curState.Length % 2) == 0))
                                        {
                                            curEventState3Ascii = System.Text.Encoding.Default.GetBytes(curState);
                                        }
                                        if (curEventState3Ascii == null)
                                        {
                                            curEventState3Ascii = new byte[1];
                                            curEventState3Ascii[0] = 0;
                                        }
                                        if (oldEventState3Ascii == null)
                                        {
                                            oldEventState3Ascii = new byte[1];
                                            oldEventState3Ascii[0] = 0;
                                        }
                                        // Example: with sd4Sum = 1, stored "0000" and new "0001"
                                        // set bit 0x01 of column 1, the first output byte after
                                        // the single module byte. The SD4 section reports it as
                                        // "SD4-1-1 Current under lower Limit".
                                        for (int indx = 0; indx < curEventState3Ascii.Length; indx++)
                                        {
                                            byte curV = 0;
                                            byte oldV = 0;
                                            if (((curEventState3Ascii[indx] <= 0x39) && (curEventState3Ascii[indx] >= 0x30)))
                                            {
                                                curV = (byte)(curEventState3Ascii[indx] - 0x30);
                                            }
                                            else if (((curEventState3Ascii[indx] <= 0x46) && (curEventState3Ascii[indx] >= 0x41)))
                                            {
                                                curV = (byte)(curEventState3Ascii[indx] - 0x41 + 0x0a);
                                            }
                                            else if (((curEventState3Ascii[indx] <= 0x66) && (curEventState3Ascii[indx] >= 0x61)))
                                            {
                                                curV = (byte)(curEventState3Ascii[indx] - 0x61 + 0x0a);
                                            }
                                            if (indx < oldEventState3Ascii.Length)
                                            {
                                                if (((oldEventState3Ascii[indx] <= 0x39) && (oldEventState3Ascii[indx] >= 0x30)))
                                                {
                                                    oldV = (byte)(oldEventState3Ascii[indx] - 0x30);
                                                }
                                                else if (((oldEventState3Ascii[indx] <= 0x46) && (oldEventState3Ascii[indx] >= 0x41)))
                                                {
                                                    oldV = (byte)(oldEventState3Ascii[indx] - 0x41 + 0x0a);
                                                }
                                                else if (((oldEventState3Ascii[indx] <= 0x66) && (oldEventState3Ascii[indx] >= 0x61)))
                                                {
                                                    oldV = (byte)(oldEventState3Ascii[indx] - 0x61 + 0x0a);
                                                }
                                            }
                                            byte chg = 0;
                                            chg = (byte)((oldV ^ curV) & curV);
                                            if ((indx % 2) == 1)
                                            {
                                                // This writes into EventStatus4, not EventStatus3.
                                                // The SD4 section reads this matrix.
                                                EventStatus4[i, indx / 2] |= chg;
                                            }
                                            else
                                            {
                                                EventStatus4[i, indx / 2] = (byte)(chg << 4);
                                            }
                                        }
                                        gNLStatus[i].EventState3 = curState;
                                    }
                                    curState = "";
                                    // "ASC" is passed and the first row with a non-empty Event[0]
                                    // is taken. At most one event per device is consumed per poll.
                                    // Others wait for later polls.
                                    retCount = myDB.queryDeviceEvent(gNLStatus[i].MAC, ref dev_event, "ASC");
                                    // The loop relies on retCount matching the number of entries
                                    // in dev_event. It stops at the first row whose Event[0] is
                                    // not empty.
                                    for (int j6 = 0; j6 < retCount; j6++)
                                    {
                                        // Rows with an empty Event[0] are passed over without
                                        // being deleted, so they are read again on every poll.
                                        if (dev_event[j6].Event[0].Length > 0)
                                        {
                                            // Event[0] is the hex string decoded into EventStatus3
                                            // below. It is never compared with a stored value.
                                            curState = dev_event[j6].Event[0];
                                            // Event[2] is kept as the user ID for this device. It
                                            // is appended to every manual reset line produced for
                                            // the device in this poll. When no event was consumed,
                                            // it stays "".
                                            s_userID[i] = dev_event[j6].Event[2];
                                            // The row is deleted before any text is built. This
                                            // source keeps no previous value, so the deletion is
                                            // the only thing that stops the same event being
                                            // reported on the next poll. If an exception occurs
                                            // later in this pass, the event is already gone from
                                            // the table.
                                            myDB.deleteDeviceEvent(dev_event[j6].MAC_Address, dev_event[j6].DateTime);
                                            // The break leaves the loop right after the deletion,
                                            // so at most one row is removed per device per poll.
                                            break;
                                        }
                                    }
                                    // Any non-empty event sets the flag, including an odd-length
                                    // one that decodes to no bits.
                                    if (curState.Length > 0)
                                    {
                                        // The flag is set before the decode. A slot whose event
                                        // holds no set bits therefore still gets a body, even if
                                        // that body holds nothing but its framing newlines.
                                        clearEventFlag[i] = 1;
                                        byte[] curEventState4Ascii = null;
                                        if ((curState.Length > 0) && ((curState.Length % 2) == 0))
                                        {
                                            curEventState4Ascii = System.Text.Encoding.Default.GetBytes(curState);
                                        }

                                        if (curEventState4Ascii == null)
                                        {
                                            curEventState4Ascii = new byte[1];
                                            curEventState4Ascii[0] = 0;
                                        }

                                        // Example: event "0300" gives column 0 = 0x03 and column 1
                                        // = 0x00. With m8sSum of at least 1, the reset grid
                                        // reports M8-1-1 twice, once as a manual reset and once as
                                        // a reset by schedule.
                                        for (int indx = 0; indx < curEventState4Ascii.Length; indx++)
                                        {
                                            byte curV = 0;
                                            // This source keeps no previous value, so oldV stays 0
                                            // and chg equals curV. Every set bit of the event
                                            // string is reported. Example: "0103" gives bytes 0x01
                                            // and 0x03.
                                            byte oldV = 0;
                                            // The event string is mapped with the same hex rules
                                            // as the other sources. A non-hex character gives 0
                                            // for its nibble.
                                            if (((curEventState4Ascii[indx] <= 0x39) && (curEventState4Ascii[indx] >= 0x30)))
                                            {
                                                curV = (byte)(curEventState4Ascii[indx] - 0x30);
                                            }
                                            else if (((curEventState4Ascii[indx] <= 0x46) && (curEventState4Ascii[indx] >= 0x41)))
                                            {
                                                curV = (byte)(curEventState4Ascii[indx] - 0x41 + 0x0a);
                                            }
                                            else if (((curEventState4Ascii[indx] <= 0x66) && (curEventState4Ascii[indx] >= 0x61)))
                                            {
                                                curV = (byte)(curEventState4Ascii[indx] - 0x61 + 0x0a);
                                            }
                                            byte chg = 0;
                                            // With oldV fixed at 0, (0 ^ curV) & curV equals curV,
                                            // so every nibble is taken exactly as read.
                                            chg = (byte)((oldV ^ curV) & curV);
                                            if ((indx % 2) == 1)
                                            {
                                                // EventStatus3 is read only by the reset grid near
                                                // the end, which uses fixed positions.
                                                EventStatus3[i, indx / 2] |= chg;
                                            }
                                            else
                                            {
                                                EventStatus3[i, indx / 2] = (byte)(chg << 4);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception myEx0)
                        {
                            // This logs the full exception with a timestamp. The loop does not
                            // resume, so later devices are not read in this poll.
                            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Event:" + myEx0.ToString() + " }\r\n";
                        }
                    }
                    else
                    {
                        // The code in this message is a fixed literal.
                        warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x004501015); }\r\n";
                    }
                    // The connection is closed in both the connected and the failed branch. An
                    // exception here goes to the outer catch below.
                    myDB.closeDatabase();
                }
                catch (Exception myEx0)
                {
                    // This catch labels its line "Scan Event". That keeps a connection or close
                    // failure apart from a failure inside the device loop, which is labelled
                    // "Event".
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Scan Event:" + myEx0.ToString() + " }\r\n";
                }
                // This loops over all 1024 slots, not just gLimitDeviceSum. Slots that were not
                // polled have a clear flag and are skipped.
                for (i = 0; i < 1024; i++)
                {
                    // Only the slots flagged in the scan get text. Each of them always gets at
                    // least the two framing newlines in its body.
                    if (clearEventFlag[i] == 1)
                    {
                        // j5 is the byte cursor into this slot's row of whichever matrix is being
                        // read. Each section sets it or advances it as its layout demands.
                        int j5 = 0;
                        // curTableName holds the message of the bit being reported. The first one
                        // written for a slot is also copied into its title.
                        string curTableName = "";
                        // Body layout: a leading "\n", one line per condition made of three
                        // spaces, the text and "\n", then a closing "\n". A flagged device with no
                        // new bits gets "\n\n" and an empty title.
                        string prefix = "   ";
                        // The leading newline is written before any message, so the first line of
                        // every body is empty.
                        gEventBody[i] += "\n";
                        // In this layout, offsets build up as the decode goes. Each counted FP
                        // adds one byte and each counted M8 adds eight, so every later field moves
                        // when a count changes. Example with fpsSum = 2 and m8sSum = 3: bytes 0-1
                        // fixed, 2-3 FP1-FP2, 4 skipped, 5-28 M8 outputs, 29 service and
                        // certificates, 30 skipped, 31 hall sensors 3-4, 32-33 AC voltage of
                        // FP1-FP8, 34-35 skipped, 36-39 AC voltage of FP9-FP24. With all counts at
                        // 24 the last byte read is 229.
                        if (deviceType[i] == 1)
                        {
                            // MCU byte 0 uses all eight bits. The external temperature bits here
                            // are 0x02 for exceeds and 0x04 for under, the reverse of the PDU
                            // layout.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                // Bit 0x01 of byte 0 is tested first in the MCU layout, so when it
                                // is new it always becomes the title.
                                curTableName = ("Event1 Active");
                                // Only the first message appended for a device becomes its title.
                                // The order of the checks below therefore decides the title.
                                // Example: if byte 0 gains both 0x02 and 0x80, the title is
                                // "External temperature exceeds upper limit" and both lines go
                                // into the body.
                                if (gEventTitle[i].Length <= 0)
                                {
                                    // On an empty title, += works as an assignment. Once a message
                                    // is in place, the length test fails for every later message
                                    // of this slot.
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Example: if byte 0 goes from 0x00 to 0x06, both 0x02 and 0x04 are
                            // new. This line and the under-limit line below are both written, and
                            // this one becomes the title.
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("External temperature exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                // Bits 0x01 to 0x08 of byte 0 form its low nibble, so they come
                                // from the second status character.
                                curTableName = ("External temperature under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                // Bit 0x08 is the top bit of the second status character. It is
                                // new when that character moves from 0-7 to 8-F.
                                curTableName = ("Hallsensor1 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("Hallsensor1 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                // Bits 0x10 to 0x80 of byte 0 come from the first status
                                // character.
                                curTableName = ("Hallsensor2 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("Hallsensor2 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                // Bit 0x80 is the top bit of the first status character. It is new
                                // when that character moves from 0-7 to 8-F.
                                curTableName = ("ADC1 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Only bits 0x01, 0x02 and 0x04 of byte 1 are read.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                // Byte 1 comes from the third and fourth status characters. The
                                // three bits read here all sit in the fourth character.
                                curTableName = ("ADC1 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("ADC2 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("ADC2 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP1 and FP2 take one byte each, starting at byte 2, and only while
                            // they are counted in fpsSum. Bits 0x01 to 0x40 are read and 0x80 is
                            // not.
                            for (int j6 = 0; (j6 < 2) && (j6 < fpsSum[i]); j6++)
                            {
                                // The cursor moves before each read, so FP1 is byte 2 and FP2 is
                                // byte 3 when both are counted.
                                j5++;
                                // Bits 0x01 to 0x08 of an FP byte come from the second character
                                // of its pair, and bits 0x10 to 0x40 come from the first. For FP1
                                // in byte 2, these are the sixth and fifth status characters.
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    // The FP number comes from the loop counter, counted from one.
                                    // Example: j6 = 1 gives "FP2 FAI status: Active".
                                    curTableName = ("FP" + (j6 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " system fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery end of life: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery condition low: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x20) > 0)
                                {
                                    // Bit 0x20 comes from the first character of the FP pair, as
                                    // do 0x10 and 0x40.
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery test completed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x40) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery backup time failed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                            // One byte is skipped between the FP1-FP2 group and the M8 group. The
                            // first M8 byte therefore depends on fpsSum. Example: with fpsSum = 2,
                            // FP1 and FP2 are bytes 2 and 3, byte 4 is skipped, and M8-1-1 is byte
                            // 5. With fpsSum = 0, byte 2 is skipped and M8-1-1 is byte 3.
                            j5++;
                            // These are outputs 1 to 8 of M8-1 to M8-3, one byte per output,
                            // present only for counted M8 modules.
                            for (int j6 = 0; (j6 < 3) && (j6 < m8sSum[i]); j6++)
                            {
                                // Module j6, output j7 sits at the first M8 byte plus j6 × 8 + j7.
                                // Example with fpsSum = 2, where the first M8 byte is 5: M8-2-5 is
                                // byte 5 + 8 + 4 = 17.
                                for (int j7 = 0; j7 < 8; j7++)
                                {
                                    // The cursor moves before the read, so the first M8 byte is
                                    // one past the skipped byte.
                                    j5++;
                                    if ((EventStatus1[i, j5] & 0x01) > 0)
                                    {
                                        // Module and output are numbered from one, using the loop
                                        // counters. Example: j6 = 0 and j7 = 2 give "M8-1-3".
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x02) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x04) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x08) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x10) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " PowerReady is No");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x20) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " FAI status: Active");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x40) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Cycle count exceeds upper limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x80) > 0)
                                    {
                                        // Bit 0x80 is read for M8 outputs, unlike the FP bytes, so
                                        // all eight bits of an M8 byte have a message.
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Output Wire FLT");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                }
                            }
                            // This byte holds service due (0x01) and three certificate alerts
                            // (0x20 to 0x80). Bits 0x02 to 0x10 are not read.
                            j5++;


                            // With fpsSum and m8sSum both 0, this is byte 3. Byte 2 is the skipped
                            // byte after the empty FP group, and the hall sensor byte below
                            // becomes byte 5.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("Service due status: Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                // Bits 0x20 to 0x80 come from the first character of this byte's
                                // pair. A change there from 0 to E raises all three client
                                // certificate alerts at once.
                                curTableName = ("IEEE802.1x Client 1 Certificate Expiry Alert Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 2 Certificate Expiry Alert Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 3 Certificate Expiry Alert Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Two increments, so one byte is skipped before the hall sensor 3 and
                            // 4 byte.
                            j5++;
                            j5++;
                            // Hall sensor bits 0x01 to 0x08 come from the second character of this
                            // byte's pair.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("Hallsensor3 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("Hallsensor3 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Hallsensor4 uses the upper two bits of the low nibble, and
                            // Hallsensor3 uses the lower two.
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("Hallsensor4 exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("Hallsensor4 under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                // Bit 0x10 is the only bit of the first character of this pair
                                // that is read. Bits 0x20 to 0x80 have no message.
                                curTableName = ("IEEE802.1x CA Certificate Expiry Alert Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP3 and FP4 continue the numbering at j6 = 2 and come right after
                            // the hall sensor byte.
                            for (int j6 = 2; (j6 < 4) && (j6 < fpsSum[i]); j6++)
                            {
                                // With fpsSum = 4 and m8sSum = 3, FP3 and FP4 are bytes 32 and 33.
                                // That pushes the first two AC voltage bytes to 34 and 35.
                                j5++;
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " system fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery end of life: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery condition low: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery test completed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x40) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery backup time failed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                            // M8-4 to M8-24 continue the numbering at j6 = 3, eight bytes each.
                            for (int j6 = 3; (j6 < 24) && (j6 < m8sSum[i]); j6++)
                            {
                                // With m8sSum = 5, modules 4 and 5 add 16 bytes here, after FP3
                                // and FP4 and before the AC voltage bytes.
                                for (int j7 = 0; j7 < 8; j7++)
                                {
                                    j5++;
                                    if ((EventStatus1[i, j5] & 0x01) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x02) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x04) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x08) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x10) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " PowerReady is No");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x20) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " FAI status: Active");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x40) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Cycle count exceeds upper limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x80) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Output Wire FLT");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                }
                            }
                            // These AC voltage bits are reported for FP1 to FP24 whatever fpsSum
                            // is. Each FP has two bits: the low one for under, the high one for
                            // exceeds. Four FP fit in a byte.
                            j5++;
                            // Within each AC voltage byte, the first FP of the group uses 0x01 and
                            // 0x02, the second 0x04 and 0x08, the third 0x10 and 0x20, and the
                            // fourth 0x40 and 0x80.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP1 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP1 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP2 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP2 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP3 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP3 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP4 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP4 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Example: a new 0x30 in this byte reports both "FP7 AC Voltage under
                            // lower limit" and "FP7 AC Voltage exceeds upper limit".
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP5 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP5 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP6 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP6 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP7 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP7 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP8 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP8 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP5 to FP8 status bytes follow the FP5-FP8 AC voltage byte.
                            for (int j6 = 4; (j6 < 8) && (j6 < fpsSum[i]); j6++)
                            {
                                // With fpsSum = 6, only FP5 and FP6 take bytes here. FP7 and FP8
                                // add none, and every byte read after this group moves two places
                                // earlier than with fpsSum = 8.
                                j5++;
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " system fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery end of life: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery condition low: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery test completed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x40) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery backup time failed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                            // Three increments, so two bytes are skipped before the AC voltage
                            // bits of FP9 to FP12.
                            j5++;
                            j5++;
                            j5++;
                            // With all counts at 0, the AC voltage bytes for FP9-12, FP13-16,
                            // FP17-20 and FP21-24 are bytes 10 to 13, and byte 13 is the last byte
                            // read.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP9 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP9 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP10 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP10 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP11 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP11 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP12 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP12 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP13 to FP16 take the next byte, with the same two-bit pattern.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP13 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP13 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP14 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP14 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP15 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP15 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP16 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP16 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP17 to FP20 take the next byte, with the same two-bit pattern.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP17 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP17 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP18 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP18 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP19 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP19 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP20 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP20 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP21 to FP24 take the last AC voltage byte, which comes just before
                            // the FP9-FP24 status bytes.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("FP21 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("FP21 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("FP22 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("FP22 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("FP23 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("FP23 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("FP24 AC Voltage under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x80) > 0)
                            {
                                curTableName = ("FP24 AC Voltage exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // FP9 to FP24 status bytes come last in this layout.
                            for (int j6 = 8; (j6 < 24) && (j6 < fpsSum[i]); j6++)
                            {
                                // Each counted FP from 9 up adds one byte after the FP21-24 AC
                                // voltage byte. With fpsSum = 10, only FP9 and FP10 are read here.
                                j5++;
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " system fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery end of life: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery condition low: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery test completed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x40) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery backup time failed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                        }
                        else if (deviceType[i] == 2)
                        {
                            // The POE layout starts over at byte 0. Only bits 0x01 to 0x40 of byte
                            // 0 are read.
                            j5 = 0;
                            // POE byte 0 comes from the first two status characters. Bit 0x01 is
                            // tested first, so a new over-power condition always becomes the
                            // title.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("Over Power Occurs");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Bits 0x01 to 0x08 sit in the second status character. A change from
                            // '0' to '3' there reports over power and the AC power fault together.
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("AC Power Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("Low Battery Occurs");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("Battery Lost");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                // The POE certificate alerts use bits 0x10 to 0x40 of byte 0, from
                                // the first status character. The MCU layout puts its client
                                // alerts at 0x20 to 0x80 of a later byte.
                                curTableName = ("IEEE802.1x Client 1 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 2 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x40) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 3 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Bytes 1 to 3 are skipped, so the first channel byte is byte 4.
                            j5++;
                            j5++;
                            j5++;
                            // There is one byte per counted channel, up to 32. Two channels share
                            // a port: even j6 is A and odd j6 is B. Example: j6 = 5 is port 3,
                            // channel B.
                            for (int j6 = 0; (j6 < 32) && (j6 < channelSum[i]); j6++)
                            {
                                // The cursor moves before the read, so channel j6 is byte 4 + j6.
                                // With 32 channels, the channel bytes end at byte 35.
                                j5++;
                                string channel_str = "";
                                string port_str = "";
                                // Integer division pairs the channels into ports. Example: j6 = 0
                                // and 1 are port 1, and j6 = 31 is port 16.
                                port_str = (j6 / 2 + 1).ToString();
                                if ((j6 % 2) == 0)
                                {
                                    channel_str = "A";
                                }
                                else
                                {
                                    channel_str = "B";
                                }
                                // Bits 0x01 to 0x08 of a channel byte come from the second
                                // character of its pair. Bit 0x10 comes from the first.
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("Port " + port_str + " Channel-" + channel_str + " Current under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("Port " + port_str + " Channel-" + channel_str + " Current exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("Port " + port_str + " Channel-" + channel_str + " Voltage under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("Port " + port_str + " Channel-" + channel_str + " Voltage exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    // Only 0x10 is read from the first character of a channel
                                    // pair, so bits 0x20 to 0x80 have no message.
                                    curTableName = ("Port " + port_str + " Channel-" + channel_str + " Output Fault: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                            // The M8 bytes follow the last channel byte. Example with channelSum =
                            // 4, m8sSum = 1 and fpsSum = 2: channels are bytes 4-7, M8-1 outputs
                            // 8-15, FP AC bytes 16-17 and FP status bytes 18-19.
                            for (int j6 = 0; (j6 < 24) && (j6 < m8sSum[i]); j6++)
                            {
                                // Each counted M8 module adds eight bytes here. Unlike the MCU
                                // layout, the modules are not split into groups, so M8-1 to M8-24
                                // run back to back.
                                for (int j7 = 0; j7 < 8; j7++)
                                {
                                    j5++;
                                    if ((EventStatus1[i, j5] & 0x01) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x02) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x04) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage under lower Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x08) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage exceeds Upper Limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x10) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " PowerReady is No");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x20) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " FAI status: Active");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x40) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Cycle count exceeds upper limit");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus1[i, j5] & 0x80) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Output Wire FLT");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                }
                            }
                            // In the POE layout each FP has a whole AC voltage byte (0x01 under,
                            // 0x02 exceeds), and all of them come before the FP status bytes.
                            for (int j6 = 0; (j6 < 24) && (j6 < fpsSum[i]); j6++)
                            {
                                // Example: with channelSum = 0, m8sSum = 0 and fpsSum = 2, the FP
                                // AC voltage bytes are 4 and 5, and the FP status bytes are 6 and
                                // 7.
                                j5++;
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC Voltage under lower limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC Voltage exceeds upper limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                            // The status bytes start right after the last AC voltage byte. They
                            // use the same bit meanings as the MCU FP bytes, 0x01 to 0x40.
                            for (int j6 = 0; (j6 < 24) && (j6 < fpsSum[i]); j6++)
                            {
                                j5++;
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " system fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " AC fault status: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery end of life: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery condition low: Yes");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery test completed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x40) > 0)
                                {
                                    curTableName = ("FP" + (j6 + 1).ToString() + " battery backup time failed");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                        }
                        else if (deviceType[i] == 3)
                        {
                            // The PDU layout is fixed for bytes 0 to 4, and the channel bytes
                            // start at byte 5.
                            j5 = 0;
                            // PDU byte 0 has four event bits, all in the second status character.
                            // The first character is not read.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("Event1 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("Event2 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("Event3 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("Event4 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Byte 1 holds DC1 to DC4 in bits 0x01 to 0x08, all from the fourth
                            // status character.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("DC1 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("DC2 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("DC3 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("DC4 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Byte 2 holds only AC1 and AC2, in its two lowest bits.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("AC1 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("AC2 Fault");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Byte 3 holds temperature and humidity in its low nibble.
                            j5++;
                            // In the PDU layout, 0x01 means under the temperature limit and 0x02
                            // means exceeding it, the opposite of MCU byte 0.
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("External temperature under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("External temperature exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("Humidity under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("Humidity exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Byte 4 holds service due and the four certificate alerts, in bits
                            // 0x01 to 0x10.
                            j5++;
                            if ((EventStatus1[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("ServiceDue");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Here the client certificate alerts start at 0x02. This is a third
                            // bit layout for these alerts, besides the MCU one and the POE one.
                            if ((EventStatus1[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 1 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 2 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("IEEE802.1x Client 3 Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus1[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("IEEE802.1x CA Certificate Expiry Alert:Yes");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // There are at most 8 channels, one byte each. Example: channelSum = 3
                            // uses bytes 5, 6 and 7.
                            for (int j6 = 0; (j6 < 8) && (j6 < channelSum[i]); j6++)
                            {
                                // The cursor moves before the read, so channel 1 is byte 5 and
                                // channel 8, the last one read, is byte 12.
                                j5++;
                                // Channels are numbered from 1 with no split into ports, unlike
                                // the POE layout.
                                string j6_str = (j6 + 1).ToString();
                                if ((EventStatus1[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("Channel-" + j6_str + " Current under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("Channel-" + j6_str + " Current exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("Channel-" + j6_str + " Voltage under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("Channel-" + j6_str + " Voltage exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus1[i, j5] & 0x10) > 0)
                                {
                                    // Bit 0x10 of a PDU channel byte is a cycle-count alert, while
                                    // the same bit of a POE channel byte is an output fault.
                                    curTableName = ("Channel-" + j6_str + " Cycle Count exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                            }
                        }

                        // The SD16, SD4 and reset sections run for every flagged slot whatever
                        // deviceType is, including category 0. The SD16 layout reads EventStatus2
                        // from byte 0: first one byte per counted module, with j5 advanced after
                        // the read.
                        j5 = 0;
                        // SD16 module n is byte n - 1 of EventStatus2, taken from characters 2n -
                        // 2 and 2n - 1 of State[0], counted from zero.
                        for (int j6 = 0; (j6 < 24) && (j6 < sd16Sum[i]); j6++)
                        {
                            // Bits 0x01 to 0x08 of a module byte come from the second character of
                            // its pair, and 0x10 and 0x20 come from the first. Bits 0x40 and 0x80
                            // are not read.
                            if ((EventStatus2[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Event1 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus2[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Event2 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus2[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Temperature under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus2[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Temperature exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus2[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Humidity under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // Bit 0x20 is the last bit read from an SD16 module byte.
                            if ((EventStatus2[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("SD16-" + (j6 + 1).ToString() + " Humidity exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            // The cursor moves after the read here, so the output loop below
                            // starts at byte min(sd16Sum, 24).
                            j5++;
                        }
                        // j5 is not reset, so the output bytes start at index sd16Sum. Example
                        // with sd16Sum = 2: module bytes 0 and 1, SD16-1 outputs 2-17 and SD16-2
                        // outputs 18-33.
                        for (int j6 = 0; (j6 < 24) && (j6 < sd16Sum[i]); j6++)
                        {
                            // Each module has sixteen output bytes. Output j7 of module j6 is byte
                            // min(sd16Sum, 24) + j6 × 16 + j7.
                            for (int j7 = 0; j7 < 16; j7++)
                            {
                                // Output bytes use bits 0x01 to 0x20, so the top two bits of the
                                // first character of each pair are not read.
                                if ((EventStatus2[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus2[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus2[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus2[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus2[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus2[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Cycle count exceeds upper limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                // The cursor advances for every output, whether or not a bit was
                                // set, so each output keeps a fixed offset within its module.
                                j5++;
                            }
                        }

                        // SD4 reads EventStatus4, which comes from State[1], with the same
                        // module-then-output order. Example with sd4Sum = 3: module bytes 0-2,
                        // SD4-1 outputs 3-6, SD4-2 outputs 7-10 and SD4-3 outputs 11-14.
                        j5 = 0;
                        // SD4 module n is byte n - 1 of EventStatus4, which is read from State[1]
                        // rather than State[0].
                        for (int j6 = 0; (j6 < 24) && (j6 < sd4Sum[i]); j6++)
                        {
                            if ((EventStatus4[i, j5] & 0x01) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Event1 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus4[i, j5] & 0x02) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Event2 Active");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus4[i, j5] & 0x04) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Temperature under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus4[i, j5] & 0x08) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Temperature exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus4[i, j5] & 0x10) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Humidity under lower limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            if ((EventStatus4[i, j5] & 0x20) > 0)
                            {
                                curTableName = ("SD4-" + (j6 + 1).ToString() + " Humidity exceeds upper limit");
                                if (gEventTitle[i].Length <= 0)
                                {
                                    gEventTitle[i] += curTableName;
                                }
                                gEventBody[i] += prefix;
                                gEventBody[i] += curTableName;
                                gEventBody[i] += "\n";
                            }
                            j5++;
                        }
                        // The output loop continues from where the module loop left the cursor.
                        // Example: with sd4Sum = 2, the outputs start at byte 2.
                        for (int j6 = 0; (j6 < 24) && (j6 < sd4Sum[i]); j6++)
                        {
                            // Each module has four output bytes. Output j7 of module j6 is byte
                            // min(sd4Sum, 24) + j6 × 4 + j7.
                            for (int j7 = 0; j7 < 4; j7++)
                            {
                                if ((EventStatus4[i, j5] & 0x01) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus4[i, j5] & 0x02) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Current exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus4[i, j5] & 0x04) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage under lower Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus4[i, j5] & 0x08) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Voltage exceeds Upper Limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus4[i, j5] & 0x10) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " FAI status: Active");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                if ((EventStatus4[i, j5] & 0x20) > 0)
                                {
                                    curTableName = ("SD4-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " Cycle count exceeds upper limit");
                                    if (gEventTitle[i].Length <= 0)
                                    {
                                        gEventTitle[i] += curTableName;
                                    }
                                    gEventBody[i] += prefix;
                                    gEventBody[i] += curTableName;
                                    gEventBody[i] += "\n";
                                }
                                // The cursor advances for every output, set or not.
                                j5++;
                            }
                        }

                        // The reset grid has a fixed layout. The byte for module j6, output j7 is
                        // j6 * 16 + j7, and j5 advances even for modules that were not counted, so
                        // positions never shift with the counts. Example: M8-2-3 is byte 1 * 16 +
                        // 2 = 18, which is characters 36 and 37 of the event string.
                        j5 = 0;
                        // The grid walks all 24 × 16 = 384 cells for every flagged slot, whatever
                        // the counts are. Only the messages depend on the counts.
                        for (int j6 = 0; j6 < 24; j6++)
                        {
                            // One byte serves two outputs. Example: module 2, output 3 is tested
                            // once as M8-2-3 and once as SD16-2-3.
                            for (int j7 = 0; j7 < 16; j7++)
                            {
                                // The low nibble of each grid byte belongs to M8 (0x01 manual,
                                // 0x02 schedule, 0x04 current, 0x08 voltage) and the high nibble
                                // belongs to SD16 (0x10 to 0x80 in the same order). j7 runs to 16
                                // here for M8 as well, so bits at M8 output positions 9 to 16 are
                                // reported with those numbers.
                                if (j6 < m8sSum[i])
                                {
                                    // Example: 0x01 at byte 0, with m8sSum of at least 1, reports
                                    // a manual reset of M8-1-1.
                                    if ((EventStatus3[i, j5] & 0x01) > 0)
                                    {
                                        // The user ID comes from the event row consumed for this
                                        // device in this poll. Without one, the line ends without
                                        // a user.
                                        if (s_userID[i].Length > 0)
                                        {
                                            // The user ID follows a fixed phrase, and the text of
                                            // Event[2] is copied into the line as it is.
                                            curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " manual reset output power by User " + s_userID[i]);
                                        }
                                        else
                                        {
                                            curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " manual reset output power");
                                        }
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    // Bits 0x02 to 0x08 are automatic resets, and their lines
                                    // never carry a user ID, even when one was taken from the
                                    // event.
                                    if ((EventStatus3[i, j5] & 0x02) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power by schedule");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus3[i, j5] & 0x04) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power duo to current static value");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus3[i, j5] & 0x08) > 0)
                                    {
                                        curTableName = ("M8-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power duo to voltage static value");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                }
                                // The SD16 half of the byte is tested even when the M8 half has
                                // already reported something, so one byte can yield up to eight
                                // lines.
                                if (j6 < sd16Sum[i])
                                {
                                    // Bit 0x10 comes from the first character of the pair. So "10"
                                    // at characters 0 and 1 is an SD16-1-1 manual reset, while
                                    // "01" there is an M8-1-1 manual reset.
                                    if ((EventStatus3[i, j5] & 0x10) > 0)
                                    {
                                        if (s_userID[i].Length > 0)
                                        {
                                            curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " manual reset output power by User " + s_userID[i]);
                                        }
                                        else
                                        {
                                            curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " manual reset output power");
                                        }
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    // Bits 0x20 to 0x80 carry the M8 meanings shifted into the
                                    // high nibble: reset by schedule, by current and by voltage.
                                    if ((EventStatus3[i, j5] & 0x20) > 0)
                                    {
                                        curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power by schedule");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus3[i, j5] & 0x40) > 0)
                                    {
                                        curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power duo to current static value");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                    if ((EventStatus3[i, j5] & 0x80) > 0)
                                    {
                                        curTableName = ("SD16-" + (j6 + 1).ToString() + "-" + (j7 + 1).ToString() + " auto reset output power duo to voltage static value");
                                        if (gEventTitle[i].Length <= 0)
                                        {
                                            gEventTitle[i] += curTableName;
                                        }
                                        gEventBody[i] += prefix;
                                        gEventBody[i] += curTableName;
                                        gEventBody[i] += "\n";
                                    }
                                }
                                // The cursor ends at 384 after the last cell and is not read again
                                // for this slot.
                                j5++;
                            }
                        }
                        // This closing newline pairs with the leading one added when the body was
                        // started.
                        gEventBody[i] += "\n";
                    }
                }
            }
            catch (Exception myEx1)
            {
                // Only the message is logged here, unlike the inner catches, which log the full
                // exception text.
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + myEx1.Message + " Ex0999999942; }\r\n";
            }
        }
    }
}

/*
 * Keeps the shared gNLStatus device-slot array in step with the NL4 database table and drives
 * firmware upgrades of those slots. Read_NLStatusFromSQL copies database rows into slots by
 * position. CheckNLStatusFromSQL deletes surplus rows and blanks every slot from gLimitDeviceSum
 * upward. CheckNLUpdate starts an upgrade on a qualifying slot or times one out, and
 * CheckNLUpdateFailStatus clears a timeout once the device reports the target version. Every
 * method appends its problems to the shared warning string rather than throwing.
 */
using System;
using System.ServiceProcess;
using System.Management;
using MySql.Data.MySqlClient;
using System.Net.Sockets;
using System.Data;

using System.Security.Cryptography;



using System.Threading;

namespace CalriTro
{
    public partial class CalriTro : ServiceBase
    {

         /// <summary>
         /// Scans the slots once per call and either times out a running upgrade or flags at most
         /// one idle, enabled slot to begin upgrading.
         /// </summary>
         private void CheckNLUpdate()
        {
            try
            {
                // If no slot qualifies, this stays 0, so slot 0 is re-tested against the full
                // condition below and nothing starts unless slot 0 itself qualifies.
                int updateIndex = 0;
                long nowTime = 0;

                // TickCount is milliseconds since system start, held in an int that wraps, and is
                // widened to long here.
                nowTime = Environment.TickCount;

                for (int i = 0; i < gNLStatus.Length; i++)
                {
                    // An empty MAC marks an unused slot, which is skipped.
                    if (gNLStatus[i].MAC.Length <= 0)
                    {
                        continue;
                    }

                    if (gNLStatus[i].UpdateFlag == 1)
                    {
                        // A start time that is missing or later than now, as after a TickCount
                        // wrap, restarts the clock so the elapsed time below is never negative.
                        if (gNLStatus[i].StartTime <= 0 || nowTime < gNLStatus[i].StartTime)
                        {
                            gNLStatus[i].StartTime = nowTime;
                        }

                        // The limit is 15 * 60 * 1000 = 900000 ms. For example, StartTime 1000 and
                        // nowTime 901001 give 900001, which times out.
                        if (nowTime - gNLStatus[i].StartTime > 15 * 60 * 1000)
                        {
                            // Status 3 marks the timeout and is later cleared by
                            // CheckNLUpdateFailStatus. The return ends the scan, so no new upgrade
                            // is started in the same call.
                            gNLStatus[i].UpdateFlag = 0;
                            gNLStatus[i].UpdateStatus = 3;
                            gNLStatus[i].StartTime = 0;
                            gNLStatus[i].UpdateCnt = 0;
                            gNLStatus[i].CurrentOperationStatus = 0;
                            warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ MAC = " + gNLStatus[i].MAC + " UpdateStatus = 3 [Timeout]; }\r\n";
                            return;
                        }
                    }

                    // A slot flagged for update whose operation status is still 0 stops the scan
                    // before any new upgrade is chosen.
                    if (gNLStatus[i].UpdateFlag == 1 && gNLStatus[i].CurrentOperationStatus == 0)
                    {
                        return;
                    }

                    // Candidate test: the upgrade enable bit is set, the check flag is set, the
                    // slot is idle, and its status is 1. A later match overwrites an earlier one,
                    // so the highest qualifying index wins.
                    if ((gNLStatus[i].EnableUpdateFlag & gNLUpdateEnableBit_UPGRADE) == gNLUpdateEnableBit_UPGRADE && gNLStatus[i].CheckUpdateFlag == 1 && gNLStatus[i].CurrentOperationStatus == 0 && gNLStatus[i].UpdateStatus == 1)
                    {
                        updateIndex = i;
                    }
                }

                if (gNLStatus[updateIndex].MAC.Length > 0)
                {
                    // The re-test also requires UpdateFlag 0, so a slot that is already upgrading
                    // is not restarted and its StartTime is not reset.
                    if ((gNLStatus[updateIndex].EnableUpdateFlag & gNLUpdateEnableBit_UPGRADE) == gNLUpdateEnableBit_UPGRADE && gNLStatus[updateIndex].CheckUpdateFlag == 1 && gNLStatus[updateIndex].UpdateFlag == 0 && gNLStatus[updateIndex].CurrentOperationStatus == 0 && gNLStatus[updateIndex].UpdateStatus == 1)
                    {
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ MAC = " + gNLStatus[updateIndex].MAC + " ************* Upgrade position = " + updateIndex.ToString() + "; }\r\n";
                        // The flag and StartTime set here are what the timeout check above
                        // measures on later calls.
                        gNLStatus[updateIndex].UpdateFlag = 1;
                        gNLStatus[updateIndex].StartTime = nowTime;
                        gNLStatus[updateIndex].UpdateCnt = 0;
                    }
                }

            }
            catch (Exception Ex)
            {
                // Any exception becomes a timestamped line in warning, and the slot array is left
                // as it was at the point of failure.
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + Ex.Message + " Ex41; }\r\n";
            }
        }
        /// <summary>
        /// Returns slots with a timed-out upgrade to status 0 once their reported version has
        /// reached the upgrade target.
        /// </summary>
        private void CheckNLUpdateFailStatus()
        {
            try
            {
                for (int i = 0; i < gNLStatus.Length; i++)
                {
                    if (gNLStatus[i].MAC.Length <= 0)
                    {
                        continue;
                    }

                    // Only slots in timeout status 3 are considered.
                    if (gNLStatus[i].UpdateStatus != 3)
                    {
                        continue;
                    }

                    if (gNLStatus[i].MAC != gNLStatus[i].MAC)
                    {
                        continue;
                    }

                    // This is a plain string comparison. Equal values mean the device now runs the
                    // target version, so status 0 clears the timeout.
                    if (gNLStatus[i].UpgradeVersion == gNLStatus[i].Version)
                    {
                        gNLStatus[i].UpdateStatus = 0;
                    }
                }
            }
            catch (Exception Ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + Ex.Message + " Ex4190990; }\r\n";
            }
        }

        /// <summary>
        /// Prunes database rows that have no active slot once the row count exceeds
        /// gLimitDeviceSum, then blanks every slot above the limit.
        /// </summary>
        private void CheckNLStatusFromSQL()
        {
            try
            {
                // A local buffer of 1024 fresh records that queryNL4Data fills by ref. The number
                // of rows filled is its return value.
                NL4StructClass[] NL4Status = new NL4StructClass[1024];
                for (int i = 0; i < 1024; i++)
                {
                    NL4Status[i] = new NL4StructClass();
                }

                try
                {
                    DatabaseOperationClass loDatabaseOperation;
                    loDatabaseOperation = new DatabaseOperationClass();

                    if (loDatabaseOperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
                    {
                        try
                        {
                            // A nonzero result from isNL4DataTable leads to creating the table
                            // before it is queried.
                            if (loDatabaseOperation.isNL4DataTable() != 0)
                            {

                                loDatabaseOperation.createNL4DataTable();
                            }


                            int NL4Sum = 0;
                            NL4Sum = loDatabaseOperation.queryNL4Data(ref NL4Status);

                            // Pruning happens only when the database holds more rows than
                            // gLimitDeviceSum.
                            if (NL4Sum > gLimitDeviceSum)
                            {
                                for (int i = 0; i < NL4Sum; i++)
                                {
                                    bool bFlag = false;
                                    // A row survives only if its MAC matches an active slot (Flag
                                    // 1) among the first gLimitDeviceSum slots. For example, with
                                    // a limit of 2, rows A, B and C, and slots A and B active, row
                                    // C is deleted. The cost is NL4Sum times gLimitDeviceSum
                                    // comparisons.
                                    for (int j = 0; j < gLimitDeviceSum; j++)
                                    {
                                        if (gNLStatus[j].Flag == 1)
                                        {
                                            if (gNLStatus[j].MAC == NL4Status[i].MAC_Address)
                                            {
                                                bFlag = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (bFlag == false)
                                    {
                                        loDatabaseOperation.deleteNL4Data(NL4Status[i].MAC_Address);

                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else
                    {
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x0015); }\r\n";
                    }

                    // closeDatabase is called whether or not the connection succeeded. Exceptions
                    // from this block are swallowed without logging.
                    loDatabaseOperation.closeDatabase();
                }
                catch (Exception)
                {
                }


                // Slots from gLimitDeviceSum through 1023 are reset to empty defaults even if the
                // database step failed. This requires gNLStatus to hold at least 1024 entries.
                for (int i = gLimitDeviceSum; i < 1024; i++)
                {
                    gNLStatus[i].Flag = 0;
                    gNLStatus[i].IP = "";
                    // An empty MAC makes every other scan in this class skip the slot.
                    gNLStatus[i].MAC = "";


                    gNLStatus[i].SiteID = "";
                    gNLStatus[i].Status = "";
                    gNLStatus[i].FAI = "";
                    gNLStatus[i].ClinetID = "";
                    gNLStatus[i].DisableHTTP = "";
                    gNLStatus[i].HttpPort = "";
                    gNLStatus[i].Version = "";


                    gNLStatus[i].VpnIP = "";
                    gNLStatus[i].RemoteIP = "";
                    gNLStatus[i].ReciveTime = 0;
                    gNLStatus[i].ViewEnable = 0;

                    gNLStatus[i].OnOff = "";
                    gNLStatus[i].OffTime = "";
                    // Date fields are reset to the current time, not to a fixed sentinel.
                    gNLStatus[i].OffDateTime = DateTime.Now;

                    gNLStatus[i].EmailFlag = false;
                    gNLStatus[i].OnDateTime = DateTime.Now;

                    gNLStatus[i].OnTime = "";

                    gNLStatus[i].HashKey = "";
                    gNLStatus[i].HTTPSPort = "";

                    gNLStatus[i].ExecutionStatus = "";
                    gNLStatus[i].ServiceStu = "";

                    gNLStatus[i].ConnectDateTime = DateTime.Now;
                    gNLStatus[i].OfflineDateTime = DateTime.Now;
                    gNLStatus[i].FlashState = 0;

                    gNLStatus[i].DeviceType = "";
                    gNLStatus[i].GroupName = "";
                    gNLStatus[i].GroupDescription = "";
                    gNLStatus[i].LastRealServiceDue = 0;
                    gNLStatus[i].LastRealStatues = 0;
                    gNLStatus[i].EventState1 = "";
                    gNLStatus[i].EventState2 = "";
                    gNLStatus[i].EventState3 = "";



                    gNLStatus[i].iframe = 0;


                    gNLStatus[i].UpdateFilePath = "";
                    // Clearing the upgrade fields keeps CheckNLUpdate from choosing or timing out
                    // these slots.
                    gNLStatus[i].EnableUpdateFlag = 0;
                    gNLStatus[i].CheckUpdateFlag = 0;

                    gNLStatus[i].UpdateFlag = 0;
                    gNLStatus[i].RebootFlag = 0;

                    gNLStatus[i].UpgradeDeviceType = 0;

                    gNLStatus[i].UpdateStatus = 0;

                    gNLStatus[i].UpdateCnt = 0;

                    gNLStatus[i].OperationType = 0;
                    gNLStatus[i].CurrentOperationStatus = 0;

                    gNLStatus[i].UpgradeVersion = "";

                    gNLStatus[i].StartTime = 0;


                }
            }
            catch (Exception Ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + Ex.Message + " Ex42; }\r\n";
            }
        }


        /// <summary>
        /// Loads database rows into gNLStatus so that row i lands in slot i. Slots at or beyond the
        /// returned row count keep their previous contents.
        /// </summary>
        private void Read_NLStatusFromSQL()
        {
            try
            {
                NL4StructClass[] NL4Status = new NL4StructClass[1024];
                for (int i = 0; i < 1024; i++)
                {
                    NL4Status[i] = new NL4StructClass();
                }

                try
                {
                    DatabaseOperationClass loDatabaseOperation;
                    loDatabaseOperation = new DatabaseOperationClass();

                    if (loDatabaseOperation.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
                    {
                        try
                        {
                            if (loDatabaseOperation.isNL4DataTable() != 0)
                            {

                                loDatabaseOperation.createNL4DataTable();
                            }


                            int NL4Sum = 0;
                            // NL4Sum is the number of rows filled, and it also bounds the copy
                            // loop below.
                            NL4Sum = loDatabaseOperation.queryNL4Data(ref NL4Status);

                            for (int i = 0; i < NL4Sum; i++)
                            {
                                gNLStatus[i].Flag = 1;

                                // The numeric device type is kept in UpgradeDeviceType, and its
                                // string form goes into DeviceType.
                                gNLStatus[i].UpgradeDeviceType = NL4Status[i].DeviceType;


                                gNLStatus[i].MAC = NL4Status[i].MAC_Address;
                                gNLStatus[i].VpnIP = NL4Status[i].VPN_Address;
                                gNLStatus[i].RemoteIP = NL4Status[i].WAN_Address;
                                gNLStatus[i].DeviceType = NL4Status[i].DeviceType.ToString();
                                gNLStatus[i].GroupName = NL4Status[i].GroupName;
                                gNLStatus[i].OfflineDateTime = NL4Status[i].OfflineTime;
                                gNLStatus[i].ConnectDateTime = NL4Status[i].ConnectTime;
                                gNLStatus[i].ExecutionStatus = NL4Status[i].NL4ExecutionStatus.ToString();
                                gNLStatus[i].HTTPSPort = NL4Status[i].S_Port.ToString();
                                gNLStatus[i].HashKey = NL4Status[i].HashKey;
                                gNLStatus[i].OnOff = NL4Status[i].NL4ConnectStatus;
                                gNLStatus[i].Version = NL4Status[i].NL4Verision;
                                gNLStatus[i].FAI = NL4Status[i].FAI.ToString();
                                // Maps the numeric status to a string: 5 or more gives "1", 2 to 4
                                // gives "0", 1 gives "-1", and below 1 gives "0". For example, 3
                                // yields "0".
                                if (NL4Status[i].Status >= 5)
                                    gNLStatus[i].Status = "1";
                                else if (NL4Status[i].Status >= 2)
                                    gNLStatus[i].Status = "0";
                                else if (NL4Status[i].Status >= 1)
                                    gNLStatus[i].Status = "-1";
                                else gNLStatus[i].Status = "0";

                                // The receive time is stamped at load time from TickCount, not
                                // read from the database.
                                gNLStatus[i].ReciveTime = Environment.TickCount;

                                gNLStatus[i].SiteID = NL4Status[i].SiteId;
                                gNLStatus[i].ClinetID = NL4Status[i].ClientId;
                                gNLStatus[i].HttpPort = NL4Status[i].Port.ToString();
                                gNLStatus[i].IP = NL4Status[i].IPv4;
                                gNLStatus[i].DisableHTTP = NL4Status[i].HttpStatus.ToString();

                                gNLStatus[i].iframe = NL4Status[i].Iframe;
                            }
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else
                    {
                        // A failed connection only logs this line. Slots are left untouched, and
                        // closeDatabase below still runs.
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x001895); }\r\n";
                    }

                    loDatabaseOperation.closeDatabase();
                }
                catch (Exception)
                {
                }


                
            }
            catch (Exception Ex)
            {
                // Only exceptions raised outside the inner database block reach this log line.
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + Ex.Message + " Ex420988; }\r\n";
            }
        }

    }
}

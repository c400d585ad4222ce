/*
 * Background maintenance for the service. Methods here append text to the shared warning buffer,
 * and Write_Log later flushes it to a daily log file. Device entries in gNLStatus are marked
 * offline after a reporting timeout. Check_UpgradeVersionStatus first calls CheckUpdateEnable,
 * which probes a port range to download a firmware XML over HTTPS and writes each device's
 * version, release notes, download URLs and CRCs into MySQL tables. It then compares the stored
 * MSM version with the running gVERSION and sets or clears an alert bit. History worker threads
 * split the gHistory* slot arrays by stride and pass each filled slot to a device-specific reader,
 * while static helpers compute CRC-32 and record download progress in shared fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using MySql.Data.MySqlClient;
using System.Security;
using System.Management;
using System.IO;
using System.ComponentModel;
using MSMCommon.Model;


namespace CalriTro
{
    public partial class CalriTro: ServiceBase
    {
        #region Write_Log()
        /// <summary>
        /// Flushes the shared warning buffer, which the other methods here fill, to today's file
        /// under gDirectoryPWD's Log folder, and does nothing while the buffer is empty. Paths are
        /// joined by plain concatenation, so gDirectoryPWD must end with a path separator. Any
        /// failure, including a missing Log folder, is caught and dropped.
        /// </summary>
        private void Write_Log()
        {
            try
            {
                if (warning.Length > 0)
                {

                    // Each flush begins with one timestamped header that carries gVERSION,
                    // followed by every line collected since the previous flush.
                    String strdata = "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ TORRINOR MSM Ver " + gVERSION + " }\r\n";
                    strdata += warning;
                    // The buffer is emptied before the file is written, so text from a write that
                    // fails is not kept for the next call.
                    warning = "";
                    String path = gDirectoryPWD;
                    try
                    {
                        // Retention removes only the file dated exactly 365 days back, under both
                        // the dated Log-folder name and the shorter month-day name in the base
                        // folder. A day on which nothing is logged leaves that day's year-old file
                        // in place. Deletion errors are ignored so that logging still goes ahead.
                        DateTime lastYear = DateTime.Now.AddDays(-365);
                        if (File.Exists(path + "Log\\MSMlog_" + lastYear.ToString("yyyy_MM_dd") + ".txt"))
                        {
                            File.Delete(path + "Log\\MSMlog_" + lastYear.ToString("yyyy_MM_dd") + ".txt");
                        }
                        if (File.Exists(path + "MSMlog_" + lastYear.ToString("MMdd") + ".txt"))
                        {
                            File.Delete(path + "MSMlog_" + lastYear.ToString("MMdd") + ".txt");
                        }
                    }
                    catch (Exception msgex)
                    {
                    }

                    path = path + "Log\\MSMlog_" + DateTime.Now.ToString("yyyy_MM_dd") + ".txt";
                    // gLogDate holds the date of the last flush. On the first flush whose date
                    // differs, gMachineInfo is appended once, so each day's file carries the
                    // machine details.
                    if (gLogDate != DateTime.Now.ToString("yyyy_MM_dd"))
                    {
                        gLogDate = DateTime.Now.ToString("yyyy_MM_dd");
                        strdata += gMachineInfo;
                    }

                    // Opens in append mode, so every flush on the same day adds to one file, which
                    // is created by the first write of that day.
                    using (StreamWriter outputFile = new StreamWriter(path, true))
                    {
                        outputFile.WriteLine(strdata);
                    }
                }
            }
            catch (Exception msgex)
            {
            }
        }
        #endregion



        #region Check_OfflineDevice()
        /// <summary>
        /// Scans the first 1024 entries of gNLStatus, so the array must hold at least that many.
        /// Each active entry (Flag 1) that is still On but has not reported within its timeout is
        /// switched to Offline, and its offline text is built. Times are milliseconds from
        /// Environment.TickCount, the clock that ReciveTime is compared against.
        /// </summary>
        private void Check_OfflineDevice()
        {
            long tickCount = 0;
            long maxWaitTime = 0;


            tickCount = Environment.TickCount;

            for (int i = 0; i < 1024; i++)
            {
                if (gNLStatus[i].Flag == 1)
                {
                    if (gNLStatus[i].UpdateFlag == 1)
                    {
                        // A device with UpdateFlag 1 gets 23 minutes (1,380,000 ms) before it
                        // counts as offline; every other device gets 5 minutes (300,000 ms).
                        maxWaitTime = 23L * 60L * 1000L;  //23分鐘
                    }
                    else
                    {

                        maxWaitTime = 5L * 60L * 1000L; //5分鐘

                    }
                    // A receive time more than 3 seconds ahead of now, as after the tick counter
                    // wraps, is reset to now. The device then gets a fresh full timeout instead of
                    // a negative gap.
                    if (gNLStatus[i].ReciveTime > tickCount + 3000)
                    {
                        gNLStatus[i].ReciveTime = tickCount;
                    }

                    // Worked case: ReciveTime 1,000,000, now 1,400,000 and UpdateFlag 0 give a gap
                    // of 400,000 > 300,000, so the device goes offline. OnOff becomes Off below,
                    // so the same device is not reported again until something sets it back On.
                    if (gNLStatus[i].OnOff.Contains("On") && (tickCount - gNLStatus[i].ReciveTime) > maxWaitTime)
                    {
                        {
                            DateTime currentDateTime = System.DateTime.Now;
                            // Raises the pending offline-email flag and restarts its wait counter,
                            // so every newly offline device restarts that count.
                            gOffLineEmailWaitToSendFlag = true;
                            gOffLineEmailWaitToSendTimeCnt = 0;

                            gNLStatus[i].Status = "-1"; //Offline
                            gNLStatus[i].OnOff = "Off"; //Offline
                            gNLStatus[i].EmailFlag = false;
                            gNLStatus[i].OffDateTime = currentDateTime;
                            Byte DeviceType = 0;
                            string strOfflineInfo = "";

                            // An empty DeviceType is treated as 0. Any other value must parse as a
                            // number from 0 to 255, or Convert.ToByte throws out of this method
                            // and the remaining entries are not scanned.
                            if (gNLStatus[i].DeviceType.Length > 0)
                            {
                                DeviceType = Convert.ToByte(gNLStatus[i].DeviceType);
                            }
                            // Only the label changes with the type: 1, 3, 6, 7 and 8 give NPR, 0
                            // and 2 give NL4, 4 and 5 give NLX, 9 gives PDU, and any other value
                            // gives Device.
                            switch (DeviceType)
                            {
                                case 1:
                                case 3:
                                case 6:
                                case 7:
                                case 8:
                                    {
                                        strOfflineInfo = "NPR SiteID :" + gNLStatus[i].SiteID + " Offline at " + currentDateTime.ToString("MM/dd/yyyy HH:mm:ss ");
                                    }
                                    break;
                                case 0:
                                case 2:
                                    {
                                        strOfflineInfo = "NL4 SiteID :" + gNLStatus[i].SiteID + " Offline at " + currentDateTime.ToString("MM/dd/yyyy HH:mm:ss ");
                                    }
                                    break;
                                case 4:
                                case 5:
                                    {
                                        strOfflineInfo = "NLX SiteID :" + gNLStatus[i].SiteID + " Offline at " + currentDateTime.ToString("MM/dd/yyyy HH:mm:ss ");
                                    }
                                    break;
                                case 9:
                                    {
                                        strOfflineInfo = "PDU SiteID :" + gNLStatus[i].SiteID + " Offline at " + currentDateTime.ToString("MM/dd/yyyy HH:mm:ss ");
                                    }
                                    break;
                                default:
                                    {
                                        strOfflineInfo = "Device SiteID :" + gNLStatus[i].SiteID + " Offline at " + currentDateTime.ToString("MM/dd/yyyy HH:mm:ss ");
                                    }
                                    break;
                            }

                            gNLStatus[i].OfflineDateTime = currentDateTime;
                            // TimeSpan text for a negative offset already starts with '-', for
                            // example (UTC-05:00:00). A non-negative offset has no sign, so '+' is
                            // added, for example (UTC+08:00:00). BaseUtcOffset is the standard
                            // offset and ignores daylight saving.
                            if ((TimeZoneInfo.Local.BaseUtcOffset.ToString()).Contains('-')) // hours < 0
                            {
                                strOfflineInfo += "(UTC" + TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }
                            else if ((TimeZoneInfo.Local.BaseUtcOffset.ToString()).Contains('+'))
                            {
                                strOfflineInfo += "(UTC" + TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }
                            else
                            {
                                strOfflineInfo += "(UTC+" + TimeZoneInfo.Local.BaseUtcOffset.ToString() + ");\r\n";
                            }

                            // OnTime is cleared so that only the offline text describes the
                            // device's latest change.
                            gNLStatus[i].OffTime = strOfflineInfo;
                            gNLStatus[i].OnTime = "";

                            // Set once for each device taken offline in this scan; this method
                            // never clears it.
                            gReceiveFlag = 1;

                        }
                    }
                }
            }
        }
        #endregion

        #region Check_UpgradeVersionStatus()

        /// <summary>
        /// Certificate callback that accepts a server certificate only when .NET reports no SSL
        /// policy errors for it.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }




        /// <summary>
        /// Downloads the firmware description XML and stores per-device firmware data in the
        /// database. Returns true whenever the XML file was fetched, whether or not the later
        /// database writes succeed.
        /// </summary>
        private Boolean CheckUpdateEnable()
        {
            Boolean result = false;
            try
            {
                // Both settings are process-wide on ServicePointManager, so they also apply to
                // every later HTTPS request the service makes, not only the ones here.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; // 修改成支援 TLS 1.2


                String path = "";
                String url = "";
                path = gDirectoryPWD + gDefaultFirmwareWebsiteXMLName;
                try
                {
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Start to check new version file... }\r\n";
                    // Tries each port from Min to Max inclusive and stops at the first one that
                    // yields the file. For example, with three ports where the first two time out,
                    // the third is recorded in gCheckFirmwareWebsiteHttpsPort. If no port
                    // succeeds, that field keeps its earlier value.
                    for (int i = gDefaultFirmwareWebsiteHttpsPortRangeMin; i <= gDefaultFirmwareWebsiteHttpsPortRangeMax; i++)
                    {
                        url = gDefaultFirmwareWebsiteHttpsURL + i.ToString() + "/" + gDefaultFirmwareWebsiteXMLName;
                        // The local copy is deleted before every attempt, so its presence
                        // afterwards means this port's attempt created it rather than an earlier
                        // run.
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        try
                        {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                            // A 3-second timeout per port bounds a full scan at roughly 3 seconds
                            // times the number of ports.
                            request.Timeout = 3000;
                            request.KeepAlive = false;
                            var response = (HttpWebResponse)request.GetResponse();
                            var stream = response.GetResponseStream();

                            using (var fileStream = File.Create(path))
                            {
                                stream.CopyTo(fileStream);
                            }
                            response.Close();
                        }
                        catch (Exception msgex)
                        {
                        }

                        if (File.Exists(path))
                        {
                            gCheckFirmwareWebsiteHttpsPort = i;
                            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Checked new version file[" + gCheckFirmwareWebsiteHttpsPort.ToString() + "]; }\r\n";
                            break;
                        }
                    }
                }
                catch (Exception msgex)
                {
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex61; }\r\n";
                }


                // The result depends only on the downloaded file being present.
                if (File.Exists(path))
                {
                    result = true;
                }

                if (result)
                {
                    // A load failure lands in the outer catch and is logged. A document without a
                    // Firmware root skips all of the database work.
                    XDocument doc = XDocument.Load(path);
                    if (doc != null)
                    {
                        XElement HiStreamingTools = doc.Element("Firmware");
                        if (HiStreamingTools != null)
                        {
                            try
                            {
                                DatabaseOperationClass dbOP = new DatabaseOperationClass();
                                dbOP.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                                if (dbOP.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
                                {
                                    // Parallel arrays indexed by device position i, eight entries
                                    // each to match the eight device names below. Each entry gives
                                    // the child tag to read for that device; an empty string means
                                    // the device has no such tag, and its lookup is skipped.
                                    // Positions 4 and 5 use prefixed tag names.
                                    string[] strName_Dir = { "DIR", "DIR", "DIR", "DIR", "DIR", "DIR", "DIR", "DIR" };
                                    string[] strName_Ver = { "Ver", "Ver", "Ver", "Ver", "RENVETEC-Ver", "RENVETEC-Ver", "Ver", "Ver" };
                                    string[] strName_CRC = { "CRC", "CRC", "CRC", "CRC", "TORRINOR-CRC", "TORRINOR-CRC", "CRC", "CRC" };
                                    string[] strName_H_CRC = { "", "H-CRC", "H-CRC", "H-CRC", "RENVETEC-CRC", "RENVETEC-CRC", "", "" };
                                    string[] strName_M_CRC = { "", "M-CRC", "M-CRC", "M-CRC", "", "", "", "" };

                                    string[] strName_Name = { "Name", "Name", "Name", "Name", "TORRINOR-Name", "TORRINOR-Name", "Name", "Name" };
                                    string[] strName_H_Name = { "", "H-Name", "H-Name", "H-Name", "RENVETEC-Name", "RENVETEC-Name", "", "" };
                                    string[] strName_M_Name = { "", "M-Name", "M-Name", "M-Name", "", "", "", "" };

                                    string[] strName_ReleaseNotes = { "ReleaseNotes", "ReleaseNotes", "ReleaseNotes", "ReleaseNotes", "RENVETEC-ReleaseNotes", "RENVETEC-ReleaseNotes", "ReleaseNotes", "ReleaseNotes" };
                                    string[] strName_Date = { "Date", "Date", "Date", "Date", "RENVETEC-Date", "RENVETEC-Date", "Date", "Date" };

                                    string[] strDeviceNameMSM = null;
                                    string[] strDeviceNameXML = null;

                                    // Both modes use the same lists. Device i is read from the XML
                                    // element strDeviceNameMSM[i] and stored in the database under
                                    // strDeviceNameXML[i]; for example, element ALL-NL4 is stored
                                    // as NL4.
                                    if (gMSMForMultiClientFlag == "1")
                                    {
                                        strDeviceNameXML = new string[] { "MSM", "NL4", "NG2", "NLX", "NPR", "NPX", "POE", "SWT" };
                                        strDeviceNameMSM = new string[] { "MSM-Eterprise", "ALL-NL4", "ALL-NG2", "ALL-NLX", "NVO-NPR", "NXP-NPR", "POE-G2P", "SWT-G2P" };
                                    }
                                    else
                                    {  //MSM
                                        strDeviceNameXML = new string[] { "MSM", "NL4", "NG2", "NLX", "NPR", "NPX", "POE", "SWT" };
                                        strDeviceNameMSM = new string[] { "MSM-Eterprise", "ALL-NL4", "ALL-NG2", "ALL-NLX", "NVO-NPR", "NXP-NPR", "POE-G2P", "SWT-G2P" };
                                    }


                                    for (int i = 0; i < strDeviceNameXML.Length; i++)
                                    {
                                        // All fields start empty. A device whose element or tags
                                        // are missing still gets a row, with an empty version and
                                        // CRCs and with URLs whose name segments are empty.
                                        string FirmwareVersion = "";
                                        string ReleaseDate = "";
                                        string Improvements = "";
                                        string strFirmwareNameKeyText = "";
                                        string strFirmware1NameKeyText = "";
                                        string strFirmware2NameKeyText = "";
                                        string strFirmware1CRCKeyText = "";
                                        string strFirmware2CRCKeyText = "";
                                        string strFirmware3CRCKeyText = "";
                                        string strFirmwarePathKeyText = "";
                                        // Parse errors for one device are swallowed so that the
                                        // remaining devices are still processed.
                                        try
                                        {
                                            XElement nl4Element = HiStreamingTools.Element(strDeviceNameMSM[i]);
                                            if (nl4Element != null)
                                            {
                                                XElement versionElement = nl4Element.Element(strName_Ver[i]);
                                                if (versionElement != null)
                                                {
                                                    FirmwareVersion = versionElement.Value;
                                                }
                                                XElement dateElement = nl4Element.Element(strName_Date[i]);
                                                if (dateElement != null)
                                                {
                                                    ReleaseDate = dateElement.Value;
                                                }
                                                XElement releaseNotesElement = nl4Element.Element(strName_ReleaseNotes[i]);
                                                if (releaseNotesElement != null)
                                                {
                                                    Improvements = releaseNotesElement.Value;
                                                }

                                                XElement nameElement = nl4Element.Element(strName_Name[i]);
                                                if (nameElement != null)
                                                {
                                                    strFirmwareNameKeyText = nameElement.Value;
                                                }

                                                // H-Name and M-Name fill the second and third file
                                                // names, and CRC, H-CRC and M-CRC fill the three CRC
                                                // slots in the same order.
                                                if (strName_H_Name[i].Length > 0)
                                                {
                                                    XElement n2alm4element = nl4Element.Element(strName_H_Name[i]);
                                                    if (n2alm4element != null)
                                                    {
                                                        strFirmware1NameKeyText = n2alm4element.Value;
                                                    }
                                                }
                                                if (strName_M_Name[i].Length > 0)
                                                {
                                                    XElement m2alm4element = nl4Element.Element(strName_M_Name[i]);
                                                    if (m2alm4element != null)
                                                    {
                                                        strFirmware2NameKeyText = m2alm4element.Value;
                                                    }

                                                }

                                                XElement crcElement = nl4Element.Element(strName_CRC[i]);
                                                if (crcElement != null)
                                                {
                                                    strFirmware1CRCKeyText = crcElement.Value;
                                                }
                                                if (strName_H_CRC[i].Length > 0)
                                                {
                                                    XElement n2alcrcelement = nl4Element.Element(strName_H_CRC[i]);
                                                    if (n2alcrcelement != null)
                                                    {
                                                        strFirmware2CRCKeyText = n2alcrcelement.Value;
                                                    }
                                                }
                                                if (strName_M_CRC[i].Length > 0)
                                                {
                                                    XElement m2alcrcelement = nl4Element.Element(strName_M_CRC[i]);
                                                    if (m2alcrcelement != null)
                                                    {
                                                        strFirmware3CRCKeyText = m2alcrcelement.Value;
                                                    }

                                                }


                                                XElement dirElement = nl4Element.Element(strName_Dir[i]);
                                                if (dirElement != null)
                                                {
                                                    strFirmwarePathKeyText = dirElement.Value;
                                                }
                                            }
                                        }
                                        catch (Exception msgex)
                                        {
                                        }

                                        try
                                        {
                                            // A nonzero result from each is...Table check leads to
                                            // that table being created before it is used.
                                            if (dbOP.isMultiUserConfigureTable() != 0)
                                            {
                                                dbOP.createMultiUserConfigureTable();
                                            }
                                            if (dbOP.isMultiUserUpgradeTable() != 0)
                                            {
                                                dbOP.createMultiUserUpgradeTable();
                                            }

                                            // One upgrade row per configured user is added for
                                            // this device. The same UserData object is reused,
                                            // with only its two name fields changed on each pass.
                                            List<MultiUserConfigureClass> multiUserConfigureData = new List<MultiUserConfigureClass>();
                                            int count = 0;
                                            count = dbOP.queryMultiUserConfigure(ref multiUserConfigureData);
                                            if (count > 0)
                                            {
                                                MultiUserUpgradeClass UserData = new MultiUserUpgradeClass();
                                                for (int index = 0; index < count; index++)
                                                {
                                                    UserData.UserName = multiUserConfigureData[index].UserName;
                                                    UserData.DeviceName = strDeviceNameXML[i];
                                                    dbOP.addMultiUserUpgrade(UserData);
                                                }
                                            }

                                        }
                                        catch (Exception msgex)
                                        {
                                        }


                                        try
                                        {
                                            PromptUpgradeClass PromptUpgradeData = new PromptUpgradeClass();

                                            if (dbOP.isPromptUpgradeTable() != 0)
                                            {
                                                dbOP.createPromptUpgradeTable();
                                            }

                                            PromptUpgradeData.DeviceName = strDeviceNameXML[i];
                                            // The device's stored data is loaded first, so any
                                            // field not assigned below keeps its stored value.
                                            dbOP.queryPromptUpgradeData(PromptUpgradeData.DeviceName, ref PromptUpgradeData);

                                            PromptUpgradeData.DeviceName = strDeviceNameXML[i];
                                            // URL form: base URL + chosen port + '/' + DIR + '/' +
                                            // file name. For example, DIR fw and Name a.bin give
                                            // base+port/fw/a.bin. Paths 2 and 3 use the H-Name and
                                            // M-Name values instead.
                                            PromptUpgradeData.FirmwarePath1 = gDefaultFirmwareWebsiteHttpsURL + gCheckFirmwareWebsiteHttpsPort.ToString() + "/" + strFirmwarePathKeyText + "/" + strFirmwareNameKeyText;
                                            PromptUpgradeData.FirmwarePath2 = gDefaultFirmwareWebsiteHttpsURL + gCheckFirmwareWebsiteHttpsPort.ToString() + "/" + strFirmwarePathKeyText + "/" + strFirmware1NameKeyText;
                                            PromptUpgradeData.FirmwarePath3 = gDefaultFirmwareWebsiteHttpsURL + gCheckFirmwareWebsiteHttpsPort.ToString() + "/" + strFirmwarePathKeyText + "/" + strFirmware2NameKeyText;

                                            PromptUpgradeData.LatestVersion = FirmwareVersion;
                                            PromptUpgradeData.ReleaseDate = ReleaseDate;
                                            PromptUpgradeData.Improvements = Improvements;
                                            PromptUpgradeData.Fimware1CRC = strFirmware1CRCKeyText;
                                            PromptUpgradeData.Fimware2CRC = strFirmware2CRCKeyText;
                                            PromptUpgradeData.Fimware3CRC = strFirmware3CRCKeyText;

                                            // modifyPromptUpgradeData runs only when
                                            // addPromptUpgradeRecording returns a positive value.
                                            if (dbOP.addPromptUpgradeRecording(PromptUpgradeData) > 0)
                                            {
                                                dbOP.modifyPromptUpgradeData(PromptUpgradeData.DeviceName, PromptUpgradeData);
                                            }

                                            // In multi-client mode, each user's upgrade row for
                                            // this device receives the new latest version and the
                                            // three CRCs. A row whose update returns zero or less
                                            // is logged, but the remaining rows are still updated.
                                            if (gMSMForMultiClientFlag == "1")
                                            {
                                                try
                                                {
                                                    if (dbOP.isMultiUserUpgradeTable() != 0)
                                                    {
                                                        dbOP.createMultiUserUpgradeTable();
                                                    }


                                                    List<MultiUserUpgradeClass> multiUserConfigureData = new List<MultiUserUpgradeClass>();
                                                    int count = 0;
                                                    count = dbOP.queryMultiUserUpgrade(ref multiUserConfigureData);
                                                    if (count > 0)
                                                    {
                                                        for (int index = 0; index < count; index++)
                                                        {
                                                            if (multiUserConfigureData[index].DeviceName == PromptUpgradeData.DeviceName)
                                                            {
                                                                multiUserConfigureData[index].LatestVersion = PromptUpgradeData.LatestVersion;
                                                                multiUserConfigureData[index].Firmware1_CRC = PromptUpgradeData.Fimware1CRC;
                                                                multiUserConfigureData[index].Firmware2_CRC = PromptUpgradeData.Fimware2CRC;
                                                                multiUserConfigureData[index].Firmware3_CRC = PromptUpgradeData.Fimware3CRC;

                                                                if (dbOP.modifyMultiUserUpgrade(multiUserConfigureData[index].UserName, multiUserConfigureData[index].DeviceName, multiUserConfigureData[index]) <= 0)
                                                                {
                                                                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ fail modefied to user upgrade = " + multiUserConfigureData[index].DeviceName + "::" + multiUserConfigureData[index].LatestVersion + " ; }\r\n";

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception msgex)
                                                {
                                                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex344314567; }\r\n";
                                                }
                                            }
                                        }
                                        catch (Exception msgex)
                                        {
                                        }

                                    }

                                }
                                // Reached after the device loop whether or not the connection
                                // succeeded; an exception escaping earlier in this block skips it.
                                dbOP.closeDatabase();
                            }
                            catch (Exception msgex)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception msgex)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex60; }\r\n";

            }
            return result;


        }

        /// <summary>
        /// Refreshes the stored firmware data through CheckUpdateEnable, then compares the stored
        /// latest MSM version with gVERSION. It sets or clears bit 0x04 in the alert settings to
        /// match, and in multi-client mode does the same in the admin user's home record. It uses a
        /// database connection of its own, separate from the one CheckUpdateEnable opens.
        /// </summary>
        private void Check_UpgradeVersionStatus()
        {
            try
            {
                Boolean result = false;
                CheckUpdateEnable();
                DatabaseOperationClass dbOP = new DatabaseOperationClass();
                dbOP.createDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword);
                if (dbOP.connectionDatabase(gMySQLServerName, gMySQLUserName, gMySQLPassword))
                {   //Auto Check New version
                    try
                    {
                        // Versions are compared as up to three dot-separated integers; missing
                        // parts count as 0, and parts past the third are ignored.
                        String[] strVER = gVERSION.Split('.');
                        int[] Ver = new int[3];
                        int[] TempVer = new int[3];
                        string strModel = "";
                        PromptUpgradeClass PromptUpgradeData = new PromptUpgradeClass();

                        if (gMSMForMultiClientFlag == "1")
                        {
                            strModel = "MSM";
                        }
                        else
                        {
                            strModel = "MSM";
                        }
                        // Both modes read the row stored under the device name MSM.
                        dbOP.queryPromptUpgradeData(strModel, ref PromptUpgradeData);



                        for (int i = 0; i < 3; i++)
                        {
                            Ver[i] = 0;
                            TempVer[i] = 0;
                        }
                        // An empty stored version leaves TempVer at 0.0.0, which never counts as
                        // newer.
                        if (PromptUpgradeData.LatestVersion.Length > 0)
                        {
                            String[] strTempVER = PromptUpgradeData.LatestVersion.Split('.');
                            for (int i = 0; (i < strTempVER.Length) && (i < 3); i++)
                            {
                                TempVer[i] = Convert.ToInt32(strTempVER[i]);
                            }
                        }
                        // A non-numeric part in either version makes Convert.ToInt32 throw. The
                        // catch logs it and result stays false, so the bit is cleared below.
                        for (int i = 0; (i < strVER.Length) && (i < 3); i++)
                        {
                            Ver[i] = Convert.ToInt32(strVER[i]);
                        }

                        // Major, then minor, then patch. Example: gVERSION 2.3.9 against a latest
                        // of 2.4.0 has equal majors and 4 > 3, so result is true. A latest of 2.4
                        // against 2.4.1 becomes 2.4.0 vs 2.4.1 and stays false.
                        if (TempVer[0] > Ver[0])
                        {
                            result = true;
                        }
                        if ((TempVer[0] == Ver[0]) && (TempVer[1] > Ver[1]))
                        {
                            result = true;
                        }
                        if ((TempVer[0] == Ver[0]) && (TempVer[1] == Ver[1]) && (TempVer[2] > Ver[2]))
                        {
                            result = true;
                        }


                    }
                    catch (Exception msgex)
                    {
                        warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex63; }\r\n";

                    }
                    // This block always runs, so the alert bit is written back on every call,
                    // whether set or cleared.
                    if (true)
                    {
                        try
                        {
                            if (dbOP.isAlertEnableTable() != 0)
                            {
                                dbOP.createAlertEnableTable();
                            }
                            // The current settings are read into the shared gAlterEnable first, so
                            // only bit 0x04 changes and the other bits keep their stored values.
                            dbOP.queryAlertEnable(ref gAlterEnable);
                            if (result)
                            {
                                // |= sets just this bit, while &= ~0x04 clears it; for example,
                                // 0x05 becomes 0x01.
                                gAlterEnable.AlertSbit |= 0x04;
                            }
                            else
                            {
                                gAlterEnable.AlertSbit &= ~0x04;
                            }
                            dbOP.addAlertEnable(gAlterEnable);
                        }
                        catch (Exception msgex)
                        {
                            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex63; }\r\n";
                        }

                        if (gMSMForMultiClientFlag == "1")
                        {
                            try
                            {
                                if (dbOP.isMultiUserHomeTable() != 0)
                                {
                                    dbOP.createMultiUserHomeTable();
                                }

                                MultiUserHomeClass UserHome = new MultiUserHomeClass();
                                // Only the admin user's home record is updated here.
                                UserHome.UserName = "admin";
                                dbOP.queryMultiUserHome(UserHome.UserName, ref UserHome);
                                if (result)
                                {
                                    UserHome.Altert |= 0x04;
                                }
                                else
                                {
                                    UserHome.Altert &= ~0x04;
                                }
                                // modifyMultiUserHome runs only when addMultiUserHome returns a
                                // positive value, the same pattern used for the firmware prompt
                                // row.
                                if (dbOP.addMultiUserHome(UserHome) > 0)
                                {
                                    dbOP.modifyMultiUserHome(UserHome.UserName, UserHome);
                                }

                            }
                            catch (Exception msgex)
                            {
                                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex7452063; }\r\n";
                            }
                        }
                    }
                }
                else
                {
                    warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x0016); }\r\n";
                }
                // Runs whether or not the connection succeeded. The connection opened inside
                // CheckUpdateEnable is closed there separately.
                dbOP.closeDatabase();
            }
            catch (Exception msgex)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + " Ex59; }\r\n";

            }
        }
        #endregion

        /// <summary>
        /// Static handler that clears the shared gDownloadingFlag. It does not read e, so the flag
        /// is cleared the same way whether the download succeeded, failed or was cancelled.
        /// </summary>
        public static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                gDownloadingFlag = false;

            }
            catch (Exception msgex)
            {
            }
        }
        /// <summary>
        /// Stores the percentage reported by the progress event in the shared gDownloadPer, where
        /// other code can read it.
        /// </summary>
        public static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                gDownloadPer = e.ProgressPercentage;

            }
            catch (Exception msgex)
            {
            }
        }

        #region GetCRC32
        /// <summary>
        /// Standard CRC-32 with the reflected polynomial 0xEDB88320 and an initial value and final
        /// XOR of all ones. For the ASCII bytes of 123456789 it returns 0xCBF43926, and an empty
        /// array returns 0. The 256-entry table is rebuilt on every call.
        /// </summary>
        public static uint GetCRC32(byte[] bytes)
        {
            uint crc;
            uint[] table = new uint[256];
            uint i, j;
            // Each table entry is the CRC of one byte value after eight shift steps; entry 0 stays
            // 0 because no bit is ever set.
            for (i = 0; i < 256; i++)
            {
                crc = i;
                for (j = 0; j < 8; j++)
                {
                    if ((crc & 1) == 1)
                    {
                        crc = (crc >> 1) ^ 0xEDB88320;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }

                table[i] = crc;
            }

            crc = 0xFFFFFFFF;
            for (int n = 0; n < bytes.Length; n++)
            {
                // One byte per step: the low byte of the running CRC XOR the input byte selects a
                // table entry, which is XORed into the CRC shifted right by 8 bits.
                crc = (crc >> 8) ^ table[(crc & 0xFF) ^ bytes[n]];
            }

            crc ^= 0xFFFFFFFF;
            return crc;
        }
        #endregion
        #region void HistoryWriteThreadX(object pindex)
        /// <summary>
        /// Worker loop for history slots. pindex must be a boxed int, and every 10 seconds this
        /// thread handles slots index, index+5, index+10 and so on. With five threads started for 0
        /// to 4, each slot belongs to exactly one thread; for example, index 2 covers 2, 7, 12. The
        /// loop never returns, and an exception outside the per-slot handling ends the thread
        /// silently.
        /// </summary>
        public void HistoryWriteThreadX(object pindex)
        {
            try
            {
                int index = (int)pindex;
                // One ClientThread created with null is reused to parse every slot this thread
                // handles.
                ClientThread ctTemp = new ClientThread(null);

                while (true)
                {
                    Thread.Sleep(10000);
                    for (int i = index; i < gHistoryDataUseFlag.Length; i += 5)  //local多線程運算
                    {
                        // A slot is handled only when its use flag is true. The flag is cleared
                        // last, after the data is reset, so a slot is freed only once it is empty.
                        if (gHistoryDataUseFlag[i] == true)
                        {
                            warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Deel History Index " + Convert.ToString(i) + "; }\r\n";

                            try
                            {
                            // Type codes group as in Check_OfflineDevice's labels. 0, 2, 4 and 5
                            // go to the NL reader, 1, 3, 6, 7 and 8 to the NPR reader, and 9 to
                            // the PDU reader. Other codes are skipped, but the slot is still
                            // freed.
                            switch (gHistoryDataType[i])
                            {
                                case 0:
                                case 2:
                                case 4:
                                case 5:
                                    { 
                                        ctTemp.Read_NL_HistoyRAM_ForSQL(gHistoryDataList[i]); 
                                    }
                                    break;
                                case 1:
                                case 3:
                                case 6:
                                case 7: 
                                case 8:
                                    { ctTemp.Read_NPR_HistoyRAM_ForSQL(gHistoryDataList[i]); }
                                    break;
                                case 9:
                                    { ctTemp.Read_PDU_HistoyRAM_ForSQL(gHistoryDataList[i]); }
                                    break;
                                default:
                                    break;
                            }
                            }
                            catch (Exception msgex)
                            {
                                // A parse error is logged and the slot is still cleared, so bad
                                // data is dropped rather than retried.
                                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + msgex.Message + "; }\r\n";
                            }
                            // A one-byte array and a type of -1 mark the slot as empty for the
                            // next producer.
                            gHistoryDataList[i].historyData = new Byte[1];
                            gHistoryDataList[i].strNLstatus = "";
                            gHistoryDataType[i] = -1;
                            gHistoryDataUseFlag[i] = false;
                        }
                    }
                }
            }
            catch (Exception msgex)
            {

            }
        }
        #endregion
    }
}

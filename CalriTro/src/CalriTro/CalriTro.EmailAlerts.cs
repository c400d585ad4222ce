/*
 * Emails device status changes and keeps MySQL tables in step with the shared status array
 * gNLStatus. The event and connection mail methods scan that array, gather text from matching
 * slots, newest first where dates exist, and send one plain-text message through SMTP. The SMTP
 * settings and recipients 1 to 4 come from gEmailSql, and the password is decrypted with a key
 * from gLicense. CheckSQLTableDateTimeLimit creates missing history tables and trims per-device
 * history. UpdateNLUpdateStatus syncs upgrade and reboot requests between the upgrade table and
 * the slots. Every method catches its own exceptions and appends them to the static warning text.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Media;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using System.IO.Ports;
using System.Linq;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using System.Windows;
using MSMCommon.Model;

namespace CalriTro
{
    public partial class CalriTro : ServiceBase
    {
        /// <summary>
        /// Collects the pending event text of active slots whose state contains "On" into one
        /// message and mails it when bit 8 of AlertSbit is set. A slot counts as pending while
        /// gEventTitle[i] is non-empty. The title never appears in the body; only gEventBody[i]
        /// does, behind a device-type label and the SiteID.
        /// </summary>
        private void Send_EventEmail()
        {
            try
            {
                string sTxtBody = "";
                // An empty SenderEmail makes the whole method do nothing: no slot is read and no
                // event text is cleared.
                if (this.gEmailSql.SenderEmail.Length > 0)
                {
                    // bFirst puts the timestamp header in once, just before the first entry, so a
                    // call with no pending events leaves the body empty and sends nothing.
                    bool bFirst = false;
                    // Only the first 1024 slots are scanned. gNLStatus, gEventTitle and gEventBody
                    // must each hold at least that many entries, or the indexing throws into the
                    // catch below.
                    for (int i = 0; i < 1024; i++)
                    {
                        if ((gNLStatus[i].Flag == 1 && gNLStatus[i].OnOff.Contains("On")) && gEventTitle[i].Length > 0)
                        {
                            if (!bFirst)
                            {
                                bFirst = true;
                                // The '/' in the custom format is the current culture's date
                                // separator, so some cultures print another character there; HH
                                // gives a 24-hour clock.
                                sTxtBody = sTxtBody + "MSM Server " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss ");
                                // BaseUtcOffset is the zone's standard offset and ignores daylight
                                // saving. TimeSpan text has a leading '-' only when negative, so
                                // -5 h prints "(UTC-05:00:00)" through the first branch. +8 h has
                                // no sign in its text and reaches the last branch, which prints
                                // "(UTC+08:00:00)".
                                if (System.TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('-'))
                                    sTxtBody = sTxtBody + "(UTC" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ")\n\n";
                                else if (System.TimeZoneInfo.Local.BaseUtcOffset.ToString().Contains('+'))
                                    sTxtBody = sTxtBody + "(UTC" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ")\n\n";
                                else
                                    sTxtBody = sTxtBody + "(UTC+" + System.TimeZoneInfo.Local.BaseUtcOffset.ToString() + ")\n\n";
                            }
                            // DeviceType is compared as text, so " 1" or "01" fall to the generic
                            // "Device" label. No separator is added between entries, so the layout
                            // depends on the body strings themselves.
                            if (gNLStatus[i].DeviceType == "1" || gNLStatus[i].DeviceType == "3" || gNLStatus[i].DeviceType == "6" || gNLStatus[i].DeviceType == "7" || gNLStatus[i].DeviceType == "8")
                                sTxtBody = sTxtBody + "NPR : " + gNLStatus[i].SiteID + " : " + gEventBody[i];
                            else if (gNLStatus[i].DeviceType == "0" || gNLStatus[i].DeviceType == "2")
                                sTxtBody = sTxtBody + "NL4 : " + gNLStatus[i].SiteID + " : " + gEventBody[i];
                            else if (gNLStatus[i].DeviceType == "4" || gNLStatus[i].DeviceType == "5")
                                sTxtBody = sTxtBody + "NLX : " + gNLStatus[i].SiteID + " : " + gEventBody[i];
                            else if (gNLStatus[i].DeviceType == "9")
                                sTxtBody = sTxtBody + "PDU : " + gNLStatus[i].SiteID + " : " + gEventBody[i];
                            else
                                sTxtBody = sTxtBody + "Device : " + gNLStatus[i].SiteID + " : " + gEventBody[i];
                            // Both strings are cleared as soon as they are copied, before the
                            // alert bit is tested or the mail is sent. Each event therefore
                            // reaches at most one body: if bit 8 is off or Send throws, these
                            // events are not listed again.
                            gEventTitle[i] = "";
                            gEventBody[i] = "";
                        }
                    }
                    // AlertSbit is a bit mask: bit 8 gates event mail and bit 1 gates the
                    // connection lists. Example: AlertSbit 9 enables both, while 1 enables only
                    // the connection lists.
                    if ((sTxtBody.Length > 0) && ((this.gAlterEnable.AlertSbit & 8) == 8))
                    {
                        // Recipient slots 1 to 4 are added only when non-empty. If all four are
                        // empty, Send throws because the message has no recipient, and the catch
                        // logs it. A malformed address makes the MailAddress constructor throw
                        // before anything is sent.
                        MailMessage obj_mailMessage = new MailMessage();
                        MailAddress obj_fromMailAddress = new MailAddress(this.gEmailSql.SenderEmail);
                        obj_mailMessage.From = obj_fromMailAddress;
                        if (this.gEmailSql.ReceiveEmailAddress1.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress1);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress2.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress2);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress3.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress3);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress4.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress4);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gCenterSql.ControlCenterID.Length > 0)
                            obj_mailMessage.Subject = "Control Center ID [" + this.gCenterSql.ControlCenterID + "] TORRINOR New Alarm Event List";
                        else
                            obj_mailMessage.Subject = "Control Center ID [  ] TORRINOR New Alarm Event List";
                        obj_mailMessage.Body = sTxtBody;
                        // When SMTP_Port holds text, a value that is not a whole number makes
                        // Convert.ToInt32 throw, which ends the send in the catch.
                        SmtpClient obj_smtpClient = new SmtpClient(this.gEmailSql.SenderSMTP_Server, Convert.ToInt32(this.gEmailSql.SMTP_Port));
                        obj_mailMessage.IsBodyHtml = false;
                        // The stored sender password is decrypted with the key from gLicense. When
                        // Get_SQL_TORRINORKey returns an empty key, Create_SQL_TORRINORKey is
                        // called and its result is used instead.
                        string sKey = gLicense.Get_SQL_TORRINORKey();
                        if (sKey.Length <= 0)
                            sKey = gLicense.Create_SQL_TORRINORKey();
                        obj_smtpClient.Credentials = new NetworkCredential(this.gEmailSql.SenderEmail, gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword, sKey));
                        // Contains is case-sensitive, so only a lowercase "on" or "true" anywhere
                        // in the TLS text turns SSL on; "ON" or "True" leave it off.
                        if (this.gEmailSql.TLS.Contains("on") || this.gEmailSql.TLS.Contains("true"))
                            obj_smtpClient.EnableSsl = true;
                        else
                            obj_smtpClient.EnableSsl = false;
                        // Send is synchronous and blocks this thread until the SMTP exchange
                        // completes, fails or reaches the client's Timeout.
                        obj_smtpClient.Send(obj_mailMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is appended to the static warning text with a timestamp and the tag
                // Ex23, which Send_OnlineEmail shares. It is not rethrown, so a failed mail never
                // stops the caller.
                CalriTro.warning = CalriTro.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex23; }\r\n";
            }
        }
        /// <summary>
        /// Builds a connection list for the given client user: active slots whose state contains
        /// "On" and that have an OnTime string, newest OnDateTime first. Slots are filtered by the
        /// user's MAC and group lists unless SelectType is 9999. OnTime values are left in place,
        /// so the same slots are listed again on the next call. Recipients still come from
        /// gEmailSql, not from pmulticlientuser.
        /// </summary>
        private void Send_OnlineEmail_For_UserName(MultiClientClass pmulticlientuser)
        {
            try
            {
                string sTxtBody = "";
                if (this.gEmailSql.SenderEmail.Length > 0)
                {
                    int g_iSelectType = pmulticlientuser.SelectType;
                    int groupCount = 0;
                    // This initial array is never read: groupCount stays 0 unless the split below
                    // replaces the array.
                    string[] group = new string[1024];
                    string groupList = "";
                    // The two lists are joined with a comma so one Split covers both. Example:
                    // "A,B" and "G1" become {A, B, G1}. When both are empty, groupCount stays 0 and only
                    // SelectType 9999 can match anything.
                    if (pmulticlientuser.Mac_Group1.Length > 0)
                    {
                        groupList = pmulticlientuser.Mac_Group1;
                        if (pmulticlientuser.Mac_Group2.Length > 0)
                            groupList += "," + pmulticlientuser.Mac_Group2;
                    }
                    else if (pmulticlientuser.Mac_Group2.Length > 0)
                        groupList += pmulticlientuser.Mac_Group2;
                    if (groupList.Length > 0)
                    {
                        // Split does not trim, so "A, B" yields " B", which matches neither a MAC
                        // "B" nor a group "B". An empty piece, such as from "A,,B", matches only a
                        // slot whose MAC or GroupName is empty.
                        group = groupList.Split(',');
                        groupCount = group.Length;
                    }
                    // Each pass is one selection step: it scans all slots for the unreported match
                    // with the latest OnDateTime and appends it, so the body lists times newest
                    // first. Starting from MinValue with >= lets even MinValue dates qualify, and
                    // the highest index wins a tie. Example: slots 3, 7 and 9 dated 10:00, 12:00
                    // and 12:00 come out as 9, 7, 3.
                    do
                    {
                        DateTime OnDateTime = DateTime.MinValue;
                        bool found = false;
                        int index = 0;
                        for (int i = 0; i < 1024; i++)
                        {
                            // EmailFlag is the only thing that excludes a slot already taken
                            // during this call. The loop ends only because each pass sets it on
                            // the chosen slot: at most 1024 passes plus a final empty one.
                            if (gNLStatus[i].Flag == 1 && gNLStatus[i].OnOff.Contains("On") && gNLStatus[i].OnTime.Length > 0 && !gNLStatus[i].EmailFlag && gNLStatus[i].OnDateTime >= OnDateTime)
                            {
                                if (g_iSelectType == 9999)
                                {
                                    OnDateTime = gNLStatus[i].OnDateTime;
                                    found = true;
                                    index = i;
                                }
                                else
                                {
                                    // A slot matches when its MAC or GroupName equals a list entry
                                    // exactly, with case-sensitive ordinal comparison. A slot that
                                    // does not match leaves OnDateTime unchanged, so it cannot
                                    // push out a later matching slot.
                                    for (int r = 0; r < groupCount; r++)
                                    {
                                        if (gNLStatus[i].MAC == group[r] || gNLStatus[i].GroupName == group[r])
                                        {
                                            OnDateTime = gNLStatus[i].OnDateTime;
                                            found = true;
                                            index = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!found)
                            break;
                        // Each time gets only a two-space prefix, so entries run together unless
                        // OnTime carries its own line break.
                        sTxtBody += "  ";
                        sTxtBody += gNLStatus[index].OnTime;
                        gNLStatus[index].EmailFlag = true;
                    }
                    while (true);
                    // EmailFlag is also tested by the offline lists, so it is reset on all slots
                    // before leaving. Without this reset, the slots listed here would be hidden
                    // from the next list that checks the flag.
                    for (int i = 0; i < 1024; i++)
                        gNLStatus[i].EmailFlag = false;
                    // Nothing was consumed above, so when bit 1 is off the same slots simply wait
                    // for the next call.
                    if ((sTxtBody.Length > 0) && ((this.gAlterEnable.AlertSbit & 1) == 1))
                    {
                        MailMessage obj_mailMessage = new MailMessage();
                        MailAddress obj_fromMailAddress = new MailAddress(this.gEmailSql.SenderEmail);
                        obj_mailMessage.From = obj_fromMailAddress;
                        if (this.gEmailSql.ReceiveEmailAddress1.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress1);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress2.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress2);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress3.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress3);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress4.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress4);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gCenterSql.ControlCenterID.Length > 0)
                            obj_mailMessage.Subject = "Control Center ID [" + this.gCenterSql.ControlCenterID + "] TORRINOR New Connection List";
                        else
                            obj_mailMessage.Subject = "Control Center ID [  ] TORRINOR New Connection List";
                        obj_mailMessage.Body = sTxtBody;
                        SmtpClient obj_smtpClient = new SmtpClient(this.gEmailSql.SenderSMTP_Server, Convert.ToInt32(this.gEmailSql.SMTP_Port));
                        obj_mailMessage.IsBodyHtml = false;
                        string sKey = CalriTro.gLicense.Get_SQL_TORRINORKey();
                        if (sKey.Length <= 0)
                            sKey = CalriTro.gLicense.Create_SQL_TORRINORKey();
                        obj_smtpClient.Credentials = new NetworkCredential(this.gEmailSql.SenderEmail, CalriTro.gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword, sKey));
                        if (this.gEmailSql.TLS.Contains("on") || this.gEmailSql.TLS.Contains("true"))
                            obj_smtpClient.EnableSsl = true;
                        else
                            obj_smtpClient.EnableSsl = false;
                        obj_smtpClient.Send(obj_mailMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Tagged Ex0000002123, which is unique in this file.
                CalriTro.warning = CalriTro.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex0000002123; }\r\n";
            }
        }
        /// <summary>
        /// Mails every active "On" slot that still has an OnTime string, newest OnDateTime first,
        /// with no user filter. Unlike the per-user version, it consumes what it reports: OnTime is
        /// cleared on each picked slot, so a connection appears in only one such mail and later
        /// per-user lists no longer see it. The times are cleared before bit 1 of AlertSbit is
        /// checked, so they are dropped even when this mail is disabled.
        /// </summary>
        private void Send_OnlineEmail()
        {
            try
            {
                string sTxtBody = "";
                if (this.gEmailSql.SenderEmail.Length > 0)
                {
                    do
                    {
                        DateTime OnDateTime = DateTime.MinValue;
                        bool found = false;
                        int index = 0;
                        for (int i = 0; i < 1024; i++)
                        {
                            // No EmailFlag test is made here, and equal dates resolve to the
                            // highest index, as in the per-user list.
                            if (gNLStatus[i].Flag == 1 && gNLStatus[i].OnOff.Contains("On") && gNLStatus[i].OnTime.Length > 0 && gNLStatus[i].OnDateTime >= OnDateTime)
                            {
                                OnDateTime = gNLStatus[i].OnDateTime;
                                found = true;
                                index = i;
                            }
                        }
                        if (!found)
                            break;
                        sTxtBody += "  ";
                        sTxtBody += gNLStatus[index].OnTime;
                        // This clear both consumes the connection time and ends the loop: it drops
                        // the slot from the OnTime.Length > 0 test. Without it, the same slot
                        // would win every pass forever.
                        gNLStatus[index].OnTime = "";
                    }
                    while (true);
                    if ((sTxtBody.Length > 0) && ((this.gAlterEnable.AlertSbit & 1) == 1))
                    {
                        MailMessage obj_mailMessage = new MailMessage();
                        MailAddress obj_fromMailAddress = new MailAddress(this.gEmailSql.SenderEmail);
                        obj_mailMessage.From = obj_fromMailAddress;
                        if (this.gEmailSql.ReceiveEmailAddress1.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress1);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress2.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress2);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress3.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress3);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress4.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress4);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gCenterSql.ControlCenterID.Length > 0)
                            obj_mailMessage.Subject = "Control Center ID [" + this.gCenterSql.ControlCenterID + "] TORRINOR New Connection List";
                        else
                            obj_mailMessage.Subject = "Control Center ID [  ] TORRINOR New Connection List";
                        obj_mailMessage.Body = sTxtBody;
                        SmtpClient obj_smtpClient = new SmtpClient(this.gEmailSql.SenderSMTP_Server, Convert.ToInt32(this.gEmailSql.SMTP_Port));
                        obj_mailMessage.IsBodyHtml = false;
                        string sKey = CalriTro.gLicense.Get_SQL_TORRINORKey();
                        if (sKey.Length <= 0)
                            sKey = CalriTro.gLicense.Create_SQL_TORRINORKey();
                        obj_smtpClient.Credentials = new NetworkCredential(this.gEmailSql.SenderEmail, CalriTro.gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword, sKey));
                        if (this.gEmailSql.TLS.Contains("on") || this.gEmailSql.TLS.Contains("true"))
                            obj_smtpClient.EnableSsl = true;
                        else
                            obj_smtpClient.EnableSsl = false;
                        obj_smtpClient.Send(obj_mailMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                CalriTro.warning = CalriTro.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex23; }\r\n";
            }
        }
        /// <summary>
        /// Uses the same selection as the per-user connection list, but for slots whose state
        /// contains "Off". Slots are ordered by OffDateTime and report OffTime. There is no
        /// non-empty test on OffTime, so a matching slot with an empty OffTime still adds two
        /// spaces, and that alone makes the body non-empty.
        /// </summary>
        private void Send_OfflineEmail_For_UserName(MultiClientClass pmulticlientuser)
        {
            try
            {
                string sTxtBody = "";
                if (this.gEmailSql.SenderEmail.Length > 0)
                {
                    int g_iSelectType = pmulticlientuser.SelectType;
                    int groupCount = 0;
                    string[] group = new string[1024];
                    string groupList = "";
                    // The group list is joined and split exactly as in
                    // Send_OnlineEmail_For_UserName, so the same untrimmed, case-sensitive
                    // matching applies.
                    if (pmulticlientuser.Mac_Group1.Length > 0)
                    {
                        groupList = pmulticlientuser.Mac_Group1;
                        if (pmulticlientuser.Mac_Group2.Length > 0)
                            groupList += "," + pmulticlientuser.Mac_Group2;
                    }
                    else if (pmulticlientuser.Mac_Group2.Length > 0)
                        groupList += pmulticlientuser.Mac_Group2;
                    if (groupList.Length > 0)
                    {
                        group = groupList.Split(',');
                        groupCount = group.Length;
                    }
                    // Takes one slot per pass, latest OffDateTime first, with ties going to the
                    // highest index. Setting EmailFlag on the chosen slot is what lets the loop
                    // end.
                    do
                    {
                        DateTime OffDateTime = DateTime.MinValue;
                        bool found = false;
                        int index = 0;
                        for (int i = 0; i < 1024; i++)
                        {
                            // Contains("Off") is case-sensitive, so a state of "off" or "OFF" is
                            // never listed.
                            if (gNLStatus[i].Flag == 1 && gNLStatus[i].OnOff.Contains("Off") && !gNLStatus[i].EmailFlag && gNLStatus[i].OffDateTime >= OffDateTime)
                            {
                                if (g_iSelectType == 9999)
                                {
                                    OffDateTime = gNLStatus[i].OffDateTime;
                                    found = true;
                                    index = i;
                                }
                                else
                                {
                                    for (int r = 0; r < groupCount; r++)
                                    {
                                        if (gNLStatus[i].MAC == group[r] || gNLStatus[i].GroupName == group[r])
                                        {
                                            OffDateTime = gNLStatus[i].OffDateTime;
                                            found = true;
                                            index = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!found)
                            break;
                        sTxtBody += "  ";
                        sTxtBody += gNLStatus[index].OffTime;
                        gNLStatus[index].EmailFlag = true;
                    }
                    while (true);
                    // Flags are cleared so the shared EmailFlag starts false for the next list.
                    // OffTime is untouched, so a slot that stays offline is listed again on every
                    // call.
                    for (int i = 0; i < 1024; i++)
                        gNLStatus[i].EmailFlag = false;
                    // This is the only gate on sending. It repeats the outer SenderEmail test and,
                    // unlike the connection and event mails, checks no AlertSbit bit.
                    if (sTxtBody.Length > 0 && this.gEmailSql.SenderEmail.Length > 0)
                    {
                        MailMessage obj_mailMessage = new MailMessage();
                        MailAddress obj_fromMailAddress = new MailAddress(this.gEmailSql.SenderEmail);
                        obj_mailMessage.From = obj_fromMailAddress;
                        if (this.gEmailSql.ReceiveEmailAddress1.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress1);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress2.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress2);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress3.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress3);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress4.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress4);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gCenterSql.ControlCenterID.Length > 0)
                            obj_mailMessage.Subject = "Control Center ID [" + this.gCenterSql.ControlCenterID + "] TORRINOR Offline List";
                        else
                            obj_mailMessage.Subject = "Control Center ID [  ] TORRINOR Offline List";
                        obj_mailMessage.Body = sTxtBody;
                        SmtpClient obj_smtpClient = new SmtpClient(this.gEmailSql.SenderSMTP_Server, Convert.ToInt32(this.gEmailSql.SMTP_Port));
                        obj_mailMessage.IsBodyHtml = false;
                        string sKey = CalriTro.gLicense.Get_SQL_TORRINORKey();
                        if (sKey.Length <= 0)
                            sKey = CalriTro.gLicense.Create_SQL_TORRINORKey();
                        obj_smtpClient.Credentials = new NetworkCredential(this.gEmailSql.SenderEmail, CalriTro.gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword, sKey));
                        if (this.gEmailSql.TLS.Contains("on") || this.gEmailSql.TLS.Contains("true"))
                            obj_smtpClient.EnableSsl = true;
                        else
                            obj_smtpClient.EnableSsl = false;
                        obj_smtpClient.Send(obj_mailMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                CalriTro.warning = CalriTro.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex000012122; }\r\n";
            }
        }
        /// <summary>
        /// Lists every active slot whose state contains "Off", newest OffDateTime first, with no
        /// user filter. It marks slots with EmailFlag instead of clearing OffTime, so nothing is
        /// consumed and a slot that stays offline appears in the mail of every call.
        /// </summary>
        private void Send_OfflineEmail()
        {
            try
            {
                string sTxtBody = "";
                if (this.gEmailSql.SenderEmail.Length > 0)
                {
                    do
                    {
                        DateTime OffDateTime = DateTime.MinValue;
                        bool found = false;
                        int index = 0;
                        for (int i = 0; i < 1024; i++)
                        {
                            // Equal OffDateTime values come out highest index first, because >=
                            // lets a later slot replace an earlier one.
                            if (gNLStatus[i].Flag == 1 && gNLStatus[i].OnOff.Contains("Off") && !gNLStatus[i].EmailFlag && gNLStatus[i].OffDateTime >= OffDateTime)
                            {
                                OffDateTime = gNLStatus[i].OffDateTime;
                                found = true;
                                index = i;
                            }
                        }
                        if (!found)
                            break;
                        sTxtBody += "  ";
                        sTxtBody += gNLStatus[index].OffTime;
                        gNLStatus[index].EmailFlag = true;
                    }
                    while (true);
                    // The flag is reset so it does not hide these slots from the next list that
                    // tests it.
                    for (int i = 0; i < 1024; i++)
                        gNLStatus[i].EmailFlag = false;
                    // As in the per-user offline list, no AlertSbit bit is consulted; a non-empty
                    // body is enough to send.
                    if (sTxtBody.Length > 0 && this.gEmailSql.SenderEmail.Length > 0)
                    {
                        MailMessage obj_mailMessage = new MailMessage();
                        MailAddress obj_fromMailAddress = new MailAddress(this.gEmailSql.SenderEmail);
                        obj_mailMessage.From = obj_fromMailAddress;
                        if (this.gEmailSql.ReceiveEmailAddress1.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress1);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress2.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress2);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress3.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress3);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gEmailSql.ReceiveEmailAddress4.Length > 0)
                        {
                            MailAddress obj_toMailAddress = new MailAddress(this.gEmailSql.ReceiveEmailAddress4);
                            obj_mailMessage.To.Add(obj_toMailAddress);
                        }
                        if (this.gCenterSql.ControlCenterID.Length > 0)
                            obj_mailMessage.Subject = "Control Center ID [" + this.gCenterSql.ControlCenterID + "] TORRINOR Offline List";
                        else
                            obj_mailMessage.Subject = "Control Center ID [  ] TORRINOR Offline List";
                        obj_mailMessage.Body = sTxtBody;
                        SmtpClient obj_smtpClient = new SmtpClient(this.gEmailSql.SenderSMTP_Server, Convert.ToInt32(this.gEmailSql.SMTP_Port));
                        obj_mailMessage.IsBodyHtml = false;
                        string sKey = CalriTro.gLicense.Get_SQL_TORRINORKey();
                        if (sKey.Length <= 0)
                            sKey = CalriTro.gLicense.Create_SQL_TORRINORKey();
                        obj_smtpClient.Credentials = new NetworkCredential(this.gEmailSql.SenderEmail, CalriTro.gLicense.Get_SQL_TORRINOR_AESDecryot(this.gEmailSql.SenderEmailPassword, sKey));
                        if (this.gEmailSql.TLS.Contains("on") || this.gEmailSql.TLS.Contains("true"))
                            obj_smtpClient.EnableSsl = true;
                        else
                            obj_smtpClient.EnableSsl = false;
                        obj_smtpClient.Send(obj_mailMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                CalriTro.warning = CalriTro.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex22; }\r\n";
            }
        }

        /// <summary>
        /// Opens its own MySQL connection, creates any missing history table, then trims the
        /// history of every active slot. For each device it passes the timestamp of its
        /// 1001st-newest record to the delete calls. POE-type devices (1, 3, 6, 7, 8) trim only the
        /// POE table. MCU-type devices (0, 2, 4, 5) trim the MCU and state tables plus the 24
        /// numbered FP, M8, SD16 and SD4 tables. Any other type is left alone.
        /// </summary>
        private void CheckSQLTableDateTimeLimit()
        {
            try
            {
                DatabaseOperationClass objDataOpreationSql = new DatabaseOperationClass();
                // The connection uses the static server, user and password settings. On failure
                // only code 0x0013 is logged, and no table is checked or trimmed.
                if (objDataOpreationSql.connectionDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword))
                {
                    try
                    {
                        // Any is...() result other than 0 is treated as a missing table and
                        // triggers the matching create call; 0 leaves the table alone.
                        if (objDataOpreationSql.isMicroControlUnitDataTable() != 0)
                        {
                            objDataOpreationSql.createMicroControlUnitDataTable();
                        }
                        if (objDataOpreationSql.isMCU_StateTable() != 0)
                        {
                            objDataOpreationSql.createMCU_StateTable();
                        }
                        // The numbered tables run from 1 to 24 inclusive, one of each of the four
                        // kinds per index. The delete loop below uses the same range.
                        for (int i = 1; i <= 24; i++)
                        {
                            if (objDataOpreationSql.isFPxDataTable(i) != 0)
                            {
                                objDataOpreationSql.createFPxDataTable(i);
                            }
                            if (objDataOpreationSql.isM8TablexDataTable(i) != 0)
                            {
                                objDataOpreationSql.createM8TablexDataTable(i);
                            }
                            if (objDataOpreationSql.isSD16TablexDataTable(i) != 0)
                            {
                                objDataOpreationSql.createSD16TablexDataTable(i);
                            }
                            if (objDataOpreationSql.isSD4TablexDataTable(i) != 0)
                            {
                                objDataOpreationSql.createSD4TablexDataTable(i);
                            }
                        }

                        if (objDataOpreationSql.isPOE_Table() != 0)
                        {
                            objDataOpreationSql.createPOE_Table();
                        }

                        // Both buffers hold 1024 rows. The query calls fill them by ref and return
                        // a count, and index 1000 is read only when that count exceeds 1000.
                        MicroControlUnitClass[] bb = new MicroControlUnitClass[1024];
                        POE_Class[] cc = new POE_Class[1024];
                        for (int i = 0; i < 1024; i++)
                        {
                            if (gNLStatus[i].Flag == 1)
                            {
                                try
                                {
                                    // An empty DeviceType leaves 0, which sends the slot down the
                                    // MCU branch. Non-numeric text or a value above 255 makes
                                    // Convert.ToByte throw, which is logged as Ex49 for this slot
                                    // only.
                                    byte bInputDeviceType = 0;
                                    if (CalriTro.gNLStatus[i].DeviceType.Length > 0)
                                        bInputDeviceType = Convert.ToByte(CalriTro.gNLStatus[i].DeviceType);
                                    if (bInputDeviceType == 1 || bInputDeviceType == 3 || bInputDeviceType == 6 || bInputDeviceType == 7 || bInputDeviceType == 8)
                                    {
                                        // The buffer is refilled with fresh objects for each
                                        // device, so rows left from a previous MAC cannot be read
                                        // in place of this device's rows.
                                        for (int z = 0; z < 1024; z++)
                                            cc[z] = new POE_Class();
                                        try
                                        {
                                            // Rows come back newest first ("DESC"), so cc[1000] is
                                            // the 1001st-newest row. Example: a count of 1005
                                            // passes cc[1000]'s time and MAC to the delete, while
                                            // a count of exactly 1000 deletes nothing.
                                            if (objDataOpreationSql.queryPOE_TablexData(gNLStatus[i].MAC, "DESC", ref cc) > 1000)
                                            {
                                                objDataOpreationSql.deletePOE_TablexData(cc[1000].DateTime, cc[1000].MAC_Address);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex1251449; }\r\n";
                                        }

                                    }
                                    else if (bInputDeviceType == 0 || bInputDeviceType == 2 || bInputDeviceType == 4 || bInputDeviceType == 5)
                                    {
                                        // Fresh MCU buffer for each device, for the same reason as
                                        // the POE buffer above.
                                        for (int z = 0; z < 1024; z++)
                                            bb[z] = new MicroControlUnitClass();
                                        try
                                        {
                                            // The same 1001st-newest cut-off is used for the MCU
                                            // data. That one timestamp then trims the state table
                                            // and all 24 slots of the FP, M8, SD16 and SD4 tables,
                                            // so they stay aligned with the MCU rows.
                                            if (objDataOpreationSql.queryMicroControlUnitData(gNLStatus[i].MAC, "DESC", ref bb) > 1000)
                                            {
                                                objDataOpreationSql.deleteMicroControlUnitData(bb[1000].DateTime, bb[1000].MAC_Address);
                                                objDataOpreationSql.deleteMCU_State(bb[1000].DateTime, bb[1000].MAC_Address);
                                                for (int j = 1; j <= 24; j++)
                                                {
                                                    objDataOpreationSql.deleteFPxData(j, bb[1000].DateTime, bb[1000].MAC_Address);
                                                    objDataOpreationSql.deleteM8TablexData(j, bb[1000].DateTime, bb[1000].MAC_Address);
                                                    objDataOpreationSql.deleteSD16TablexData(j, bb[1000].DateTime, bb[1000].MAC_Address);
                                                    objDataOpreationSql.deleteSD4TablexData(j, bb[1000].DateTime, bb[1000].MAC_Address);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex0251449; }\r\n";
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Catches a bad DeviceType or any other error for this slot
                                    // that the inner query blocks did not handle, then moves on to
                                    // the next slot.
                                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex49; }\r\n";
                                }


                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches failures while checking or creating tables. The per-slot
                        // trimming is then skipped for this call, but the connection is still
                        // closed below.
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex47; }\r\n";
                    }
                }
                else
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x0013); }\r\n";
                // closeDatabase runs after both a successful and a failed connect. It is skipped
                // only when the constructor or connectionDatabase itself throws, because that
                // jumps straight to the outer catch.
                objDataOpreationSql.closeDatabase();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex48; }\r\n";
            }
        }


        /// <summary>
        /// Keeps the equipment-upgrade table and the status slots in step in both directions. Rows
        /// whose MAC matches no slot are deleted, and a slot with a MAC but no row gets a new row.
        /// Matched pairs exchange fields: upgrade requests and file data flow from the row into the
        /// slot, while progress and device data flow from the slot back into the row.
        /// </summary>
        private void UpdateNLUpdateStatus()
        {
            try
            {
                DatabaseOperationClass gDataOpreationSql = new DatabaseOperationClass();
                // createDatabase runs before every connect attempt, and its result is ignored. A
                // connect failure is logged as 0x0014.
                gDataOpreationSql.createDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword);
                if (gDataOpreationSql.connectionDatabase(CalriTro.gMySQLServerName, CalriTro.gMySQLUserName, CalriTro.gMySQLPassword))
                {
                    try
                    {
                        if (gDataOpreationSql.isEquipmentUpgradeTable() != 0)
                            gDataOpreationSql.createEquipmentUpgradeTable();

                        List<EquipmentUpgradeClass> pEquipmentUpgradeClass = new List<EquipmentUpgradeClass>();
                        int nLength = 0;
                        // nLength, not the list's Count, bounds both loops below, so it must not
                        // exceed the number of rows put into the list or the indexing throws into
                        // Ex39.
                        nLength = gDataOpreationSql.queryEquipmentUpgradeData(ref pEquipmentUpgradeClass);

                        // First pass: a row survives only if its MAC equals the MAC of some slot
                        // anywhere in the array, including slots whose Flag is not 1. Deleted rows
                        // stay in the in-memory list, but the second pass cannot match them,
                        // because no slot carries their MAC.
                        for (int i = 0; i < nLength; i++)
                        {
                            bool bExite1 = false;
                            for (int j = 0; j < gNLStatus.Length; j++)
                                if (pEquipmentUpgradeClass[i].MAC == gNLStatus[j].MAC)
                                {
                                    bExite1 = true;
                                    break;
                                }
                            if (!bExite1)
                                gDataOpreationSql.deleteEquipmentUpgradeData(pEquipmentUpgradeClass[i].MAC);
                        }

                        // Second pass: slots with an empty MAC are skipped. When a MAC appears in
                        // several rows, only the first is synced; when several slots share one
                        // MAC, each of them syncs that same first row.
                        for (int i = 0; i < CalriTro.gNLStatus.Length; i++)
                        {
                            if (CalriTro.gNLStatus[i].MAC.Length > 0)
                            {
                                bool bFind = false;
                                for (int j = 0; j < nLength; j++)
                                {
                                    if (pEquipmentUpgradeClass[j].MAC == gNLStatus[i].MAC)
                                    {
                                        bFind = true;
                                        // Direction matters here: SupportUpgradeSign goes from
                                        // slot to row, while UpgradeSign and FilePath go from row
                                        // to slot.
                                        pEquipmentUpgradeClass[j].SupportUpgradeSign = CalriTro.gNLStatus[i].EnableUpdateFlag;
                                        CalriTro.gNLStatus[i].CheckUpdateFlag = pEquipmentUpgradeClass[j].UpgradeSign;
                                        CalriTro.gNLStatus[i].UpdateFilePath = pEquipmentUpgradeClass[j].FilePath;

                                        // OperationType 1 sets the slot's UpdateStatus to 1, and 2
                                        // sets its RebootFlag; any other value changes neither.
                                        // The type is then zeroed so the written row no longer
                                        // carries the command, and the next call does not apply it
                                        // again.
                                        if (pEquipmentUpgradeClass[j].OperationType == 1)
                                            CalriTro.gNLStatus[i].UpdateStatus = 1;
                                        else if (pEquipmentUpgradeClass[j].OperationType == 2)
                                            CalriTro.gNLStatus[i].RebootFlag = 1;
                                        pEquipmentUpgradeClass[j].OperationType = 0;

                                        // UpgradeStatus is copied after the command is applied, so
                                        // a row that requested an upgrade is written back with
                                        // UpgradeStatus 1 in the same call. Example: OperationType
                                        // 1 with slot UpdateStatus 0 gives slot UpdateStatus 1,
                                        // row UpgradeStatus 1 and row OperationType 0.
                                        pEquipmentUpgradeClass[j].UpgradeStatus = CalriTro.gNLStatus[i].UpdateStatus;
                                        pEquipmentUpgradeClass[j].CurrentOperationStatus = CalriTro.gNLStatus[i].CurrentOperationStatus;
                                        // Version flows from row to slot, while DeviceType and
                                        // GroupName flow from slot to row. The whole row is then
                                        // rewritten by its MAC.
                                        CalriTro.gNLStatus[i].UpgradeVersion = pEquipmentUpgradeClass[j].Version;
                                        pEquipmentUpgradeClass[j].DeviceType = CalriTro.gNLStatus[i].UpgradeDeviceType;
                                        pEquipmentUpgradeClass[j].GroupName = CalriTro.gNLStatus[i].GroupName;
                                        gDataOpreationSql.modifyEquipmentUpgradeData(pEquipmentUpgradeClass[j].MAC, pEquipmentUpgradeClass[j]);
                                        break;
                                    }
                                }
                                if (!bFind)
                                {
                                    // A new row takes every field from the slot, including the
                                    // slot's own OperationType, CheckUpdateFlag and
                                    // UpdateFilePath.
                                    EquipmentUpgradeClass cEquipmentUpgradeData = new EquipmentUpgradeClass();
                                    cEquipmentUpgradeData.MAC = gNLStatus[i].MAC;
                                    cEquipmentUpgradeData.SupportUpgradeSign = CalriTro.gNLStatus[i].EnableUpdateFlag;
                                    cEquipmentUpgradeData.UpgradeSign = CalriTro.gNLStatus[i].CheckUpdateFlag;
                                    cEquipmentUpgradeData.UpgradeStatus = CalriTro.gNLStatus[i].UpdateStatus;
                                    cEquipmentUpgradeData.FilePath = CalriTro.gNLStatus[i].UpdateFilePath;
                                    cEquipmentUpgradeData.OperationType = CalriTro.gNLStatus[i].OperationType;
                                    cEquipmentUpgradeData.DeviceType = CalriTro.gNLStatus[i].UpgradeDeviceType;
                                    cEquipmentUpgradeData.CurrentOperationStatus = CalriTro.gNLStatus[i].CurrentOperationStatus;
                                    cEquipmentUpgradeData.Version = CalriTro.gNLStatus[i].UpgradeVersion;
                                    cEquipmentUpgradeData.GroupName = CalriTro.gNLStatus[i].GroupName;
                                    // The result byte is logged for every insert, successes
                                    // included; the message reads 0 as OK.
                                    Byte bRet = gDataOpreationSql.addEquipmentUpgradeRecording(cEquipmentUpgradeData);
                                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Add " + CalriTro.gNLStatus[i].MAC + " to upgrade table result " + bRet.ToString() + " ( 0: OK) }\r\n";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex39; }\r\n";
                    }
                }
                else
                    warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ Connect to DB Failure(Code=0x0014); }\r\n";
                // Closed after both a successful and a failed connect, but skipped if
                // createDatabase or connectionDatabase throws, since that goes straight to the
                // Ex40 catch.
                gDataOpreationSql.closeDatabase();
            }
            catch (Exception ex)
            {
                warning = warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex40; }\r\n";
            }
        }
    }
}

/*
 * Loads the user list, lock-out state, control-center identity, email settings and alert flags
 * from the database into MainForm's shared fields and settings controls. It also provides a few
 * helpers: a test-email sender, a password-strength check, Windows service state checks and a
 * CRC-32 routine. Each reader makes its own DatabaseOperationClass connection from the static
 * gMySQL* server name and credentials, queries a table only when its table check returns 0, then
 * closes. Errors go to the shared warning string with a timestamp and an Ex code. When
 * gMSMForMultiClientFlag is "1", per-user rows override the global rows, which only the "admin"
 * user reads. Send_TestEmail reads gEmailSql and gCenterSql, so Read_EmailData_FromSql and
 * Read_ControlCenterData_FromSql must have filled them first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Text.RegularExpressions;
using System.Management;
using Microsoft.VisualBasic.Devices;
using System.Data.OleDb;
using System.Web.UI;
using System.DirectoryServices;
using System.Xml.Linq;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq.Expressions;
using System.Drawing;
using System.Security.AccessControl;
using IxbeNix.Main.Forms;
using MSM;


namespace IxbeNix
{
    public partial class MainForm : Form
    {
        //************************************************
        //    讀取使用者資料
        //************************************************
        //************************************************
        private void Read_AdminUserData_FromSql()
        {
            // Rebuilds the editable user grid on panel50. The grid has one row per registered user
            // plus one row per multi-client user who is not registered. The hidden "Demo" controls
            // act as a cursor: each new row is placed where the demo row sits, and then the demo
            // row and the panels below it move down one row. gUserSum records how many rows were
            // added, so the next call can move everything back before rebuilding.
            try
            {
                // Each reload puts the demo password boxes back into masked mode and shows the
                // not-viewing icon, whatever state the eye toggle was in.
                this.pictureBoxNoViewPasswordDemo.Visible = true;
                this.pictureBoxViewPasswordDemo.Visible = false;
                this.textBoxPasswordDemo.UseSystemPasswordChar = true;
                this.textBoxVerifyPasswordDemo.UseSystemPasswordChar = true;
                // Undoes the downward shift from the previous build so the demo row returns to its
                // starting place. Without this step, every reload would push the layout further
                // down.
                if (gUserSum > 0)
                {
                    // Row pitch is the name box height plus 10 px. For example, a height of 23 and
                    // gUserSum = 3 gives 3 * 33 = 99 px moved upward.
                    this.comboBoxAuthorizationDemo.Location = new Point(this.comboBoxAuthorizationDemo.Location.X, this.comboBoxAuthorizationDemo.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.textBoxUserNameDemo.Location = new Point(this.textBoxUserNameDemo.Location.X, this.textBoxUserNameDemo.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.textBoxPasswordDemo.Location = new Point(this.textBoxPasswordDemo.Location.X, this.textBoxPasswordDemo.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.textBoxVerifyPasswordDemo.Location = new Point(this.textBoxVerifyPasswordDemo.Location.X, this.textBoxVerifyPasswordDemo.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.buttonUserSubmit.Location = new Point(this.buttonUserSubmit.Location.X, this.buttonUserSubmit.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.buttonUserDelete.Location = new Point(this.buttonUserDelete.Location.X, this.buttonUserDelete.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));

                    // These panels sit below the grid and moved down with it on the last build, so
                    // they are moved back by the same amount.
                    this.panel11.Location = new Point(this.panel11.Location.X, this.panel11.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.panel3.Location = new Point(this.panel3.Location.X, this.panel3.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.panel1.Location = new Point(this.panel1.Location.X, this.panel1.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.panel52.Location = new Point(this.panel52.Location.X, this.panel52.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.panel7.Location = new Point(this.panel7.Location.X, this.panel7.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                    this.panelControlCenter.Location = new Point(this.panelControlCenter.Location.X, this.panelControlCenter.Location.Y - gUserSum * (textBoxUserNameDemo.Size.Height + 10));

                    // panel50 grew by one row pitch per row, so it shrinks by the same total.
                    this.panel50.Size = new Size(this.panel50.Size.Width, this.panel50.Size.Height - gUserSum * (textBoxUserNameDemo.Size.Height + 10));
                }


                // Frees the controls of the previous grid before new ones replace them in the same
                // array slots; otherwise the old rows would stay on panel50. Slots that were never
                // filled are skipped by the null checks.
                for (int i = 0; i < gUserSum; i++)
                {
                    if (gUserAuthor[i] != null)
                    {
                        gUserAuthor[i].Dispose();
                    }
                    if (gUserName[i] != null)
                    {
                        gUserName[i].Dispose();
                    }
                    if (gUserPassword[i] != null)
                    {
                        gUserPassword[i].Dispose();
                    }
                    if (gUserVerifyPassword[i] != null)
                    {
                        gUserVerifyPassword[i].Dispose();
                    }
                    if (gUserCheckBox[i] != null)
                    {
                        gUserCheckBox[i].Dispose();
                    }
                }


                // Reset straight after the layout has been restored, so that an exception later in
                // this method cannot make the next call shift the layout a second time.
                gUserSum = 0;

                int userSum = 0;
                int userSum1 = 0;
                int userSum2 = 0;
                // Fixed 50-slot local buffers that the query methods fill through ref. The
                // returned counts say how many slots hold real rows.
                NL4UserRegisterClass[] gUserRegisterInfo = new NL4UserRegisterClass[50];
                MultiClientClass[] gMultiClientInfo = new MultiClientClass[50];

                MultiClientClass[] userInfo1 = new MultiClientClass[50];
                // Every slot gets an empty object up front, so unfilled entries are never null
                // when they are read later.
                for (int i = 0; i < 50; i++)
                {
                    gUserRegisterInfo[i] = new NL4UserRegisterClass();
                    gMultiClientInfo[i] = new MultiClientClass();
                    userInfo1[i] = new MultiClientClass();
                }

                try
                {
                    // Only this reader calls createDatabase before connecting. The other readers
                    // in this file only connect.
                    DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();
                    gDatabaseOperation.createDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    try
                    {
                        // A failure in either query is swallowed, and its count stays 0, so the
                        // grid shows whatever the other table produced.
                        if (gDatabaseOperation.isNL4UserRegisterTable() == 0)
                        {
                            userSum1 = gDatabaseOperation.queryNL4UserRegisterData(ref gUserRegisterInfo);
                        }
                    }
                    catch (Exception ex1)
                    {

                    }
                    try
                    {
                        if (gDatabaseOperation.isMultiClientTable() == 0)
                        {
                            userSum2 = gDatabaseOperation.queryMultiClientData(ref gMultiClientInfo);
                        }
                    }
                    catch (Exception ex1)
                    {

                    }
                    // Skipped if createDatabase or connectionDatabase throws, because that
                    // exception goes straight to the empty catch below.
                    gDatabaseOperation.closeDatabase();
                }
                catch (Exception ex1)
                {

                }

                // Collects the multi-client users who are not already registered into userInfo1.
                // Count2 is how many of them there are.
                int Count2 = 0;
                for (int m = 0; m < userSum2; m++)
                {
                    bool yes_is = false;
                    // "admin" is always left out of the AD rows, even when it is not in the
                    // registered list.
                    if (gMultiClientInfo[m].UserName == "admin")
                    {
                        yes_is = true;
                    }
                    else
                    {
                        // Linear scan of the registered names. Names are compared by exact,
                        // case-sensitive string equality.
                        for (int n = 0; n < userSum1; n++)
                        {
                            if (gMultiClientInfo[m].UserName == gUserRegisterInfo[n].UserName)
                            {
                                yes_is = true;
                                break;
                            }
                        }
                    }
                    if (yes_is == false)
                    {
                        // Copies the reference, not the object, into the next free slot of
                        // userInfo1.
                        userInfo1[Count2] = gMultiClientInfo[m];
                        Count2++;
                    }
                }


                // Example: registered users admin and bob (userSum1 = 2) and multi-client users
                // admin, bob and carol give Count2 = 1, so userSum = 3 rows with carol last.
                userSum = userSum1 + Count2;
                // When both tables are empty or unreadable, gUserSum stays 0 and no rows are
                // built.
                if (userSum > 0)
                {
                    gUserSum = userSum;

                    // The key decrypts stored passwords. If no key exists yet, one is created, so
                    // decryption always has a key to use.
                    string TORRINOR_Key1 = gLicense.Get_SQL_TORRINORKey();
                    if (TORRINOR_Key1.Length <= 0)
                    {
                        TORRINOR_Key1 = gLicense.Create_SQL_TORRINORKey();
                    }

                    // Rows 0 to userSum1 - 1 come from the registered users, and the rest are AD
                    // rows taken from userInfo1.
                    for (int i = 0; i < userSum; i++)
                    {
                        if (i < userSum1)
                        {
                            // Every row control copies the demo control's current location and
                            // size, and that location moves down after each row.
                            gUserAuthor[i] = new ComboBox();
                            gUserAuthor[i].DropDownStyle = ComboBoxStyle.DropDownList;
                            gUserAuthor[i].Parent = this.panel50;
                            gUserAuthor[i].Location = this.comboBoxAuthorizationDemo.Location;
                            gUserAuthor[i].Size = this.comboBoxAuthorizationDemo.Size;
                            // The three role choices offered to registered users.
                            gUserAuthor[i].Items.Add("admin");
                            gUserAuthor[i].Items.Add("manager");
                            gUserAuthor[i].Items.Add("guest");
                            // With DropDownList style, setting Text selects the item with that
                            // text. A stored value outside the three roles leaves nothing
                            // selected.
                            gUserAuthor[i].Text = gUserRegisterInfo[i].Authorization;
                            gUserAuthor[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
                            // The admin account's role cannot be changed.
                            if (gUserRegisterInfo[i].UserName == "admin")
                            {
                                gUserAuthor[i].Enabled = false;
                            }

                            gUserName[i] = new TextBox();
                            gUserName[i].Parent = this.panel50;
                            // User names are shown but cannot be edited. Changes go through the
                            // role and password fields only.
                            gUserName[i].ReadOnly = true;
                            gUserName[i].Size = this.textBoxUserNameDemo.Size;
                            gUserName[i].Location = this.textBoxUserNameDemo.Location;
                            gUserName[i].Text = gUserRegisterInfo[i].UserName;
                            gUserName[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserPassword[i] = new TextBox();
                            gUserPassword[i].Parent = this.panel50;
                            gUserPassword[i].UseSystemPasswordChar = true;
                            gUserPassword[i].Size = this.textBoxPasswordDemo.Size;
                            gUserPassword[i].Location = this.textBoxPasswordDemo.Location;
                            // The stored password is decrypted with the key so the box holds the
                            // plain value, masked by UseSystemPasswordChar.
                            gUserPassword[i].Text = gLicense.Get_SQL_TORRINOR_AESDecryot(gUserRegisterInfo[i].Password, TORRINOR_Key1);
                            gUserPassword[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserVerifyPassword[i] = new TextBox();
                            gUserVerifyPassword[i].Parent = this.panel50;
                            gUserVerifyPassword[i].UseSystemPasswordChar = true;
                            gUserVerifyPassword[i].Size = this.textBoxVerifyPasswordDemo.Size;
                            gUserVerifyPassword[i].Location = this.textBoxVerifyPasswordDemo.Location;
                            // The verify box starts empty, so the user has to retype a password to
                            // confirm it.
                            gUserVerifyPassword[i].Text = "";
                            gUserVerifyPassword[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserCheckBox[i] = new CheckBox();
                            gUserCheckBox[i].Parent = this.panel50;
                            gUserCheckBox[i].Checked = false;
                            // The selection box sits 50 px to the right of the verify box, on the
                            // same row.
                            gUserCheckBox[i].Location = new Point(this.textBoxVerifyPasswordDemo.Location.X + this.textBoxVerifyPasswordDemo.Size.Width + 50, this.textBoxVerifyPasswordDemo.Location.Y);
                            gUserCheckBox[i].Text = "";
                            // The admin row cannot be ticked for deletion, while every other
                            // registered user can.
                            if (gUserRegisterInfo[i].UserName == "admin")
                            {
                                gUserCheckBox[i].Enabled = false;
                            }
                            else
                            {
                                gUserCheckBox[i].Enabled = true;
                            }
                        }
                        else
                        {
                            // AD user rows get a fixed, disabled role of "AD User". These users
                            // have no stored password here.
                            gUserAuthor[i] = new ComboBox();
                            gUserAuthor[i].DropDownStyle = ComboBoxStyle.DropDownList;
                            gUserAuthor[i].Parent = this.panel50;
                            gUserAuthor[i].Location = this.comboBoxAuthorizationDemo.Location;
                            gUserAuthor[i].Size = this.comboBoxAuthorizationDemo.Size;
                            gUserAuthor[i].Items.Add("AD User");
                            gUserAuthor[i].Text = "AD User";
                            gUserAuthor[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
                            gUserAuthor[i].Enabled = false;

                            gUserName[i] = new TextBox();
                            gUserName[i].Parent = this.panel50;
                            gUserName[i].ReadOnly = true;
                            gUserName[i].Size = this.textBoxUserNameDemo.Size;
                            gUserName[i].Location = this.textBoxUserNameDemo.Location;
                            // The offset maps the grid index back into userInfo1. For example,
                            // with userSum1 = 2, row i = 2 reads userInfo1[0].
                            gUserName[i].Text = userInfo1[i - userSum1].UserName;
                            gUserName[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserPassword[i] = new TextBox();
                            gUserPassword[i].Parent = this.panel50;
                            gUserPassword[i].UseSystemPasswordChar = true;
                            gUserPassword[i].Size = this.textBoxPasswordDemo.Size;
                            gUserPassword[i].Location = this.textBoxPasswordDemo.Location;
                            gUserPassword[i].Text = "";
                            // Password fields are disabled for AD users, so nothing can be typed
                            // for them.
                            gUserPassword[i].Enabled = false;
                            gUserPassword[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserVerifyPassword[i] = new TextBox();
                            gUserVerifyPassword[i].Parent = this.panel50;
                            gUserVerifyPassword[i].UseSystemPasswordChar = true;
                            gUserVerifyPassword[i].Size = this.textBoxVerifyPasswordDemo.Size;
                            gUserVerifyPassword[i].Location = this.textBoxVerifyPasswordDemo.Location;
                            gUserVerifyPassword[i].Text = "";
                            gUserVerifyPassword[i].Enabled = false;
                            gUserVerifyPassword[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);

                            gUserCheckBox[i] = new CheckBox();
                            gUserCheckBox[i].Parent = this.panel50;
                            gUserCheckBox[i].Checked = false;
                            gUserCheckBox[i].Location = new Point(this.textBoxVerifyPasswordDemo.Location.X + this.textBoxVerifyPasswordDemo.Size.Width + 50, this.textBoxVerifyPasswordDemo.Location.Y);
                            gUserCheckBox[i].Text = "";
                            // AD rows can still be ticked, so they can be selected for deletion.
                            gUserCheckBox[i].Enabled = true;
                        }

                        
                        // Moves the demo row down one pitch so the next row, or the demo row
                        // itself, lands below the row just built.
                        this.comboBoxAuthorizationDemo.Location = new Point(this.comboBoxAuthorizationDemo.Location.X, this.comboBoxAuthorizationDemo.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.textBoxUserNameDemo.Location = new Point(this.textBoxUserNameDemo.Location.X, this.textBoxUserNameDemo.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.textBoxPasswordDemo.Location = new Point(this.textBoxPasswordDemo.Location.X, this.textBoxPasswordDemo.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.textBoxVerifyPasswordDemo.Location = new Point(this.textBoxVerifyPasswordDemo.Location.X, this.textBoxVerifyPasswordDemo.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.buttonUserSubmit.Location = new Point(this.buttonUserSubmit.Location.X, this.buttonUserSubmit.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.buttonUserDelete.Location = new Point(this.buttonUserDelete.Location.X, this.buttonUserDelete.Location.Y + textBoxUserNameDemo.Size.Height + 10);

                        // The panels below the grid follow it down by the same pitch, matching the
                        // upward shift at the start of the next reload.
                        this.panel11.Location = new Point(this.panel11.Location.X, this.panel11.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.panel3.Location = new Point(this.panel3.Location.X, this.panel3.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.panel1.Location = new Point(this.panel1.Location.X, this.panel1.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.panel52.Location = new Point(this.panel52.Location.X, this.panel52.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.panel7.Location = new Point(this.panel7.Location.X, this.panel7.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        this.panelControlCenter.Location = new Point(this.panelControlCenter.Location.X, this.panelControlCenter.Location.Y + textBoxUserNameDemo.Size.Height + 10);
                        
                        // panel50 grows by one pitch per row to make room for it.
                        this.panel50.Size = new Size(this.panel50.Size.Width, this.panel50.Size.Height + textBoxUserNameDemo.Size.Height + 10);
                    }
                }
            }
            catch (Exception ex1)
            {
                // A layout or control error ends the build early. gUserSum then still holds the
                // full count, even if fewer rows were created.
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex1.Message + " Ex10030; }\r\n";
            }
        }


        //************************************************
        //    讀取Lock Account資料
        //************************************************
        //************************************************
        private void Read_UserLockAccount_FromSql()
        {
            // Fills the lock-out user picker with multi-client users first, then registered users
            // not already listed, and then applies the lock period from gUserLockInfo.
            try
            {
                List<MultiClientClass> Array1 = new List<MultiClientClass>();
                List<NL4UserRegisterClass> Array2 = new List<NL4UserRegisterClass>();
                DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();

                // Connects without createDatabase, so it relies on the database already existing.
                gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                try
                {
                    if (gDatabaseOperation.isNL4UserRegisterTable() == 0)
                    {
                        int answer = 0;
                        // The List overloads of the same queries fill the lists in place through
                        // ref.
                        answer = gDatabaseOperation.queryNL4UserRegisterData(ref Array2);
                        if (answer > 0)
                        {

                        }
                    }
                    if (gDatabaseOperation.isMultiClientTable() == 0)
                    {
                        int answer = 0;
                        answer = gDatabaseOperation.queryMultiClientData(ref Array1);
                        if (answer > 0)
                        {
                        }
                    }
                }
                catch (Exception ex1)
                {

                }
                gDatabaseOperation.closeDatabase();


                // For each multi-client name, removes the first registered entry with the same
                // name, so a name in both tables appears once.
                for (int i = 0; i < Array1.Count; i++)
                {
                    for (int j = 0; j < Array2.Count; j++)
                    {
                        if (Array1[i].UserName == Array2[j].UserName)
                        {
                            // The break matters: it stops the inner loop immediately after the
                            // removal has shifted the list.
                            Array2.Remove(Array2[j]);
                            break;
                        }
                    }
                }

                // Cleared first, so repeated calls do not add the same names again.
                this.comboBoxLockOutUser.Items.Clear();
                for (int i = 0; i < Array1.Count; i++)
                {
                    this.comboBoxLockOutUser.Items.Add(Array1[i].UserName);
                }
                for (int i = 0; i < Array2.Count; i++)
                {
                    this.comboBoxLockOutUser.Items.Add(Array2[i].UserName);
                }
                // When both lists are empty, setting index 0 throws, and the outer catch logs
                // Ex124894532.
                this.comboBoxLockOutUser.SelectedIndex = 0;
                // LockPeriod is used directly as an index. Its value comes from the last load of
                // gUserLockInfo, such as Read_UserLockData_FromSql, so that load should run first.
                this.comboBoxPasswordLockDelay.SelectedIndex = gUserLockInfo.LockPeriod;
                // The clear-lock-out option always starts unticked after a reload.
                this.checkBoxClearLockOut.Checked = false;
            }
            catch (Exception ex1)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex1.Message + " Ex124894532; }\r\n";
            }
        }


        //************************************************
        //    讀取User Lock資料
        //************************************************
        //************************************************
        private void Read_UserLockData_FromSql(string pUserName)
        {
            // Loads the lock record for one user into the shared gUserLockInfo.
            try
            {
                // Defaults are set before the query, so a missing table, missing row or failed
                // query leaves zero errors, no lock, period 0 and the current time.
                gUserLockInfo.UserName = pUserName;
                gUserLockInfo.ErrorCount = 0;
                gUserLockInfo.LockFlag = 0;
                gUserLockInfo.LockPeriod = 0;
                gUserLockInfo.LockDateTime = DateTime.Now;

                DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();

                gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                try
                {
                    if (gDatabaseOperation.isUserLockTable() == 0)
                    {
                        int answer = 0;
                        // The query receives gUserLockInfo by ref and overwrites its fields when a
                        // row is found.
                        answer = gDatabaseOperation.queryUserLock(gUserLockInfo.UserName, ref gUserLockInfo);
                        if (answer > 0)
                        {
                        }
                    }
                }
                catch (Exception ex1)
                {

                }
                // Not reached if connectionDatabase throws, because control goes to the outer
                // catch.
                gDatabaseOperation.closeDatabase();
            }
            catch (Exception ex)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex1248932; }\r\n";
            }
        }


        //************************************************
        //    讀取Control Center資料
        //************************************************
        //************************************************
        private void Read_ControlCenterData_FromSql(string pUserName)
        {
            // Loads the control-center ID and name for one user into a new gCenterSql.
            // Send_TestEmail later puts that ID in its subject.
            try
            {
                // A fresh object each call, so values from an earlier user do not carry over.
                gCenterSql = new ControlCenterClass();

                DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();

                gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                try
                {
                    // The global control-center table is read only for "admin". Other users get
                    // only what the per-user home row provides.
                    if (pUserName == "admin")
                    {
                        if (gDatabaseOperation.isControlCenterInformationTable() == 0)
                        {
                            int answer = 0;
                            answer = gDatabaseOperation.queryControlCenterInformation(ref gCenterSql);
                            if (answer > 0)
                            {
                               // The static ID is updated only when a row was returned, so a
                               // failed read keeps the previous value.
                               MainForm.gControlCenterID = gCenterSql.ControlCenterID;
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {

                }
                // The flag is compared as the string "1". Any other value skips the per-user
                // override.
                if (MainForm.gMSMForMultiClientFlag == "1")
                {
                    try
                    {
                        if (gDatabaseOperation.isMultiUserHomeTable() == 0)
                        {
                            int answer = 0;
                            MultiUserHomeClass info = new MultiUserHomeClass();
                            info.UserName = pUserName;
                            answer = gDatabaseOperation.queryMultiUserHome(info.UserName, ref info);
                            if (answer > 0)
                            {
                                // The per-user home row overrides both the ID and the name.
                                gCenterSql.ControlCenterID = info.CenterID;
                                gCenterSql.ControlCenterName = info.CenterName;
                                if (pUserName == "admin")
                                {
                                    // For admin, the static ID follows the per-user value, which
                                    // takes precedence over the value set from the global table
                                    // above.
                                    MainForm.gControlCenterID = gCenterSql.ControlCenterID;
                                }
                            }
                        }
                    }
                    catch (Exception ex1)
                    {

                    }
                }
                // Closes the connection after both optional reads. Their failures were swallowed,
                // so close is still reached.
                gDatabaseOperation.closeDatabase();
            }
            catch (Exception ex1)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex1.Message + " Ex10032; }\r\n";
            }
        }




        //************************************************
        //    讀取email資料
        //************************************************
        //************************************************
        private void Read_EmailData_FromSql(string pUserName)
        {
            // Loads the SMTP settings for one user into a new gEmailSql. Global settings are read
            // for admin, and per-user settings apply in multi-client mode.
            try
            {
                // Replaced on every call, so a non-admin user in single-client mode ends up with a
                // default EmailSettingsClass.
                gEmailSql = new EmailSettingsClass();
                int answer = 0;

                try
                {
                    DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();
                    gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);

                    try
                    {
                        // Only admin reads the global email table.
                        if (pUserName == "admin")
                        {
                            if (gDatabaseOperation.isEmailSettingTable() == 0)
                            {
                                answer = gDatabaseOperation.queryEmailSettingData(ref gEmailSql);
                            }
                        }
                    }
                    catch (Exception ex1)
                    {

                    }

                    // In multi-client mode, the per-user configure row replaces the sender,
                    // server, port, TLS and all four recipient fields whenever a row exists.
                    if (MainForm.gMSMForMultiClientFlag == "1")
                    {
                        try
                        {
                            if (gDatabaseOperation.isMultiUserConfigureTable() == 0)
                            {
                                MultiUserConfigureClass info = new MultiUserConfigureClass();
                                info.UserName = pUserName;
                                answer = gDatabaseOperation.queryMultiUserConfigure(info.UserName, ref info);
                                if (answer > 0)
                                {
                                    // Field names differ between the two classes. For example,
                                    // SendEmail maps to SenderEmail and SendSMTP_Server maps to
                                    // SenderSMTP_Server.
                                    gEmailSql.Authentication = info.Authentication;
                                    gEmailSql.ReceiveEmailAddress1 = info.ReceiveEmailAddress1;
                                    gEmailSql.ReceiveEmailAddress2 = info.ReceiveEmailAddress2;
                                    gEmailSql.ReceiveEmailAddress3 = info.ReceiveEmailAddress3;
                                    gEmailSql.ReceiveEmailAddress4 = info.ReceiveEmailAddress4;
                                    gEmailSql.SenderEmail = info.SendEmail;
                                    // The password is copied as stored. Send_TestEmail decrypts it
                                    // when it builds the credential.
                                    gEmailSql.SenderEmailPassword = info.SendEmailPassword;
                                    gEmailSql.SenderSMTP_Server = info.SendSMTP_Server;
                                    gEmailSql.SMTP_Port = info.SMTP_Port;
                                    gEmailSql.TLS = info.TLS;
                                }
                            }
                        }
                        catch (Exception ex1)
                        {

                        }
                    }
                    // Skipped if connectionDatabase throws. That failure is swallowed by the catch
                    // below, so Ex10033 is logged only for failures outside it.
                    gDatabaseOperation.closeDatabase();
                }
                catch (Exception ex1)
                {

                }
            }
            catch (Exception ex)
            {
                // Reached only when creating EmailSettingsClass throws, because the inner try
                // covers everything else.
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10033; }\r\n";
            }
        }


        //************************************************
        //    讀取General Enable資料
        //************************************************
        //************************************************
        private void Read_GeneralSettingsData_FromSql(string pUserName)
        {
            // Loads the alert bit field into gGeneralEnable and uses it to set the "detect new
            // version" checkbox.
            try
            {
                // A fresh default object, so its default AlertSbit is what decides the checkbox
                // when nothing is read.
                gGeneralEnable = new AlertEnableClass();
                try
                {
                    DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();
                    gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    try
                    {
                        if (pUserName == "admin")
                        {
                            if (gDatabaseOperation.isAlertEnableTable() == 0)
                            {
                                int answer = 0;
                                // The global alert table is read only for admin.
                                answer = gDatabaseOperation.queryAlertEnable(ref gGeneralEnable);
                                if (answer > 0)
                                {
                                }
                            }
                        }
                    }
                    catch (Exception ex1)
                    {

                    }

                    if (MainForm.gMSMForMultiClientFlag == "1")
                    {
                        try
                        {
                            if (gDatabaseOperation.isMultiUserHomeTable() == 0)
                            {
                                int answer = 0;
                                MultiUserHomeClass info = new MultiUserHomeClass();
                                info.UserName = pUserName;
                                answer = gDatabaseOperation.queryMultiUserHome(info.UserName, ref info);
                                if (answer > 0)
                                {
                                    // In multi-client mode, the per-user Altert value replaces the
                                    // whole bit field.
                                    gGeneralEnable.AlertSbit = info.Altert;
                                }
                            }
                        }
                        catch (Exception ex1)
                        {

                        }
                    }
                    gDatabaseOperation.closeDatabase();
                }
                catch (Exception ex1)
                {

                }

                // Bit 0x10 set means the check is switched off. For example, AlertSbit 0x13 & 0x10
                // = 0x10 leaves the box unticked, while 0x0F ticks it.
                if ((gGeneralEnable.AlertSbit & 0x10) == 0x10)
                {
                    checkBoxDetectNewVersion.Checked = false;
                }
                else
                {
                    checkBoxDetectNewVersion.Checked = true;
                }
            }
            catch (Exception ex1)
            {
                // Reached for checkbox or object-creation failures. Database failures were already
                // swallowed inside.
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex1.Message + " Ex10934; }\r\n";
            }
        }


        //************************************************
        //    讀取Alert Enable資料
        //************************************************
        //************************************************
        private void Read_AlertEnableData_FromSql(string pUserName)
        {
            // Same loading rules as the general settings reader, but into the separate
            // gAlterEnable object and without touching any control.
            try
            {
                gAlterEnable = new AlertEnableClass();
                try
                {

                    DatabaseOperationClass gDatabaseOperation = new DatabaseOperationClass();
                    gDatabaseOperation.connectionDatabase(MainForm.gMySQLServerName, MainForm.gMySQLUserName, MainForm.gMySQLPassword);
                    try
                    {
                        if (pUserName == "admin")
                        {
                            if (gDatabaseOperation.isAlertEnableTable() == 0)
                            {
                                int answer = 0;
                                answer = gDatabaseOperation.queryAlertEnable(ref gAlterEnable);
                                if (answer > 0)
                                {
                                }
                            }
                        }
                    }
                    catch (Exception ex1)
                    {

                    }

                    if (MainForm.gMSMForMultiClientFlag == "1")
                    {
                        try
                        {
                            if (gDatabaseOperation.isMultiUserHomeTable() == 0)
                            {
                                int answer = 0;
                                MultiUserHomeClass info = new MultiUserHomeClass();
                                info.UserName = pUserName;
                                answer = gDatabaseOperation.queryMultiUserHome(info.UserName, ref info);
                                if (answer > 0)
                                {
                                    // The per-user alert bits replace the global ones whenever a
                                    // home row exists.
                                    gAlterEnable.AlertSbit = info.Altert;
                                }
                            }
                        }
                        catch (Exception ex1)
                        {

                        }
                    }
                    gDatabaseOperation.closeDatabase();
                }
                catch (Exception ex1)
                {

                }
            }
            catch (Exception ex)
            {
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10034; }\r\n";
            }
        }


        //************************************************
        //    Send Test Email
        //************************************************
        //************************************************
        private void Send_TestEmail()
        {
            // Sends a one-line test message with the settings in gEmailSql and reports the result
            // in textBoxEmailTestLog and a message box. gCenterSql must be loaded, because its ID
            // is read for the subject.
            try
            {
                // An empty sender counts as a configuration error and no connection is attempted.
                // A null field throws instead and lands in the catch.
                if (gEmailSql.SenderEmail.Length > 0)
                {
                    MailMessage mail = new MailMessage();
                    MailAddress mailFrom = new MailAddress(gEmailSql.SenderEmail);
                    mail.From = mailFrom;
                    // Up to four recipients; blank addresses are skipped. If all four are blank,
                    // Send throws because the message has no recipient.
                    if (gEmailSql.ReceiveEmailAddress1.Length > 0)
                    {
                        MailAddress mailTo = new MailAddress(gEmailSql.ReceiveEmailAddress1);
                        mail.To.Add(mailTo);
                    }
                    if (gEmailSql.ReceiveEmailAddress2.Length > 0)
                    {
                        MailAddress mailTo = new MailAddress(gEmailSql.ReceiveEmailAddress2);
                        mail.To.Add(mailTo);
                    }
                    if (gEmailSql.ReceiveEmailAddress3.Length > 0)
                    {
                        MailAddress mailTo = new MailAddress(gEmailSql.ReceiveEmailAddress3);
                        mail.To.Add(mailTo);
                    }
                    if (gEmailSql.ReceiveEmailAddress4.Length > 0)
                    {
                        MailAddress mailTo = new MailAddress(gEmailSql.ReceiveEmailAddress4);
                        mail.To.Add(mailTo);
                    }
                    // Example: ID "C01" gives the subject "Control Center ID [C01] MSM Email
                    // Test". An empty ID leaves blank brackets.
                    if (gCenterSql.ControlCenterID.Length > 0)
                    {
                        mail.Subject = "Control Center ID [" + gCenterSql.ControlCenterID + "] MSM Email Test";
                    }
                    else
                    {
                        mail.Subject = "Control Center ID [  ] MSM Email Test";
                    }
                    
                    mail.Body = "Email Test" + "\r\n";

                    // The port is converted with Convert.ToInt32, and a value it cannot convert
                    // ends in the catch.
                    SmtpClient smtpServer = new SmtpClient(gEmailSql.SenderSMTP_Server, Convert.ToInt32(gEmailSql.SMTP_Port));
                    mail.IsBodyHtml = false;
                    // Only the explicit sender credential below is used (Mono's SmtpClient refuses
                    // UseDefaultCredentials = true).

                    string TORRINOR_Key2 = gLicense.Get_SQL_TORRINORKey();
                    // Same key lookup as the user grid, so passwords encrypted with that key
                    // decrypt correctly here.
                    if (TORRINOR_Key2.Length <= 0)
                    {
                        TORRINOR_Key2 = gLicense.Create_SQL_TORRINORKey();
                    }
                    // The stored sender password is decrypted just before use and given only to
                    // the SMTP credential.
                    smtpServer.Credentials = new NetworkCredential(gEmailSql.SenderEmail, gLicense.Get_SQL_TORRINOR_AESDecryot(gEmailSql.SenderEmailPassword, TORRINOR_Key2));
                    // Case-sensitive substring test: values containing "on" or "true" turn SSL on,
                    // while "True" or "ON" leave it off.
                    if (gEmailSql.TLS.Contains("on") || gEmailSql.TLS.Contains("true"))
                    {
                        smtpServer.EnableSsl = true;
                    }
                    else
                    {
                        smtpServer.EnableSsl = false;
                    }
                    // Send blocks the UI thread until the server answers. Any SMTP or address
                    // error jumps to the catch, so the success log is skipped.
                    smtpServer.Send(mail);
                    // Successful sends are appended to the on-screen log with a timestamp.
                    textBoxEmailTestLog.Text += DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:") + "Email Test Ok.\r\n";
                    MessageBox.Show("Email send test Ok", "Email Test Ok");
                }
                else
                {
                    // Logged as a sender error because this branch is reached only when the sender
                    // address is empty.
                    textBoxEmailTestLog.Text += DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:") + "Email Test Failed( Sender Email is incorrect!)\r\n";
                    MessageBox.Show("Email test failed( Sender Email is incorrect!)", "Email Test Failed");
                }
            }
            catch (Exception ex)
            {
                // Failures are reported three ways: in the on-screen log with the exception text,
                // in warning with code Ex10035, and in a message box.
                textBoxEmailTestLog.Text += DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:") + "Email Test Failed( please makesure your configure is correct!)\r\n";
                textBoxEmailTestLog.Text += ex.Message + "\r\n";
                warning += "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10035; }\r\n";
                MessageBox.Show("Email test failed( " + ex.Message + ")", "Email Test Failed");
            }
        }


        //************************************************
        //    Check Password Format
        //************************************************
        //************************************************
        private bool CheckPasswordFormat(string password)
        {
            // Returns true only for passwords of 8 or more characters that contain an ASCII
            // lowercase letter, an uppercase letter and a digit.
            bool result = false;
            try
            {
                bool upper_flag = false;
                bool lower_flag = false;
                bool digit_flag = false;
                // Each character is tested alone as a one-character string, so the patterns match
                // only that single character.
                for (int i = 0; i < password.Length; i++)
                {
                    string char1 = "";
                    char1 += password[i].ToString();
                    // The else-if chain puts each character in at most one class. Symbols, spaces
                    // and non-ASCII letters count toward length but set no flag.
                    if (Regex.IsMatch(char1, "[a-z]"))
                    {
                        lower_flag = true;
                    }
                    else if (Regex.IsMatch(char1, "[A-Z]"))
                    {
                        upper_flag = true;
                    }
                    else if (Regex.IsMatch(char1, "[0-9]"))
                    {
                        digit_flag = true;
                    }
                }
                // Clearing the digit flag is how the minimum length is enforced. For example,
                // "Abc1" fails, while "Abcdefg1" passes.
                if (password.Length < 8)
                {
                    digit_flag = false;
                }
                if (digit_flag && upper_flag && lower_flag)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
            }
            // A null password throws on Length, which is swallowed, so the result is false. An
            // empty string also gives false.
            return result;
        }


        //************************************************
        //    Check Service Installed State
        //************************************************
        //************************************************
        public static bool isServiceInstalled()
        {
            // Reports whether the Windows service named "CalriTro" exists on this machine.
            string state = "";
            try
            {
                // The constructor does not query the service. Reading Status does, and it throws
                // when no such service is installed, which sends control to the catch.
                ServiceController sc = new ServiceController("CalriTro");
                state = sc.Status.ToString();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including missing access rights, is reported as not installed.
                return false;
            }
        }


        //************************************************
        //    Check Service Running State
        //************************************************
        //************************************************
        private bool isServiceRunning()
        {
            // True only when the "CalriTro" service's status text contains "running" or "Running".
            string state = "";
            try
            {
                ServiceController sc = new ServiceController("CalriTro");
                // The Running status converts to the text "Running". Other states, such as
                // "Stopped", fail the test below.
                state = sc.Status.ToString();
            }
            catch (Exception ex)
            {
            }
            // A failed lookup leaves state empty, so a missing service reports false rather than
            // throwing.
            if (state.Contains("running") || state.Contains("Running"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        //************************************************
        //    Calculate File CRC32
        //************************************************
        //************************************************
        public static uint GetCRC32(byte[] bytes)
        {
            // Computes the reflected, table-driven CRC-32 used by zip files. An empty array gives
            // 0, and the bytes of "123456789" give 0xCBF43926.
            uint i;
            uint[] crc_32 = new uint[256];
            uint dwPolynomial = 0xEDB88320;
            uint j;
            // Builds the 256-entry lookup table on every call. Each entry is its byte value run
            // through 8 shift-and-xor steps.
            for (uint n = 0; n < 256; n++)
            {
                i = n;
                for (j = 8; j > 0; j--)
                {
                    if ((i & 1) == 1)
                        i = (i >> 1) ^ dwPolynomial;
                    else
                        i >>= 1;
                }
                crc_32[n] = i;
            }
            // The register starts with all bits set, so leading zero bytes still change the
            // result.
            uint dwCrc = 0xffffffff;
            for (int z = 0; z < bytes.Length; z++)
            {
                // Each byte is xored into the low 8 bits of the register to pick a table entry,
                // and that entry is folded into the register shifted right by 8.
                dwCrc = (dwCrc >> 8)
                    ^ crc_32[(dwCrc & 0xFF) ^ bytes[z]];
            }
            // The final inversion is part of the standard. Without it, an empty input would give
            // 0xFFFFFFFF instead of 0.
            dwCrc = ~dwCrc;

            return dwCrc;
        }


        //************************************************
        //    按下checkForUpdateToolStripMenuItem時
        //************************************************
        //************************************************
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the upgrade dialog modally. Any error is ignored.
            try
            {
                UpgradeForm gUpgradeForm = new UpgradeForm();
                gUpgradeForm.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }


        //************************************************
        //    按下aboutToolStripMenuItem時
        //************************************************
        //************************************************
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the about dialog modally.
                AboutForm gAboutForm = new AboutForm();
                gAboutForm.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }

        //************************************************
        //    按下activateLicenseToolStripMenuItem時
        //************************************************
        //************************************************
        private void activateLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the license activation dialog modally.
                LicenseRegisteForm gLicenseRegisteForm = new LicenseRegisteForm();
                gLicenseRegisteForm.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }

        //************************************************
        //    按下offlineActivationToolStripMenuItem時
        //************************************************
        //************************************************
        private void offlineActivationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the offline activation dialog modally.
                OfflineRegisterForm gOfflineRegisterForm = new OfflineRegisterForm();
                gOfflineRegisterForm.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }

        //************************************************
        //    按下multiClientConfigureToolStripMenuItem時
        //************************************************
        //************************************************
        private void multiClientConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The main form is passed to MultiManager and hidden while the dialog runs. This
                // method does not make it visible again after ShowDialog returns.
                MultiManager gMultiManager = new MultiManager(this);
                this.Visible = false;
                gMultiManager.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }

        //************************************************
        //    按下cipherSuiteConfigueToolStripMenuItem時
        //************************************************
        //************************************************
        private void cipherSuiteConfigueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the multi-client manager: the main form is hidden and handed to
                // the cipher suite dialog, and this method does not show it again.
                CipherSuiteConfigure gCipherForm = new CipherSuiteConfigure(this);
                this.Visible = false;
                gCipherForm.ShowDialog();
            }
            catch (Exception ex1)
            {

            }
        }
    }
}

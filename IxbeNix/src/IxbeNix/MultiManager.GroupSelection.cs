/*
 * Keeps the MultiManager form's group-name combo boxes consistent and drives its group views. A
 * shared handler stops two boxes from holding the same name, then rebuilds every box's list so it
 * offers only names no box has chosen yet. It detaches itself from each box's MouseLeave while it
 * edits them, and reattaches afterwards. The other handlers filter a second demo combo, push the
 * page or group selection into Refresh_Group_Combox_FromSql or
 * textBoxDisplayNLDeviceByGroupID_CheckText, and open the ungrouped-device dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using IxbeNix.Main.Forms;


namespace IxbeNix
{
    public partial class MultiManager : System.Windows.Forms.Form
    {
        private void comboBoxGroupNameDemo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                ComboBox cobxGroupName = (ComboBox)sender;

                // The sender's Tag must parse as its index in gcomboxGroupName. A null or
                // non-numeric Tag throws, and the catch only shows the message.
                int ttag = System.Convert.ToInt32(cobxGroupName.Tag.ToString());
                string ttext = cobxGroupName.Text;

                // Fixed 1024-slot copies padded with empty strings, so later loops can test Length
                // and compare without null checks. A source array longer than 1024 would throw
                // inside the try.
                string[] tGroupName = new string[1024];
                string[] tUnSetting_Groupname = new string[1024];
                for (int i = 0; i < 1024; i++)
                {
                    tGroupName[i] = "";
                    tUnSetting_Groupname[i] = "";
                }
                for (int i = 0; i < gUnSetting_GroupName.Length; i++)
                {
                    tUnSetting_Groupname[i] = gUnSetting_GroupName[i];
                }
                for (int j = 0; j < gcomboxGroupName.Length; j++)
                {
                    if (gcomboxGroupName[j] != null)
                    {
                        tGroupName[j] = gcomboxGroupName[j].Text;
                        // Unhooked here and rehooked on both exits, so each box keeps a single
                        // MouseLeave subscription.
                        gcomboxGroupName[j].MouseLeave -= new System.EventHandler(this.comboBoxGroupNameDemo_SelectedIndexChanged);
                    }
                }

                bool tflag = false;
                // Compares the sender's text with every other slot. Empty text skips the test, so
                // any number of boxes may stay blank. Example: boxes 0 and 1 hold "A" and "B" and
                // box 2 is set to "A"; k=0 matches, box 2 is cleared and the method returns.
                for (int k = 0; k < tGroupName.Length; k++)
                {
                    if (k != ttag)
                    {
                        if (ttext.Length > 0)
                        {
                            if (tGroupName[k] == ttext)
                            {
                                MessageBox.Show("Group Name couldn't be same with other's!", "Group Name Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                // Clears by ttag rather than through sender, so the Tag has to
                                // equal the box's own array position.
                                gcomboxGroupName[ttag].Text = "";

                                tflag = true;
                                break;
                            }
                        }
                    }
                }
                if (tflag == true)
                {
                    for (int i = 0; i < gcomboxGroupName.Length; i++)
                    {
                        if (gcomboxGroupName[i] != null)
                        {
                            gcomboxGroupName[i].MouseLeave += new System.EventHandler(this.comboBoxGroupNameDemo_SelectedIndexChanged);
                        }
                    }
                    return;
                }

                // Each list is reset to one blank entry. The loop stops at the first null slot.
                for (int i = 0; i < gcomboxGroupName.Length; i++)
                {
                    if (gcomboxGroupName[i] != null)
                    {
                        gcomboxGroupName[i].Items.Clear();
                        gcomboxGroupName[i].Items.Add("");
                    }
                    else
                    {
                        break;
                    }
                }

                // Removes one matching occurrence per chosen name from the copy, leaving only
                // names still free.
                for (int i = 0; i < tGroupName.Length; i++)
                {
                    if (tGroupName[i].Length > 0)
                    {
                        for (int j = 0; j < tUnSetting_Groupname.Length; j++)
                        {
                            if (tUnSetting_Groupname[j] == tGroupName[i])
                            {
                                tUnSetting_Groupname[j] = "";
                                break;
                            }
                        }
                    }
                }

                // Every free name goes into every box, so no box lists a name currently in use.
                // Example: unset {A,B,C} with boxes showing "A" and "" gives both lists "", B, C.
                for (int i = 0; i < tUnSetting_Groupname.Length; i++)
                {
                    if (tUnSetting_Groupname[i].Length > 0)
                    {
                        for (int j = 0; j < gcomboxGroupName.Length; j++)
                        {
                            if (gcomboxGroupName[j] != null)
                            {
                                gcomboxGroupName[j].Items.Add(tUnSetting_Groupname[i]);
                            }
                        }
                    }
                }
                for (int i = 0; i < gcomboxGroupName.Length; i++)
                {
                    if (gcomboxGroupName[i] != null)
                    {
                        // Text is restored from the snapshot taken before the lists were rebuilt.
                        gcomboxGroupName[i].Text = tGroupName[i];
                        gcomboxGroupName[i].MouseLeave += new System.EventHandler(this.comboBoxGroupNameDemo_SelectedIndexChanged);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Offers in demo2 the unset names other than demo1's choice. The first empty entry counts
        /// as the end of the list.
        /// </summary>
        private void comboBoxGroupNameDemo1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboBoxGroupNameDemo2.Items.Clear();
            for (int i = 0; i < gUnSetting_GroupName.Length; i++)
            {
                if (gUnSetting_GroupName[i].Length > 0)
                {
                    if (comboBoxGroupNameDemo1.Text != gUnSetting_GroupName[i])
                    { comboBoxGroupNameDemo2.Items.Add(gUnSetting_GroupName[i]); }
                }
                else
                {
                    return;
                }
            }
        }
        private void textBoxDisplayNLDeviceByGroupID_MouseLeave(object sender, System.EventArgs e)
        {
            textBoxDisplayNLDeviceByGroupID_CheckText();
        }
        private void comboBoxSortBy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Refresh_Group_Combox_FromSql();
        }
        private void comboBoxViewGroupID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected index becomes the group ID text, so an ID equals its position in the
            // combo, or -1 with nothing selected.
            textBoxDisplayNLDeviceByGroupID.Text = comboBoxViewGroupID.SelectedIndex.ToString();
            textBoxDisplayNLDeviceByGroupID_CheckText();
        }
        private void buttonAddUnGroupDevice_Click(object sender, System.EventArgs e)
        {
            UnGroupDeviceManager tmd = new UnGroupDeviceManager(this);
            // The form is hidden while the modal dialog runs. This method does not show it again
            // afterwards.
            this.Visible = false;
            tmd.ShowDialog();
        }
        private void comboBoxShowPage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The page index is stored both in MainForm's static field and in this form's
            // gshowpage before the refresh.
            MainForm.ggroupshowpage = comboBoxShowPage.SelectedIndex;
            gshowpage = comboBoxShowPage.SelectedIndex;
            Refresh_Group_Combox_FromSql();
        }
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

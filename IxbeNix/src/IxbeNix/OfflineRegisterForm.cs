/*
 * Drives an offline license activation dialog with two modes, chosen by a pair of radio buttons.
 * In information-file mode, Submit writes the host name, CPU ID, license key, a DES-processed lock
 * ID and a DES-processed feature string into an INI-style file. It then reads the License and
 * Features values back to judge success. In response-file mode, Submit copies the chosen file onto
 * the license path from MainForm.gLicense, asks gLicense to transfer and check it, and stores the
 * returned device limit. Load fills the IP list and MAC label and starts a timer that keeps the
 * status label refreshed from shared MainForm state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace IxbeNix;

public partial class OfflineRegisterForm : Form
{
    public OfflineRegisterForm()
    {
        InitializeComponent();
    }

    private void OfflineRegisterForm_Load(object sender, EventArgs e)
    {
        try
        {
            InitLicenseComboBox();
            labelRegisteStatus.Text = MainForm.gLicense.Get_Auth().ToString();
            // The timer starts only after the status text is set; if Get_Auth throws, the empty
            // catch leaves the timer off and the label keeps its designer text.
            timer1.Enabled = true;
        }
        catch (Exception)
        {
        }
    }

    private void InitLicenseComboBox()
    {
        try
        {
            string hostName = Dns.GetHostName();
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            hostEntry.AddressList[0].ToString();
            int num = hostEntry.AddressList.Length - 1;
            for (int i = 0; i <= num; i++)
            {
                // Only IPv4 and IPv6 addresses are listed; all other address families are skipped.
                if (hostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork || hostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetworkV6)
                {
                    comboBoxLicenseIP.Items.Add(hostEntry.AddressList[i].ToString());
                }
            }
            // If no address was added, setting index 0 throws, and the catch leaves the MAC label
            // at its designer text.
            comboBoxLicenseIP.SelectedIndex = 0;
            // The MAC is looked up once, for the first address; the designer wires no handler to
            // refresh it when another address is picked.
            string macAddress = MainForm.gLicense.gHardwareInfo.GetMacAddress(comboBoxLicenseIP.SelectedItem.ToString());
            labelMac.Text = macAddress;
        }
        catch (Exception)
        {
        }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        try
        {
            // Auth and net status are joined with no separator, followed by the device limit; for
            // example, a limit of 16 makes the text end in "   16 NLs". The designer sets the
            // timer to fire every 500 ms.
            labelRegisteStatus.Text = MainForm.gLicense.Get_Auth().ToString() + MainForm.gLicense.Get_NetStatus().ToString() + "   " + MainForm.gLimitDeviceSum.ToString() + " NLs";
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Wired only to the information-file button, but both buttons sit in groupBox3, so checking
    /// the response button unchecks this one and fires the same event.
    /// </summary>
    private void radioButtonRegisteLicense_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (radioButtonInformationFile.Checked)
            {
                textBoxInformationFile.Enabled = true;
                buttonChooseInformationFile.Enabled = true;
                textBoxResponseFile.Enabled = false;
                buttonChooseResponseFile.Enabled = false;
            }
            else
            {
                textBoxInformationFile.Enabled = false;
                buttonChooseInformationFile.Enabled = false;
                textBoxResponseFile.Enabled = true;
                buttonChooseResponseFile.Enabled = true;
            }

            // Clears every status mark so stale warnings from the other mode do not linger.
            labelLicneseKeyStatus.Text = " ";
            labelInformationFileStatus.Text = "  ";
            labelResponseFileStatus.Text = "  ";
            labelSubmitFailStatus.Text = "  ";
        }
        catch (Exception ex)
        {
            MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10123; }\r\n";
        }
    }

    private void buttonChooseInformationFile_Click(object sender, EventArgs e)
    {
        try
        {
            string text = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowserDialog.SelectedPath = Environment.CurrentDirectory;
            folderBrowserDialog.Description = "Please Choose Folder";
            folderBrowserDialog.ShowNewFolderButton = true;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The user picks only a folder, and the fixed file name LSPMSM-ActivationInfo.txt
                // is appended to it.
                text = folderBrowserDialog.SelectedPath + "\\LSPMSM-ActivationInfo.txt";
            }
            // Cancelling leaves text empty, which clears the box; Submit then flags the field with
            // (*).
            textBoxInformationFile.Text = text;
        }
        catch (Exception ex)
        {
            MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10122; }\r\n";
        }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void buttonSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            // Every required field is checked before returning, so each empty one gets its own (*)
            // marker rather than stopping at the first.
            bool flag = true;
            labelLicneseKeyStatus.Text = " ";
            labelInformationFileStatus.Text = "  ";
            labelResponseFileStatus.Text = "  ";
            labelSubmitFailStatus.Text = "  ";
            if (radioButtonInformationFile.Checked)
            {
                if (!(textBoxLicense.Text.Length > 0))
                {
                    flag = false;
                    labelLicneseKeyStatus.Text = "(*)";
                }

                if (!(textBoxInformationFile.Text.Length > 0))
                {
                    flag = false;
                    labelInformationFileStatus.Text = "(*)";
                }

                if (flag)
                {
                    string midString = "";
                    string midString2 = "";
                    string text = "";
                    string text2 = "";
                    string text3 = textBoxLicense.Text;
                    text = MainForm.gLicense.gHardwareInfo.GetHostName();
                    text2 = MainForm.gLicense.gHardwareInfo.GetCpuID();
                    // The fields are comma-joined in this order: key, MAC label text, the date as
                    // MM/dd/yyyy, auth status, device limit and version. For example, key K with
                    // limit 16 gives "K,<mac>,<date>,<auth>,16,<version>" before DO_DES.
                    midString2 = midString2 + text3 + "," + labelMac.Text + "," + DateTime.Now.ToString("MM/dd/yyyy") + "," + MainForm.gLicense.Get_Auth().ToString() + "," + MainForm.gLimitDeviceSum + "," + MainForm.MSMVersion;
                    midString = MainForm.gLicense.gDes.DO_DES(midString2);
                    // All five values go under the LSPMSMOfflineActivationInfo section of the
                    // chosen file. Machine, UUID and License are written as-is; LockID is the CPU
                    // ID plus a fixed suffix passed through DO_DES.
                    MainForm.gLicense.gIni.Writue("LSPMSMOfflineActivationInfo", "Machine", text, textBoxInformationFile.Text);
                    MainForm.gLicense.gIni.Writue("LSPMSMOfflineActivationInfo", "UUID", text2, textBoxInformationFile.Text);
                    MainForm.gLicense.gIni.Writue("LSPMSMOfflineActivationInfo", "License", text3, textBoxInformationFile.Text);
                    MainForm.gLicense.gIni.Writue("LSPMSMOfflineActivationInfo", "LockID", MainForm.gLicense.gDes.DO_DES(text2 + "<LOCK_ID_SALT>"), textBoxInformationFile.Text);
                    MainForm.gLicense.gIni.Writue("LSPMSMOfflineActivationInfo", "Features", midString, textBoxInformationFile.Text);
                    string text4 = "";
                    string text5 = "";
                    // Only License and Features are read back and compared, so success does not
                    // depend on the Machine, UUID or LockID entries.
                    text5 = MainForm.gLicense.gIni.ReadValue("LSPMSMOfflineActivationInfo", "License", textBoxInformationFile.Text);
                    text4 = MainForm.gLicense.gIni.ReadValue("LSPMSMOfflineActivationInfo", "Features", textBoxInformationFile.Text);
                    if (text5 == text3 && text4 == midString)
                    {
                        labelSubmitFailStatus.Text = "Success !";
                        labelSubmitFailStatus.ForeColor = Color.Green;
                    }
                    else
                    {
                        labelSubmitFailStatus.Text = "Fail !";
                        labelSubmitFailStatus.ForeColor = Color.Red;
                    }
                }
                else
                {
                    labelSubmitFailStatus.Text = "Please check the (*) options !";
                    labelSubmitFailStatus.ForeColor = Color.Red;
                }
            }
            else
            {
                // An empty path and a path to a missing file are handled the same way: the field
                // gets (*) and flag is cleared, so the shared prompt below is shown.
                if (textBoxResponseFile.Text.Length > 0)
                {
                    if (File.Exists(textBoxResponseFile.Text))
                    {
                        if (!Directory.Exists("C:\\TORRINOR MSM License\\"))
                        {
                            Directory.CreateDirectory("C:\\TORRINOR MSM License\\");
                        }

                        if (!Directory.Exists("C:\\TORRINOR MSM License\\"))
                        {
                            Directory.CreateDirectory("C:\\TORRINOR MSM License\\");
                        }

                        string text6 = MainForm.gLicense.Get_LicenseFilePath();
                        // overwrite: true replaces any license file already at that path.
                        File.Copy(textBoxResponseFile.Text, text6, overwrite: true);
                        // Transfer and check must run after the copy so they act on the new file;
                        // the value Check_LocalLicense returns becomes the device limit the timer
                        // displays.
                        MainForm.gLicense.Transfer_LocalLicense();
                        MainForm.gLimitDeviceSum = MainForm.gLicense.Check_LocalLicense();
                        // Success here means only that the file exists at the license path; it is
                        // not tied to the value Check_LocalLicense returned.
                        if (File.Exists(text6))
                        {
                            labelSubmitFailStatus.Text = "Success !";
                            labelSubmitFailStatus.ForeColor = Color.Green;
                        }
                        else
                        {
                            labelSubmitFailStatus.Text = "Fail !";
                            labelSubmitFailStatus.ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        flag = false;
                        labelResponseFileStatus.Text = "(*)";
                    }
                }
                else
                {
                    flag = false;
                    labelResponseFileStatus.Text = "(*)";
                }

                if (!flag)
                {
                    labelSubmitFailStatus.Text = "Please check the (*) options !";
                    labelSubmitFailStatus.ForeColor = Color.Red;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, such as a failed copy or write, skips the remaining steps and is
            // logged under code Ex10120; the status labels keep whatever they were last set to.
            MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10120; }\r\n";
        }
    }

    private void buttonChooseResponseFile_Click(object sender, EventArgs e)
    {
        try
        {
            string text = "";
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Please Choose File";
            // Any file type is accepted; Submit only checks that the file exists.
            openFileDialog.Filter = "All Files(*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                text = openFileDialog.FileName;
            }
            // Cancelling clears the path, so a later Submit marks the response field with (*).
            textBoxResponseFile.Text = text;
        }
        catch (Exception ex)
        {
            MainForm.warning = MainForm.warning + "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "]::{ " + ex.Message + " Ex10121; }\r\n";
        }
    }
}

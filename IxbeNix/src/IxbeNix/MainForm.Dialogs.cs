using System;

namespace IxbeNix
{
    // What the dialogs of Main/Forms reach in MainForm.
    public partial class MainForm
    {
        /// <summary>The CalriTro settings that Start_Run uses: the home tab's port, IP type (0 IPv4, 1 IPv6) and address.</summary>
        internal void Get_CalriTroSettings(out string port, out int ipType, out string address)
        {
            port = porttext.Text;
            ipType = comboBoxIPType.SelectedIndex;
            address = ghost;
        }

        /// <summary>ServiceForm's Start: its settings go to the home tab, then Start_Run writes them and (re)starts the service.</summary>
        internal void Start_CalriTro(string port, int ipType, string address)
        {
            porttext.Text = port;
            comboBoxIPType.SelectedIndex = ipType;
            if (comboBoxMSMIPAddr.Items.IndexOf(address) >= 0)
            {
                comboBoxMSMIPAddr.SelectedItem = address;
            }
            ghost = comboBoxMSMIPAddr.Text;
            Start_Run();
        }

        internal void Stop_CalriTro()
        {
            Stop_Run();
        }
    }
}

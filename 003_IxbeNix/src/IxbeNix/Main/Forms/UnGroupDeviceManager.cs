using System.Windows.Forms;

namespace IxbeNix.Main.Forms
{
    // Only as far as the build needs it: the dialog's controls and handlers are still to be written.
    public partial class UnGroupDeviceManager : Form
    {
        private MultiManager gMultiManager;

        public UnGroupDeviceManager(MultiManager multiManager)
        {
            gMultiManager = multiManager;
        }
    }
}

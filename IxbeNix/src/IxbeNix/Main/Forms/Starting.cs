using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxbeNix.Main.Forms
{
    /// <summary>
    /// The splash shown while the manager starts; it closes itself once MainForm clears
    /// gStartShowFlag.
    /// </summary>
    public partial class Starting : Form
    {
        private Label labelStarting;
        private ProgressBar progressBarStarting;
        private Timer timerStarting;

        public Starting()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelStarting = new Label { Text = "TORRINOR MSM " + MainForm.MSMVersion + "  Starting...", Location = new Point(20, 20), AutoSize = true };
            progressBarStarting = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(20, 50), Size = new Size(320, 20) };
            timerStarting = new Timer { Interval = 500 };
            timerStarting.Tick += new EventHandler(timerStarting_Tick);
            Controls.Add(labelStarting);
            Controls.Add(progressBarStarting);
            ClientSize = new Size(360, 90);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = "Starting";
            Load += (s, e) => timerStarting.Start();
        }

        private void timerStarting_Tick(object sender, EventArgs e)
        {
            if (!MainForm.gStartShowFlag)
            {
                timerStarting.Stop();
                Close();
            }
        }
    }
}

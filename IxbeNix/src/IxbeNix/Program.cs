using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using IxbeNix.Main.Forms;
using IxbeNix.Main.Classes;

namespace IxbeNix
{
    static class Program
    {
        private const int SW_SHOWNOMAL = 1; //Show the window and restore minimize window

       [DllImport("User32.dll")]
       private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

       [DllImport("User32.dll")]
       private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
          
            // Under UAC only an elevated Administrators token passes this test; any other token
            // makes the program start a new copy of itself.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal pricipal = new WindowsPrincipal(identity);
            Boolean isAdmin = pricipal.IsInRole(WindowsBuiltInRole.Administrator);
            if (!(isAdmin))
            {
                ProcessStartInfo psi = new ProcessStartInfo(Assembly.GetExecutingAssembly().CodeBase);

                //Indicate that the process should be start with verb "runas", meaning under admin
                psi.UseShellExecute = true;
                // The runas verb is honoured only with UseShellExecute set, and it raises the
                // elevation prompt.
                psi.Verb = "runas";

                // Declining the prompt makes Process.Start throw, which shows the message below;
                // the unelevated copy exits either way.
                try
                {
                    //Start program
                    Process.Start(psi);
                }
                catch (Exception)
                {
                    MessageBox.Show("Sorry, but I don't seem to be able to start this program with administrator rights!");
                }

                //Shut down current client(without privileges)
                Application.Exit();

            }
            else
            {
                var instance = RuningInstance();

                bool createdNew;
                // The mutex is named after the product and, with no Global\ prefix, applies per
                // session; the using block holds it until Application.Run returns.
                using (new System.Threading.Mutex(true, Application.ProductName, out createdNew))
                {
                    // createdNew is false when another instance already owns the mutex; this copy
                    // then waits one second and exits with code 1.
                    if (createdNew)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new MainForm());
                    }
                    else
                    {
                        // The application is already running.
                        Thread.Sleep(1000);
                        System.Environment.Exit(1); // Quit running application
                    }
                }

            }
        }
          
        private static void HandleRunningInstance(Process instance)
        {
            
            // Restore first, then bring to front; ShowWindowAsync returns without waiting for the
            // other process.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNOMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        private static Process RuningInstance()
        {
            // Looks for processes with the same name; null means no other one matched.
            Process CurrentProcess = Process.GetCurrentProcess();
            Process[] Processes = Process.GetProcessesByName(CurrentProcess.ProcessName);

            //Loop through the running processes in with the same name
            foreach (Process process in Processes)
            {
                // Skips this process by Id; slashes in Location are replaced so the path uses the
                // backslashes MainModule.FileName reports.
                if (process.Id != CurrentProcess.Id)
                {
                    //Ensure that the process is actually the app we are running
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == CurrentProcess.MainModule.FileName)
                    {
                        //Return the other process instance.  
                        return process;
                    }
                }
            }
            //No other instance was found, return null.  
            return null;
        }
    }
}

// Stand-in for Windows service control (System.ServiceProcess.ServiceController), whose Status, Start
// and Stop Mono does not implement. A service counts as installed when its program NAME.exe is found
// beside the calling program or, walking up from there, in the repository's build output
// (NAME/bin/<configuration>/net48). Start runs it under Debian's
// mono-service in the working folder, with the lock file NAME.service.lock there; Status reads that lock
// file's process; Stop sends it SIGTERM, which mono-service turns into the service's OnStop.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController : IDisposable
    {
        private readonly string gName;

        public ServiceController(string name)
        {
            gName = name;
        }

        public string ServiceName { get { return gName; } }

        private string LockFile { get { return Path.Combine(Environment.CurrentDirectory, gName + ".service.lock"); } }

        /// <summary>The service's program, or null when it is not installed.</summary>
        public string ProgramPath
        {
            get
            {
                string exe = gName + ".exe";
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                if (File.Exists(Path.Combine(dir.FullName, exe))) return Path.Combine(dir.FullName, exe);
                string configuration = Path.GetFileName(Path.GetDirectoryName(dir.FullName.TrimEnd(Path.DirectorySeparatorChar)));
                for (; dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, gName, "bin", configuration, "net48", exe);
                    if (File.Exists(path)) return path;
                }
                return null;
            }
        }

        private int RunningPid()
        {
            try
            {
                int pid = Convert.ToInt32(File.ReadAllText(LockFile).Trim());
                return Directory.Exists("/proc/" + pid) ? pid : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                if (ProgramPath == null)
                {
                    throw new InvalidOperationException("Service " + gName + " was not found on computer '.'.");
                }
                return RunningPid() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public bool CanStop { get { return Status == ServiceControllerStatus.Running; } }

        public void Start()
        {
            if (Status == ServiceControllerStatus.Running)
            {
                throw new InvalidOperationException("An instance of the service is already running.");
            }
            File.Delete(LockFile);
            ProcessStartInfo psi = new ProcessStartInfo("mono-service", "-l:\"" + LockFile + "\" -d:\"" + Environment.CurrentDirectory + "\" -n:" + gName + " \"" + ProgramPath + "\"");
            psi.UseShellExecute = false;
            Process.Start(psi).WaitForExit();
            for (int i = 0; i < 100 && RunningPid() == 0; i++) Thread.Sleep(100);
        }

        public void Stop()
        {
            int pid = RunningPid();
            if (pid == 0)
            {
                throw new InvalidOperationException("The service has not been started.");
            }
            Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false }).WaitForExit();
            for (int i = 0; i < 100 && Directory.Exists("/proc/" + pid); i++) Thread.Sleep(100);
        }

        public void Dispose()
        {
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxbeNix;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxbeNix.Tests
{
    /// <summary>
    /// Starts the manager once, as Program.Main does (a MainForm shown on one UI thread), in a fresh
    /// working folder, after removing the admin row that its start seeds.
    /// </summary>
    public class Manager : IDisposable
    {
        public const string ConnectionString = "server=127.0.0.1;user id=root;password=;database=nl4_database";
        private static readonly BlockingCollection<Action> gQueue = new BlockingCollection<Action>();
        private static readonly Thread gUiThread;
        public MainForm Form;
        public string Folder;
        public bool VisibleAfterStart;
        public int ServicePort;
        public bool ServiceListening;
        public long DatabaseCount;
        public int AdminSelectType;
        public long AdminHomeRows;

        static Manager()
        {
            // Mono's WinForms binds each window to the thread that made it: every form call runs here.
            gUiThread = new Thread(() => { foreach (Action a in gQueue.GetConsumingEnumerable()) a(); });
            gUiThread.IsBackground = true;
            gUiThread.SetApartmentState(ApartmentState.STA);
            gUiThread.Start();
        }

        public Manager()
        {
            Folder = Path.Combine(Path.GetTempPath(), "IxbeNixTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            // Mono's file dialogs open on the user's Desktop and stop on a message box where it is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.DoNotVerify));
            Execute("create database if not exists nl4_database", "server=127.0.0.1;user id=root;password=");
            try { Execute("delete from multi_client_table where user_name = 'admin'"); } catch (MySqlException) { }
            // The start runs the service on the stored port: a free one, not the default that other
            // programs' tests may use.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            ServicePort = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            MainForm.gLicense.Write_MACPORT("00:00:00:00:00:00", ServicePort.ToString(), false, "");
            Ui(() =>
            {
                Form = new MainForm();
                Form.Show();
                Application.DoEvents();
                VisibleAfterStart = Form.Visible;
            });
            // Read at once: other programs' tests share the database.
            DatabaseCount = Convert.ToInt64(Scalar("select count(*) from information_schema.schemata where schema_name = 'nl4_database'"));
            AdminSelectType = Convert.ToInt32(Scalar("select select_type from multi_client_table where user_name = 'admin'"));
            AdminHomeRows = Convert.ToInt64(Scalar("select count(*) from multi_user_home_table where user_name = 'admin'"));
            for (int i = 0; i < 100 && !ServiceListening; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", ServicePort).Close(); ServiceListening = true; } catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
            }
            // With no licence the start shows the licence note (LicenseProcess) from its own thread
            // after three seconds; it is closed here so that no modal window opens mid-test.
            for (int i = 0; i < 100 && LicenseNote() == null; i++) Thread.Sleep(100);
            Form note = LicenseNote();
            LicenseNoteShown = note != null;
            if (note != null)
            {
                note.Invoke((Action)note.Close);
            }
        }

        public bool LicenseNoteShown;

        private static Form LicenseNote()
        {
            return new List<Form>(Application.OpenForms.Cast<Form>()).FirstOrDefault(f => f is IxbeNix.Main.Forms.LicenseRegisteForm);
        }

        public static void Ui(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                gQueue.Add(() =>
                {
                    try { action(); } catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Runs a handler on the UI thread and answers every message box it shows with its default
        /// button (or with the given answer); returns the texts of those boxes.
        /// </summary>
        public static List<string> Answering(Action handler, DialogResult answer = DialogResult.None)
        {
            List<string> texts = new List<string>();
            Ui(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            texts.Add((string)text.GetValue(f));
                            if (answer != DialogResult.None) f.DialogResult = answer; else f.Close();
                        }
                    }
                };
                timer.Start();
                try { handler(); } finally { timer.Stop(); timer.Dispose(); }
            });
            return texts;
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return m.Invoke(target is Type ? null : target, args);
        }

        public static T Field<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(target is Type ? null : target);
        }

        public static int Execute(string sql, string connection = ConnectionString)
        {
            using (MySqlConnection c = new MySqlConnection(connection))
            {
                c.Open();
                return new MySqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (MySqlConnection c = new MySqlConnection(ConnectionString))
            {
                c.Open();
                return new MySqlCommand(sql, c).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // The start runs the service (Start_Run); it is stopped with the manager's own stop.
            Environment.CurrentDirectory = Folder;
            Ui(() => { Call(Form, "Stop_Run"); Form.Close(); Form.Dispose(); });
            // The window thread ends here, so that xunit's unloading of the test domain does not abort it.
            gQueue.CompleteAdding();
            gUiThread.Join();
        }
    }

    [CollectionDefinition("Manager")]
    public class ManagerCollection : ICollectionFixture<Manager>
    {
    }
}

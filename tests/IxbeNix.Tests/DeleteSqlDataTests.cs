/*
 * Checks that the delete-SQL-data menu handler drops nl4_database only after its confirmation is
 * accepted. Dropping affects the whole database, so the test builds its own MariaDB data directory
 * under the shared manager's folder. It starts a server on a random loopback port, waits until
 * that server answers, creates the database there and points MainForm.gMySQLServerName at it. The
 * handler then runs twice, first answered with Cancel and then with OK, and Databases counts the
 * schema after each run. The finally block restores the server name and kills the private server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace IxbeNix.Tests
{
    [Collection("Manager")]
    public class DeleteSqlDataTests
    {
        private readonly Manager gManager;

        public DeleteSqlDataTests(Manager manager)
        {
            gManager = manager;
        }

        /// <summary>
        /// Reads standard output to its end before waiting, so a child that fills the redirected
        /// pipe cannot block on its write while this call waits for it to exit.
        /// </summary>
        private static void Run(string program, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        /// <summary>
        /// Returns 1 if nl4_database exists on the server at that port and 0 if not. An unreachable
        /// server throws MySqlException, which the start-up loop uses as its readiness probe.
        /// </summary>
        private static long Databases(int port)
        {
            using (MySqlConnection c = new MySqlConnection("server=127.0.0.1;port=" + port + ";user id=root;password="))
            {
                c.Open();
                return Convert.ToInt64(new MySqlCommand("select count(*) from information_schema.schemata where schema_name = 'nl4_database'", c).ExecuteScalar());
            }
        }

        [Fact]
        public void DeleteSqlData_DropsTheDatabaseOnlyWhenConfirmed()
        {
            // Deleting drops the whole nl4_database, so it runs against a MariaDB server of its own.
            string data = Path.Combine(gManager.Folder, "mariadb");
            // Picks a port from 40000 to 49999 for the private server, away from the database the
            // other tests share.
            int port = 40000 + new Random().Next(10000);
            Run("mariadb-install-db", "--no-defaults --datadir=" + data + " --user=root --skip-test-db --auth-root-authentication-method=normal");
            Process server = Process.Start(new ProcessStartInfo("/usr/sbin/mariadbd", "--no-defaults --datadir=" + data + " --port=" + port +
                " --bind-address=127.0.0.1 --socket=" + data + "/mysqld.sock --user=root") { UseShellExecute = false });
            string serverName = MainForm.gMySQLServerName;
            try
            {
                // Polls up to 100 times, 100 ms apart (about 10 seconds), until a connection
                // succeeds. If none ever succeeds, the create below throws and the test fails.
                for (int i = 0; i < 100; i++)
                {
                    try { Databases(port); break; } catch (MySqlException) { Thread.Sleep(100); }
                }
                using (MySqlConnection c = new MySqlConnection("server=127.0.0.1;port=" + port + ";user id=root;password="))
                {
                    c.Open();
                    new MySqlCommand("create database nl4_database", c).ExecuteNonQuery();
                }
                MainForm.gMySQLServerName = "127.0.0.1;port=" + port;

                // Answering Cancel must leave the database in place, which the count of 1
                // confirms.
                var texts = Manager.Answering(() => Manager.Call(gManager.Form, "delToolStripMenuItem_Click", null, EventArgs.Empty), DialogResult.Cancel);
                Assert.Equal(new[] { "Are you sure Delete SQL Data ?" }, texts);
                Assert.Equal(1L, Databases(port));

                texts = Manager.Answering(() => Manager.Call(gManager.Form, "delToolStripMenuItem_Click", null, EventArgs.Empty), DialogResult.OK);
                Assert.Equal(new[] { "Are you sure Delete SQL Data ?", "Delete SQL Data Success" }, texts);
                Assert.Equal(0L, Databases(port));
            }
            finally
            {
                // Restored before the server is killed, so later tests in the collection reach the
                // shared database again.
                MainForm.gMySQLServerName = serverName;
                server.Kill();
                server.WaitForExit();
            }
        }
    }
}

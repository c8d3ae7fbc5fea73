using System;
using System.Diagnostics;
using System.IO;
using OBMEVAN.Framework;

namespace OBMEVAN.Tests.SqlServer
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer, built with the tests and copied beside them) once, on a
    /// free loopback port, and the program on it as Main does: an appconfig.ini with data = sqlserver and
    /// FirstRun = 1 in a fresh folder. One database serves the whole run, since DbHelperADODB keeps the first
    /// address it parses; the stand-in is stopped when the test run ends, and stops itself if the run dies.
    /// </summary>
    static class SqlServerStart
    {
        static Process server;
        static int port;

        public static PluginApplication Start()
        {
            if (server == null)
            {
                string folder = NewFolder();
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe");
                server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0 \"" + folder + "\" " + Process.GetCurrentProcess().Id)
                { UseShellExecute = false, RedirectStandardOutput = true });
                string line = server.StandardOutput.ReadLine();
                port = int.Parse(line.Substring(line.LastIndexOf(' ') + 1));
                AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            }
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"), "[System]\r\nFirstRun = 1\r\ndata = sqlserver\r\nConnectionString = Data Source=127.0.0.1," + port
                + ";Initial Catalog=OBMEVAN;User ID=sa;Password=sa\r\nLanguage = en-US\r\n");
            return Program.Start(dir);
        }

        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static T Get<T>(this PluginApplication app)
        {
            return (T)app.GetService(typeof(T));
        }
    }
}

using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer, copied beside the tests) on a free loopback port, then
    /// the program as Main does, from an appconfig.ini with data = sqlserver and FirstRun = 1; stops both after.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        readonly Process server;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly int Port;
        public readonly PluginApplication App;

        public SqlServerFixture()
        {
            Directory.CreateDirectory(Folder);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0 \"" + Folder + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            string line = server.StandardOutput.ReadLine() ?? "";
            Port = int.Parse(line.Substring(line.LastIndexOf(' ') + 1));
            File.WriteAllText(Path.Combine(Folder, "appconfig.ini"), "[System]\r\nFirstRun = 1\r\ndata = sqlserver\r\nConnectionString = " + ConnectionString + "\r\nLanguage = en-US\r\n");
            App = Program.Start(Folder);
        }

        public string ConnectionString
        {
            get { return "Data Source=127.0.0.1," + Port + ";Initial Catalog=OBMEVAN;User ID=sa;Password=sa;"; }
        }

        public T Get<T>()
        {
            return (T)App.GetService(typeof(T));
        }

        public void Dispose()
        {
            App.UnLoadAll();
            SqlConnection.ClearAllPools();
            server.StandardInput.Close();
            if (!server.WaitForExit(5000)) server.Kill();
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }
}

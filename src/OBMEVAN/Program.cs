using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Data.SqlDbDAL;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;

namespace OBMEVAN
{
    /// <summary>
    /// The program's start: reads appconfig.ini beside the program (as the installer writes it),
    /// builds the plug-in host and loads the data and device plug-ins.
    /// </summary>
    public static class Program
    {
        public const string IniFileName = "appconfig.ini";

        [STAThread]
        static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                PluginApplication app = Start(folder);
                Console.WriteLine("OBMEVAN started: data={0}, {1} plug-ins loaded", GlobalParams.DataType, app.Plugins.Count);
                app.UnLoadAll();
                return 0;
            }
            catch (Exception ex)
            {
                Log.LogHelper.Error("Start failed: " + ex.Message, ex);
                Console.Error.WriteLine("OBMEVAN failed to start: " + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// [System] FirstRun, data (access or sqlserver), ConnectionString, Language, SDKType
        /// (ZKFP, StandardSDK or StandaloneSDK; ZKFP when missing).
        /// </summary>
        public static PluginApplication Start(string folder)
        {
            string iniFile = Path.Combine(folder, IniFileName);
            Dictionary<string, string> settings = ReadIni(iniFile, "System");

            GlobalParams.DataType = string.Equals(Setting(settings, "data"), "sqlserver", StringComparison.OrdinalIgnoreCase)
                ? DataType.Mssql : DataType.Mdb;
            string connectionString = Setting(settings, "ConnectionString");
            if (connectionString == "" && GlobalParams.DataType == DataType.Mdb)
                connectionString = DbHelperOleDb.GenerateConnectionString(Path.Combine(folder, "access.mdb"));
            GlobalParams.ConnectionString = connectionString;

            SDKType sdkType = SDKType.ZKFP;
            string sdk = Setting(settings, "SDKType");
            if (sdk != "")
                sdkType = (SDKType)Enum.Parse(typeof(SDKType), sdk, true);

            PluginApplication app = new PluginApplication(connectionString);
            // The data plug-in sets DbHelperOleDb / DbHelperSQL to the host's connection string and
            // follows its changes.
            if (GlobalParams.DataType == DataType.Mdb)
                app.LoadPlugin(new OleDalPlug());
            else
                app.LoadPlugin(new SqlDalPlug());
            // The device plug-in: DevServer for the door controllers, STDDevServer for StandaloneSDK.
            app.LoadPlugin(new MachinesManagerPlug(sdkType));

            if (Setting(settings, "FirstRun") == "1")
            {
                // The schema script of the backend is applied here, before FirstRun is written back.
                if (GlobalParams.DataType == DataType.Mdb)
                    ApplyAccessSchema();
                else
                    ApplySqlServerSchema();
                WriteIniValue(iniFile, "FirstRun", "0");
            }
            return app;
        }

        /// <summary>
        /// The Access schema that the installer copies beside the program as access.sql, one statement per
        /// ';'. A statement that fails (a table kept from an earlier install) is logged and skipped.
        /// </summary>
        static void ApplyAccessSchema()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "access.sql");
            foreach (string statement in File.ReadAllText(script).Split(';'))
            {
                if (statement.Trim() == "")
                    continue;
                try
                {
                    DbHelperOleDb.ExecuteSql(statement);
                }
                catch (Exception ex)
                {
                    Log.LogHelper.Error("access.sql: " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// The SQL Server schema shipped beside the program as sqlserver.sql, one batch per GO line, on one
        /// connection. A batch that fails (a table kept from an earlier install) is logged and skipped; a
        /// server that can't be reached is logged once.
        /// </summary>
        static void ApplySqlServerSchema()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver.sql");
            using (SqlConnection connection = new SqlConnection(DbHelperSQL.connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Log.LogHelper.Error("sqlserver.sql: " + ex.Message, ex);
                    return;
                }
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim() == "")
                        continue;
                    try
                    {
                        using (SqlCommand command = new SqlCommand(batch, connection))
                            command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Log.LogHelper.Error("sqlserver.sql: " + ex.Message, ex);
                    }
                }
            }
        }

        static string Setting(Dictionary<string, string> settings, string key)
        {
            string value;
            return settings.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>
        /// The key = value lines of one [section]; keys are compared without case.
        /// </summary>
        public static Dictionary<string, string> ReadIni(string file, string section)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    int i = line.IndexOf('=');
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
            return values;
        }

        static void WriteIniValue(string file, string key, string value)
        {
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    lines[i] = key + " = " + value;
            }
            File.WriteAllLines(file, lines);
        }
    }
}

/*
 * Starts the program from a temporary folder holding a generated appconfig.ini, then checks the
 * static state it leaves behind: data type, the DbHelperOleDb and DbHelperSQL connection strings
 * and the services the plug-ins register. WriteIni builds that folder. DataServices and
 * DeviceServices list interfaces by reflection, so each interface can be looked up through
 * app.GetService. Program.Start rewrites shared static settings, so each test reads them right
 * after its own Start call.
 */
using System;
using System.IO;
using System.Linq;
using OBMEVAN;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Start
{
    /// <summary>
    /// Tests that start the program share its static settings: they run in one collection.
    /// </summary>
    [Collection("Start")]
    public class StartTests
    {
        // FirstRun = 1 only for access: the schema of SQL Server would wait for a server that isn't there.
        static string WriteIni(string data, string connectionString)
        {
            // A random folder per call gives each test its own ini, and for access its own
            // access.mdb location.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // Writes one [System] section with CRLF line ends; for example, WriteIni("sqlserver",
            // cs) writes "FirstRun = 0" and "data = sqlserver".
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"), "[System]\r\nFirstRun = " + (data == "access" ? 1 : 0) + "\r\ndata = " + data + "\r\nConnectionString = " + connectionString + "\r\nLanguage = en-US\r\n");
            return dir;
        }

        // Every Dal interface that the data plug-ins register.
        static Type[] DataServices()
        {
            // Takes every interface in that namespace of IAccDoor's assembly, so any interface
            // added there changes the count of 46 checked below and must be served by both data
            // plug-ins.
            return typeof(IAccDoor).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.Namespace == "OBMEVAN.Data.IDAL")
                .ToArray();
        }

        // What MachinesManagerPlug registers: the device server and its data services.
        static Type[] DeviceServices()
        {
            // Generic interfaces and IDeviceRTServer are left out of the set that is expected to
            // resolve, which is 14 interfaces.
            return typeof(IDeviceServer).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.Namespace == "OBMEVAN.Data.IDAL.PullSDK" && !t.IsGenericType && t != typeof(IDeviceRTServer))
                .ToArray();
        }

        [Fact]
        public void FirstRunIsWrittenBackAsZeroAndAnEmptyAccessConnectionStringMeansAccessMdbBesideTheIni()
        {
            // An empty connection string with data = access.
            string dir = WriteIni("access", "");
            Program.Start(dir);
            Assert.Equal(DataType.Mdb, GlobalParams.DataType);
            // Start sets FirstRun back to "0" in the file, read back through Program.ReadIni.
            Assert.Equal("0", Program.ReadIni(Path.Combine(dir, "appconfig.ini"), "System")["FirstRun"]);
            // The generated OLE DB string names access.mdb inside the ini's folder; note the space
            // before '=' in "Data Source =".
            Assert.Contains("Data Source =" + Path.Combine(dir, "access.mdb") + ";", DbHelperOleDb.connectionString);
            Assert.Equal(DbHelperOleDb.connectionString, GlobalParams.ConnectionString);
        }

        [Theory]
        [InlineData("access", "", "OBMEVAN.Data.OleDbDAL")]
        [InlineData("sqlserver", "Data Source=127.0.0.1,14330;Initial Catalog=OBMEVAN;User ID=sa;Password=x", "OBMEVAN.Data.SqlDbDAL")]
        public void StartRegistersEveryServiceOfTheLoadedPlugins(string data, string connectionString, string dalNamespace)
        {
            PluginApplication app = Program.Start(WriteIni(data, connectionString));
            Type[] services = DataServices();
            // The count pins the interface set, so a new interface that only one plug-in
            // implements fails this theory.
            Assert.Equal(46, services.Length);
            foreach (Type service in services)
            {
                object dal = app.GetService(service);
                Assert.True(dal != null, service.Name + " is not registered");
                Assert.IsAssignableFrom(service, dal);
                // The implementation's namespace shows which plug-in answered: OleDbDAL for
                // access, SqlDbDAL for sqlserver.
                Assert.Equal(dalNamespace, dal.GetType().Namespace);
            }
            Assert.Equal(14, DeviceServices().Length);
            // Device services are checked only for type, not for which namespace serves them.
            foreach (Type service in DeviceServices())
                Assert.IsAssignableFrom(service, app.GetService(service));
        }

        [Fact]
        public void SecondLoadAddsNothing()
        {
            PluginApplication app = Program.Start(WriteIni("access", ""));
            object[] before = DataServices().Select(app.GetService).ToArray();
            // Loads the first plug-in a second time; Assert.Equal then compares the resolved
            // services element by element with those from the first load.
            app.Plugins[0].Load();
            Assert.Equal(before, DataServices().Select(app.GetService).ToArray());
            // Exactly two plug-ins are expected after Start.
            Assert.Equal(2, app.Plugins.Count); // the data plug-in and MachinesManagerPlug
        }

        [Fact]
        public void ChangedConnectionStringReachesTheDbHelpers()
        {
            PluginApplication access = Program.Start(WriteIni("access", ""));
            // Setting the application's ConnectionString reaches the static
            // DbHelperOleDb.connectionString.
            access.ConnectionString = DbHelperOleDb.GenerateConnectionString("/tmp/other.mdb");
            Assert.Equal(access.ConnectionString, DbHelperOleDb.connectionString);

            PluginApplication sql = Program.Start(WriteIni("sqlserver", "Data Source=127.0.0.1,14330;Initial Catalog=A;User ID=sa;Password=x"));
            // Start copies the ini's connection string into DbHelperSQL unchanged.
            Assert.Equal("Data Source=127.0.0.1,14330;Initial Catalog=A;User ID=sa;Password=x", DbHelperSQL.connectionString);
            sql.ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=B;User ID=sa;Password=x";
            Assert.Equal(sql.ConnectionString, DbHelperSQL.connectionString);
        }
    }
}

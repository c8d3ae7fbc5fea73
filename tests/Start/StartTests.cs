using System.IO;
using OBMEVAN;
using OBMEVAN.ConfigManager;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Start
{
    public class StartTests
    {
        [Fact]
        public void FirstRunIsWrittenBackAsZero()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"), "[System]\r\nFirstRun = 1\r\ndata = access\r\nConnectionString = \r\nLanguage = en-US\r\n");
            PluginApplication app = Program.Start(dir);
            Assert.Equal(DataType.Mdb, GlobalParams.DataType);
            Assert.Equal("0", Program.ReadIni(Path.Combine(dir, "appconfig.ini"), "System")["FirstRun"]);
        }
    }
}

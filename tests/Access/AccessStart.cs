using System.IO;
using OBMEVAN.Framework;

namespace OBMEVAN.Tests.Access
{
    /// <summary>
    /// Starts the program as the installer leaves it (data=access, FirstRun=1) on a fresh folder, so each
    /// test gets a new access.mdb with the shipped schema.
    /// </summary>
    static class AccessStart
    {
        public static PluginApplication Start()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"), "[System]\r\nFirstRun = 1\r\ndata = access\r\nConnectionString = \r\nLanguage = en-US\r\n");
            return Program.Start(dir);
        }

        public static T Get<T>(this PluginApplication app)
        {
            return (T)app.GetService(typeof(T));
        }
    }
}

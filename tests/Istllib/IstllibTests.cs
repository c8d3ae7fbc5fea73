/*
 * Tests the installer library against a setup media tree built in a temp folder: install,
 * reinstall, uninstall, language and message lookup, and detecting running programs. The
 * constructor writes the media, marks two scripts executable and points desktop and menu folders
 * at temp folders through XDG variables. Start then makes the media the current folder, sets the
 * culture and initializes LanguageSupport; Install and the language tests build on it. Dispose
 * restores folder and culture and clears both variables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using istllib;
using Xunit;

namespace OBMEVAN.Tests.Istllib
{
    /// <summary>
    /// The installer works from the setup media as current folder; each test builds the media in a
    /// temp folder, and runs alone (the "Utils" collection) since folder and culture are global.
    /// </summary>
    [Collection("Utils")]
    public class IstllibTests : IDisposable
    {
        /// <summary> The installer's UI hands LanguageSupport a proxy like this. </summary>
        class Proxy : IControlProxy
        {
            /// <summary>
            /// Every control except a TextBox counts as showing text; text and child controls pass
            /// straight through.
            /// </summary>
            public bool TextShown(Control c) { return !(c is TextBox); }
            public string GetText(Control c) { return c.Text; }
            public void SetText(Control c, string text) { c.Text = text; }
            public IList ControlsOf(Control c) { return c.Controls; }
        }

        /// <summary>
        /// Captured when each test's instance is created, so Dispose can put the process-wide
        /// folder and culture back.
        /// </summary>
        readonly string oldFolder = Environment.CurrentDirectory;
        readonly CultureInfo oldCulture = CultureInfo.CurrentCulture;
        /// <summary>
        /// Three fresh folders per test: the media, and the targets for desktop and menu shortcuts.
        /// </summary>
        readonly string media = Temp(), desktop = Temp(), menu = Temp();

        public IstllibTests()
        {
            Write("files/Access.exe", "program");
            Write("files/bin/zk.dll", "library");
            // When run, the two scripts write sdk.txt and driver.txt relative to where they run;
            // the tests look for these in the media folder.
            Write("NewSDK/Uninstall.bat", "#!/bin/sh\necho removed > sdk.txt\n");
            Write("fingerprint/FP_Driver_New.exe", "#!/bin/sh\necho run > driver.txt\n");
            Write("data/template_en-US.tdb", "template");
            Write("data/access_en-US.sql", "create table x(a int);");
            // The zh file carries one info text and a Main form with a btnOk child, which the
            // language tests read.
            Write("lang/zh.xml", "<root><section name=\"Info\"><item key=\"Completed\" value=\"完成\" /></section>"
                + "<control name=\"Main\" text=\"主窗口\"><control name=\"btnOk\" text=\"确定\" /></control></root>");
            Write("extra/readme.txt", "extra");
            // Maps the zh language to a blank value and en to en-us, and the zh EULA to zh-cn.
            Write("ls_config.xml", "<root><section name=\"lang\"><item key=\"zh\" value=\"\" /><item key=\"en\" value=\"en-us\" /></section>"
                + "<section name=\"eula\"><item key=\"zh\" value=\"zh-cn\" /></section></root>");
            Write("eula/zh-cn.txt", "许可协议");
            // Written files have no execute bit, so chmod adds it or the scripts could not be
            // started.
            Process.Start("/bin/chmod", string.Format("+x \"{0}/NewSDK/Uninstall.bat\" \"{0}/fingerprint/FP_Driver_New.exe\"", media)).WaitForExit();
            // Shortcuts are placed under these variables, so they land in the temp folders and not
            // the real desktop.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", menu);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldFolder;
            CultureInfo.CurrentCulture = oldCulture;
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        }

        static string Temp()
        {
            // A random name under the temp path, created and returned as a full path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        void Write(string name, string text)
        {
            // Creates missing parent folders first, since names like files/bin/zk.dll are nested.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(media, name)));
            File.WriteAllText(Path.Combine(media, name), text);
        }

        void Start(string culture)
        {
            // Folder and culture are set before Initialize, which picks the language from the
            // culture and reads its files from the current folder.
            Environment.CurrentDirectory = media;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            LanguageSupport.Initialize(new Proxy());
        }

        string Install(List<string> messages, List<int> progress)
        {
            // Under en-GB the media holds only en-US data files, and the ini below records en-US.
            Start("en-GB");
            string dest = Temp();
            // messages.Add and progress.Add act as the callbacks, recording every message and
            // percentage in order.
            Helper.Install(dest, messages.Add, progress.Add);
            return dest;
        }

        const string Shortcut = "SelneRia3.5 Security System.lnk";
        /// <summary>
        /// Menu shortcuts go to applications/Programs/product name under XDG_DATA_HOME.
        /// </summary>
        string MenuFolder => Path.Combine(menu, "applications", "Programs", "SelneRia3.5 Security System");

        [Fact]
        public void InstallCopiesTheMediaAndWritesSettingsAndShortcuts()
        {
            List<string> messages = new List<string>();
            List<int> progress = new List<int>();
            string dest = Install(messages, progress);

            // Contents of files/ and extra/ land at the destination root. data/template_en-US.tdb
            // and access_en-US.sql arrive as access.mdb and access.sql.
            foreach (string f in new[] { "Access.exe", "bin/zk.dll", "NewSDK/Uninstall.bat", "access.mdb", "access.sql", "lang/zh.xml", "readme.txt", "ls_config.xml" })
                Assert.True(File.Exists(Path.Combine(dest, f)), f);
            Dictionary<string, string> ini = Program.ReadIni(Path.Combine(dest, "appconfig.ini"), "System");
            // Checks four keys of the System section in one comparison; ConnectionString must be
            // present but empty.
            Assert.Equal(new[] { "1", "access", "", "en-US" }, new[] { "FirstRun", "data", "ConnectionString", "Language" }.Select(k => ini[k]));
            Assert.True(File.Exists(Path.Combine(desktop, Shortcut)));
            Assert.True(File.Exists(Path.Combine(MenuFolder, Shortcut)));
            Assert.True(File.Exists(Path.Combine(MenuFolder, "Uninstall " + Shortcut)));
            // Progress never goes back: sorting it changes nothing, and it ends at 100.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(100, progress.Last());
            Assert.Equal("Completed!", messages.Last());
            Assert.Contains(string.Format("Adding {0}...", Path.Combine(dest, "Access.exe")), messages);
            // The driver's marker may appear after Install returns, so it is polled up to 50 times
            // at 100 ms, about five seconds.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(media, "driver.txt")); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(media, "driver.txt")));

            // A reinstall keeps the database but replaces the SQL script.
            File.WriteAllText(Path.Combine(dest, "access.mdb"), "data");
            File.WriteAllText(Path.Combine(dest, "access.sql"), "old");
            // Null callbacks are passed here, so Install has to run without reporting anything.
            Helper.Install(dest, null, null);
            Assert.Equal("data", File.ReadAllText(Path.Combine(dest, "access.mdb")));
            Assert.Equal("create table x(a int);", File.ReadAllText(Path.Combine(dest, "access.sql")));
        }

        [Fact]
        public void UninstallDeletesAllButTheExcludedFiles()
        {
            string dest = Install(new List<string>(), new List<int>());
            string keep = Path.Combine(dest, "access.mdb");
            List<int> progress = new List<int>();
            // access.mdb is the only excluded file; messages go to null while progress is
            // recorded.
            Helper.Uninstall(dest, true, true, new[] { keep }, null, progress.Add);

            // Only the excluded file remains; every other file and folder is gone.
            Assert.Equal(new[] { keep }, Directory.GetFileSystemEntries(dest));
            // sdk.txt shows that the NewSDK uninstall script was run.
            Assert.True(File.Exists(Path.Combine(media, "sdk.txt")));
            Assert.False(File.Exists(Path.Combine(desktop, Shortcut)));
            Assert.False(Directory.Exists(MenuFolder));
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void LanguageSupportReadsFillsAndSavesTheLanguageFile()
        {
            // zh-TW has no entry, its neutral "zh" has a blank one: the file is lang/zh.xml.
            Start("zh-TW");
            // Language comes from the lang section. EULAFileName is the eula entry for the same
            // key plus .txt, and EULA reads that file.
            Assert.Equal("zh", LanguageSupport.Language);
            Assert.Equal("zh-cn.txt", LanguageSupport.EULAFileName);
            Assert.Equal("许可协议", Helper.EULA);

            Form form = new Form { Name = "Main", Text = "Main" };
            form.Controls.Add(new Button { Name = "btnOk", Text = "OK" });
            form.Controls.Add(new Label { Name = "lblNew", Text = "New" });
            LanguageSupport.LoadTextFor(form);
            // The form and button take their texts from the file; lblNew has no entry and keeps
            // New.
            Assert.Equal(new[] { "主窗口", "确定", "New" }, new[] { form.Text, form.Controls[0].Text, form.Controls[1].Text });
            // Device/PortLabel is not in the file, so the given default comes back.
            Assert.Equal("Port", LanguageSupport.GetValueBy("Device", "PortLabel", "Port"));
            // SaveChanges writes the missing entries back: lblNew under Main, and a Device section
            // holding PortLabel.
            LanguageSupport.SaveChanges();

            XElement saved = XElement.Load(Path.Combine(media, "lang", "zh.xml"));
            Assert.Equal("New", (string)saved.Descendants("control").Single(c => (string)c.Attribute("name") == "lblNew").Attribute("text"));
            Assert.Equal("Main", (string)saved.Descendants("control").Single(c => (string)c.Attribute("name") == "lblNew").Parent.Attribute("name"));
            Assert.Equal("Port", (string)saved.Elements("section").Single(s => (string)s.Attribute("name") == "Device").Element("item").Attribute("value"));
        }

        [Fact]
        public void InfoManagerTakesTheFileTextElseTheEnglishDefault()
        {
            Start("zh-CN");
            Assert.Equal("完成", InfoManager.GetInfo(Info.Completed));
            Assert.Equal("Are you sure to uninstall?", InfoManager.GetInfo(Info.ConfirmUninstall));
            // Info.None gives an empty string.
            Assert.Equal("", InfoManager.GetInfo(Info.None));
            // A language without a file starts from all English defaults.
            Start("en-US");
            // There is no en-US key, so the neutral en entry supplies en-us, and no lang file
            // exists for it.
            Assert.Equal("en-us", LanguageSupport.Language);
            Assert.Equal("Completed!", InfoManager.GetInfo(Info.Completed));
        }

        [Fact]
        public void IsRunningSeesANativeOrMonoProgramUntilItEnds()
        {
            // A copy of sh (native) waiting on its input, and a copy of the SQL Server stand-in run
            // by mono as a relative path; each has printed its first line when it is checked.
            string folder = Temp(), sh = Path.Combine(folder, "sh"), exe = Path.Combine(folder, "SqlServer.exe");
            File.Copy("/bin/sh", sh);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe"), exe);
            Process.Start("/bin/chmod", "+x \"" + sh + "\"").WaitForExit();
            // sh prints and then blocks on read, staying alive until killed. The second program is
            // named only relatively and found in the working folder.
            foreach (ProcessStartInfo start in new[] { new ProcessStartInfo(sh, "-c \"echo up; read x\""), new ProcessStartInfo("mono", "SqlServer.exe 0 db") })
            {
                start.WorkingDirectory = folder;
                start.UseShellExecute = false;
                start.RedirectStandardInput = start.RedirectStandardOutput = true;
                // IsRunning always gets the full path, even though mono was given a relative one.
                string program = start.FileName == sh ? sh : exe;
                Process p = Process.Start(start);
                // Reading the first line waits until the program has started and printed.
                p.StandardOutput.ReadLine();
                Assert.True(Utility.IsRunning(program), program);
                p.Kill();
                // WaitForExit makes sure the process is gone before IsRunning is asked again.
                p.WaitForExit();
                Assert.False(Utility.IsRunning(program), program);
            }
        }
    }
}

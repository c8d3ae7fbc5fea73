/*
 * Installs and uninstalls the application, working from folders relative to the current directory.
 * Install copies the program, SDK, data, language and extra files with progress scaled into 0–98.
 * It then writes the INI file, creates the shortcuts, launches the fingerprint driver setup and
 * reports 100 and the Completed message. Uninstall runs the SDK and fingerprint uninstallers,
 * waiting for each, then removes the shortcuts and deletes the installed files with progress from
 * 20 to 100. Messages come from InfoManager, which reads LanguageSupport's tree, so
 * LanguageSupport.Initialize must run before either entry point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace istllib
{
    public static class Helper
    {

        public const string ProcessName = "Access";

        const string DefaultDestinationPath = "ElsaFen/SelneRia3.5";

        const string MainFolder = "files";
        const string SDKFolder = "NewSDK";
        const string SDKUninstallerFileName = "Uninstall.bat";
        const string AccessDBFile = "data/template_en-US.tdb";
        const string SQLFile = "data/access_en-US.sql";

        const string DefaultAccessDBFileName = "access.mdb";
        const string DefaultSQLFileName = "access.sql";

        const string FingerprintDriverPath = "fingerprint/FP_Driver_New.exe";
        const string FingerprintUninstallerPath = "FPSensor/unins000.exe";

        public const string EXEFile = "Access.exe";
        const string UninstallFile = "Uninstall.exe";


        const string INIFileName = "appconfig.ini";
        const string StartMenuFolderName = "SelneRia3.5 Security System";
        const string EXEDescription = "SelneRia3.5 Security System";
        const string UninstallDescription = "Uninstall SelneRia3.5 Security System";

        const string EULAFolder = "eula";

        const string ExtraFolder = "extra";



        /// <summary>
        /// Reads the whole EULA text from the eula folder under the current directory, using the
        /// file name that LanguageSupport picks from the current culture. A missing file makes the
        /// FileStream constructor throw FileNotFoundException.
        /// </summary>
        public static string EULA
        {
            get
            {
                string fileName = LanguageSupport.EULAFileName;
                using (FileStream fs = new FileStream(
                    Path.Combine(EULAFolder, fileName), FileMode.Open, FileAccess.Read))
                {
                    StreamReader reader = new StreamReader(fs);
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The order matters because the INI file and the shortcuts point into destinationPath,
        /// which CopyFiles fills first. CopyFiles takes the range 0–98 and leaves the last step to
        /// the final report of 100.
        /// </summary>
        public static void Install(string destinationPath, Action<string> reportMessage, Action<int> reportProgress)
        {
            CopyFiles(destinationPath, reportMessage, reportProgress, 0, 98);
            CreateINIFile(destinationPath);
            CreateDesktopShortcut(destinationPath);
            CreateStartMenuShortcuts(destinationPath);

            InstallFingerprintDriver();

            reportProgress?.Invoke(100);
            reportMessage?.Invoke(InfoManager.GetInfo(Info.Completed));
        }

        /// <summary>
        /// Root of the drive that holds the Windows folder, for example C:\ when Windows is under
        /// C:\Windows. It is a suitable value for GetDefaultPath's rootPath.
        /// </summary>
        public static string RootPath => Directory.GetDirectoryRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows));

        public static string GetDefaultPath(string rootPath)
        {
            // GetFullPath normalizes the combined path, so with root C:\ the forward slash in
            // DefaultDestinationPath becomes a backslash on Windows.
            return Path.GetFullPath(Path.Combine(rootPath, DefaultDestinationPath));
        }


        static void CopyFiles(string destinationPath, Action<string> reportMessage, Action<int> reportProgress, int min, int max)
        {
            // Splits the caller's range by percentages of its width. With min 0 and max 98, the
            // main folder reports up to 0 + 80*98/100 = 78, and the SDK folder reports from 78 to
            // 0 + 90*98/100 = 88, because integer division drops the fraction. The copies after
            // these report nothing until the closing report of max.
            int max1 = Utility.CalculateProgress(80, min, max);
            Utility.CopyContentsFrom(MainFolder, destinationPath,
                reportMessage, true, reportProgress, min, max1);

            int max2 = Utility.CalculateProgress(90, min, max);
            Utility.CopyContentsFrom(SDKFolder, Path.Combine(destinationPath, SDKFolder),
                reportMessage, true, reportProgress, max1, max2);

            Utility.CopyFile(Path.GetFullPath(SQLFile),
                destinationPath, DefaultSQLFileName, true);

            // overwrite is false here, so a database already at the destination under
            // DefaultAccessDBFileName survives a reinstall. The SQL script above is replaced every
            // time.
            Utility.CopyFile(Path.GetFullPath(AccessDBFile),
                destinationPath, DefaultAccessDBFileName, false);

            // These copies use the overload without progress, and the contents of ExtraFolder land
            // directly in destinationPath rather than in a subfolder.
            Utility.CopyContentsFrom(new DirectoryInfo("lang"), Path.Combine(destinationPath, "lang"),
                null, true);

            Utility.CopyContentsFrom(new DirectoryInfo(ExtraFolder),
                Path.Combine(destinationPath), null, true);

            // Copies the file with the same name as LanguageSupport.ConfigFile, which is the
            // language mapping that Initialize and EULAFileName read.
            Utility.CopyFile("ls_config.xml", destinationPath, "ls_config.xml", true);

            reportProgress?.Invoke(max);
        }

        /// <summary>
        /// Starts the driver setup and returns without waiting for it. Install ignores the returned
        /// process, so Completed can be reported while the driver setup is still open.
        /// </summary>
        static Process InstallFingerprintDriver()
        {
            Process process = new Process();
            process.StartInfo.FileName = Path.GetFullPath(FingerprintDriverPath);
            process.Start();
            return process;
        }

        /// <summary>
        /// FileMode.Create replaces any existing INI file, so a reinstall resets FirstRun to 1 and
        /// empties ConnectionString. The Language value goes through CultureInfo, so a stored name
        /// such as zh-cn is written as zh-CN. This requires Language to have been set, which only
        /// LanguageSupport.Initialize does.
        /// </summary>
        static void CreateINIFile(string destinationPath)
        {
            string filePath = Path.Combine(destinationPath, INIFileName);

            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                StreamWriter writer = new StreamWriter(fs);

                writer.WriteLine("[{0}]", "System");

                string format = "{0} = {1}";
                writer.WriteLine(format, "FirstRun", "1");
                writer.WriteLine(format, "data", "access");
                writer.WriteLine(format, "ConnectionString", "");


                string lang = new CultureInfo(LanguageSupport.Language).Name;
                writer.WriteLine(format, "Language", lang);

                // The flush is needed because only the stream is disposed, not the writer. Any
                // text still buffered in the StreamWriter would otherwise never reach the file.
                writer.Flush();
            }
        }

        /// <summary>
        /// The shortcut is named after StartMenuFolderName so that DeleteShortcut, called from
        /// Uninstall with the same name, finds it on the desktop.
        /// </summary>
        static void CreateDesktopShortcut(string destinationPath)
        {
            string sourcePath = Path.Combine(destinationPath, EXEFile);
            string desktopPath = Utility.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            Utility.CreateShortcut(sourcePath, desktopPath, StartMenuFolderName + ".lnk", EXEDescription);
        }

        /// <summary>
        /// Both shortcuts go into Programs\StartMenuFolderName under the common start menu, which
        /// is the folder Uninstall later deletes as a whole. The second shortcut targets
        /// UninstallFile in the install folder.
        /// </summary>
        static void CreateStartMenuShortcuts(string destinationPath)
        {
            string sourcePath = Path.Combine(destinationPath, EXEFile);
            string startMenuPath = Utility.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);
            string shortcutFolder = Path.Combine(startMenuPath, "Programs", StartMenuFolderName);
            Utility.CreateShortcut(sourcePath, shortcutFolder, StartMenuFolderName + ".lnk", EXEDescription);

            sourcePath = Path.Combine(destinationPath, UninstallFile);
            Utility.CreateShortcut(sourcePath, shortcutFolder, "Uninstall " + StartMenuFolderName + ".lnk", UninstallDescription);
        }
        
        /// <summary>
        /// Progress reaches 10 after the SDK step and 20 after the driver step. DeleteFiles then
        /// spreads 20–100 over the top-level entries of sourcePath. Paths in excludedFilePaths are
        /// compared with full file paths, and sourcePath itself is never removed.
        /// </summary>
        public static void Uninstall(string sourcePath, bool SDK, bool FPDriver, ICollection<string> excludedFilePaths,
            Action<string> reportMessage, Action<int> reportProgress)
        {
            reportMessage?.Invoke(InfoManager.GetInfo(Info.UninstallingSDK));

            if (SDK)
            {
                string file = Path.Combine(sourcePath, SDKFolder, SDKUninstallerFileName);

                // The SDK uninstaller is a batch file inside sourcePath, so WaitForExit keeps it
                // running to completion before DeleteFiles empties that folder.
                if (File.Exists(file))
                {
                    Process process = new Process();
                    process.StartInfo.FileName = file;
                    process.Start();
                    process.WaitForExit();
                }
            }

            reportProgress?.Invoke(10);

            reportMessage?.Invoke(InfoManager.GetInfo(Info.UninstallingFPDriver));

            if (FPDriver)
            {
                // Either Program Files folder may hold the driver uninstaller. Each copy found
                // runs with /SILENT and is waited on before the next one.
                string[] files = new string[]
                {
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), FingerprintUninstallerPath),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), FingerprintUninstallerPath)
                };

                foreach (var file in files)
                {
                    if (File.Exists(file))
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = file;
                        process.StartInfo.Arguments = "/SILENT";
                        process.Start();
                        process.WaitForExit();
                    }
                }
            }

            reportProgress?.Invoke(20);

            // Removes the desktop shortcut and the whole start-menu folder that were created at
            // install time.
            Utility.DeleteShortcut(StartMenuFolderName + ".lnk", StartMenuFolderName);
            Utility.DeleteFiles(sourcePath, excludedFilePaths, true, reportMessage, reportProgress, 20, 100);

            reportMessage?.Invoke(InfoManager.GetInfo(Info.Completed));
        }
    }
}

/*
 * File-system and process helpers for the setup. They cover recursive copy and delete with
 * per-file messages and optional progress, and shortcut creation and removal through the Windows
 * Script Host COM library. They also search files by predicate and check whether a given
 * executable is running. Each progress-reporting overload spreads its range over top-level entries
 * only and hands subfolders to a silent recursive overload. CalculateProgress maps a 0–100
 * percentage into the caller's min–max range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using IWshRuntimeLibrary;
using System.Management;
using File = System.IO.File;

namespace istllib
{
    public static class Utility
    {
        #region 文件夹操作相关



        /// <summary>
        /// Each top-level file or folder counts as one step. With 3 files and 1 folder in the range
        /// 0–78, the first file reports CalculateProgress(25, 0, 78) = 19, and the folder, however
        /// large, reports the final 78. An empty source runs neither loop, so max1 is never used as
        /// a divisor when it is zero.
        /// </summary>
        public static void CopyContentsFrom(string folderPath, string destinationPath,
            Action<string> reportMessage, bool overwrite, Action<int> reportProgress, int min, int max)
        {
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            if (!Directory.Exists(destinationPath))
                Directory.CreateDirectory(destinationPath);

            FileInfo[] files = folder.GetFiles();
            DirectoryInfo[] folders = folder.GetDirectories();

            int i = 0;
            int max1 = files.Length + folders.Length;

            foreach (var file in files)
            {
                string fileDestPath = Path.Combine(destinationPath, file.Name);
                reportMessage?.Invoke(string.Format(InfoManager.GetInfo(Info.Adding), fileDestPath));

                // A file is skipped only when it already exists and overwrite is false; otherwise
                // CopyTo writes or replaces it.
                if (!File.Exists(fileDestPath) | overwrite)
                    file.CopyTo(fileDestPath, overwrite);

                reportProgress?.Invoke(CalculateProgress((++i) * 100 / max1, min, max));
            }

            foreach (var f in folders)
            {
                string folderDestPath = Path.Combine(destinationPath, f.Name);
                CopyContentsFrom(f, folderDestPath, reportMessage, overwrite);

                reportProgress?.Invoke(CalculateProgress((++i) * 100 / max1, min, max));
            }
        }

        /// <summary>
        /// Copies without progress, recursing into subfolders and creating each destination folder
        /// as it goes.
        /// </summary>
        public static void CopyContentsFrom(DirectoryInfo folder, string destinationPath,
            Action<string> reportMessage, bool overwrite)
        {
            if (!Directory.Exists(destinationPath))
                Directory.CreateDirectory(destinationPath);

            FileInfo[] files = folder.GetFiles();
            DirectoryInfo[] folders = folder.GetDirectories();

            foreach (var file in files)
            {
                string fileDestPath = Path.Combine(destinationPath, file.Name);
                reportMessage?.Invoke(string.Format(InfoManager.GetInfo(Info.Adding), fileDestPath));

                if (!File.Exists(fileDestPath) | overwrite)
                    file.CopyTo(fileDestPath, overwrite);
            }

            foreach (var f in folders)
            {
                string folderDestPath = Path.Combine(destinationPath, f.Name);
                CopyContentsFrom(f, folderDestPath, reportMessage, overwrite);
            }
        }

        /// <summary>
        /// Uses the same skip rule as the folder copy. destinationPath must already exist, because
        /// File.Copy does not create folders.
        /// </summary>
        public static void CopyFile(string sourcePath, string destinationPath, string fileName, bool overwrite)
        {
            string fileDestPath = Path.Combine(destinationPath, fileName);
            if (!File.Exists(fileDestPath) | overwrite)
                File.Copy(sourcePath, fileDestPath, overwrite);
        }

        #endregion

        #region 快捷方式相关

        /// <summary>
        /// The shared desktop and start menu. Mono on Linux has no shared shell folders (it answers
        /// ""), so there the user's desktop (XDG) and menu folder (XDG data, applications) stand in.
        /// </summary>
        public static string GetFolderPath(Environment.SpecialFolder folder)
        {
            // Any other folder, and any non-empty answer, is returned as given.
            string path = Environment.GetFolderPath(folder);
            if (path == "" && folder == Environment.SpecialFolder.CommonDesktopDirectory)
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            else if (path == "" && folder == Environment.SpecialFolder.CommonStartMenu)
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "applications");
            return path;
        }

        /// <summary>
        /// Creates destinationPath if needed. WshShell.CreateShortcut only prepares the shortcut
        /// object, and nothing is written to disk until Save.
        /// </summary>
        public static void CreateShortcut(string sourcePath,
            string destinationPath, string shortcutName, string shortcutDescription)
        {
            if (!Directory.Exists(destinationPath))
                Directory.CreateDirectory(destinationPath);

            string fileDestPath = Path.Combine(destinationPath, shortcutName);

            WshShell shell = new WshShell();
            var info = (IWshShortcut)shell.CreateShortcut(fileDestPath);
            info.Description = shortcutDescription;
            info.TargetPath = sourcePath;
            info.Save();
        }

        /// <summary>
        /// 删除桌面和开始菜单的快捷方式，长度可为空。
        /// </summary>
        /// <param name="shortcutName">快捷方式名称。</param>
        /// <param name="startMenuFolderName">开始菜单文件夹的名称。</param>
        public static void DeleteShortcut(string shortcutName, string startMenuFolderName)
        {
            if (string.IsNullOrEmpty(shortcutName))
                return;

            string targetPath = Path.Combine(GetFolderPath(
                Environment.SpecialFolder.CommonDesktopDirectory), shortcutName);

            if (File.Exists(targetPath))
                File.Delete(targetPath);

            string startMenuPath = GetFolderPath(Environment.SpecialFolder.CommonStartMenu);

            // By this point the desktop shortcut has already been removed, so an empty folder name
            // only skips the start-menu part. Otherwise Programs\startMenuFolderName is deleted
            // recursively, together with every shortcut in it.
            if (string.IsNullOrEmpty(startMenuFolderName))
                return;

            targetPath = Path.Combine(startMenuPath, "Programs", startMenuFolderName);

            if (Directory.Exists(targetPath))
                Directory.Delete(targetPath, true);
        }
        #endregion

        #region 文件夹删除相关
        /// <summary>
        /// Integer math truncates. For example, percent 90 in 0–98 gives 0 + 90*98/100 = 88, and
        /// percent 50 in 20–100 gives 20 + 50*80/100 = 60. Percent is not clamped, so values above
        /// 100 go past max.
        /// </summary>
        public static int CalculateProgress(int percent, int min, int max)
        {
            int rawRange = max - min;
            return min + (percent * rawRange / 100);
        }
        /// <summary>
        /// Deletes the files of folderPath except those whose FullName is found by
        /// excludedFilePaths.Contains, so entries must be full paths spelled the same way. It then
        /// recurses into each subfolder and removes the subfolder if it ended up empty. folderPath
        /// itself is never removed. Excluded files still count as progress steps.
        /// </summary>
        public static void DeleteFiles(string folderPath, ICollection<string> excludedFilePaths, bool tryDeleteSubFolders,
            Action<string> reportMessage, Action<int> reportProgress, int min, int max)
        {
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            FileInfo[] files = folder.GetFiles();
            DirectoryInfo[] folders = folder.GetDirectories();

            int i = 0;
            int max1 = files.Length + folders.Length;

            foreach (var file in files)
            {
                if (excludedFilePaths == null || !excludedFilePaths.Contains(file.FullName))
                {
                    reportMessage?.Invoke(string.Format(InfoManager.GetInfo(Info.Deleting), file.FullName));
                    file.Delete();
                }

                reportProgress?.Invoke(CalculateProgress((++i) * 100 / max1, min, max));
            }

            foreach (var f in folders)
            {
                DeleteFiles(f, excludedFilePaths, tryDeleteSubFolders, reportMessage);

                // The check runs after the recursion, so a folder that the recursion emptied is
                // removed. A folder still holding an excluded file stays, and so do its parents.
                if (tryDeleteSubFolders && f.GetFileSystemInfos().Length < 1)
                    f.Delete();

                reportProgress?.Invoke(CalculateProgress((++i) * 100 / max1, min, max));
            }
        }

        /// <summary>
        /// Recursive worker for subfolders, with the same exclusion and empty-folder rules but no
        /// progress.
        /// </summary>
        public static void DeleteFiles(DirectoryInfo folder, ICollection<string> excludedFilePaths, bool tryDeleteSubFolders,
            Action<string> reportMessage)
        {
            FileInfo[] files = folder.GetFiles();
            DirectoryInfo[] folders = folder.GetDirectories();

            foreach (var file in files)
            {
                if (excludedFilePaths == null || !excludedFilePaths.Contains(file.FullName))
                {
                    reportMessage?.Invoke(string.Format(InfoManager.GetInfo(Info.Deleting), file.FullName));
                    file.Delete();
                }
            }

            foreach (var f in folders)
            {
                DeleteFiles(f, excludedFilePaths, tryDeleteSubFolders, reportMessage);

                if (tryDeleteSubFolders && f.GetFileSystemInfos().Length < 1)
                    f.Delete();
            }
        }

        /// <summary>
        /// Returns the full names of matching files, depth first, with each folder's own files
        /// listed before those of its subfolders. The null check on predict happens before any disk
        /// access.
        /// </summary>
        public static IList<string> FindFiles(string folderPath, bool recursive, Func<FileInfo, bool> predict)
        {
            if (predict == null)
                throw new ArgumentNullException();

            DirectoryInfo folder = new DirectoryInfo(folderPath);

            List<string> output = new List<string>();
            FindFiles(output, recursive, folder, predict);
            return output;
        }
        public static void FindFiles(IList<string> output, bool recursive, DirectoryInfo dir, Func<FileInfo, bool> predict)
        {
            FileInfo[] files = dir.GetFiles();
            DirectoryInfo[] folders = dir.GetDirectories();

            foreach (var file in files)
                if (predict(file))
                    output.Add(file.FullName);

            if (recursive)
                foreach (var f in folders)
                    FindFiles(output, recursive, f, predict);
        }
        #endregion


        #region 检查应用程序是否正在运行
        // 获取某个路径是否有进程在运行。
        public static bool IsRunning(string programFileName)
        {
            // Returns true when a running process's executable path equals programFileName,
            // compared case-insensitively after both are made absolute. A path that does not exist
            // returns false at once.
            if (!File.Exists(programFileName))
                return false;

            // 将programFileName转换绝对路径
            programFileName = Path.GetFullPath(programFileName);

            // WMI supplies each process's ExecutablePath, and the query below joins it to
            // Process.GetProcesses by id. A process present in only one of the two snapshots drops
            // out of the join.
            string WmiQuery =
                "SELECT ProcessId, ExecutablePath, CommandLine FROM Win32_Process";
            

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(WmiQuery))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    // ProcessId arrives boxed as uint, so it is unboxed as uint before the cast to
                    // int; unboxing it straight to int would throw InvalidCastException.
                    var query = from p in System.Diagnostics.Process.GetProcesses()
                                join mo in results.Cast<ManagementObject>()
                                on p.Id equals (int)(uint)mo["ProcessId"]
                                select new
                                {
                                    Process = p,
                                    Path = (string)mo["ExecutablePath"],
                                    CommandLine = (string)mo["CommandLine"],
                                };

                    foreach (var item in query)
                    {
                        // ExecutablePath can be null when WMI cannot read a process's image path.
                        // File.Exists(null) returns false, so those processes are skipped.
                        if (!File.Exists(item.Path))
                            continue;

                        // item.Path已经是绝对路径，不用处理。
                        string exc = Path.GetFullPath(item.Path);
                        if (string.Compare(programFileName, exc, StringComparison.OrdinalIgnoreCase) == 0)
                            return true;
                    }
                }
            }
            catch { }

            // Reached when no process matches, or when a WMI or access failure was swallowed by
            // the catch above.
            return false;
        }
        #endregion
    }
}

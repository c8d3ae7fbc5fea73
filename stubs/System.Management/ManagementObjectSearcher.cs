// Stand-in for System.Management (WMI), whose Mono build throws NotImplementedException: the
// ManagementObjectSearcher, ManagementObjectCollection and ManagementObject members that
// istllib's Utility.IsRunning calls. Only "SELECT ... FROM Win32_Process" is answered, from the
// running processes (ProcessId, ExecutablePath, CommandLine read from /proc where it exists). For a
// program that the mono runtime runs, ExecutablePath is the .exe that it runs, as on Windows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success || !m.Groups[2].Value.Equals("Win32_Process", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(query);
            List<ManagementObject> list = new List<ManagementObject>();
            foreach (Process p in Process.GetProcesses())
            {
                Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                values["ProcessId"] = (uint)p.Id;
                string cmdline = ReadProc(p.Id, "cmdline");
                values["ExecutablePath"] = ExecutablePath(p.Id, cmdline);
                values["CommandLine"] = cmdline == null ? null : cmdline.Replace('\0', ' ');
                list.Add(new ManagementObject(values));
            }
            return new ManagementObjectCollection(list);
        }

        static string ExecutablePath(int pid, string cmdline)
        {
            string exe = ReadProc(pid, "exe");
            if (exe == null || !Path.GetFileName(exe).StartsWith("mono"))
                return exe;
            foreach (string arg in (cmdline ?? "").Split('\0'))
                if (arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    return Path.Combine(ReadProc(pid, "cwd") ?? "/", arg);
            return exe;
        }

        /// <summary>
        /// exe and cwd are links to the program file and the current folder; cmdline holds the
        /// arguments separated by NULs.
        /// Null when the process can't be inspected (gone, or not ours to read).
        /// </summary>
        static string ReadProc(int pid, string name)
        {
            string path = "/proc/" + pid + "/" + name;
            try
            {
                if (name != "cmdline")
                {
                    byte[] target = new byte[4096];
                    int n = readlink(path, target, target.Length);
                    return n > 0 ? Encoding.UTF8.GetString(target, 0, n) : null;
                }
                return File.ReadAllText(path).TrimEnd('\0');
            }
            catch (Exception)
            {
                return null;
            }
        }

        [DllImport("libc", SetLastError = true)]
        static extern int readlink(string path, byte[] buf, int bufsiz);

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> values;

        internal ManagementObject(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public object this[string propertyName]
        {
            get { return values[propertyName]; }
        }
    }
}

/*
 * Appends timestamped ERROR lines to log.txt in the program's base directory, and a static lock
 * lets one writer at a time in this process.
 */
using System;
using System.IO;

namespace Log
{
    /// <summary>
    /// Writes errors to log.txt beside the program.
    /// </summary>
    public static class LogHelper
    {
        static readonly object s_lock = new object();

        static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"); }
        }

        public static void Error(string message)
        {
            Error(message, null);
        }

        public static void Error(string message, Exception ex)
        {
            // The line is the time, the word ERROR and the message, and when ex is given, the
            // exception text follows on new lines.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} ERROR {1}{2}", DateTime.Now, message,
                ex == null ? "" : Environment.NewLine + ex);
            // An IOException while appending, such as a locked file, is dropped, so the entry is
            // lost and the caller is not told.
            lock (s_lock)
            {
                try
                {
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}

using System;

namespace BelviFen.Log
{
    /// <summary>
    /// BelviFen's log: writes through the program's log (Log.LogHelper).
    /// </summary>
    public static class LogHelper
    {
        public static void Error(string message)
        {
            global::Log.LogHelper.Error(message);
        }

        public static void Error(string message, Exception ex)
        {
            global::Log.LogHelper.Error(message, ex);
        }
    }
}

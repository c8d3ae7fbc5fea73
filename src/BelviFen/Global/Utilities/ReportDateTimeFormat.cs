namespace BelviFen.Global.Utilities
{
    public static class ReportDateTimeFormat
    {
        /// <summary>
        /// A number of minutes as hours:minutes, e.g. 90 as "01:30".
        /// </summary>
        public static string TimetoString(int minutes)
        {
            return string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60);
        }
    }
}

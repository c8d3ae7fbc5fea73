namespace OBMEVAN.ConfigManager
{
    public enum DataType
    {
        Mdb,
        Mssql
    }

    /// <summary>
    /// The settings that the start reads from appconfig.ini, for the code that needs them outside
    /// the plug-in host.
    /// </summary>
    public static class GlobalParams
    {
        public static string ConnectionString { get; set; }

        public static DataType DataType { get; set; }
    }
}

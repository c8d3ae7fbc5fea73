namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// A group of a standalone terminal: its three time zones, whether it opens on holidays, and
    /// its verify mode.
    /// </summary>
    public class Group
    {
        public int GroupNo { get; set; }
        public int TimeZoneId1 { get; set; }
        public int TimeZoneId2 { get; set; }
        public int TimeZoneId3 { get; set; }
        public int ValidOnHoliday { get; set; }
        public int VerifyMode { get; set; }
    }
}

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's holiday table (Holiday: yyyyMMdd).
    /// </summary>
    public class ObjHoliday
    {
        public string Holiday { get; set; }
        public HolidayType HolidayType { get; set; }
        public LoopType Loop { get; set; }
    }
}

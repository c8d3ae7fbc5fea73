namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The holiday type of a holiday (its Hol1..Hol3 periods in a time zone).
    /// </summary>
    public enum HolidayType
    {
        Type1 = 1,
        Type2 = 2,
        Type3 = 3
    }
}

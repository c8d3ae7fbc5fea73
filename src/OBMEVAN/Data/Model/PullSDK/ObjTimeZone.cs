/*
 * Holds one time zone row as a flat set of integers: three periods for each weekday from Sunday to
 * Saturday, then three for each of three holiday types, each period one packed number. Nothing
 * here checks or converts the values, so the packing rule is kept by whoever fills the fields.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's time zone table: three periods a day (start and end packed in one number).
    /// </summary>
    public class ObjTimeZone
    {
        /// <summary>
        /// The id is text, while every period field is an int.
        /// </summary>
        public string TimezoneId { get; set; }
        public int SunTime1 { get; set; }
        public int SunTime2 { get; set; }
        public int SunTime3 { get; set; }
        public int MonTime1 { get; set; }
        public int MonTime2 { get; set; }
        public int MonTime3 { get; set; }
        public int TueTime1 { get; set; }
        public int TueTime2 { get; set; }
        public int TueTime3 { get; set; }
        public int WedTime1 { get; set; }
        public int WedTime2 { get; set; }
        public int WedTime3 { get; set; }
        public int ThuTime1 { get; set; }
        public int ThuTime2 { get; set; }
        public int ThuTime3 { get; set; }
        public int FriTime1 { get; set; }
        public int FriTime2 { get; set; }
        public int FriTime3 { get; set; }
        public int SatTime1 { get; set; }
        public int SatTime2 { get; set; }
        public int SatTime3 { get; set; }
        /// <summary>
        /// Hol1 to Hol3 repeat the same three-period pattern for holiday types instead of weekdays.
        /// </summary>
        public int Hol1Time1 { get; set; }
        public int Hol1Time2 { get; set; }
        public int Hol1Time3 { get; set; }
        public int Hol2Time1 { get; set; }
        public int Hol2Time2 { get; set; }
        public int Hol2Time3 { get; set; }
        public int Hol3Time1 { get; set; }
        public int Hol3Time2 { get; set; }
        public int Hol3Time3 { get; set; }
    }
}

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's first-card table: the user whose card opens a door for a time zone.
    /// </summary>
    public class ObjFirstCard
    {
        public string Pin { get; set; }
        public int DoorID { get; set; }
        public int TimezoneID { get; set; }
    }
}

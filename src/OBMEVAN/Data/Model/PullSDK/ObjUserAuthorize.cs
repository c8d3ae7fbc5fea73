namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's door authorisation table: a user's time zone on a door.
    /// </summary>
    public class ObjUserAuthorize
    {
        public string Pin { get; set; }
        public int AuthorizeTimezoneId { get; set; }
        public int AuthorizeDoorId { get; set; }
    }
}

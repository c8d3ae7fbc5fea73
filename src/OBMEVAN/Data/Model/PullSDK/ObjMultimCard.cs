namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's multi-card table: the groups whose cards together open a door.
    /// </summary>
    public class ObjMultimCard
    {
        public string Index { get; set; }
        public string DoorId { get; set; }
        public string Group1 { get; set; }
        public string Group2 { get; set; }
        public string Group3 { get; set; }
        public string Group4 { get; set; }
        public string Group5 { get; set; }
    }
}

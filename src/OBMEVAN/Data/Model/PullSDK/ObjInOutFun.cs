namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// One row of a controller's linkage table: an event on an input drives an output for a time.
    /// </summary>
    public class ObjInOutFun
    {
        public string Index { get; set; }
        public EventType EventType { get; set; }
        public InAddrType InAddr { get; set; }
        public OutType OutType { get; set; }
        public OutAddrType OutAddr { get; set; }
        public int OutTime { get; set; }
        public string Reserved { get; set; }
    }
}

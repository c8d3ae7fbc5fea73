namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A device found by a search on the network.
    /// </summary>
    public class ObjMachine
    {
        public string IP { get; set; }
        public string MAC { get; set; }
        public string SN { get; set; }
        public string Device { get; set; }
        public int Port { get; set; }
        public string Protype { get; set; }
        public string Ver { get; set; }
        public string GATEIPAddress { get; set; }
        public string NetMask { get; set; }
        public string MachineType { get; set; }
    }
}

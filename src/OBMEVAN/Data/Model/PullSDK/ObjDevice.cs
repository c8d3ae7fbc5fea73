namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A device as the command builders see it (Machines.ToDeviceModel).
    /// </summary>
    public class ObjDevice
    {
        public int IsExtend { get; set; }
        public int door_count { get; set; }
        public int device_type { get; set; }
        public int DeviceType { get; set; }
        public SDKType DevSDKType { get; set; }
    }
}

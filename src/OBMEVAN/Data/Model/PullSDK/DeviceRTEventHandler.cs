namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A real-time event of a device.
    /// </summary>
    public delegate void DeviceRTEventHandler(Machines sender, ObjRTLogInfo RTLog);
}

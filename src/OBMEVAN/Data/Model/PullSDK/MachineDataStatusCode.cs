namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The counts a standalone terminal reports (GetDeviceStatus).
    /// </summary>
    public enum MachineDataStatusCode
    {
        UserCount,
        TemplateCount,
        FaceCount,
        UserCapacity,
        FpCapacity
    }
}

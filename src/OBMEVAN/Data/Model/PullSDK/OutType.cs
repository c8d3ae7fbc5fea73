namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// What a linkage drives.
    /// </summary>
    public enum OutType
    {
        DoorLock = 0,
        Auxiliary = 1
    }
}

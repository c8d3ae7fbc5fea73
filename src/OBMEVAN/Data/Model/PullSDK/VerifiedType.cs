namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// How a user was verified; a device with an extended user format reports 0..20.
    /// </summary>
    public enum VerifiedType
    {
        No = 0,
        FP = 1,
        Card = 2,
        Password = 3,
        Unkonw = 255
    }
}

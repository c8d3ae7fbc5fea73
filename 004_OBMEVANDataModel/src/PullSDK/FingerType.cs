namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The finger of a fingerprint on a device (0..9, Template.FINGERID &amp; 0x0F).
    /// </summary>
    public enum FingerType
    {
    }
}

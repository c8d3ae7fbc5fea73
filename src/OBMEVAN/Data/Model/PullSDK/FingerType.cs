namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The finger of a fingerprint on a device (0..9, Template.FINGERID &amp; 0x0F). Above ldms1, the
    /// highest number the four finger bits hold, a row of the fingerprint table holds a face (16 + n).
    /// </summary>
    public enum FingerType
    {
        ldms1 = 15
    }
}

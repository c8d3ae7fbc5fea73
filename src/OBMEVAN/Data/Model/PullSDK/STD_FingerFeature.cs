namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A standalone terminal reports the quality score of a finger it captured.
    /// </summary>
    public delegate void STD_FingerFeature(int Score);
}

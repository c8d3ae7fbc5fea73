namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// Whether a holiday repeats every year.
    /// </summary>
    public enum LoopType
    {
        Loop = 1,
        NoLoop = 2
    }
}

namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The input point of a linkage (0: any).
    /// </summary>
    public enum InAddrType
    {
        Any = 0,
        Input1 = 1,
        Input2 = 2,
        Input3 = 3,
        Input4 = 4
    }
}

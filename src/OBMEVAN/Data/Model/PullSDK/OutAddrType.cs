namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The output point of a linkage.
    /// </summary>
    public enum OutAddrType
    {
        Output1 = 1,
        Output2 = 2,
        Output3 = 3,
        Output4 = 4
    }
}

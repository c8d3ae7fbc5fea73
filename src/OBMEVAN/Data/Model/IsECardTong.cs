namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Whether the program runs with the card system (AccCommon.IsECardTong).
    /// </summary>
    public enum IsECardTong
    {
        Yes = 1
    }
}

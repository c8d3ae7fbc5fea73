namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Device tables named by the code.
    /// </summary>
    public enum Tables
    {
        templatev9
    }
}

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// The edition of the software (AccCommon.CodeVersion); some device commands differ by edition.
    /// </summary>
    public enum CodeVersionType
    {
        Main,
        Normal,
        Special,
        JapanAF,
        CoreNet6_0
    }
}

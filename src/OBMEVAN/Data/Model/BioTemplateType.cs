namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// The kind of biometric template that a transfer handles. Fvfp and Fvface are the BioType codes
    /// stored in BioTemplate (1 fingerprint, 2 face); v9 and v10 name the fingerprint algorithm.
    /// </summary>
    public enum BioTemplateType
    {
        Fvfp = 1,
        Fvface = 2,
        ex_BT_Face = 2,
        v9 = 9,
        v10 = 10
    }
}

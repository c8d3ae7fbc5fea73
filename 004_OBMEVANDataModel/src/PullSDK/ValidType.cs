namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The validity of a fingerprint on a device, the same codes as Template.Flag (3: duress finger).
    /// </summary>
    public enum ValidType
    {
        Normal = 1,
        CohesionDecoys = 3
    }
}

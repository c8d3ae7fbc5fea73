namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The validity of a fingerprint on a device, the same codes as Template.Flag (3: duress finger).
    /// </summary>
    public enum ValidType
    {
        Normal = 1,
        CohesionDecoys = 3,
        /// <summary>
        /// Not a device code: marks a face read from the fingerprint table (FingerID above ldms1).
        /// </summary>
        FaceData = 16
    }
}

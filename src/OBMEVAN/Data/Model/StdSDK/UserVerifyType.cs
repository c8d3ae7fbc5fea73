namespace OBMEVAN.Data.Model.StdSDK
{
    /// <summary>
    /// The verify mode of one user on a standalone terminal.
    /// </summary>
    public class UserVerifyType
    {
        public string Pin { get; set; }
        public int VerifyStyle { get; set; }
    }
}

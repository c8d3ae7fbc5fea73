namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A standalone terminal reports the end of a fingerprint enrolment (ActionResult 0: enrolled).
    /// </summary>
    public delegate void STD_OnEnrollFinger(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength);
}

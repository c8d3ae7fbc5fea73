/*
 * Handler for the OnEnrollFinger event, receiving enroll number, finger index, action result and
 * template length as integers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnEnrollFingerEventHandler")]
    public delegate void _IZKEMEvents_OnEnrollFingerEventHandler([In] int EnrollNumber, [In] int FingerIndex, [In] int ActionResult, [In] int TemplateLength);
}

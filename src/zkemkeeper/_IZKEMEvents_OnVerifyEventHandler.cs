/*
 * Handler for the OnVerify event, receiving the UserID as a single integer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnVerifyEventHandler")]
    public delegate void _IZKEMEvents_OnVerifyEventHandler([In] int UserID);
}

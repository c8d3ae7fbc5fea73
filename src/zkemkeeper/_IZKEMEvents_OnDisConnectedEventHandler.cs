/*
 * Parameterless handler for the OnDisConnected event; TypeIdentifier ties it to the same-named COM
 * type.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnDisConnectedEventHandler")]
    public delegate void _IZKEMEvents_OnDisConnectedEventHandler();
}

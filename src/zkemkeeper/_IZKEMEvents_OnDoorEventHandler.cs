/*
 * Handler for the OnDoor event, receiving one integer EventType from the COM event source.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnDoorEventHandler")]
    public delegate void _IZKEMEvents_OnDoorEventHandler([In] int EventType);
}

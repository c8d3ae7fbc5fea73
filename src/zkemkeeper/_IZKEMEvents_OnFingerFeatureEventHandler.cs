/*
 * Handler for the OnFingerFeature event, receiving a single integer Score from the device.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnFingerFeatureEventHandler")]
    public delegate void _IZKEMEvents_OnFingerFeatureEventHandler([In] int Score);
}

/*
 * Handler signature for the zkemkeeper OnAlarm COM event, taking integer AlarmType, EnrollNumber
 * and Verified.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnAlarmEventHandler")]
    public delegate void _IZKEMEvents_OnAlarmEventHandler([In] int AlarmType, [In] int EnrollNumber, [In] int Verified);
}

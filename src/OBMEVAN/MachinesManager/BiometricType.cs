/*
 * Lists biometric verification kinds: Simple is 0, then FingerPrint 1 through PalmVein 8.
 */
namespace OBMEVAN.MachinesManager
{
    public enum BiometricType
    {
        Simple=0,
        FingerPrint,
        Face,
        Voice,
        Iris,
        Retina,
        PalmPrint,
        FingerVein,
        PalmVein

    }
}

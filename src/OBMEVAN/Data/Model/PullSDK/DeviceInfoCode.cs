/*
 * The enum gives no explicit values, so the codes run from 0 to 16 in declaration order, for
 * example MachineNumber 0 and WgPulseInterval 16. Inserting or reordering a member renumbers every
 * member after it.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The settings of a standalone terminal (Get/SetDeviceInfo).
    /// </summary>
    public enum DeviceInfoCode
    {
        MachineNumber,
        LockDrivTime,
        IdleType,
        IdleTime,
        DateFormat,
        VoiceTipsOn,
        RS232BaudRate,
        RS232On,
        RS485On,
        NetworkOn,
        Only1_1Mode,
        OnlyCheckCard,
        MifireMustRegistered,
        WgFailID,
        WgAreaCode,
        WgPulseWidth,
        WgPulseInterval
    }
}

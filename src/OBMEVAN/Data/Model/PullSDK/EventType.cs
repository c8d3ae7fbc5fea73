namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The events a device records in its event log and real-time log, by code.
    /// </summary>
    public enum EventType
    {
        Normal_Punch_Open_Door = 0,
        NormalFingerPrintOpen = 1,
        ValidAtt = 2,
        InvalidAtt = 3,
        HIDNum = 4,
        OpenDoor = 5,
        DoorException = 6,
        OpenIllegally = 7,
        RemoteOpen = 8,
        CloseDoor = 9,
        Door_force_unlock = 10,
        DurressOpen = 11,
        DurressTcpip = 12,
        Alarm = 13,
        ThreatAlarm = 14,
        DeviceLink = 15,
        DeviceUnlink = 16,
        Unknown = 255
    }
}

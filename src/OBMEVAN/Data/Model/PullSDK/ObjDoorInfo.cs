/*
 * The settings of one door. The door is fixed by the DoorType given to the only constructor, and
 * every other setting starts at 0 or null.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// The parameters of one door of a device.
    /// </summary>
    public class ObjDoorInfo
    {
        /// <summary>
        /// The only constructor, so no instance can be created without a door. The type has no
        /// parameterless constructor, which serializers that require one, such as XmlSerializer,
        /// need.
        /// </summary>
        public ObjDoorInfo(DoorType doorType)
        {
            // Without this assignment DoorType would be 0, which is not a member of DoorType,
            // whose members run from 1 to 4.
            DoorType = doorType;
        }

        public DoorType DoorType { get; set; }
        /// <summary>
        /// The two passwords are strings, while every other door setting is an int.
        /// </summary>
        public string DoorForcePassWord { get; set; }
        public string DoorSupperPassWord { get; set; }
        public int DoorCancelKeepOpenDay { get; set; }
        public int DoorCloseAndLock { get; set; }
        public int DoorDelayOpenTime { get; set; }
        public int DoorDetectortime { get; set; }
        public int DoorDrivertime { get; set; }
        public int DoorFirstCardOpenDoor { get; set; }
        public int DoorIntertime { get; set; }
        public int DoorKeepOpenTimeZone { get; set; }
        public int DoorMultiCardInterTime { get; set; }
        public int DoorMultiCardOpenDoor { get; set; }
        public int DoorReaderIOState { get; set; }
        public int DoorSensorTimeout { get; set; }
        public int DoorSensorType { get; set; }
        public int DoorValidTZ { get; set; }
        public int DoorVerifyType { get; set; }
        public int ManualCtlMode { get; set; }
        public int ERRTimes { get; set; }
        public int SRBOn { get; set; }
    }
}

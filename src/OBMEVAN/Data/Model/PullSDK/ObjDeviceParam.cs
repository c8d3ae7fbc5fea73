/*
 * A property bag with no logic. Each property starts at 0, null or false until something sets it.
 * Many names match members of Machines, sometimes with different case or type, such as AcFun
 * against ACFun and RS232BaudRate as a string against the int Baudrate. Any copy between the two
 * classes therefore has to be written out member by member.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A device's parameters; the properties carry the device's parameter names.
    /// </summary>
    public class ObjDeviceParam
    {
        public int AcFun { get; set; }
        public string BiometricType { get; set; }
        public string BiometricVersion { get; set; }
        public string BiometricMaxCount { get; set; }
        public string BiometricUsedCount { get; set; }
        public int CardFun { get; set; }
        public string CompatOldFirmware { get; set; }
        /// <summary>
        /// Together with IPAddress, GATEIPAddress and NetMask, this matches the four strings of the
        /// string overload of SetCommunication.
        /// </summary>
        public string ComPwd { get; set; }
        public int DateFormat { get; set; }
        public string DeviceName { get; set; }
        public int FaceCount { get; set; }
        public int FaceFunOn { get; set; }
        public string FingerFunOn { get; set; }
        public string FirmVer { get; set; }
        public int FreeTime { get; set; }
        public int FreeType { get; set; }
        public int FvFunOn { get; set; }
        public string GATEIPAddress { get; set; }
        public string IPAddress { get; set; }
        public int IsExtend { get; set; }
        /// <summary>
        /// The only bool property in the class; every other flag is an int or a string.
        /// </summary>
        public bool IsTFTMachine { get; set; }
        public int KeyPadBeep { get; set; }
        public int MachineNumber { get; set; }
        public string MachineType { get; set; }
        public int MaxExtLockCount { get; set; }
        public int MaxUserCount { get; set; }
        public int MaxUserFingerCount { get; set; }
        public int Mifire { get; set; }
        public int MifireId { get; set; }
        public int MifireMustRegistered { get; set; }
        public string NetMask { get; set; }
        public int NetOn { get; set; }
        public int NoDisplayFun { get; set; }
        public int Only1_1Mode { get; set; }
        public int OnlyCheckCard { get; set; }
        /// <summary>
        /// A single free-form string, kept apart from the typed properties.
        /// </summary>
        public string Parameters { get; set; }
        public int PinWidth { get; set; }
        public string Platform { get; set; }
        public int RFCardOn { get; set; }
        /// <summary>
        /// A string, while Machines.Baudrate and the argument of SetBaudrate are ints.
        /// </summary>
        public string RS232BaudRate { get; set; }
        public int RS232On { get; set; }
        public int RS485On { get; set; }
        /// <summary>
        /// Machines stores a serial number under the name sn.
        /// </summary>
        public string SerialNumber { get; set; }
        public int TOMenu { get; set; }
        public int TemplateCount { get; set; }
        public int UILanguage { get; set; }
        public int UserCount { get; set; }
        public int UserExtFmt { get; set; }
        public int VOLUME { get; set; }
        public int VRYVH { get; set; }
        public int VoiceTipsOn { get; set; }
        public int WIFI { get; set; }
        public int WIFIDHCP { get; set; }
        public int WIFIOn { get; set; }
        public string WirelessAddr { get; set; }
        public string WirelessGateWay { get; set; }
        public string WirelessKey { get; set; }
        public string WirelessMask { get; set; }
        public string WirelessSSID { get; set; }
        /// <summary>
        /// A string, unlike the int FpVersion in Machines.
        /// </summary>
        public string ZKFPVersion { get; set; }
    }
}

/*
 * One controller's Wi-Fi settings. All of them are strings except the int WirelessDHCP.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// A controller's Wi-Fi settings.
    /// </summary>
    public class ObjDeviceWifi
    {
        public string MAC { get; set; }
        public string WirelessSSID { get; set; }
        public string WirelessKey { get; set; }
        public string WirelessAddr { get; set; }
        public string WirelessMask { get; set; }
        public string WirelessGateWay { get; set; }
        /// <summary>
        /// An int, as are WIFIDHCP and WIFIOn in Machines.
        /// </summary>
        public int WirelessDHCP { get; set; }
    }
}

using System.Collections.Generic;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// The real-time events of a device.
    /// </summary>
    public interface IDeviceRTServer
    {
        event DeviceRTEventHandler RTEvent;

        List<ObjRTLogInfo> GetRTLogs(ref int errorNo);
    }
}

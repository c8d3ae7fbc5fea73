using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// A device server: one connection to one device (DevServer for the door controllers,
    /// STDDevServer for the standalone terminals). Results: 0 or more on success, negative error
    /// codes otherwise.
    /// </summary>
    public interface IDeviceServer : IDeviceRTServer
    {
        bool InitDevice(Machines dev);

        Machines DevInfo { get; }

        bool IsConnected { get; }

        int Connect(int timeout = 3000);

        int Disconnect();

        int OpenDoor(DoorType doorType, int time);

        int CloseDoor(DoorType doorType);

        int NormalOpenDoor(DoorType doorType, bool state);

        int SetDeviceParam(string itemValues);

        int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues);

        int SetDeviceData(string tableName, string data, string options);

        int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options);

        int GetDeviceDataCount(string tableName, string filter, string options);

        int DeleteDeviceData(string tableName, string filter, string options);

        int GetRTLog(ref byte buffer, int bufferSize);

        int ModifyIPAddress(string commType, string address, string buffer);
    }
}

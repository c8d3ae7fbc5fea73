/*
 * Wraps one plcommpro.dll session behind IDeviceServer. InitDevice stores the Machines record and
 * closes any open session. Connect builds the library's connection string from that record and
 * keeps the handle in h. Every device call checks the handle first and returns ErrNotInitialized
 * without it. GetRTLogs reads the real-time buffer through GetRTLog, parses each text line into an
 * ObjRTLogInfo and raises RTEvent per line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// The device server of the door controllers: one connection, through plcommpro.dll (DevComm),
    /// to the controller that InitDevice names. Calls made before Connect return ErrNotInitialized.
    /// </summary>
    public class DevServer : IDeviceServer
    {
        private IntPtr h = IntPtr.Zero;

        private Machines m_dev = null;

        /// <summary>
        /// Stands in for a library result when there is no device or no handle. It is negative, so
        /// callers that treat negative values as failure see it as one.
        /// </summary>
        private int ErrNotInitialized = -999;

        /// <summary>
        /// ControlDevice operations: drive an output (door, address type, seconds; 0 closes), and
        /// switch a door's normal-open state.
        /// </summary>
        private const int OutputOperation = 1, NormalOpenOperation = 4, DoorOutput = 1;

        #region IDeviceServer 成员
        public bool InitDevice(Machines dev)
        {
            if (dev == null)
                return false;
            // Closes the session of the previous device, so h never belongs to a machine other
            // than m_dev.
            Disconnect();
            m_dev = dev;
            return true;
        }

        public Machines DevInfo
        {
            get { return m_dev; }
        }

        public bool IsConnected
        {
            get { return h != IntPtr.Zero; }
        }

        /// <summary>
        /// ConnectType 0 is RS485 (SerialPort, Baudrate, MachineNumber as the address), any other
        /// TCP/IP (IP, Port).
        /// </summary>
        public int Connect(int timeout = 3000)
        {
            if (m_dev == null)
                return ErrNotInitialized;
            // Any earlier handle is closed before a new one is opened, so calling Connect again
            // does not keep two sessions.
            Disconnect();
            // Example for RS485: SerialPort 3, Baudrate 38400, MachineNumber 1 and timeout 3000
            // give "protocol=RS485,port=COM3,baudrate=38400bps,deviceid=1,timeout=3000,passwd="
            // followed by CommPassword.
            string parameters = m_dev.ConnectType == 0
                ? string.Format("protocol=RS485,port=COM{0},baudrate={1}bps,deviceid={2},timeout={3},passwd={4}", m_dev.SerialPort, m_dev.Baudrate, m_dev.MachineNumber, timeout, m_dev.CommPassword)
                : string.Format("protocol=TCP,ipaddress={0},port={1},timeout={2},passwd={3}", m_dev.IP, m_dev.Port, timeout, m_dev.CommPassword);
            h = DevComm.Connect(parameters);
            // Returns 0 on success. On failure it returns the library's last error, read right
            // after the failed Connect, before another call can replace it.
            return h != IntPtr.Zero ? 0 : DevComm.PullLastError();
        }

        public int Disconnect()
        {
            if (h != IntPtr.Zero)
                DevComm.Disconnect(h);
            // Cleared even when already zero, so later calls fail with ErrNotInitialized instead
            // of using a closed handle.
            h = IntPtr.Zero;
            return 0;
        }

        public int OpenDoor(DoorType doorType, int time)
        {
            // The numeric value of doorType is the door address and time is in seconds. CloseDoor
            // relies on time 0 closing the output.
            return IsConnected ? DevComm.ControlDevice(h, OutputOperation, (int)doorType, DoorOutput, time, 0, "") : ErrNotInitialized;
        }

        public int CloseDoor(DoorType doorType)
        {
            return OpenDoor(doorType, 0);
        }

        public int NormalOpenDoor(DoorType doorType, bool state)
        {
            return IsConnected ? DevComm.ControlDevice(h, NormalOpenOperation, (int)doorType, state ? 1 : 0, 0, 0, "") : ErrNotInitialized;
        }

        public int SetDeviceParam(string itemValues)
        {
            return IsConnected ? DevComm.SetDeviceParam(h, itemValues) : ErrNotInitialized;
        }

        /// <summary>
        /// buffer is the first byte of the caller's array and bufferSize its length; the library
        /// writes its text there.
        /// </summary>
        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues)
        {
            return IsConnected ? DevComm.GetDeviceParam(h, ref buffer, bufferSize, itemValues) : ErrNotInitialized;
        }

        public int SetDeviceData(string tableName, string data, string options)
        {
            return IsConnected ? DevComm.SetDeviceData(h, tableName, data, options) : ErrNotInitialized;
        }

        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options)
        {
            return IsConnected ? DevComm.GetDeviceData(h, ref buffer, bufferSize, tableName, fileName, filter, options) : ErrNotInitialized;
        }

        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            return IsConnected ? DevComm.GetDeviceDataCount(h, tableName, filter, options) : ErrNotInitialized;
        }

        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            return IsConnected ? DevComm.DeleteDeviceData(h, tableName, filter, options) : ErrNotInitialized;
        }

        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            return IsConnected ? DevComm.GetRTLog(h, ref buffer, bufferSize) : ErrNotInitialized;
        }

        /// <summary>
        /// Needs no connection: the address is the device's, or a broadcast with the device's MAC
        /// in buffer.
        /// </summary>
        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return DevComm.ModifyIPAddress(commType, address, buffer);
        }
        #endregion

        #region IDeviceRTServer 成员
        public event DeviceRTEventHandler RTEvent;

        /// <summary>
        /// Reads the events the controller has gathered since the last read, one
        /// "time,pin,card,door,event,in/out,verify" line each, and raises RTEvent for each.
        /// </summary>
        public List<ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            // 256 KB for one read. The library is told the full length, so it writes no further
            // than that.
            byte[] buffer = new byte[256 * 1024];
            errorNo = GetRTLog(ref buffer[0], buffer.Length);
            // A negative code gives null, not an empty list, and errorNo carries the code. Without
            // a connection the code is ErrNotInitialized.
            if (errorNo < 0)
                return null;
            List<ObjRTLogInfo> logs = new List<ObjRTLogInfo>();
            // DataConvert.GetDataBuffer trims the array to its filled part before the bytes are
            // decoded with Encoding.Default.
            string text = Encoding.Default.GetString(DataConvert.GetDataBuffer(buffer));
            foreach (string line in text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = line.Split(',');
                // Lines with fewer than seven comma-separated fields are skipped, and fields after
                // the seventh are ignored.
                if (f.Length < 7)
                    continue;
                ObjRTLogInfo log = new ObjRTLogInfo();
                // DateTime.Parse and int.Parse throw on a malformed field. That ends the whole
                // read with an exception rather than skipping the line.
                log.Date = DateTime.Parse(f[0]);
                log.Pin = f[1];
                log.CardNo = f[2];
                log.DoorID = f[3];
                log.EType = (EventType)int.Parse(f[4]);
                log.InOutStatus = f[5];
                log.VerifyType = f[6];
                // Device id and IP come from the Machines record, not from the log line.
                log.DevID = m_dev.ID;
                log.IP = m_dev.IP;
                logs.Add(log);
                // Raised per line during the loop, with m_dev as sender, before the list is
                // returned.
                if (RTEvent != null)
                    RTEvent(m_dev, log);
            }
            return logs;
        }
        #endregion
    }
}

/*
 * Declares the exports of plcommpro.dll as static extern methods, which DevServer calls one for
 * one. Nothing is held here: the handle returned by Connect must be kept by the caller, passed to
 * each later call and released with Disconnect.
 */
using System;
using System.Runtime.InteropServices;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// The door controllers' communication library, plcommpro.dll. Every call but Connect,
    /// ModifyIPAddress and PullLastError takes the handle that Connect returns; strings go as ANSI
    /// text, buffers as their first byte. Results: 0 or more on success, negative error codes.
    /// </summary>
    public class DevComm
    {
        /// <summary>
        /// Takes one comma-separated key=value string, as DevServer builds it. DevServer treats
        /// IntPtr.Zero as a failed connection and reads PullLastError right after it.
        /// </summary>
        [DllImport("plcommpro.dll", EntryPoint = "Connect")]
        public static extern IntPtr Connect(string Parameters);

        [DllImport("plcommpro.dll", EntryPoint = "Disconnect")]
        public static extern void Disconnect(IntPtr h);

        [DllImport("plcommpro.dll", EntryPoint = "PullLastError")]
        public static extern int PullLastError();

        [DllImport("plcommpro.dll", EntryPoint = "SetDeviceParam")]
        public static extern int SetDeviceParam(IntPtr h, string ItemValues);

        /// <summary>
        /// The library writes text from the address of the element passed by ref. BufferSize tells
        /// it how far it may go, so BufferSize must not exceed the bytes left in the array from
        /// that element on.
        /// </summary>
        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceParam")]
        public static extern int GetDeviceParam(IntPtr h, ref byte Buffer, int BufferSize, string Items);

        [DllImport("plcommpro.dll", EntryPoint = "ControlDevice")]
        public static extern int ControlDevice(IntPtr h, int OperationID, int Param1, int Param2, int Param3, int Param4, string Options);

        [DllImport("plcommpro.dll", EntryPoint = "SetDeviceData")]
        public static extern int SetDeviceData(IntPtr h, string TableName, string Data, string Options);

        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceData")]
        public static extern int GetDeviceData(IntPtr h, ref byte Buffer, int BufferSize, string TableName, string FieldNames, string Filter, string Options);

        [DllImport("plcommpro.dll", EntryPoint = "GetDeviceDataCount")]
        public static extern int GetDeviceDataCount(IntPtr h, string TableName, string Filter, string Options);

        [DllImport("plcommpro.dll", EntryPoint = "DeleteDeviceData")]
        public static extern int DeleteDeviceData(IntPtr h, string TableName, string Data, string Options);

        [DllImport("plcommpro.dll", EntryPoint = "GetRTLog")]
        public static extern int GetRTLog(IntPtr h, ref byte Buffer, int BufferSize);

        [DllImport("plcommpro.dll", EntryPoint = "ModifyIPAddress")]
        public static extern int ModifyIPAddress(string CommType, string Address, string Buffer);
    }
}

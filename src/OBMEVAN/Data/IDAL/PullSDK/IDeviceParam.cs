/*
 * Declares how a device's base, Wi-Fi, debug, door and daylight-saving settings are read, and how
 * single parameters are written. Door settings are chosen with a DoorType. Most members return an
 * int status, and the getters take a model object as an argument instead of returning one.
 * GetParamsValues is the one raw path: parameter names go in as a string and the values come back
 * through an out string.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// The parameters of a controller and of its doors (DeviceParamDal).
    /// </summary>
    public interface IDeviceParam
    {
        int GetBaseParam(ObjDeviceParam model);
        int DeleteExtendInfo(List<ObjReaderProperty> model);
        int GetWifiInfo(ObjDeviceWifi model);
        int SetWifiInfo(ObjDeviceWifi model);
        void GetDebugInfo(ObjDeviceParam model);
        int SetMultimCard(DoorType dtype, bool isOpen);
        int SetFirstCard(DoorType dtype, bool isOpen);
        int GetDST(ObjDSTime dstime);
        int GetDoorInfoC2(ObjDoorInfo model);
        int GetDoorInfo(ObjDoorInfo model);
        int getVife(ObjDoorInfo model);
        int SetKeepOpenTimeZone(DoorType dtype, int TimeID);
        int SetValidTZ(DoorType dtype, int TimeID);
        int SetForcePassWord(DoorType dtype, string pwd);
        int SetSupperPassWord(DoorType dtype, string pwd);
        /// <summary>
        /// The only setter that takes the Machines record as well as the door.
        /// </summary>
        int SetDoorParam(ObjDoorInfo door, Machines dev);
        /// <summary>
        /// Takes the password, IP address, gateway and net mask as four strings. The overload below
        /// takes an ObjDeviceParam, which has properties with the same names (ComPwd, IPAddress,
        /// GATEIPAddress, NetMask).
        /// </summary>
        int SetCommunication(string comPwd, string iPAddress, string gATEIPAddress, string netMask);
        int SetCommunication(ObjDeviceParam param);
        int SetAntiPassback(int passbackType);
        int SetInterLock(int interLock);
        int SetDateTime(DateTime dt);
        int SetBackupTime(int hour);
        int SetWatchDog(bool isOpen);
        int SetDoor4ToDoor2(bool isOpen);
        int SetBaudrate(int newBaudrate);
        int SetPasswd(string passwd);
        int SetFPThreshold(int FPThreshold);
        /// <summary>
        /// Values is an out parameter, so it is always assigned before the method returns, even
        /// when the int status reports a failure.
        /// </summary>
        int GetParamsValues(string ParamNames, out string Values);
    }
}

/*
 * Adapts a single-door reader, reached through an STDDevComm object, to the IDeviceServer
 * interface. InitDevice creates that object and hooks its events. Many of the other methods check
 * that the object exists, forward one call, and pass the device's integer code back; when
 * InitDevice has not run they return ErrNotInitialized. Bulk readers such as STD_GetDeviceParam,
 * STD_GetDoorParam and STD_GetWiegandFmt walk a fixed list of option names and device-info codes
 * and copy the answers into model objects. The matching setters write the same items back in a
 * fixed order and stop at the first negative code. Monitoring runs from STD_StartMonitor to
 * STD_StopMonitor: comm events become ObjRTLogInfo records that pass through the private OnRTEvent
 * and, under one lock, out through RTEvent, while card swipes go straight to SwippingCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// One instance wraps at most one STDDevComm at a time, held in STD_Comm. Calling InitDevice
    /// again replaces it, so every later call, event subscription and device-model read goes to the
    /// newest comm object.
    /// </summary>
    public class STDDevServer : OBMEVAN.Data.IDAL.PullSDK.IDeviceServer
    {
        /// <summary>
        /// Set by STD_StartMonitor once event registration succeeds and cleared by STD_StopMonitor,
        /// both under lock(this). Each comm event handler reads it through IsMonitoring and drops
        /// its event while it is false.
        /// </summary>
        private bool _bolMonitoring = false;
        /// <summary>
        /// Created fresh when monitoring starts and set to null when it stops, so it lives only for
        /// one monitoring session.
        /// </summary>
        private List<OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo> lstRTLogs;

        #region IDeviceServer 成员
        /// <summary>
        /// 指出SDK是否初始化成功
        /// </summary>
        /// <param name="dev">设备信息，里面的ConnectionString是必须要有的</param>
        /// <returns>是否初始化成功，成功则返回true，否则返回false</returns>
        public bool InitDevice(OBMEVAN.Data.Model.Machines dev)
        {
            // A null device returns false and leaves the current comm object and its subscriptions
            // untouched.
            if (dev != null)
            {
                // The old comm object is disconnected and all seven handlers are detached before
                // it is replaced. Removing with a newly built delegate works because delegates
                // compare equal by target and method, so the old instance no longer calls into
                // this server.
                if (STD_Comm != null)
                {
                    STD_Comm.Disconnect();
                    STD_Comm.OnHIDNum -= new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);
                    STD_Comm.OnAlarm -= new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
                    STD_Comm.OnAttTransaction -= new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
                    STD_Comm.OnDoor -= new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
                    STD_Comm.OnVerify -= new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
                    STD_Comm.OnConnected -= new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
                    STD_Comm.OnDisconnected -= new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);
                }
                // The new comm object takes the device model. The same seven handlers are
                // attached, so card, alarm, attendance, door, verify and link events flow into the
                // STD_Comm_On handlers below. Handlers added earlier through FingerFeature or
                // OnEnrollFinger stay on the replaced instance and are not carried over.
                STD_Comm = new STDDevComm(dev);
                STD_Comm.OnHIDNum += new STDDevComm.HIDNumEventHandler(STD_Comm_OnHIDNum);
                STD_Comm.OnAlarm += new STDDevComm.AlarmEventHandler(STD_Comm_OnAlarm);
                STD_Comm.OnAttTransaction += new STDDevComm.AttTransactionEventHandler(STD_Comm_OnAttTransaction);
                STD_Comm.OnDoor += new STDDevComm.DoorEventHandler(STD_Comm_OnDoor);
                STD_Comm.OnVerify += new STDDevComm.VerifyEventHandler(STD_Comm_OnVerify);
                STD_Comm.OnConnected += new STDDevComm.ConnectedEventHandler(STD_Comm_OnConnected);
                STD_Comm.OnDisconnected += new STDDevComm.DisconnectedEventHandler(STD_Comm_OnDisconnected);

                // True only means the comm object exists; no connection is opened here, which
                // Connect does.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取设备信息，里面的ConnectionString是必须要有的
        /// </summary>
        public OBMEVAN.Data.Model.Machines DevInfo
        {
            get
            {
                // Reads through to the comm object's Device, so after UpdateDevInfo this returns
                // the new model; it is null before InitDevice.
                if (STD_Comm != null)
                {
                    return STD_Comm.Device;
                }
                return null;
            }
        }
        
        /// <summary>
        /// 设置设备信息，里面的ConnectionString是必须要有的
        /// </summary>
        public void UpdateDevInfo(OBMEVAN.Data.Model.Machines machine)
        {
            if (machine != null)
            {
                // STD_Comm must already exist here, so InitDevice has to run before UpdateDevInfo.
                // A null machine is ignored and the current model stays.
                STD_Comm.Device = machine;
            }
        }

        /// <summary>
        /// The single device connection this server wraps. It is replaced by InitDevice and read by
        /// nearly every method, including DevInfo and the event handlers.
        /// </summary>
        private STDDevComm STD_Comm = null;
        /// <summary>
        /// Code returned by the wrappers that check STD_Comm when InitDevice has not yet created
        /// it.
        /// </summary>
        private int ErrNotInitialized = -999;

        /// <summary>
        /// 判定设备是否已连接
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (STD_Comm != null)
                {
                    // Before InitDevice there is no comm object, so the answer is false rather
                    // than an exception.
                    return STD_Comm.IsConnected;
                }
                return false;
            }
        }

        /// <summary>
        /// 连接读卡器，该函数在实时监控之前调用
        /// </summary>
        /// <param name="timeout">连接超时时间参数，默认为3000，不需要使用，该读卡器不支持连接超时设置</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int Connect(int timeout = 3000)
        {
            if (STD_Comm != null)
            {
                // The comm object's own Connect takes no timeout, so the timeout argument has no
                // effect on this call; its code is returned unchanged.
                return STD_Comm.Connect();
            }
            return ErrNotInitialized;
        }

        /// <summary>
        /// 断开读卡器连接
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int Disconnect()
        {
            if (STD_Comm != null)
            {
                // The result of Disconnect is not read, so Correct comes back whenever a comm
                // object exists.
                STD_Comm.Disconnect();
                return (int)ST_ErrorCode.Correct;
            }
            return ErrNotInitialized;
        }

        /// <summary>
        /// 重启设备
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int RebootDevice()
        {
            if (STD_Comm != null)
            {
                // The reboot code from the device is passed through unchanged.
                return STD_Comm.RebootDevice();
            }
            return ErrNotInitialized;
        }

        /// <summary>
        /// 取消所有门的无声报警
        /// </summary>
        /// <param name="DoorId">门号,0所有门，1指1号门,以此类推</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int CancelAlarm(int DoorId = 0)
        {
            return 0;
        }

        /// <summary>
        /// 打开门锁（重载1）
        /// </summary>
        /// <param name="doorType">门类型，1是锁1，2是锁2，3是锁3，4是锁4</param>
        /// <param name="time">打开门锁的时间</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int OpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType, int time)
        {
            // The door type's numeric value goes in as DoorId and the time is handed to
            // STD_OpenDoor unchanged, where it may be rescaled for some platforms.
            return STD_OpenDoor((int)doorType, time);
        }
        /// <summary>
        /// 打开门锁（重载1）
        /// </summary>
        /// <param name="DoorId">门序号，1是门1，2是门2，3是门3，4是门4</param>
        /// <param name="DelaySeconds">打开门锁的时间</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_OpenDoor(int DoorId, int DelaySeconds)
        {
            int ret = (int)ST_ErrorCode.Correct, iErrNo = (int)ST_ErrorCode.Correct;
            int iDelaySeconds = DelaySeconds;//单位：毫秒 DelaySeconds-保持开锁的时间，必须大于0(单位都是毫秒)

            // Checked before DevInfo is read below, because DevInfo is STD_Comm.Device and would
            // otherwise be null.
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            //ZEM500和ZEM560设备特殊处理，设备锁驱动时间也按照毫秒片进行开锁
            if (DevInfo.platform != null && DevInfo.platform.Length > 5 && (DevInfo.platform.ToUpper().Contains("ZEM500") || DevInfo.platform.ToUpper().Contains("ZEM560")))
            {
                // Integer arithmetic, so remainders drop. Example: DelaySeconds 5 gives 5 * 100 /
                // 4 = 125, and 3 gives 300 / 4 = 75.
                iDelaySeconds = DelaySeconds * 100 / 4;//统一单位：100毫秒/4
            }

            ret = (int)ST_ErrorCode.Correct;
            // Unlock's code is returned as is; a negative value is a failure reported by the comm
            // layer.
            ret = STD_Comm.Unlock(iDelaySeconds);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 打开门锁（重载2）
        /// </summary>
        /// <param name="doorType">门类型，1是锁1，2是锁2，3是锁3，4是锁4</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int OpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType)
        {
            int ret = (int)ST_ErrorCode.Correct;
            int iDelaySeconds = 255;//InDelaySeconds:单位：毫秒 DelaySeconds-保持开锁的时间，必须大于0(单位都是毫秒)
            int iErrNo = (int)ST_ErrorCode.Correct;

            ret = (int)ST_ErrorCode.Correct;
            // Unlock receives the fixed hold time of 255 set above, and its code is returned
            // unchanged. STD_Comm is used directly, so InitDevice must have run first.
            ret = STD_Comm.Unlock(iDelaySeconds);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置设备参数
        /// </summary>
        /// <param name="options">设备名称，以逗号分隔</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SetDeviceParam(string itemValues)
        {
            return -13;
        }

        /// <summary>
        /// 获取设备参数
        /// </summary>
        /// <param name="buffer">输出参数数据</param>
        /// <param name="bufferSize">缓冲区大小</param>
        /// <param name="options">设备名称，以逗号分隔</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int GetDeviceParam(ref byte buffer, int bufferSize, string itemValues)
        {
            return -13;
        }

        /// <summary>
        /// 发送控制命令(开门、报警等)
        /// </summary>
        /// <param name="operationID">操作ID号：除以下两个操作ID之外的所有操作指令值：1－输出开始、2－输出，去除读写器占用、3－锁驱动器打开、4－锁驱动时间、5－警报开始、6－警报停止。</param>
        /// <param name="param1">参数1</param>
        /// <param name="param2">参数2</param>
        /// <param name="param3">参数3</param>
        /// <param name="param4">参数4</param>
        /// <param name="options">参数5</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int ControlDevice(int operationID, int param1, int param2, int param3, int param4, string options)
        {
            return -13;
        }
        /// <summary>
        /// 关闭门
        /// </summary>
        /// <param name="doorType">门或者烟感类型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int CloseDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType)
        {
            int ret = (int)ST_ErrorCode.Correct, iErrNo = (int)ST_ErrorCode.Correct;
            int iDelaySeconds = 0;//单位：毫秒 DelaySeconds-保持开锁的时间，必须大于0(单位都是毫秒)

            ret = (int)ST_ErrorCode.Correct;
            // Closing is done through Unlock with a hold time of 0. STD_Comm is used directly, so
            // InitDevice must have run first.
            ret = STD_Comm.Unlock(iDelaySeconds);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// 设置门为常开状态
        /// </summary>
        /// <param name="doorType">门或者烟感类型</param>
        /// <param name="state">True表示设置门为常开状态，false表示设置为不常开状态</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int NormalOpenDoor(OBMEVAN.Data.Model.PullSDK.DoorType doorType, bool state)
        {
            int ret = (int)ST_ErrorCode.Correct, iErrNo = (int)ST_ErrorCode.Correct;           

            ret = (int)ST_ErrorCode.Correct;
            // Both states go through Unlock with fixed values, not a separate mode call. STD_Comm
            // is used directly, so InitDevice must have run before this.
            if (state)
                ret = STD_Comm.Unlock(-100); //true,设置为下次验证开门后常开
            else
                ret = STD_Comm.Unlock(2);    //false，表示恢复常开模式为普通模式
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 把文本型数据写入设备
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="data">需要写入的文本型数据，请参考《通讯协议说明书》</param>
        /// <param name="options">是否返回已被覆盖的无效指纹的工号和FID</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SetDeviceData(string tableName, string data, string options)
        {
            return -13;
        }

        /// <summary>
        /// 把二进制格式数据写入设备(支持标准员工信息，生物模版，性别 生日 身份证号码,卡片号码,登记时 间,操作者)
        /// </summary>
        /// <param name="data">需要写入的数据，格式于GetDeviceData函数返回时一致</param>
        /// <param name="options">是否返回已被覆盖的无效指纹的工号和FID</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SetDeviceData(string data, out string perList)
        {
            // perList is set before the init check, so callers always get a non-null string, even
            // when ErrNotInitialized comes back.
            perList = string.Empty;
            if (STD_Comm != null)
            {
                return STD_Comm.SetDeviceData(data, out perList);
            }
            return ErrNotInitialized;
        }

        /// <summary>
        /// 从设备中下载数据
        /// </summary>
        /// <param name="buffer">输出参数数据</param>
        /// <param name="bufferSize">缓冲区大小</param>
        /// <param name="tableName">表名</param>
        /// <param name="fileName">文件名</param>
        /// <param name="filter">过滤条件，请参考通讯命令之DATA QUERY TABLE</param>
        /// <param name="options">其他参数，请参考《通讯协议说明书》</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int GetDeviceData(ref byte buffer, int bufferSize, string tableName, string fileName, string filter, string options)
        {
            return -13;
        }

        /// <summary>
        /// 从设备中获取数据的数量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="filter">过滤条件，请参考通讯命令之DATA QUERY TABLE</param>
        /// <param name="options">其他参数，请参考《通讯协议说明书》</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int GetDeviceDataCount(string tableName, string filter, string options)
        {
            return -13;
        }

        /// <summary>
        /// 从设备中删除指定数据样本
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="filter">过滤条件，如果参数"Filter"为空值，参考DATA DELETE</param>
        /// <param name="options">其他参数，请参考《通讯协议说明书》</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int DeleteDeviceData(string tableName, string filter, string options)
        {
            return -13;
        }

        /// <summary>
        /// 实时监控
        /// </summary>
        /// <param name="buffer">实时事件缓冲区</param>
        /// <param name="bufferSize">实时事件缓冲区长度</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int GetRTLog(ref byte buffer, int bufferSize)
        {
            return -13;
        }

        /// <summary>
        /// 搜索网络或串口中指定的读卡器
        /// </summary>
        /// <param name="commType">通讯方式(UDP、SERIAL、ALL)</param>
        /// <param name="address">通讯参数(IP地址或者串口号)</param>
        /// <param name="buffer">返回的设备字符串，TCPIP=值,Name=值,SN=值,Ver=值,Device=值,Port=值</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SearchDevice(string commType, string address, ref byte buffer)
        {
            return -13;
        }

        public List<OBMEVAN.Data.Model.PullSDK.ObjMachine> SearchDeviceEx(string commType, string address)
        {
            return null;
        }

        /// <summary>
        /// 修改设备的IP地址
        /// </summary>
        /// <param name="commType">通讯方式(UDP、SERIAL、ALL)</param>
        /// <param name="address">通讯参数(IP地址或者串口号)</param>
        /// <param name="buffer">设备的配置信息，包括以下字段,MAC,IP,NetMask,Gateway,DHCP,数据格式(MAC=Value,IP=Value,Netmask=Value,Gateway=Value,DHCP=Value),如果操作成功，将有Code字段返回</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int ModifyIPAddress(string commType, string address, string buffer)
        {
            return -13;
        }

        /// <summary>
        /// 写设备文件(GIF，BMP，WAV或ADF等文件)
        /// </summary>
        /// <param name="fileName">文件名(文件名请用大写)，带路径</param>
        /// <param name="buffer">输出参数数据</param>
        /// <param name="bufferSize">缓冲区大小</param>
        /// <param name="options">其他参数，保留(不需理会)</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SetDeviceFileData(string fileName, ref byte buffer, int bufferSize, string options)
        {
            return -13;
        }

        /// <summary>
        /// 读取设备文件(GIF，BMP，WAV或ADF等文件)
        /// </summary>
        /// <param name="buffer">输出参数数据</param>
        /// <param name="bufferSize">缓冲区长度</param>
        /// <param name="fileName">文件名(文件名请用大写)，带路径</param>
        /// <param name="options">其他参数，保留(不需理会)</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int GetDeviceFileData(ref byte buffer, ref int bufferSize, string fileName, string options)
        {
            return -13;
        }

        /// <summary>
        /// 禁用、启用出入辅助输入的功能
        /// </summary>
        /// <param name="auxiliaryID">-1表示外部铃声，-2表示内部铃声,1表示辅助输入点1状态置为UNKNOW,2表示辅助输入点2状态置为UNKNOW,3表示辅助输入点3状态置为UNKNOW,4表示辅助输入点4状态置为UNKNOW</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int CloseAuxiliary(int auxiliaryID)
        {
            return -13;
        }

        /// <summary>
        /// 获取设备参数
        /// </summary>
        /// <param name="OptionNames">设备名称，以逗号分隔</param>
        /// <param name="OptionValues">输出参数数据，以逗号分隔</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>SDK内部已做磁盘化的初始化配置，用户只需实现该方法即可</remarks>
        public int GetOptionValue(string OptionNames, out string OptionValues)
        {
            int ret = 0;
            OptionValues = "";
            ret = (int)ST_ErrorCode.Correct;
            string tmpValue;
            // Names are split on commas with empty entries dropped, so "A,,B" asks for A and B
            // only. A null OptionNames throws here, before the init check.
            string[] opts = OptionNames.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            System.Text.StringBuilder optsBuf = new System.Text.StringBuilder();

            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // Values are read one at a time in name order. The first negative code is returned at
            // once, and OptionValues is still the empty string, so a caller never receives a
            // partial list.
            foreach (string opt in opts)
            {
                ret = STD_Comm.GetSysOption(opt, out tmpValue);
                if (ret < (int)ST_ErrorCode.Correct)
                {
                    return ret;
                }
                // Each value is followed by a comma, and the last one is trimmed below. Example:
                // names "A,B" with values 1 and 2 build "1,2," and then "1,2".
                optsBuf.AppendFormat("{0},", tmpValue);
            }
            // At least one name must survive the split. With none, the buffer is empty and Remove
            // at index -1 throws ArgumentOutOfRangeException.
            optsBuf.Remove(optsBuf.Length - 1, 1);
            OptionValues = optsBuf.ToString();
            // ret is the code of the last read, which is not negative on this path.
            return ret;
        }

        /// <summary>
        /// 单参数系统设置
        /// </summary>
        /// <param name="optName">参数名</param>
        /// <param name="optValue">参数值</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetSysOption(string optName, string optValue)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The third argument is true here; STD_SetSubnetMask and STD_SetGateWay pass the same
            // position as EffectiveImmediately.
            ret = STD_Comm.SetSysOption(optName, optValue, true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 单参数系统获取
        /// </summary>
        /// <param name="optName">参数名</param>
        /// <param name="optValue">获取到的值</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetSysOption(string optName, out string optValue)
        {
            int ret = (int)ST_ErrorCode.Correct;
            // optValue starts as an empty string, so it is non-null even when ErrNotInitialized is
            // returned.
            optValue = "";
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.GetSysOption(optName, out optValue);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 读取设备参数
        /// </summary>
        /// <param name="Model">设备模型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetDeviceParam(OBMEVAN.Data.Model.Machines Model)
        {
            bool valueBool;
            int val;
            int ret = (int)ST_ErrorCode.Correct;
            string value = null;
            // All readings collect in this ObjDeviceParam first, and Model is written only at the
            // end. A failed read leaves its field at the constructor default, and that default is
            // what Model receives.
            OBMEVAN.Data.Model.PullSDK.ObjDeviceParam objDevciceParam = new OBMEVAN.Data.Model.PullSDK.ObjDeviceParam();

            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // isPrint is a static field initialised to false. These trace lines are written at
            // Error level only when it is set, and each shows the stored field, the raw value and
            // the code.
            if (isPrint) Log.LogHelper.Error("开始获取设备参数...");
            /**********************************************************设备信息，生物模板类型、版本、生物模板容量、已用量等*********************************************************/
            ret = STD_Comm.GetSysOption("BiometricType", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.BiometricType = value;
            }
            if (isPrint) Log.LogHelper.Error("生物模板：" + objDevciceParam.BiometricType + "|" + value + "|" + ret);

            ret = STD_Comm.GetSysOption("BiometricVersion", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.BiometricVersion = value;
            }
            if (isPrint) Log.LogHelper.Error("生物模板版本：" + objDevciceParam.BiometricVersion + "|" + value + "|" + ret);

            ret = STD_Comm.GetSysOption("BiometricMaxCount", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.BiometricMaxCount = value;
            }
            if (isPrint) Log.LogHelper.Error("生物模板最大值：" + objDevciceParam.BiometricMaxCount + "|" + value + "|" + ret);

            ret = STD_Comm.GetSysOption("BiometricUsedCount", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.BiometricUsedCount = value;
            }
            if (isPrint) Log.LogHelper.Error("生物模人员数量：" + objDevciceParam.BiometricUsedCount + "|" + value + "|" + ret);

            //是否为彩屏机表示
            objDevciceParam.PinWidth = STD_Comm.PinWidth;
            //添加逻辑处理只能验证媒质的机器——卡操作模式(0-卡验证模式，1-卡和密码验证分开，2-CombineVerifyType)
            objDevciceParam.UserExtFmt = STD_Comm.Device.UserExtFmt;
            if (isPrint) Log.LogHelper.Error("获取工号长度与验证模式完成：" + objDevciceParam.UserExtFmt + "|" + objDevciceParam.PinWidth +"|"+ ret);
            // The screen type comes back through an out bool and is stored only on success. It
            // later chooses between the FreeTime option and the IdleType and IdleTime pair.
            ret = STD_Comm.IsTFTMachine(out valueBool);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.IsTFTMachine = valueBool;
            }
            if (isPrint) Log.LogHelper.Error("是否为彩屏机：" + objDevciceParam.IsTFTMachine + "|" + value + "|" + ret);

            //机器的平台和设备名称
            ret = STD_Comm.GetSysOption("~Platform", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.Platform = value;
            }
            if (isPrint) Log.LogHelper.Error("获取平台：" + objDevciceParam.Platform + "|" + value + "|" + ret);
            ret = STD_Comm.GetSysOption("~DeviceName", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.DeviceName = value;
            }
            if (isPrint) Log.LogHelper.Error("获取设备名称：" + objDevciceParam.DeviceName + "|" + value + "|" + ret);

            //指纹模板容量
            ret = STD_Comm.GetDeviceStatus(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode.FpCapacity, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.MaxUserFingerCount = val;
            }
            if (isPrint) Log.LogHelper.Error("获取指纹容量：" + objDevciceParam.MaxUserFingerCount + "|" + value + "|" + ret);

            //指纹模板数
            ret = STD_Comm.GetDeviceStatus(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode.TemplateCount, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.TemplateCount = val;
            }
            if (isPrint) Log.LogHelper.Error("获取指纹数：" + objDevciceParam.TemplateCount + "|" + value + "|" + ret);

            //人脸模板数
            ret = STD_Comm.GetDeviceStatus(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode.FaceCount, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.FaceCount = val;
            }
            if (isPrint) Log.LogHelper.Error("获取人脸数：" + objDevciceParam.FaceCount + "|" + value + "|" + ret);

            //用户容量，此参数用于判定设备是否支持自动更换工号
            ret = STD_Comm.GetDeviceStatus(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode.UserCapacity, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.MaxUserCount = val;
            }
            if (isPrint) Log.LogHelper.Error("获取用户容量：" + objDevciceParam.MaxUserCount + "|" + value + "|" + ret);

            //用户数
            ret = STD_Comm.GetDeviceStatus(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode.UserCount, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.UserCount = val;
            }
            if (isPrint) Log.LogHelper.Error("获取用户数：" + objDevciceParam.UserCount + "|" + value + "|" + ret);
            
            //判定是否支持门禁
            ret = STD_Comm.GetDeviceACFun(out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.AcFun = val;
            }
            if (isPrint) Log.LogHelper.Error("获取机器是否具有门禁功能：" + objDevciceParam.AcFun + "|" + value + "|" + ret);
            //是否支持门禁LockFunOn，原来只支持Acfun=1或2，LockFunOn=20，且Master=1；现在Acfun=新7进制、LockFunOn=20且Master=1支持
            ret = STD_Comm.GetSysOption("~LockFunOn", out value);
            // A non-blank ~LockFunOn replaces the AcFun just read. Its text must be an integer,
            // because Convert.ToInt32 throws FormatException otherwise and the method would not
            // return.
            if (ret >= (int)ST_ErrorCode.Correct && !string.IsNullOrWhiteSpace(value))
            {
                objDevciceParam.AcFun = Convert.ToInt32(value);
            }
            if (isPrint) Log.LogHelper.Error("获取机器是否具有门禁功能：" + objDevciceParam.AcFun + "|" + value + "|" + ret);

            //固件版本
            ret = STD_Comm.GetFirmwareVersion(out value);
            // The firmware string from GetFirmwareVersion is only a fallback; a non-blank
            // BuildVersion read next overwrites it. STD_GetFirmwareVersion uses the same order of
            // preference.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.FirmVer = value;
            }
            if (isPrint) Log.LogHelper.Error("获取固件版本：" + objDevciceParam.FirmVer + "|" + value + "|" + ret);
            //固件版本(VersionNum)
            ret = STD_Comm.GetSysOption("BuildVersion", out value);
            if (ret >= (int)ST_ErrorCode.Correct && !string.IsNullOrWhiteSpace(value))
            {
                objDevciceParam.FirmVer = value;
            }
            if (isPrint) Log.LogHelper.Error("获取固件版本：" + objDevciceParam.FirmVer + "|" + value + "|" + ret);
            //序列化
            ret = STD_Comm.GetSerialNumber(out value);
            // The serial number becomes Model.sn at the end.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.SerialNumber = value;
            }
            if (isPrint) Log.LogHelper.Error("获取序列号：" + objDevciceParam.SerialNumber + "|" + value + "|" + ret);
            
            //开启了此开关之后才允许加载Mifire卡，第一次升级时使用。（通过<<Set Option CardFun=1>>来开启此开关）
            ret = STD_Comm.GetCardFun(out val);
            // CardFun drives two derived values at the end: IsOnlyRFMachine becomes 1 and
            // FpVersion is forced to 0 when CardFun is 1.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.CardFun = val;
            }
            if (isPrint) Log.LogHelper.Error("获取CardFun：" + objDevciceParam.CardFun + "|" + value + "|" + ret);
            //表示是否使用人脸识别算法
            ret = STD_Comm.GetSysOption("FaceFunOn", out value);
            // Numeric options go through int.TryParse. A read that succeeds but returns text that
            // is not a number keeps the default instead of throwing.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.FaceFunOn = val;
            }
            if (isPrint) Log.LogHelper.Error("获取FaceFunOn：" + objDevciceParam.FaceFunOn + "|" + value + "|" + ret);

            //表示是否使用指静脉算法
            ret = STD_Comm.GetSysOption("FvFunOn", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.FvFunOn = val;
            }
            if (isPrint) Log.LogHelper.Error("获取FvFunOn：" + objDevciceParam.FvFunOn + "|" + value + "|" + ret);
            //获取IP，子网掩码和网关
            ret = STD_Comm.GetDeviceIP(out value);
            // The IP address is stored as the device returned it, without the format check used
            // for mask and gateway below.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.IPAddress = value;
            }
            if (isPrint) Log.LogHelper.Error("获取IP：" + objDevciceParam.IPAddress + "|" + value + "|" + ret);

            ret = STD_Comm.GetSysOption("NetMask", out value);
            // Mask and gateway are kept only when they parse as an IP address. Anything else
            // leaves the field at its default, and Model gets that default.
            if (ret >= (int)ST_ErrorCode.Correct )
            {
                System.Net.IPAddress ip;
                if (System.Net.IPAddress.TryParse(value, out ip))
                {
                    objDevciceParam.NetMask = value;
                }
            }
            if (isPrint) Log.LogHelper.Error("获取子网掩码：" + objDevciceParam.NetMask + "|" + value + "|" + ret);

            ret = STD_Comm.GetSysOption("GATEIPAddress", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                System.Net.IPAddress ip;
                if (System.Net.IPAddress.TryParse(value, out ip))
                {
                    objDevciceParam.GATEIPAddress = value;
                }
            }
            if (isPrint) Log.LogHelper.Error("获取网关地址：" + objDevciceParam.GATEIPAddress + "|" + value + "|" + ret);

            //机器类型，是否为二代门禁机时会用到
            ret = STD_Comm.GetSysOption("MachineType", out value);
            // The machine type is kept as raw text.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.MachineType = value;
            }
            if (isPrint) Log.LogHelper.Error("获取机器类型：" + objDevciceParam.MachineType + "|" + value + "|" + ret);
            //获取指纹版本
            ret = STD_Comm.GetSysOption("~ZKFPVersion", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.ZKFPVersion = value;
            }
            if (isPrint) Log.LogHelper.Error("获取指纹版本：" + objDevciceParam.ZKFPVersion + "|" + value + "|" + ret);
            //设备号
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.MachineNumber, out val);
            // Device-info codes return integers directly, so these fields need no parsing.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.MachineNumber = val;
            }
            if (isPrint) Log.LogHelper.Error("获取机器号：" + objDevciceParam.MachineNumber + "|" + value + "|" + ret);
            //波特率
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.RS232BaudRate, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                // The device reports an index, mapped here to a rate string: 0 to 6 give 1200
                // through 57600, and any other index gives 115200. Example: index 3 gives "9600",
                // which later parses to Model.Baudrate 9600.
                switch (val)
                {
                    case 0:
                        objDevciceParam.RS232BaudRate = "1200";
                        break;
                    case 1:
                        objDevciceParam.RS232BaudRate = "2400";
                        break;
                    case 2:
                        objDevciceParam.RS232BaudRate = "4800";
                        break;
                    case 3:
                        objDevciceParam.RS232BaudRate = "9600";
                        break;
                    case 4:
                        objDevciceParam.RS232BaudRate = "19200";
                        break;
                    case 5:
                        objDevciceParam.RS232BaudRate = "38400";
                        break;
                    case 6:
                        objDevciceParam.RS232BaudRate = "57600";
                        break;
                    default:
                        objDevciceParam.RS232BaudRate = "115200";
                        break;
                }
            }
            //非彩屏在上面取到数据值，其实RS232BaudRate为空;
            objDevciceParam.RS232BaudRate = objDevciceParam.RS232BaudRate ?? "0";
            if (isPrint) Log.LogHelper.Error("获取波特率：" + objDevciceParam.RS232BaudRate + "|" + value + "|" + ret);
            //只用1:1比对
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.Only1_1Mode, out val);
            // Only1_1Mode, OnlyCheckCard and MifireMustRegistered are the same three device-info
            // codes STD_SetDeviceParam writes back.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.Only1_1Mode = val;
            }
            if (isPrint) Log.LogHelper.Error("只用1:1比对：" + objDevciceParam.Only1_1Mode + "|" + value + "|" + ret);
            //只验证卡
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.OnlyCheckCard, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.OnlyCheckCard = val;
            }
            if (isPrint) Log.LogHelper.Error("只验证号码卡：" + objDevciceParam.OnlyCheckCard + "|" + value + "|" + ret);
            //Mifire卡必须注册
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.MifireMustRegistered, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.MifireMustRegistered = val;
            }
            if (isPrint) Log.LogHelper.Error("Mifire卡必须注册：" + objDevciceParam.MifireMustRegistered + "|" + value + "|" + ret);
            //Mifire加密形式
            ret = STD_Comm.GetSysOption("~RFCardOn", out value);
            // The card options arrive as text and are stored only when they parse as integers.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.RFCardOn = val;
            }
            if (isPrint) Log.LogHelper.Error("RFCardOn：" + objDevciceParam.RFCardOn + "|" + value + "|" + ret);
            //Mifire加密形式

            ret = STD_Comm.GetSysOption("~MIFARE", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.Mifire = val;
            }
            if (isPrint) Log.LogHelper.Error("MIFARE：" + objDevciceParam.Mifire + "|" + value + "|" + ret);
            //卡类型

            ret = STD_Comm.GetSysOption("~MIFAREID", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.MifireId = val;
            }
            if (isPrint) Log.LogHelper.Error("MIFAREID：" + objDevciceParam.MifireId + "|" + value + "|" + ret);

            // Idle settings come from different places by screen type. Colour-screen units use the
            // FreeTime option, and FreeType stays at its default. Other units use the IdleType and
            // IdleTime codes. STD_SetDeviceParam writes them back by the same split.
            if (objDevciceParam.IsTFTMachine)
            {
                ret = STD_Comm.GetSysOption("FreeTime", out value);
                if (ret >= (int)ST_ErrorCode.Correct)
                {
                    if (int.TryParse(value, out val))
                        objDevciceParam.FreeTime = val;
                }
                if (isPrint) Log.LogHelper.Error("空闲设置：" + objDevciceParam.FreeTime + "|" + value + "|" + ret);
            }
            else
            {
                //空闲方式

                ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.IdleType, out val);
                if (ret >= (int)ST_ErrorCode.Correct)
                {
                    objDevciceParam.FreeType = val;
                }
                if (isPrint) Log.LogHelper.Error("空闲方式：" + objDevciceParam.FreeType + "|" + value + "|" + ret);
                //空闲时间

                ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.IdleTime, out val);
                if (ret >= (int)ST_ErrorCode.Correct)
                {
                    objDevciceParam.FreeTime = val;
                }
                if (isPrint) Log.LogHelper.Error("空闲时间：" + objDevciceParam.FreeTime + "|" + value + "|" + ret);
            }
            //日期格式

            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.DateFormat, out val);
            // The date format code is later narrowed to short for the model.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.DateFormat = val;
            }
            if (isPrint) Log.LogHelper.Error("日期格式：" + objDevciceParam.DateFormat + "|" + value + "|" + ret);
            //NoDisplayFun
            ret = STD_Comm.GetSysOption("NoDisplayFun", out value);
            // NoDisplayFun is read before the language, because it selects which option name holds
            // the language number.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.NoDisplayFun = val;
            }
            if (isPrint) Log.LogHelper.Error("NoDisplayFun：" + objDevciceParam.NoDisplayFun + "|" + value + "|" + ret);
            //语言编号

            value = objDevciceParam.NoDisplayFun == 1 ? "NewVoice" : "NewLng";

            // value first carries the option name and is then overwritten by the result:
            // NoDisplayFun 1 reads NewVoice, and anything else reads NewLng.
            ret = STD_Comm.GetSysOption(value, out value);

            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.UILanguage = val;
            }
            if (isPrint) Log.LogHelper.Error("语言：" + objDevciceParam.UILanguage + "|" + value + "|" + ret);
            //语音提示

            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.VoiceTipsOn, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.VoiceTipsOn = val;
            }
            if (isPrint) Log.LogHelper.Error("语音提示：" + objDevciceParam.VoiceTipsOn + "|" + value + "|" + ret);
            //验证语音

            ret = STD_Comm.GetSysOption("VRYVH", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.VRYVH = val;
            }
            if (isPrint) Log.LogHelper.Error("验证语音：" + objDevciceParam.VRYVH + "|" + value + "|" + ret);
            //键盘语音

            ret = STD_Comm.GetSysOption("KeyPadBeep", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.KeyPadBeep = val;
            }
            if (isPrint) Log.LogHelper.Error("键盘语音：" + objDevciceParam.KeyPadBeep + "|" + value + "|" + ret);
            //菜单超时时间

            ret = STD_Comm.GetSysOption("TOMenu", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.TOMenu = val;
            }
            if (isPrint) Log.LogHelper.Error("菜单超时时间：" + objDevciceParam.TOMenu + "|" + value + "|" + ret);
            //音量

            ret = STD_Comm.GetSysOption("VOLUME", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                    objDevciceParam.VOLUME = val;
            }
            if (isPrint) Log.LogHelper.Error("音量：" + objDevciceParam.VOLUME + "|" + value + "|" + ret);
            //网络功能启用

            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.NetworkOn, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.NetOn = val;
            }
            if (isPrint) Log.LogHelper.Error("网络功能是否启用：" + objDevciceParam.NetOn + "|" + value + "|" + ret);

            //RS232功能启用

            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.RS232On, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.RS232On = val;
            }
            if (isPrint) Log.LogHelper.Error("RS232功能是否启用：" + objDevciceParam.RS232On + "|" + value + "|" + ret);
            //RS485功能启用

            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.RS485On, out val);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.RS485On = val;
            }
            if (isPrint) Log.LogHelper.Error("RS485功能是否启用：" + objDevciceParam.RS485On + "|" + value + "|" + ret);

            //是否为固件新架构  OptionValue=1为旧架构，OptionValue=0为新架构	
            ret = STD_Comm.GetSysOption("CompatOldFirmware", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.CompatOldFirmware = value;
            }
            if (isPrint) Log.LogHelper.Error("是否为固件新架构：" + value + "|" + value + "|" + ret);

            /*******设备型号单独处理得到，特别针对CompatOldFirmware处理*******/
            //判断是否支持指纹：FingerFunOn=1表示支持，FingerFunOn=0表示不支持,不读取或读取失败为旧固件
            if (objDevciceParam.CompatOldFirmware == "0")
            {
                // FingerFunOn is read only when CompatOldFirmware is exactly "0". For "1", a
                // failed read or any other text, it stays at its default.
                ret = STD_Comm.GetSysOption("FingerFunOn", out value);
                if (ret >= (int)ST_ErrorCode.Correct)
                {
                    objDevciceParam.FingerFunOn = value;
                }
                if (isPrint) Log.LogHelper.Error("判断固件新架构的机器是否支持指纹：" + objDevciceParam.FingerFunOn + "|" + value + "|" + ret);
            }

            /****无线模块的相关选项****/
            //判断是否是带无线模块的机器
            ret = STD_Comm.GetSysOption("WIFI", out value);
            // val is reset to 0 before each wireless flag, so a failed read gives 0 rather than
            // the previous option's number. int.TryParse already writes 0 when parsing fails.
            val = 0;
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (!int.TryParse(value, out val))
                    val = 0;
            }
            objDevciceParam.WIFI = val;
            if (isPrint) Log.LogHelper.Error("WIFI：" + objDevciceParam.WIFI + "|" + value + "|" + ret);

            //判断无线模块是否开启了
            ret = STD_Comm.GetSysOption("WifiOn", out value);
            val = 0;
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (!int.TryParse(value, out val))
                    val = 0;
            }
            objDevciceParam.WIFIOn = val;
            if (isPrint) Log.LogHelper.Error("WifiOn：" + objDevciceParam.WIFIOn + "|" + value + "|" + ret);

            //是否开启DHCP
            ret = STD_Comm.GetSysOption("WirelessDHCP", out value);
            val = 0;
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (!int.TryParse(value, out val))
                    val = 0;
            }
            objDevciceParam.WIFIDHCP = val;
            if (isPrint) Log.LogHelper.Error("WirelessDHCP：" + objDevciceParam.WIFIDHCP + "|" + value + "|" + ret);

            //SSID
            ret = STD_Comm.GetSysOption("WirelessSSID", out value);
            // The SSID, key, address, mask and gateway are stored as returned, without any format
            // check.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.WirelessSSID = value;
            }
            if (isPrint) Log.LogHelper.Error("WirelessSSID：" + objDevciceParam.WirelessSSID + "|" + value + "|" + ret);

            //密码
            ret = STD_Comm.GetSysOption("WirelessKey", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.WirelessKey = value;
            }
            if (isPrint) Log.LogHelper.Error("WirelessKey：" + objDevciceParam.WirelessKey + "|" + value + "|" + ret);

            //无线模块IP地址
            ret = STD_Comm.GetSysOption("WirelessAddr", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.WirelessAddr = value;
            }
            if (isPrint) Log.LogHelper.Error("WirelessAddr：" + objDevciceParam.WirelessAddr + "|" + value + "|" + ret);

            //无线模块子网掩码
            ret = STD_Comm.GetSysOption("WirelessMask", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.WirelessMask = value;
            }
            if (isPrint) Log.LogHelper.Error("WirelessMask：" + objDevciceParam.WirelessMask + "|" + value + "|" + ret);

            //无线模块的网关
            ret = STD_Comm.GetSysOption("WirelessGateWay", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDevciceParam.WirelessGateWay = value;
            }
            // The last read's code is still in ret and becomes the method's return value.
            if (isPrint) Log.LogHelper.Error("获取wifi结束|" + value + "|" + ret);
            /**********************************赋值给Model**********************************/
            Model.BiometricType = objDevciceParam.BiometricType;	//设置生物模板类型
            // From here the gathered values are copied into the caller's Model. Nothing below
            // talks to the device, so every field of Model is overwritten even when its read
            // failed.
            Model.BiometricVersion = objDevciceParam.BiometricVersion;		//设置生物模族版本
            Model.BiometricMaxCount = objDevciceParam.BiometricMaxCount;	//设置生物模板容量
            Model.BiometricUsedCount = objDevciceParam.BiometricUsedCount;//设置生物模板使用量

            // These fields describe the unit as one door and one reader with no auxiliary inputs
            // or outputs. They are fixed here, not read from the device.
            Model.device_type = 1000;
            Model.acpanel_type = 1;
            Model.door_count = 1;
            Model.reader_count = 1;
            Model.aux_in_count = 0;
            Model.aux_out_count = 0;
            Model.platform = objDevciceParam.Platform;//机器的平台
            Model.device_name = objDevciceParam.DeviceName;//设备名称

            // IsOnlyRFMachine is 1 only when CardFun is exactly 1; any other value, including a
            // failed read, gives 0.
            Model.IsOnlyRFMachine = objDevciceParam.CardFun == 1 ? 1 : 0;
            //添加逻辑处理只能验证媒质的机器——卡操作模式(0-卡验证模式，1-卡和密码验证分开，2-CombineVerifyType)
            Model.PinWidth = objDevciceParam.PinWidth;
            Model.IsTFTMachine = objDevciceParam.IsTFTMachine;

            Model.max_finger_count = objDevciceParam.MaxUserFingerCount;	//指纹容量
            Model.fingercount = objDevciceParam.TemplateCount;	//指纹数
            Model.FaceCount = objDevciceParam.FaceCount;	//人脸数
            Model.max_user_count = objDevciceParam.MaxUserCount;	//用户容量，此参数用于判定设备是否支持自动更换工号
            Model.usercount = objDevciceParam.UserCount;	//用户数
            Model.ACFun = objDevciceParam.AcFun;	//判定是否支持门禁
            Model.FirmwareVersion = objDevciceParam.FirmVer;	//固件版本
            Model.sn = objDevciceParam.SerialNumber;	//序列化

            Model.WIFI = objDevciceParam.WIFI;
            Model.WIFIOn = objDevciceParam.WIFIOn;
            Model.WIFIDHCP = objDevciceParam.WIFIDHCP;
            Model.WirelessSSID = objDevciceParam.WirelessSSID;
            Model.WirelessKey = objDevciceParam.WirelessKey;
            Model.WirelessAddr = objDevciceParam.WirelessAddr;
            Model.WirelessMask = objDevciceParam.WirelessMask;
            Model.WirelessGateWay = objDevciceParam.WirelessGateWay;

            Model.CardFun = objDevciceParam.CardFun;	//开启了此开关之后才允许加载Mifire卡，第一次升级时使用。（通过<<Set Option CardFun=1>>来开启此开关）
            Model.FaceFunOn = objDevciceParam.FaceFunOn;	//表示是否支持人脸识别算法

            Model.ipaddress = objDevciceParam.IPAddress;
            Model.subnet_mask = objDevciceParam.NetMask;
            Model.gateway = objDevciceParam.GATEIPAddress;
            // FpVersion comes from ~ZKFPVersion. A failed read or non-numeric text gives 0,
            // because int.TryParse writes 0 on failure. Template2DevTemplate and
            // STD_GetUserFpTemplate later choose TEMPLATE4 for 10 and TEMPLATE3 for any other
            // value.
            int.TryParse(objDevciceParam.ZKFPVersion, out val);
            Model.FpVersion = val;
            if (objDevciceParam.CardFun == 1)//射频机强制指纹算法设为0
            {
                // Card-only machines always report 0 whatever the option said.
                Model.FpVersion = 0;
            }
            Model.MachineNumber = objDevciceParam.MachineNumber;
            // The baud string from the switch parses back to a number. When the read failed it is
            // "0", so Baudrate becomes 0.
            int.TryParse(objDevciceParam.RS232BaudRate, out val);
            Model.Baudrate = val;

            //添加逻辑处理只能验证媒质的机器——卡操作模式(0-卡验证模式，1-卡和密码验证分开，2-CombineVerifyType)
            Model.UserExtFmt = objDevciceParam.UserExtFmt;

            Model.Only1_1Mode = objDevciceParam.Only1_1Mode;
            Model.OnlyCheckCard = objDevciceParam.OnlyCheckCard;
            Model.MifireMustRegistered = objDevciceParam.MifireMustRegistered;
            Model.RFCardOn = objDevciceParam.RFCardOn;
            Model.Mifire = objDevciceParam.Mifire;
            Model.MifireId = objDevciceParam.MifireId;
            Model.NetOn = objDevciceParam.NetOn;
            Model.RS232On = objDevciceParam.RS232On;
            Model.RS485On = objDevciceParam.RS485On;
            Model.FreeType = objDevciceParam.FreeType;
            Model.FreeTime = objDevciceParam.FreeTime;
            // DateFormat and UILanguage are narrowed to short because the model stores them that
            // way.
            Model.DateFormat = (short)objDevciceParam.DateFormat;
            Model.NoDisplayFun = objDevciceParam.NoDisplayFun;
            Model.UILanguage = (short)objDevciceParam.UILanguage;
            Model.VoiceTipsOn = objDevciceParam.VoiceTipsOn;
            Model.TOMenu = objDevciceParam.TOMenu;
            Model.VOLUME = objDevciceParam.VOLUME;
            Model.VRYVH = objDevciceParam.VRYVH;
            Model.KeyPadBeep = objDevciceParam.KeyPadBeep;			//区分固件时的判断依据

            Model.CompatOldFirmware = objDevciceParam.CompatOldFirmware;
            Model.FingerFunOn = objDevciceParam.FingerFunOn;
            Model.FvFunOn = objDevciceParam.FvFunOn;
            if (isPrint) Log.LogHelper.Error("赋值给Model结束|" + ret);
            // Returns the code of the last read, so an earlier failure can still end with a
            // success code. The trace log is the only record of which single item failed.
            return ret;
        }

        /// <summary>
        /// 写入设备参数
        /// </summary>
        /// <param name="Model">设备模型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetDeviceParam(OBMEVAN.Data.Model.Machines Model)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            //指纹算法版本
            ret = STD_Comm.SetSysOption("~ZKFPVersion", Model.FpVersion.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "ZKFPVersion", ret));
                return ret;
            }
            //只用1:1比对
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.Only1_1Mode, Model.Only1_1Mode);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "Only1_1Mode", ret));
                return ret;
            }
            //只验证卡
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.OnlyCheckCard, Model.OnlyCheckCard);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "OnlyCheckCard", ret));
                return ret;
            }
            //Mifire卡必须注册
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.MifireMustRegistered, Model.MifireMustRegistered);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "MifareCardHaveToRegister", ret));
                return ret;
            }
            //空闲
            if (STD_Comm.Device.IsTFTMachine)
            {
                // The branch follows STD_Comm.Device.IsTFTMachine, not the Model argument, so the
                // comm object's device model decides which idle settings are written.
                ret = STD_Comm.SetSysOption("FreeTime", Model.FreeTime.ToString(), true);
                if (ret < (int)ST_ErrorCode.Correct)
                {
                    Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "FreeTime", ret));
                    return ret;
                }
            }
            else
            {
                // Non-colour units take an idle type and an idle time as two device-info writes,
                // each able to stop the method.
                ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.IdleType, Model.FreeType);
                if (ret < (int)ST_ErrorCode.Correct)
                {
                    Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "IdleType", ret));
                    return ret;
                }
                ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.IdleTime, Model.FreeTime);
                if (ret < (int)ST_ErrorCode.Correct)
                {
                    Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "IdleTime", ret));
                    return ret;
                }
            }
            //日期格式
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.DateFormat, Model.DateFormat);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "DateFormat", ret));
                return ret;
            }
            //语音提示
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.VoiceTipsOn, Model.VoiceTipsOn);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "VoiceEnabled", ret));
                return ret;
            }
            //验证语音
            ret = STD_Comm.SetSysOption("VRYVH", Model.VRYVH.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "VRYVH", ret));
                return ret;
            }
            //键盘语音
            ret = STD_Comm.SetSysOption("KeyPadBeep", Model.KeyPadBeep.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "KeyPadBeep", ret));
                return ret;
            }
            //菜单超时时间
            ret = STD_Comm.SetSysOption("TOMenu", Model.TOMenu.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "TOMenu", ret));
                return ret;
            }
            //音量
            ret = STD_Comm.SetSysOption("VOLUME", Model.VOLUME.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "VOLUME", ret));
                return ret;
            }
            //网络功能启用
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.NetworkOn, Model.NetOn);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "NetworkEnabled", ret));
                return ret;
            }
            //RS232功能启用
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.RS232On, Model.RS232On);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "RS232Enabled", ret));
                return ret;
            }
            //RS485功能启用
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.RS485On, Model.RS485On);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "RS485Enabled", ret));
                return ret;
            }
            // Reached only when every write succeeded, so this is the last write's code.
            return ret;
        }

        /// <summary>
        /// 读取门禁参数
        /// </summary>
        /// <param name="objDoorParam">门禁参数对象</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_GetDoorParam(OBMEVAN.Data.Model.AccDoor objDoorParam)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            int val;
            string value;
            // Readings are gathered in an ObjDoorInfo for Lock1 and copied to objDoorParam at the
            // end. A field whose read fails keeps the ObjDoorInfo default and is still copied.
            OBMEVAN.Data.Model.PullSDK.ObjDoorInfo objDoorInfo = new OBMEVAN.Data.Model.PullSDK.ObjDoorInfo(OBMEVAN.Data.Model.PullSDK.DoorType.Lock1);
            ret = (int)ST_ErrorCode.Correct;
            //门磁类型(0-NONE, 1-NO, 2-NC)：NO用于多种应用场合，NC用于基于失效安全的应用系统。NONE：正常开锁控制，而不考虑（忽略）门的状态
            ret = STD_Comm.GetSysOption("DSM", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    // The device numbering is shifted by one and wrapped: device 0 becomes 1, 1
                    // becomes 2, and 2 becomes 3, which is above 2 and wraps to 0.
                    // STD_SetDoorParam applies the inverse, so a read followed by a write leaves
                    // the device value unchanged.
                    val = val + 1;
                    val = val > 2 ? 0 : val;
                    objDoorInfo.DoorSensorType = val;
                }
            }
            //门超时END_OPENDOOR_DELAY：门被打开，但在故障未被触发之前,目前这个参数读卡器有问题
            ret = STD_Comm.GetSysOption("ODD", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    // The ODD value is copied unchanged into the sensor delay.
                    objDoorInfo.DoorDetectortime = val;
                }
            }
            //控制主机认证成功时输出闭锁时间，0表示关闭闭锁控制，非0表示闭锁输出保持时间(3-10, 0 to disable)
            ret = STD_Comm.GetSysOption("MasterState", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    // MasterState is stored as the reader IO state, and STD_SetDoorParam writes it
                    // back under the same option name.
                    objDoorInfo.DoorReaderIOState = val;//门禁主机控制器锁定状态
                }
            }
            //开门延迟时间门被打开，但在故障未被触发之前。门动作从通过识别到释放开关状态就是开门延迟时间
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.LockDrivTime, out val);
            // The lock drive time comes from a device-info code, not a text option, and becomes
            // lock_delay.
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                objDoorInfo.DoorDrivertime = val;
            }

            ret = STD_Comm.GetSysOption("DoorSensorTimeout", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    objDoorInfo.DoorSensorTimeout = val;
                }
            }
            ret = STD_Comm.GetSysOption("ERRTimes", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    objDoorInfo.ERRTimes = val;
                }
            }
            //门欠开闭锁报警(15-60 secs, 0 to disable)，仅适用于单门和单读卡器。
            ret = STD_Comm.GetSysOption("SRBOn", out value);
            if (ret >= (int)ST_ErrorCode.Correct)
            {
                if (int.TryParse(value, out val))
                {
                    objDoorInfo.SRBOn = val;
                }
            }
            //门磁类型(0-NONE, 1-NO, 2-NC)：NO用于多种应用场合，NC用于基于失效安全的应用系统。NONE：正常开锁控制，而不考虑（忽略）门的状态
            objDoorParam.door_sensor_status = objDoorInfo.DoorSensorType;
            //门超时END_OPENDOOR_DELAY：门被打开，但在故障未被触发之前
            objDoorParam.sensor_delay = objDoorInfo.DoorDetectortime;
            //控制主机认证成功时输出闭锁时间，0表示关闭闭锁控制，非0表示闭锁输出保持时间(3-10, 0 to disable)
            objDoorParam.readerIOState = objDoorInfo.DoorReaderIOState;//门禁主机控制器锁定状态
            //开门延迟时间门被打开，但在故障未被触发之前。门动作从通过识别到释放开关状态就是开门延迟时间
            objDoorParam.lock_delay = objDoorInfo.DoorDrivertime;
            //刷卡间隔时间：两个有效进入尝试之间的间隔时间,默认值0为无间隔时间要求(在最后一次释放的时间间隔内，不允许有有效进入尝试)
            objDoorParam.card_intervaltime = objDoorInfo.DoorIntertime;
            //门多卡验证间隔时间
            objDoorParam.DoorMultiCardInterTime = objDoorInfo.DoorMultiCardInterTime;
            // The two interval fields copied just above are not read from the device in this
            // method, so they carry whatever the ObjDoorInfo constructor set.
            objDoorParam.DoorSensorTimeout = objDoorInfo.DoorSensorTimeout;
            //允许输入的密码错误次数
            objDoorParam.ERRTimes = objDoorInfo.ERRTimes;
            //门欠开闭锁报警(15-60 secs, 0 to disable)，仅适用于单门和单读卡器。
            objDoorParam.SRBOn = objDoorInfo.SRBOn;
            // The code of the SRBOn read is returned, so earlier failures do not show in the
            // result.
            return ret;
        }

        /// <summary>
        /// 写入门禁参数
        /// </summary>
        /// <param name="objDoorParam">门禁参数对象</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetDoorParam(OBMEVAN.Data.Model.AccDoor objDoorParam, int DefaultTimeZoneId)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // Door settings are written only when the comm object's LockFunOn is at least 1.
            // Otherwise 0 comes back and nothing is sent.
            if (STD_Comm.LockFunOn < 1)
            {
                return 0;
            }

            ret = (int)ST_ErrorCode.Correct;
            //门磁类型(0-NONE, 1-NO, 2-NC)：NO用于多种应用场合，NC用于基于失效安全的应用系统。NONE：正常开锁控制，而不考虑（忽略）门的状态
            int doorsensor = objDoorParam.door_sensor_status - 1;
            // This is the inverse of the mapping in STD_GetDoorParam: model 1 and 2 go to device 0
            // and 1, and model 0 becomes -1, which is replaced by device 2. Example:
            // door_sensor_status 0 is written as DSM "2".
            doorsensor = doorsensor < 0 ? 2 : doorsensor;
            // From here each write logs its item name and returns at the first negative code,
            // leaving earlier writes on the device.
            ret = STD_Comm.SetSysOption("DSM", doorsensor.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "DSM", ret));
                return ret;
            }
            //门超时END_OPENDOOR_DELAY：门被打开，但在故障未被触发之前
            ret = STD_Comm.SetSysOption("ODD", objDoorParam.sensor_delay.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "ODD", ret));
                return ret;
            }
            //控制主机认证成功时输出闭锁时间，0表示关闭闭锁控制，非0表示闭锁输出保持时间(3-10, 0 to disable)
            ret = STD_Comm.SetSysOption("MasterState", objDoorParam.readerIOState.ToString(), true);//门禁主机控制器锁定状态
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "MasterState", ret));
                return ret;
            }
            //开门延迟时间门被打开，但在故障未被触发之前。门动作从通过识别到释放开关状态就是开门延迟时间
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.LockDrivTime, objDoorParam.lock_delay);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "LockDrivingTime", ret));
                return ret;
            }
            ret = STD_Comm.SetSysOption("DoorSensorTimeout", objDoorParam.DoorSensorTimeout.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "DoorSensorTimeout", ret));
                return ret;
            }
            ret = STD_Comm.SetSysOption("ERRTimes", objDoorParam.ERRTimes.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "ERRTimes", ret));
                return ret;
            }
            //门欠开闭锁报警(15-60 secs, 0 to disable)
            ret = STD_Comm.SetSysOption("SRBOn", objDoorParam.SRBOn.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "SRBOn", ret));
                return ret;
            }
            //设置开门时间段
            if (STD_Comm.Device.IsTFTMachine)
            {
                // The normally-open time zone is written only on colour-screen units, again judged
                // by STD_Comm.Device.
                ret = STD_SetOpenTimeZone(objDoorParam.NormalOpenTZ);
                if (ret < (int)ST_ErrorCode.Correct)
                {
                    Log.LogHelper.Error(string.Format("Set {0} error. Error code is {1}", "NormalOpenTZ", ret));
                    return ret;
                }
            }
            //设置多卡开锁
            OBMEVAN.Data.Model.StdSDK.Group objGroup = new OBMEVAN.Data.Model.StdSDK.Group();
            // The door's open type and its three group time zones go out as group 1, valid on
            // holidays. SetGroup receives a one-element list on each call, so these settings
            // always land on group 1.
            List<OBMEVAN.Data.Model.StdSDK.Group> lstGroup = new List<OBMEVAN.Data.Model.StdSDK.Group>();
            objGroup.GroupNo = 1;
            objGroup.TimeZoneId1 = objDoorParam.GroupTZ1;
            objGroup.TimeZoneId2 = objDoorParam.GroupTZ2;
            objGroup.TimeZoneId3 = objDoorParam.GroupTZ3;
            objGroup.ValidOnHoliday = 1;
            objGroup.VerifyMode = (int)objDoorParam.opendoor_type;
            lstGroup.Add(objGroup);
            // The group code is the method's result when all earlier writes succeeded.
            ret = STD_Comm.SetGroup(lstGroup);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 读取韦根参数
        /// </summary>
        /// <param name="WiegandFmt">韦根格式参数</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetWiegandFmt(out OBMEVAN.Data.Model.STD_WiegandFmt WiegandFmt)
        {
            int ret = (int)ST_ErrorCode.Correct;
            int val;
            bool isTFT;
            string value;
            OBMEVAN.Data.Model.STD_WiegandFmt stdWgFmt = new OBMEVAN.Data.Model.STD_WiegandFmt();
            ret = (int)ST_ErrorCode.Correct;
            // WiegandFmt stays null until every read has succeeded. Any negative code returns
            // early with null, so callers should check both the code and the object.
            WiegandFmt = null;

            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // This first screen-type result is not used; the branch before OutContent asks again.
            STD_Comm.IsTFTMachine(out isTFT);

            //--基本门禁参数及韦根格式--
            //韦根输出格式
            ret = STD_Comm.GetSysOption("WiegandFmt", out value);
            // Unlike STD_GetDeviceParam, any single failed read here ends the method.
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.OutWiegandFmt = value;
            //韦根输出FAILID
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgFailID, out val);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.OutFailureId = val;
            //韦根输出AREACODE
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgAreaCode, out val);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.OutAreaCode = val;
            //韦根输出脉冲间隔
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgPulseInterval, out val);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.OutPulseInterval = val;
            //韦根输出脉冲宽度
            ret = STD_Comm.GetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgPulseWidth, out val);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.OutPulseWidth = val;
            //判断是否为彩屏机
            if (STD_Comm.IsTFTMachine(out isTFT) >= (int)ST_ErrorCode.Correct)
            {
                // Output content lives under WiegandOutType on colour-screen units and WiegandID
                // on others. If the screen check itself fails, neither is read and OutContent
                // stays at its default.
                if (isTFT)
                {
                    ret = STD_Comm.GetSysOption("WiegandOutType", out value);
                    if (ret < (int)ST_ErrorCode.Correct)
                    {
                        return ret;
                    }
                }
                else
                {
                    ret = STD_Comm.GetSysOption("WiegandID", out value);
                    if (ret < (int)ST_ErrorCode.Correct)
                    {
                        return ret;
                    }
                }
                // int.TryParse writes 0 when the text is not a number, so an unexpected value
                // becomes 0 rather than an error; the same holds for the input fields below.
                int.TryParse(value, out val);
                stdWgFmt.OutContent = val;
            }
            //韦根输入格式
            ret = STD_Comm.GetSysOption("ExtWiegandInFmt", out value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            stdWgFmt.InWiegandFmt = value;
            //韦根输入位数
            ret = STD_Comm.GetSysOption("ExtWGInBitsCount", out value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            int.TryParse(value, out val);
            stdWgFmt.InBitCount = val;
            //韦根输入脉冲宽度，原是GetDeviceOption("ELG2", "IWPKWidth"，取值值域为20-80
            ret = STD_Comm.GetSysOption("ExtWGInPulseWidth", out value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            int.TryParse(value, out val);
            stdWgFmt.InPulseWidth = val;
            //韦根输入脉冲间隔，原是GetDeviceOption("ELG2", "IWPKInterval")，取值值域为200-20000
            ret = STD_Comm.GetSysOption("ExtWGInPulseInterval", out value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            int.TryParse(value, out val);
            stdWgFmt.InPulseInterval = val;
            //韦根输入内容格式
            ret = STD_Comm.GetSysOption("WiegandInType", out value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            int.TryParse(value, out val);
            stdWgFmt.InContent = val;

            //赋值
            WiegandFmt = new OBMEVAN.Data.Model.STD_WiegandFmt();
            // A fresh object receives each of the ten fields instead of handing out stdWgFmt, so a
            // new field on STD_WiegandFmt must be added here too.
            WiegandFmt.InBitCount = stdWgFmt.InBitCount;
            WiegandFmt.InContent = stdWgFmt.InContent;
            WiegandFmt.InPulseInterval = stdWgFmt.InPulseInterval;
            WiegandFmt.InPulseWidth = stdWgFmt.InPulseWidth;
            WiegandFmt.InWiegandFmt = stdWgFmt.InWiegandFmt;

            WiegandFmt.OutAreaCode = stdWgFmt.OutAreaCode;
            WiegandFmt.OutContent = stdWgFmt.OutContent;
            WiegandFmt.OutFailureId = stdWgFmt.OutFailureId;
            WiegandFmt.OutPulseInterval = stdWgFmt.OutPulseInterval;
            WiegandFmt.OutPulseWidth = stdWgFmt.OutPulseWidth;
            WiegandFmt.OutWiegandFmt = stdWgFmt.OutWiegandFmt;
            return ret;
        }

        /// <summary>
        /// 写入韦根参数
        /// </summary>
        /// <param name="WiegandFmt">韦根格式参数</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetWiegandFmt(OBMEVAN.Data.Model.STD_WiegandFmt WiegandFmt)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // Items are written in the same order STD_GetWiegandFmt reads them, stopping at the
            // first negative code; items written earlier remain on the device.
            ret = (int)ST_ErrorCode.Correct;
            //--基本门禁参数及韦根格式--
            //韦根输出格式
            ret = STD_Comm.SetSysOption("WiegandFmt", WiegandFmt.OutWiegandFmt, true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输出FAILID
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgFailID, WiegandFmt.OutFailureId);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输出AREACODE
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgAreaCode, WiegandFmt.OutAreaCode);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输出脉冲间隔
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgPulseInterval, WiegandFmt.OutPulseInterval);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输出脉冲宽度
            ret = STD_Comm.SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode.WgPulseWidth, WiegandFmt.OutPulseWidth);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //判断是否为彩屏机
            bool isTFT;
            // A failed screen check skips the output-content write without failing the method,
            // unlike every other item here.
            if (STD_Comm.IsTFTMachine(out isTFT) >= (int)ST_ErrorCode.Correct)
            {
                if (isTFT)
                {
                    ret = STD_Comm.SetSysOption("WiegandOutType", WiegandFmt.OutContent.ToString(), true);
                    if (ret < (int)ST_ErrorCode.Correct)
                    {
                        return ret;
                    }
                }
                else
                {
                    ret = STD_Comm.SetSysOption("WiegandID", WiegandFmt.OutContent.ToString(), true);
                    if (ret < (int)ST_ErrorCode.Correct)
                    {
                        return ret;
                    }
                }
            }
            //韦根输入格式
            ret = STD_Comm.SetSysOption("ExtWiegandInFmt", WiegandFmt.InWiegandFmt, true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输入位数
            ret = STD_Comm.SetSysOption("ExtWGInBitsCount", WiegandFmt.InBitCount.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输入脉冲宽度，原是GetDeviceOption("ELG2", "IWPKWidth"，取值值域为20-80
            ret = STD_Comm.SetSysOption("ExtWGInPulseWidth", WiegandFmt.InPulseWidth.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输入脉冲间隔，原是GetDeviceOption("ELG2", "IWPKInterval")，取值值域为200-20000
            ret = STD_Comm.SetSysOption("ExtWGInPulseInterval", WiegandFmt.InPulseInterval.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //韦根输入内容格式
            ret = STD_Comm.SetSysOption("WiegandInType", WiegandFmt.InContent.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置设备时间
        /// </summary>
        /// <param name="dateTime">时间</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetDeviceTime(DateTime? dateTime = null)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The nullable time is passed to the comm object as is, including null.
            ret = STD_Comm.SetDeviceTime(dateTime);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置IP地址
        /// </summary>
        /// <param name="IP">IP地址</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetIpAddress(string IP)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The IP text goes to the comm object's own SetDeviceIP, not through a system option
            // like the mask and gateway below.
            ret = STD_Comm.SetDeviceIP(IP);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置子网掩码
        /// </summary>
        /// <param name="SubnetMask">子网掩码</param>
        /// <param name="EffectiveImmediately">立即生效</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetSubnetMask(string SubnetMask, bool EffectiveImmediately = true)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // EffectiveImmediately is handed on as SetSysOption's third argument.
            ret = STD_Comm.SetSysOption("NetMask", SubnetMask, EffectiveImmediately);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置网关地址
        /// </summary>
        /// <param name="GateWay">IP地址</param>
        /// <param name="EffectiveImmediately">立即生效</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetGateWay(string GateWay, bool EffectiveImmediately = true)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.SetSysOption("GATEIPAddress", GateWay, EffectiveImmediately);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置读卡器通讯密码
        /// </summary>
        /// <param name="Pwd">新密码值</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetDeviceCommPwd(int Pwd)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The password is an integer and is passed unchanged.
            ret = STD_Comm.SetDeviceCommPwd(Pwd);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 获取设备记录数
        /// </summary>
        /// <param name="code">记录编号，可选值请参考MachineDataStatusCode</param>
        /// <param name="count">输出记录数</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetRecordCount(OBMEVAN.Data.Model.PullSDK.MachineDataStatusCode code, out int count)
        {
            int ret = (int)ST_ErrorCode.Correct;
            count = 0;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // count starts at 0, so it is 0 whenever ErrNotInitialized is returned.
            ret = STD_Comm.GetDeviceStatus(code, out count);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置设备参数
        /// </summary>
        /// <param name="code">参数的代码</param>
        /// <param name="value">参数的值</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetDeviceInfo(OBMEVAN.Data.Model.PullSDK.DeviceInfoCode code, int value)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.SetDeviceInfo(code, value);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 获取固件版本
        /// </summary>
        /// <param name="FirmwareVer">固件版本</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetFirmwareVersion(out string FirmwareVer)
        {
            FirmwareVer = "";
            if (STD_Comm == null)
            {
                return ErrNotInitialized ;
            }

            int ret;
            // BuildVersion is preferred. A failed read or a blank answer falls back to
            // GetFirmwareVersion, and the fallback's code is then the one returned.
            ret = STD_Comm.GetSysOption("BuildVersion", out FirmwareVer);
            if (ret >= (int)ST_ErrorCode.Correct && !string.IsNullOrWhiteSpace(FirmwareVer))
                return ret;
            else
            {
                ret = STD_Comm.GetFirmwareVersion(out FirmwareVer);
                return ret;
            }
        }

        /// <summary>
        /// 获取设备上的考勤数据
        /// </summary>
        /// <param name="lstTransaction">考勤数据队列</param>        
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetAllTransaction(out List<OBMEVAN.Data.Model.PullSDK.ObjTransAction> lstTransaction)
        {
            // STD_Comm is used directly, so InitDevice must have run before this call.
            return STD_Comm.GetAllTransaction(out lstTransaction);
        }

        /// <summary>
        /// 清空记录
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ClearGLog()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Clearing goes through the comm object's ClearGLog, and its code is passed back.
            ret = STD_Comm.ClearGLog();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 将系统用户信息转换为设备用户信息
        /// </summary>
        /// <param name="userInfo">系统用户信息</param>
        /// <returns>设备用户信息</returns>
        private OBMEVAN.Data.Model.PullSDK.ObjUser User2DevUser(OBMEVAN.Data.Model.UserInfo userInfo)
        {
            OBMEVAN.Data.Model.PullSDK.ObjUser user = new OBMEVAN.Data.Model.PullSDK.ObjUser();
            // Id takes the database UserId as text, while Pin carries BadgeNumber.
            user.Id = userInfo.UserId.ToString();
			user.Pin = userInfo.BadgeNumber;
			user.Name = userInfo.Name;
            user.CardNo = userInfo.CardNo;//卡号	
			user.Privilege = userInfo.Privilege;

            // A null card number becomes an empty string so the device object never holds null
            // here; the password gets the same treatment below.
            if (string.IsNullOrEmpty(user.CardNo))
            {
                user.CardNo = string.Empty;
            }
            // The password source depends on the global AccCommon.IsECardTong switch: when it
            // equals Yes, MVerifyPass is sent instead of PassWord.
            if (OBMEVAN.Data.Model.AccCommon.IsECardTong == (int)OBMEVAN.Data.Model.IsECardTong.Yes)
            {
                user.Password = userInfo.MVerifyPass; //密码改为翼卡通用户密码		
            }
            else
            {
                user.Password = userInfo.PassWord;
            }
            if (string.IsNullOrEmpty(user.Password))
            {
                user.Password = string.Empty;
            }
            // The multi-card group id is sent as text.
            user.Group = userInfo.MorecardGroupId.ToString();
            // Both access dates must be present for either to be sent; with only one, both times
            // are blank. Example: a start at eight in the morning formats as yyyy-MM-dd 08:00:00.
            if (userInfo.AccStartDate != null && userInfo.AccEndDate != null)
            {
                user.StartTime = userInfo.AccStartDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                user.EndTime = userInfo.AccEndDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                user.StartTime = string.Empty;
                user.EndTime = string.Empty;
            }
            return user;
        }

        /// <summary>
        /// 获取设备上的用户信息
        /// </summary>
        /// <param name="lstUser">输出设备用户信息集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetAllUserInfo(out List<OBMEVAN.Data.Model.UserInfo> lstUser)
        {
            int ret = (int)ST_ErrorCode.Correct;
            // lstUser is created before the init check, so callers get an empty list, never null,
            // on every early return.
            lstUser = new List<OBMEVAN.Data.Model.UserInfo>();
            OBMEVAN.Data.Model.UserInfo userInfo;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;
            List<OBMEVAN.Data.Model.PullSDK.ObjUser> lstDevUserInfo;
            // All device users arrive in one call; on a negative code the empty list is returned
            // with it.
            ret = STD_Comm.GetAllUserInfo(out lstDevUserInfo);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            OBMEVAN.Data.Model.PullSDK.ObjUser devUser;
            for (int i = 0; i < lstDevUserInfo.Count; i++)
            {
                devUser = lstDevUserInfo[i];
                userInfo = new OBMEVAN.Data.Model.UserInfo();
                userInfo.BadgeNumber = devUser.Pin;
                userInfo.Name = devUser.Name;
                userInfo.PassWord = devUser.Password;
                userInfo.Privilege = devUser.Privilege;
                userInfo.CardNo = devUser.CardNo;
                // A blank name falls back to the Pin, so each returned user has a non-empty name.
                if (devUser.Name == null || devUser.Name.Trim() == "")
                {
                    userInfo.Name = devUser.Pin;
                }
                // Card numbers that are blank or "0" are treated as no card and stored as empty
                // strings.
                if (devUser.CardNo == null || devUser.CardNo.Trim() == "" || devUser.CardNo.Trim() == "0")
                {
                    userInfo.CardNo = "";
                }
                lstUser.Add(userInfo);

            }
            // Results are ordered by BadgeNumber, then Name, then CardNo. OrderBy is stable, so
            // full ties keep the device order.
            if (lstUser != null && lstUser.Count > 0)
                lstUser = lstUser.OrderBy(a => a.BadgeNumber).ThenBy(b => b.Name).ThenBy(c => c.CardNo).ToList();
            return ret;
        }

        public int STD_SetMulcardUser(List<OBMEVAN.Data.Model.UserInfo> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            return (int)ST_ErrorCode.Correct;
        }
        /// <summary>
        /// 上传用户信息到设备
        /// </summary>
        /// <param name="lstUser">设备用户信息集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUserInfo(List<OBMEVAN.Data.Model.UserInfo> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.PullSDK.ObjUser user;
            OBMEVAN.Data.Model.UserInfo userInfo;
            List<OBMEVAN.Data.Model.PullSDK.ObjUser> lstDevUserInfo = new List<OBMEVAN.Data.Model.PullSDK.ObjUser>();
            // Each user is converted with User2DevUser, and the whole list goes to the device in
            // one SetUserInfo call together with the group id map.
            for (int i = 0; i < lstUser.Count; i++)
            {
                userInfo = lstUser[i];
                user = User2DevUser(userInfo);
                lstDevUserInfo.Add(user);
            }
            ret = STD_Comm.SetUserInfo(lstDevUserInfo, dicPullGroupId_StdGroupId);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 上传用户(识别模式)信息到设备
        /// </summary>
        /// <param name="lstUserVT">设备用户信息集合</param>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUserVerifyMode(List<OBMEVAN.Data.Model.StdSDK.UserVerifyType> lstUserVT)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The verify-type list goes to SetUserInfoEx unchanged.
            ret = STD_Comm.SetUserInfoEx(lstUserVT);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 上传用户权限信息到设备
        /// </summary>
        /// <param name="lstAuthorize">权限信息</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int SetUserAutorize(List<OBMEVAN.Data.Model.PullSDK.ObjUserAuthorize> lstAuthorize)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Authorisations are sent as user time-zone assignments through SetUserTimeZone.
            ret = STD_Comm.SetUserTimeZone(lstAuthorize);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 从设备中删除用户信息
        /// </summary>
        /// <param name="lstUser">设备用户信息集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_DeleteUserInfo(List<OBMEVAN.Data.Model.UserInfo> lstUser)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.PullSDK.ObjUser user;
            OBMEVAN.Data.Model.UserInfo userInfo;
            List<OBMEVAN.Data.Model.PullSDK.ObjUser> lstDevUserInfo = new List<OBMEVAN.Data.Model.PullSDK.ObjUser>();
            // Deletion reuses User2DevUser, so each entry carries the full device record, not just
            // its Pin.
            for (int i = 0; i < lstUser.Count; i++)
            {
                userInfo = lstUser[i];
                user = User2DevUser(userInfo);
                lstDevUserInfo.Add(user);
            }
            ret = STD_Comm.DeleteUserInfo(lstDevUserInfo);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// 清空锁用户信息
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ClearUser()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Removes all users through ClearUser in one call.
            ret = STD_Comm.ClearUser();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 上传用户照片到设备
        /// </summary>
        /// <param name="lstUser">设备用户信息</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_UploadUserPhoto(List<OBMEVAN.Data.Model.UserInfo> lstUser)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The UserInfo list is handed over unconverted; no User2DevUser step is applied here.
            ret = STD_Comm.UploadUserPhoto(lstUser);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 将数据库指纹模型转成设备对象
        /// </summary>
        /// <param name="template">指纹模型</param>
        /// <returns>设备指纹模型</returns>
        private OBMEVAN.Data.Model.PullSDK.ObjTemplateV10 Template2DevTemplate(OBMEVAN.Data.Model.Template template)
        {
            // Only the low four bits of FINGERID become the finger index: 0x15 (21) becomes 5, and
            // 3 stays 3.
            OBMEVAN.Data.Model.PullSDK.ObjTemplateV10 objTemplateV10 = new OBMEVAN.Data.Model.PullSDK.ObjTemplateV10();
            //记录使用ExtTemplateInfo()返回的BackupNumber，FID
            objTemplateV10.FingerID = (OBMEVAN.Data.Model.PullSDK.FingerType)(template.FINGERID & 0x0F);
            objTemplateV10.Pin = template.Pin;
            // Flag is kept only when it equals CohesionDecoys or Normal; any other flag is sent as
            // Normal.
            switch (template.Flag)
            {
                case (int)OBMEVAN.Data.Model.PullSDK.ValidType.CohesionDecoys:
                case (int)OBMEVAN.Data.Model.PullSDK.ValidType.Normal:
                    objTemplateV10.Valid = (OBMEVAN.Data.Model.PullSDK.ValidType)template.Flag;
                    break;
                default:
                    objTemplateV10.Valid = OBMEVAN.Data.Model.PullSDK.ValidType.Normal;
                    break;
            }
            //FpVersion:设备算法类型：1-算法9，10-算法10
            switch (STD_Comm.Device.FpVersion)
            {
                // Algorithm 10 devices get TEMPLATE4 and all others get TEMPLATE3, chosen by
                // STD_Comm.Device.FpVersion. A null column leaves Template unset rather than
                // sending an empty string.
                case 10:
                    if (template.TEMPLATE4 != null)
                    {
                        objTemplateV10.Template = Convert.ToBase64String(template.TEMPLATE4); //使用模版指纹
                    }
                    break;
                default:
                    if (template.TEMPLATE3 != null)
                    {
                        objTemplateV10.Template = Convert.ToBase64String(template.TEMPLATE3);//使用模版指纹
                    }
                    break;
            }
            return objTemplateV10;
        }

        /// <summary>
        /// 从设备下载指纹模版
        /// </summary>
        /// <param name="Pin">用户的PIN值</param>
        /// <param name="FingerId">FID值</param>
        /// <param name="Template">指纹模板</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetUserFpTemplate(int Pin, int FingerId, out OBMEVAN.Data.Model.Template Template)
        {
            int ret = (int)ST_ErrorCode.Correct;
            // Template is null on every early return.
            Template = null;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.PullSDK.ObjTemplateV10 objTemplateV10;
            ret = STD_Comm.GetUserFPTemplate(Pin, FingerId, out objTemplateV10);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            // A success code with no template object leaves Template null, so callers must test
            // it.
            if (objTemplateV10 != null)
            {
                Template = new OBMEVAN.Data.Model.Template();
                Template.FINGERID = (int)objTemplateV10.FingerID;
                // Flag is rebuilt as 1 for Normal, 3 for CohesionDecoys and 0 for anything else;
                // Valid copies the same number.
                Template.Flag = (short)(objTemplateV10.Valid == OBMEVAN.Data.Model.PullSDK.ValidType.Normal ? 1 :
                    (objTemplateV10.Valid == OBMEVAN.Data.Model.PullSDK.ValidType.CohesionDecoys ? 3 : 0));
                Template.Valid = Template.Flag;
                // The Base64 text is decoded into TempPlate and again into one version column.
                // Text that is not valid Base64 throws FormatException, and null throws
                // ArgumentNullException, both from Convert.
                Template.TempPlate = Convert.FromBase64String(objTemplateV10.Template); ;
                //FpVersion:设备算法类型：1-算法9，10-算法10
                switch (STD_Comm.Device.FpVersion)
                {
                    // Version 10 fills TEMPLATE4 and every other version fills TEMPLATE3, the same
                    // split Template2DevTemplate uses when sending.
                    case 10:
                        Template.TEMPLATE4 = Convert.FromBase64String(objTemplateV10.Template);
                        break;
                    default:
                        Template.TEMPLATE3 = Convert.FromBase64String(objTemplateV10.Template);
                        break;
                }
                Template.Pin = objTemplateV10.Pin;
            }
            return ret;
        }
        public int STD_GetUserFpTemplate(int Pin, int FingerId, out OBMEVAN.Data.Model.BioTemplate Template)
        {
            Template = new OBMEVAN.Data.Model.BioTemplate();
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// 从设备下载用户生物模板
        /// </summary>
        /// <param name="lstBioTemplate">用户生物模板集合</param>
        /// <param name="BioTpye">生物模板类型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetAllUserBioTemplate(out List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType BioTpye)
        {
            lstBioTemplate = new List<OBMEVAN.Data.Model.BioTemplate>();
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// 获取所有指纹模板(V10)
        /// </summary>
        /// <param name="lstBioTemplate">指纹模板集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetAllUserFPBioTemplate(out List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType BioTpye)
        {
            // The list is created before the init check, so an uninitialised call still hands back
            // an empty list.
            lstBioTemplate = new List<OBMEVAN.Data.Model.BioTemplate>();
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            return STD_Comm.GetAllUserFPBioTemplate(out lstBioTemplate, BioTpye);
        }

        /// <summary>
        /// 上传指纹到设备
        /// </summary>
        /// <param name="lstTemplate">指纹模板集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUserFPTemplate(List<OBMEVAN.Data.Model.Template> lstTemplate)
        {
            // An empty or null list returns Correct before the init check, so it succeeds even
            // without a comm object.
            if (lstTemplate == null || lstTemplate.Count <= 0)
            {
                return (int)ST_ErrorCode.Correct;
            }
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The database templates go to the comm object unconverted.
            ret = STD_Comm.SetUserFPTemplate(lstTemplate);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 从设备中删除用户指纹
        /// </summary>
        /// <param name="lstTemplate">指纹信息</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_DeleteUserFPTemplate(List<OBMEVAN.Data.Model.Template> lstTemplate)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The template list is passed unconverted; which fields identify each one to delete is
            // decided by the comm object.
            ret = STD_Comm.DeleteUserFPTemplate(lstTemplate);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 清空指纹模板信息
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ClearUserFPTemplate()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.ClearFPTemplate();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 从设备下载用户生物人脸模板
        /// </summary>
        /// <param name="lstBioTemplate">用户生物模板集合</param>
        /// <param name="BioTpye">生物模板类型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetAllUserFaceBioTemplate(out List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType BioTpye)
        {
            lstBioTemplate = new List<OBMEVAN.Data.Model.BioTemplate>();
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            // Face templates come through GetAllUserBioTemplate with the caller's type; the list
            // is empty rather than null when uninitialised.
            return STD_Comm.GetAllUserBioTemplate(out lstBioTemplate, BioTpye);
        }

        /// <summary>
        /// 将数据库人脸模型转成Std对象
        /// </summary>
        /// <param name="dbFace">数据库人脸模型</param>
        /// <returns>设备人脸模型</returns>
        protected OBMEVAN.Data.Model.PullSDK.ObjFaceTemp DbFace2ObjFace(OBMEVAN.Data.Model.FaceTemp dbFace)
        {
            // Field-by-field copy: Pin becomes a string and the template bytes become Base64 text.
            // A null Template throws ArgumentNullException from Convert.ToBase64String.
            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp objFaceTempV10 = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
            objFaceTempV10.ActiveTime = dbFace.ActiveTime;
            objFaceTempV10.FaceID = dbFace.FaceId;
            objFaceTempV10.Pin = dbFace.Pin.ToString();
            objFaceTempV10.Reserved = dbFace.Reserve;
            objFaceTempV10.Size = dbFace.Size;
            objFaceTempV10.Face = Convert.ToBase64String(dbFace.Template);
            objFaceTempV10.Valid = dbFace.Valid;
            objFaceTempV10.VfCount = dbFace.VFCOUNT;
            return objFaceTempV10;
        }

        /// <summary>
        /// 上传用户人脸模板到设备
        /// </summary>
        /// <param name="lstTemplate">用户生物模板集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_SetUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstTemplate)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.FaceTemp tmpTmplate;
            //排序，方便合并处理
            var SortBIOInfos = from t in lstTemplate
                               orderby t.Pin
                               select t;
            // Entries are ordered by Pin, stably, so one user's entries keep their input order.
            // tmpFaceTemplate buffers the current user's photo entries, and lstFaceTemp collects
            // the records that will be sent.
            List<OBMEVAN.Data.Model.FaceTemp> tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstFaceTemp = new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            //人脸数据合并处理，只有所有照片脸部位置都检测不到的，才拆分为单个上传；然后重新合并模板和照片数据
            for (int i = 0; i < SortBIOInfos.Count(); i++)
            {
                tmpTmplate = SortBIOInfos.ElementAt(i);
                // Entries with FaceId 50 are sent one by one. All other entries are photos,
                // buffered per user and merged by MergeDBFace into a single record.
                if (tmpTmplate.FaceId != 50)//人脸照片
                {
                    // A photo with a new Pin closes the buffer: the previous user's photos are
                    // merged and converted, and the buffer restarts with this entry.
                    if (tmpFaceTemplate.Count > 0 && tmpTmplate.Pin != tmpFaceTemplate[0].Pin)//相同用户的照片合并
                    {
                        tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                        lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));

                        tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
                        tmpFaceTemplate.Add(SortBIOInfos.ElementAt(i));
                    }
                    else
                        tmpFaceTemplate.Add(tmpTmplate);
                }
                else
                {
                    //先处理前面排序号靠前的用户数据
                    if (tmpFaceTemplate.Count > 0)
                    {
                        // Buffered photos are flushed before the FaceId 50 entry is added.
                        // Example: A photo, A photo, A 50, B photo sends merged A, then A's 50
                        // entry, then merged B from the final flush.
                        tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                        lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));
                        tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
                    }
                    //再处理当前的当前用户的人脸模板数据
                    lstFaceTemp.Add(DbFace2ObjFace(SortBIOInfos.ElementAt(i)));
                }
            }
            // Flushes the last user's buffer, which no later Pin change closed.
            if (tmpFaceTemplate.Count > 0)
            {
                tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));

                tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
            }
            // All records go to the device in one call, and its code is returned.
            ret = STD_Comm.SetUserFaceTemplate(lstFaceTemp);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }
        public int STD_SetUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstTemplate, out List<string> pinList)
        {
            int ret = (int)ST_ErrorCode.Correct;
            pinList = new List<string>();
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.FaceTemp tmpTmplate;
            //排序，方便合并处理
            var SortBIOInfos = from t in lstTemplate
                               orderby t.Pin
                               select t;
            List<OBMEVAN.Data.Model.FaceTemp> tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstFaceTemp = new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            //人脸数据合并处理，只有所有照片脸部位置都检测不到的，才拆分为单个上传；然后重新合并模板和照片数据
            for (int i = 0; i < SortBIOInfos.Count(); i++)
            {
                tmpTmplate = SortBIOInfos.ElementAt(i);
                // The grouping is the same as in the overload above. The difference is in the
                // FaceId 50 branch, which adds the 50 entry before flushing the buffered photos.
                // Example: A photo, A photo, A 50, B photo sends A's 50 entry, merged A, then
                // merged B.
                if (tmpTmplate.FaceId != 50)//人脸照片
                {
                    if (tmpFaceTemplate.Count > 0 && tmpTmplate.Pin != tmpFaceTemplate[0].Pin)//相同用户的照片合并
                    {
                        tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                        lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));

                        tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
                        tmpFaceTemplate.Add(SortBIOInfos.ElementAt(i));
                    }
                    else
                        tmpFaceTemplate.Add(tmpTmplate);
                }
                else
                {
                    //先添加当前用户的人脸模板数据
                    lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));
                    //再将前面的用户数据进行合并处理
                    if (tmpFaceTemplate.Count > 0)
                    {
                        tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                        lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));
                        tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
                    }
                }
            }
            if (tmpFaceTemplate.Count > 0)
            {
                tmpTmplate = UDisk.FaceDataConverter.MergeDBFace(tmpFaceTemplate);
                lstFaceTemp.Add(DbFace2ObjFace(tmpTmplate));

                tmpFaceTemplate = new List<OBMEVAN.Data.Model.FaceTemp>();
            }
            ret = STD_Comm.SetUserFaceTemplate(lstFaceTemp);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 从设备中删除用户人脸模板
        /// </summary>
        /// <param name="lstFaceTemplate">人脸</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_DeleteUserFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstFaceTemplate)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp faceTempObj;
            OBMEVAN.Data.Model.FaceTemp tmpFaceTemplate;
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstFaceTemp = new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                tmpFaceTemplate = lstFaceTemplate[i];

                // Delete records copy the identifying fields but leave Face empty, unlike
                // DbFace2ObjFace, so no template bytes are converted for deletion.
                faceTempObj = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
                faceTempObj.ActiveTime = tmpFaceTemplate.ActiveTime;
                faceTempObj.FaceID = tmpFaceTemplate.FaceId;
                faceTempObj.Pin = tmpFaceTemplate.Pin.ToString();
                faceTempObj.Reserved = tmpFaceTemplate.Reserve;
                faceTempObj.Size = tmpFaceTemplate.Size;
                faceTempObj.Valid = tmpFaceTemplate.Valid;
                faceTempObj.VfCount = tmpFaceTemplate.VFCOUNT;
                lstFaceTemp.Add(faceTempObj);
            }
            // The whole list is deleted in one call.
            ret = STD_Comm.DeleteUserFaceTemplate(lstFaceTemp);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 清空人脸模板信息
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_ClearUserFaceTemplate()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Clears all face templates at once through ClearFaceTemplate.
            ret = STD_Comm.ClearFaceTemplate();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 获取设备上所有指静脉信息
        /// </summary>
        /// <param name="lstFingerVein">指静脉模版集合</param>
        /// <returns></returns>
        public bool STD_GetAllUserFingerVein(out List<OBMEVAN.Data.Model.FingerVein> lstFingerVein)
        {
            // STD_Comm is used directly, so InitDevice must have run first; the comm layer's bool
            // is returned as is.
            return STD_Comm.GetFingerVein(out lstFingerVein);
        }

        /// <summary>
        /// 下载指静脉到锁
        /// </summary>
        /// <param name="lstFingerVein">指静脉模板集合</param>
        /// <param name="failedList">失败集合</param>
        /// <returns></returns>
        public bool STD_SetFingerVein(List<OBMEVAN.Data.Model.FingerVein> lstFingerVein, out List<OBMEVAN.Data.Model.FingerVein> failedList)
        {
            // The comm call fills failedList, and success means at least one template went
            // through. Example: 3 sent with 1 failed returns true, 3 of 3 failed returns false,
            // and an empty input returns false because 0 >= 0.
            STD_Comm.SetFingerVein(lstFingerVein, out failedList);
            if (failedList.Count >= lstFingerVein.Count)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 读取指静脉数
        /// </summary>
        /// <returns>数量</returns>
        public int GetFingerVeinCount()
        {
            // Both counts query the same pers_biotemplate table and differ only in the
            // BiometricType filter. STD_Comm must already exist.
            string tableName = "pers_biotemplate";
            return STD_Comm.GetDeviceDataCount(tableName, BiometricType.FingerVein);
        }

        /// <summary>
        /// 读取掌静脉数
        /// </summary>
        /// <returns>数量</returns>
        public int GetPalmVeinCount()
        {
            string tableName = "pers_biotemplate";
            return STD_Comm.GetDeviceDataCount(tableName, BiometricType.PalmVein);
        }

        /// <summary>
        /// 从设备下载用户生物模板
        /// </summary>
        /// <param name="lstBioTemplate">生物信息集合</param>
        /// <param name="BioTpye">生物类型</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetUserBioPalmVeinTemplate(out List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType BioTpye)
        {
            // Unlike the fingerprint and face readers, this leaves lstBioTemplate null when
            // uninitialised.
            lstBioTemplate = null;
            if (STD_Comm == null)
                return ErrNotInitialized;
            return STD_Comm.GetUserBioPalmVeinTemplate(out lstBioTemplate, BioTpye);
        }

        //获取时间段字符串：即将时间HH:mm转为HHmm
        private string GetTimeZoneString(DateTime? StartDate, DateTime? EndDate)
        {
            // Both ends missing yields a single space, the placeholder that callers later replace
            // with eight zeros.
            if (StartDate == null && EndDate == null)
            {
                return " ";
            }
            // With only an end, the start becomes midnight of the end's date. Example: an end at
            // 18:00 gives 00:00 to 18:00 and "00001800".
            if (StartDate == null)
            {
                StartDate = new DateTime(EndDate.Value.Year, EndDate.Value.Month, EndDate.Value.Day);
            }
            // With only a start, the end becomes midnight of the same date, which is never after
            // the start, so the check below returns the placeholder.
            if (EndDate == null)
            {
                EndDate = new DateTime(StartDate.Value.Year, StartDate.Value.Month, StartDate.Value.Day);
            }
            // Only the Hours and Minutes parts are tested, so a span of zero or negative length
            // gives the placeholder. A span of exactly one day also has both parts at 0 and gives
            // it too.
            TimeSpan tSpan = EndDate.Value - StartDate.Value;
            if (tSpan.Hours <= 0 && tSpan.Minutes <= 0)
            {
                return " "; ;
            }
            // Example: 08:30 to 17:45 gives "0830" + "1745" = "08301745", eight characters per
            // day.
            return StartDate.Value.ToString("HHmm") + EndDate.Value.ToString("HHmm");
        }

        /// <summary>
        /// 得到STDSDK时间段集合,ZEM500和ZEM510,ZEM560专用，根据禁止指令039F-时间段表定义处理成STD时间段配置
        /// </summary>
        /// <param name="lstTimeZone">时间段配置</param>
        /// <param name="GenerateHolidayTZ">199-是否产生一个节假日的主时间段</param>
        /// <param name="HolidayTZId">输出199-是否产生一个节假日的主时间段时的Id，0则是没有</param>
        /// <returns></returns>
        private int GetSTDAloneSDKTimeZoneDic(List<OBMEVAN.Data.Model.AccTimeseg> lstTimeZone, out Dictionary<int, Dictionary<int, string>> DicTimeZone, bool GenerateHolidayTZ, out int HolidayTZId)
        {
            // mconut numbers every time zone handed out, starting at 1 for the all-day default.
            // Its final value, the count of ids used, is returned.
            int mconut = 0;
            DicTimeZone = new Dictionary<int, Dictionary<int, string>>();
            HolidayTZId = 0;
            OBMEVAN.Data.Model.AccTimeseg accTimesegModel;
            StringBuilder sbTimeZone;

            Dictionary<int, string> DayTZDic = new Dictionary<int, string>();
            // Entry 1 always exists: seven copies of 0000 to 2359, one per day from Sunday to
            // Saturday, each in the eight-character start-and-end form GetTimeZoneString produces.
            DayTZDic.Add(1, "00002359000023590000235900002359000023590000235900002359");
            mconut = mconut + 1;
            DicTimeZone.Add(1, DayTZDic);//因此一定得凑足7天

            // Each time segment contributes up to three week patterns, one per slot 1 to 3. Each
            // takes the next mconut as its key inside a dictionary stored under the segment id.
            for (int i = 0; i < lstTimeZone.Count; i++)
            {
                accTimesegModel = lstTimeZone[i];

                //星期日-星期六
                sbTimeZone = new StringBuilder();
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start1, accTimesegModel.sunday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start1, accTimesegModel.monday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start1, accTimesegModel.tuesday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start1, accTimesegModel.wednesday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start1, accTimesegModel.thursday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start1, accTimesegModel.friday_end1));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start1, accTimesegModel.saturday_end1));

                // A slot whose seven days are all placeholders trims to empty and is skipped.
                // Otherwise each space becomes eight zeros so every day keeps eight characters.
                // Example: only Monday 0800 to 1700 gives eight zeros, then 08001700, then five
                // more blocks of zeros.
                if ((sbTimeZone.ToString().Trim()).Length > 0)
                {
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                    {
                        DayTZDic = DicTimeZone[accTimesegModel.id];
                    }
                    else
                    {
                        DayTZDic = new Dictionary<int, string>();
                    }
                    mconut = mconut + 1;
                    DayTZDic.Add(mconut, sbTimeZone.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                        DicTimeZone[accTimesegModel.id] = DayTZDic;
                    else
                        DicTimeZone.Add(accTimesegModel.id, DayTZDic);
                }
                //星期日-星期六
                sbTimeZone = new StringBuilder();
                // Slot 2 repeats the slot 1 steps with the second start and end of each day.
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start2, accTimesegModel.sunday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start2, accTimesegModel.monday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start2, accTimesegModel.tuesday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start2, accTimesegModel.wednesday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start2, accTimesegModel.thursday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start2, accTimesegModel.friday_end2));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start2, accTimesegModel.saturday_end2));

                if ((sbTimeZone.ToString().Trim()).Length > 0)
                {
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                    {
                        DayTZDic = DicTimeZone[accTimesegModel.id];
                    }
                    else
                    {
                        DayTZDic = new Dictionary<int, string>();
                    }

                    mconut = mconut + 1;
                    DayTZDic.Add(mconut, sbTimeZone.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                    {
                        DicTimeZone[accTimesegModel.id] = DayTZDic;
                    }
                    else
                    {
                        DicTimeZone.Add(accTimesegModel.id, DayTZDic);
                    }
                }

                //星期日-星期六
                sbTimeZone = new StringBuilder();
                // Slot 3 repeats the same steps with the third start and end of each day.
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start3, accTimesegModel.sunday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start3, accTimesegModel.monday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start3, accTimesegModel.tuesday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start3, accTimesegModel.wednesday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start3, accTimesegModel.thursday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start3, accTimesegModel.friday_end3));
                sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start3, accTimesegModel.saturday_end3));

                if ((sbTimeZone.ToString().Trim()).Length > 0)
                {
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                    {
                        DayTZDic = DicTimeZone[accTimesegModel.id];
                    }
                    else
                    {
                        DayTZDic = new Dictionary<int, string>();
                    }
                    mconut = mconut + 1;
                    DayTZDic.Add(mconut, sbTimeZone.ToString().Replace(" ", "00000000"));
                    if (DicTimeZone.ContainsKey(accTimesegModel.id))
                    {
                        DicTimeZone[accTimesegModel.id] = DayTZDic;
                    }
                    else
                    {
                        DicTimeZone.Add(accTimesegModel.id, DayTZDic);
                    }
                }

                //防止用户时间段为空
                if (!DicTimeZone.ContainsKey(accTimesegModel.id))
                {
                    // A segment with no usable slot still gets one entry of 56 zeros under its id,
                    // so every input id appears in the result. Example: a segment with slots 1 and
                    // 2 filled, then an empty one, gives ids 2 and 3 to the first and 4 to the
                    // second.
                    sbTimeZone = new StringBuilder();
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    sbTimeZone.Append("00000000");
                    mconut = mconut + 1;
                    DayTZDic = new Dictionary<int, string>();
                    DayTZDic.Add(mconut, sbTimeZone.ToString());
                    DicTimeZone.Add(accTimesegModel.id, DayTZDic);
                }
            }
            #region 199-默认节假日时间段

            // The holiday zone comes from the last segment in the list with a non-blank holiday
            // slot 1, scanning backwards. That one eight-character block is repeated for all seven
            // days.
            if (GenerateHolidayTZ)
            {
                string HolidayTimeZone = "";
                for (int i = lstTimeZone.Count - 1; i >= 0; i--)
                {
                    accTimesegModel = lstTimeZone[i];
                    HolidayTimeZone = GetTimeZoneString(accTimesegModel.holidaytype1_start1, accTimesegModel.holidaytype1_end1);
                    if ((HolidayTimeZone.Trim()).Length > 0)
                    {
                        break;
                    }
                }

                if ((HolidayTimeZone.Trim()).Length > 0)
                {
                    sbTimeZone = new StringBuilder();
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    mconut = mconut + 1;
                    // HolidayTZId reports the number given to the holiday zone, stored under key
                    // 0; it stays 0 when no segment has a holiday slot. Example: after default 1
                    // and segment zones 2 to 4, the holiday zone becomes 5.
                    HolidayTZId = mconut;
                    DayTZDic = new Dictionary<int, string>();
                    DayTZDic.Add(mconut, sbTimeZone.ToString());
                    // Key 0 is reserved for the holiday entry. A segment with id 0 would already
                    // occupy it, and this Add would throw ArgumentException.
                    DicTimeZone.Add(0, DayTZDic);
                }
            }

            #endregion
            return mconut;
        }

        //得到ZEM500设备专属时间段集合
        private int GetSTDAloneSDKTimeZoneDic(List<OBMEVAN.Data.Model.AccTimeseg> lstTimeZone, out Dictionary<int, string> dicTimeZone)
        {
            // This form keys each week pattern by the zone ids stored on the segment itself,
            // TimeZone1Id to TimeZone3Id and TimeZoneHolidayId, instead of numbering them. Ids of
            // 0 or less are skipped.
            int mconut = 0;
            dicTimeZone = new Dictionary<int, string>();
            OBMEVAN.Data.Model.AccTimeseg accTimesegModel;
            StringBuilder sbTimeZone;
            for (int i = 0; i < lstTimeZone.Count; i++)
            {
                accTimesegModel = lstTimeZone[i];
                if (accTimesegModel.TimeZone1Id > 0)
                {
                    //星期日-星期六
                    sbTimeZone = new StringBuilder();
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start1, accTimesegModel.sunday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start1, accTimesegModel.monday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start1, accTimesegModel.tuesday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start1, accTimesegModel.wednesday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start1, accTimesegModel.thursday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start1, accTimesegModel.friday_end1));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start1, accTimesegModel.saturday_end1));

                    // The first segment to claim an id wins; later segments naming the same id do
                    // not replace it, and mconut counts only ids actually added.
                    if (!dicTimeZone.ContainsKey(accTimesegModel.TimeZone1Id))
                    {
                        mconut = mconut + 1;
                        dicTimeZone.Add(accTimesegModel.TimeZone1Id, sbTimeZone.ToString().Replace(" ", "00000000"));
                    }
                }
                if (accTimesegModel.TimeZone2Id > 0)
                {
                    //星期日-星期六
                    sbTimeZone = new StringBuilder();
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start2, accTimesegModel.sunday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start2, accTimesegModel.monday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start2, accTimesegModel.tuesday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start2, accTimesegModel.wednesday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start2, accTimesegModel.thursday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start2, accTimesegModel.friday_end2));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start2, accTimesegModel.saturday_end2));

                    if (!dicTimeZone.ContainsKey(accTimesegModel.TimeZone2Id))
                    {
                        mconut = mconut + 1;
                        dicTimeZone.Add(accTimesegModel.TimeZone2Id, sbTimeZone.ToString().Replace(" ", "00000000"));
                    }
                }
                if (accTimesegModel.TimeZone3Id > 0)
                {
                    //星期日-星期六
                    sbTimeZone = new StringBuilder();
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.sunday_start3, accTimesegModel.sunday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.monday_start3, accTimesegModel.monday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.tuesday_start3, accTimesegModel.tuesday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.wednesday_start3, accTimesegModel.wednesday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.thursday_start3, accTimesegModel.thursday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.friday_start3, accTimesegModel.friday_end3));
                    sbTimeZone.Append(GetTimeZoneString(accTimesegModel.saturday_start3, accTimesegModel.saturday_end3));

                    if (!dicTimeZone.ContainsKey(accTimesegModel.TimeZone3Id))
                    {
                        mconut = mconut + 1;
                        dicTimeZone.Add(accTimesegModel.TimeZone3Id, sbTimeZone.ToString().Replace(" ", "00000000"));
                    }
                }
                if (accTimesegModel.TimeZoneHolidayId > 0)
                {
                    sbTimeZone = new StringBuilder();
                    // The holiday pattern repeats holiday slot 1 for all seven days. A blank slot
                    // becomes seven spaces and, after the replacement below, 56 zeros.
                    string HolidayTimeZone = GetTimeZoneString(accTimesegModel.holidaytype1_start1, accTimesegModel.holidaytype1_end1);
                    //节假日时间段处理
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);
                    sbTimeZone.Append(HolidayTimeZone);

                    if (!dicTimeZone.ContainsKey(accTimesegModel.TimeZoneHolidayId))
                    {
                        mconut = mconut + 1;
                        dicTimeZone.Add(accTimesegModel.TimeZoneHolidayId, sbTimeZone.ToString().Replace(" ", "00000000"));
                    }
                }
            }
            // The count of distinct zone ids added, which is not necessarily the highest id.
            return mconut;
        }

        /// <summary>
        /// 设置访问权限时间段集合，ZEM500需要根据时间段转为每周对应时间段
        /// </summary>
        /// <param name="lstTimeseg">访问权限时间段集合</param>
        /// <param name="DefaultTimesegId">默认时间段Id</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetTimeZone(List<OBMEVAN.Data.Model.AccTimeseg> lstTimeseg, int DefaultTimesegId = 1)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            Dictionary<int, string> DicTimeZone;
            // Uses the id-keyed overload. Its count is not used, and the dictionary goes to the
            // device in one SetTimeZone call.
            GetSTDAloneSDKTimeZoneDic(lstTimeseg, out DicTimeZone);
            ret = STD_Comm.SetTimeZone(DicTimeZone);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 用户升级专属函数，写入设备用户及其指纹等信息
        /// </summary>
        /// <param name="lstUser">用户集合</param>
        /// <param name="dicMCGroupId_GroupId">多卡组ID_设备群组Id集合,多卡开锁的具体群组没法下载，只能判断用户是否加入了多卡组</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUserGroup(List<OBMEVAN.Data.Model.UserInfo> lstUser, Dictionary<int, int> dicMCGroupId_GroupId)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Users and the group id map are passed unchanged to the comm object.
            ret = STD_Comm.SetUserGroup(lstUser, dicMCGroupId_GroupId);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 下载多重认证指定群组的设定信息(适用于分组验证)
        /// </summary>
        /// <param name="lstGroup">群组集合(指分组的验证模式)</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetGroup(List<OBMEVAN.Data.Model.StdSDK.Group> lstGroup)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The group list is sent as given; STD_SetDoorParam and STD_InitializeDeviceData also
            // send one-element lists for group 1.
            ret = STD_Comm.SetGroup(lstGroup);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 下载多重认证指定的组合。用于组合验证(适用于多卡开门，两组或两组以上权限组的人合在一起才开得了门)
        /// </summary>
        /// <param name="lstMultiGroup">多重认证的组合集合(指多卡开门的组合)</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUnlockGroup(List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> lstMultiGroup)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The comm code is returned as is, including negative values.
            ret = STD_Comm.SetUnlockGroup(lstMultiGroup);
            return ret;
        }

        /// <summary>
        /// 下载节假日数据
        /// </summary>
        /// <param name="lstHoliday">节假日数据</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetHoliday(List<OBMEVAN.Data.Model.AccHolidays> lstHoliday)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The holiday list goes to the comm object unconverted and its code is returned as is.
            ret = STD_Comm.SetHoliday(lstHoliday);
            return ret;
        }
        #endregion

        #region IDeviceRTServer 成员
        /// <summary>
        /// Public feed of real-time records. It is raised only from STDDevServer_OnRTEvent, under
        /// lock(this).
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler RTEvent;
        public bool Std_IsRTEventNull
        {
            get { return RTEvent == null; }
        }
        /// <summary>
        /// Card-swipe feed, raised directly by STD_Comm_OnHIDNum without the lock, and only while
        /// monitoring is on.
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler SwippingCard;
        public bool IsMonitoringSwippingCard()
        {
            return SwippingCard != null;
        }
        /// <summary>
        /// Private relay that the comm handlers invoke. A null value counts as not started in
        /// STD_StartMonitor, and the comm handlers drop events while it has no subscriber.
        /// </summary>
        private event OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler OnRTEvent;
        public List<OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo> GetRTLogs(ref int errorNo)
        {
            // RaiseRTEvent's code goes into errorNo and null is returned. Records in this class
            // reach callers only through RTEvent and SwippingCard. STD_Comm must already exist.
            errorNo = STD_Comm.RaiseRTEvent();
            return null;
        }

        public bool IsMonitoring
        {
            get { return _bolMonitoring; }
        }
        /// <summary>
        ///开始实时监控开关
        /// </summary>
        /// <returns>0表示操作成功,错误码<0，请查看最近一次错误代码获取到错误原因;错误码>0表示警报信息</returns>
        /// <remarks>
        ///FingerTemplates_erase,FingerTemplates_unauthorize,FingerTemplates_duplicate,
        ///FingerTemplates_not_match,FingerTemplates_match 需要调用寻址才能触发改事件。
        ///ERR_CARD_INVALID等100001到100034事件需要调用GetRTLogEx来获取数据
        ///仅该类读卡器支持此方法</remarks>
        public int STD_StartMonitor()
        {
            int ret = (int)ST_ErrorCode.Correct;
            // The lock keeps start, stop and event relay from overlapping on this instance.
            // Starting again while OnRTEvent has a subscriber does nothing and returns Correct.
            lock (this)
            {
                if (OnRTEvent == null)
                {
                    // Registration comes first. The relay, log list and flag are set only when it
                    // succeeds, so a failed registration leaves monitoring off and the next call
                    // tries again.
                    ret = STD_Comm.RegEvent(STDDevComm.RegRTEventCode.AllEvent); //启用GLOG，当有获取记录，产生该实时事件
                    if (ret >= (int)ST_ErrorCode.Correct)
                    {
                        OnRTEvent += new OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler(STDDevServer_OnRTEvent);
                        lstRTLogs = new List<OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo>();
                        _bolMonitoring = true;
                    }
                }
            }
            return ret;
        }

        void STDDevServer_OnRTEvent(OBMEVAN.Data.Model.Machines sender, OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo RTLog)
        {
            // The same lock as start and stop, so an event cannot be raised while monitoring is
            // being switched off. With no RTEvent subscriber the event is dropped.
            lock (this)
            {
                if (RTEvent != null)
                    RTEvent(DevInfo, RTLog);
            }
        }

        /// <summary>
        ///停止实时监控开关
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_StopMonitor()
        {
            lock (this)
            {
                // Stopping when not monitoring does nothing, and Correct is returned in every
                // case.
                if (_bolMonitoring)
                {
                    if (OnRTEvent != null)
                    {
                        // The device is disconnected while the lock is held and before the relay
                        // is removed. If that raises OnDisconnected on this thread, IsMonitoring
                        // is still true and the lock is re-entrant, so a DeviceUnlink record can
                        // still go out.
                        STD_Comm.Disconnect();
                        OnRTEvent -= new OBMEVAN.Data.Model.PullSDK.DeviceRTEventHandler(STDDevServer_OnRTEvent);
                    }
                    // Clearing the flag last means that after stop both the relay and the flag are
                    // reset, so the next STD_StartMonitor registers again.
                    _bolMonitoring = false;
                    lstRTLogs = null;
                }
            }
            return (int)ST_ErrorCode.Correct;
        }
        #endregion

        #region STD_Comm Event
        private void STD_Comm_OnHIDNum(Int32 CardNumber)
        {
            // Card swipes need only a SwippingCard subscriber and an active monitor; they bypass
            // OnRTEvent and the lock.
            if (SwippingCard == null || !this.IsMonitoring)
            {
                return;
            }
            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.HIDNum;
            objRTLog.DoorStatus = "";//门磁状态
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = "";
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.Card).ToString();
            objRTLog.WarningStatus = "";

            // The raw Int32 is reinterpreted as unsigned, so card numbers above Int32.MaxValue
            // print as positive: -1 becomes "4294967295".
            objRTLog.CardNo = ((uint)CardNumber).ToString();
            SwippingCard(DevInfo, objRTLog);
        }

        private void STD_Comm_OnDisconnected()
        {
            // This handler and the connect, door, alarm and verify handlers build a Lock1 record
            // with InOutStatus "2" and the device's ID and IP. Each drops the event when no relay
            // is attached or monitoring is off.
            if (OnRTEvent == null || !this.IsMonitoring)
            {
                return;
            }

            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DeviceUnlink;
            objRTLog.DoorStatus = "";//门磁状态
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = "";
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.No).ToString();
            objRTLog.WarningStatus = "";

            // The record goes through the private relay, and from there, under the lock, to
            // RTEvent.
            OnRTEvent(DevInfo, objRTLog);
        }

        private void STD_Comm_OnConnected()
        {
            if (OnRTEvent == null || !this.IsMonitoring)
            {
                return;
            }
            // Same record shape as the disconnect handler, with DeviceLink as the event type.
            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DeviceLink;
            objRTLog.DoorStatus = "";//门磁状态
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = "";
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.No).ToString();
            objRTLog.WarningStatus = "";

            OnRTEvent(DevInfo, objRTLog);
        }

        private void STD_Comm_OnDoor(Int32 EventType)
        {
            if (OnRTEvent == null || !this.IsMonitoring)
            {
                return;
            }
            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            // Door codes map to event types: 1 and 4 are openings with DoorStatus "2", 5 is a
            // close with "1", and 53 is a door exception with "2". Any other code is Unknown with
            // no door status.
            switch (EventType)
            {
                case 1://开门(遥控开锁)
                    objRTLog.DoorStatus = "2";
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.RemoteOpen;
                    break;
                case 4://开门
                    objRTLog.DoorStatus = "2";
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.OpenDoor;
                    break;
                case 5://DOOR_CLOSE:关门
                    objRTLog.DoorStatus = "1";
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.CloseDoor;
                    break;
                case 53://AUX
                    objRTLog.DoorStatus = "2";
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DoorException;
                    break;
                default://其他
                    objRTLog.DoorStatus = "";//门磁状态
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.Unknown;
                    break;
            }
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = "";
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.No).ToString();
            objRTLog.WarningStatus = "";

            OnRTEvent(DevInfo, objRTLog);
        }

        private void STD_Comm_OnAlarm(Int32 AlarmType, Int32 EnrollNumber, Int32 Verified)
        {
            if (OnRTEvent == null || !this.IsMonitoring)
            {
                return;
            }
            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.DoorStatus = "";//门磁状态
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            // Pin carries the enrolment number the alarm reports, and WarningStatus is "1" for
            // every alarm.
            objRTLog.Pin = EnrollNumber.ToString();
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.No).ToString();
            objRTLog.WarningStatus = "1";
            // Only 34, 55, 58 and 59 get specific event types, as the inline notes say; every
            // other alarm code becomes the generic Alarm type.
            switch (AlarmType)
            {
                case 34://NOT_CLOSE_DETECT：强行打开报警,撬报警信息
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.OpenIllegally;
                    break;
                case 55://USER_ALARM_9：威胁密码报警
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.ThreatAlarm;
                    break;
                case 58://THREAT_ALARM：防拆报警信息
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DurressTcpip;
                    break;
                case 59://THREAT_OPEN：防胁迫开门报警信息
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.DurressOpen;
                    break;
                default://其他
                    objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.Alarm; ;
                    break;
            }
            OnRTEvent(DevInfo, objRTLog);
        }

        private void STD_Comm_OnAttTransaction(string EnrollNumber, Int32 IsInValid, Int32 AttState, Int32 VerifyMethod
            , Int32 Year, Int32 Month, Int32 Day, Int32 Hour, Int32 Minute, Int32 Second, Int32 WorkCode)
        {
            if (OnRTEvent == null || !this.IsMonitoring)
            {
                return;
            }
            // blnIsTFT is inferred from UserExtFmt above 0, separately from the stored
            // IsTFTMachine flag. The two together decide below whether the verify code is
            // filtered.
            bool blnIsTFT = (DevInfo.UserExtFmt > 0);//是否为彩屏机

            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            //1、判断验证方式如果是因组合方式引起的则转为系统定义的验证类型
            DateTime i;
            // The record time is the device's own timestamp, not DateTime.Now. Impossible parts
            // such as month 13 make the DateTime constructor throw ArgumentOutOfRangeException.
            i = new DateTime(Year, Month, Day, Hour, Minute, Second);
            objRTLog.CardNo = "";
            objRTLog.Date = i;
            objRTLog.DevID = STD_Comm.Device.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.DoorStatus = "";//门磁状态
            // InOutStatus puts the attendance state in the high bits with AttState << 4. It is
            // OR-ed with 2 when IsInValid is 255 after the byte cast and with AttState + 10
            // otherwise. Example: AttState 1 and IsInValid 1 give 16 | 11 = 27; AttState 0 and
            // IsInValid -1, which casts to 255, give 2.
            objRTLog.InOutStatus = ((AttState << 4) | ((byte)(IsInValid) == 255 ? 2 : (AttState + 10))).ToString();
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = EnrollNumber;
            objRTLog.StatusInfo = "";
            // A record counts as valid attendance only when IsInValid is neither 0 nor 255 after
            // the byte cast, so both -1 and 0 give InvalidAtt.
            objRTLog.EType =
                    IsInValid != 0 && (byte)IsInValid != 255 ? OBMEVAN.Data.Model.PullSDK.EventType.ValidAtt :
                OBMEVAN.Data.Model.PullSDK.EventType.InvalidAtt;
            // The verify code is filtered unless UserExtFmt marks a colour unit while the
            // IsTFTMachine flag is false; only in that case is the raw number passed through.
            if (!blnIsTFT || DevInfo.IsTFTMachine)
            {
                switch (VerifyMethod)
                {
                    case 0://指纹验证成功
                        objRTLog.VerifyType = "0";
                        break;
                    case 1://卡验证成功
                        objRTLog.VerifyType = "1";
                        break;
                    case 2://密码、工号验证成功
                        objRTLog.VerifyType = "2";
                        break;
                    case 4://指纹或密码或卡验证成功
                        objRTLog.VerifyType = "4";
                        break;
                    case 15://人脸验证成功
                        objRTLog.VerifyType = "15";
                        break;
                    case 21://指静脉验证成功
                        objRTLog.VerifyType = "21";
                        break;
                    case 22://指静脉+卡
                        objRTLog.VerifyType = "22";
                        break;
                    case 23://指静脉+密码
                        objRTLog.VerifyType = "23";
                        break;
                    case 24://指静脉+卡+密码
                        objRTLog.VerifyType = "24";
                        break;
                    default:
                        {
                            // Listed codes keep their own number. An unlisted code keeps its
                            // number only if VerifiedType defines it, and otherwise becomes "200".
                            objRTLog.VerifyType = "200";
                            if (Enum.IsDefined(typeof(OBMEVAN.Data.Model.PullSDK.VerifiedType), VerifyMethod))
                            {
                                objRTLog.VerifyType = VerifyMethod.ToString();
                            }
                            break;
                        }
                }
            }
            else
            {
                objRTLog.VerifyType = VerifyMethod.ToString();
            }
            objRTLog.WarningStatus = "";
            OnRTEvent(DevInfo, objRTLog);
        }

        private void STD_Comm_OnVerify(Int32 UserID)
        {
            //接连普通终端，UserID小于0表示验证失败，大于0表示验证成功；
            if (OnRTEvent == null || UserID > 0 || !this.IsMonitoring)
            {
                return;
            }
            OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo objRTLog = new OBMEVAN.Data.Model.PullSDK.ObjRTLogInfo();
            objRTLog.Date = DateTime.Now;
            objRTLog.DevID = DevInfo.ID;
            objRTLog.DoorID = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();//门
            objRTLog.EType = OBMEVAN.Data.Model.PullSDK.EventType.NormalFingerPrintOpen;
            objRTLog.DoorStatus = "";//门磁状态
            objRTLog.InOutStatus = "2";
            objRTLog.IP = STD_Comm.Device.IP;
            objRTLog.Pin = "";
            objRTLog.StatusInfo = "";
            objRTLog.VerifyType = ((int)OBMEVAN.Data.Model.PullSDK.VerifiedType.No).ToString();
            objRTLog.WarningStatus = "";

            OnRTEvent(DevInfo, objRTLog);
        }
        #endregion

        #region 其他函数
        /// <summary>
        /// 清空终端数据(清空访问权限和群组,多重验证,时间段,锁参数,事件记录,指纹,卡,门磁等数据，清空后需重新登录设备才能重新获取TCPIP标志,源自7/8代版本)
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ClearKeeperData()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The clear is a single comm call, and its code is passed back.
            ret = STD_Comm.ClearKeeperData();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 初始化设备数据(之前为STD_InitializeDevice，已修改)
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_InitializeDeviceData()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Initialisation starts from ClearKeeperData and then restores a minimal setup. Each
            // step ends the method on a negative code, leaving the device only partly restored.
            ret = STD_Comm.ClearKeeperData();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //删除设置为0号时间段
            Dictionary<int, string> timeZoneDic = new Dictionary<int, string>();
            // Time zone 1 is written as all day, every day, the same default string
            // GetSTDAloneSDKTimeZoneDic puts under id 1.
            timeZoneDic.Add(1, "00002359000023590000235900002359000023590000235900002359");
            ret = STD_Comm.SetTimeZone(timeZoneDic);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //因组合
            List<OBMEVAN.Data.Model.StdSDK.Group> lstGroup = new List<OBMEVAN.Data.Model.StdSDK.Group>();
            OBMEVAN.Data.Model.StdSDK.Group finalDetail = new OBMEVAN.Data.Model.StdSDK.Group();
            // Group 1 uses time zone 1, written just above, is valid on holidays and has verify
            // mode 0.
            finalDetail.GroupNo = 1;
            finalDetail.TimeZoneId1 = 1;
            finalDetail.TimeZoneId2 = 0;
            finalDetail.TimeZoneId3 = 0;
            finalDetail.ValidOnHoliday = 1;
            finalDetail.VerifyMode = 0;
            lstGroup.Add(finalDetail);
            ret = STD_Comm.SetGroup(lstGroup);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            OBMEVAN.Data.Model.PullSDK.ObjMultimCard muldoor;
            List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard> lstMuldoor = new List<OBMEVAN.Data.Model.PullSDK.ObjMultimCard>();
            muldoor = new OBMEVAN.Data.Model.PullSDK.ObjMultimCard();
            // The single unlock combination for Lock1 names group 1 only; the other four group
            // slots are "0".
            muldoor.DoorId = ((int)OBMEVAN.Data.Model.PullSDK.DoorType.Lock1).ToString();
            muldoor.Group1 = "1";
            muldoor.Group2 = "0";
            muldoor.Group3 = "0";
            muldoor.Group4 = "0";
            muldoor.Group5 = "0";
            muldoor.Index = "1";
            lstMuldoor.Add(muldoor);
            ret = STD_Comm.SetUnlockGroup(lstMuldoor);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            //刷新设置
            STD_Comm.RefreshData();
            // RefreshData's result is not read, so the unlock-group code is what comes back.
            return ret;
        }

        /// <summary>
        /// 升级控制器的固件
        /// </summary>
        /// <param name="FileName">固件升级文件名</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_UpdateFirmware(string FileName)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The file name goes to the comm object unchanged, and its code is passed back.
            ret = STD_Comm.UpdateFirmware(FileName);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 获取门磁状态
        /// </summary>
        /// <param name="StateCode">门状态,0x0=DOOR_CLOSED门关闭,0x1=DOOR_OPENED门打开,0x3=未检测到门信号</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_GetDoorState(out int StateCode)
        {
            int ret = (int)ST_ErrorCode.Correct;
            StateCode = 0;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // StateCode is 0 on an uninitialised call; otherwise the comm object fills it.
            ret = STD_Comm.GetDoorState(out StateCode);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 清空管理员权限
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ClearAdministrators()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Administrator rights are cleared in one comm call.
            ret = STD_Comm.ClearAdministrators();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 关闭终端机
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_ShutdownDevice()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Shutting down goes through PowerOffDevice, and its code is passed back.
            ret = STD_Comm.PowerOffDevice();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 事件上传(事件上传(此命令用于震动感应、提拔感应、防篡改检测、门被打开、门被关闭、时间类事件)，括触发开卡的卡号，触发开门的时候锁状态，出门开关状态、是否报警情况等情况)源于用户自定义的6/7代版本
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_RaiseEvent()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The same comm call GetRTLogs makes, here with the init check and the code returned
            // directly.
            ret = STD_Comm.RaiseRTEvent();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 指纹特征
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.STD_FingerFeature FingerFeature
        {
            // These accessors forward straight to the current comm object, so InitDevice must run
            // before subscribing. Subscriptions made before a later InitDevice stay on the
            // replaced instance.
            add { STD_Comm.OnFingerFeature += value; }
            remove { STD_Comm.OnFingerFeature -= value; }
        }
        /// <summary>
        /// 录入指纹事件
        /// </summary>
        public event OBMEVAN.Data.Model.PullSDK.STD_OnEnrollFinger OnEnrollFinger
        {
            add { STD_Comm.OnEnrollFinger += value; }
            remove { STD_Comm.OnEnrollFinger -= value; }
        }

        /// <summary>
        /// 开始录入指纹
        /// </summary>
        /// <param name="Pin">用户指纹</param>
        /// <param name="FingerId">要录入的指纹的索引(0-9)</param>
        /// <param name="Flag">添加的模板类型，1表示需要判重，0表示不需要判重</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_StartEnroll(string Pin, int FingerId, int Flag = 1)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Pin, finger index and duplicate-check flag are passed unchanged; Flag defaults to 1.
            ret = STD_Comm.StartEnroll(Pin, FingerId, Flag);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 开始指纹识别
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_StartIdentify()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Identification starts on the device, and its code is passed back.
            ret = STD_Comm.StartIdentify();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_CancelOperation()
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // The cancel goes through the comm object's CancelOperation.
            ret = STD_Comm.CancelOperation();
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置开门时间段
        /// </summary>
        /// <param name="TZId">时间段Id</param>
        /// <returns>错误码，成功则返回0:DevOptionValue到NormalOpenTZ，misc_options到DOTZ，两个都可以识别，两个都赋值了</returns>
        public int STD_SetOpenTimeZone(int TZId)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Opening and closing time zones use the ~DOTZ and ~DCTZ options. STD_SetDoorParam
            // calls this opening one on colour units.
            ret = STD_Comm.SetSysOption("~DOTZ", TZId.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 设置关闭时间段
        /// </summary>
        /// <param name="TZId">时间段Id</param>
        /// <returns>错误码，成功则返回0:DevOptionValue到NormalCloseTZ，misc_options到DCTZ，两个都可以识别，两个都赋值了</returns>
        public int STD_SetCloseTimeZone(int TZId)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.SetSysOption("~DCTZ", TZId.ToString(), true);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 发送大文件，需谨慎使用
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="EnabledTimeOut">默认10分钟</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SendFile(string FileName, int EnabledTimeOut = 600)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // EnabledTimeOut is passed on unchanged. The default 600 matches the ten minutes in
            // the parameter note, so it is counted in seconds.
            ret = STD_Comm.SendFile(FileName, EnabledTimeOut);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 获取SDK版本号
        /// </summary>
        /// <returns>SDK版本</returns>
        public string GetSDKVersion()
        {
            string ret;
            // The version string comes back through the out parameter, and STD_Comm must already
            // exist.
            STD_Comm.GetSDKVersion(out ret);
            return ret;
        }


        public int ConnectExt(int TimeOut)
        {
            // Forwards to Connect, so the timeout has no effect here either.
            return Connect(TimeOut); ;
        }

        /// <summary>
        /// 上传指纹到设备
        /// </summary>
        /// <param name="lstBioTemplate">指纹模板集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        public int STD_SetUserFPTemplate(List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate)
        {
            // Empty input succeeds before the init check, as in the Template overload. Other lists
            // are sent as Fvfp bio templates in one call.
            if (lstBioTemplate == null || lstBioTemplate.Count <= 0)
            {
                return (int)ST_ErrorCode.Correct;
            }
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            ret = STD_Comm.SetUserBioTemplate(lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType.Fvfp);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }


        /// <summary>
        /// 上传用户生物模板到设备
        /// </summary>
        /// <param name="lstBioTemplate">用户生物模板集合</param>
        /// <returns>错误码，成功则返回0，其他错误码请参见错误码章节</returns>
        /// <remarks>仅该类读卡器支持此方法</remarks>
        public int STD_SetUserFaceTemplate(List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate)
        {
            int ret = (int)ST_ErrorCode.Correct;
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // Sent as Fvface bio templates in one call, with no merging of photos as in the
            // FaceTemp overloads.
            ret = STD_Comm.SetUserBioTemplate(lstBioTemplate, OBMEVAN.Data.Model.BioTemplateType.Fvface);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        public int SearchDevice(out string buffer)
        {
            int ret = (int)ST_ErrorCode.Correct;
            buffer = "";
            if (STD_Comm == null)
            {
                return ErrNotInitialized;
            }
            ret = (int)ST_ErrorCode.Correct;

            // buffer is the empty string on an uninitialised call and is filled by the comm object
            // otherwise.
            ret = STD_Comm.SearchDevice(out buffer);
            if (ret < (int)ST_ErrorCode.Correct)
            {
                return ret;
            }
            return ret;
        }

        public int SearchDeviceEx(out List<ZKDeviceInfo> _list, string address)
        {
            if (STD_Comm == null)
            {
                // On an uninitialised call the out list is created empty, so callers can iterate
                // it.
                _list = new List<ZKDeviceInfo>();
                return ErrNotInitialized;
            }
            // The comm result is an ST_ErrorCode compared directly: Correct becomes 0 and any
            // other code is reported as -1.
            if (STD_Comm.SearchDeviceEx(out _list, address) == ST_ErrorCode.Correct)
                return 0;
            else
                return -1;
        }

        public List<OBMEVAN.Data.Model.PullSDK.ObjMachine> STD_SearchDeviceEx(string address)
        {
            List<OBMEVAN.Data.Model.PullSDK.ObjMachine> list = new List<OBMEVAN.Data.Model.PullSDK.ObjMachine>();
            List<ZKDeviceInfo> _list;
            // The search code is not checked. A failed search leaves an empty list, and each
            // device found contributes only its IP, MAC and SN.
            SearchDeviceEx(out _list, address);
            if (_list != null && _list.Count > 0)
                _list.ForEach((item) =>
                {
                    list.Add(new OBMEVAN.Data.Model.PullSDK.ObjMachine() { IP = item.IPAddress, MAC = item.Mac, SN = item.SN });
                });
            return list;
        }

        private void InitModel(OBMEVAN.Data.Model.PullSDK.ObjMachine model, string data)
        {
            // Splits on both commas and tabs, then keeps only parts of the exact form key=value
            // with a non-empty value.
            string[] datas = data.Split(",\t".ToCharArray());
            if (datas != null && datas.Length > 0)
            {
                string tData;
                for (int i = 0; i < datas.Length; i++)
                {
                    string[] str = datas[i].Split('=');
                    if (str != null && str.Length == 2)
                    {
                        if (string.IsNullOrEmpty(str[1]))
                            continue;
                        // Keys lose any ~ and match without regard to case. A value of "null", in
                        // any letter case, counts as empty.
                        str[0] = str[0].Replace("~", "");
                        tData = str[1];
                        if (string.IsNullOrWhiteSpace(tData) || tData.Trim().ToLower() == "null".ToLower())
                            tData = string.Empty;
                        // Each field is filled only while it is still blank, so the first
                        // occurrence of a key wins; name and device both feed Device, and tcpip
                        // and ip both feed IP. Example: "~Name=D1,Device=D2" leaves Device as
                        // "D1".
                        switch (str[0].ToLower())
                        {
                            case "name":
                            case "device":
                                if (string.IsNullOrWhiteSpace(model.Device))
                                    model.Device = tData;
                                break;
                            case "port":
                                // Port is taken only while it is 0, and its value must be numeric,
                                // since Convert.ToInt32 throws FormatException on text or on the
                                // empty string that a "null" value becomes.
                                if (model.Port == 0 || string.IsNullOrWhiteSpace(model.Port.ToString()))
                                    model.Port = Convert.ToInt32(tData);
                                break;
                            case "mac":
                                if (string.IsNullOrWhiteSpace(model.MAC))
                                    model.MAC = tData;
                                break;
                            case "tcpip":
                            case "ip":
                                if (string.IsNullOrWhiteSpace(model.IP))
                                    model.IP = tData;
                                break;
                            case "sn":
                                if (string.IsNullOrWhiteSpace(model.SN))
                                    model.SN = tData;
                                break;
                            case "protype":
                                if (string.IsNullOrWhiteSpace(model.Protype))
                                    model.Protype = tData;
                                break;
                            case "ver":
                                if (string.IsNullOrWhiteSpace(model.Ver))
                                    model.Ver = tData;
                                break;
                            case "gateipaddress":
                                if (string.IsNullOrWhiteSpace(model.GATEIPAddress))
                                    model.GATEIPAddress = tData;
                                break;
                            case "netmask":
                                if (string.IsNullOrWhiteSpace(model.NetMask))
                                    model.NetMask = tData;
                                break;
                            case "machinetype":
                                if (string.IsNullOrWhiteSpace(model.MachineType))
                                    model.MachineType = tData;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Static switch for the trace lines in STD_GetDeviceParam; it starts false, so those lines
        /// stay silent unless it is set.
        /// </summary>
        private static bool isPrint = false;
    }
}

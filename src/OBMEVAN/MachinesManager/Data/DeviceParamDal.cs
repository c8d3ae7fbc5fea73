/*
 * Reads and writes access-controller device settings through the m_devServer object inherited from
 * BaseServer, mostly as comma-separated Name=Value parameter text and sometimes as rows of a
 * device table. Reads pass a 10 MiB or 10 KiB byte buffer to GetDeviceParam or GetDeviceData,
 * narrow it with GetDataBuffer, decode it to text and map the names onto model objects, either
 * through DataConvert.InitModel or by matching lower-cased names by hand. Writes build the same
 * kind of text from model fields or arguments and hand it to SetDeviceParam, SetDeviceData or
 * ModifyIPAddress. Many methods check m_devServer first and return m_errorNo (-999) when it is
 * null; GetParamsValues is the shared read helper behind GetBaseParam and GetBiometricParam. Door
 * reads and SetDoorParam use one field mapping, so values read for extended Dm10 doors land in the
 * fields that are later written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model.PullSDK;
using System.Diagnostics;
using OBMEVAN.Utils;
using OBMEVAN.Framework;
using OBMEVAN.Data.Model;
namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 设备参数访问类
    /// </summary>
    public class DeviceParamDal : BaseServer, IDeviceParam
    {
        /// <summary>
        /// Result returned by the methods that check m_devServer when it is null, and by reads that
        /// never reach the device; -999 keeps it apart from the non-negative results that the code
        /// here treats as success.
        /// </summary>
        private int m_errorNo = -999;

        /// <summary>
        /// Shared by all instances. When true, GetBaseParam writes each raw parameter reply to the
        /// error log so device text can be compared with the parsed model. It starts false and
        /// nothing in this class changes it.
        /// </summary>
        private static bool isPrint = false;

        /// <summary>
        /// 类型初始化
        /// </summary>
        /// <param name="ia"></param>
        public DeviceParamDal(IApplication ia)
            : base(ia)
        { }

        /// <summary>
        /// 获取设备基本参数
        /// </summary>
        /// <param name="model"></param>
        public int GetBaseParam(ObjDeviceParam model)
        {
            // Fills the model from up to five reads: a base parameter set, an extended feature
            // set, a D800 multi-lock probe with its extension count, and a biometric set. Each
            // reply is parsed into model fields and also appended to sb, whose text becomes
            // model.Parameters. A failed first read returns its code with the model untouched;
            // failures of the later reads are skipped and do not change nRet.
            StringBuilder sb;
            // Stays -999 if the device server or the model is missing; otherwise it takes the
            // result of the first read only.
            int nRet = m_errorNo;
            if (m_devServer != null && model != null)
            {
                // 10485760 bytes is 10 * 1024 * 1024, a 10 MiB reply buffer allocated on every
                // call.
                int bufLen = 10485760;
                byte[] buff = new byte[bufLen];

                //SerialNumber`流水号
                //FirmVer`版本号
                //RS232BaudRate`RS232 的波特率
                //DeviceName`设备名
                //LockCount`门的数量
                //ReaderCount`读卡器数量
                //AuxInCount`辅助输入点个数
                //AuxOutCount`辅助输出点个数
                //MachineType`机型
                //IsOnlyRFMachine`是否 IC 机。说明：是否只有射频卡识别功能
                //MaxUserCount`允许最大用户数量（包括管理员数量）
                //MaxAttLogCount`允许最大记录数
                //MaxUserFingerCount`允许最多指纹（可读参数） 
                //MThreshold`指纹比对的阈值
                //ZKFPVersion`指纹算法版本（9.0 或 10.0）
                //BackupTime`实时监控记录数据自动备份时间
                //Door4ToDoor2`门 4 当 2 功能是否启用
                //IPAddress`IP 地址
                //GATEIPAddress`网关 IP 地址
                //NetMask`网络掩码
                //SimpleEventType`验证成功且启动声光时，是否显示事件类型
                //FvFunOn`是否启动人脸功能（0、不启用；1、启用）
                //PC485AsInbio485`是否启用 RC485 作为韦根信号的的输出（0、不启用；1、启用）
                //MasterInbio485`是否启动经典的 RS485（0、不启用；1、启用）
                //DeviceID`设备号
                //~CardFormatFunOn`卡格式的编号方式：0、十进制形式编号（如王水 Weigand 34，实际卡号为 5 个 10 进制数）；1 16 进制格式编号（如韦根 34，卡号为 8 位或者 10 位 的 16 进制数）
                string command = "~SerialNumber,FirmVer,RS232BaudRate,~DeviceName,LockCount,ReaderCount,AuxInCount,AuxOutCount,MachineType,~IsOnlyRFMachine,~MaxUserCount,~MaxAttLogCount,~MaxUserFingerCount,MThreshold,~ZKFPVersion,BackupTime,Door4ToDoor2,IPAddress,GATEIPAddress,NetMask,SimpleEventType,FvFunOn,PC485AsInbio485,MasterInbio485,DeviceID,~CardFormatFunOn,~Ext485ReaderFunOn";
                // Passing ref buff[0] hands the start of the array to the device call, with bufLen
                // as its size. A negative result means failure and skips all parsing below.
                nRet = m_devServer.GetDeviceParam(ref buff[0], bufLen, command);
                if (nRet >= 0)
                {
                    sb = new StringBuilder();
                    // The reply is narrowed with GetDataBuffer and then decoded with the system
                    // default code page. Every read in this class follows these two steps, but the
                    // two door reads decode as UTF-8.
                    buff = buff.GetDataBuffer(false);
                    string req = System.Text.Encoding.Default.GetString(buff);
                    // Builds the Parameters text: '~' prefixes are dropped, and a comma is added
                    // unless the reply already ends with one, so the next chunk appends cleanly.
                    // For example, the reply "~SerialNumber=A,LockCount=4" becomes
                    // "SerialNumber=A,LockCount=4,".
                    sb.AppendFormat("{0}{1}", req.Replace("~", ""), req.EndsWith(",") ? "" : ",");
                    if (isPrint)
                        Log.LogHelper.Error(req, null);
                    if (!string.IsNullOrEmpty(req))
                    {
                        // The first reply is turned into tab-separated Name=Value pairs before
                        // InitModel. The later replies below are passed to InitModel with their
                        // commas unchanged.
                        req = req.Replace(",", "\t");
                        DataConvert.InitModel(model, req);

                        //是否使用人脸算法
                        int lr;
                        string param;
                        //FaceFunOn`是否使用人脸算法
                        //CompatOldFirmware`是否兼容旧版
                        //FingerFunOn`是否使用指纹算法
                        //VerifyStyles`读卡器验证方式
                        //EventTypes` 事件类型
                        //PC485AsInbio485`是否启用 RC485 作为韦根信号的的输出（0、不启用；1、启用）
                        //MasterInbio485`是否启动经典的 RS485（0、不启用；1、启用）
                        //RS232BaudRate`RS232 的波特率
                        //RS485On`普通型主机485功能是否打开
                        //RS232On`RS232功能是否打开
                        //~CardFormatFunOn`卡格式的编号方式：0、十进制形式编号（如王水 Weigand 34，实际卡号为 5 个 10 进制数）；1 16 进制格式编号（如韦根 34，卡号为 8 位或者 10 位 的 16 进制数）
                        //ExtAuxBoardFunOn`扩展板功能是否打开
                        //MaxExtLockCount`扩展门数量
                        //MaxExtReaderCount`扩展读卡器数量
                        //MaxExtAuxInCount`扩展辅助输入数量
                        //MaxExtAuxOutCount`扩展辅助输出数量
                        //Language`语言环境
                        lr = GetParamsValues("~RFCardOn,FaceFunOn,CompatOldFirmware,FingerFunOn,VerifyStyles,EventTypes,PC485AsInbio485,MasterInbio485,RS232BaudRate,RS485On,RS232On,~CardFormatFunOn,ExtAuxBoardFunOn,MaxExtLockCount,MaxExtReaderCount,MaxExtAuxInCount,MaxExtAuxOutCount,Language", out param);
                        if (isPrint)
                            Log.LogHelper.Error(param, null);
                        // The extended set is applied only when the read succeeded and returned
                        // non-blank text. Otherwise the model keeps what the base read set.
                        if (lr >= 0 && param != null && "" != param.Trim())
                        {
                            sb.AppendFormat("{0}{1}", param.Replace("~", ""), param.EndsWith(",") ? "" : ",");
                            DataConvert.InitModel(model, param);
                        }

                        ///Dm10LockFunOn`是否使用D800（一个门支持多把锁）
                        lr = GetParamsValues("~Dm10LockFunOn", out param);
                        // A reply of just "~Dm10LockFunOn=" (the name with no value) or of 0 means
                        // no multi-lock support and is treated as absent.
                        if (lr >= 0 && param != null && "" != param.Trim() && "~Dm10LockFunOn=" != param.Trim() && "~Dm10LockFunOn=0" != param.Trim())
                        {
                            // D800 support overrides the extended lock count with 8 and marks the
                            // model as extended. The door methods below make their own IsExtend
                            // check, on m_devServer.DevInfo.
                            model.MaxExtLockCount = 8;//如果支持D800那么最大扩展门数量为8.
                            model.IsExtend = 1;
                            // The reply is recorded twice in Parameters, once under its own name
                            // and once renamed to IsExtend. For example, "~Dm10LockFunOn=1" adds
                            // "Dm10LockFunOn=1," and then "IsExtend=1,".
                            sb.AppendFormat("{0}{1}", param.Replace("~", ""), param.EndsWith(",") ? "" : ",");
                            if (lr >= 0 && param != null && "" != param.Trim())
                            {
                                if (!string.IsNullOrEmpty(param))
                                {
                                    sb.AppendFormat("{0},", param.Replace("~Dm10LockFunOn", "IsExtend"));
                                }
                            }
                            // The extension count is read only for D800 devices and goes only into
                            // the Parameters text, renamed to MaxExtLockCount;
                            // model.MaxExtLockCount keeps the 8 set above. For example,
                            // "~DM10ExtCount=3" adds "MaxExtLockCount=3,".
                            lr = GetParamsValues("~DM10ExtCount", out param);
                            if (lr >= 0 && param != null && "" != param.Trim())
                            {
                                if (!string.IsNullOrEmpty(param))
                                {
                                    sb.AppendFormat("{0},", param.Replace("~DM10ExtCount", "MaxExtLockCount"));
                                }
                            }
                        }

                        //生物认证类型`生物认证类型
                        //BiometricType`生物认证类型
                        //BiometricVersion`生物认证模块版本
                        //BiometricMaxCount`生物认证模块最大支持数量
                        //BiometricUsedCount`生物认证模块已注册数量
                        lr = GetParamsValues("MachineType,BiometricType,BiometricVersion,BiometricMaxCount,BiometricUsedCount", out param);
                        if (isPrint)
                            Log.LogHelper.Error(param, null);
                        if (lr >= 0 && param != null && "" != param.Trim())
                        {
                            // Biometric fields are handled like the extended set. MachineType is
                            // requested both here and in the base read, so it appears twice in
                            // Parameters.
                            sb.AppendFormat("{0}{1}", param.Replace("~", ""), param.EndsWith(",") ? "" : ",");
                            DataConvert.InitModel(model, param);
                        }

                    }
                    // An empty first reply still appends a lone comma, because "" does not end
                    // with ','. That comma is trimmed here, leaving Parameters as an empty string.
                    // In every case only the final trailing comma is removed.
                    if (sb != null && sb.Length > 0)
                    {
                        if (sb[sb.Length - 1] == ',')
                        {
                            sb.Remove(sb.Length - 1, 1);
                        }
                        model.Parameters = sb.ToString();
                    }
                }
                buff = null;
            }
            return nRet;
        }
        /// <summary>
        /// 删除扩展信息
        /// </summary>
        /// <returns></returns>
        public int DeleteExtendInfo(List<ObjReaderProperty> model)
        {
            // Issues one delete on the readerproperty device table, with the other two arguments
            // empty, and returns the device result as is. It needs m_devServer to be set, since
            // there is no null check here.
            int ret = m_devServer.DeleteDeviceData("readerproperty", "", "");
            return ret;
        }

        /// <summary>
        /// 根据单独的参数获得生物认证信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="biometricParam"></param>
        private void GetBiometricParam(ObjDeviceParam model, string biometricParam)
        {
            // Reads one named biometric parameter and stores the text after '=' in the matching
            // model field. A failed or blank read leaves the model as it was.
            string value = string.Empty;
            int lr = GetParamsValues(biometricParam, out value);
            if (lr >= 0 && value != null && "" != value.Trim())
            {
                // When a NUL character appears after the first position, everything after it is
                // dropped before the text is split.
                int index = value.IndexOf('\0');
                if (index > 0)
                {
                    value = value.Substring(0, index + 1);
                }
                string[] valueArr = value.Split(new char[] { '=' });
                // A reply without '=' has nothing to assign, so the method returns without
                // changing the model.
                if (valueArr.Length < 2)
                    return;
                // Matching is case-insensitive and uses the requested name, not the name in the
                // reply. For example, asking for "BiometricType" and getting "BiometricType=X"
                // sets BiometricType to "X". Only the second '='-separated part is used, and an
                // unrecognised name changes nothing.
                switch (biometricParam.ToLower())
                {
                    case "biometrictype":
                        model.BiometricType = valueArr[1];
                        break;
                    case "biometricversion":
                        model.BiometricVersion = valueArr[1];
                        break;
                    case "biometricmaxcount":
                        model.BiometricMaxCount = valueArr[1];
                        break;
                    case "biometricusedcount":
                        model.BiometricUsedCount = valueArr[1];
                        break;
                    default:
                        break;
                }
            }
        }



        /// <summary>
        /// 获取WiFi参数
        /// </summary>
        public int GetWifiInfo(ObjDeviceWifi model)
        {
            // Needs m_devServer to be set, because it is used without a null check. The method
            // returns the device read's result code.
            int nRet = m_errorNo;
            int bufLen = 10485760;
            byte[] buff = new byte[bufLen];
            string command = "WirelessSSID,WirelessKey,WirelessAddr,WirelessMask,WirelessGateWay,WIFI,WirelessOn";
            // Requests seven wireless parameters in one comma-separated list, in the same form as
            // the GetBaseParam reads.
            nRet = m_devServer.GetDeviceParam(ref buff[0], bufLen, command);
            if (nRet >= 0)
            {
                buff = buff.GetDataBuffer(false);
                string req = System.Text.Encoding.Default.GetString(buff);
                // WIFI=1,设备有该模块
                //WIFI=0，设备没有该模块
                //WirelessOn=0无WIFI模块
                //WirelessOn=1有WIFI模块


                req = req.Replace(",", "\t");
                // Commas become tabs before InitModel, the same preparation GetBaseParam gives its
                // first reply.
                DataConvert.InitModel(model, req);
                // WirelessDHCP is not requested from the device and is set to 0 after parsing, so
                // after a successful read the model reports DHCP as 0.
                model.WirelessDHCP = 0;
            }
            return nRet;
        }
        /// <summary>
        /// 设置WiFi参数
        /// </summary>
        public int SetWifiInfo(ObjDeviceWifi model)
        {
            int nRet = m_errorNo;
            string strProtocol = "UDP";
            string strIPAddress = "255.255.255.255";
            // For example, MAC "M", SSID "S" and key "K" give
            // "MAC=M,WirelessSSID=S,WirelessKey=K,WirelessAddr=…". The address, mask and gateway
            // follow in that order, inserted exactly as the model holds them.
            string info = "MAC=" + model.MAC + ",WirelessSSID=" + model.WirelessSSID + ",WirelessKey=" + model.WirelessKey +
                ",WirelessAddr=" + model.WirelessAddr + ",WirelessMask=" + model.WirelessMask + ",WirelessGateWay=" + model.WirelessGateWay;
            nRet = m_devServer.ModifyIPAddress(strProtocol, strIPAddress, info);
            return nRet;
        }

        /// <summary>
        /// 获得调试信息
        /// </summary>
        public void GetDebugInfo(ObjDeviceParam model)
        {
            // Logs only when the fingerprint version string is anything but "10", including null.
            // The entry names the device IP and version and then lists every frame of the current
            // call stack, one method per line, at error level.
            if (model.ZKFPVersion != "10")
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0} FPVersion: {1} Call stack =>\r\n", model.IPAddress, model.ZKFPVersion);
                StackTrace current = new StackTrace();
                for (int i = 0; i < current.FrameCount; i++)
                {
                    sb.AppendFormat("MethodName: {0}; ", current.GetFrame(i).GetMethod());
                    sb.Append("\r\n");
                }
                Log.LogHelper.Error(sb.ToString(), null);
            }
        }

        /// <summary>
        ///设置门多卡开门
        /// </summary>
        /// <param name="isOpen">是否开启</param>
        /// <returns></returns>
        public int SetMultimCard(DoorType dtype, bool isOpen)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // For a door whose DoorType value is 2, isOpen true sends
                // "Door2MultiCardOpenDoor=1" and false sends the value 0.
                setInfo = string.Format("Door{0}MultiCardOpenDoor={1}", (int)dtype, isOpen == true ? 1 : 0);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }

            else
            {
                return m_errorNo;
            }
        }


        /// <summary>
        ///设置门首卡开门
        /// </summary>
        /// <param name="isOpen">是否开启</param>
        /// <returns></returns>
        public int SetFirstCard(DoorType dtype, bool isOpen)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // Same form with the FirstCardOpenDoor key. For example, DoorType value 1 with
                // isOpen false gives "Door1FirstCardOpenDoor=0".
                setInfo = string.Format("Door{0}FirstCardOpenDoor={1}", (int)dtype, isOpen == true ? 1 : 0);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 动态时间段
        /// </summary>
        /// <param name="dstime"></param>
        /// <returns></returns>
        public int GetDST(ObjDSTime dstime)
        {
            // Reads the starttime and endtime columns of the DSTSetting table into dstime. It
            // needs m_devServer to be set.
            int nRet = m_errorNo;
            // 10 * 1024 = 10240 bytes, much smaller than the 10 MiB parameter buffers.
            int bufLen = 10 * 1024;
            byte[] buff = new byte[bufLen];
           
            nRet = m_devServer.GetDeviceData(ref buff[0], bufLen, "DSTSetting", "starttime\tendtime", "", "");
            // A failed read returns its negative code. The early returns below return the
            // non-negative code and leave dstime untouched.
            if (nRet < 0) return nRet;
            buff = buff.GetDataBuffer(false);
            string table = System.Text.Encoding.Default.GetString(buff);
            if (string.IsNullOrEmpty(table)) return nRet;
            // Splitting on both '\r' and '\n' with empty entries removed turns each CRLF break
            // into a single row boundary.
            string[] rows = table.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (rows == null || rows.Length == 0) return nRet;
            // Row 0 is skipped as the header. Each later row needs exactly two comma-separated
            // fields and a non-empty end time. If several rows qualify, the last one wins, since
            // each overwrites dstime. For example, rows "starttime,endtime" and "A,B" set
            // starttime to "A" and endtime to "B".
            for (int i = 1; i < rows.Length; i++)
            {
                string[] vars = rows[i].Split(',');
                if (vars == null || vars.Length != 2 || string.IsNullOrEmpty(vars[1])) continue;
                dstime.starttime = vars[0];
                dstime.endtime = vars[1];
            }
            return nRet;
        }

         /// <summary>
        /// 获取门参数(c2,门，从1开始)
        /// </summary>
        /// <returns></returns>
        public int GetDoorInfoC2(ObjDoorInfo model)
        {
            // Reads one door's rows from the DoorParameters table and maps each Name,Value row
            // onto the model. Returns -999 when the server or model is missing, otherwise the
            // device code. int.Parse throws on a non-numeric value for any integer field.
            int nRet = m_errorNo;
            if (m_devServer != null && model != null)
            {
                int bufLen = 10 * 1024;
                byte[] buff = new byte[bufLen];
                string command = "";
                string doorValue = "";


                // The filter is "ID=" plus the door's DoorType number, for example "ID=2", which
                // is the same ID that SetDoorParam writes on OPC80 table rows.
                nRet = m_devServer.GetDeviceData(
                    ref buff[0],
                    bufLen,
                    "DoorParameters",
                    "Name\tValue",
                    "ID="+(int)model.DoorType,
                    "");
                if (nRet >= 0)
                {
                    buff = buff.GetDataBuffer(false);
                    // Door data is decoded as UTF-8, unlike the parameter reads above, which use
                    // the default code page.
                    doorValue = System.Text.Encoding.UTF8.GetString(buff);
                    if (!string.IsNullOrEmpty(doorValue))
                    {
                        string[] rows = doorValue.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Returning here gives the success code with the model unchanged.
                        if (rows == null || rows.Length == 0) return nRet;
                        // Rows start at 1 because row 0 is the column header ("Name,Value")
                        // returned by the table query.
                        for (int i = 1; i < rows.Length; i++)
                        {
                            // Each data row is comma-separated Name and Value. Rows without exactly
                            // two fields, or with an empty value, are skipped, so an unset door
                            // option keeps its current model value.
                            string[] vars = rows[i].Split(',');
                            if (vars == null || vars.Length != 2 || string.IsNullOrEmpty(vars[1])) continue;
                            // Table names carry no door number; for example, the row
                            // "DoorDrivertime,5" sets DoorDrivertime to 5. Each name is
                            // lower-cased and tested by substring in this order, and only the
                            // first matching branch is applied.
                            if (vars[0].ToLower().IndexOf("doorforcepassword") >= 0)
                            {
                                model.DoorForcePassWord = vars[1];
                            }
                            else if (vars[0].ToLower().IndexOf("cancelkeepopenday") > 0)
                            {
                                model.DoorCancelKeepOpenDay = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorcloseandlock") >= 0)
                            {
                                model.DoorCloseAndLock = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doordetectortime") >= 0)
                            {
                                model.DoorDetectortime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doordrivertime") >= 0)
                            {
                                model.DoorDrivertime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorfirstcardopendoor") >= 0)
                            {
                                model.DoorFirstCardOpenDoor = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorintertime") >= 0)
                            {
                                model.DoorIntertime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doormulticardintertime") >= 0)
                            {
                                model.DoorMultiCardInterTime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorkeepopentimezone") >= 0)
                            {
                                model.DoorKeepOpenTimeZone = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doormulticardopendoor") >= 0)
                            {
                                model.DoorMultiCardOpenDoor = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorsensortype") >= 0)
                            {
                                model.DoorSensorType = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorsupperpassword") >= 0)
                            {
                                model.DoorSupperPassWord = vars[1];
                            }
                            else if (vars[0].ToLower().IndexOf("doorvalidtz") >= 0)
                            {
                                model.DoorValidTZ = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("doorverifytype") >= 0)
                            {
                                model.DoorVerifyType = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().IndexOf("manualctlmode") > 0)
                            {
                                model.ManualCtlMode = int.Parse(vars[1]);
                            }
                        
                            else if (vars[0].ToLower().IndexOf("reader1iostate") > 0)
                            {
                                // Reader1IOState is applied only when it is 0 or 1; any other
                                // integer is ignored.
                                if (int.Parse(vars[1]) >= 0 && int.Parse(vars[1]) <= 1)
                                   model.DoorReaderIOState = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().Contains("dm10lockon"))
                            {
                                // Dm10 rows reuse the standard fields. LockOn fills
                                // DoorDrivertime, ODD fills DoorDetectortime and DSM fills
                                // DoorSensorType, the same mapping SetDoorParam writes back for
                                // extended doors.
                                model.DoorDrivertime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().Contains("dm10odd"))
                            {
                                model.DoorDetectortime = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().Contains("dm10doorsensortimeout"))
                            {
                                // DoorSensorTimeout is filled only from this Dm10 name.
                                model.DoorSensorTimeout = int.Parse(vars[1]);
                            }
                            else if (vars[0].ToLower().Contains("dm10dsm"))
                            {
                                model.DoorSensorType = int.Parse(vars[1]);
                            }
                        }
                    }
                }
                buff = null;
            }
            return nRet;
        }
        /// <summary>
        /// 获取门参数
        /// </summary>
        /// <returns></returns>
        public int GetDoorInfo(ObjDoorInfo model)
        {
            // Reads one door's settings as device parameters whose names contain the door number,
            // then maps the Name=Value reply onto the model by name substring. Returns -999 when
            // the server or model is missing.
            int nRet = m_errorNo;
            if (m_devServer != null && model != null)
            {
                int bufLen = 10 * 1024;
                byte[] buff = new byte[bufLen];
                string command = "";
                // On a device whose DevInfo reports IsExtend 1, doors after DoorOne use five
                // Dm10/ExtDoor names; every other door uses thirteen Door{n} names. For example,
                // door 3 on an extended device asks for
                // "Dm10LockOn3,Dm10ODD3,Dm10DoorSensorTimeout3,Dm10DSM3,~ExtDoor3ValidTZ".
                if (m_devServer.DevInfo.IsExtend == 1 && (int)model.DoorType > (int)DoorType.DoorOne)
                {
                    command = string.Format("Dm10LockOn{0},Dm10ODD{0},Dm10DoorSensorTimeout{0},Dm10DSM{0},~ExtDoor{0}ValidTZ",
                     (int)model.DoorType);
                }
                else
                {
                    command = string.Format("Door{0}ForcePassWord,Door{0}SupperPassWord,Door{0}CloseAndLock,Door{0}SensorType,Door{0}Drivertime,Door{0}Detectortime,Door{0}VerifyType,Door{0}MultiCardOpenDoor,Door{0}FirstCardOpenDoor,Door{0}ValidTZ,Door{0}KeepOpenTimeZone,Door{0}Intertime,Door{0}CancelKeepOpenDay",
                        (int)model.DoorType);                           
                }
                //判断机型是否是6.0的一体机,如果是6.0的一体机则读取Door$ManualCtlMode参数
                if (AccCommon.CodeVersion == CodeVersionType.CoreNet6_0)
                {
                    // Appended to either form, so on CoreNet6_0 builds an extended door also asks
                    // for Door{n}ManualCtlMode.
                    command += string.Format(",Door{0}ManualCtlMode", (int)model.DoorType);
                }
                nRet = m_devServer.GetDeviceParam(ref buff[0], bufLen, command);
                if (nRet >= 0)
                {
                    buff = buff.GetDataBuffer(false);
                    string doorValue = System.Text.Encoding.UTF8.GetString(buff);
                    if (!string.IsNullOrEmpty(doorValue))
                    {
                        // Commas become tabs and the text is split on tabs, giving one Name=Value
                        // item per parameter. Items without exactly one '=', or with an empty
                        // value, are skipped.
                        doorValue = doorValue.Replace(",", "\t");
                        string[] valueArry = doorValue.Split(new char[] { '\t' });
                        if (valueArry != null && valueArry.Length > 0)
                        {
                            for (int i = 0; i < valueArry.Length; i++)
                            {
                                string[] valueType = valueArry[i].Split(new char[] { '=' });
                                if (valueType != null && valueType.Length == 2 && !string.IsNullOrEmpty(valueType[1]))
                                {
                                    // Each name is lower-cased and tested by substring at an index
                                    // above 0, that is, after a prefix, in this order; the first
                                    // match wins. For example, "Door1Drivertime=5" becomes
                                    // "door1drivertime", which finds "drivertime" at index 5 and
                                    // sets DoorDrivertime to 5. On extended doors,
                                    // "~ExtDoor2ValidTZ" reaches the validtz branch.
                                    if (valueType[0].ToLower().IndexOf("forcepassword") > 0)
                                    {
                                        model.DoorForcePassWord = valueType[1];
                                    }
                                    else if (valueType[0].ToLower().IndexOf("cancelkeepopenday") > 0)
                                    {
                                        model.DoorCancelKeepOpenDay = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("closeandlock") > 0)
                                    {
                                        model.DoorCloseAndLock = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("detectortime") > 0)
                                    {
                                        model.DoorDetectortime = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("drivertime") > 0)
                                    {
                                        model.DoorDrivertime = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("firstcardopendoor") > 0)
                                    {
                                        model.DoorFirstCardOpenDoor = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("intertime") > 0)
                                    {
                                        model.DoorIntertime = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("keepopentimezone") > 0)
                                    {
                                        model.DoorKeepOpenTimeZone = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("multicardopendoor") > 0)
                                    {
                                        model.DoorMultiCardOpenDoor = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("sensortype") > 0)
                                    {
                                        model.DoorSensorType = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("supperpassword") > 0)
                                    {
                                        model.DoorSupperPassWord = valueType[1];
                                    }
                                    else if (valueType[0].ToLower().IndexOf("validtz") > 0)
                                    {
                                        model.DoorValidTZ = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("verifytype") > 0)
                                    {
                                        model.DoorVerifyType = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().IndexOf("manualctlmode") > 0)
                                    {
                                        model.ManualCtlMode = int.Parse(valueType[1]);
                                    }
                                  
                                    else if (valueType[0].ToLower().IndexOf("reader1iostate") > 0)
                                    {
                                        // As in GetDoorInfoC2, only 0 or 1 is stored; other
                                        // integers are ignored.
                                        if (int.Parse(valueType[1]) >= 0 && int.Parse(valueType[1]) <= 1)
                                            model.DoorReaderIOState = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().Contains("dm10lockon"))
                                    {
                                        // The other extended-door names fall through every earlier
                                        // branch and land here. They fill the same fields as the
                                        // standard names, so SetDoorParam can write them back.
                                        model.DoorDrivertime = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().Contains("dm10odd"))
                                    {
                                        model.DoorDetectortime = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().Contains("dm10doorsensortimeout"))
                                    {
                                        model.DoorSensorTimeout = int.Parse(valueType[1]);
                                    }
                                    else if (valueType[0].ToLower().Contains("dm10dsm"))
                                    {
                                        model.DoorSensorType = int.Parse(valueType[1]);
                                    }
                                }
                            }
                        }
                    }
                }
                buff = null;
            }
            return nRet;
        }


        public int getVife(ObjDoorInfo model)
        {
            string ret;
            // Same 10 KiB size as the other table reads.
            int dataCount = 1024 * 10;//1k*10=10k
            byte[] ipByte = new byte[dataCount];
            // Reads the VerifyType column of readerproperty for the row whose DoorID equals the
            // door's DoorType number.
            int myresut = m_devServer.GetDeviceData(ref ipByte[0]
                                                   , dataCount
                                                   , "readerproperty"
                                                   , "VerifyType"
                                                   , "DoorID=" + (int)model.DoorType, "");
            // The result is 1 on both paths, so the outcome of the read shows only in whether
            // DoorVerifyType was updated.
            if (myresut < 0) { return 1; }
            ipByte = ipByte.GetDataBuffer(false);
            ret = System.Text.Encoding.Default.GetString(ipByte);
            string[] rows = ret.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // rows[0] is the header, so rows[1] is the first data row. Its whole text goes through
            // Convert.ToInt16; for example, the row "1" sets DoorVerifyType to 1.
            model.DoorVerifyType = Convert.ToInt16(rows[1]);
            return 1;
        }


        
        /// <summary>
        /// 设置门禁时间段
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="TimeID"></param>
        /// <returns></returns>
         public int SetKeepOpenTimeZone(DoorType dtype, int TimeID)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // For example, DoorType value 1 with TimeID 2 sends "Door1KeepOpenTimeZone=2". The
                // ID is sent as given, with no range check.
                setInfo = string.Format("Door{0}KeepOpenTimeZone={1}", (int)dtype, TimeID);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }
            else
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 设置门禁时间段
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="TimeID"></param>
        /// <returns></returns>
        public int SetValidTZ(DoorType dtype, int TimeID)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // Same form with the ValidTZ key. It writes only the standard Door{n} name, not
                // the ~ExtDoor{n}ValidTZ name that SetDoorParam uses for extended doors.
                setInfo = string.Format("Door{0}ValidTZ={1}", (int)dtype, TimeID);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }
            else
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 门胁迫密码
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public int SetForcePassWord(DoorType dtype, string pwd)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // The password is inserted exactly as given after '='. For example, door 2 sends
                // "Door2ForcePassWord=" followed by pwd.
                setInfo = string.Format("Door{0}ForcePassWord={1}", (int)dtype, pwd);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }
            else
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 开门超级密码
        /// </summary>
        /// <param name="dtype"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public int SetSupperPassWord(DoorType dtype, string pwd)
        {
            if (m_devServer != null)
            {
                string setInfo = string.Empty;
                // Same form as SetForcePassWord, with the SupperPassWord key spelled as the device
                // names it.
                setInfo = string.Format("Door{0}SupperPassWord={1}", (int)dtype, pwd);
                int ret = m_devServer.SetDeviceParam(setInfo);
                return ret;
            }
            else
            {
                return m_errorNo;
            }
        }
        /// <summary>
        /// 设置门
        /// </summary>
        /// <param name="door"></param>
        /// <param name="dev"></param>
        /// <returns></returns>
        public int SetDoorParam(ObjDoorInfo door,Machines dev)
        {
            // Writes all settings of one door in a single device call, choosing among three
            // formats by the device's IsExtend flag, its model and the door number. Returns -999
            // when the server or door is missing, or when the door number on the standard path is
            // not a defined DoorType.
            int nRet = m_errorNo;
            if (m_devServer != null && door != null)
            {
                StringBuilder sb = new StringBuilder();
                string setInfo = "";
                // Extended devices other than OPC80 use Dm10/ExtDoor names for doors after
                // DoorOne, while DoorOne keeps the standard names. For door 2 this sends
                // "Dm10LockOn2=<Drivertime>,Dm10ODD2=<Detectortime>,Dm10DoorSensorTimeout2=<SensorTimeout>,Dm10DSM2=<SensorType>,~ExtDoor2ValidTZ=<ValidTZ>".
                if (m_devServer.DevInfo.IsExtend == 1 && (int)door.DoorType > (int)DoorType.DoorOne&& !(m_devServer.DevInfo.device_type==(int)DeviceModels.OPC80))
                {
                    setInfo = string.Format("Dm10LockOn{0}={1},Dm10ODD{0}={2},Dm10DoorSensorTimeout{0}={3},Dm10DSM{0}={4},~ExtDoor{0}ValidTZ={5}",
                        (int)door.DoorType, door.DoorDrivertime, door.DoorDetectortime, door.DoorSensorTimeout, door.DoorSensorType, door.DoorValidTZ);
                }
                else
                {
                    // Extended OPC80 devices, for every door including DoorOne, write rows to the
                    // DoorParameters table instead. Each row holds tab-separated ID, DevID, Name
                    // and Value and ends in CRLF; this is the table and ID filter that
                    // GetDoorInfoC2 reads.
                    if (m_devServer.DevInfo.IsExtend == 1 && m_devServer.DevInfo.device_type == (int)DeviceModels.OPC80)
                    {
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorForcePassWord\tValue={1}\r\n", (int)door.DoorType, door.DoorForcePassWord);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorCloseAndLock\tValue={1}\r\n", (int)door.DoorType, door.DoorCloseAndLock);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDetectortime\tValue={1}\r\n", (int)door.DoorType, door.DoorDetectortime);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDrivertime\tValue={1}\r\n", (int)door.DoorType, door.DoorDrivertime);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorIntertime\tValue={1}\r\n", (int)door.DoorType, door.DoorIntertime);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorKeepOpenTimeZone\tValue={1}\r\n", (int)door.DoorType, door.DoorKeepOpenTimeZone);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorSensorType\tValue={1}\r\n", (int)door.DoorType, door.DoorSensorType);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorSupperPassWord\tValue={1}\r\n", (int)door.DoorType, door.DoorSupperPassWord);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorValidTZ\tValue={1}\r\n", (int)door.DoorType, door.DoorValidTZ);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorVerifyType\tValue={1}\r\n", (int)door.DoorType, door.DoorVerifyType);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDelayOpenTime\tValue={1}\r\n", (int)door.DoorType, door.DoorDelayOpenTime);
                        // DoorAutoMatch is always written as 1 and DoorInTimeAPB as 0, whatever
                        // the model holds. DevID is fixed at 1 on every row.
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorAutoMatch\tValue={1}\r\n", (int)door.DoorType, 1);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorInTimeAPB\tValue=0\r\n", (int)door.DoorType,0);
                        sb.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardInterTime\tValue={1}\r\n", (int)door.DoorType, door.DoorMultiCardInterTime);

                        setInfo = sb.ToString();
                        // Returns the table write's result directly, skipping the DoorType check
                        // and SetDeviceParam below.
                        return m_devServer.SetDeviceData("DoorParameters", setInfo, "");
                    }
                    // The standard form uses '$' as a placeholder for the door number, filled in
                    // once all pairs are built.
                    setInfo = "Door$CloseAndLock=" + door.DoorCloseAndLock;
                    setInfo += ",Door$ForcePassWord=" + door.DoorForcePassWord;
                    setInfo += ",Door$SupperPassWord=" + door.DoorSupperPassWord;
                    setInfo += ",Door$Detectortime=" + door.DoorDetectortime;
                    setInfo += ",Door$Drivertime=" + door.DoorDrivertime;
                    setInfo += ",Door$FirstCardOpenDoor=" + door.DoorFirstCardOpenDoor;
                    setInfo += ",Door$Intertime=" + door.DoorIntertime;
                    setInfo += ",Door$KeepOpenTimeZone=" + door.DoorKeepOpenTimeZone;
                    setInfo += ",Door$MultiCardOpenDoor=" + door.DoorMultiCardOpenDoor;
                    setInfo += ",Door$SensorType=" + door.DoorSensorType;
                    setInfo += ",Door$ValidTZ=" + door.DoorValidTZ;
                    setInfo += ",Door$VerifyType=" + door.DoorVerifyType;

                    // ManualCtlMode is written only on CoreNet6_0 builds, matching the read in
                    // GetDoorInfo.
                    if (AccCommon.CodeVersion == CodeVersionType.CoreNet6_0)
                    {
                        setInfo += ",Door$ManualCtlMode=" + door.ManualCtlMode;
                    }
                    // Reader1IOState carries no '$', so the substitution below leaves it
                    // unchanged. It is added only for OC10, OC30, OC60 and OC80, a model taken
                    // from the dev argument rather than from m_devServer.DevInfo.
                    if (dev.device_type == (int)DeviceModels.OC10 || dev.device_type == (int)DeviceModels.OC30
                        || dev.device_type == (int)DeviceModels.OC60 || dev.device_type == (int)DeviceModels.OC80)
                    {
                        setInfo += ",Reader1IOState=" + door.DoorReaderIOState;
                    }
                    // Every '$' becomes the door number; for example, door 2 turns
                    // "Door$CloseAndLock=1" into "Door2CloseAndLock=1". An undefined DoorType
                    // value returns -999 without sending anything.
                    if (Enum.IsDefined(typeof(DoorType), door.DoorType))
                    {
                        setInfo = setInfo.Replace("$", ((int)door.DoorType).ToString());
                    }
                    else
                    {
                        return m_errorNo;
                    }
                }
                // Both the Dm10 string and the substituted standard string are sent here as one
                // comma-separated parameter write.
                nRet = m_devServer.SetDeviceParam(setInfo);
            }
            return nRet;
        }

        /// <summary>
        /// 设置设备参数
        /// </summary>
        /// <param name="comPwd">设备密码</param>
        /// <param name="iPAddress">设备IP</param>
        /// <param name="gATEIPAddress">设备默认网关</param>
        /// <param name="netMask">设备掩码</param>
        /// <returns></returns>
        public int SetCommunication(string comPwd, string iPAddress, string gATEIPAddress, string netMask)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // ComPwd always comes first. IPAddress is added only when non-empty, while the
                // gateway and mask are always appended; for example, ("p", null, "g", "m") gives
                // "ComPwd=p,GATEIPAddress=g,NetMask=m".
                string info = "ComPwd=" + comPwd;
                if (!string.IsNullOrEmpty(iPAddress))
                {
                    info += ",IPAddress=" + iPAddress;
                }
                   
                info += ",GATEIPAddress=" + gATEIPAddress;
                info += ",NetMask=" + netMask;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        /// <summary>
        /// 设置设备参数
        /// </summary>
        /// <param name="param">设备对象</param>
        /// <returns></returns>
        public int SetCommunication(ObjDeviceParam param)
        {
            // Forwards the model's four fields in order, so param must not be null.
            return SetCommunication(param.ComPwd, param.IPAddress, param.GATEIPAddress, param.NetMask);
        }
        /// <summary>
        /// 设置反潜模式
        /// </summary>
        /// <param name="passbackType"></param>
        /// <returns></returns>
        public int SetAntiPassback(int passbackType)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // The mode number is sent as given, with no range check.
                string info = "AntiPassback=" + passbackType;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        /// <summary>
        /// 互锁选项
        /// </summary>
        /// <param name="interLock"></param>
        /// <returns></returns>
        public int SetInterLock(int interLock)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // Passed through unchanged, as in SetAntiPassback.
                string info = "InterLock=" + interLock;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        /// <summary>
        /// 设置设备日期时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public int SetDateTime(DateTime dt)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // Packs the time as seconds on a fixed calendar that counts every month as 31 days
                // and every year as 12 such months from 2000, using the DateTime fields as they
                // are. For example, 2001-02-03 04:05:06 gives 1*372 + 1*31 + 2 = 405 days;
                // 405*86400 = 34992000, plus 14400 + 300 + 6, gives 35006706. Years before 2000
                // give a negative number.
                int times = ((dt.Year - 2000) * 12 * 31 + (dt.Month - 1) * 31 + dt.Day - 1) * 24 * 60 * 60 + dt.Hour * 60 * 60 + dt.Minute * 60 + dt.Second;
                string info = "DateTime=" + times;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        /// <summary>
        /// 数据备份
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public int SetBackupTime(int hour)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // The hour is sent as given under BackupTime, the same name GetBaseParam reads
                // back.
                string info = "BackupTime=" + hour;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        /// <summary>
        /// 看门狗
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetWatchDog(bool isOpen)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                string info = "";
                if (isOpen) info = "WatchDog=1";
                else info = "WatchDog=0";
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }

        /// <summary>
        /// 门4当门2
        /// </summary>
        /// <param name="isOpen"></param>
        /// <returns></returns>
        public int SetDoor4ToDoor2(bool isOpen)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                string info = "";
                // Written as 1 or 0 under the Door4ToDoor2 name that GetBaseParam also requests.
                if (isOpen) info = "Door4ToDoor2=1";
                else
                    info = "Door4ToDoor2=0";
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }




        /// <summary>
        /// 设置波特率
        /// </summary>
        /// <param name="newBaudrate"></param>
        /// <returns></returns>
        public int SetBaudrate(int newBaudrate)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // Sent under RS232BaudRate, the name requested by both parameter reads in
                // GetBaseParam; the rate is passed through unchanged.
                string info = "RS232BaudRate=" + newBaudrate;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }



        public int SetPasswd(string passwd)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // The key is the lower-case "passwd", unlike the ComPwd key that SetCommunication
                // uses. The text is sent as given.
                string info = "passwd=" + passwd;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }
        
        /// <summary>
        /// 设置指纹比对阀值
        /// </summary>
        /// <param name="FPThreshold"></param>
        /// <returns></returns>
        public int SetFPThreshold(int FPThreshold)
        {
            int nRet = m_errorNo;
            if (m_devServer != null)
            {
                // The threshold is sent under MThreshold, the name GetBaseParam reads it back
                // from.
                string info = "MThreshold=" + FPThreshold;
                nRet = m_devServer.SetDeviceParam(info);
            }
            return nRet;
        }

        /// <summary>
        /// 获取该设备的某项参数(ParamNames:用‘,’分隔的参数名称) 
        /// </summary>
        public int GetParamsValues(string ParamNames, out string Values)
        {
            // Values is set first, so callers get a non-null string even when the server is
            // missing, ParamNames is null or the read fails. Only a non-negative read replaces it.
            Values = "";
            int nRet = m_errorNo;
            if (m_devServer != null && ParamNames != null)
            {
                // Each call allocates a fresh 10 MiB buffer, so GetBaseParam's three or four calls
                // here each allocate one on top of its own.
                int bufLen = 10485760;
                byte[] buff = new byte[bufLen];
                nRet = m_devServer.GetDeviceParam(ref buff[0], bufLen, ParamNames);
                if (nRet >= 0)
                {
                    buff = buff.GetDataBuffer(false);
                    // Decoded with the default code page and returned whole, '~' markers included.
                    // Callers such as GetBaseParam match or strip them themselves.
                    string values = System.Text.Encoding.Default.GetString(buff);
                    Values = values;
                }
                buff = null;
            }
            // Returns -999 when nothing was read, otherwise the device result.
            return nRet;
        }


    }




}

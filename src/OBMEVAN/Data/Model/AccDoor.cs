/*
 * Holds the settings of one door on an access-control device, with audit fields and defaults for
 * lock, sensor and reader timing, and converts them to and from the device's text commands.
 * ToPullCmdString picks one of three formats from the target device. An extended door beyond the
 * device's own door count gets a single Dm10/ExtDoor line. A device with IsExtend 1 and
 * device_type 15 gets tab-separated records that each end in '#'. Any other device gets
 * comma-separated Door{n}Key=value pairs. PullCmd2Model parses only the comma-separated form.
 * Building the standalone-SDK variant writes GroupTZ1 to GroupTZ3 back into the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 门参数设置
    /// </summary>
    [Serializable]
    public class AccDoor
    {
        #region Model
        private int _id = 0;
        private string _change_operator;
        private DateTime? _change_time;
        private string _create_operator;
        private DateTime? _create_time;
        private string _delete_operator;
        private DateTime? _delete_time;
        private int _status = 0;
        private int _device_id = 0;
        private int _door_no = 0;
        private string _door_name;
        /// <summary>
        /// These initial values are what PullCmd2Model leaves on its returned model for any key the
        /// device string does not contain, e.g. lock_delay 5, sensor_delay 15, opendoor_type 6 and
        /// lock_active_id 1.
        /// </summary>
        private int _lock_delay = 5;
        private bool _back_lock = true;
        private int _sensor_delay = 15;
        private int _opendoor_type = 6;
        private int _inout_state = 0;
        private int _lock_active_id = 1;
        private int _long_open_id = 0;
        private int _wiegand_fmt_id = 1;
        private int _card_intervaltime = 2;
        private int _reader_type = 0;
        private bool _is_att = false;
        private string _force_pwd;
        private string _supper_pwd;
        private int _door_sensor_status = 0;
        private int _map_id = 0;
        private int _duration_apb = 0;
        private int _readerIOState = 0;
        private int _open_door_delay;
        private bool _door_normal_open;
        private bool _enable_normal_open;
        private bool _disenable_normal_open;
        private int _wiegandInType = 1;//1:Wiegand26  2:Wiegand34

        private int _wiegandOutType = 1;//1:Wiegand26  2:Wiegand34
        private int _wiegand_fmt_out_id;

        private int _DoorInTimeAPB;
        private int _SRBOn = 0;
        private int _ManualCtlMode;
        private int _DoorFirstCardOpenDoor;
        private int _DoorMultiCardOpenDoor;
        /// <summary>
        /// Starts at 1 rather than 0; it is written only in the device-type-15 format, as
        /// DoorMultiCardInterTime.
        /// </summary>
        private int _DoorMultiCardInterTime = 1;
        #endregion Model

        /// <summary>
        /// Leaves every field at its initializer value, which is the state PullCmd2Model starts
        /// parsing from.
        /// </summary>
        public AccDoor() { }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 多卡开门间隔时间
        /// </summary>
        public int DoorMultiCardInterTime
        {
            set { _DoorMultiCardInterTime = value; }
            get { return _DoorMultiCardInterTime; }
        }
        /// <summary>
        /// 内部首卡开门
        /// </summary>
        public int DoorFirstCardOpenDoor
        {
            set { _DoorFirstCardOpenDoor = value; }
            get { return _DoorFirstCardOpenDoor; }
        }
        /// <summary>
        /// 几人同时开门
        /// </summary>
        public int DoorMultiCardOpenDoor
        {
            set { _DoorMultiCardOpenDoor = value; }
            get { return _DoorMultiCardOpenDoor; }
        }

        /// <summary>
        /// property
        /// </summary>
        public int DoorInTimeAPB
        {
            set
            {
                _DoorInTimeAPB = value;
            }
            get { return _DoorInTimeAPB; }
        }
        public string change_operator
        {
            set { _change_operator = value; }
            get { return _change_operator; }
        }
        public DateTime? change_time
        {
            set { _change_time = value; }
            get { return _change_time; }
        }
        public string create_operator
        {
            set { _create_operator = value; }
            get { return _create_operator; }
        }
        public DateTime? create_time
        {
            set { _create_time = value; }
            get { return _create_time; }
        }
        public string delete_operator
        {
            set { _delete_operator = value; }
            get { return _delete_operator; }
        }
        public DateTime? delete_time
        {
            set { _delete_time = value; }
            get { return _delete_time; }
        }
        public int status
        {
            set { _status = value; }
            get { return _status; }
        }
        public int device_id
        {
            set { _device_id = value; }
            get { return _device_id; }
        }
        /// <summary>
        /// 第几道门
        /// </summary>
        public int door_no
        {
            set { _door_no = value; }
            get { return _door_no; }
        }
        public string door_name
        {
            set { _door_name = value; }
            get { return _door_name; }
        }
        /// <summary>
        /// 电锁延时
        /// </summary>
        public int lock_delay
        {
            set { _lock_delay = value; }
            get { return _lock_delay; }
        }
        /// <summary>
        /// 是否关门延时锁
        /// </summary>
        public bool back_lock
        {
            set { _back_lock = value; }
            get { return _back_lock; }
        }
        /// <summary>
        /// 是否Sensor（门磁）延时
        /// </summary>
        public int sensor_delay
        {
            set { _sensor_delay = value; }
            get { return _sensor_delay; }
        }
        /// <summary>
        /// 开门验证方式
        /// </summary>
        public int opendoor_type
        {
            set { _opendoor_type = value; }
            get { return _opendoor_type; }
        }
        /// <summary>
        /// 暂时无用
        /// </summary>
        public int inout_state
        {
            set { _inout_state = value; }
            get { return _inout_state; }
        }
        /// <summary>
        /// 门开时间ID
        /// </summary>
        public int lock_active_id
        {
            set { _lock_active_id = value; }
            get { return _lock_active_id; }
        }
        /// <summary>
        /// 长开状态
        /// </summary>
        public int long_open_id
        {
            set { _long_open_id = value; }
            get { return _long_open_id; }
        }
        /// <summary>
        /// 韦根格式ID
        /// </summary>
        public int wiegand_fmt_id
        {
            set { _wiegand_fmt_id = value; }
            get { return _wiegand_fmt_id; }
        }
        /// <summary>
        /// 读卡间隔
        /// </summary>
        public int card_intervaltime
        {
            set { _card_intervaltime = value; }
            get { return _card_intervaltime; }
        }
        /// <summary>
        /// Reader类型
        /// </summary>
        public int reader_type
        {
            set { _reader_type = value; }
            get { return _reader_type; }
        }
        public bool is_att
        {
            set { _is_att = value; }
            get { return _is_att; }
        }
        /// <summary>
        /// 胁迫密码
        /// </summary>
        public string force_pwd
        {
            set { _force_pwd = value; }
            get { return _force_pwd; }
        }
        /// <summary>
        /// 超级密码
        /// </summary>
        public string supper_pwd
        {
            set { _supper_pwd = value; }
            get { return _supper_pwd; }
        }
        /// <summary>
        /// 门磁状态
        /// </summary>
        public int door_sensor_status
        {
            set { _door_sensor_status = value; }
            get { return _door_sensor_status; }
        }
        /// <summary>
        /// 地图ID
        /// </summary>
        public int map_id
        {
            set { _map_id = value; }
            get { return _map_id; }
        }
        public int duration_apb
        {
            set { _duration_apb = value; }
            get { return _duration_apb; }
        }
        /// <summary>
        /// readerIOState
        /// </summary>
        public int readerIOState
        {
            set { this._readerIOState = value; }
            get { return this._readerIOState; }
        }
        /// <summary>
        /// open_door_delay
        /// </summary>
        public int open_door_delay
        {
            set
            {
                this._open_door_delay = value;
            }
            get { return this._open_door_delay; }
        }
        /// <summary>
        /// door_normal_open
        /// </summary>
        public bool door_normal_open
        {
            set
            {
                _door_normal_open = value;
            }
            get { return _door_normal_open; }
        }

        /// <summary>
        /// enable_normal_open
        /// </summary>
        public bool enable_normal_open
        {
            set
            {
                _enable_normal_open = value;
            }
            get { return _enable_normal_open; }
        }

        /// <summary>
        /// disenable_normal_open
        /// </summary>
        public bool disenable_normal_open
        {
            set
            {
                _disenable_normal_open = value;
            }
            get { return _disenable_normal_open; }
        }
        /// <summary>
        /// 韦根输入格式:1:Wiegand26  2:Wiegand34
        /// </summary>
        public int wiegandInType
        {
            set
            {
                _wiegandInType = value;
            }
            get { return _wiegandInType; }
        }
        /// <summary>
        /// 韦根输出格式:1:Wiegand26  2:Wiegand34
        /// </summary>
        public int wiegandOutType
        {
            set
            {
                _wiegandOutType = value;
            }
            get { return _wiegandOutType; }
        }
        /// <summary>
        /// 韦根输出ID
        /// </summary>
        public int wiegand_fmt_out_id
        {
            get { return _wiegand_fmt_out_id; }
            set { _wiegand_fmt_out_id = value; }
        }
        public int SRBOn
        {
            get { return _SRBOn; }
            set { _SRBOn = value; }
        }
        /// <summary>
        /// //3：首卡开门、4：多卡开门：备注：新接口
        /// </summary>
        public int ManualCtlMode
        {
            get { return _ManualCtlMode; }
            set { _ManualCtlMode = value; }
        }
        /// <summary>
        /// 0离线 1在线
        /// </summary>
        public int IsOnline { get; set; }
        /// <summary>
        /// Sent as Dm10DoorSensorTimeout in the extended-door format and as DoorSensorTimeout in
        /// the standalone-SDK format.
        /// </summary>
        public int DoorSensorTimeout { get; set; }
        public int ERRTimes { get; set; }
        /// <summary>
        /// GroupTZ1 to GroupTZ3 are overwritten by ToPullCmdString in the standalone-SDK format,
        /// using the AccTimeseg found by lock_active_id; if no entry matches, they keep and send
        /// whatever they already held.
        /// </summary>
        public int GroupTZ1 { get; set; }
        public int GroupTZ2 { get; set; }
        public int GroupTZ3 { get; set; }
        /// <summary>
        /// Filled only by PullCmd2Model; the NormalOpenTZ key that ToPullCmdString writes takes its
        /// value from long_open_id instead.
        /// </summary>
        public int NormalOpenTZ { get; set; }
        //浅复制, 值类型都复制, 只对引用类型都是引用.
        public AccDoor Copy()
        {
            // Every field is a value type, a nullable DateTime or a string, so the copy shares no
            // mutable object with the original and can be edited on its own.
            return (AccDoor)this.MemberwiseClone();
        }
        /// <summary>
        /// 组织命令字符串
        /// 顺序不能更改
        /// </summary>
        public string ToPullCmdString(Machines machine, int DefaultTimeZoneId, Dictionary<int, AccTimeseg> dicId_Timeseg)
        {
            // Converts the machine with ToDeviceModel and delegates to the ObjDevice overload, so
            // both overloads build the same string for the same device.
            return this.ToPullCmdString(machine.ToDeviceModel(), DefaultTimeZoneId, dicId_Timeseg);
        }
        /// <summary>
        /// 组织离线版下载命令字符串
        /// 拼成字符串, 每个属性中间用特殊的符号分开。
        /// </summary>
        public string ToPullCmdString(ObjDevice dev, int DefaultTimeZoneId, Dictionary<int, AccTimeseg> dicId_Timeseg)
        {
            //扩展门
            if (dev.IsExtend == 1 && this.door_no > dev.door_count && dev.device_type != 15)
            {
                // Extended door, e.g. door_no 5 on a device whose door_count is 4: one
                // comma-separated line whose keys carry the door number, such as "Dm10LockOn5=5".
                // No DefaultTimeZoneId mapping is applied here, so lock_active_id is sent as it
                // is.
                return string.Format("Dm10LockOn{0}={1},Dm10ODD{0}={2},Dm10DoorSensorTimeout{0}={3},Dm10DSM{0}={4},~ExtDoor{0}ValidTZ={5},ExtDoor{0}VerifyType={6}"
                    , this.door_no, this.lock_delay, this.sensor_delay, this.DoorSensorTimeout, this.door_sensor_status, this.lock_active_id, this.opendoor_type);
            }
            else if (dev.IsExtend == 1 && dev.device_type == 15)
            {
                // Each setting is one record "ID=<door_no>\tDevID=1\tName=<key>\tValue=<value>"
                // ending in '#', with DevID fixed at 1.
                StringBuilder sb = new StringBuilder();
                // A null password formats as empty text, giving "Value=#".
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorForcePassWord\tValue={1}#", this.door_no, this.force_pwd);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorCloseAndLock\tValue={1}#", this.door_no, this.back_lock ? 1 : 0);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDetectortime\tValue={1}#", this.door_no, this.sensor_delay);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDrivertime\tValue={1}#", this.door_no, this.lock_delay);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardOpenDoor\tValue={1}#", this.door_no, this.DoorMultiCardOpenDoor);
                // DoorFirstCardOpenDoor and, further down, DoorAutoMatch are sent as a constant 1,
                // whatever the DoorFirstCardOpenDoor property holds.
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorFirstCardOpenDoor\tValue={1}#", this.door_no, 1);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorIntertime\tValue={1}#", this.door_no, this.card_intervaltime);
                // When long_open_id equals DefaultTimeZoneId the device receives 1 instead: with
                // DefaultTimeZoneId 7, long_open_id 7 sends 1 and long_open_id 3 sends 3.
                // DoorValidTZ applies the same mapping to lock_active_id.
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorKeepOpenTimeZone\tValue={1}#", this.door_no, DefaultTimeZoneId == this.long_open_id ? 1 : this.long_open_id);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorSensorType\tValue={1}#", this.door_no, this.door_sensor_status);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorSupperPassWord\tValue={1}#", this.door_no, this.supper_pwd);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorValidTZ\tValue={1}#", this.door_no, DefaultTimeZoneId == this.lock_active_id ? 1 : this.lock_active_id);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorVerifyType\tValue={1}#", this.door_no, this.opendoor_type);
                // open_door_delay, DoorInTimeAPB and DoorMultiCardInterTime are sent only in this
                // format and in none of the other two.
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorDelayOpenTime\tValue={1}#", this.door_no, this.open_door_delay);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorAutoMatch\tValue={1}#", this.door_no, 1);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorInTimeAPB\tValue={1}#", this.door_no, this.DoorInTimeAPB);
                sb.AppendFormat("ID={0}\tDevID=1\tName=DoorMultiCardInterTime\tValue={1}#", this.door_no, this.DoorMultiCardInterTime);
                // The result ends with the '#' of the last record; nothing is trimmed in this
                // format.
                return sb.ToString();
            }
            //非扩展门, 发送时需严格遵守此顺序。
            else
            {
                StringBuilder sb = new StringBuilder();
                // back_lock is sent as 1 or 0, so door 1 with back_lock true starts with
                // "Door1CloseAndLock=1,".
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "CloseAndLock", this.back_lock ? 1 : 0);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "ForcePassWord", this.force_pwd);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "SupperPassWord", this.supper_pwd);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "Detectortime", this.sensor_delay);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "Drivertime", this.lock_delay);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "Intertime", this.card_intervaltime);
                // KeepOpenTimeZone and LongOpenTZ both come from long_open_id with the
                // DefaultTimeZoneId-to-1 mapping, and ValidTZ applies the same mapping to
                // lock_active_id.
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "KeepOpenTimeZone", DefaultTimeZoneId == this.long_open_id ? 1 : this.long_open_id);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "SensorType", this.door_sensor_status);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "VerifyType", this.opendoor_type);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "ValidTZ", DefaultTimeZoneId == this.lock_active_id ? 1 : this.lock_active_id);
                sb.AppendFormat("Door{0}{1}={2},", this.door_no, "LongOpenTZ", DefaultTimeZoneId == this.long_open_id ? 1 : this.long_open_id);
                // ManualCtlMode is appended only when the static AccCommon.CodeVersion is JapanAF,
                // so the same door yields different strings depending on that global setting.
                if (AccCommon.CodeVersion == CodeVersionType.JapanAF)
                {
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "ManualCtlMode", this.ManualCtlMode);
                }
                //适用的机型
                switch (dev.DeviceType)
                {
                    case AccCommon.FPTFMachine:
                    case AccCommon.FPMachine101:
                    case AccCommon.FVMachine102:
                    case 103:
                        // For device types 12, 101, 102 and 103 the reader state goes out under a
                        // key with no Door prefix, which PullCmd2Model reads through its fallback
                        // branch.
                        sb.AppendFormat("{0}={1},", "Reader1IOState", this.readerIOState);
                        break;
                }
                if (dev.DevSDKType == SDKType.StandaloneSDK)//添加适用于二代设备的命令
                {
                    // Standalone-SDK devices also get keys such as "Door1door_sensor_status";
                    // PullCmd2Model lowercases the part after the door digit and matches these
                    // names directly.
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "door_sensor_status", this.door_sensor_status);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "sensor_delay", this.sensor_delay);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "readerIOState", this.readerIOState);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "lock_delay", this.lock_delay);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "DoorSensorTimeout", this.DoorSensorTimeout);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "ERRTimes", this.ERRTimes);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "SRBOn", this.SRBOn);

                    // dicId_Timeseg must not be null here, since ContainsKey is called on it; the
                    // other branches never touch it.
                    if (dicId_Timeseg.ContainsKey(this.lock_active_id))
                    {
                        AccTimeseg at = dicId_Timeseg[this.lock_active_id];
                        // The group time zones are stored on this instance, so they stay on the
                        // object after the call and are sent again unchanged if a later lookup
                        // finds no match.
                        this.GroupTZ1 = at.TimeZone1Id;
                        this.GroupTZ2 = at.TimeZone2Id;
                        this.GroupTZ3 = at.TimeZone3Id;
                    }
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "GroupTZ1", this.GroupTZ1);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "GroupTZ2", this.GroupTZ2);
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "GroupTZ3", this.GroupTZ3);
                    // Unlike KeepOpenTimeZone and LongOpenTZ, NormalOpenTZ sends long_open_id
                    // without mapping DefaultTimeZoneId to 1.
                    sb.AppendFormat("Door{0}{1}={2},", this.door_no, "NormalOpenTZ", this.long_open_id);
                }
                string Commands = sb.ToString();

                // Every pair is appended with a trailing comma, so only that final comma is cut,
                // e.g. "...Door1NormalOpenTZ=2," becomes "...Door1NormalOpenTZ=2".
                if (Commands.EndsWith(","))
                {
                    Commands = Commands.Remove(Commands.LastIndexOf(",")); //去掉最后的逗号
                }
                return Commands;
            }
        }


        /// <summary>
        /// 解析从设备下载的命令字符串.
        /// 例如：
        /// Door1ValidTZ=1,Door1LongOpenTZ=0,Door1VerifyType=6,Door1Drivertime=5,Door1Detectortime=0,Door1SensorType=0,Door1Intertime=2,Door1ForcePassWord=3?3?3?3?3?3?3?3,Door1SupperPassWord=4?4?4?4?4?4?4?4,Door1KeepOpenTimeZone=1,Door1Settime=5,Door1SensorCount=0,Door1CloseAndLock=0,Door1Touch=0,Door1LockSensorTag=0,Door1SensorOption=0,Door1KeepOpen=N,Door1DoorButton=0
        /// 
        /// 如果用逗号来区分，需注意ForcePasswd和SupperPasswd中包含逗号的情况
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccDoor model)
        {
            // model is always a new AccDoor, even when false is returned; it may already hold some
            // parsed values, and any key that is absent keeps its initializer default.
            model = new AccDoor();
            int Value;
            bool IsSuccess = false;
            if (string.IsNullOrEmpty(CmdString)) return IsSuccess;

            string[] cmds = CmdString.Split(",\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Empty entries are dropped, so input such as ",,\r\n" yields no items and returns
            // false.
            if (cmds.Length == 0) return IsSuccess;


            string cmd;
            string[] Cmds;
            for (int i = 0; i < cmds.Length; i++)
            {
                cmd = cmds[i];
                // Only the text before a second '=' is used as the value. An item such as
                // "Door1ForcePassWord=" yields one part and is skipped without changing IsSuccess.
                Cmds = cmd.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (Cmds.Length < 2) continue;
                // The door number is the single character at index 4, so "Door1ValidTZ" gives 1.
                // "Reader1IOState" gives 'e', which fails to parse and goes to the else branch. A
                // key shorter than five characters makes Substring throw.
                if (Int32.TryParse(Cmds[0].Substring(4, 1), out Value))
                {
                    // All items must carry the same door number: the first one sets door_no, and a
                    // different number later, e.g. Door1 followed by Door2, ends parsing with
                    // false.
                    if (model.door_no != 0 && model.door_no != Value) { IsSuccess = false; break; }
                    model.door_no = Value;
                    // The key after the door digit is lowercased before matching, so
                    // "Door1VerifyType" matches "verifytype".
                    switch (Cmds[0].ToLower().Substring(5, Cmds[0].Length - 5))
                    {
                        // A key with no matching case leaves IsSuccess at its previous value. An
                        // unknown first key therefore stops parsing with false, while an unknown
                        // key after a parsed one is passed over.
                        case "verifytype": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.opendoor_type = Value; break;
                        case "drivertime": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.lock_delay = Value; break;
                        case "detectortime": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.sensor_delay = Value; break;
                        case "sensortype": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.door_sensor_status = Value; break;
                        case "intertime": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.card_intervaltime = Value; break;
                        case "forcepassword": model.force_pwd = Cmds[1]; IsSuccess = true; break;
                        case "supperpassword": model.supper_pwd = Cmds[1]; IsSuccess = true; break;
                        // Both keepopentimezone and longopentz write long_open_id, so whichever
                        // appears later in the string wins.
                        case "keepopentimezone": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.long_open_id = Value; break;
                        case "validtz": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.lock_active_id = Value; break;
                        // CloseAndLock is true only for the exact value "1"; any other text sets
                        // it false and still counts as success.
                        case "closeandlock": model.back_lock = Cmds[1] == "1"; IsSuccess = true; break;
                        case "longopentz": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.long_open_id = Value; break;
                        case "reader1iostate": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.readerIOState = Value; break;

                        //====拼的都是小写.=======以下是二代设备命令==================
                        case "door_sensor_status": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.door_sensor_status = Value; break;
                        case "sensor_delay": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.sensor_delay = Value; break;
                        case "readeriostate": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.readerIOState = Value; break;
                        case "lock_delay": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.lock_delay = Value; break;
                        case "doorsensortimeout": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.DoorSensorTimeout = Value; break;
                        case "errtimes": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.ERRTimes = Value; break;
                        case "srbon": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.SRBOn = Value; break;
                        case "multicardintertime": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.DoorMultiCardInterTime = Value; break;
                        case "grouptz1": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.GroupTZ1 = Value; break;
                        case "grouptz2": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.GroupTZ2 = Value; break;
                        case "grouptz3": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.GroupTZ3 = Value; break;
                        case "normalopentz": IsSuccess = Int32.TryParse(Cmds[1], out Value); if (IsSuccess) model.NormalOpenTZ = Value; break;

                        //=============================================================
                    }
                }
                else
                {
                    // Only Reader1IOState is accepted without a door digit, compared
                    // case-insensitively; any other such key ends parsing with false.
                    if (Cmds[0].ToLower() == "Reader1IOState".ToLower())
                    {
                        IsSuccess = Int32.TryParse(Cmds[1], out Value);
                        if (IsSuccess) model.readerIOState = Value;
                    }
                    else
                        IsSuccess = false;
                }
                // The first failing item stops the loop, so fields listed after it stay at their
                // defaults and the method returns false.
                if (!IsSuccess) break;
            }
            return IsSuccess;
        }
    }
}

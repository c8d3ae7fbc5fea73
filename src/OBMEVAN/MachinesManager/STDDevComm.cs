/*
 * Drives one standalone terminal through a CZKEM object. The constructor forwards each CZKEM event
 * to the matching event of this class, and Connect sets the communication key before opening a
 * network session. Most calls then address the terminal by MachineNumber, and those that report
 * success as a bool go through Result, which turns false into the terminal's last error. Bulk
 * writes, except SetFingerVein, stop at the first refusal, and several end with RefreshData. User
 * and attendance reads disable the terminal while they iterate, and biometric rows travel as
 * tab-separated text of the pers_biotemplate table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// The program's wrapper around zkemkeeper's CZKEM object for one standalone terminal. Every
    /// call returns 0 (ST_ErrorCode.Correct) on success, else the terminal's negative error code.
    /// The terminal's events are passed on through the events of this class.
    /// </summary>
    public class STDDevComm
    {
        public delegate void HIDNumEventHandler(int CardNumber);
        public delegate void AlarmEventHandler(int AlarmType, int EnrollNumber, int Verified);
        public delegate void AttTransactionEventHandler(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod,
            int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode);
        public delegate void DoorEventHandler(int EventType);
        public delegate void VerifyEventHandler(int UserID);
        public delegate void ConnectedEventHandler();
        public delegate void DisconnectedEventHandler();

        public event HIDNumEventHandler OnHIDNum;
        public event AlarmEventHandler OnAlarm;
        public event AttTransactionEventHandler OnAttTransaction;
        public event DoorEventHandler OnDoor;
        public event VerifyEventHandler OnVerify;
        public event ConnectedEventHandler OnConnected;
        public event DisconnectedEventHandler OnDisconnected;
        public event STD_FingerFeature OnFingerFeature;
        public event STD_OnEnrollFinger OnEnrollFinger;

        /// <summary>
        /// The real-time events that RegEvent asks the terminal to send.
        /// </summary>
        public enum RegRTEventCode
        {
            AllEvent = 65535
        }

        /// <summary>
        /// Returned by Result when a call failed but the terminal gave no negative error code, so a
        /// failure never reads as 0.
        /// </summary>
        private const int ErrFailed = -100;
        /// <summary>
        /// The biometric table that GetBioTemplates, SetUserBioTemplate, SetDeviceData and
        /// SetFingerVein all read or write.
        /// </summary>
        private const string BioTable = "pers_biotemplate";
        /// <summary>
        /// One CZKEM object per wrapper, so each STDDevComm holds its own session with its own
        /// terminal.
        /// </summary>
        private readonly zkemkeeper.CZKEM czkem = new zkemkeeper.CZKEM();

        public STDDevComm(Machines device)
        {
            Device = device;
            // Each handler checks for subscribers when the terminal fires, so subscribers added
            // after construction still receive the events.
            czkem.OnHIDNum += (card) => { if (OnHIDNum != null) OnHIDNum(card); };
            czkem.OnAlarm += (type, pin, verified) => { if (OnAlarm != null) OnAlarm(type, pin, verified); };
            czkem.OnAttTransactionEx += (pin, valid, state, verify, y, mo, d, h, mi, s, work) =>
            {
                if (OnAttTransaction != null) OnAttTransaction(pin, valid, state, verify, y, mo, d, h, mi, s, work);
            };
            czkem.OnDoor += (type) => { if (OnDoor != null) OnDoor(type); };
            czkem.OnVerify += (id) => { if (OnVerify != null) OnVerify(id); };
            czkem.OnConnected += () => { if (OnConnected != null) OnConnected(); };
            // The only handler that changes state: a disconnect reported by the terminal clears
            // IsConnected before OnDisconnected runs, so handlers already see false.
            czkem.OnDisConnected += () => { IsConnected = false; if (OnDisconnected != null) OnDisconnected(); };
            czkem.OnFingerFeature += (score) => { if (OnFingerFeature != null) OnFingerFeature(score); };
            czkem.OnEnrollFingerEx += (pin, finger, result, length) =>
            {
                if (OnEnrollFinger != null) OnEnrollFinger(pin, finger, result, length);
            };
        }

        public Machines Device { get; set; }

        public bool IsConnected { get; private set; }

        private int MachineNumber
        {
            // A MachineNumber of 0 or below is sent as 1. Example: a device record with 0 talks to
            // machine 1.
            get { return Device.MachineNumber > 0 ? Device.MachineNumber : 1; }
        }

        /// <summary>
        /// The longest enroll number the terminal takes (~PIN2Width), else the device's setting.
        /// </summary>
        public int PinWidth
        {
            get
            {
                string value;
                int width;
                // Each read of this property asks the terminal again. It falls back to
                // Device.PinWidth when the option read fails or the value is not an integer.
                return GetSysOption("~PIN2Width", out value) == 0 && int.TryParse(value, out width) ? width : Device.PinWidth;
            }
        }

        /// <summary>
        /// ~LockFunOn: 0 when the terminal drives no lock.
        /// </summary>
        public int LockFunOn
        {
            get
            {
                string value;
                int lockFun;
                // A failed read or a value that is not a number also gives 0, so an unreachable
                // terminal looks the same as one without a lock.
                return GetSysOption("~LockFunOn", out value) == 0 && int.TryParse(value, out lockFun) ? lockFun : 0;
            }
        }

        /// <summary>
        /// 0 when ok is true, else the terminal's last error.
        /// </summary>
        private int Result(bool ok)
        {
            // Must run right after the failing CZKEM call, before another call can replace its
            // last error. Example: GetLastError giving -4 returns -4; giving 0 or a positive value
            // returns ErrFailed (-100).
            if (ok)
                return (int)ST_ErrorCode.Correct;
            int error = 0;
            czkem.GetLastError(ref error);
            return error < 0 ? error : ErrFailed;
        }

        #region Connection
        public int Connect()
        {
            int key;
            // A CommPassword that does not parse as an integer sets key 0.
            czkem.SetCommPassword(int.TryParse(Device.CommPassword, out key) ? key : 0);
            // Only Device.IP and Device.Port open the session; MachineNumber addresses the
            // terminal in later calls.
            IsConnected = czkem.Connect_Net(Device.IP, Device.Port);
            return Result(IsConnected);
        }

        public void Disconnect()
        {
            // IsConnected is set false whatever state the session was in.
            czkem.Disconnect();
            IsConnected = false;
        }

        public int RebootDevice()
        {
            return Result(czkem.RestartDevice(MachineNumber));
        }

        public int PowerOffDevice()
        {
            return Result(czkem.PowerOffDevice(MachineNumber));
        }

        public int RefreshData()
        {
            return Result(czkem.RefreshData(MachineNumber));
        }

        public int GetSDKVersion(out string version)
        {
            version = "";
            return Result(czkem.GetSDKVersion(ref version));
        }

        public int RegEvent(RegRTEventCode code)
        {
            return Result(czkem.RegEvent(MachineNumber, (int)code));
        }

        /// <summary>
        /// Has the terminal raise the events it holds, each through the events of this class.
        /// </summary>
        public int RaiseRTEvent()
        {
            // The loop has no body because each true GetRTLog delivers one event through the
            // handlers set in the constructor. The first false ends the loop, and the call still
            // returns 0.
            if (!czkem.ReadRTLog(MachineNumber))
                return Result(false);
            while (czkem.GetRTLog(MachineNumber))
            {
            }
            return (int)ST_ErrorCode.Correct;
        }
        #endregion

        #region Door
        /// <summary>
        /// Opens the lock for delay (0 locks it, below 0 leaves the door open).
        /// </summary>
        public int Unlock(int delay)
        {
            return Result(czkem.ACUnlock(MachineNumber, delay));
        }

        public int GetDoorState(out int state)
        {
            state = 0;
            return Result(czkem.GetDoorState(MachineNumber, ref state));
        }
        #endregion

        #region Options and device info
        public int GetSysOption(string option, out string value)
        {
            // value is whatever CZKEM sets; callers should read it only when the result is 0.
            return Result(czkem.GetSysOption(MachineNumber, option, out value));
        }

        public int SetSysOption(string option, string value, bool effectiveImmediately)
        {
            if (!czkem.SetSysOption(MachineNumber, option, value))
                return Result(false);
            // With effectiveImmediately the result is that of RefreshData, so a refused refresh
            // reports failure even though the option was written.
            return effectiveImmediately ? RefreshData() : (int)ST_ErrorCode.Correct;
        }

        public int GetDeviceInfo(DeviceInfoCode code, out int value)
        {
            value = 0;
            return Result(czkem.GetDeviceInfo(MachineNumber, (int)code, ref value));
        }

        public int SetDeviceInfo(DeviceInfoCode code, int value)
        {
            return Result(czkem.SetDeviceInfo(MachineNumber, (int)code, value));
        }

        /// <summary>
        /// The terminal's status numbers of the counts: 2 users, 3 fingerprints, 21 faces, 8 user
        /// capacity, 7 fingerprint capacity.
        /// </summary>
        private static readonly Dictionary<MachineDataStatusCode, int> StatusNumbers = new Dictionary<MachineDataStatusCode, int>()
        {
            { MachineDataStatusCode.UserCount, 2 }, { MachineDataStatusCode.TemplateCount, 3 }, { MachineDataStatusCode.FaceCount, 21 },
            { MachineDataStatusCode.UserCapacity, 8 }, { MachineDataStatusCode.FpCapacity, 7 }
        };

        public int GetDeviceStatus(MachineDataStatusCode code, out int value)
        {
            value = 0;
            // A code missing from StatusNumbers throws KeyNotFoundException before the terminal is
            // asked.
            return Result(czkem.GetDeviceStatus(MachineNumber, StatusNumbers[code], ref value));
        }

        public int IsTFTMachine(out bool isTFT)
        {
            isTFT = czkem.IsTFTMachine(MachineNumber);
            int error = 0;
            czkem.GetLastError(ref error);
            // A terminal that is not TFT is not an error in itself. When isTFT is false, the
            // result is the last error if it is negative, else 0. Example: false with error 0
            // returns 0 and isTFT false.
            return isTFT ? (int)ST_ErrorCode.Correct : Math.Min(error, 0);
        }

        public int GetFirmwareVersion(out string version)
        {
            version = "";
            return Result(czkem.GetFirmwareVersion(MachineNumber, ref version));
        }

        public int GetSerialNumber(out string serialNumber)
        {
            return Result(czkem.GetSerialNumber(MachineNumber, out serialNumber));
        }

        public int GetDeviceIP(out string ip)
        {
            ip = "";
            return Result(czkem.GetDeviceIP(MachineNumber, ref ip));
        }

        public int SetDeviceIP(string ip)
        {
            return Result(czkem.SetDeviceIP(MachineNumber, ip));
        }

        public int SetDeviceCommPwd(int pwd)
        {
            return Result(czkem.SetDeviceCommPwd(MachineNumber, pwd));
        }

        /// <summary>
        /// Sets the terminal's clock to dateTime, or to the computer's when it is null.
        /// </summary>
        public int SetDeviceTime(DateTime? dateTime)
        {
            if (dateTime == null)
                return Result(czkem.SetDeviceTime(MachineNumber));
            DateTime t = dateTime.Value;
            // Only whole seconds are sent; the fraction of the second is dropped.
            return Result(czkem.SetDeviceTime2(MachineNumber, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second));
        }

        public int GetDeviceACFun(out int acFun)
        {
            acFun = 0;
            return Result(czkem.GetACFun(ref acFun));
        }

        public int GetCardFun(out int cardFun)
        {
            cardFun = 0;
            return Result(czkem.GetCardFun(MachineNumber, ref cardFun));
        }
        #endregion

        #region Users
        public int GetAllUserInfo(out List<ObjUser> lstUser)
        {
            lstUser = new List<ObjUser>();
            string pin, name, password, card;
            int privilege;
            bool enabled;
            czkem.EnableDevice(MachineNumber, false);
            if (!czkem.ReadAllUserID(MachineNumber))
                return Result(false);
            // Each true SSR_GetAllUserInfo moves to the next user. GetStrCardNumber right after it
            // reads that same user's card, so the two calls must stay in this order.
            while (czkem.SSR_GetAllUserInfo(MachineNumber, out pin, out name, out password, out privilege, out enabled))
            {
                czkem.GetStrCardNumber(out card);
                lstUser.Add(new ObjUser() { Pin = pin, Name = name, Password = password, Privilege = privilege, CardNo = card });
            }
            czkem.EnableDevice(MachineNumber, true);
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// Writes each user with card and password; a user whose group is in dicPullGroupId_StdGroupId
        /// joins that terminal group. Stops at the first user the terminal refuses.
        /// </summary>
        public int SetUserInfo(List<ObjUser> lstUser, Dictionary<int, int> dicPullGroupId_StdGroupId)
        {
            int group;
            foreach (ObjUser user in lstUser)
            {
                // The card is staged before SSR_SetUserInfo writes the user. A null CardNo sends
                // "", so one user's card does not carry over to the next.
                czkem.SetStrCardNumber(user.CardNo ?? "");
                if (!czkem.SSR_SetUserInfo(MachineNumber, user.Pin, user.Name, user.Password, user.Privilege, true))
                    return Result(false);
                // user.Group must parse as an int that is a key of the map, or no SetUserGroup
                // call is made. Example: Group "2" with the map {2→5} puts the user in group 5,
                // while Group "9" with the same map makes no call.
                if (dicPullGroupId_StdGroupId != null && int.TryParse(user.Group, out group) && dicPullGroupId_StdGroupId.ContainsKey(group)
                    && !czkem.SetUserGroup(MachineNumber, user.Pin, dicPullGroupId_StdGroupId[group]))
                    return Result(false);
            }
            // Users written so far are applied by one RefreshData after the loop; an early return
            // skips it.
            return RefreshData();
        }

        public int SetUserInfoEx(List<OBMEVAN.Data.Model.StdSDK.UserVerifyType> lstUserVT)
        {
            byte reserved = 0;
            foreach (OBMEVAN.Data.Model.StdSDK.UserVerifyType user in lstUserVT)
                if (!czkem.SetUserInfoEx(MachineNumber, user.Pin, user.VerifyStyle, ref reserved))
                    return Result(false);
            return (int)ST_ErrorCode.Correct;
        }

        public int DeleteUserInfo(List<ObjUser> lstUser)
        {
            foreach (ObjUser user in lstUser)
                if (!czkem.SSR_DeleteEnrollData(MachineNumber, user.Pin, 12))
                    return Result(false);
            return RefreshData();
        }

        /// <summary>
        /// Puts each user in the terminal group that dicMCGroupId_GroupId gives for its multi-card
        /// group, else in group 1.
        /// </summary>
        public int SetUserGroup(List<UserInfo> lstUser, Dictionary<int, int> dicMCGroupId_GroupId)
        {
            foreach (UserInfo user in lstUser)
            {
                // Example: MorecardGroupId 3 with the map {3→2} gives group 2, and a null map or
                // an id not in it gives 1. Users are addressed by BadgeNumber here, not by Pin.
                int group = dicMCGroupId_GroupId != null && dicMCGroupId_GroupId.ContainsKey(user.MorecardGroupId)
                    ? dicMCGroupId_GroupId[user.MorecardGroupId] : 1;
                if (!czkem.SetUserGroup(MachineNumber, user.BadgeNumber, group))
                    return Result(false);
            }
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// Gives each user the time zones of its authorisations (up to three), in place of its
        /// group's.
        /// </summary>
        public int SetUserTimeZone(List<ObjUserAuthorize> lstAuthorize)
        {
            // Authorisations are grouped by Pin, so one SetUserTZStr call per user carries all of
            // that user's zones.
            foreach (IGrouping<string, ObjUserAuthorize> user in lstAuthorize.GroupBy(a => a.Pin))
            {
                // Distinct zone ids are taken in list order, at most three, padded with "0" to
                // three, then ":0" is added. Example: zones 4, 4, 7 give "4:7:0:0"; with five
                // distinct zones only the first three are kept.
                List<string> zones = user.Select(a => a.AuthorizeTimezoneId.ToString()).Distinct().Take(3).ToList();
                while (zones.Count < 3)
                    zones.Add("0");
                if (!czkem.SetUserTZStr(MachineNumber, user.Key, string.Join(":", zones) + ":0"))
                    return Result(false);
            }
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// Sends each user's photo as the file the terminal expects, named after the badge number.
        /// </summary>
        public int UploadUserPhoto(List<UserInfo> lstUser)
        {
            // A new random folder under the temp path per call. The finally block deletes it with
            // its files even when an upload fails or throws.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                foreach (UserInfo user in lstUser.Where(u => u.Photo != null))
                {
                    string file = Path.Combine(folder, user.BadgeNumber + ".jpg");
                    File.WriteAllBytes(file, user.Photo);
                    if (!czkem.UploadUserPhoto(MachineNumber, file))
                        return Result(false);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
            return (int)ST_ErrorCode.Correct;
        }

        public int ClearUser()
        {
            return Result(czkem.ClearData(MachineNumber, 5));
        }

        public int ClearAdministrators()
        {
            return Result(czkem.ClearAdministrators(MachineNumber));
        }
        #endregion

        #region Fingerprints, faces, veins and bio templates
        /// <summary>
        /// One fingerprint; the template comes back as Base64. Null when the terminal has none.
        /// </summary>
        public int GetUserFPTemplate(int Pin, int FingerId, out ObjTemplateV10 template)
        {
            int flag, length;
            string data;
            template = null;
            // On failure template stays null and the result is the terminal's error. Pin is sent
            // and stored as its decimal text, and Template keeps the Base64 text the terminal
            // gave.
            if (!czkem.GetUserTmpExStr(MachineNumber, Pin.ToString(), FingerId, out flag, out data, out length))
                return Result(false);
            template = new ObjTemplateV10() { Pin = Pin.ToString(), FingerID = (FingerType)FingerId, Valid = (ValidType)flag, Template = data };
            return (int)ST_ErrorCode.Correct;
        }

        /// <summary>
        /// Writes the template of the device's algorithm (TEMPLATE4 for version 10, else TEMPLATE3);
        /// one without it is skipped.
        /// </summary>
        public int SetUserFPTemplate(List<Template> lstTemplate)
        {
            foreach (Template template in lstTemplate)
            {
                // FpVersion 10 selects TEMPLATE4 and any other value TEMPLATE3; the bytes are sent
                // as Base64.
                byte[] data = Device.FpVersion == 10 ? template.TEMPLATE4 : template.TEMPLATE3;
                if (data == null)
                    continue;
                // FINGERID & 0x0F keeps the low four bits as the finger index. Example: FINGERID
                // 0x13 (19) sends finger 3.
                if (!czkem.SetUserTmpExStr(MachineNumber, template.Pin, template.FINGERID & 0x0F, template.Flag, Convert.ToBase64String(data)))
                    return Result(false);
            }
            return RefreshData();
        }

        public int DeleteUserFPTemplate(List<Template> lstTemplate)
        {
            // The finger index is masked to four bits, as in SetUserFPTemplate, so both calls
            // address the same finger.
            foreach (Template template in lstTemplate)
                if (!czkem.SSR_DelUserTmpExt(MachineNumber, template.Pin, template.FINGERID & 0x0F))
                    return Result(false);
            return RefreshData();
        }

        public int ClearFPTemplate()
        {
            return Result(czkem.ClearData(MachineNumber, 2));
        }

        public int SetUserFaceTemplate(List<ObjFaceTemp> lstFaceTemp)
        {
            foreach (ObjFaceTemp face in lstFaceTemp)
                if (!czkem.SetUserFaceStr(MachineNumber, face.Pin, face.FaceID, face.Face, face.Size))
                    return Result(false);
            return RefreshData();
        }

        public int DeleteUserFaceTemplate(List<ObjFaceTemp> lstFaceTemp)
        {
            foreach (ObjFaceTemp face in lstFaceTemp)
                if (!czkem.DelUserFace(MachineNumber, face.Pin, face.FaceID))
                    return Result(false);
            return RefreshData();
        }

        public int ClearFaceTemplate()
        {
            return Result(czkem.ClearData(MachineNumber, 9));
        }

        /// <summary>
        /// The rows of the terminal's biometric table of one type, as the database keeps them.
        /// </summary>
        private int GetBioTemplates(int type, out List<BioTemplate> lstBioTemplate)
        {
            lstBioTemplate = new List<BioTemplate>();
            string buffer;
            // Reads every field (*) of the rows whose Type matches into a reply of at most 16 *
            // 1024 * 1024 bytes.
            if (!czkem.SSR_GetDeviceData(MachineNumber, out buffer, 16 * 1024 * 1024, BioTable, "*", "Type=" + type, ""))
                return Result(false);
            // The first line holds the field names, and each later line holds one row; both are
            // tab-separated.
            string[] lines = buffer.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] names = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
            for (int i = 1; i < lines.Length; i++)
            {
                string[] values = lines[i].Split('\t');
                // Fields are matched to names without regard to case, so column order does not
                // matter. A row shorter than the header lacks the trailing names.
                Dictionary<string, string> row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int j = 0; j < names.Length && j < values.Length; j++)
                    row[names[j]] = values[j];
                // Any of the nine names missing from the row throws KeyNotFoundException, and a
                // Type, No, Index or Format that is not an integer throws FormatException. Version
                // joins MajorVer and MinorVer, so 12 and 0 give "12.0".
                lstBioTemplate.Add(new BioTemplate()
                {
                    BadgeNumber = row["Pin"],
                    BioType = int.Parse(row["Type"]),
                    TemplateNO = int.Parse(row["No"]),
                    TemplateNOIndex = int.Parse(row["Index"]),
                    ValidFlag = row["Valid"],
                    IsDuress = row["Duress"],
                    Version = row["MajorVer"] + "." + row["MinorVer"],
                    DataFormat = int.Parse(row["Format"]),
                    TemplateData = row["Tmp"]
                });
            }
            return (int)ST_ErrorCode.Correct;
        }

        public int GetAllUserFPBioTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            return GetBioTemplates((int)BiometricType.FingerPrint, out lstBioTemplate);
        }

        public int GetAllUserBioTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            // The numeric value of BioTpye becomes the Type filter of the read.
            return GetBioTemplates((int)BioTpye, out lstBioTemplate);
        }

        public int GetUserBioPalmVeinTemplate(out List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            return GetBioTemplates((int)BiometricType.PalmVein, out lstBioTemplate);
        }

        /// <summary>
        /// Writes the templates as rows of the given type.
        /// </summary>
        public int SetUserBioTemplate(List<BioTemplate> lstBioTemplate, BioTemplateType BioTpye)
        {
            StringBuilder rows = new StringBuilder();
            foreach (BioTemplate template in lstBioTemplate)
            {
                // BioType is set on template.Copy(), not on the caller's template, before the row
                // text is built.
                BioTemplate row = template.Copy();
                row.BioType = (int)BioTpye;
                rows.Append(row.ToPullCmdString());
            }
            // All rows go in one SSR_SetDeviceData call, so a refusal fails the whole batch
            // without saying which row.
            return Result(czkem.SSR_SetDeviceData(MachineNumber, BioTable, rows.ToString(), ""));
        }

        /// <summary>
        /// Writes rows of the biometric table (BioTemplate.ToPullCmdString form). The terminal does
        /// not report templates it overwrote, so perList stays empty.
        /// </summary>
        public int SetDeviceData(string data, out string perList)
        {
            perList = string.Empty;
            return Result(czkem.SSR_SetDeviceData(MachineNumber, BioTable, data, ""));
        }

        /// <summary>
        /// The number of rows of the given biometric type in tableName.
        /// </summary>
        public int GetDeviceDataCount(string tableName, BiometricType type)
        {
            string buffer;
            if (!czkem.SSR_GetDeviceData(MachineNumber, out buffer, 16 * 1024 * 1024, tableName, "Pin", "Type=" + (int)type, ""))
                return Result(false);
            // Counts the lines less the header line. Example: a header and 4 rows give 4, and a
            // header alone gives 0.
            return buffer.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length - 1;
        }

        public bool GetFingerVein(out List<FingerVein> lstFingerVein)
        {
            List<BioTemplate> rows;
            lstFingerVein = new List<FingerVein>();
            if (GetBioTemplates((int)BiometricType.FingerVein, out rows) != (int)ST_ErrorCode.Correct)
                return false;
            foreach (BioTemplate row in rows)
            {
                // TemplateData must be Base64, or FromBase64String throws. Size is the decoded
                // byte count.
                byte[] data = Convert.FromBase64String(row.TemplateData);
                // The row's No becomes FingerID and its Index becomes Fv_ID_Index.
                lstFingerVein.Add(new FingerVein() { Pin = row.BadgeNumber, FingerID = row.TemplateNO, Fv_ID_Index = row.TemplateNOIndex, Template = data, Size = data.Length });
            }
            return true;
        }

        /// <summary>
        /// Writes each vein on its own; failedList holds those the terminal refused.
        /// </summary>
        public int SetFingerVein(List<FingerVein> lstFingerVein, out List<FingerVein> failedList)
        {
            failedList = new List<FingerVein>();
            foreach (FingerVein vein in lstFingerVein)
            {
                // One tab-separated row per vein, ending in \r\n, in the layout GetBioTemplates
                // reads back. A null Template is sent as an empty Tmp.
                string row = string.Format("Pin={0}\tType={1}\tNo={2}\tIndex={3}\tValid={4}\tDuress={5}\tMajorVer={6}\tMinorVer={7}\tFormat={8}\tTmp={9}\r\n",
                    vein.Pin, (int)BiometricType.FingerVein, vein.FingerID, vein.Fv_ID_Index, vein.Valid, vein.DuressFlag, vein.MayorVer, vein.MinorVer,
                    vein.Format, vein.Template == null ? "" : Convert.ToBase64String(vein.Template));
                if (!czkem.SSR_SetDeviceData(MachineNumber, BioTable, row, ""))
                    failedList.Add(vein);
            }
            // Every vein is tried. If any failed, Result reads the terminal's last error, which
            // comes from the last call made and may not belong to the refused vein.
            return failedList.Count == 0 ? (int)ST_ErrorCode.Correct : Result(false);
        }
        #endregion

        #region Access control
        /// <summary>
        /// Time zones by id, each seven HHmmHHmm periods from Sunday.
        /// </summary>
        public int SetTimeZone(Dictionary<int, string> dicTimeZone)
        {
            // The dictionary's enumeration order sets the write order. A refused zone stops the
            // rest and skips RefreshData.
            foreach (KeyValuePair<int, string> zone in dicTimeZone)
                if (!czkem.SetTZInfo(MachineNumber, zone.Key, zone.Value))
                    return Result(false);
            return RefreshData();
        }

        public int SetGroup(List<OBMEVAN.Data.Model.StdSDK.Group> lstGroup)
        {
            foreach (OBMEVAN.Data.Model.StdSDK.Group group in lstGroup)
                if (!czkem.SSR_SetGroupTZ(MachineNumber, group.GroupNo, group.TimeZoneId1, group.TimeZoneId2, group.TimeZoneId3, group.ValidOnHoliday, group.VerifyMode))
                    return Result(false);
            return RefreshData();
        }

        public int SetUnlockGroup(List<ObjMultimCard> lstMultiGroup)
        {
            foreach (ObjMultimCard comb in lstMultiGroup)
            {
                // Index and the five group fields are parsed as ints, and a field that does not
                // parse becomes 0. Example: Index "1" with groups "2", "3", "x", "x", "x" sends 1,
                // 2, 3, 0, 0, 0.
                int[] groups = new[] { comb.Index, comb.Group1, comb.Group2, comb.Group3, comb.Group4, comb.Group5 }
                    .Select(g => { int n; int.TryParse(g, out n); return n; }).ToArray();
                if (!czkem.SSR_SetUnLockGroup(MachineNumber, groups[0], groups[1], groups[2], groups[3], groups[4], groups[5]))
                    return Result(false);
            }
            return RefreshData();
        }

        /// <summary>
        /// Each holiday by its number, from its start to its end date, in its time zone.
        /// </summary>
        public int SetHoliday(List<AccHolidays> lstHoliday)
        {
            foreach (AccHolidays holiday in lstHoliday)
            {
                // A missing start uses DateTime.MinValue (month 1, day 1), and a missing end takes
                // the start. Only month and day are sent, so the year plays no part.
                DateTime start = holiday.start_date ?? DateTime.MinValue, end = holiday.end_date ?? start;
                if (!czkem.SSR_SetHoliday(MachineNumber, holiday.HolidayNo, start.Month, start.Day, end.Month, end.Day, holiday.HolidayTZ))
                    return Result(false);
            }
            return RefreshData();
        }
        #endregion

        #region Attendance log
        /// <summary>
        /// Every record of the attendance log, in the form StdUDiskDal gives the U-disk's records.
        /// </summary>
        public int GetAllTransaction(out List<ObjTransAction> lstTransaction)
        {
            lstTransaction = new List<ObjTransAction>();
            string pin;
            // workCode is passed by ref, so it needs a value before the first call.
            int verify, state, year, month, day, hour, minute, second, workCode = 0;
            czkem.EnableDevice(MachineNumber, false);
            if (!czkem.ReadGeneralLogData(MachineNumber))
                return Result(false);
            while (czkem.SSR_GetGeneralLogData(MachineNumber, out pin, out verify, out state, out year, out month, out day, out hour, out minute, out second, ref workCode))
            {
                ObjTransAction transaction = new ObjTransAction();
                transaction.Pin = pin;
                // new DateTime throws ArgumentOutOfRangeException if the terminal reports an
                // impossible date.
                transaction.Time_second = new DateTime(year, month, day, hour, minute, second).ToString("yyyy-MM-dd HH:mm:ss");
                // Example: with UserExtFmt above 0, verify 15 maps straight to VerifiedType 15.
                // With UserExtFmt 0, verify 1 gives Card and 5 gives Unkonw.
                if (Device.UserExtFmt > 0)
                    transaction.Verified = verify >= 0 && verify <= 20 ? (VerifiedType)verify : VerifiedType.Unkonw;
                else
                    transaction.Verified = verify == 0 ? VerifiedType.FP : verify == 1 ? VerifiedType.Card : verify == 2 ? VerifiedType.Password : VerifiedType.Unkonw;
                // The log carries no card or door, so every record gets an empty card and door 1.
                transaction.Cardno = "";
                transaction.DoorID = "1";
                transaction.EventType = state == 7 ? EventType.Door_force_unlock : EventType.Normal_Punch_Open_Door;
                // attState is 1 for states 1, 2 and 5, 0 for states 0, 3 and 4, and 2 for any
                // other. InOutState puts state four bits above it. Example: state 2 gives (2<<4)|1
                // = 33, and state 7 gives 112|2 = 114.
                int attState = state == 1 || state == 2 || state == 5 ? 1 : (state == 0 || state == 3 || state == 4 ? 0 : 2);
                transaction.InOutState = ((state << 4) | attState).ToString();
                lstTransaction.Add(transaction);
            }
            czkem.EnableDevice(MachineNumber, true);
            return (int)ST_ErrorCode.Correct;
        }

        public int ClearGLog()
        {
            return Result(czkem.ClearGLog(MachineNumber));
        }

        public int ClearKeeperData()
        {
            return Result(czkem.ClearKeeperData(MachineNumber));
        }
        #endregion

        #region Enrolment, files and search
        public int StartEnroll(string Pin, int FingerId, int Flag)
        {
            return Result(czkem.StartEnrollEx(Pin, FingerId, Flag));
        }

        public int StartIdentify()
        {
            return Result(czkem.StartIdentify());
        }

        public int CancelOperation()
        {
            return Result(czkem.CancelOperation());
        }

        public int SendFile(string FileName, int EnabledTimeOut)
        {
            return Result(czkem.SendFile(MachineNumber, FileName));
        }

        public int UpdateFirmware(string FileName)
        {
            return Result(czkem.UpdateFirmware(FileName));
        }

        /// <summary>
        /// The terminals that answer a search at address (a broadcast address reaches the subnet).
        /// </summary>
        public ST_ErrorCode SearchDeviceEx(out List<ZKDeviceInfo> list, string address)
        {
            ST_ErrorCode error;
            // Each search result is cast to ZKDeviceInfo, so an element of another type throws
            // InvalidCastException; error is the search's out value.
            list = new SearchLinuxTerminal().SearchTerminal(out error, address).Cast<ZKDeviceInfo>().ToList();
            return error;
        }

        /// <summary>
        /// The terminals answering at this terminal's address, one "MAC=..,IP=..,SN=.." line each.
        /// </summary>
        public int SearchDevice(out string buffer)
        {
            List<ZKDeviceInfo> list;
            ST_ErrorCode error = SearchDeviceEx(out list, Device.IP);
            // Example: one terminal gives the single line "MAC=..,IP=..,SN=.."; several are joined
            // by \r\n with none after the last.
            buffer = string.Join("\r\n", list.Select(d => string.Format("MAC={0},IP={1},SN={2}", d.Mac, d.IPAddress, d.SN)).ToArray());
            // The ST_ErrorCode value is negated, so Correct (0) stays 0 and a positive enum value
            // comes out as a negative code.
            return -(int)error;
        }
        #endregion
    }
}

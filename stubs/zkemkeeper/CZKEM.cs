// Stand-in for the zkemkeeper COM library's CZKEM class (the SDK of standalone terminals), which Mono
// cannot load, and for the terminal it reaches: a plain in-memory terminal per address (IP and port),
// kept while the program runs. It holds users, biometric templates (fingerprints, faces, finger and
// palm veins in one table), user photos, options, device info, time zones, groups, unlock groups,
// holidays, the attendance log, the lock and the clock, and raises its events through the delegates
// of 010/src/zkemkeeper. It sends nothing to the network. Only the members STDDevComm calls, and the
// terminal's own keypad (Punch), which a person at the terminal would use.
// Errors (GetLastError): -1 not connected, -2 wrong communication password, -100 no such data or
// refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace zkemkeeper
{
    public class CZKEM
    {
        const int ErrNotConnected = -1, ErrPassword = -2, ErrNoData = -100;
        /// <summary>
        /// Fixed capacities. GetDeviceStatus reports 3000 for codes 7 and 8, and adding a new user
        /// or fingerprint fails with -100 once 3000 are stored, whatever the model; a real terminal
        /// reports its own model's capacities.
        /// </summary>
        const int UserCapacity = 3000, FingerCapacity = 3000, LogCapacity = 100000;

        static readonly Dictionary<string, Terminal> terminals = new Dictionary<string, Terminal>();

        public event _IZKEMEvents_OnAttTransactionExEventHandler OnAttTransactionEx;
        public event _IZKEMEvents_OnAlarmEventHandler OnAlarm;
        public event _IZKEMEvents_OnConnectedEventHandler OnConnected;
        public event _IZKEMEvents_OnDisConnectedEventHandler OnDisConnected;
        public event _IZKEMEvents_OnDoorEventHandler OnDoor;
        public event _IZKEMEvents_OnEnrollFingerExEventHandler OnEnrollFingerEx;
        public event _IZKEMEvents_OnFingerFeatureEventHandler OnFingerFeature;
        public event _IZKEMEvents_OnHIDNumEventHandler OnHIDNum;
        public event _IZKEMEvents_OnVerifyEventHandler OnVerify;

        Terminal terminal;
        int commKey, lastError;
        string cardNumber;
        Queue<User> users;
        Queue<AttLog> logs;
        User current;

        class User
        {
            public string Pin, Name = "", Password = "", Card = "", TimeZones = "";
            public int Privilege, Group = 1, VerifyStyle;
            public bool Enabled = true;
        }

        class AttLog
        {
            public string Pin;
            public int VerifyMode, InOutMode, WorkCode;
            public DateTime Time;
        }

        class Terminal
        {
            public bool Enabled = true, PoweredOff, NormalOpen;
            public int CommKey, EventMask;
            public TimeSpan Clock;
            public DateTime OpenUntil;
            public string Mode = "";
            public readonly Dictionary<string, string> Options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly Dictionary<int, int> Info = new Dictionary<int, int>();
            public readonly SortedDictionary<string, User> Users = new SortedDictionary<string, User>(StringComparer.Ordinal);
            // pers_biotemplate rows: Pin, Type (1 fingerprint, 2 face, 7 finger vein, 8 palm vein), No, Index,
            // Valid, Duress, MajorVer, MinorVer, Format, Tmp (Base64).
            public readonly List<Dictionary<string, string>> Bio = new List<Dictionary<string, string>>();
            public readonly Dictionary<string, byte[]> Photos = new Dictionary<string, byte[]>();
            public readonly Dictionary<int, string> TimeZones = new Dictionary<int, string>();
            public readonly Dictionary<int, int[]> Groups = new Dictionary<int, int[]>();
            public readonly Dictionary<int, int[]> UnlockGroups = new Dictionary<int, int[]>();
            public readonly Dictionary<int, int[]> Holidays = new Dictionary<int, int[]>();
            public readonly List<AttLog> Log = new List<AttLog>();
            public readonly Queue<Action<CZKEM>> Events = new Queue<Action<CZKEM>>();

            public DateTime Now { get { return DateTime.Now + Clock; } }

            /// <summary>
            /// Every terminal starts from the same fixed options, while a real device reports its
            /// own platform, name, serial and firmware. Only the serial varies: it is the port
            /// padded to seven digits, so port 4370 gives STD0004370, and terminals on the same
            /// port at different addresses share one serial.
            /// </summary>
            public Terminal(string ip, int port)
            {
                Options["~Platform"] = "ZMM220_TFT";
                Options["~DeviceName"] = "Standalone Terminal";
                Options["~SerialNumber"] = "STD" + port.ToString("D7");
                Options["~ZKFPVersion"] = "10";
                Options["~PIN2Width"] = "9";
                Options["~LockFunOn"] = "1";
                Options["FaceFunOn"] = "1";
                Options["FvFunOn"] = "1";
                Options["CardFun"] = "0";
                Options["IPAddress"] = ip;
                Options["NetMask"] = "255.255.255.0";
                Options["GATEIPAddress"] = "0.0.0.0";
                Options["FirmwareVersion"] = "Ver 6.60 Stand-in";
            }

            public void Raise(Action<CZKEM> e)
            {
                // Any nonzero mask queues every kind of event, whereas the SDK's RegEvent mask
                // selects event kinds bit by bit. Queued events wait here until GetRTLog takes
                // them one at a time.
                if (EventMask != 0)
                    Events.Enqueue(e);
            }

            public IEnumerable<Dictionary<string, string>> Rows(string pin, int type)
            {
                return Bio.Where(r => (pin == null || r["Pin"] == pin) && r["Type"] == type.ToString()).ToList();
            }

            public Dictionary<string, string> Row(string pin, int type, int no)
            {
                return Rows(pin, type).FirstOrDefault(r => r["No"] == no.ToString());
            }

            public void Put(Dictionary<string, string> row)
            {
                Bio.RemoveAll(r => r["Pin"] == row["Pin"] && r["Type"] == row["Type"] && r["No"] == row["No"] && r["Index"] == row["Index"]);
                Bio.Add(row);
            }
        }

        bool Fail(int code)
        {
            lastError = code;
            return false;
        }

        bool Done()
        {
            lastError = 0;
            return true;
        }

        bool Ready()
        {
            return terminal != null || Fail(ErrNotConnected);
        }

        static Terminal Find(string ip, int port)
        {
            lock (terminals)
            {
                Terminal t;
                if (!terminals.TryGetValue(ip + ":" + port, out t))
                    terminals[ip + ":" + port] = t = new Terminal(ip, port);
                return t;
            }
        }

        User GetUser(string pin)
        {
            User user;
            return terminal.Users.TryGetValue(pin ?? "", out user) ? user : null;
        }

        #region Connection
        public bool GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = lastError;
            return true;
        }

        public bool SetCommPassword(int CommKey)
        {
            commKey = CommKey;
            return true;
        }

        public bool Connect_Net(string IPAdd, int Portl)
        {
            Terminal t = Find(IPAdd, Portl);
            if (t.PoweredOff)
                return Fail(ErrNotConnected);
            if (t.CommKey != 0 && t.CommKey != commKey)
                return Fail(ErrPassword);
            terminal = t;
            if (OnConnected != null)
                OnConnected();
            return Done();
        }

        public void Disconnect()
        {
            if (terminal == null)
                return;
            terminal = null;
            if (OnDisConnected != null)
                OnDisConnected();
        }

        public bool RestartDevice(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            terminal.NormalOpen = false;
            terminal.OpenUntil = DateTime.MinValue;
            terminal.Mode = "";
            terminal.Events.Clear();
            Disconnect();
            return Done();
        }

        public bool PowerOffDevice(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            terminal.PoweredOff = true;
            return RestartDevice(dwMachineNumber);
        }

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            if (!Ready())
                return false;
            terminal.Enabled = bFlag;
            return Done();
        }

        public bool RefreshData(int dwMachineNumber)
        {
            return Ready() && Done();
        }

        public bool GetSDKVersion(ref string strVersion)
        {
            // A fixed text; the real library reports the version of the SDK that is installed.
            strVersion = "6.3.1.37 (stand-in)";
            return Done();
        }
        #endregion

        #region Events
        public bool RegEvent(int dwMachineNumber, int EventMask)
        {
            if (!Ready())
                return false;
            terminal.EventMask = EventMask;
            return Done();
        }

        public bool ReadRTLog(int dwMachineNumber)
        {
            return Ready() && Done();
        }

        /// <summary>
        /// Raises the oldest pending event; false when none is pending.
        /// </summary>
        public bool GetRTLog(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            if (terminal.Events.Count == 0)
                return Fail(ErrNoData);
            terminal.Events.Dequeue()(this);
            return Done();
        }

        /// <summary>
        /// The terminal's keypad and sensor: the person enrolled under enrollNumber verifies
        /// (verifyMode 0 finger, 1 card, 2 password, 15 face) and punches inOutMode. A known, enabled
        /// user on an enabled terminal is logged with the terminal's clock; anyone else fails to
        /// verify. Pending events are raised when the program reads them (GetRTLog).
        /// </summary>
        public static bool Punch(string ip, int port, string enrollNumber, int verifyMode, int inOutMode)
        {
            Terminal t = Find(ip, port);
            User user;
            if (!t.Enabled || !t.Users.TryGetValue(enrollNumber, out user) || !user.Enabled)
            {
                t.Raise(z => { if (z.OnVerify != null) z.OnVerify(-1); });
                return false;
            }
            if (t.Log.Count >= LogCapacity)
                return false;
            AttLog log = new AttLog() { Pin = enrollNumber, VerifyMode = verifyMode, InOutMode = inOutMode, Time = t.Now };
            t.Log.Add(log);
            int card, id;
            if (verifyMode == 1 && int.TryParse(user.Card, out card))
                t.Raise(z => { if (z.OnHIDNum != null) z.OnHIDNum(card); });
            int.TryParse(enrollNumber, out id);
            t.Raise(z => { if (z.OnVerify != null) z.OnVerify(id); });
            t.Raise(z =>
            {
                if (z.OnAttTransactionEx != null)
                    z.OnAttTransactionEx(log.Pin, 1, log.InOutMode, log.VerifyMode, log.Time.Year, log.Time.Month, log.Time.Day,
                        log.Time.Hour, log.Time.Minute, log.Time.Second, log.WorkCode);
            });
            return true;
        }
        #endregion

        #region Options, device info and status
        public bool GetSysOption(int dwMachineNumber, string Option, out string Value)
        {
            Value = "";
            if (!Ready())
                return false;
            if (!terminal.Options.TryGetValue(Option, out Value))
            {
                Value = "";
                return Fail(ErrNoData);
            }
            return Done();
        }

        public bool SetSysOption(int dwMachineNumber, string Option, string Value)
        {
            if (!Ready())
                return false;
            terminal.Options[Option] = Value ?? "";
            return Done();
        }

        public bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue)
        {
            if (!Ready())
                return false;
            // No info index is preset, so any index reads 0 until SetDeviceInfo stores a value,
            // where a real terminal answers with its own values.
            terminal.Info.TryGetValue(dwInfo, out dwValue);
            return Done();
        }

        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            if (!Ready())
                return false;
            terminal.Info[dwInfo] = dwValue;
            return Done();
        }

        /// <summary>
        /// 2 users, 3 fingerprints, 7 fingerprint capacity, 8 user capacity, 21 faces (users with a face).
        /// </summary>
        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (!Ready())
                return false;
            switch (dwStatus)
            {
                case 2: dwValue = terminal.Users.Count; break;
                case 3: dwValue = terminal.Rows(null, 1).Count(); break;
                case 7: dwValue = FingerCapacity; break;
                case 8: dwValue = UserCapacity; break;
                case 21: dwValue = terminal.Rows(null, 2).Select(r => r["Pin"]).Distinct().Count(); break;
                // Codes the SDK also answers, such as 6 for the number of attendance records, fail
                // here with -100, even though the terminal keeps a log.
                default: return Fail(ErrNoData);
            }
            return Done();
        }

        public bool IsTFTMachine(int dwMachineNumber)
        {
            string platform;
            return GetSysOption(dwMachineNumber, "~Platform", out platform) && platform.ToUpper().Contains("_TFT");
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            return GetSysOption(dwMachineNumber, "FirmwareVersion", out strVersion);
        }

        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber)
        {
            return GetSysOption(dwMachineNumber, "~SerialNumber", out dwSerialNumber);
        }

        public bool GetACFun(ref int ACFun)
        {
            string lockFun;
            if (!GetSysOption(1, "~LockFunOn", out lockFun))
                return false;
            ACFun = lockFun != "0" ? 1 : 0;
            return true;
        }

        public bool GetCardFun(int dwMachineNumber, ref int CardFun)
        {
            string value;
            return GetSysOption(dwMachineNumber, "CardFun", out value) && int.TryParse(value, out CardFun);
        }

        public bool GetDeviceIP(int dwMachineNumber, ref string IPAddr)
        {
            return GetSysOption(dwMachineNumber, "IPAddress", out IPAddr);
        }

        public bool SetDeviceIP(int dwMachineNumber, string IPAddr)
        {
            System.Net.IPAddress ip;
            if (!System.Net.IPAddress.TryParse(IPAddr, out ip))
                return Fail(ErrNoData);
            // Only the stored option changes. The terminal stays keyed by the address it was first
            // reached at, so Connect_Net to the new address finds a new, empty terminal, while a
            // real device would then answer at the new address.
            return SetSysOption(dwMachineNumber, "IPAddress", IPAddr);
        }

        /// <summary>
        /// Takes effect at the next connection: Connect_Net then needs SetCommPassword(CommKey).
        /// </summary>
        public bool SetDeviceCommPwd(int dwMachineNumber, int CommKey)
        {
            if (!Ready())
                return false;
            terminal.CommKey = CommKey;
            return Done();
        }

        /// <summary>
        /// Sets the terminal's clock to the computer's.
        /// </summary>
        public bool SetDeviceTime(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            terminal.Clock = TimeSpan.Zero;
            return Done();
        }

        public bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond)
        {
            if (!Ready())
                return false;
            try
            {
                terminal.Clock = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond) - DateTime.Now;
            }
            catch (ArgumentException)
            {
                return Fail(ErrNoData);
            }
            return Done();
        }
        #endregion

        #region Lock
        /// <summary>
        /// Delay &gt; 0 opens the lock for Delay seconds and ends the normal-open mode; 0 locks it;
        /// below 0 the door stays open (normal-open mode) until locked or opened for a time.
        /// </summary>
        public bool ACUnlock(int dwMachineNumber, int Delay)
        {
            if (!Ready())
                return false;
            terminal.NormalOpen = Delay < 0;
            terminal.OpenUntil = Delay > 0 ? terminal.Now.AddSeconds(Delay) : DateTime.MinValue;
            int doorEvent = Delay == 0 ? 5 : 1;
            terminal.Raise(z => { if (z.OnDoor != null) z.OnDoor(doorEvent); });
            return Done();
        }

        /// <summary>
        /// State 1 while the lock is open, else 0.
        /// </summary>
        public bool GetDoorState(int MachineNumber, ref int State)
        {
            if (!Ready())
                return false;
            State = terminal.NormalOpen || terminal.Now < terminal.OpenUntil ? 1 : 0;
            return Done();
        }
        #endregion

        #region Users
        public bool ReadAllUserID(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            users = new Queue<User>(terminal.Users.Values);
            return Done();
        }

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            current = Ready() && users != null && users.Count > 0 ? users.Dequeue() : null;
            dwEnrollNumber = current == null ? "" : current.Pin;
            Name = current == null ? "" : current.Name;
            Password = current == null ? "" : current.Password;
            Privilege = current == null ? 0 : current.Privilege;
            Enabled = current != null && current.Enabled;
            return current != null ? Done() : Fail(ErrNoData);
        }

        /// <summary>
        /// The card of the user that SSR_GetAllUserInfo gave last.
        /// </summary>
        public bool GetStrCardNumber(out string ACardNumber)
        {
            ACardNumber = current == null ? "" : current.Card;
            return current != null;
        }

        /// <summary>
        /// The card that the next SSR_SetUserInfo gives its user.
        /// </summary>
        public bool SetStrCardNumber(string ACardNumber)
        {
            cardNumber = ACardNumber;
            return true;
        }

        /// <summary>
        /// Adds or changes a user; enroll numbers are at most ~PIN2Width characters.
        /// </summary>
        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            if (!Ready())
                return false;
            string width;
            terminal.Options.TryGetValue("~PIN2Width", out width);
            User user = GetUser(dwEnrollNumber);
            if (string.IsNullOrEmpty(dwEnrollNumber) || dwEnrollNumber.Length > int.Parse(width)
                || (user == null && terminal.Users.Count >= UserCapacity))
                return Fail(ErrNoData);
            if (user == null)
                terminal.Users[dwEnrollNumber] = user = new User() { Pin = dwEnrollNumber };
            user.Name = Name ?? "";
            user.Password = Password ?? "";
            user.Privilege = Privilege;
            user.Enabled = Enabled;
            user.Card = cardNumber ?? "";
            cardNumber = null;
            return Done();
        }

        /// <summary>
        /// BackupNumber 12: the user with everything enrolled.
        /// </summary>
        public bool SSR_DeleteEnrollData(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            if (!Ready())
                return false;
            User user = GetUser(dwEnrollNumber);
            if (user == null || dwBackupNumber != 12)
                return Fail(ErrNoData);
            terminal.Users.Remove(user.Pin);
            terminal.Photos.Remove(user.Pin);
            terminal.Bio.RemoveAll(r => r["Pin"] == user.Pin);
            return Done();
        }

        public bool SetUserGroup(int dwMachineNumber, string dwEnrollNumber, int UserGrp)
        {
            User user = Ready() ? GetUser(dwEnrollNumber) : null;
            if (user == null)
                return terminal != null && Fail(ErrNoData);
            user.Group = UserGrp;
            return Done();
        }

        /// <summary>
        /// The user's time zones as "tz1:tz2:tz3:useGroupZones".
        /// </summary>
        public bool SetUserTZStr(int dwMachineNumber, string dwEnrollNumber, string TZs)
        {
            User user = Ready() ? GetUser(dwEnrollNumber) : null;
            if (user == null)
                return terminal != null && Fail(ErrNoData);
            user.TimeZones = TZs ?? "";
            return Done();
        }

        public bool SetUserInfoEx(int dwMachineNumber, string dwEnrollNumber, int VerifyStyle, ref byte Reserved)
        {
            User user = Ready() ? GetUser(dwEnrollNumber) : null;
            if (user == null)
                return terminal != null && Fail(ErrNoData);
            user.VerifyStyle = VerifyStyle;
            return Done();
        }

        /// <summary>
        /// Takes the photo file named after the enroll number (as "1.jpg").
        /// </summary>
        public bool UploadUserPhoto(int dwMachineNumber, string FileName)
        {
            User user = Ready() ? GetUser(Path.GetFileNameWithoutExtension(FileName)) : null;
            if (user == null || !File.Exists(FileName))
                return terminal != null && Fail(ErrNoData);
            terminal.Photos[user.Pin] = File.ReadAllBytes(FileName);
            return Done();
        }

        public bool ClearAdministrators(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            foreach (User user in terminal.Users.Values)
                user.Privilege = 0;
            return Done();
        }

        /// <summary>
        /// DataFlag 1 attendance log, 2 fingerprints, 5 users with everything enrolled, 9 faces.
        /// </summary>
        public bool ClearData(int dwMachineNumber, int DataFlag)
        {
            if (!Ready())
                return false;
            switch (DataFlag)
            {
                case 1: terminal.Log.Clear(); break;
                case 2: terminal.Bio.RemoveAll(r => r["Type"] == "1"); break;
                case 5: terminal.Users.Clear(); terminal.Bio.Clear(); terminal.Photos.Clear(); break;
                case 9: terminal.Bio.RemoveAll(r => r["Type"] == "2"); break;
                default: return Fail(ErrNoData);
            }
            return Done();
        }

        /// <summary>
        /// Clears users, templates, photos, the log, time zones, groups, unlock groups and holidays.
        /// </summary>
        public bool ClearKeeperData(int dwMachineNumber)
        {
            if (!ClearData(dwMachineNumber, 5) || !ClearData(dwMachineNumber, 1))
                return false;
            terminal.TimeZones.Clear();
            terminal.Groups.Clear();
            terminal.UnlockGroups.Clear();
            terminal.Holidays.Clear();
            return Done();
        }
        #endregion

        #region Templates
        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
        {
            Dictionary<string, string> row = Ready() ? terminal.Row(dwEnrollNumber, 1, dwFingerIndex) : null;
            Flag = row == null ? 0 : int.Parse(row["Valid"]);
            TmpData = row == null ? "" : row["Tmp"];
            TmpLength = TmpData.Length;
            return row != null ? Done() : terminal != null && Fail(ErrNoData);
        }

        /// <summary>
        /// Flag 1 valid, 3 duress finger, 0 invalid; only for an enrolled user.
        /// </summary>
        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
        {
            if (!Ready())
                return false;
            if (GetUser(dwEnrollNumber) == null || string.IsNullOrEmpty(TmpData) || dwFingerIndex < 0 || dwFingerIndex > 9
                || (terminal.Row(dwEnrollNumber, 1, dwFingerIndex) == null && terminal.Rows(null, 1).Count() >= FingerCapacity))
                return Fail(ErrNoData);
            terminal.Put(BioRow(dwEnrollNumber, 1, dwFingerIndex, Flag, Flag == 3 ? 1 : 0, terminal.Options["~ZKFPVersion"], TmpData));
            return Done();
        }

        public bool SSR_DelUserTmpExt(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex)
        {
            if (!Ready())
                return false;
            return terminal.Bio.RemoveAll(r => r["Pin"] == dwEnrollNumber && r["Type"] == "1" && r["No"] == dwFingerIndex.ToString()) > 0
                ? Done() : Fail(ErrNoData);
        }

        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength)
        {
            if (!Ready())
                return false;
            if (GetUser(dwEnrollNumber) == null || string.IsNullOrEmpty(TmpData))
                return Fail(ErrNoData);
            terminal.Put(BioRow(dwEnrollNumber, 2, dwFaceIndex, 1, 0, "7", TmpData));
            return Done();
        }

        public bool DelUserFace(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex)
        {
            if (!Ready())
                return false;
            return terminal.Bio.RemoveAll(r => r["Pin"] == dwEnrollNumber && r["Type"] == "2" && r["No"] == dwFaceIndex.ToString()) > 0
                ? Done() : Fail(ErrNoData);
        }

        static Dictionary<string, string> BioRow(string pin, int type, int no, int valid, int duress, string majorVer, string tmp)
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Pin", pin }, { "Type", type.ToString() }, { "No", no.ToString() }, { "Index", "0" }, { "Valid", valid.ToString() },
                { "Duress", duress.ToString() }, { "MajorVer", majorVer }, { "MinorVer", "0" }, { "Format", "0" }, { "Tmp", tmp }
            };
        }

        /// <summary>
        /// Writes rows into a table; only pers_biotemplate, whose rows are tab-separated Key=Value
        /// fields, one per line. All rows or none: each needs an enrolled Pin, a Type and a Tmp.
        /// </summary>
        public bool SSR_SetDeviceData(int dwMachineNumber, string TableName, string Datas, string Options)
        {
            if (!Ready())
                return false;
            if (TableName != "pers_biotemplate" || Datas == null)
                return Fail(ErrNoData);
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            foreach (string line in Datas.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Dictionary<string, string> row = BioRow("", 0, 0, 1, 0, "0", "");
                foreach (string field in line.Split('\t'))
                    if (field.Contains("="))
                        row[field.Substring(0, field.IndexOf('='))] = field.Substring(field.IndexOf('=') + 1);
                if (GetUser(row["Pin"]) == null || row["Type"] == "0" || row["Tmp"] == "")
                    return Fail(ErrNoData);
                rows.Add(row);
            }
            rows.ForEach(terminal.Put);
            return Done();
        }

        /// <summary>
        /// The rows of pers_biotemplate that match Filter ("Key=Value" pairs joined by " and ", or
        /// empty for all): a header line of the field names, then one tab-separated line per row.
        /// </summary>
        public bool SSR_GetDeviceData(int dwMachineNumber, out string Buffer, int BufferSize, string TableName, string FieldNames, string Filter, string Options)
        {
            Buffer = "";
            if (!Ready())
                return false;
            if (TableName != "pers_biotemplate")
                return Fail(ErrNoData);
            // FieldNames and Options are ignored, so every matching row comes back with all ten
            // fields in this order, where the SDK returns the fields that FieldNames lists.
            string[] names = { "Pin", "Type", "No", "Index", "Valid", "Duress", "MajorVer", "MinorVer", "Format", "Tmp" };
            StringBuilder sb = new StringBuilder(string.Join("\t", names) + "\r\n");
            foreach (Dictionary<string, string> row in terminal.Bio)
            {
                bool match = true;
                foreach (string term in (Filter ?? "").Split(new[] { " and " }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = term.Split('=');
                    match &= kv.Length == 2 && row.ContainsKey(kv[0].Trim()) && row[kv[0].Trim()] == kv[1].Trim();
                }
                if (match)
                    sb.Append(string.Join("\t", names.Select(n => row[n]))).Append("\r\n");
            }
            if (sb.Length > BufferSize)
                return Fail(ErrNoData);
            Buffer = sb.ToString();
            return Done();
        }
        #endregion

        #region Access control
        /// <summary>
        /// A time zone: seven HHmmHHmm periods, Sunday to Saturday.
        /// </summary>
        public bool SetTZInfo(int dwMachineNumber, int TZIndex, string TZ)
        {
            if (!Ready())
                return false;
            if (TZIndex < 1 || TZ == null || TZ.Length != 56 || !TZ.All(char.IsDigit))
                return Fail(ErrNoData);
            terminal.TimeZones[TZIndex] = TZ;
            return Done();
        }

        /// <summary>
        /// A group's time zones (each defined, or 0), whether it opens on holidays, and its verify
        /// mode.
        /// </summary>
        public bool SSR_SetGroupTZ(int dwMachineNumber, int GroupNo, int Tz1, int Tz2, int Tz3, int HolidayValid, int VerifyStyle)
        {
            if (!Ready())
                return false;
            foreach (int tz in new[] { Tz1, Tz2, Tz3 })
                if (tz != 0 && !terminal.TimeZones.ContainsKey(tz))
                    return Fail(ErrNoData);
            terminal.Groups[GroupNo] = new[] { Tz1, Tz2, Tz3, HolidayValid, VerifyStyle };
            return Done();
        }

        /// <summary>
        /// An unlock combination: up to five groups (0 for none) that must verify together.
        /// </summary>
        public bool SSR_SetUnLockGroup(int dwMachineNumber, int CombNo, int Group1, int Group2, int Group3, int Group4, int Group5)
        {
            if (!Ready())
                return false;
            int[] groups = { Group1, Group2, Group3, Group4, Group5 };
            if (groups.All(g => g == 0) || groups.Any(g => g != 0 && !terminal.Groups.ContainsKey(g)))
                return Fail(ErrNoData);
            terminal.UnlockGroups[CombNo] = groups;
            return Done();
        }

        public bool SSR_SetHoliday(int dwMachineNumber, int HolidayID, int BeginMonth, int BeginDay, int EndMonth, int EndDay, int TimeZoneID)
        {
            if (!Ready())
                return false;
            if (BeginMonth < 1 || BeginMonth > 12 || EndMonth < 1 || EndMonth > 12 || BeginDay < 1 || BeginDay > 31 || EndDay < 1 || EndDay > 31)
                return Fail(ErrNoData);
            terminal.Holidays[HolidayID] = new[] { BeginMonth, BeginDay, EndMonth, EndDay, TimeZoneID };
            return Done();
        }
        #endregion

        #region Attendance log
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            if (!Ready())
                return false;
            logs = new Queue<AttLog>(terminal.Log);
            return Done();
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            AttLog log = Ready() && logs != null && logs.Count > 0 ? logs.Dequeue() : null;
            dwEnrollNumber = log == null ? "" : log.Pin;
            dwVerifyMode = log == null ? 0 : log.VerifyMode;
            dwInOutMode = log == null ? 0 : log.InOutMode;
            DateTime time = log == null ? DateTime.MinValue : log.Time;
            dwYear = time.Year; dwMonth = time.Month; dwDay = time.Day;
            dwHour = time.Hour; dwMinute = time.Minute; dwSecond = time.Second;
            if (log != null)
                dwWorkCode = log.WorkCode;
            return log != null ? Done() : Fail(ErrNoData);
        }

        public bool ClearGLog(int dwMachineNumber)
        {
            return ClearData(dwMachineNumber, 1);
        }
        #endregion

        #region Enrolment and files
        /// <summary>
        /// Waits at the terminal for the person to place the finger three times (nobody does here);
        /// only for an enrolled user and a free finger unless Flag is 0 (overwrite).
        /// </summary>
        public bool StartEnrollEx(string UserID, int FingerID, int Flag)
        {
            if (!Ready())
                return false;
            if (GetUser(UserID) == null || FingerID < 0 || FingerID > 9 || (Flag != 0 && terminal.Row(UserID, 1, FingerID) != null))
                return Fail(ErrNoData);
            // Only the mode changes. No finger is ever read here, so OnEnrollFingerEx and
            // OnFingerFeature are never raised and no template is added, unlike the SDK, where the
            // terminal reports the enrolment once the person finishes it.
            terminal.Mode = "enroll";
            return Done();
        }

        public bool StartIdentify()
        {
            if (!Ready())
                return false;
            // The mode is only stored: nothing here identifies anyone or raises an event because
            // of it.
            terminal.Mode = "identify";
            return Done();
        }

        public bool CancelOperation()
        {
            if (!Ready())
                return false;
            terminal.Mode = "";
            return Done();
        }

        /// <summary>
        /// Keeps the file under its name in the terminal's memory (as its options hold it).
        /// </summary>
        public bool SendFile(int dwMachineNumber, string FileName)
        {
            if (!Ready())
                return false;
            if (!File.Exists(FileName))
                return Fail(ErrNoData);
            terminal.Options["File:" + Path.GetFileName(FileName)] = Convert.ToBase64String(File.ReadAllBytes(FileName));
            return Done();
        }

        /// <summary>
        /// The firmware file's name becomes the firmware version; the terminal then restarts.
        /// </summary>
        public bool UpdateFirmware(string FileName)
        {
            if (!SendFile(1, FileName))
                return false;
            terminal.Options["FirmwareVersion"] = Path.GetFileNameWithoutExtension(FileName);
            return RestartDevice(1);
        }
        #endregion
    }
}

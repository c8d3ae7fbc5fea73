/*
 * Reads and writes the standard-format data files that attendance devices exchange over a USB
 * disk. These files hold users, fingerprint templates, finger-vein templates, face templates,
 * text-form biometric templates and attendance logs. The import methods scan the root of every
 * removable drive and merge what they decode into one output list. The export methods turn model
 * objects into the device's fixed-layout structs or text lines and write them into the directory
 * they are given. Fixed-size records are converted by StructureHelper. Export writes go through
 * WriteData2File, which overwrites the target file in full. InitializeFiles can empty the target
 * files beforehand.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBMEVAN.Data.Model.StdUDiskModel;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;
using System.Data;
using OBMEVAN.Data.IDAL.UDisk;
using Log;
using FaceTemp = OBMEVAN.Data.Model.FaceTemp;
using FingerVein = OBMEVAN.Data.Model.FingerVein;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Implements IUDataManager for the standard disk format. It holds no state, so every call
    /// stands alone. The caller picks the file variant through the Machines flags FpVersion,
    /// IsTFTMachine and UserExtFmt.
    /// </summary>
    public class StdUDiskDal:IUDataManager
    {
        /// <summary>
        /// Truncates to zero length each data file that this machine type uses in dir, creating any
        /// that are missing. It returns true when it finishes; a file error surfaces as an
        /// exception.
        /// </summary>
        public bool InitializeFiles(DirectoryInfo dir, Machines Machine)
        {
            string[] fileNames = { "user.dat", "template.dat", "template.fp10", "template.fp10.1", "ssrface.dat","biotemplate.dat" };
            string fullFileName;
            FileStream fs;
            for (int i = 0; i < fileNames.Length; i++)
            {
                fullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + fileNames[i];
                // FP10 machines store fingerprints in the template.fp10 files, so template.dat is
                // left alone. Other machines keep template.dat and skip the two fp10 files.
                if (Machine.FpVersion == 10)
                {
                    if (fileNames[i] == "template.dat") continue;
                }
                else if (fileNames[i] == "template.fp10" || fileNames[i] == "template.fp10.1") continue;
                //清空文件的实现方式：创建文件步骤方式为Create
                fs = new FileStream(fullFileName, FileMode.Create, FileAccess.Write);
                // Opening with FileMode.Create and closing at once leaves an empty file. Nothing
                // is written.
                fs.Close();
                fs = null;
            }
            return true;
        }
        /// <summary>
        /// Decodes user.dat from every removable drive into UserInfo objects. IsTFT selects the
        /// User_TFT record layout instead of UserBW. Users from several drives are appended in
        /// drive order with no merging of duplicates. The return value is the total count. PinWidth
        /// is not read here.
        /// </summary>
        public int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false)
        {
            lstUserInfo = new List<UserInfo>();
            byte[] readData;
            string userFile;
            FileStream fs;
            DirectoryInfo dir;
            UserInfo obj_UserInfo;
            // The list is rebuilt on every call. A drive without user.dat is simply passed over,
            // so zero drives or zero files give an empty list and 0.
            List<DriveInfo> drivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int i = 0; i < drivers.Count; i++)
            {
                dir = drivers[i].RootDirectory;
                userFile = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat";
                if (!File.Exists(userFile)) continue;
                fs = new FileStream(userFile, FileMode.Open, FileAccess.Read);
                readData = new byte[fs.Length];
                fs.Read(readData, 0, readData.Length);
                fs.Close();
                fs = null;
                // The two layouts differ mainly in PIN2: it is a string in the TFT struct and a
                // number in the BW struct. That is why BadgeNumber is derived differently in each
                // branch.
                if (IsTFT)
                {
                    List<User_TFT> lstUser = StructureHelper.Bytes2StructList<User_TFT>(readData);
                    for (int j = 0; j < lstUser.Count; j++)
                    {
                        obj_UserInfo = new UserInfo();
                        obj_UserInfo.UserId = (int)lstUser[j].PIN;
                        // A card number of 0 means no card and becomes an empty string.
                        // ExportUserInfo treats an empty CardNo the same way.
                        obj_UserInfo.CardNo = lstUser[j].CardNo == 0 ? "" : lstUser[j].CardNo.ToString();
                        obj_UserInfo.MorecardGroupId = (int)lstUser[j].Group;
                        obj_UserInfo.Name = lstUser[j].Name;
                        obj_UserInfo.PassWord = lstUser[j].Password;
                        // The badge falls back to the numeric PIN when PIN2 is empty or "0". For
                        // example, PIN 12 with PIN2 "0" gives BadgeNumber "12".
                        obj_UserInfo.BadgeNumber = (!string.IsNullOrEmpty(lstUser[j].PIN2) && lstUser[j].PIN2 != "0") ? lstUser[j].PIN2 : lstUser[j].PIN.ToString();
                        obj_UserInfo.Privilege = (int)lstUser[j].Privilege;
                        obj_UserInfo.TimeZones = lstUser[j].TimeZones.ToString();
                        lstUserInfo.Add(obj_UserInfo);
                    }
                }
                else
                {
                    List<UserBW> lstUser = StructureHelper.Bytes2StructList<UserBW>(readData);

                    for (int j = 0; j < lstUser.Count; j++)
                    {
                        obj_UserInfo = new UserInfo();
                        obj_UserInfo.UserId = (int)lstUser[j].PIN;
                        obj_UserInfo.CardNo = lstUser[j].CardNo == 0 ? "" : lstUser[j].CardNo.ToString();
                        obj_UserInfo.MorecardGroupId = (int)lstUser[j].Group;
                        obj_UserInfo.Name = lstUser[j].Name;
                        obj_UserInfo.PassWord = lstUser[j].Password;
                        // A PIN2 of 0 means no badge, so the PIN is used. For example, PIN 7 with
                        // PIN2 0 gives "7", and PIN2 1005 gives "1005".
                        obj_UserInfo.BadgeNumber = (lstUser[j].PIN2 == 0 ? lstUser[j].PIN : lstUser[j].PIN2).ToString();
                        // Only device privileges 0, 3 and 14 are mapped; 3 and 14 both become 3.
                        // Any other value leaves Privilege at the default value of a new UserInfo.
                        switch (lstUser[j].Privilege)
                        {
                            case 0:
                                obj_UserInfo.Privilege = 0;
                                break;
                            case 3:
                            case 14:
                                obj_UserInfo.Privilege = 3;
                                break;
                        }
                        obj_UserInfo.TimeZones = lstUser[j].TimeZones.ToString();
                        lstUserInfo.Add(obj_UserInfo);
                    }
                }
            }
            return lstUserInfo.Count;
        }
        /// <summary>
        /// Decodes fingerprint templates from every removable drive. FpVersion 10 reads the
        /// variable-length records of template.fp10.1; any other version reads the fixed-size
        /// Template9 records of template.dat. The result is one Template list, with TEMPLATE4
        /// filled for FP10 and TEMPLATE3 otherwise.
        /// </summary>
        public int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate)
        {
            lstTemplate = new List<Template>();
            int i, size;
            string fullFileName;
            byte[] readData, _tmp, data;
            FileStream fs;
            Template10 tmp10;
            Template tmp;
            DirectoryInfo dir;
            List<DriveInfo> drivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int j = 0; j < drivers.Count; j++)
            {
                dir = drivers[j].RootDirectory;
                fullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + (FpVersion == 10 ? "template.fp10.1" : "template.dat");
                if (!File.Exists(fullFileName)) continue;
                fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
                readData = new byte[fs.Length];
                fs.Read(readData, 0, readData.Length);
                fs.Close();
                fs = null;
                if (FpVersion == 10)
                {
                    // FP10 records are packed back to back. Each starts with a little-endian
                    // ushort holding the whole record's length, length field included. i advances
                    // by that length. Example: a 700-byte file with records of 300 and 400 bytes
                    // is read at offsets 0 and 300, and the loop ends at 700.
                    for (i = 0; i < readData.Length;)
                    {
                        // Stops when fewer than two bytes remain, since no length field can be
                        // read from a trailing fragment.
                        if (readData.Length - i < sizeof(ushort)) break;
                        size = BitConverter.ToUInt16(readData, i);
                        // A length below 2 would never advance i, and one beyond the remaining
                        // bytes would overrun the copy. Either ends the scan of this file, and
                        // records already read are kept.
                        if (size < sizeof(ushort) || size > readData.Length - i) break;
                        data = new byte[size];
                        Array.Copy(readData, i, data, 0, size);
                        tmp10 = new Template10(data);
                        i += size;
                        tmp = new Template();
                        // The low four bits are the finger index. Export sets bit 0x10 for duress
                        // templates (Flag 3), so masking with 0x0F recovers the plain index, for
                        // example 0x13 becomes 3.
                        tmp.FINGERID = tmp10.FingerID & 0x0F;
                        tmp.USERID = (int)tmp10.PIN;
                        tmp.TEMPLATE4 = tmp10.Template;
                        tmp.Valid = (int)tmp10.Valid;
                        // The same Valid byte feeds both Valid and Flag. A duress template
                        // exported with Flag 3 therefore comes back with Flag 3.
                        tmp.Flag = (short)tmp10.Valid;
                        lstTemplate.Add(tmp);
                    }
                }
                else
                {
                    bool haseData;
                    // Template9 records have a fixed size, so the whole file splits into a struct
                    // list. Size tells how many bytes of each record's Template buffer are real.
                    List<Template9> lstTmp = StructureHelper.Bytes2StructList<Template9>(readData);
                    for (int tmpIndex = 0; tmpIndex < lstTmp.Count; tmpIndex++)
                    {
                        int tmpSize = lstTmp[tmpIndex].Size;
                        // Records with no buffer, a negative size or a size larger than the buffer
                        // are skipped, not failed. The Array.Copy below can then never read past
                        // the buffer.
                        if (lstTmp[tmpIndex].Template == null || tmpSize < 0 || tmpSize > lstTmp[tmpIndex].Template.Length) continue;
                        tmp = new Template();
                        haseData = true;
                        // Scans back over at most the last six bytes of the used range. haseData
                        // stays true only when all of them are zero, and in that case those six
                        // bytes are dropped. Example: Size 10 with bytes 4 to 9 all zero keeps 4
                        // bytes, while any nonzero byte among them keeps all 10.
                        for (i = tmpSize - 1; i > tmpSize - 7 && i >= 0; i--)//如果最后六位全为0，则认为没有00。否则，考虑是否全部数据为00.
                        {
                            if (lstTmp[tmpIndex].Template[i] != 0)
                            {
                                haseData = false;
                                break;
                            }
                        }
                        // The tmpSize >= 6 guard matters for short templates. For Size 3 with
                        // all-zero bytes, haseData is true but the full 3 bytes are kept, and Size
                        // 0 gives an empty array.
                        _tmp = new byte[haseData && tmpSize >= 6 ? tmpSize - 6 : tmpSize];
                        Array.Copy(lstTmp[tmpIndex].Template, _tmp, _tmp.Length);
                        tmp.FINGERID = lstTmp[tmpIndex].FingerID & 0x0F;
                        tmp.USERID = (int)lstTmp[tmpIndex].PIN;
                        tmp.TEMPLATE3 = _tmp;
                        tmp.Valid = (int)lstTmp[tmpIndex].Valid;
                        tmp.Flag = (short)lstTmp[tmpIndex].Valid;
                        lstTemplate.Add(tmp);
                    }
                }
            }
            return lstTemplate.Count;
        }
        /// <summary>
        /// Decodes the veintemplate file on every removable drive into FingerVein models. Records
        /// are copied field by field, and the template bytes are reused without copying.
        /// </summary>
        public int ImportFingerVein(out List<FingerVein> lstFingerVein)
        {
            lstFingerVein = new List<FingerVein>();
            string fullFileName;
            byte[] readData;
            FileStream fs;
            FingerVein tmp;
            DirectoryInfo dir;
            List<DriveInfo> drivers = RemovableDiskDataManager.GetRemovableDiskList();
            for (int j = 0; j < drivers.Count; j++)
            {
                dir = drivers[j].RootDirectory;
                fullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate";
                if (!File.Exists(fullFileName)) continue;
                fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
                readData = new byte[fs.Length];
                fs.Read(readData, 0, readData.Length);
                fs.Close();
                fs = null;
                // The file is a plain array of the disk-side FingerVein struct, which has the same
                // name as the model type in OBMEVAN.Data.Model. The full namespace is therefore
                // required here.
                List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein> lstTmp = StructureHelper.Bytes2StructList<OBMEVAN.Data.Model.StdUDiskModel.FingerVein>(readData);
                for (int tmpIndex = 0; tmpIndex < lstTmp.Count; tmpIndex++)
                {
                    tmp = new FingerVein();
                    tmp.UserID = (int)lstTmp[tmpIndex].UserID;
                    // PIN2 is a fixed-width byte field padded with NULs, as ExportFingerVein
                    // writes it. Decoding it, trimming trailing whitespace and removing every "\0"
                    // yields the bare badge string.
                    tmp.Pin = Encoding.Default.GetString(lstTmp[tmpIndex].PIN2).TrimEnd().Replace("\0", null);
                    tmp.FingerID = (int)lstTmp[tmpIndex].FingerID;
                    tmp.Size = (int)lstTmp[tmpIndex].Size;
                    tmp.Fv_ID_Index = lstTmp[tmpIndex].fvIndex;
                    tmp.Template = lstTmp[tmpIndex].Template;
                    lstFingerVein.Add(tmp);
                }
            }
            return lstFingerVein.Count;
        }
        /// <summary>
        /// Parses biotemplate.dat on every removable drive, which is text with one template per
        /// line as tab-separated Key=Value pairs. This is the same layout that
        /// ExportBioTemplateData writes. bioTemplateType is not used to filter lines; each line's
        /// own Type key is stored.
        /// </summary>
        public int ImportBioTemplate(BioTemplateType bioTemplateType, out List<BioTemplate> lstBioTemplate)
        {
            lstBioTemplate = new List<BioTemplate>();
            try
            {

                string fullFileName;
                StreamReader sr;
                string text;
                BioTemplate tmp;
                DirectoryInfo dir;
                List<DriveInfo> drivers = RemovableDiskDataManager.GetRemovableDiskList();
                for (int j = 0; j < drivers.Count; j++)
                {
                    dir = drivers[j].RootDirectory;
                    fullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat";
                    if (!File.Exists(fullFileName)) continue;
                    // The file is read as text in the system default encoding, which is the same
                    // encoding ExportBioTemplateData uses to write it.
                    sr = new StreamReader(fullFileName, Encoding.Default);
                    while ((text = sr.ReadLine()) != null)
                    {
                        if (string.IsNullOrWhiteSpace(text)) continue;
                        tmp = new BioTemplate();
                        // Splitting on tab, CR and LF with empty entries removed tolerates
                        // repeated tabs and stray line-end characters. Keys are matched without
                        // regard to case.
                        string[] _keyValues = text.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string _keyValue in _keyValues)
                        {
                            // Pieces without an "=" yield fewer than two parts and are ignored.
                            string[] _values = _keyValue.Split('=');
                            if (_values == null || _values.Length < 2) continue;
                            switch (_values[0].ToLower())
                            {
                                case "pin":
                                    tmp.BadgeNumber = _values[1];
                                    break;
                                case "no":
                                    tmp.TemplateNO = Convert.ToInt32(_values[1]);
                                    break;
                                case "index"://人脸没有 Index:
                                    tmp.TemplateNOIndex = Convert.ToInt32(_values[1]);
                                    break;
                                case "valid":
                                    tmp.ValidFlag = _values[1];
                                    break;
                                case "duress":
                                    tmp.IsDuress = _values[1];
                                    break;
                                case "type":
                                    tmp.BioType = Convert.ToInt32(_values[1]);
                                    break;
                                case "majorver"://人脸没有
                                    // MajorVer is put in front of whatever Version already holds,
                                    // and MinorVer is put after it, so the key order on the line
                                    // does not matter. Example: "MinorVer=0" then "MajorVer=10"
                                    // gives "0" and then "10.0", the same as the reverse order.
                                    if (string.IsNullOrWhiteSpace(tmp.Version)) tmp.Version = _values[1]; else tmp.Version = _values[1] + "." + tmp.Version;
                                    break;
                                case "minorver"://人脸没有
                                    if (string.IsNullOrWhiteSpace(tmp.Version)) tmp.Version = _values[1]; else tmp.Version = tmp.Version + "." + _values[1];
                                    break;
                                case "format":
                                    tmp.DataFormat = Convert.ToInt32(_values[1]);
                                    break;
                                case "tmp":
                                    // Splitting on "=" also splits the Base64 padding of the
                                    // template. Each empty piece after the value restores one "=".
                                    // Example: "Tmp=abc==" splits into "Tmp", "abc", "", "" and is
                                    // rebuilt as "abc==".
                                    tmp.TemplateData = _values[1];
                                    for (int i = 2; i < _values.Length; i++)
                                    {
                                        tmp.TemplateData += "=";
                                    }
                                    break;
                                default: break;
                            }
                        }
                        // A line without a Pin value is dropped. The template cannot be tied to a
                        // user without it.
                        if (tmp != null && !string.IsNullOrWhiteSpace(tmp.BadgeNumber))
                        {
                            // nOldType is set to 0 whenever the line left it null, so every
                            // returned template carries a value.
                            if (!tmp.nOldType.HasValue) tmp.nOldType = 0;
                            lstBioTemplate.Add(tmp);
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                // Any parse failure, for example a non-numeric No or Type, stops the whole import.
                // It is only logged, and the method returns whatever was collected from earlier
                // lines and drives.
                LogHelper.Error("ImportBioTemplate" + ex.Message);
            }
            return lstBioTemplate.Count;
        }
        /// <summary>
        /// Decodes ssrface.dat on every removable drive into FaceTemp models. Every face read from
        /// this file is tagged with FaceType 1.
        /// </summary>
        public int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp)
        {
            lstFaceTemp = new List<FaceTemp>();
            byte[] readData;
            string fullFileName;
            FileStream fs;
            DirectoryInfo dir;
            List<DriveInfo> drivers = RemovableDiskDataManager.GetRemovableDiskList();
            FaceTemp tmp;
            for (int j = 0; j < drivers.Count; j++)
            {
                dir = drivers[j].RootDirectory;
                fullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat";
                if (!File.Exists(fullFileName)) continue;
                fs = new FileStream(fullFileName, FileMode.Open, FileAccess.Read);
                readData = new byte[fs.Length];
                fs.Read(readData, 0, readData.Length);
                fs.Close();
                fs = null;
                List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lst1 = StructureHelper.Bytes2StructList<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>(readData);
                for (int i = 0; i < lst1.Count; i++)
                {
                    tmp = new FaceTemp();
                    tmp.ActiveTime = (int)lst1[i].ActiveTime;
                    tmp.FaceId = (int)lst1[i].FaceID;
                    tmp.Reserve = (int)lst1[i].Reserve;
                    tmp.Size = (int)lst1[i].Size;
                    tmp.Template = lst1[i].Face;
                    tmp.UserId = (int)lst1[i].PIN;
                    tmp.Valid = (int)lst1[i].Valid;
                    tmp.VFCOUNT = (int)lst1[i].VfCount;
                    tmp.FaceType = 1;
                    lstFaceTemp.Add(tmp);
                }
            }
            return lstFaceTemp.Count;
        }
        /// <summary>
        /// 导入考勤记录的日志
        /// </summary>
        /// <param name="FullFileName">文件的绝对路径</param>
        /// <param name="lstTransaction"></param>
        /// <returns></returns>
        public int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine)
        {
            // The log file given by FullFileName is read whole. Each line holds tab-separated
            // fields. Only fields 0 (PIN), 1 (time), 3 (state) and 4 (verify type) are used, and
            // lines with fewer than six fields are skipped.
            lstTransaction = new List<ObjTransAction>();
            int outState, attState, VerifyType;
            string allData;
            string[] lines, fields;
            FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            allData = sr.ReadToEnd();
            sr.Close();
            // Splitting on both CR and LF with empty entries removed handles either line ending
            // and ignores blank lines.
            lines = allData.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            ObjTransAction tmp;
            for (int i = 0; i < lines.Length; i++)
            {
                // Because empty entries are removed, an empty column shifts the later fields left.
                // A line therefore needs six non-empty fields to be imported.
                fields = lines[i].Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 6)
                {
                    continue;
                }
                tmp = new ObjTransAction();
                tmp.Pin = fields[0].Trim();
                tmp.Time_second = fields[1].Trim();
                tmp.InOutState = fields[3].Trim();
                // TryParse leaves VerifyType at 0 when the field is not a number. In the older
                // mapping below, that case reads as fingerprint.
                int.TryParse(fields[4].Trim(), out VerifyType);
                if (Machine.UserExtFmt > 0)
                {
                    // With the extended user format, device verify codes 0 to 20 are cast straight
                    // to VerifiedType. Anything outside that range becomes Unkonw.
                    tmp.Verified = (VerifyType >= 0 && VerifyType <= 20) ? (VerifiedType)VerifyType : VerifiedType.Unkonw;
                }
                else
                {
                    // Without the extended format only three codes exist: 0 fingerprint, 1 card, 2
                    // password.
                    switch (VerifyType)
                    {
                        case 0:
                            tmp.Verified = VerifiedType.FP;
                            break;
                        case 1:
                            tmp.Verified = VerifiedType.Card;
                            break;
                        case 2:
                            tmp.Verified = VerifiedType.Password;
                            break;
                        default:
                            tmp.Verified = VerifiedType.Unkonw;
                            break;
                    }
                }
                tmp.Cardno = "";
                tmp.DoorID = "1";
                int.TryParse(tmp.InOutState, out outState);
                // State 7 is recorded as a forced door unlock. Every other state counts as a
                // normal punch.
                tmp.EventType = (outState == 7 ? EventType.Door_force_unlock : EventType.Normal_Punch_Open_Door);
                // attState folds the device state into 0, 1 or 2. States 0, 3 and 4 give 0, states
                // 1, 2 and 5 give 1, and any other value, including a non-numeric state (read as 0
                // only if TryParse fails), gives 2.
                switch (outState)
                {
                    case 0: attState = 0; break;
                    case 1: attState = 1; break;
                    case 2: attState = 1; break;
                    case 3: attState = 0; break;
                    case 4: attState = 0; break;
                    case 5: attState = 1; break;
                    default: attState = 2; break;
                }
                // Packs the raw state into the high bits and attState into the low four bits.
                // Example: state 5 gives (5 << 4) | 1 = 81, and state 7 gives (7 << 4) | 2 = 114,
                // stored as "81" and "114".
                tmp.InOutState = ((outState << 4) | attState).ToString();
                lstTransaction.Add(tmp);
            }
            return lstTransaction.Count;
        }
        /// <summary>
        /// Writes lstUserInfo to user.dat in dir. IsTFTMachine selects the User_TFT or UserBW
        /// layout. When useDefaultTZ is false, each user's time zones come from dicUserId_TimeSeg
        /// keyed by UserId, and users without an entry fall back to the default. It returns the
        /// input count, not the number of bytes written.
        /// </summary>
        public int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine, Dictionary<int, AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ = true)
        {
            UserInfo objTempUserInfo;
            byte[] savedData;
            if (Machine.IsTFTMachine)
            {
                int tmp;
                List<User_TFT> lstUser_TFT = new List<User_TFT>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    objTempUserInfo = lstUserInfo[i];
                    User_TFT newUser_TFT = new User_TFT();//创建1个新的结构用于存储1个用户信息
                    if (!string.IsNullOrEmpty(objTempUserInfo.CardNo))
                    {
                        // A non-empty CardNo must be a decimal that fits in a uint, otherwise
                        // uint.Parse throws and nothing is written. An empty CardNo leaves the
                        // struct default.
                        newUser_TFT.CardNo = uint.Parse(objTempUserInfo.CardNo);
                    }
                    newUser_TFT.Group = 1;
                    newUser_TFT.Name = objTempUserInfo.Name;
                    newUser_TFT.Password = objTempUserInfo.PassWord;
                    // The PIN is truncated to 16 bits, so a UserId above 65535 wraps.
                    // ImportUserInfo reads it back as that wrapped value.
                    newUser_TFT.PIN = (ushort)objTempUserInfo.UserId;
                    newUser_TFT.PIN2 = objTempUserInfo.BadgeNumber;
                    // The TFT record takes four ushorts. The default is zone 1 with the last slot
                    // set to 1. A mapped user gets their three zone ids in the first three slots,
                    // and the last slot stays 1.
                    if (useDefaultTZ) newUser_TFT.TimeZones = new ushort[4] { 1, 0, 0, 1 };
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(objTempUserInfo.UserId))
                        {
                            AccTimeseg _Timeseg = dicUserId_TimeSeg[objTempUserInfo.UserId];
                            newUser_TFT.TimeZones = new ushort[4] { (ushort)_Timeseg.TimeZone1Id, (ushort)_Timeseg.TimeZone2Id, (ushort)_Timeseg.TimeZone3Id, 1 };
                        }
                        else newUser_TFT.TimeZones = new ushort[4] { 1, 0, 0, 1 };
                    }
                    // The TFT device expects 14 for administrators, so both 3 and 14 map to 14 and
                    // everything else to 0. This is the reverse of the import mapping, which turns
                    // 14 back into 3.
                    switch (objTempUserInfo.Privilege)
                    {
                        case 0:
                            tmp = 0;
                            break;
                        case 3:
                        case 14:
                            tmp = 14;
                            break;
                        default:
                            tmp = 0;
                            break;
                    }
                    newUser_TFT.Privilege = (byte)tmp;
                    lstUser_TFT.Add(newUser_TFT);
                }
                // All records are serialized in one pass and the file is overwritten. An empty
                // list therefore produces an empty user.dat.
                savedData = StructureHelper.Struct2Bytes<User_TFT>(lstUser_TFT);
                WriteData2File(savedData, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat");
            }
            else
            {
                List<UserBW> lstUserBW = new List<UserBW>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    objTempUserInfo = lstUserInfo[i];
                    UserBW newUser = new UserBW();//创建1个新的结构用于存储1个用户信息
                    if (!string.IsNullOrEmpty(objTempUserInfo.CardNo))
                    {
                        newUser.CardNo = uint.Parse(objTempUserInfo.CardNo);
                    }
                    newUser.Group = 1;
                    newUser.Name = objTempUserInfo.Name;
                    newUser.Password = objTempUserInfo.PassWord;
                    newUser.PIN = (ushort)objTempUserInfo.UserId;
                    // On BW machines BadgeNumber must parse as a uint; otherwise an exception
                    // aborts the export before any file is written.
                    newUser.PIN2 = uint.Parse(objTempUserInfo.BadgeNumber);
                    newUser.Privilege = (byte)objTempUserInfo.Privilege;
                    // 0x0001 is the default time-zone word for users without a mapped time
                    // segment, matching the default used for TFT machines.
                    if (useDefaultTZ) newUser.TimeZones = 0x0001;
                    else
                    {
                        if (dicUserId_TimeSeg.ContainsKey(objTempUserInfo.UserId))
                        {
                            AccTimeseg _Timeseg = dicUserId_TimeSeg[objTempUserInfo.UserId];
                            newUser.Group = (byte)((_Timeseg.TimeZone3Id & 0x0031));
                            newUser.TimeZones = (ushort)((_Timeseg.TimeZone3Id & 0xF000) | (_Timeseg.TimeZone2Id & 0x0FC0) | (_Timeseg.TimeZone1Id & 0x003F));
                        }
                        else newUser.TimeZones = 0x0001;
                    }
                    lstUserBW.Add(newUser);
                }
                // As in the TFT branch, the whole list becomes one byte block that replaces
                // user.dat.
                savedData = StructureHelper.Struct2Bytes<UserBW>(lstUserBW);
                WriteData2File(savedData, dir.FullName + "\\user.dat");
            }
            return lstUserInfo.Count;
        }
        /// <summary>
        /// Writes Template models to template.fp10.1 (FP10, from TEMPLATE4) or template.dat
        /// (others, from TEMPLATE3). Entries without the matching template array are skipped. The
        /// count of written templates is returned.
        /// </summary>
        public int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] tmp, result;
            int index, length = 0, count = 0;
            Template temp;
            if (Machine.FpVersion == 10)
            {
                List<byte[]> lstByteTemp;
                Template10 objTempTemplate10;//临时纪录需添加的模板结构(TEMPLATE10)
                lstByteTemp = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    temp = lstFPTemplate[i];
                    if (temp.TEMPLATE4 == null) continue;
                    objTempTemplate10 = new Template10();//创建1个新的结构用于存储1个用户的所有模板
                    // Flag 3 marks a duress template and sets bit 0x10 on the finger index.
                    // Example: finger 2 with Flag 3 becomes 0x12. ImportFingerPrint removes this
                    // bit again with & 0x0F.
                    objTempTemplate10.FingerID = (byte)(temp.FINGERID | (temp.Flag == 3 ? 0x10 : 0));
                    objTempTemplate10.PIN = (ushort)temp.USERID;
                    objTempTemplate10.Template = temp.TEMPLATE4;
                    objTempTemplate10.Valid = (byte)temp.Flag;
                    // The output buffer is sized from each record's Size. That value must equal
                    // the length returned by ToByteArray, or the copy loop below will not fit the
                    // buffer.
                    length += objTempTemplate10.Size;
                    tmp = objTempTemplate10.ToByteArray();
                    lstByteTemp.Add(tmp);
                    count++;
                }
                // The serialized records are concatenated with no separator or header. This works
                // because each FP10 record carries its own length, which is what ImportFingerPrint
                // relies on.
                result = new byte[length];
                index = 0;
                for (int i = 0; i < lstByteTemp.Count; i++)
                {
                    Array.Copy(lstByteTemp[i], 0, result, index, lstByteTemp[i].Length);
                    index += lstByteTemp[i].Length;
                }
                WriteData2File(result, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");
                return count;
            }
            else
            {
                List<Template9> lstTemp;
                Template9 objTempTemplate9;//临时纪录需添加的模板结构(TEMPLATE9)
                lstTemp = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    temp = lstFPTemplate[i];
                    // Non-FP10 machines need TEMPLATE3. A template that exists only in TEMPLATE4
                    // form is left out of template.dat.
                    if (temp.TEMPLATE3 == null) continue;
                    objTempTemplate9 = new Template9();  //创建1个新的结构用于存储1个用户的所有模板
                    //Reserved:3;   //保留 (胁迫指纹标记最低位,hex格式，最低2位为16)
                    objTempTemplate9.FingerID = (byte)(temp.FINGERID | (temp.Flag == 3 ? 0x10 : 0));
                    objTempTemplate9.PIN = (ushort)temp.USERID;
                    objTempTemplate9.Template = temp.TEMPLATE3;
                    objTempTemplate9.Valid = (byte)temp.Flag;   //使用标志   1为有效，非1为无效，但不能为零
                    lstTemp.Add(objTempTemplate9);
                }
                // Template9 records are fixed size, so StructureHelper can serialize the list
                // directly.
                tmp = StructureHelper.Struct2Bytes<Template9>(lstTemp);
                WriteData2File(tmp, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");
                return lstTemp.Count;
            }

        }
        /// <summary>
        /// Does the same job as ExportFingerPrint for BioTemplate input. TemplateData is Base64 and
        /// decoded here, TemplateNO is the finger index, IsDuress "1" sets the duress bit, and
        /// ValidFlag must be numeric text.
        /// </summary>
        public int ExportFingerPrintTemplate(List<BioTemplate> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] tmp, result;
            int index, length = 0, count = 0;
            BioTemplate temp;
            if (Machine.FpVersion == 10)
            {
                List<byte[]> lstByteTemp;
                Template10 objTempTemplate10;//临时纪录需添加的模板结构(TEMPLATE10)
                lstByteTemp = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    temp = lstFPTemplate[i];
                    if (temp.TemplateData == null) continue;
                    objTempTemplate10 = new Template10();//创建1个新的结构用于存储1个用户的所有模板
                    // Duress comes from the text flag here, not from Flag 3. Example: TemplateNO 4
                    // with IsDuress "1" gives 0x14.
                    objTempTemplate10.FingerID = (byte)(temp.TemplateNO | (temp.IsDuress == "1" ? 0x10 : 0));
                    objTempTemplate10.PIN = (ushort)temp.UserID;
                    // TemplateData must be valid Base64; otherwise FromBase64String throws and the
                    // export stops before any file is written.
                    objTempTemplate10.Template = Convert.FromBase64String(temp.TemplateData);
                    objTempTemplate10.Valid = (byte)Convert.ToInt32(temp.ValidFlag);
                    length += objTempTemplate10.Size;
                    tmp = objTempTemplate10.ToByteArray();
                    lstByteTemp.Add(tmp);
                    count++;
                }
                result = new byte[length];
                index = 0;
                for (int i = 0; i < lstByteTemp.Count; i++)
                {
                    Array.Copy(lstByteTemp[i], 0, result, index, lstByteTemp[i].Length);
                    index += lstByteTemp[i].Length;
                }
                WriteData2File(result, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");
                return count;
            }
            else
            {
                List<Template9> lstTemp;
                Template9 objTempTemplate9;//临时纪录需添加的模板结构(TEMPLATE9)
                lstTemp = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    temp = lstFPTemplate[i];
                    if (temp.TemplateData == null) continue;
                    objTempTemplate9 = new Template9();  //创建1个新的结构用于存储1个用户的所有模板
                    //Reserved:3;   //保留 (胁迫指纹标记最低位,hex格式，最低2位为16)
                    objTempTemplate9.FingerID = (byte)(temp.TemplateNO | (temp.IsDuress == "1" ? 0x10 : 0));
                    objTempTemplate9.PIN = (ushort)temp.UserID;
                    objTempTemplate9.Template = Convert.FromBase64String(temp.TemplateData);
                    objTempTemplate9.Valid = (byte)Convert.ToInt32(temp.ValidFlag);  //使用标志   1为有效，非1为无效，但不能为零
                    lstTemp.Add(objTempTemplate9);
                }
                tmp = StructureHelper.Struct2Bytes<Template9>(lstTemp);
                WriteData2File(tmp, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");
                return lstTemp.Count;
            }
        }
        /// <summary>
        /// Writes finger-vein models to the veintemplate file in dir. The returned count is the
        /// number of distinct Pin strings, not the number of records.
        /// </summary>
        public int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] tmp;
            int pin;
            FingerVein tmpfp;
            OBMEVAN.Data.Model.StdUDiskModel.FingerVein objTempfp;

            List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein> lstTemp = new List<OBMEVAN.Data.Model.StdUDiskModel.FingerVein>();
            List<string> lstUserId = new List<string>();
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                tmpfp = lstFVTemplate[i];
                objTempfp = new OBMEVAN.Data.Model.StdUDiskModel.FingerVein();
                //平台上的PIN为8位，设备上的PIN可能超过9位
                pin = i + 1;
                // UserID in the file is just the record's 1-based position in the list, not the
                // model's user id. The user is identified on disk by the padded Pin string
                // instead.
                objTempfp.UserID = (uint)pin;
                // Pads the badge with NULs to 24 characters before encoding. ImportFingerVein
                // strips those NULs again. A badge longer than 24 characters is kept at full
                // length.
                objTempfp.PIN2 = Encoding.Default.GetBytes(tmpfp.Pin.PadRight(24, '\0').ToCharArray());
                objTempfp.FingerID = (byte)tmpfp.FingerID;
                objTempfp.Valid = (byte)tmpfp.Valid;   //使用标志   1为有效，非1为无效，但不能为零
                objTempfp.Size = (ushort)tmpfp.Size;
                objTempfp.fvIndex = tmpfp.Fv_ID_Index;

                objTempfp.Template = tmpfp.Template;
                lstTemp.Add(objTempfp);
                // Duplicates are found by exact string match. Several fingers of one user count
                // once, so the return value can be smaller than the number of records.
                if (!lstUserId.Contains(tmpfp.Pin))
                {
                    lstUserId.Add(tmpfp.Pin);
                }
            }
            tmp = StructureHelper.Struct2Bytes(lstTemp);
            WriteData2File(tmp, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "veintemplate");
            return lstUserId.Count;
        }
        /// <summary>
        /// Loads finger-vein BioTemplates into a DataTable whose columns match the biotemplate
        /// keys. Writing is left to RemovableDiskDataManager.ExportData. The method returns that
        /// call's negative error code, or else the number of distinct (UserID, TemplateNO) pairs.
        /// </summary>
        public int ExportFingerVeinTemplate(List<BioTemplate> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            int result;
            DataTable dt;
            BioTemplate temp;
            int count = 0;
            List<int> lstUserId;
            Dictionary<int, List<int>> dicUserId_FVIndex = new Dictionary<int, List<int>>();
            dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("No", typeof(string));
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            dt.Columns.Add("MajorVer", typeof(string));
            dt.Columns.Add("MinorVer", typeof(string));
            dt.Columns.Add("Format", typeof(string));
            dt.Columns.Add("Tmp", typeof(string));
            string[] VersionArray;
            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                temp = lstFVTemplate[i];
                // Templates without data produce no row and are not counted.
                if (temp.TemplateData == null) continue;
                DataRow drNew = dt.NewRow();
                drNew["Pin"] = temp.BadgeNumber;
                drNew["No"] = temp.TemplateNO;
                drNew["Index"] = temp.TemplateNOIndex;
                drNew["Valid"] = temp.ValidFlag;
                drNew["Duress"] = temp.IsDuress;
                drNew["Type"] = temp.BioType;
                // Version "major.minor" is split into two columns. Example: "10.0" gives MajorVer
                // "10" and MinorVer "0". A version without a dot fills only MajorVer. A null
                // Version throws here.
                VersionArray = temp.Version.Split('.');
                if (VersionArray != null) drNew["MajorVer"] = VersionArray[0];
                if (VersionArray != null && VersionArray.Length >= 2) drNew["MinorVer"] = VersionArray[1];
                drNew["Format"] = temp.DataFormat;
                drNew["Tmp"] = temp.TemplateData;
                dt.Rows.Add(drNew);

                // Counts each finger of each user once. Example: user 5 with TemplateNO 0, 0 and 1
                // counts 2. The pairs are keyed by the numeric UserID, while the rows carry
                // BadgeNumber.
                if (!dicUserId_FVIndex.ContainsKey(lstFVTemplate[i].UserID))
                {
                    count++;
                    lstUserId = new List<int>();
                    lstUserId.Add(lstFVTemplate[i].TemplateNO);
                    dicUserId_FVIndex.Add(lstFVTemplate[i].UserID, lstUserId);
                }
                else
                {
                    lstUserId = dicUserId_FVIndex[lstFVTemplate[i].UserID];
                    if (!lstUserId.Contains(lstFVTemplate[i].TemplateNO))
                    {
                        count++;
                        lstUserId.Add(lstFVTemplate[i].TemplateNO);
                    }
                }
            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dt, dir);
            // A negative result from ExportData is passed through as an error. Otherwise the
            // caller gets the template count, not the return value of ExportData.
            return result < 0 ? result : count;
        }
        /// <summary>
        /// Writes FaceTemp models to ssrface.dat. Each model is expanded by
        /// FaceDataConverter.DBFace2StdUFace into disk records, and the returned count is the
        /// number of distinct users.
        /// </summary>
        public int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] tmp;
            ushort uUserID;
            FaceTemp Face;
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstFace = new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>();
            List<ushort> lstUserId = new List<ushort>();
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                Face = lstFaceTemplate[i];
                // The disk record holds the PIN as a ushort, so faces of users above 65535 are
                // left out entirely.
                if (Face.UserId > ushort.MaxValue) continue;
                uUserID = (ushort)Face.UserId;
                OBMEVAN.Data.Model.StdUDiskModel.FaceTemp tmpface = new OBMEVAN.Data.Model.StdUDiskModel.FaceTemp();
                tmpface.ActiveTime = (uint)Face.ActiveTime;
                tmpface.Face = Face.Template;
                tmpface.FaceID = (byte)Face.FaceId;
                tmpface.PIN = uUserID;
                tmpface.Reserve = (ushort)Face.Reserve;
                tmpface.Valid = (byte)Face.Valid;

                tmpface.VfCount = (uint)Face.VFCOUNT;
                // Only the records returned by DBFace2StdUFace reach the file.
                lstFace.AddRange(FaceDataConverter.DBFace2StdUFace(Face));
                if (!lstUserId.Contains(uUserID))
                {
                    lstUserId.Add(uUserID);
                }
            }
            tmp = StructureHelper.Struct2Bytes(lstFace);
            WriteData2File(tmp, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return lstUserId.Count;
        }
        /// <summary>
        /// Writes face data held as BioTemplates to ssrface.dat. Each template is converted to a
        /// FaceTemp and then expanded by DBFace2StdUFace. The returned count is the number of
        /// distinct BadgeNumber values.
        /// </summary>
        public int ExportFaceTemplate(List<BioTemplate> lstBioTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] tmp;
            BioTemplate temp;
            List<string> lstFaceUserId = new List<string>();//标识有多少个用户的脸数据
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstFace = new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>();
            for (int i = 0; i < lstBioTemplate.Count; i++)
            {
                temp = lstBioTemplate[i];
                // Templates whose numeric UserID exceeds 65535 are skipped, as in the FaceTemp
                // overload.
                if (temp.UserID > ushort.MaxValue) continue;
                FaceTemp tmpface = new FaceTemp();
                tmpface.ActiveTime = 0;
                // The face template text is stored as raw bytes in the default encoding, not
                // decoded from Base64.
                tmpface.Template = Encoding.Default.GetBytes(temp.TemplateData);
                tmpface.FaceId = 0;
                tmpface.Pin = temp.BadgeNumber;
                tmpface.Reserve = 0;
                // Any ValidFlag other than "0", including null, marks the face valid.
                tmpface.Valid = (byte)(temp.ValidFlag == "0" ? 0 : 1);
                tmpface.VFCOUNT = 0;

                lstFace.AddRange(FaceDataConverter.DBFace2StdUFace(tmpface));
                if (!lstFaceUserId.Contains(temp.BadgeNumber))
                {
                    lstFaceUserId.Add(temp.BadgeNumber);
                }
            }
            tmp = StructureHelper.Struct2Bytes(lstFace);
            WriteData2File(tmp, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            return lstFaceUserId.Count;
        }
        /// <summary>
        /// Writes templates of one biometric type as text lines to biotemplate.dat. This is the
        /// format ImportBioTemplate parses. The returned count is the number of distinct user and
        /// template-number pairs, and face templates count once per user. The file is written only
        /// after all lines are built, so an exception leaves it untouched and the method returns 0.
        /// </summary>
        public int ExportBioTemplateData(List<BioTemplate> lstBioTemplate, BioTemplateType bioTemplateType, DirectoryInfo dir, Machines Machine)
        {
            try
            {
                int count = 0;
                List<int> lstUserId;
                string tmp = string.Empty;
                string[] VersionArray;
                Dictionary<int, List<int>> dicUserId_FVIndex = new Dictionary<int, List<int>>();
                foreach (BioTemplate template in lstBioTemplate)
                {
                    // A missing minor part is written as "0". Example: Version "12" gives
                    // MajorVer=12 and MinorVer=0. A null Version throws and ends the export with
                    // 0.
                    VersionArray = template.Version.Split('.');
                    StringBuilder sb = new StringBuilder();
                    // Type comes from the bioTemplateType argument, not the template's own
                    // BioType, so every line in the file carries the same type.
                    sb.Append(string.Format("Pin={0}\tNo={1}\tIndex={2}\tValid={3}\tDuress={4}\tType={5}\tMajorVer={6}\tMinorVer={7}\tFormat={8}\tTmp={9}\r\n",
                                      template.BadgeNumber, template.TemplateNO, template.TemplateNOIndex, template.ValidFlag, template.IsDuress, (int)bioTemplateType, VersionArray[0], VersionArray.Length >= 2 ? VersionArray[1] : "0", template.DataFormat, template.TemplateData));
                    tmp += sb.ToString();
                    if (!dicUserId_FVIndex.ContainsKey(template.UserID))
                    {
                        count++;
                        lstUserId = new List<int>();
                        lstUserId.Add(template.TemplateNO);
                        dicUserId_FVIndex.Add(template.UserID, lstUserId);
                    }
                    else
                    {
                        lstUserId = dicUserId_FVIndex[template.UserID];
                        // For faces, later templates of a user already seen are not counted, so
                        // each user counts once. Example: two face templates for user 9 give 1,
                        // and two finger templates 0 and 1 give 2.
                        if (!lstUserId.Contains(template.TemplateNO) && bioTemplateType != BioTemplateType.ex_BT_Face)
                        {
                            count++;
                            lstUserId.Add(template.TemplateNO);
                        }
                    }
                }
                // The text is written in the system default encoding, the same one
                // ImportBioTemplate uses when reading.
                byte[] data = Encoding.Default.GetBytes(tmp);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "biotemplate.dat");
                return count;
            }
            catch (Exception ex)
            {
                LogHelper.Error("ExportBioTemplateData:" + ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// The standard disk format has no access-control tables. This method and the export
        /// methods below all throw NotSupportedException, so callers must not use them with this
        /// implementation.
        /// </summary>
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        #region 私有方法
        /// <summary>
        /// Creates or overwrites FullFileName and writes all of data to it. Every export in this
        /// class relies on this to fully replace the previous file contents.
        /// </summary>
        private void WriteData2File(byte[] data, string FullFileName)
        {
            System.IO.FileStream fs = new System.IO.FileStream(FullFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(data, 0, data.Length);
            fs.Close();
            fs = null;
        }
        #endregion
    }
}

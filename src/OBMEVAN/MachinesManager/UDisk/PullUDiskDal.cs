/*
 * Moves access-control data between the application's model objects and the data tables of a
 * removable-disk exchange format. Each import method declares a DataTable of string columns, has
 * RemovableDiskDataManager.GetData fill it for one DiskDataType using the system default encoding,
 * and converts each row's text into model objects. Each export method does the reverse, building
 * rows from model lists and passing the table with a target directory to
 * RemovableDiskDataManager.ExportData. InitializeFiles prepares that directory by writing a table
 * description and an options file when they are absent, plus an empty data file for every
 * described table. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Implements IUDataManager. It has no fields, so every call depends only on its arguments and
    /// on what RemovableDiskDataManager reads or writes, and one instance can serve any number of
    /// machines.
    /// </summary>
    public class PullUDiskDal : OBMEVAN.Data.IDAL.UDisk.IUDataManager
    {

        /// <summary>
        /// Returns false without creating anything in two cases: the directory is missing and the
        /// machine has no table description, or the directory exists without tabledesc.u and the
        /// machine has no table description. Every other path returns true after the data files are
        /// created. A tabledesc.u or options.u already in the directory is kept as it is, even when
        /// the machine's description or details differ from it.
        /// </summary>
        public bool InitializeFiles(DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            // A missing directory is created only when there is a description to write into it, so
            // an empty description never leaves an empty folder behind.
            if (!dir.Exists)
            {
                if (string.IsNullOrEmpty(Machine.UDataTableDescription))
                {
                    return false;
                }
                Directory.CreateDirectory(dir.FullName);
                // A fresh DirectoryInfo is taken after creation, so later lookups such as
                // GetFileInDir work from an object built after the folder exists rather than one
                // made while it was absent.
                dir = new DirectoryInfo(dir.FullName);
            }
            FileInfo file = RemovableDiskDataManager.GetFileInDir(@"tabledesc.u", dir);
            FileStream stream;
            StreamWriter streamWriter;
            // This runs before GetTableDescDictionary(dir) is called further down, so a newly
            // written description is already in the directory when the dictionary is built.
            if (file == null)
            {
                if (string.IsNullOrEmpty(Machine.UDataTableDescription))
                {
                    return false;
                }
                // The path is joined with a backslash, so the file layout follows Windows path
                // rules.
                file = new FileInfo(dir.FullName + @"\tabledesc.u");
                stream = new FileStream(file.FullName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                streamWriter = new StreamWriter(stream);
                // The description text is written verbatim. A StreamWriter built on a stream
                // without an encoding argument writes UTF-8 with no byte order mark.
                streamWriter.Write(Machine.UDataTableDescription);
                // Closing the writer flushes its buffered text into the stream before the stream
                // itself is closed.
                streamWriter.Close();
                stream.Close();
                streamWriter = null;
                stream = null;

                
            }

            //--Options.u文件
            FileInfo file2 = RemovableDiskDataManager.GetFileInDir(@"options.u", dir);
            // options.u is written only when it is absent, so an existing one keeps its old values
            // when the machine record changes.
            if (file2 == null)
            {
                file2 = new FileInfo(dir.FullName + @"\options.u");
                FileStream stream2 = new FileStream(file2.FullName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                StreamWriter streamWriter2 = new StreamWriter(stream2);
                // Writes seven key=value lines separated by CRLF, with no trailing line break. The
                // first five carry the machine's device type, number, alias, serial and firmware
                // version in that order. UserCnt and FingerCnt are always written as 0, whatever
                // data is exported into the directory afterwards.
                streamWriter2.Write(string.Format("MachineType={0}\r\nDeviceID={1}\r\nDeviceName={2}\r\nSN={3}\r\nFirmVer={4}\r\nUserCnt={5}\r\nFingerCnt={6}"
                    , Machine.device_type, Machine.MachineNumber, Machine.MachineAlias,
                    Machine.sn, Machine.FirmwareVersion, 0, 0));
                streamWriter2.Close();
                stream2.Close();
                streamWriter2 = null;
                stream2 = null;
            }
            // Each key of the dictionary built from the directory's table description names one
            // data table. Only the keys are used here.
            Dictionary<string, string> dic = RemovableDiskDataManager.GetTableDescDictionary(dir);
            FileInfo fileData = null;
            // For every key K, the file K.u is opened with FileMode.Create and closed at once.
            // This leaves a zero-length file and truncates any existing K.u, so calling this
            // method on a directory that already holds data empties those files.
            foreach (string key in dic.Keys)
			{
                fileData = new FileInfo(dir.FullName + @"\" + key + @".u");
                FileStream streamData = new FileStream(fileData.FullName, System.IO.FileMode.Create,System.IO.FileAccess.Write);
                streamData.Close();
                streamData = null;
                fileData = null;
            }
            return true;
        }

        /// <summary>
        /// Parses the disk user table into UserInfo objects and returns how many were built. Every
        /// row yields exactly one object; a field whose text does not parse stays as UserInfo
        /// initialises it.
        /// </summary>
        public int ImportUserInfo(out List<OBMEVAN.Data.Model.UserInfo> lstUserInfo, int PinWidth=9, bool IsTFT=false)
        {
            int TempN;
            DataTable dt=new DataTable();
            // These column names are the keys looked up in each row below and match the columns
            // ExportUserInfo writes. A name changed here without changing the lookups makes the
            // dr[...] access throw ArgumentException.
            dt.Columns.Add("UID",typeof(string));
            dt.Columns.Add("CardNo",typeof(string));
            dt.Columns.Add("Pin",typeof(string));
            dt.Columns.Add("Password",typeof(string));
            dt.Columns.Add("Group",typeof(string));
            dt.Columns.Add("StartTime",typeof(string));
            dt.Columns.Add("EndTime",typeof(string));
            dt.Columns.Add("Name",typeof(string));
            dt.Columns.Add("Privilege",typeof(string));
            dt.Columns.Add("SuperAuthorize",typeof(string));

            // Encoding.Default is the system's default encoding, so text fields such as Name are
            // decoded according to the machine this runs on.
            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.User, Encoding.Default, dt);
            lstUserInfo = new List<OBMEVAN.Data.Model.UserInfo>();
            for (int i= 0; i < dt.Rows.Count;i++)
            {
                OBMEVAN.Data.Model.UserInfo u = new OBMEVAN.Data.Model.UserInfo();
                DataRow dr = dt.Rows[i];
                // TempN is shared by every numeric field. It is copied into the model only when
                // TryParse succeeds, so a non-numeric UID leaves UserId untouched rather than
                // setting it from the failed parse.
                if (Int32.TryParse(dr["UID"].ToString(), out TempN))  
                {
                    u.UserId = TempN;
                }
                // A card number of "0" means no card and becomes an empty string. Any other text,
                // including an empty cell, is kept as it is.
                u.CardNo = dr["CardNo"].ToString() == "0" ? "" : dr["CardNo"].ToString();
                u.BadgeNumber = dr["Pin"].ToString();
                u.PassWord = dr["Password"].ToString();
                if (Int32.TryParse(dr["Group"].ToString(), out TempN))  
                {
                    u.MorecardGroupId = TempN;
                }

			    // An empty or "0" date stays unset. Any other value goes to reTime, which expects
			    // at least eight characters in yyyyMMdd order, the same form ExportUserInfo
			    // writes.
			    if ((dr["StartTime"].ToString() != "")&&(dr["StartTime"].ToString() != "0"))
			    {
                    u.AccStartDate = reTime(dr["StartTime"].ToString());
			    }
			    if ((dr["EndTime"].ToString() != "")&&(dr["EndTime"].ToString() != "0"))
			    {
				    u.AccEndDate = reTime(dr["EndTime"].ToString());
			    }
                u.Name = dr["Name"].ToString();
                // Disk privilege 0 stays 0, both 3 and 14 become 3, and any other number is copied
                // unchanged. ExportUserInfo maps 3 and 14 back to 14, so a 14 read here becomes 3
                // in the model and 14 again on export. A value such as 2 survives import but is
                // exported as 0.
                if( Int32.TryParse(dr["Privilege"].ToString(),out TempN) )
                {
                    switch (TempN)
                    {
                        case 0:
                            u.Privilege = 0;
                            break;
                        case 3:
                        case 14:
                                u.Privilege = 3;
                            break;
                        default:
                            u.Privilege = TempN; 
                            break;
                    }
                }
                lstUserInfo.Add(u);
            }
            return lstUserInfo.Count;
        }

        /// <summary>
        /// Only template version 10 is read; any other FpVersion returns 0 with an empty list and
        /// never reads the disk data. A row is kept only when UID, FingerID and Valid parse as
        /// integers and Template is non-empty, so the returned count can be lower than the number
        /// of rows.
        /// </summary>
        public int ImportFingerPrint(int FpVersion, out List<OBMEVAN.Data.Model.Template> lstTemplate)
        {
            if (FpVersion != 10)
            {
                lstTemplate = new List<OBMEVAN.Data.Model.Template>();
                return 0;
            }
            int validTemp, fingerid, Uid;
            DataTable dt = new DataTable();
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Template", typeof(string));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Resverd", typeof(string));
            dt.Columns.Add("EndTag", typeof(string));

            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.Template, Encoding.Default, dt);
            lstTemplate = new List<OBMEVAN.Data.Model.Template>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                OBMEVAN.Data.Model.Template tpl = new OBMEVAN.Data.Model.Template();
                DataRow dr = dt.Rows[i];

                if (!int.TryParse(dr["UID"].ToString(), out Uid))
                {
                    continue;
                }
                if (!int.TryParse(dr["FingerID"].ToString(), out fingerid))
                {
                    continue;
                }
                if (!int.TryParse(dr["Valid"].ToString(), out validTemp))
                {
                    continue;
                }
                // An empty Template cell would otherwise decode to a zero-length template, so such
                // rows are dropped here.
                if (string.IsNullOrEmpty(dr["Template"].ToString()))
                {
                    continue;
                }

                tpl.USERID = Uid;
                tpl.Pin = dr["Pin"].ToString();
                // Only the low four bits of FingerID are kept, which drops the 0x10 bit that
                // ExportFingerPrint adds for duress templates: a stored 19 (0x13) becomes finger
                // 3. Duress is carried through Valid instead. Valid fills both Valid and Flag, and
                // ExportFingerPrint sets the 0x10 bit again when Flag is 3.
                tpl.FINGERID = (fingerid & 0x0f);
                tpl.Valid = validTemp;
                tpl.Flag = (short)validTemp;
                // The template is stored on disk as Base64 text. A cell that is not valid Base64
                // makes Convert.FromBase64String throw FormatException, which ends the whole
                // import.
                tpl.TEMPLATE4 = Convert.FromBase64String(dr["Template"].ToString());
                lstTemplate.Add(tpl);
            }
            return lstTemplate.Count;
        }

        /// <summary>
        /// Builds one FingerVein per row with no filtering. A number that fails to parse ends up as
        /// 0, since int.TryParse sets its out value to 0 on failure, while Pin and UserCode are
        /// copied as text. The return value is the number of objects, which equals the number of
        /// rows.
        /// </summary>
        public int ImportFingerVein(out List<OBMEVAN.Data.Model.FingerVein> lstFingerVein)
        {
            int duessflag, size, fingerid, Fv_ID_Index;
            DataTable dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("PIN2", typeof(string));
            dt.Columns.Add("FingerID", typeof(string));
            dt.Columns.Add("Duress", typeof(string));
            dt.Columns.Add("UserCode", typeof(string));
            dt.Columns.Add("Fv", typeof(string));
            dt.Columns.Add("Fv_ID_Index", typeof(string));

            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.FingerVein, Encoding.Default, dt);
            lstFingerVein = new List<OBMEVAN.Data.Model.FingerVein>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int.TryParse(dt.Rows[i]["Duress"].ToString(), out duessflag);
                int.TryParse(dt.Rows[i]["Size"].ToString(), out size);
                int.TryParse(dt.Rows[i]["FingerID"].ToString(), out fingerid);
                int.TryParse(dt.Rows[i]["Fv_ID_Index"].ToString(), out Fv_ID_Index);

                OBMEVAN.Data.Model.FingerVein tpl = new OBMEVAN.Data.Model.FingerVein();
                tpl.Pin = dt.Rows[i]["PIN2"].ToString();
                tpl.Size = size;
                tpl.FingerID = fingerid;
                tpl.DuressFlag = duessflag;
                tpl.UserCode = dt.Rows[i]["UserCode"].ToString();
                // An empty Fv cell decodes to a zero-length array. Malformed Base64 throws
                // FormatException and stops the import.
                tpl.Template = Convert.FromBase64String(dt.Rows[i]["Fv"].ToString());
                tpl.Fv_ID_Index = Fv_ID_Index;
                lstFingerVein.Add(tpl);
            }
            return lstFingerVein.Count;
        }
        
        public int ImportBioTemplate(BioTemplateType bioTemplateType, out List<OBMEVAN.Data.Model.BioTemplate> lstFingerVein)
        {
            lstFingerVein=new List<BioTemplate>();
            return 0;
        }

        /// <summary>
        /// Converts each face row into a FaceTemp, with every numeric field 0 when its text does
        /// not parse. Returns the object count, which equals the number of rows.
        /// </summary>
        public int ImportFaceTemplate(out List<OBMEVAN.Data.Model.FaceTemp> lstFaceTemp)
        {
            int validTemp, size, faceid, Uid, activetime, reserved, vfcount;
            long Pin;

            DataTable dt = new DataTable();
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("UID", typeof(string));
            dt.Columns.Add("FaceID", typeof(string));
            dt.Columns.Add("Valid", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));
            dt.Columns.Add("ActiveTime", typeof(string));
            dt.Columns.Add("VfCount", typeof(string));
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("Face", typeof(string));


            RemovableDiskDataManager.GetData(RemovableDiskDataManager.DiskDataType.FaceTemplate, Encoding.Default, dt);
            lstFaceTemp = new List<OBMEVAN.Data.Model.FaceTemp>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int.TryParse(dt.Rows[i]["UID"].ToString(), out Uid);
                int.TryParse(dt.Rows[i]["Valid"].ToString(), out validTemp);
                int.TryParse(dt.Rows[i]["Size"].ToString(), out size);
                int.TryParse(dt.Rows[i]["FaceID"].ToString(), out faceid);
                int.TryParse(dt.Rows[i]["ActiveTime"].ToString(), out activetime);
                int.TryParse(dt.Rows[i]["Reserved"].ToString(), out reserved);
                int.TryParse(dt.Rows[i]["VfCount"].ToString(), out vfcount);
                // Pin goes through long and back to a string, so leading zeros are dropped and
                // non-numeric text becomes "0": "00123" is stored as "123".
                long.TryParse(dt.Rows[i]["Pin"].ToString(), out Pin);

                OBMEVAN.Data.Model.FaceTemp tpl = new OBMEVAN.Data.Model.FaceTemp();
                tpl.UserId = Uid;
                tpl.FaceId = faceid;
                tpl.Valid = validTemp;
                tpl.Size = size;
                tpl.ActiveTime = activetime;
                tpl.Pin = Pin.ToString();
                tpl.Reserve = reserved;
                tpl.VFCOUNT = vfcount;
                // As in the other imports, the Face cell must be valid Base64 or FormatException
                // ends the import.
                tpl.Template = Convert.FromBase64String(dt.Rows[i]["Face"].ToString());
                lstFaceTemp.Add(tpl);

            }
            return lstFaceTemp.Count;
        }

        public int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, OBMEVAN.Data.Model.Machines Machine)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes one row per UserInfo with all ten user columns. Returns ExportData's result when
        /// it is negative and the number of rows otherwise. The DataTable converts the numeric
        /// values assigned below into its string columns.
        /// </summary>
        public int ExportUserInfo(List<OBMEVAN.Data.Model.UserInfo> lstUserInfo, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine, Dictionary<int, OBMEVAN.Data.Model.AccTimeseg> dicUserId_TimeSeg, bool useDefaultTZ=false)
        {
            int result;
            DataTable dtkey = new DataTable();
            dtkey.Columns.Add("UID", typeof(string));
            dtkey.Columns.Add("CardNo", typeof(string));
            dtkey.Columns.Add("Pin", typeof(string));
            dtkey.Columns.Add("Password", typeof(string));
            dtkey.Columns.Add("Group", typeof(string));
            dtkey.Columns.Add("StartTime", typeof(string));
            dtkey.Columns.Add("EndTime", typeof(string));
            dtkey.Columns.Add("Name", typeof(string));
            dtkey.Columns.Add("Privilege", typeof(string));
            dtkey.Columns.Add("SuperAuthorize", typeof(string));

            OBMEVAN.Data.Model.UserInfo up;
            for (int i = 0; i < lstUserInfo.Count; i++)
            {
                up = lstUserInfo[i];
                DataRow dr = dtkey.NewRow();
                dr["UID"] = up.UserId;
                dr["CardNo"] = up.CardNo;
                dr["Pin"] = up.BadgeNumber;
                dr["Password"] = up.PassWord;
                dr["Group"] = up.MorecardGroupId;
                // Access dates are written as yyyyMMdd, and a missing one as an empty string,
                // which ImportUserInfo reads back as unset.
                dr["StartTime"] = up.AccStartDate == null ? "" : up.AccStartDate.Value.ToString("yyyyMMdd");
                dr["EndTime"] = up.AccEndDate == null ? "" : up.AccEndDate.Value.ToString("yyyyMMdd");

                dr["Name"] = up.Name;
                // Both branches write 14 for privilege 3 or 14 and 0 for every other value,
                // whatever CompatOldFirmware holds. A model privilege of 3, which is what
                // ImportUserInfo produces, is therefore exported as 14.
                if (Machine.CompatOldFirmware == "0")
                {
                    switch (up.Privilege)
                    {
                        case 0:
                            dr["Privilege"] = 0;
                            break;
                        case 3:
                        case 14:
                            dr["Privilege"] = 14;
                            break;
                        default:
                            dr["Privilege"] = 0;
                            break;
                    }
                }
                else
                {
                    switch (up.Privilege)
                    {
                        case 3:
                        case 14:
                            dr["Privilege"] = 14;
                            break;
                        default:
                            dr["Privilege"] = 0;
                            break;
                    }
                }
               
                // SuperAuthorize is exported as 0 for every user.
                dr["SuperAuthorize"] = 0;
                dtkey.Rows.Add(dr);
            }
            // A negative ExportData result is treated as failure and passed back unchanged. On
            // success the caller gets the row count instead of ExportData's value.
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.User, dtkey, dir);
            if (result < 0)
            {
                return result;
            }
            return dtkey.Rows.Count;
        }

        /// <summary>
        /// Chooses the template bytes by Machine.FpVersion: TEMPLATE4 for version 10 and TEMPLATE3
        /// for any other value. A template whose chosen bytes are null is skipped, so the returned
        /// row count can be below the list size.
        /// </summary>
        public int ExportFingerPrint(List<OBMEVAN.Data.Model.Template> lstFPTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            int result;
            DataTable dtTemplate = new DataTable();
            dtTemplate.Columns.Add("UID", typeof(string));
            dtTemplate.Columns.Add("Pin", typeof(string));
            dtTemplate.Columns.Add("FingerID", typeof(string));
            dtTemplate.Columns.Add("Valid", typeof(string));
            dtTemplate.Columns.Add("Template", typeof(string));
            dtTemplate.Columns.Add("Size", typeof(string));
            dtTemplate.Columns.Add("Resverd", typeof(string));
            dtTemplate.Columns.Add("EndTag", typeof(string));
            OBMEVAN.Data.Model.Template tmp;
            for(int i = 0; i < lstFPTemplate.Count; i++)
            {
                tmp =  lstFPTemplate[i];
                DataRow dr = dtTemplate.NewRow();
                dr["UID"] = tmp.USERID;
                dr["Pin"] = tmp.Pin;
                // FingerID carries the finger number, with 0x10 added for duress, which here means
                // Flag equal to 3. Finger 2 with Flag 3 is written as 18; with any other Flag it
                // is written as 2. Valid receives the Flag value itself.
                dr["FingerID"] = tmp.FINGERID | (tmp.Flag == 3 ? 0x10 : 0);
                dr["Valid"] = tmp.Flag;
                if (Machine.FpVersion == 10)
                {
                    if (tmp.TEMPLATE4 == null)
                    {
                        // Skipping before Rows.Add drops the row already filled in, because a row
                        // from NewRow only becomes part of the table once it is added.
                        continue;
                    }
                    dr["Template"] = Convert.ToBase64String(tmp.TEMPLATE4);
                    dr["Size"] = tmp.TEMPLATE4.Length;
                }
                else
                {
                    if (tmp.TEMPLATE3 == null)
                    {
                        continue;
                    }
                    dr["Template"] = Convert.ToBase64String(tmp.TEMPLATE3);
                    dr["Size"] = tmp.TEMPLATE3.Length;
                }
                dtTemplate.Rows.Add(dr);
            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Template, dtTemplate, dir);
            if (result < 0)
            {
                return result;
            }
            return dtTemplate.Rows.Count;
        }

        /// <summary>
        /// 指纹模板数据
        /// </summary>
        public int ExportFingerPrintTemplate(List<OBMEVAN.Data.Model.BioTemplate> lstFPTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            // Uses the same layout as ExportFingerPrint but reads from BioTemplate. TemplateData
            // goes into the Template column as it is, with no Base64 conversion, and Size is its
            // Length. Entries with null TemplateData are skipped. The result is the number of rows
            // written, or ExportData's negative result.
            int result;
            DataTable dtTemplate = new DataTable();
            dtTemplate.Columns.Add("UID", typeof(string));
            dtTemplate.Columns.Add("Pin", typeof(string));
            dtTemplate.Columns.Add("FingerID", typeof(string));
            dtTemplate.Columns.Add("Valid", typeof(string));
            dtTemplate.Columns.Add("Template", typeof(string));
            dtTemplate.Columns.Add("Size", typeof(string));
            dtTemplate.Columns.Add("Resverd", typeof(string));
            dtTemplate.Columns.Add("EndTag", typeof(string));
            OBMEVAN.Data.Model.BioTemplate tmp;
            for (int i = 0; i < lstFPTemplate.Count; i++)
            {
                tmp = lstFPTemplate[i];
                DataRow dr = dtTemplate.NewRow();
                dr["UID"] = tmp.UserID;
                dr["Pin"] = tmp.BadgeNumber;
                // Same duress packing as the Template export, but keyed on the string IsDuress
                // equal to "1" rather than a numeric flag of 3. Valid is the ValidFlag string.
                dr["FingerID"] = tmp.TemplateNO | (tmp.IsDuress == "1" ? 0x10 : 0);
                dr["Valid"] = tmp.ValidFlag;
                if (tmp.TemplateData == null)
                {
                    continue;
                }
                dr["Template"] = tmp.TemplateData;
                dr["Size"] = tmp.TemplateData.Length;
                dtTemplate.Rows.Add(dr);
            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Template, dtTemplate, dir);
            if (result < 0)
            {
                return result;
            }
            return dtTemplate.Rows.Count;
        }

        /// <summary>
        /// 指静脉数据
        /// </summary>
        public int ExportFingerVein(List<OBMEVAN.Data.Model.FingerVein> lstFVTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            // Writes one row per vein template that has bytes, but returns the number of distinct
            // UserID and FingerID pairs among those rows instead of the row count. For user 5 with
            // fingers 1, 1 and 2 and user 6 with finger 1, four rows are written and 3 is
            // returned. A negative ExportData result is returned unchanged.
            int result;
            DataTable dtUTemplate = new DataTable();
            dtUTemplate = new DataTable();
            dtUTemplate.Columns.Add("PIN2", typeof(string));
            dtUTemplate.Columns.Add("FingerID", typeof(string));
            dtUTemplate.Columns.Add("Duress", typeof(string));
            dtUTemplate.Columns.Add("UserCode", typeof(string));
            dtUTemplate.Columns.Add("Fv", typeof(string));
            dtUTemplate.Columns.Add("Size", typeof(string));
            dtUTemplate.Columns.Add("Fv_ID_Index", typeof(string));


            OBMEVAN.Data.Model.FingerVein tmp;
            int cnkIndex = 0;
            List<int> lst=null;
            Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();

            for (int i = 0; i < lstFVTemplate.Count; i++)
            {
                tmp = lstFVTemplate[i];
                
                DataRow dr = dtUTemplate.NewRow();
                dr["PIN2"] = tmp.Pin;
                dr["FingerID"] = tmp.FingerID;
                dr["Duress"] = tmp.DuressFlag;
                dr["UserCode"] = tmp.UserCode;
                // A null template skips the row before it is added and before its pair is counted,
                // so such entries affect neither the file nor the returned number.
                if (tmp.Template == null)
                {
                    continue;
                }
                dr["Fv"] = Convert.ToBase64String(tmp.Template);
                dr["Size"] = tmp.Size;
                dr["Fv_ID_Index"] = tmp.Fv_ID_Index;
                dtUTemplate.Rows.Add(dr);



                // Pairs are keyed on UserID, while the row itself identifies the user by Pin in
                // the PIN2 column.
                if (!dic.ContainsKey(lstFVTemplate[i].UserID))
                {
                    // cnkIndex rises only when a UserID is seen for the first time, or when a new
                    // FingerID appears for a known one. The per-user lists exist only for this
                    // check.
                    cnkIndex++;
                    lst = new List<int>();
                    lst.Add(lstFVTemplate[i].FingerID);
                    dic.Add(lstFVTemplate[i].UserID, lst);
                }
                else
                {
                    lst = dic[lstFVTemplate[i].UserID];
                    if (!lst.Contains(lstFVTemplate[i].FingerID))
                    {
                        cnkIndex++;
                        lst.Add(lstFVTemplate[i].FingerID);
                    }
                }
            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dtUTemplate, dir);
            if (result < 0)
            {
                return result;
            }
            return cnkIndex;
        }

        /// <summary>
        /// 生物模板数据库导出指静脉数据
        /// </summary>
        public int ExportFingerVeinTemplate(List<OBMEVAN.Data.Model.BioTemplate> lstFVTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            int result;
            int cnkIndex = 0;
            Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();

            DataTable dtUTemplate = new DataTable();
           
            dtUTemplate = new DataTable();
            dtUTemplate.Columns.Add("PIN2", typeof(string));
            dtUTemplate.Columns.Add("FingerID", typeof(string));
            dtUTemplate.Columns.Add("Duress", typeof(string));
            dtUTemplate.Columns.Add("UserCode", typeof(string));
            dtUTemplate.Columns.Add("Fv", typeof(string));
            dtUTemplate.Columns.Add("Size", typeof(string));
            dtUTemplate.Columns.Add("Fv_ID_Index", typeof(string));


            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FingerVein, dtUTemplate, dir);
            if (result < 0)
            {
                return result;
            }
            return cnkIndex;
        }

        /// <summary>
        /// face
        /// </summary>
        public int ExportFaceTemplate(List<OBMEVAN.Data.Model.FaceTemp> lstFaceTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            // Writes one row per FaceTemp and returns the number of distinct non-null Pin values
            // rather than rows, or ExportData's negative result. Three faces with Pins "1", "1"
            // and "2" give three rows and a result of 2. Every entry needs a non-null Template,
            // since Convert.ToBase64String throws ArgumentNullException on null.
            int result;
            DataTable dtTemplateFace;
            OBMEVAN.Data.Model.FaceTemp tmp;
            List<string> lst = new List<string>();

            dtTemplateFace = new DataTable();
            dtTemplateFace = new DataTable();
            dtTemplateFace.Columns.Add("Size", typeof(string));
            dtTemplateFace.Columns.Add("UID", typeof(string));
            dtTemplateFace.Columns.Add("FaceID", typeof(string));
            dtTemplateFace.Columns.Add("Valid", typeof(string));
            dtTemplateFace.Columns.Add("Reserved", typeof(string));
            dtTemplateFace.Columns.Add("ActiveTime", typeof(string));
            dtTemplateFace.Columns.Add("VfCount", typeof(string));
            dtTemplateFace.Columns.Add("Pin", typeof(string));
            dtTemplateFace.Columns.Add("Face", typeof(string));

            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                tmp = lstFaceTemplate[i];
                DataRow dr = dtTemplateFace.NewRow();
                dr["Size"] = tmp.Size;
                dr["UID"] = tmp.UserId;
                dr["FaceID"] = tmp.FaceId;
                dr["Valid"] = tmp.Valid;
                dr["Reserved"] = tmp.Reserve;
                dr["ActiveTime"] = tmp.ActiveTime;
                dr["VfCount"] = tmp.VFCOUNT;
                dr["Pin"] = tmp.Pin;
                dr["Face"] = Convert.ToBase64String(tmp.Template);

                dtTemplateFace.Rows.Add(dr);

                // A row with a null Pin is still written but adds nothing to the count.
                if (tmp.Pin != null)
                {
                    if (!lst.Contains(tmp.Pin))
                    {
                        lst.Add(tmp.Pin);
                    }
                }
                
            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FaceTemplate, dtTemplateFace, dir);
            if (result < 0)
            {
                return result;
            }
            return lst.Count;
        }

        /// <summary>
        /// A BioTemplate variant of the face export. FaceID, Reserved, ActiveTime and VfCount are
        /// always "0", and TemplateData is written without Base64 conversion. Size is taken from
        /// TemplateData's Length, so every entry needs non-null TemplateData. The result counts
        /// distinct non-null BadgeNumber values, or is ExportData's negative result.
        /// </summary>
        public int ExportFaceTemplate(List<OBMEVAN.Data.Model.BioTemplate> lstFaceTemplate, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            int result;
            DataTable dtTemplateFace;
            OBMEVAN.Data.Model.BioTemplate tmp;
            List<string> lst = new List<string>();

            dtTemplateFace = new DataTable();
            dtTemplateFace = new DataTable();
            dtTemplateFace.Columns.Add("Size", typeof(string));
            dtTemplateFace.Columns.Add("UID", typeof(string));
            dtTemplateFace.Columns.Add("FaceID", typeof(string));
            dtTemplateFace.Columns.Add("Valid", typeof(string));
            dtTemplateFace.Columns.Add("Reserved", typeof(string));
            dtTemplateFace.Columns.Add("ActiveTime", typeof(string));
            dtTemplateFace.Columns.Add("VfCount", typeof(string));
            dtTemplateFace.Columns.Add("Pin", typeof(string));
            dtTemplateFace.Columns.Add("Face", typeof(string));

            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                tmp = lstFaceTemplate[i];
                DataRow dr = dtTemplateFace.NewRow();
                dr["Size"] = tmp.TemplateData.Length;
                dr["UID"] = tmp.UserID.ToString();
                dr["FaceID"] = "0";
                dr["Valid"] = tmp.ValidFlag;
                dr["Reserved"] = "0";
                dr["ActiveTime"] = "0";
                dr["VfCount"] = "0";
                dr["Pin"] = tmp.BadgeNumber;
                dr["Face"] = tmp.TemplateData;

                dtTemplateFace.Rows.Add(dr);

                if (tmp.BadgeNumber != null)
                {
                    if (!lst.Contains(tmp.BadgeNumber))
                    {
                        lst.Add(tmp.BadgeNumber);
                    }
                }

            }
            result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FaceTemplate, dtTemplateFace, dir);
            if (result < 0)
            {
                return result;
            }
            return lst.Count;
        }

        /// <summary>
        /// Copies each authorization's Pin, timezone and door into a row. Returns ExportData's
        /// result directly, not a row count as the user and template exports do.
        /// </summary>
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("AuthorizeTimezoneId", typeof(string));
            dt.Columns.Add("AuthorizeDoorId", typeof(string));
            ObjUserAuthorize tmpois;
            for (int i = 0; i < lstUserAuthorize.Count; i++)
            {
                tmpois = lstUserAuthorize[i];
                DataRow dr = dt.NewRow();
                dr["Pin"] = tmpois.Pin;
                dr["AuthorizeTimezoneId"] = tmpois.AuthorizeTimezoneId; 
                dr["AuthorizeDoorId"] = tmpois.AuthorizeDoorId; 

                dt.Rows.Add(dr);
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.UserAuthorize, dt, dir);
            
            return result;
        }

        /// <summary>
        /// Writes one row per time segment: TimezoneId followed by 30 packed slots, three for each
        /// of the seven weekdays and the three holiday types. Each slot is built by EncodeTimeZone.
        /// Returns ExportData's result directly.
        /// </summary>
        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TimezoneId", typeof(string));
            dt.Columns.Add("SunTime1", typeof(string));
            dt.Columns.Add("SunTime2", typeof(string));
            dt.Columns.Add("SunTime3", typeof(string));
            dt.Columns.Add("MonTime1", typeof(string));
            dt.Columns.Add("MonTime2", typeof(string));
            dt.Columns.Add("MonTime3", typeof(string));
            dt.Columns.Add("TueTime1", typeof(string));
            dt.Columns.Add("TueTime2", typeof(string));
            dt.Columns.Add("TueTime3", typeof(string));
            dt.Columns.Add("WedTime1", typeof(string));
            dt.Columns.Add("WedTime2", typeof(string));
            dt.Columns.Add("WedTime3", typeof(string));
            dt.Columns.Add("ThuTime1", typeof(string));
            dt.Columns.Add("ThuTime2", typeof(string));
            dt.Columns.Add("ThuTime3", typeof(string));
            dt.Columns.Add("FriTime1", typeof(string));
            dt.Columns.Add("FriTime2", typeof(string));
            dt.Columns.Add("FriTime3", typeof(string));
            dt.Columns.Add("SatTime1", typeof(string));
            dt.Columns.Add("SatTime2", typeof(string));
            dt.Columns.Add("SatTime3", typeof(string));
            dt.Columns.Add("Hol1Time1", typeof(string));
            dt.Columns.Add("Hol1Time2", typeof(string));
            dt.Columns.Add("Hol1Time3", typeof(string));
            dt.Columns.Add("Hol2Time1", typeof(string));
            dt.Columns.Add("Hol2Time2", typeof(string));
            dt.Columns.Add("Hol2Time3", typeof(string));
            dt.Columns.Add("Hol3Time1", typeof(string));
            dt.Columns.Add("Hol3Time2", typeof(string));
            dt.Columns.Add("Hol3Time3", typeof(string));


            AccTimeseg tmpois;
            for (int i = 0; i < lstTimeZone.Count; i++)
            {
                tmpois = lstTimeZone[i];
                DataRow dr = dt.NewRow();
                dr["TimezoneId"] = tmpois.id;
                // A slot whose start and end are both midnight also encodes to 0, the same value a
                // slot with a null bound gets, so the two cannot be told apart on disk.
                dr["SunTime1"] = EncodeTimeZone(tmpois.sunday_start1, tmpois.sunday_end1);
                dr["SunTime2"] = EncodeTimeZone(tmpois.sunday_start2, tmpois.sunday_end2);
                dr["SunTime3"] = EncodeTimeZone(tmpois.sunday_start3, tmpois.sunday_end3);
                dr["MonTime1"] = EncodeTimeZone(tmpois.monday_start1, tmpois.monday_end1);
                dr["MonTime2"] = EncodeTimeZone(tmpois.monday_start2, tmpois.monday_end2);
                dr["MonTime3"] = EncodeTimeZone(tmpois.monday_start3, tmpois.monday_end3);
                dr["TueTime1"] = EncodeTimeZone(tmpois.tuesday_start1, tmpois.tuesday_end1);
                dr["TueTime2"] = EncodeTimeZone(tmpois.tuesday_start2, tmpois.tuesday_end2);
                dr["TueTime3"] = EncodeTimeZone(tmpois.tuesday_start3, tmpois.tuesday_end3);
                dr["WedTime1"] = EncodeTimeZone(tmpois.wednesday_start1, tmpois.wednesday_end1);
                dr["WedTime2"] = EncodeTimeZone(tmpois.wednesday_start2, tmpois.wednesday_end2);
                dr["WedTime3"] = EncodeTimeZone(tmpois.wednesday_start3, tmpois.wednesday_end3);
                dr["ThuTime1"] = EncodeTimeZone(tmpois.thursday_start1, tmpois.thursday_end1);
                dr["ThuTime2"] = EncodeTimeZone(tmpois.thursday_start2, tmpois.thursday_end2);
                dr["ThuTime3"] = EncodeTimeZone(tmpois.thursday_start3, tmpois.thursday_end3);
                dr["FriTime1"] = EncodeTimeZone(tmpois.friday_start1, tmpois.friday_end1);
                dr["FriTime2"] = EncodeTimeZone(tmpois.friday_start2, tmpois.friday_end2);
                dr["FriTime3"] = EncodeTimeZone(tmpois.friday_start3, tmpois.friday_end3);
                dr["SatTime1"] = EncodeTimeZone(tmpois.saturday_start1, tmpois.saturday_end1);
                dr["SatTime2"] = EncodeTimeZone(tmpois.saturday_start2, tmpois.saturday_end2);
                dr["SatTime3"] = EncodeTimeZone(tmpois.saturday_start3, tmpois.saturday_end3);
                dr["Hol1Time1"] = EncodeTimeZone(tmpois.holidaytype1_start1, tmpois.holidaytype1_end1);
                dr["Hol1Time2"] = EncodeTimeZone(tmpois.holidaytype1_start2, tmpois.holidaytype1_end2);
                dr["Hol1Time3"] = EncodeTimeZone(tmpois.holidaytype1_start3, tmpois.holidaytype1_end3);
                dr["Hol2Time1"] = EncodeTimeZone(tmpois.holidaytype2_start1, tmpois.holidaytype2_end1);
                dr["Hol2Time2"] = EncodeTimeZone(tmpois.holidaytype2_start2, tmpois.holidaytype2_end2);
                dr["Hol2Time3"] = EncodeTimeZone(tmpois.holidaytype2_start3, tmpois.holidaytype2_end3);
                dr["Hol3Time1"] = EncodeTimeZone(tmpois.holidaytype3_start1, tmpois.holidaytype3_end1);
                dr["Hol3Time2"] = EncodeTimeZone(tmpois.holidaytype3_start2, tmpois.holidaytype3_end2);
                dr["Hol3Time3"] = EncodeTimeZone(tmpois.holidaytype3_start3, tmpois.holidaytype3_end3);

                dt.Rows.Add(dr);
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.TimeZone, dt, dir);
           
            return result;
        }

        /// <summary>
        /// Expands each holiday's date range into one row per calendar day, both ends included,
        /// repeating that holiday's type and loop flag on every row. A range whose end is two days
        /// after its start gives ts.Days of 2 and three rows. Both start_date and end_date must
        /// have values, since .Value throws InvalidOperationException on a null nullable. Returns
        /// ExportData's result directly.
        /// </summary>
        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Holiday", typeof(string));
            dt.Columns.Add("HolidayType", typeof(string));
            dt.Columns.Add("Loop", typeof(string));

            AccHolidays tmpois;
            for (int i = 0; i < lstHoliday.Count; i++)
            {
                tmpois = lstHoliday[i];
                DateTime StartTime = tmpois.start_date.Value;
                DateTime EndTime = tmpois.end_date.Value;
                TimeSpan ts = EndTime - StartTime;
                // TimeSpan.Days counts whole days and drops the remainder, so the time of day
                // matters. A start at noon and an end two days later at nine give 1 day and two
                // rows. An end before the start gives a negative count and no rows.
                for (int j = 0; j <= ts.Days; j++)
                {
                    DataRow dr = dt.NewRow();
                    dr["Holiday"] = StartTime.AddDays(j).ToString("yyyyMMdd");
                    dr["HolidayType"] = tmpois.holiday_type; 
                    dr["Loop"] = tmpois.loop_by_year;

                    dt.Rows.Add(dr);
                }
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Holiday, dt, dir);
            
            return result;
        }

        /// <summary>
        /// Copies the Pin, door and timezone of each first-card entry into a row, keeping the list
        /// order as the row order. Returns ExportData's result directly.
        /// </summary>
        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Pin", typeof(string));
            dt.Columns.Add("DoorID", typeof(string));
            dt.Columns.Add("TimezoneID", typeof(string));
            for (int i = 0; i < lstFirstCard.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["Pin"] = lstFirstCard[i].Pin;
                dr["DoorID"] = lstFirstCard[i].DoorID;
                dr["TimezoneID"] = lstFirstCard[i].TimezoneID;
                dt.Rows.Add(dr);
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.FirstCard, dt, dir);
            
            return result;
        }
        
        public int ExportBioTemplateData(List<OBMEVAN.Data.Model.BioTemplate> lstFPTemplate,OBMEVAN.Data.Model.BioTemplateType bioTemplateType, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            return 0;

           
        }

        /// <summary>
        /// Writes each multi-card combination with its index, door and five group columns. Returns
        /// ExportData's result directly.
        /// </summary>
        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("DoorId", typeof(string));
            dt.Columns.Add("Group1", typeof(string));
            dt.Columns.Add("Group2", typeof(string));
            dt.Columns.Add("Group3", typeof(string));
            dt.Columns.Add("Group4", typeof(string));
            dt.Columns.Add("Group5", typeof(string));

            ObjMultimCard tmpois;
            for (int i = 0; i < lstMultimCard.Count; i++)
            {
                tmpois = lstMultimCard[i];
                DataRow dr = dt.NewRow();
                dr["Index"] = tmpois.Index;
                dr["DoorId"] = tmpois.DoorId;
                dr["Group1"] = tmpois.Group1;
                dr["Group2"] = tmpois.Group2;
                dr["Group3"] = tmpois.Group3;
                dr["Group4"] = tmpois.Group4;
                dr["Group5"] = tmpois.Group5;

                dt.Rows.Add(dr);
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.MultimCard, dt, dir);
            
            return result;
        }

        /// <summary>
        /// Writes each input/output linkage with its enum fields cast to their integer values, so
        /// the disk holds numeric codes. Reserved is never assigned and stays DBNull in each row.
        /// Returns ExportData's result directly.
        /// </summary>
        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, OBMEVAN.Data.Model.Machines Machine)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Index", typeof(string));
            dt.Columns.Add("EventType", typeof(string));
            dt.Columns.Add("InAddr", typeof(string));
            dt.Columns.Add("OutType", typeof(string));
            dt.Columns.Add("OutAddr", typeof(string));
            dt.Columns.Add("OutTime", typeof(string));
            dt.Columns.Add("Reserved", typeof(string));

            ObjInOutFun tmpois;
            for (int i = 0; i < lstInOutFun.Count; i++)
            {
                tmpois = lstInOutFun[i];
                DataRow dr = dt.NewRow();
                dr["Index"] = tmpois.Index;
                dr["EventType"] = (int)tmpois.EventType;
                dr["InAddr"] = (int)tmpois.InAddr;
                dr["OutType"] = (int)tmpois.OutType;
                dr["OutAddr"] = (int)tmpois.OutAddr;
                dr["OutTime"] = tmpois.OutTime;

                dt.Rows.Add(dr);
            }
            int result = RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.InOutFun, dt, dir);
            
            return result;
        }

        /// <summary>
        /// Packs a time slot into one int: the start as HHMM in the upper 16 bits and the end as
        /// HHMM in the lower 16 bits, ignoring seconds and the date part. A slot from 08:30 to
        /// 17:45 gives 830 and 1745, and (830 &lt;&lt; 16) | 1745 = 54396625. HHMM is at most 2359,
        /// so both halves fit in 16 bits and the result is never negative. A slot with a null bound
        /// returns 0.
        /// </summary>
        private int EncodeTimeZone(DateTime? StartTime, DateTime? EndTime)
        {
            if (StartTime == null || EndTime == null)
            {
                return 0;
            }

            DateTime start = StartTime.Value;
            DateTime end = EndTime.Value;

            int shifttime;
            int starttime = start.Hour * 100 + start.Minute;
            int endtime = end.Hour * 100 + end.Minute;
            shifttime = (starttime << 16) | endtime;
            return shifttime;
        }

        /// <summary>
        /// Turns a yyyyMMdd string into a date by cutting it into year, month and day pieces,
        /// joining them with slashes, and parsing the result with Convert.ToDateTime, which uses
        /// the current culture. An empty string returns today's date at midnight. Input shorter
        /// than eight characters makes Substring throw ArgumentOutOfRangeException, and any
        /// characters after the eighth are ignored.
        /// </summary>
        private DateTime reTime(string DT)
        {
            DateTime str = DateTime.Now.Date;
            if (DT.ToString() != "")
            {
                string year = "";
                string month="";
                string day = "";
                year = DT.Substring(0, 4);
                month=DT.Substring(4,2);
                day=DT.Substring(6,2);
                str = Convert.ToDateTime(year + "/" + month + "/" + day);
            }
             return str;
        }
    }
}

/*
 * Moves device data tables between removable drives and DataTables through per-device folders
 * named like 12_UData. Each folder holds a tabledesc.u schema file, an options.u settings file and
 * one data file per table. Import walks every removable drive and every such folder, takes the
 * table's row description from tabledesc.u, has the native BufferToProtocolData turn the file
 * bytes into comma-separated text, parses that and appends matching columns to the caller's table.
 * Export runs the other way: GetMachineDirectory prepares the folder first, then ExportData builds
 * key=value protocol text and has ProtocolDataToBuffer encode it into the file. No fields are
 * kept, so every call rereads the disk.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Utils;
using Log;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class RemovableDiskDataManager
    {
        /// <summary>
        /// Rescans the drives on every read, so the count follows drives inserted or removed since
        /// the last call; drives whose name starts with A are excluded, as in GetRemovableDiskList.
        /// </summary>
        public static int RemovableDriveCount
        {
            get { return GetRemovableDiskList().Count; }
        }

        //data types in the removable disk
        public enum DiskDataType
        {
            /// <summary>
            /// Values are explicit and fixed. GetData maps only User, Template, FingerVein,
            /// FingerVein_Std, UserAuthorize, TimeZone and FaceTemplate to files and skips the
            /// others. ExportData maps every type except FingerVein_Std and LossCard, and throws
            /// for those two because no description is found.
            /// </summary>
            User = 0,
            Template = 1,
            FingerVein = 2,
            TimeZone = 3,
            UserAuthorize = 4,
            FaceTemplate = 5,
            Holiday = 6,
            FirstCard = 7,
            MultimCard = 8,
            InOutFun = 9,
            LossCard = 10,
            BioTemplate=11,
            /// <summary>
            /// 新静脉模板
            /// </summary>
            FingerVein_Std=12
        }

        /// <summary>
        /// Read the content from the UDisk and write into <paramref name="dtDest"/>
        /// </summary>
        /// <param name="dataType">Data type</param>
        /// <param name="dataEncode">encoding method, if null then default encode is used</param>
        /// <param name="dtDest">The data will will read into this datatable</param>
        public static void GetData(DiskDataType dataType,Encoding dataEncode,DataTable dtDest)
        {
            int iRet = 0;
            string dataDescribe = string.Empty;
            DataTable dtRet;
            FileInfo dataFile = null;
            List<DirectoryInfo> machines;
            // The drive list is taken once. Every *_UData folder on every drive that has a
            // non-empty tabledesc.u and the matching data file adds its rows, so several devices'
            // data accumulate in the same dtDest.
            List<DriveInfo> uDisks = RemovableDiskDataManager.GetRemovableDiskList();
            Dictionary<string, string> tableDescribe;
            foreach (DriveInfo disk in uDisks)
            {
                //每个盘中，以 设备_UData 为开头的文件夹
                machines = RemovableDiskDataManager.GetUDataDirectoryList(disk);
                if (machines.Count <= 0)
                    continue;
                foreach (DirectoryInfo machine in machines)
                {
                    //tabledesc.u 表结构desc文件
                    tableDescribe = RemovableDiskDataManager.GetTableDescDictionary(machine);
                    // A folder with no tabledesc.u, or an empty one, is passed over because the
                    // row description is needed to decode the data file.
                    if (tableDescribe.Count <= 0)
                        continue;
                    // Reset for each folder so that an earlier folder's description is never
                    // reused; a data type with no case below leaves it empty and the folder is
                    // skipped.
                    dataDescribe = string.Empty;
                    // Each case pairs a data file name with the tabledesc.u key of the same stem.
                    // For example, User reads user.u with the line keyed "user". File names are
                    // matched regardless of case.
                    switch (dataType)
                    {
                        case DiskDataType.User:
                            dataFile = RemovableDiskDataManager.GetFileInDir("user.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("user") ? tableDescribe["user"] : "";
                            break;
                        case DiskDataType.Template:
                            dataFile = RemovableDiskDataManager.GetFileInDir("templatev10.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("templatev10") ? tableDescribe["templatev10"] : "";
                            break;
                        case DiskDataType.FingerVein:
                            dataFile = RemovableDiskDataManager.GetFileInDir("fvtemplate.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("fvtemplate") ? tableDescribe["fvtemplate"] : "";
                            break;
                        case DiskDataType.FingerVein_Std:
                            dataFile = RemovableDiskDataManager.GetFileInDir("veintemplate.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("veintemplate") ? tableDescribe["veintemplate"] : "";
                            break;
                        case DiskDataType.UserAuthorize:
                            dataFile = RemovableDiskDataManager.GetFileInDir("userauthorize.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("userauthorize") ? tableDescribe["userauthorize"] : "";
                            break;
                        case DiskDataType.TimeZone:
                            dataFile = RemovableDiskDataManager.GetFileInDir("timezone.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("timezone") ? tableDescribe["timezone"] : "";
                            break;
                        case DiskDataType.FaceTemplate:
                            dataFile = RemovableDiskDataManager.GetFileInDir("ssrface7.u", machine);
                            dataDescribe = tableDescribe.ContainsKey("ssrface7") ? tableDescribe["ssrface7"] : "";
                            break;
                    }
                    // A missing data file or a missing description for this table skips only this
                    // folder, not the whole import.
                    if (dataFile == null || string.IsNullOrEmpty(dataDescribe))
                        continue;
                    // A non-negative result means dtRet holds the decoded rows. A negative one is
                    // a native error code; it is logged with the encoding actually used
                    // (Encoding.Default when null), and nothing from this folder is added.
                    iRet = RemovableDiskDataManager.ImportUData(dataFile.FullName, dataDescribe, out dtRet,dataEncode);
                    if (iRet >= 0)
                        RemovableDiskDataManager.TransportRow(dtRet, dtDest);
                    else
                        LogHelper.Error(string.Format("ResolveUDataError:File={0},Describe={1},Encoding={2},ErrorInfo={3}", dataFile.FullName, dataDescribe, dataEncode??Encoding.Default, global::Utils.MessageManagement.GetInfo("SDKError_Pull",iRet.ToString())));
                }
            }
        }

        /// <summary>
        /// Merge the specified columns of a row whose column names are the same.
        /// </summary>
        /// <param name="dtSource">Source table</param>
        /// <param name="dtDest">Destination table</param>
        private static void TransportRow(DataTable dtSource, DataTable dtDest)
        {
            // Copies every source row into dtDest, keeping only the columns both tables share.
            // Names are matched through upper-cased keys, so source "PIN" matches dest "Pin".
            // Values are assigned by the source column name, and the DataTable column lookup falls
            // back to a case-insensitive match to find the dest column.
            List<string> MergedColumnNames = new List<string>();
            //处理公共相同的字段
            Dictionary<string, DataColumn> uCols = new Dictionary<string, DataColumn>();//存放dtDest中的列
            foreach (DataColumn col in dtDest.Columns)
            {
                // When dest names differ only in case, the first column is kept as the match.
                if (!uCols.ContainsKey(col.ColumnName.ToUpper()))
                    uCols.Add(col.ColumnName.ToUpper(), col);
            }
            foreach (DataColumn col in dtSource.Columns)
            {
                if (uCols.ContainsKey(col.ColumnName.ToUpper()))
                {
                    if (!MergedColumnNames.Contains(col.ColumnName))
                        MergedColumnNames.Add(col.ColumnName);
                }
            }
            // With no shared column, nothing is added, not even empty rows.
            if (MergedColumnNames.Count <= 0)
                return;

            DataRow cnewrow;

            // Every source row becomes a new dest row, and dest columns outside the merged list
            // keep their default values. Nothing is deduplicated, so calling this twice with the
            // same source appends the rows twice.
            foreach (DataRow csourcerow in dtSource.Rows)
            {
                //从源向目标表写新数据
                cnewrow = dtDest.NewRow();
                foreach (string colname in MergedColumnNames)
                {
                    cnewrow[colname] = csourcerow[colname];
                }
                dtDest.Rows.Add(cnewrow);
            }
        }

        /// <summary>
        /// 获取可移动磁盘列表
        /// </summary>
        /// <returns>可移动磁盘列表</returns>
        public static List<DriveInfo> GetRemovableDiskList()
        {
            List<DriveInfo> driveList = new List<DriveInfo>();
            DriveInfo[] driveInfo=DriveInfo.GetDrives();
            foreach(DriveInfo di in driveInfo) 
            {
                // DriveInfo.Name is a root such as "E:\"; besides non-removable drives, any drive
                // whose letter is A is left out.
                if (di.DriveType == System.IO.DriveType.Removable && !(di.Name.Substring(0, 1).Equals("A")))
                    driveList.Add(di);
            }

            return driveList;
        }


        /// <summary>
        /// Gets an folder list that could be  paper U department.（it begins with MachineNumber_UData  The folder will be considered as the paper U department）
        /// </summary>
        /// <param name="di">DriveInfo instance. specify a root directory</param>
        /// <returns>UData folder list</returns>
        public static List<DirectoryInfo> GetUDataDirectoryList(DriveInfo di)
        {
            List<DirectoryInfo> ret = new List<DirectoryInfo>(); 
            try
            {
                // Only the top-level folders of the drive root are examined. An exception thrown
                // here or below, for example from a drive that is not ready, returns what was
                // collected so far.
                DirectoryInfo UdiskDir = new DirectoryInfo(di.Name);    //UDisk Directory
                if (UdiskDir == null || !UdiskDir.Exists)   //Directory Doesn't exist
                    return ret;
                DirectoryInfo[] UDataDir = UdiskDir.GetDirectories();  //All Directories under UDisk Directory
                if (UDataDir == null || UDataDir.Length == 0)  //if there are no directories under UDisk, return
                    return ret;

                //get items in current directory
                foreach (DirectoryInfo item in UDataDir)
                {
                    // A name qualifies when splitting on '_' gives exactly two parts and the
                    // second is "udata" in any case: "12_UData" passes, while "A_B_UData" and
                    // "UData" do not. The first part is not checked.
                    string[] s = item.Name.Split('_');
                    if (s.Length != 2)
                        continue;
                    if (s[1].ToLower() == "udata")//设备编号_UData类型
                        ret.Add(item);
                }
            }
            catch (Exception)
            {
                return ret;
            }
            return ret;
        }

        
        /// <summary>
        /// 获取所有有效的udata文件的目录信息<br />key为文件名称，value即为文件目录
        /// </summary>
        /// <param name="di">磁盘类型信息</param>
        /// <returns>所有有效的udata文件的目录信息</returns>        
        public static Dictionary<string, DirectoryInfo> GetUdataDirDictionary(DriveInfo di)
        {
            // Keys are folder names exactly as they appear on disk, such as "12_UData"; the values
            // are the DirectoryInfo objects that GetUDataDirectoryList returns.
            Dictionary<string, DirectoryInfo> ret = new Dictionary<string, DirectoryInfo>();//Set the return value
            List<DirectoryInfo> MachineDirs = RemovableDiskDataManager.GetUDataDirectoryList(di);//获取所有有效的udata文件的目录信息
            for (int i = 0; i < MachineDirs.Count; i++)
            {
                ret.Add(MachineDirs[i].Name, MachineDirs[i]);
            }
            return ret;
        }

        /// <summary>
        /// 从指定目录查找文件,忽略大小写
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="dir">目录信息</param>
        /// <returns>文件信息(若不存在返回Null)</returns>
        public static FileInfo GetFileInDir(string FileName, DirectoryInfo dir)
        {
            // A null folder gives null instead of throwing.
            if (dir == null)
                return null;
            FileInfo[] allFiles = dir.GetFiles();  //files in specified Directory
            foreach (FileInfo file in allFiles)
            {
                // Compares whole upper-cased names, extension included, so "USER.U" matches
                // "user.u" but "user" does not; the first match in GetFiles order wins.
                if (file.Name.ToUpper() == FileName.ToUpper())
                    return file;
            }
            return null;  //Doesn't exist
        }

        /// <summary>
        /// 获取机器的数据结构定义字典
        /// </summary>
        /// <param name="dir">目录信息</param>
        /// <returns>机器的数据结构定义字典</returns>
        public static Dictionary<string, string> GetTableDescDictionary(DirectoryInfo dir)
        {
            // Reads tabledesc.u whole, using the StreamReader's default UTF-8 decoding, and passes
            // the text to ConstructTableDescDic. If the file is absent, the empty dictionary is
            // returned, and callers treat that as "no tables".
            const string TableDescFileName = "tabledesc.u";//设备数据结构定义文件名称
            Dictionary<string, string> ret = new Dictionary<string, string>();
            FileInfo TableDescFile = GetFileInDir(TableDescFileName, dir);//查找设备数据结构定义文件

            if (TableDescFile == null)
                return ret;
            FileStream fs = new FileStream(TableDescFile.FullName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string content = sr.ReadToEnd();//读取文件内容

            ret = ConstructTableDescDic(content);//构造字典

            sr.Close();
            fs.Close();
            sr = null;
            fs = null;
            return ret;
        }

        /// <summary>
        /// 根据 tabledesc.u 的文件内容创建 tabledesc 字典
        /// </summary>
        /// <param name="Description">文件内容</param>
        /// <returns>Key=表名，Value=tabledesc.u中的对应行的定义描述</returns>
        public static Dictionary<string, string> ConstructTableDescDic(string Description)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(Description))
                return ret;
            // Splitting on both CR and LF with empty entries removed handles either line ending.
            string[] ss = Description.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);  //按行进行分割

            foreach (string s in ss)
            {
                // The key is the text before the first '=', lower-cased. The value is the whole
                // line, key included, because that full line is what the native routines and
                // GenerateTableByRowDescribe take as the row description. Every non-empty line
                // must contain '='; otherwise IndexOf gives -1 and Substring throws. A later line
                // with a key already present is ignored.
                string key = s.Substring(0, s.IndexOf('=')).ToLower();  //定义--key
                if (!ret.ContainsKey(key))
                    ret.Add(key, s);
            }

            return ret;
        }

        /// <summary>
        /// 获取 PULL 支持的存储数据大容量的设备的信息（options.u）
        /// </summary>
        /// <param name="di">DriveInfo instance</param>
        /// <returns>PULL 支持的存储数据大容量的设备的信息</returns>
        public static Dictionary<string, FileInfo> GetOptionDic(DriveInfo di)
        {
            // Maps each upper-cased serial number to the options.u file that holds it, giving at
            // most one entry per *_UData folder. A line "SN=abc" gives the key "ABC".
            Dictionary<string, FileInfo> ret = new Dictionary<string, FileInfo>();
            const string OptionFileName = "options.u";//设备选项文件名称
            //获取paper usb目录
            List<DirectoryInfo> UdataDirs = RemovableDiskDataManager.GetUDataDirectoryList(di);
            string sn, content;
            string[] contents, setting;
            FileStream fs;
            StreamReader sr;
            FileInfo OptionFile;
            for (int i = 0; i < UdataDirs.Count; i++)
            {
                //从指定目录查找 options.u 文件
                OptionFile = RemovableDiskDataManager.GetFileInDir(OptionFileName, UdataDirs[i]);
                if (OptionFile == null)
                    continue;
                // Each file is read whole and closed before its lines are parsed.
                fs = new FileStream(OptionFile.FullName, FileMode.Open);
                sr = new StreamReader(fs);
                content = sr.ReadToEnd();//读取文件内容
                sr.Close();
                fs.Close();
                sr = null;
                fs = null;
                contents = content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);//按行进行分割
                foreach (string s in contents)
                {
                    // Empty pieces are dropped, so "SN=" yields one piece and is ignored. For
                    // "SN=a=b", only "a" is taken as the serial.
                    setting = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (setting != null && setting.Length > 1)
                    {
                        if (setting[0].ToUpper() == "SN")
                        {
                            sn = setting[1];
                            if (!string.IsNullOrEmpty(sn) && !ret.ContainsKey(sn.ToUpper()))
                            {
                                ret.Add(sn.ToUpper(), OptionFile);
                                // The scan of this file stops at the first SN that adds a key. If
                                // the serial is already present from an earlier folder, scanning
                                // continues and a later SN line may still add one.
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 读取打开2.0算法前的UData文件 如： user.u  template.u 等
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <param name="BufferDescription">Buffer定义，参见 tabledesc.u </param>
        /// <param name="dt">导入的 DataTable</param>
        /// <returns>操作成功 则返回 接收的buffer长度 、 否则返回 error code</returns>
        public static int ImportUData(string FileName, string BufferDescription, out DataTable dt, Encoding DataEncode)
        {
            int iRet = 0;
            dt = new DataTable();
            // Returns -17 if the file is missing and 0 if it is empty; in both cases dt stays
            // empty with no columns.
            if (!File.Exists(FileName))
                return -17;

            byte[] allRowDatas = SysFile.ReadFile(FileName);

            // The working buffer is three times the file length with the file bytes at its start.
            // The native decoder writes its text output into this same buffer, and that output can
            // be longer than the input; the length passed is the original byte count.
            byte[] allrows = new byte[allRowDatas.Length * 3];  //数据量增至最高3倍
            Array.Copy(allRowDatas, 0, allrows, 0, allRowDatas.Length);
            if ( allRowDatas.Length == 0)
                return iRet;

            // Passing the first element by reference hands the native code the address of the
            // whole array. A non-negative result becomes this method's return value.
            iRet = BufferToProtocolData(BufferDescription, ref allrows[0], allRowDatas.Length);

            if (iRet < 0)
                return iRet;    //解析出错，返回

            if (DataEncode == null)
                DataEncode = Encoding.Default;
            string content = DataEncode.GetString(allrows);

            if (content == null || string.IsNullOrEmpty(content))
                return iRet;

            string[] rows;

            rows = content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            //from the first line of the content to gain the column name
            string[] columnNames = rows[0].Split(',');
            for (int i = 0; i < columnNames.Length; i++)
            {
                dt.Columns.Add(columnNames[i]);
            }
            // BeginLoadData suspends notifications and constraint checks while the rows are added,
            // until EndLoadData.
            dt.BeginLoadData();

            for (int i = 1; i < rows.Length; i++)
            {
                string[] rowcontent = rows[i].Split(',');

                if (rowcontent.Length != columnNames.Length)
                    continue;
                DataRow dataRow = dt.NewRow();
                for (int j = 0; j < columnNames.Length; j++)
                {
                    dataRow[j] = rowcontent[j];
                }
                dt.Rows.Add(dataRow);
            }
            dt.EndLoadData();
            return iRet;
        }

        /// <summary>
        /// 将 20130721 格式的字符串转换为 Date 对象
        /// </summary>
        /// <param name="DT">要转换的字符</param>
        /// <returns>转换后的对象</returns>
        public static DateTime reTime(string DT)
        {
            // Expects yyyyMMdd. For example, "20130721" is rebuilt as "2013/07/21" and parsed by
            // Convert.ToDateTime under the current culture. An empty string returns today's date
            // at midnight. A string shorter than eight characters throws from Substring, and null
            // throws at ToString.
            DateTime MDT = DateTime.Now.Date;
            if (DT.ToString() != "")
            {
                string MYeay = "";
                string MMonth = "";
                string MDay = "";
                MYeay = DT.Substring(0, 4);
                MMonth = DT.Substring(4, 2);
                MDay = DT.Substring(6, 2);
                MDT = Convert.ToDateTime(MYeay + "/" + MMonth + "/" + MDay);
            }
            return MDT;
        }

        /// <summary>
        /// 获取设备数据结构定义文件(tabledesc.u)的内容
        /// </summary>
        /// <param name="dir">目录信息</param>
        /// <returns>文件内容(若文件不存在返回空字符串)</returns>
        public static string GetTableDescriptionFileContent(DirectoryInfo dir)
        {
            // Same lookup as GetTableDescDictionary, but returns the raw text, or an empty string
            // when tabledesc.u is absent.
            const string TableDescFileName = "tabledesc.u";//设备数据结构定义文件名称
            FileInfo TableDescFile = GetFileInDir(TableDescFileName, dir);//查找设备数据结构定义文件

            if (TableDescFile == null)
                return "";
            FileStream fs = new FileStream(TableDescFile.FullName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string content = sr.ReadToEnd();//读取文件内容

            sr.Close();
            fs.Close();
            sr = null;
            fs = null;
            return content;
        }

        /// <summary>
        /// 导入设备机器的Udata文件
        /// </summary>
        /// <param name="machine">要导入的设备</param>
        /// <param name="di">目标磁盘</param>
        /// <returns>目标机器的udata文件所在的目录(如果machine对应的udata文件不存在则返回null)</returns>
        public static DirectoryInfo GetMachineDirectory(Machines machine, DriveInfo di)
        {
            FileStream fs;
            StreamWriter sw;
            //判断该机器对应的目录是否存在(机器编号+_UData)
            DirectoryInfo dir = new DirectoryInfo(di.RootDirectory.FullName + machine.MachineNumber + "_udata");
            FileInfo tableDesc, fileOption, DataFile;
            if (!dir.Exists)
            {
                //如果机器的表结构定义为空则不存在该机器对应的目录直接返回！
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                    return null;
                Directory.CreateDirectory(dir.FullName);
                // A fresh DirectoryInfo is made so that its state reflects the folder just
                // created.
                dir = new DirectoryInfo(dir.FullName);
            }
            else//将目录下面的udat文件全部清除
            {
                FileInfo[] allFiles = dir.GetFiles();
                for (int i = 0; i < allFiles.Length; i++)
                {
                    // tabledesc.u and options.u are kept, so their device description and serial
                    // number survive the clearing.
                    if (allFiles[i].Name.ToUpper() == "tabledesc.u".ToUpper() || allFiles[i].Name.ToUpper() == "options.u".ToUpper())
                        continue;
                    if (allFiles[i].Name.ToUpper().EndsWith(".U"))
                    {
                        // FileMode.Create on an existing file truncates it to zero length,
                        // clearing old data before a new export. Files not ending in ".U", such as
                        // biotemplate.dat, are left unchanged.
                        fs = new FileStream(allFiles[i].FullName, FileMode.Create, FileAccess.Write);
                        fs.Close();
                        fs = null;
                        allFiles[i] = null;
                    }
                }
            }
            tableDesc = RemovableDiskDataManager.GetFileInDir("tabledesc.u", dir);//查找设备数据结构定义文件
            // An existing folder with no tabledesc.u and no stored description returns null here,
            // after its .u files have already been truncated.
            if (tableDesc == null)
            {
                //如果机器的表结构定义为空则不存在该机器对应的目录直接返回！
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                    return null;
                tableDesc = new FileInfo(dir.FullName + "\\tabledesc.u");
                fs = new FileStream(tableDesc.FullName, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);
                sw.Write(machine.UDataTableDescription);
                sw.Close();
                fs.Close();
                sw = null;
                fs = null;
            }
            fileOption = GetFileInDir("options.u", dir);
            if (fileOption == null)
            {
                fileOption = new FileInfo(dir.FullName + "\\options.u");
                fs = new FileStream(fileOption.FullName, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);
                // Written as CRLF-separated key=value lines with zero user and finger counts, so
                // GetOptionDic can later find the SN line.
                sw.Write(string.Format("MachineType={0}\r\nDeviceID={1}\r\nDeviceName={2}\r\nSN={3}\r\nFirmVer={4}\r\nUserCnt={5}\r\nFingerCnt={6}", machine.device_type, machine.MachineNumber, machine.MachineAlias, machine.sn, machine.FirmwareVersion, 0, 0));
                sw.Close();
                fs.Close();
                sw = null;
                fs = null;
            }
            // Creates one empty data file per tabledesc.u key, so the folder lists a file for
            // every table the description names. For example, the key "user" gives user.u.
            Dictionary<string, string> tableDescDic = GetTableDescDictionary(dir);
            foreach (string key in tableDescDic.Keys)
            {
                DataFile = new FileInfo(dir.FullName + "\\" + key + ".u");
                // A key containing path separators or ".." would resolve outside this folder; such
                // keys fail this directory comparison and are skipped.
                if (!string.Equals((DataFile.DirectoryName ?? string.Empty).TrimEnd('\\'), dir.FullName.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                    continue;
                // Files that already exist are not touched here, since any earlier contents were
                // truncated above.
                if (!DataFile.Exists)
                {
                    fs = new FileStream(DataFile.FullName, FileMode.Create, FileAccess.Write);
                    fs.Close();
                    fs = null;
                    DataFile = null;
                }
            }
            return dir;
        }

        /// <summary>
        /// 将datatable的内容转换为协议格式
        /// </summary>
        /// <param name="dataType">数据类型</param>
        /// <param name="dtSource">协议格式的数据</param>
        /// <param name="DataDir">要导出的目录</param>
        /// <returns>=0成功 小于0失败 错误码</returns>
        public static int ExportData(DiskDataType dataType, DataTable dtSource, DirectoryInfo DataDir)
        {
            // A null or empty table returns 0 without touching any file.
            if (dtSource == null || dtSource.Rows.Count <= 0)
                return 0;
            int iRet = 0;
            string dataDescribe = string.Empty;
            string dataString = string.Empty;
            byte[] protocolByte = null;
            DataTable dtData;
            FileInfo dataFile = null;
            // Unlike GetData, a missing data file does not stop the export: a path inside DataDir
            // is built instead, and the write creates the file.
            Dictionary<string, string> tableDescribe = RemovableDiskDataManager.GetTableDescDictionary(DataDir);
            dataDescribe = string.Empty;
            // File names and description keys follow the same stem pairing as GetData. BioTemplate
            // writes biotemplate.dat instead of a .u file.
            switch (dataType)
            {   
                case DiskDataType.User:
                    dataFile = RemovableDiskDataManager.GetFileInDir("user.u", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\user.u");
                    dataDescribe = tableDescribe.ContainsKey("user") ? tableDescribe["user"] : "";
                    break;
                case DiskDataType.Template:
                    dataFile = RemovableDiskDataManager.GetFileInDir("templatev10.u", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\templatev10.u");
                    dataDescribe = tableDescribe.ContainsKey("templatev10") ? tableDescribe["templatev10"] : "";
                    break;
                case DiskDataType.FingerVein:
                    dataFile = RemovableDiskDataManager.GetFileInDir("fvtemplate.u", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\fvtemplate.u");
                    dataDescribe = tableDescribe.ContainsKey("fvtemplate") ? tableDescribe["fvtemplate"] : "";
                    break;
                case DiskDataType.UserAuthorize:
                    dataFile = RemovableDiskDataManager.GetFileInDir("userauthorize.u", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\userauthorize.u");
                    dataDescribe = tableDescribe.ContainsKey("userauthorize") ? tableDescribe["userauthorize"] : "";
                    break;
                case DiskDataType.TimeZone:
                    dataFile = RemovableDiskDataManager.GetFileInDir("timezone.u", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\timezone.u");
                    dataDescribe = tableDescribe.ContainsKey("timezone") ? tableDescribe["timezone"] : "";
                    break;
                case DiskDataType.FaceTemplate:
                    dataFile = RemovableDiskDataManager.GetFileInDir("ssrface7", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\ssrface7.u");
                    dataDescribe = tableDescribe.ContainsKey("ssrface7") ? tableDescribe["ssrface7"] : "";
                    break;
                case DiskDataType.FirstCard:
                    dataFile = RemovableDiskDataManager.GetFileInDir("firstcard", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\firstcard.u");
                    dataDescribe = tableDescribe.ContainsKey("firstcard") ? tableDescribe["firstcard"] : "";
                    break;
                case DiskDataType.Holiday:
                    dataFile = RemovableDiskDataManager.GetFileInDir("holiday", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\holiday.u");
                    dataDescribe = tableDescribe.ContainsKey("holiday") ? tableDescribe["holiday"] : "";
                    break;
                case DiskDataType.InOutFun:
                    dataFile = RemovableDiskDataManager.GetFileInDir("inoutfun", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\inoutfun.u");
                    dataDescribe = tableDescribe.ContainsKey("inoutfun") ? tableDescribe["inoutfun"] : "";
                    break;
                case DiskDataType.MultimCard:
                    dataFile = RemovableDiskDataManager.GetFileInDir("multimcard", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\multimcard.u");
                    dataDescribe = tableDescribe.ContainsKey("multimcard") ? tableDescribe["multimcard"] : "";
                    break;
                case DiskDataType.BioTemplate:
                    dataFile = RemovableDiskDataManager.GetFileInDir("biotemplate.dat", DataDir);
                    dataFile = dataFile ?? new FileInfo(DataDir.FullName + "\\biotemplate.dat");
                    dataDescribe = tableDescribe.ContainsKey("biotemplate") ? tableDescribe["biotemplate"] : "";
                    break;
            }

            // A type with no case, or a table not listed in tabledesc.u, throws ArgumentException
            // with a localized message instead of returning an error code.
            if (string.IsNullOrEmpty(dataDescribe))
                throw new ArgumentException(global::Utils.ShowMsgInfos.GetInfo("RowDesriptionNotFound", "No row description is found, please download it from the device"));
            // The export table has exactly the columns the description lists, in its order. Source
            // columns missing from it are dropped, and listed columns with no source stay DBNull,
            // which is written as an empty value.
            dtData = GenerateTableByRowDescribe(dataDescribe);//构造数据格式
            RemovableDiskDataManager.TransportRow(dtSource, dtData);//传输数据
            dataString = RemovableDiskDataManager.GenerateProtocolData(dtData);//生成协议格式数据

            // The buffer holds one byte per character of the protocol text. ProtocolDataToBuffer
            // fills it, and its non-negative return is the count of bytes to save.
            protocolByte = new byte[dataString.Length];
            iRet = ProtocolDataToBuffer(ref protocolByte[0], dataString, dataDescribe, dtData.TableName);
            if (iRet >= 0)
            {
                FileStream fs = null;
                try
                {
                    // FileMode.Create replaces any earlier contents, and only the first iRet bytes
                    // of the buffer are written.
                    fs = new FileStream(dataFile.FullName, FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(protocolByte, 0, iRet);
                    fs.Flush();
                }
                catch (Exception ex)
                {
                    // The IO failure reaches the caller, while the finally block still closes the
                    // stream.
                    throw ex;
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            else
                LogHelper.Error(string.Format("ExportUDataError:File={0},Describe={1},ErrorInfo={2}", dataFile.FullName, dataDescribe, global::Utils.MessageManagement.GetInfo("SDKError_Pull", iRet.ToString())));
            return iRet;
        }

        /// <summary>
        /// 根据数据记录的描述生成数据表对象(不含数据)
        /// </summary>
        /// <param name="RowDescription">数据记录的描述</param>
        /// <returns>datatable对象(不含数据)</returns>
        private static DataTable GenerateTableByRowDescribe(string RowDescription)
        {
            DataTable ret = new DataTable();
            // The first comma-separated segment supplies only the table name, the text before its
            // '='. Each later segment gives one string column, named by its text before '='. For
            // example, "user=a,Pin=b,Name=c" yields table "user" with columns Pin and Name.
            string[] colName = RowDescription.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (colName == null || colName.Length == 0)
                return ret;

            string[] cols = colName[0].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (cols != null && cols.Length != 0)
                ret.TableName = cols[0];
            for (int i = 1; i < colName.Length; i++)
            {
                cols = colName[i].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (cols != null && cols.Length != 0)
                    ret.Columns.Add(cols[0], typeof(string));
            }
            return ret;
        }

        /// <summary>
        /// 生成协议格式的数据记录
        /// </summary>
        /// <param name="dtData">要导出的数据表</param>
        /// <returns>协议格式的数据记录</returns>
        private static string GenerateProtocolData(DataTable dtData)
        {
            DataRow vRow;
            DataColumn vCol;
            // Each row becomes one line of column=value pairs, separated by tabs and ended by
            // CRLF. For example, columns Pin and Name with values 1 and Ann give
            // "Pin=1\tName=Ann\r\n". CR and LF are removed from values so no value can break a
            // record across lines.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                vRow = dtData.Rows[i];
                for (int j = 0; j < dtData.Columns.Count; j++)
                {
                    vCol = dtData.Columns[j];
                    sb.AppendFormat("{0}={1}", vCol.ColumnName, vRow[vCol].ToString().Replace("\n","").Replace("\r",""));
                    sb.Append((j + 1 == dtData.Columns.Count) ? "\r\n" : "\t");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Native decoder: takes a tabledesc.u line and the raw file bytes in the buffer, leaves
        /// comma-separated text in that same buffer, and returns a non-negative length or a
        /// negative error code. Strings use the default marshalling because no CharSet is given.
        /// </summary>
        [DllImport("plcommpro.dll", EntryPoint = "BufferToProtocolData")]
        public static extern int BufferToProtocolData(string ProStruct, ref byte Buffer, int Datalen);

        /// <summary>
        /// Native encoder: turns tab/CRLF protocol text for the named table into the device file
        /// format inside Buffer, returning the byte count or a negative error code, which
        /// ExportData logs through the SDKError_Pull message.
        /// </summary>
        [DllImport("plcommpro.dll", EntryPoint = "ProtocolDataToBuffer")]
        public static extern int ProtocolDataToBuffer(ref byte Buffer, string Datas, string ProStruct, string TableName);
    }
}

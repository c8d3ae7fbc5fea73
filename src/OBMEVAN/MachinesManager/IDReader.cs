/*
 * Wraps the native Termb.dll card-reader calls behind one instance that gives access to one caller
 * at a time and keeps the connection as a port number. Open connects and stores the port.
 * ReadIDInfo connects if needed, reads the card, then loads the text record from wz.txt into an
 * IDCardInfo. It also has the native code turn xp.wlt into zp.bmp and returns that bitmap as an
 * Image. Close disconnects and clears the port. Every instance method waits up to one second for a
 * shared lock and returns Busy if it can't get it. The static GetMinZuText turns the two-character
 * codes held in IDCardInfo into names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.MachinesManager.UDisk;

namespace OBMEVAN.MachinesManager
{
    public class IDReader
    {
        /// <summary>
        /// Methods return these values as plain ints, while positive results from the native calls
        /// mean success: a port number, or 1.
        /// </summary>
        public enum IDReaderError
        {
            FailedOrReadCardError   = 0,
            DecodePhotoError        = -1,
            WLTFileExtError         = -2,
            OpenWLTFileError        = -3,
            WLTFileFormatError      = -4,
            UnAuthorizedSoftware    = -5,
            InvalidParameter        = -11,
            Unknown                 = -100,
            Busy                    = -101,
            NotConnected            = -102,
            NoCardDetected          = -103,
            NoReaderDetected        = -104
        }
      
        /// <summary>
        /// Built on the first GetMinZuText call and reused for every later lookup.
        /// </summary>
        static Dictionary<string, string> dicMinZuCode_Text;


        #region Using C#, declaration for unmanaged functions in Dll
        /// <summary>
        /// Each import uses StdCall and returns an int that callers treat as success only when it
        /// is greater than zero.
        /// </summary>
        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int InitCommExt();

        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int CloseComm();

        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int Authenticate();

        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int Read_Content(int Active);

        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int GetSAMID(byte[] samid);

        /// <summary>
        /// After a positive result, ReadIDInfo expects the converted picture at zp.bmp in the
        /// startup folder.
        /// </summary>
        [DllImport("Termb.dll", CallingConvention = CallingConvention.StdCall)]
        protected static extern int GetBmpPhoto(string wltFilePath);
        #endregion

        /// <summary>
        /// Get the name of ethnic,the type of the parameter is a 2 characters string.
        /// </summary>
        /// <param name="MinZuCode">The Int string of the Minzu, 2 characters.</param>
        /// <returns>Text of MinZu, string</returns>
        public static string GetMinZuText(string MinZuCode)
        {
            // A null code returns an empty string rather than reaching the dictionary lookup.
            if (MinZuCode == null)
            {
                return "";
            }

            // Fills 56 entries with the keys "01" through "56". A code with no leading zero, such
            // as "5", is not found.
            if (dicMinZuCode_Text == null)  //first time, pre-filled.
            {
                dicMinZuCode_Text = new Dictionary<string, string>();
                dicMinZuCode_Text.Add("01", "汉");
                dicMinZuCode_Text.Add("02", "蒙古");
                dicMinZuCode_Text.Add("03", "回");
                dicMinZuCode_Text.Add("04", "藏");
                dicMinZuCode_Text.Add("05", "维吾尔");
                dicMinZuCode_Text.Add("06", "苗");
                dicMinZuCode_Text.Add("07", "彝");
                dicMinZuCode_Text.Add("08", "壮");
                dicMinZuCode_Text.Add("09", "布依");
                dicMinZuCode_Text.Add("10", "朝鲜");
                dicMinZuCode_Text.Add("11", "满");
                dicMinZuCode_Text.Add("12", "侗");
                dicMinZuCode_Text.Add("13", "瑶");
                dicMinZuCode_Text.Add("14", "白");
                dicMinZuCode_Text.Add("15", "土家");
                dicMinZuCode_Text.Add("16", "哈尼");
                dicMinZuCode_Text.Add("17", "哈萨克");
                dicMinZuCode_Text.Add("18", "傣");
                dicMinZuCode_Text.Add("19", "黎");
                dicMinZuCode_Text.Add("20", "傈僳");
                dicMinZuCode_Text.Add("21", "佤");
                dicMinZuCode_Text.Add("22", "畲");
                dicMinZuCode_Text.Add("23", "高山");
                dicMinZuCode_Text.Add("24", "拉祜");
                dicMinZuCode_Text.Add("25", "水");
                dicMinZuCode_Text.Add("26", "东乡");
                dicMinZuCode_Text.Add("27", "纳西");
                dicMinZuCode_Text.Add("28", "景颇");
                dicMinZuCode_Text.Add("29", "柯尔克孜");
                dicMinZuCode_Text.Add("30", "土");
                dicMinZuCode_Text.Add("31", "达斡尔");
                dicMinZuCode_Text.Add("32", "仫佬");
                dicMinZuCode_Text.Add("33", "羌");
                dicMinZuCode_Text.Add("34", "布朗");
                dicMinZuCode_Text.Add("35", "撒拉");
                dicMinZuCode_Text.Add("36", "毛南");
                dicMinZuCode_Text.Add("37", "仡佬");
                dicMinZuCode_Text.Add("38", "锡伯");
                dicMinZuCode_Text.Add("39", "阿昌");
                dicMinZuCode_Text.Add("40", "普米");
                dicMinZuCode_Text.Add("41", "塔吉克");
                dicMinZuCode_Text.Add("42", "怒");
                dicMinZuCode_Text.Add("43", "乌孜别克");
                dicMinZuCode_Text.Add("44", "俄罗斯");
                dicMinZuCode_Text.Add("45", "鄂温克");
                dicMinZuCode_Text.Add("46", "德昂");
                dicMinZuCode_Text.Add("47", "保安");
                dicMinZuCode_Text.Add("48", "裕固");
                dicMinZuCode_Text.Add("49", "京");
                dicMinZuCode_Text.Add("50", "塔塔尔");
                dicMinZuCode_Text.Add("51", "独龙");
                dicMinZuCode_Text.Add("52", "鄂伦春");
                dicMinZuCode_Text.Add("53", "赫哲");
                dicMinZuCode_Text.Add("54", "门巴");
                dicMinZuCode_Text.Add("55", "珞巴");
                dicMinZuCode_Text.Add("56", "基诺");
            }

            // A missing key, for example "99", returns a fixed prefix followed by the code, so the
            // caller always gets a non-empty result.
            if (dicMinZuCode_Text.ContainsKey(MinZuCode))
            {
                return dicMinZuCode_Text[MinZuCode];
            }

            return "未知民族代号 " + MinZuCode;
        }


        /// <summary>
        /// 判断是否已经连接
        /// </summary>
        public bool IsConnected
        {
            // PortNumber starts at 0 and Close sets it back to 0, so only a positive port stored
            // by Open or ReadIDInfo counts as connected.
            get { return PortNumber > 0; }
        }
        /// <summary>
        /// One lock guards PortNumber and the native calls across GetSAMId, ReadIDInfo, Open and
        /// Close.
        /// </summary>
        private object objLock = new Object();
        private int PortNumber ;

        /// <summary>
        /// Milliseconds passed to Monitor.TryEnter.
        /// </summary>
        private readonly int LockTimeOut = 1000;

        /// <summary>
        /// 5.获取模块ID号
        /// </summary>
        /// <param name="SAMID"></param>
        /// <returns>(-102)模块尚未联接，(-101)函数忙(-100)执行时异常，正常返回值是1</returns>
        public int GetSAMId(out string SAMID)
        {
            byte[] sam;
            int ret = (int)IDReaderError.NotConnected;
            SAMID = "";

            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (IsConnected)
                    {
                        // The native call fills a 64-byte buffer. On a result of 1 it is read as
                        // ASCII, its null bytes become spaces, and the ends are trimmed.
                        sam = new byte[64];
                        ret = GetSAMID(sam);
                        if (ret == 1)
                        {
                            SAMID = ASCIIEncoding.ASCII.GetString(sam).Replace('\0', ' ').Trim();
                        }
                    }
                    else
                    {
                        ret = (int)IDReaderError.NotConnected;

                    }
                }
                catch (Exception)
                {
                    ret = (int)IDReaderError.Unknown;
                }
                finally
                {
                    Monitor.Exit(objLock);
                }
            }
            else
            {
                // When the lock is not free within LockTimeOut, no native call is made and SAMID
                // stays empty.
                ret = (int)IDReaderError.Busy;
            }
            return ret;
        }

        /// <summary>
        /// 6.读取二代证信息包括相片
        /// </summary>
        /// <param name="ContentId">默认为1，(-102)模块尚未联接，(-101)函数忙,(-100)执行时异常,(-103)非法卡,(-104)未放卡,(-11)参数错误,1是正确返回值,(-1)是写照片步骤发生错误</param>
        /// <param name="info">信息结构体~姓名、性别，民族</param>
        /// <param name="img">照片数据</param>
        /// <returns></returns>
        public int ReadIDInfo(int ContentId, out IDCardInfo info, out Image img)
        {
            int ret = (int)IDReaderError.NotConnected;
            img = null;
            // A default struct has null arrays, so if wz.txt is not read, the caller gets empty
            // strings and "0000-00-00" dates.
            info = new IDCardInfo();
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (!IsConnected)//如果硬件没有打开则先打开硬件
                    {
                        // InitCommExt's result is stored even when it isn't positive; that leaves
                        // IsConnected false and the method returns NoReaderDetected (-104). The
                        // finally block still releases the lock.
                        ret = InitCommExt();
                        PortNumber = ret;
                        if (!IsConnected)
                        {
                            ret = (int)IDReaderError.NoReaderDetected;
                            return ret;
                        }
                    }
                    else
                    {
                        ret = PortNumber;
                    }
                    if (ret > 0)
                    {
                        ret = Authenticate();
                        if (!(ret > 0))
                            ret = (int)IDReaderError.NoCardDetected;
                    }
                    // The method returns this Read_Content result unless an exception reaches the
                    // outer catch. The text and photo steps below only log their failures and
                    // never change ret.
                    ret = Read_Content(ContentId);//先获取位图信息
                    if (ret > 0)
                    {
                        byte[] bytes;
                        FileStream fs;
                        // wz.txt, xp.wlt and zp.bmp are all looked up in the application's startup
                        // folder, with a trailing backslash added when it is missing.
                        string startupPath = Application.StartupPath;
                        if (!startupPath.EndsWith("\\"))
                        {
                            startupPath += "\\";//当前路径
                        }

                        try
                        {
                            //读取文字信息
                            fs = new FileStream(startupPath + "wz.txt", FileMode.Open);
                            // The struct is filled only when the file holds at least 256 bytes; a
                            // shorter file leaves info at its default.
                            if (fs.Length >= Marshal.SizeOf(typeof(IDCardInfo)))
                            {
                                bytes = new byte[Marshal.SizeOf(typeof(IDCardInfo))];
                                fs.Read(bytes, 0, bytes.Length);
                                info = StructureHelper.Bytes2Struct<IDCardInfo>(bytes);
                            }
                            fs.Close();
                        }
                        catch (Exception e)
                        {
                            Log.LogHelper.Error("Exception in IDReader.ReadIDInfo_GetBaseInfo: " + e.Message + "\r\n" + startupPath, e);
                        }

                        try
                        {  //照片转换必须放在读取wz之后
                            int iRet2 = GetBmpPhoto(startupPath + "xp.wlt");//照片转换
                            if (iRet2 > 0)
                            {
                                // The whole bitmap file is read into a byte array sized from the
                                // stream length.
                                fs = new FileStream(startupPath + "zp.bmp", FileMode.Open);//读取照片
                                bytes = new byte[fs.Length];
                                fs.Read(bytes, 0, bytes.Length);
                                fs.Close();
                                // The bytes are copied into memory first so the file handle is
                                // released before decoding. The decoded Image is copied so the
                                // returned Image does not depend on the closed MemoryStream.
                                MemoryStream ms = new MemoryStream(bytes);
                                using (Image tmp = Image.FromStream(ms))
                                {
                                    img = new Bitmap(tmp);
                                }
                                ms.Close();
                            }
                            else
                            {
                                // A non-positive conversion result is logged with its value and
                                // img stays null.
                                Log.LogHelper.Error("Error in IDReader.ReadIDInfo_ConvertPhoto: " + iRet2, null);
                            }
                        }
                        catch (Exception f)
                        {
                            Log.LogHelper.Error("Exception in IDReader.ReadIDInfo_GetPhotoInfo: " + f.Message + "\r\n" + startupPath, f);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only exceptions outside the two inner try blocks reach here, turning the
                    // result into Unknown (-100).
                    ret = (int)IDReaderError.Unknown;
                    Log.LogHelper.Error("Exception in IDReader.ReadIDInfo: " + ex.Message, ex);
                }
                finally
                {
                    Monitor.Exit(objLock);
                }
            }
            else
            {
                ret = (int)IDReaderError.Busy;
            }
            return ret;
        }


        /// <summary>
        /// 1.打开模块
        /// </summary>
        /// <returns>连接端口号，若端口号为负数则错误代码</returns>
        public int Open()
        {
            int open;
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (!IsConnected)//如果硬件没有打开则先打开硬件
                    {
                        // A non-positive InitCommExt result is returned as is and PortNumber is
                        // left unchanged. When already connected, the stored port is returned with
                        // no native call.
                        open = InitCommExt();
                        if (open > 0)
                        {
                            PortNumber = open;
                        }
                    }
                    else
                    {
                        open = PortNumber;
                    }
                }
                catch (Exception)
                {
                    open = (int)IDReaderError.Unknown;
                }
                finally
                {
                    Monitor.Exit(objLock);
                }
            }
            else
            {
                open = (int)IDReaderError.Busy;
            }
            return open;
        }
        /// <summary>
        /// 3.关闭模块
        /// </summary>
        /// <returns>正常返回值是1即关闭成功，忙返回值是-101,未联接返回值是-102,返回值小于0是异常</returns>
        public int Close()
        {
            int ret;
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                // Starts at 1, so closing a reader that isn't connected reports success without
                // calling CloseComm. If CloseComm throws, ret keeps this 1 and PortNumber is
                // unchanged.
                ret = 1;
                try
                {
                    if (IsConnected)
                    {
                        ret = CloseComm();
                        if (ret > 0)
                        {
                            // The port is cleared only on a positive CloseComm result, so a failed
                            // close keeps IsConnected true.
                            PortNumber = 0;
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    Monitor.Exit(objLock);
                }
            }
            else
            {
                ret = (int)IDReaderError.Busy;
            }
            return ret;
        }

        //捕获对象结束的事件
        ~IDReader()
        {
            // The finalizer goes through the same one-second lock wait as any other Close call.
            Close();
        }
    }
}

/*
 * Runs the door-controller services end to end against a local controller. Each test builds a new
 * program folder, starts the program from it, connects its device server to a controller on a port
 * of its own, and then uses the data services, the parameter service and the door commands that
 * the program's service provider hands out. The data tests write rows, read them back, filter,
 * count and delete them; the parameter test sets values and reads them back as name=value text;
 * the door test follows the real-time log. The last test writes and reads the USB-disk files with
 * no controller at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.UDisk;
using Xunit;

namespace OBMEVAN.Tests.Controller
{
    /// <summary>
    /// The door controllers through DevServer, on the plcommpro stand-in; each test its own
    /// controller (127.0.0.1, a port of its own).
    /// </summary>
    [Collection("Start")]
    public class ControllerTests
    {
        /// <summary>
        /// Starts a program from a new temp folder and connects its device server. The returned app
        /// is the service provider that the tests query; the connected server comes back through
        /// the out parameter.
        /// </summary>
        static PluginApplication Start(int port, out IDeviceServer server)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The configuration turns first run off and selects Access data, English and the ZKFP
            // SDK; the connection string is left empty.
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"), "[System]\r\nFirstRun = 0\r\ndata = access\r\nConnectionString = \r\nLanguage = en-US\r\nSDKType = ZKFP\r\n");
            PluginApplication app = Program.Start(dir);
            server = (IDeviceServer)app.GetService(typeof(IDeviceServer));
            Assert.IsType<DevServer>(server);
            // Machine ID 7 is the DevID that later shows up in each real-time entry; InitDevice
            // must accept it and Connect must answer 0.
            Assert.True(server.InitDevice(new Machines { ID = 7, ConnectType = 1, IP = "127.0.0.1", Port = port, CommPassword = "" }));
            Assert.Equal(0, server.Connect());
            return app;
        }

        /// <summary>
        /// Casts whatever the provider returns for T; a service it doesn't provide comes back as
        /// null for a reference type.
        /// </summary>
        static T Get<T>(IServiceProvider app)
        {
            return (T)app.GetService(typeof(T));
        }

        [Fact]
        public void DataServicesWriteReadAndDeleteTheControllerTables()
        {
            IDeviceServer server;
            // Each test uses a port of its own, so no two tests share a controller.
            PluginApplication app = Start(4371, out server);
            int ret = 0;

            IUser users = Get<IUser>(app);
            // Add answers 0 on success for a single user and for a list alike, so three users are
            // counted.
            Assert.Equal(0, users.Add(new ObjUser { Pin = "1", Name = "Ann", CardNo = "100", Group = "1" }));
            Assert.Equal(0, users.Add(new List<ObjUser> { new ObjUser { Pin = "2", Name = "Bob" }, new ObjUser { Pin = "3", Name = "Cy" } }));
            Assert.Equal(3, users.GetAllCount());
            // GetList takes a filter such as "Pin=2" and an empty second argument, and sets ret
            // through the ref parameter.
            Assert.Equal("Bob", users.GetList("Pin=2", "", ref ret).Single().Name);
            Assert.Equal("100", users.GetList(ref ret).First().CardNo);
            // Delete matches on Pin alone: a user carrying only Pin "1" removes Ann and leaves 2
            // and 3 in the order they were added.
            Assert.Equal(0, users.Delete(new ObjUser { Pin = "1" }));
            Assert.Equal(new[] { "2", "3" }, users.GetList(ref ret).Select(u => u.Pin));
            // Delete with no argument empties the user table.
            users.Delete();
            Assert.Equal(0, users.GetAllCount());

            // The two authorisations for Pin 2, on doors 1 and 2, are two rows, and they are
            // counted with the same "Pin=2" filter form.
            Assert.Equal(0, Get<IUserAuthorize>(app).Add(new List<ObjUserAuthorize> { new ObjUserAuthorize { Pin = "2", AuthorizeDoorId = 1, AuthorizeTimezoneId = 1 }, new ObjUserAuthorize { Pin = "2", AuthorizeDoorId = 2, AuthorizeTimezoneId = 1 } }));
            Assert.Equal(2, Get<IUserAuthorize>(app).GetAllCount("Pin=2", ""));
            // The time zone's MonTime1 of 2359 comes back unchanged as a number.
            Get<ITimeZone>(app).Add(new ObjTimeZone { TimezoneId = "2", MonTime1 = 2359 });
            Assert.Equal(2359, Get<ITimeZone>(app).GetList(ref ret).Single().MonTime1);
            // Holiday type and loop go in as enums and come back as the same enum values.
            Get<IHoliday>(app).Add(new ObjHoliday { Holiday = "20240501", HolidayType = HolidayType.Type2, Loop = LoopType.Loop });
            Assert.Equal(HolidayType.Type2, Get<IHoliday>(app).GetList(ref ret).Single().HolidayType);
            Get<IFirstCard>(app).Add(new ObjFirstCard { Pin = "2", DoorID = 1, TimezoneID = 1 });
            Get<IMultimCard>(app).Add(new ObjMultimCard { Index = "1", DoorId = "1", Group1 = "1", Group2 = "2" });
            Get<IInOutFun>(app).Add(new ObjInOutFun { Index = "1", EventType = EventType.OpenIllegally, InAddr = InAddrType.Input1, OutType = OutType.Auxiliary, OutAddr = OutAddrType.Output2, OutTime = 30 });
            Assert.Equal(1, Get<IFirstCard>(app).GetAllCount());
            Assert.Equal("2", Get<IMultimCard>(app).GetList(ref ret).Single().Group2);
            Assert.Equal(OutAddrType.Output2, Get<IInOutFun>(app).GetList(ref ret).Single().OutAddr);

            // The event log: the delete matches the rows as they were added.
            ITransAction log = Get<ITransAction>(app);
            // Two events that differ in door, time and verify mode come back in the order they
            // were added.
            log.Add(new List<ObjTransAction> {
                new ObjTransAction { Pin = "2", Cardno = "0", DoorID = "1", EventType = EventType.ValidAtt, InOutState = "0", Time_second = "100", Verified = VerifiedType.Card },
                new ObjTransAction { Pin = "3", Cardno = "0", DoorID = "2", EventType = EventType.InvalidAtt, InOutState = "1", Time_second = "200", Verified = VerifiedType.FP } });
            List<ObjTransAction> events = log.GetList(ref ret);
            Assert.Equal(new[] { EventType.ValidAtt, EventType.InvalidAtt }, events.Select(e => e.EventType).ToArray());
            // The first event, as it was read back, is handed to Delete, which leaves only the Pin
            // 3 event.
            Assert.Equal(0, log.Delete(events[0]));
            Assert.Equal("3", log.GetList(ref ret).Single().Pin);

            ITemplateV10 fingers = Get<ITemplateV10>(app);
            // FingerID ldms1 is kept as a finger in this table; Delete then needs only Pin and
            // FingerID to remove it, which leaves the table empty.
            fingers.Add(new ObjTemplateV10 { Pin = "2", FingerID = FingerType.ldms1, Valid = ValidType.Normal, Template = "AAEC", Size = 3, UID = 2 });
            Assert.Equal(FingerType.ldms1, fingers.GetList(ref ret).Single().FingerID);
            Assert.Equal(0, fingers.Delete(new ObjTemplateV10 { Pin = "2", FingerID = FingerType.ldms1 }));
            Assert.Equal(0, fingers.GetAllCount());

            // The vein, face and bio tables each take one row for Pin 2; the vein table is
            // filtered on PIN2, its own key column.
            Get<IFVTemplate>(app).Add(new ObjFVTemplate { Pin2 = "2", FingerID = 1, Fv_ID_Index = 0, Fv = "AAEC", Size = 3 });
            Get<IFaceTemp>(app).Add(new ObjFaceTemp { Pin = "2", FaceID = 50, Valid = 1, Face = "AAEC", Size = 3 });
            Get<IBioTemplate>(app).Add(new ObjBioTemplate { Pin = "2", Type = 9, No = 1, Index = 0, Valid = 1, Tmp = "AAEC" });
            Assert.Equal(1, Get<IFVTemplate>(app).GetAllCount("PIN2=2", ""));
            Assert.Equal(50, Get<IFaceTemp>(app).GetList(ref ret).Single().FaceID);
            Assert.Equal("AAEC", Get<IBioTemplate>(app).GetList(ref ret).Single().Tmp);
        }

        [Fact]
        public void DeviceParamDalReadsAndSetsControllerAndDoorParameters()
        {
            IDeviceServer server;
            PluginApplication app = Start(4372, out server);
            IDeviceParam param = Get<IDeviceParam>(app);
            string values;

            // A multi-lock reply of 0 leaves the controller unextended.
            server.SetDeviceParam("~Dm10LockFunOn=0");
            ObjDeviceParam device = new ObjDeviceParam();
            // GetBaseParam fills the object from the controller and answers a non-negative code.
            // With the multi-lock reply at 0, IsExtend and MaxExtLockCount both stay 0, while the
            // IP address, ZKFPVersion "10" and the raw Parameters text, which holds LockCount=4,
            // are filled in.
            Assert.True(param.GetBaseParam(device) >= 0);
            Assert.Equal(new[] { 0, 0 }, new[] { device.IsExtend, device.MaxExtLockCount });
            Assert.Equal("127.0.0.1", device.IPAddress);
            Assert.Equal("10", device.ZKFPVersion);
            Assert.Contains("LockCount=4", device.Parameters);

            // Door two gets drive time 7, detector time 15, force password 911, valid time zone 1
            // and verify type 6; SetDoorParam writes them against the server's DevInfo and answers
            // 0.
            ObjDoorInfo door = new ObjDoorInfo(DoorType.DoorTwo) { DoorDrivertime = 7, DoorDetectortime = 15, DoorForcePassWord = "911", DoorValidTZ = 1, DoorVerifyType = 6 };
            Assert.Equal(0, param.SetDoorParam(door, server.DevInfo));
            ObjDoorInfo read = new ObjDoorInfo(DoorType.DoorTwo);
            // GetDoorInfo reads the same door into a fresh object, so the four compared values
            // prove the round trip.
            param.GetDoorInfo(read);
            Assert.Equal(new object[] { 7, 15, "911", 6 }, new object[] { read.DoorDrivertime, read.DoorDetectortime, read.DoorForcePassWord, read.DoorVerifyType });

            // An extended OPC80 keeps its door settings as DoorParameters rows.
            server.DevInfo.IsExtend = 1;
            // Setting IsExtend and the OPC80 model on the server's own DevInfo switches
            // SetDoorParam to the other storage; GetDoorInfoC2 is the reader that matches it.
            server.DevInfo.device_type = (int)DeviceModels.OPC80;
            Assert.True(param.SetDoorParam(new ObjDoorInfo(DoorType.DoorTwo) { DoorForcePassWord = "9090", DoorDrivertime = 6, DoorDetectortime = 25 }, server.DevInfo) >= 0);
            read = new ObjDoorInfo(DoorType.DoorTwo);
            param.GetDoorInfoC2(read);
            Assert.Equal(new object[] { "9090", 6, 25 }, new object[] { read.DoorForcePassWord, read.DoorDrivertime, read.DoorDetectortime });

            // Each setter writes one controller parameter. GetParamsValues then returns them in
            // the order asked, as comma-joined name=value pairs, with the date given as the
            // controller's number.
            param.SetDateTime(new DateTime(2001, 2, 3, 4, 5, 6));
            param.SetCommunication("", "", "127.0.0.254", "255.255.0.0");
            param.SetAntiPassback(2);
            param.SetInterLock(1);
            param.SetPasswd("1234");
            param.GetParamsValues("DateTime,NetMask,AntiPassback,InterLock,passwd", out values);
            Assert.Equal("DateTime=35006706,NetMask=255.255.0.0,AntiPassback=2,InterLock=1,passwd=1234", values);

            // The DST row is tab-separated key=value text; GetDST splits it into starttime and
            // endtime.
            server.SetDeviceData("DSTSetting", "starttime=3-31-2\tendtime=10-27-3", "");
            ObjDSTime dst = new ObjDSTime();
            param.GetDST(dst);
            Assert.Equal("3-31-2/10-27-3", dst.starttime + "/" + dst.endtime);

            // The Wi-Fi settings go out as a broadcast that only the controller with that MAC takes.
            param.GetParamsValues("MAC", out values);
            // The reply reads "MAC=..." and Substring(4) drops those four characters, so the Wi-Fi
            // settings carry the controller's own MAC and are answered 0.
            Assert.Equal(0, param.SetWifiInfo(new ObjDeviceWifi { MAC = values.Substring(4), WirelessSSID = "door-net", WirelessAddr = "127.0.0.9" }));
            ObjDeviceWifi wifi = new ObjDeviceWifi();
            param.GetWifiInfo(wifi);
            Assert.Equal("door-net 127.0.0.9", wifi.WirelessSSID + " " + wifi.WirelessAddr);
            // A MAC that no controller here has gets a negative answer.
            Assert.True(param.SetWifiInfo(new ObjDeviceWifi { MAC = "02:FF:FF:FF:FF:FF" }) < 0);
        }

        [Fact]
        public void DoorControlShowsInTheRealTimeLog()
        {
            IDeviceServer server;
            Start(4373, out server);
            List<ObjRTLogInfo> raised = new List<ObjRTLogInfo>();
            // Entries raised through RTEvent are kept so they can be compared with what GetRTLogs
            // returns.
            server.RTEvent += (dev, log) => raised.Add(log);
            int err = 0;

            // Opening door one for 5, closing door two and holding door three open each add one
            // real-time entry; the hold-open is logged as RemoteOpen, like the plain open.
            Assert.Equal(0, server.OpenDoor(DoorType.DoorOne, 5));
            Assert.Equal(0, server.CloseDoor(DoorType.DoorTwo));
            Assert.Equal(0, server.NormalOpenDoor(DoorType.DoorThree, true));
            // err comes back as the number of entries, 3; each entry carries DevID 7, and the same
            // entries were raised as events.
            List<ObjRTLogInfo> logs = server.GetRTLogs(ref err);
            Assert.Equal(3, err);
            Assert.Equal(new[] { "1 RemoteOpen", "2 CloseDoor", "3 RemoteOpen" }, logs.Select(l => l.DoorID + " " + l.EType));
            Assert.All(logs, l => Assert.Equal(7, l.DevID));
            Assert.Equal(logs, raised);
            // A second read is empty, because GetRTLogs hands out each entry only once.
            Assert.Empty(server.GetRTLogs(ref err));

            server.Disconnect();
            // After Disconnect a door command answers -999.
            Assert.Equal(-999, server.OpenDoor(DoorType.DoorOne, 5));
        }

        [Fact]
        public void DataServicesKeepTheirRules()
        {
            IDeviceServer server;
            PluginApplication app = Start(4374, out server);
            int ret = 0;

            // A user without a Pin is refused and nothing is sent.
            Get<IUser>(app).Add(new ObjUser { Pin = "1" });
            // A delete without a Pin answers -999, and the one user stays.
            Assert.Equal(-999, Get<IUser>(app).Delete(new ObjUser()));
            Assert.Equal(1, Get<IUser>(app).GetAllCount());

            // A face stored in the fingerprint table (finger number above ldms1) reads back as a face.
            Get<ITemplateV10>(app).Add(new ObjTemplateV10 { Pin = "1", FingerID = (FingerType)19, Valid = ValidType.Normal, Template = "AA==" });
            // Finger number 19 is above ldms1, so the row reads back with Valid FaceData and
            // finger number 3.
            ObjTemplateV10 face = Get<ITemplateV10>(app).GetList(ref ret).Single();
            Assert.Equal(ValidType.FaceData + " 3", face.Valid + " " + (int)face.FingerID);
            // A list delete whose entries all lack a Pin sends nothing, so the table keeps its rows.
            Assert.Equal(-999, Get<ITemplateV10>(app).Delete(new List<ObjTemplateV10> { new ObjTemplateV10() }));
            // The refused list delete leaves the count at 1.
            Assert.Equal(1, Get<ITemplateV10>(app).GetAllCount());

            // A door the controller doesn't have is not written.
            Assert.Equal(-999, Get<IDeviceParam>(app).SetDoorParam(new ObjDoorInfo((DoorType)9) { DoorDrivertime = 3 }, server.DevInfo));
            string values;
            // Names the controller doesn't know, door 9 or a '$' in place of the number, come back
            // with empty values but keep their place in the reply.
            Get<IDeviceParam>(app).GetParamsValues("Door9Drivertime,Door$Drivertime", out values);
            Assert.Equal("Door9Drivertime=,Door$Drivertime=", values);
        }

        /// <summary>
        /// Table descriptions as the controller writes them: one line per table, with its name and
        /// "=0", then each column tagged with a one-letter kind. Both the exporters and the
        /// importers work from these columns.
        /// </summary>
        const string Desc = "user=0,UID=i,CardNo=i,Pin=s,Password=s,Group=i,StartTime=i,EndTime=i,Name=s,Privilege=i,SuperAuthorize=i\r\n"
            + "templatev10=0,UID=i,Pin=s,FingerID=i,Valid=i,Template=s,Size=i,Resverd=s,EndTag=s\r\n"
            + "fvtemplate=0,PIN2=s,FingerID=i,Duress=i,UserCode=s,Fv=s,Size=i,Fv_ID_Index=i\r\n"
            + "ssrface7=0,Size=i,UID=i,FaceID=i,Valid=i,Reserved=i,ActiveTime=i,VfCount=i,Pin=s,Face=s\r\n"
            + "userauthorize=0,Pin=s,AuthorizeTimezoneId=i,AuthorizeDoorId=i\r\n"
            + "timezone=0,TimezoneId=i,SunTime1=i,MonTime1=i\r\n"
            + "holiday=0,Holiday=i,HolidayType=i,Loop=i\r\n"
            + "firstcard=0,Pin=s,DoorID=i,TimezoneID=i\r\n"
            + "multimcard=0,Index=i,DoorId=i,Group1=i,Group2=i,Group3=i,Group4=i,Group5=i\r\n"
            + "inoutfun=0,Index=i,EventType=i,InAddr=i,OutType=i,OutAddr=i,OutTime=i,Reserved=i\r\n";

        [Fact]
        public void UDiskFilesInTheControllerFormatReadBack()
        {
            // The machine carries the descriptions above and FpVersion 10, the same version that
            // ImportFingerPrint is given below.
            Machines machine = new Machines { MachineNumber = 3, sn = "SC1", FpVersion = 10, UDataTableDescription = Desc };
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "3_UData"));
            OBMEVAN.Data.IDAL.UDisk.IUDataManager udisk = new PullUDiskDal();
            // InitializeFiles sets up the files in the folder for this machine before any export.
            Assert.True(udisk.InitializeFiles(dir, machine));

            // Each of the first four exporters answers 1 for its one record; the access-control
            // tables after them are only checked for a non-negative answer.
            Assert.Equal(1, udisk.ExportUserInfo(new List<UserInfo> { new UserInfo { UserId = 5, BadgeNumber = "15", Name = "Ann", CardNo = "777", Privilege = 3, AccStartDate = new DateTime(2024, 1, 2) } }, dir, machine, null));
            Assert.Equal(1, udisk.ExportFingerPrint(new List<Template> { new Template { USERID = 5, Pin = "15", FINGERID = 2, Flag = 3, TEMPLATE4 = new byte[] { 1, 2, 3 } } }, dir, machine));
            Assert.Equal(1, udisk.ExportFingerVein(new List<FingerVein> { new FingerVein { UserID = 5, Pin = "15", FingerID = 1, Template = new byte[] { 4, 5 }, Size = 2 } }, dir, machine));
            Assert.Equal(1, udisk.ExportFaceTemplate(new List<FaceTemp> { new FaceTemp { UserId = 5, Pin = "15", FaceId = 50, Valid = 1, Template = new byte[] { 6 }, Size = 1 } }, dir, machine));
            Assert.True(udisk.ExportAuthorize(new List<ObjUserAuthorize> { new ObjUserAuthorize { Pin = "15", AuthorizeDoorId = 1, AuthorizeTimezoneId = 1 } }, dir, machine) >= 0);
            Assert.True(udisk.ExportTimeZone(new List<AccTimeseg> { new AccTimeseg { id = 1 } }, dir, machine) >= 0);
            // One holiday from 1 to 3 May becomes one row per day, as the read-back shows.
            Assert.True(udisk.ExportHoliday(new List<AccHolidays> { new AccHolidays { start_date = new DateTime(2024, 5, 1), end_date = new DateTime(2024, 5, 3), holiday_type = 1, loop_by_year = 1 } }, dir, machine) >= 0);
            Assert.True(udisk.ExportFirstCard(new List<ObjFirstCard> { new ObjFirstCard { Pin = "15", DoorID = 1, TimezoneID = 1 } }, dir, machine) >= 0);
            Assert.True(udisk.ExportMultiCard(new List<ObjMultimCard> { new ObjMultimCard { Index = "1", DoorId = "1", Group1 = "1" } }, dir, machine) >= 0);
            Assert.True(udisk.ExportInOutFun(new List<ObjInOutFun> { new ObjInOutFun { Index = "1", EventType = EventType.DoorException, InAddr = InAddrType.Input3, OutType = OutType.Auxiliary, OutAddr = OutAddrType.Output2, OutTime = 5 } }, dir, machine) >= 0);

            // GetTableDescDictionary reads the descriptions back from the folder, keyed by table
            // name, and ImportUData reads a .u file into a DataTable by them.
            Dictionary<string, string> desc = RemovableDiskDataManager.GetTableDescDictionary(dir);
            DataTable holidays, linkage;
            RemovableDiskDataManager.ImportUData(Path.Combine(dir.FullName, "holiday.u"), desc["holiday"], out holidays, null);
            RemovableDiskDataManager.ImportUData(Path.Combine(dir.FullName, "inoutfun.u"), desc["inoutfun"], out linkage, null);
            Assert.Equal(new[] { "20240501", "20240502", "20240503" }, holidays.Rows.Cast<DataRow>().Select(r => (string)r["Holiday"]));
            // After Index, the linkage row holds EventType, InAddr, OutType, OutAddr and OutTime
            // as the numbers 6, 3, 1, 2 and 5.
            Assert.Equal("6 3 1 2 5", string.Join(" ", linkage.Rows[0].ItemArray.Skip(1).Take(5)));

            // The folder stands for a removable drive (stubs/UDisk) that holds 3_UData.
            Environment.SetEnvironmentVariable("UDISK_FOLDER", dir.Parent.FullName);
            try
            {
                List<UserInfo> users;
                List<Template> templates;
                List<FingerVein> veins;
                List<FaceTemp> faces;
                // The imports take no folder argument: they look for 3_UData under the folder
                // named by UDISK_FOLDER.
                Assert.Equal(1, udisk.ImportUserInfo(out users));
                Assert.Equal("15 Ann 777 3 2024-01-02", string.Join(" ", users[0].BadgeNumber, users[0].Name, users[0].CardNo, users[0].Privilege, users[0].AccStartDate.Value.ToString("yyyy-MM-dd")));
                // The exported Flag 3 comes back as Valid 3, and the template bytes come back
                // unchanged.
                Assert.Equal(1, udisk.ImportFingerPrint(10, out templates));
                Assert.Equal(new[] { 5, 2, 3, 1, 2, 3 }, new[] { templates[0].USERID, templates[0].FINGERID, templates[0].Valid }.Concat(templates[0].TEMPLATE4.Select(b => (int)b)));
                // After the bio template is written, the import still finds a single template, now
                // with finger 2 and Valid 1 taken from ValidFlag "1".
                Assert.Equal(1, udisk.ExportFingerPrintTemplate(new List<BioTemplate> { new BioTemplate { UserID = 5, BadgeNumber = "15", TemplateNO = 2, ValidFlag = "1", IsDuress = "0", TemplateData = "AQID" } }, dir, machine));
                Assert.Equal(1, udisk.ImportFingerPrint(10, out templates));
                Assert.Equal(new[] { 2, 1 }, new[] { templates[0].FINGERID, templates[0].Valid });
                Assert.Equal(1, udisk.ImportFingerVein(out veins));
                Assert.Equal(new byte[] { 4, 5 }, veins[0].Template);
                Assert.Equal(1, udisk.ImportFaceTemplate(out faces));
                Assert.Equal("15 50 6", faces[0].Pin + " " + faces[0].FaceId + " " + faces[0].Template[0]);
            }
            finally
            {
                // Clearing the variable keeps later tests from reading this folder.
                Environment.SetEnvironmentVariable("UDISK_FOLDER", null);
            }
        }
    }
}

/*
 * Drives standalone terminals through the program's device server. Each test starts the program
 * from a fresh folder with an Access configuration, takes its STDDevServer, initialises it for
 * machine ID 7 on its own loopback port and connects. The tests then push and read users,
 * fingerprints, faces and finger veins, device, door, Wiegand and schedule settings, attendance
 * logs and live events, door commands, and U-disk files. Punches are produced from outside through
 * zkemkeeper.CZKEM.Punch. Integer results follow one convention: 0 for success and a negative
 * number for failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.UDisk;
using Xunit;

namespace OBMEVAN.Tests.Standalone
{
    /// <summary>
    /// Standalone terminals through the started program (SDKType=StandaloneSDK): each test reaches its
    /// own in-memory terminal at 127.0.0.1 on a port of its own.
    /// </summary>
    [Collection("Start")]
    public class StandaloneTests
    {
        /// <summary>
        /// Writes the config that selects the standalone SDK with Access storage and FirstRun = 0,
        /// starts the program on it, and returns a connected device server. The machine ID 7 set
        /// here is the DevID later seen on live events.
        /// </summary>
        static STDDevServer Start(int port)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "appconfig.ini"),
                "[System]\r\nFirstRun = 0\r\ndata = access\r\nConnectionString = \r\nLanguage = en-US\r\nSDKType = StandaloneSDK\r\n");
            STDDevServer server = (STDDevServer)Program.Start(dir).GetService(typeof(IDeviceServer));
            Assert.True(server.InitDevice(new Machines() { ID = 7, IP = "127.0.0.1", Port = port, MachineNumber = 1, FpVersion = 10 }));
            Assert.Equal(0, server.Connect());
            return server;
        }

        /// <summary>
        /// Two terminal users: Ann with a card and password, and user 2 with a blank name, card 0
        /// and privilege 14.
        /// </summary>
        static List<UserInfo> Users()
        {
            return new List<UserInfo>()
            {
                new UserInfo() { UserId = 1, BadgeNumber = "1", Name = "Ann", CardNo = "123", PassWord = "11" },
                new UserInfo() { UserId = 2, BadgeNumber = "2", Name = " ", CardNo = "0", Privilege = 14 }
            };
        }

        /// <summary>
        /// A 300-byte face photo of user 1 filled with a single byte, so that photos can be told
        /// apart by their fill.
        /// </summary>
        static FaceTemp Photo(int faceId, byte fill)
        {
            return new FaceTemp() { UserId = 1, Pin = "1", FaceId = faceId, Valid = 1, Size = 300, Template = Enumerable.Repeat(fill, 300).ToArray() };
        }

        [Fact]
        public void TerminalUsersFingerprintsFacesAndVeins()
        {
            STDDevServer server = Start(4401);
            List<UserInfo> users;
            Assert.Equal(0, server.STD_SetUserInfo(Users(), null));
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            Assert.Equal(new[] { "1", "2" }, users.Select(u => u.BadgeNumber));
            // The blank name comes back as the badge number, and card 0 comes back as empty.
            Assert.Equal(new[] { "Ann", "2" }, users.Select(u => u.Name));
            Assert.Equal(new[] { "123", "" }, users.Select(u => u.CardNo));

            byte[] finger = { 1, 2, 3, 4, 5 };
            Template template;
            Assert.Equal(0, server.STD_SetUserFPTemplate(new List<Template>() { new Template() { Pin = "1", FINGERID = 3, Flag = 3, TEMPLATE4 = finger } }));
            Assert.Equal(0, server.STD_GetUserFpTemplate(1, 3, out template));
            Assert.Equal(finger, template.TEMPLATE4);
            Assert.Equal(3, template.Flag);
            // Pin 9 is not a terminal user, so storing its template fails.
            Assert.True(server.STD_SetUserFPTemplate(new List<Template>() { new Template() { Pin = "9", FINGERID = 1, TEMPLATE4 = finger } }) < 0);
            Assert.Equal(0, server.STD_DeleteUserFPTemplate(new List<Template>() { template }));
            // After deletion the same finger lookup fails.
            Assert.True(server.STD_GetUserFpTemplate(1, 3, out template) < 0);

            // Two photos of user 1 and a template of user 2: the photos go as one merged face (FaceId 50).
            List<BioTemplate> faces;
            Assert.Equal(0, server.STD_SetUserFaceTemplate(new List<FaceTemp>() { Photo(1, 7), Photo(0, 6),
                new FaceTemp() { UserId = 2, Pin = "2", FaceId = 50, Size = 3, Template = new byte[] { 9, 9, 9 } } }));
            Assert.Equal(0, server.STD_GetAllUserFaceBioTemplate(out faces, BioTemplateType.Fvface));
            // User 1's two photos come back as a single entry with template number 50.
            BioTemplate merged = faces.Single(f => f.BadgeNumber == "1");
            Assert.Equal(50, merged.TemplateNO);
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> parts = FaceDataConverter.SplitDBFace2StdUFace(
                new FaceTemp() { UserId = 1, FaceId = 50, Template = Convert.FromBase64String(merged.TemplateData) });
            // Splitting the merged data gives the photos back in the order sent, face 1 then face
            // 0, with face 1's bytes intact.
            Assert.Equal(new[] { 1, 0 }, parts.Select(p => (int)p.FaceID));
            Assert.Equal(Photo(1, 7).Template, parts[0].Face);

            List<FingerVein> failed, veins;
            byte[] vein = { 4, 4, 2 };
            // Finger vein calls report success as true, with failed entries in the out list.
            Assert.True(server.STD_SetFingerVein(new List<FingerVein>() { new FingerVein() { Pin = "2", FingerID = 6, Fv_ID_Index = 1, Template = vein, Size = 3 } }, out failed));
            Assert.True(server.STD_GetAllUserFingerVein(out veins));
            Assert.Equal(vein, veins.Single().Template);
            Assert.Equal(new[] { "2", "6", "1" }, new[] { veins[0].Pin, veins[0].FingerID.ToString(), veins[0].Fv_ID_Index.ToString() });
            // Only user 2's single vein is on the terminal.
            Assert.Equal(1, server.GetFingerVeinCount());

            // Deleting user 2 takes its face and vein with it; clearing leaves no user.
            Assert.Equal(0, server.STD_DeleteUserInfo(users.Where(u => u.BadgeNumber == "2").ToList()));
            // User 2's vein goes with the user, so the count drops to 0.
            Assert.Equal(0, server.GetFingerVeinCount());
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            Assert.Equal("1", users.Single().BadgeNumber);
            // ClearUser removes the remaining user, leaving an empty list.
            Assert.Equal(0, server.STD_ClearUser());
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            Assert.Empty(users);
        }

        [Fact]
        public void TerminalSettings()
        {
            STDDevServer server = Start(4402);
            // The live model: what is read from the terminal decides how it is written back.
            Machines model = server.DevInfo;
            server.STD_GetDeviceParam(model);
            Assert.True(model.IsTFTMachine);
            Assert.Equal(10, model.FpVersion);
            // The expected serial carries the terminal's port: 4402 gives STD0004402.
            Assert.Equal("STD0004402", model.sn);
            model.VOLUME = 70;
            model.FreeTime = 12;
            model.Only1_1Mode = 1;
            // The edited live model is written back as a whole.
            Assert.Equal(0, server.STD_SetDeviceParam(model));

            Assert.Equal(0, server.STD_SetIpAddress("127.0.0.2"));
            Assert.Equal(0, server.STD_SetSubnetMask("255.255.0.0"));
            Assert.Equal(0, server.STD_SetGateWay("127.0.0.254"));
            // A malformed address is refused with a negative result.
            Assert.True(server.STD_SetIpAddress("no address") < 0);
            Machines read = new Machines();
            server.STD_GetDeviceParam(read);
            // A fresh model is read so the checks see the terminal's stored values rather than the
            // edited model.
            Assert.Equal(new object[] { 70, 12, 1, "127.0.0.2", "255.255.0.0", "127.0.0.254" },
                new object[] { read.VOLUME, read.FreeTime, read.Only1_1Mode, read.ipaddress, read.subnet_mask, read.gateway });

            AccDoor door = new AccDoor() { door_sensor_status = 0, sensor_delay = 15, lock_delay = 5, readerIOState = 3, ERRTimes = 4, SRBOn = 20 };
            AccDoor doorRead = new AccDoor();
            // Door 1 parameters are set, and the read-back fills a separate object to show they
            // were stored.
            Assert.Equal(0, server.STD_SetDoorParam(door, 1));
            server.STD_GetDoorParam(doorRead);
            Assert.Equal(new[] { 0, 15, 5, 3, 4, 20 }, new[] { doorRead.door_sensor_status, doorRead.sensor_delay, doorRead.lock_delay,
                doorRead.readerIOState, doorRead.ERRTimes, doorRead.SRBOn });

            STD_WiegandFmt wiegand = new STD_WiegandFmt() { OutWiegandFmt = "26", OutFailureId = 1, OutAreaCode = 2, OutPulseWidth = 100,
                OutPulseInterval = 1000, OutContent = 1, InWiegandFmt = "34", InBitCount = 34, InPulseWidth = 50, InPulseInterval = 900, InContent = 2 };
            STD_WiegandFmt wiegandRead;
            Assert.Equal(0, server.STD_SetWiegandFmt(wiegand));
            Assert.Equal(0, server.STD_GetWiegandFmt(out wiegandRead));
            // Every outgoing and incoming Wiegand field comes back unchanged.
            Assert.Equal(new object[] { "26", 1, 2, 100, 1000, 1, "34", 34, 50, 900, 2 }, new object[] { wiegandRead.OutWiegandFmt,
                wiegandRead.OutFailureId, wiegandRead.OutAreaCode, wiegandRead.OutPulseWidth, wiegandRead.OutPulseInterval, wiegandRead.OutContent,
                wiegandRead.InWiegandFmt, wiegandRead.InBitCount, wiegandRead.InPulseWidth, wiegandRead.InPulseInterval, wiegandRead.InContent });

            // A group may use only time zones the terminal has; an unlock combination only its groups.
            DateTime day = new DateTime(2020, 1, 1);
            AccTimeseg zone = new AccTimeseg() { id = 1, TimeZone1Id = 2, monday_start1 = day.AddHours(8), monday_end1 = day.AddHours(17) };
            List<OBMEVAN.Data.Model.StdSDK.Group> groups = new List<OBMEVAN.Data.Model.StdSDK.Group>()
                { new OBMEVAN.Data.Model.StdSDK.Group() { GroupNo = 2, TimeZoneId1 = 2 } };
            List<ObjMultimCard> unlock = new List<ObjMultimCard>() { new ObjMultimCard() { Index = "1", Group1 = "2" } };
            // Time zone 2 does not exist yet, so setting the group fails. Unlock then fails for
            // lack of group 2, and both succeed once the zone and then the group are set, in that
            // order.
            Assert.True(server.STD_SetGroup(groups) < 0);
            Assert.Equal(0, server.STD_SetTimeZone(new List<AccTimeseg>() { zone }));
            Assert.True(server.STD_SetUnlockGroup(unlock) < 0);
            Assert.Equal(0, server.STD_SetGroup(groups));
            Assert.Equal(0, server.STD_SetUnlockGroup(unlock));
            // A three-day holiday from 1 January uses time zone 2, which now exists.
            Assert.Equal(0, server.STD_SetHoliday(new List<AccHolidays>() { new AccHolidays() { HolidayNo = 1, HolidayTZ = 2, start_date = day, end_date = day.AddDays(2) } }));

            // The clock stamps the terminal's punches.
            List<ObjTransAction> log;
            Assert.Equal(0, server.STD_SetUserInfo(Users(), null));
            Assert.Equal(0, server.STD_SetDeviceTime(new DateTime(2020, 1, 2, 3, 4, 5)));
            // The punch for user 1 is stamped by the terminal clock just set.
            zkemkeeper.CZKEM.Punch("127.0.0.1", 4402, "1", 0, 0);
            Assert.Equal(0, server.STD_GetAllTransaction(out log));
            // Only the date, hour and minute are checked, since seconds may pass between setting
            // the clock and punching.
            Assert.StartsWith("2020-01-02 03:04", log.Single().Time_second);

            // A new communication password holds from the next connection on.
            Assert.Equal(0, server.STD_SetDeviceCommPwd(1234));
            server.Disconnect();
            // With no password yet set on the model, reconnecting fails.
            Assert.True(server.Connect() < 0);
            server.DevInfo.CommPassword = "1234";
            Assert.Equal(0, server.Connect());
        }

        [Fact]
        public void AttendanceLogAndLiveMonitoring()
        {
            STDDevServer server = Start(4403);
            List<ObjTransAction> log;
            Assert.Equal(0, server.STD_SetUserInfo(Users(), null));
            // Punch returns true when the terminal accepts the pin.
            Assert.True(zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "1", 0, 1));
            Assert.True(zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "2", 1, 7));
            // Pin 5 is not a terminal user, so its punch is refused.
            Assert.False(zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "5", 0, 0));
            Assert.Equal(0, server.STD_GetAllTransaction(out log));
            Assert.Equal(new[] { "1", "2" }, log.Select(t => t.Pin));
            Assert.Equal(new[] { VerifiedType.FP, VerifiedType.Card }, log.Select(t => t.Verified).ToArray());
            Assert.Equal(new[] { "17", "114" }, log.Select(t => t.InOutState));
            Assert.Equal(EventType.Door_force_unlock, log[1].EventType);
            Assert.Equal(0, server.STD_ClearGLog());
            Assert.Equal(0, server.STD_GetAllTransaction(out log));
            // ClearGLog leaves an empty log.
            Assert.Empty(log);

            List<ObjRTLogInfo> events = new List<ObjRTLogInfo>();
            int error = 0;
            server.RTEvent += (device, e) => events.Add(e);
            // This punch comes before monitoring starts, so it never appears as an event, which
            // the Single check below depends on.
            zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "1", 0, 0);
            Assert.Equal(0, server.STD_StartMonitor());
            zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "1", 15, 1);
            server.GetRTLogs(ref error);
            ObjRTLogInfo att = events.Single();
            // InOutStatus is expected as (1 << 4) | 11, that is 16 + 11 = 27.
            Assert.Equal(new[] { "1", "15", ((1 << 4) | 11).ToString() }, new[] { att.Pin, att.VerifyType, att.InOutStatus });
            Assert.Equal(EventType.ValidAtt, att.EType);
            // DevID is the machine ID 7 given to InitDevice.
            Assert.Equal(7, att.DevID);

            Assert.Equal(0, server.STD_StopMonitor());
            // Stopping the monitor raises a DeviceUnlink event and drops the connection.
            Assert.Equal(EventType.DeviceUnlink, events.Last().EType);
            Assert.False(server.IsConnected);
            zkemkeeper.CZKEM.Punch("127.0.0.1", 4403, "1", 0, 0);
            // Connect succeeds again after StopMonitor dropped the link.
            Assert.Equal(0, server.Connect());
            server.GetRTLogs(ref error);
            // The punch made while disconnected produces no event after reconnecting, so the count
            // stays at the attendance event plus the unlink.
            Assert.Equal(2, events.Count);
        }

        [Fact]
        public void DoorControl()
        {
            STDDevServer server = Start(4404);
            int state;
            Assert.Equal(0, server.OpenDoor(DoorType.Lock1, 30));
            server.STD_GetDoorState(out state);
            // The state is 1 while the door is held open and 0 after closing.
            Assert.Equal(1, state);
            Assert.Equal(0, server.CloseDoor(DoorType.Lock1));
            server.STD_GetDoorState(out state);
            Assert.Equal(0, state);
            Assert.Equal(0, server.NormalOpenDoor(DoorType.Lock1, true));
            server.STD_GetDoorState(out state);
            Assert.Equal(1, state);
            Assert.Equal(0, server.CloseDoor(DoorType.Lock1));

            // Rebooting disconnects, and the door state read then fails until Connect is called
            // again.
            Assert.Equal(0, server.RebootDevice());
            Assert.False(server.IsConnected);
            Assert.True(server.STD_GetDoorState(out state) < 0);
            Assert.Equal(0, server.Connect());
            // After reconnecting, the state read succeeds.
            Assert.Equal(0, server.STD_GetDoorState(out state));
        }

        [Fact]
        public void UDiskFilesOfTheTerminalExportAndImportBack()
        {
            STDDevServer server = Start(4405);
            server.STD_GetDeviceParam(server.DevInfo);
            // tft is the live model read from the terminal, and bw is a plain model with FpVersion
            // 9, so each export and import runs once per format.
            Machines tft = server.DevInfo, bw = new Machines() { FpVersion = 9 };
            Assert.True(tft.IsTFTMachine && tft.FpVersion == 10);
            List<UserInfo> users = new List<UserInfo>()
            {
                new UserInfo() { UserId = 1, BadgeNumber = "1001", Name = "Ann", PassWord = "12", CardNo = "123", Privilege = 14 },
                new UserInfo() { UserId = 2, BadgeNumber = "1002", Name = "Bo" }
            };
            Assert.Equal(0, server.STD_SetUserInfo(users, null));
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            // The users read back get ids 1 and 2 again, which the import check expects as the
            // last field of each line.
            users[0].UserId = 1;
            users[1].UserId = 2;

            string disk = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DirectoryInfo dir = Directory.CreateDirectory(disk);
            // UDISK_FOLDER points the U-disk files at the temporary folder. It is cleared in
            // finally so that a failed assertion does not leave it set for other tests.
            Environment.SetEnvironmentVariable("UDISK_FOLDER", disk);
            try
            {
                StdUDiskDal dal = new StdUDiskDal();
                List<UserInfo> read;
                foreach (Machines machine in new[] { tft, bw })
                {
                    Assert.Equal(2, dal.ExportUserInfo(users, dir, machine, null));
                    Assert.Equal(2, dal.ImportUserInfo(out read, 9, machine.IsTFTMachine));
                    // Each line joins badge, name, password, card and user id, and Bo has no
                    // password or card, which gives empty fields.
                    Assert.Equal(new[] { "1001|Ann|12|123|1", "1002|Bo|||2" }, read.Select(u => string.Join("|", u.BadgeNumber, u.Name, u.PassWord, u.CardNo, u.UserId)));
                    // Privilege 14 survives only in the TFT format, and the other format brings it
                    // back as 3.
                    Assert.Equal(machine.IsTFTMachine ? 14 : 3, read[0].Privilege);
                }

                byte[] finger = { 8, 1, 2, 3, 4, 5, 6, 7 };
                List<Template> templates;
                foreach (Machines machine in new[] { tft, bw })
                {
                    Template template = new Template() { USERID = 2, FINGERID = 4, Flag = 3, TEMPLATE3 = finger, TEMPLATE4 = finger };
                    Assert.Equal(1, dal.ExportFingerPrint(new List<Template>() { template }, dir, machine));
                    Assert.Equal(1, dal.ImportFingerPrint(machine.FpVersion, out templates));
                    Assert.Equal(new[] { 2, 4, 3 }, new[] { templates[0].USERID, templates[0].FINGERID, (int)templates[0].Flag });
                    // FpVersion 10 keeps the template in TEMPLATE4, and version 9 keeps it in
                    // TEMPLATE3.
                    Assert.Equal(finger, machine.FpVersion == 10 ? templates[0].TEMPLATE4 : templates[0].TEMPLATE3);
                    dal.ExportFingerPrintTemplate(new List<BioTemplate>() { new BioTemplate() { UserID = 2, TemplateNO = 4, ValidFlag = "1", IsDuress = "0", TemplateData = Convert.ToBase64String(finger) } }, dir, machine);
                    // Exporting the bio-template form rewrites the file, and its ValidFlag 1 comes
                    // back as Flag 1 instead of 3.
                    Assert.Equal(1, dal.ImportFingerPrint(machine.FpVersion, out templates));
                    Assert.Equal(1, (int)templates[0].Flag);
                }

                List<FingerVein> veins;
                byte[] vein = { 5, 0, 5 };
                // Finger veins are exported only with the TFT model here.
                dal.ExportFingerVein(new List<FingerVein>() { new FingerVein() { Pin = "1002", FingerID = 3, Fv_ID_Index = 1, Template = vein, Size = 3 } }, dir, tft);
                Assert.Equal(1, dal.ImportFingerVein(out veins));
                Assert.Equal(new object[] { "1002", 3, 1, 3 }, new object[] { veins[0].Pin, veins[0].FingerID, veins[0].Fv_ID_Index, veins[0].Size });
                Assert.Equal(vein, veins[0].Template);

                List<BioTemplate> bio;
                dal.ExportBioTemplateData(new List<BioTemplate>() { new BioTemplate() { UserID = 1, BadgeNumber = "1001", TemplateNO = 1, ValidFlag = "1",
                    IsDuress = "0", Version = "12", DataFormat = 0, TemplateData = "QUI=" } }, BioTemplateType.Fvfp, dir, tft);
                Assert.Equal(1, dal.ImportBioTemplate(BioTemplateType.Fvfp, out bio));
                // Version 12 is expected back as 12.0, with BioType 1 and the template text
                // unchanged.
                Assert.Equal(new object[] { "1001", 1, 1, "12.0", "QUI=" }, new object[] { bio[0].BadgeNumber, bio[0].TemplateNO, bio[0].BioType, bio[0].Version, bio[0].TemplateData });

                // A merged face goes to the U-disk as its photos and comes back as them.
                List<FaceTemp> faces;
                Assert.Equal(1, dal.ExportFaceTemplate(new List<FaceTemp>() { FaceDataConverter.MergeDBFace(new List<FaceTemp>() { Photo(0, 6), Photo(1, 7) }) }, dir, tft));
                // One exported merged face gives two imported photos, face 0 and face 1, of 300
                // bytes each.
                Assert.Equal(2, dal.ImportFaceTemplate(out faces));
                Assert.Equal(new[] { "1|0|300", "1|1|300" }, faces.Select(f => string.Join("|", f.UserId, f.FaceId, f.Size)));
                Assert.Equal(Photo(1, 7).Template, faces[1].Template);
            }
            finally
            {
                Environment.SetEnvironmentVariable("UDISK_FOLDER", null);
            }

            List<ObjTransAction> log;
            string attlog = Path.Combine(disk, "1_attlog.dat");
            // The file has three lines with mixed line endings, and the third has a bad time, so
            // two punches are imported.
            File.WriteAllText(attlog, "1001\t2020-01-02 08:00:00\t1\t1\t0\t0\r\n1002\t2020-01-02 18:00:00\t1\t7\t1\t0\n1003\tbroken\r\n");
            Assert.Equal(2, new StdUDiskDal().ImportTransaction(attlog, out log, tft));
            Assert.Equal(new[] { "1001|2020-01-02 08:00:00|17|FP", "1002|2020-01-02 18:00:00|114|Card" },
                log.Select(t => string.Join("|", t.Pin, t.Time_second, t.InOutState, t.Verified)));
        }

        [Fact]
        public void NothingReachesTheTerminalBeforeInitDevice()
        {
            // A server made directly, without InitDevice: each call returns -999, a null machine
            // is refused and DevInfo stays null.
            STDDevServer server = new STDDevServer();
            List<UserInfo> users;
            Assert.Equal(-999, server.Connect());
            Assert.Equal(-999, server.STD_GetAllUserInfo(out users));
            Assert.False(server.InitDevice(null));
            Assert.Null(server.DevInfo);
        }
    }
}

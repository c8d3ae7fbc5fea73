/*
 * Fills the log tables of a fresh Access database and reads them back: monitor events with paging
 * and counts, alarm, action and system logs, check-in/out punches and backup records. All times
 * are offsets from one fixed moment t0, so ordering, paging and date-based deletion can be traced
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Access
{
    [Collection("Start")]
    public class LogTests
    {
        [Fact]
        public void MonitorAlarmActionSystemCheckInOutAndBackupLogs()
        {
            PluginApplication app = AccessStart.Start();
            IAccMonitorLog monitor = app.Get<IAccMonitorLog>();
            DateTime t0 = new DateTime(2025, 3, 1, 8, 0, 0);
            List<AccMonitorLog> events = new List<AccMonitorLog>();
            for (int i = 0; i < 5; i++)
                events.Add(new AccMonitorLog { time = t0.AddMinutes(i), pin = "7", device_id = 1, event_type = 0, description = "open " + i });
            Assert.Equal(5, monitor.Add(events));
            // This sixth row, one hour after t0 and with pin 8, is the newest and comes first in
            // the paged list.
            Assert.Equal(1, monitor.Add(new AccMonitorLog { time = t0.AddHours(1), pin = "8", card_no = "55" }));
            DataTable page = monitor.GetList_ByPage(2, 2, "").Tables[0];
            // Newest first, the order is the pin-8 row, open 4, open 3, open 2, open 1, open 0;
            // page 2 of size 2 is therefore open 3 then open 2.
            Assert.Equal(new object[] { "open 3", "open 2" }, new[] { page.Rows[0]["description"], page.Rows[1]["description"] });
            // The pin-8 row is excluded, so the count is the five open events.
            Assert.Equal(5, monitor.GetRecordCount("pin='7'"));
            monitor.InitTableTmp();

            IAlarmLog alarms = app.Get<IAlarmLog>();
            Assert.Equal(1, alarms.Add(new AlarmLog { Operator = "admin", EnrollNumber = "7", LogTime = t0, AlarmType = 2 }));
            Assert.Equal(2, alarms.GetModel(alarms.GetMaxId() - 1).AlarmType);
            IActionLog actions = app.Get<IActionLog>();
            Assert.Equal(1, actions.Add(new ActionLog { action_time = t0, user_id = 1, object_repr = "door" }));
            Assert.Equal(1, actions.Add(new ActionLog { action_time = t0.AddDays(40), user_id = 1, object_repr = "user" }));
            // The Access date literal 2025-03-20 falls between t0 (1 March) and t0 plus 40 days
            // (10 April), so only the door entry is deleted and the user entry becomes the first
            // row.
            Assert.Equal(1, actions.DeleteDateTime("action_time<#2025-03-20#"));
            Assert.Equal("user", actions.DataConvert(actions.GetList("").Tables[0].Rows[0]).object_repr);
            ISystemLog system = app.Get<ISystemLog>();
            Assert.Equal(1, system.Add(new SystemLog { Operator = "admin", LogTime = t0, LogTag = 3, LogDescr = "login" }));
            Assert.Equal((short)3, system.DataConvert(system.GetList("LogDescr='login'").Tables[0].Rows[0]).LogTag);

            ICheckInOut punches = app.Get<ICheckInOut>();
            List<CheckInOut> added;
            punches.Add(new List<CheckInOut> { new CheckInOut { USERID = 7, CHECKTIME = t0, CHECKTYPE = "I", sn = "A1" }, new CheckInOut { USERID = 7, CHECKTIME = t0.AddHours(9), CHECKTYPE = "O", sn = "A1" } }, out added);
            Assert.Equal(2, punches.GetList("USERID=7").Tables[0].Rows.Count);
            // GetModel is given the user id 7 and is expected to return the punch at t0, not the
            // one nine hours later.
            Assert.Equal(t0, punches.GetModel(7).CHECKTIME);
            // An update changes the one punch at its user and time.
            Assert.True(punches.Update(new CheckInOut { USERID = 7, CHECKTIME = t0.AddHours(9), CHECKTYPE = "O", sn = "B2" }));
            // Only the nine-hour punch changed from A1 to B2, so exactly one row matches.
            Assert.Equal(1, punches.GetList("sn='B2'").Tables[0].Rows.Count);

            IDbBackUpLog backups = app.Get<IDbBackUpLog>();
            Assert.Equal(1, backups.Add(new DbBackUpLog { user_id = 1, starttime = t0, imflag = true, successflag = "1" }));
            // GetMaxId() - 1 again locates the only row added, here the single backup record.
            Assert.True(backups.GetModel(backups.GetMaxId() - 1).imflag);
        }
    }
}

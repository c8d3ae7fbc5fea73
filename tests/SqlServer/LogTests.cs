/*
 * Checks the SQL Server log tables: access-monitor entries with paging, counts and deletes, its
 * temporary copy, then alarm, action, system, punch and backup logs. Each log table is reset with
 * InitTable before rows are added, and results are read back through GetList, GetModel or
 * DataConvert. One user, badge 901 in department 7, is added first so that paged monitor rows can
 * show a department for that pin and none for the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.SqlDbDAL;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class LogTests
    {
        [Fact]
        public void MonitorAlarmActionSystemPunchAndBackupLogs()
        {
            PluginApplication app = SqlServerStart.Start();
            IAccMonitorLog monitor = app.Get<IAccMonitorLog>();
            monitor.InitTable();
            app.Get<IUserInfo>().Add(new UserInfo { BadgeNumber = "901", Name = "Log", DefaultDeptId = 7 });

            DateTime start = new DateTime(2025, 3, 1, 8, 0, 0);
            List<AccMonitorLog> logs = new List<AccMonitorLog>();
            // Door0 to Door2 carry pin 901, and Door3 and Door4 carry pin 902, one minute apart.
            for (int i = 0; i < 5; i++)
                logs.Add(new AccMonitorLog { time = start.AddMinutes(i), pin = i < 3 ? "901" : "902", event_point_name = "Door" + i });
            Assert.Equal(5, monitor.Add(logs));
            Assert.Equal(1, monitor.Add(new AccMonitorLog { time = start.AddHours(1), pin = "903", description = "late" }));
            // Newest first, a page of two: rows 3 and 4 in time order (ROW_NUMBER), with the user's department.
            DataTable page = monitor.GetList_ByPage(2, 2, "").Tables[0];
            // Six rows newest first are late, Door4, Door3, Door2, Door1 and Door0, so the second
            // page of two is Door3 then Door2.
            Assert.Equal(new object[] { "Door3", "Door2" }, page.Rows.Cast<DataRow>().Select(r => r["event_point_name"]).ToArray());
            // Door3 belongs to pin 902, which has no user, so its department is DBNull, while
            // Door2's pin 901 gives department 7.
            Assert.Equal(new object[] { DBNull.Value, 7 }, page.Rows.Cast<DataRow>().Select(r => r["deptID"]).ToArray());
            Assert.Equal(3, monitor.GetRecordCount("pin='901'"));
            // Delete returns the number of rows removed, here the two 902 entries.
            Assert.Equal(2, monitor.Delete("pin='902'"));
            Assert.Equal("late", monitor.DataConvert(monitor.GetList("pin='903'").Tables[0].Rows[0]).description);

            // The temporary copy: made empty from acc_monitor_log the first time, emptied after.
            monitor.InitTableTmp();
            Assert.Equal(0, DbHelperSQL.Query("select * from acc_monitor_logTmp").Tables[0].Rows.Count);
            DbHelperSQL.ExecuteSql("insert into acc_monitor_logTmp select * from acc_monitor_log");
            monitor.InitTableTmp();
            Assert.Equal(0, DbHelperSQL.Query("select * from acc_monitor_logTmp").Tables[0].Rows.Count);

            IAlarmLog alarms = app.Get<IAlarmLog>();
            alarms.InitTable();
            Assert.Equal(1, alarms.Add(new AlarmLog { Operator = "admin", EnrollNumber = "901", LogTime = start, AlarmType = 2 }));
            // GetMaxId is one past the newest id here, so subtracting one reaches the alarm just
            // added.
            Assert.Equal(2, alarms.GetModel(alarms.GetMaxId() - 1).AlarmType);
            IActionLog actions = app.Get<IActionLog>();
            actions.InitTable();
            Assert.Equal(1, actions.Add(new ActionLog { action_time = start, user_id = 1, object_id = 5, change_message = "old" }));
            Assert.Equal(1, actions.Add(new ActionLog { action_time = start.AddDays(10), user_id = 1, change_message = "new" }));
            // Only the first action, on 1 March, is before 5 March, and the one ten days later
            // stays.
            Assert.Equal(1, actions.DeleteDateTime("action_time < '2025-03-05'"));
            Assert.Equal("new", actions.DataConvert(actions.GetList("").Tables[0].Rows[0]).change_message);
            ISystemLog system = app.Get<ISystemLog>();
            system.InitTable();
            Assert.Equal(1, system.Add(new SystemLog { Operator = "admin", LogTime = start, LogDescr = "start", LogTag = 4 }));
            SystemLog started = system.DataConvert(system.GetList("LogDescr='start'").Tables[0].Rows[0]);
            // Both sides format the DateTime the same way, so the check compares stored time and
            // tag without a fixed format.
            Assert.Equal(start + " 4", started.LogTime + " " + started.LogTag);

            ICheckInOut punches = app.Get<ICheckInOut>();
            punches.InitTable();
            List<CheckInOut> added;
            punches.Add(new List<CheckInOut> { new CheckInOut { USERID = 3, CHECKTIME = start, CHECKTYPE = "I" }, new CheckInOut { USERID = 4, CHECKTIME = start, CHECKTYPE = "O" } }, out added);
            Assert.Equal(2, added.Count);
            // GetModel is keyed by the user id here, and user 4 is the O punch.
            Assert.Equal("O", punches.GetModel(4).CHECKTYPE);
            Assert.Equal(start, punches.GetModel(3).CHECKTIME);
            // An update changes the one punch at its user and time.
            punches.Add(new List<CheckInOut> { new CheckInOut { USERID = 3, CHECKTIME = start.AddHours(9), CHECKTYPE = "I" } }, out added);
            Assert.True(punches.Update(new CheckInOut { USERID = 3, CHECKTIME = start.AddHours(9), CHECKTYPE = "O" }));
            Assert.Equal(1, punches.GetList("USERID=3 and CHECKTYPE='O'").Tables[0].Rows.Count);
            IDbBackUpLog backups = app.Get<IDbBackUpLog>();
            backups.InitTable();
            Assert.Equal(1, backups.Add(new DbBackUpLog { user_id = 1, starttime = start, imflag = true, successflag = "1" }));
            Assert.True(backups.GetModel(backups.GetMaxId() - 1).imflag);
        }
    }
}

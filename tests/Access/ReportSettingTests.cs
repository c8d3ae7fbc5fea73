/*
 * Covers custom reports and their fields, the level view, attendance parameters, and roles with
 * their operators. Most rows are linked by ids read back after each insert. The level setup
 * instead relies on the first user, time segment and level set each getting id 1.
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
    public class ReportSettingTests
    {
        [Fact]
        public void ReportsLevelDataAttendanceParametersRolesAndOperators()
        {
            PluginApplication app = AccessStart.Start();
            ICustomReport reports = app.Get<ICustomReport>();
            Assert.Equal(2, reports.Add(new List<CustomReport> { new CustomReport { ReportName = "Daily" }, new CustomReport { ReportName = "Weekly", Memo = "w" } }));
            CustomReport weekly = reports.DataConvert(reports.GetList("ReportName='Weekly'").Tables[0].Rows[0]);
            Assert.Equal("w", weekly.Memo);
            IReportField fields = app.Get<IReportField>();
            Assert.Equal(2, fields.Add(new List<ReportField> { new ReportField { CRId = weekly.Id, TableName = "USERINFO", FieldName = "Name", ShowIndex = 1 }, new ReportField { CRId = weekly.Id, TableName = "USERINFO", FieldName = "CardNo", ShowIndex = 2 } }));
            Assert.Equal(2, fields.GetList("CRId=" + weekly.Id).Tables[0].Rows.Count);
            // A field is deleted by report id, table and field name together; CardNo is then the
            // only row left.
            Assert.True(fields.Delete(weekly.Id, "USERINFO", "Name"));
            Assert.Equal("CardNo", fields.DataConvert(fields.GetList("CRId=" + weekly.Id).Tables[0].Rows[0]).FieldName);

            app.Get<IUserInfo>().Add(new UserInfo { BadgeNumber = "7", Name = "Ann", CardNo = "55" });
            app.Get<IAccTimeseg>().Add(new AccTimeseg { timeseg_name = "Day" });
            app.Get<IAccLevelset>().Add(new AccLevelset { level_name = "All", level_timeseg_id = 1 });
            app.Get<IAccLevelsetEmp>().Add(new AccLevelsetEmp { acclevelset_id = 1, employee_id = 1 });
            // The single level row carries values from all four inserts above: level name, segment
            // name, user name and card number.
            DataRow level = app.Get<ILevelDataClass>().GetList("").Tables[0].Rows[0];
            Assert.Equal(new object[] { "All", "Day", "Ann", "55" }, new[] { level["level_name"], level["timeseg_name"], level["Name"], level["CardNo"] });

            IAttParam attParams = app.Get<IAttParam>();
            attParams.Add(new AttParam { PARANAME = "MinsLate", PARATYPE = "0", PARAVALUE = "10" });
            // Update finds the parameter by PARANAME, so a fresh object with the same name turns
            // 10 into 15.
            Assert.True(attParams.Update(new AttParam { PARANAME = "MinsLate", PARATYPE = "0", PARAVALUE = "15" }));
            Assert.Equal("15", attParams.GetModel("MinsLate").PARAVALUE);

            IAuthGroup roles = app.Get<IAuthGroup>();
            Assert.Equal(1, roles.Add(new AuthGroup { name = "Guards", Permission = "1,2,3" }));
            AuthGroup guards = roles.DataConvert(roles.GetList("name='Guards'").Tables[0].Rows[0]);
            Assert.Equal("1,2,3", guards.Permission);
            IAuthUser operators = app.Get<IAuthUser>();
            // The operator points at the role through RoleID, and last_login is compared down to
            // the second.
            Assert.Equal(1, operators.Add(new AuthUser { username = "bob", password = "x", RoleID = guards.id, last_login = new DateTime(2025, 1, 2, 3, 4, 5) }));
            AuthUser bob = operators.DataConvert(operators.GetList("username='bob'").Tables[0].Rows[0]);
            Assert.Equal(guards.id, bob.RoleID);
            Assert.Equal(new DateTime(2025, 1, 2, 3, 4, 5), bob.last_login);
        }
    }
}

/*
 * Checks custom reports and their fields, the joined access-level data, an attendance parameter,
 * and roles with operators on SQL Server. The report id read back for Staff keys both fields. A
 * user, a time segment and a level are added and linked so that ILevelDataClass can return one row
 * joining them by badge. The role and operator tables are reset before the operator is added with
 * the role id just created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class ReportTests
    {
        [Fact]
        public void ReportsLevelDataParametersRolesAndOperators()
        {
            PluginApplication app = SqlServerStart.Start();
            ICustomReport reports = app.Get<ICustomReport>();
            IReportField fields = app.Get<IReportField>();
            reports.InitTable();
            fields.InitTable();
            Assert.Equal(2, reports.Add(new List<CustomReport> { new CustomReport { ReportName = "Staff", Memo = "m" }, new CustomReport { ReportName = "Doors" } }));
            CustomReport staff = reports.DataConvert(reports.GetList("ReportName='Staff'").Tables[0].Rows[0]);
            Assert.Equal(2, fields.Add(new List<ReportField> { new ReportField { CRId = staff.Id, TableName = "USERINFO", FieldName = "Name", ShowIndex = 1 }, new ReportField { CRId = staff.Id, TableName = "USERINFO", FieldName = "CardNo", ShowIndex = 2 } }));
            // Delete picks one field by report id, table and field name, leaving CardNo in place.
            Assert.True(fields.Delete(staff.Id, "USERINFO", "Name"));
            Assert.Equal("CardNo", fields.DataConvert(fields.GetList("CRId=" + staff.Id).Tables[0].Rows[0]).FieldName);
            // The id list is passed as a string, and after the call the field table is empty.
            Assert.True(fields.DeleteByReportIdList(staff.Id.ToString()));
            Assert.Equal(0, fields.GetList("").Tables[0].Rows.Count);

            IUserInfo users = app.Get<IUserInfo>();
            users.Add(new UserInfo { BadgeNumber = "950", Name = "Level", DefaultDeptId = 1 });
            IAccTimeseg times = app.Get<IAccTimeseg>();
            times.Add(new AccTimeseg { timeseg_name = "Night" });
            IAccLevelset levels = app.Get<IAccLevelset>();
            // GetMaxId minus one is the Night segment just added.
            levels.Add(new AccLevelset { level_name = "Late", level_timeseg_id = times.GetMaxId() - 1 });
            // The link row is built from the level found by name and the user found by badge.
            app.Get<IAccLevelsetEmp>().Add(new List<AccLevelsetEmp> { new AccLevelsetEmp { acclevelset_id = levels.Search("Late"), employee_id = users.GetUserID("950") } });
            DataRow level = app.Get<ILevelDataClass>().GetList("Badgenumber='950'").Tables[0].Rows[0];
            Assert.Equal(new object[] { "Late", "Night", "Level" }, new[] { level["level_name"], level["timeseg_name"], level["Name"] });

            IAttParam parameters = app.Get<IAttParam>();
            // Deleting first means the Add starts with no MinsLate row, whatever the shared
            // database already held.
            parameters.Delete("MinsLate");
            parameters.Add(new AttParam { PARANAME = "MinsLate", PARATYPE = "0", PARAVALUE = "10" });
            Assert.True(parameters.Update(new AttParam { PARANAME = "MinsLate", PARATYPE = "0", PARAVALUE = "15" }));
            Assert.Equal("15", parameters.GetModel("MinsLate").PARAVALUE);

            IAuthGroup roles = app.Get<IAuthGroup>();
            IAuthUser operators = app.Get<IAuthUser>();
            roles.InitTable();
            operators.InitTable();
            Assert.Equal(1, roles.Add(new AuthGroup { name = "Guards", Permission = "1,2" }));
            int role = roles.GetMaxId() - 1;
            Assert.Equal("1,2", roles.GetModel(role).Permission);
            Assert.Equal(1, operators.Add(new AuthUser { username = "kim", password = "pw", RoleID = role, last_login = new DateTime(2025, 4, 1, 9, 30, 0) }));
            AuthUser kim = operators.DataConvert(operators.GetList("username='kim'").Tables[0].Rows[0]);
            // The last login time comes back exactly as set, down to the minute.
            Assert.Equal(new DateTime(2025, 4, 1, 9, 30, 0), kim.last_login);
            Assert.Equal(role, kim.RoleID);
        }
    }
}

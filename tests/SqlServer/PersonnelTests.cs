/*
 * Covers personnel data on SQL Server: departments, users, issued cards, areas, and department and
 * area administrators. The four main tables are reset with InitTable so the counts hold from
 * empty. The department id read after adding Sales goes to users and to a department
 * administrator, and Ann's user id, looked up by badge, is reused for her card and both
 * administrator rows. Badges turns a result table into its badge strings for the paging checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class PersonnelTests
    {
        [Fact]
        public void UsersDepartmentsCardsAreasAndAdmins()
        {
            PluginApplication app = SqlServerStart.Start();
            IDepartments depts = app.Get<IDepartments>();
            IUserInfo users = app.Get<IUserInfo>();
            IPersonnelIssuecard cards = app.Get<IPersonnelIssuecard>();
            IPersonnelArea areas = app.Get<IPersonnelArea>();
            depts.InitTable();
            users.InitTable();
            cards.InitTable();
            areas.InitTable();

            Assert.Equal(1, depts.Add(new Departments { DEPTNAME = "Sales", code = "S1", SUPDEPTID = 0, create_time = new DateTime(2024, 5, 1) }));
            int deptId = (int)depts.GetList("code='S1'").Tables[0].Rows[0]["DEPTID"];
            Assert.True(depts.ExistsDeptName("Sales"));

            Assert.Equal(1, users.Add(new UserInfo { BadgeNumber = "7", Name = "Ann", DefaultDeptId = deptId, Birthday = new DateTime(1990, 2, 3), Photo = new byte[] { 1, 2, 3 } }));
            // Four more users are added, and only Bob is in Sales, so Sales has two users counting
            // Ann. The badges abc, 9 and B2 give the mixed set the paging checks need.
            Assert.Equal(4, users.Add(new List<UserInfo> { new UserInfo { BadgeNumber = "10", Name = "Bob", DefaultDeptId = deptId }, new UserInfo { BadgeNumber = "abc", Name = "Cy" }, new UserInfo { BadgeNumber = "9", Name = "Di" }, new UserInfo { BadgeNumber = "B2", Name = "Ed" } }));
            int ann = users.GetUserID("7");
            UserInfo model = users.GetModel(ann);
            Assert.Equal(new DateTime(1990, 2, 3), model.Birthday);
            Assert.Equal(new byte[] { 1, 2, 3 }, model.Photo);
            model.Name = "Anna";
            Assert.True(users.Update(model));
            Assert.Equal("Anna", users.GetModel(ann).Name);
            model.Name = "Annie";
            // A second rename checks the list overload of Update.
            Assert.True(users.Update(new List<UserInfo> { model }));
            Assert.Equal("Annie", users.GetModel(ann).Name);
            Assert.Equal(2, users.GetList("USERINFO.DEFAULTDEPTID=" + deptId).Tables[0].Rows.Count);
            Assert.Equal(2, users.GetRecordsCount("DEPTNAME='Sales'"));
            // Numbers first, in number order (ISNUMERIC, zero-padded), then the rest by lower case.
            Assert.Equal(new[] { "7", "9", "10" }, Badges(users.GetList_ByPage(3, 1, "").Tables[0]));
            // Page 2 holds the two non-numeric badges, with abc before B2 in lower-case order.
            Assert.Equal(new[] { "abc", "B2" }, Badges(users.GetList_ByPage(3, 2, "").Tables[0]));
            Assert.True(users.Delete(users.GetUserID("9")));
            // Five users minus the deleted 9 leaves 4.
            Assert.Equal(4, users.GetRecordsCount(""));

            Assert.Equal(1, cards.Add(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = ann, cardno = "123456", isvalid = true, issuedate = new DateTime(2024, 5, 2) } }));
            // Search takes Ann's user id, and its result is what GetModel loads.
            PersonnelIssuecard card = cards.GetModel(cards.Search(ann));
            Assert.True(card.isvalid);
            Assert.Equal("123456", card.cardno);
            Assert.Equal(new DateTime(2024, 5, 2), card.issuedate);

            Assert.Equal(1, areas.Add(new PersonnelArea { areaid = "2", areaname = "Hall", parent_id = 0 }));
            Assert.True(areas.ExistsAreaName("Hall"));

            IDeptAdmin deptAdmins = app.Get<IDeptAdmin>();
            deptAdmins.InitTable();
            Assert.Equal(1, deptAdmins.Add(new DeptAdmin { user_id = ann, dept_id = deptId }));
            Assert.Equal(deptId, deptAdmins.DataConvert(deptAdmins.GetList("user_id=" + ann).Tables[0].Rows[0]).dept_id);
            IAreaAdmin areaAdmins = app.Get<IAreaAdmin>();
            Assert.Equal(1, areaAdmins.Add(new AreaAdmin { user_id = ann, area_id = 2 }));
            // GetMaxId is one past the newest id, so minus one reaches the area administrator just
            // added.
            Assert.Equal(2, areaAdmins.GetModel(areaAdmins.GetMaxId() - 1).area_id);
        }

        /// <summary>
        /// Reads the Badgenumber column of each row as a string, in row order.
        /// </summary>
        static string[] Badges(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r["Badgenumber"].ToString()).ToArray();
        }
    }
}

/*
 * Drives departments, users, issued cards, areas and admin links through one started application,
 * each step using ids read back from an earlier one. The department id found by code becomes the
 * users' default department, Ann's user id keys her card, and the same department is granted to
 * admin user 1. The user part also checks binary and date round trips, list inserts and updates,
 * filtered counts and paging.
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
    public class PersonnelTests
    {
        [Fact]
        public void UsersDepartmentsCardsAreasAndAdmins()
        {
            PluginApplication app = AccessStart.Start();
            IDepartments depts = app.Get<IDepartments>();
            Assert.Equal(1, depts.Add(new Departments { DEPTNAME = "Sales", code = "S1", SUPDEPTID = 0, create_time = new DateTime(2024, 5, 1) }));
            // DEPTID is read from the row found by code; the user inserts and the admin link below
            // use it.
            int deptId = (int)depts.GetList("code='S1'").Tables[0].Rows[0]["DEPTID"];
            Assert.True(depts.ExistsDeptName("Sales"));

            IUserInfo users = app.Get<IUserInfo>();
            Assert.Equal(1, users.Add(new UserInfo { BadgeNumber = "7", Name = "Ann", DefaultDeptId = deptId, Birthday = new DateTime(1990, 2, 3), Photo = new byte[] { 1, 2, 3 } }));
            Assert.Equal(3, users.Add(new List<UserInfo> { new UserInfo { BadgeNumber = "10", Name = "Bob", DefaultDeptId = deptId }, new UserInfo { BadgeNumber = "9", Name = "Cy" }, new UserInfo { BadgeNumber = "8", Name = "Di" } }));
            int ann = users.GetUserID("7");
            UserInfo model = users.GetModel(ann);
            Assert.Equal(new DateTime(1990, 2, 3), model.Birthday);
            Assert.Equal(new byte[] { 1, 2, 3 }, model.Photo);
            model.Name = "Anna";
            Assert.True(users.Update(model));
            Assert.Equal("Anna", users.GetModel(ann).Name);
            model.Name = "Annie";
            Assert.True(users.Update(new List<UserInfo> { model }));
            Assert.Equal("Annie", users.GetModel(ann).Name);
            // Only Ann and Bob were given this department, so two rows match; Cy and Di were given
            // none.
            Assert.Equal(2, users.GetList("USERINFO.DEFAULTDEPTID=" + deptId).Tables[0].Rows.Count);
            // The filter names DEPTNAME, a department column, yet the count is of users: the two
            // in Sales.
            Assert.Equal(2, users.GetRecordsCount("DEPTNAME='Sales'"));
            // Page size comes first. With size 3 over badges 7, 8, 9 and 10 in numeric order, page
            // 1 holds 7, 8, 9 and page 2 holds only 10; in text order "10" would come first.
            DataTable page2 = users.GetList_ByPage(3, 2, "").Tables[0];
            Assert.Equal(new[] { "10" }, Badges(page2));
            Assert.Equal(new[] { "7", "8", "9" }, Badges(users.GetList_ByPage(3, 1, "").Tables[0]));
            Assert.True(users.Delete(users.GetUserID("9")));
            // Deleting Cy leaves Ann, Bob and Di, and an empty filter counts all three.
            Assert.Equal(3, users.GetRecordsCount(""));

            IPersonnelIssuecard cards = app.Get<IPersonnelIssuecard>();
            Assert.Equal(1, cards.Add(new List<PersonnelIssuecard> { new PersonnelIssuecard { UserID_id = ann, cardno = "123456", isvalid = true, issuedate = new DateTime(2024, 5, 2) } }));
            // Search takes the user id and returns the card record's id, which GetModel then
            // loads.
            PersonnelIssuecard card = cards.GetModel(cards.Search(ann));
            Assert.True(card.isvalid);
            Assert.Equal("123456", card.cardno);
            Assert.Equal(new DateTime(2024, 5, 2), card.issuedate);

            IPersonnelArea areas = app.Get<IPersonnelArea>();
            Assert.Equal(1, areas.Add(new PersonnelArea { areaid = "2", areaname = "Hall", parent_id = 0 }));
            Assert.True(areas.ExistsAreaName("Hall"));
            Assert.True(areas.ExistsAreaID("2"));

            IDeptAdmin deptAdmins = app.Get<IDeptAdmin>();
            Assert.Equal(1, deptAdmins.Add(new DeptAdmin { user_id = 1, dept_id = deptId }));
            Assert.Equal(deptId, deptAdmins.DataConvert(deptAdmins.GetList("user_id=1").Tables[0].Rows[0]).dept_id);
            IAreaAdmin areaAdmins = app.Get<IAreaAdmin>();
            Assert.Equal(1, areaAdmins.Add(new AreaAdmin { user_id = 1, area_id = 2 }));
            // GetMaxId is taken as one past the newest id, so minus one names the area admin row
            // just added.
            Assert.Equal(2, areaAdmins.GetModel(areaAdmins.GetMaxId() - 1).area_id);
        }

        /// <summary>
        /// Collects the Badgenumber column of every row as text, in row order, so page contents
        /// compare as arrays.
        /// </summary>
        static string[] Badges(DataTable table)
        {
            List<string> badges = new List<string>();
            foreach (DataRow row in table.Rows)
                badges.Add(row["Badgenumber"].ToString());
            return badges.ToArray();
        }
    }
}

/*
 * Builds a chain of access rules in the SQL Server store, each row keyed by ids read back from
 * earlier inserts. The chain covers a door, a time segment, a holiday, a level set using the
 * segment with its door group and employees, and anti-passback, interlock and linkage rows. It
 * ends with first-open rules and multi-card groups and combinations. Checks confirm that flags,
 * passwords and times survive the round trip and that lookups and dictionaries see the new links.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.SqlServer
{
    [Collection("Start")]
    public class AccessRuleTests
    {
        [Fact]
        public void DoorsTimesHolidaysLevelsAndDoorRules()
        {
            PluginApplication app = SqlServerStart.Start();
            IAccDoor doors = app.Get<IAccDoor>();
            // InitTable runs on these five tables before any insert; the door count below expects
            // exactly the one door added here.
            doors.InitTable();
            app.Get<IAccTimeseg>().InitTable();
            app.Get<IAccLevelset>().InitTable();
            app.Get<IAccLevelsetDoorGroup>().InitTable();
            app.Get<IAccLevelsetEmp>().InitTable();
            // Passwords, the back lock flag and DoorInTimeAPB are each set so their columns can be
            // checked after reading back.
            Assert.Equal(1, doors.Add(new AccDoor { door_name = "Front", device_id = 1, door_no = 1, force_pwd = "1234", supper_pwd = "9999", back_lock = true, DoorInTimeAPB = 5 }));
            AccDoor door = doors.DataConvert(doors.GetList("door_name='Front'").Tables[0].Rows[0]);
            Assert.Equal("1234", door.force_pwd);
            Assert.Equal("9999", door.supper_pwd);
            Assert.True(door.back_lock);
            Assert.Equal(5, door.DoorInTimeAPB);
            Assert.Equal(1, doors.Count());

            IAccTimeseg times = app.Get<IAccTimeseg>();
            // Times are full DateTime values on a fixed date; only the hour of monday_end1 is
            // compared.
            Assert.Equal(1, times.Add(new AccTimeseg { timeseg_name = "Day", monday_start1 = new DateTime(2000, 1, 1, 8, 0, 0), monday_end1 = new DateTime(2000, 1, 1, 18, 0, 0) }));
            AccTimeseg day = times.DataConvert(times.GetList("timeseg_name='Day'").Tables[0].Rows[0]);
            Assert.Equal(18, day.monday_end1.Value.Hour);
            IAccHolidays holidays = app.Get<IAccHolidays>();
            Assert.Equal(1, holidays.Add(new AccHolidays { holiday_name = "New year", start_date = new DateTime(2025, 1, 1), end_date = new DateTime(2025, 1, 2) }));
            Assert.True(holidays.Exists("New year"));
            // Each Search looks in its own table.
            Assert.Equal(day.id, times.Search("Day"));
            // Unlike times.Search, holidays.Search takes a where clause; GetMaxId minus one names
            // the holiday just added.
            Assert.Equal(holidays.GetMaxId() - 1, holidays.Search("holiday_name='New year'"));

            IAccLevelset levels = app.Get<IAccLevelset>();
            Assert.Equal(1, levels.Add(new AccLevelset { level_name = "All", level_timeseg_id = day.id }));
            int level = levels.Search("All");
            // The level set just added refers to this segment, so IsUsing reports it in use.
            Assert.True(times.IsUsing(day.id));
            IAccLevelsetDoorGroup doorGroups = app.Get<IAccLevelsetDoorGroup>();
            // Door groups go in through AccLevelsetDoorGroup_Addnew, which reports success as a
            // bool rather than a count.
            Assert.True(doorGroups.AccLevelsetDoorGroup_Addnew(new List<AccLevelsetDoorGroup> { new AccLevelsetDoorGroup { acclevelset_id = level, accdoor_id = door.id, accdoor_device_id = 1 } }));
            AccLevelsetDoorGroup group = doorGroups.DataConvert(doorGroups.GetList("acclevelset_id=" + level).Tables[0].Rows[0]);
            group.accdoor_no_exp = 5;
            Assert.True(doorGroups.Update(group));
            Assert.Equal(5, doorGroups.GetModel(group.id).accdoor_no_exp);
            // Maps each level set id to its device ids; this level has one door, on device 1.
            Assert.Equal(new List<int> { 1 }, doorGroups.GetLevelsetMachineIdDic()[level]);
            IAccLevelsetEmp levelEmps = app.Get<IAccLevelsetEmp>();
            levelEmps.Add(new List<AccLevelsetEmp> { new AccLevelsetEmp { acclevelset_id = level, employee_id = 7 } });
            // Employee 7 came in through Add and employee 8 comes in here, so the dictionary then
            // holds two entries.
            Assert.True(levelEmps.AccLevelsetEmp_Addnew(new List<AccLevelsetEmp> { new AccLevelsetEmp { acclevelset_id = level, employee_id = 8 } }));
            Assert.Equal(2, levelEmps.GetUserLevelsetIdDic().Count);

            IAccAntiback antiback = app.Get<IAccAntiback>();
            Assert.Equal(1, antiback.Add(new AccAntiback { device_id = 1, two_mode = true, AntibackType = 2 }));
            AccAntiback apb = antiback.DataConvert(antiback.GetList("device_id=1").Tables[0].Rows[0]);
            // Only two_mode was set, so one_mode reads back false.
            Assert.True(apb.two_mode && !apb.one_mode);
            IAccInterlock interlock = app.Get<IAccInterlock>();
            Assert.Equal(1, interlock.Add(new AccInterlock { device_id = 1, one_mode = true, change_time = 3 }));
            Assert.True(interlock.DataConvert(interlock.GetList("device_id=1").Tables[0].Rows[0]).one_mode);
            IAccLinkAgeIo linkage = app.Get<IAccLinkAgeIo>();
            Assert.Equal(1, linkage.Add(new AccLinkAgeIo { linkage_name = "Fire", device_id = 1, delay_time = 5 }));
            AccLinkAgeIo fire = linkage.DataConvert(linkage.GetList("linkage_name='Fire'").Tables[0].Rows[0]);
            fire.delay_time = 9;
            Assert.True(linkage.Update(fire));
            Assert.Equal(9, linkage.GetModel(fire.id).delay_time);

            IAccFirstOpen firstOpen = app.Get<IAccFirstOpen>();
            Assert.Equal(1, firstOpen.Add(new AccFirstOpen { door_id = door.id, timeseg_id = day.id }));
            int first = firstOpen.GetMaxId() - 1;
            IAccFirstOpenEmp firstOpenEmps = app.Get<IAccFirstOpenEmp>();
            // The test expects 1 from this two-item Add; after the delete below, one of the two
            // rows is still there.
            Assert.Equal(1, firstOpenEmps.Add(new List<AccFirstOpenEmp> { new AccFirstOpenEmp { accfirstopen_id = first, employee_id = 7 }, new AccFirstOpenEmp { accfirstopen_id = first, employee_id = 8 } }));
            // Removes employee 7 from this first-open rule only, matched by both user and rule id.
            Assert.True(firstOpenEmps.DeleteByUserAndOpenID(7, first));
            Assert.Equal(1, firstOpenEmps.GetList("accfirstopen_id=" + first).Tables[0].Rows.Count);

            IAccMorecardempGroup cardGroups = app.Get<IAccMorecardempGroup>();
            Assert.Equal(1, cardGroups.Add(new AccMorecardempGroup { group_name = "Pair", StdValidOnHoliday = true }));
            int pair = cardGroups.Search("Pair");
            Assert.True(cardGroups.GetModel(pair).StdValidOnHoliday);
            IAccMorecardset sets = app.Get<IAccMorecardset>();
            Assert.Equal(1, sets.Add(new AccMorecardset { comb_name = "Two", door_id = door.id }));
            // GetMaxId minus one is the combination just added; it is linked next to the Pair
            // group with two openers.
            int two = sets.GetMaxId() - 1;
            IAccMorecardGroup setGroups = app.Get<IAccMorecardGroup>();
            Assert.Equal(1, setGroups.Add(new AccMorecardGroup { comb_id = two, group_id = pair, opener_number = 2 }));
            Assert.Equal(2, setGroups.DataConvert(setGroups.GetList("comb_id=" + two).Tables[0].Rows[0]).opener_number);
        }
    }
}

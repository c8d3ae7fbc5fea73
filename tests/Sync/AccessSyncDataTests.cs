/*
 * Checks AccessSyncData against a fresh SQLite file per test, built from the Attendance.sql script
 * copied beside the test assembly. Exec and Rows read the database directly rather than through
 * the class under test. Dept, Emp and Punch build entities whose old code or pin equals the new
 * one unless a test changes it. The tests cover full and add-only creation, add-or-update, update
 * by old keys, deletion, clearing, and the failure when no hr_company row exists; most tests first
 * insert that row through StartWithCompany.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelviFen.AccessDataClass;
using BelviFen.AccessDataSync;
using Mono.Data.Sqlite;
using Xunit;

namespace OBMEVAN.Tests.Sync
{
    /// <summary>
    /// The sync of departments, employees and punches into the attendance database (SQLite from
    /// the shipped Attendance.sql, through the NHibernate DBHelper). DBHelper.ConnectString is
    /// static: every test class that uses it joins the "DBHelper" collection so none run at once.
    /// </summary>
    [Collection("DBHelper")]
    public class AccessSyncDataTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own database file.
        /// </summary>
        private readonly string connectString;

        public AccessSyncDataTests()
        {
            // The random name keeps tests apart; the file is not removed afterwards.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            connectString = "Data Source=" + file;
            // The whole schema script is sent as a single command text.
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Attendance.sql")));
        }

        /// <summary>
        /// Opens a new connection for each call, so no connection stays open between the test's own
        /// SQL and AccessSyncData's. It returns the first column of the first row, such as the id
        /// from "select id ...".
        /// </summary>
        private object Exec(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection(connectString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Joins the columns of a row with "," and the rows with ";"; a NULL column becomes an
        /// empty string, as in "11,Bob,,," from a left join with no match.
        /// </summary>
        private string Rows(string sql)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection conn = new SqliteConnection(connectString))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(string.Join(",", values));
                    }
                }
            }
            return string.Join(";", rows);
        }

        private AccessSyncData StartWithCompany()
        {
            // The first company row gets id 1, which is the company_id seen in the departments
            // later.
            Exec("insert into hr_company default values");
            return new AccessSyncData(connectString);
        }

        private static AccessDepartment Dept(int code, string name, int parent = 0)
        {
            // old_dept_code equals the code, so update by old code finds the same row unless a
            // test sets it.
            return new AccessDepartment { dept_code = code, dept_name = name, dept_parentcode = parent, old_dept_code = code };
        }

        private static AccessEmployee Emp(int pin, string first, int dept)
        {
            // The card number follows the pin, for example "C10" for pin 10.
            return new AccessEmployee { emp_pin = pin, old_emp_pin = pin, emp_firstname = first, emp_lastname = "L", emp_cardNumber = "C" + pin, emp_hiredate = new DateTime(2020, 1, 2, 8, 30, 0), emp_dept = dept };
        }

        private static AccessPunches Punch(int pin, int hour)
        {
            // punch_state 1 and workcode 2 come back below as workstate 1 and workcode 2.
            return new AccessPunches { emp_pin = pin, punch_time = new DateTime(2021, 3, 4, hour, 0, 0), punch_state = 1, workcode = 2 };
        }

        [Fact]
        public void MirrorSyncHoldsWhatTheListsHold()
        {
            AccessSyncData sync = StartWithCompany();
            // Each call here returns 0; the final two arguments false, false ask for a full sync.
            Assert.Equal(0, sync.CreateEntity(new List<object> { Dept(1, "HQ"), Dept(2, "Sales", 1) }, false, false));
            Assert.Equal(0, sync.CreateEntity(new List<object> { Emp(10, "Ann", 1), Emp(11, "Bob", 2) }, false, false));
            // A list entry that is not a punch does not make the call fail.
            Assert.Equal(0, sync.CreateEntity(new List<object> { Punch(10, 8), Punch(11, 9), "not a punch" }, false, false));

            // A full sync drops what the lists don't hold; an add-only sync keeps it.
            Assert.Equal(0, sync.CreateEntity(new List<object> { Dept(2, "Sales2", 1), Dept(3, "Ops") }, false, false));
            // After the full sync, department 1 is gone, 2 is renamed and 3 is added; here
            // dept_parentcode stores the raw code 1, unlike CreateEntity2 below, which stores the
            // parent's id.
            Assert.Equal("2,Sales2,1,1;3,Ops,0,1", Rows("select dept_code, dept_name, dept_parentcode, company_id from hr_department order by dept_code"));
            // A full employee sync leaves only Bob, moved to department 3.
            sync.CreateEntity(new List<object> { Emp(11, "Bobby", 3) }, false, false);
            // With the last argument true, nothing is removed: Bob stays, and Cy, given the
            // unknown department 9, shows in the result under department code 2.
            sync.CreateEntity(new List<object> { Emp(12, "Cy", 9) }, false, true);
            Assert.Equal("11,Bobby,3;12,Cy,2", Rows("select e.emp_pin, e.emp_firstname, d.dept_code from hr_employee e join hr_department d on e.department_id=d.id order by e.emp_pin"));
            sync.CreateEntity(new List<object> { Punch(11, 10) }, false, false);
            // Add-only again: punch 10 for pin 11 stays; the join shows only punches linked to an
            // existing employee, so pin 99 has no row here.
            sync.CreateEntity(new List<object> { Punch(12, 11), Punch(99, 12) }, false, true);
            // strftime('%H') gives a zero-padded hour; punch_state 1 shows as workstate 1, and
            // punch_type is 0.
            Assert.Equal("11,10,2,1,0;12,11,2,1,0", Rows("select e.emp_pin, strftime('%H', p.punch_time), p.workcode, p.workstate, p.punch_type from att_punches p join hr_employee e on p.employee_id=e.id order by e.emp_pin"));
        }

        [Fact]
        public void AddOrUpdateWritesDepartmentsEmployeesAndPunches()
        {
            AccessSyncData sync = StartWithCompany();
            // CreateEntity2 returns 1 for this call.
            Assert.Equal(1, sync.CreateEntity2(new List<object> { Dept(1, "HQ") }));
            // The parent exists now: the child stores the parent's id; the existing one is updated.
            sync.CreateEntity2(new List<object> { Dept(1, "Head"), Dept(2, "Sales", 1) });
            // The child's dept_parentcode holds this id, not the parent's code 1.
            string headId = Exec("select id from hr_department where dept_code=1").ToString();
            Assert.Equal("1,Head,0;2,Sales," + headId, Rows("select dept_code, dept_name, dept_parentcode from hr_department order by dept_code"));

            AccessEmployee ann = Emp(10, "Ann", 2);
            ann.emp_email = "a@x";
            ann.emp_birthday = new DateTime(1990, 5, 6);
            // The second argument true is passed for employee lists.
            Assert.Equal(1, sync.CreateEntity2(new List<object> { ann }, true));
            ann.emp_firstname = "Anna";
            // Bob's department 7 does not exist: the left join shows his department, email and
            // birthday as empty.
            sync.CreateEntity2(new List<object> { ann, Emp(11, "Bob", 7) }, true);
            // date() formats the birthday as yyyy-MM-dd.
            Assert.Equal("10,Anna,a@x,1990-05-06,2;11,Bob,,,", Rows("select e.emp_pin, e.emp_firstname, e.emp_email, date(e.emp_birthday), d.dept_code from hr_employee e left join hr_department d on e.department_id=d.id order by e.emp_pin"));

            // The call still returns 1 though pin 99 has no employee; only pin 10's punch is
            // stored.
            Assert.Equal(1, sync.CreateEntity2(new List<object> { Punch(10, 8), Punch(99, 9) }));
            Assert.Equal("10,08,0", Rows("select e.emp_pin, strftime('%H', p.punch_time), p.punch_type from att_punches p join hr_employee e on p.employee_id=e.id"));
        }

        [Fact]
        public void UpdateRenamesByOldCodeAndOldPin()
        {
            AccessSyncData sync = StartWithCompany();
            sync.CreateEntity(new List<object> { Dept(1, "HQ"), Dept(2, "Sales") });
            sync.CreateEntity(new List<object> { Emp(10, "Ann", 1) });

            AccessDepartment sales = Dept(5, "Sales5", 1);
            // The old code 2 finds the Sales row; the new parent code 1 is stored as HQ's id.
            sales.old_dept_code = 2;
            Assert.Equal(1, sync.UpdateEntity(new List<object> { sales }));
            AccessEmployee ann = Emp(20, "Ann2", 5);
            ann.old_emp_pin = 10;
            // The employee is found by old pin 10 and renumbered to 20 in department 5.
            Assert.Equal(1, sync.UpdateEntity(new List<object> { ann }));
            ann = Emp(30, "Ann3", 1);
            ann.old_emp_pin = 20;
            ann.emp_city = "Town";
            // UpdateEntity2 returns 1 here; Dan, whose old pin 40 matched nobody, still appears in
            // the result, and Ann gets pin 30 and a city.
            Assert.Equal(1, sync.UpdateEntity2(new List<object> { ann, Emp(40, "Dan", 5) }, true));

            string hqId = Exec("select id from hr_department where dept_code=1").ToString();
            Assert.Equal("1,HQ,0;5,Sales5," + hqId, Rows("select dept_code, dept_name, dept_parentcode from hr_department order by dept_code"));
            Assert.Equal("30,Ann3,Town,1;40,Dan,,5", Rows("select e.emp_pin, e.emp_firstname, e.emp_city, d.dept_code from hr_employee e join hr_department d on e.department_id=d.id order by e.emp_pin"));
        }

        [Fact]
        public void DeleteByCodeAndByPin()
        {
            AccessSyncData sync = StartWithCompany();
            sync.CreateEntity(new List<object> { Dept(1, "HQ"), Dept(2, "Sales"), Dept(3, "Ops") });
            sync.CreateEntity(new List<object> { Emp(10, "Ann", 1), Emp(11, "Bob", 1) });

            // Department 8 does not exist, and the call returns 1.
            Assert.Equal(1, sync.DeleteEntity(new List<object> { Dept(2, "Sales"), Dept(8, "none") }, true));
            Assert.Equal(1, sync.DeleteEntity(new List<object> { Emp(11, "Bob", 1) }));
            // Deleting an unknown pin returns -1.
            Assert.Equal(-1, sync.DeleteEntity(new List<object> { Emp(12, "none", 1) }));
            Assert.Equal("1;3", Rows("select dept_code from hr_department order by dept_code"));
            Assert.Equal("10", Rows("select emp_pin from hr_employee"));
        }

        [Fact]
        public void ClearKeepsTheDefaultDepartment()
        {
            AccessSyncData sync = StartWithCompany();
            // Inserted directly with defaultDepartment = 1 so that ClearDepartment must keep it.
            Exec("insert into hr_department(dept_code, dept_name, defaultDepartment, company_id) values(1, 'Default', 1, 1)");
            sync.CreateEntity(new List<object> { Dept(2, "Sales"), Dept(3, "Ops") });
            sync.CreateEntity(new List<object> { Emp(10, "Ann", 2), Emp(11, "Bob", 3) });
            sync.CreateEntity(new List<object> { Punch(10, 8), Punch(11, 9) });
            // One summary row per employee makes it visible that ClearEmployee also empties
            // att_day_summary.
            Exec("insert into att_day_summary(employee_id) select id from hr_employee");

            // Returns 2 here, the number of punches written above.
            Assert.Equal(2, sync.ClearAttLog());
            Assert.Equal("0", Rows("select count(*) from att_punches"));
            Assert.Equal(2, sync.ClearEmployee());
            Assert.Equal("0,0", Rows("select (select count(*) from hr_employee), (select count(*) from att_day_summary)"));
            // Returns 1 and leaves only the default department.
            Assert.Equal(1, sync.ClearDepartment());
            Assert.Equal("1,Default", Rows("select dept_code, dept_name from hr_department"));
        }

        [Fact]
        public void DepartmentSyncWithoutCompanyThrowsBeforeAnyChange()
        {
            // No hr_company row is inserted here.
            AccessSyncData sync = new AccessSyncData(connectString);
            Assert.Throws<InvalidOperationException>(() => sync.CreateEntity(new List<object> { Dept(1, "HQ") }, false, false));
            // The count of 0 shows nothing was written before the exception.
            Assert.Equal("0", Rows("select count(*) from hr_department"));
        }
    }
}

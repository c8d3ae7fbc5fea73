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
    /// the shipped Attendance.sql, through the NHibernate DBHelper).
    /// </summary>
    public class AccessSyncDataTests
    {
        private readonly string connectString;

        public AccessSyncDataTests()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            connectString = "Data Source=" + file;
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Attendance.sql")));
        }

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
            Exec("insert into hr_company(cmp_name) values('C')");
            return new AccessSyncData(connectString);
        }

        private static AccessDepartment Dept(int code, string name, int parent = 0)
        {
            return new AccessDepartment { dept_code = code, dept_name = name, dept_parentcode = parent, old_dept_code = code };
        }

        private static AccessEmployee Emp(int pin, string first, int dept)
        {
            return new AccessEmployee { emp_pin = pin, old_emp_pin = pin, emp_firstname = first, emp_lastname = "L", emp_cardNumber = "C" + pin, emp_hiredate = new DateTime(2020, 1, 2, 8, 30, 0), emp_dept = dept };
        }

        private static AccessPunches Punch(int pin, int hour)
        {
            return new AccessPunches { emp_pin = pin, punch_time = new DateTime(2021, 3, 4, hour, 0, 0), punch_state = 1, workcode = 2 };
        }

        [Fact]
        public void MirrorSyncHoldsWhatTheListsHold()
        {
            AccessSyncData sync = StartWithCompany();
            Assert.Equal(0, sync.CreateEntity(new List<object> { Dept(1, "HQ"), Dept(2, "Sales", 1) }, false, false));
            Assert.Equal(0, sync.CreateEntity(new List<object> { Emp(10, "Ann", 1), Emp(11, "Bob", 2) }, false, false));
            Assert.Equal(0, sync.CreateEntity(new List<object> { Punch(10, 8), Punch(11, 9), "not a punch" }, false, false));

            // A full sync drops what the lists don't hold; an add-only sync keeps it.
            Assert.Equal(0, sync.CreateEntity(new List<object> { Dept(2, "Sales2", 1), Dept(3, "Ops") }, false, false));
            Assert.Equal("2,Sales2,1,1;3,Ops,0,1", Rows("select dept_code, dept_name, dept_parentcode, company_id from hr_department order by dept_code"));
            sync.CreateEntity(new List<object> { Emp(11, "Bobby", 3) }, false, false);
            sync.CreateEntity(new List<object> { Emp(12, "Cy", 9) }, false, true);
            Assert.Equal("11,Bobby,3;12,Cy,2", Rows("select e.emp_pin, e.emp_firstname, d.dept_code from hr_employee e join hr_department d on e.department_id=d.id order by e.emp_pin"));
            sync.CreateEntity(new List<object> { Punch(11, 10) }, false, false);
            sync.CreateEntity(new List<object> { Punch(12, 11), Punch(99, 12) }, false, true);
            Assert.Equal("11,10,2,1,0;12,11,2,1,0", Rows("select e.emp_pin, strftime('%H', p.punch_time), p.workcode, p.workstate, p.punch_type from att_punches p join hr_employee e on p.employee_id=e.id order by e.emp_pin"));
        }
    }
}
